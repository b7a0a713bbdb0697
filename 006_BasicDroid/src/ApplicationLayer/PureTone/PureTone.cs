/*
 * Plain data holder pairing an ear side with a tone's frequency and amplitude.
 */
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.ApplicationLayer.PureTone
{
    public class PureTone
    {
        public EnumEarSide EarSide { get; set; }

        public double Frequency { get; set; }

        public double Amplitude { get; set; }
    }
}
