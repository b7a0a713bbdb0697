namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// Whether the HI's equalizer settings are sent (this app sends none).
    /// </summary>
    public enum EqualizerSupportStatus
    {
        NotSupportedByPlatform
    }
}
