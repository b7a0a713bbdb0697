namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumMold
    {
        None,
        CustomMold,
        Tip,
        ClickSleeve,
        OpenThinTube,
        ThickTube = CustomMold,

        // Values 005 and 006 use, appended so that stored numbers stay
        NONE = None,
        OpenVent = OpenThinTube + 1,
        Undefined,
        ComplyDomeWithSleeve,
        ComplySoundDirectSleeve,
        SLIMTIP,
        OPENTIP,
        ITEDOME,
        Closed,
        Open,
        Earhanger,
        Mold,
        Sleeve,
        SelectedTip,
        ThinTube,
        BTE,
        CIC,
        ITC,
        ITE,
        RIC,
        Dome,
        Earmold,
        OpenTip,
        Twincore,
        Occluded,
        Vented,
        OpenDome,
        Unknown,
        OpenBTE,
        OtoBTE,
        HearingGlasses,
        SlimTube,
        PermanentDome,
        ConventionalDome,
        Occluding,
        Universal,
        Small,
        Custom,

        // The mold the pure tone instructions (006) hand on when none was given (MoldType)
        Acuzon
    }
}
