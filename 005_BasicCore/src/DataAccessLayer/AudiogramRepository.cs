/*
 * Gives the app audiogram storage through IAudiogramRepository by passing every call to the shared
 * BasicDatabase.Instance singleton. The repository keeps no state of its own, so every instance
 * reads and writes the same store. Reads go by customer and ear side, by document GUID, across all
 * audiograms, per customer, or over only the changed records. Writes cover single saves, bulk
 * inserts and updates, a combined insert-and-update call, and deletes by customer, by customer and
 * side, or by a list of GUIDs. Most methods return the database result unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.DataAccessLayer
{      
    public class AudiogramRepository: IAudiogramRepository
    {      
        #region Constructor

        public AudiogramRepository()
        {            
        }
          
        #endregion

        #region Implemented Methods

        public Audiogram GetAudiogram(string custId, EnumEarSide side)
        {
            return BasicDatabase.Instance.GetAudiogram(custId, side);
        }

        public Audiogram GetAudiogramByGuid(string docGuid)
        {
            return BasicDatabase.Instance.GetAudiogramByGuid(docGuid);
        }

        /// <summary>
        /// ToList copies the database sequence into a new list, so the query runs here and callers
        /// get an IList they can index and count.
        /// </summary>
        public IList<Audiogram> GetAudiograms()
        {
            return BasicDatabase.Instance.GetAudiograms().ToList();
        }

        public IList<Audiogram> GetAudiograms(string custId)
        {
            return BasicDatabase.Instance.GetAudiograms(custId).ToList();
        }

        public IList<Audiogram> GetChangedAudiograms()
        {
            return BasicDatabase.Instance.GetChangedAudiograms();
        }
                
        public  int SaveAudiogram(Audiogram record)
        {
            return BasicDatabase.Instance.SaveAudiogram(record);
        }
                
        /// <summary>
        /// Two DeleteAudiograms overloads exist: this one removes by customer id and returns the
        /// database's int result, and the GUID-list overload returns nothing.
        /// </summary>
        public  int DeleteAudiograms(string custId)
        { 
            return BasicDatabase.Instance.DeleteAudiograms(custId);
        }

        public  int DeleteAudiogram(string custId, EnumEarSide side)
        {
            return BasicDatabase.Instance.DeleteAudiogram(custId, side);
        }

        /// <summary>
        /// Insert, update and the combined call each take the whole batch in one database call
        /// rather than looping here.
        /// </summary>
        public int UpdateAudiograms(IEnumerable<Audiogram> audiograms)
        {
            return BasicDatabase.Instance.UpdateAudiograms(audiograms);
        }

        public int InsertAudiograms(IEnumerable<Audiogram> audiograms)
        {
            return BasicDatabase.Instance.InsertAudiograms(audiograms);
        }

        public void InsertAndUpdateAudiograms(IEnumerable<Audiogram> audiogramsToInsert, IEnumerable<Audiogram> audiogramsToUpdate)
        {
            BasicDatabase.Instance.InsertAndUpdateAudiograms(audiogramsToInsert, audiogramsToUpdate);
        }

        public void DeleteAudiograms(IList<string> audiogramGuids)
        {
            BasicDatabase.Instance.DeleteAudiograms(audiogramGuids);
        }        
        #endregion Implemented Methods
    }
}
