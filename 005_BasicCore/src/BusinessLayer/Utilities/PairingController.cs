/*
 * Converts DateTime values to and from one fixed text pattern using the invariant culture, and
 * measures minutes elapsed since a time. Conversion errors are written to Debug output and return
 * a fallback instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Basic.Core.BusinessLayer.Utilities
{
    public class PairingController
    {
        public string DateTimeToString(DateTime dateTime)
        {
            string dateTimeString = null;
            try
            {
                // Uses a 12-hour clock with an AM/PM marker and six fractional digits; for
                // example, 14:07:09.123456 becomes "02.07.09.123456 PM", and ToUpper also
                // upper-cases the month abbreviation.
                dateTimeString = dateTime.ToString("dd-MMM-yy hh.mm.ss.ffffff tt", CultureInfo.InvariantCulture).ToUpper();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            return dateTimeString;
        }
  
        public DateTime StringToDateTime(string dateTime)
        {
            // Returned unchanged when parsing fails; unlike CoreUtils.Jan1st0001, its Kind is
            // Unspecified.
            var localDayTime = new DateTime(1, 1, 1);
            try
            {
                localDayTime = DateTime.ParseExact(dateTime, "dd-MMM-yy hh.mm.ss.ffffff tt", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            return localDayTime;
        }

        /// <summary>
        /// calculate the difference in minutes from now
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public int CalculateDifferenceInMinutesFromNow(DateTime dateTime)
        {
            // DateTime.Now is local time, so the input should be local too; a future time gives a
            // negative result.
            var difference = DateTime.Now - dateTime;
            // The cast truncates toward zero, so 90.9 minutes yields 90 and -0.5 yields 0.
            return (int)difference.TotalMinutes;
        }
    }
}
