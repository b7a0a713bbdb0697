/*
 * Contract for the Fb4H store. It saves calculation details and summaries, reads either one by
 * date string, reads all summaries, deletes all of either kind, reads voice activity weeks and
 * runs the day-count check. Fb4HDataRepository implements it on top of the database.
 */
using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Stores the Fb4H calculation details and daily summaries.
    /// </summary>
    public interface IFb4HDataRepository
    {
        int SaveFb4HCalculationDetails(Fb4HCalculationDetails fb4HCalculationDetails, bool defaultRecord = false);

        int SaveFb4HSummary(Fb4HSummary fb4HSummary, bool defaultRecord = false);

        Fb4HCalculationDetails GetFb4HCalculationDetails(string date);

        Fb4HSummary GetFb4HSummary(string date);

        IList<Fb4HSummary> GetAllFb4HSummary();

        void CheckFb4HDaysCount();

        int DeleteAllFb4HCalculationDetails();

        int DeleteAllFb4HSummary();

        IList<VoiceActivityWeek> GetVoiceActivityWeeks();
    }
}
