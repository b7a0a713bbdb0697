// Stand-in for Plugin.BLE's CharacteristicReadException: a characteristic could not be read.
using System;

namespace Plugin.BLE.Abstractions.Exceptions
{
    public class CharacteristicReadException : Exception
    {
        public CharacteristicReadException(string message) : base(message)
        {
        }
    }
}
