/*
 * Lists three backup targets (device storage, Google Drive and Dropbox) and runs backup, restore
 * and delete against whichever one the user picks. OnCreateView resolves the handlers, builds the
 * three-row storage list and binds it through a list adapter whose button events feed the click
 * handlers. A click records the action and target in _storageType and _storageName, checks storage
 * permission or the cloud connection, then moves to an input or list screen through the host's
 * ISettingsFragmentCommunication. ReceiveData later dispatches to Backup, Restore or Delete using
 * those saved fields. The rows are read by the Storage value cast to int and by the fixed
 * positions 1 and 2, so list order must match those values.
 */
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Java.Lang;
using MobileFitting.Core.BusinessLayer.Permission;
using static System.String;
using EventArgs = System.EventArgs;
using Exception = System.Exception;
using OperationCanceledException = System.OperationCanceledException;
using StringComparison = System.StringComparison;
using Task = System.Threading.Tasks.Task;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "BackupSelectionActivity",
        Theme = "@android:style/Theme.Holo.Light",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class BackupRestoreFragment : BaseFragment
    {
        public readonly string[] StoragePermission = {
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.WriteExternalStorage
        };

        private Activity _activity;
        /// <summary>
        /// Recomputed in Initialize and OnResume before any use; it decides whether the two cloud
        /// rows are disabled and show the no-internet text.
        /// </summary>
        private bool _isConnectedToInternet = true;
        private ApplicationUtils _applicationUtils;
        private BackupRestoreListAdapter _backupSelectionListAdapter;
        private IConfigurationManager _configurationManager;
        private ISettingsFragmentCommunication _dataPass;
        private DropboxHandler _dropBoxHandler;
        private IFoundationConfigurationManager _foundationConfigurationManager;
        private FoundationDbInitializer _foundationDbInitializer;
        private CloudHandler _googleDriveHandler;
        /// <summary>
        /// Set in OnAttach and cleared in OnDetach; the async operations check it after their
        /// awaits, because they can finish after the fragment has left its activity.
        /// </summary>
        private bool _isAttached;
        private bool _isConnectedToGoogleDrive;
        private ListView _listBackupSelection;
        private LocalHandler _localHandler;
        private IPermissionManager _permissionManager;

        //---- To Check wheather opening fragment id for single pane or two pane true : stands for single pane and false : stands for two pane
        private bool _singlePane;

        private Dialog _spinnerDialog;
        /// <summary>
        /// Holds three rows in the order local, Google Drive, Dropbox; Backup indexes it by
        /// (int)_storageName, and OnDropBoxLinked and the Google Drive callbacks use positions 2
        /// and 1.
        /// </summary>
        private IList<StorageInfo> _storageList;
        /// <summary>
        /// With _storageType, set by the most recent click and read later by ReceiveData, the
        /// operations and the navigation bundles, so a newer click overrides the earlier choice.
        /// </summary>
        private Storage _storageName;
        private StorageAction _storageType;
        private Task _task;
        private TextView _txtBackupSelectionHeadLine;
        private IDbUpdateManager _updateManager;
        private int BackupAndRestoreResult = 101;
        /// <summary>
        /// Must run before Initialize, which reads _applicationUtils and the three handlers; the
        /// resolved instances are kept in fields after the lifetime scope ends.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _googleDriveHandler = scope.Resolve<CloudHandler>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _dropBoxHandler = scope.Resolve<DropboxHandler>();
                _localHandler = scope.Resolve<LocalHandler>();
                _updateManager = scope.Resolve<IDbUpdateManager>();
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _permissionManager = scope.Resolve<IPermissionManager>();
                _foundationDbInitializer = scope.Resolve<FoundationDbInitializer>();
                _foundationConfigurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
        }

        /// <summary>
        /// HandleActionBar has to come before Initialize because it sets _singlePane, which
        /// Initialize reads to choose the tablet layout switch.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.BackUpSelectionLayout, container, false);
            ResolveContainerObjects();
            HandleActionBar();
            Initialize(view);
            return view;
        }

        /// <summary>
        /// The host activity is cast to ISettingsFragmentCommunication here, so a host that does
        /// not implement it throws InvalidCastException on attach; _activity keeps the activity for
        /// callbacks that run off the UI thread.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _isAttached = true;
            _dataPass = (ISettingsFragmentCommunication) Activity;
            _activity = Activity;
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _isAttached = false;
        }

        /// <summary>
        /// Rechecks connectivity on each resume and updates only the cloud rows (index 0, local
        /// storage, is skipped). Offline, rows 1 and 2 get the no-internet text and Disabled =
        /// true; back online, the text is cleared only when it equals the no-internet string
        /// (current culture, case ignored), so another error such as an auth failure stays. The
        /// guard skips the update unless the list holds exactly three rows.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _isConnectedToInternet = _applicationUtils.IsInternetConnected();

            if (_storageList == null || _storageList.Count != 3) return;
            for (var i = 0; i < 3; i++)
            {
                if (i == 0) continue;
                if (!_isConnectedToInternet)
                    _storageList[i].ErrorText = Resources.GetString(Resource.String.no_internet_title);
                else if (_storageList[i].ErrorText.Equals(Resources.GetString(Resource.String.no_internet_title),
                    StringComparison.CurrentCultureIgnoreCase))
                    _storageList[i].ErrorText = string.Empty;
                _storageList[i].Disabled = !_isConnectedToInternet;
            }

            RefreshData();
        }

        /// <summary>
        /// Both branches show the action bar with the same title and back icon; they differ only in
        /// the InitializeActionBar overload, which gets two empty strings in single pane and true
        /// in two pane. The _singlePane value set here is also read by Initialize and
        /// OnRestoreSuccess.
        /// </summary>
        public void HandleActionBar()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            if (_singlePane)
            {
                ((BaseFragmentActivity) Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.BackUpHeadlineText),
                        Resource.Drawable.appbar_back, -1, Empty, Empty)
                    ;
            }
            else
            {
                ((BaseFragmentActivity) Activity).ShowActionBar();
                ((BaseFragmentActivity) Activity).InitializeActionBar(GetString(Resource.String.BackUpHeadlineText),
                        Resource.Drawable.appbar_back, -1, true)
                    ;
            }
        }

        /// <summary>
        /// The order matters: views are found before StyleViews sets the headline font,
        /// InstantiateApiHandlers creates the empty list before PopulateBackupList fills it, and
        /// connectivity is read first so the cloud rows start with the right disabled state.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            InstantiateApiHandlers();
            _isConnectedToInternet = _applicationUtils.IsInternetConnected();
            PopulateBackupList();
            if (!_singlePane) BackupRestoreHelper.SwitchUiForTab(_activity, _listBackupSelection);
        }

        private void FindViewReferences(View view)
        {
            _listBackupSelection = view.FindViewById<ListView>(Resource.Id.listBackupSelection);
            _txtBackupSelectionHeadLine = view.FindViewById<TextView>(Resource.Id.txtBackupSelectionHeadLine);
        }

        /// <summary>
        /// Sets the shared static ClientApi.DropboxClient and subscribes OnDropBoxLinked, which
        /// resumes a Dropbox action once the handler raises DropBoxAuthenticationCompleted; a new
        /// empty list replaces any earlier one on each view creation.
        /// </summary>
        private void InstantiateApiHandlers()
        {
            ClientApi.DropboxClient = _dropBoxHandler.GenerateClient();
            _dropBoxHandler.DropBoxAuthenticationCompleted += OnDropBoxLinked;
            _storageList = new List<StorageInfo>();
        }

        private void StyleViews()
        {
            _txtBackupSelectionHeadLine.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        /// Runs for every new adapter built in RefreshData, because each rebuild replaces the
        /// adapter that carried the earlier subscriptions.
        /// </summary>
        private void RegisterEventsToView()
        {
            _backupSelectionListAdapter.BackupClicked += BackupClicked;
            _backupSelectionListAdapter.RestoreClicked += RestoreClicked;
            _backupSelectionListAdapter.DeleteClicked += DeleteClicked;
        }

        private void PopulateBackupList()
        {
            PrepareStorageList();
            RefreshData();
        }

        /// <summary>
        /// Each date falls back to "---" when its handler is null or returns null or empty, then
        /// gets the last_backup label and " : " in front. For example, a local handler returning ""
        /// gives "&lt;last_backup&gt; : ---". The local name is the device type with underscores
        /// turned into spaces, so "A_B" becomes "A B" plus the internal storage label. The local
        /// row is never disabled; the cloud rows follow _isConnectedToInternet.
        /// </summary>
        private void PrepareStorageList()
        {
            var lastBackupLocal = "---";
            var localLastModifiedDate = _localHandler != null ? _localHandler.GetLastBackupDate() : lastBackupLocal;
            localLastModifiedDate = IsNullOrEmpty(localLastModifiedDate) ? lastBackupLocal : localLastModifiedDate;
            var googleLastModifiedDate = _googleDriveHandler != null
                ? _googleDriveHandler.GetLastBackupDate()
                : lastBackupLocal;
            googleLastModifiedDate = IsNullOrEmpty(googleLastModifiedDate) ? lastBackupLocal : googleLastModifiedDate;
            var dropBoxLastModifiedDate = _dropBoxHandler != null
                ? _dropBoxHandler.GetLastBackupDate()
                : lastBackupLocal;
            dropBoxLastModifiedDate = IsNullOrEmpty(dropBoxLastModifiedDate) ? lastBackupLocal : dropBoxLastModifiedDate;
            localLastModifiedDate = Resources.GetString(Resource.String.last_backup) + " : " +
                                    localLastModifiedDate;
            googleLastModifiedDate = Resources.GetString(Resource.String.last_backup) + " : " +
                                     googleLastModifiedDate;
            dropBoxLastModifiedDate = Resources.GetString(Resource.String.last_backup) + " : " +
                                      dropBoxLastModifiedDate;
            _storageList.Add(new StorageInfo
            {
                LastModifiedDate = localLastModifiedDate,
                StorageName =
                    _applicationUtils.GetDeviceType().Replace("_", " ") + " " +
                    Resources.GetString(Resource.String.Bo_Restore_InternalStorage),
                StorageImageResource = Resource.Drawable.internal_storage,
                ErrorText = string.Empty,
                Disabled = false
            });
            _storageList.Add(new StorageInfo
            {
                LastModifiedDate = googleLastModifiedDate,
                StorageName = Resources.GetString(Resource.String.Bo_Restore_GoogleDrive),
                StorageImageResource = Resource.Drawable.google_drive,
                ErrorText = _isConnectedToInternet ? string.Empty : Resources.GetString(Resource.String.no_internet_title),
                Disabled = !_isConnectedToInternet
            });
            _storageList.Add(new StorageInfo
            {
                LastModifiedDate = dropBoxLastModifiedDate,
                StorageName = Resources.GetString(Resource.String.Bo_Restore_DropBox),
                StorageImageResource = Resource.Drawable.drop_box,
                ErrorText = _isConnectedToInternet ? string.Empty : Resources.GetString(Resource.String.no_internet_title),
                Disabled = !_isConnectedToInternet
            });
        }

        /// <summary>
        /// The array layout depends on the saved action: Backup reads [password, fileName], Restore
        /// reads [password, fileName, fileId] and Delete reads [fileName, fileId]. A shorter array
        /// throws IndexOutOfRangeException, and with no matching action nothing runs.
        /// </summary>
        public void ReceiveData(string[] param)
        {
            switch (_storageType)
            {
                case StorageAction.Backup:
                    Backup(param[0], param[1]);
                    break;
                case StorageAction.Restore:
                    Restore(param[0], param[1], param[2]);
                    break;
                case StorageAction.Delete:
                    Delete(param[0], param[1]);
                    break;
            }
        }

        /// <summary>
        /// The target comes from the int tag the adapter stores under the btnBackup key. Local
        /// storage first asks for the external storage permission, and the answer arrives in
        /// PermissionEventHandler. Google Drive checks its connection on a background task and
        /// returns to the UI thread either to open the input screen or to start linking; a
        /// cancellation ends the flow with no further action. Dropbox opens the input screen only
        /// when IsConnected returns true; otherwise nothing more happens here.
        /// </summary>
        private void BackupClicked(object sender, EventArgs e)
        {
            var storage = (int) ((Button) sender).GetTag(Resource.Id.btnBackup);
            _storageType = StorageAction.Backup;
            _storageName = (Storage) storage;

            switch (_storageName)
            {
                case Storage.Local:
                    AppData.ActivityContext = Activity;
                    _permissionManager.AskPermission(EnumPermission.ExternalStorage, PermissionEventHandler, Activity);
                    break;
                case Storage.Googledrive:
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            var isConnected = await _googleDriveHandler.IsConnected();
                            if (isConnected)
                                _activity.RunOnUiThread(NavigateToBackupInput);
                            else
                                _activity.RunOnUiThread(LinkToGoogleDrive);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    });
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler.IsConnected(_activity))
                        NavigateToBackupInput();
                    break;
            }
        }

        /// <summary>
        /// Works like BackupClicked but reads the btnRestore tag and goes to the backup list, where
        /// the stored StorageType tells the list the file is to be restored.
        /// </summary>
        private void RestoreClicked(object sender, EventArgs e)
        {
            var storage = (int) ((Button) sender).GetTag(Resource.Id.btnRestore);
            _storageType = StorageAction.Restore;
            _storageName = (Storage) storage;

            switch (_storageName)
            {
                case Storage.Local:
                    AppData.ActivityContext = Activity;
                    _permissionManager.AskPermission(EnumPermission.ExternalStorage, PermissionEventHandler, Activity);
                    break;
                case Storage.Googledrive:
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            var isConnected = await _googleDriveHandler.IsConnected();
                            if (isConnected)
                                _activity.RunOnUiThread(NavigateToBackupList);
                            else
                                _activity.RunOnUiThread(LinkToGoogleDrive);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    });
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler.IsConnected(_activity))
                        NavigateToBackupList();
                    break;
            }
        }

        /// <summary>
        /// Same flow as RestoreClicked with the btnDelete tag; NavigateToBackupList passes Delete
        /// as the StorageType so the list screen can tell the two apart.
        /// </summary>
        private void DeleteClicked(object sender, EventArgs e)
        {
            var storage = (int) ((Button) sender).GetTag(Resource.Id.btnDelete);
            _storageType = StorageAction.Delete;
            _storageName = (Storage) storage;

            switch (_storageName)
            {
                case Storage.Local:
                    AppData.ActivityContext = Activity;
                    _permissionManager.AskPermission(EnumPermission.ExternalStorage, PermissionEventHandler, Activity);
                    break;
                case Storage.Googledrive:
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            var isConnected = await _googleDriveHandler.IsConnected();
                            if (isConnected)
                                _activity.RunOnUiThread(NavigateToBackupList);
                            else
                                _activity.RunOnUiThread(LinkToGoogleDrive);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    });
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler.IsConnected(_activity))
                        NavigateToBackupList();
                    break;
            }
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it or catch its exceptions. Local backup
        /// runs synchronously inside Task.Factory.StartNew to keep it off the UI thread, while the
        /// cloud handlers return tasks directly; a null handler leaves the result false. The result
        /// text stays for 1.5 seconds before the dialog is dismissed, and only a failed local
        /// backup shows the file-exists toast.
        /// </summary>
        public async void Backup(string password, string fileName)
        {
            var isBackupSuccessful = false;
            ShowOverlay(Resources.GetString(Resource.String.Backup_In_Progress));
            switch (_storageName)
            {
                case Storage.Local:
                    if (_localHandler != null)
                        isBackupSuccessful =
                            await Task.Factory.StartNew(() => _localHandler.Backup(password, fileName));
                    break;
                case Storage.Googledrive:
                    if (_googleDriveHandler != null)
                        isBackupSuccessful = await _googleDriveHandler.Backup(password, fileName);
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler != null)
                        isBackupSuccessful = await _dropBoxHandler.Backup(password, fileName);
                    break;
            }

            if (_isAttached)
                BackupRestoreHelper.ChangeProgressBarText(
                    isBackupSuccessful
                        ? Activity.Resources.GetString(Resource.String.Backup_Success)
                        : Activity.Resources.GetString(Resource.String.Backup_Failure), _isAttached, _activity);
            await Task.Delay(1500);
            BackupRestoreHelper.DismissProgressBarDialog(_isAttached, _activity);
            if (_isAttached && !isBackupSuccessful && _storageName == Storage.Local)
                Toast.MakeText(Activity, GetString(Resource.String.file_already_exists),
                    ToastLength.Short).Show();
            // The date is read again from the handler that just ran. While attached it becomes
            // "<last_backup> <date>" (a space, not the " : " used in PrepareStorageList), or
            // backup_not_available when empty; when detached, the raw value is stored. The row at
            // (int)_storageName is updated in place, and RefreshData redraws it.
            var lastModifiedDate = string.Empty;
            switch (_storageName)
            {
                case Storage.Local:
                    lastModifiedDate = _localHandler != null ? _localHandler.GetLastBackupDate() : string.Empty;
                    break;
                case Storage.Googledrive:
                    lastModifiedDate = _googleDriveHandler != null ? _googleDriveHandler.GetLastBackupDate() : string.Empty;
                    break;
                case Storage.Dropbox:
                    lastModifiedDate = _dropBoxHandler != null ? _dropBoxHandler.GetLastBackupDate() : string.Empty;
                    break;
            }

            if (_isAttached)
                lastModifiedDate = IsNullOrEmpty(lastModifiedDate)
                    ? Activity.Resources.GetString(Resource.String.backup_not_available)
                    : Activity.Resources.GetString(Resource.String.last_backup) + " " + lastModifiedDate;

            _storageList[(int) _storageName].LastModifiedDate = lastModifiedDate;
            RefreshData();
        }

        /// <summary>
        /// Dropbox is given a null file id, and Google Drive gets the id chosen on the list screen.
        /// Like Backup, it is async void and shows its result for 1.5 seconds before dismissing the
        /// dialog.
        /// </summary>
        public async void Restore(string password, string fileName, string fileId)
        {
            var isRestoreSuccessful = false;
            ShowOverlay(Resources.GetString(Resource.String.Restore_In_Progress));
            switch (_storageName)
            {
                case Storage.Local:
                    if (_localHandler != null)
                        isRestoreSuccessful = await Task.Factory.StartNew(() => _localHandler.Restore(password, fileName))
                            ;
                    break;
                case Storage.Googledrive:
                    if (_googleDriveHandler != null)
                        isRestoreSuccessful = await _googleDriveHandler.Restore(password, fileName, fileId);
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler != null)
                        isRestoreSuccessful = await _dropBoxHandler.Restore(password, fileName, null);
                    break;
            }

            // Both update flags are read before Update runs. Either one clears the stored data
            // status and runs Update; the DB flag alone also runs FoundationDbInitializer
            // afterwards. For example, db = true and hi = false gives SetHiDataStatus(false),
            // Update, then Run.
            if (isRestoreSuccessful)
            {
                var isDbUpdateRequired = _updateManager.IsDbUpdateRequired();
                var isHiUpdateRequired = _updateManager.IsHiUpdateRequired();
                if (isDbUpdateRequired || isHiUpdateRequired)
                {
                    _configurationManager.SetHiDataStatus(false);
                    _updateManager.Update();
                }

                if (isDbUpdateRequired)
                    _foundationDbInitializer.Run();
            }

            if (_isAttached)
                BackupRestoreHelper.ChangeProgressBarText(
                    isRestoreSuccessful
                        ? Resources.GetString(Resource.String.Restore_Success)
                        : Resources.GetString(Resource.String.Restore_Failure), _isAttached, _activity);
            await Task.Delay(1500);
            BackupRestoreHelper.DismissProgressBarDialog(_isAttached, _activity);
            // A failed restore ends here, with no list refresh and no configuration reset; on
            // success, the foundation configuration is reset before the UI is rebuilt.
            if (!isRestoreSuccessful) return;
            _foundationConfigurationManager.Reset();
            OnRestoreSuccess();
        }

        /// <summary>
        /// Dropbox deletion gets a null file id. No last-backup date is reloaded afterwards, so the
        /// row keeps its previous date text.
        /// </summary>
        public async void Delete(string fileName, string fileId)
        {
            var isDeletionSuccessful = false;
            ShowOverlay(Resources.GetString(Resource.String.Restore_In_Progress));
            switch (_storageName)
            {
                case Storage.Local:
                    if (_localHandler != null)
                        isDeletionSuccessful = await Task.Factory.StartNew(() => _localHandler.DeleteBackup(fileName))
                            ;
                    break;
                case Storage.Googledrive:
                    if (_googleDriveHandler != null)
                        isDeletionSuccessful = await _googleDriveHandler.Delete(fileName, fileId);
                    break;
                case Storage.Dropbox:
                    if (_dropBoxHandler != null)
                        isDeletionSuccessful = await _dropBoxHandler.Delete(fileName, null);
                    break;
            }

            if (_isAttached)
                BackupRestoreHelper.ChangeProgressBarText(
                    isDeletionSuccessful
                        ? Resources.GetString(Resource.String.Delete_Success)
                        : Resources.GetString(Resource.String.Delete_Failure), _isAttached, _activity);
            await Task.Delay(1500);
            BackupRestoreHelper.DismissProgressBarDialog(_isAttached, _activity);
        }

        /// <summary>
        /// Posts through the activity's UI thread so the dialog can be shown even when the
        /// operation was started from a background callback.
        /// </summary>
        private void ShowOverlay(string msg)
        {
            Activity.RunOnUiThread(() => BackupRestoreHelper.PresentProgressDialog(msg, _activity))
                ;
        }

        /// <summary>
        /// Does nothing when detached. Otherwise it builds a new adapter over the same list
        /// instance on the UI thread, so row changes made in place appear, and it re-registers the
        /// click handlers on that adapter.
        /// </summary>
        private void RefreshData()
        {
            if (!_isAttached) return;
            Activity.RunOnUiThread(() =>
            {
                _backupSelectionListAdapter = new BackupRestoreListAdapter(Activity, _storageList);
                _listBackupSelection.Adapter = _backupSelectionListAdapter;
                RegisterEventsToView();
            });
        }

        /// <summary>
        /// DeviceDetection runs even when the fragment is detached; everything after it needs the
        /// activity. In two-pane mode the host, which must be a BaseCustomerActivity or the cast
        /// throws, is recreated. In single pane the flag is set on the host, and a CustomerPhone
        /// fragment replaces this one after the back stack is cleared, leaving it as the only entry
        /// tagged "CustomerPhone".
        /// </summary>
        private void OnRestoreSuccess()
        {
            _applicationUtils.DeviceDetection();

            if (!_isAttached) return;
            _applicationUtils.SetLanguage();
            if (!_singlePane)
            {
                ((BaseCustomerActivity) Activity).OnRecreate();
                return;
            }

            ((BaseCustomerActivity) Activity).OnSuccessRestore = true;

            Android.Support.V4.App.Fragment fragment = new CustomerPhone();
            var fragmentTransactionManager = new FragmentTransactionManager(Activity);
            fragmentTransactionManager.ReplaceFragment(fragment, null, "CustomerPhone");
            fragmentTransactionManager.ClearBackStack();
            fragmentTransactionManager.AddToFragmentBackStack("CustomerPhone");
            fragmentTransactionManager.CommitFragmentTransaction();
        }

        /// <summary>
        /// The target goes in the bundle as an int under "StorageName"; the action is not sent
        /// because this screen is reached only for backup.
        /// </summary>
        private void NavigateToBackupInput()
        {
            var backInput = new Bundle();
            backInput.PutInt("StorageName", (int) _storageName);
            _dataPass.OnSettingsClick(InfoDetailEnum.BackupUserInput, backInput, true);
        }

        /// <summary>
        /// Sends both target and action as ints, so one list screen can serve restore and delete.
        /// </summary>
        private void NavigateToBackupList()
        {
            var restoreInput = new Bundle();
            restoreInput.PutInt("StorageName", (int) _storageName);
            restoreInput.PutInt("StorageType", (int) _storageType);
            _dataPass.OnSettingsClick(InfoDetailEnum.BackupList, restoreInput, true);
        }

        /// <summary>
        /// On a grant, the navigation is posted to the view's message queue, not run inline. On a
        /// denial, the custom alert is shown only when the system would not show a rationale for
        /// ReadExternalStorage; when it would, nothing further happens here.
        /// </summary>
        private void PermissionEventHandler(object sender, bool isPermissionGranted)
        {
            if (isPermissionGranted)
            {
                if (_storageType == StorageAction.Backup)
                    View.Post(NavigateToBackupInput);
                else
                    View.Post(NavigateToBackupList);
            }
            else
            {
                if (!Activity.ShouldShowRequestPermissionRationale(Manifest.Permission.ReadExternalStorage))
                    BackupRestoreHelper.ShowCustomPermissionAlert(_activity);
            }
        }

        /// <summary>
        /// Position 2 is the Dropbox row in _storageList.
        /// </summary>
        private void OnDropBoxLinked()
        {
            UpdateUi(2);
        }

        /// <summary>
        /// Clears any error on the given row and redraws it, then continues the saved action:
        /// restore and delete go to the list, backup to the input screen. Any exception, such as a
        /// position outside 0–2, is caught and ignored, and the call then has no further effect.
        /// </summary>
        public void UpdateUi(int position)
        {
            try
            {
                if (!IsNullOrEmpty(_storageList[position].ErrorText))
                {
                    _storageList[position].ErrorText = string.Empty;
                    RefreshData();
                }

                if (_storageType == StorageAction.Restore || _storageType == StorageAction.Delete)
                    NavigateToBackupList();
                else if (_storageType == StorageAction.Backup)
                    NavigateToBackupInput();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Removing the handlers before adding them leaves this fragment with exactly one
        /// subscription to each event, however often linking is retried, so one authentication
        /// result never fires the callbacks twice.
        /// </summary>
        private void LinkToGoogleDrive()
        {
            _googleDriveHandler.ConnectToGoogleDrive(_activity);
            _googleDriveHandler.GoogleDriveAuthenticationCompleted -= OnGoogleDriveConnected;
            _googleDriveHandler.GoogleDriveAuthenticationFailed -= OnGoogleDriveConnectionFailed;
            _googleDriveHandler.GoogleDriveAuthenticationCompleted += OnGoogleDriveConnected;
            _googleDriveHandler.GoogleDriveAuthenticationFailed += OnGoogleDriveConnectionFailed;
        }

        /// <summary>
        /// Position 1 is the Google Drive row; UpdateUi clears its error and resumes the pending
        /// action.
        /// </summary>
        private void OnGoogleDriveConnected()
        {
            _isConnectedToGoogleDrive = true;
            UpdateUi(1);
        }

        /// <summary>
        /// The auth-failed text set on row 1 is not cleared by OnResume, which removes only the
        /// no-internet text; a later successful connection clears it through UpdateUi.
        /// </summary>
        public void OnGoogleDriveConnectionFailed()
        {
            _isConnectedToGoogleDrive = false;
            _storageList[1].ErrorText = Resources.GetText(Resource.String.Auth_failed);
            RefreshData();
        }
    }
}
