/*
 * Carries the access code and device id that AuthenticationManager appends to the request path.
 */
namespace MobileFitting.Core.ServiceAccessLayer.AuthenticationManager
{
    internal class AuthenticationInfo
    {
        public string AccessCode;
        public string DeviceId;
    }
}
