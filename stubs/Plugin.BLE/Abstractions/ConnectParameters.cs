// Stand-in for Plugin.BLE's ConnectParameters: how a connection is made.
namespace Plugin.BLE.Abstractions
{
    public struct ConnectParameters
    {
        public ConnectParameters(bool autoConnect = false, bool forceBleTransport = false)
        {
            _autoConnect = autoConnect;
            _forceBleTransport = forceBleTransport;
        }

        private readonly bool _autoConnect;
        private readonly bool _forceBleTransport;
    }
}
