/*
 * Reports internet access by asking the Android connectivity service for every network and
 * returning true at the first one in the Connected state.
 */
using Android.Net;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Utilities;

namespace Foundation.Droid.ApplicationLayer.Utilities
{
	public class InternetConnectionManager : IInternetConnectionManager
	{
		public bool IsInternetConnected()
		{
			var cm = (ConnectivityManager)AppData.ApplicationContext.GetSystemService("connectivity");
			// A missing service or null network list yields false.
			var info = cm?.GetAllNetworkInfo();
			if (info != null)
			{
				foreach (var item in info)
				{
					if (item.GetState() == NetworkInfo.State.Connected)
						return true;
				}
			}

			return false;
		}
	}
}
