/*
 * Converts three user-facing integer settings into device-side indices using fixed lookup
 * switches. Each method is pure and falls back to a fixed value for input outside its table.
 */
namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public class AcousticMapper
    {
        /// <summary>
        /// This method maps the Volume(0-15) to the uncomfortable levels factor(15-0)
        /// and returns an integer value
        /// </summary>
        /// <param name="volume">Volume, an integer value</param>
        /// <returns>Integer</returns>
        public int VolumeMapper(int volume)
        {
            // Cases 0 to 15 give 15 minus the volume, so 3 gives 12. Any other input, including 16
            // or -1, gives 11, the same result as volume 4.
            switch (volume)
            {
                case 0:
                    return 15;
                case 1:
                    return 14;
                case 2:
                    return 13;
                case 3:
                    return 12;
                case 4:
                    return 11;
                case 5:
                    return 10;
                case 6:
                    return 9;
                case 7:
                    return 8;
                case 8:
                    return 7;
                case 9:
                    return 6;
                case 10:
                    return 5;
                case 11:
                    return 4;
                case 12:
                    return 3;
                case 13:
                    return 2;
                case 14:
                    return 1;
                case 15:
                    return 0;
                default:
                    return 11;
            }
        }

        /// <summary>
        /// Programs 1 to 6 shift down by one to 0 to 5. Anything else yields 0, so an unknown
        /// program cannot be told apart from program 1.
        /// </summary>
        public int ProgramMapper(int program)
        {
            switch (program)
            {
                case 1:
                    return 0;
                case 2:
                    return 1;
                case 3:
                    return 2;
                case 4:
                    return 3;
                case 5:
                    return 4;
                case 6:
                    return 5;
                default:
                    return 0;
            }
        }

        public int SoundBalanceMapper(int soundBalance)
        {
            // Swaps the two halves of 0 to 15, that is (value + 8) mod 16: 3 gives 11 and 12 gives
            // 4. Out-of-range input gives 0, the same result as 8.
            switch (soundBalance)
            {
                case 0:
                    return 8;
                case 1:
                    return 9;
                case 2:
                    return 10;
                case 3:
                    return 11;
                case 4:
                    return 12;
                case 5:
                    return 13;
                case 6:
                    return 14;
                case 7:
                    return 15;
                case 8:
                    return 0;
                case 9:
                    return 1;
                case 10:
                    return 2;
                case 11:
                    return 3;
                case 12:
                    return 4;
                case 13:
                    return 5;
                case 14:
                    return 6;
                case 15:
                    return 7;
                default:
                    return 0;
            }
        }
    }
}
