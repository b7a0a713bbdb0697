/*
 * Input bundle for GainCalculator.Gain: requested level, test frequency, device name and headphone
 * name.
 */
namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class TransmissionInfo
	{
		public double DbValue { get; set; }
		public EnumFrequency Frequency { get; set; }
		public string Device { get; set; }
		public string Headphone { get; set; }
	}
}
