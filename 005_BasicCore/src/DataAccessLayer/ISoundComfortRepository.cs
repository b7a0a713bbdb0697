/*
 * Declares SoundComfort storage keyed by customer id and ear side or by document guid. It mirrors
 * the recommendation repository's batch and changed-record methods.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using System.Collections.Generic;

namespace Basic.Core.DataAccessLayer
{
    public interface ISoundComfortRepository
    {
        SoundComfort GetSoundComfort(string custId, EnumEarSide earSide);

        SoundComfort GetSoundComfortByGuid(string docGuid);

        IList<SoundComfort> GetSoundComforts(string custId);

        IList<SoundComfort> GetSoundComforts();

        IList<SoundComfort> GetChangedSoundComforts();

        int SaveSoundComfort(SoundComfort record);

        int DeleteSoundComfort(string custId, EnumEarSide earSide);

        int UpdateSoundComforts(IEnumerable<SoundComfort> soundComforts);
        
        int InsertSoundComforts(IEnumerable<SoundComfort> soundComforts);

        /// <summary>
        /// Takes separate insert and update collections in one call and returns nothing.
        /// </summary>
        void InsertAndUpdateSoundComforts(IEnumerable<SoundComfort> soundComfortsToInsert, IEnumerable<SoundComfort> soundComfortsToUpdate);

        /// <summary>
        /// Deletes by guid list, unlike DeleteSoundComfort, which uses customer id and ear side.
        /// </summary>
        void DeleteSoundComforts(IList<string> soundComfortGuids);
    }
}
