// Stands in for Android (Mono.Android): how Android picks the activity for an intent that names none (an action
// and a URI, e.g. a sign-in page redirecting to the app). Android is a host that is not rebuilt.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    internal static class IntentFilters
    {
        /// <summary>The app's activity whose [IntentFilter] takes the intent's action and URI (scheme, host, path), or null.</summary>
        public static Type ActivityFor(Intent intent)
        {
            if (intent.Action == null)
            {
                return null;
            }
            return TypeFinder.AllTypes()
                .Where(type => typeof(Activity).IsAssignableFrom(type))
                .FirstOrDefault(type => type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => Takes(filter, intent)));
        }

        private static bool Takes(IntentFilterAttribute filter, Intent intent)
        {
            if (!filter.Actions.Contains(intent.Action))
            {
                return false;
            }
            var schemes = (filter.DataSchemes ?? new string[0]).Concat(new[] { filter.DataScheme }).Where(s => s != null).ToList();
            if (schemes.Count == 0)
            {
                return intent.Data == null;
            }
            if (intent.Data == null || !schemes.Contains(intent.Data.Scheme))
            {
                return false;
            }
            var uri = System.Uri.TryCreate(intent.Data.ToString(), UriKind.Absolute, out var parsed) ? parsed : null;
            var hosts = (filter.DataHosts ?? new string[0]).Concat(new[] { filter.DataHost }).Where(h => h != null).ToList();
            if (hosts.Count > 0 && (uri == null || !hosts.Contains(uri.Host)))
            {
                return false;
            }
            var paths = (filter.DataPaths ?? new string[0]).Concat(new[] { filter.DataPath }).Where(p => p != null).ToList();
            return (paths.Count == 0 && filter.DataPathPrefix == null)
                   || paths.Contains(intent.Data.Path)
                   || (filter.DataPathPrefix != null && intent.Data.Path.StartsWith(filter.DataPathPrefix));
        }
    }
}
