/*
 * Accepts a pin only if it is exactly six digits and is neither one two-digit pair repeated three
 * times, such as 151515, nor a run where each digit is followed by a neighbouring digit, such as
 * 123456 or 654321.
 */
namespace MobileFitting.Core.BusinessLayer.PinSetup
{
    #region

    using System.Text.RegularExpressions;

    #endregion

    /// <summary>
    ///     This class is used to check pattern
    /// </summary>
    public class PinSetupPatternCheck
    {
        public static bool IsValidPinPattern(string pin)
        {
            const string valid = @"(?x)^
                            # fail if...
                            (?!
                                # repeating numbers(111111,151515)
                                ^([0-9][0-9])\1{2}$ |
                                # sequential ascending\descending(123456,654321)
                                ^(?!.*(?:1(?![02])|2(?![13])|3(?![24])|4(?![35])|5(?![46])|6(?![57])|7(?![68])|8(?![79])|9(?!8)|0(?!1))(?!$))
                            )
                            # match any other combinations of 6 digits
                            \d{6}$";

            // A null pin makes Regex.IsMatch throw ArgumentNullException.
            return Regex.IsMatch(pin, valid);
        }
    }
}
