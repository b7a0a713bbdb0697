#region "Namespaces"

using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;
using MobileFitting.Core.BusinessLayer.Configuration;

#endregion "Namespaces"

namespace Basic.Core.DataAccessLayer
{
    #region "Class SoundComfortRepository"

    /// <summary>
    /// Repository of SoundComfort
    /// </summary>
    public class SoundComfortRepository : ISoundComfortRepository
    {
        #region "Public functions"

        /// <summary>
        /// Method to get soundcomfort for a given custId and side
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public SoundComfort GetSoundComfort(string custId, EnumEarSide earSide)
        {
            // No constructor is declared, so the default one is used; every call goes straight to
            // BasicDatabase.Instance.
            return BasicDatabase.Instance.GetSoundComfort(custId, earSide);
        }

        /// <summary>
        /// Method to get soundcomfort for a given soundcomfortId
        /// </summary>
        /// <param name="docGuid"></param>
        /// <returns></returns>
        public SoundComfort GetSoundComfortByGuid(string docGuid)
        {
            // Looks up by the record's own id, while GetSoundComfort uses customer and ear side.
            return BasicDatabase.Instance.GetSoundComfortByGuid(docGuid);
        }

        /// <summary>
        /// Method to get soundcomforts for a given custId
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public IList<SoundComfort> GetSoundComforts(string custId)
        {
            // Copied into a new list so the caller owns the returned collection; the parameterless
            // overload does the same for all records.
            return new List<SoundComfort>(BasicDatabase.Instance.GetSoundComforts(custId));
        }

        /// <summary>
        /// Method to get all soundcomfort records
        /// </summary>
        /// <returns></returns>
        public IList<SoundComfort> GetSoundComforts()
        {
            return new List<SoundComfort>(BasicDatabase.Instance.GetSoundComforts());
        }

        /// <summary>
        /// Method to get changed soundcomfort records
        /// </summary>
        /// <returns></returns>
        public IList<SoundComfort> GetChangedSoundComforts()
        {
            // Not copied: the caller gets the list exactly as the database returned it.
            return BasicDatabase.Instance.GetChangedSoundComforts();
        }

        /// <summary>
        /// Method to save soundcomfort record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public int SaveSoundComfort(SoundComfort record)
        {
            return BasicDatabase.Instance.SaveSoundComfort(record);
        }

        /// <summary>
        /// Method to delete soundcomfort for a given custId and side
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="earSide"></param>
        /// <returns></returns>
        public int DeleteSoundComfort(string custId, EnumEarSide earSide)
        {
            // Removes the record for one customer and side; DeleteSoundComforts removes by record
            // ids.
            return BasicDatabase.Instance.DeleteSoundComfort(custId, earSide);
        }

        /// <summary>
        /// Method to update list of soundcomfort records
        /// </summary>
        /// <param name="soundComforts"></param>
        /// <returns></returns>
        public int UpdateSoundComforts(IEnumerable<SoundComfort> soundComforts)
        {
            return BasicDatabase.Instance.UpdateSoundComforts(soundComforts);
        }

        /// <summary>
        /// Method to insert list of soundcomfort records
        /// </summary>
        /// <param name="soundComforts"></param>
        /// <returns></returns>
        public int InsertSoundComforts(IEnumerable<SoundComfort> soundComforts)
        {
            return BasicDatabase.Instance.InsertSoundComforts(soundComforts);
        }

        /// <summary>
        /// Method to update and insert soundcomfort records
        /// </summary>
        /// <param name="soundComfortsToInsert"></param>
        /// <param name="soundComfortsToUpdate"></param>
        public void InsertAndUpdateSoundComforts(IEnumerable<SoundComfort> soundComfortsToInsert, IEnumerable<SoundComfort> soundComfortsToUpdate)
        {
            // One database call for both lists that returns nothing, unlike InsertSoundComforts
            // and UpdateSoundComforts, which return an int.
            BasicDatabase.Instance.InsertAndUpdateSoundComforts(soundComfortsToInsert, soundComfortsToUpdate);
        }

        /// <summary>
        /// Method to delete list of soundcomfort records
        /// </summary>
        /// <param name="soundComfortGuids"></param>
        public void DeleteSoundComforts(IList<string> soundComfortGuids)
        {
            // Entries are record ids of the kind GetSoundComfortByGuid takes.
            BasicDatabase.Instance.DeleteSoundComforts(soundComfortGuids);
        }

        #endregion "Public functions"
    }

    #endregion "Class SoundComfortRepository"
}
