namespace Basic.Droid.UILayer
{
    /// <summary>
    /// How images are sized on screen (screen size warning: small = Scale, large = FillScreen).
    /// </summary>
    public enum EnumImageView
    {
        Scale,
        FillScreen
    }
}
