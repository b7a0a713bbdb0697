// Stand-in for Dropbox.Api's exceptions: an HTTP error of the API (401 bad token, 409 path error) and the rate limit.
using System;

namespace Dropbox.Api
{
    public class HttpException : Exception
    {
        public HttpException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }

    public class RateLimitException : Exception
    {
        public RateLimitException(int retryAfter) : base("too_many_requests")
        {
            RetryAfter = retryAfter;
        }

        /// <summary>Seconds to wait before the next request.</summary>
        public int RetryAfter { get; }
    }
}
