using System;

namespace Basic.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Enum to get know platform type.
    /// </summary>
    public enum EnumPlatform
    {
        /// <summary>
        /// OS is iOS.
        /// </summary>
        iOS,

        /// <summary>
        /// OS is Android
        /// </summary>
        Android,

 }
}
