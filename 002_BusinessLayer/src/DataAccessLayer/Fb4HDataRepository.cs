/*
 * Implements IFb4HDataRepository by passing each call straight to the BleDataBase given to the
 * constructor. It adds no caching, checks or conversion. Results, counts and nulls are whatever
 * the database returns.
 */
using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.DataLayer;

namespace BluetoothLE.Core.DataAccessLayer
{
    /// <summary>
    /// Fb4H data in the Bluetooth LE database (as DeviceInformationRepository is for the device information).
    /// </summary>
    public class Fb4HDataRepository : IFb4HDataRepository
    {
        /// <summary>
        /// Supplied by the caller; this class neither creates nor disposes it.
        /// </summary>
        private readonly BleDataBase _database;

        public Fb4HDataRepository(BleDataBase database)
        {
            _database = database;
        }

        /// <summary>
        /// defaultRecord is passed on unchanged; its effect is decided by
        /// BleDataBase.SaveFb4HCalculationDetails, and the same holds for SaveFb4HSummary.
        /// </summary>
        public int SaveFb4HCalculationDetails(Fb4HCalculationDetails fb4HCalculationDetails, bool defaultRecord = false)
        {
            return _database.SaveFb4HCalculationDetails(fb4HCalculationDetails, defaultRecord);
        }

        public int SaveFb4HSummary(Fb4HSummary fb4HSummary, bool defaultRecord = false)
        {
            return _database.SaveFb4HSummary(fb4HSummary, defaultRecord);
        }

        public Fb4HCalculationDetails GetFb4HCalculationDetails(string date)
        {
            return _database.GetFb4HCalculationDetails(date);
        }

        public Fb4HSummary GetFb4HSummary(string date)
        {
            return _database.GetFb4HSummary(date);
        }

        public IList<Fb4HSummary> GetAllFb4HSummary()
        {
            return _database.GetAllFb4HSummary();
        }

        /// <summary>
        /// Returns no result, so a caller gets no report of what the database check did.
        /// </summary>
        public void CheckFb4HDaysCount()
        {
            _database.CheckFb4HDaysCount();
        }

        public int DeleteAllFb4HCalculationDetails()
        {
            return _database.DeleteAllFb4HCalculationDetails();
        }

        public int DeleteAllFb4HSummary()
        {
            return _database.DeleteAllFb4HSummary();
        }

        public IList<VoiceActivityWeek> GetVoiceActivityWeeks()
        {
            return _database.GetVoiceActivityWeeks();
        }
    }
}
