/*
 * Maps a fitting-overview click value to a fragment for the fitting screens. One lazily created
 * instance is reached through FittingObjectFactoryInstance, and FittingFragment builds a new
 * fragment on each call, so callers never share fragment state. Types whose names end in Activity
 * are assigned to a Fragment variable here, so they are fragments too. A value without a case
 * falls through to a plain empty Fragment instead of null.
 */
using Android.Support.V4.App;

namespace  Basic.Droid.UILayer
{
    /// <summary>
    /// The FittingObjectFactory returns the required screen to transition to or make a master-detail update among the list of screens.
    /// based on the click event in the FittingOverview Screen item.
    /// </summary>
    public class FittingObjectFactory
    {
        /// <summary>
        /// Holds the single instance once FittingObjectFactoryInstance has created it; it stays
        /// null until the first call.
        /// </summary>
        private static FittingObjectFactory _fittingObjectFactory;

        /// <summary>
        /// A private constructor so that instances come only from FittingObjectFactoryInstance.
        /// </summary>
        private FittingObjectFactory()
        {
            // required for singleton
        }

        public static FittingObjectFactory FittingObjectFactoryInstance()
        {
            // Creates the instance on the first call and returns the same one after that.
            return _fittingObjectFactory ?? (_fittingObjectFactory = new FittingObjectFactory());
        }

        /// <summary>
        /// Returns Android.Support.V4.App.Fragment corresponding to the click event
        /// </summary>
        /// <param name="enumFittingOverviewClick">Click event from the FittingOverview Screen item.</param>
        /// <returns>Android.Support.V4.App.Fragment</returns>
        public Fragment FittingFragment(EnumFittingOverviewClick enumFittingOverviewClick)
        {
            // This default is returned unchanged for any click value that none of the cases below
            // handle, so callers always get a non-null fragment.
            var fragment = new Fragment();
            switch (enumFittingOverviewClick)
            {
                case EnumFittingOverviewClick.CustomerEdit:
                    fragment = new CustomerEditActivity();
                    break;

                case EnumFittingOverviewClick.AudiogramNew:
                    fragment = new AudiogramInputFragment();
                    break;

                case EnumFittingOverviewClick.AudiogramRetry:
                    fragment = new AudiogramReentryFragment();
                    break;

                case EnumFittingOverviewClick.PureToneInst:
                    fragment = new PureToneInstructionsActivity();
                    break;

                case EnumFittingOverviewClick.PureToneTest:
                    fragment = new PureToneTestActivity();
                    break;

                case EnumFittingOverviewClick.SideSelection:
                    fragment = new SideSelectionActivity();
                    break;

                case EnumFittingOverviewClick.HISelection:
                    fragment = new HISelectionActivity();
                    break;

                case EnumFittingOverviewClick.CouplingSelection:
                    fragment = new CouplingSelectionActivity();
                    break;

                case EnumFittingOverviewClick.HIMoreInformation:
                    fragment = new HIMoreInformationFragment();
                    break;

                case EnumFittingOverviewClick.HIConnection:
                    fragment = new HiPairingStartFragment();
                    break;

                case EnumFittingOverviewClick.HIConnectionConfirmation:
                    fragment = new HiPairingConfirmationActivity();
                    break;

                case EnumFittingOverviewClick.HIConnectionNotSuccessful:
                    fragment = new HiPairingNotSuccessfulActivity();
                    break;

                case EnumFittingOverviewClick.SupportedDevices:
                    fragment = new SupportedDeviceFragment();
                    break;

                case EnumFittingOverviewClick.SpeechComfort:
                    fragment = new SoundComfortFragment();
                    break;

                case EnumFittingOverviewClick.SpeechComfortFeedback:
                    fragment = new SoundComfortFeedbackFragment();
                    break;

                case EnumFittingOverviewClick.SoundProfileSelection:
                    fragment = new SoundProfileSelectionFragment();
                    break;

                case EnumFittingOverviewClick.SpeechComfortExtendedTest:
                    fragment = new SoundComfortExtendedTest();
                    break;

                case EnumFittingOverviewClick.SpeechComfortExtendedSettings:
                    fragment = new SoundComfortExtendedSettings();
                    break;

                case EnumFittingOverviewClick.FourBandEqualizer:
                    fragment = new FourBandEqualizerFragment();
                    break;

                case EnumFittingOverviewClick.FitCoupling:
                    fragment = new FittingInformationActivity();
                    break;
                    
                // These fragments are named through the Screens.Fitting namespace, unlike the
                // other cases.
                case EnumFittingOverviewClick.StandaloneInitial:
                    fragment = new Screens.Fitting.StandaloneInitialFragment();
                    break;

                case EnumFittingOverviewClick.ExtendedSettingsFragment:
                    fragment = new Screens.Fitting.ExtendedSettingsFragment();
                    break;

                // Three click values share ManualConfigurationFragment, so the fragment cannot
                // tell from its type which one was chosen; anything that tells them apart would
                // have to come in with the fragment's arguments.
                case EnumFittingOverviewClick.ManualConfiguration:
                case EnumFittingOverviewClick.FALConnection:
                case EnumFittingOverviewClick.HIMonauralConnectionInstructionFunAndFast:
                    fragment = new Screens.Fitting.ManualConfigurationFragment();
                    break;
            }

            return fragment;
        }
    }
}
