/*
 * Shows the confirmation or disclaimer text for one backup-restore step and turns the action bar's
 * right button into that step's action. The arguments bundle supplies StorageName and StorageType
 * as ints, and FileName and FileId for restore and delete. PrepareData maps StorageType to a
 * title, a right-button label and a message; it runs inside HandleActionBar during OnCreateView,
 * before Initialize writes the message into the view. The host activity must implement
 * ISettingsFragmentCommunication and derive from BaseFragmentActivity. HandleActionBarEvents sends
 * clicks back to the host: back buttons call OnBackClick, and the right button opens another
 * settings screen or pops with the file's name and id.
 */
using System;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public class BackupRestoreInfoFragment : BaseFragment
    {
        #region Instance Variables

        ISettingsFragmentCommunication _dataPass;
        /// <summary>
        /// These empty defaults stay if StorageType matches none of the three cases, which leaves
        /// the title, label and message blank.
        /// </summary>
        string _message = string.Empty;
        string _rightLabel = string.Empty;
        string _title = string.Empty;
        TextView _disclaimerText;
        bool _singlePane;

        Storage _storageName;
        StorageAction _storageType;
        #endregion

        public override View OnCreateView(
            LayoutInflater inflater, 
            ViewGroup container, 
            Bundle bundle)
        {
            var v = inflater.Inflate(Resource.Layout.fragment_disclaimer, container, false);
            // This order matters: HandleActionBar fills _message through PrepareData, and
            // Initialize then writes it into the text view.
            HandleActionBar();
            Initialize(v);
            return v;
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);
            // The cast throws if the host activity does not implement
            // ISettingsFragmentCommunication.
            _dataPass = (ISettingsFragmentCommunication)activity;
        }

        #region Action Bar

        public void HandleActionBar()
        {
            PrepareData();
            // Single-pane shows the action bar with a back drawable on the left; two-pane passes
            // -1 in place of a drawable.
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).ShowActionBar();
                ((BaseFragmentActivity)Activity).InitializeActionBar(_title, Resource.Drawable.btn_back,_rightLabel, false, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(_title, -1, _rightLabel, true, false);
            }
        }

        void PrepareData()
        {
            _singlePane = MFApplication.AppInstance.SinglePane;
            // The stored ints are cast back to the enums. Bundle.GetInt returns 0 for a missing
            // key, so a missing value becomes the enum's zero member.
            _storageName = (Storage)Arguments.GetInt("StorageName");
            _storageType = (StorageAction)Arguments.GetInt("StorageType");

            switch (_storageType)
            {
                case StorageAction.Restore:
                    _title = GetString(Resource.String.restore);
                    _rightLabel = GetString(Resource.String.upload);
                    _message = GetString(Resource.String.restore_file_msg);
                    break;
                case StorageAction.Delete:
                    _title = GetString(Resource.String.delete_file);
                    _rightLabel = GetString(Resource.String.delete_caps);
                    _message = GetString(Resource.String.delete_file_message);
                    break;
                case StorageAction.Others:
                    _title = GetString(Resource.String.disclaimer);
                    _rightLabel = GetString(Resource.String.card_disagree);
                    _message = GetString(Resource.String.disclaimer_message);
                    break;
            }
        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    _dataPass.OnBackClick();
                    break;
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    _dataPass.OnBackClick();
                    break;
                // Right and RightDetail fall through to the same handling, which is chosen by the
                // storage action.
                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
                    switch (_storageType)
                    {
                        case StorageAction.Others:
                            // For the disclaimer, the right button (labelled card_disagree) goes
                            // back to the BackupRestore screen without a bundle.
                            _dataPass.OnSettingsClick(InfoDetailEnum.BackupRestore,null, true);
                            break;
                        case StorageAction.Restore:
                            // Restore passes the storage, file name and file id on to the
                            // RestoreUserInput screen.
                            var bundle = new Bundle();
                            bundle.PutInt("StorageName", (int) _storageName);
                            bundle.PutString("FileName",Arguments.GetString("FileName"));
                            bundle.PutString("FileId",Arguments.GetString("FileId"));
                            _dataPass.OnSettingsClick(InfoDetailEnum.RestoreUserInput, bundle, true);
                            break;
                        case StorageAction.Delete:
                            OnDeleteOperation();
                            break;
                    }
                    break;
            }
        }

        void OnDeleteOperation()
        {
            // Index 0 holds the file name and index 1 the file id; the pair goes with the pop back
            // to BackupRestore.
            var s = new string[2];
            s[0] = Arguments.GetString("FileName");
            s[1] = Arguments.GetString("FileId");
            _dataPass.SettingsPop(InfoDetailEnum.BackupRestore, s);
        }

        #endregion

        #region Initialize

        void Initialize(View view)
        {
            // Views must be found before text and typeface are set on them.
            FindViewReferences(view);
            SetDataToView();
            SetStyles();
        }

        void FindViewReferences(View view)
        {
            _disclaimerText = view.FindViewById<TextView>(Resource.Id.disclaimer_text);
        }

        void SetDataToView()
        {
            _disclaimerText.Text = _message;
        }

        void SetStyles()
        {
            _disclaimerText.Typeface = FontManager.Instance.Body;
        }

        #endregion
    }
}
