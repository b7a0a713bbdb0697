/*
 * A Dialog subclass whose constructor resolves a VolumeManager from Autofac. GetVolumeDialog then
 * builds and returns a separate Dialog with a message, a seekbar set to the current volume, step
 * buttons and an OK button. The seekbar and step buttons only move the slider. The device volume
 * changes only when OK passes the slider position to ApplyVolume, after which the dialog is
 * cancelled.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer;

namespace Basic.Droid.UILayer.Views
{
	public class VolumeDialog : Dialog
	{
		VolumeManager volumeManager;

		void ResolveContainerObjects()
		{
			using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                volumeManager = scope.Resolve<VolumeManager>();
			}
		}

		/// <summary>
		/// Construction resolves volumeManager, which GetVolumeDialog and ApplyVolume need.
		/// </summary>
		public VolumeDialog (Context context) : base(context)
		{
			ResolveContainerObjects();
		}

		public Dialog GetVolumeDialog(Context context)
		{
			var dialog = new Dialog(context);
			dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			dialog.SetContentView(Resource.Layout.VolumeDialog);

			Window window = dialog.Window;
			WindowManagerLayoutParams wlp = window.Attributes;

			window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			window.Attributes = wlp;

			var tvMessageVol = dialog.FindViewById<TextView>(Resource.Id.tvMsgVol);
			tvMessageVol.Typeface = FontManager.Instance.BodyBold;
			var tvVolume = dialog.FindViewById<TextView>(Resource.Id.tvVol);
			tvVolume.Typeface = FontManager.Instance.Body;	
			int volumeLevel = volumeManager.GetVolume();
			int volumeMax = volumeManager.GetMaxDeviceVolume();

			// Thresholds are fractions of the maximum. With a maximum of 15, levels 0 to 7 (below
			// 7.5) get the low message, 14 and 15 (above 13.5) get the high one, and 8 to 13 keep
			// whatever text the layout defines.
			if (volumeLevel < volumeMax * 0.5)
			{
				tvMessageVol.Text = context.Resources.GetString(Resource.String.volumeLowMessage);
			}
            else if (volumeLevel > volumeMax * 0.9)
			{
				tvMessageVol.Text = context.Resources.GetString(Resource.String.volumeHighMessage);
			}

			//seekbar
			SeekBar seekBarVolume = dialog.FindViewById<SeekBar>(Resource.Id.seekBarVol);
            seekBarVolume.Max = volumeManager.GetMaxDeviceVolume();
			seekBarVolume.Progress = volumeManager.GetVolume();
            seekBarVolume.ProgressDrawable = ContextCompat.GetDrawable(context, Resource.Drawable.seekbar_mf_selector);
			Drawable thumb = ContextCompat.GetDrawable(context, Resource.Drawable.seek_thumb_mf_normal);
			// The bounds match the drawable's own size before it becomes the thumb; alpha 255
			// makes it fully opaque.
			thumb.SetBounds(0, 0, thumb.IntrinsicWidth, thumb.IntrinsicHeight);
			thumb.Alpha = 255;
			seekBarVolume.SetThumb(thumb);
			//end seekbar

			//Buttons
			var imvLowMuteAnchor = dialog.FindViewById<ImageView>(Resource.Id.imvLowMuteAnchor);
			imvLowMuteAnchor.Click += (object sender, EventArgs args) =>
			{
				// Each tap steps by one unit, and the checks keep the value within 0 and Max.
				if (seekBarVolume.Progress > 0)
				{
					seekBarVolume.Progress -= 1;
				}
			};

			var imvHighVolumeAnchor = dialog.FindViewById<ImageView>(Resource.Id.imvHighVolumeAnchor);
			imvHighVolumeAnchor.Click += (object sender, EventArgs args) =>
			{
				if (seekBarVolume.Progress < seekBarVolume.Max)
				{
					seekBarVolume.Progress += 1;
				}
			};

			var okAnchor = dialog.FindViewById<TextView>(Resource.Id.okAnchor);
			okAnchor.Typeface = FontManager.Instance.Body;
			// Back press and outside taps are not disabled here. Any close other than OK leaves
			// the volume unchanged, since ApplyVolume runs only in this handler.
			okAnchor.Click += (object sender, EventArgs args) =>
			{
				ApplyVolume(seekBarVolume.Progress);
				dialog.Cancel();
			};

            return dialog;
		}

		private void ApplyVolume(int volumeLevel)
		{
			volumeManager.SetVolume(volumeLevel);
		}
	}
}
