using Basic.Core.BusinessLayer.DataStructures;
using System.Collections.Generic;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.DataAccessLayer
{
    /// <summary>
    /// Audiograms, one per customer and ear side.
    /// </summary>
    public interface IAudiogramRepository
    {
        /// <summary>
        /// Get the Audiogram the is registered against a Customer.
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        Audiogram GetAudiogram(string custId, EnumEarSide side);

        /// <summary>
        /// Get the Audiogram by its document guid.
        /// </summary>
        /// <param name="docGuid"></param>
        /// <returns></returns>
        Audiogram GetAudiogramByGuid(string docGuid);
        IList<Audiogram> GetAudiograms();
        IList<Audiogram> GetAudiograms(string custId);
        IList<Audiogram> GetChangedAudiograms();

        int SaveAudiogram(Audiogram record);

        /// <summary>
        /// In BasicDatabase this also removes recommendations and sound comforts and resets the
        /// customer's pairing state, so the customer must exist.
        /// </summary>
        int DeleteAudiograms(string custId);

        int DeleteAudiogram(string custId, EnumEarSide side);

        int UpdateAudiograms(IEnumerable<Audiogram> audiograms);

        int InsertAudiograms(IEnumerable<Audiogram> audiograms);

        void InsertAndUpdateAudiograms(IEnumerable<Audiogram> audiogramsToInsert, IEnumerable<Audiogram> audiogramsToUpdate);

        /// <summary>
        /// Deletes by Guid only, with no tombstones and no cascading.
        /// </summary>
        void DeleteAudiograms(IList<string> audiogramGuids);
    }
}
