namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// Whether the application runs in the foreground or in the background.
    /// </summary>
    public enum EnumAppState
    {
        Foreground,
        Background
    }
}
