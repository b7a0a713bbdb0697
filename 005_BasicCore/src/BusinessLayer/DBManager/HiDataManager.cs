/*
 * Answers lookups over the HI records held by IHiDataRepository and writes changes back to it.
 * Each query reads the whole record list from the repository on every call and picks rows by
 * case-insensitive matches on HIName, HIBrand, Brand or CouplingType. The richer queries go
 * through the private GetHiData, which joins each record with its four frequency rows and its
 * cluster rows into a HiDataDto. Saving maps a DTO back to a record, then stamps and writes its
 * four frequency rows, so each saved frequency row carries the parent name and coupling type that
 * GetHiData later uses to find it. Nothing is cached between calls, and IConfigurationManager is
 * consulted only to ask whether molds are used.
 */
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using ProductGroup = MobileFitting.Core.BusinessLayer.Configuration.EnumProductGroup;
using HiDataDto = MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto;
using HiDTO = MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiData;
using FrequencyDto = MobileFitting.Core.BusinessLayer.DataStructures.HiData.Frequency;
using ClusterDto = MobileFitting.Core.BusinessLayer.DataStructures.HiData.Cluster;
using FrequencyData = Basic.Core.BusinessLayer.DataStructures.Frequency;
using ClusterData = Basic.Core.BusinessLayer.DataStructures.Cluster;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Holds no state beyond the two injected dependencies, so each call reflects the repository's
    /// current contents. A caller that needs several values for one device pays for a full read on
    /// every call.
    /// </summary>
    public class HiDataManager : IHiDataManager
    {
        #region Fields

        /// <summary>
        /// Read only by GetUiCouplingTypes, to decide whether the Open mold stays in the list.
        /// </summary>
        private readonly IConfigurationManager _configurationManager;
        /// <summary>
        /// Source and sink for HI records, frequency rows and cluster rows; every lookup below
        /// starts from a fresh call to it.
        /// </summary>
        private readonly IHiDataRepository _hiDataRepository;

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public HiDataManager(IHiDataRepository hiDataRepository, IConfigurationManager configurationManager)
        {
            // Dependencies are stored as given; a null argument is not rejected here and only
            // surfaces when a method first uses it.
            _hiDataRepository = hiDataRepository;
            _configurationManager = configurationManager;
        }

        #endregion
        #region SQLite Data Requests and stuff

        /// <summary>
        /// Method to GetHiName
        /// </summary>
        public string GetHiName(string hiBrand, string hiTypeUri)
        {
            // Both inputs are required; a null or empty brand or URI yields null rather than an
            // exception.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiTypeUri))
            {
                return null;
            }

            // The type id is the third '/'-separated segment. For a URI shaped like GetHiTypeUri's
            // output, "p:m/ic/42/v" splits into "p:m", "ic", "42" and "v", so "42" is taken. The
            // URI needs at least two '/' characters for index 2 to exist.
            string hiTypeId = hiTypeUri.Split('/')[2];

            // Catches URIs such as "p:m/ic//v", where the third segment is empty.
            if (string.IsNullOrEmpty(hiTypeId))
            {
                return null;
            }

            // Matching uses the raw repository records, not the enriched DTOs, so no frequency or
            // cluster rows are loaded here.
            var hiData = _hiDataRepository.GetHiData();

            // An empty table falls through to the final null.
            if (hiData.Count > 0)
            {
                // Get the device by ID and Brand: 
                var device = hiData.FirstOrDefault(x =>
                    string.Equals(x.HITypeId, hiTypeId, StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase));

                // Type id and HIBrand together pick the first matching record in repository order,
                // both compared ignoring case under the current culture.
                if (device != null)
                {
                    return device.HIName;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the raw record, or null when no name matches.
        /// </summary>
        public HiData GetHiDataByName(string hiName)
        {
            if (hiName == null) return null;

            var hiData = _hiDataRepository.GetHiData();
            // Compares lower-cased copies of both names, so "ABC" finds "abc". When several
            // coupling types share a name, the first record in repository order wins.
            return hiData.FirstOrDefault(x => x.HIName.ToLower() == hiName.ToLower());
        }

        #region DTO - Data Transfer Object

        /// <summary>
        /// Copies only the scalar fields listed below. The four frequency slots and Clusters of the
        /// new DTO are left for GetHiData to fill.
        /// </summary>
        private HiDataDto PrepareHiDataDto(HiData hiData)
        {
            return new HiDataDto()
            {
                Brand = hiData.Brand,
                HIName = hiData.HIName,
                HIEnabled = hiData.HIEnabled,
                Version = hiData.Version,
                HIBrand = hiData.HIBrand,
                HISelectable = hiData.HISelectable,
                DeviceType = hiData.DeviceType,
                CouplingType = hiData.CouplingType,
                ProductGroupText = hiData.ProductGroupText,
                NCluster = hiData.NCluster,
                VCMin = hiData.VCMin,
                VCMax = hiData.VCMax,
                VCStepSize = hiData.VCStepSize,
                ClusterInstant = hiData.ClusterInstant,
                GMax = hiData.GMax,
                LoMax = hiData.LoMax,
                FourBand = hiData.FourBand,
                HITypeId = hiData.HITypeId,
                Category = hiData.Category
            };
        }



        /// <summary>
        /// Reverses PrepareHiDataDto for the same field set and is used by SaveHiData before the
        /// record is written. Frequency and cluster data on the DTO are not carried into the
        /// record, and record fields not listed here keep their defaults.
        /// </summary>
        private HiData PrepareHiData(HiDataDto hiDataDto)
        {
            return new HiData()
            {
                Brand = hiDataDto.Brand,
                HIName = hiDataDto.HIName,
                HIEnabled = hiDataDto.HIEnabled,
                Version = hiDataDto.Version,
                HIBrand = hiDataDto.HIBrand,
                HISelectable = hiDataDto.HISelectable,
                DeviceType = hiDataDto.DeviceType,
                CouplingType = hiDataDto.CouplingType,
                ProductGroupText = hiDataDto.ProductGroupText,
                NCluster = hiDataDto.NCluster,
                VCMin = hiDataDto.VCMin,
                VCMax = hiDataDto.VCMax,
                VCStepSize = hiDataDto.VCStepSize,
                ClusterInstant = hiDataDto.ClusterInstant,
                GMax = hiDataDto.GMax,
                LoMax = hiDataDto.LoMax,
                FourBand = hiDataDto.FourBand,
                HITypeId = hiDataDto.HITypeId,
                Category = hiDataDto.Category
            };
        }

        #endregion
        #region Specific Fitting requests and other stuff
        /// <summary>
        /// Method to PrepareFrequency
        /// </summary>
        private HiDataDto PrepareFrequency(HiDataDto hiData)
        {
            // Stamps the fixed keys that GetHiData later finds with a lower-case comparison, so
            // "V500Hz" here is matched as "v500hz" there. The DTO is changed in place and the same
            // instance is returned. The four frequency objects must already exist, or these
            // assignments throw.
            hiData.V500Hz.Freq = "V500Hz";
            hiData.V1Khz.Freq = "V1Khz";
            hiData.V2Khz.Freq = "V2Khz";
            hiData.V4Khz.Freq = "V4Khz";
            // Copying the parent's name and coupling type gives each frequency row the same pair
            // that GetFrequencyData is later queried with. This is how the rows are tied back to
            // their record.
            hiData.V500Hz.HIName = hiData.V1Khz.HIName = hiData.V2Khz.HIName = hiData.V4Khz.HIName = hiData.HIName;
            hiData.V500Hz.CouplingType = hiData.V1Khz.CouplingType = hiData.V2Khz.CouplingType = hiData.V4Khz.CouplingType = hiData.CouplingType;
            return hiData;
        }
        /// <summary>
        /// Method to GetHiData
        ///                 Reads all the Hidata with their frequencies and clusters from the database
        /// </summary>
        /// <returns></returns>
        private IList<HiDataDto> GetHiData()
        {
            // Builds one enriched DTO per repository record, in repository order. Nothing is
            // filtered here, so disabled records are included and callers filter afterwards.
            List<HiDataDto> result = new List<HiDataDto>();

            foreach (HiData hiData in _hiDataRepository.GetHiData())
            {
                HiDataDto hiDataDto = PrepareHiDataDto(hiData);
                // Frequency rows are fetched per record by name and coupling type. Each record
                // therefore costs two extra repository queries on top of the full read, and every
                // public caller of this method pays that once per call.
                IList<FrequencyData> frequencyData = _hiDataRepository.GetFrequencyData(hiData.HIName, hiData.CouplingType);
                // First throws InvalidOperationException when a record lacks any of the four
                // frequency keys, so one incomplete record makes the whole load fail. The stored
                // key is lower-cased before comparing, so "V1KHZ" and "v1khz" both match.
                hiDataDto.V500Hz =
                    frequencyData.First(x => x.Freq.ToLower().Equals("v500hz"));
                hiDataDto.V1Khz =
                    frequencyData.First(x => x.Freq.ToLower().Equals("v1khz"));
                hiDataDto.V2Khz =
                    frequencyData.First(x => x.Freq.ToLower().Equals("v2khz"));
                hiDataDto.V4Khz =
                    frequencyData.First(x => x.Freq.ToLower().Equals("v4khz"));


                // Cluster rows are looked up by the same name and coupling-type pair; a record
                // without clusters gets an empty list.
                IList<ClusterData> clusterData = _hiDataRepository.GetClusterData(hiData.HIName, hiData.CouplingType);
                List<ClusterDto> clusterDtos = new List<ClusterDto>();
                foreach (ClusterData cluster in clusterData)
                {
                    clusterDtos.Add(MapCluster(cluster));
                }
                hiDataDto.Clusters = clusterDtos;
                result.Add(hiDataDto);
            }
            return result;
        }
        /// <summary>
        /// Method to MapFrequency
        /// </summary>
        public FrequencyData MapFrequency(FrequencyDto frequency)
        {
            // Field-for-field copy used by SaveHiData after PrepareFrequency has filled Freq,
            // HIName and CouplingType; the source must not be null.
            return new FrequencyData
            {
                FitRangeMax = frequency.FitRangeMax,
                FitRangeMin = frequency.FitRangeMin,
                FitRangeMaxUi = frequency.FitRangeMaxUi,
                FitRangeMinUi = frequency.FitRangeMinUi,
                FittingCalcAdd65 = frequency.FittingCalcAdd65,
                FittingCalcMulti65 = frequency.FittingCalcMulti65,
                Freq = frequency.Freq,
                HIName = frequency.HIName,
                OlgStat = frequency.OlgStat,
                CouplingType = frequency.CouplingType
            };
        }
        /// <summary>
        /// Method to MapCluster
        /// </summary>
        public ClusterData MapCluster(ClusterDto cluster)
        {
            // Field-for-field copy of a cluster, including its per-band values and ClusterNumber,
            // which GetLomaxForClusters later uses to order clusters.
            return new ClusterData()
            {
                HIName = cluster.HIName,
                LoMax = cluster.LoMax,
                V500Hz = cluster.V500Hz,
                V1Khz = cluster.V1Khz,
                V2Khz = cluster.V2Khz,
                V4Khz = cluster.V4Khz,
                GMax = cluster.GMax,
                ClusterNumber = cluster.ClusterNumber,
                CouplingType = cluster.CouplingType
            };
        }
        /// <summary>
        /// Method to GetHiTypeUri
        /// </summary>
        public string GetHiTypeUri(string hiName, String couplingType = null)
        {
            // Only the name is required; couplingType may be null.
            if (string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            // string.Equals treats two nulls as equal. A null couplingType therefore matches only
            // records whose CouplingType is null, not every coupling type.
            HiData device = _hiDataRepository.GetHiData().FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) && string.Equals(x.CouplingType, couplingType, StringComparison.CurrentCultureIgnoreCase));

            if (device == null) return null;
            // Builds "Protocol:Manufacturer/ICType/HITypeId/Variant". With Protocol "p",
            // Manufacturer "m", ICType "ic", HITypeId "42" and Variant "v", the result is
            // "p:m/ic/42/v", whose third '/'-segment is what GetHiName reads back. A null part
            // becomes an empty string in the concatenation.
            return device.Protocol + ":" + device.Manufacturer + "/" + device.ICType + "/" + device.HITypeId + "/" +
                   device.Variant;
        }
        /// <summary>
        /// Method to GetHiData
        /// </summary>
        public IList<HiDataDto> GetHiData(string brand, string hiBrand)
        {
            // Returns null for missing arguments but an empty list when nothing matches, so
            // callers must handle both.
            if (string.IsNullOrEmpty(brand) || string.IsNullOrEmpty(hiBrand))
            {
                return null;
            }

            // Loads the fully enriched list, so every returned DTO carries its frequency and
            // cluster data.
            var hiData = GetHiData();

            List<HiDataDto> filteredHiData = new List<HiDataDto>();

            // Keeps only enabled records whose Brand and HIBrand both match, sorted by Category
            // and then LoMax. Records equal on both keys keep repository order, because OrderBy is
            // a stable sort.
            if (hiData != null && hiData.Count > 0)
            {
                // Get all the devices by brand: 
                // Order them by Category and Lomax code
                var list = hiData.Where(x => string.Equals(x.Brand, brand, StringComparison.CurrentCultureIgnoreCase) 
                    && string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase)
                    && x.HIEnabled==true)
                    .OrderBy(x => x.Category)
                    .ThenBy(x => x.LoMax).ToList();

                // When the filter finds nothing, control falls through and the still-empty
                // filteredHiData list is returned.
                if (list != null && list.Count > 0)
                {
                    return list;
                }
            }

            return filteredHiData;
        }

        /// <summary>
        /// Matches Brand and HIName only, so when a name exists under several coupling types the
        /// first enriched record in repository order is returned. Disabled records are not
        /// excluded.
        /// </summary>
        public HiDataDto GetHiDataForHi(string brand, string hiName)
        {
            if (string.IsNullOrEmpty(brand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }
            var hiData = GetHiData();

            if (hiData != null && hiData.Count > 0)
            {
                // Get the device by Name: 
                return hiData.FirstOrDefault(x => string.Equals(x.Brand, brand, StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));
            }
            return null;
        }

        #endregion
        #region Updatehidata
        /// <summary>
        /// Method to SaveHIData
        /// </summary>
        public int SaveHiData(HiDataDto data)
        {
            // -1 remains the result if the record save throws. Otherwise the repository's return
            // value is kept even if a later frequency save throws, because the catch block
            // discards every exception.
            int result = -1;
            try
            {
                HiData hiData = PrepareHiData(data);
                // The record is written before its frequency rows; cluster rows are not written by
                // this method.
                result = _hiDataRepository.SaveHiData(hiData);

                // Must run before the four saves so that each frequency row carries its Freq key
                // and the parent's name and coupling type.
                data = PrepareFrequency(data);
                _hiDataRepository.SaveFrequencyData(MapFrequency(data.V500Hz));
                _hiDataRepository.SaveFrequencyData(MapFrequency(data.V1Khz));
                _hiDataRepository.SaveFrequencyData(MapFrequency(data.V2Khz));
                _hiDataRepository.SaveFrequencyData(MapFrequency(data.V4Khz));
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Saves the HI data as per selection by user.
        /// </summary>
        public int SaveHiData(Dictionary<string, bool> data)
        {
            // Stays -1 when no key of data matches a record name; otherwise it holds the result of
            // the last save.
            int result = -1;
            // Get the entire list of HI Data from the DB
            var shortHiData = GetHiData();

            // map selected hi, then save data as per selected indication
            foreach (var hiObj in shortHiData)
            {
                bool hiEnabled;

                // Every record whose HIName is a key gets saved, so a name with both Closed and
                // Open rows is updated twice: { "A": false } disables both rows of "A". Records
                // whose names are absent are left untouched. The lookup uses the dictionary's own
                // comparer, so with the default one the case must match exactly.
                if (data.TryGetValue(hiObj.HIName, out hiEnabled))
                {
                    hiObj.HIEnabled = hiEnabled;
                    // Goes through the DTO overload, which rewrites the record and its four
                    // frequency rows.
                    result = SaveHiData(hiObj);
                }
            }

            return result;
        }
        /// <summary>
        /// Method to DeleteAllHIData
        /// </summary>
        public int DeleteAllHiData()
        {
            // Returns the repository's result for the record deletion only; the results of the
            // frequency and cluster deletions are not reported.
            int result = -1;
            try
            {
                // Records are deleted first, then frequency rows, then cluster rows. If an earlier
                // delete throws, the later ones are skipped and the exception is swallowed.
                result = _hiDataRepository.DeleteAllHiData();
                _hiDataRepository.DeleteAllFrequencyData();
                _hiDataRepository.DeleteAllClusterData();
            }
            catch (Exception)
            {

            }
            return result;
        }
        #endregion
        #region Get Lomax, Fitting Range, productType, product name, couplingType names, devicename etc.
        /// <summary>
        /// Method to GetHILomax
        ///                 Returns a dictionary containing the clusters(keys) and the corresponding Lomax Values(values)
        /// </summary>
        /// <param name="hiBrand"></param>
        /// <param name="hiName"></param>
        /// <returns></returns>
        public Dictionary<EnumCluster, float> GetLomaxForClusters(string hiBrand, string hiName)
        {
            // Unlike GetHiData(brand, hiBrand), this lookup ignores HIEnabled, so disabled devices
            // still yield values.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiDataDto> hiData = GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            // Name plus HIBrand picks the first enriched record. When the name exists under
            // several coupling types, only that first record's clusters are used.
            HiDataDto device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase));

            if (device == null)
            {
                return null;
            }

            IList<ClusterDto> clusterDtos = device.Clusters;
            // A device without cluster rows gives null instead of a dictionary.
            if (clusterDtos.Count <= 0)
            {
                return null;
            }

			// Filter the clusters with cluster number zero and then order it with ascending cluster number
			clusterDtos = clusterDtos.Where(x => x.ClusterNumber != 0).OrderBy(x => x.ClusterNumber).ToList();
            // Needs at least six clusters with non-zero numbers after filtering; with fewer, the
            // indexer throws ArgumentOutOfRangeException, and any beyond six are ignored. Example:
            // numbers 0, 3, 1, 2, 4, 5, 6 become 1 to 6 once 0 is dropped and the rest sorted, so
            // P1 gets the LoMax of cluster 1 and P6 that of cluster 6.
            return new Dictionary<EnumCluster, float>()
            {
                {EnumCluster.P1, clusterDtos[0].LoMax},
                {EnumCluster.P2, clusterDtos[1].LoMax},
                {EnumCluster.P3, clusterDtos[2].LoMax},
                {EnumCluster.P4, clusterDtos[3].LoMax},
                {EnumCluster.P5, clusterDtos[4].LoMax},
                {EnumCluster.P6, clusterDtos[5].LoMax}
            };
        }

        /// <summary>
        /// Same mapping as the brand overload but matches HIName alone, so the first record with
        /// that name across all HI brands is used.
        /// </summary>
        public Dictionary<EnumCluster, float> GetLomaxForClusters(string hiName)
        {
            if (string.IsNullOrEmpty(hiName)) return null;

            IList<HiDataDto> hiData = GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            HiDataDto device = hiData.FirstOrDefault(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));

            if (device == null)
            {
                return null;
            }

            IList<ClusterDto> clusterDtos = device.Clusters;
            if (clusterDtos.Count <= 0)
            {
                return null;
            }

			// Filter the clusters with cluster number zero and then order it with ascending cluster number
			clusterDtos = clusterDtos.Where(x => x.ClusterNumber != 0).OrderBy(x => x.ClusterNumber).ToList();

            // Same six-cluster precondition as the other overload: P1 to P6 take the LoMax of the
            // first six non-zero cluster numbers in ascending order.
            return new Dictionary<EnumCluster, float>()
            {
                {EnumCluster.P1, clusterDtos[0].LoMax},
                {EnumCluster.P2, clusterDtos[1].LoMax},
                {EnumCluster.P3, clusterDtos[2].LoMax},
                {EnumCluster.P4, clusterDtos[3].LoMax},
                {EnumCluster.P5, clusterDtos[4].LoMax},
                {EnumCluster.P6, clusterDtos[5].LoMax}
            };
        }
        /// <summary>
        /// Method to GetFittingRange
        /// </summary>
        public Dictionary<int, float[]> GetFittingRange(string hiBrand, string hiName)
        {
            // Returns the FitRangeMin and FitRangeMax pair per band, whereas FittingRange returns
            // the Ui variants of those fields.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiDataDto> hiData = GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name: 
            HiDataDto device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase)
                );

            // Keys 500, 1000, 2000 and 4000 correspond to the V500Hz, V1Khz, V2Khz and V4Khz rows,
            // each mapped to a two-element array of minimum then maximum. The device is the first
            // record matching name and HIBrand, whatever its coupling type.
            if (device != null)
            {
                return new Dictionary<int, float[]>
                {
                    {
                        500,
                        new float[] {device.V500Hz.FitRangeMin, device.V500Hz.FitRangeMax}
                    },
                    {
                        1000,
                        new float[] {device.V1Khz.FitRangeMin, device.V1Khz.FitRangeMax}
                    },
                    {
                        2000,
                        new float[] {device.V2Khz.FitRangeMin, device.V2Khz.FitRangeMax}
                    },
                    {
                        4000,
                        new float[] {device.V4Khz.FitRangeMin, device.V4Khz.FitRangeMax}
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// Produces one UI range dictionary per coupling type, or a single one, and returns null
        /// rather than an empty list.
        /// </summary>
        public IList<Dictionary<int, float[]>> GetUiFittingRange(string hiBrand, string hiName, string couplingType = null, bool isOverview = false)
        {
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<Dictionary<int, float[]>> result = new List<Dictionary<int, float[]>>();

            // The non-short-circuit | evaluates both operands but gives the same result as ||. A
            // given coupling type filters by it. With isOverview and a null coupling type, null is
            // passed, which FittingRange treats as any coupling type, so the first match by name
            // and HIBrand is used.
            if (couplingType != null | isOverview)
            {
                Dictionary<int, float[]> list = FittingRange(hiBrand, hiName, couplingType);
                if (list != null)
                {
                    result.Add(list);
                }
            }
            else
            {
                // With no explicit coupling type, all types of the device are listed. A null
                // answer falls back to a single range without a coupling-type filter.
                IList<string> couplingTypes = GetCouplingTypes(hiBrand, hiName);

                if (couplingTypes == null)
                {
                    Dictionary<int, float[]> list = FittingRange(hiBrand, hiName);
                    if (list != null)
                    {
                        result.Add(list);
                    }
                }
                else
                {
                    // Adds one dictionary per listed coupling type, in list order, so duplicates
                    // in the list produce duplicate entries. A null entry, which GetCouplingTypes
                    // adds for a Custom record without a coupling type, again matches any coupling
                    // type in FittingRange.
                    foreach (string hiCouplingType in couplingTypes)
                    {
                        Dictionary<int, float[]> item = FittingRange(hiBrand, hiName, hiCouplingType);

                        if (item != null)
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            // Null when no device matched at all.
            return result.Count > 0 ? result : null;
        }
        /// <summary>
        /// Method to GetUiFittingRangeWithoutBrand
        /// </summary>
        public IList<Dictionary<int, float[]>> GetUiFittingRangeWithoutBrand(string hiName, string couplingType = null,
            bool isOverview = false)
        {
            // Mirrors GetUiFittingRange but passes a null brand throughout, so records of every HI
            // brand with that name are considered and the first in repository order wins.
            if (string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<Dictionary<int, float[]>> result = new List<Dictionary<int, float[]>>();

            if (couplingType != null | isOverview)
            {
                Dictionary<int, float[]> list = FittingRange(null, hiName, couplingType);
                if (list != null)
                {
                    result.Add(list);
                }
            }
            else
            {
                // Uses the name-only overload of GetCouplingTypes, so coupling types come from
                // records of all HI brands sharing the name.
                IList<string> couplingTypes = GetCouplingTypes(hiName);

                if (couplingTypes == null)
                {
                    Dictionary<int, float[]> list = FittingRange(null, hiName);
                    if (list != null)
                    {
                        result.Add(list);
                    }
                }
                else
                {
                    foreach (string hiCouplingType in couplingTypes)
                    {
                        Dictionary<int, float[]> item = FittingRange(null, hiName, hiCouplingType);

                        if (item != null)
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            return result.Count > 0 ? result : null;
        }
        /// <summary>
        /// Method to FittingRange
        /// </summary>
        private Dictionary<int, float[]> FittingRange(string hiBrand, string hiName, string couplingType = null)
        {
            // Each call reloads the enriched list, so the coupling-type loops above repeat the
            // full load once per type.
            IList<HiDataDto> hiData = GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name: 
            HiDataDto device = hiData.FirstOrDefault(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase)
                                                       && (hiBrand == null || string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase))
                                                       && (couplingType == null || string.Equals(x.CouplingType, couplingType, StringComparison.CurrentCultureIgnoreCase)));

            // A null hiBrand or couplingType drops that condition from the match, while the name
            // must always match, ignoring case. Values come from FitRangeMinUi and FitRangeMaxUi,
            // keyed 500, 1000, 2000 and 4000 as in GetFittingRange.
            if (device != null)
            {
                return new Dictionary<int, float[]>
                {
                    {
                        500,
                        new float[] {device.V500Hz.FitRangeMinUi, device.V500Hz.FitRangeMaxUi}
                    },
                    {
                        1000,
                        new float[] {device.V1Khz.FitRangeMinUi, device.V1Khz.FitRangeMaxUi}
                    },
                    {
                        2000,
                        new float[] {device.V2Khz.FitRangeMinUi, device.V2Khz.FitRangeMaxUi}
                    },
                    {
                        4000,
                        new float[] {device.V4Khz.FitRangeMinUi, device.V4Khz.FitRangeMaxUi}
                    }
                };
            }

            return null;
        }
        /// <summary>
        /// Method to GetCouplingTypes
        /// </summary>
        public IList<string> GetCouplingTypes(string hiBrand, string hiName)
        {
            // Reads raw records only, so no frequency or cluster rows are loaded.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            // Filter Devices for the selected device in the list
            IList<HiData> list = hiData.Where(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) && string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase)).ToList();
            if (list != null)
            {
                IList<string> result = new List<string>();
                // Keeps every non-null coupling type in repository order, duplicates included. A
                // null coupling type is kept only when ProductGroupText equals the text of
                // ProductGroup.Custom, so a Custom record without a coupling type contributes a
                // null entry, which GetUiFittingRange passes on as a wildcard. Other null entries
                // are dropped.
                foreach (var device in list)
                {
                    if (device.CouplingType != null)
                    {
                        result.Add(device.CouplingType);
                    }
                    else if (device.CouplingType == null)
                    {
                        if (device.ProductGroupText == ProductGroup.Custom.ToString())
                        {
                            result.Add(device.CouplingType);
                        }
                    }
                }
                // An empty result becomes null, which GetUiFittingRange reads as one range without
                // a coupling-type filter.
                if (result.Count > 0)
                    return result;
            }

            return null;
        }
        /// <summary>
        /// Method to GetCouplingTypes
        /// </summary>
        public IList<string> GetCouplingTypes(string hiName)
        {
            // Same rules as the brand overload, applied to every record with this name whatever
            // its HIBrand.
            if (string.IsNullOrEmpty(hiName))
            {
                return null;
            }
            IList<HiData> hiData = _hiDataRepository.GetHiData();

            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name: 
            IList<HiData> list = hiData.Where(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase)).ToList();
            if (list != null)
            {
                IList<string> result = new List<string>();
                foreach (var device in list)
                {
                    if (device.CouplingType != null)
                    {
                        result.Add(device.CouplingType);
                    }
                    else if (device.CouplingType == null)
                    {
                        if (device.ProductGroupText == ProductGroup.Custom.ToString())
                        {
                            result.Add(device.CouplingType);
                        }
                    }
                }
                if (result.Count > 0)
                    return result;
            }

            return null;
        }
        /// <summary>
        /// Method to GetUiCouplingTypes
        /// </summary>

        public IList<string> GetUiCouplingTypes(string hiBrand, string hiName)
        {
            // Unlike GetCouplingTypes, the result is derived from the product group, not from
            // stored coupling types.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            var product = GetProductGroup(hiBrand, hiName);

            ProductGroup group;
            // Enum.TryParse here is case-sensitive and its return value is ignored. For null or
            // unrecognised text, group keeps the enum's zero value and the switch decides from
            // that.
            Enum.TryParse(product, out group);

            IList<string> result = new List<string>();

            // Iem, Nos, S, P and SP offer Closed and Open; Custom adds Earhanger; any other group
            // yields an empty list.
            switch (group)
            {
                case ProductGroup.Iem:
                case ProductGroup.Nos:
                case ProductGroup.S:
                case ProductGroup.P:
                case ProductGroup.SP:
                    result.Add(EnumMold.Closed.ToString());
                    result.Add(EnumMold.Open.ToString());
                    break;

                case ProductGroup.Custom:
                    result.Add(EnumMold.Closed.ToString());
                    result.Add(EnumMold.Open.ToString());
                    result.Add(EnumMold.Earhanger.ToString());
                    break;
            }
            // When molds are used, the list is returned as built, or null if empty.
            if (_configurationManager.GetIsMoldsUsed())
            {
                return result.Count > 0 ? result : null;
            }
            //if UsedMolds is false
            if (result.Contains(EnumMold.Open.ToString()))
            {
                // With molds off, only Open is removed: a Custom device gets Closed and Earhanger,
                // and the other listed groups get Closed alone.
                result.Remove(EnumMold.Open.ToString());
            }

            return result.Count > 0 ? result : null;
        }
        /// <summary>
        /// Method to GetClusterInstant
        /// </summary>
        public int GetClusterInstant(string brand, string hiName, string mold = null)
        {
            // Returns -1 for missing arguments, an empty table or no match.
            if (string.IsNullOrEmpty(brand) || string.IsNullOrEmpty(hiName))
            {
                return -1;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();

            if (hiData.Count <= 0)
            {
                return -1;
            }

            // Get the device by Name: 
            var device = (mold == null) ? hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.Brand, brand, StringComparison.CurrentCultureIgnoreCase)) :
                hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.Brand, brand, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.CouplingType, mold, StringComparison.CurrentCultureIgnoreCase));

            // This lookup matches the Brand field, not HIBrand as most others do. Without a mold,
            // the first record for the name wins whatever its coupling type; with a mold,
            // CouplingType must also match, ignoring case.
            return device?.ClusterInstant ?? -1;
        }
        /// <summary>
        /// Gets the precise serie names based on Brand
        /// </summary>
        /// <param name="hiBrand"></param>
        /// <returns></returns>
        public IList<string> GetHiNames(string hiBrand)
        {
            // Disabled records are included, since only HIBrand is filtered.
            if (string.IsNullOrEmpty(hiBrand))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get all the devices by brand: 

            // Order them by Category and Lomax code
            var hiList = hiData.Where(x => string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase))
                .OrderBy(x => x.Category)
                .ThenBy(lomax => lomax.LoMax)
                .ToList()
                .Select(data => data.HIName).Distinct()
                .ToList();

            // Names are made distinct with ordinal, case-sensitive equality after sorting by
            // Category then LoMax. An HI brand with no records gives an empty list rather than
            // null, because ToList never returns null.
            if (hiList != null)
            {
                return hiList;
            }
            return null;
        }

        // Returns all hi names of the brand with their enabled state
        public Dictionary<string, bool> GetTailoredHiNames(string hiBrand)
        {
            // Unlike GetHiNames, this reports each name together with its HIEnabled flag.
            if (string.IsNullOrEmpty(hiBrand))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get all the devices by brand: 

            // Order them by Category and Lomax code
            Dictionary<string, bool> resultDictionary = new Dictionary<string, bool>();

            var orderedData = hiData.Where(x => string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase))
                 .OrderBy(x => x.Category)
                 .ThenBy(lomax => lomax.LoMax)
                 .ToList();

            // When a name has several records, the one that sorts first by Category and then LoMax
            // sets the flag, and later duplicates are skipped. Example: if "A" has an enabled
            // Closed row with the lower Category and a disabled Open row, "A" maps to true.
            foreach(var item in orderedData)
            {
                if(!resultDictionary.ContainsKey(item.HIName))
                    resultDictionary.Add(item.HIName, item.HIEnabled);
            }

            // An HI brand with no records returns an empty dictionary, not null.
            return resultDictionary;
        }

        /// <summary>
        /// Gets the HiBrands based on device Brand
        /// </summary>
        /// <param name="brand"></param>
        /// <returns></returns>
        public IList<string> GetHiBrands(string brand)
        {
            // Filters on Brand and returns each distinct HIBrand; an unknown brand gives an empty
            // list.
            if (string.IsNullOrEmpty(brand))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get all the devices by brand: 
            var hiBrandList = hiData.Where(x => string.Equals(x.Brand, brand, StringComparison.CurrentCultureIgnoreCase))
                .ToList()
                .Select(data => data.HIBrand).Distinct()
                .ToList();

            if (hiBrandList != null)
            {
                return hiBrandList;
            }
            return null;
        }
        /// <summary>
        /// Gets the HiBrands
        /// </summary>
        /// <returns></returns>
        public IList<string> GetHiBrands()
        {
            // Null only when the table is empty; otherwise every distinct HIBrand, including those
            // of disabled records and a null HIBrand if one is stored.
            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get all the HiBrands: 
            var hiBrandList = hiData.ToList()
                .Select(data => data.HIBrand).Distinct()
                .ToList();

            if (hiBrandList != null)
            {
                return hiBrandList;
            }
            return null;
        }
        /// <summary>
        /// Gets the ProductGroup
        /// </summary>
        public string GetProductGroup(string hiBrand, string hiName)
        {
            // The returned text is what GetUiCouplingTypes parses into ProductGroup; null means
            // empty input or no match.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name and Brand: 
            HiData device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase));

            return device?.ProductGroupText;
        }
        //Return product group based upon hi name only
        public string GetProductGroup(string hiName)
        {
            // Matches name only, so when the same name exists under several HI brands the first
            // record in repository order decides.
            if (string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name: 
            HiData device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));

            return device?.ProductGroupText;
        }
        /// <summary>
        /// Gets the DeviceType e.g. BTE, RITE etc.
        /// </summary>
        /// <param name="hiBrand"></param>
        /// <param name="hiName"></param>
        /// <returns></returns>
        public string GetDeviceType(string hiBrand, string hiName)
        {
            // Returns the first record matching name and HIBrand; coupling type plays no part.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name and Brand: 
            HiData device = hiData.FirstOrDefault(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase));

            return device?.DeviceType;
        }
        /// <summary>
        /// Gets the device type based upon hi names
        /// </summary>
        public string GetDeviceType(string hiName)
        {
            // Name-only variant; the first record with that name across all HI brands supplies the
            // value.
            if (string.IsNullOrEmpty(hiName))
            {
                return null;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return null;
            }

            // Get the device by Name: 
            HiData device = hiData.FirstOrDefault(x => string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));

            return device?.DeviceType;
        }
        /// <summary>
        /// Gets the device lomax
        /// </summary>
        public int GetDeviceLomax(string hiBrand, string hiName)
        {
            // -1 marks missing input, an empty table or no match. Otherwise this is the record's
            // own LoMax, not the per-cluster LoMax values from GetLomaxForClusters.
            if (string.IsNullOrEmpty(hiBrand) || string.IsNullOrEmpty(hiName))
            {
                return -1;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return -1;
            }

            // Get the device by Name and Brand: 
            HiData device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase) &&
                string.Equals(x.HIBrand, hiBrand, StringComparison.CurrentCultureIgnoreCase));

            if (device != null)
            {
                return device.LoMax;
            }
            return -1;
        }
        // Returns Lomax based upon Hi names only
        public int GetDeviceLomax(string hiName)
        {
            // Name-only variant; the first record in repository order across all HI brands
            // supplies the value.
            if (string.IsNullOrEmpty(hiName))
            {
                return -1;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return -1;
            }

            // Get the device by Name: 
            HiData device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));

            if (device != null)
            {
                return device.LoMax;
            }
            return -1;
        }

        /// <summary>
        /// Returns false for missing input, an empty table or an unknown name, just as for a known
        /// device without the flag.
        /// </summary>
        public bool GetDeviceSupportForFourBand(string hiName)
        {
            if (string.IsNullOrEmpty(hiName))
            {
                return false;
            }

            IList<HiData> hiData = _hiDataRepository.GetHiData();
            if (hiData.Count <= 0)
            {
                return false;
            }

            // Get the device by Name: 
            HiData device = hiData.FirstOrDefault(x =>
                string.Equals(x.HIName, hiName, StringComparison.CurrentCultureIgnoreCase));

            if (device == null)
            {
                return false;
            }

            // Only a stored value of exactly 1 counts; 0, 2 or any other value gives false.
            if (device.FourBand == 1)
            {
                return true;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
