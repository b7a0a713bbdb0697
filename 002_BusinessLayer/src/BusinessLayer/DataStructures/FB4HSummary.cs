/*
 * Holds one summary row of the SQLite table Fb4HSummary: a date string, average and maximum level,
 * Low/Moderate/High counts, a usage counter, 48 Mean columns, and listening-effort and
 * communication-bar values with availability flags. Two read-only properties are left out of the
 * table and computed on each read: BarValues collects the Mean columns into an array, and
 * UsageTime formats the counter as text.
 */
using SQLite;

namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    [Table("Fb4HSummary")]
    public class Fb4HSummary
    {
        /// <summary>
        /// Auto-incremented by SQLite on insert, so the key of a new object is assigned by the
        /// database rather than set by the caller.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Kept as text, so any sorting or comparing by this column follows string order unless the
        /// caller parses it.
        /// </summary>
        public string Date { get; set; }

        public int AveragedB { get; set; }

        public int MaximumdB { get; set; }

        public int Low { get; set; }

        public int Moderate { get; set; }

        public int High { get; set; }

        /// <summary>
        /// UsageTime reads this as minutes: it divides by 60 for hours and takes the remainder as
        /// minutes.
        /// </summary>
        public int UsageTimeCounter { get; set; }

        /// <summary>
        /// Marked Ignore, so SQLite keeps no column for it. Each read builds a new 48-element array
        /// from Mean1 through Mean48 in order, so index 0 is Mean1 and index 47 is Mean48; writing
        /// into the returned array leaves the properties unchanged.
        /// </summary>
        [Ignore]
        public int[] BarValues
        {
           get
           {
               return new int[]
               {
                   Mean1, 
                   Mean2,
                   Mean3,
                   Mean4,
                   Mean5,
                   Mean6,
                   Mean7,
                   Mean8,
                   Mean9,
                   Mean10,
                   Mean11,
                   Mean12,
                   Mean13,
                   Mean14,
                   Mean15,
                   Mean16,
                   Mean17,
                   Mean18,
                   Mean19,
                   Mean20,
                   Mean21,
                   Mean22,
                   Mean23,
                   Mean24,
                   Mean25,
                   Mean26,
                   Mean27,
                   Mean28,
                   Mean29,
                   Mean30,
                   Mean31,
                   Mean32,
                   Mean33,
                   Mean34,
                   Mean35,
                   Mean36,
                   Mean37,
                   Mean38,
                   Mean39,
                   Mean40,
                   Mean41,
                   Mean42,
                   Mean43,
                   Mean44,
                   Mean45,
                   Mean46,
                   Mean47,
                   Mean48
               };

           }  
        }

        /// <summary>
        /// Mean1 to Mean48 are plain stored columns; adding or removing one also means editing the
        /// array in BarValues, which lists each one by name.
        /// </summary>
        public int Mean1
        {
            get;
            set;
        }
        public int Mean2
        {
            get;
            set;
        }
        public int Mean3
        {
            get;
            set;
        }
        public int Mean4
        {
            get;
            set;
        }
        public int Mean5
        {
            get;
            set;
        }
        public int Mean6
        {
            get;
            set;
        }
        public int Mean7
        {
            get;
            set;
        }
        public int Mean8
        {
            get;
            set;
        }
        public int Mean9
        {
            get;
            set;
        }
        public int Mean10
        {
            get;
            set;
        }
        public int Mean11
        {
            get;
            set;
        }
        public int Mean12
        {
            get;
            set;
        }
        public int Mean13
        {
            get;
            set;
        }
        public int Mean14
        {
            get;
            set;
        }
        public int Mean15
        {
            get;
            set;
        }
        public int Mean16
        {
            get;
            set;
        }
        public int Mean17
        {
            get;
            set;
        }
        public int Mean18
        {
            get;
            set;
        }
        public int Mean19
        {
            get;
            set;
        }
        public int Mean20
        {
            get;
            set;
        }
        public int Mean21
        {
            get;
            set;
        }
        public int Mean22
        {
            get;
            set;
        }
        public int Mean23
        {
            get;
            set;
        }
        public int Mean24
        {
            get;
            set;
        }
        public int Mean25
        {
            get;
            set;
        }
        public int Mean26
        {
            get;
            set;
        }
        public int Mean27
        {
            get;
            set;
        }
        public int Mean28
        {
            get;
            set;
        }
        public int Mean29
        {
            get;
            set;
        }
        public int Mean30
        {
            get;
            set;
        }
        public int Mean31
        {
            get;
            set;
        }
        public int Mean32
        {
            get;
            set;
        }
        public int Mean33
        {
            get;
            set;
        }
        public int Mean34
        {
            get;
            set;
        }
        public int Mean35
        {
            get;
            set;
        }
        public int Mean36
        {
            get;
            set;
        }
        public int Mean37
        {
            get;
            set;
        }
        public int Mean38
        {
            get;
            set;
        }
        public int Mean39
        {
            get;
            set;
        }
        public int Mean40
        {
            get;
            set;
        }
        public int Mean41
        {
            get;
            set;
        }
        public int Mean42
        {
            get;
            set;
        }
        public int Mean43
        {
            get;
            set;
        }
        public int Mean44
        {
            get;
            set;
        }
        public int Mean45
        {
            get;
            set;
        }
        public int Mean46
        {
            get;
            set;
        }
        public int Mean47
        {
            get;
            set;
        }
        public int Mean48
        {
            get;
            set;
        }

        /// <summary>
        /// Ignored by SQLite; formats UsageTimeCounter as hours and minutes with at least two
        /// digits each. Examples: 125 gives "02h : 05m", 600 gives "10h : 00m", 1500 gives "25h :
        /// 00m" because hours never wrap at 24, and 6005 gives "100h : 05m".
        /// </summary>
        [Ignore]
        public string UsageTime
        {
            get
            {
                string UsageTimeString = string.Empty;
                
                // Zero or negative counters return the fixed zero text, so a negative value never
                // reaches the division and produces a text such as "-1h".
                if (this.UsageTimeCounter <= 0)
                {
                    return "00h : 00m";
                }

                int usageTime = UsageTimeCounter;
                // Pads hours below 10 with a leading zero; hours of three or more digits are left
                // as they are.
                if (usageTime/60 < 10)
                {
                    UsageTimeString += "0";
                }
                UsageTimeString += (usageTime/60).ToString();
                UsageTimeString += "h : ";
                // Same padding for minutes, which are always 0 to 59 here because the counter is
                // positive at this point.
                if (usageTime%60 < 10)
                {
                    UsageTimeString += "0";
                }
                UsageTimeString += (usageTime % 60).ToString() + "m";

                return UsageTimeString;
            }
        }

        /// <summary>
        /// These four are not marked Ignore, so they are stored as columns alongside the counts.
        /// </summary>
        public EnumListeningEffortLevel ListeningEffort { get; set; }

        public bool IsListeningEffortAvailable { get; set; }

        public int CommunicationBar { get; set; }

        public bool IsCommunicationBarAvailable { get; set; }
    }
}
