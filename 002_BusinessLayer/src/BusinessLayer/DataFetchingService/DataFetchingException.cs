using System;

namespace BluetoothLE.Core.BusinessLayer.DataFetchingService
{
    /// <summary>
    /// A file could not be read from the hearing instrument.
    /// </summary>
    public class DataFetchingException : Exception
    {
        public DataFetchingException(string message) : base(message)
        {
        }

        public DataFetchingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
