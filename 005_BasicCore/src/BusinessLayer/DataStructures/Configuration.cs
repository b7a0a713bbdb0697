/*
 * Holds the app's settings as one SQLite row, with each public property mapped to a column through
 * the SQLite attributes. The fields cover the app and database versions, language and setup state,
 * device and headphone details, sign-in tokens with their lifespans and authentication times,
 * Google Drive tokens, and the points up to which patients and documents were last synced. The
 * class inherits from CommonBase, whose members are part of the row as well.
 */
using System;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;
using SQLite;

namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The app's settings (table Configuration, a single row).
    /// </summary>
    public class Configuration : CommonBase
    {
        /// <summary>
        /// Id has no AutoIncrement, so the row keeps whatever Id the writing code gives it, and two
        /// writes with the same Id address the same row.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public int AuthenticationCode { get; set; }

        public string AppVersion { get; set; }

        public string DbVersion { get; set; }

        public EnumLanguage Language { get; set; }

        public EnumSetup SetupState { get; set; }

        public bool IsMoldsUsed { get; set; }

        public EnumHiBrand HiBrand { get; set; }

        public bool HiDataStatus { get; set; }

        public bool IsLanguageInitialized { get; set; }

        public string DeviceIdentifier { get; set; }

        public bool OmnitureState { get; set; }

        public bool IsPasscodeAlert { get; set; }

        public int AudiogramGridMaxValue { get; set; }

        public string Country { get; set; }

        public string DeviceName { get; set; }

        public string HeadphoneName { get; set; }

        public bool TermsAndConditionsChanged { get; set; }

        public EnumRate AppRatingFlag { get; set; }

        public int FittingCounter { get; set; }

        /// <summary>
        /// Kept as text rather than DateTime, so the value is stored exactly as it was written and
        /// is never parsed or reformatted on the way.
        /// </summary>
        public string LastSyncedPatientModificationDateTime { get; set; }

        public string LastSyncedDocumentModificationDateTime { get; set; }

        public string ActiveCustomerId { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>
        /// A plain double with its unit set by the code that writes it, paired with
        /// DeviceAuthenticationTime below.
        /// </summary>
        public double AccessTokenLifeSpan { get; set; }

        public DateTime DeviceAuthenticationTime { get; set; }

        public bool CloudOptIn { get; set; }

        public int EmployeePin { get; set; }

        public double ErrorWaitingTime { get; set; }

        public string GoogleDriveAccessToken { get; set; }

        public string GoogleDriveRefreshToken { get; set; }

        public double GoogleDriveAccessTokenLifeSpan { get; set; }

        public DateTime GoogleDriveDeviceAuthenticationTime { get; set; }

        public string ScreenSize { get; set; }
    }
}
