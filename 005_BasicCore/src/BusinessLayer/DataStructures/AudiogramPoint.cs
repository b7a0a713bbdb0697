namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// One point of an audiogram curve: frequency in Hz, hearing level in dB.
    /// </summary>
    public class AudiogramPoint
    {
        public int frequency { get; set; }

        public int value { get; set; }
    }
}
