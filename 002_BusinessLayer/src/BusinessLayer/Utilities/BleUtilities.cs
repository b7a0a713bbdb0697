/*
 * Small helpers for HI settings and BLE data. Fixed tables map a setting index to its value,
 * returning -1 and logging when the index is outside the table. A brand-based offset is added to a
 * pairing address, the absolute gap between two times is given in whole seconds, and a version
 * string is checked against a minimum minor version.
 */
using System;
using BluetoothLE.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.Utilities
{
    public class BleUtilities
    {
        public BleUtilities(ILogger logger, IFoundationConfigurationManager foundationConfigurationManager)
        {
            _logger = logger;
            _foundationConfigurationManager = foundationConfigurationManager;
            // Index 0 to 3 selects the value; for example, low battery index 2 gives 5 and
            // power-on delay index 2 gives 12.
            LowBatteryIntervalValues = new int[] {1, 3, 5, 7};
            PowerOnDelayValues = new int[] {0, 6, 12, 18};
        }

        public int[] LowBatteryIntervalValues
        {
            get;
        }

        public int[] PowerOnDelayValues
        {
            get;
        }

        private const string LogTag = "BLE Utilities";

        private const int InvalidValue = -1;

        private readonly ILogger _logger;

        private readonly IFoundationConfigurationManager _foundationConfigurationManager;

        /// <summary>
        /// Any index outside 0 to 3, negative included, throws inside the try and yields
        /// InvalidValue.
        /// </summary>
        public int GetPowerOndelayValue(int powerOnDelayIndex)
        {
            try
            {
                return PowerOnDelayValues[powerOnDelayIndex];
            }
            catch (Exception ex)
            {
                _logger.Log(LogTag, "Inavlid power on delay index requested ==>" + ex.Message);
                return InvalidValue;
            }
        }

        public int GetLowBatteryIntervalValue(int lowBatteryIntervalIndex)
        {
            try
            {
                return LowBatteryIntervalValues[lowBatteryIntervalIndex];
            }
            catch (Exception ex)
            {
                _logger.Log(LogTag, "Inavlid low battery index requested ==>" + ex.Message);
                return InvalidValue;
            }
        }

        /// <summary>
        /// Adds sixteen times the brand's enum value; for example, address 3 with brand value 2
        /// gives 35.
        /// </summary>
        public byte GetBrandedPairingAddress(byte addr)
        {
            var consumerBrand = _foundationConfigurationManager.AppBrand;
            return (byte)(addr + (int)consumerBrand * 16);
        }
        /// <summary>
        /// Order of arguments does not matter because Duration makes the span positive. Fractions
        /// of a second are dropped.
        /// </summary>
        public int DifferenceInSeconds(DateTime time1, DateTime time2)
        {
            _logger.File(LogTag, "time1 : " + time1.ToString() + " time2 : " + time2.ToString());
            int diffInSeconds;
            var diff = time1.Subtract(time2);
            diff = diff.Duration();
            var differenceInHours = (int)diff.TotalHours;
            diff = time1.Subtract(time2);
            diff = diff.Duration();
            int differenceInMinutes = diff.Minutes;
            diff = time1.Subtract(time2);
            diff = diff.Duration();
            int differenceInSeconds = diff.Seconds;
            // Example: a gap of 1 day 2 h 3 min 4 s gives 26 whole hours, so 26·3600 + 3·60 + 4 =
            // 93784.
            diffInSeconds = (differenceInHours * 60 * 60) + (differenceInMinutes * 60) + differenceInSeconds;
            _logger.File(LogTag, "Differnce in seconds : " + diffInSeconds.ToString());
            return diffInSeconds;
        }

        /// <summary>
        /// Parses the text before the first dot and the text after it as integers; a string without
        /// a dot or with non-numeric parts throws.
        /// </summary>
        public bool IsHigherFirwareVersion(string firmwareVersion, int supportedLowerMinorVersion)
        {
            var value = firmwareVersion.IndexOf(".", StringComparison.Ordinal);
            var majorVersion = Convert.ToInt32(firmwareVersion.Substring(0, value));
            var minorVersion = Convert.ToInt32(firmwareVersion.Split('.')[1]);
            // Example: "6.3" with a minimum of 2 is true, "7.0" is true, and any major version
            // other than 6 or 7 is false.
            if ((majorVersion == 6 && minorVersion >= supportedLowerMinorVersion) || (majorVersion == 7 && minorVersion >= 0))
            {
                return true;
            }
            return false;
        }
    }
}
