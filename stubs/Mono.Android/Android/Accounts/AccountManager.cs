// Stands in for Android (Mono.Android): Android.Accounts.AccountManager. Android is a host that is not rebuilt:
// the stand-in device has the accounts the host adds to AccountManager.Accounts (none unless it adds some).
using System.Collections.Generic;
using Android.Content;

namespace Android.Accounts
{
    public class AccountManager : Java.Lang.Object
    {
        /// <summary>The accounts set up on the device.</summary>
        public static List<Account> Accounts { get; } = new List<Account>();

        public static AccountManager Get(Context context)
        {
            return new AccountManager();
        }

        /// <summary>
        /// Returns every added account, with no permission or visibility check as Android applies.
        /// </summary>
        public Account[] GetAccounts()
        {
            return Accounts.ToArray();
        }
    }
}
