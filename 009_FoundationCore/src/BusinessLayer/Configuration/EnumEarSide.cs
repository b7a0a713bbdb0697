namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Ear side of a hearing instrument, audiogram or recommendation. The numbers are stored in the
    /// app database (Left = 0, Right = 1, Both = 2, None = 3); a hearing instrument reports 0 for left, 1 for right.
    /// </summary>
    public enum EnumEarSide
    {
        Left = 0,
        Right = 1,
        Both = 2,
        None = 3,
        Invalid = 4,
        Unknown = 5,
        Undefined = 6,

        // The same sides under the names other callers use
        LEFT = Left,
        LeftEar = Left,
        LE = Left,
        RIGHT = Right,
        RightEar = Right,
        RE = Right,
        R = Right,
        BOTH = Both,
        BothEars = Both,
        Binaural = Both,
        Stereo = Both,
        NONE = None,
        NotSpecified = None,
        NotSet = None,
        Mono = None,
        Inactive = None,
        DEFAULT = None,
        UNDEFINED = Undefined
    }
}
