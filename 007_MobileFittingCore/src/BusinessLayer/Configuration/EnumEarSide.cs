namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumEarSide
    {
        Left = 0,
        Right = 1,
        Both = 2,
        None = 3,

        // Names 005 and 006 use for the same sides (stored numbers stay)
        LeftEar = Left,
        LE = Left,
        RightEar = Right,
        RE = Right,
        R = Right,
        BothEars = Both,
        NONE = None,
        NotSpecified = None,
        NotSet = None,
        Inactive = None,
        DEFAULT = None,
        Mono = None
    }
}
