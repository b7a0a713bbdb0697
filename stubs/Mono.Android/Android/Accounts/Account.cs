// Stands in for Android (Mono.Android): Android.Accounts.Account, an account (e.g. a mail account) on the device.
namespace Android.Accounts
{
    public class Account : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is checked here, whereas Android throws on an empty name or type.
        /// </summary>
        public Account(string name, string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public string Type { get; }
    }
}
