using System;

namespace Foundation.Core.BusinessLayer.Manager
{
    public interface INetworkDataFetcher
    {
        /// <summary>
        /// Fetches the text at the uri; null when that fails.
        /// </summary>
        string Retrieve(Uri uri);
    }
}
