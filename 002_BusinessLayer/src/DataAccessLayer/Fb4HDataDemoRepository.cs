/*
 * Keeps Fb4H calculation details and daily summaries in two in-memory lists matched by their Date
 * string, so the data lasts only as long as the instance. Saving replaces any entry with the same
 * date, lookups return the first match or null, and deletes return how many entries were dropped.
 * The class offers the save, get and delete calls of IFb4HDataRepository but does not implement
 * it: it has no defaultRecord flag and no day-count check, and it has no voice activity weeks.
 */
using System.Collections.Generic;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Fb4H data of the demo mode, kept in memory (as DeviceInformationDemoRepository keeps the device information).
    /// </summary>
    public class Fb4HDataDemoRepository
    {
        private readonly List<Fb4HCalculationDetails> _calculationDetails = new List<Fb4HCalculationDetails>();
        private readonly List<Fb4HSummary> _summaries = new List<Fb4HSummary>();

        public int SaveFb4HCalculationDetails(Fb4HCalculationDetails fb4HCalculationDetails)
        {
            // Removing before adding keeps at most one entry per date, so a second save for the
            // same date replaces the first. The return value is 1 in every case.
            _calculationDetails.RemoveAll(item => item.Date == fb4HCalculationDetails.Date);
            _calculationDetails.Add(fb4HCalculationDetails);
            return 1;
        }

        public int SaveFb4HSummary(Fb4HSummary fb4HSummary)
        {
            _summaries.RemoveAll(item => item.Date == fb4HSummary.Date);
            _summaries.Add(fb4HSummary);
            return 1;
        }

        public Fb4HCalculationDetails GetFb4HCalculationDetails(string date)
        {
            return _calculationDetails.FirstOrDefault(item => item.Date == date);
        }

        public Fb4HSummary GetFb4HSummary(string date)
        {
            return _summaries.FirstOrDefault(item => item.Date == date);
        }

        public IList<Fb4HSummary> GetAllFb4HSummary()
        {
            // Sorts on the Date string itself, so the result is chronological only if the date
            // format sorts correctly as text.
            return _summaries.OrderBy(item => item.Date).ToList();
        }

        public int DeleteAllFb4HCalculationDetails()
        {
            int count = _calculationDetails.Count;
            _calculationDetails.Clear();
            // The count is read before Clear, so it gives the number of entries removed; it is 0
            // when the list was already empty.
            return count;
        }

        public int DeleteAllFb4HSummary()
        {
            int count = _summaries.Count;
            _summaries.Clear();
            return count;
        }

        public IList<VoiceActivityWeek> GetVoiceActivityWeeks()
        {
            // Returns a new empty list on every call, because the demo stores no voice activity
            // weeks.
            return new List<VoiceActivityWeek>();
        }
    }
}
