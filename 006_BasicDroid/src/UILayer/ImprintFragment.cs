namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Shows one of the imprint pages (ImprintTypeUrls), chosen by the int argument "ImprintType".
    /// </summary>
    public class ImprintFragment : BaseFragment
    {
        /// <summary>
        /// The imprint pages, in the order of ImprintTypeUrls.
        /// </summary>
        public enum ImprintType
        {
            Imprint,
            TermsAndConditions,
            PrivacyPolicy
        }
    }
}
