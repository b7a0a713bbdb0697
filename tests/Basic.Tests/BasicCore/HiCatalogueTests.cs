/*
 * Checks HI catalogue loading. `HiXml` builds one HI's XML with predictable numbers, and `Load`
 * deserializes it and stores the HI data and its cluster rows. The tests then query
 * `IHiDataManager` and the repositories, including tailoring an HI off and finding fun-and-fast
 * cells by audiogram values.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DBUpdater;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class HiCatalogueTests
    {
        /// <summary>
        /// Seven clusters, 0 to 6, each with GMax 40+n and LoMax 100+n. Four frequency blocks, the
        /// i-th with multiplier 0.(i+1) and fitting range 10+i to 70+i. For example, cluster 6 has
        /// LoMax 106, and `V1Khz` (i = 1) has multiplier 0.2 and range 11 to 71. `cells` is
        /// inserted unchanged.
        /// </summary>
        private static string HiXml(string hiName, int category, string cells)
        {
            var clusters = string.Concat(Enumerable.Range(0, 7).Select(n =>
                $"<IG65Cluster><ClusterNumber>{n}</ClusterNumber><GMax>{40 + n}</GMax><LoMax>{100 + n}</LoMax><V500Hz>1.5</V500Hz><V1Khz>2</V1Khz><V2Khz>2.5</V2Khz><V4Khz>3</V4Khz></IG65Cluster>"));
            var frequencies = string.Concat(new[] { "V500Hz", "V1Khz", "V2Khz", "V4Khz" }.Select((f, i) =>
                $"<{f}><FittingCalcMulti65>0.{i + 1}</FittingCalcMulti65><FittingCalcAdd65>{i}</FittingCalcAdd65><OlgStat>90</OlgStat><FitRangeMin>{10 + i}</FitRangeMin><FitRangeMax>{70 + i}</FitRangeMax><FitRangeMinUi>{15 + i}</FitRangeMinUi><FitRangeMaxUi>{65 + i}</FitRangeMaxUi></{f}>"));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><HIData>" +
                   $"<HIName>{hiName}</HIName><HIEnabled>true</HIEnabled><Version>1.0</Version><Brand>Siemens</Brand><HIBrand>Vibe</HIBrand>" +
                   "<HISelectable>1</HISelectable><DeviceType>RIC</DeviceType><CouplingType>Open</CouplingType><ProductGroupText>P</ProductGroupText>" +
                   "<NCluster>6</NCluster><VCMin>0</VCMin><VCMax>4</VCMax><VCStepSize>1</VCStepSize><ClusterInstant>3</ClusterInstant><GMax>45</GMax>" +
                   "<LoMax>118</LoMax><FourBand>1</FourBand><Protocol>P</Protocol><Manufacturer>1</Manufacturer><HITypeId>77</HITypeId><ICType>2</ICType>" +
                   $"<Variant>3</Variant><Category>{category}</Category>" + clusters + cells + frequencies + "</HIData>";
        }

        /// <summary>
        /// What the app's HI data reload does with each asset (006 DbUpdateManager.UpdateHiData).
        /// </summary>
        private static void Load(BasicCoreDb db, string xml)
        {
            // `Deserialize` takes the XML by `ref`.
            var hiData = db.Resolve<HiDataDeserializer>().Deserialize(ref xml);
            db.Resolve<IHiDataManager>().SaveHiData(hiData);
            // Cluster rows are saved by the factory chosen for the HI's category, so Fast HIs
            // store theirs differently, as the second test shows.
            db.Resolve<IClusterFactory>().GetClusterFactoryInstance((HiCategory)hiData.Category).SaveClusterData(hiData);
        }

        [Fact]
        public void CatalogueXml_IsReadIntoHiDataFrequencyAndClusterRows()
        {
            using (var db = new BasicCoreDb())
            {
                var hiDataManager = db.Resolve<IHiDataManager>();
                Load(db, HiXml("Pure 312", 0, ""));
                // Loaded twice: the single result below and the 4 frequency rows (not 8) show that
                // a reload replaces the rows and does not duplicate them.
                Load(db, HiXml("Pure 312", 0, ""));

                var hi = hiDataManager.GetHiData("Siemens", "Vibe").Single();
                Assert.Equal(118, hi.LoMax);
                Assert.Equal(0.2f, hi.V1Khz.FittingCalcMulti65);
                // Clusters 0 to 6 make seven.
                Assert.Equal(7, hi.Clusters.Count);
                Assert.Equal(4, db.Resolve<IHiDataRepository>().GetFrequencyData().Count);
                // P6 maps to cluster 6, whose LoMax is 100+6.
                Assert.Equal(106, hiDataManager.GetLomaxForClusters("Vibe", "Pure 312")[EnumCluster.P6]);
                // Key 1000 is the 1 kHz block (i = 1): 10+1 and 70+1.
                Assert.Equal(new[] { 11f, 71f }, hiDataManager.GetFittingRange("Vibe", "Pure 312")[1000]);
                Assert.Equal(new[] { "Vibe" }, hiDataManager.GetHiBrands("Siemens"));
                // The lower-case name still finds the HI.
                Assert.Equal("P", hiDataManager.GetHiDataByName("pure 312").ProductGroupText);

                // HI list tailoring switches an HI off for the recommendation.
                hiDataManager.SaveHiData(new Dictionary<string, bool> { { "Pure 312", false } });
                // Switched off, the HI leaves the brand's list but stays in the tailored names,
                // marked false.
                Assert.Empty(hiDataManager.GetHiData("Siemens", "Vibe"));
                Assert.False(hiDataManager.GetTailoredHiNames("Vibe")["Pure 312"]);
                // The identifier uses the same values as the XML's Protocol, Manufacturer, ICType,
                // HITypeId and Variant, and it still finds the switched-off HI.
                Assert.Equal("Pure 312", hiDataManager.GetHiName("Vibe", "P:1/2/77/3"));
            }
        }

        [Fact]
        public void FunAndFastCells_AreFoundByTheAudiogramsRange()
        {
            using (var db = new BasicCoreDb())
            {
                // Cell 1 covers 500 Hz 0–30 and 2 kHz 0–40; cell 2 covers 500 Hz 31–60 and 2 kHz
                // 0–80.
                var cells = "<IGFunAndFastCluster><CellId>1</CellId><V500HzMin>0</V500HzMin><V500HzMax>30</V500HzMax><V2KMin>0</V2KMin><V2KMax>40</V2KMax><Cluster>2</Cluster></IGFunAndFastCluster>" +
                            "<IGFunAndFastCluster><CellId>2</CellId><V500HzMin>31</V500HzMin><V500HzMax>60</V500HzMax><V2KMin>0</V2KMin><V2KMax>80</V2KMax><Cluster>5</Cluster></IGFunAndFastCluster>";
                Load(db, HiXml("Fun 1", (int)HiCategory.Fast, cells));
                var hi = db.Resolve<IHiDataManager>().GetHiDataForHi("Siemens", "Fun 1");
                var clusters = db.Resolve<IClusterDataRepository>();

                // 45 lies in 31–60 and 70 in 0–80, so cell 2 matches.
                var cell = clusters.GetFunAndFastClusterData(new Audiogram { Frequency500Hz = 45, Frequency2KHz = 70 }, hi);
                Assert.Equal(2, cell.CellId);
                // 90 is above cell 2's 2 kHz maximum of 80, and 45 is outside cell 1, so nothing
                // matches.
                Assert.Null(clusters.GetFunAndFastClusterData(new Audiogram { Frequency500Hz = 45, Frequency2KHz = 90 }, hi));
                // The Fast HI stores no rows where `GetClusterData` reads.
                Assert.Empty(db.Resolve<IHiDataRepository>().GetClusterData("Fun 1", "Open"));
            }
        }
    }
}
