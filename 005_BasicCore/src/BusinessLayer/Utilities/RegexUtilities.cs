using System;
using System.Text.RegularExpressions;

namespace Basic.Core.BusinessLayer.Utilities
{
    public class RegexUtilities
    {
        /// <summary>
        /// Check if given email is valid
        /// </summary>
        public bool IsValidEmail(string strIn)
        {
            // If the string is null or empty, return false.
            if (string.IsNullOrEmpty(strIn?.Trim()))
            {
                return false;
            }

            // check the email against Regex Pattern
            try
            {
                // The 250 ms timeout bounds backtracking, and a timeout counts as invalid.
                return Regex.IsMatch(strIn,
                 @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                 @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                 RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
