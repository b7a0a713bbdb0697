/*
 * Runs one scripted session against the mock hearing aids and prints each result. It starts a
 * container over a freshly deleted database, sets the mock's state, pairs, and reads names,
 * addresses, programs, battery and streaming volume. It then sends a volume and a program change,
 * runs the Fb4H operations and finally unpairs. Every asynchronous call is blocked on with Result
 * or Wait, so the steps run strictly one after another on the main thread.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DeviceAccess;
using BluetoothLE.Core.BusinessLayer.Fb4H;
using BluetoothLE.Core.BusinessLayer.PairingManager;
using BluetoothLE.Core.DeviceMock.Manager;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;

namespace BleDemo
{
    /// <summary>
    /// Pairs the mock hearing aids and runs BluetoothLE.Core's jobs on them, printing what comes back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BleDemo");
            Directory.CreateDirectory(folder);
            // Deleting the file makes each run start from an empty database. File.Delete does
            // nothing when the file is missing, and the folder exists because of the line above.
            File.Delete(Path.Combine(folder, "ble.db"));
            IContainer container = DemoHost.Start(Path.Combine(folder, "ble.db"), Path.Combine(folder, "ble.log"));
            var configuration = container.Resolve<IFoundationConfigurationManager>();
            // This is set on the configuration manager after the container is built, so it applies
            // to what runs from here on and not to the start-up inside DemoHost.Start.
            configuration.AppBrand = EnumBrand.Torronix;

            // The state of the mock hearing aids (what the device mock's UI would set).
            var mockDataManager = container.Resolve<IMockDataManager>();
            // The values below are assigned after LoadMockData, on the data it loaded. For
            // example, the right battery then reads 57 and the current program reads 2.
            mockDataManager.LoadMockData();
            mockDataManager.MockData.ActiveProgramInfo.CurrentProgram = 2;
            mockDataManager.MockData.ActiveProgramInfo.CurrentVCPosition = 9;
            mockDataManager.MockData.ActiveProgramInfo.BatteryStatus = 5;
            mockDataManager.MockData.BatteryRight = 57;

            // Pair is blocked on with Result. PairedHis is resolved afterwards, and its LeftHi and
            // RightHi may still be null, hence the null-conditional reads below.
            EnumBlePairingStatus status = container.Resolve<IBlePairingManager>().Pair().Result;
            var pairedHis = container.Resolve<PairedHis>();
            Console.WriteLine("Pairing: " + status);
            Console.WriteLine("Left HI:  " + pairedHis.LeftHi?.Name + " " + pairedHis.LeftHi?.Id);
            Console.WriteLine("Right HI: " + pairedHis.RightHi?.Name + " " + pairedHis.RightHi?.Id);
            Console.WriteLine("Paired side: " + configuration.PairedHiSide + ", acoustic addresses left/right: "
                              + configuration.AcousticAddressLeft + "/" + configuration.AcousticAddressRight);
            Console.WriteLine("Programs from the config file: " + container.Resolve<IProgramManager>().GetPrograms().Count);

            var activeProgramInfo = container.Resolve<IActiveProgramInfoManager>().ReadActiveProgramInfo().Result;
            // Entries whose value is null are skipped, so a side that returned nothing prints no
            // line. Arc may also be null, which prints an empty address.
            foreach (var side in activeProgramInfo.Where(entry => entry.Value != null))
            {
                Console.WriteLine("Active program info " + Side(side.Key) + ": program " + side.Value.UserControl.CurrentProgram
                                  + ", volume " + side.Value.UserControl.CurrentVcPosition
                                  + ", battery index " + side.Value.PowerManagement.BatteryStatus
                                  + ", ARC address " + side.Value.Arc?.ArcAddress);
            }

            var battery = container.Resolve<IBatteryStatusManager>().ReadBatteryStatus().Result;
            Console.WriteLine("Battery: " + string.Join(", ", battery.Select(entry => Side(entry.Key) + " " + entry.Value + " %")));

            var obleVolume = container.Resolve<IObleVolumeManager>();
            Console.WriteLine("Streaming volume before: " + obleVolume.ReadObleVolume().Result);
            // The send is not waited on. The half-second sleep gives it time before the volume is
            // read back, so the second read can show 12.
            obleVolume.SendObleVolumeCommand(12);
            System.Threading.Thread.Sleep(500);
            Console.WriteLine("Streaming volume after setting 12: " + obleVolume.ReadObleVolume().Result);

            var activeProgramInfoManager = container.Resolve<IActiveProgramInfoManager>();
            // Program 1 is sent with the sound indicator off, again followed by a sleep before the
            // read. Below, both sides are looked up by key with no null filter.
            container.Resolve<IBleDeviceAccess>().SendProgramCommand(1, SoundIndicator.SoundIndicatorOff);
            System.Threading.Thread.Sleep(500);
            var programs = activeProgramInfoManager.ReadActiveProgramInfo().Result;
            Console.WriteLine("Program after changing to 1: left " + programs[EnumEarSide.Left].UserControl.CurrentProgram
                              + ", right " + programs[EnumEarSide.Right].UserControl.CurrentProgram);

            container.Resolve<IFb4HManager>().StartFb4HOperations().Wait();
            // The summary is looked up by the current date in MMddyyyy form, eight digits for
            // month, day and year. So it finds only data recorded under the day the demo runs.
            Fb4HSummary summary = container.Resolve<IFb4HDataManager>().GetFb4HSummary(DateTime.Now.ToString("MMddyyyy"));
            Console.WriteLine("Fb4H summary of " + summary.Date + ": usage " + summary.UsageTimeCounter + " min, average "
                              + summary.AveragedB + " dB, maximum " + summary.MaximumdB + " dB, low/moderate/high "
                              + summary.Low + "/" + summary.Moderate + "/" + summary.High + " %");

            container.Resolve<IBlePairingManager>().Unpair().Wait();
            // pairedHis is the object resolved right after Pair, so this shows whether Unpair
            // cleared the sides of that same object.
            Console.WriteLine("Unpaired: left " + (pairedHis.LeftHi == null) + ", right " + (pairedHis.RightHi == null));
        }

        private static string Side(EnumEarSide earSide)
        {
            // Any side other than Left prints as right.
            return earSide == EnumEarSide.Left ? "left" : "right";
        }
    }
}
