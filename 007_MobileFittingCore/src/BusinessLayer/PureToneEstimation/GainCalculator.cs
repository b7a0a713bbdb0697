/*
 * Turns a requested level at one of four test frequencies into a tone amplitude.
 * CreateTransmissionCurve packs the request into a TransmissionInfo. GainCalculator then fetches
 * the device's curve JSON and the headphone's offset JSON from TransmissionCurveRepository, parses
 * them into Curves and Offsets, and applies an exponential formula using the chosen frequency's A
 * and B. Any failure yields -1.
 */
using System;
using Newtonsoft.Json;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class CreateTransmissionCurve
	{
		private readonly GainCalculator _gainCalculator;

		public CreateTransmissionCurve(GainCalculator gainCalculator)
		{
			_gainCalculator = gainCalculator;
		}

		public double GetTransmissionCurveAmplitude(EnumFrequency frequency, double decibelWithOffset, string device, string headphone)
		{
			var info = new TransmissionInfo
			{
				DbValue = decibelWithOffset,
				Frequency = frequency,
				Device = device,
				Headphone = headphone
			};
			// Only the upper side is clamped to short.MaxValue, so a -1 from Gain passes through
			// unchanged.
			var value = _gainCalculator.Gain(info);
			if (value > short.MaxValue)
				value = short.MaxValue;
			return value;
		}
	}

	public class GainCalculator
	{
		private readonly TransmissionCurveRepository _transmissionCurveRepository;

		public GainCalculator(TransmissionCurveRepository transmissionCurveRepository)
		{
			_transmissionCurveRepository = transmissionCurveRepository;
		}

		public double Gain(TransmissionInfo info)
		{
			var dbvalue = info.DbValue;
			Offsets offset = null;
			Curves curve = null;
			var device = info.Device;
			var headphone = info.Headphone;

			var curveValues = _transmissionCurveRepository.TransmissionCurve(device);
			// For this device the headphone argument is ignored, and the first headphone
			// constant's all-zero offsets are used instead.
			if (device.Equals(SupportedDevices.Medtronic))
				headphone = SupportedDevices.HSennheiser;
			var headphoneOffsets = _transmissionCurveRepository.HeadphoneOffset(headphone);

			try
			{
				curve = JsonConvert.DeserializeObject<Curves>(curveValues);
				offset = JsonConvert.DeserializeObject<Offsets>(headphoneOffsets);
			}
			catch (Exception)
			{

			}

			// Any parse exception is swallowed above, so a null here covers both bad JSON and a
			// JSON null.
			if (curve == null || offset == null)
				return -1;

			Constants constants = null;

			switch (info.Frequency)
			{
				case EnumFrequency.Freq500Hz:
					constants = curve.Freq500Hz;
					dbvalue += offset.Freq500Hz;
					break;
				case EnumFrequency.Freq1KHz:
					constants = curve.Freq1KHz;
					dbvalue += offset.Freq1KHz;
					break;
				case EnumFrequency.Freq2KHz:
					constants = curve.Freq2KHz;
					dbvalue += offset.Freq2KHz;
					break;
				case EnumFrequency.Freq4KHz:
					constants = curve.Freq4KHz;
					dbvalue += offset.Freq4KHz;
					break;
				default:
				break;
			}
			if (constants == null)
				return -1;
			// Worked example at 1 kHz with the AndroidPhones curve (A 14.807, B 8.6784) and an
			// offset of 2.5: 40 becomes 42.5, then (42.5 - 14.807) / 8.6784 ≈ 3.19, and 2.718^3.19
			// ≈ 24. Near 105 the result passes short.MaxValue.
			return Math.Pow(2.718, (dbvalue - constants.A) / constants.B);
		}
	}

	public class Constants
	{
		public double A { get; set; }
		public double B { get; set; }
	}

	public class Curves
	{
		public Constants Freq500Hz { get; set; }
		public Constants Freq1KHz { get; set; }
		public Constants Freq2KHz { get; set; }
		public Constants Freq4KHz { get; set; }
	}

	public class Offsets
	{
		public double Freq500Hz { get; set; }
		public double Freq1KHz { get; set; }
		public double Freq2KHz { get; set; }
		public double Freq4KHz { get; set; }
	}
}
