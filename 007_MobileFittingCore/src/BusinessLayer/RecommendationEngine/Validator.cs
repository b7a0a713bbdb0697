/*
 * Checks a HiDataDto list and an audiogram list. Each check returns a RecommendationStatus that
 * starts as Failure and becomes Success only when all of its checks pass.
 */
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
	public class Validator
	{
		public RecommendationStatus ValidateHiData(IList<HiDataDto> hiList)
		{
			var status = new RecommendationStatus
			{
				Status = EnumAcknowledge.Failure,
				StatusCode = StatusCodeKeys.StatusCodeErrorNoHi
			};
			// Null and empty lists both keep the failure status with StatusCodeErrorNoHi; the
			// list's contents are not inspected.
			if (hiList != null && hiList.Count != 0)
			{
				status.Status = EnumAcknowledge.Success;
				status.StatusCode = StatusCodeKeys.StatusCodeSuccess;
			}
			return status;
		}

		public RecommendationStatus ValidateAudiograms(IList<Audiogram> audiograms)
		{
			var status = new RecommendationStatus
			{
				Status = EnumAcknowledge.Failure,
				StatusCode = string.Empty
			};
			// Null, empty and null-element cases are caught first, so IsAudiogramsIncomplete can
			// read every audiogram's fields without its own null check.
			if (audiograms == null || !audiograms.Any() || audiograms.Any(audiogram => audiogram == null))
			{
				status.StatusCode = StatusCodeKeys.StatusCodeErrorAudiogramNull;
				return status;
			}
			if (IsAudiogramsIncomplete(audiograms))
			{
				status.StatusCode = StatusCodeKeys.StatusCodeErrorAudiogramFreqMissing;
				return status;
			}
			status.Status = EnumAcknowledge.Success;
			status.StatusCode = StatusCodeKeys.StatusCodeSuccess;
			return status;
		}

		private bool IsAudiogramsIncomplete(IEnumerable<Audiogram> audiograms)
		{
			// A -1 at any of the four frequencies in any audiogram marks the list incomplete.
			// Other off-grid values pass here, though ResultPageRule's tables accept only 5 dB
			// steps from 20.
			return audiograms.Any(audiogram => audiogram.Frequency500Hz == -1 ||
				audiogram.Frequency1KHz == -1 ||
				audiogram.Frequency2KHz == -1 ||
				audiogram.Frequency4KHz == -1);
		}
	}
}
