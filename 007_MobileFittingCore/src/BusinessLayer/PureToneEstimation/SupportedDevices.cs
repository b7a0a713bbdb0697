/*
 * Defines the device and headphone names the app knows and groups them into per-platform and
 * per-application arrays. It answers list and membership queries whose results depend on
 * AppData.ApplicationName. The constants use underscores, while the device arrays hold the same
 * names with spaces, so lists carry spaces and TransmissionCurveRepository turns them back into
 * underscore keys. Headphone names contain no underscores and are used as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class SupportedDevices
	{
		public static readonly string SamsungGalaxyS4 = "Samsung_Galaxy_S4";
		public static readonly string SamsungGalaxyS5 = "Samsung_Galaxy_S5";
		public static readonly string SamsungGalaxyS6 = "Samsung_Galaxy_S6";
		public static readonly string SamsungGalaxyS7 = "Samsung_Galaxy_S7";
		public static readonly string SamsungGalaxyS8 = "Samsung_Galaxy_S8";
		public static readonly string SamsungGalaxyTabA = "Samsung_Galaxy_Tab_A";
		public static readonly string SamsungGalaxyTabCN = "Samsung_Galaxy_Tab_A_10.1_CN";
		public static readonly string SamsungGalaxyTab10 = "Samsung_Galaxy_Tab_A_10.1";
		public static readonly string SamsungGalaxyTabA8 = "Samsung_Galaxy_Tab_A_8.0";
		public static readonly string SamsungGalaxyTabA8CN = "Samsung_Galaxy_Tab_A_8.0_CN";
		public static readonly string SamsungGalaxyTabA8MF = "Samsung_Galaxy_Tab_A_8.0_Inch_(International)";
		public static readonly string SamsungGalaxyTabA8CNMF = "Samsung_Galaxy_Tab_A_8.0_Inch_(Chinese)";
		public static readonly string IPhone5 = "iPhone_5";
		public static readonly string IPhone6 = "iPhone_6";
		public static readonly string IPhone6S = "iPhone_6s";
		public static readonly string IPhone7 = "iPhone_7";
		public static readonly string IPhone7Plus = "iPhone_7_Plus";
		public static readonly string IPadAir2 = "iPad_Air_2";
		public static readonly string IPadPro = "iPad_Pro";
		public static readonly string IPadMini4 = "iPad_Mini_4";
		public static readonly string IPad2017 = "iPad_2017";
		public static readonly string Medtronic = "Medtronic";
		public static readonly string HSennheiser = "Sennheiser HD201";
		public static readonly string HVirFirth = "Vic Firth Stereo Isolation";
		public static readonly string HVirFirthKiosk = "Vic Firth Stereo Isolation SIH1";
		public static readonly string HVirFirth2 = "Vic Firth Stereo Isolation SIH2";
		public static readonly string Other = "Other";
	
		/// <summary>
		/// Besides the phone models, this list also holds the device that Gain and HeadphoneList
		/// special-case, so that device is offered as a phone and accepted as supported.
		/// </summary>
		private readonly string[] _androidPhones = { SamsungGalaxyS4.Replace("_", " "),
			SamsungGalaxyS5.Replace("_", " "),
			SamsungGalaxyS6.Replace("_", " "),
			SamsungGalaxyS7.Replace("_", " "),
			SamsungGalaxyS8.Replace("_", " "),
			Medtronic.Replace("_", " ") };

		private readonly string[] _iosPhones = { IPhone5.Replace("_", " "),
			IPhone6.Replace("_", " "),
			IPhone6S.Replace("_", " "),
			IPhone7.Replace("_", " "),
			IPhone7Plus.Replace("_", " ") };

		/// <summary>
		/// This is the headphone set for MfApps_Basic; _headphonesKiosk serves every other
		/// application.
		/// </summary>
		private readonly string[] _headphones = { HSennheiser, HVirFirth, HVirFirth2};

		private readonly string[] _androidTab = { SamsungGalaxyTabA.Replace("_", " "),
			SamsungGalaxyTabA8MF.Replace("_", " "),
			SamsungGalaxyTabA8CNMF.Replace("_", " ")};

		private readonly string[] _androidTabKiosk = { SamsungGalaxyTabCN.Replace("_", " "), 
			SamsungGalaxyTab10.Replace("_", " "),
			SamsungGalaxyTabA8.Replace("_", " "),
			SamsungGalaxyTabA8CN.Replace("_", " ")};

		private readonly string[] _headphonesKiosk = {HVirFirthKiosk, HVirFirth2};

		private readonly string[] _iosTabs = { IPadAir2.Replace("_", " "),
			IPadPro.Replace("_", " "),
			IPadMini4.Replace("_", " "),
			IPad2017.Replace("_", " ") };

		/// <summary>
		/// Each call builds a new list, so callers may change it. Other is appended in every
		/// handled case. isPhone matters only for MfApps_Basic, and the OpticsApp branch ignores
		/// platform. Any other application value, PhoneApp included, returns null.
		/// </summary>
		public List<string> DevicesList(EnumPlatform platform, bool isPhone, EnumBrand brand = EnumBrand.BriviviaMf)
		{
			List<string> devices = null;
			switch (AppData.ApplicationName)
			{
				case EnumApplication.MfApps_Basic:
					if (platform == EnumPlatform.iOS)
					{
						devices = isPhone ? new List<string>(_iosPhones) : new List<string>(_iosTabs);
					}
					else
					{
						devices = isPhone ? new List<string>(_androidPhones) : new List<string>(_androidTab);
					}
					devices.Add(Other);
					break;
				case EnumApplication.KioskApp:
					if (platform == EnumPlatform.Android)
					{
						devices = new List<string>(_androidTabKiosk);
						devices.Add(Other);
					}
					else
					{
						devices = new List<string>(_iosTabs);
						devices.Add(Other);
					}
					break;
				case EnumApplication.OpticsApp:
					devices = new List<string>(_androidTabKiosk);
					devices.Add(Other);
					break;
			}
			return devices;
		}

		public bool IsSupportedDevice(string key)
		{
			// Underscore keys, such as the constants themselves, are turned into the spaced form
			// the arrays hold, and matching ignores case under the current culture. Other is in no
			// array, so it is never reported as supported.
			var deviceKey = key.Replace("_", " ");
			// MfApps_Basic accepts its own phone and tablet arrays but not the kiosk tablets.
			// Every other application accepts only the kiosk Android tablets and the iOS tablets.
			if (AppData.ApplicationName == EnumApplication.MfApps_Basic)
				return _androidPhones.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
					   _androidTab.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
					   _iosPhones.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
					   _iosTabs.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase));
			return _androidTabKiosk.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase)) ||
					_iosTabs.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase));
		}

		public bool IsSupportedHeadphone(string headphoneKey)
		{
			var deviceKey = headphoneKey.Replace("_", " ");
			// Outside MfApps_Basic only the two kiosk entries match, so the first two basic
			// headphones are rejected there. Inside MfApps_Basic the kiosk-only entry is rejected.
			if (AppData.ApplicationName != EnumApplication.MfApps_Basic)
				return _headphonesKiosk.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase));
			return _headphones.Any(x => x.Equals(deviceKey, StringComparison.CurrentCultureIgnoreCase));
		}

		public List<string> HeadphoneList(string selectedDevice = "")
		{
			List<string> headphones = null;

			switch (AppData.ApplicationName)
			{
				case EnumApplication.MfApps_Basic:
					// This is an exact, case-sensitive match on the special device name, which
					// gets a single fixed headphone and no Other entry. Gain separately
					// substitutes the first headphone constant's offsets for this device.
					if (selectedDevice.Equals(Medtronic))
					{
						headphones = new List<string> { HVirFirth2 };
						break;
					}
					headphones = new List<string>(_headphones);
					headphones.Add(Other);
					break;
				case EnumApplication.PhoneApp:
				case EnumApplication.KioskApp:
				case EnumApplication.OpticsApp:
					// Non-basic applications get only the kiosk headphones, without Other; an
					// unmatched application value returns null.
					headphones = new List<string>(_headphonesKiosk);
					break;
			}
			return headphones;
		}
	}
}
