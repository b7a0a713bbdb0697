namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The mode the application works with the hearing instruments in.
    /// </summary>
    public enum EnumAppMode
    {
        NoMode,
        AcousticMode,
        RfMode,
        Paired,
        Unpaired,
        Operating,
        Demo,
        ConfigurationClient,
        TinnitusRelief,
        Linked,
        BtOnly,
        Foreground,
        Background,
        FittingApp,
        FitManager
    }
}
