/*
 * Replaces the base ear choice with a rule that only picks an ear whose audiogram shows loss above
 * 20 at any frequency. When both ears qualify, the ear sums decide. If the left sum is smaller,
 * RecommendedHi is run on the left audiogram, and Left is kept only when that returns at least one
 * HI name. A NoHiRecommendationException from that call propagates to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public class RecommendationCoreKiosk : RecommendationCore
    {
        public RecommendationCoreKiosk()
        {
        }

        /// <summary>
        /// hiList is required even when only one audiogram is given, because the null check runs
        /// first.
        /// </summary>
        public override EnumEarSide RecommendedEarSide(IList<Audiogram> audiograms, IList<HiDataDto> hiList = null)
        {
            if (hiList == null)
                throw new Exception("Hi list is null");

            var audiogramCount = audiograms.Count;
            if (audiogramCount > 2)
                throw new Exception("Audiogram count exceeded two.");

            EnumEarSide earSide;
            if (audiogramCount == 1)
            {
                earSide = audiograms[0].EarSide;
            }
            else
            {
                var rightAudiogram = audiograms.FirstOrDefault(earside => earside.EarSide == EnumEarSide.Right);
                var leftAudiogram = audiograms.FirstOrDefault(earside => earside.EarSide == EnumEarSide.Left);

                if (ValidateHearingLoss(leftAudiogram) && ValidateHearingLoss(rightAudiogram))
                {
                    // Right is chosen on equal sums and when the left sum is larger. Only a
                    // smaller left sum, for example 100 against 160, leads to the RecommendedHi
                    // check.
                    if (Sum(leftAudiogram) == Sum(rightAudiogram))
                    {
                        earSide = EnumEarSide.Right;
                    }
                    else if (Sum(leftAudiogram) > Sum(rightAudiogram))
                    {
                        earSide = EnumEarSide.Right;
                    }
                    else
                    {
                        var hiListLeftAudiograms = RecommendedHi(leftAudiogram, hiList);
                        earSide = hiListLeftAudiograms.Count == 0 ? EnumEarSide.Right : EnumEarSide.Left;
                    }
                }
                else if (ValidateHearingLoss(leftAudiogram))
                {
                    earSide = EnumEarSide.Left;
                }
                else if (ValidateHearingLoss(rightAudiogram))
                {
                    earSide = EnumEarSide.Right;
                }
                else
                {
                    // None means neither ear has any value above 20.
                    earSide = EnumEarSide.None;
                }
            }
            return earSide;
        }

        /// <summary>
        /// True when any single frequency exceeds 20. For example, 20, 20, 20, 25 qualifies, but 20
        /// at all four does not.
        /// </summary>
        private bool ValidateHearingLoss(Audiogram audiogram)
        {
            return audiogram.Frequency500Hz > 20 || audiogram.Frequency1KHz > 20 || audiogram.Frequency2KHz > 20 ||
                   audiogram.Frequency4KHz > 20;
        }
    }
}
