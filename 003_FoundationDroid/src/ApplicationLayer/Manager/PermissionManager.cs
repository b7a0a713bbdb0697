/*
 * Runs Android runtime permission requests and reports the outcome through one stored callback.
 * AskPermission keeps the handler in a single field, so a second request replaces the first one's
 * handler. On Android M and later it either reports true at once or starts a system request, whose
 * answer must be routed back to OnRequestPermissionsResult to reach the handler; older versions
 * report true straight away.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;

using Permission = Android.Content.PM.Permission;

namespace Foundation.Droid.ApplicationLayer.Manager
{
	public class PermissionManager : IPermissionManager
	{
		private event EventHandler<bool> PermissionEventHandler;
		private readonly PermissionGroup _permissionCategory;

		public PermissionManager()
		{
			_permissionCategory = new PermissionGroup();
		}

		public void AskPermission(EnumPermission requestedPermission, EventHandler<bool> permissionEventHandler)
		{
			PermissionEventHandler = permissionEventHandler;
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
			{
				// Check for permission
				var permissions = _permissionCategory.GetPermissions(requestedPermission);
				var permissionGranted = false;
				if (permissions != null)
				{
					// Stops at the first permission not yet granted, so one missing permission
					// causes the whole group to be requested.
					foreach (var permission in permissions)
					{
						permissionGranted = ((Activity)AppData.ActivityContext).CheckSelfPermission(permission) == Permission.Granted;
						if (!permissionGranted)
						{
							break;
						}
					}

					// Ask for permission
					if (!permissionGranted)
					{
						((Activity)AppData.ActivityContext).RequestPermissions(permissions, (int)requestedPermission);
					}
					else
					{
						PermissionEventHandler?.Invoke(this, true);
					}
				}
			}
			else
			{
				PermissionEventHandler?.Invoke(this, true);
			}
		}

		/// <summary>
		/// Reports true only if at least one result is Granted and none is Denied: [Granted,
		/// Denied] gives false, and an empty result array gives false.
		/// </summary>
		public void OnRequestPermissionsResult(EnumPermission requestedPermission, string[] permissions, dynamic[] grantResults)
		{
			var permissionGranted = false;
			foreach (var grantResult in grantResults)
			{
				var result = (int)grantResult;

				if (result == (int)Permission.Granted)
				{
					permissionGranted = true;
				}
				else if ((int)Permission.Denied == result)
				{
					permissionGranted = false;
					break;
				}
			}
			PermissionEventHandler?.Invoke(this, permissionGranted);
		}

		public Task<bool> AskPermission(EnumPermission requestedPermission)
		{
			return System.Threading.Tasks.Task<bool>.FromResult(false);
		}
	}
}
