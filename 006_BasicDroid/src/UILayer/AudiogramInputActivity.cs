/*
 * Lets the user enter or edit a customer's two audiograms, each a set of six hearing thresholds,
 * then saves them and runs a recommendation before returning a result to the calling activity.
 * OnCreate resolves services, builds the screen and two AudiogramInputContent instances whose
 * views share one layout and are swapped by a radio group, then loads the stored audiograms for
 * the customer id passed in the intent. A value of -1 marks a frequency as not entered, and an Id
 * of -1 marks an audiogram with no stored row. Saving validates both contents, asks for
 * confirmation when only one is filled, writes or deletes per ear, then rereads the customer and
 * picks a recommendation path. The R content, right view and right radio button are read and
 * stored under the Left ear side value, and the L ones under Right.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.UILayer.Views;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "AudiogramInputActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
                ConfigurationChanges = Android.Content.PM.ConfigChanges.FontScale, Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AudiogramInputActivity : BaseActivity
    {
        #region Fields

        /// <summary>
        /// Tag passed to every log call made by this screen.
        /// </summary>
        private const string LogTag = "AudiogramInputActivity";

        private TextView _btnActionBarLeft;
        private TextView _btnActionBarRight;

        private ICustomerDataManager _customerDataManager;

        private RelativeLayout _layoutMain;
        private ILogger _logger;
        private RadioButton _rdBtnLeft;

        private RadioButton _rdBtnRight;
        private RadioGroup _rdGrpEarSide;

        private IRecommendationEngine _recommendationEngine;

        /// <summary>
        /// The two content views, added to _layoutMain on top of each other; only one is visible at
        /// a time, switched by the ear side radio group.
        /// </summary>
        private View _rightView, _leftView;

        private TextView _txtActionBarTitle;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the audiogram edited in the right view; it is loaded, saved and deleted under
        /// EnumEarSide.Left.
        /// </summary>
        public AudiogramInputContent AudiogramContentR { get; set; }

        /// <summary>
        /// Holds the audiogram edited in the left view; it is loaded, saved and deleted under
        /// EnumEarSide.Right.
        /// </summary>
        public AudiogramInputContent AudiogramContentL { get; set; }

        #endregion

        #region Screen methods

        /// <summary>
        ///     To resolve all container objects at once.
        /// </summary>
        private void ResolveContainerObjects()
        {
            // The scope is disposed when the using block ends, but the resolved instances stay in
            // fields and are used for the rest of the activity's life.
            using( var scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope( ) )
            {
                _customerDataManager = scope.Resolve<ICustomerDataManager>( );
                _recommendationEngine = scope.Resolve<IRecommendationEngine>( );
                _logger = scope.Resolve<ILogger>( );
            }
        }

        protected override void OnCreate( Bundle bundle )
        {
            // Must run before anything else because the next line already logs through _logger.
            ResolveContainerObjects( );
            _logger.Log( LogTag, "Audiogram screen startup" );
            base.OnCreate( bundle );
            // The layout has to be set before Initialize, since FindViewReferences looks the views
            // up in it.
            SetContentView( Resource.Layout.AudiogramInput );

            Initialize( );
        }

        /// <summary>
        ///     To initialize the screen
        /// </summary>
        private void Initialize( )
        {
            // View references are needed before they can be styled, wired or filled, so this runs
            // first.
            FindViewReferences( );
            StyleViews( );
            RegisterEventsToView( );

            _txtActionBarTitle.Text = GetString( Resource.String.label_Audiogram );
            _btnActionBarLeft.Text = GetString( Resource.String.label_Back );
            _btnActionBarRight.Text = GetString( Resource.String.label_Save );

            // The content views must exist before the radio group is checked below, because the
            // CheckedChange handler toggles their visibility.
            CreateAudiogramInstances( );

            // Falls back to Right when the caller passed no EarSide extra.
            var earSide = Intent.GetIntExtra( "EarSide", (int) EnumEarSide.Right );

            // Checking fires CheckedChange, which shows one content view; an EarSide of Right
            // checks rdBtnLeftEar, which shows the L content (stored as Right), and any other
            // value checks rdBtnRightEar.
            _rdGrpEarSide.Check( earSide == (int) EnumEarSide.Right ? Resource.Id.rdBtnLeftEar : Resource.Id.rdBtnRightEar );
            // Runs after CreateAudiogramInstances, so both content objects exist to receive the
            // loaded audiograms.
            PopulateAudiogramData( );
        }

        /// <summary>
        ///     To find views by id.
        /// </summary>
        private void FindViewReferences( )
        {
            _txtActionBarTitle = FindViewById<TextView>( Resource.Id.actionbarTitleLabel );
            _btnActionBarLeft = FindViewById<TextView>( Resource.Id.btnActionBarLeft );
            _btnActionBarRight = FindViewById<TextView>( Resource.Id.btnActionBarRight );

            _rdGrpEarSide = FindViewById<RadioGroup>( Resource.Id.rdGrpEarSide );
            _rdBtnRight = FindViewById<RadioButton>( Resource.Id.rdBtnRightEar );
            _rdBtnLeft = FindViewById<RadioButton>( Resource.Id.rdBtnLeftEar );

            _layoutMain = FindViewById<RelativeLayout>( Resource.Id.layoutMain );
        }

        /// <summary>
        ///     To style views
        /// </summary>
        private void StyleViews( )
        {
            _txtActionBarTitle.Typeface = FontManager.Instance.Headline;
            _btnActionBarLeft.Typeface = FontManager.Instance.Body;
            _btnActionBarRight.Typeface = FontManager.Instance.BodyBold;

            _rdBtnRight.Typeface = FontManager.Instance.Body;
            _rdBtnLeft.Typeface = FontManager.Instance.Body;
        }

        /// <summary>
        ///     To register various click events to view
        /// </summary>
        private void RegisterEventsToView( )
        {
            _btnActionBarLeft.Click += ( sender, args ) => ShowBackWarning( );

            // Save first validates; if it passes, it saves straight away when both ears or neither
            // ear have values, and otherwise asks before saving only one ear.
            _btnActionBarRight.Click += ( sender, args ) =>
            {
                if( !Validate( ) )
                {
                    return;
                }

                // True when both contents are filled or both are blank; exactly one filled content
                // goes to the confirmation dialog instead.
                if( (
                            IsAudiogramEntered( AudiogramContentR.Audiogram ) &&
                            IsAudiogramEntered( AudiogramContentL.Audiogram ) ) ||
                    ( !IsAudiogramEntered( AudiogramContentR.Audiogram ) &&
                      !IsAudiogramEntered( AudiogramContentL.Audiogram ) ) )
                {
                    SaveAudiogramAndNavigate( );
                }
                else
                {
                    //Auto-Checking of Earside
                    var earside = EnumEarSide.Mono;
                    // Example: R blank and L filled gives earside Left with the GoLeft message; R
                    // filled and L blank gives earside Right with the GoRight message.
                    var message = "";
                    //if Right Ear Audiogram is blank
                    if( !IsAudiogramEntered( AudiogramContentR.Audiogram ) )
                    {
                        //blank audiogram is of Right Ear and user entered audiogram of Left Ear
                        earside = EnumEarSide.Left;
                        message = Resources.GetString( Resource.String.message_alert_AudiogramEarSideMismatch_GoLeft );
                    }
                    else
                    {
                        //blank audiogram is of Left Ear and user entered audiogram of Right Ear
                        earside = EnumEarSide.Right;
                        message = Resources.GetString( Resource.String.message_alert_AudiogramEarSideMismatch_GoRight );
                    }

                    // ShowAlert receives this array, and each slot is checked for null before a
                    // handler is attached to it.
                    var buttons = new Button[2];
                    var dialog = CommonAlertDialog.ShowAlert( MFApplication.ActivityContext, "", message,
                                                                new[] {
                                                                        MFApplication.ActivityContext.Resources.GetString( Resource.String.label_AlertMessage_No ),
                                                                        MFApplication.ActivityContext.Resources.GetString( Resource.String.label_AlertMessage_Yes ) },
                                                                buttons );

                    if( buttons[0] != null )
                    {
                        // The first button, labelled No, closes the dialog without saving and
                        // checks the radio button whose view holds the blank content so it can be
                        // filled: earside Left checks rdBtnRightEar, which shows the blank R
                        // content.
                        buttons[0].Click += ( sender, args ) =>
                        {
                            dialog.Dismiss( );

                            //then set that automatically
                            _rdGrpEarSide.Check( earside == EnumEarSide.Left ? Resource.Id.rdBtnRightEar : Resource.Id.rdBtnLeftEar );
                        };
                    }

                    if( buttons[1] != null )
                    {
                        // The second button, labelled Yes, saves with only the filled ear.
                        buttons[1].Click += ( sender, args ) =>
                        {
                            dialog.Dismiss( );

                            SaveAudiogramAndNavigate( );
                        };
                    }
                }
            };

            // Keeps the visible content view in step with the checked radio button; any other id
            // changes nothing.
            _rdGrpEarSide.CheckedChange += ( sender, args ) =>
            {
                var selectedId = _rdGrpEarSide.CheckedRadioButtonId;

                switch( selectedId )
                {
                    case Resource.Id.rdBtnLeftEar:
                        {
                            SetLeftEarView( );
                            break;
                        }
                    case Resource.Id.rdBtnRightEar:
                        {
                            SetRightEarView( );
                            break;
                        }
                }
            };
        }

        /// <summary>
        /// Shows a confirm dialog when an entered content differs from what is stored, and
        /// otherwise cancels at once. A content that has been blanked does not count as a change
        /// here, and neither does one whose values match the stored row. The first dialog button
        /// dismisses and stays on the screen; the second sets Canceled and finishes.
        /// </summary>
        private void ShowBackWarning( )
        {
            Dialog dialog;
            var customerId = Intent.GetStringExtra( "CustomerId" ) ?? "";

            var dbAudiogramSaveLeft = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Left );
            var dbAudiogramSaveRight = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Right );

            // R is compared with the Left row and L with the Right row, the same pairing used when
            // loading and saving; a missing stored row counts as changed.
            if( ( IsAudiogramEntered( AudiogramContentR.Audiogram ) && IsAudiogramChanged( dbAudiogramSaveLeft, AudiogramContentR.Audiogram ) )
                || ( IsAudiogramEntered( AudiogramContentL.Audiogram ) && IsAudiogramChanged( dbAudiogramSaveRight, AudiogramContentL.Audiogram ) ) )
            {
                var buttons = new Button[2];
                dialog = CommonAlertDialog.ShowAlert( this, "", Resources.GetString( Resource.String.message_alert_CancelAudiogram ),
                                                        new[] { Resources.GetString( Resource.String.label_Back ), Resources.GetString( Resource.String.label_Cancel_Small ) }, buttons );

                if( buttons[0] != null )
                {
                    buttons[0].Click += ( sender, args ) => dialog.Dismiss( );
                }

                if( buttons[1] != null )
                {
                    buttons[1].Click += ( sender, args ) =>
                    {
                        dialog.Dismiss( );
                        SetResult( Result.Canceled );
                        Finish( );
                    };
                }
            }
            else
            {
                SetResult( Result.Canceled );
                Finish( );
            }
        }

        /// <summary>
        /// Fills each content from the stored audiogram, or from a blank one built by
        /// InitializeAudiogram when nothing is stored for that ear side.
        /// </summary>
        private void PopulateAudiogramData( )
        {
            _logger.Log( LogTag, "Populate audiogram data start" );

            var customerId = Intent.GetStringExtra( "CustomerId" ) ?? "";

            // Any exception from the reads is caught and ignored, so the end message is still
            // logged.
            try
            {
                var audiogramR = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Left );
                AudiogramContentR.Audiogram = ( audiogramR ?? InitializeAudiogram( EnumEarSide.Left ) );

                var audiogramL = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Right );
                AudiogramContentL.Audiogram = ( audiogramL ?? InitializeAudiogram( EnumEarSide.Right ) );
            }
            catch( Exception )
            {
            }

            _logger.Log( LogTag, "Populate audiogram data end" );
        }

        /// <summary>
        /// Builds an audiogram with Id -1 and every frequency at -1, which IsAudiogramEntered
        /// treats as not entered and SaveAudiogramAndNavigate treats as never stored.
        /// </summary>
        private Audiogram InitializeAudiogram( EnumEarSide earSideEnum )
        {
            var customerId = Intent.GetStringExtra( "CustomerId" ) ?? "";

            var audiogram = new Audiogram();
            audiogram.Id = -1;
            audiogram.CustomerId = customerId;
            audiogram.EarSide = earSideEnum;
            audiogram.Frequency250Hz = -1;
            audiogram.Frequency500Hz = -1;
            audiogram.Frequency1KHz = -1;
            audiogram.Frequency2KHz = -1;
            audiogram.Frequency4KHz = -1;
            audiogram.Frequency8KHz = -1;

            return audiogram;
        }

        #endregion

        #region Controller methods

        /// <summary>
        /// Creates both content objects by type name through Activator.CreateInstance, whose null
        /// assembly name means the calling assembly, and unwraps the returned handles. If the type
        /// lookup returns null, no content or view is created. The right view is added before the
        /// left one, so the left one is drawn on top when both are visible.
        /// </summary>
        private void CreateAudiogramInstances( )
        {
            if( Type.GetType( "Basic.Droid.UILayer.AudiogramInputContent" ) != null )
            {
                var handlerRight = Activator.CreateInstance( null, "Basic.Droid.UILayer.AudiogramInputContent" );
                if( handlerRight != null )
                {
                    AudiogramContentR = (AudiogramInputContent) handlerRight.Unwrap( );
                }

                _rightView = AudiogramContentR.GetContentView( this, EnumEarSide.Left );

                var handlerLeft = Activator.CreateInstance( null, "Basic.Droid.UILayer.AudiogramInputContent" );
                if( handlerLeft != null )
                {
                    AudiogramContentL = (AudiogramInputContent) handlerLeft.Unwrap( );
                }

                _leftView = AudiogramContentL.GetContentView( this, EnumEarSide.Right );

                _layoutMain.AddView( _rightView );
                _layoutMain.AddView( _leftView );
            }
        }

        /// <summary>
        /// Invisible rather than Gone, so the hidden view still keeps its layout space.
        /// </summary>
        private void SetRightEarView( )
        {
            _rightView.Visibility = ViewStates.Visible;
            _leftView.Visibility = ViewStates.Invisible;
        }

        private void SetLeftEarView( )
        {
            _rightView.Visibility = ViewStates.Invisible;
            _leftView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Handles each ear the same way. An entered content is saved only when it differs from the
        /// stored row. A blank content deletes the stored row when it was loaded from storage (Id
        /// not -1), and otherwise is flagged as having nothing to delete. If both are flagged, the
        /// screen cancels; otherwise tracking runs when anything was saved and the customer is
        /// rechecked. Example: new R values with no stored L give saveRight true and deleteLeft
        /// true, so tracking runs and ResetCustomerAndRecommend follows.
        /// </summary>
        private void SaveAudiogramAndNavigate( )
        {
            var saveRight = false;
            var saveLeft = false;
            var audiogramId = 0;
            var customerId = Intent.GetStringExtra( "CustomerId" ) ?? "";

            // Read once before any save, so the status checks below see the customer as it was
            // when Save was pressed.
            var customer = _customerDataManager.GetCustomer( customerId );

            var deleteRight = false;
            var deleteLeft = false;
            if( IsAudiogramEntered( AudiogramContentR.Audiogram ) )
            {
                var dbAudiogramR = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Left );
                if( IsAudiogramChanged( dbAudiogramR, AudiogramContentR.Audiogram ) )
                {
                    audiogramId = _customerDataManager.SaveAudiogram( AudiogramContentR.Audiogram );
                    saveRight = true;
                }

                // For this status, a per-ear recommendation may record a warning message in
                // RecommendationEngine, which ResetCustomerAndRecommend later passes back to the
                // caller.
                if( customer.RecommendationStatus == EnumRecommendation.NoRecommendationPure )
                {
                    RecommendBasedOnEarSide( EnumEarSide.Left );
                }
            }
            else
            {
                if( AudiogramContentR.Audiogram.Id != -1 )
                {
                    audiogramId = _customerDataManager.DeleteAudiogram( customerId, EnumEarSide.Left );
                }
                else
                {
                    deleteRight = true;
                }
            }

            if( IsAudiogramEntered( AudiogramContentL.Audiogram ) )
            {
                var dbAudiogramL = _customerDataManager.GetAudiogram( customerId, EnumEarSide.Right );
                if( IsAudiogramChanged( dbAudiogramL, AudiogramContentL.Audiogram ) )
                {
                    audiogramId = _customerDataManager.SaveAudiogram( AudiogramContentL.Audiogram );
                    saveLeft = true;
                }

                if( customer.RecommendationStatus == EnumRecommendation.NoRecommendationPure )
                {
                    RecommendBasedOnEarSide( EnumEarSide.Right );
                }
            }
            else
            {
                if( AudiogramContentL.Audiogram.Id != -1 )
                {
                    audiogramId = _customerDataManager.DeleteAudiogram( customerId, EnumEarSide.Right );
                }
                else
                {
                    deleteLeft = true;
                }
            }

            // Both flags are set only when neither content has values and neither was loaded from
            // storage.
            if( deleteRight && deleteLeft )
            {
                SetResult( Result.Canceled );
                Finish( );
            }
            else
            {
                if( saveRight || saveLeft )
                {
                    // Sends the customer id together with its MD5 hash.
                    AppCenterTracker.TrackAudiogram( customerId, ApplicationUtils.MD5Hash( customerId ) );
                }

                ResetCustomerAndRecommend( customerId );
            }
        }

        /// <summary>
        /// Empty contents pass; a content with some values fails unless all of 500 Hz, 1 kHz, 2 kHz
        /// and 4 kHz are set. On failure it shows an alert and checks the radio button that shows
        /// the failing content. R is checked first, so when both fail only R is reported.
        /// </summary>
        private bool Validate( )
        {
            //RIGHT
            if( IsAudiogramEntered( AudiogramContentR.Audiogram ) && !IsAudiogramValid( AudiogramContentR.Audiogram ) )
            {
                CommonAlertDialog.Show( this, "", Resources.GetString( Resource.String.message_alert_Audiogram_FAIL ) );
                _rdGrpEarSide.Check( Resource.Id.rdBtnRightEar );
                return false;
            }

            //LEFT
            if( IsAudiogramEntered( AudiogramContentL.Audiogram ) && !IsAudiogramValid( AudiogramContentL.Audiogram ) )
            {
                CommonAlertDialog.Show( this, "", Resources.GetString( Resource.String.message_alert_Audiogram_FAIL ) );
                _rdGrpEarSide.Check( Resource.Id.rdBtnLeftEar );
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Is audiogram entered? that is any one frequency should not be -1
        /// </summary>
        /// <param name="audiogram"></param>
        /// <returns></returns>
        private bool IsAudiogramEntered( Audiogram audiogram )
        {
            // Example: only Frequency8KHz set to 40 counts as entered, though Validate then
            // rejects it because 500 Hz is still -1.
            if( audiogram.Frequency250Hz == -1
                && audiogram.Frequency500Hz == -1
                && audiogram.Frequency1KHz == -1
                && audiogram.Frequency2KHz == -1
                && audiogram.Frequency4KHz == -1
                && audiogram.Frequency8KHz == -1 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Is audiogram valid? that is all 500, 1k, 2k and 4K should not be -1
        /// </summary>
        /// <param name="audiogram"></param>
        /// <returns></returns>
        private bool IsAudiogramValid( Audiogram audiogram )
        {
            // 250 Hz and 8 kHz may stay at -1; the four middle frequencies are required.
            if( audiogram.Frequency500Hz == -1
                || audiogram.Frequency1KHz == -1
                || audiogram.Frequency2KHz == -1
                || audiogram.Frequency4KHz == -1 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Is audiogram updated or is it a new audiogram?
        /// </summary>
        /// <param name="audiogram"></param>
        /// <returns></returns>
        private bool IsAudiogramChanged( Audiogram audiogram, Audiogram audiogramNew )
        {
            // No stored row means the content is new and must be saved.
            if( audiogram == null )
            {
                return true;
            }

            // Only the six frequencies are compared; Id, CustomerId and EarSide differences do not
            // count as a change.
            if( audiogram.Frequency250Hz != audiogramNew.Frequency250Hz
                || audiogram.Frequency500Hz != audiogramNew.Frequency500Hz
                || audiogram.Frequency1KHz != audiogramNew.Frequency1KHz
                || audiogram.Frequency2KHz != audiogramNew.Frequency2KHz
                || audiogram.Frequency4KHz != audiogramNew.Frequency4KHz
                || audiogram.Frequency8KHz != audiogramNew.Frequency8KHz )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rereads the customer and both stored audiograms after the saves and deletes, then picks
        /// one of three outcomes. With both ears stored, it either runs a full recommendation or,
        /// for NoRecommendationPure, returns the message held in RecommendationEngine. With neither
        /// ear stored, it resets the customer's recommendation, ear side and pairing addresses.
        /// With exactly one ear stored, it sets that ear as current and runs a recommendation.
        /// </summary>
        private void ResetCustomerAndRecommend( string customerId )
        {
            var customer = _customerDataManager.GetCustomer( customerId );

            var savedAudiograms = new Audiogram[2];
            savedAudiograms[0] = _customerDataManager.GetAudiogram( customer.CustomerId, EnumEarSide.Left );
            savedAudiograms[1] = _customerDataManager.GetAudiogram( customer.CustomerId, EnumEarSide.Right );

            if( savedAudiograms[0] != null && savedAudiograms[1] != null )
            {
                if( customer.RecommendationStatus != EnumRecommendation.NoRecommendationPure )
                {
                    RecommendBasedOnCustomer( customer.CustomerId );
                }
                else
                {
                    var sendIntent = new Intent();
                    sendIntent.PutExtra( "RecommendationStatus", RecommendationEngine.NoRecommendationMessage );
                    // The static message is cleared after it is copied so it is not returned again
                    // by a later save.
                    RecommendationEngine.NoRecommendationMessage = "";
                    SetResult( Result.Ok, sendIntent );

                    Finish( );
                }
            }
            else if( savedAudiograms[0] == null && savedAudiograms[1] == null )
            {
                customer.RecommendationStatus = EnumRecommendation.NotYetRecommended;
                customer.CurrentEarSide = EnumEarSide.Mono;
                // Both pairing addresses are cleared along with the recommendation, since no
                // audiogram remains.
                customer.RightPairingAddress = 0x00;
                customer.LeftPairingAddress = 0x00;

                _customerDataManager.SaveCustomer( customer, false );

                SetResult( Result.Ok );
                Finish( );
            }
            else if( savedAudiograms[0] != null || savedAudiograms[1] != null )
            {
                if( customer.RecommendationStatus == EnumRecommendation.NoRecommendationPure )
                {
                    // With one ear left, a NoRecommendationPure status is changed to
                    // NoRecommendationNoise before recommending again.
                    customer.RecommendationStatus = EnumRecommendation.NoRecommendationNoise;
                }

                // Index 0 holds the Left row, so its presence makes Left the current ear;
                // otherwise only Right remains.
                if( savedAudiograms[0] != null )
                {
                    customer.CurrentEarSide = EnumEarSide.Left;
                }
                else
                {
                    customer.CurrentEarSide = EnumEarSide.Right;
                }

                _customerDataManager.SaveCustomer( customer, false );
                RecommendBasedOnCustomer( customer.CustomerId );
            }
        }

        /// <summary>
        /// Ok finishes with Result.Ok. Warning also finishes with Ok, adding the text of the string
        /// resource named by StatusCode, or an empty string when no such resource exists because
        /// GetIdentifier returns 0. For any other status, no result is set and the screen stays
        /// open.
        /// </summary>
        private void RecommendBasedOnCustomer( string customerId )
        {
            var recResult = _recommendationEngine.Recommend( customerId );
            if( recResult.Status == EnumAcknowledge.Ok || recResult.Status == EnumAcknowledge.Warning )
            {
                if( recResult.Status == EnumAcknowledge.Ok )
                {
                    SetResult( Result.Ok );
                    Finish( );
                }
                else
                {
                    var recommendationResult = "";
                    var resourceId = Resources.GetIdentifier( recResult.StatusCode, "string", PackageName );
                    if( resourceId != 0 )
                    {
                        recommendationResult = Resources.GetString( resourceId );
                    }

                    var sendIntent = new Intent();
                    sendIntent.PutExtra( "RecommendationStatus", recommendationResult );
                    SetResult( Result.Ok, sendIntent );

                    Finish( );
                }
            }
        }

        /// <summary>
        /// Only a Warning result has an effect here: it sets the engine's static no-recommendation
        /// flag and stores the resolved warning text for ResetCustomerAndRecommend to return. Other
        /// statuses are ignored.
        /// </summary>
        private void RecommendBasedOnEarSide( EnumEarSide enumEarSide )
        {
            var customerId = Intent.GetStringExtra( "CustomerId" ) ?? "";
            var recResult = _recommendationEngine.Recommend( customerId, enumEarSide );
            if( recResult.Status == EnumAcknowledge.Warning )
            {
                RecommendationEngine.IsNoRecommendation = true;
                var recommendationResult = "";
                var resourceId = Resources.GetIdentifier( recResult.StatusCode, "string", PackageName );
                if( resourceId != 0 )
                {
                    recommendationResult = Resources.GetString( resourceId );
                }

                RecommendationEngine.NoRecommendationMessage = recommendationResult;
            }
        }

        #endregion

        /// <summary>
        /// The hardware back key follows the same path as the action bar Back button; the base
        /// method is not called, so the activity closes only through ShowBackWarning.
        /// </summary>
        public override void OnBackPressed( )
        {
            ShowBackWarning( );
        }
    }
}
