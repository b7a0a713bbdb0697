/*
 * Two four-entry int arrays, one per platform, with every entry 90.
 */
namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public static class PuretoneFreqMaxDbValues
	{
		public static readonly int[] AndroidValues = { 90, 90, 90, 90 };
		public static readonly int[] IosValues = { 90, 90, 90, 90 };
	}
}
