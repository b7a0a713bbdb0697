/*
 * Reaches each fitting step of BaseFittingActivity the way the overview does and checks what it
 * stores and plays. The constructor prepares each test: it makes AppCenterTracker resolve from
 * this app, sets the brand and adds a customer with a unique id. It also saves the customer's
 * right-ear audiogram, runs the recommendation engine, sets music volume to 70 % of its maximum
 * and opens the fitting page. Open calls OnFittingClick and returns the newest fragment, and
 * WaitFor is used for steps shown after a delay. Frames and WaitForFrames decode the commands
 * played during an action from the AudioTrack tracks it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.Analytics;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.DataAccessLayer;
using Basic.Droid;
using Basic.Droid.UILayer;
using Basic.Droid.UILayer.Screens.Fitting;
using Basic.Tests.Acoustic;
using Basic.Tests.App.Home;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Xunit;

namespace Basic.Tests.App.FittingSteps
{
    /// <summary>
    /// The fitting steps of BaseFittingActivity, reached through OnFittingClick as the overview reaches them, for a
    /// customer the test prepares (audiogram of the right ear, recommendation). Commands to the HI are read back from
    /// the tones that reached the AudioTrack stand-in.
    /// </summary>
    [Collection("Global")]
    public sealed class FittingStepsTests : IDisposable
    {
        private readonly HomeApp _app = new HomeApp();
        private readonly ICustomerDataManager _customers;
        private readonly string _customerId;
        /// <summary>
        /// The activity opened in the constructor; every step is opened on it and found in its
        /// SupportFragmentManager.
        /// </summary>
        private readonly BaseFittingActivity _fitting;

        public FittingStepsTests()
        {
            // AppCenterTracker keeps what it resolved on first use (one container a process on a device): this app's
            typeof(AppCenterTracker).GetMethod("ResolveContainerObjects", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            _app.Resolve<IFoundationConfigurationManager>().AppBrand = EnumBrand.Elroto;
            _customers = _app.Resolve<ICustomerDataManager>();

            // The "N" format Guid adds 32 hex digits, so each test gets a new customer id.
            _customerId = "Roe" + Guid.NewGuid().ToString("N");
            var customer = new Customer
            {
                CustomerId = _customerId, LastName = "Roe", FirstName = "Ann", Notes = "", CreationDate = DateTime.UtcNow,
                IsAudiogramExists = true, RecommendationStatus = EnumRecommendation.Audiogram
            };
            _customers.SaveCustomer(customer, true);
            _customers.SaveAudiogram(new Audiogram
            {
                Id = -1, CustomerId = _customerId, EarSide = EnumEarSide.Right, Frequency250Hz = 40, Frequency500Hz = 40,
                Frequency1KHz = 45, Frequency2KHz = 50, Frequency4KHz = 55, Frequency8KHz = 55
            });
            // Recommends for the customer as a whole; the tests then read the right ear's result,
            // such as cluster P3.
            _app.Resolve<IRecommendationEngine>().Recommend(_customerId);

            // The volume check before each command wants the media volume within 50-90 % of its maximum.
            var audio = (AudioManager)AndroidHost.Application.GetSystemService(Context.AudioService);
            // Integer division: with a maximum of 15, the volume becomes 15 * 7 / 10 = 10, about
            // 67 %.
            audio.SetStreamVolume(Android.Media.Stream.Music, audio.GetStreamMaxVolume(Android.Media.Stream.Music) * 7 / 10, 0);

            _app.Home.NavigateToFittingPage(customer);
            // Assert.IsType both checks and casts the top activity, which all the steps then use.
            _fitting = Assert.IsType<BaseFittingActivity>(AndroidHost.TopActivity);
        }

        public void Dispose() => _app.Dispose();

        [Fact]
        public void ChooseSide_ThenHi_StoresTheChosenHiForThatEar()
        {
            // Tapping the right ear opens HI selection with EarSide set to Right.
            var side = Open<SideSelectionActivity>(EnumFittingOverviewClick.SideSelection, new Bundle());
            side.View.FindViewById<LinearLayout>(Resource.Id.layout_right).PerformClick();

            var hiSelection = Top<HISelectionActivity>();
            Assert.Equal((int)EnumEarSide.Right, hiSelection.Arguments.GetInt("EarSide"));
            var list = hiSelection.View.FindViewById<ListView>(Resource.Id.listHISelection);
            var his = (HISelectionListAdapter)list.Adapter;
            var recommended = _customers.GetRecommendation(_customerId, EnumEarSide.Right).HiName;
            // The first HI that is not the recommended one, so the stored name can only match if
            // the tap stored it.
            var other = Enumerable.Range(0, his.Count).First(i => his.GetItem(i) != recommended);
            list.PerformItemClick(null, other, other);

            Assert.Equal(his.GetItem(other), _customers.GetRecommendation(_customerId, EnumEarSide.Right).HiName);
        }

        [Fact]
        public void PairRightEar_ConfirmationStoresTheAddressAndSendsTheFirstFittingCommand()
        {
            var start = Open<HiPairingStartFragment>(EnumFittingOverviewClick.HIConnection, Ear(EnumEarSide.Right, 3));
            // Connect plays exactly one frame, and its third byte is the address later stored for
            // the right ear.
            var request = Frames(() => start.View.FindViewById<Button>(Resource.Id.buttonConnect).PerformClick()).Single();
            Assert.Equal(new byte[] { 0x01, 0x01 }, request.Take(2));

            // The confirmation appears after a delay, so it is waited for rather than read at
            // once.
            var confirmation = WaitFor<HiPairingConfirmationActivity>();
            var fitting = Frames(() => confirmation.View.FindViewById<Button>(Resource.Id.btnYes).PerformClick()).Single();

            var customer = _customers.GetCustomer(_customerId);
            Assert.Equal(request[2], customer.RightPairingAddress);
            Assert.Equal(EnumEarSide.Right, customer.LastPairedEarSide);
            Assert.False(string.IsNullOrEmpty(customer.LastPairingTimeStamp));
            // address << 4 | right, basic fitting, volume 4 -> 11, sound balance 8 -> 0, cluster P3 -> 2, checksum
            var head = (byte)(request[2] << 4 | 1);
            Assert.Equal(new byte[] { head, 0x02, 11, 0, 2, (byte)(head + 2 + 11 + 0 + 2) }, fitting);
            Assert.Equal(4, _customers.GetSoundComfort(_customerId, EnumEarSide.Right).Volume);
        }

        [Fact]
        public void SoundComfort_VolumeAndBalanceSteps_AreSentMappedAndStored()
        {
            var comfort = OpenSoundComfort();
            // Each tap plays exactly one frame, decoded right after it.
            var volume = Frames(() => comfort.View.FindViewById<ImageButton>(Resource.Id.imgBtnVolumeIncrease).PerformClick()).Single();
            var balance = Frames(() => comfort.View.FindViewById<ImageButton>(Resource.Id.imgBtnSharpDecrease).PerformClick()).Single();

            // Skip(1) drops the head byte with the address and ear, leaving the command and its
            // value.
            Assert.Equal(new byte[] { 0x05, 10 }, volume.Skip(1).Take(2));
            Assert.Equal(new byte[] { 0x06, 15 }, balance.Skip(1).Take(2));
            // The database keeps the step values, 5 for volume and 7 for sound, while the frames
            // carry the mapped values 10 and 15.
            var row = _customers.GetSoundComfort(_customerId, EnumEarSide.Right);
            Assert.Equal(5, row.Volume);
            Assert.Equal(7, row.Sound);
        }

        [Fact]
        public void SoundProfile_MoreAggressiveThanRecommended_IsWarnedAbout()
        {
            // Cluster 3 and IsFromSoundComfort, as the sound comfort step passes them, plus the
            // recommended HI's name.
            var bundle = Ear(EnumEarSide.Right, 3);
            bundle.PutBoolean("IsFromSoundComfort", true);
            bundle.PutString("HiName", _customers.GetRecommendation(_customerId, EnumEarSide.Right).HiName);
            var profiles = Open<SoundProfileSelectionFragment>(EnumFittingOverviewClick.SoundProfileSelection, bundle);

            // Only the grid position is given; position 5 is a profile beyond the recommended one.
            profiles.View.FindViewById<SoundProfileGridView>(Resource.Id.gridSoundProfile).PerformItemClick(null, 5, 5);

            // Exactly one dialog is showing: the warning with the idAggressive text.
            var warning = Assert.Single(AndroidHost.Dialogs, dialog => dialog.IsShowing);
            Assert.Equal(_fitting.Resources.GetString(Resource.String.idAggressive), warning.FindViewById<TextView>(Resource.Id.tvMessage).Text);
            // The cluster is still P3, so the tap alone does not store the profile.
            Assert.Equal(EnumCluster.P3, _customers.GetRecommendation(_customerId, EnumEarSide.Right).Cluster);
        }

        [Fact]
        public void FourBandEqualizer_StepIsSentAndStored_ResetSendsZeroBands()
        {
            var comfort = OpenSoundComfort();
            comfort.View.FindViewById<TextView>(Resource.Id.txtEqualizer).PerformClick();
            Top<ExtendedSettingsFragment>().View.FindViewById<LinearLayout>(Resource.Id.eqLayout).PerformClick();
            var equalizer = Top<FourBandEqualizerFragment>();
            // Setting Progress directly moves the 500 Hz band; after Apply it is stored as -3 in
            // EqualizerBand1.
            equalizer.View.FindViewById<FourBandVerticalSeekBar>(Resource.Id.seek500hz).Progress = 4;
            // Apply plays its frame from a background task, so WaitForFrames polls for the track.
            var sent = WaitForFrames(() => equalizer.View.FindViewById<Button>(Resource.Id.btnApply).PerformClick()).Single();

            // Byte 1, after the head, is the command byte.
            Assert.Equal(0x07, sent[1]);
            Assert.Equal(-3, _customers.GetSoundComfort(_customerId, EnumEarSide.Right).EqualizerBand1);

            // Two Backs leave the equalizer and the extended settings, and the same
            // SoundComfortFragment instance must be on top again.
            AndroidHost.Back();
            AndroidHost.Back();
            Assert.Same(comfort, Top<SoundComfortFragment>());
            var reset = WaitForFrames(() => comfort.View.FindViewById<TextView>(Resource.Id.btnReset).PerformClick()).Single();

            // Reset plays one frame with the listed bytes after the head, and band 1 is stored
            // back as 0.
            Assert.Equal(new byte[] { 0x04, 11, 0, 0xFF, 0, 0, 0, 0 }, reset.Skip(1).Take(8));
            Assert.Equal(0, _customers.GetSoundComfort(_customerId, EnumEarSide.Right).EqualizerBand1);
        }

        [Fact]
        public void Feedback_Close_EndsTheSessionAndCountsTheFitting()
        {
            var configuration = _app.Resolve<IConfigurationManager>();
            // The counter is read first, so the check is relative to whatever earlier tests left.
            var before = configuration.GetFittingCounter();
            var feedback = Open<SoundComfortFeedbackFragment>(EnumFittingOverviewClick.SpeechComfortFeedback, Ear(EnumEarSide.Right, 3));

            // Close on the feedback step marks the right ear done, adds one to the counter and
            // finishes the activity.
            feedback.View.FindViewById<TextView>(Resource.Id.btnClose).PerformClick();

            Assert.True(_customers.GetCustomer(_customerId).IsRightEarFittingDone);
            Assert.Equal(before + 1, configuration.GetFittingCounter());
            Assert.True(_fitting.IsFinishing);
        }

        [Fact]
        public void Feedback_NextEar_OpensTheOtherEarsOverview()
        {
            // A left audiogram lets Next ear go on to the other ear.
            _customers.SaveAudiogram(new Audiogram
            {
                Id = -1, CustomerId = _customerId, EarSide = EnumEarSide.Left, Frequency250Hz = 40, Frequency500Hz = 40,
                Frequency1KHz = 45, Frequency2KHz = 50, Frequency4KHz = 55, Frequency8KHz = 55
            });
            var feedback = Open<SoundComfortFeedbackFragment>(EnumFittingOverviewClick.SpeechComfortFeedback, Ear(EnumEarSide.Right, 3));

            feedback.View.FindViewById<TextView>(Resource.Id.btnNextEar).PerformClick();

            var overview = Assert.IsType<MonauralFittingFragment>(_fitting.SupportFragmentManager.FindFragmentById(Resource.Id.trConsultMasterContainer));
            Assert.Equal(EnumEarSide.Left, _customers.GetCustomer(_customerId).CurrentEarSide);
            // The overview's HI view is now labelled for the left ear.
            Assert.StartsWith(EnumEarSide.Left + "_", overview.View.FindViewById<TextView>(Resource.Id.txt_hiSelected).ContentDescription);

            // the left ear's pairing and sound comfort follow as the first ear's did
            var start = Open<HiPairingStartFragment>(EnumFittingOverviewClick.HIConnection, Ear(EnumEarSide.Left, 3));
            start.View.FindViewById<Button>(Resource.Id.buttonConnect).PerformClick();
            WaitFor<HiPairingConfirmationActivity>().View.FindViewById<Button>(Resource.Id.btnYes).PerformClick();
            var comfort = OpenSoundComfort(EnumEarSide.Left);
            var volume = Frames(() => comfort.View.FindViewById<ImageButton>(Resource.Id.imgBtnVolumeIncrease).PerformClick()).Single();
            // The left head is the address shifted left 4 bits with low bits 0, against | 1 for
            // the right ear; e.g. address 5 gives 80 for left and 81 for right.
            Assert.Equal(new byte[] { (byte)(_customers.GetCustomer(_customerId).LeftPairingAddress << 4), 0x05, 10 }, volume.Take(3));
        }

        #region Helpers

        /// <summary>
        /// Bundle keys the steps read: customer id, ear as an int, current cluster and the
        /// audiogram flag.
        /// </summary>
        private Bundle Ear(EnumEarSide ear, int cluster)
        {
            var bundle = new Bundle();
            bundle.PutString("CustomerId", _customerId);
            bundle.PutInt("EarSide", (int)ear);
            bundle.PutInt("ClusterCurrent", cluster);
            bundle.PutBoolean("IsAudiogramExists", true);
            return bundle;
        }

        private SoundComfortFragment OpenSoundComfort(EnumEarSide ear = EnumEarSide.Right)
        {
            var bundle = Ear(ear, 3);
            // The ear's own cluster key gets the recommendation's cluster name, e.g. "P3".
            bundle.PutString(ear == EnumEarSide.Right ? "ClusterRight" : "ClusterLeft", _customers.GetRecommendation(_customerId, ear).Cluster.ToString());
            return Open<SoundComfortFragment>(EnumFittingOverviewClick.SpeechComfort, bundle);
        }

        private T Open<T>(EnumFittingOverviewClick step, Bundle bundle) where T : Android.Support.V4.App.Fragment
        {
            // Opens the step as the overview's click does; the step must then be the newest
            // fragment.
            _fitting.OnFittingClick(step, true, bundle);
            return Top<T>();
        }

        /// <summary>
        /// Assert.IsType fails unless the last fragment is exactly T, not a subclass of it.
        /// </summary>
        private T Top<T>() where T : Android.Support.V4.App.Fragment =>
            Assert.IsType<T>(_fitting.SupportFragmentManager.Fragments.Last());

        /// <summary>The step appears after a delay (a spinner shown for 2 s), shown whole once the UI thread is free.</summary>
        private T WaitFor<T>() where T : Android.Support.V4.App.Fragment
        {
            // Polls up to 50 × 100 ms = 5 s, checking under UiLock; after the loop, Top asserts,
            // so a timeout fails the test.
            for (var i = 0; i < 50; i++)
            {
                lock (AndroidHost.UiLock)
                {
                    if (_fitting.SupportFragmentManager.Fragments.Last() is T)
                    {
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            lock (AndroidHost.UiLock)
            {
                return Top<T>();
            }
        }

        /// <summary>The command frames the action played, decoded from the tones.</summary>
        private static List<byte[]> Frames(Action action)
        {
            // The action plays one new track per frame, and each track is decoded by
            // AcousticCommandTests.Decode.
            var before = AudioTrack.Tracks.Count;
            action();
            return AudioTrack.Tracks.Skip(before).Select(track => AcousticCommandTests.Decode(track.Written)).ToList();
        }

        /// <summary>As Frames, for commands played from a background task.</summary>
        private static List<byte[]> WaitForFrames(Action action)
        {
            var before = AudioTrack.Tracks.Count;
            action();
            // Polls up to 5 s for the first new track and returns whatever tracks exist at that
            // moment.
            for (var i = 0; i < 50 && AudioTrack.Tracks.Count == before; i++)
            {
                Thread.Sleep(100);
            }
            return AudioTrack.Tracks.Skip(before).Select(track => AcousticCommandTests.Decode(track.Written)).ToList();
        }

        #endregion
    }
}
