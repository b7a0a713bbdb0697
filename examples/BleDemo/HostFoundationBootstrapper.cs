using Foundation.Core.BusinessLayer.Bootstrapper;

namespace BleDemo
{
    /// <summary>
    /// Foundation.Core's start as the host does it (nothing added to the base).
    /// </summary>
    public class HostFoundationBootstrapper : FoundationBootstrapperBase
    {
    }
}
