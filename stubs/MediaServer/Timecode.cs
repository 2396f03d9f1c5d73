// Stand-in for the media server's controller library: timecodes (TC) and their process-wide default
// standard (TCSTD).
using System;

namespace MediaServerChannelControllerGlobals
{
    /// <summary>
    /// The default timecode standard that TC values are counted in: 30 frames a second for NTSC, 25 otherwise,
    /// twice that at double rate; drop-frame counting applies to NTSC only.
    /// </summary>
    public static class TCSTD
    {
        internal static int Rate = 25;
        internal static bool DropFrame;

        public static void SetDefault(bool ntsc, bool dropFrame, bool doubleRate)
        {
            Rate = (ntsc ? 30 : 25) * (doubleRate ? 2 : 1);
            DropFrame = ntsc && dropFrame;
        }
    }

    /// <summary>A timecode "hh:mm:ss.ff" (':' or ';' also separate the fields).</summary>
    public class TC
    {
        private readonly int[] fields;

        public TC(string timecode)
        {
            fields = Fields(timecode);
        }

        /// <summary>The frame count of this timecode under the current TCSTD default.</summary>
        internal int Frames
        {
            get
            {
                int minutes = fields[0] * 60 + fields[1];
                int frames = (minutes * 60 + fields[2]) * TCSTD.Rate + fields[3];
                return TCSTD.DropFrame ? frames - TCSTD.Rate / 15 * (minutes - minutes / 10) : frames;
            }
        }

        internal static int[] Fields(string timecode)
        {
            string[] parts = timecode.Split(':', ';', '.');
            if (parts.Length != 4)
            {
                throw new FormatException("Not a timecode: " + timecode);
            }

            return Array.ConvertAll(parts, int.Parse);
        }
    }
}
