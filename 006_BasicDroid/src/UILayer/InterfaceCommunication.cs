namespace Basic.Droid.UILayer
{
    /// <summary>
    /// These three delegates share the EventHandler signature, so one method fits all of them. They
    /// are still distinct types, so an instance of one cannot be assigned to another without
    /// wrapping.
    /// </summary>
    public delegate void BackupBtnDelegate(object sender, System.EventArgs e);
    public delegate void RestoreBtnDelegate(object sender, System.EventArgs e);
    public delegate void DeleteBtnDelegate(object sender, System.EventArgs e);

    /// <summary>
    /// Passed to IPureToneCommunication.ShowPureToneBreakAlert to pick the alert. Values are
    /// implicit from 0.
    /// </summary>
    public enum DialogTypes
    {
        HeadSet,
        Bluetooth,
        VolumeMax,
        VolumeChange,
        AmbienceBreak
    }

    #region Enums

    /// <summary>
    /// Passed through IFittingCommunication to pick the fitting screen to open or leave. The
    /// pairing fragments use HIConnection, HIConnectionConfirmation and HIConnectionRetry. Values
    /// are implicit from 0, so inserting a member renumbers later ones.
    /// </summary>
    public enum EnumFittingOverviewClick
    {
        /// <summary>
        /// The customer edit
        /// </summary>
        CustomerEdit,

        /// <summary>
        /// The fitting overview audiogram new
        /// </summary>
        AudiogramNew,

        /// <summary>
        /// The fitting overview audiogram retry
        /// </summary>
        AudiogramRetry,

        /// <summary>
        /// The standalone initial
        /// </summary>
        StandaloneInitial,

        /// <summary>
        /// The pure tone inst
        /// </summary>
        PureToneInst,

        /// <summary>
        /// The pure tone test
        /// </summary>
        PureToneTest,

        /// <summary>
        /// The puretone stand alone
        /// </summary>
        PuretoneStandAlone,

        /// <summary>
        /// The side selection
        /// </summary>
        SideSelection,

        /// <summary>
        /// The hi selection
        /// </summary>
        HISelection,

        /// <summary>
        /// The coupling selection
        /// </summary>
        CouplingSelection,

        /// <summary>
        /// The hi more information
        /// </summary>
        HIMoreInformation,

        /// <summary>
        /// The sound profile selection
        /// </summary>
        SoundProfileSelection,

        /// <summary>
        /// The supported devices
        /// </summary>
        SupportedDevices,

        /// <summary>
        /// The fit coupling
        /// </summary>
        FitCoupling,

        /// <summary>
        /// The assemble hearing aid
        /// </summary>
        AssembleHearingAid,

        /// <summary>
        /// The hi connection
        /// </summary>
        HIConnection,

        /// <summary>
        /// The hi connection confirmation
        /// </summary>
        HIConnectionConfirmation,

        /// <summary>
        /// The hi connection not successful
        /// </summary>
        HIConnectionNotSuccessful,

        /// <summary>
        /// The hi connection retry
        /// </summary>
        HIConnectionRetry,

        /// <summary>
        /// The speech comfort
        /// </summary>
        SpeechComfort,

        /// <summary>
        /// The speech comfort feedback
        /// </summary>
        SpeechComfortFeedback,

        /// <summary>
        /// The speech comfort extended test
        /// </summary>
        SpeechComfortExtendedTest,

        /// <summary>
        /// The speech comfort extended settings
        /// </summary>
        SpeechComfortExtendedSettings,

        /// <summary>
        /// The four band equalizer
        /// </summary>
        FourBandEqualizer,

        /// <summary>
        /// ExtendedSettingsFragment
        /// </summary>
        ExtendedSettingsFragment,

        /// <summary>Manual configuration.</summary>
        ManualConfiguration,

        /// <summary>
        /// The connection of a Fun and Fast hearing aid (the overviews)
        /// </summary>
        FALConnection,

        /// <summary>
        /// The connection instructions of a Fun and Fast hearing aid on one ear (the overviews)
        /// </summary>
        HIMonauralConnectionInstructionFunAndFast,
    }

    /// <summary>
    /// Enums for the screens of the initial startup
    /// </summary>
    public enum EnumInitialStartup
    {
        /// <summary>
        /// Fitting AppInfo Fragment
        /// </summary>
        AppInfo,

        /// <summary>
        /// Imprint Fragment
        /// </summary>
        MoreInfo,

        /// <summary>
        /// The legitimation fragment.
        /// </summary>
        Legitimation,

        /// <summary>
        /// The country fragment.
        /// </summary>
        Country,

        /// <summary>
        /// The need access code fragment.
        /// </summary>
        NeedAccessCode,

        /// <summary>
        /// The legitimation positive feedback fragment.
        /// </summary>
        LegitimationFeedbackPositive,

        /// <summary>
        /// The legitimation negative feedback fragment.
        /// </summary>
        LegitimationFeedbackNegative,

        /// <summary>
        /// The custom molds fragment.
        /// </summary>
        CustomMolds,

        /// <summary>
        /// The customer fragment.
        /// </summary>
        Customer,

        /// <summary>
        /// The terms and conditions
        /// </summary>
        TermsAndConditions,

        Brand,

        HiList,

        /// <summary>
        /// single sign on
        /// </summary>
        SingleSignOn,

        /// <summary>
        /// cloud opt-in
        /// </summary>
        CloudOptIn,

        /// <summary>
        /// consultant login pin setup
        /// </summary>
        ConsultantLoginPinSetup,

        /// <summary>
        /// consultant login
        /// </summary>
        ConsultantLogin,

        // The names SplashActivity routes by, for the steps of this wizard they stand for
        GlobalTC = AppInfo,
        /// <summary>
        /// Each alias shares its target's value. A switch cannot have case labels for both an alias
        /// and its target, and ToString on such a value may return either name.
        /// </summary>
        LanguagePreference = Country,
        PatientLogin = ConsultantLogin,
        NewCustomerDevice = Customer,
        MyData = CloudOptIn,
        /// <summary>
        /// BTCheck and NewCustomerDevice both equal Customer, so they cannot be told apart from
        /// each other or from Customer.
        /// </summary>
        BTCheck = Customer
    }

    #endregion Enums

    #region Interfaces

    /// <summary>
    /// Interface for Communication between FaQs List and Details
    /// </summary>
    public interface IFaQsCommunication
    {
        /// <summary>
        /// Handles FaQsDetail based on FaQs Detail click
        /// </summary>
        /// <param name="question">Question Text from FaQs List</param>
        /// <param name="answer">Answer Text from FaQs List</param>
        void OnFaQsClick(string question, string answer);
    }

    /// <summary>
    /// Interface for fitting communication
    /// </summary>
    public interface IFittingCommunication
    {
        /// <summary>
        /// Fitting the click.
        /// </summary>
        /// <param name="enumFittingClick">The enum fitting click.</param>
        /// <param name="add">if set to <c>true</c> [add].</param>
        void OnFittingClick(EnumFittingOverviewClick enumFittingClick, bool add = false, Android.OS.Bundle bundle = null);

        /// <summary>
        /// Fittings the result.
        /// </summary>
        /// <param name="enumFittingClick">The enum fitting click.</param>
        /// <param name="recommendtaionMessage">The recommendtaion message.</param>
        void OnFittingResult(EnumFittingOverviewClick enumFittingClick, string recommendtaionMessage = "", Android.OS.Bundle bundle = null);

        /// <summary>
        /// Fittings the pop.
        /// </summary>
        /// <param name="enumFittingClick">The enum fitting click.</param>
        void OnPopRequest(EnumFittingOverviewClick enumFittingClick);

        /// <summary>
        /// Handles click of the back button
        /// </summary>
        void OnBackClick();

        /// <summary>
        /// Handles popping of the SpeechComfortFragment from BackStack
        /// </summary>
        void HandlePoppedSpeechComfortFragment();

        /// <summary>
        /// Handles Back navigation in ActionBar from ExtendedSettingsFragment.
        /// </summary>
        void HandleActionBarExtendedSettingsFragment();
    }

    /// <summary>
    /// Interface for info fragment
    /// </summary>
    public interface IInfoFragmentCommunication
    {
        /// <summary>
        /// Called when [information click].
        /// </summary>
        /// <param name="infoDetailEnum">The information detail enum.</param>
        void OnInfoClick(InfoDetailEnum infoDetailEnum);

        /// <summary>
        /// Called when [imprint type click].
        /// </summary>
        /// <param name="imprintType">Imprint type</param>
        void OnImprintClick(ImprintFragment.ImprintType imprintType);

        /// <summary>
        /// Called when [user guide click].
        /// </summary>
        /// <param name="infoDetailEnum">The information detail enum.</param>
        /// <param name="bundle">The bundle.</param>
        void OnUserGuideClick(InfoDetailEnum infoDetailEnum, Android.OS.Bundle bundle);
    }

    /// <summary>
    /// Interface for Initial communication
    /// </summary>
    public interface IInitialStartupCommunication
    {
        /// <summary>
        /// Move to next initial screen.
        /// </summary>
        /// <param name="initialStartup">The initial startup.</param>
        /// <param name="bundle">The bundle to send.</param>
        /// <param name="add">if set to <c>true</c> [add].</param>
        void GoToNextInitialScreen(EnumInitialStartup initialStartup, bool add = false, Android.OS.Bundle bundle = null);

        /// <summary>
        /// Handles later and next button click, handles back press
        /// </summary>
        void OnBackClick();

        /// <summary>
        /// Launches new activity if customer exist and data is loaded
        /// </summary>
        void StartCustomerActivity();
    }

    /// <summary>
    /// Interface for Pure Tone communication
    /// </summary>
    public interface IPureToneCommunication
    {
        /// <summary>
        /// Navigators to next ear or overview.
        /// </summary>
        void NavigateToNextEarOrOverview();

        /// <summary>
        /// Go to instrustion from sub fragments.
        /// </summary>
        void GoToInstrustion();

        /// <summary>
        /// Requests the audio focus.
        /// </summary>
        void RequestAudioFocus();

        /// <summary>
        /// Shows the alert
        /// </summary>
        /// <param name="msg">The res id of the dialog message</param>
        /// <param name="dialogTypes">The type of the dialog to launch</param>
        void ShowPureToneBreakAlert(int msg, DialogTypes dialogTypes);

        void SetIsSkippedState();
    }

    /// <summary>
    /// Interface for setting up communication with setting fragment
    /// </summary>
    public interface ISettingsFragmentCommunication
    {
        /// <summary>
        /// Handles Settings Click based on the enum passed back from SettingsFragment
        /// </summary>
        /// <param name="settingsDetailEnum">Enum indicates what clicked</param>
        /// <param name="bundle">Bundle to send to next fragment/activity</param>
        void OnSettingsClick(InfoDetailEnum settingsDetailEnum, Android.OS.Bundle bundle = null);

        /// <summary>
        /// Called on setting click.
        /// </summary>
        /// <param name="settingsDetailEnum">The settings detail enum.</param>
        /// <param name="bundle">The bundle.</param>
        /// <param name="add">if set to <c>true</c> [add].</param>
        void OnSettingsClick(InfoDetailEnum settingsDetailEnum, Android.OS.Bundle bundle, bool add);

        /// <summary>
        /// Handles Suspension of SettingsFragment based on enum and param[] string passed by calling fragment
        /// </summary>
        /// <param name="infoDetailEnum">enum indicates what is to be done</param>
        /// <param name="param">contains data to update DB and to edit the respective string</param>
        void SettingsPop(InfoDetailEnum infoDetailEnum, string[] param);

        /// <summary>
        /// Handles click of the back button
        /// </summary>
        void OnBackClick();
    }

    /// <summary>
    /// Communication between SupportedHisListFragment and Activity
    /// </summary>
    public interface ISupportedHICommunication
    {
        /// <summary>
        /// Called when clickedHI in RecyclerView
        /// </summary>
        /// <param name="clickedHI">selected HI from supported list fragment.</param>
        void OnSupportedHIClick(string clickedHI);
    }

    /// <summary>
    /// Created for swipe delete functionaltiy.
    /// </summary>
    internal interface ISwipeDeleteCallback
    {
        /// <summary>
        /// Handler for swipe view.
        /// </summary>
        /// <param name="view">derived from RecycledViewHolder.</param>
        void OnViewSwiped(Android.Views.View view);

        /// <summary>
        /// Provides view position and  click feature to delete the view.
        /// </summary>
        /// <param name="view">derived from RecycledViewHolder</param>
        void OnViewClicked(Android.Views.View view);
    }

    #endregion Interfaces
}
