/*
 * Checks the pure-tone chain. A hearing level plus the 1 kHz SPL-to-HL correction becomes an
 * amplitude through the transmission curve for a device and headphone. ToneByteArrayGenerator
 * builds arrays of short samples. The file also checks which devices, headphones and countries
 * SupportedDevices and SupportedCountries offer per app, platform and brand. Every test starts its
 * own container from TestMobileFittingBootstrapper.
 */
using System;
using System.Linq;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using MobileFitting.Core.BusinessLayer.Utilities;
using Xunit;

namespace Basic.Tests.MobileFittingCore
{
    [Collection("Global")]
    public class PureToneTests
    {
        private static double Amplitude(IContainer container, int decibel, string device, string headphone)
        {
            // As 008's PureTonePlayer.Play does: dB HL plus the SPL-to-HL correction, then the device curve.
            var dB = decibel + SplToHlCorrectionValues.GetCorrectionValue(EnumFrequency.Freq1KHz);
            // The result is a plain double, which the callers compare to four decimal places.
            return container.Resolve<CreateTransmissionCurve>().GetTransmissionCurveAmplitude(EnumFrequency.Freq1KHz, dB, device, headphone);
        }

        [Fact]
        public void PureTone_AmplitudeAndToneSamples()
        {
            var container = TestMobileFittingBootstrapper.Start(EnumApplication.Basic);

            var amplitude = Amplitude(container, 40, SupportedDevices.SamsungGalaxyS7, SupportedDevices.HSennheiser);
            // The first argument sets the peak: once the ramp is over, the samples reach between
            // 9990 and 10000.
            var tone = container.Resolve<ToneByteArrayGenerator>().PureToneByeArray(10000, 1000);

            Assert.Equal(32.6858, amplitude, 4); // 2.718 ^ ((40 + 8 - 17.665) / 8.6987)
            Assert.Equal(22050, tone.Length); // 0.5 s at 44.1 kHz
            // 25 ms at 44.1 kHz is 1102.5 samples, so the window starts at 1103 and covers 19845
            // samples, leaving the last 1102 for the fade-out.
            Assert.InRange(tone.Skip(1103).Take(19845).Max(), (short)9990, (short)10000); // full amplitude after the 25 ms ramp
            // The first 50 samples and the last 50, from 22000 to 22049, stay under 100 in size,
            // so the tone fades in and out instead of starting at full level.
            Assert.True(tone.Take(50).All(s => Math.Abs((int)s) < 100) && tone.Skip(22000).All(s => Math.Abs((int)s) < 100));
            // EmptyByeArray gives silence: every sample is zero.
            Assert.All(container.Resolve<ToneByteArrayGenerator>().EmptyByeArray(8), s => Assert.Equal(0, s));
        }

        [Theory]
        [InlineData(40, "Medtronic", "Vic Firth Stereo Isolation SIH2", 44.6680)] // Medtronic always takes the Sennheiser offsets
        [InlineData(40, "Samsung Galaxy S7", "Vic Firth Stereo Isolation SIH2", 10.2366)] // SIH2: -10.1 dB at 1 kHz
        [InlineData(40, "Unknown tablet", null, 45.8047)] // unknown device and headphone: the "Other" curve
        [InlineData(200, "Samsung_Galaxy_S7", "Sennheiser HD201", 32767)] // capped at the 16-bit maximum
        public void Amplitude_ByDeviceAndHeadphone(int decibel, string device, string headphone, double expected)
        {
            var container = TestMobileFittingBootstrapper.Start(EnumApplication.Basic);

            Assert.Equal(expected, Amplitude(container, decibel, device, headphone), 4);
        }

        [Fact]
        public void SupportedDevices_ForTheBasicApp()
        {
            var devices = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<SupportedDevices>();

            // Both platform lists end with "Other".
            Assert.Equal(new[] { "Samsung Galaxy S4", "Samsung Galaxy S5", "Samsung Galaxy S6", "Samsung Galaxy S7", "Samsung Galaxy S8", "Medtronic", "Other" },
                devices.DevicesList(EnumPlatform.Android, true));
            Assert.Equal(new[] { "iPad Air 2", "iPad Pro", "iPad Mini 4", "iPad 2017", "Other" }, devices.DevicesList(EnumPlatform.iOS, false));
            Assert.Equal(new[] { SupportedDevices.HSennheiser, SupportedDevices.HVirFirth, SupportedDevices.HVirFirth2, "Other" }, devices.HeadphoneList());
            // Given a device, HeadphoneList narrows to the headphones allowed with it, here a
            // single one.
            Assert.Equal(new[] { SupportedDevices.HVirFirth2 }, devices.HeadphoneList(SupportedDevices.Medtronic));
            Assert.True(devices.IsSupportedDevice(SupportedDevices.SamsungGalaxyTabA8MF));
            // The Basic app refuses the kiosk tablet and the kiosk headphone, which the kiosk and
            // phone apps accept in the next test.
            Assert.False(devices.IsSupportedDevice(SupportedDevices.SamsungGalaxyTab10)); // a kiosk tablet
            Assert.False(devices.IsSupportedHeadphone(SupportedDevices.HVirFirthKiosk));
        }

        [Theory]
        [InlineData(EnumApplication.KioskApp)]
        [InlineData(EnumApplication.PhoneApp)]
        public void SupportedDevices_OtherAppsTakeKioskHeadphones(EnumApplication app)
        {
            var devices = TestMobileFittingBootstrapper.Start(app).Resolve<SupportedDevices>();

            // The kiosk and phone apps share one headphone list with no "Other" entry, and they
            // refuse the first headphone of the Basic list.
            Assert.Equal(new[] { SupportedDevices.HVirFirthKiosk, SupportedDevices.HVirFirth2 }, devices.HeadphoneList());
            Assert.True(devices.IsSupportedDevice(SupportedDevices.SamsungGalaxyTab10));
            Assert.False(devices.IsSupportedHeadphone(SupportedDevices.HSennheiser));
        }

        [Fact]
        public void SupportedCountries_PerBrand()
        {
            var countries = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<SupportedCountries>();

            var brivivia = countries.SortedList(EnumApplication.Basic, EnumBrand.BriviviaMf);
            var torronix = countries.SortedList(EnumApplication.Basic, EnumBrand.TorronixMf);

            // The list must already be in sorted order.
            Assert.Equal(brivivia.OrderBy(c => c).ToList(), brivivia);
            Assert.Equal(("Albania", "Zzzzz", 78), (brivivia.First(), brivivia.Last(), brivivia.Count));
            // The second brand's list is the first one plus one country, re-sorted. Three other
            // brands map onto one of these two lists, the kiosk app gets two countries and the
            // Test brand none.
            Assert.Equal(brivivia.Append("Brazil").OrderBy(c => c), torronix);
            Assert.Equal(torronix, countries.SortedList(EnumApplication.Basic, EnumBrand.SiemensVibe));
            Assert.Equal(new[] { "China", "Zzzzz" }, countries.SortedList(EnumApplication.KioskApp, EnumBrand.BriviviaMf));
            Assert.Equal(brivivia, countries.SortedList(EnumApplication.Basic, EnumBrand.Belmerex));
            Assert.Equal(torronix, countries.SortedList(EnumApplication.Basic, EnumBrand.VIBE));
            Assert.Empty(countries.SortedList(EnumApplication.Basic, EnumBrand.Test));
            // The default country depends on the app, not the brand.
            Assert.Equal(("Zzzzz", "China"), (countries.DefaultCountry(EnumApplication.Basic), countries.DefaultCountry(EnumApplication.KioskApp)));
            // GetVibeSupportedContries has 18 entries and starts with Bangladesh.
            Assert.Equal(18, countries.GetVibeSupportedContries().Count);
            Assert.Equal("Bangladesh", countries.GetVibeSupportedContries().First());
        }
    }
}
