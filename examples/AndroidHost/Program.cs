using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid;

namespace AndroidHostExample
{
    /// <summary>
    /// Starts the app as Android does (MFApplication, then the MainLauncher activity) and then takes the user's
    /// touches from standard input, one a line: screen, tap ID, touch ID, swipe ID, type ID TEXT, check ID, seek ID N, item ID N, plug [out], noise N, deny PERMISSION, rows TABLE, back, quit.
    /// </summary>
    public static class Program
    {
        /// <summary>The replacement server's address in the app's settings (MFAppConfig.json).</summary>
        private const string ConfiguredServer = "http://127.0.0.1:5080";

        public static int Main(string[] args)
        {
            var server = Option(args, "--server") ?? System.Environment.GetEnvironmentVariable("BASIC_SERVER_URL") ?? ConfiguredServer;
            SetUpHost(server.TrimEnd('/'));

            AndroidHost.Start(typeof(MFApplication));
            AndroidHost.Launch();
            Console.WriteLine("started; commands: screen, tap ID, touch ID, swipe ID, type ID TEXT, check ID, seek ID N, item ID N, plug [out], noise N, deny PERMISSION, rows TABLE, back, quit");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    lock (AndroidHost.UiLock)
                    {
                        Console.Write(Commands.Run(line) + Speaker.Played());
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.GetBaseException().Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// What the device and the app's installation give the app: the database password and the servers' address
        /// in the app's settings. The app's storage is under BASIC_ANDROID_HOME (the Android stand-in's).
        /// </summary>
        private static void SetUpHost(string server)
        {
            DbData.AppDbPassword = System.Environment.GetEnvironmentVariable("BASIC_DB_PASSWORD") ?? "basic-android-host";
            foreach (var key in MFAppConfiguration.ConfigDictionary.Keys.ToList())
            {
                var value = MFAppConfiguration.ConfigDictionary[key];
                if (value != null && value.StartsWith(ConfiguredServer, StringComparison.Ordinal))
                {
                    MFAppConfiguration.ConfigDictionary[key] = server + value.Substring(ConfiguredServer.Length);
                }
            }
        }

        private static string Option(IReadOnlyList<string> args, string name)
        {
            for (var i = 0; i + 1 < args.Count; i++)
            {
                if (args[i] == name)
                {
                    return args[i + 1];
                }
            }
            return null;
        }
    }
}
