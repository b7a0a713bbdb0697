/*
 * Nests a listening-situation enum whose six values run from 1 to 6.
 */
namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public class EnumHearingSituations
    {
        public enum EnumHearingSituation { OneonOne = 1, WatchingTv, MusicPlaying, GroupChat, DistantChat, ChildrenVoice };
    }
}
