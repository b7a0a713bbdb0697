using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer;
using System;

namespace Basic.Droid.UILayer
{
	/// <summary>
	/// Backup Restore Fragment, that can list all the backup files of the user according to the storage type
	/// </summary>
	public class BackupFilesFragment : BaseFragment, IDialogInterfaceOnCancelListener
	{
		#region Private Variables

		private ListView _listViewBackups;
		private RelativeLayout _listLayout;
		private LinearLayout _layoutBackups;
		private TextView _header, _txtEmptyView;
		private bool _singlePane;
		private List<BackupInfo> _backups;
		private Dialog _spinerDialog;

		private Storage _storageName;
		private StorageAction _storageType;
		private ISettingsFragmentCommunication _dataPass;
		private BackupFilesListAdapter _listAdapter;

		private CloudHandler _cloudHandler;
		private LocalHandler _localHandler;
		private DropboxHandler _dropboxHandler;

		#endregion

		#region Override Methods

		/// <summary>
		/// The lifetime scope ends with the using block. The handlers resolved inside it stay
		/// referenced by the fields for the life of the fragment.
		/// </summary>
		private void ResolveContainerObjects()
		{
			using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
			{
				_cloudHandler = scope.Resolve <CloudHandler>();
				_localHandler = scope.Resolve <LocalHandler>();
				_dropboxHandler = scope.Resolve <DropboxHandler>();
			}
		}

		/// <summary>
		/// Creates the fragment view and initalize the layout and attach the view references
		/// </summary>
		/// <param name="inflater">Inflates the fragment layout</param>
		/// <param name="container">Holds the fragment view</param>
		/// <param name="savedInstanceState">Responsible for keeping state during configuration changes</param>
		/// <returns>Returns Fragment View Instance</returns>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.BackupRestoreLayout, container, false);
			// Handlers must be resolved before Initialize, because PopulateBackupsList calls them.
			// HandleActionBar must run before it too, since it sets _singlePane, _storageName and
			// _storageType from the arguments.
			ResolveContainerObjects();
			HandleActionBar();
			Initialize(view);
			return view;
		}

		/// <summary>
		/// Called when the fragment is attached to the activity(fragment holding activity)[Called before OnCreate()]
		/// type casting the context to ISettingsFragmentCommunication for fragment to activity communication
		/// </summary>
		/// <param name="context">The context of the activity that holds the fragment</param>
		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// The host activity must implement ISettingsFragmentCommunication, otherwise this cast
			// throws and the fragment cannot be attached.
			_dataPass = (ISettingsFragmentCommunication)Activity;
		}

		/// <summary>
		/// Update Action Bar Title, With back Navigation Button and sets the click listener for the back Navigation
		/// </summary>
		public void HandleActionBar()
		{
			_singlePane = MFApplication.AppInstance.SinglePane;

			// Receives the parameters used for choosing which  backup or restore files should display
			_storageName = (Storage)Arguments.GetInt("StorageName");
			// Bundle.GetInt returns 0 for a missing key, so an absent argument becomes the enum
			// value 0 rather than an error.
			_storageType = (StorageAction)Arguments.GetInt("StorageType");

			// For any action other than Restore or Delete the title stays empty.
			var title = string.Empty;
			switch (_storageType)
			{
				case StorageAction.Restore:
					title = GetString(Resource.String.BasicCustomerBackupRestoreScreenTxtRestoreDialogTitle);
					break;
				case StorageAction.Delete:
					title = GetString(Resource.String.BasicCustomerBackupRestoreScreenTxtDeleteDialogTitle);
					break;
			}

			if (_singlePane)
			{
				((BaseFragmentActivity)Activity).ShowActionBar();
				((BaseFragmentActivity)Activity).InitializeActionBar(title,
				                                                     Resource.Drawable.mi_back_arrow,
				                                                     -1,
				                                                     string.Empty,
				                                                     string.Empty);
			}
			else
			{
				((BaseFragmentActivity)Activity).InitializeActionBar(title,
				                                                     Resource.Drawable.mi_back_arrow,
				                                                     string.Empty,
				                                                     true,
				                                                     false);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Initialize the fragment views and populates the backup list based on layout type
		/// </summary>
		/// <param name="view">Fragment view instance</param>
		private void Initialize(View view)
		{
			FindViewByReferences(view);
			PopulateBackupsList();

			if (!_singlePane)
			{
				UiManipulationsForTab();
			}

			// The background colour depends on the host activity type; any other host keeps the
			// layout's own background.
			if (Activity is BaseInitialStartupActivity)
			{
				_layoutBackups.SetBackgroundResource(Resource.Color.light_yellow);
			}
			else if (Activity is BaseCustomerActivity)
			{
				_layoutBackups.SetBackgroundResource(Resource.Color.white);
			}
		}

		/// <summary>
		/// Checks the backup list and populate it accordingly
		/// </summary>
		private async void PopulateBackupsList()
		{
			var isTimeout = false;

			// The list is reset before loading. After a failed local listing the empty view is
			// shown, not the previous results.
			_backups = new List<BackupInfo>();
			ShowBusySpinner();
			switch (_storageName)
			{
				case Storage.Local:
					try
					{
						// The local listing is synchronous, so it runs on a worker task to keep
						// the UI thread free; the cloud handlers are awaited directly.
						_backups = await System.Threading.Tasks.Task.Factory.StartNew(() => _localHandler.ListAllBackups());
					}
					catch (Exception)
					{
						// A local failure gets a toast and then falls through to the empty-list
						// view; no retry is offered.
						Toast.MakeText(Activity, GetString(Resource.String.ErrorMessageBackupLocalIO), ToastLength.Short).Show();
					}
					break;
				case Storage.Googledrive:
					try
					{
						_backups = await _cloudHandler.ListAllBackups();
					}
					catch (Exception)
					{
						// Any cloud exception is treated as a connectivity problem and leads to
						// the Retry dialog instead of the list.
						isTimeout = true;
					}
					break;
				case Storage.Dropbox:
					try
					{
						_backups = await _dropboxHandler.ListAllBackups();
					}
					catch (Exception)
					{
						isTimeout = true;
					}
					break;
			}
			StopBusySpinner();

			// The fragment may have been detached while awaiting, so Activity and Resources are
			// not touched after this point. The spinner is still stopped above.
			if (!IsAdded || Activity == null)
			{
				return;
			}

			if (isTimeout)
			{
				// ShowAlert fills this one-slot array with the button for the single Retry label.
				// The slot can stay null, hence the check below.
				Button[] button = new Button[1];
				Dialog dialog = CommonAlertDialog.ShowAlert(Activity,
															Resources.GetString(Resource.String.InformationalMessage),
															Resources.GetString(Resource.String.AlertMsgRequestedOpNotCompletedCheckNWConnection),
															new string[] { GetString(Resource.String.GeneralRetry) },
															button);
				if (button[0] != null)
				{
					button[0].Click += delegate (object sender, EventArgs args)
					{
						dialog.Dismiss();
						// Retry reruns the whole load, including a new spinner.
						PopulateBackupsList();
					};
				}
			}
			else
			{
				OnReceiveBackupList();
			}

		}

		/// <summary>
		/// Populates the backup list in listview
		/// </summary>
		private void OnReceiveBackupList()
		{
			// With no backups the adapter is set to null, which clears any earlier rows, and only
			// the empty-view text remains visible.
			if (_backups.Count == 0)
			{
				_header.Visibility = ViewStates.Invisible;
				_listAdapter = null;
				_txtEmptyView.Visibility = ViewStates.Visible;
				_listViewBackups.Visibility = ViewStates.Invisible;
			}
			else
			{
				_header.Visibility = ViewStates.Visible;
				_listAdapter = new BackupFilesListAdapter(Activity, _backups);
				_txtEmptyView.Visibility = ViewStates.Gone;
				_listViewBackups.Visibility = ViewStates.Visible;
			}
			
			_listViewBackups.Adapter = _listAdapter;
			// e.Position indexes _backups directly, which holds because the adapter is built from
			// that same list in the same order.
			_listViewBackups.ItemClick += (sender, e) =>
			{
				RestoreDeleteHandler(e.Position);
			};
		}

		/// <summary>
		/// Do the necessary changes in fragment layout to cope with dual pane layout
		/// </summary>
		private void UiManipulationsForTab()
		{
			// This cast assumes _listLayout sits inside a LinearLayout.
			var layoutParams = (LinearLayout.LayoutParams)_listLayout.LayoutParameters;
			var leftPadding = (int)(Resources.GetDimension(Resource.Dimension.Layout_Padding));
			layoutParams.SetMargins(leftPadding, 0, leftPadding, 0);
			_listLayout.LayoutParameters = layoutParams;
			_listViewBackups.SetBackgroundResource(Resource.Drawable.additional_background);
		}

		/// <summary>
		/// Handles the Restore or Delete Operation Based on layout type
		/// </summary>
		/// <param name="pos"></param>
		internal void RestoreDeleteHandler(int pos)
		{
			var backupInfo = _backups[pos];
			var args = new Bundle();
			// These keys match those read by HandleActionBar. FileName and FileId identify the
			// chosen backup for the next screen.
			args.PutInt("StorageName", (int)_storageName);
			args.PutInt("StorageType", (int)_storageType);
			args.PutString("FileName", backupInfo.FileName);
			args.PutString("FileId", backupInfo.FileId);
			_dataPass.OnSettingsClick(InfoDetailEnum.BackupRestoreInfo, args, add: true);
		}

		/// <summary>
		/// Find views by reference in the fragment layout
		/// </summary>
		/// <param name="view">Fragment view instance</param>
		private void FindViewByReferences(View view)
		{
			_layoutBackups = view.FindViewById<LinearLayout>(Resource.Id.BackupRestoreLayout);
			_listLayout = view.FindViewById<RelativeLayout>(Resource.Id.ListLayout);
			_listViewBackups = view.FindViewById<ListView>(Resource.Id.BackupRestoreListView);
			_txtEmptyView = view.FindViewById<TextView>(Resource.Id.BRListEmptyView);
			_header = view.FindViewById<TextView>(Resource.Id.ListHeader);
		}

		/// <summary>
		/// Shows the busy spinner until some visible change happens in UI
		/// </summary>
		private void ShowBusySpinner()
		{
			// A new dialog is created on each call. The transparent background and zero dim leave
			// only the progress ring visible.
			_spinerDialog = new Dialog(Activity);
			_spinerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
			_spinerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
			_spinerDialog.Window.SetDimAmount(0);
			var layout = new RelativeLayout(Activity);
			var progressBar = new ProgressBar(Activity, null, Android.Resource.Attribute.ProgressBarStyle);
			progressBar.IndeterminateDrawable.SetColorFilter(Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);
			var rp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
			rp.AddRule(LayoutRules.CenterInParent);
			progressBar.LayoutParameters = rp;
			layout.AddView(progressBar);
			_spinerDialog.SetContentView(layout);
			// Back can cancel the spinner but touching outside cannot. Cancelling only hides the
			// spinner; the load keeps running and still fills the list.
			_spinerDialog.SetCancelable(true);
			_spinerDialog.SetCanceledOnTouchOutside(false);
			_spinerDialog.SetOnCancelListener(this);
			_spinerDialog.Show();
		}

		/// <summary>
		/// Stops the spinner progress
		/// </summary>
		private void StopBusySpinner()
		{
			// The null check allows this to be called before any spinner was shown.
			if (_spinerDialog != null && _spinerDialog.IsShowing)
			{
				_spinerDialog.Dismiss();
			}
		}

		public void OnCancel(IDialogInterface dialog)
		{
            if (_spinerDialog != null && _spinerDialog.IsShowing)
            {
                _spinerDialog.Dismiss();
            }
		}

		#endregion
	}
}
