/*
 * Runs Android's runtime permission flow for a feature. AskPermission checks each mapped
 * permission and either reports success at once or asks the activity to show the system request.
 * OnRequestPermissionsResult reduces the returned grant codes to one boolean. The handler given to
 * AskPermission is kept in a field and fired by both paths, so results must be forwarded here
 * while that handler is still the latest one.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using MobileFitting.Core.BusinessLayer.Permission;

namespace MobileFitting.Droid.ApplicationLayer.Managers
{
    public class PermissionManager : IPermissionManager
    {
        private readonly PermissionGroup _permissionCategory;

        public PermissionManager()
        {
            _permissionCategory = new PermissionGroup();
        }

        private event EventHandler<bool> PermissionEventHandler;
        public void AskPermission(EnumPermission requestedPermission, EventHandler<bool> permissionEventHandler, Activity activity)
        {
            PermissionEventHandler = permissionEventHandler;
            // Below Android 6.0 (API 23), permissions are granted at install time, so the handler
            // receives true without any check.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                var permissions = _permissionCategory.GetPermissions(requestedPermission);
                bool permissionGranted = false;

                if (permissions != null)
                {
                    foreach (var permission in permissions)
                    {
                        permissionGranted = activity.CheckSelfPermission(permission) == Permission.Granted;
                        if (!permissionGranted)
                        {
                            break;
                        }
                    }

                    if (!permissionGranted)
                    {
                        // The enum's integer value serves as the request code, so the activity can
                        // tell which feature a result belongs to.
                        activity.RequestPermissions(permissions, (int)requestedPermission);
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

        public void OnRequestPermissionsResult(EnumPermission requestedPermission, string[] permissions, object[] grantResults)
        {
            bool permissionGranted = false;

            // Any denied code ends with false. For example, [Granted, Denied] gives false,
            // [Granted, Granted] gives true, and an empty array gives false.
            foreach (int grantResult in grantResults)
            {
                if ((int)Permission.Granted == grantResult)
                {
                    permissionGranted = true;
                }
                else if ((int)Permission.Denied == grantResult)
                {
                    permissionGranted = false;
                    break;
                }
            }

            PermissionEventHandler?.Invoke(this, permissionGranted);
        }

        public Task<bool> AskPermission(EnumPermission requestedPermission)
        {
            return Task.FromResult(false);
        }
    }
}
