/*
 * Maps platform-neutral EnumPermission values to the Android manifest permission strings that must
 * all be granted for a feature. PermissionManager uses the returned array both to check each
 * permission and as the argument to the runtime request.
 */
using Android;

namespace MobileFitting.Droid.ApplicationLayer.Managers
{
    public class PermissionGroup
    {
        public readonly string[] CameraPermission = { Manifest.Permission.Camera };
        public readonly string[] ContactsPermission = { Manifest.Permission.GetAccounts };
        public readonly string[] LocationPermission = { Manifest.Permission.AccessFineLocation };
        public readonly string[] MicrophonePermission = { Manifest.Permission.RecordAudio };
        /// <summary>
        /// Storage covers two permissions, so granting the feature needs both read and write.
        /// </summary>
        public readonly string[] StoragePermission = { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };
        public readonly string[] PhoneStatePermission = { Manifest.Permission.ReadPhoneState };

        /// <summary>
        /// The returned arrays are this instance's own fields, so callers get the same array
        /// references and not copies.
        /// </summary>
        public string[] GetPermissions(Core.BusinessLayer.Permission.EnumPermission requestedPermission)
        {
            // Starts as an empty array, so any enum value without a case below returns an empty
            // array and never null.
            var result = new string[0];
            switch (requestedPermission)
            {
                case Core.BusinessLayer.Permission.EnumPermission.Camera:
                    result = CameraPermission;
                    break;
                case Core.BusinessLayer.Permission.EnumPermission.Contacts:
                    result = ContactsPermission;
                    break;
                case Core.BusinessLayer.Permission.EnumPermission.Location:
                    result = LocationPermission;
                    break;
                case Core.BusinessLayer.Permission.EnumPermission.Microphone:
                    result = MicrophonePermission;
                    break;
                case Core.BusinessLayer.Permission.EnumPermission.Storage:
                    result = StoragePermission;
                    break;
                case Core.BusinessLayer.Permission.EnumPermission.PhoneState:
                    result = PhoneStatePermission;
                    break;
            }

            return result;
        }
    }
}
