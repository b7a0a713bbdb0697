/*
 * Data holder for one discovered HI; the constructor copies its arguments into public mutable
 * fields, keeping the same list and dictionary references it was given.
 */
using System.Collections.Generic;
using EarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;

namespace BluetoothLE.Core.BusinessLayer.Utilities
{
	public class DiscoveredHi
	{
		public DiscoveredHi (EarSide earSide, string hiName, int id, bool isMonaural, IList<string> guids, IDictionary<EarSide, int > rssiSignalStrengths)
		{
			EarSide = earSide;
			HiName = hiName;
			Id = id;
			IsMonaural = isMonaural;
			Guids = guids;
			RssiSignalStrengths = rssiSignalStrengths;
		}

		public EarSide EarSide;
		public string HiName;
		public int Id;
		public bool IsMonaural;
		public IList<string> Guids;
		public IDictionary<EarSide, int> RssiSignalStrengths;
	}
}
