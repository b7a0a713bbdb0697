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
        /// <summary>
        /// Explicit values leave gaps: OpenVent 5, ComplyDomeWithSleeve 7, Earhanger 14, OpenTip
        /// 26, HearingGlasses 34, Acuzon 42. Implicit members count on from the member above, so an
        /// insertion renumbers those after it.
        /// </summary>
        OpenVent = OpenThinTube + 1,
        // The coupling HISelectionActivity passes for "none chosen": the engine's mold stays (RecommendationSet)
        Undefined = None,
        ComplyDomeWithSleeve = OpenVent + 2,
        ComplySoundDirectSleeve,
        /// <summary>
        /// SLIMTIP (9) and OPENTIP (10) are separate values from SlimTube (4) and OpenTip (26);
        /// names differing only in case are different members.
        /// </summary>
        SLIMTIP,
        OPENTIP,
        ITEDOME,
        // The overviews' and instructions' names of the molds the engine (RecommendationCore) recommends: a tip
        // (dome) is an open fitting, a click sleeve is the small in-the-ear coupling, a custom mold (thick tube) is
        // an occluding ear mold, the open thin tube is the slim tube; the two-ear overview's "universal" is none
        Open = Tip,
        Closed = CustomMold,
        Earhanger = ITEDOME + 3,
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
        Earmold = CustomMold,
        OpenTip = Dome + 2,
        Twincore,
        Occluded,
        Vented,
        OpenDome,
        Unknown,
        OpenBTE = Tip,
        OtoBTE = CustomMold,
        HearingGlasses = Unknown + 3,
        SlimTube = OpenThinTube,
        PermanentDome = ClickSleeve,
        ConventionalDome = Tip,
        Occluding = CustomMold,
        Universal = None,
        Small = ClickSleeve,
        Custom = CustomMold,

        // The mold the pure tone instructions (006) hand on when none was given (MoldType)
        Acuzon = HearingGlasses + 8
    }
}
