/*
 * Builds and runs the customer details form, which either creates a new customer or edits an
 * existing one. GetContentView resolves the data manager and logger, inflates the layout and calls
 * Initialize. Initialize finds the views, applies fonts, wires the handlers and prefills the
 * fields when a customer is given. A null _customer sends OnContinueClicked down the create path,
 * SaveCustomerAndNavigate; otherwise EditAndSaveCustomer changes the loaded customer in place, and
 * the delete button removes it after confirmation. Moving the audiogram switch away from the
 * stored flag of a customer with audiogram records asks for confirmation. CustomerDataManager
 * returns integer codes, and this form treats -1 and 0 as failure, plus -2 for saves.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Java.Util;
using MobileFitting.Core.BusinessLayer.Configuration;
using System.Globalization;

namespace Basic.Droid.UILayer
{
    public partial class CustomerInfoContent
    {
        #region Properties
        /// <summary>
        /// Fallback US-English short date pattern. It is used for the date hint and for the
        /// picker's output text when current-culture formatting throws.
        /// </summary>
        public static readonly string DefaultDateTimePatternShort = CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.ShortDatePattern;
        /// <summary>
        /// US-English long date pattern. It is used only in the fallback that builds a new customer
        /// id when the primary time format throws.
        /// </summary>
        public static readonly string DefaultDateTimePatternLong = CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.LongDatePattern;

        #region Public Properties

        #endregion

        #region Private Properties

        private TextView _btnContinue;
        private TextView _btnDelete;
        /// <summary>
        /// Host context passed to GetContentView. Several methods cast it to Activity,
        /// BaseFragmentActivity or BaseCustomerActivity, so on those paths it must be that kind of
        /// activity.
        /// </summary>
        private Context _context;
        /// <summary>
        /// Customer being edited; null means the form creates a new one. EditAndSaveCustomer
        /// changes it directly and reloads it from the edit fragment when a save fails.
        /// </summary>
        private Customer _customer;
        private EditText _edTxtComment;
        private EditText _edTxtLastName;
        private EditText _edTxtFirstName;
        private EditText _edTxtDob;
        private EditText _edTxtEmail;
        private EditText _edTxtMobile;
        /// <summary>
        /// When false, EnableOrDisableContinue also switches the host activity's right action along
        /// with the continue button.
        /// </summary>
        private bool _fromCustomerPhone = true;
        private ScrollView _scrollView;
        private Switch _switchExisitingAudiogram;
        private TextView _txtComment;
        private TextView _txtExisitingAudiogram;
        private TextView _txtExisitingAudiogramMsg;
        private TextView _txtLastName;
        private TextView _txtFirstName;
        private TextView _txtDob;
        private TextView _txtEmail;
        private TextView _txtMobile;
        /// <summary>
        /// The audiogram confirmation dialog, kept so ShowAlert can avoid opening a second one
        /// while this one is showing.
        /// </summary>
        private Dialog _dialog;
        /// <summary>
        /// Input method manager used by the row-click and focus handlers. It is set at the end of
        /// Initialize, before any of those handlers can fire.
        /// </summary>
        private InputMethodManager _im;
        private TableRow _layoutLastName;
        private TableRow _layoutFirstName;
        private TableRow _layoutDob;
        private TableRow _layoutEmail;
        private TableRow _layoutMobile;
        private LinearLayout _layoutDelete;

        #region Depedency Injection

        /// <summary>
        /// Resolved in ResolveContainerObjects; handles every customer and audiogram read, save and
        /// delete in this class.
        /// </summary>
        protected ICustomerDataManager CustomerDataManager;

        #endregion

        #region Private Declarations

        private ILogger _logger;
        private const string LogTag = "CustomerInfoContent";

        /// <summary>
        /// Indicates the layout type (true: single pane, false: two pane).
        /// </summary>
        private bool _singlePane;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Resolves the data manager and logger from the Autofac container inside a short lifetime
        /// scope and keeps them in fields. GetContentView calls this first because later steps and
        /// handlers use both.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                CustomerDataManager = scope.Resolve<ICustomerDataManager>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Entry point. Stores the context, the customer (null to create) and the flag, inflates
        /// customer_info_content without a parent and runs Initialize on it. The other public
        /// methods rely on fields set here, so this must run first.
        /// </summary>
        public View GetContentView(Context context, Customer customer, bool fromCutomerPhone)
        {
            ResolveContainerObjects();
            _context = context;
            _customer = customer;
            _fromCustomerPhone = fromCutomerPhone;
            var layoutInflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            View view = layoutInflater.Inflate(Resource.Layout.customer_info_content, null);
            Initialize(view);
            return view;

        }

        /// <summary>
        /// Sets up the inflated view. View lookup must come before styling and handler
        /// registration, because both use the fields it fills.
        /// </summary>
        private void Initialize(View view)
        {
            FindViewReferences(view);
            StyleViews();
            RegisterEventsToView();
            _singlePane = MFApplication.AppInstance.SinglePane;

            // With no key listener the date of birth cannot be typed; it is set only through
            // ShowDatePicker.
            _edTxtDob.KeyListener = null;/* make field read only */
            try
            {
                // Shows the expected date format as the hint, and falls back to the en-US pattern
                // if reading the current culture's format throws.
                _edTxtDob.Hint = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
            catch(Exception)
            {
                _edTxtDob.Hint = DefaultDateTimePatternShort;
            }
           
            // Edit mode shows the delete row, fills the fields from the customer and restyles the
            // continue button as a save button.
            if (_customer != null)
            {
                _layoutDelete.Visibility = ViewStates.Visible;
                PrefilCustomerDetails();
                _btnContinue.SetBackgroundResource(Resource.Drawable.drawable_btn_save);
                _btnContinue.SetTextColor(ContextCompat.GetColorStateList(_context, Resource.Color.button_text_drawable_selected_color));
            }

            // Asks for confirmation through ShowAlert when the switch is moved.
            _switchExisitingAudiogram.CheckedChange += (b, c) =>
            {
                if (_customer != null)
                {
                    // Reads the stored flag before any save, so it still holds the value the
                    // customer was loaded or last saved with.
                    var oldcustomerAudiogramStatus = _customer.IsAudiogramExists;
                    // A customer with no audiogram record on either ear can toggle the switch
                    // without an alert.
                    if (!IsAudiogramAvailableForCustomer())
                    {
                        return;
                    }
                    // Alerts only when the switch now disagrees with the stored flag. For example,
                    // a stored true with the switch turned off alerts, while turning it back on to
                    // match true does not.
                    if ((oldcustomerAudiogramStatus && !_switchExisitingAudiogram.Checked) || ((!oldcustomerAudiogramStatus && _switchExisitingAudiogram.Checked)))
                    {
                        ShowAlert();
                    }
                }
                else
                {
                    if (IsAudiogramAvailableForCustomer())
                    {
                        ShowAlert();
                    }
                }

            };

            _im = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
            // Resizes the action buttons when the form sits in a two-pane layout.
            UiManipulationsForTab();
        }


        /// <summary>
        /// Looks for the host fragment, first under the tag CustomerTab and then under the
        /// CustomerEdit tag, and in two-pane mode lets it size the continue and delete buttons. In
        /// single pane, or when neither fragment type is found, the buttons keep their layout
        /// sizes.
        /// </summary>
        private void UiManipulationsForTab()
        {
            var fragmentManager = new FragmentTransactionManager(_context);
            var currentFragment = fragmentManager.GetCurrentFragment("CustomerTab");
            if (currentFragment is CustomerTab)
            {
                if (((CustomerTab)currentFragment).IsSinglePane())
                {
                    return;
                }
                ((CustomerTab)currentFragment).SetButtonSizeForTab(_btnContinue);
                ((CustomerTab)currentFragment).SetButtonSizeForTab(_btnDelete);
            }
            else
            {
                var fragmentManagerX = new FragmentTransactionManager(_context);
                var currentFragmentX = fragmentManagerX.GetCurrentFragment(EnumFittingOverviewClick.CustomerEdit.ToString());
                if (!(currentFragmentX is CustomerEditActivity))
                {
                    return;
                }
                if (((CustomerEditActivity)currentFragmentX).IsSinglePane())
                {
                    return;
                }
                ((CustomerEditActivity)currentFragmentX).SetButtonSizeForTab(_btnContinue);
                ((CustomerEditActivity)currentFragmentX).SetButtonSizeForTab(_btnDelete);
            }
        }

        /// <summary>
        /// Returns true when the data manager has an audiogram for the right ear or, failing that,
        /// the left ear of the current customer. Returns false when there is no customer or neither
        /// ear has one.
        /// </summary>
        private bool IsAudiogramAvailableForCustomer()
        {
            if (_customer == null)
            {
                return false;
            }
            var right = CustomerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Right);
            if (right != null)
            {
                return true;
            }
            var left = CustomerDataManager.GetAudiogram(_customer.CustomerId, EnumEarSide.Left);
            if (left != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up every view this class uses in the inflated layout; all later code expects these
        /// fields to be set.
        /// </summary>
        private void FindViewReferences(View view)
        {
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);

            _layoutLastName = view.FindViewById<TableRow>(Resource.Id.layoutLastName);
            _layoutFirstName = view.FindViewById<TableRow>(Resource.Id.layoutFirstName);
            _layoutDob = view.FindViewById<TableRow>(Resource.Id.layoutDob);
            _layoutEmail = view.FindViewById<TableRow>(Resource.Id.layoutEmail);
            _layoutMobile = view.FindViewById<TableRow>(Resource.Id.layoutMobile);

            _txtLastName = view.FindViewById<TextView>(Resource.Id.txtLastName);
            _txtFirstName = view.FindViewById<TextView>(Resource.Id.txtFirstName);
            _txtDob = view.FindViewById<TextView>(Resource.Id.txtDob);
            _txtEmail = view.FindViewById<TextView>(Resource.Id.txtEmail);
            _txtMobile = view.FindViewById<TextView>(Resource.Id.txtMobile);

            _edTxtLastName = view.FindViewById<EditText>(Resource.Id.edTxtLastName);
            _edTxtFirstName = view.FindViewById<EditText>(Resource.Id.edTxtFirstName);
            _edTxtDob = view.FindViewById<EditText>(Resource.Id.edTxtDob);
            _edTxtEmail = view.FindViewById<EditText>(Resource.Id.edTxtEmail);
            _edTxtMobile = view.FindViewById<EditText>(Resource.Id.edTxtMobile);

            _txtExisitingAudiogram = view.FindViewById<TextView>(Resource.Id.txtExisitingAudiogram);
            _switchExisitingAudiogram = view.FindViewById<Switch>(Resource.Id.swt);
            _txtExisitingAudiogramMsg = view.FindViewById<TextView>(Resource.Id.txtExisitingAudiogramMsg);
            _txtComment = view.FindViewById<TextView>(Resource.Id.txtComment);

            _edTxtComment = view.FindViewById<EditText>(Resource.Id.edTxtComment);
            _btnDelete = view.FindViewById<TextView>(Resource.Id.btnDelete);
            _btnContinue = view.FindViewById<TextView>(Resource.Id.btnSave);
            _layoutDelete = view.FindViewById<LinearLayout>(Resource.Id.layoutDelete);

            // The comment box starts hidden unless it already holds text; tapping the comment
            // label shows it.
            if (string.IsNullOrEmpty(_edTxtComment.Text))
            {
                _edTxtComment.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Applies the body font to labels, fields and buttons. It also makes the comment label
        /// non-focusable so a tap reaches its click handler, and gives the delete button its own
        /// background.
        /// </summary>
        private void StyleViews()
        {
            _txtLastName.Typeface = FontManager.Instance.Body;
            _txtFirstName.Typeface = FontManager.Instance.Body;
            _txtDob.Typeface = FontManager.Instance.Body;
            _txtEmail.Typeface = FontManager.Instance.Body;
            _txtMobile.Typeface = FontManager.Instance.Body;

            _edTxtLastName.Typeface = FontManager.Instance.Body;
            _edTxtFirstName.Typeface = FontManager.Instance.Body;
            _edTxtDob.Typeface = FontManager.Instance.Body;
            _edTxtMobile.Typeface = FontManager.Instance.Body;
            _edTxtEmail.Typeface = FontManager.Instance.Body;

            _txtExisitingAudiogram.Typeface = FontManager.Instance.Body;
            _switchExisitingAudiogram.Typeface = FontManager.Instance.Body;
            _txtExisitingAudiogramMsg.Typeface = FontManager.Instance.Body;

            _txtComment.Typeface = FontManager.Instance.Body;
            _edTxtComment.Typeface = FontManager.Instance.Body;
            _btnDelete.Typeface = FontManager.Instance.Body;
            _btnContinue.Typeface = FontManager.Instance.Body;

            _txtComment.Focusable = false;
            _txtComment.FocusableInTouchMode = false;

            // The pressed state uses the pressed colour resource. The empty state set matches
            // every state, so it must be added after the pressed entry, because the drawable uses
            // the first matching entry.
            var sld = new StateListDrawable();
            sld.AddState(new[] { Android.Resource.Attribute.StatePressed },
                new ColorDrawable(new Color(ContextCompat.GetColor(_context, Resource.Color.button_background_drawable_pressed_color))));
            sld.AddState(new int[] { }, new ColorDrawable(Color.Red));

            _btnDelete.SetBackgroundDrawable(sld);
            // On Lollipop and later, clearing the state list animator removes the default button
            // press animator, so only the custom background shows the press.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                _btnDelete.StateListAnimator = null;

            _btnContinue.SetAllCaps(false);
            _btnDelete.SetAllCaps(false);
        }

        /// <summary>
        /// Attaches all view handlers. They read _im and other fields only when they fire, so it is
        /// enough that Initialize sets _im after this call.
        /// </summary>
        private void RegisterEventsToView()
        {
            // Tapping anywhere on a row moves focus to that row's field and asks for the soft
            // keyboard.
            _layoutLastName.Click += (b, c) =>
            {
                _edTxtLastName.RequestFocus();
                _im.ShowSoftInput(_edTxtLastName, ShowFlags.Implicit);
            };

            _layoutFirstName.Click += (b, c) =>
            {
                _edTxtFirstName.RequestFocus();
                _im.ShowSoftInput(_edTxtFirstName, ShowFlags.Implicit);
            };

            _layoutEmail.Click += (b, c) =>
            {
                _edTxtEmail.RequestFocus();
                _im.ShowSoftInput(_edTxtEmail, ShowFlags.Implicit);
            };

            _layoutMobile.Click += (b, c) =>
            {
                _edTxtMobile.RequestFocus();
                _im.ShowSoftInput(_edTxtMobile, ShowFlags.Implicit);
            };

            // Only the two name fields decide whether continue is enabled.
            _edTxtFirstName.AfterTextChanged += (sender, args) =>
            {
                EnableOrDisableContinue();
            };

            _edTxtLastName.AfterTextChanged += (sender, args) =>
            {
                EnableOrDisableContinue();
            };

            // Opens the date picker and takes focus from the name fields so their focus handler
            // hides the keyboard.
            _edTxtDob.Click += (b, c) =>
            {
                ShowDatePicker();
                _edTxtFirstName.ClearFocus();
                _edTxtLastName.ClearFocus();
            };

            // A tap on the date row acts like a tap on the read-only date field.
            _layoutDob.Click += (b, c) =>
            {
                _edTxtDob.CallOnClick();
            };

            // The comment label toggles the comment box. A hidden box is shown, scrolled to and
            // focused; a visible box is hidden again only while it is empty, so typed text never
            // disappears.
            _txtComment.Click += (b, c) =>
            {
                if (_edTxtComment.Visibility != ViewStates.Visible)
                {
                    _edTxtComment.Visibility = ViewStates.Visible;
                    _scrollView.ScrollTo(0, _txtComment.Bottom);
                    _edTxtComment.RequestFocus();
                }

                else if (string.IsNullOrEmpty(_edTxtComment.Text))
                {
                    _edTxtComment.Visibility = ViewStates.Gone;
                    _edTxtComment.ClearFocus();
                }
            };

            // All editable text fields share OnFocusChange to show or hide the keyboard.
            _edTxtComment.FocusChange += (sender, args) =>
            {
                OnFocusChange(sender, args);
            };

            _edTxtLastName.FocusChange += (sender, args) =>
            {
                OnFocusChange(sender, args);
            };

            _edTxtFirstName.FocusChange += (sender, args) =>
            {
                OnFocusChange(sender, args);
            };

            _edTxtEmail.FocusChange += (sender, args) =>
            {
                OnFocusChange(sender, args);
            };

            _edTxtMobile.FocusChange += (sender, args) =>
            {
                OnFocusChange(sender, args);
            };

            _btnContinue.Click += (b, c) =>
            {
                OnContinueClicked();
            };

            // Delete asks for confirmation first. ShowAlert receives an empty two-slot array, and
            // the buttons found in it afterwards are wired in label order: index 0 is Cancel and
            // only dismisses, index 1 is Yes and deletes before dismissing.
            _btnDelete.Click += (b, c) =>
            {
                Button[] arrBtns = new Button[2];
                var dialog = CommonAlertDialog.ShowAlert(_context, "", _context.Resources.GetString(Resource.String.AlertMessageDeleteCustomer),
                    new[] { _context.Resources.GetString(Resource.String.Cancel), _context.Resources.GetString(Resource.String.Yes) }, arrBtns);
                if (arrBtns[0] != null)
                {
                    arrBtns[0].Click += (sender, args) =>
                    {
                        dialog.Dismiss();
                    };
                }

                if (arrBtns[1] != null)
                {
                    arrBtns[1].Click += (sender, args) =>
                    {
                        DeleteCustomerAndNavigate();
                        dialog.Dismiss();
                    };
                }
            };
        }

        /// <summary>
        /// Shows the comment box only when it holds text and hides it otherwise; in both cases it
        /// removes focus from the box.
        /// </summary>
        private void ExpandCommentsSection()
        {
            if (string.IsNullOrEmpty(_edTxtComment.Text))
            {
                _edTxtComment.Visibility = ViewStates.Gone;
            }
            else if (_edTxtComment.Visibility != ViewStates.Visible)
            {
                _edTxtComment.Visibility = ViewStates.Visible;
            }
            _edTxtComment.ClearFocus();
        }

        /// <summary>
        /// Shows the keyboard for a field that gains focus. When a field loses focus, the keyboard
        /// is hidden from that field's window with the NotAlways flag; a sender that is not an
        /// EditText is skipped.
        /// </summary>
        private void OnFocusChange(object sender, View.FocusChangeEventArgs args)
        {
            if (args.HasFocus)
            {
                _im.ShowSoftInput((sender as EditText), ShowFlags.Implicit);
            }
            else
            {
                var editText = sender as EditText;
                if (editText != null)
                {
                    _im.HideSoftInputFromWindow(editText.WindowToken, HideSoftInputFlags.NotAlways);
                }
            }
        }

        /// <summary>
        /// Hides the soft keyboard for the host window, which requires the context to be an
        /// Activity. It then creates a new customer when none is loaded, or edits the loaded one.
        /// Editing passes true when the switch differs from the stored audiogram flag, which makes
        /// EditAndSaveCustomer reset pairing and delete audiograms.
        /// </summary>
        public void OnContinueClicked()
        {
            ((Activity)_context).Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            if (_customer == null)
            {
                SaveCustomerAndNavigate();
            }
            else
            {
                if (_customer.IsAudiogramExists != _switchExisitingAudiogram.Checked)
                {
                    EditAndSaveCustomer(true);
                }
                else
                {
                    EditAndSaveCustomer();
                }
            }
        }

        /// <summary>
        /// Continue is enabled only when both last and first name contain a non-whitespace
        /// character; for example, a first name of two spaces keeps it disabled. Outside the phone
        /// flow, the host activity's right action follows the same state.
        /// </summary>
        public void EnableOrDisableContinue()
        {
            if (!string.IsNullOrWhiteSpace(_edTxtLastName.Text) && !string.IsNullOrWhiteSpace(_edTxtFirstName.Text))
            {
                _btnContinue.Enabled = true;

                if (!_fromCustomerPhone && _context is BaseFragmentActivity)
                {
                    ((BaseFragmentActivity)_context).EnableOrDisableRightAction(true);
                }
            }
            else
            {
                _btnContinue.Enabled = false;

                if (!_fromCustomerPhone && _context is BaseFragmentActivity)
                {
                    ((BaseFragmentActivity)_context).EnableOrDisableRightAction(false);
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Builds a title-less dialog around the custom date picker layout, sized to wrap its
        /// content. The three buttons act as Clear (empties the field), Cancel, and Done (writes
        /// the picked date). The picker cannot go past the current moment and opens on the field's
        /// date or a default.
        /// </summary>
        private void ShowDatePicker()
        {
            var dateDialog = new Dialog(_context);
            dateDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dateDialog.SetContentView(Resource.Layout.custom_datepicker_dialog);
            Window window = dateDialog.Window;
            // Reads the window attributes before SetLayout and writes them back afterwards.
            WindowManagerLayoutParams windowParams = window.Attributes;
            window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            window.Attributes = windowParams;

            var datePicker = dateDialog.FindViewById<DatePicker>(Resource.Id.date_picker);

            var btnClear = dateDialog.FindViewById<TextView>(Resource.Id.btnYesterday);
            var btnCancel = dateDialog.FindViewById<TextView>(Resource.Id.btnToday);
            var btnDone = dateDialog.FindViewById<TextView>(Resource.Id.btnTomorrow);
            btnClear.Typeface = FontManager.Instance.Body;
            btnCancel.Typeface = FontManager.Instance.Body;
            btnDone.Typeface = FontManager.Instance.Body;

            // Sets the maximum to the current UTC time in milliseconds since the Unix epoch, the
            // unit DatePicker expects, so no future birth date can be chosen.
            datePicker.MaxDate = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

            if (!string.IsNullOrEmpty(_edTxtDob.Text))
            {
                try
                {
                    // Reads the field with the current culture and falls back to the invariant
                    // culture. The text normally comes from the Done handler below, written in one
                    // of those two forms.
                    datePicker.DateTime = DateTime.Parse(_edTxtDob.Text);
                }
                catch (Exception)
                {
                    datePicker.DateTime = DateTime.Parse(_edTxtDob.Text, CultureInfo.InvariantCulture);
                }
               
            }
            else
            {
                // An empty field opens on 1 January of the year 65 years back; a current year Y
                // opens on 1 January of Y-65.
                datePicker.DateTime = new DateTime(DateTime.Today.AddYears(-65).Year, 1, 1);
            }
            
            btnClear.Click += (b, c) =>
            {
                _edTxtDob.Text = "";
                dateDialog.Dismiss();
            };

            btnCancel.Click += (b, c) =>
            {
                dateDialog.Dismiss();
            };

            btnDone.Click += (b, c) =>
            {
                try
                {
                    // Writes the date as a current-culture short date, or with the en-US pattern
                    // in invariant culture if that throws. SaveCustomer and EditAndSaveCustomer
                    // parse it back in the same two ways.
                    _edTxtDob.Text = datePicker.DateTime.ToShortDateString();
                }
                catch (Exception)
                {
                    _edTxtDob.Text = datePicker.DateTime.ToString(DefaultDateTimePatternShort, CultureInfo.InvariantCulture);
                }
                dateDialog.Dismiss();
            };
            dateDialog.Show();
        }

        /// <summary>
        /// Saves customer and fitting to database. Navigates to Demography if operation succeed or toasts 
        /// error if operation failed.
        /// </summary>
        private void SaveCustomerAndNavigate()
        {
            _logger.Log(LogTag, "Save customer and navigate start");
            var customer = new Customer();
            try
            {
                // Builds the id from the last name text as typed plus the local time on a 12-hour
                // clock with six fraction digits. For example, last name Kay at 14:05:09.123456
                // gives Kay02.05.09.123456.
                customer.CustomerId = _edTxtLastName.Text + DateTime.Now.ToString("hh.mm.ss.ffffff");
            }
            catch (Exception)
            {
                customer.CustomerId = _edTxtLastName.Text + DateTime.Now.ToString(DefaultDateTimePatternLong, CultureInfo.InvariantCulture);//Access time zone is not valid by default system culture.Ex: Arabic culture.
            }
            // SaveCustomer fills the rest from the form and returns the data manager's code; -1, 0
            // and -2 are failures.
            var success = SaveCustomer(ref customer);
            if (success != -1 && success != 0 && success != -2)
            {
                // Analytics receive the customer together with an MD5 hash of its id.
                AppCenterTracker.TrackNewClient(customer, ApplicationUtils.MD5Hash(customer.CustomerId));
            }
            if (success != -1 && success != 0 && success != -2)
            {
                // Clears the form before leaving, so a return to it starts empty. Navigation then
                // casts the context to BaseCustomerActivity.
                ClearEntryFields();
                ((BaseCustomerActivity)_context).NavigateToFittingPage(customer);
            }
            else if (success == -2)
            {
                // Code -2 shows the data-corrupted alert; other failures show a toast, and the
                // form keeps its contents either way.
                CommonAlertDialog.Show(_context, _context.Resources.GetString(Resource.String.alert_currupted), _context.Resources.GetString(Resource.String.alert_customer_data_corrupted));
            }
            else
            {
                Toast.MakeText(_context, Resource.String.ToastMessageErrorCustomerBasic, ToastLength.Long)
                    .Show();
            }
            _logger.Log(LogTag, "Save customer and navigate end");
        }

        /// <summary>
        /// Saves entered customer data to database.
        /// </summary>
        /// <param name="customer">The customer object</param>
        /// <returns>The result code of the save operation</returns>
        private int SaveCustomer(ref Customer customer)
        {
            _logger.Log(LogTag, "Save customer start");
            // Stores both names trimmed.
            customer.LastName = _edTxtLastName.Text.Trim();
            customer.FirstName = _edTxtFirstName.Text.Trim();
            if (!string.IsNullOrEmpty(_edTxtDob.Text))
            {
                try
                {
                    // Parses a typed date with the current culture, then the invariant culture,
                    // and marks it UTC without shifting its value. An empty field stores
                    // ApplicationUtils.Jan1st0001.
                    customer.DateOfBirth = DateTime.SpecifyKind(DateTime.Parse(_edTxtDob.Text), DateTimeKind.Utc);
                }
                catch (Exception)
                {
                    customer.DateOfBirth = DateTime.SpecifyKind(DateTime.Parse(_edTxtDob.Text,CultureInfo.InvariantCulture), DateTimeKind.Utc);
                }
            }
            else
            {
                customer.DateOfBirth = ApplicationUtils.Jan1st0001;
            }
            customer.IsAudiogramExists = _switchExisitingAudiogram.Checked;
            // Records the creation time in local time.
            customer.CreationDate = DateTime.Now;

            // Empty notes become an empty string, while an empty email or mobile field leaves
            // those properties as a new Customer holds them.
            if (!string.IsNullOrEmpty(_edTxtComment.Text))
            {
                customer.Notes = _edTxtComment.Text.Trim();
            }
            else
            {
                customer.Notes = string.Empty;
            }

            if (!string.IsNullOrEmpty(_edTxtEmail.Text))
            {
                customer.EmailId = _edTxtEmail.Text.Trim();
            }
            if (!string.IsNullOrEmpty(_edTxtMobile.Text))
            {
                customer.MobileNumber = _edTxtMobile.Text.Trim();
            }
            // Every save in this class passes true as the second argument.
            var success = CustomerDataManager.SaveCustomer(customer, true);

            _logger.Log(LogTag, "Save customer end");
            return success;
        }

        /// <summary>
        /// Saves edited customer details to database
        /// </summary>
        private void EditAndSaveCustomer(bool isAudiometryChanged = false)
        {
            // Edits are written onto _customer itself before saving; the date and trimming rules
            // match SaveCustomer.
            DateTime dob;
            int success;
            if (!string.IsNullOrEmpty(_edTxtDob.Text))
            {
                try
                {
                    dob = DateTime.SpecifyKind(DateTime.Parse(_edTxtDob.Text), DateTimeKind.Utc);
                }
                catch (Exception)
                {
                    dob = DateTime.SpecifyKind(DateTime.Parse(_edTxtDob.Text,CultureInfo.InvariantCulture), DateTimeKind.Utc);
                }
            }
            else
            {
                dob = ApplicationUtils.Jan1st0001;
            }

            _customer.LastName = _edTxtLastName.Text.Trim();
            _customer.FirstName = _edTxtFirstName.Text.Trim();
            _customer.IsAudiogramExists = _switchExisitingAudiogram.Checked;
            _customer.DateOfBirth = dob;

            // A cleared field is blanked only when the customer had a value, so an existing null
            // stays null.
            if (!string.IsNullOrEmpty(_edTxtComment.Text))
            {
                _customer.Notes = _edTxtComment.Text.Trim();
            }
            else if (!string.IsNullOrEmpty(_customer.Notes))
            {
                _customer.Notes = string.Empty;
            }

            if (!string.IsNullOrEmpty(_edTxtEmail.Text))
            {
                _customer.EmailId = _edTxtEmail.Text.Trim();
            }
            else if (!string.IsNullOrEmpty(_customer.EmailId))
            {
                _customer.EmailId = string.Empty;
            }
            if (!string.IsNullOrEmpty(_edTxtMobile.Text))
            {
                _customer.MobileNumber = _edTxtMobile.Text.Trim();
            }
            else if (!string.IsNullOrEmpty(_customer.MobileNumber))
            {
                _customer.MobileNumber = string.Empty;
            }

            // A changed audiogram flag resets both pairing addresses to 0 and the recommendation
            // status to NotAvailable before the save.
            if (isAudiometryChanged)
            {
                _customer.RightPairingAddress = 0;
                _customer.LeftPairingAddress = 0;
                _customer.RecommendationStatus = MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumRecommendation.NotAvailable;
            }

            success = CustomerDataManager.SaveCustomer(_customer, true);

            if (success != -1 && success != 0 && success != -2)
            {
                // Builds the display name handed back to the edit fragment. It is "Last, First"
                // when both are present, otherwise whichever one is present, otherwise empty; for
                // example, Kay and Ann give "Kay, Ann".
                string name = "";
                if (!string.IsNullOrEmpty(_customer.LastName) && !string.IsNullOrEmpty(_customer.FirstName))
                {
                    name = _customer.LastName + ", " + _customer.FirstName;
                }
                else if (!string.IsNullOrEmpty(_customer.LastName))
                {
                    name = _customer.LastName;
                }
                else if (!string.IsNullOrEmpty(_customer.FirstName))
                {
                    name = _customer.FirstName;
                }
                // Deletes both ear audiograms only after the customer save has succeeded.
                if (isAudiometryChanged)
                {
                    CustomerDataManager.DeleteAudiogram(_customer.CustomerId, EnumEarSide.Right);
                    CustomerDataManager.DeleteAudiogram(_customer.CustomerId, EnumEarSide.Left);
                }
                // In single-pane mode, sets the shared static
                // BaseFragmentActivity.CustomerModified flag.
                if (_singlePane)
                {
                    BaseFragmentActivity.CustomerModified = true;
                }
                var fragmentManager = new FragmentTransactionManager(_context);
                var currentFragment = fragmentManager.GetCurrentFragment(EnumFittingOverviewClick.CustomerEdit.ToString());
                // When the edit fragment is present, it is finished with Result.Ok and the display
                // name.
                if (currentFragment is CustomerEditActivity)
                {
                    ((CustomerEditActivity)currentFragment).FinishEdit(Result.Ok, name);
                }
            }
            else if (success == -2)
            {
                // Because _customer was already changed above, a failed save replaces it with the
                // edit fragment's customer, so the form again works on that object.
                CommonAlertDialog.Show(_context, _context.Resources.GetString(Resource.String.alert_currupted), _context.Resources.GetString(Resource.String.alert_customer_data_corrupted));
                var fragmentManager = new FragmentTransactionManager(_context);
                var currentFragment = fragmentManager.GetCurrentFragment(EnumFittingOverviewClick.CustomerEdit.ToString());
                if (currentFragment is CustomerEditActivity)
                {
                    _customer = ((CustomerEditActivity)currentFragment).GetCustomer();
                }
            }
            else
            {
                Toast.MakeText(_context, Resource.String.ToastMessageErrorCustomerBasic, ToastLength.Long)
                    .Show();
                // Same reload as the -2 branch, after a toast instead of the corruption alert.
                var fragmentManager = new FragmentTransactionManager(_context);
                var currentFragment = fragmentManager.GetCurrentFragment(EnumFittingOverviewClick.CustomerEdit.ToString());
                if (currentFragment is CustomerEditActivity)
                {
                    _customer = ((CustomerEditActivity)currentFragment).GetCustomer();
                }
            }
        }

        /// <summary>
        /// Deletes the loaded customer. It needs a loaded customer and a BaseFragmentActivity
        /// context, which is cast without a check; it first re-enables that activity's right
        /// action. Unlike the saves, only -1 and 0 count as failure here.
        /// </summary>
        private void DeleteCustomerAndNavigate()
        {
            ((BaseFragmentActivity)_context).EnableOrDisableRightAction(true);
            var success = CustomerDataManager.DeleteCustomer(_customer.CustomerId);
            if (success != -1 && success != 0)
            {
                // Tracks the deletion with an MD5 hash of the id, then finishes the edit fragment,
                // if present, with Result.Canceled and an empty name.
                AppCenterTracker.TrackClientDeletion(_customer, ApplicationUtils.MD5Hash(_customer.CustomerId));
                if (_singlePane)
                {
                    BaseFragmentActivity.CustomerModified = true;
                }
                var fragmentManager = new FragmentTransactionManager(_context);
                var currentFragment = fragmentManager.GetCurrentFragment(EnumFittingOverviewClick.CustomerEdit.ToString());
                if (currentFragment is CustomerEditActivity)
                {
                    ((CustomerEditActivity)currentFragment).FinishEdit(Result.Canceled, "");
                }
            }
            else
            {
                Toast.MakeText(_context, Resource.String.ToastMessageErrorCustomerBasic, ToastLength.Long)
                    .Show();
            }
        }

        /// <summary>
        /// Resets every field for the next new customer and scrolls to the top. Setting the switch
        /// to true fires its CheckedChange handler; when called from SaveCustomerAndNavigate,
        /// _customer is null, so no alert follows.
        /// </summary>
        internal void ClearEntryFields()
        {
            _edTxtLastName.Text = string.Empty;
            _edTxtFirstName.Text = string.Empty;
            _edTxtDob.Text = string.Empty;
            _edTxtComment.Text = string.Empty;
            _edTxtMobile.Text = string.Empty;
            _edTxtEmail.Text = string.Empty;
            _switchExisitingAudiogram.Checked = true;
            _scrollView.FullScroll(FocusSearchDirection.Up);
        }

        /// <summary>
        /// Shows the audiogram confirmation unless one is already showing. Cancel flips the switch
        /// back before dismissing; the flip fires CheckedChange again while the dialog is still
        /// showing, so the guard above stops a second alert. Yes only dismisses and keeps the new
        /// switch position.
        /// </summary>
        private void ShowAlert()
        {
            if (_dialog != null && _dialog.IsShowing)
            {
                return;
            }

            Button[] arrBtns = new Button[2];
            _dialog = CommonAlertDialog.ShowAlert(_context, _context.Resources.GetString(Resource.String.alert_added_audiogram), _context.Resources.GetString(Resource.String.alert_added_audiogram_description),
                new[] { _context.Resources.GetString(Resource.String.Cancel), _context.Resources.GetString(Resource.String.Yes) }, arrBtns);
            if (arrBtns != null)
            {
                if (arrBtns[0] != null)
                {
                    arrBtns[0].Click += (sender, args) =>
                    {
                        _switchExisitingAudiogram.Checked = !_switchExisitingAudiogram.Checked;
                        _dialog.Dismiss();
                    };
                }
                if (arrBtns[1] != null)
                {
                    arrBtns[1].Click += (sender, args) =>
                    {
                        _dialog.Dismiss();
                    };
                }
            }
        }
        #endregion
        #endregion
    }
}
