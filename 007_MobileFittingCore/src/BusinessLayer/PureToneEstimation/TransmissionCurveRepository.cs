/*
 * Keeps per-device curve coefficients and per-headphone offsets as JSON strings in two
 * dictionaries filled by the constructor. It hands the raw strings to GainCalculator, which parses
 * them into Curves and Offsets. Device keys use the underscore form of the SupportedDevices
 * constants, and headphone keys use their spaced names. Lookups never fail: unknown, null or empty
 * names fall back to DeviceOther or HeadPhoneOther.
 */
using System;
using System.Collections.Generic;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class TransmissionCurveRepository
	{
		/// <summary>
		/// Both dictionaries use the default ordinal, case-sensitive comparer, so a name that
		/// differs only in case misses and gets the fallback.
		/// </summary>
		private readonly IDictionary<string, string> _transmissionCurveDict = new Dictionary<string, string>();
		private readonly IDictionary<string, string> _headphoneOffsetDict = new Dictionary<string, string>();

		/// <summary>
		/// Each curve string holds an A and B pair for each of the four frequencies. The property
		/// names must match Curves and Constants for JsonConvert to fill them. A missing frequency
		/// leaves that Constants null, which makes Gain return -1 for it.
		/// </summary>
		private readonly string AndroidPhones = "{\"Freq500Hz\": {\"A\":12.159, \"B\":8.6223},\"Freq1KHz\": {\"A\":14.807, \"B\":8.6784}, \"Freq2KHz\": {\"A\":18.357, \"B\":8.6999}, \"Freq4KHz\": {\"A\":19.677, \"B\":8.7018}}";
		private readonly string AndroidTabs = "{\"Freq500Hz\": {\"A\":13.468, \"B\":8.6752},\"Freq1KHz\": {\"A\":18.37, \"B\":8.7229}, \"Freq2KHz\": {\"A\":22.779, \"B\":8.7433}, \"Freq4KHz\": {\"A\":19.632, \"B\":8.7243}}";
		private readonly string GalaxyS7 = "{\"Freq500Hz\": {\"A\":15.456, \"B\":8.6719},\"Freq1KHz\": {\"A\":17.665, \"B\":8.6987}, \"Freq2KHz\": {\"A\":22.626, \"B\":8.7143}, \"Freq4KHz\": {\"A\":20.919, \"B\":8.7084}}";
		
		private readonly string SamsungGalaxyTabASMT585 = "{\"Freq500Hz\": {\"A\":12.96, \"B\":8.677},\"Freq1KHz\": {\"A\":13.976, \"B\":8.6427}, \"Freq2KHz\": {\"A\":25.721, \"B\":8.7331}, \"Freq4KHz\": {\"A\":30.75, \"B\":8.7272}}";
		private readonly string SamsungGalaxyTabASMT585CN = "{\"Freq500Hz\": {\"A\":16.981, \"B\":8.702},\"Freq1KHz\": {\"A\":17.951, \"B\":8.6682}, \"Freq2KHz\": {\"A\":30.221, \"B\":8.7074}, \"Freq4KHz\": {\"A\":34.911, \"B\":8.7243}}";
		private readonly string SamsungGalaxyTabASMT385 = "{\"Freq500Hz\": {\"A\":12.504, \"B\":8.637},\"Freq1KHz\": {\"A\":13.596, \"B\":8.6536}, \"Freq2KHz\": {\"A\":24.466, \"B\":8.7082}, \"Freq4KHz\": {\"A\":31.758, \"B\":8.717}}";
		private readonly string SamsungGalaxyTabASMT385CN = "{\"Freq500Hz\": {\"A\":16.169, \"B\":8.6762},\"Freq1KHz\": {\"A\":17.485, \"B\":8.6686}, \"Freq2KHz\": {\"A\":28.212, \"B\":8.7169}, \"Freq4KHz\": {\"A\":34.835, \"B\":8.7224}}";
		private readonly string IosPhones = "{\"Freq500Hz\": {\"A\":12.65, \"B\":8.6582},\"Freq1KHz\": {\"A\":15.763, \"B\":8.711}, \"Freq2KHz\": {\"A\":19.131, \"B\":8.7211}, \"Freq4KHz\": {\"A\":21.042, \"B\":8.7268}}";
		private readonly string IosTabs = "{\"Freq500Hz\": {\"A\":20.899, \"B\":8.691},\"Freq1KHz\": {\"A\":25.467, \"B\":8.735}, \"Freq2KHz\": {\"A\":29.936, \"B\":8.7313}, \"Freq4KHz\": {\"A\":26.974, \"B\":8.7326}}";
		private readonly string IPhone7Plus = "{\"Freq500Hz\": {\"A\":15.217, \"B\":8.6632},\"Freq1KHz\": {\"A\":18.231, \"B\":8.7174}, \"Freq2KHz\": {\"A\":23.072, \"B\":8.7309}, \"Freq4KHz\": {\"A\":20.496, \"B\":8.7197}}";
		private readonly string Medtronics = "{\"Freq500Hz\": {\"A\":14.287, \"B\":8.6781},\"Freq1KHz\": {\"A\":14.989, \"B\":8.6879}, \"Freq2KHz\": {\"A\":17.55, \"B\":8.7272}, \"Freq4KHz\": {\"A\":16.249, \"B\":8.7184}}";
		/// <summary>
		/// This has the same text as AndroidPhones, so any unknown device is computed with the
		/// curve shared by the first three phone keys.
		/// </summary>
		private readonly string DeviceOther = "{\"Freq500Hz\": {\"A\":12.159, \"B\":8.6223},\"Freq1KHz\": {\"A\":14.807, \"B\":8.6784}, \"Freq2KHz\": {\"A\":18.357, \"B\":8.6999}, \"Freq4KHz\": {\"A\":19.677, \"B\":8.7018}}";

		/// <summary>
		/// Each offset string gives one additive shift per frequency, which Gain adds to the
		/// requested level before applying the curve. All-zero strings leave the level unchanged.
		/// </summary>
		private readonly string HeadPhoneSennheiser = "{\"Freq500Hz\":0, \"Freq1KHz\":0, \"Freq2KHz\":0, \"Freq4KHz\":0}";
		private readonly string HeadPhoneVirFirth = "{\"Freq500Hz\":0, \"Freq1KHz\":2.5, \"Freq2KHz\":-5.5, \"Freq4KHz\":-8.9}";
		private readonly string HeadPhoneVirFirthKiosk = "{\"Freq500Hz\":0, \"Freq1KHz\":0, \"Freq2KHz\":0, \"Freq4KHz\":0}";
		private readonly string HeadPhoneVirFirth2 = "{\"Freq500Hz\":-8.2, \"Freq1KHz\":-10.1, \"Freq2KHz\":-2.3, \"Freq4KHz\":2.5}";
		private readonly string HeadPhoneOther = "{\"Freq500Hz\":0, \"Freq1KHz\":0, \"Freq2KHz\":0, \"Freq4KHz\":0}";
			

		/// <summary>
		/// Both fills run here, before any lookup, so each instance is ready once constructed.
		/// </summary>
		public TransmissionCurveRepository()
		{
			PopulateTransmissionCurveDict();
			PopulateHeadphoneOffsetDict();
		}

		/// <summary>
		/// Several keys share one curve string. Add throws ArgumentException on a repeated key, so
		/// every SupportedDevices constant added here must be distinct.
		/// </summary>
		private void PopulateTransmissionCurveDict()
		{
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS4, AndroidPhones);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS5, AndroidPhones);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS6, AndroidPhones);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS7, GalaxyS7);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyS8, GalaxyS7);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA, AndroidTabs);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTab10, SamsungGalaxyTabASMT585);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabCN, SamsungGalaxyTabASMT585CN);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA8, SamsungGalaxyTabASMT385);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA8CN, SamsungGalaxyTabASMT385CN);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA8MF, SamsungGalaxyTabASMT385);
			_transmissionCurveDict.Add(SupportedDevices.SamsungGalaxyTabA8CNMF, SamsungGalaxyTabASMT385CN);
			_transmissionCurveDict.Add(SupportedDevices.IPhone5, IosPhones);
			_transmissionCurveDict.Add(SupportedDevices.IPhone6, IosPhones);
			_transmissionCurveDict.Add(SupportedDevices.IPhone6S, IosPhones);
			_transmissionCurveDict.Add(SupportedDevices.IPhone7, IPhone7Plus);
			_transmissionCurveDict.Add(SupportedDevices.IPhone7Plus, IPhone7Plus);
			_transmissionCurveDict.Add(SupportedDevices.IPadAir2, IosTabs);
			_transmissionCurveDict.Add(SupportedDevices.IPadPro, IosTabs);
			_transmissionCurveDict.Add(SupportedDevices.IPadMini4, IosTabs);
			_transmissionCurveDict.Add(SupportedDevices.IPad2017, IosTabs);
			_transmissionCurveDict.Add(SupportedDevices.Medtronic, Medtronics);
		}

		/// <summary>
		/// Other is not added, so it reaches HeadPhoneOther through the not-found path, which has
		/// the same zero offsets.
		/// </summary>
		private void PopulateHeadphoneOffsetDict()
		{
			_headphoneOffsetDict.Add(SupportedDevices.HSennheiser, HeadPhoneSennheiser);
			_headphoneOffsetDict.Add(SupportedDevices.HVirFirth, HeadPhoneVirFirth);
			_headphoneOffsetDict.Add(SupportedDevices.HVirFirthKiosk, HeadPhoneVirFirthKiosk);
			_headphoneOffsetDict.Add(SupportedDevices.HVirFirth2, HeadPhoneVirFirth2);
		}

		public string TransmissionCurve(string device)
		{
			if(string.IsNullOrEmpty(device))
				return DeviceOther;
			// Spaced display names from SupportedDevices' arrays are turned back into underscore
			// keys; a key already in underscore form passes through unchanged.
			var deviceKey = device.Replace(" ", "_");
			string curveValue;
			// TryGetValue leaves curveValue null on a miss, and the next check sends that to
			// DeviceOther.
			_transmissionCurveDict.TryGetValue(deviceKey, out curveValue);
			if (string.IsNullOrEmpty(curveValue))
				return DeviceOther;
			return curveValue;
		}

		public string HeadphoneOffset(string headphone)
		{
			if (string.IsNullOrEmpty(headphone))
				return HeadPhoneOther;
			string offsetValue;
			// There is no space or underscore conversion here because headphone keys are spaced
			// names. An underscore form, which IsSupportedHeadphone still accepts, would miss and
			// get zero offsets.
			_headphoneOffsetDict.TryGetValue(headphone, out offsetValue);
			if(!string.IsNullOrEmpty(offsetValue))
				return offsetValue;
			return HeadPhoneOther;
		}
	}
}
