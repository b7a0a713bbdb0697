/*
 * Holds the Status, StatusCode and Message strings read from the server's JSON reply.
 */
namespace MobileFitting.Core.ServiceAccessLayer.AuthenticationManager
{
    public class AuthenticationStatus
    {
        public string Status { get; set; }
        public string StatusCode { get; set; }
        public string Message { get; set; }
    }
}
