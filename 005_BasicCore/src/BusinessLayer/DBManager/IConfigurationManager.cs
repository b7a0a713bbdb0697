using Basic.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Stored app settings as get/set pairs. The int-returning setters report the database result,
    /// documented as rows affected or the query message.
    /// </summary>
    public interface IConfigurationManager
    {
        #region Properties
        
        /// <summary>
        /// The only setting exposed as a property instead of a get/set method pair.
        /// </summary>
        int EmployeePin { get; set; }
        
        #endregion

        #region Methods

        void LoadAppConfiguration();

        /// <summary>
        /// Gets the authentication code.
        /// </summary>
        /// <returns>The authentication code</returns>
        int GetAuthenticationCode();


        /// <summary>
        /// Sets the authentication code.
        /// </summary>
        /// <param name="code">passcode.</param>
        /// <returns>result.</returns>
        int SetAuthenticationCode(int code);

        /// <summary>
        /// Gets the app version.
        /// </summary>
        /// <returns>app version.</returns>
        string GetAppVersion();

        /// <summary>
        /// Sets the app version.
        /// </summary>
        /// <param name="ver">The version.</param>
        /// <returns>result.</returns>
        int SetAppVersion(string ver);

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns>Database version.</returns>        
        string GetDbVersion();

        /// <summary>
        /// Sets the database version.
        /// </summary>
        /// <param name="ver">Version.</param>
        /// <returns>result.</returns>
        int SetDbVersion(string ver);

        /// <summary>
        /// Read together with GetIsLanguageInitialized, which says whether a language has been
        /// chosen yet.
        /// </summary>
        EnumLanguage GetLanguage();

        int SetLanguage(EnumLanguage lang);

        /// <summary>
        /// Setup state, kept separately from the language and other settings.
        /// </summary>
        EnumSetup GetSetupState();

        int SetSetupState(EnumSetup setupState);

        /// <summary>
        /// Gets the isMoldsUsed Flag.
        /// </summary>
        /// <returns>true or false</returns>        
        bool GetIsMoldsUsed();

        /// <summary>
        /// Sets the isMoldsUsed Flag.
        /// </summary>
        /// <param name="isMoldsUsed">true or false</param>
        /// <returns>result.</returns>
        int SetIsMoldsUsed(bool isMoldsUsed);

        /// <summary>
        /// Gets the hi brand.
        /// </summary>
        /// <returns>The hi brand.</returns>
        EnumHiBrand GetHiBrand();

        /// <summary>
        /// The GetHiDataStatus is used to get the status of database. 
        /// </summary>
        /// <returns>If, the database is updated then snycronize is false(0) else true(1).</returns>
        bool GetHiDataStatus();

        /// <summary>
        /// The SetHiBrand has input hi brand enum value. The value of hi brand is saved in the database.
        /// </summary>
        /// <param name="hiBrand">The hi Brand enum variable.</param>
        /// <returns>result.</returns>
        int SetHiBrand(EnumHiBrand hiBrand);

        /// <summary>
        /// The SetHiDataStatus is used to set the status of database(Sync or Not Sync). Status true for sync and false for not Sync.
        /// </summary>
        /// <param name="status">It is a Boolean variable used to set the value in the database for Sync or Not Sync.</param>
        /// <returns>Message for SQLite Database Query.</returns>
        int SetHiDataStatus(bool status);

        /// <summary>
        /// The GetIsLanguageInitialized returns the value of IsLanguageInitialized flag from the database.
        /// </summary>
        /// <returns>If, the language has been set then GetIsLanguageInitialized is false(0) else true(1).</returns>
        bool GetIsLanguageInitialized();

        /// <summary>
        /// The SetIsLanguageInitialized has input status. The value of input status is saved in the database.
        /// </summary>
        /// <param name="isInitialized">The boolean variable status.</param>
        /// <returns>Message for SQLite Database Query.</returns>
        int SetIsLanguageInitialized(bool isInitialized);

        /// <summary>
        /// Device identifier, stored apart from the device name kept by GetDeviceName.
        /// </summary>
        string GetDeviceIdentifier();
        int SetDeviceIdentifier(string deviceIdentifier);
        /// <summary>
        /// AppCenterTracker reads this once in its static constructor and in each lifecycle event.
        /// SetOmnitureState does not update the tracker's cached TrackState, which only
        /// TrackSettingsChange changes.
        /// </summary>
        bool GetOmnitureState();
        int SetOmnitureState(bool state);

        /// <summary>
        /// The SetIsPasspcodeRequiredAlert sets the value for alert that whether passcode 
        /// is required for saving the data or not.
        /// </summary>
        /// <param name="isPasscodeRequired">Whether the passcode is required.</param>
        /// <returns>Message for SQLite Database Query.</returns>
        int SetIsPasscodeRequiredAlert(bool isPasscodeRequired);

        /// <summary>
        /// The GetIsPasspcodeReqdAlert the value for alert that whether passcode 
        /// is required for saving the data or not.
        /// </summary>
        /// <returns>alert value.</returns>
        bool GetIsPasscodeRequiredAlert();

        /// <summary>
        /// The GetAudiogramGridMaxValue gets the maximum hearing level
        /// displayed in Audiogram grid.
        /// </summary>
        /// <returns>value.</returns>
        int GetAudiogramGridMaxValue();

        /// <summary>
        /// The SetAudiogramGridMaxValue sets the value of the maximum hearing level
        /// displayed in Audiogram grid.
        /// </summary>
        /// <param name="value">value.</param>
        /// <returns>Message for SQLite Database Query.</returns>
        int SetAudiogramGridMaxValue(int value);

        /// <summary>
        /// The GetCountry gets the country value.
        /// </summary>
        /// <returns>value.</returns>
        string GetCountry();

        /// <summary>
        /// The SetCountry sets the value of thecountry selection.
        /// </summary>
        /// <param name="country">country value.</param>
        /// <returns>Message for SQLite Database Query.</returns>
        int SetCountry(string country);

        /// <summary>
        /// The GetDeviceName method gets the value of the  device name identified.
        /// </summary>
        /// <returns>device name identified.</returns>
        string GetDeviceName();

        /// <summary>
        /// Sets the device name.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        /// <returns>result.</returns>
        int SetDeviceName(string deviceName);

        /// <summary>
        /// Gets the name of the headphone.
        /// </summary>
        /// <returns>headphone name.</returns>
        string GetHeadphoneName();

        /// <summary>
        /// Sets the name of the headphone.
        /// </summary>
        /// <param name="headphoneName">Name of the headphone.</param>
        /// <returns>result.</returns>
        int SetHeadphoneName(string headphoneName);

		/// <summary>
		/// Gets the value of terms and condition flag.
		/// </summary>
		/// <returns>value of agreement for terms and conditions for custom mold feature.</returns>
		bool GetTermsAndConditionsFlag();

		/// <summary>
		/// Sets the value of terms and condition flag.
		/// </summary>
		/// <param name="value">True if user have read the terms and conditions, else false.</param>
		/// <returns>result.</returns>
		int SetTermsAndConditionsFlag(bool value);

		/// <summary>
		/// Reset takes no arguments and returns nothing, so callers get no row count from it.
		/// </summary>
		void Reset();

		/// <summary>
		/// App rating, stored as an EnumRate value.
		/// </summary>
		int SetAppRating(EnumRate rate);

		EnumRate GetAppRating();
        
		/// <summary>
		/// Fitting counter. SetFittingCounter stores the count it is given, as opposed to adding to
		/// the stored one.
		/// </summary>
		int GetFittingCounter();

		int SetFittingCounter(int count);

		/// <summary>
		/// This will return the last synced time for customerdata in cloud database.
		/// </summary>
		/// <returns>last synced time of customer data in cloud.</returns>
		string GetLastSyncedPatientModificationDateTime();

		/// <summary>
		/// This will set the last synced time of modified customerdata
		/// in cloud database with timestamp "datetime" in the args.
		/// </summary>
		/// <param name="datetime">date time of last synced time of modified customerdata in cloud.</param>
		/// <returns>the row value updated number in the database.</returns>
		int SetLastSyncedPatientModificationDateTime(string datetime);

		/// <summary>
		/// This will return the last synced time for documents(record) in cloud database.
		/// </summary>
		/// <returns>last synced time of document(record) in cloud.</returns>
		string GetLastSyncedDocumentModificationDateTime();

		/// <summary>
		/// This will set the last synced time of documents(records) from cloud database
		/// with timestamp "datetime" in the args.
		/// </summary>
		/// <param name="datetime">date time of last synced time of documents(record) in cloud.</param>
		int SetLastSyncedDocumentModificationDateTime(string datetime);

		/// <summary>
		/// Method to get the active customer.
		/// </summary>
		/// <returns>active customer ID.</returns>
		string GetActiveCustomerId();

		/// <summary>
		/// Method to set the active customer.
		/// </summary>
		/// <param name="customerId">active customer ID.</param>
		/// <returns>row affected.</returns>
		int SetActiveCustomerId(string customerId = "");

		/// <summary>
		/// Method to get value of access token form database.
		/// </summary>
		/// <returns>value of access token.</returns>
		string GetAccessToken();

		/// <summary>
		/// Method to set value of access token in database.
		/// </summary>
		/// <param name="token">new value to be set for access token.</param>
		/// <returns>row affected.</returns>
		int SetAccessToken(string token);

		/// <summary>
		/// Method to get value of refresh token form database.
		/// </summary>
		/// <returns>value of access refresh token.</returns>
		string GetRefreshToken();

		/// <summary>
		/// Method to set value of refresh token in database.
		/// </summary>
		/// <param name="token">new value to be set for refresh token.</param>
		/// <returns>row affected.</returns>
		int SetRefreshToken(string token);

		/// <summary>
		/// Method to get life span of access token in milli seconds.
		/// </summary>
		/// <returns>value of life span for access token in milli seconds.</returns>
		double GetAccessTokenLifeSpan();

		/// <summary>
		/// Method to set life span of access token in milli seconds.
		/// </summary>
		/// <param name="milliSeconds">value of life span of access token in milli seconds.</param>
		/// <returns>row affected.</returns>
		int SetAccessTokenLifeSpan(double milliSeconds);

		/// <summary>
		/// Method to set authentication time.
		/// </summary>
		/// <param name="time">device authentication time.</param>
		/// <returns>row affected.</returns>
		int SetDeviceAuthenticationTime(System.DateTime time);

		/// <summary>
		/// Method to get authentication time.
		/// </summary>
		/// <returns>authentication time.</returns>
		System.DateTime GetDeviceAuthenticationTime();

		/// <summary>
		/// Method to set values for cloud opt in.
		/// </summary>
		/// <param name="val">Cloud opt in value.</param>
		/// <returns>row affected.</returns>
		int SetCloudOptIn(bool val);

		/// <summary>
		/// Method to get cloud opt in value.
		/// </summary>
		/// <returns>cloudOptIn.</returns>
		bool GetCloudOptIn();

		/// <summary>
		/// Unlike the other setters, SetWaitingTime returns a double, not an int row count.
		/// </summary>
		double GetWaitingTime();
		double SetWaitingTime(double time);

		/// <summary>
		/// Google Drive tokens are kept separately from the cloud access and refresh tokens read by
		/// GetAccessToken and GetRefreshToken.
		/// </summary>
		string GetGoogleDriveAccessToken();
		string GetGoogleDriveRefreshToken();

		int SetGoogleDriveAccessToken(string token);
		int SetGoogleDriveRefreshToken(string token);

		/// <summary>
		/// Lifespan in milliseconds, matching the parameter name of
		/// SetGoogleDriveAccessTokenLifeSpan.
		/// </summary>
		double GetGoogleDriveAccessTokenLifeSpan();

		int SetGoogleDriveAccessTokenLifeSpan(double milliSeconds);

		

		/// <summary>
		/// Google Drive authentication time, kept apart from the time set by
		/// SetDeviceAuthenticationTime.
		/// </summary>
		int SetGoogleDriveDeviceAuthenticationTime(System.DateTime time);

		System.DateTime GetGoogleDriveDeviceAuthenticationTime();

        #endregion
    }
}
