using System;
using Basic.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Converts between the HI brand names of the HI catalogue (HiData.HIBrand) and EnumHiBrand.
    /// </summary>
    public class HiBrandNameConverter : IHiBrandNameConverter
    {
        #region Methods

        /// <summary>
        /// Returns the brand of the hearing Instrument; Siemens when the name is no known brand.
        /// </summary>
        /// <param name="input">Manufacturer name.</param>
        /// <returns>Hi Brand.</returns>
        public EnumHiBrand ConvertStringToEnum(string input)
        {
            EnumHiBrand brand;
            return Enum.TryParse(input, true, out brand) ? brand : EnumHiBrand.Siemens;
        }

        /// <summary>
        /// Returns the Manufacturer Name of the hearing Instrument.
        /// </summary>
        /// <param name="brand">Hi Brand</param>
        /// <returns>Manufacturer name.</returns>
        public string ConvertEnumToString(EnumHiBrand brand)
        {
            return brand.ToString();
        }

        #endregion
    }
}
