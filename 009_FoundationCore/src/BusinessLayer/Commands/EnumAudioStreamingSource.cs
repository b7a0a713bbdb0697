namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The audio source the hearing instrument streams from (active program info).
    /// </summary>
    public enum EnumAudioStreamingSource
    {
        Inactive = 0,
        Mfi = 1,
        Preset = 2,
        Tone = 3,
        TvBox = 4
    }
}
