namespace Basic.Core.BusinessLayer
{
    /// <summary>
    /// Enumeration for Duration
    /// </summary>
    public enum EnumDuration
    {        
        Week = 0,

        Month = 1,

        Year = 2,

        Custom = 3,
    }
}
