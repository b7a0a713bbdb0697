using System;

namespace Acoustic.Core.BusinessLayer.AcousticInterface
{
    /// <summary>
    /// Picks a new acoustic pairing address at random: an address has four bits and 0 means "not paired", so it is
    /// one of 1..15 (the brand goes into the upper four bits when it is saved).
    /// </summary>
    public class AcousticPairingManager : IAcousticPairingManager
    {
        private const int MaxPairingAddress = 15;
        private readonly Random _random = new Random();

        public byte GetPairingAddress()
        {
            return (byte)_random.Next(1, MaxPairingAddress + 1);
        }
    }
}
