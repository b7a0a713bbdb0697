/*
 * Groups voice-activity data by week. A week holds its date range, one day entry per weekday from
 * Monday to Sunday, and flags for any activity and for the current week. A day holds its date, a
 * communication-bar value with its availability flag, and a today flag.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    public class VoiceActivityWeek
    {
        public string FromDate;
        public string ToDate;
        public VoiceActivityDay Monday;
        public VoiceActivityDay Tuesday;
        public VoiceActivityDay Wednesday;
        public VoiceActivityDay Thursday;
        public VoiceActivityDay Friday;
        public VoiceActivityDay Saturday;
        public VoiceActivityDay Sunday;
        public bool IsAnyVoiceActivityAvailable;
        public bool IsCurrentWeek;

        /// <summary>
        /// Joins the two date strings with " - ", for example "A" and "B" give "A - B"; a null date
        /// adds empty text.
        /// </summary>
        public string OVDWeekTitleString
        {
            get
            {
                return this.FromDate + " - " + this.ToDate;
            }
        }
    }

    public class VoiceActivityDay
    {
        public string Date;
        public bool IsCommunicationBarAvailable;
        public int CommunicationBar;
        public bool IsToday;
    }
}
