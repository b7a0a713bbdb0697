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

        /// <summary>Since midnight.</summary>
        Today = 4,

        /// <summary>Every record.</summary>
        All = 5,

        /// <summary>
        /// Aliases share their target's value, so a switch cannot list both names, and ToString may
        /// return either one.
        /// </summary>
        Last7Days = Week,

        /// <summary>The tablet's second tab, the phone's "past seven days".</summary>
        Last27Days = Week,

        LastYear = Year,

        CustomDate = Custom,
    }
}
