namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The HI of a "HiSettings" payload: "Protocol:Manufacturer/ICType/HITypeId/Variant".
    /// </summary>
    public class HiSpecification
    {
        public string hiTypeUri { get; set; }
    }
}
