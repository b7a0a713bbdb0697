// Stand-in for Xamarin.Auth's AccountStore (Android): the accounts an app saved, by service id, kept in a file in the
// app's files folder so that they last between runs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;

namespace Xamarin.Auth
{
    public class AccountStore
    {
        private const string FileName = "xamarin.auth.accounts.json";

        private AccountStore()
        {
        }

        public static AccountStore Create()
        {
            return new AccountStore();
        }

        /// <summary>Saves the account for the service, in place of one with the same user name.</summary>
        public void Save(Account account, string serviceId)
        {
            var accounts = Read();
            if (!accounts.TryGetValue(serviceId, out var list))
            {
                list = accounts[serviceId] = new List<Stored>();
            }
            list.RemoveAll(stored => stored.Username == account.Username);
            list.Add(new Stored { Username = account.Username, Properties = account.Properties });
            File.WriteAllText(StoreFile, JsonSerializer.Serialize(accounts));
        }

        public IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            return Read().TryGetValue(serviceId, out var list)
                ? list.Select(stored => new Account(stored.Username, stored.Properties)).ToList()
                : new List<Account>();
        }

        private static string StoreFile => Path.Combine(AndroidHost.FilesFolder, FileName);

        private static Dictionary<string, List<Stored>> Read()
        {
            return File.Exists(StoreFile)
                ? JsonSerializer.Deserialize<Dictionary<string, List<Stored>>>(File.ReadAllText(StoreFile))
                : new Dictionary<string, List<Stored>>();
        }

        private class Stored
        {
            public string Username { get; set; }

            public Dictionary<string, string> Properties { get; set; }
        }
    }
}
