/*
 * Each test starts the demo host's container with its database, log and device storage in a
 * per-test temp folder. It loads the mock HI data and overrides some of its values, pairs both
 * HIs, then drives one manager and reads the result back. The managers covered are programs,
 * config file, active program info, battery, streaming volume, Fb4H and unpairing. The environment
 * variable and the static firmware version are process-wide. They are set in StartAndPair and
 * restored in Dispose, and the Global collection keeps these tests from running in parallel with
 * the other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Autofac;
using BleDemo;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.Fb4H;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using BluetoothLE.Core.DeviceMock.Manager;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Xunit;

namespace Basic.Tests.BluetoothLE
{
    /// <summary>
    /// BluetoothLE.Core's jobs through the registrations of its bootstrapper, against the project's device mock, on the
    /// Android stand-in with the device's storage in a temp folder.
    /// </summary>
    [Collection("Global")]
    public class BleJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BleJobTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the variable back.
        /// </summary>
        private readonly string _androidHome = Environment.GetEnvironmentVariable(AndroidHost.HomeVariable);
        private IContainer _container;

        /// <summary>
        /// The order matters: the device home must point into the folder before the host starts,
        /// and the mock data is loaded and edited before Pair. This makes the HIs answer with these
        /// values. The pairing status is read by blocking on the task.
        /// </summary>
        private EnumBlePairingStatus StartAndPair(string firmwareVersion)
        {
            Directory.CreateDirectory(_folder);
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, Path.Combine(_folder, "device"));
            // Reset here and in Dispose so a firmware version from a previous test does not carry
            // over.
            HiInformation.FirmwareVersion = "5.0";
            _container = DemoHost.Start(Path.Combine(_folder, "ble.db"), Path.Combine(_folder, "ble.log"));
            _container.Resolve<IFoundationConfigurationManager>().AppBrand = EnumBrand.Torronix;
            var mockDataManager = _container.Resolve<IMockDataManager>();
            // The edits that follow change the loaded data; the tests below read 3, 11, 6 and 41
            // back from the HIs.
            mockDataManager.LoadMockData();
            mockDataManager.MockData.FirmwareVersion = firmwareVersion;
            mockDataManager.MockData.ActiveProgramInfo.CurrentProgram = 3;
            mockDataManager.MockData.ActiveProgramInfo.CurrentVCPosition = 11;
            mockDataManager.MockData.ActiveProgramInfo.IntelliZoom = 6;
            // Read back as 50 by the battery test, rounded up to the next ten.
            mockDataManager.MockData.BatteryLeft = 41;
            return _container.Resolve<IBlePairingManager>().Pair().Result;
        }

        public void Dispose()
        {
            // After pairing the bonding service asks for bonded devices (1 s later), which starts the 2 s active
            // program info timer; let the request go out before the container goes (003's timer fires once, unheard).
            Thread.Sleep(1200);
            // The container is null if a test failed before StartAndPair assigned it.
            _container?.Dispose();
            Environment.SetEnvironmentVariable(AndroidHost.HomeVariable, _androidHome);
            HiInformation.FirmwareVersion = "5.0";
        }

        [Theory]
        [InlineData("5.0")]
        [InlineData("6.2")]
        public void PairingBothMockHisReadsFirmwareConfigFileAndActiveProgramInfo(string firmwareVersion)
        {
            Assert.Equal(EnumBlePairingStatus.PairingSuccess, StartAndPair(firmwareVersion));

            var pairedHis = _container.Resolve<PairedHis>();
            Assert.Equal("ZENON_LEFT", pairedHis.LeftHi.Name);
            Assert.Equal("ZENON_RIGHT", pairedHis.RightHi.Name);
            // The reported revision follows the firmware version written into the mock data, for
            // both theory cases.
            Assert.Equal(firmwareVersion, _container.Resolve<IDeviceInformationManager>().FirmwareRevision);
            var configuration = _container.Resolve<IFoundationConfigurationManager>();
            Assert.Equal(EnumEarSide.Both, configuration.PairedHiSide);
            Assert.NotEqual(configuration.AcousticAddressLeft, configuration.AcousticAddressRight);
            Assert.Equal(4, _container.Resolve<IProgramManager>().GetPrograms().Count);
            Assert.Equal(0x5A3C1E, _container.Resolve<IConfigFileManager>().GetConfigFile().CrcRight);

            // The result is keyed by ear side; program 3 and VC 11 are read from the right HI,
            // IntelliZoom 6 from the left.
            var activeProgramInfo = _container.Resolve<IActiveProgramInfoManager>().ReadActiveProgramInfo().Result;
            Assert.Equal(3, activeProgramInfo[EnumEarSide.Right].UserControl.CurrentProgram);
            Assert.Equal(11, activeProgramInfo[EnumEarSide.Right].UserControl.CurrentVcPosition);
            Assert.Equal(6, activeProgramInfo[EnumEarSide.Left].UserControl.IntelliZoom);
        }

        [Fact]
        public void BatteryLevelIsReadPerSideAndRoundedUpToTens()
        {
            StartAndPair("6.2");

            // Trace: the left battery was set to 41 and is expected as 50.
            Dictionary<EnumEarSide, int> battery = _container.Resolve<IBatteryStatusManager>().ReadBatteryStatus().Result;

            Assert.Equal(50, battery[EnumEarSide.Left]);
            Assert.Equal(100, battery[EnumEarSide.Right]);
        }

        [Fact]
        public void StreamingVolumeIsSetAndReadBack()
        {
            StartAndPair("6.2");
            var obleVolume = _container.Resolve<IObleVolumeManager>();

            // The command is not awaited, so the loop below polls up to 50 times at 20 ms (about
            // one second) until 12 is read.
            obleVolume.SendObleVolumeCommand(12);

            // Starts below any real volume so the loop runs at least once.
            int volume = -1;
            for (int i = 0; i < 50 && volume != 12; i++)
            {
                Thread.Sleep(20);
                volume = obleVolume.ReadObleVolume().Result;
            }
            Assert.Equal(12, volume);
        }

        [Theory]
        [InlineData("5.0")]
        [InlineData("6.2")]
        public void ProgramChangeReachesBothHisAndIsReadBackThroughActiveProgramInfo(string firmwareVersion)
        {
            StartAndPair(firmwareVersion);
            var activeProgramInfoManager = _container.Resolve<IActiveProgramInfoManager>();
            // Each call reads the whole active program info again.
            int Program(EnumEarSide side) => activeProgramInfoManager.ReadActiveProgramInfo().Result[side].UserControl.CurrentProgram;

            _container.Resolve<IBleDeviceAccess>().SendProgramCommand(1, SoundIndicator.SoundIndicatorOff);

            // Polls both sides until both report program 1, or gives up after 50 rounds.
            for (int i = 0; i < 50 && (Program(EnumEarSide.Left) != 1 || Program(EnumEarSide.Right) != 1); i++)
            {
                Thread.Sleep(20);
            }
            Assert.Equal(1, Program(EnumEarSide.Left));
            Assert.Equal(1, Program(EnumEarSide.Right));
        }

        [Fact]
        public void Fb4HDataIsFetchedFromTheMockStoredAndSummarised()
        {
            StartAndPair("6.2");
            // Kept to compare against what the Fb4H manager stores.
            var fb4H = _container.Resolve<IMockDataManager>().MockData.Fb4H;

            _container.Resolve<IFb4HManager>().StartFb4HOperations().Wait();

            var fb4HDataManager = _container.Resolve<IFb4HDataManager>();
            // Summaries are keyed by an MMddyyyy date string, the same form as "03012024" below.
            string today = DateTime.Now.ToString("MMddyyyy");
            Fb4HSummary summary = fb4HDataManager.GetFb4HSummary(today);
            Assert.Equal(fb4H.LevelMean, summary.AveragedB);
            Assert.Equal(fb4H.LevelMax, summary.MaximumdB);
            Assert.Equal((int)fb4H.OperationTime, fb4HDataManager.GetFb4HCalculationDetails(today).LastKnownOpTimer);
        }

        [Fact]
        public void Fb4HSummaryIsStoredInTheEncryptedDatabase()
        {
            StartAndPair("6.2");
            var fb4HDataManager = _container.Resolve<IFb4HDataManager>();

            fb4HDataManager.SaveFb4HSummary(new Fb4HSummary { Date = "03012024", AveragedB = 55, MaximumdB = 80 });
            Fb4HSummary summary = fb4HDataManager.GetFb4HSummary("03012024");
            summary.AveragedB = 60;
            // The second save has the same date; Single below shows it updated the stored summary
            // instead of adding one.
            fb4HDataManager.SaveFb4HSummary(summary);

            IList<Fb4HSummary> summaries = fb4HDataManager.GetAllFb4HSummary();
            Assert.Single(summaries);
            Assert.Equal(60, fb4HDataManager.GetFb4HSummary("03012024").AveragedB);
        }

        [Fact]
        public void UnpairDisconnectsBothHis()
        {
            StartAndPair("6.2");

            // Blocks until unpairing finishes, then both paired HI slots must be empty.
            _container.Resolve<IBlePairingManager>().Unpair().Wait();

            var pairedHis = _container.Resolve<PairedHis>();
            Assert.Null(pairedHis.LeftHi);
            Assert.Null(pairedHis.RightHi);
        }
    }
}
