/*
 * Flags volumes below 0.5 as low and above 0.9 as high; values from 0.5 to 0.9 inclusive are
 * neither.
 */
namespace Basic.Core.BusinessLayer.Utilities
{
    public static class VolumeCheck
    {
        public static bool IsVolumeLow(double volume)
        {
            if (volume < 0.5) 
            {
                return true;
            }
            return false;
        }

        public static bool IsVolumeHigh(double volume)
        {
            if (volume > 0.9)
            {
                return true;
            }
            return false;
        }
    }
}
