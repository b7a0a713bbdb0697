/*
 * xUnit makes a fresh class instance for each test. So the constructor starts the Android host,
 * fills the shared static Autofac builder with three registration sets, builds the container and
 * keeps the AudioManager, and Dispose disposes that container. Each test resolves the acoustic
 * device access or the adapter, runs one command through Played, which picks out the single
 * AudioTrack the command made, and compares Decode's bytes with a literal frame.
 * AudioTrack.Tracks, AutofacContainer and the host are static state; the class sits in the Global
 * collection, and xUnit runs the tests of one collection one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acoustic.Core.BusinessLayer.AcousticInterface;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Acoustic.Droid.ApplicationLayer.Bootstrapper;
using Android.App;
using Android.Content;
using Android.Media;
using Autofac;
using Basic.Tests.MobileFittingCore;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Xunit;

namespace Basic.Tests.Acoustic
{
    /// <summary>
    /// Starts a plain Application on the Android stand-in, registers as the app's Bootstrapper does (Foundation,
    /// MobileFitting, then 001's AcousticBootstrapper) and reads the tones that reached the AudioTrack stand-in back
    /// into the bytes they carry.
    /// </summary>
    [Collection("Global")]
    public class AcousticCommandTests : IDisposable
    {
        /// <summary>
        /// Adds nothing to FoundationBootstrapperBase; it only gives the constructor an instance to
        /// call InitializeFoundationLayer and RegisterFoundationClasses on.
        /// </summary>
        private class FoundationBootstrapper : FoundationBootstrapperBase
        {
        }

        /// <summary>
        /// SetRing changes the ring volume and mode here, and the status tests expect the acoustic
        /// adapter's answers to follow these values.
        /// </summary>
        private readonly AudioManager _audioManager;

        public AcousticCommandTests()
        {
            // Must come first, because the foundation configuration below reads
            // AndroidHost.Application.
            AndroidHost.Start(typeof(Application));
            var foundation = new FoundationBootstrapper();
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration
            {
                ApplicationName = EnumApplication.Basic,
                ApplicationContext = AndroidHost.Application
            });
            // The three registration sets go into the one static ContainerBuilder in this order.
            // With Autofac the last registration of a service wins, so acoustic registrations take
            // precedence over earlier ones for the same service.
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            var mobileFitting = new TestMobileFittingBootstrapper();
            mobileFitting.InitializeMobileFitting(EnumApplication.Basic);
            mobileFitting.RegisterMobileFittingClasses(AutofacContainer.ContainerBuilder);
            new AcousticBootstrapper().RegisterAcousticClasses(AutofacContainer.ContainerBuilder);
            AutofacContainer.IoCContainer = AutofacContainer.ContainerBuilder.Build();

            _audioManager = (AudioManager)AppData.ApplicationContext.GetSystemService(Context.AudioService);
        }

        public void Dispose()
        {
            // Runs after every test, since xUnit disposes each test's class instance.
            AutofacContainer.IoCContainer.Dispose();
        }

        [Fact]
        public void FittingCommand_ForLeftAndRightEar_PlaysDifferentToneSequences()
        {
            var deviceAccess = AutofacContainer.IoCContainer.Resolve<IAcousticDeviceAccess>();
            deviceAccess.SaveAcousticPairingAddress(3, 5);

            var left = Played(() => deviceAccess.SendBasicFittingCommand(11, 0, 2, EnumEarSide.Left));
            var right = Played(() => deviceAccess.SendBasicFittingCommand(11, 0, 2, EnumEarSide.Right));

            Assert.NotEmpty(left);
            Assert.NotEqual(left, right);
            // In each expected frame the last byte is the low eight bits of the sum of the others:
            // 0x50+0x02+11+0+2 = 0x5F, and 0x31+0x02+11+0+2 = 0x40. The three arguments appear
            // verbatim in both ears' frames.
            Assert.Equal(new byte[] { 0x50, 0x02, 11, 0, 2, 0x5F }, Decode(left));
            Assert.Equal(new byte[] { 0x31, 0x02, 11, 0, 2, 0x40 }, Decode(right));
        }

        /// <summary>
        /// Only these four points are checked. With the call mode the status is expected to differ
        /// even at the volume that otherwise gives TrueVolume.
        /// </summary>
        [Theory]
        [InlineData(1, Mode.Normal, CommandProcessingStatus.VolumeIsLow)]
        [InlineData(5, Mode.Normal, CommandProcessingStatus.TrueVolume)]
        [InlineData(7, Mode.Normal, CommandProcessingStatus.VolumeIsTooHigh)]
        [InlineData(5, Mode.InCall, CommandProcessingStatus.VolumeIfTakenAway)]
        public void PlayStatus_FollowsRingVolumeAndCall(int ringVolume, Mode mode, CommandProcessingStatus expected)
        {
            SetRing(ringVolume, mode);

            Assert.Equal(expected, AutofacContainer.IoCContainer.Resolve<IAcousticAdapter>().GetPlayStatus());
        }

        [Fact]
        public void PairingRequest_SendsANewAddressTheOtherEarDoesNotHold_ToAddressZero()
        {
            var deviceAccess = AutofacContainer.IoCContainer.Resolve<IAcousticDeviceAccess>();
            deviceAccess.SaveAcousticPairingAddress(7, 0);
            SetRing(1, Mode.Normal);

            Tuple<byte, CommandProcessingStatus> request = null;
            // request is set inside the action so that Played can check that this first request
            // alone made one tone.
            var tone = Played(() => request = deviceAccess.SendPairingRequest(EnumEarSide.Left));
            // A hundred more requests sample the chosen address; their tones are not read.
            var addresses = Enumerable.Range(0, 100).Select(i => deviceAccess.SendPairingRequest(EnumEarSide.Left).Item1).ToList();

            Assert.Equal(CommandProcessingStatus.VolumeIsLow, request.Item2);
            // The chosen address is the third byte, and the last is the low eight bits of
            // 0x00+0x01+address.
            Assert.Equal(new byte[] { 0x00, 0x01, request.Item1, (byte)(0x01 + request.Item1) }, Decode(tone));
            Assert.All(addresses, address => Assert.InRange(address, (byte)1, (byte)15));
            Assert.DoesNotContain((byte)7, addresses);
        }

        [Theory]
        [InlineData("reset, cluster kept", new byte[] { 0x31, 0x03, 11, 0, 0xFF, 0x3E })]
        [InlineData("reset with equalizer", new byte[] { 0x50, 0x04, 11, 0, 1, 0, 0, 0, 0, 0x60 })]
        [InlineData("equalizer", new byte[] { 0x50, 0x07, 0xFD, 9, 0, 0xF7, 0x54 })]
        public void Commands_AreFramedForTheEarsAddress(string command, byte[] expectedFrame)
        {
            var deviceAccess = AutofacContainer.IoCContainer.Resolve<IAcousticDeviceAccess>();
            deviceAccess.SaveAcousticPairingAddress(3, 5);
            var flat = new Dictionary<EnumFourBandEqualizer, int>
            {
                { EnumFourBandEqualizer.Band1Gain, 0 }, { EnumFourBandEqualizer.Band2Gain, 0 },
                { EnumFourBandEqualizer.Band3Gain, 0 }, { EnumFourBandEqualizer.Band4Gain, 0 }
            };
            // The bands are inserted Band4 first, but the expected equalizer frame carries Band1
            // to Band4 as signed bytes: -3 as 0xFD, then 9, then 0, then -9 as 0xF7.
            var bands = new Dictionary<EnumFourBandEqualizer, int>
            {
                { EnumFourBandEqualizer.Band4, -9 }, { EnumFourBandEqualizer.Band3, 0 },
                { EnumFourBandEqualizer.Band2, 9 }, { EnumFourBandEqualizer.Band1, -3 }
            };

            var tone = Played(() =>
            {
                // Attribute data cannot hold a delegate, so the case name picks the call; any
                // other name runs the equalizer command.
                switch (command)
                {
                    case "reset, cluster kept":
                        deviceAccess.SendBasicResetCommand(11, 0, -2, null, EnumEarSide.Right);
                        break;
                    case "reset with equalizer":
                        deviceAccess.SendBasicResetCommand(11, 0, 1, flat, EnumEarSide.Left);
                        break;
                    default:
                        deviceAccess.SendFourBandEqualizerCommand(bands, EnumEarSide.Left);
                        break;
                }
            });

            Assert.Equal(expectedFrame, Decode(tone));
        }

        private void SetRing(int volume, Mode mode)
        {
            // Flags 0 asks Android for no volume UI and no sound.
            _audioManager.SetStreamVolume(Stream.Ring, volume, 0);
            _audioManager.Mode = mode;
        }

        /// <summary>
        /// The PCM written to the one AudioTrack the action made.
        /// </summary>
        private static byte[] Played(Action action)
        {
            // Tracks is a static list kept across tests, so only entries added after this count
            // belong to the action. Assert.Single fails on none or on several.
            var before = AudioTrack.Tracks.Count;
            action();
            var track = Assert.Single(AudioTrack.Tracks.Skip(before));
            // Tones are expected on the ring stream, the one SetRing adjusts.
            Assert.Equal(Stream.Ring, track.StreamType);
            return track.Written;
        }

        /// <summary>The bytes the tones carry, read back as the host's speaker reads them.</summary>
        internal static byte[] Decode(byte[] pcm)
        {
            // Internal, so other classes in the test assembly can decode tones the same way.
            return AndroidHostExample.Speaker.Frame(pcm);
        }
    }
}
