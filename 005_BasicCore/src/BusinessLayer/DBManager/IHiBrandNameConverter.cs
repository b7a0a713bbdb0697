using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Maps between EnumHiBrand and manufacturer names. AppCenterTracker skips it for Siemens and
    /// reports a fixed name instead.
    /// </summary>
    public interface IHiBrandNameConverter
    {
        #region Methods

        /// <summary>
        /// Returns the brand of the hearing Instrument.
        /// </summary>
        /// <param name="input">Manufacturer name.</param>
        /// <returns>Hi Brand.</returns>
        EnumHiBrand ConvertStringToEnum(string input);

        /// <summary>
        /// Returns the Manufacturer Name of the hearing Instrument.
        /// </summary>
        /// <param name="brand">Hi Brand</param>
        /// <returns>Manufacturer name.</returns>
        string ConvertEnumToString(EnumHiBrand brand);

        #endregion
    }
}
