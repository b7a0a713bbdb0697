/*
 * Handles the browser redirect that Android routes to this activity for VIEW intents with the
 * custom scheme and path "/oauth2redirect". It brings BaseCustomerActivity to the front and hands
 * the redirect URL to GoogleAuthenticator.Auth.OnPageLoading, which reads the result. It then
 * finishes so it does not stay on the back stack.
 */
using System;
using Android.App;
using Android.Webkit;
using Basic.Droid.ApplicationLayer.Managers.GoogleDrive;
using Android.OS;
using Basic.Droid.UILayer;

namespace Basic.Droid.ApplicationLayer.BackupRestore.GoogleDrive
{
	[Activity(Label = "GoogleAuthInterceptor")]
	[IntentFilter(new[] {Android.Content.Intent.ActionView},
		Categories = new[] {Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable},
		DataSchemes = new[] {"com.torronix.fit2go"},
		DataPaths = new[] {"/oauth2redirect"})]
	public class GoogleAuthInterceptor : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var uri = Intent.Data;
			var url = new Uri(uri.ToString());

			var launchIntent = new Android.Content.Intent(ApplicationContext, typeof(BaseCustomerActivity));
			// ClearTop with SingleTop reuses a running BaseCustomerActivity and removes the
			// activities above it.
			launchIntent.SetFlags(Android.Content.ActivityFlags.ClearTop | Android.Content.ActivityFlags.SingleTop);
			StartActivity(launchIntent);

			GoogleAuthenticator.Auth.OnPageLoading(url);
			Finish();
		}
	}
}
