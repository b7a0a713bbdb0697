namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    ///     enumeration to check which brand is for Torronix or Brivivia or any other branch
    /// </summary>
    public enum EnumBrand
    {
        Brivivia,
        Torronix,
        Midanex,
        BelroTo,
        BriviviaMf,
        TalveRex,
        TorronixMf,
        Jalledex,
        SyleVo,
        Drameza,
        Alreza,
        QuaveRel,
        Quabevio,
        Melsalia,
        Test,
        SiemensVibe,
        Invalid = 16,
        Unknown = 17,
        Neutral = 32,
        Siemens,
        SiemensOutsideUs,
        Elroto,
        JBL,
        AKGCustom,
        Belmerex,
        BelmerexMedical,
        VIBE,
        OpenHearing,
        ValsavanByTordelix,
        Dorvitia,
        MidanoNZ,
        MobileFitting,
        unify
    }
}
