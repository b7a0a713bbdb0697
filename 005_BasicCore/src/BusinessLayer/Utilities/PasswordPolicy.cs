/*
 * Requires at least 8 characters, at least one ASCII uppercase and one ASCII lowercase letter, and
 * either a digit or a symbol. Each count comes from the number of regex matches.
 */
using System.Text.RegularExpressions;

namespace Basic.Core.BusinessLayer.Utilities
{
    public static class PasswordPolicy
    {
        private const int MinimumLength = 8;
        private const int UpperCaseLength = 1;
        private const int LowerCaseLength = 1;
        private const int NumericLength = 1;
        private const int NonAlphaLength = 1;

        public static bool IsValid(string password)
        {
            // A null password throws here because Length is read without a check.
            if (password.Length < MinimumLength) return false;
            if (UpperCaseCount(password) < UpperCaseLength) return false;
            if (LowerCaseCount(password) < LowerCaseLength) return false;
            // Fails only when both are missing, so "Password1" and "Password!" pass but "Password"
            // fails.
            if ((NumericCount(password) < NumericLength) && (NonAlphaCount(password) < NonAlphaLength)) return false;

            return true;
        }

        private static int UpperCaseCount(string password)
        {
            return Regex.Matches(password, @"[A-Z]").Count;
        }

        private static int LowerCaseCount(string password)
        {
            return Regex.Matches(password, @"[a-z]").Count;
        }

        private static int NumericCount(string password)
        {
            return Regex.Matches(password, @"[0-9]").Count;
        }

        private static int NonAlphaCount(string password)
        {
            // Period and underscore do not count as symbols, so "Password_" fails; non-ASCII
            // letters such as é do count.
            return Regex.Matches(password, @"[^0-9a-zA-Z\._]").Count;
        }
    }
}
