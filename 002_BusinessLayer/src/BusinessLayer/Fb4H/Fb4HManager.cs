/*
 * Reads a batch of per-minute sound packages from the master hearing instrument and folds them
 * into the current day's stored calculation details and summary. StartFb4HOperations fetches and
 * validates the batch, pushes the raw packages to an optional UI callback, then runs
 * UpdateFb4HDetailsForTheDay. That method calls the Fill steps in a fixed order and saves both day
 * records. Running day state sits in shared preferences under the key constants: per-30-minute
 * slot lists, whole-day level lists, per-batch medians, own-voice values and day maxima. These are
 * cleared whenever a day's calculation record is created for the first time. Each step splits
 * packages the same way: Wind at or below 0.1 counts as windless, anything above as wind noise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.DataFetchingService;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Utilities;
using Plugin.BLE.Abstractions.Contracts;
using IDataFetchingService = BluetoothLE.Core.BusinessLayer.DataFetchingService.IDataFetchingService;

namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    /// <summary>
    /// Turns each batch into day records through Fb4HCalculator and the data manager, keeping the
    /// running values between batches in shared preferences.
    /// </summary>
    public class Fb4HManager : IFb4HManager
    {
        /// <summary>
        /// Tag passed with every log and file-log line written by this class.
        /// </summary>
        private const string LogTag = "Fb4HManager";
        /// <summary>
        /// Format of the date string used as the key for a day's records; the previous-day lookups
        /// parse it back.
        /// </summary>
        public const string DateFormat = "MMddyyyy";
        /// <summary>
        /// Upper bound, in minutes, for a day's usage time when the previous day's record is
        /// extended.
        /// </summary>
        private const int TotalMinsInADay = 1440;

        /// <summary>
        /// Shared preference key for the name of the current 30-minute slot, such as "Mean29".
        /// </summary>
        private const string MeanIndexKey = "MeanIndex";
        /// <summary>
        /// Keys for the level means collected within the current 30-minute slot, one for windless
        /// and one for wind-noise packages.
        /// </summary>
        private const string WindlessMeanValuesKey = "WindlessMeanValues";
        private const string WindnoiseMeanValuesKey = "WindnoiseMeanValues";
        /// <summary>
        /// Keys for the own-voice values collected over the day, windless and wind-noise, read by
        /// FillCommunicationBarValue.
        /// </summary>
        private const string WindlessOvdValuesKey = "WindlessOvdValues";
        private const string WindnoiseOvdValuesKey = "WindnoiseOvdValues";
        /// <summary>
        /// Keys for the list of per-batch medians, one median appended per batch, used for the low,
        /// moderate and high split.
        /// </summary>
        private const string AllPackageWindlessMeanValuesKey = "AllPackageWindlessMeanValues";
        private const string AllPackageWindnoiseMeanValuesKey = "AllPackageWindnoiseMeanValues";
        /// <summary>
        /// Keys for every level mean received during the day, used for the average dB and the
        /// listening effort.
        /// </summary>
        private const string AllWindlessNoiseLevelsKey = "AllWindlessNoiseLevels";
        private const string AllWindnoiseNoiseLevelsKey = "AllWindnoiseNoiseLevels";
        /// <summary>
        /// Keys for the highest maximum dB stored so far today, one for windless and one for wind
        /// noise.
        /// </summary>
        private const string WindlessMax = "WindlessMax";
        private const string WindnoiseMax = "WindnoiseMax";

        private readonly IDataFetchingService _dataFetchingService;
        private readonly Fb4HCalculator _fb4HCalculator;
        private readonly DBManager.IFb4HDataManager _fb4HDataManager;

        /// <summary>
        /// Optional UI callback; it stays null when no implementation is registered in the
        /// container.
        /// </summary>
        private IFb4HNewDataCallback _fb4HNewDataCallback;

        /// <summary>
        /// Not injected: GetEarSide resolves and overwrites it on every call.
        /// </summary>
        private IFoundationConfigurationManager _configurationManager;
        private readonly ILogger _logger;
        private readonly PairedHis _pairedHis;
        private readonly ISharedPreference _sharedPreference;
        private readonly IConfigFileManager _configFileManager;

        /// <summary>
        /// Set only when listening effort becomes available for the first time during a run;
        /// StartFb4HOperations resets it and passes it to the UI.
        /// </summary>
        private bool _notifyUiAboutListeningEffort = false;

        /// <summary>
        /// Stores the injected services, then looks up the optional callback, which is not a
        /// constructor parameter.
        /// </summary>
        public Fb4HManager(IDataFetchingService dataFetchingService, PairedHis pairedHis, Fb4HCalculator fb4HCalculator, ILogger logger,
            DBManager.IFb4HDataManager fb4HDataManager, ISharedPreference sharedPreference, IConfigFileManager configFileManager)
        {
            _dataFetchingService = dataFetchingService;
            _pairedHis = pairedHis;
            _fb4HCalculator = fb4HCalculator;
            _logger = logger;
            _fb4HDataManager = fb4HDataManager;
            _sharedPreference = sharedPreference;
            _configFileManager = configFileManager;
            ResolveContainerObjects();
        }

        /// <summary>
        /// The callback is resolved only if it is registered, so a missing registration leaves the
        /// field null instead of throwing.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                if (scope.IsRegistered<IFb4HNewDataCallback>())
                {
                    _fb4HNewDataCallback = scope.Resolve<IFb4HNewDataCallback>();
                }
            }
        }

        /// <summary>
        /// Entry point for one read cycle. No exception escapes: failures are logged and the
        /// returned task completes normally.
        /// </summary>
        public async Task StartFb4HOperations()
        {
            try
            {
                // The date is captured before the await, so a batch read across midnight is still
                // filed under the day the read began.
                var currentDate = DateTime.Now.ToString(DateFormat);

                _logger.Log(LogTag, "StartFb4hOperations");
                _logger.File(LogTag, "StartFb4hOperations");
                var device = _pairedHis.GetMasterHi();
                var fb4HData = await _dataFetchingService.ReadFb4HData(device);

                // Only a batch of exactly 15 packages is processed. Every later step counts each
                // package as one minute, so a batch adds 15 minutes.
                if (null != fb4HData && 15 == fb4HData.Count)
                {
                    // The last package's counter marks the device's operation time at the end of
                    // this batch.
                    int operationTimer = fb4HData.Last().OperationTimeCounter;

                    _logger.Log(LogTag, "operationTimer : " + operationTimer);
                    _logger.File(LogTag, "operationTimer : " + operationTimer);

                    // The device Id string is matched against the configured left and right
                    // addresses.
                    EnumEarSide side = GetEarSide(device.Id.ToString());
                    if (_fb4HNewDataCallback != null)
                    {
                        // The raw batch goes to the UI before the day records are updated, so the
                        // UI sees it even if the calculation later fails.
                        _fb4HNewDataCallback.Fb4HDataUpdated(fb4HData, side);
                    }
                    else
                    {
                        _logger.Log(LogTag, "Fitbitcallback is null . So F4HData is not updated to UI Layer");
                    }

                    // Reset before the update so the flag reports only a first-time availability
                    // reached in this run.
                    _notifyUiAboutListeningEffort = false;
                    //update the db with received values
                    EnumFb4HCalculationStatus status = UpdateFb4HDetailsForTheDay(currentDate, fb4HData, operationTimer);
                    if (EnumFb4HCalculationStatus.Success == status)
                    {
                        if (_fb4HNewDataCallback != null)
                        {
                            // Sent only when the update succeeded and all records were saved; the
                            // flag tells the UI whether listening effort just became available.
                            _fb4HNewDataCallback.Fb4HDataUpdated(_notifyUiAboutListeningEffort);
                        }
                        else
                        {
                            _logger.Log(LogTag, "Fitbitcallback is null . So F4HData is not updated to UI Layer");
                        }
                    }
                    else
                    {
                        _logger.Log(LogTag, "Fb4H calculation failed");
                    }
                }
                else
                {
                    _logger.Log(LogTag, "Invalid fitbit data");
                }
            }
            catch (System.Exception ex)
            {
                _logger.Log(LogTag, ex.Message);
            }
        }

        /// <summary>
        /// Merges one batch into today's records and saves them. Returns Failure on any exception.
        /// Previous-day records and shared preference lists written before the exception stay
        /// written.
        /// </summary>
        private EnumFb4HCalculationStatus UpdateFb4HDetailsForTheDay(string currentDate, List<Fb4HPackage> fb4HPackages, int operationTimer)
        {
            try
            {
                // Both records are looked up by the date string; a null calculation record means
                // this is the day's first batch.
                Fb4HCalculationDetails currentDayFb4HCalcRecord = _fb4HDataManager.GetFb4HCalculationDetails(currentDate);
                Fb4HSummary currentDayFb4HSummaryRecord = _fb4HDataManager.GetFb4HSummary(currentDate);

                // Minutes since midnight, read once and used below as the cap for today's usage
                // time and the gap credited to today.
                int totalMins = TotalMinsOver();
                // First batch of the day. The running lists from shared preferences are cleared,
                // new records start with first and last timer equal to this batch's counter, and
                // any summary found for the date is replaced.
                if (null == currentDayFb4HCalcRecord)
                {
                    ClearSharedPreferencesValues();

                    currentDayFb4HCalcRecord = new Fb4HCalculationDetails();
                    currentDayFb4HCalcRecord.Date = currentDate;
                    currentDayFb4HCalcRecord.FirstKnownOpTimer = operationTimer;
                    currentDayFb4HCalcRecord.LastKnownOpTimer = operationTimer;

                    currentDayFb4HSummaryRecord = new Fb4HSummary();
                    currentDayFb4HSummaryRecord.Date = currentDate;
                    currentDayFb4HSummaryRecord.IsListeningEffortAvailable = false;

                    // Both of yesterday's records are needed to split the time between yesterday's
                    // last known counter and today's first.
                    var previousDayFb4HCalcRecord = GetPreviousDayFb4HCalculationDetails(currentDate);
                    var previousDayFb4HSummaryRecord = GetPreviousDayFb4HSummary(currentDate);
                    if (null != previousDayFb4HCalcRecord && null != previousDayFb4HSummaryRecord)
                    {
                        // Operation time that passed between yesterday's last batch and today's
                        // first batch.
                        var opTimerDiff = currentDayFb4HCalcRecord.FirstKnownOpTimer - previousDayFb4HCalcRecord.LastKnownOpTimer;
                        // A difference of 15 or less is not split between the days.
                        if (opTimerDiff > 15)
                        {
                            _logger.File(LogTag, "diffInUsageTime : " + opTimerDiff);
                            //update first record
                            if (totalMins < opTimerDiff / 2)
                            {
                                currentDayFb4HCalcRecord.PreviousDayOpTimerGap =  totalMins;
                            }
                            else
                            {
                                currentDayFb4HCalcRecord.PreviousDayOpTimerGap = opTimerDiff / 2;
                            }
                            _logger.File(LogTag, "Updated current day fb4h calc record with PreviousDayOpTimerGap : " + currentDayFb4HCalcRecord.PreviousDayOpTimerGap);
                            //update last record
                            var usageTime = previousDayFb4HSummaryRecord.UsageTimeCounter;
                            // The other half goes to yesterday, capped so its usage does not
                            // exceed 1440. For example, usage 1400 plus half of 100 is 1450, so
                            // the gap becomes 1440 - 1400 = 40.
                            if (usageTime + (opTimerDiff / 2) <= TotalMinsInADay)
                            {
                                previousDayFb4HCalcRecord.NextDayOpTimerGap = opTimerDiff / 2;
                            }
                            else
                            {
                                previousDayFb4HCalcRecord.NextDayOpTimerGap = TotalMinsInADay - usageTime;
                            }
                            _logger.File(LogTag, "Updated previous day fb4h record with NextDayOpTimerGap : " + previousDayFb4HCalcRecord.NextDayOpTimerGap);
                            // Yesterday's usage is recalculated from its updated calculation
                            // record and both of its records are saved straight away, apart from
                            // today's save.
                            previousDayFb4HSummaryRecord.UsageTimeCounter = _fb4HCalculator.CalculateUsageTime(previousDayFb4HCalcRecord);
                            _logger.File(LogTag, "Updated previous day fb4h record with usagetimecounter : " + previousDayFb4HSummaryRecord.UsageTimeCounter);
                            _fb4HDataManager.SaveFb4HCalculationDetails(previousDayFb4HCalcRecord);
                            _fb4HDataManager.SaveFb4HSummary(previousDayFb4HSummaryRecord);
                        }
                        else
                        {
                            _logger.File(LogTag, "Calculate current day fb4h record usagetimecounter ");
                        }
                    }
                    else
                    {
                        currentDayFb4HCalcRecord.LastKnownOpTimer = operationTimer;
                        _logger.File(LogTag, "Updated current day fb4h record with LastKnownOpTimer : " + currentDayFb4HCalcRecord.LastKnownOpTimer);
                    }
                }
                else
                {
                    // Later batches of the day only move the last known counter forward; the first
                    // known counter stays as set by the first batch.
                    currentDayFb4HCalcRecord.LastKnownOpTimer = operationTimer;
                    _logger.File(LogTag, "Updated current day fb4h record with LastKnownOpTimer : " + currentDayFb4HCalcRecord.LastKnownOpTimer);
                }

                // Today's usage may not exceed the time elapsed since midnight. For example, at
                // 01:00 a calculated 75 is stored as 60.
                int usageTimeCounter = _fb4HCalculator.CalculateUsageTime(currentDayFb4HCalcRecord);
                if (usageTimeCounter <= totalMins)
                {
                    currentDayFb4HSummaryRecord.UsageTimeCounter = usageTimeCounter;
                }
                else
                {
                    currentDayFb4HSummaryRecord.UsageTimeCounter = totalMins;
                }
                _logger.File(LogTag, "Updated current day fb4h record with usagetimecounter : " + currentDayFb4HSummaryRecord.UsageTimeCounter);

                // Order matters. This step fills the shared preference lists that the sound
                // distribution and listening effort steps read.
                FillMedianAndAverageDbData(fb4HPackages, ref currentDayFb4HSummaryRecord);

                // This step adds the batch's minutes to WindlessMinutes and WindnoiseMinutes. The
                // maximum dB, distribution and communication bar steps use those totals to choose
                // the windless or wind-noise data.
                FillListeningEffortCalculationData(fb4HPackages, ref currentDayFb4HCalcRecord, ref currentDayFb4HSummaryRecord);

                FillMaximumDbForTheDay(fb4HPackages, ref currentDayFb4HSummaryRecord, ref currentDayFb4HCalcRecord);

                FillSoundDistributionLevels(ref currentDayFb4HSummaryRecord, ref currentDayFb4HCalcRecord);

                var configFile = _configFileManager.GetConfigFile();

                // The communication bar is filled only when a config file exists and its
                // OwnVoiceDetectionTraining flag is set.
                if ((null != configFile) && configFile.OwnVoiceDetectionTraining)
                {
                    FillCommunicationBarValue(fb4HPackages, ref currentDayFb4HSummaryRecord, ref currentDayFb4HCalcRecord);
                }

                // Today's records are saved only after every step has run without an exception.
                _fb4HDataManager.SaveFb4HCalculationDetails(currentDayFb4HCalcRecord);
                _fb4HDataManager.SaveFb4HSummary(currentDayFb4HSummaryRecord);

                return EnumFb4HCalculationStatus.Success;
            }
            catch (Exception ex)
            {
                _logger.File(LogTag, "Exception while calculating fitbit data" + ex.Message);
                return EnumFb4HCalculationStatus.Failure;
            }
        }

        /// <summary>
        /// Removes every day-scoped key declared above, windless and wind-noise alike, so a new day
        /// starts its lists and maxima empty.
        /// </summary>
        private void ClearSharedPreferencesValues()
        {
            _sharedPreference.ClearValue(MeanIndexKey);
            _sharedPreference.ClearValue(WindlessMeanValuesKey);
            _sharedPreference.ClearValue(AllWindlessNoiseLevelsKey);
            _sharedPreference.ClearValue(AllPackageWindlessMeanValuesKey);
            _sharedPreference.ClearValue(WindlessOvdValuesKey);
            _sharedPreference.ClearValue(WindlessMax);

            _sharedPreference.ClearValue(WindnoiseMeanValuesKey);
            _sharedPreference.ClearValue(AllWindnoiseNoiseLevelsKey);
            _sharedPreference.ClearValue(AllPackageWindnoiseMeanValuesKey);
            _sharedPreference.ClearValue(WindnoiseOvdValuesKey);
            _sharedPreference.ClearValue(WindnoiseMax);
        }

        /// <summary>
        /// Splits the day's per-batch medians into low, moderate and high through the calculator.
        /// It uses the windless list if any windless minute was counted today, otherwise the
        /// wind-noise list.
        /// </summary>
        private void FillSoundDistributionLevels(ref Fb4HSummary currentDayFb4HSummaryRecord, ref Fb4HCalculationDetails currentDayFb4HCalcRecord)
        {
            List<int> windnoiseMeanValuesList;

            if (currentDayFb4HCalcRecord.WindlessMinutes > 0)
            {
                windnoiseMeanValuesList = _sharedPreference.GetStringList(AllPackageWindlessMeanValuesKey).Select(int.Parse).ToList();
            }
            else
            {
                windnoiseMeanValuesList = _sharedPreference.GetStringList(AllPackageWindnoiseMeanValuesKey).Select(int.Parse).ToList();
            }

            //{Low, Moderate, High}
            int low, moderate, high;
            _fb4HCalculator.CalculateSoundLevelDistribution(windnoiseMeanValuesList, out low, out moderate, out high);
            currentDayFb4HSummaryRecord.Low = low;
            currentDayFb4HSummaryRecord.Moderate = moderate;
            currentDayFb4HSummaryRecord.High = high;
        }

        /// <summary>
        /// Keeps the day's highest maximum dB. It takes the calculator's maximum over this batch's
        /// truncated LevelMax values for the chosen wind class and compares it with the stored
        /// value.
        /// </summary>
        private void FillMaximumDbForTheDay(List<Fb4HPackage> fb4HPackages, ref Fb4HSummary currentDayFb4HSummaryRecord, ref Fb4HCalculationDetails currentDayFb4HCalcRecord)
        {
            var windlessLevelMaxList = new List<int>();
            var windnoiseLevelMaxList = new List<int>();

            foreach (Fb4HPackage pkg in fb4HPackages)
            {
                // Both lists are built for every package, but only one of them is used below,
                // chosen by the day's windless minute total.
                if (pkg.Wind <= 0.1)
                {
                    int levelMax = (int)pkg.LevelMax;
                    windlessLevelMaxList.Add(levelMax);
                }
                else
                {
                    int levelMax = (int)pkg.LevelMax;
                    windnoiseLevelMaxList.Add(levelMax);
                }
            }
            int db;
            if (currentDayFb4HCalcRecord.WindlessMinutes > 0)
            {
                int maximumDb = _fb4HCalculator.CalculateMaximumDb(windlessLevelMaxList);
                var stringValue = _sharedPreference.GetString(WindlessMax);
                // No stored value yet today, so this batch's maximum becomes the day's maximum.
                if (string.IsNullOrEmpty(stringValue))
                {
                    _sharedPreference.SetString(WindlessMax, maximumDb.ToString());
                    db = maximumDb;
                }
                else
                {
                    int temp;
                    // An unparsable stored value leaves temp at 0, so any positive batch maximum
                    // replaces it.
                    int.TryParse(stringValue, out temp);
                    // The stored value changes only when it is exceeded. For example, a stored
                    // "82" with a batch maximum of 79 keeps 82 in the summary and in preferences.
                    if (maximumDb > temp)
                    {
                        _sharedPreference.SetString(WindlessMax, maximumDb.ToString());
                        db = maximumDb;
                    }
                    else
                    {
                        db = temp;
                    }
                }
            }
            else
            {
                int maximumDb = _fb4HCalculator.CalculateMaximumDb(windnoiseLevelMaxList);
                var stringValue = _sharedPreference.GetString(WindnoiseMax);
                if (string.IsNullOrEmpty(stringValue))
                {
                    _sharedPreference.SetString(WindnoiseMax, maximumDb.ToString());
                    db = maximumDb;
                }
                else
                {
                    int temp;
                    int.TryParse(stringValue, out temp);
                    if (maximumDb > temp)
                    {
                        _sharedPreference.SetString(WindnoiseMax, maximumDb.ToString());
                        db = maximumDb;
                    }
                    else
                    {
                        db = temp;
                    }
                }
            }
            // Both branches set db, so the summary always receives the stored or new maximum of
            // the chosen wind class.
            currentDayFb4HSummaryRecord.MaximumdB = db;
        }

        /// <summary>
        /// Updates three kinds of shared preference lists from this batch's truncated LevelMean
        /// values: the 30-minute slot lists, the whole-day level lists and the per-batch median
        /// lists. It then writes the slot median into the matching MeanN field and the day's
        /// average dB into the summary.
        /// </summary>
        private void FillMedianAndAverageDbData(List<Fb4HPackage> fb4HPackages, ref Fb4HSummary currentDayFb4HSummaryRecord)
        {
            var windlessMeanValuesList = new List<string>();
            var windnoiseMeanValuesList = new List<string>();

            foreach (Fb4HPackage pkg in fb4HPackages)
            {
                // The mean is truncated to int and stored as text; every later read parses it back
                // with int.Parse or float.Parse.
                int levelMean = (int)pkg.LevelMean;

                if (pkg.Wind <= 0.1)
                {
                    windlessMeanValuesList.Add(levelMean.ToString());
                }
                else
                {
                    windnoiseMeanValuesList.Add(levelMean.ToString());
                }
            }

            //before 30 mins
            var currentMeanIndex = GetMeanIndex();
            // The slot lists hold only values from the current 30-minute slot. A new slot, or no
            // slot yet, replaces them with this batch; the same slot appends to them.
            var storedMeanIndex = _sharedPreference.GetString(MeanIndexKey);
            if (string.IsNullOrEmpty(storedMeanIndex))
            {
                _sharedPreference.SetString(MeanIndexKey, currentMeanIndex);
                _sharedPreference.SetStringList(WindlessMeanValuesKey, windlessMeanValuesList);
                _sharedPreference.SetStringList(WindnoiseMeanValuesKey, windnoiseMeanValuesList);
            }
            else if (storedMeanIndex == currentMeanIndex)
            {
                var windlessValueList = _sharedPreference.GetStringList(WindlessMeanValuesKey) ?? new List<string>();
                windlessValueList.AddRange(windlessMeanValuesList);
                _sharedPreference.SetStringList(WindlessMeanValuesKey, windlessValueList);

                var windnoiseValueList = _sharedPreference.GetStringList(WindnoiseMeanValuesKey) ?? new List<string>();
                windnoiseValueList.AddRange(windnoiseMeanValuesList);
                _sharedPreference.SetStringList(WindnoiseMeanValuesKey, windnoiseValueList);
            }
            else if (storedMeanIndex != currentMeanIndex)
            {
                _sharedPreference.SetString(MeanIndexKey, currentMeanIndex);
                _sharedPreference.SetStringList(WindlessMeanValuesKey, windlessMeanValuesList);
                _sharedPreference.SetStringList(WindnoiseMeanValuesKey, windnoiseMeanValuesList);
            }
            //date level
            var allWindlessLevelsList = _sharedPreference.GetStringList(AllWindlessNoiseLevelsKey);
            var allWindnoiseLevelsList = _sharedPreference.GetStringList(AllWindnoiseNoiseLevelsKey);
            if (null == allWindlessLevelsList)
            {
                _sharedPreference.SetStringList(AllWindlessNoiseLevelsKey, windlessMeanValuesList);
            }
            else
            {
                allWindlessLevelsList.AddRange(windlessMeanValuesList);
                _sharedPreference.SetStringList(AllWindlessNoiseLevelsKey, allWindlessLevelsList);
            }
            if (null == allWindnoiseLevelsList)
            {
                _sharedPreference.SetStringList(AllWindnoiseNoiseLevelsKey, windnoiseMeanValuesList);
            }
            else
            {
                allWindnoiseLevelsList.AddRange(windnoiseMeanValuesList);
                _sharedPreference.SetStringList(AllWindnoiseNoiseLevelsKey, allWindnoiseLevelsList);
            }

            //For noise distribution calculation
            if (windlessMeanValuesList.Count > 0)
            {
                var allWindlessMeanValues = windlessMeanValuesList.Select(int.Parse).ToList();
                var medianLevel = _fb4HCalculator.CalculateMedian(allWindlessMeanValues);
                var existingWindlessList = _sharedPreference.GetStringList(AllPackageWindlessMeanValuesKey);
                if (null == existingWindlessList)
                {
                    _sharedPreference.SetStringList(AllPackageWindlessMeanValuesKey, new List<string>() { medianLevel.ToString() });
                }
                else
                {
                    existingWindlessList.AddRange(new List<string>() { medianLevel.ToString() });
                    _sharedPreference.SetStringList(AllPackageWindlessMeanValuesKey, existingWindlessList);
                }
            }
            else
            {
                var allWindnoiseMeanValues = windnoiseMeanValuesList.Select(int.Parse).ToList();
                var medianValue = _fb4HCalculator.CalculateMedian(allWindnoiseMeanValues);
                var existingWindnoiseList = _sharedPreference.GetStringList(AllPackageWindnoiseMeanValuesKey);
                if (null == existingWindnoiseList)
                {
                    _sharedPreference.SetStringList(AllPackageWindnoiseMeanValuesKey, new List<string>() { medianValue.ToString() });
                }
                else
                {
                    existingWindnoiseList.AddRange(new List<string>() { medianValue.ToString() });
                    _sharedPreference.SetStringList(AllPackageWindnoiseMeanValuesKey, existingWindnoiseList);
                }
            }

            List<int> windlessMeanValues;
            // The slot median uses the windless slot values when there are any and falls back to
            // the wind-noise slot values.
            var windless = _sharedPreference.GetStringList(WindlessMeanValuesKey);
            if (null != windless && windless.Count > 0)
            {
                windlessMeanValues = windless.Select(int.Parse).ToList();
            }
            else
            {
                windlessMeanValues = _sharedPreference.GetStringList(WindnoiseMeanValuesKey).Select(int.Parse).ToList();
            }

            if (null != windlessMeanValues && windlessMeanValues.Count > 0)
            {
                var medianLevel = _fb4HCalculator.CalculateMedian(windlessMeanValues);
                // The median is written into the MeanN field for the current slot, so a later
                // batch in the same slot overwrites it with a median over more values.
                UpdateMean(medianLevel, currentMeanIndex, ref currentDayFb4HSummaryRecord);
            }
            // The average dB comes from all of the day's windless levels, or from all wind-noise
            // levels when none are windless. If both are empty, AveragedB is left unchanged.
            var allWindlessNoiseLevelsList = _sharedPreference.GetStringList(AllWindlessNoiseLevelsKey);
            if (null != allWindlessNoiseLevelsList && allWindlessNoiseLevelsList.Count > 0)
            {
                if (null != allWindlessNoiseLevelsList && allWindlessNoiseLevelsList.Count > 0)
                {
                    var allLevelMeans = allWindlessNoiseLevelsList.Select(int.Parse).ToList();
                    currentDayFb4HSummaryRecord.AveragedB = _fb4HCalculator.CalculateAverageDb(allLevelMeans);
                }
            }
            else
            {
                var allWindNoiseLevelsList = _sharedPreference.GetStringList(AllWindnoiseNoiseLevelsKey);
                if (null != allWindNoiseLevelsList && allWindNoiseLevelsList.Count > 0)
                {
                    var allLevelMeans = allWindNoiseLevelsList.Select(int.Parse).ToList();
                    currentDayFb4HSummaryRecord.AveragedB = _fb4HCalculator.CalculateAverageDb(allLevelMeans);
                }
            }
        }

        /// <summary>
        /// Adds this batch's minute counts and per-class raw values to the day's totals in the
        /// calculation record. Once enough minutes have built up, it computes listening effort.
        /// </summary>
        private void FillListeningEffortCalculationData(List<Fb4HPackage> fb4HPackages, ref Fb4HCalculationDetails fbCalcRecord,
            ref Fb4HSummary fbSummaryRecord)
        {
            int windlessSpeechInQuietMinutes = 0;
            int windlessSpeechInNoiseMinutes = 0;
            int windlessNoiseMinutes = 0;
            int windlessMusicMinutes = 0;
            int windlessCarMinutes = 0;
            int windlessQuietMinutes = 0;
            int windnoiseSpeechInQuietMinutes = 0;
            int windnoiseSpeechInNoiseMinutes = 0;
            int windnoiseNoiseMinutes = 0;
            int windnoiseMusicMinutes = 0;
            int windnoiseCarMinutes = 0;
            int windnoiseQuietMinutes = 0;
            int windlessMinutes = 0;
            int windNoiseMinutes = 0;

            foreach (var fb4HPackage in fb4HPackages)
            {
                // Each package counts as one minute of its wind class, and its Class1Raw to
                // Class6Raw values are added to the matching situation totals.
                if (fb4HPackage.Wind <= 0.1)
                {
                    windlessMinutes++;
                    windlessSpeechInQuietMinutes += fb4HPackage.Class1Raw;
                    windlessSpeechInNoiseMinutes += fb4HPackage.Class2Raw;
                    windlessNoiseMinutes += fb4HPackage.Class3Raw;
                    windlessMusicMinutes += fb4HPackage.Class4Raw;
                    windlessCarMinutes += fb4HPackage.Class5Raw;
                    windlessQuietMinutes += fb4HPackage.Class6Raw;
                }
                else
                {
                    windNoiseMinutes++;
                    windnoiseSpeechInQuietMinutes += fb4HPackage.Class1Raw;
                    windnoiseSpeechInNoiseMinutes += fb4HPackage.Class2Raw;
                    windnoiseNoiseMinutes += fb4HPackage.Class3Raw;
                    windnoiseMusicMinutes += fb4HPackage.Class4Raw;
                    windnoiseCarMinutes += fb4HPackage.Class5Raw;
                    windnoiseQuietMinutes += fb4HPackage.Class6Raw;
                }
            }

            // The record is loaded from the database for later batches, so these += build running
            // totals for the whole day.
            fbCalcRecord.WindlessMinutes += windlessMinutes;
            fbCalcRecord.WindnoiseMinutes += windNoiseMinutes;
            fbCalcRecord.WindlessSpeechInQuietMinutes += windlessSpeechInQuietMinutes;
            fbCalcRecord.WindlessSpeechInNoiseMinutes += windlessSpeechInNoiseMinutes;
            fbCalcRecord.WindlessNoiseMinutes += windlessNoiseMinutes;
            fbCalcRecord.WindlessMusicMinutes += windlessMusicMinutes;
            fbCalcRecord.WindlessCarMinutes += windlessCarMinutes;
            fbCalcRecord.WindlessQuietMinutes += windlessQuietMinutes;
            fbCalcRecord.WindnoiseSpeechInQuietMinutes += windnoiseSpeechInQuietMinutes;
            fbCalcRecord.WindnoiseSpeechInNoiseMinutes += windnoiseSpeechInNoiseMinutes;
            fbCalcRecord.WindnoiseNoiseMinutes += windnoiseNoiseMinutes;
            fbCalcRecord.WindnoiseMusicMinutes += windnoiseMusicMinutes;
            fbCalcRecord.WindnoiseCarMinutes += windnoiseCarMinutes;
            fbCalcRecord.WindnoiseQuietMinutes += windnoiseQuietMinutes;

            // Listening effort is calculated only after 240 minutes in total, which is 16 full
            // batches of 15 packages, and is recalculated on every batch after that.
            if (fbCalcRecord.WindlessMinutes + fbCalcRecord.WindnoiseMinutes >= 240)
            {
                List<float> windLessAllNoiseLevelsList = new List<float>();
                // All of the day's windless levels are used if any windless minute exists,
                // otherwise the wind-noise levels. If the chosen list is empty, an empty list is
                // passed.
                if (fbCalcRecord.WindlessMinutes > 0)
                {
                    var windlessNoiseLevels = _sharedPreference.GetStringList(AllWindlessNoiseLevelsKey);
                    if ((null != windlessNoiseLevels) && windlessNoiseLevels.Count > 0)
                    {
                        windLessAllNoiseLevelsList = windlessNoiseLevels.Select(float.Parse).ToList();
                    }
                }
                else
                {
                    var windlessNoiseLevels = _sharedPreference.GetStringList(AllWindnoiseNoiseLevelsKey);
                    if ((null != windlessNoiseLevels) && windlessNoiseLevels.Count > 0)
                    {
                        windLessAllNoiseLevelsList = windlessNoiseLevels.Select(float.Parse).ToList();
                    }
                }

                fbSummaryRecord.ListeningEffort = _fb4HCalculator.CalculateListeningEffort(windLessAllNoiseLevelsList, fbCalcRecord);

                // Only the first time effort becomes available is reported through the flag; later
                // recalculations leave the flag false.
                if (!fbSummaryRecord.IsListeningEffortAvailable)
                {
                    fbSummaryRecord.IsListeningEffortAvailable = true;
                    _notifyUiAboutListeningEffort = true;
                }
            }
        }

        /// <summary>
        /// Returns every listening situation whose raw value equals the largest of the six, so a
        /// tie returns more than one. For example, raws 3, 5, 5, 0, 0, 0 return SpeechInNoise and
        /// Noise.
        /// </summary>
        private List<EnumListeningSituation> GetDominantListeningSituations(Fb4HPackage fb4HPackage)
        {
            Dictionary<EnumListeningSituation, int> dictionary = new Dictionary<EnumListeningSituation, int>();

            dictionary.Add(EnumListeningSituation.SpeechInQuiet, fb4HPackage.Class1Raw);
            dictionary.Add(EnumListeningSituation.SpeechInNoise, fb4HPackage.Class2Raw);
            dictionary.Add(EnumListeningSituation.Noise, fb4HPackage.Class3Raw);
            dictionary.Add(EnumListeningSituation.Music, fb4HPackage.Class4Raw);
            dictionary.Add(EnumListeningSituation.Car, fb4HPackage.Class5Raw);
            dictionary.Add(EnumListeningSituation.Quiet, fb4HPackage.Class6Raw);

            int maxValue = 0;
            List<EnumListeningSituation> temp = new List<EnumListeningSituation>();

            foreach (KeyValuePair<EnumListeningSituation, int> entry in dictionary)
            {
                if (entry.Value >= maxValue)
                {
                    maxValue = entry.Value;
                }
            }

            foreach (KeyValuePair<EnumListeningSituation, int> entry in dictionary)
            {
                if (entry.Value == maxValue)
                {
                    temp.Add(entry.Key);
                }
            }
            return temp;
        }

        /// <summary>
        /// Collects own-voice values from packages with a single dominant situation that is neither
        /// Car nor Music, adds them to the day's lists, and after 240 minutes sets the
        /// communication bar.
        /// </summary>
        private void FillCommunicationBarValue(List<Fb4HPackage> fb4HPackages, ref Fb4HSummary currentDayFb4HSummaryRecord, ref Fb4HCalculationDetails currentDayFb4HCalcRecord)
        {
            List<string> windlessOvdValuesList = new List<string>();
            List<string> windnoiseOvdValuesList = new List<string>();

            foreach (Fb4HPackage pkg in fb4HPackages)
            {
                var list = GetDominantListeningSituations(pkg);
                // Tied packages, such as the 3, 5, 5 example, and Car- or Music-dominated packages
                // add no own-voice value.
                if ((1 == list.Count()) && (EnumListeningSituation.Car != list[0]) && (EnumListeningSituation.Music != list[0]))
                {
                    if (pkg.Wind <= 0.1)
                    {
                        windlessOvdValuesList.Add(pkg.OwnVoiceRaw.ToString());
                    }
                    else
                    {
                        windnoiseOvdValuesList.Add(pkg.OwnVoiceRaw.ToString());
                    }
                }
            }

            var allWindlessOvdLevelsList = _sharedPreference.GetStringList(WindlessOvdValuesKey);
            var allWindnoiseOvdLevelsList = _sharedPreference.GetStringList(WindnoiseOvdValuesKey);
            // The lists are appended to or created even when this batch added nothing, so a stored
            // list exists after the first run.
            if (null == allWindlessOvdLevelsList)
            {
                _sharedPreference.SetStringList(WindlessOvdValuesKey, windlessOvdValuesList);
            }
            else
            {
                allWindlessOvdLevelsList.AddRange(windlessOvdValuesList);
                _sharedPreference.SetStringList(WindlessOvdValuesKey, allWindlessOvdLevelsList);
            }
            if (null == allWindnoiseOvdLevelsList)
            {
                _sharedPreference.SetStringList(WindnoiseOvdValuesKey, windnoiseOvdValuesList);
            }
            else
            {
                allWindnoiseOvdLevelsList.AddRange(windnoiseOvdValuesList);
                _sharedPreference.SetStringList(WindnoiseOvdValuesKey, allWindnoiseOvdLevelsList);
            }

            // Uses the same day minute totals that FillListeningEffortCalculationData has already
            // increased for this batch.
            var totalMins = currentDayFb4HCalcRecord.WindlessMinutes + currentDayFb4HCalcRecord.WindnoiseMinutes;
            if (totalMins >= 240)
            {
                _logger.File(LogTag, "total mins : " + totalMins + " Calculate communication bar value ");
                List<int> ovdList = new List<int>();

                // The windless values are used if any windless minute was counted today, otherwise
                // the wind-noise values. An empty list is passed when the chosen key holds none.
                if (currentDayFb4HCalcRecord.WindlessMinutes > 0)
                {
                    var list = _sharedPreference.GetStringList(WindlessOvdValuesKey);
                    if ((null != list) && list.Count > 0)
                    {
                        ovdList = list.Select(int.Parse).ToList();
                    }
                }
                else
                {
                    var list = _sharedPreference.GetStringList(WindnoiseOvdValuesKey);
                    if ((null != list) && list.Count > 0)
                    {
                        ovdList = list.Select(int.Parse).ToList();
                    }
                }
                var fivePercentileValue = _fb4HCalculator.CalculateActivityPattern(ovdList);
                // The calculator's result is scaled by 100 and truncated, for example 0.437
                // becomes 43.
                currentDayFb4HSummaryRecord.CommunicationBar = (int)(fivePercentileValue * 100);

                if (!currentDayFb4HSummaryRecord.IsCommunicationBarAvailable)
                {
                    currentDayFb4HSummaryRecord.IsCommunicationBarAvailable = true;
                }
            }
        }

        /// <summary>
        /// Loads the calculation record for the day before currentDate, formatted with the same
        /// DateFormat.
        /// </summary>
        private Fb4HCalculationDetails GetPreviousDayFb4HCalculationDetails(string currentDate)
        {
            string cultureName = CultureInfo.CurrentCulture.Name;

            // currentDate was formatted with the current culture. For Arabic or Thai culture names
            // its calendar may not match the invariant Gregorian parse, so the clock is read again
            // instead.
            DateTime temp = cultureName.StartsWith("ar-", StringComparison.Ordinal) || cultureName.StartsWith("th-", StringComparison.Ordinal)
                ? DateTime.Now
                : DateTime.ParseExact(currentDate, DateFormat, CultureInfo.InvariantCulture);

            // AddDays handles month and year rollover before the date is formatted back into a
            // key.
            var lastDayDate = temp.AddDays(-1).ToString(DateFormat);
            return _fb4HDataManager.GetFb4HCalculationDetails(lastDayDate);
        }

        /// <summary>
        /// Same date derivation as GetPreviousDayFb4HCalculationDetails, used to load the summary
        /// record for the day before.
        /// </summary>
        private Fb4HSummary GetPreviousDayFb4HSummary(string currentDate)
        {
            string cultureName = CultureInfo.CurrentCulture.Name;

            DateTime temp = cultureName.StartsWith("ar-", StringComparison.Ordinal) || cultureName.StartsWith("th-", StringComparison.Ordinal)
                ? DateTime.Now
                : DateTime.ParseExact(currentDate, DateFormat, CultureInfo.InvariantCulture);

            var lastDayDate = temp.AddDays(-1).ToString(DateFormat);
            return _fb4HDataManager.GetFb4HSummary(lastDayDate);
        }

        /// <summary>
        /// Names the current 30-minute slot from the minutes since midnight. At 14:05 that is 845 /
        /// 30 = 28, plus 1, giving "Mean29"; 23:59 gives "Mean48", the highest slot.
        /// </summary>
        private string GetMeanIndex()
        {
            int totalMeans = (TotalMinsOver() / 30) + 1;
            return "Mean" + totalMeans;
        }

        /// <summary>
        /// Returns minutes since midnight in the range 0 to 1439, using only the hour and minute;
        /// for example, 14:05 gives 845.
        /// </summary>
        private int TotalMinsOver()
        {
            const string dateTimeFormat = "MMddyyyy H:mm";

            //get the present time of that day and
            var currentTime = DateTime.ParseExact(DateTime.Now.ToString(dateTimeFormat), dateTimeFormat,
                CultureInfo.InvariantCulture);
            //calculate total minutes of over from midnight
            var h = currentTime.Hour;
            var m = currentTime.Minute;
            return (h * 60) + m;
        }

        /// <summary>
        /// Copies the slot median into the summary field named by the slot string. An index outside
        /// Mean1 to Mean48 matches no case and leaves the summary unchanged.
        /// </summary>
        private void UpdateMean(int currentMean, string currentMeanIndex, ref Fb4HSummary fb4HSummary)
        {
            switch (currentMeanIndex)
            {
                case "Mean1":
                    fb4HSummary.Mean1 = currentMean;
                    break;
                case "Mean2":
                    fb4HSummary.Mean2 = currentMean;
                    break;
                case "Mean3":
                    fb4HSummary.Mean3 = currentMean;
                    break;
                case "Mean4":
                    fb4HSummary.Mean4 = currentMean;
                    break;
                case "Mean5":
                    fb4HSummary.Mean5 = currentMean;
                    break;
                case "Mean6":
                    fb4HSummary.Mean6 = currentMean;
                    break;
                case "Mean7":
                    fb4HSummary.Mean7 = currentMean;
                    break;
                case "Mean8":
                    fb4HSummary.Mean8 = currentMean;
                    break;
                case "Mean9":
                    fb4HSummary.Mean9 = currentMean;
                    break;
                case "Mean10":
                    fb4HSummary.Mean10 = currentMean;
                    break;
                case "Mean11":
                    fb4HSummary.Mean11 = currentMean;
                    break;
                case "Mean12":
                    fb4HSummary.Mean12 = currentMean;
                    break;
                case "Mean13":
                    fb4HSummary.Mean13 = currentMean;
                    break;
                case "Mean14":
                    fb4HSummary.Mean14 = currentMean;
                    break;
                case "Mean15":
                    fb4HSummary.Mean15 = currentMean;
                    break;
                case "Mean16":
                    fb4HSummary.Mean16 = currentMean;
                    break;
                case "Mean17":
                    fb4HSummary.Mean17 = currentMean;
                    break;
                case "Mean18":
                    fb4HSummary.Mean18 = currentMean;
                    break;
                case "Mean19":
                    fb4HSummary.Mean19 = currentMean;
                    break;
                case "Mean20":
                    fb4HSummary.Mean20 = currentMean;
                    break;
                case "Mean21":
                    fb4HSummary.Mean21 = currentMean;
                    break;
                case "Mean22":
                    fb4HSummary.Mean22 = currentMean;
                    break;
                case "Mean23":
                    fb4HSummary.Mean23 = currentMean;
                    break;
                case "Mean24":
                    fb4HSummary.Mean24 = currentMean;
                    break;
                case "Mean25":
                    fb4HSummary.Mean25 = currentMean;
                    break;
                case "Mean26":
                    fb4HSummary.Mean26 = currentMean;
                    break;
                case "Mean27":
                    fb4HSummary.Mean27 = currentMean;
                    break;
                case "Mean28":
                    fb4HSummary.Mean28 = currentMean;
                    break;
                case "Mean29":
                    fb4HSummary.Mean29 = currentMean;
                    break;
                case "Mean30":
                    fb4HSummary.Mean30 = currentMean;
                    break;
                case "Mean31":
                    fb4HSummary.Mean31 = currentMean;
                    break;
                case "Mean32":
                    fb4HSummary.Mean32 = currentMean;
                    break;
                case "Mean33":
                    fb4HSummary.Mean33 = currentMean;
                    break;
                case "Mean34":
                    fb4HSummary.Mean34 = currentMean;
                    break;
                case "Mean35":
                    fb4HSummary.Mean35 = currentMean;
                    break;
                case "Mean36":
                    fb4HSummary.Mean36 = currentMean;
                    break;
                case "Mean37":
                    fb4HSummary.Mean37 = currentMean;
                    break;
                case "Mean38":
                    fb4HSummary.Mean38 = currentMean;
                    break;
                case "Mean39":
                    fb4HSummary.Mean39 = currentMean;
                    break;
                case "Mean40":
                    fb4HSummary.Mean40 = currentMean;
                    break;
                case "Mean41":
                    fb4HSummary.Mean41 = currentMean;
                    break;
                case "Mean42":
                    fb4HSummary.Mean42 = currentMean;
                    break;
                case "Mean43":
                    fb4HSummary.Mean43 = currentMean;
                    break;
                case "Mean44":
                    fb4HSummary.Mean44 = currentMean;
                    break;
                case "Mean45":
                    fb4HSummary.Mean45 = currentMean;
                    break;
                case "Mean46":
                    fb4HSummary.Mean46 = currentMean;
                    break;
                case "Mean47":
                    fb4HSummary.Mean47 = currentMean;
                    break;
                case "Mean48":
                    fb4HSummary.Mean48 = currentMean;
                    break;
            }
        }

        /// <summary>
        /// Resolves the configuration manager on each call and compares the device Id with the left
        /// and right addresses using case-sensitive ordinal string equality. No match returns None.
        /// </summary>
        private EnumEarSide GetEarSide(string hiId)
        {
            EnumEarSide side;
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IFoundationConfigurationManager>();
            }
            if (hiId.Equals(_configurationManager.RfAddressLeft))
                side = EnumEarSide.Left;
            else if (hiId.Equals(_configurationManager.RfAddressRight))
                side = EnumEarSide.Right;
            else
                side = EnumEarSide.None;
            return side;
        }
    }
}
