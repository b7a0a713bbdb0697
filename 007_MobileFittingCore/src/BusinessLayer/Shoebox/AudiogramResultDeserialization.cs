using System.Linq;

namespace MobileFitting.Core.BusinessLayer.Shoebox
{
    /// <summary>
    /// Deserialize the hearing Test Results
    /// </summary>
    public class AudiogramResultDeserialization
    {
        #region Private Member

        private QuickTestResultDeserialization _quickTestResultDeserialization;

        #endregion

        #region Constructor

        public AudiogramResultDeserialization(QuickTestResultDeserialization quickTestResultDeserialization)
        {            
            _quickTestResultDeserialization = quickTestResultDeserialization;
        }

        #endregion

        #region Deserialize Server Calls : To Deserialize The Audiogram from various Server Calls

        /// <summary>
        /// Deserialize The Audiogram from various Server Calls and return as array of Audiogram
        /// </summary>
        public DataStructures.Audiogram.Audiogram[] Deserialize(EnumHearingTestType resultType, object result)
        {
            // Only quick test bracketing results are handled; every other test type yields null,
            // so callers must check for null.
            if (resultType == EnumHearingTestType.quickTestBracketing)
            {
                return _quickTestResultDeserialization.Deserialize(result);
            }
            return null;
        }
        
        #endregion
    }
}
