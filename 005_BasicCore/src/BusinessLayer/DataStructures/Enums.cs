/*
 * Declares the document types, gender, document ear sides and audiogram frequencies. Underlying
 * values start at zero, except in EnumFreq.
 */
namespace Basic.Core.BusinessLayer.DataStructures
{
    public enum DocumentTypes
    {
        Audiogram = 0,
        MFAPatient = 1,
        HiSettings = 2
    }

    public enum Gender
    {
        m = 0,
        f
    }

    public enum DocumentEarSide
    {
        l = 0,
        r,
        b
    }

    /// <summary>
    /// Each member's underlying value is the number in its name, so (int)EnumFreq.Freq1500 is 1500
    /// and the values are not contiguous.
    /// </summary>
    public enum EnumFreq
    {
        Freq125 = 125,
        Freq250 = 250,
        Freq500 = 500,
        Freq750 = 750,
        Freq1000 = 1000,
        Freq1500 = 1500,
        Freq2000 = 2000,
        Freq3000 = 3000,
        Freq4000 = 4000,
        Freq6000 = 6000,
        Freq8000 = 8000
    }
}
