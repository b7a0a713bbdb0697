namespace Basic.Core.DataLayer
{
    /// <summary>
    /// Creates the Guids of the app's rows: the MobileFitting.Core GuidCreator under the name the app's data layer uses.
    /// </summary>
    public class GuidCreator : MobileFitting.Core.BusinessLayer.DBManager.GuidCreator
    {
    }
}
