// Stand-in for the media server device that the clip store drives. It keeps in memory one volume with its
// bins and clips, its channels, its clip transfers and its configuration. It runs in-process: a test creates
// one at an address, and a MediaServerChannelControllerWrapper that connects to that address reaches it (no
// network is used). Its public fields are the device's own state that a test may set as the device would.
// Clips travel to and from a share as XML files of MediaServer.Clip (XmlSerializer), for example
//   <Clip><Start>0</Start><Length>300</Length><VideoFormat>Format1080_29_97Hz_2To1</VideoFormat></Clip>
// Timecodes (start, marks, thumbnail) are counted in frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MediaServerChannelControllerGlobals;

namespace Stubs
{
    public sealed class MediaServer : IDisposable
    {
        /// <summary>The one volume, and the current bin that exists from the start.</summary>
        internal const string Volume = "V:";
        internal const string CurrentBin = "default";

        /// <summary>Storage one frame of video takes (a key track takes as much again).</summary>
        internal const int FrameKB = 200;

        private static readonly Dictionary<string, MediaServer> servers = new Dictionary<string, MediaServer>();
        private static readonly XmlSerializer clipFile = new XmlSerializer(typeof(Clip));

        public readonly string Address;
        public readonly string Name;
        public string SoftwareVersion = "1.0";
        public string SystemModel = "MediaServer-4";
        public int BoardId = 1;
        public bool AppServerSuspended;
        public bool MediaMgrSuspended;
        public bool ReferencePresent = true;
        public long CapacityKB = 100L * 1024 * 1024;

        /// <summary>Frames a second that a transfer moves; transfers run one at a time, in order.</summary>
        public int TransferRate = 3000;

        /// <summary>Milliseconds the server is down during SystemRestart.</summary>
        public int RestartTime = 1000;

        internal readonly SortedSet<string> Bins = new SortedSet<string>(StringComparer.Ordinal) { CurrentBin };
        internal readonly Dictionary<string, Clip> Clips = new Dictionary<string, Clip>();
        internal readonly List<Transfer> Transfers = new List<Transfer>();
        internal readonly Dictionary<int, int> Consolidations = new Dictionary<int, int>();
        internal ConfigXMLMgr Config;
        /// <summary>The configuration it runs from its next restart.</summary>
        internal ConfigXMLMgr SavedConfig = new ConfigXMLMgr(ConfigXMLMgr.DefaultXml);
        private DateTime downUntil;
        private DateTime lastRun = DateTime.UtcNow;
        private int lastId;

        /// <summary>Switches the server on at the address; it replaces one already there.</summary>
        public MediaServer(string address, string name)
        {
            Address = address;
            Name = name;
            Restart(0);
            lock (servers)
            {
                servers[address] = this;
            }
        }

        /// <summary>The channels of the running configuration; a restart makes them anew.</summary>
        public Channel[] Channels { get; private set; }

        internal bool Down => DateTime.UtcNow < downUntil;

        internal static MediaServer At(string address)
        {
            lock (servers)
            {
                MediaServer server = null;
                if (address != null)
                {
                    servers.TryGetValue(address, out server);
                }

                return server;
            }
        }

        /// <summary>Switches the server off.</summary>
        public void Dispose()
        {
            lock (servers)
            {
                if (At(Address) == this)
                {
                    servers.Remove(Address);
                }
            }
        }

        /// <summary>Runs the saved configuration on fresh channels, after being down for the given time.</summary>
        internal void Restart(int milliseconds)
        {
            Config = new ConfigXMLMgr(SavedConfig.Xml);
            Channels = Enumerable.Range(0, Config.ChannelCount).Select(i => new Channel()).ToArray();
            downUntil = DateTime.UtcNow.AddMilliseconds(milliseconds);
        }

        internal int NextId() => ++lastId;

        internal long UsedKB => Clips.Values.Sum(clip => (long)clip.Length * FrameKB * (clip.Key == null ? 1 : 2));

        internal static Clip ReadClip(string file)
        {
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    Clip clip = (Clip)clipFile.Deserialize(stream);
                    if (clip.MarkIn == 0 && clip.MarkOut == 0)
                    {
                        clip.MarkIn = clip.Start;
                        clip.MarkOut = clip.Start + clip.Length;
                    }

                    clip.Thumbnail = Math.Max(clip.Thumbnail, clip.Start);
                    return clip;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Moves the transfers on by the time since the last call: the first unfinished one runs, and each that
        /// has moved all its frames takes effect (an import adds its clip, an export writes its file).
        /// </summary>
        internal void RunTransfers()
        {
            DateTime now = DateTime.UtcNow;
            double frames = (now - lastRun).TotalSeconds * TransferRate;
            lastRun = now;
            foreach (Transfer transfer in Transfers.Where(t => t.State == XfrOpState.XFR_QUEUED || t.State == XfrOpState.XFR_RUNNING))
            {
                transfer.State = XfrOpState.XFR_RUNNING;
                double left = transfer.Clip.Length - transfer.Done;
                if (frames < left)
                {
                    transfer.Done += frames;
                    return;
                }

                frames -= left;
                transfer.Done = transfer.Clip.Length;
                transfer.State = Finish(transfer) ? XfrOpState.XFR_COMPLETE : XfrOpState.XFR_FAILED;
                transfer.Error = transfer.State == XfrOpState.XFR_FAILED ? 1 : 0;
            }
        }

        private bool Finish(Transfer transfer)
        {
            if (transfer.Import)
            {
                string bin = transfer.Path.Substring(0, Math.Max(0, transfer.Path.LastIndexOf('/')));
                if (!Bins.Contains(bin) || Clips.ContainsKey(transfer.Path))
                {
                    return false;
                }

                Clips.Add(transfer.Path, transfer.Clip.Copy(transfer.Path));
                return true;
            }

            try
            {
                using (FileStream stream = File.Create(transfer.File))
                {
                    clipFile.Serialize(stream, transfer.Clip);
                }

                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        internal enum Mode
        {
            Default,
            Player,
            Recorder
        }

        /// <summary>A channel: its mode, the clip loaded on it, E-E, and the timecode its input carries.</summary>
        public sealed class Channel
        {
            public bool AncVitcPresent;
            public bool AncLtcPresent;
            internal Mode Mode;
            internal Clip Loaded;
            internal bool EE;
        }

        /// <summary>A clip: video of Length frames from timecode Start, with marks, thumbnail frame and tracks.</summary>
        public class Clip
        {
            [XmlIgnore]
            public string Path;
            public int Start;
            public int Length;
            public int MarkIn;
            public int MarkOut;
            public int Thumbnail;
            public bool DropFrame;
            public string VideoFormat = string.Empty;
            public string Compression = string.Empty;
            public List<Track> Audio = new List<Track>();
            public Track Key;

            internal Clip Copy(string path)
            {
                Clip copy = (Clip)MemberwiseClone();
                copy.Path = path;
                copy.Audio = new List<Track>(Audio);
                return copy;
            }
        }

        /// <summary>An added track: frames In to Out of the source clip, placed Offset frames into the clip.</summary>
        public class Track
        {
            public string Source;
            public int In;
            public int Out;
            public int Offset;
        }

        internal sealed class Transfer
        {
            public int Token;
            public bool Import;
            public string Path;
            public string File;
            public Clip Clip;
            public double Done;
            public XfrOpState State = XfrOpState.XFR_QUEUED;
            public int Error;
        }
    }
}
