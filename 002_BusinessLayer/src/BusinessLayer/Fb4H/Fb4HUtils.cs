/*
 * Converts Fb4H date strings in two fixed formats, renders dates in the app language, checks
 * day-view dates against stored summaries and turns daily summary records into Monday-to-Sunday
 * voice activity weeks. The two manager fields are filled only by ResolveContainerObjects, which
 * GetLocalizedDate and IsValidDate call first; the other methods do not use them.
 * GetVoiceActivityWeeks groups records by a calendar-year week key and builds one week object per
 * key. It then joins the two halves of a week that crosses New Year, ensures a current-week entry
 * flagged with today, and returns null if any step throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autofac;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;

namespace BluetoothLE.Core.BusinessLayer.Fb4H
{
    public class Fb4HUtils
    {
        /// <summary>
        /// Record dates use month, day and four-digit year with no separators; ParseExact rejects
        /// any other layout with a FormatException.
        /// </summary>
        public const string DateFormat = "MMddyyyy";
        /// <summary>
        /// Day-slot and week-boundary strings use day.month.year; MergeFirstAndLastWeek parses
        /// these back to read the year.
        /// </summary>
        public const string OvdDateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Null until ResolveContainerObjects runs; each resolve call replaces both fields.
        /// </summary>
        private IFoundationConfigurationManager _configurationManger;
        private IFb4HDataManager _fb4HDataManager;

        #region Date Time utility methods

        public DateTime GetDateObject(string dateString)
        {
            // A null provider lets the current culture supply the calendar; the string must match
            // the format exactly or a FormatException is thrown.
            return DateTime.ParseExact(dateString, DateFormat, null);
        }

        public string GetDateString(DateTime dateObject)
        {
            return dateObject.ToString(DateFormat);
        }

        public DateTime GetOvdDateObject(string dateString)
        {
            return DateTime.ParseExact(dateString, OvdDateFormat, null);
        }

        public string GetOvdDateString(DateTime dateObject)
        {
            return dateObject.ToString(OvdDateFormat);
        }

        //Returns Date in format of Language that is selected on the app
        public string GetLocalizedDate(DateTime date, bool withYear)
        {
            ResolveContainerObjects();

            string dateString;
            // Languages without a mapping fall back to en-US through GetCultureString.
            var culture = new CultureInfo(GetCultureString(_configurationManger.Language));


            if (withYear == true)
            {
                // Produces abbreviated weekday, two-digit day, abbreviated month name and year,
                // with names translated by the chosen culture.
                dateString = date.ToString("ddd, dd MMM yyyy", culture);
            }
            else
            {
                dateString = date.ToString("ddd, dd MMM", culture);
            }

            return dateString;
        }

        private void ResolveContainerObjects()
        {
            // The resolved instances stay in the fields after the scope ends, and every call
            // resolves them again.
            using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManger = scope.Resolve<IFoundationConfigurationManager>();
                _fb4HDataManager = scope.Resolve<IFb4HDataManager>();
            }
        }

        private string GetCultureString(EnumLanguage lang)
        {
            string cultureString;
            switch (lang)
            {
                    #region "Language to Culture mapping"

                case EnumLanguage.English:
                    cultureString = "en-US";
                    break;
                case EnumLanguage.German:
                    cultureString = "de-DE";
                    break;
                case EnumLanguage.ChineseCN:
                    cultureString = "zh-CN";
                    break;
                case EnumLanguage.ChineseTW:
                    cultureString = "zh-TW";
                    break;
                case EnumLanguage.Japanese:
                    cultureString = "ja-JP";
                    break;
                case EnumLanguage.Dutch:
                    cultureString = "nl-NL";
                    break;
                case EnumLanguage.Italian:
                    cultureString = "it-IT";
                    break;
                case EnumLanguage.Spanish:
                    cultureString = "es-ES";
                    break;
                case EnumLanguage.French:
                    cultureString = "fr-FR";
                    break;
                case EnumLanguage.Norwegian:
                    cultureString = "nb-NO";
                    break;
                case EnumLanguage.Turkish:
                    cultureString = "tr-TR";
                    break;
                case EnumLanguage.Chzech:
                    cultureString = "cs-CZ";
                    break;
                case EnumLanguage.Polish:
                    cultureString = "pl-PL";
                    break;
                case EnumLanguage.Portuguese:
                    cultureString = "pt-PT";
                    break;
                case EnumLanguage.Danish:
                    cultureString = "da-DK";
                    break;
                case EnumLanguage.Swedish:
                    cultureString = "sv-SE";
                    break;
                case EnumLanguage.Russian:
                    cultureString = "ru-RU";
                    break;
                case EnumLanguage.Korean:
                    cultureString = "ko-KR";
                    break;
                case EnumLanguage.Hangarian:
                    cultureString = "hu-HU";
                    break;
                // Any language not listed above formats as en-US.
                default:
                    cultureString = "en-US";
                    break;

                    #endregion
            }
            return cultureString;
        }

        //To check if date chosen in FB4H Day View is valid (i.e., not greater than the current date)
        public bool IsValidDate(DateTime date)
        {
            ResolveContainerObjects();
            // The comparison is against the current moment including time of day, so a date with a
            // later time today counts as future.
            if (DateTime.Compare(date, DateTime.Now) > 0)
            {
                return false;
            }

            // Element 0 is taken as the earliest record, so the list must be in ascending date
            // order and hold at least one entry.
            IList<Fb4HSummary> sortedFb4HSummaryList = _fb4HDataManager.GetAllFb4HSummary();
            DateTime leastDateFb4H = GetDateObject(sortedFb4HSummaryList[0].Date);

            if (DateTime.Compare(date, leastDateFb4H) < 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Voice Activity methods

        private string GetWeekNumber(DateTime date)
        {
            // The FirstDay rule numbers weeks from the one holding New Year's Day, each starting
            // on Monday, and the key uses the calendar year. So one Monday-to-Sunday week spanning
            // New Year gets two keys, for example Y-53 for its December days and (Y+1)-01 for its
            // January days.
            int n = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay,
                DayOfWeek.Monday);
            // Pads single-digit weeks so keys end in two digits: week 7 becomes Y-07, week 23
            // stays Y-23; the edge-week checks below rely on these two-digit endings.
            if (n < 10)
            {
                return date.Year + "-0" + n;
            }
            return date.Year + "-" + n;
        }

        public IList<VoiceActivityWeek> GetVoiceActivityWeeks(IList<Fb4HSummary> fb4HSummaryList)
        {
            try
            {
                IDictionary<string, VoiceActivityWeek> voiceActivityWeeks = new Dictionary<string, VoiceActivityWeek>();
                IList<string> edgeWeeks = null;
                // Null or empty input skips grouping and merging; the result then holds only the
                // current week.
                if (fb4HSummaryList != null && fb4HSummaryList.Count > 0)
                {
                    
                    //Group the FB4H records based on week number
                    IDictionary<string, IList<Fb4HSummary>> weeklyFb4HDictionary = new Dictionary<string, IList<Fb4HSummary>>();
                    for (int count = 0; count < fb4HSummaryList.Count; count++)
                    {
                        // Each record's Date string must be in DateFormat; a mismatch throws and
                        // ends the whole call with null.
                        DateTime date = GetDateObject(fb4HSummaryList[count].Date);
                        string week = GetWeekNumber(date);
                        // An existing key gets the record appended to its list; the else branch
                        // only builds a new list if the stored one is null or empty.
                        if (weeklyFb4HDictionary.ContainsKey(week))
                        {
                            IList<Fb4HSummary> fb4HSummaries = null;
                            weeklyFb4HDictionary.TryGetValue(week, out fb4HSummaries);
                            if (fb4HSummaries != null && fb4HSummaries.Count > 0)
                            {
                               fb4HSummaries.Add(fb4HSummaryList[count]);
                            }
                            else
                            {
                                fb4HSummaries = new List<Fb4HSummary> {fb4HSummaryList[count]};
                            }
                            weeklyFb4HDictionary[week] = fb4HSummaries;
                            continue;
                        }
                        weeklyFb4HDictionary.Add(week, new List<Fb4HSummary> { fb4HSummaryList[count] });
                    }

                    /* Collect the week numbers at the turn of the year (week 53 and week 01),
                       so that a week split across two years can be merged into one.
                    */
                    edgeWeeks = new List<string>();
                    
                    // Each week object is built from the first record's date, so its seven day
                    // slots span the Monday-to-Sunday week that record falls in.
                    foreach (var keyValuePair in weeklyFb4HDictionary)
                    {
                        VoiceActivityWeek voiceActivityWeek = CreateNewVoiceActivityWeek(GetDateObject(keyValuePair.Value[0].Date));
                        foreach (var fb4HSummary in keyValuePair.Value)
                        {
                            // The week is marked active if any of its records has a communication
                            // bar; a later record without one never clears the flag.
                            if (fb4HSummary.IsCommunicationBarAvailable)
                            {
                                voiceActivityWeek.IsAnyVoiceActivityAvailable = true;
                            }

                            // If two records fall on the same weekday in one week, the later one's
                            // values are left in that slot.
                            switch (GetDateObject(fb4HSummary.Date).DayOfWeek)
                            {
                                case DayOfWeek.Monday:
                                    voiceActivityWeek.Monday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Monday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Tuesday:
                                    voiceActivityWeek.Tuesday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Tuesday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Wednesday:
                                    voiceActivityWeek.Wednesday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Wednesday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Thursday:
                                    voiceActivityWeek.Thursday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Thursday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Friday:
                                    voiceActivityWeek.Friday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Friday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Saturday:
                                    voiceActivityWeek.Saturday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Saturday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;
                                case DayOfWeek.Sunday:
                                    voiceActivityWeek.Sunday.IsCommunicationBarAvailable = fb4HSummary.IsCommunicationBarAvailable;
                                    voiceActivityWeek.Sunday.CommunicationBar = fb4HSummary.CommunicationBar;
                                    break;

                            }

                        }
                        
                        // Week 53 and week 01 keys are remembered for MergeFirstAndLastWeek; every
                        // week, edge or not, is stored under its own key.
                        if (keyValuePair.Key.EndsWith("53"))
                        {
                            edgeWeeks.Add(keyValuePair.Key);

                        }
                        else if(keyValuePair.Key.EndsWith("01"))
                        {
                            edgeWeeks.Add(keyValuePair.Key);
                        }
                            voiceActivityWeeks[keyValuePair.Key] = voiceActivityWeek;
                    }

                    // edgeWeeks was just created, so the merge runs whenever records exist; with
                    // no edge keys it returns the dictionary unchanged.
                    if (edgeWeeks != null || edgeWeeks.Count > 0)
                    {
                        voiceActivityWeeks = MergeFirstAndLastWeek(voiceActivityWeeks, edgeWeeks);
                    }
                   
                }

                //Current week
                var currentWeek = GetWeekNumber(DateTime.Now);
                // In early January today's key may be (Y+1)-01 while the merge has folded that
                // week into Y-53; looking up this Monday's key then finds the merged week instead
                // of creating an empty duplicate.
                if (!voiceActivityWeeks.ContainsKey(currentWeek) && voiceActivityWeeks.ContainsKey(GetWeekNumber(FirstDayOfWeek(DateTime.Now))))
                {
                    currentWeek = GetWeekNumber(FirstDayOfWeek(DateTime.Now));
                }
                // With no records for this week, an empty week for today is added, so a successful
                // result always includes a current week.
                if (!voiceActivityWeeks.ContainsKey(currentWeek))
                {
                    VoiceActivityWeek week = CreateNewVoiceActivityWeek(DateTime.Now);
                    voiceActivityWeeks.Add(currentWeek, week);
                }

                VoiceActivityWeek currentWeekVoiceAcitivityObject = null;
                voiceActivityWeeks.TryGetValue(currentWeek, out currentWeekVoiceAcitivityObject);
                if (currentWeekVoiceAcitivityObject != null)
                {
                    // SetTodayFlag changes the object in place; storing it back under the same key
                    // leaves the entry pointing at that object.
                    currentWeekVoiceAcitivityObject = SetTodayFlag(currentWeekVoiceAcitivityObject);
                    currentWeekVoiceAcitivityObject.IsCurrentWeek = true;
                    voiceActivityWeeks[currentWeek] = currentWeekVoiceAcitivityObject;
                }

                // Weeks come out in dictionary enumeration order; no sorting by date happens here.
                IList<VoiceActivityWeek> voiceActivityWeeksList = new List<VoiceActivityWeek>();
                foreach (var voiceActivityWeek in voiceActivityWeeks.Values)
                {
                    voiceActivityWeeksList.Add(voiceActivityWeek);
                }

                return voiceActivityWeeksList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private VoiceActivityWeek SetTodayFlag(VoiceActivityWeek currentWeek)
        {
            // Only the slot matching today's weekday is flagged; CreateNewVoiceActivityWeek set
            // every slot to false beforehand.
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    currentWeek.Monday.IsToday = true;
                    break;
                case DayOfWeek.Tuesday:
                    currentWeek.Tuesday.IsToday = true;
                    break;
                case DayOfWeek.Wednesday:
                    currentWeek.Wednesday.IsToday = true;
                    break;
                case DayOfWeek.Thursday:
                    currentWeek.Thursday.IsToday = true;
                    break;
                case DayOfWeek.Friday:
                    currentWeek.Friday.IsToday = true;
                    break;
                case DayOfWeek.Saturday:
                    currentWeek.Saturday.IsToday = true;
                    break;
                case DayOfWeek.Sunday:
                    currentWeek.Sunday.IsToday = true;
                    break;
            }
            return currentWeek;
        }

        /// <summary>
        /// Gives an empty week whose slots carry their dates in OvdDateFormat and no communication
        /// data; adding days to Monday carries dates correctly across month and year ends.
        /// </summary>
        private VoiceActivityWeek CreateNewVoiceActivityWeek(DateTime date)
        {
            var week = new VoiceActivityWeek();
            var monday = FirstDayOfWeek(date);
            week.FromDate = GetOvdDateString(monday);
            // LastDayOfWeek recomputes Monday and adds six, so ToDate is the Sunday of the same
            // week.
            week.ToDate = GetOvdDateString(LastDayOfWeek(date));

            week.Monday = new VoiceActivityDay { Date = GetOvdDateString(monday), IsToday = false };
            week.Tuesday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(1)), IsToday = false };
            week.Wednesday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(2)), IsToday = false };
            week.Thursday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(3)), IsToday = false };
            week.Friday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(4)), IsToday = false };
            week.Saturday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(5)), IsToday = false };
            week.Sunday = new VoiceActivityDay { Date = GetOvdDateString(monday.AddDays(6)), IsToday = false };

            week.IsAnyVoiceActivityAvailable = false;

            return week;
        }

        /// <summary>
        /// For each year Y among the edge keys, joins week (Y-1)-53 with week Y-01 when both exist,
        /// keeping the result under the 53 key and removing the 01 key.
        /// </summary>
        private IDictionary<string, VoiceActivityWeek> MergeFirstAndLastWeek(IDictionary<string, VoiceActivityWeek> voiceActivityWeeks, IList<string> edgeWeeks)
        {
            
            List<Int32> yearList = new List<Int32>();
            if (edgeWeeks.Count > 0)
            {
                foreach (String edgeWeek in edgeWeeks)
                {
                    String[] edgeWeekSplit = edgeWeek.Split('-');
                    // The year is the part before the dash of a key such as Y-53.
                    yearList.Add(Convert.ToInt32(edgeWeekSplit[0]));
                }

                // A year can appear twice, from both its 53 and its 01 key; after the first pass
                // merges and removes Y-01, the second pass finds it missing and skips.
                yearList.Sort();

                foreach (int edgeYear in yearList)
                {
                    String firstWeek = edgeYear + "-01";
                    String lastWeek = (edgeYear-1) + "-53";

                    if (voiceActivityWeeks.ContainsKey(firstWeek) && voiceActivityWeeks.ContainsKey(lastWeek))
                    {
                        VoiceActivityWeek mergedVoiceActivityWeek = new VoiceActivityWeek();
                        // The week 53 object itself becomes the merged week and is changed in
                        // place.
                        mergedVoiceActivityWeek = voiceActivityWeeks[lastWeek];

                        //Mark the merged week as having activity if either of the two weeks has any
                        mergedVoiceActivityWeek.
                            IsAnyVoiceActivityAvailable = voiceActivityWeeks[firstWeek].IsAnyVoiceActivityAvailable ||
                                                          voiceActivityWeeks[lastWeek].IsAnyVoiceActivityAvailable;

                        // Both week objects were built from the same Monday, so their slots hold
                        // the same dates; a slot whose date lies in year Y is taken from week 01,
                        // while December slots keep week 53's data.
                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Monday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Monday = voiceActivityWeeks[firstWeek].Monday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Tuesday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Tuesday = voiceActivityWeeks[firstWeek].Tuesday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Wednesday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Wednesday = voiceActivityWeeks[firstWeek].Wednesday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Thursday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Thursday = voiceActivityWeeks[firstWeek].Thursday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Friday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Friday = voiceActivityWeeks[firstWeek].Friday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Saturday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Saturday = voiceActivityWeeks[firstWeek].Saturday;
                        }

                        if (GetOvdDateObject(voiceActivityWeeks[firstWeek].Sunday.Date).Year == edgeYear)
                        {
                            mergedVoiceActivityWeek.Sunday = voiceActivityWeeks[firstWeek].Sunday;
                        }

                        // Dropping the 01 key and keeping the 53 key is why GetVoiceActivityWeeks
                        // falls back to this Monday's key when finding the current week.
                        voiceActivityWeeks.Remove(firstWeek);
                        voiceActivityWeeks[lastWeek] = mergedVoiceActivityWeek;

                    }
                }

            }

            return voiceActivityWeeks;
        }

        #endregion

        #region First and Last day of the week logic
        public DateTime FirstDayOfWeek(DateTime date)
        {
            // DayOfWeek numbers Sunday 0 and Monday 1, so Sunday is treated as 7 to make weeks
            // start on Monday: Wednesday gives 1-3 = -2, Sunday gives 1-7 = -6, Monday gives 0.
            int offsetMonday = (int)DayOfWeek.Monday - (int)(date.DayOfWeek == DayOfWeek.Sunday ? DayOfWeek.Sunday + 7 : date.DayOfWeek);
            // AddDays keeps the time of day, so the result is not truncated to midnight.
            return date.AddDays(offsetMonday);
        }

        public DateTime LastDayOfWeek(DateTime date)
        {
            // Monday plus six days is the Sunday that ends the same week.
            return FirstDayOfWeek(date).AddDays(6);
        }
        #endregion
    }
}
