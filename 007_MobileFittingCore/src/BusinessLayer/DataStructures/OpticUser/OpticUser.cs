namespace MobileFitting.Core.BusinessLayer.DataStructures.OpticUser
{
    /// <summary>
    ///     User of the Optics app. OpticsRegions and OpticsProjects import this namespace; no member of it is used.
    /// </summary>
    public class OpticUser
    {
    }
}
