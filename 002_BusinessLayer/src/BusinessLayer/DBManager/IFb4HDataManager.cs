/*
 * Stores Fb4H calculation details and summaries that are looked up by a date string, lists and
 * deletes them, checks the number of stored days, and groups voice activity into weeks. The save
 * and delete calls return an int from the store.
 */
using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the Fb4H calculation details and the daily summaries.
    /// </summary>
    public interface IFb4HDataManager
    {
        int SaveFb4HCalculationDetails(Fb4HCalculationDetails fb4HCalculationDetails);

        int SaveFb4HSummary(Fb4HSummary fb4HSummary);

        Fb4HCalculationDetails GetFb4HCalculationDetails(string date);

        Fb4HSummary GetFb4HSummary(string date);

        IList<Fb4HSummary> GetAllFb4HSummary();

        int DeleteAllFb4HCalculationDetails();

        int DeleteAllFb4HSummary();

        void CheckFb4HDaysCount();

        IList<VoiceActivityWeek> GetVoiceActivityWeeks();
    }
}
