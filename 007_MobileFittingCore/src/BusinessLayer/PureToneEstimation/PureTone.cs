/*
 * A plain pair of a tone's frequency and amplitude, both doubles.
 */
namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class PureTone
	{
		public double Frequency { get; set; }
		public double Amplitude { get; set; }
	}
}
