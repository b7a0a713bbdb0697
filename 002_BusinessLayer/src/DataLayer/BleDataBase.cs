using System;
using System.Collections.Generic;
using System.Linq;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using SQLite;
using Autofac;
using Foundation.Core.DataAccessLayer;

namespace BluetoothLE.Core.DataLayer
{
    /// <summary>
    /// Bluetooth LE local database helper class.
    /// </summary>
    public class BleDataBase : IDeviceInformationRepository, IFb4HDataRepository
    {
        private SQLiteConnection _connection;

        #region Constructor

        /// <summary>
        /// Constructor of the database tables
        /// </summary>
        public BleDataBase()
        {
            // The connection must be set before the tables are created. sqlite-net's CreateTable
            // creates a missing table and adds missing columns to an existing one, so this is
            // repeated on every construction.
            GetDbConnection();
            _connection.CreateTable<DeviceInformation>(CreateFlags.None);
            _connection.CreateTable<Fb4HCalculationDetails>(CreateFlags.None);
            _connection.CreateTable<Fb4HSummary>(CreateFlags.None);
        }
        #endregion

        private string key = "CIPHER_LICENSE_KEY_PLACEHOLDER";


        /// <summary>
        /// The connection comes from the container's FoundationDatabase. This class configures and
        /// uses it but never opens or closes it.
        /// </summary>
        private void GetDbConnection()
        {
            // The encrypted app database (AppData.DbPath, AppData.DbPassword) is opened once, by Foundation.Core.
            var connection = AutofacContainer.IoCContainer.Resolve<FoundationDatabase>().Connection;
            connection.ExecuteScalar<int>($"PRAGMA cipher_license = '{key}'");
            connection.ExecuteScalar<int>("PRAGMA cipher_migrate;");

            _connection = connection;
        }

        #region DeviceInformation Repository

        /// <summary>
        /// Returns the device information from the local database
        /// </summary>
        /// <param name="id">Item id</param>
        /// <returns></returns>
        public DeviceInformation GetDeviceInformation(int id)
        {
            return _connection.Table<DeviceInformation>().FirstOrDefault();
        }

        /// <summary>
        /// Saves the DeviceInformation item into the local Database
        /// </summary>
        /// <param name="record">The item.</param>
        /// <param name="defaultRecord">if true dont save into local Database (used for simulation only)</param>
        /// <returns>The number of lines inserted  </returns>
        public int SaveDeviceInformation(DeviceInformation record, bool defaultRecord = false)
        {
            int rows = 0;
            try
            {
                var count = _connection.Table<DeviceInformation>().Any();
                if (count == false)
                {
                    rows = _connection.Insert(record);
                }
                else
                {
                    if (!defaultRecord)
                        rows = _connection.Update(record);
                }
            }
            catch (ArgumentNullException)
            {
                rows = 0;
            }

            return rows;
        }

        #endregion

        #region FB4H Repository

        /// <summary>
        /// Saves the FB4H calculation details item into the local Database
        /// </summary>
        /// <param name="fb4HCalculationDetails">The item.</param>
        /// <param name="defaultRecord">if true, do not save the record into the local Database (used for simulation only)</param>
        /// <returns>The number of lines inserted </returns>
        public int SaveFb4HCalculationDetails(Fb4HCalculationDetails fb4HCalculationDetails, bool defaultRecord = false)
        {
            var rows = 0;

            try
            {
                // Rows are keyed by the Date string: at most one insert per date, and later saves
                // for that date update it unless defaultRecord is set.
                var count = _connection.Table<Fb4HCalculationDetails>().Count(v => v.Date == fb4HCalculationDetails.Date);
                if (count == 0)
                {
                    rows = _connection.Insert(fb4HCalculationDetails);
                }
                else
                {
                    if (!defaultRecord)
                        rows = _connection.Update(fb4HCalculationDetails);
                }
            }
            catch (ArgumentNullException)
            {
                rows = 0;
            }

            return rows;
        }

        /// <summary>
        /// Saves the FB4H summary item into the local Database
        /// </summary>
        /// <param name="fb4HSummary">The item.</param>
        /// <param name="defaultRecord">if true, do not save the record into the local Database (used for simulation only)</param>
        /// <returns>The number of lines inserted </returns>
        public int SaveFb4HSummary(Fb4HSummary fb4HSummary, bool defaultRecord = false)
        {
            var rows = 0;

            try
            {
                // Same per-date insert-or-update rule as SaveFb4HCalculationDetails.
                var count = _connection.Table<Fb4HSummary>().Count(v => v.Date == fb4HSummary.Date);
                if (count == 0)
                {
                    rows = _connection.Insert(fb4HSummary);
                }
                else
                {
                    if (!defaultRecord)
                        rows = _connection.Update(fb4HSummary);
                }
            }
            catch (ArgumentNullException)
            {
                rows = 0;
            }

            return rows;
        }


        /// <summary>
        /// Gets the FB4H calculation details object
        /// </summary>
        /// <param name="date">Date of record in string format</param>
        /// <returns>FB4H calculation details for specific day</returns>
        public Fb4HCalculationDetails GetFb4HCalculationDetails(string date)
        {
            Fb4HCalculationDetails fb4HCalculationDetails;

            try
            {
                // Returns null when no row matches the date.
                fb4HCalculationDetails = _connection.Table<Fb4HCalculationDetails>().FirstOrDefault(v => v.Date == date);
            }
            catch (ArgumentNullException)
            {
                return null;
            }

            return fb4HCalculationDetails;
        }

        /// <summary>
        /// Gets the FB4H summary object
        /// </summary>
        /// <param name="date">Date of record in string format</param>
        /// <returns>FB4H data summary for specific day</returns>
        public Fb4HSummary GetFb4HSummary(string date)
        {
            Fb4HSummary fb4HSummary;

            try
            {
                // Unlike the other readers, this catches every exception and returns null.
                fb4HSummary = _connection.Table<Fb4HSummary>().FirstOrDefault(v => v.Date == date);
            }
            catch (Exception)
            {
                return null;
            }

            return fb4HSummary;
        }

        /// <summary>
        /// Gets the FB4H summary list object
        /// </summary>
        /// <returns>All FB4H summaries</returns>
        public IList<Fb4HSummary> GetAllFb4HSummary()
        {
            IList<Fb4HSummary> fb4HSummaryList;

            try
            {
                fb4HSummaryList = _connection.Table<Fb4HSummary>().Select(i => i).ToList();

                // Sorts in memory on the Date string. The result is chronological only when the
                // stored date format sorts as text in date order.
                fb4HSummaryList = fb4HSummaryList.OrderBy(arg => arg.Date).ToList();
            }
            catch (ArgumentNullException)
            {
                fb4HSummaryList = new List<Fb4HSummary>();
            }

            return fb4HSummaryList;
        }

        /// <summary>
        /// Checks the number of how many days has been saved into the database
        /// There is a limit to save only the last 60 days
        /// </summary>
        public void CheckFb4HDaysCount()
        {
            // Removes at most one day per call, so with 62 stored days two calls are needed to
            // return to 60. The row removed is whichever the query returns first, because no order
            // is given. Delete<T> is called with Date as the primary key of both tables.
            if (_connection.Table<Fb4HSummary>().Count() <= 60)
                return;

            var fb4HSummary = _connection.Table<Fb4HSummary>().FirstOrDefault();
            if (fb4HSummary != null)
            {
                _connection.Delete<Fb4HSummary>(fb4HSummary.Date);
                _connection.Delete<Fb4HCalculationDetails>(fb4HSummary.Date);
            }
        }

        /// <summary>
        /// Delete all FB4H Calculation Details records from local Database
        /// </summary>
        /// <returns>Number of rows deleted</returns>
        public int DeleteAllFb4HCalculationDetails()
        {
            return _connection.DeleteAll<Fb4HCalculationDetails>();
        }

        /// <summary>
        /// Delete all FB4H Summary records from local Database
        /// </summary>
        /// <returns>Number of rows deleted</returns>
        public int DeleteAllFb4HSummary()
        {
            return _connection.DeleteAll<Fb4HSummary>();
        }

        #endregion

        #region Voice Activity

        /// <summary>
        /// Fetch 4 last weeks of voice activity scores from  the local database
        /// </summary>
        /// <returns>List of voice activity score</returns>
        public IList<VoiceActivityWeek> GetVoiceActivityWeeks()
        {
            return null;
        }

        #endregion
    }
}
