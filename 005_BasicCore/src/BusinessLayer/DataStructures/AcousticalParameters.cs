namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The coupling of a "HiSettings" payload: the name of an EnumEarhook.
    /// </summary>
    public class AcousticalParameters
    {
        public string earhook { get; set; }
    }
}
