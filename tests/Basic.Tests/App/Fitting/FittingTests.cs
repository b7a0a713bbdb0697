/*
 * Drives the fitting screens of a FittingApp (customer Miller, Anna, added through the New form)
 * by tapping its views, then checks both what ICustomerDataManager stored and what the views show.
 * SaveRightAudiogram and ChooseRightHi are the shared preparation steps: a right-ear-only
 * audiogram, then an HI picked by name from the full HI list. The pure-tone tests read back what
 * the app played from the AudioTrack.Tracks created during the test. TonesIn recovers tone
 * frequencies from zero crossings, and WaitForTones polls because tones are written as they play.
 * The noise test raises MediaRecorder.SoundLevel and the headset flag, both reset in finally.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Media;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Droid.UILayer;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Xunit;
using IConfigurationManager = Basic.Core.BusinessLayer.DBManager.IConfigurationManager;
using EnumEarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Fitting
{
    /// <summary>
    /// Audiograms, the pure-tone test and the overviews, driven through the fitting's views.
    /// </summary>
    [Collection("Global")]
    public sealed class FittingTests
    {
        /// <summary>
        /// Field and dB pairs for the right ear; EnterRightAudiogram sets the number picker to dB /
        /// 5, so 40 dB becomes value 8 and 55 dB becomes value 11.
        /// </summary>
        private static readonly (int, int)[] RightThresholds =
            { (R.txt_500Hz_val, 40), (R.txt_1KHz_val, 45), (R.txt_2KHz_val, 50), (R.txt_4KHz_val, 55) };

        /// <summary>Enters the right ear's thresholds, OK, and "Save anyway" for the left ear without audiogram.</summary>
        private static void SaveRightAudiogram(FittingApp app)
        {
            // OK in the action bar raises the dialog about the left ear, which TapDialogButton
            // answers, leaving the overview for the right ear.
            app.Tap(R.txtEnterAudiogram);
            app.EnterRightAudiogram(RightThresholds);
            app.Tap(R.btnActionBarRight);
            app.TapDialogButton();
        }

        /// <summary>Chooses the HI for the right ear from the overview's HI list, all HIs shown.</summary>
        private static void ChooseRightHi(FittingApp app, string hiName)
        {
            // Opens the HI choice from the overview and picks the right ear before the list
            // appears.
            app.Tap(R.frame_SelectHearingSystem);
            app.Tap(R.layout_right);
            app.Tap(R.showAllHiSwitch); // all HIs
            var his = app.View<ListView>(R.listHISelection);
            // Single fails unless exactly one adapter item equals the name, so a missing or
            // duplicated HI name stops the test here.
            var row = Enumerable.Range(0, his.Adapter.Count).Single(i => (string)his.Adapter.GetItem(i) == hiName);
            // No row view is passed; the position doubles as the id.
            his.PerformItemClick(null, row, row);
        }

        [Fact]
        public void AManualAudiogramIsSavedRecommendedAndShownInTheOverview()
        {
            using (var app = new FittingApp())
            {
                app.Tap(R.txtEnterAudiogram);
                app.EnterRightAudiogram(RightThresholds);
                app.Tap(R.btnActionBarRight);
                app.TapDialogButton(); // "Left: no audiogram" - Save anyway

                // Only the four entered frequencies are compared; 250 Hz and 8 kHz are not entered
                // on screen.
                var audiogram = app.Customers.GetAudiogram(app.Customer.CustomerId, EnumEarSide.Right);
                Assert.Equal((40, 45, 50, 55), (audiogram.Frequency500Hz, audiogram.Frequency1KHz, audiogram.Frequency2KHz, audiogram.Frequency4KHz));
                // The left ear has no audiogram, because the dialog's answer saved the right ear
                // alone.
                Assert.Null(app.Customers.GetAudiogram(app.Customer.CustomerId, EnumEarSide.Left));
                var recommendation = app.Customers.GetRecommendation(app.Customer.CustomerId, EnumEarSide.Right);
                Assert.False(string.IsNullOrEmpty(recommendation.HiName));
                Assert.NotEqual(EnumCluster.None, recommendation.Cluster);
                // With one ear measured, the status is expected to be Monaural and the screen its
                // MonauralFittingFragment.
                Assert.Equal(EnumRecommendation.Monaural, app.Customer.RecommendationStatus);

                Assert.IsType<MonauralFittingFragment>(app.Screen);
                var hi = app.View<TextView>(R.txt_hiSelected);
                Assert.Equal(recommendation.HiName, hi.Text);
                // Concatenating the enum gives its name, so the description must start with
                // "Right_".
                Assert.StartsWith(EnumEarSide.Right + "_", hi.ContentDescription);
                Assert.Equal(ViewStates.Visible, app.View<TextView>(R.txt_moldSelected).Visibility);
                // The comfort profile text is the cluster's enum name.
                Assert.Equal(recommendation.Cluster.ToString(), app.View<TextView>(R.txt_comfortProfile).Text);
            }
        }

        [Fact]
        public void TheRecommendedHisCouplingInstructionsHaveTheirPages()
        {
            using (var app = new FittingApp())
            {
                SaveRightAudiogram(app);

                app.Tap(R.txt_fitCoupling);

                // The coupling instructions are the newest fragment in the manager rather than the
                // container's, so Fragments.Last is checked instead of Screen.
                Assert.IsType<FittingInformationActivity>(app.Fitting.SupportFragmentManager.Fragments.Last());
                // A non-empty pager means the recommended HI has at least one instruction page.
                Assert.NotEqual(0, app.View<Android.Support.V4.View.ViewPager>(R.viewPager).Adapter.Count);
            }
        }

        [Fact]
        public void WithMoldsOnTheCouplingTappedForMotionPIsStoredAndShown()
        {
            using (var app = new FittingApp())
            {
                app.Resolve<IConfigurationManager>().SetIsMoldsUsed(true); // Settings' "Use molds"
                SaveRightAudiogram(app);

                ChooseRightHi(app, "Motion P");
                var couplings = app.View<ListView>(R.listCouplingSelection).Adapter;
                // With molds on, Motion P offers exactly two couplings.
                Assert.Equal(2, couplings.Count);
                // Adapter items are enum names, parsed back to EnumMold to find the Tip row
                // wherever it sits.
                var open = Enumerable.Range(0, 2).Single(i => Enum.Parse<EnumMold>((string)couplings.GetItem(i)) == EnumMold.Tip);
                app.View<ListView>(R.listCouplingSelection).PerformItemClick(null, open, open);

                // The tap stores the mold in the right ear's recommendation.
                Assert.Equal(EnumMold.Tip, app.Customers.GetRecommendation(app.Customer.CustomerId, EnumEarSide.Right).Mold);
                // The shown name comes from the string resource PowerfitTxt, not from the enum
                // name.
                Assert.Equal(app.Fitting.GetString(Basic.Droid.Resource.String.PowerfitTxt), app.View<TextView>(R.txt_moldSelected).Text);
            }
        }

        [Fact]
        public void AFunAndFastHiIsConnectedByItsManualConfigurationAndCloseStoresTheEarFittedAndPaired()
        {
            using (var app = new FittingApp())
            {
                SaveRightAudiogram(app);
                ChooseRightHi(app, "Fun P"); // a Fun & Fast HI
                // For this HI, connecting opens ManualConfigurationFragment as the newest
                // fragment.
                app.Tap(R.txt_connectHearingSystem);

                Assert.IsType<Basic.Droid.UILayer.Screens.Fitting.ManualConfigurationFragment>(app.Fitting.SupportFragmentManager.Fragments.Last());
                Assert.False(app.View<Button>(R.btnNextEar).Enabled); // the left ear has no audiogram
                app.Tap(R.btnClose);

                // Close alone marks the right ear as both fitted and paired.
                Assert.True(app.Customer.IsRightEarFittingDone);
                Assert.True(app.Customer.IsRightEarPairingDone);
            }
        }

        [Fact]
        public void TheManualConfigurationsNextEarOpensTheOtherEarsOverview()
        {
            using (var app = new FittingApp())
            {
                SaveRightAudiogram(app);
                // The left audiogram goes straight into the database, not through the screens, so
                // Next ear is enabled, unlike in the test above.
                app.Customers.SaveAudiogram(new Audiogram
                {
                    CustomerId = app.Customer.CustomerId, EarSide = EnumEarSide.Left, Frequency250Hz = -1, Frequency500Hz = 40,
                    Frequency1KHz = 45, Frequency2KHz = 50, Frequency4KHz = 55, Frequency8KHz = -1
                });
                ChooseRightHi(app, "Fun P"); // a Fun & Fast HI
                app.Tap(R.txt_connectHearingSystem);

                app.Tap(R.btnNextEar);

                // Next ear shows the overview again and switches CurrentEarSide to Left, while the
                // right ear stays paired.
                Assert.IsType<MonauralFittingFragment>(app.Screen);
                Assert.Equal(EnumEarSide.Left, app.Customer.CurrentEarSide);
                Assert.True(app.Customer.IsRightEarPairingDone);
            }
        }

        [Fact]
        public void AnAudiogramWithout2KHzIsRefused()
        {
            using (var app = new FittingApp())
            {
                app.Tap(R.txtEnterAudiogram);
                // Every threshold but 2 kHz is entered, so OK must show the error and keep the
                // input screen.
                app.EnterRightAudiogram(RightThresholds.Where(v => v.Item1 != R.txt_2KHz_val).ToArray());
                app.Tap(R.btnActionBarRight);

                // The error text is in the dialog's tvMessage view.
                Assert.Equal(Application.Context.GetString(Basic.Droid.Resource.String.audiogram_error_description),
                    app.View<TextView>(R.tvMessage).Text);
                Assert.IsType<AudiogramInputFragment>(app.Screen);
                // Nothing is stored for the right ear while the input is refused.
                Assert.Null(app.Customers.GetAudiogram(app.Customer.CustomerId, EnumEarSide.Right));
            }
        }

        [Fact]
        public void APureToneTestForOneEarPlaysItsTonesAndSavesTheChosenLevels()
        {
            // Without an audiogram, the fitting offers the pure-tone test, reached through
            // R.txtPureTone.
            using (var app = new FittingApp(audiogramExists: false))
            {
                app.Resolve<IConfigurationManager>().SetHeadphoneName("Sennheiser HD201");
                // Tracks created before this point are skipped later, so only this test's playback
                // is examined.
                var tracksBefore = AudioTrack.Tracks.Count;
                app.Tap(R.txtPureTone);
                for (var page = 0; page < 5; page++)
                {
                    app.Tap(R.imgBtnNext); // the instructions
                }
                // After the instructions, the container holds the test itself, whose child
                // fragments are one per frequency.
                var test = (PureToneTestActivity)app.Screen;
                for (var page = 0; page < 4; page++)
                {
                    // Single requires exactly one visible frequency page at a time.
                    var frequency = test.ChildFragmentManager.Fragments.OfType<PureToneTestFragment>().Single(f => f.IsVisible);
                    // Page n gets n + 1 steps louder; the asserted levels of 25, 30, 35 and 40 dB
                    // mean each frequency started at 20 dB.
                    for (var step = 0; step <= page; step++)
                    {
                        frequency.View.FindViewById(R.img_btn_increase).PerformClick(); // one step louder: 5 dB
                    }
                    // Waits until the speaker has sounded page + 1 distinct tones before Next, so
                    // each frequency's tone has played.
                    WaitForTones(tracksBefore, page + 1);
                    test.View.FindViewById(R.imgBtnNext).PerformClick();
                }

                var audiogram = app.Customers.GetAudiogram(app.Customer.CustomerId, EnumEarSide.Right);
                Assert.Equal((25, 30, 35, 40), (audiogram.Frequency500Hz, audiogram.Frequency1KHz, audiogram.Frequency2KHz, audiogram.Frequency4KHz));
                // All four tones went through a single track.
                var speaker = AudioTrack.Tracks.Skip(tracksBefore).Single();
                // TonesIn returns distinct frequencies in the order heard, so this also checks the
                // order from 500 Hz up to 4 kHz.
                Assert.Equal(new[] { 500, 1000, 2000, 4000 }, TonesIn(speaker.WrittenSamples, speaker.SampleRate));
                Assert.Equal((0f, 1f), (speaker.LeftVolume, speaker.RightVolume)); // the right ear's tones
                // the other ear's test comes next
                Assert.Equal((int)EnumEarSide.Left, app.Screen.Arguments.GetInt("EarSide", -1));
            }
        }

        [Fact]
        public void TheNoiseMeterShowsTheLevelAroundAndALoudLevelBreaksTheTest()
        {
            using (var app = new FittingApp(audiogramExists: false))
            {
                var audio = (AudioManager)Application.Context.GetSystemService(Android.Content.Context.AudioService);
                try
                {
                    app.Resolve<IConfigurationManager>().SetHeadphoneName("Sennheiser HD201");
                    // The headset flag and MediaRecorder.SoundLevel are reset in finally, so later
                    // tests in the collection start with silence and no headset.
                    audio.WiredHeadsetOn = true;
                    app.Tap(R.txtPureTone);
                    // One level serves both checks: it moves the meter and later breaks the test.
                    MediaRecorder.SoundLevel = 8000;
                    var meter = (Android.Graphics.Drawables.ClipDrawable)app.View<ImageView>(R.imgAmbNoise).Drawable;
                    // Polls up to 40 × 50 ms = 2 s for the meter to leave level 0.
                    for (var i = 0; i < 40 && meter.Level == 0; i++)
                    {
                        Thread.Sleep(50);
                    }
                    Assert.NotEqual(0, meter.Level); // the instructions' meter

                    // Five Next taps pass the instructions, after which the test runs under the
                    // raised level.
                    for (var page = 0; page < 5; page++)
                    {
                        app.Tap(R.imgBtnNext);
                    }
                    var text = Application.Context.GetString(Basic.Droid.Resource.String.dialog_takingContructive);
                    // Polls up to 120 × 100 ms = 12 s for a showing dialog whose message is
                    // dialog_takingContructive; the ?. skips dialogs without a tvMessage view.
                    for (var i = 0; i < 120 && !AndroidHost.Dialogs.Any(d => d.IsShowing && d.FindViewById<TextView>(R.tvMessage)?.Text == text); i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.Contains(AndroidHost.Dialogs, d => d.IsShowing && d.FindViewById<TextView>(R.tvMessage)?.Text == text);
                }
                finally
                {
                    MediaRecorder.SoundLevel = 0;
                    audio.WiredHeadsetOn = false;
                }
            }
        }

        [Fact]
        public void ReenteringTheAudiogramShowsTheStoredValues()
        {
            using (var app = new FittingApp())
            {
                SaveRightAudiogram(app);

                app.View<LinearLayout>(R.layoutAudiogram).GetChildAt(0).PerformClick(); // the overview's audiogram

                // Tapping the overview's audiogram opens the reentry screen, filled from the
                // stored right-ear values.
                Assert.IsType<AudiogramReentryFragment>(app.Screen);
                // Each value is shown with a " dB" suffix, in the order 500 Hz, 1 kHz, 2 kHz, 4
                // kHz.
                Assert.Equal(new[] { "40 dB", "45 dB", "50 dB", "55 dB" }, new[] { R.txt_frequency500_hz_val, R.txt_frequency1_k_hz_val,
                    R.txt_frequency2_k_hz_val, R.txt_frequency4_k_hz_val }.Select(id => app.View<TextView>(id).Text));
            }
        }

        [Theory]
        [InlineData(EnumRecommendation.Monaural, typeof(MonauralFittingFragment))]
        [InlineData(EnumRecommendation.Binaural, typeof(BinauralFittingFragment))]
        [InlineData(EnumRecommendation.Recommended, typeof(MonauralFittingFragment))] // fitted (the feedback's end)
        public void ACustomerOpenedFromTheListShowsTheOverviewOfItsRecommendationStatus(EnumRecommendation status, Type overview)
        {
            using (var app = new FittingApp())
            {
                var id = app.Customer.CustomerId;
                // Both ears get flat audiograms, 40 dB right and 60 dB left, and the engine
                // recommends each ear in turn.
                foreach (var (side, dB) in new[] { (EnumEarSide.Right, 40), (EnumEarSide.Left, 60) })
                {
                    app.Customers.SaveAudiogram(new Audiogram
                    {
                        CustomerId = id, EarSide = side, Frequency250Hz = -1, Frequency500Hz = dB, Frequency1KHz = dB,
                        Frequency2KHz = dB, Frequency4KHz = dB, Frequency8KHz = -1
                    });
                    app.Resolve<IRecommendationEngine>().Recommend(id, side);
                }
                var customer = app.Customer;
                // The status is overwritten after the engine has run, so it alone decides which
                // overview opens.
                customer.RecommendationStatus = status;
                customer.CurrentEarSide = EnumEarSide.Right;
                app.Customers.SaveCustomer(customer, false);

                // Reopening from the list is what reads the saved status back.
                app.ReopenFromList();

                Assert.IsType(overview, app.Screen);
                var right = app.Customers.GetRecommendation(id, EnumEarSide.Right).HiName;
                // The monaural overview names the right ear's HI and mold; the binaural one names
                // both ears' HIs and the right ear's mold.
                if (overview == typeof(MonauralFittingFragment))
                {
                    Assert.Equal(right, app.View<TextView>(R.txt_hiSelected).Text);
                    Assert.NotEmpty(app.View<TextView>(R.txt_moldSelected).Text); // the engine's mold, named
                }
                else
                {
                    Assert.Equal(right, app.View<TextView>(R.txt_hi_recommended_name_right).Text);
                    Assert.Equal(app.Customers.GetRecommendation(id, EnumEarSide.Left).HiName, app.View<TextView>(R.txt_hi_recommended_name_left).Text);
                    Assert.NotEmpty(app.View<TextView>(R.txt_mold_recommended_right).Text);
                }
            }
        }

        /// <summary>The frequencies (Hz, to 10 Hz) of the tones in the PCM, in the order they first sound (tones are parted by silence).</summary>
        private static int[] TonesIn(short[] samples, int sampleRate)
        {
            var tones = new System.Collections.Generic.List<int>();
            var start = -1;
            var zeros = 0;
            // The loop runs one index past the end and treats it as a silent sample, which closes
            // a tone still sounding at the end.
            for (var i = 0; i <= samples.Length; i++)
            {
                var silent = i == samples.Length || samples[i] == 0;
                // zeros counts the current run of zero samples; a tone ends only after 100 in a
                // row, so shorter gaps inside a tone do not split it.
                zeros = silent ? zeros + 1 : 0;
                if (!silent && start < 0)
                {
                    start = i;
                }
                if (start >= 0 && (zeros == 100 || i == samples.Length))
                {
                    // end is one past the tone's last non-zero sample: at i with 100 zeros, the
                    // run started at i - 99.
                    var end = i - zeros + 1;
                    // Counts sign changes between neighbouring samples of the tone, with zero
                    // counted as positive.
                    var crossings = Enumerable.Range(start + 1, Math.Max(0, end - start - 1)).Count(k => (samples[k - 1] < 0) != (samples[k] < 0));
                    // Stretches of sampleRate / 100 samples (10 ms) or less are skipped.
                    if (end - start > sampleRate / 100)
                    {
                        // A cycle has two crossings, so crossings / 2 over (end - start) /
                        // sampleRate seconds gives Hz, rounded to 10 Hz; e.g. 200 crossings over
                        // 4410 samples at 44100 Hz give 100 cycles in 0.1 s, which is 1000 Hz.
                        var tone = (int)Math.Round(crossings / 2.0 * sampleRate / (end - start) / 10) * 10;
                        // A frequency heard again is not added twice.
                        if (!tones.Contains(tone))
                        {
                            tones.Add(tone);
                        }
                    }
                    start = -1;
                }
            }
            return tones.ToArray();
        }

        /// <summary>Waits (a while at most) until the speaker has played that many tones (the player writes them as it plays).</summary>
        private static void WaitForTones(int tracksBefore, int count)
        {
            // Sums the distinct tones of each new track for up to 40 × 50 ms = 2 s; on timeout it
            // returns without failing, and the later asserts report the missing tones.
            for (var i = 0; i < 40 && AudioTrack.Tracks.Skip(tracksBefore).Sum(t => TonesIn(t.WrittenSamples, t.SampleRate).Length) < count; i++)
            {
                Thread.Sleep(50);
            }
        }
    }
}
