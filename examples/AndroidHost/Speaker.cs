using System;
using System.Linq;
using System.Text;
using Acoustic.Core.BusinessLayer.DeviceAccess;
using Android.Media;

namespace AndroidHostExample
{
    /// <summary>
    /// The loudspeaker as the hearing aid hears it: the command tones played since the last look (001's CommandPlayer,
    /// every stream but the pure tone test's music), each read back tone by tone into the frame it carries.
    /// </summary>
    public static class Speaker
    {
        private const int SamplesPerTone = 22050;
        private static int _heard;

        /// <summary>One line a command played since the last call: "speaker: command" and its bytes in hex.</summary>
        public static string Played()
        {
            var text = new StringBuilder();
            var tracks = AudioTrack.Tracks;
            for (; _heard < tracks.Count; _heard++)
            {
                if (tracks[_heard].StreamType == Stream.Music)
                {
                    continue;
                }
                var pcm = tracks[_heard].Written;
                if (pcm.Length == 0)
                {
                    // not yet written (pairing runs in the background): heard at the next look
                    break;
                }
                text.AppendLine("speaker: command " + string.Join(" ", Frame(pcm).Select(b => b.ToString("X2"))));
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads each 0.5 s tone's frequency from its zero crossings (leaving out the ramps) and maps it back to its byte.
        /// </summary>
        public static byte[] Frame(byte[] pcm)
        {
            const int edge = 2000;
            var frame = new byte[pcm.Length / 2 / SamplesPerTone];
            for (var t = 0; t < frame.Length; t++)
            {
                var crossings = 0;
                for (var i = t * SamplesPerTone + edge; i < (t + 1) * SamplesPerTone - edge; i++)
                {
                    if ((Sample(pcm, i - 1) < 0) != (Sample(pcm, i) < 0))
                    {
                        crossings++;
                    }
                }
                var frequency = crossings * 44100.0 / (2.0 * (SamplesPerTone - 2 * edge));
                frame[t] = (byte)Math.Round((frequency - AcousticCommandEncoder.BaseFrequency) / AcousticCommandEncoder.FrequencyStep);
            }
            return frame;
        }

        private static short Sample(byte[] pcm, int index)
        {
            return (short)(pcm[2 * index] | (pcm[2 * index + 1] << 8));
        }
    }
}
