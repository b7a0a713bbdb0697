/*
 * Chooses an ear to fit, a list of suitable HIs for an audiogram, a mold, and the cluster and VC
 * position that best fit a computed per-frequency target. RecommendedHi scores each HI by how many
 * of four audiogram frequencies fall inside its fit ranges and keeps the top scorers.
 * PrioritizeRecommendedHi then reduces those to at most one name per product bucket.
 * RecommendedMold and RecommendedCluster work on one chosen HI, and the cluster result depends on
 * the mold passed in. RecommendedEarSide is virtual and is overridden by the kiosk and optics
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public class RecommendationCore : IRecommendationCore
    {
        public RecommendationCore() { }

        /// <summary>
        /// Per-frequency offsets added to the attenuation in RecommendedCluster, in the order 500
        /// Hz, 1 kHz, 2 kHz, 4 kHz.
        /// </summary>
        private const int K500 = -8;
        private const int K1000 = 1;
        private const int K2000 = -1;
        private const int K4000 = -2;
        private const int FreqCount = 4;
        /// <summary>
        /// RecommendedCluster reads Clusters[0] to Clusters[5], so every HI passed to it needs at
        /// least this many cluster entries.
        /// </summary>
        private const int ClusterCount = 6;
        /// <summary>
        /// Result buffer for PrioritizeRecommendedHi, replaced with a new list at the start of each
        /// call and filled by AddToPriortizedRecommendedHIList.
        /// </summary>
        private IList<string> _prioritizedRecommendedHiList;

        /// <summary>
        /// With one audiogram, its own side is returned. With two, the ear with the smaller
        /// frequency sum wins. That choice is moved to the other ear when the chosen ear has three
        /// or more frequencies below 25 and the other ear has fewer than three. More than two
        /// audiograms throws, and hiList is not read here.
        /// </summary>
        public virtual EnumEarSide RecommendedEarSide(IList<Audiogram> audiograms, IList<HiDataDto> hiList = null)
        {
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

                // A tie in the sums gives Right. For example, a right sum of 200 and a left sum of
                // 150 gives Left. If the left values are 10, 15, 20, 30 (three below 25) and no
                // right value is below 25, the next check moves the choice to Right.
                earSide = Sum(rightAudiogram) > Sum(leftAudiogram) ? EnumEarSide.Left : EnumEarSide.Right;

                if (earSide == EnumEarSide.Right)
                {
                    if (HitCountBelowThreshold(rightAudiogram) >= 3 && HitCountBelowThreshold(leftAudiogram) < 3)
                        earSide = EnumEarSide.Left;
                }
                else
                {
                    if (HitCountBelowThreshold(leftAudiogram) >= 3 && HitCountBelowThreshold(rightAudiogram) < 3)
                        earSide = EnumEarSide.Right;
                }
            }
            return earSide;
        }

        /// <summary>
        /// Goes through the virtual method, so on a subclass instance the subclass rule is applied.
        /// </summary>
        public EnumEarSide RecommendedBetterEarSide(IList<Audiogram> audiograms, IList<HiDataDto> hiList = null)
        {
            return RecommendedEarSide(audiograms, hiList);
        }


        /// <summary>
        /// Returns the prioritized names among the HIs that share the highest hit count.
        /// NoHiRecommendationException is thrown when no scored HI reaches three hits.
        /// </summary>
        public IList<string> RecommendedHi(Audiogram audiogram, IList<HiDataDto> hiList)
        {
            IList<FingerFit> fingerFitsList = new List<FingerFit>();
            foreach (var hiData in hiList)
            {
                var fingerFit = new FingerFit()
                {
                    HiName = hiData.HIName,
                    Gmax = hiData.GMax,
                    ProductGroupText = hiData.ProductGroupText,
                    Category = (HiCategory)hiData.Category
                };
                // A banned HI is left out entirely, so it can neither win nor count toward the
                // threshold check.
                if (!IsInBannedRegion(audiogram, hiData))
                {
                    fingerFit.HitCount = HitCount(hiData, audiogram);
                    fingerFitsList.Add(fingerFit);
                }
            }
            // All is true on an empty sequence, so an empty hiList, or one where every HI is
            // banned, also throws here.
            if (fingerFitsList.All(fingerFit => fingerFit.HitCount < 3))
            {
                throw new NoHiRecommendationException("No matching HIs.");
            }
            var highestCount = fingerFitsList.Max(fingerFit => fingerFit.HitCount);
            // Ties are all kept. For example, hit counts 4, 4 and 3 keep both HIs with 4.
            var hiListWithBestCount = fingerFitsList.Where(fingerFit => fingerFit.HitCount == highestCount).ToList();

            return PrioritizeRecommendedHi(hiListWithBestCount);
        }


        /// <summary>
        /// Only Fun HIs with product group "P" and all Fast HIs are tested. Such an HI is banned
        /// when any of the four audiogram values lies below that frequency's FitRangeMin. Every
        /// other HI returns false.
        /// </summary>
        private bool IsInBannedRegion(Audiogram audiogram, HiDataDto hiDataDto)
        {
            if ((hiDataDto.Category == (int)HiCategory.Fun && hiDataDto.ProductGroupText == "P") || hiDataDto.Category == (int)HiCategory.Fast)
            {
                if (audiogram.Frequency500Hz < hiDataDto?.V500Hz.FitRangeMin ||
                    audiogram.Frequency1KHz < hiDataDto?.V1Khz.FitRangeMin ||
                    audiogram.Frequency2KHz < hiDataDto?.V2Khz.FitRangeMin ||
                    audiogram.Frequency4KHz < hiDataDto?.V4Khz.FitRangeMin)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a starting mold from the product group, the coupling type and whether a mold is
        /// already used.
        /// </summary>
        public EnumMold RecommendedMold(HiDataDto hiData, bool isMoldUsed)
        {
            EnumMold mold;
            // Upper-casing makes the match case-insensitive, so "itc" reaches the ITC case.
            var prodGroupText = hiData.ProductGroupText.ToUpper();
            switch (prodGroupText)
            {
                case "S":
                    // OpenThinTube is chosen only when CouplingType equals the enum member name
                    // exactly.
                    mold = nameof(EnumMold.OpenThinTube) == hiData.CouplingType
                        ? EnumMold.OpenThinTube
                        : (isMoldUsed ? EnumMold.ThickTube : EnumMold.Tip);
                    break;
                case "ITC":
                case "CIC":
                    mold = EnumMold.ClickSleeve;
                    break;
                default:
                    mold = isMoldUsed ? EnumMold.ThickTube : EnumMold.Tip;
                    break;
            }
            return mold;
        }

        /// <summary>
        /// For P and SP, the mold is set from the cluster. A cluster at or below
        /// (EnumCluster)ClusterInstant gives Tip, and a higher one gives ThickTube. Every other
        /// group gets the passed mold back unchanged.
        /// </summary>
        public EnumMold RecommendedMold(HiDataDto hiData, EnumCluster cluster, EnumMold mold)
        {
            var currentMold = mold;
            var prodGroupText = hiData.ProductGroupText.ToUpper();
            switch (prodGroupText)
            {
                case "P":
                case "SP":
                    currentMold = cluster <= (EnumCluster)hiData.ClusterInstant ? EnumMold.Tip : EnumMold.ThickTube;
                    break;
            }
            return currentMold;
        }


        /// <summary>
        /// Builds a target value per frequency from the audiogram and the HI's formula data. It
        /// then tries every VC step against all six clusters and returns the pair with the smallest
        /// squared error, adjusted by mold limits.
        /// </summary>
        public Diff RecommendedCluster(Audiogram audiogram, HiDataDto hiData, EnumMold mold)
        {
            // Mean of 500 Hz, 1 kHz and 2 kHz. For example, 40, 50 and 60 give 50.
            var fromNormalAudiogram = (audiogram.Frequency500Hz + audiogram.Frequency1KHz + audiogram.Frequency2KHz) / 3d;
            double normalHearingLoss = 0;
            var attenuation = new double[FreqCount];
            var normalAudiogram = new double[FreqCount];

            var constantValue = new[] { K500, K1000, K2000, K4000 };
            var audiogramValue = new[] { audiogram.Frequency500Hz, audiogram.Frequency1KHz, audiogram.Frequency2KHz, audiogram.Frequency4KHz };
            var addForOlgForHiData = new[] { hiData.V500Hz.FittingCalcAdd65, hiData.V1Khz.FittingCalcAdd65, hiData.V2Khz.FittingCalcAdd65, hiData.V4Khz.FittingCalcAdd65 };
            var multiForOlgForHiData = new[] { hiData.V500Hz.FittingCalcMulti65, hiData.V1Khz.FittingCalcMulti65, hiData.V2Khz.FittingCalcMulti65, hiData.V4Khz.FittingCalcMulti65 };
            var olgForHiData = new[] { hiData.V500Hz.OlgStat, hiData.V1Khz.OlgStat, hiData.V2Khz.OlgStat, hiData.V4Khz.OlgStat };
            var hiClusterName = new[] { EnumCluster.P1, EnumCluster.P2, EnumCluster.P3, EnumCluster.P4, EnumCluster.P5, EnumCluster.P6 };
            var vcOlg = new double[FreqCount];
            var postVcOlgForHiData = new[,]
            {
                { hiData.Clusters[0].V500Hz,hiData.Clusters[1].V500Hz,hiData.Clusters[2].V500Hz,hiData.Clusters[3].V500Hz,hiData.Clusters[4].V500Hz,hiData.Clusters[5].V500Hz },
                { hiData.Clusters[0].V1Khz, hiData.Clusters[1].V1Khz, hiData.Clusters[2].V1Khz, hiData.Clusters[3].V1Khz, hiData.Clusters[4].V1Khz, hiData.Clusters[5].V1Khz },
                { hiData.Clusters[0].V2Khz, hiData.Clusters[1].V2Khz, hiData.Clusters[2].V2Khz, hiData.Clusters[3].V2Khz, hiData.Clusters[4].V2Khz, hiData.Clusters[5].V2Khz },
                { hiData.Clusters[0].V4Khz, hiData.Clusters[1].V4Khz, hiData.Clusters[2].V4Khz, hiData.Clusters[3].V4Khz, hiData.Clusters[4].V4Khz, hiData.Clusters[5].V4Khz }
            };
            IList<Diff> diffList = new List<Diff>();
            var vcStepSize = hiData.VCStepSize;
            // The VC range is inclusive: VCMin -2 and VCMax 2 give five values, -2 to 2. VCMax
            // must not be below VCMin, or the array creation or First below throws.
            var numberOfVcSteps = hiData.VCMax - hiData.VCMin + 1;
            var vcValues = new int[numberOfVcSteps];
            Diff mostFittingClusterDiff;
            for (var i = 0; i < numberOfVcSteps; i++)
            {
                vcValues[i] = hiData.VCMin + i;
            }
            if (fromNormalAudiogram <= 60)
            {
                normalHearingLoss = fromNormalAudiogram * 0.15;
            }
            // Above 60 an extra 0.2 dB is added per dB over 60. A mean of 70 gives 10.5 + 2 =
            // 12.5, and a mean of 50 gives 7.5. At exactly 60 both formulas give 9.
            if (fromNormalAudiogram > 60)
            {
                normalHearingLoss = fromNormalAudiogram * 0.15 + 0.2 * (fromNormalAudiogram - 60D);
            }
            // Corrections apply only above 90 and only at 500 Hz, 2 kHz and 4 kHz. For example, 4
            // kHz at 100 gives -5, and 1 kHz is never corrected.
            if (audiogram.Frequency500Hz > 90)
            {
                normalAudiogram[0] = (audiogram.Frequency500Hz - 90) / 2d;
            }
            if (audiogram.Frequency2KHz > 90)
            {
                normalAudiogram[2] = -(audiogram.Frequency2KHz - 90) / 6d;
            }
            if (audiogram.Frequency4KHz > 90)
            {
                normalAudiogram[3] = -(audiogram.Frequency4KHz - 90) / 2d;
            }
            for (var freqCount = 0; freqCount < FreqCount; freqCount++)
            {
                // With a mean of 50 and 1 kHz at 50, this gives 7.5 + 1 + 15.5 + 0 = 24.
                attenuation[freqCount] =
                    normalHearingLoss + constantValue[freqCount] + 0.31 * audiogramValue[freqCount] +
                    normalAudiogram[freqCount];
                vcOlg[freqCount] = addForOlgForHiData[freqCount] + attenuation[freqCount] * multiForOlgForHiData[freqCount];
                // The target is capped at the HI's OlgStat for that frequency.
                if (vcOlg[freqCount] > olgForHiData[freqCount])
                {
                    vcOlg[freqCount] = olgForHiData[freqCount];
                }
            }
            // Every VC value is paired with every cluster: five VC steps give 30 candidates. Each
            // candidate's error is the squared distance between the target and the cluster value
            // shifted by VC times step size, summed over four frequencies.
            for (var vcCount = 0; vcCount < numberOfVcSteps; vcCount++)
            {
                for (var clusterCount = 0; clusterCount < ClusterCount; clusterCount++)
                {
                    var diff = new Diff()
                    {
                        Cluster = hiClusterName[clusterCount],
                        VcPosition = vcValues[vcCount]
                    };
                    double m65Vc = 0;
                    for (var j = 0; j < FreqCount; j++)
                    {
                        m65Vc += Math.Pow(vcOlg[j] - (postVcOlgForHiData[j, clusterCount] + vcValues[vcCount] * vcStepSize), 2D);
                    }
                    diff.Diff65Sum = m65Vc;
                    diffList.Add(diff);
                }
            }
            // OrderBy is stable, so on equal sums the earliest candidate wins: lowest VC index
            // first, then lowest cluster index.
            mostFittingClusterDiff = diffList.OrderBy(diff => diff.Diff65Sum).First();
            var cluster = mostFittingClusterDiff.Cluster;
            // For group "S", which is matched case-sensitively here, an OpenThinTube cluster below
            // ClusterInstant is raised to one above it. Any other mold has its cluster capped at
            // ClusterInstant. VcPosition and Diff65Sum stay those of the unadjusted best
            // candidate.
            if (hiData.ProductGroupText == EnumProductGroup.S.ToString())
            {
                if (EnumMold.OpenThinTube == mold)
                {
                    if (cluster < (EnumCluster)hiData.ClusterInstant)
                    {
                        cluster = (EnumCluster)(hiData.ClusterInstant + 1);
                        mostFittingClusterDiff.Cluster = cluster;
                    }
                }
                else
                {
                    if (cluster > (EnumCluster)hiData.ClusterInstant)
                    {
                        cluster = (EnumCluster)hiData.ClusterInstant;
                        mostFittingClusterDiff.Cluster = cluster;
                    }
                }
            }
            else
            {
                // Outside group "S", only Tip limits the cluster, capping it at ClusterInstant.
                // Every other mold keeps the best cluster.
                if (EnumMold.Tip == mold)
                {
                    if (cluster > (EnumCluster)hiData.ClusterInstant)
                    {
                        cluster = (EnumCluster)hiData.ClusterInstant;
                        mostFittingClusterDiff.Cluster = cluster;
                    }
                }
            }
            return mostFittingClusterDiff;
        }

        /// <summary>
        /// Plain sum of the four frequency values. RecommendedEarSide prefers the smaller sum.
        /// </summary>
        public int Sum(Audiogram audiogram)
        {
            return audiogram.Frequency500Hz + audiogram.Frequency1KHz + audiogram.Frequency2KHz + audiogram.Frequency4KHz;
        }

        /// <summary>
        /// Sorts the tied HIs into four buckets and emits at most one name per bucket, in a fixed
        /// order: Cat CIC/ITC, Cat P/SP/S, Fun, then Fast.
        /// </summary>
        private IList<string> PrioritizeRecommendedHi(IList<FingerFit> recommendedHiList)
        {
            _prioritizedRecommendedHiList = new List<string>();
            IList<FingerFit> cicItcHiList = new List<FingerFit>();
            IList<FingerFit> pormSpHiList = new List<FingerFit>();
            IList<FingerFit> funHiList = new List<FingerFit>();
            IList<FingerFit> fastHiList = new List<FingerFit>();

            foreach (var fingerFit in recommendedHiList)
            {
                // A Cat HI with any other product group, or an HI of any other category, goes into
                // no bucket and is dropped. This can leave the result empty.
                if (HiCategory.Cat == fingerFit.Category)
                {
                    if (EnumProductGroup.CIC.ToString() == fingerFit.ProductGroupText ||
                        EnumProductGroup.ITC.ToString() == fingerFit.ProductGroupText)
                    {
                        cicItcHiList.Add(fingerFit);
                    }
                    else if (EnumProductGroup.P.ToString() == fingerFit.ProductGroupText ||
                             EnumProductGroup.SP.ToString() == fingerFit.ProductGroupText ||
                             EnumProductGroup.S.ToString() == fingerFit.ProductGroupText)
                    {
                        pormSpHiList.Add(fingerFit);
                    }
                }
                else if (HiCategory.Fun == fingerFit.Category)
                {
                    funHiList.Add(fingerFit);
                }
                else if (HiCategory.Fast == fingerFit.Category)
                {
                    fastHiList.Add(fingerFit);
                }
            }
            AddToPriortizedRecommendedHIList(cicItcHiList);
            AddToPriortizedRecommendedHIList(pormSpHiList);
            AddToPriortizedRecommendedHIList(funHiList);
            AddToPriortizedRecommendedHIList(fastHiList);

            return _prioritizedRecommendedHiList;
        }

        /// <summary>
        /// Adds nothing for an empty bucket. Otherwise it adds the lowest-Gmax HI, and because
        /// OrderBy is stable, equal Gmax values keep input order.
        /// </summary>
        private void AddToPriortizedRecommendedHIList(IList<FingerFit> hiList)
        {
            if (1 == hiList.Count)
            {
                _prioritizedRecommendedHiList.Add(hiList.FirstOrDefault()?.HiName);
            }
            else if (hiList.Count > 1)
            {
                hiList = hiList.OrderBy(i => i.Gmax).ToList();
                _prioritizedRecommendedHiList.Add(hiList[0].HiName);
            }
        }

        /// <summary>
        /// Counts how many of the four frequencies lie inside the HI's inclusive fit range, giving
        /// 0 to 4. For example, 500 Hz at 40 with a range of 20 to 60 counts.
        /// </summary>
        private int HitCount(HiDataDto hi, Audiogram audiogram)
        {
            var hitCount = 0;
            if (audiogram.Frequency500Hz >= hi.V500Hz.FitRangeMin && audiogram.Frequency500Hz <= hi.V500Hz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency1KHz >= hi.V1Khz.FitRangeMin && audiogram.Frequency1KHz <= hi.V1Khz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency2KHz >= hi.V2Khz.FitRangeMin && audiogram.Frequency2KHz <= hi.V2Khz.FitRangeMax)
                hitCount++;

            if (audiogram.Frequency4KHz >= hi.V4Khz.FitRangeMin && audiogram.Frequency4KHz <= hi.V4Khz.FitRangeMax)
                hitCount++;

            return hitCount;
        }

        /// <summary>
        /// Counts frequencies strictly below 25, giving 0 to 4. A value of exactly 25 is not
        /// counted.
        /// </summary>
        private int HitCountBelowThreshold(Audiogram audiogram)
        {
            var hitCount = 0;
            var hearingLossThreshold = 25;
            if (audiogram.Frequency500Hz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency1KHz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency2KHz < hearingLossThreshold)
                hitCount++;

            if (audiogram.Frequency4KHz < hearingLossThreshold)
                hitCount++;
            return hitCount;
        }
    }
}
