/*
 * Builds one row per StorageInfo with the storage name, last backup date, image, optional error
 * text and Backup, Restore and Delete buttons. Each button is tagged with its row position, and
 * its click is passed on through the matching public event, so the hosting screen decides what the
 * action does and finds the row from the sender's tag. Rows at positions 0, 1 and 2 get fixed
 * accessibility descriptions for local, Google Drive and Dropbox storage. Refresh rebuilds the
 * rows after the items change.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.OS;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
	public class BackupRestoreListAdapter: ArrayAdapter<StorageInfo>
	{
		readonly Activity _context;

		// Event handlers to involve Backup, Restore and Delete button functionalities...
		public event BackupBtnDelegate BackupClicked;
		public event RestoreBtnDelegate RestoreClicked;
		public event DeleteBtnDelegate DeleteClicked;

		public BackupRestoreListAdapter(Activity context, IList<StorageInfo> storageList)
			: base(context, Resource.Layout.BackupStorageLayout, storageList)
		{
			_context = context;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;

			// A new row is inflated on every call, even when a recycled one is offered, so the
			// Click handlers attached below never pile up on a reused button.
			view = _context.LayoutInflater.Inflate(Resource.Layout.BackupStorageLayout, parent, false);
			var item = GetItem(position);

			// Initialize all the views...
			TextView txtStorageName = view.FindViewById<TextView>(Resource.Id.txtStorageName);
			TextView txtLastModifiedDate = view.FindViewById<TextView>(Resource.Id.txtLastModifiedDate);
			TextView txtErrorText = view.FindViewById<TextView>(Resource.Id.txtErrorText);
			ImageView imgStorage = view.FindViewById<ImageView>(Resource.Id.imgStorage);
			LinearLayout layBtnContainer = view.FindViewById<LinearLayout>(Resource.Id.layBtnContainer);
			imgStorage.SetImageResource(item.StorageImageResource);
			Button btnBackup = view.FindViewById<Button>(Resource.Id.btnBackup);
			Button btnRestore = view.FindViewById<Button>(Resource.Id.btnRestore);
			Button btnDelete = view.FindViewById<Button>(Resource.Id.btnDelete);

			// Rows at positions other than 0 to 2 get no content descriptions.
			switch (position)
			{
				case 0:
					txtStorageName.ContentDescription = "Local_BackupName";
					txtLastModifiedDate.ContentDescription = "Local_LastBackup";
					btnBackup.ContentDescription = "Local_Backup";
					btnRestore.ContentDescription = "Local_Restore";
					btnDelete.ContentDescription = "Local_Delete";
					break;
				case 1:
					txtStorageName.ContentDescription = "Gdrive_BackupName";
					txtLastModifiedDate.ContentDescription = "Gdrive_LastBackup";
					btnBackup.ContentDescription = "Gdrive_Backup";
					btnRestore.ContentDescription = "Gdrive_Restore";
					btnDelete.ContentDescription = "Gdrive_Delete";
					break;
				case 2:
					txtStorageName.ContentDescription = "Dropbox_BackupName";
					txtLastModifiedDate.ContentDescription = "Dropbox_LastBackup";
					btnBackup.ContentDescription = "Dropbox_Backup";
					btnRestore.ContentDescription = "Dropbox_Restore";
					btnDelete.ContentDescription = "Dropbox_Delete";
					break;
			}

			// Adjust UI for devices with bigger screen sizes...
			DisplayMetrics displayMetrics = new DisplayMetrics();
			_context.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int width = displayMetrics.WidthPixels;
			// On screens 480 px wide or narrower, the button container loses its right margin,
			// Delete loses its left margin and Backup is set to 95 px wide.
			if (width <= 480)
			{
				LinearLayout.LayoutParams param = (LinearLayout.LayoutParams)layBtnContainer.LayoutParameters;
				LinearLayout.LayoutParams btnBackupparam = (LinearLayout.LayoutParams)btnBackup.LayoutParameters;
				LinearLayout.LayoutParams btnDeleteparam = (LinearLayout.LayoutParams)btnDelete.LayoutParameters;
				param.RightMargin = 0;
				btnDeleteparam.LeftMargin = 0;

				btnBackupparam.Width = 95;
				btnBackup.LayoutParameters = btnBackupparam;
				// Restore is given the same LayoutParams object as Backup, so it also becomes 95
				// px wide.
				btnRestore.LayoutParameters = btnBackupparam;
				btnDelete.LayoutParameters = btnDeleteparam;
			}

			// Adjusting UI...
			if (String.IsNullOrEmpty(item.ErrorText))
			{
				// The error line is removed from the layout when there is no error text, so it
				// takes no space.
				txtErrorText.Visibility = ViewStates.Gone;
			}

			if (item.Disabled)
			{
				// A disabled storage is shown at half opacity, with all three buttons disabled and
				// Delete given a different background; the else branch sets the enabled look
				// explicitly.
				txtStorageName.Alpha = (float)0.5;
				txtLastModifiedDate.Alpha = (float)0.5;
				imgStorage.Alpha = (float)0.5;

				btnBackup.Enabled = false;
				btnRestore.Enabled = false;

				btnDelete.SetBackgroundResource(Resource.Drawable.BtnBack);
				btnDelete.Enabled = false;
			}
			else
			{
				txtStorageName.Alpha = 1;
				txtLastModifiedDate.Alpha = 1;
				imgStorage.Alpha = 1;

				btnBackup.Enabled = true;
				btnRestore.Enabled = true;

				btnDelete.SetBackgroundResource(Resource.Drawable.BorderButtonWhite);
				btnDelete.Enabled = true;
			}

			// Sets the independent fonts to the TextViews...
			txtStorageName.Typeface = FontManager.Instance.BodyBold;
			txtLastModifiedDate.Typeface = FontManager.Instance.Body;
			txtErrorText.Typeface = FontManager.Instance.Body;
			btnBackup.Typeface = FontManager.Instance.Body;
			btnRestore.Typeface = FontManager.Instance.Body;

			if(Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
			{
				// Clearing the state list animator removes the default press elevation animation
				// that buttons have from Lollipop on.
				btnBackup.StateListAnimator = null;
				btnRestore.StateListAnimator = null;
			}

			btnBackup.SetAllCaps(false);
			btnRestore.SetAllCaps(false);

			// Sets the respective values to the TextViews...
			txtStorageName.Text = item.StorageName;
			txtLastModifiedDate.Text = item.LastModifiedDate;
			txtErrorText.Text = item.ErrorText;

			// Sets the tag - to identify which button generated the click event...
			btnBackup.SetTag(Resource.Id.btnBackup, position);
			btnRestore.SetTag(Resource.Id.btnRestore, position);
			btnDelete.SetTag(Resource.Id.btnDelete, position);

			// Adds the click event for the button...
			btnBackup.Click += HandleBackupEvent;
			btnRestore.Click += HandleRestoreEvent;
			btnDelete.Click += HandleDeleteEvent;

			return view;
		}

		void HandleBackupEvent(object sender, EventArgs e)
		{
			// The event is raised with the button as sender and without a null check, so a
			// subscriber must be attached before any click arrives.
			BackupClicked(sender, e);
		}

		void HandleRestoreEvent(object sender, EventArgs e)
		{
			RestoreClicked(sender, e);
		}

		void HandleDeleteEvent(object sender, EventArgs e)
		{
			DeleteClicked(sender, e);
		}

		public void Refresh()
		{
			NotifyDataSetChanged();
		}
	}
}
