namespace Foundation.Core.BusinessLayer.Commands
{
    /// <summary>
    /// The mute byte of the OBLE volume characteristic.
    /// </summary>
    public enum EnumObleMuteState
    {
        Unmutedstate = 0,
        Mutedstate = 1
    }
}
