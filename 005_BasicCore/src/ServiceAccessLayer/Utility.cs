/*
 * Parses date strings with the invariant culture. Any failure, including a null string, returns
 * default(DateTime) instead of throwing.
 */
using System;
using System.Globalization;

namespace Basic.Core.ServiceAccessLayer
{
    public class Utility
    {
        public DateTime DateTimeParse(string dateTime)
        {
            DateTime result;
            try
            {
                result = DateTime.Parse(dateTime, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                result = new DateTime();
            }
            return result;
        }
    }
}
