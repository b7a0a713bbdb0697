/*
 * Serves every stored setting from a single FoundationConfiguration row, which is loaded on first
 * use and cached in memory. Each getter goes through Read, which loads the table's first row or
 * inserts a default row when the table is empty. Each setter goes through Write, which changes the
 * cached object and updates the row at once, so memory and database agree after every set. Both
 * run under one lock. AppName and AppPlatform come from AppData instead of the database. Reset
 * drops the cache so the next access reloads the row.
 */
using System;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the Foundation settings in the one FoundationConfiguration row of the app database.
    /// </summary>
    public class FoundationConfigurationManager : IFoundationConfigurationManager
    {
        #region Fields

        private readonly FoundationDatabase _database;
        /// <summary>
        /// Guards _configuration. Write takes it and then calls Read, which takes it again. A C#
        /// lock is reentrant on the same thread, so this does not deadlock.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Null until the first access and again after Reset. Otherwise every getter and setter
        /// works on this same instance.
        /// </summary>
        private FoundationConfiguration _configuration;

        #endregion

        #region Constructors

        public FoundationConfigurationManager(FoundationDatabase database)
        {
            _database = database;
        }

        #endregion

        #region Properties

        public EnumBrand AppBrand
        {
            get => Read().AppBrand;
            set => Write(c => c.AppBrand = value);
        }

        /// <summary>
        /// Read-only and taken from AppData, so it follows whatever the bootstrapper set and is
        /// never stored in the row.
        /// </summary>
        public EnumApplication AppName => AppData.ApplicationName;

        public EnumPlatform AppPlatform => AppData.ApplicationPlatform;

        public EnumAppMode AppMode
        {
            get => Read().AppMode;
            set => Write(c => c.AppMode = value);
        }

        public EnumEarSide PairedHiSide
        {
            get => Read().PairedHiSide;
            set => Write(c => c.PairedHiSide = value);
        }

        public EnumLanguage Language
        {
            get => Read().Language;
            set => Write(c => c.Language = value);
        }

        public bool IsLanguageInitialized
        {
            get => Read().IsLanguageInitialized;
            set => Write(c => c.IsLanguageInitialized = value);
        }

        public EnumVersionCheckStatus VersionCheckStatus
        {
            get => Read().VersionCheckStatus;
            set => Write(c => c.VersionCheckStatus = value);
        }

        public string MessageTitle
        {
            get => Read().MessageTitle;
            set => Write(c => c.MessageTitle = value);
        }

        public string MessageText
        {
            get => Read().MessageText;
            set => Write(c => c.MessageText = value);
        }

        public string RfAddressLeft
        {
            get => Read().RfAddressLeft;
            set => Write(c => c.RfAddressLeft = value);
        }

        public string RfAddressRight
        {
            get => Read().RfAddressRight;
            set => Write(c => c.RfAddressRight = value);
        }

        public byte AcousticAddressLeft
        {
            get => Read().AcousticAddressLeft;
            set => Write(c => c.AcousticAddressLeft = value);
        }

        public byte AcousticAddressRight
        {
            get => Read().AcousticAddressRight;
            set => Write(c => c.AcousticAddressRight = value);
        }

        public int CurrentProgram
        {
            get => Read().CurrentProgram;
            set => Write(c => c.CurrentProgram = value);
        }

        public bool IsBinuaralPairing
        {
            get => Read().IsBinuaralPairing;
            set => Write(c => c.IsBinuaralPairing = value);
        }

        public bool IsAcousticPairingDone
        {
            get => Read().IsAcousticPairingDone;
            set => Write(c => c.IsAcousticPairingDone = value);
        }

        public bool IsRfPairingDone
        {
            get => Read().IsRfPairingDone;
            set => Write(c => c.IsRfPairingDone = value);
        }

        public bool IsHiInRfState
        {
            get => Read().IsHiInRfState;
            set => Write(c => c.IsHiInRfState = value);
        }

        /// <summary>
        /// The RF state is set as IsHiInRfState and read under this name too.
        /// </summary>
        public bool ActualHiRfState => IsHiInRfState;

        /// <summary>
        /// These two flags are only read here; this manager never writes them.
        /// </summary>
        public bool IsFitBitZoneEnabled => Read().IsFitBitZoneEnabled;

        public bool IsAadEnabled => Read().IsAadEnabled;

        public bool IsMicMuted
        {
            get => Read().IsMicMuted;
            set => Write(c => c.IsMicMuted = value);
        }

        public bool IsReceiverMuted
        {
            get => Read().IsReceiverMuted;
            set => Write(c => c.IsReceiverMuted = value);
        }

        public int LowBatteryInterval
        {
            get => Read().LowBatteryInterval;
            set => Write(c => c.LowBatteryInterval = value);
        }

        #endregion

        #region Public Methods

        public void Reset()
        {
            lock (_lock)
            {
                // The row stays in the database; only the cached copy is dropped.
                _configuration = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The settings row, read from the database on first use (inserted with defaults in a new database).
        /// </summary>
        private FoundationConfiguration Read()
        {
            lock (_lock)
            {
                if (_configuration == null)
                {
                    var connection = _database.Connection;
                    // Takes the first row of the table, whatever its Id.
                    _configuration = connection.Table<FoundationConfiguration>().FirstOrDefault();
                    if (_configuration == null)
                    {
                        // A fresh row carries the class defaults, for example PairedHiSide None
                        // and both acoustic addresses 254. It is inserted with its Id, which the
                        // later Update calls match.
                        _configuration = new FoundationConfiguration();
                        connection.Insert(_configuration);
                    }
                }

                return _configuration;
            }
        }

        private void Write(Action<FoundationConfiguration> change)
        {
            lock (_lock)
            {
                // Going through Read means a set before any get still loads or creates the row
                // first.
                var configuration = Read();
                change(configuration);
                // Each set writes the whole row, not only the changed column.
                _database.Connection.Update(configuration);
            }
        }

        #endregion
    }
}
