/*
 * Builds 16-bit sample arrays at 44.1 kHz: either a half-second sine tone with a raised-cosine
 * fade at each end, or a block of silence.
 */
using System;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
	public class ToneByteArrayGenerator
	{
		const int SampleRate = 44100;
		const float RampTime = 0.025f;
		const int NumberOfSamples = (int)(0.500 * SampleRate);

		public short[] PureToneByeArray(double amplitude, double frequency)
		{
			var toneData = new short[NumberOfSamples];

			var numRampSamples = Math.Round(RampTime * SampleRate);
			var topSample = NumberOfSamples - numRampSamples;

			// cycles makes the cosine phase advance by pi per ramp length, so the envelope rises
			// from 0 at i = 0 to full amplitude at numRampSamples. The sample count is close to 20
			// ramp lengths, so the same expression falls back toward zero over the final ramp.
			var cycles = (SampleRate / 2.0) / numRampSamples;

			for (var i = 0; i < toneData.Length; i++)
			{
				double scale = 0.0;

				if ((i >= 0) && (i < numRampSamples))
					scale = 0.5 * amplitude * (1.0 + Math.Cos(2.0 * Math.PI * i * cycles / SampleRate + Math.PI));
				else if ((i >= numRampSamples) && (i <= topSample))
					scale = amplitude;
				else
					scale = 0.5 * amplitude * (1.0 + Math.Cos(2.0 * Math.PI * i * cycles / SampleRate + Math.PI));

				// The product is cast to short, so amplitude must stay within the short range;
				// CreateTransmissionCurve caps its results at short.MaxValue.
				toneData[i] = (short)(scale * Math.Sin(2.0 * Math.PI * i * frequency / SampleRate));
			}
			return toneData;
		}

		public short[] EmptyByeArray(int arraySize)
		{
			var toneData = new short[arraySize];
			for (var i = 0; i < toneData.Length; i++)
			{
				toneData[i] = 0;
			}
			return toneData;
		}
	}
}
