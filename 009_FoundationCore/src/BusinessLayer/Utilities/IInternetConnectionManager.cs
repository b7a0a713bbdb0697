/*
 * Reports whether the device can currently reach the internet.
 */
namespace Foundation.Core.BusinessLayer.Utilities
{
    public interface IInternetConnectionManager
    {
        bool IsInternetConnected();
    }
}
