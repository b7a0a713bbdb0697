/*
 * Downloads the body of a URI as a string with a blocking WebClient call, returning null and
 * logging the stack trace to file when the download throws.
 */
using System;
using System.Net;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;

namespace Foundation.Droid.ApplicationLayer.Manager
{
	public class NetworkDataFetcher : INetworkDataFetcher
	{
		private const string LogTag = "NetworkDataFetcher";
		private readonly ILogger _logger;
		public NetworkDataFetcher(ILogger logger)
		{
			_logger = logger;
		}

		public string Retrieve(Uri uri)
		{
			try
			{
				var client = new WebClient();
				var htmlCode = client.DownloadString(uri);
				return htmlCode;
			}
			catch (Exception exception)
			{
				_logger.File(LogTag, "Webservice call to get the app version failed");
				_logger.File(LogTag, exception.StackTrace);
				return null;
			}
		}


	}
}
