/*
 * Translates an EnumPermission value into the Android manifest permission strings that must all be
 * granted for it; storage needs both read and write external storage.
 */
using Foundation.Core.BusinessLayer.Manager;

namespace Foundation.Droid.ApplicationLayer.Manager
{
	public class PermissionGroup
	{
		public readonly string[] CameraPermission = { Android.Manifest.Permission.Camera };
		public readonly string[] ContactsPermission = { Android.Manifest.Permission.GetAccounts };
		public readonly string[] LocationPermission = { Android.Manifest.Permission.AccessFineLocation };
		public readonly string[] MicrophonePermission = { Android.Manifest.Permission.RecordAudio };
		public readonly string[] StoragePermission = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
		public readonly string[] PhoneStatePermission = { Android.Manifest.Permission.ReadPhoneState };

		public string[] GetPermissions(EnumPermission requestedPermission)
		{
			// Values without a case return this empty array; the other cases return the field's
			// own array instance, not a copy, so changing a returned array changes what later
			// calls return.
			var permissions = new string[0];
			switch (requestedPermission)
			{
				case EnumPermission.camera:
					permissions = CameraPermission;
					break;

				case EnumPermission.contacts:
					permissions = ContactsPermission;
					break;

				case EnumPermission.location:
					permissions = LocationPermission;
					break;

				case EnumPermission.microphone:
					permissions = MicrophonePermission;
					break;

				case EnumPermission.storage:
					permissions = StoragePermission;
					break;
				case EnumPermission.phoneState:
					permissions = PhoneStatePermission;
					break;
			}
			return permissions;
		}
	}
}
