/*
 * Tests the recommendation engine resolved from a newly built Autofac container: ear side, ranking
 * of hearing instruments, mold and cluster choice, and the input validator. The helpers build
 * audiograms and HiDataDto objects whose clusters sit at known offsets from a fixed target, so
 * each expected cluster or VC position can be worked out by hand. Each test first runs the
 * bootstrapper, which sets static application data and the static container, and only then
 * resolves IRecommendationCore or Validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Audiogram;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Xunit;

namespace Basic.Tests.MobileFittingCore
{
    /// <summary>
    /// xUnit runs tests in one collection one after another, which matters because every
    /// bootstrapper start overwrites the static AppData and AutofacContainer.IoCContainer.
    /// </summary>
    [Collection("Global")]
    public class RecommendationTests
    {
        // NAL target (0.31 HL + k + 0.15 PTA) for thresholds 40/45/50/60, the audiogram Right() gives.
        private static readonly float[] Target = { 11.15f, 21.7f, 21.25f, 23.35f };

        /// <summary>
        /// Only the four frequencies the engine reads are set, so audiograms can be typed compactly
        /// in test data.
        /// </summary>
        private static Audiogram Ear(EnumEarSide side, int f500, int f1K, int f2K, int f4K)
        {
            return new Audiogram { EarSide = side, Frequency500Hz = f500, Frequency1KHz = f1K, Frequency2KHz = f2K, Frequency4KHz = f4K };
        }

        private static Audiogram Right()
        {
            return Ear(EnumEarSide.Right, 40, 45, 50, 60);
        }

        /// <summary>
        /// Only FitRangeMin and FitRangeMax vary between tests, and a threshold counts as a hit
        /// when it lies inside them; the other two fields are held constant.
        /// </summary>
        private static Frequency Range(int min, int max)
        {
            return new Frequency { FitRangeMin = min, FitRangeMax = max, FittingCalcMulti65 = 1, OlgStat = 200 };
        }

        /// <summary>An HI whose cluster Pk gives each frequency clusterGain[f] + step * k.</summary>
        private static HiDataDto Hi(string name, string group, int category, int gMax, int fitMin, int fitMax,
            float[] clusterGain = null, float step = 5, int clusterInstant = 3, string coupling = null)
        {
            // All four frequencies share one fit range, and VC is pinned to 0..0, so no volume
            // offset is possible unless a test widens it, as sp2 does.
            var hi = new HiDataDto
            {
                HIName = name, ProductGroupText = group, Category = category, GMax = gMax, CouplingType = coupling,
                ClusterInstant = clusterInstant, VCMin = 0, VCMax = 0, VCStepSize = 1,
                V500Hz = Range(fitMin, fitMax), V1Khz = Range(fitMin, fitMax), V2Khz = Range(fitMin, fitMax), V4Khz = Range(fitMin, fitMax)
            };
            // With the default gain, cluster k lies step * k dB above the target, e.g. P2 at 1 kHz
            // is 21.7 + 10 = 31.7 with step 5.
            var gain = clusterGain ?? Target;
            // Clusters are numbered 1 to 6, and list index k - 1 holds cluster k, which the tests
            // below rely on when they edit hi.Clusters directly.
            for (var k = 1; k <= 6; k++)
            {
                hi.Clusters.Add(new Cluster
                {
                    ClusterNumber = k, V500Hz = gain[0] + step * k, V1Khz = gain[1] + step * k,
                    V2Khz = gain[2] + step * k, V4Khz = gain[3] + step * k
                });
            }
            return hi;
        }

        /// <summary>
        /// Each call builds a new container for the given app, so the concrete core type depends on
        /// the EnumApplication passed.
        /// </summary>
        private static IRecommendationCore Core(EnumApplication app = EnumApplication.Basic)
        {
            return TestMobileFittingBootstrapper.Start(app).Resolve<IRecommendationCore>();
        }

        [Fact]
        public void BasicApp_RecommendsEarHiMoldAndCluster()
        {
            // Cluster P2 matches the target at VC -1 (clusters sit 2 dB high, one VC step is 2 dB).
            var sp2 = Hi("Sp2", "SP", 0, 55, 30, 90, Target.Select(g => g - 10 + 2).ToArray(), clusterInstant: 4);
            // Every other HI has a VC range of 0..0, so sp2 is the only candidate here that can
            // reach the target through a VC offset.
            sp2.VCMin = -2;
            sp2.VCMax = 2;
            sp2.VCStepSize = 2;
            var hiList = new List<HiDataDto>
            {
                Hi("Fast1", "S", 2, 30, 35, 80), Hi("Sp1", "SP", 0, 60, 30, 90), Hi("Fun1", "P", 1, 70, 20, 90),
                sp2, Hi("Cic1", "CIC", 0, 40, 20, 70)
            };
            var core = Core();

            // Left sums to 235 and Right to 195, and no right threshold is below 25 dB, so the
            // better ear, Right, is expected.
            var ear = core.RecommendedEarSide(new[] { Ear(EnumEarSide.Left, 50, 55, 60, 70), Right() }, hiList);
            var his = core.RecommendedHi(Right(), hiList);
            var mold = core.RecommendedMold(sp2, false);
            var diff = core.RecommendedCluster(Right(), sp2, mold);

            Assert.Equal(EnumEarSide.Right, ear);
            // All five HIs cover every threshold from 40 to 60 inside their fit range, so Sp1's
            // absence and this order come from the other fields, not from hit counts.
            Assert.Equal(new[] { "Cic1", "Sp2", "Fun1", "Fast1" }, his);
            Assert.Equal(EnumMold.Tip, mold);
            Assert.Equal(EnumCluster.P2, diff.Cluster);
            Assert.Equal(-1, diff.VcPosition);
        }

        [Theory]
        [InlineData(EnumApplication.Basic, "RecommendationCore")]
        [InlineData(EnumApplication.KioskApp, "RecommendationCoreKiosk")]
        [InlineData(EnumApplication.OpticsApp, "RecommendationCoreOptics")]
        public void EachApp_GetsItsRecommendationCore(EnumApplication app, string expected)
        {
            // The concrete class name is compared, so renaming an implementation breaks this test.
            Assert.Equal(expected, Core(app).GetType().Name);
        }

        /// <summary>
        /// In the first row Left sums to 80 and Right to 160; in the fourth Right sums to 90 but
        /// has three of four values below 25 dB, so Left is chosen.
        /// </summary>
        [Theory]
        [InlineData(10, 10, 30, 30, 40, 40, 40, 40, EnumEarSide.Left)] // the better ear: smaller sum
        [InlineData(40, 40, 40, 40, 30, 30, 30, 30, EnumEarSide.Right)]
        [InlineData(40, 40, 40, 40, 35, 35, 35, 35, EnumEarSide.Right)]
        [InlineData(40, 40, 40, 40, 10, 10, 10, 60, EnumEarSide.Left)] // better ear nearly normal (3 of 4 < 25 dB): the other
        [InlineData(10, 10, 10, 60, 40, 40, 40, 40, EnumEarSide.Right)]
        [InlineData(10, 10, 10, 60, 10, 10, 20, 70, EnumEarSide.Left)] // both nearly normal: the better ear
        public void EarSide_IsTheBetterEarUnlessItIsNearlyNormal(int l500, int l1K, int l2K, int l4K,
            int r500, int r1K, int r2K, int r4K, EnumEarSide expected)
        {
            var audiograms = new[] { Ear(EnumEarSide.Left, l500, l1K, l2K, l4K), Ear(EnumEarSide.Right, r500, r1K, r2K, r4K) };

            Assert.Equal(expected, Core().RecommendedEarSide(audiograms));
        }

        [Fact]
        public void EarSide_OneAudiogramGivesItsSide_ThreeAreRefused()
        {
            var core = Core();

            // A single audiogram skips the comparison and yields its own side.
            Assert.Equal(EnumEarSide.Left, core.RecommendedEarSide(new[] { Ear(EnumEarSide.Left, 50, 50, 50, 50) }));
            // Exactly Exception is expected, because Assert.Throws rejects derived exception
            // types.
            Assert.Throws<Exception>(() => core.RecommendedEarSide(new[] { Right(), Right(), Right() }));
        }

        [Fact]
        public void Hi_NoneFitsThreeFrequencies_Throws()
        {
            // Against 40/45/50/60, Cic1 (55..70) hits only 60 and Sp1 (0..35) hits nothing, so no
            // HI reaches three hits.
            var hiList = new List<HiDataDto> { Hi("Cic1", "CIC", 0, 40, 55, 70), Hi("Sp1", "SP", 0, 60, 0, 35) };

            Assert.Throws<NoHiRecommendationException>(() => Core().RecommendedHi(Right(), hiList));
            Assert.Throws<NoHiRecommendationException>(() => Core().RecommendedHi(Right(), new List<HiDataDto>()));
        }

        [Fact]
        public void Hi_BestHitCountWins_FastAndFunPSkippedBelowTheirRange()
        {
            // With a minimum of 42, only the 40 dB threshold misses, giving three hits; Sp3
            // (10..55) misses only the 60 dB threshold, also three hits.
            var threeHits = new List<HiDataDto>
            {
                Hi("Cic3", "CIC", 0, 40, 42, 70), // 500 Hz is below its range
                Hi("Fast3", "S", 2, 30, 42, 70), // below its range: banned
                Hi("FunP3", "P", 1, 30, 42, 70), // banned likewise
                Hi("FunS3", "S", 1, 30, 42, 70), // a Fun S is not banned
                Hi("Sp3", "SP", 0, 30, 10, 55) // 4 kHz is above its range
            };
            var core = Core();

            Assert.Equal(new[] { "Cic3", "Sp3", "FunS3" }, core.RecommendedHi(Right(), threeHits));
            // Cic4 covers all four thresholds, and four hits take precedence over every three-hit
            // HI.
            Assert.Equal(new[] { "Cic4" }, core.RecommendedHi(Right(), threeHits.Append(Hi("Cic4", "CIC", 0, 90, 20, 70)).ToList()));
        }

        [Theory]
        [InlineData("S", "OpenThinTube", false, EnumMold.OpenThinTube)]
        [InlineData("s", null, true, EnumMold.ThickTube)]
        [InlineData("S", null, false, EnumMold.Tip)]
        [InlineData("CIC", null, false, EnumMold.ClickSleeve)]
        [InlineData("P", null, true, EnumMold.ThickTube)]
        [InlineData("SP", null, false, EnumMold.Tip)]
        public void Mold_ByProductGroupCouplingAndMoldUse(string group, string coupling, bool isMoldUsed, EnumMold expected)
        {
            // The wide 0..90 range keeps fitting out of the way, so only group, coupling and the
            // mold flag decide the result.
            Assert.Equal(expected, Core().RecommendedMold(Hi("H", group, 0, 40, 0, 90, coupling: coupling), isMoldUsed));
        }

        [Theory]
        [InlineData("P", EnumCluster.P3, EnumMold.ThickTube, EnumMold.Tip)] // up to the instant cluster a tip will do
        [InlineData("SP", EnumCluster.P4, EnumMold.Tip, EnumMold.ThickTube)]
        [InlineData("S", EnumCluster.P6, EnumMold.Tip, EnumMold.Tip)] // other groups keep the mold
        public void Mold_ForPowerHis_FollowsTheCluster(string group, EnumCluster cluster, EnumMold mold, EnumMold expected)
        {
            // The default instant cluster is 3, so P3 stays within it and P4 goes beyond it.
            Assert.Equal(expected, Core().RecommendedMold(Hi("H", group, 0, 40, 0, 90), cluster, mold));
        }

        [Theory]
        [InlineData("S", 1, EnumMold.OpenThinTube, EnumCluster.P4)] // thin tube: above the instant cluster
        [InlineData("S", 5, EnumMold.Tip, EnumCluster.P3)] // otherwise at most the instant cluster
        [InlineData("SP", 5, EnumMold.Tip, EnumCluster.P3)]
        [InlineData("SP", 5, EnumMold.ThickTube, EnumCluster.P5)]
        [InlineData("S", 5, EnumMold.OpenThinTube, EnumCluster.P5)]
        public void Cluster_IsClampedAroundTheInstantCluster(string group, int best, EnumMold mold, EnumCluster expected)
        {
            // Gain is shifted down by 5 * best, so cluster P(best) equals the target exactly, e.g.
            // best 5 puts P5 on target, and the expected result shows how far the clamp moves it.
            var hi = Hi("H", group, 0, 40, 0, 90, Target.Select(g => g - 5 * best).ToArray());

            Assert.Equal(expected, Core().RecommendedCluster(Right(), hi, mold).Cluster);
        }

        [Fact]
        public void Cluster_TargetCorrectionAbove90Db_AppliesAtItsOwnFrequency()
        {
            // 60/70/120/80 dB: the 2 kHz threshold above 90 dB lowers the 2 kHz target by (120 - 90) / 6 = 5 dB.
            var audiogram = Ear(EnumEarSide.Right, 60, 70, 120, 80);
            // The two gain sets differ only at 1 and 2 kHz, by 5 dB in opposite directions, so
            // applying the correction at the wrong frequency would make at1K the closer match.
            var at2K = new[] { 27.77f, 39.87f, 48.37f, 39.97f };
            var at1K = new[] { 27.77f, 34.87f, 53.37f, 39.97f };
            // Step 0 puts every cluster on at2K before the edits below.
            var hi = Hi("H", "SP", 0, 40, 0, 120, at2K, 0);
            // Index 1 is cluster P2, which now matches a target corrected at 1 kHz instead.
            hi.Clusters[1] = new Cluster { V500Hz = at1K[0], V1Khz = at1K[1], V2Khz = at1K[2], V4Khz = at1K[3] };
            // Indexes 2 to 5 are P3 to P6; adding 30 dB at 500 Hz leaves only P1 and P2 as close
            // candidates.
            for (var k = 2; k < 6; k++)
            {
                hi.Clusters[k].V500Hz += 30;
            }

            Assert.Equal(EnumCluster.P1, Core().RecommendedCluster(audiogram, hi, EnumMold.ThickTube).Cluster);
        }

        [Fact]
        public void Validator_GivesTheStatusCodes()
        {
            // The Validator is resolved directly from the container, not through the
            // recommendation core.
            var validator = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<Validator>();
            var incomplete = Right();
            // A -1 threshold marks a missing frequency, which the assertion on missing expects to
            // be reported as such.
            incomplete.Frequency2KHz = -1;

            Assert.Equal(StatusCodeKeys.StatusCodeErrorNoHi, validator.ValidateHiData(null).StatusCode);
            Assert.Equal(EnumAcknowledge.Failure, validator.ValidateHiData(new List<HiDataDto>()).Status);
            // Even a single HI with minimal values passes validation, so only a null or empty list
            // fails.
            Assert.Equal(StatusCodeKeys.StatusCodeSuccess, validator.ValidateHiData(new[] { Hi("H", "S", 0, 1, 0, 1) }).StatusCode);
            Assert.Equal(StatusCodeKeys.StatusCodeErrorAudiogramNull, validator.ValidateAudiograms(new List<Audiogram>()).StatusCode);
            // One null entry makes the whole list count as null audiograms, ahead of any frequency
            // check.
            Assert.Equal(StatusCodeKeys.StatusCodeErrorAudiogramNull, validator.ValidateAudiograms(new[] { Right(), null }).StatusCode);
            var missing = validator.ValidateAudiograms(new[] { Right(), incomplete });
            Assert.Equal((EnumAcknowledge.Failure, StatusCodeKeys.StatusCodeErrorAudiogramFreqMissing), (missing.Status, missing.StatusCode));
            var ok = validator.ValidateAudiograms(new[] { Right() });
            Assert.Equal((EnumAcknowledge.Success, StatusCodeKeys.StatusCodeSuccess), (ok.Status, ok.StatusCode));
        }
    }
}
