/*
 * Platform contract for runtime permissions: a callback-based request tied to an Activity, the
 * hook for the system's grant results, and a task-returning request.
 */
using System;
using System.Threading.Tasks;
using Android.App;

namespace MobileFitting.Core.BusinessLayer.Permission
{
    public interface IPermissionManager
    {
        void AskPermission(EnumPermission requestedPermission, EventHandler<bool> permissionEventHandler, Activity activity);
        void OnRequestPermissionsResult(EnumPermission requestedPermission, string[] permissions, Object[] grantResults);
        Task<bool> AskPermission(EnumPermission requestedPermission);
    }
}
