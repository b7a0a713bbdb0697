namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The sound comfort part of a "HiSettings" payload.
    /// </summary>
    public class EqualizerSettings
    {
        public int volume { get; set; }

        public int soundBalance { get; set; }

        public EqualizerSupportStatus equalizerSupportStatus { get; set; }

        public int[] equalizerBands { get; set; }
    }
}
