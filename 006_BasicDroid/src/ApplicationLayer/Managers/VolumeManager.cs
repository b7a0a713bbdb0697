/*
 * Wraps the Acoustic volume manager and shows a volume dialog when the device volume is outside 50
 * to 90 percent of its maximum.
 */
using AcousticVolumeManager = Acoustic.Droid.ApplicationLayer.AcousticInterface.VolumeManager;
using Android.App;
using Android.Content;
using Basic.Droid.UILayer.Views;

namespace Basic.Droid.ApplicationLayer.Managers
{
    public class VolumeManager
    {
        readonly AcousticVolumeManager _volumeManager;

        public VolumeManager(AcousticVolumeManager volumeManager)
        {
            _volumeManager = volumeManager;
        }

        public void SetVolume(int volumeLevel)
        {
            _volumeManager.SetVolume(volumeLevel);
        }

        public int GetVolume()
        {
            return _volumeManager.GetDeviceCurrentVolume();
        }

        public Dialog ShowVolumeDialog(Context context)
        {
            // Returns null when the volume is already in range, so callers must handle a missing
            // dialog.
            if (!IsDeviceVolumeInRange())
            {
                Dialog volumeDialog = new VolumeDialog(context).GetVolumeDialog(context);
                // Touching outside the dialog does not close it.
                volumeDialog.SetCanceledOnTouchOutside(false);
                volumeDialog.Show();
                return volumeDialog;
            }

            return null;
        }

        public int GetMaxDeviceVolume()
        {
            return _volumeManager.GetDeviceMaxVolume();
        }

        public bool IsDeviceVolumeInRange()
        {
            // With a maximum of 15 the allowed range is 7.5 to 13.5, so volumes 8 through 13 pass
            // while 7 and 14 fail. The current volume is read twice per call.
            if (GetVolume() < GetMaxDeviceVolume() * 0.5 || GetVolume() > GetMaxDeviceVolume() * 0.9)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
