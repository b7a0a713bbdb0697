using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Permission;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Droid.ApplicationLayer.Bootstrapper;
using Xunit;

namespace Basic.Tests.Droid
{
    /// <summary>
    /// Resolves 008's classes through the registrations of 008's MobileFittingBootstrapper, as 006's Bootstrapper starts it.
    /// </summary>
    [Collection("Global")]
    public class MobileFittingDroidTests
    {
        private const int ToneSamples = 22050; // 0.5 s at 44.1 kHz
        /// <summary>
        /// 0.25 s at 44.1 kHz, half a tone's length.
        /// </summary>
        private const int PauseSamples = 11025;

        private readonly IContainer _container;

        /// <summary>
        /// The built container is read back from AutofacContainer.IoCContainer, where
        /// GetAutofacIContainer leaves it.
        /// </summary>
        public MobileFittingDroidTests()
        {
            var bootstrapper = new MobileFittingBootstrapper();
            bootstrapper.InitializeMobileFitting(EnumApplication.Basic);
            var builder = new ContainerBuilder();
            bootstrapper.RegisterMobileFittingClasses(builder);
            bootstrapper.GetAutofacIContainer(builder.Build());
            _container = AutofacContainer.IoCContainer;
        }

        /// <summary>
        /// An activity that has not been granted the permission yet and hands the user's answer to the permission
        /// manager, as 006's activities do (the stand-in grants; the user here answers Answer to each permission).
        /// </summary>
        private class AskingActivity : Activity
        {
            public IPermissionManager PermissionManager;
            public Permission Answer;
            public Permission[] Answers; // one answer a permission, where they differ

            /// <summary>
            /// Every permission reports as not granted, so asking always goes through the request
            /// and its result.
            /// </summary>
            public override Permission CheckSelfPermission(string permission) => Permission.Denied;

            public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
            {
                // Answers, when set, replaces the results one for one; otherwise every result
                // becomes Answer. The results are boxed because the manager takes object values.
                var grantResultsArray = (Answers ?? grantResults.Select(result => Answer)).Select(result => (object)result).ToArray();
                PermissionManager.OnRequestPermissionsResult((EnumPermission)requestCode, permissions, grantResultsArray);
            }
        }

        /// <summary>
        /// Tracks are counted before InitializePlayer so that the one new music-stream track can be
        /// picked out. Single fails if the player made none or more than one.
        /// </summary>
        private (IPureTonePlayer, AudioTrack) Player(string device)
        {
            var made = AudioTrack.Tracks.Count;
            var player = _container.Resolve<IPureTonePlayer>();
            player.InitializePlayer(device, SupportedDevices.HSennheiser);
            return (player, AudioTrack.Tracks.Skip(made).Single(t => t.StreamType == Stream.Music));
        }

        [Fact]
        public void PureTone_TheCalibratedToneReachesTheSpeaker()
        {
            var (player, track) = Player(SupportedDevices.SamsungGalaxyS7);

            player.Play(70, EnumFrequency.Freq1KHz, EnumEarSide.Right);

            // Six tones, each followed by a pause.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Six tones with their pauses are 6 * 33075 = 198450 samples, 4.5 s of audio, so the
            // wait allows up to 10 s.
            while (track.WrittenSamples.Length < 6 * (ToneSamples + PauseSamples) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(10);
            }
            var samples = track.WrittenSamples;
            Assert.Equal(6 * (ToneSamples + PauseSamples), samples.Length);
            var tone = samples.Take(ToneSamples).ToArray();
            // (70 + 8 - 17.665) / 8.6987 is about 6.936, so the peak is about 1028 and must fall
            // between about 1026 and 1028.
            var amplitude = Math.Pow(2.718, (70 + 8 - 17.665) / 8.6987); // 70 dB HL + 8 dB SPL-to-HL at 1 kHz on the S7 curve
            Assert.InRange(tone.Max(), amplitude - 2, amplitude); // the samples fall next to the peaks
            // This counts rising zero crossings. A tone starting at zero has no earlier sample for
            // its first crossing, so 499 is accepted.
            Assert.InRange(tone.Skip(1).Where((s, i) => tone[i] < 0 && s >= 0).Count(), 499, 500); // 1 kHz: 500 periods
            Assert.All(samples.Skip(ToneSamples).Take(PauseSamples), s => Assert.Equal(0, s));
            Assert.Equal(tone, samples.Skip(ToneSamples + PauseSamples).Take(ToneSamples));
            // (left, right) volumes for the right ear.
            Assert.Equal((0f, 1f), (track.LeftVolume, track.RightVolume));
        }

        [Fact]
        public void PureTone_PlayedRightAfterAStop_ReachesTheSpeaker()
        {
            var (player, track) = Player(SupportedDevices.SamsungGalaxyS7);

            // The first tone is still being played (a device's Write takes the tone's time) when it is stopped and the next asked for.
            var playing = new ManualResetEventSlim();
            // Only the first OnStart signals and then holds the player for 200 ms, so the stop and
            // the second Play arrive while the first tone is still playing.
            player.OnStart += () => { if (!playing.IsSet) { playing.Set(); Thread.Sleep(200); } };
            player.Play(40, EnumFrequency.Freq500Hz, EnumEarSide.Right);
            Assert.True(playing.Wait(5000));
            player.StopPlayerTask();
            player.Play(70, EnumFrequency.Freq1KHz, EnumEarSide.Right);

            var amplitude = Math.Pow(2.718, (70 + 8 - 17.665) / 8.6987); // the second tone's, far above the first's
            // DefaultIfEmpty makes Max give 0 before anything is written, instead of throwing.
            short Loudest() => track.WrittenSamples.DefaultIfEmpty().Max();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (Loudest() < amplitude - 2 && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(10);
            }
            Assert.InRange(Loudest(), amplitude - 2, amplitude);
        }

        /// <summary>
        /// Volumes are (left, right). One device has its channels swapped, so the same ear side
        /// gives the opposite pair.
        /// </summary>
        [Theory]
        [InlineData("Samsung Galaxy S7", EnumEarSide.Left, 1f, 0f)]
        [InlineData("Medtronic", EnumEarSide.Right, 1f, 0f)] // the Medtronic's channels are the other way round
        [InlineData("Medtronic", EnumEarSide.Left, 0f, 1f)]
        public void PureTone_GoesToTheEarSide(string device, EnumEarSide earSide, float left, float right)
        {
            var (player, track) = Player(device);

            player.Play(40, EnumFrequency.Freq500Hz, earSide);
            player.StopPlayerTask();

            Assert.Equal((left, right), (track.LeftVolume, track.RightVolume));
        }

        /// <summary>
        /// The result is checked right after AskPermission returns, so the callback must already
        /// have run; a null result fails both cases.
        /// </summary>
        [Theory]
        [InlineData(Permission.Granted, true)]
        [InlineData(Permission.Denied, false)]
        public void Permission_ARequestEndsInItsCallback(Permission answer, bool expected)
        {
            var permissionManager = _container.Resolve<IPermissionManager>();
            var activity = new AskingActivity { PermissionManager = permissionManager, Answer = answer };
            bool? granted = null;

            permissionManager.AskPermission(EnumPermission.Storage, (sender, b) => granted = b, activity);

            Assert.Equal(expected, granted);
        }

        /// <summary>
        /// A group counts as granted only when every result in it is Granted; one Denied out of two
        /// makes the whole answer false.
        /// </summary>
        [Fact]
        public void Permission_OneDeniedPermissionOfTheGroupIsNotGranted()
        {
            var permissionManager = _container.Resolve<IPermissionManager>();
            var activity = new AskingActivity { PermissionManager = permissionManager, Answers = new[] { Permission.Denied, Permission.Granted } };
            bool? granted = null;

            permissionManager.AskPermission(EnumPermission.Storage, (sender, b) => granted = b, activity);

            Assert.False(granted);
        }
    }
}
