/*
 * Implements all seven repository interfaces the class lists over one SQLCipher-encrypted SQLite
 * connection. The constructor opens that connection and stores it in the static
 * DBManager.DbData.SqLiteConnection, and every data method reads it from there instead of holding
 * its own. Customers are upserted by CustomerId; audiograms, recommendations and sound comforts
 * are upserted by customer and ear side and stamped with UTC times and an Added or Modified
 * status. The per-customer delete methods cascade from audiogram to recommendation to sound
 * comfort and record each removed GUID in a deleted-customer or deleted-document table. HiData,
 * frequency and cluster rows are upserted on natural keys by copying the stored row's Id onto the
 * record so that Update hits it. Bulk inserts, updates and GUID-keyed deletes go through generic
 * transactional helpers, and the reporting methods filter by date range and then group or count in
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Core.BusinessLayer.Configuration;
using DBManager = Basic.Core.BusinessLayer.DBManager;
using HiDataDto = MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto;

namespace Basic.Core.DataLayer
{
    /// <summary>
    /// One object serves every listed interface, but its connection lives in shared static state,
    /// so constructing a second instance replaces the connection the first one also reads.
    /// </summary>
    public sealed class BasicDatabase : IAudiogramRepository, IConfigurationRepository, ICustomerRepository, IHiDataRepository, IRecommendationRepository, ISoundComfortRepository, IDeletedDatasetRepository
    {
        #region Constants

        private const string TableCustomer = "Customer";
        private const string TableAudiogram = "Audiogram";
        private const string TableRecommendation = "Recommendation";
        private const string TableSoundComfort = "SoundComfort";      
       
        private const string KeyCustomerId = "CustomerId";
        private const string KeyGuid = "Guid";
        private const string KeyLastName = "LastName";
        private const string KeyFirstName = "FirstName";
        private const string KeyDateOfBirth = "DateOfBirth";
        private const string KeyEarSide = "EarSide";

        #endregion

        /// <summary>
        /// Source of GUIDs for rows inserted without one; Instance and Connect each pass in a fresh
        /// GuidCreator.
        /// </summary>
        private readonly GuidCreator _guidCreator;   
     
        //Singleton instance. Shall be accessed through Instance only
        private static BasicDatabase _basicDatabase;

        private readonly string key = "YOUR_SQLCIPHER_LICENSE_KEY";

        /// <summary>
        /// Constructor that opens the database and creates the tables
        /// </summary>
        public BasicDatabase(GuidCreator guidCreator)
        {
            _guidCreator = guidCreator;          

            GetDbConnection();

            // Get the version of SQLCipher which is available
            var sqlCipherVersion = DBManager.DbData.SqLiteConnection.ExecuteScalar<string>("PRAGMA cipher_version;");

            // Verify whether the SQLCipher instance is FIPS compliant
            var sqlCipherFipsStatus = DBManager.DbData.SqLiteConnection.ExecuteScalar<string>("PRAGMA cipher_fips_status;");

            // Setup information on all the tables created.
            DBManager.DbData.SqLiteConnection.CreateTable<Configuration>();            
            // CreateTable creates a missing table from the class mapping and adds any new columns
            // to an existing one, so these calls run on every construction without losing rows.
            // The raw SQL statements below and DeleteRecordsByNonPrimaryKey address tables by
            // class name, so the mappings must keep those names.
            DBManager.DbData.SqLiteConnection.CreateTable<Customer>();
            DBManager.DbData.SqLiteConnection.CreateTable<Audiogram>();
            DBManager.DbData.SqLiteConnection.CreateTable<Recommendation>();
            DBManager.DbData.SqLiteConnection.CreateTable<HiData>();
            DBManager.DbData.SqLiteConnection.CreateTable<Frequency>();
            DBManager.DbData.SqLiteConnection.CreateTable<Cluster>();
            DBManager.DbData.SqLiteConnection.CreateTable<SoundComfort>();
            DBManager.DbData.SqLiteConnection.CreateTable<DeletedCustomer>();
            DBManager.DbData.SqLiteConnection.CreateTable<DeletedDocument>();
            DBManager.DbData.SqLiteConnection.CreateTable<Shoebox>();
            DBManager.DbData.SqLiteConnection.CreateTable<FunAndFastCluster>();
        }
      

        /// <summary>
        /// Opens the database connection and stores it for shared use
        /// </summary>
        private void GetDbConnection()
        {
            var connection = new SQLiteConnection(new SQLiteConnectionString(AppData.DbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache, false, AppData.DbPassword));

            // Set the license key
            connection.ExecuteScalar<int>(string.Format("PRAGMA cipher_license = '{0}'", key));

            // when using cipher 1.1, it may have to be converted to the new format using the following pragma:
            connection.ExecuteScalar<int>("PRAGMA cipher_migrate;");

            DBManager.DbData.SqLiteConnection = connection;
        }

       
        /// <summary>
        /// Global access point to the user database object. Only way for accessing the database object
        /// after instance is created
        /// </summary>
        public static BasicDatabase Instance
        {
            // Builds the instance on first access and reuses it after that, so the database is
            // opened and the tables are created by the first call that goes through Instance.
            get { return _basicDatabase ?? (_basicDatabase = new BasicDatabase(new GuidCreator())); }
        }
       
        /// <summary>
        /// Replaces the singleton with a new instance, which opens a new connection and overwrites
        /// the shared one. This is how to resume after Disconnect, because Instance keeps returning
        /// the existing object, whose connection has been disposed.
        /// </summary>
        public void Connect()
        {
            _basicDatabase = new BasicDatabase(new GuidCreator());
        }

        /// <summary>
        /// Closes and disposes the shared connection but leaves _basicDatabase set, so Connect has
        /// to run before the data methods can reach the database again.
        /// </summary>
        public void Disconnect()
        {
            //Close database connection
            DBManager.DbData.SqLiteConnection.Close();
            DBManager.DbData.SqLiteConnection.Dispose();
        }

        public int ReKeyDatabase(string currentPassword, string newPassword)
        {
            DBManager.DbData.SqLiteConnection.ExecuteScalar<int>(string.Format("PRAGMA key = '{0}';", EscapeSqlLiteral(currentPassword)));
            return DBManager.DbData.SqLiteConnection.ExecuteScalar<int>(string.Format("PRAGMA rekey = '{0}';", EscapeSqlLiteral(newPassword)));
        }
     

        #region Customer Methods

        /// <summary>
        /// Matches on CustomerId and returns null when no row matches.
        /// </summary>
        public Customer GetCustomer(string custId)
        {
            return DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => v.CustomerId == custId).FirstOrDefault();
        }

        public Customer GetCustomerByGuid(string guid)
        {
            return DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => v.Guid == guid).FirstOrDefault();
        }

        public IList<Customer> GetCustomers()
        {
            // Uses raw SQL for the ordering: last name, then first name, both compared
            // case-insensitively, then date of birth, so two customers with the same name are
            // ordered by birth date.
            return DBManager.DbData.SqLiteConnection.Query<Customer>("select * from Customer order by LastName collate nocase ASC , FirstName collate nocase ASC , DateOfBirth");         
        }

        public int GetCustomersCount()
        {
            // Counts every customer row, with no status or date filter.
            return DBManager.DbData.SqLiteConnection.Table<Customer>().Count();
        }

        public IList<Customer> GetChangedCustomers()
        {            
            // The single-record save methods only ever set Added or Modified. Rows written by
            // InsertCustomers or UpdateCustomers keep whatever Status the caller's records carry.
            return DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => (v.Status == EnumStatus.Added || v.Status == EnumStatus.Modified) ).ToList();
        }

        /// <summary>
        /// When isNewCustomer is true and another CustomerId already holds the same last name,
        /// first name, date of birth and notes, returns -2 without writing anything. Otherwise
        /// returns the row count from Insert or Update.
        /// </summary>
        public int SaveCustomer(Customer record, bool isNewCustomer)
        {
            var result = -2;
            if (isNewCustomer)
            {
                // Notes count as equal when they are the same, or when the stored value is null
                // and the incoming one is empty, so a row saved earlier without notes is still
                // found when the caller now passes an empty string.
                var existingCust = DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => v.LastName == record.LastName 
                                                                                               && v.FirstName == record.FirstName
                                                                                               && v.DateOfBirth == record.DateOfBirth
                                                                                               && (v.Notes == record.Notes || (v.Notes == null && record.Notes == string.Empty))).FirstOrDefault();
                if (existingCust != null)
                {
                    // The same person under the same CustomerId means the existing row is being
                    // saved again, so it is updated in place and the existence check below is
                    // skipped.
                    if ( existingCust.CustomerId != record.CustomerId)
                    {
                       return result;
                    }

                    record.ModifiedAt = DateTime.UtcNow;
                    record.Status = EnumStatus.Modified;
                    result = DBManager.DbData.SqLiteConnection.Update(record);
                    return result;
                }               
            }
          
            // Existence is decided by CustomerId alone. With no matching row, the record is
            // inserted with fresh timestamps and Added status; otherwise it is updated as
            // Modified. CreatedAt is not touched on update, so the value on the caller's record is
            // written back.
            if (DBManager.DbData.SqLiteConnection.Table<Customer>().Count(v => v.CustomerId == record.CustomerId) == 0)
            {
                //here GUID suppose to be returned for the new customer created.
                if (string.IsNullOrEmpty(record.Guid))
                {
                    // A GUID the caller already set is kept; only a null or empty one is replaced
                    // with a new value.
                    record.Guid = _guidCreator.GetGuid();
                }
                record.CreatedAt = DateTime.UtcNow;
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Added;
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Modified;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }

            return result;
        }

        /// <summary>
        /// Deletes in a fixed order: both tombstones from the customer's Guid, then audiograms
        /// (which also removes recommendations and sound comforts and resets the customer's flags),
        /// then shoebox data, and last the customer row, which Delete removes with custId as the
        /// primary key. If no customer has custId, reading customer.Guid throws before anything is
        /// deleted.
        /// </summary>
        public int DeleteCustomer(string custId)
        {
            var customer = GetCustomer(custId);
            SaveDeletedCustomer(customer.Guid);
            // The customer's GUID is written to both the deleted-customer table and the
            // deleted-document table.
            SaveDeletedDocument(customer.Guid);
      
            if (DBManager.DbData.SqLiteConnection.Table<Audiogram>().Count(v => v.CustomerId == custId) > 0)
            {
                // DeleteAudiograms ends by saving the customer as Modified, so this row is updated
                // just before it is deleted below.
                DeleteAudiograms(custId);
            }           

            if (DBManager.DbData.SqLiteConnection.Table<Shoebox>().Count(v => v.CustomerId == custId) > 0)
            {
                DeleteShoeboxData(custId);
            }

            return DBManager.DbData.SqLiteConnection.Delete<Customer>(custId);
        }

        public int UpdateCustomers(IEnumerable<Customer> customers)
        {
            // UpdateAll matches each record by its primary key; no timestamps or Status are set
            // here.
            return UpdateRecords(customers);
        }

        /// <summary>
        /// Runs InsertAll in one transaction and stores the records as given, with no GUIDs,
        /// timestamps or Status filled in.
        /// </summary>
        public int InsertCustomers(IEnumerable<Customer> customers)
        {
            return InsertRecords(customers);          
        }

        /// <summary>
        /// Inserts first and then updates, inside one outer transaction, so either both sets are
        /// stored or neither is.
        /// </summary>
        public void InsertAndUpdateCustomers(IEnumerable<Customer> customersToInsert, IEnumerable<Customer> customersToUpdate)
        {
            InsertAndUpdateRecords(customersToInsert, customersToUpdate);
        }

        /// <summary>
        /// Removes customers by Guid in one transaction. Unlike DeleteCustomer, it writes no
        /// tombstones and leaves the customers' audiograms and other documents in place.
        /// </summary>
        public void DeleteCustomers(IList<string> customerGuids)
        {
            DeleteRecordsByNonPrimaryKey<Customer>(customerGuids);
        }        

        public int GetNewCustomersForDates(DateTime fromDateTime, DateTime toDateTime)
        {
            // Filters on CreationDate rather than CreatedAt, with both bounds inclusive, and
            // counts the materialized list.
            return (DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => v.CreationDate >= fromDateTime && v.CreationDate <= toDateTime)).ToList().Count;            
        }

        /// <summary>
        /// A customer counts once if its own row, or any of its audiograms, recommendations or
        /// sound comforts, has ModifiedAt inside the inclusive range and IsTimeSpanMore reports
        /// that ModifiedAt lies beyond a minute of CreatedAt. changedCustIds holds each CustomerId
        /// once across all four tables.
        /// </summary>
        public int GetModifiedCustomersForDates(DateTime fromDateTime, DateTime toDateTime)
        {
            IList<string> changedCustIds = new List<string>();

            foreach (var customer in DBManager.DbData.SqLiteConnection.Table<Customer>().Where(v => v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime))
            {
                if (IsTimeSpanMore(customer.ModifiedAt, customer.CreatedAt) && !changedCustIds.Contains(customer.CustomerId))
                {
                    changedCustIds.Add(customer.CustomerId);
                }
            }


            foreach (var audiogram in DBManager.DbData.SqLiteConnection.Table<Audiogram>().Where(v => v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime))
            {
                if (IsTimeSpanMore(audiogram.ModifiedAt, audiogram.CreatedAt) && !changedCustIds.Contains(audiogram.CustomerId))
                {
                    changedCustIds.Add(audiogram.CustomerId);
                }
            }

            // For recommendations and sound comforts, the query also excludes rows whose
            // ModifiedAt equals CreatedAt; IsTimeSpanMore would reject those anyway, because a
            // zero difference returns false.
            foreach (var recommendation in DBManager.DbData.SqLiteConnection.Table<Recommendation>().Where(v => v.ModifiedAt != v.CreatedAt && v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime))
            {
                if (IsTimeSpanMore(recommendation.ModifiedAt, recommendation.CreatedAt) && !changedCustIds.Contains(recommendation.CustomerId))
                {
                    changedCustIds.Add(recommendation.CustomerId);
                }
            }

            foreach (var soundComfort in DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Where(v => v.ModifiedAt != v.CreatedAt && v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime))
            {
                if (IsTimeSpanMore(soundComfort.ModifiedAt, soundComfort.CreatedAt) && !changedCustIds.Contains(soundComfort.CustomerId))
                {
                    changedCustIds.Add(soundComfort.CustomerId);
                }
            }
                     
            // Each ID is looked up, and even a null lookup result is added, so the returned count
            // always equals changedCustIds.Count.
            IList<Customer> custsmodified = new List<Customer>();
            foreach (var custId in changedCustIds)
            {
                custsmodified.Add(GetCustomer(custId));
            }
            return custsmodified.Count();
        }

        /// <summary>
        /// Returns false when either time is null. Also returns false when the difference's Minutes
        /// component is at most 1 in absolute value and its Hours and Days components are both
        /// zero; seconds are ignored. Examples: 1 min 59 s gives Minutes 1 and false; 2 min gives
        /// true; 1 h 0 min gives Hours 1 and true; minus 30 s gives false.
        /// </summary>
        private bool IsTimeSpanMore(DateTime? modifiedAt, DateTime? createdAt)
        {
            if (modifiedAt.HasValue && createdAt.HasValue)
            {
                var diff = modifiedAt.Value.Subtract(createdAt.Value);
                if (Math.Abs(diff.Minutes) <= 1 && Math.Abs(diff.Hours) == 0 && Math.Abs(diff.Days) == 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region Audiogram Methods

        /// <summary>
        /// Returns the first audiogram for this customer and ear, or null. SaveAudiogram inserts
        /// only when no row exists for the pair.
        /// </summary>
        public Audiogram GetAudiogram(string custId, EnumEarSide side)
        {
            return DBManager.DbData.SqLiteConnection.Table<Audiogram>().Where(v => v.CustomerId == custId && v.EarSide == side).FirstOrDefault();
        }       

        public Audiogram GetAudiogramByGuid(string docGuid)
        {
            return DBManager.DbData.SqLiteConnection.Table<Audiogram>().Where(v => v.Guid == docGuid).FirstOrDefault();
        }

        public IList<Audiogram> GetAudiograms()
        {
            // Returns every audiogram row, unfiltered.
            return DBManager.DbData.SqLiteConnection.Table<Audiogram>().Select(i => i).ToList();
        }

        public IList<Audiogram> GetAudiograms(string custId)
        {
            return DBManager.DbData.SqLiteConnection.Table<Audiogram>().Where(i => i.CustomerId == custId).ToList();
        }

        public IList<Audiogram> GetChangedAudiograms()
        {
            return DBManager.DbData.SqLiteConnection.Table<Audiogram>().Where(v => (v.Status == EnumStatus.Added || v.Status == EnumStatus.Modified)).ToList();
        }

        /// <summary>
        /// Upsert keyed on CustomerId and EarSide. On insert, a Guid, CreatedAt or ModifiedAt the
        /// caller supplied is kept and only missing ones are filled, unlike SaveRecommendation and
        /// SaveSoundComfort, which always stamp both times. On update, Update matches the record's
        /// primary key, so the record must carry the key of the stored row for that customer and
        /// ear.
        /// </summary>
        public int SaveAudiogram(Audiogram record)
        {
            int result;
            if (DBManager.DbData.SqLiteConnection.Table<Audiogram>().Count(v => v.CustomerId == record.CustomerId && v.EarSide == record.EarSide) == 0)
            {
                if (string.IsNullOrEmpty(record.Guid))
                {
                    record.Guid = _guidCreator.GetGuid();
                }
                if (!record.CreatedAt.HasValue)
                {
                    record.CreatedAt = DateTime.UtcNow;
                }
                if (!record.ModifiedAt.HasValue)
                {
                    record.ModifiedAt = DateTime.UtcNow;
                }
                record.Status = EnumStatus.Added;
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Modified;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }
            return result;
        }

        /// <summary>
        /// Removes recommendations first (which also removes sound comforts), then writes one
        /// deleted-document entry per audiogram GUID, then deletes the rows. The customer is then
        /// reset: pairing and fitting flags false, NoRecommendation, both pairing addresses 0. It
        /// is saved as an existing customer, and that save's result is returned rather than the
        /// number of audiograms removed. The reset runs even when the customer had no audiograms.
        /// </summary>
        public int DeleteAudiograms(string custId)
        {            
            if (DBManager.DbData.SqLiteConnection.Table<Recommendation>().Count(v => v.CustomerId == custId) > 0)
            {
                DeleteRecommendations(custId);
            }
            
            if (DBManager.DbData.SqLiteConnection.Table<Audiogram>().Count(v => v.CustomerId == custId) > 0)
            {
                foreach (var doc in GetAudiograms(custId))
                {
                    SaveDeletedDocument(doc.Guid);
                }
                DBManager.DbData.SqLiteConnection.Execute("delete from Audiogram where CustomerId =?", custId);
            }

            var customer = GetCustomer(custId);
            customer.IsRightEarPairingDone = false;
            customer.IsRightEarFittingDone = false;
            customer.IsLeftEarPairingDone = false;
            customer.IsLeftEarFittingDone = false;
            customer.RecommendationStatus = EnumRecommendation.NoRecommendation;
            customer.RightPairingAddress = 0;
            customer.LeftPairingAddress = 0;

            return SaveCustomer(customer, false);
        }

        /// <summary>
        /// Per-ear version: removes that ear's recommendation (and its sound comfort), records the
        /// audiogram GUID, deletes the row, and clears only that ear's pairing and fitting flags.
        /// RecommendationStatus and the pairing addresses are left unchanged. A side other than
        /// Left or Right changes no flag, but the customer is still saved as Modified.
        /// </summary>
        public int DeleteAudiogram(string custId, EnumEarSide side)
        {
            if (DBManager.DbData.SqLiteConnection.Table<Recommendation>().Count(v => v.CustomerId == custId && v.EarSide == side) > 0)
            {
                DeleteRecommendation(custId, side);
            }
            
            if (DBManager.DbData.SqLiteConnection.Table<Audiogram>().Count(v => v.CustomerId == custId && v.EarSide == side) > 0)
            {
                var doc = GetAudiogram(custId, side);
                SaveDeletedDocument(doc.Guid);
                DBManager.DbData.SqLiteConnection.Execute("delete from Audiogram where CustomerId =? and EarSide =?", custId, side);
            }
            
            var customer = GetCustomer(custId);
            switch (side)
            {
                case EnumEarSide.Left:
                    customer.IsLeftEarPairingDone = false;
                    customer.IsLeftEarFittingDone = false;
                    break;
                case EnumEarSide.Right:
                    customer.IsRightEarPairingDone = false;
                    customer.IsRightEarFittingDone = false;
                    break;
            }
            
            return SaveCustomer(customer, false);
        }

        public int UpdateAudiograms(IEnumerable<Audiogram> audiograms)
        {
            return UpdateRecords(audiograms);
        }

        public int InsertAudiograms(IEnumerable<Audiogram> audiograms)
        {
            return InsertRecords(audiograms);
        }

        public void InsertAndUpdateAudiograms(IEnumerable<Audiogram> audiogramsToInsert, IEnumerable<Audiogram> audiogramsToUpdate)
        {
            InsertAndUpdateRecords(audiogramsToInsert, audiogramsToUpdate);
        }

        /// <summary>
        /// This overload takes GUIDs rather than a customer ID and deletes only Audiogram rows,
        /// with no cascade, tombstones or customer reset.
        /// </summary>
        public void DeleteAudiograms(IList<string> audiogramGuids)
        {
            DeleteRecordsByNonPrimaryKey<Audiogram>(audiogramGuids);
        }

        #endregion

        #region Recommendation Methods

        public Recommendation GetRecommendation(string custId, EnumEarSide side)
        {
            // Returns the first recommendation for this customer and ear, or null when there is
            // none.
            return DBManager.DbData.SqLiteConnection.Table<Recommendation>().Where(v => v.CustomerId == custId && v.EarSide == side).FirstOrDefault();
        }

        public Recommendation GetRecommendationByGuid(string docGuid)
        {
            return DBManager.DbData.SqLiteConnection.Table<Recommendation>().Where(v => v.Guid == docGuid).FirstOrDefault();
        }

        public IList<Recommendation> GetRecommendations(string custId)
        {
            return DBManager.DbData.SqLiteConnection.Table<Recommendation>().Where(i => i.CustomerId == custId).ToList();
        }

        public IList<Recommendation> GetRecommendations()
        {
            return DBManager.DbData.SqLiteConnection.Table<Recommendation>().Select(i => i).ToList();
        }

        public IList<Recommendation> GetChangedRecommendations()
        {
            return DBManager.DbData.SqLiteConnection.Table<Recommendation>().Where(v => (v.Status == EnumStatus.Added || v.Status == EnumStatus.Modified)).ToList();
        }

        /// <summary>
        /// Upsert keyed on CustomerId and EarSide. On insert, CreatedAt and ModifiedAt are both
        /// overwritten with the current UTC time even if the caller set them; on update, Update
        /// matches the record's primary key.
        /// </summary>
        public int SaveRecommendation(Recommendation record)
        {
            int result;           
            if (DBManager.DbData.SqLiteConnection.Table<Recommendation>().Count(v => v.CustomerId == record.CustomerId && v.EarSide == record.EarSide) == 0)
            {
                if (string.IsNullOrEmpty(record.Guid))
                {
                    record.Guid = _guidCreator.GetGuid();
                }
                record.CreatedAt = DateTime.UtcNow;
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Added;
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Modified;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }
            return result;
        }

        /// <summary>
        /// Sound comforts are cleared before the early return, so they are removed even when the
        /// customer has no recommendation. Returns 0 when there is nothing to delete, otherwise the
        /// number of Recommendation rows deleted.
        /// </summary>
        public int DeleteRecommendations(string custId)
        {
            // First clean up dependent tables
            if (DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Count(v => v.CustomerId == custId) > 0)
            {
                DeleteSoundComforts(custId);
            }

            if (DBManager.DbData.SqLiteConnection.Table<Recommendation>().Count(v => v.CustomerId == custId) <= 0)
            {
                return 0;
            }

            // Every GUID is recorded before the bulk delete, so each removed recommendation
            // appears in GetDeletedDocuments.
            foreach (var doc in GetRecommendations(custId))
            {
                SaveDeletedDocument(doc.Guid);
            }

            return DBManager.DbData.SqLiteConnection.Execute("delete from Recommendation where CustomerId =?", custId);
        }

        /// <summary>
        /// Per-ear counterpart of DeleteRecommendations, with the same order and the same return
        /// rule, limited to the given side.
        /// </summary>
        public int DeleteRecommendation(string custId, EnumEarSide side)
        {
            // First clean up dependent tables
            if (DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Count(v => v.CustomerId == custId && v.EarSide == side) > 0)
            {
                DeleteSoundComfort(custId, side);
            }

            if (DBManager.DbData.SqLiteConnection.Table<Recommendation>().Count(v => v.CustomerId == custId && v.EarSide == side) <= 0)
            {
                return 0;
            }

            var doc = GetRecommendation(custId, side);
            SaveDeletedDocument(doc.Guid);

            return DBManager.DbData.SqLiteConnection.Execute("delete from Recommendation where CustomerId =? and EarSide =?", custId, side);
        }

        public int UpdateRecommendations(IEnumerable<Recommendation> recommendations)
        {            
            return UpdateRecords(recommendations);
        }

        public int InsertRecommendations(IEnumerable<Recommendation> recommendations)
        {
            return InsertRecords(recommendations);            
        }

        public void InsertAndUpdateRecommendations(IEnumerable<Recommendation> recommendationsToInsert, IEnumerable<Recommendation> recommendationsToUpdate)
        {
            InsertAndUpdateRecords(recommendationsToInsert, recommendationsToUpdate);
        }

        /// <summary>
        /// Removes by GUID with no sound-comfort cascade and no tombstones.
        /// </summary>
        public void DeleteRecommendations(IList<string> recommendationGuids)
        {
            DeleteRecordsByNonPrimaryKey<Recommendation>(recommendationGuids);
        }

        #endregion

        #region HIFitting Methods

        /// <summary>
        /// Counts recommendations modified within the inclusive range whose ear is paired on the
        /// owning customer. Example: a customer with the right ear paired and the left not, holding
        /// one recommendation per ear, adds 1. Each recommendation needs its own customer lookup.
        /// </summary>
        public int NumberOfHIsFittedTotal(DateTime fromDateTime, DateTime toDateTime)
        {
            int result = 0;

            foreach (var recommendation in DBManager.DbData.SqLiteConnection.Table<Recommendation>()
                .Where(v => v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime)
                .ToList())
            {
                Customer cust = GetCustomer(recommendation.CustomerId);
                if ((recommendation.EarSide == EnumEarSide.Right && cust.IsRightEarPairingDone) ||
                    (recommendation.EarSide == EnumEarSide.Left && cust.IsLeftEarPairingDone))
                {
                    result = result + 1;
                }
            }
       
            return result;
        }

        /// <summary>
        /// Uses the same range, grouped by HiName: each passing recommendation adds 1 to its name's
        /// count. The test differs from NumberOfHIsFittedTotal: a Right or Left recommendation
        /// passes only if that ear is paired, while any other side passes with no pairing check.
        /// Example: name A on two paired ears and B on one gives A 2 and B 1.
        /// </summary>
        public IDictionary<string, int> NumberOfHIsFittedRespectively(DateTime fromDateTime, DateTime toDateTime)
        {
            IDictionary<string, int> result = new Dictionary<string, int>();


            // Group by and Join not supported by the SQLite .Net APIs so we have to do this in code.
            foreach (var recommendation in DBManager.DbData.SqLiteConnection.Table<Recommendation>()
                .Where(v => v.ModifiedAt >= fromDateTime && v.ModifiedAt <= toDateTime)
                .ToList())
            {
                Customer cust = GetCustomer(recommendation.CustomerId);
                if ((recommendation.EarSide != EnumEarSide.Right || cust.IsRightEarPairingDone) &&
                    (recommendation.EarSide != EnumEarSide.Left || cust.IsLeftEarPairingDone))
                {
                    var hiName = recommendation.HiName;
                    if (!result.ContainsKey(hiName))
                    {
                        result.Add(hiName, 1);
                    }
                    else
                    {
                        result[hiName]++;
                    }
                }
            }
            // Rebuilds the dictionary from the entries sorted by count, highest first.
            result = result.OrderByDescending(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
           
            return result;
        }

        #endregion

        #region Configuration Methods

        public IList<Configuration> GetConfigurations()
        {
            return DBManager.DbData.SqLiteConnection.Table<Configuration>().Select(i => i).ToList();
        }

        public Configuration GetConfiguration(int id)
        {
            // Returns null when no configuration has this Id.
            return DBManager.DbData.SqLiteConnection.Table<Configuration>().FirstOrDefault(v => v.Id == id);
        }

        /// <summary>
        /// When the table is empty, inserts the record with a new GUID and both timestamps,
        /// whatever defaultRecord says. When a row exists, updates through the record's primary key
        /// unless defaultRecord is true; in that case nothing is written and 0 is returned, so
        /// saving a default record again leaves the stored configuration unchanged.
        /// </summary>
        public int SaveConfiguration(Configuration record, bool defaultRecord = false)
        {
            int result = 0;
            if (!DBManager.DbData.SqLiteConnection.Table<Configuration>().Any())
            {
                //here GUID suppose to be returned for the new configuration 
                record.Guid = _guidCreator.GetGuid();
                record.CreatedAt = DateTime.UtcNow;
                record.ModifiedAt = DateTime.UtcNow;
                result = DBManager.DbData.SqLiteConnection.Insert(record);

            }
            else
            {
                if (!defaultRecord)
                {
                    record.ModifiedAt = DateTime.UtcNow;
                    result = DBManager.DbData.SqLiteConnection.Update(record);
                }
            }
            return result;
        }

        public int UpdateConfiguration(IEnumerable<Configuration> configurations)
        {
            return UpdateRecords(configurations);
        }

        #endregion

        #region HIData Methods

        public IList<HiData> GetHiData()
        {
            return DBManager.DbData.SqLiteConnection.Table<HiData>().Select(i => i).ToList();
        }

        /// <summary>
        /// Upsert keyed on Brand, HIName and CouplingType. On insert, any supplied Guid is replaced
        /// with a new one. On update, the stored Id is copied onto the record so Update overwrites
        /// that row, and a new Guid is created only when the incoming one is null; an empty string
        /// is kept.
        /// </summary>
        public int SaveHiData(HiData record)
        {
            var result = 0;

            var existingEntry = DBManager.DbData.SqLiteConnection.Table<HiData>().Where(v => v.Brand == record.Brand
                                                                                          && v.HIName == record.HIName
                                                                                          && v.CouplingType == record.CouplingType).FirstOrDefault();
            if (existingEntry == null)
            {                
                record.Guid = _guidCreator.GetGuid();
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                if (record.Guid == null)
                {
                    record.Guid = _guidCreator.GetGuid();
                }
                
                record.Id = existingEntry.Id;
                result = DBManager.DbData.SqLiteConnection.Update(record);              
            }

            return result;
        }

        public int DeleteAllHiData()
        {
            // Empties the whole HiData table and returns the number of rows removed.
            return DBManager.DbData.SqLiteConnection.DeleteAll<HiData>();
        }

        public int UpdateHiData(IEnumerable<HiData> hiData)
        {
            return UpdateRecords(hiData);
        }

        #endregion

        #region FrequencyData methods

        public IList<Frequency> GetFrequencyData(string hiName, string couplingType)
        {
            // Matches HIName and CouplingType exactly, so case differences find nothing here,
            // unlike GetFunAndFastClusterData.
            return DBManager.DbData.SqLiteConnection.Table<Frequency>().Where(i => i.HIName == hiName && i.CouplingType == couplingType).ToList();
        }
     
        public IList<Frequency> GetFrequencyData()
        {
            return DBManager.DbData.SqLiteConnection.Table<Frequency>().Select(i => i).ToList();
        }

        /// <summary>
        /// Upsert keyed on HIName, Freq and CouplingType, using the stored Id for updates. The
        /// record's own Guid is written on update, so a null or different Guid replaces the stored
        /// one.
        /// </summary>
        public int SaveFrequencyData(Frequency record)
        {
            var result = 0;

            var existingEntry = DBManager.DbData.SqLiteConnection.Table<Frequency>().Where(v => v.HIName == record.HIName
                                                                                              && v.Freq == record.Freq
                                                                                              && v.CouplingType == record.CouplingType).FirstOrDefault();

            if (existingEntry == null)
            {                
                record.Guid = _guidCreator.GetGuid();
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.Id = existingEntry.Id;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }

            return result;
        }

        public int DeleteAllFrequencyData()
        {
            return DBManager.DbData.SqLiteConnection.DeleteAll<Frequency>();
        }

        public int UpdateFreqData(IEnumerable<Frequency> frequencies)
        {
            return UpdateRecords(frequencies);
        }
        #endregion

        #region ClusterData methods

        public IList<Cluster> GetClusterData(string hiName, string couplingType)
        {
            return DBManager.DbData.SqLiteConnection.Table<Cluster>().Where(i => i.HIName == hiName && i.CouplingType == couplingType).ToList();
        }

        public IList<Cluster> GetClusterData()
        {
            return DBManager.DbData.SqLiteConnection.Table<Cluster>().Select(i => i).ToList();
        }

        /// <summary>
        /// Same pattern as SaveFrequencyData, keyed on HIName, ClusterNumber and CouplingType.
        /// </summary>
        public int SaveClusterData(Cluster record)
        {
            var result = 0;

            var existingEntry = DBManager.DbData.SqLiteConnection.Table<Cluster>().Where(v => v.HIName == record.HIName
                                                                                           && v.ClusterNumber == record.ClusterNumber
                                                                                           && v.CouplingType == record.CouplingType).FirstOrDefault();
            if (existingEntry == null)
            {
                record.Guid = _guidCreator.GetGuid();
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.Id = existingEntry.Id;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }

            return result;
        }

        /// <summary>
        /// Finds the first FunAndFastCluster whose HIName matches ignoring case and whose inclusive
        /// ranges contain both the audiogram's 500 Hz value and its 2 kHz value; returns null when
        /// none does. Example: values 40 and 60 match a row with a 500 Hz range of 30 to 45 and a 2
        /// kHz range of 55 to 70. CouplingType is not compared, although SaveFunAndFastClusterData
        /// keys on it.
        /// </summary>
        public FunAndFastCluster GetFunAndFastClusterData(Audiogram audiogram, HiDataDto hiDataDto)
        {
            return DBManager.DbData.SqLiteConnection.Table<FunAndFastCluster>()
                .Where(x => x.HIName.ToLower() == hiDataDto.HIName.ToLower() 
                    && audiogram.Frequency500Hz >= x.V500HzMin && audiogram.Frequency500Hz <= x.V500HzMax
                    && audiogram.Frequency2KHz >= x.V2KMin && audiogram.Frequency2KHz <= x.V2KMax).FirstOrDefault();
        }

        /// <summary>
        /// Upsert keyed on HIName, CellId and CouplingType. Unlike the other reference upserts, it
        /// copies both Id and Guid from the stored row, so a row's GUID stays the same across
        /// updates.
        /// </summary>
        public int SaveFunAndFastClusterData(FunAndFastCluster record)
        {
            var result = 0;

            var existingEntry = DBManager.DbData.SqLiteConnection.Table<FunAndFastCluster>()
                .Where(v => v.HIName == record.HIName 
                    && v.CellId == record.CellId
                    && v.CouplingType == record.CouplingType).FirstOrDefault();
            if (existingEntry == null)
            {
                record.Guid = _guidCreator.GetGuid();
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.Id = existingEntry.Id;
                record.Guid = existingEntry.Guid;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }

            return result;
        }

        public int DeleteAllClusterData()
        {
            // Clears only the Cluster table; FunAndFastCluster rows are left in place.
            return DBManager.DbData.SqLiteConnection.DeleteAll<Cluster>();
        }

        public int UpdateClusterData(IEnumerable<Cluster> clusters)
        {
            return UpdateRecords(clusters);
        }

        #endregion

        #region SoundComfort Methods

        public SoundComfort GetSoundComfort(string custId, EnumEarSide earSide)
        {
            return DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Where(v => v.CustomerId == custId && v.EarSide == earSide).FirstOrDefault();
        }

        public SoundComfort GetSoundComfortByGuid(string docGuid)
        {
            return DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Where(v => v.Guid == docGuid).FirstOrDefault();
        }

        public IList<SoundComfort> GetSoundComforts(string custId)
        {
            return DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Where(i => i.CustomerId == custId).ToList();
        }

        public IList<SoundComfort> GetSoundComforts()
        {
            return DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Select(i => i).ToList();
        }

        public IList<SoundComfort> GetChangedSoundComforts()
        {
            return DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Where(v => (v.Status == EnumStatus.Added || v.Status == EnumStatus.Modified)).ToList();
        }

        /// <summary>
        /// Upsert keyed on CustomerId and EarSide, with the same stamping as SaveRecommendation:
        /// both times are set fresh on insert, and only ModifiedAt changes on update.
        /// </summary>
        public int SaveSoundComfort(SoundComfort record)
        {
            int result;
            if (DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Count(v => v.CustomerId == record.CustomerId && v.EarSide == record.EarSide) == 0)
            {
                if (string.IsNullOrEmpty(record.Guid))
                {
                    record.Guid = _guidCreator.GetGuid();
                }
                record.CreatedAt = DateTime.UtcNow;
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Added;
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                record.ModifiedAt = DateTime.UtcNow;
                record.Status = EnumStatus.Modified;
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when the customer has no sound comforts; otherwise records each GUID as a
        /// deleted document and returns the number of rows deleted.
        /// </summary>
        public int DeleteSoundComforts(string custId)
        {
            if (DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Count(v => v.CustomerId == custId) <= 0)
            {
                return 0;
            }

            foreach (var doc in GetSoundComforts(custId))
            {
                SaveDeletedDocument(doc.Guid);
            }

            return DBManager.DbData.SqLiteConnection.Execute("delete from SoundComfort where CustomerId =?", custId);
        }

        /// <summary>
        /// Per-ear counterpart of DeleteSoundComforts, with the same tombstone and return rules.
        /// </summary>
        public int DeleteSoundComfort(string custId, EnumEarSide earSide)
        {
            if (DBManager.DbData.SqLiteConnection.Table<SoundComfort>().Count(v => v.CustomerId == custId && v.EarSide == earSide) <= 0)
            {
                return 0;
            }

            var doc = GetSoundComfort(custId, earSide);
            SaveDeletedDocument(doc.Guid);

            return DBManager.DbData.SqLiteConnection.Execute("delete from SoundComfort where CustomerId =? and EarSide =?", custId, earSide);
        }

        public int UpdateSoundComforts(IEnumerable<SoundComfort> soundComforts)
        {
            return UpdateRecords(soundComforts);
        }

        public int InsertSoundComforts(IEnumerable<SoundComfort> soundComforts)
        {
            return InsertRecords(soundComforts);
        }

        public void InsertAndUpdateSoundComforts(IEnumerable<SoundComfort> soundComfortsToInsert, IEnumerable<SoundComfort> soundComfortsToUpdate)
        {
            InsertAndUpdateRecords(soundComfortsToInsert, soundComfortsToUpdate);
        }

        public void DeleteSoundComforts(IList<string> soundComfortGuids)
        {
            DeleteRecordsByNonPrimaryKey<SoundComfort>(soundComfortGuids);
        }

        #endregion

        #region Delete Sync Methods

        /// <summary>
        /// The delete methods above call these two before removing rows. GetDeletedCustomers and
        /// GetDeletedDocuments return the recorded GUIDs, and the Clear methods remove the GUIDs
        /// passed to them.
        /// </summary>
        public int SaveDeletedCustomer(string custGuid)
        {
            return DBManager.DbData.SqLiteConnection.Insert(new DeletedCustomer {Guid = custGuid });
        }

        public int SaveDeletedDocument(string docGuid)
        {
            return DBManager.DbData.SqLiteConnection.Insert(new DeletedDocument {Guid = docGuid });
        }

        public IList<string> GetDeletedCustomers()
        {
            // Projects only the Guid column, so callers get plain strings rather than rows.
            return DBManager.DbData.SqLiteConnection.Table<DeletedCustomer>().Select(v => v.Guid).ToList();
        }

        public IList<string> GetDeletedDocuments()
        {
            return DBManager.DbData.SqLiteConnection.Table<DeletedDocument>().Select(v => v.Guid).ToList();
        }

        public void ClearDeletedCustomers(IList<string> customerGuids)
        {
            DeleteRecordsByNonPrimaryKey<DeletedCustomer>(customerGuids);
        }

        public void ClearDeletedDocuments(IList<string> documentGuids)
        {
            DeleteRecordsByNonPrimaryKey<DeletedDocument>(documentGuids);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// UpdateAll with true runs in its own transaction, matches each record by its primary key
        /// and returns the number of rows updated.
        /// </summary>
        private int UpdateRecords<T>(IEnumerable<T> records)
        {
            return DBManager.DbData.SqLiteConnection.UpdateAll(records, true);
        }

        /// <summary>
        /// InsertAll with true likewise runs in one transaction and returns the number of rows
        /// inserted.
        /// </summary>
        private int InsertRecords<T>(IEnumerable<T> records)
        {
            return DBManager.DbData.SqLiteConnection.InsertAll(records, true);
        }

        private void InsertAndUpdateRecords<T>(IEnumerable<T> recordsToInsert, IEnumerable<T> recordsToUpdate)
        {
            // The outer transaction contains both inner calls, so a failure in the updates also
            // rolls back the inserts, and the exception is passed on to the caller.
            DBManager.DbData.SqLiteConnection.RunInTransaction(() =>
                {
                    DBManager.DbData.SqLiteConnection.InsertAll(recordsToInsert, true);
                    DBManager.DbData.SqLiteConnection.UpdateAll(recordsToUpdate, true);
                }
            );
        }

        /// <summary>
        /// Deletes each key as a primary key inside one transaction; the class uses this only for
        /// Shoebox rows, keyed by ShoeboxId.
        /// </summary>
        private void DeleteRecordsByPrimaryKey<T>(IList<string> primaryKeys)
        {
            DBManager.DbData.SqLiteConnection.RunInTransaction(() =>
                {
                    foreach (var key in primaryKeys)
                    {
                        DBManager.DbData.SqLiteConnection.Delete<T>(key);
                    }
                }
            );
        }

        /// <summary>
        /// Issues one delete statement per key, all in one transaction, against rows whose Guid
        /// column equals the key; each key is bound as a parameter. The table name comes from
        /// typeof(T).Name, so T must map to a table of the same name that has a Guid column.
        /// </summary>
        private void DeleteRecordsByNonPrimaryKey<T>(IList<string> keys)
        {
            DBManager.DbData.SqLiteConnection.RunInTransaction(() =>
                {
                    foreach (var key in keys)
                    {
                        var sql = "delete from " + typeof(T).Name + " where Guid =?";
                        DBManager.DbData.SqLiteConnection.Execute(sql, key);
                    }
                }
            );
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, and turns null
        /// into an empty string. Example: a'b becomes a''b.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        #endregion

        #region ShoeboxData Methods

        public Shoebox GetShoeboxDataById(string shoeboxId)
        {
            // Get the record with the specific shoeboxId
            return DBManager.DbData.SqLiteConnection.Table<Shoebox>().Where(v => v.ShoeboxId == shoeboxId).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first shoebox for this customer, or null when there is none.
        /// </summary>
        public Shoebox GetShoeboxDataByCustomerId(string customerId)
        {
            // Get the record with the specific customerId
            return DBManager.DbData.SqLiteConnection.Table<Shoebox>().Where(v => v.CustomerId == customerId).FirstOrDefault();
        }

        /// <summary>
        /// Returns -1 with no write when CustomerId does not parse as a GUID; for example, abc
        /// returns -1. Otherwise upserts by CustomerId with no GUID, timestamp or Status handling,
        /// and Update matches the record's primary key.
        /// </summary>
        public int SaveShoeboxData(Shoebox record)
        {
            int result;

            // Check if the record.CustomerId is a valid GUID value. If it is invalid then return a result of -1. if its Valid simply save.
            Guid customerId;
            if (!System.Guid.TryParse(record.CustomerId, out customerId))
            {
                // Not a valid GUID. return -1.
                return -1;
            }
           
            // Check whether a record for this customer is already stored.
            if (DBManager.DbData.SqLiteConnection.Table<Shoebox>().Count(v => v.CustomerId == record.CustomerId) == 0)
            {
                // If the record does not exist, insert the record.
                result = DBManager.DbData.SqLiteConnection.Insert(record);
            }
            else
            {
                // If the record already exists, update the record with the record details sent.
                result = DBManager.DbData.SqLiteConnection.Update(record);
            }
            return result;
        }

        public int DeleteShoeboxData(string customerId)
        {
            //If shoebox data exists, delete it from the database using the customerId as the key.
            if (DBManager.DbData.SqLiteConnection.Table<Shoebox>().Count(v => v.CustomerId == customerId) <= 0)
            {
                return 0;
            }
            var record = GetShoeboxDataByCustomerId(customerId);
            // Only the first shoebox found for the customer is deleted, removed by its ShoeboxId.
            return DBManager.DbData.SqLiteConnection.Delete<Shoebox>(record.ShoeboxId);
        }

        public int UpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList)
        {
            // Rows are matched by primary key and stored as given.
            return UpdateRecords(shoeboxDataList);
        }

        public int InsertShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList)
        {
            return InsertRecords(shoeboxDataList);
        }

        public void InsertAndUpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataListToInsert, IEnumerable<Shoebox> shoeboxDataListToUpdate)
        {
            InsertAndUpdateRecords(shoeboxDataListToInsert, shoeboxDataListToUpdate);
        }

        public void DeleteShoeboxDataList(IList<string> shoeboxIds)
        {
            // Takes ShoeboxId values, not GUIDs, and removes the rows by primary key without
            // writing tombstones.
            DeleteRecordsByPrimaryKey<Shoebox>(shoeboxIds);
        }

        public IList<Shoebox> GetChangedShoeboxDataList()
        {
            // Shoebox rows keep no Status: every row counts as changed.
            return DBManager.DbData.SqLiteConnection.Table<Shoebox>().ToList();
        }

        #endregion

    }

}
