#region

using System;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;

#endregion

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    ///     ConfigurationManager class demonstrates the use of Manager pattern.
    ///     Its methods serve output depending on the database entries.
    /// </summary>
    public sealed class ConfigurationManager : IConfigurationManager
    {
        #region private variables

        /// <summary>
        /// This field is static, so every instance shares one configuration record. Each new
        /// ConfigurationManager reloads it for all of them. Every getter reads this object, and
        /// every setter mutates it and then saves the whole record.
        /// </summary>
        private static DataStructures.Configuration _appConfiguration;
        private readonly IConfigurationRepository _configurationRepository;

        #endregion

        #region construction

        /// <summary>
        ///     Constructor loads App Configuration for the application
        /// </summary>
        public ConfigurationManager(IConfigurationRepository configurationRepository)
        {
            _configurationRepository = configurationRepository;
            // The configuration is loaded here, so getters can be called right after construction.
            // Without this load the static field could still be null and the first getter would
            // throw.
            LoadAppConfiguration();
        }

        #endregion

        /// <summary>
        ///     Creates default configuration
        /// </summary>
        /// <returns>Default configuration is returned</returns>
        private DataStructures.Configuration DefaultConfiguration()
        {
            // This assigns the static field as a side effect, not just the return value. If
            // LoadAppConfiguration does not then read back a stored row, these defaults stay in
            // memory. The Google Drive fields are left unassigned here, so they keep whatever the
            // Configuration type gives them.
            _appConfiguration = new DataStructures.Configuration
            {
                Id = 0,
                Guid = String.Empty, //For calling Tablet code data model a "GUID"
                AuthenticationCode = 0,
                AppVersion = String.Empty,
                DbVersion = String.Empty,
                Language = EnumLanguage.English_United_States,
                SetupState = EnumSetup.AppInfo,
                IsMoldsUsed = false,
                HiBrand = EnumHiBrand.Siemens,
                HiDataStatus = false,
                IsLanguageInitialized = false,
                DeviceIdentifier = "EMPTY",
                OmnitureState = true,
                IsPasscodeAlert = true,
                AudiogramGridMaxValue = 0, //0 is default when Grid is not set
                Country = string.Empty,
                DeviceName = string.Empty,
                HeadphoneName = string.Empty,
                TermsAndConditionsChanged = false,
                AppRatingFlag = EnumRate.NotRated,
                FittingCounter = 0,
                LastSyncedDocumentModificationDateTime = string.Empty,
                LastSyncedPatientModificationDateTime = string.Empty,
                ActiveCustomerId = string.Empty,
                AccessToken = string.Empty,
                RefreshToken = string.Empty,
                AccessTokenLifeSpan = 0,
                DeviceAuthenticationTime = DateTime.Now,
                CloudOptIn = false,
                EmployeePin = 0,
                ErrorWaitingTime = 0
            };
            return _appConfiguration;
        }

        /// <summary>
        ///     Loads App Configuration from database
        /// </summary>
        public void LoadAppConfiguration()
        {
            // The defaults are always offered to the repository with the flag set to true. A
            // return of 0 is taken as the cue to replace the in-memory defaults with the first
            // stored row. Any other return keeps the defaults just built. An empty result from
            // GetConfigurations makes the [0] index throw.
            if (_configurationRepository.SaveConfiguration(DefaultConfiguration(), true) == 0)
            {
                _appConfiguration = _configurationRepository.GetConfigurations()[0];
            }
        }

        /// <summary>
        ///     Gets Authentication Code
        /// </summary>
        /// <returns></returns>
        public int GetAuthenticationCode()
        {
            // Getters return the in-memory copy and never query the database. Call Reset to pick
            // up rows written by other code.
            return _appConfiguration.AuthenticationCode;
        }

        /// <summary>
        ///     Sets Authentication Code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public int SetAuthenticationCode(int code)
        {
            // Every setter follows this pattern. It changes the shared object first and then saves
            // the whole record with the flag false. The in-memory value stays changed even if the
            // save reports failure, and the repository's result is passed back unchanged. Because
            // the whole record is written, other pending in-memory changes such as EmployeePin are
            // persisted too.
            _appConfiguration.AuthenticationCode = code;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets App version of the application
        /// </summary>
        /// <returns></returns>
        public string GetAppVersion()
        {
            return _appConfiguration.AppVersion;
        }

        /// <summary>
        ///     Sets App version for the application
        /// </summary>
        /// <param name="ver"></param>
        /// <returns></returns>
        public int SetAppVersion(string ver)
        {
            _appConfiguration.AppVersion = ver;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets database version of the application
        /// </summary>
        /// <returns></returns>
        public string GetDbVersion()
        {
            return _appConfiguration.DbVersion;
        }

        /// <summary>
        ///     Sets database version for the application
        /// </summary>
        /// <param name="ver"></param>
        /// <returns></returns>
        public int SetDbVersion(string ver)
        {
            _appConfiguration.DbVersion = ver;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets Language set to application
        /// </summary>
        /// <returns></returns>
        public EnumLanguage GetLanguage()
        {
            return _appConfiguration.Language;
        }

        /// <summary>
        ///     Sets Language for the application
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public int SetLanguage(EnumLanguage lang)
        {
            _appConfiguration.Language = lang;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets Setup state of the application
        /// </summary>
        /// <returns></returns>
        public EnumSetup GetSetupState()
        {
            return _appConfiguration.SetupState;
        }

        /// <summary>
        ///     Sets Setup state for the application
        /// </summary>
        /// <param name="setupState"></param>
        /// <returns></returns>
        public int SetSetupState(EnumSetup setupState)
        {
            _appConfiguration.SetupState = setupState;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets status of molds
        /// </summary>
        /// <returns></returns>
        public bool GetIsMoldsUsed()
        {
            return _appConfiguration.IsMoldsUsed;
        }

        /// <summary>
        ///     Sets status of molds
        /// </summary>
        /// <param name="isMoldsUsed"></param>
        /// <returns></returns>
        public int SetIsMoldsUsed(bool isMoldsUsed)
        {
            _appConfiguration.IsMoldsUsed = isMoldsUsed;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets HiBrand used
        /// </summary>
        /// <returns></returns>
        public EnumHiBrand GetHiBrand()
        {
            return _appConfiguration.HiBrand;
        }

        /// <summary>
        ///     Sets HiBrand for the application
        /// </summary>
        /// <param name="hiBrand"></param>
        /// <returns></returns>
        public int SetHiBrand(EnumHiBrand hiBrand)
        {
            _appConfiguration.HiBrand = hiBrand;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets whether HiData is enabled for application
        /// </summary>
        /// <returns></returns>
        public bool GetHiDataStatus()
        {
            return _appConfiguration.HiDataStatus;
        }

        /// <summary>
        ///     Sets HiData status for the application
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public int SetHiDataStatus(bool status)
        {
            _appConfiguration.HiDataStatus = status;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets whether language initialization required
        /// </summary>
        /// <returns></returns>
        public bool GetIsLanguageInitialized()
        {
            return _appConfiguration.IsLanguageInitialized;
        }

        /// <summary>
        ///     Sets language initialization status
        /// </summary>
        /// <param name="isInitialized"></param>
        /// <returns></returns>
        public int SetIsLanguageInitialized(bool isInitialized)
        {
            _appConfiguration.IsLanguageInitialized = isInitialized;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the device identifier
        /// </summary>
        /// <returns></returns>
        public string GetDeviceIdentifier()
        {
            return _appConfiguration.DeviceIdentifier;
        }

        /// <summary>
        ///     Sets the device identifier
        /// </summary>
        /// <param name="deviceIdentifier"></param>
        /// <returns></returns>
        public int SetDeviceIdentifier(string deviceIdentifier)
        {
            _appConfiguration.DeviceIdentifier = deviceIdentifier;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the state of Omniture setting
        /// </summary>
        /// <returns></returns>
        public bool GetOmnitureState()
        {
            return _appConfiguration.OmnitureState;
        }

        /// <summary>
        ///     Sets the Omniture state
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public int SetOmnitureState(bool state)
        {
            _appConfiguration.OmnitureState = state;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Sets whether we want to ask again the passcode requirement.
        /// </summary>
        /// <param name="isPasscodeRequired"></param>
        /// <returns></returns>
        public int SetIsPasscodeRequiredAlert(bool isPasscodeRequired)
        {
            _appConfiguration.IsPasscodeAlert = isPasscodeRequired;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets whether we want to ask again the passcode requirement.
        /// </summary>
        /// <returns></returns>
        public bool GetIsPasscodeRequiredAlert()
        {
            return _appConfiguration.IsPasscodeAlert;
        }

        /// <summary>        
        ///     Gets value of the latest grid selected for Audiogram. 
        /// </summary>
        /// <returns></returns>
        public int GetAudiogramGridMaxValue()
        {
            return _appConfiguration.AudiogramGridMaxValue;
        }

        /// <summary>        
        ///     Sets value of the latest selected grid for Audiogram.
        /// </summary>
        /// <param name="value">Value of the grid</param>
        /// <returns></returns>
        public int SetAudiogramGridMaxValue(int value)
        {
            _appConfiguration.AudiogramGridMaxValue = value;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }
        #region Having separate column in the Configuration table for each of the attributes written to KeyValuePair (General Query)
        /// <summary>
        ///     Gets Country Name selected by user.
        /// </summary>
        /// <returns></returns>
        public string GetCountry()
        {
            return _appConfiguration.Country;
        }

        /// <summary>
        ///     Sets Country NAme.
        /// </summary>
        /// <param name="country">Country</param>
        /// <returns></returns>
        public int SetCountry(string country)
        {
            _appConfiguration.Country = country;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }
        /// <summary>
        ///     Gets Device Name
        /// </summary>
        /// <returns></returns>
        public string GetDeviceName()
        {
            return _appConfiguration.DeviceName;
        }

        /// <summary>
        ///     Sets Device Name.
        /// </summary>
        /// <param name="deviceName">Device Name</param>
        /// <returns></returns>
        public int SetDeviceName(string deviceName)
        {
            _appConfiguration.DeviceName = deviceName;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets headphone Name
        /// </summary>
        /// <returns></returns>
        public string GetHeadphoneName()
        {
            return _appConfiguration.HeadphoneName;
        }

        /// <summary>
        ///     Sets headphone Name.
        /// </summary>
        /// <param name="headphoneName">Headphone Name</param>
        /// <returns></returns>
        public int SetHeadphoneName(string headphoneName)
        {
            _appConfiguration.HeadphoneName = headphoneName;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }
        /// <summary>
        ///     Returns Terms And Conditions Changed Flag.
        /// </summary>
        /// <returns></returns>
        public bool GetTermsAndConditionsFlag()
        {
            return _appConfiguration.TermsAndConditionsChanged;
        }

        /// <summary>
        ///     Sets Terms And Conditions Flag.
        /// </summary>
        /// <param name="value">True or false;</param>
        /// <returns></returns>
        public int SetTermsAndConditionsFlag(bool value)
        {
            _appConfiguration.TermsAndConditionsChanged = value;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }
        #endregion
        /// <summary>
        ///     Reset method reloads the application configuration from the database.
        /// </summary>
        public void Reset()
        {
            // Discards every in-memory change that was not saved, for example an EmployeePin set
            // through the property. Throws if the repository returns no rows.
            _appConfiguration = _configurationRepository.GetConfigurations()[0];
        }

        #region App Rating Method

        /// <summary>
        ///     Sets the enum EnumRate in database to track, according to the action done by user in the AppRating popup.
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public int SetAppRating(EnumRate rate)
        {
            _appConfiguration.AppRatingFlag = rate;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the enum EnumRate in database to fetch the status of Rating.
        /// </summary>
        /// <returns></returns>
        public EnumRate GetAppRating()
        {
            return _appConfiguration.AppRatingFlag;
        }

        #endregion

        /// <summary>
        /// It returns the number of fitting done in the whole application.
        /// </summary>
        /// <returns></returns>
        public int GetFittingCounter()
        {
            return _appConfiguration.FittingCounter;
        }

        /// <summary>
        /// It sets the fiiting counter depending on the number of the time recommendation page called.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public int SetFittingCounter(int count)
        {
            // The value is stored as given; nothing here increments it. To count one more fitting,
            // read with GetFittingCounter, add 1, and pass the result back.
            _appConfiguration.FittingCounter = count;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false); 
        }

        /// <summary>
        /// Gets last Synced Patient Date & Time.
        /// </summary>
        /// <returns></returns>
        public string GetLastSyncedPatientModificationDateTime()
        {
            return _appConfiguration.LastSyncedPatientModificationDateTime;
        }

        /// <summary>
        /// Sets last synced Patient Date & Time.
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public int SetLastSyncedPatientModificationDateTime(string datetime)
        {
            _appConfiguration.LastSyncedPatientModificationDateTime = datetime;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        /// Gets last synced Document Date & Time.
        /// </summary>
        /// <returns></returns>
        public string GetLastSyncedDocumentModificationDateTime()
        {
            return _appConfiguration.LastSyncedDocumentModificationDateTime;
        }

        /// <summary>
        /// Sets last synced Document Date & Time.
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public int SetLastSyncedDocumentModificationDateTime(string datetime)
        {
            _appConfiguration.LastSyncedDocumentModificationDateTime = datetime;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the active Customer flag.
        /// </summary>
        /// <returns></returns>
        public string GetActiveCustomerId()
        {
            return _appConfiguration.ActiveCustomerId;
        }

        /// <summary>
        ///     Sets the active customer flag.
        /// </summary>
        /// <returns></returns>
        public int SetActiveCustomerId(string customerId = "")
        {
            // Calling with no argument stores an empty string, which clears the active customer.
            _appConfiguration.ActiveCustomerId = customerId;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Cloud Service Access Token.
        /// </summary>
        /// <returns></returns>
        public string GetAccessToken()
        {
            return _appConfiguration.AccessToken;
        }

        /// <summary>
        ///     Sets the access Token.
        /// </summary>
        /// <returns></returns>
        public int SetAccessToken(string token)
        {
            _appConfiguration.AccessToken = token;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Cloud Service Refresh Token.
        /// </summary>
        /// <returns></returns>
        public string GetRefreshToken()
        {
            return _appConfiguration.RefreshToken;
        }

        /// <summary>
        ///     Sets the refresh Token.
        /// </summary>
        /// <returns></returns>
        public int SetRefreshToken(string token)
        {
            _appConfiguration.RefreshToken = token;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Access Token Life span.
        /// </summary>
        /// <returns></returns>
        public double GetAccessTokenLifeSpan()
        {
            return _appConfiguration.AccessTokenLifeSpan;
        }

        /// <summary>
        ///     Sets the Access Token Lifespan.
        /// </summary>
        /// <param name="milliSeconds"></param>
        /// <returns></returns>
        public int SetAccessTokenLifeSpan(double milliSeconds)
        {
            // The value is saved as passed; no unit conversion or range check is done. The default
            // from DefaultConfiguration is 0.
            _appConfiguration.AccessTokenLifeSpan = milliSeconds;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Sets the Device Authentication Time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public int SetDeviceAuthenticationTime(DateTime time)
        {
            _appConfiguration.DeviceAuthenticationTime = time;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Device Authentication Time
        /// </summary>
        /// <returns></returns>
        public DateTime GetDeviceAuthenticationTime()
        {
            return _appConfiguration.DeviceAuthenticationTime;
        }

        /// <summary>
        /// Defaults to false in DefaultConfiguration. Saved like the other setters.
        /// </summary>
        public int SetCloudOptIn(bool val)
        {
            _appConfiguration.CloudOptIn = val;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        public bool GetCloudOptIn()
        {
            return _appConfiguration.CloudOptIn;
        }

        /// <summary>
        /// Defaults to 0 in DefaultConfiguration.
        /// </summary>
        public double GetWaitingTime()
        {
            return _appConfiguration.ErrorWaitingTime;
        }

        /// <summary>
        /// The int save result is widened to double on return, so a result of 1 comes back as 1.0.
        /// </summary>
        public double SetWaitingTime(double time)
        {
            _appConfiguration.ErrorWaitingTime = time;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        #region Google Drive
        /// <summary>
        ///     Gets the Cloud Service Access Token.
        /// </summary>
        /// <returns></returns>
        public string GetGoogleDriveAccessToken()
        {
            // Kept separate from the AccessToken and RefreshToken fields above; setting one pair
            // never changes the other.
            return _appConfiguration.GoogleDriveAccessToken;
        }

        /// <summary>
        ///     Sets the access Token.
        /// </summary>
        /// <returns></returns>
        public int SetGoogleDriveAccessToken(string token)
        {
            _appConfiguration.GoogleDriveAccessToken = token;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Cloud Service Refresh Token.
        /// </summary>
        /// <returns></returns>
        public string GetGoogleDriveRefreshToken()
        {
            return _appConfiguration.GoogleDriveRefreshToken;
        }

        /// <summary>
        ///     Sets the refresh Token.
        /// </summary>
        /// <returns></returns>
        public int SetGoogleDriveRefreshToken(string token)
        {
            _appConfiguration.GoogleDriveRefreshToken = token;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Access Token Life span.
        /// </summary>
        /// <returns></returns>
        public double GetGoogleDriveAccessTokenLifeSpan()
        {
            return _appConfiguration.GoogleDriveAccessTokenLifeSpan;
        }

        /// <summary>
        ///     Sets the Access Token Lifespan.
        /// </summary>
        /// <param name="milliSeconds"></param>
        /// <returns></returns>
        public int SetGoogleDriveAccessTokenLifeSpan(double milliSeconds)
        {
            _appConfiguration.GoogleDriveAccessTokenLifeSpan = milliSeconds;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Sets the Device Authentication Time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public int SetGoogleDriveDeviceAuthenticationTime(DateTime time)
        {
            _appConfiguration.GoogleDriveDeviceAuthenticationTime = time;
            return _configurationRepository.SaveConfiguration(_appConfiguration, false);
        }

        /// <summary>
        ///     Gets the Device Authentication Time
        /// </summary>
        /// <returns></returns>
        public DateTime GetGoogleDriveDeviceAuthenticationTime()
        {
            return _appConfiguration.GoogleDriveDeviceAuthenticationTime;
        }
        #endregion

        /// <summary>
        /// Unlike the Set methods, this setter only changes memory and does not save. The value is
        /// written to the database only when some other setter next saves the record. Reset or
        /// constructing another ConfigurationManager before that discards it.
        /// </summary>
        public int EmployeePin
        {
            get { return _appConfiguration.EmployeePin; }

            set { _appConfiguration.EmployeePin = value; }
        }
    
    }
}
