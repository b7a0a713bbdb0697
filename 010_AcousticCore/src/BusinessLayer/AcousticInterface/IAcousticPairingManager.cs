namespace Acoustic.Core.BusinessLayer.AcousticInterface
{
    /// <summary>
    /// Hands out the address a hearing instrument is paired to for acoustic (ARC) commands.
    /// </summary>
    public interface IAcousticPairingManager
    {
        byte GetPairingAddress();
    }
}
