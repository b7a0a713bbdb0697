/*
 * Holds one row of the SQLite table Fb4HCalculationDetails, keyed by an auto-incremented Id, with
 * the day as a string. It stores the first and last operation-timer values seen, the gaps to the
 * previous and next day, and minute counts split by wind state and by sound class (speech in
 * quiet, speech in noise, noise, music, car, quiet).
 */
using SQLite;

namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    [Table("Fb4HCalculationDetails")]
    public class Fb4HCalculationDetails
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Date { get; set; }
        public int FirstKnownOpTimer { get; set; }
        public int LastKnownOpTimer { get; set; }
        public int PreviousDayOpTimerGap { get; set; }
        public int NextDayOpTimerGap { get; set; }
        public int WindlessMinutes { get; set; }
        public int WindnoiseMinutes { get; set; }
        public int WindlessSpeechInQuietMinutes { get; set; }
        public int WindlessSpeechInNoiseMinutes { get; set; }
        public int WindlessNoiseMinutes { get; set; }
        public int WindlessMusicMinutes { get; set; }
        public int WindlessCarMinutes { get; set; }
        public int WindlessQuietMinutes { get; set; }
        public int WindnoiseSpeechInQuietMinutes { get; set; }
        public int WindnoiseSpeechInNoiseMinutes { get; set; }
        public int WindnoiseNoiseMinutes { get; set; }
        public int WindnoiseMusicMinutes { get; set; }
        public int WindnoiseCarMinutes { get; set; }
        public int WindnoiseQuietMinutes { get; set; }
    }
}
