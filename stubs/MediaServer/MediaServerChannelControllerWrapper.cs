// Stand-in for the media server's controller library: the client that connects to a media server and drives it.
// It reaches the in-process media server stand-in (Stubs.MediaServer) at the address given to Connect, and
// answers from that server's state. Calls other than the connection queries throw InvalidOperationException
// while no server is reached.
// Clip and bin names may carry the volume ("V:/bin/clip") or the full form ("ed1/cmf//<server>/V:/bin/clip");
// a clip is "<bin>/<name>" in a bin that exists.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using Clip = Stubs.MediaServer.Clip;

namespace MediaServerChannelControllerGlobals
{
    public class MediaServerChannelControllerWrapper
    {
        private const string FullPrefix = "ed1/cmf//";

        private string address;

        /// <summary>The application's name and a first server; Connect names the server to use.</summary>
        public MediaServerChannelControllerWrapper(string application, string server)
        {
        }

        #region connection and server
        public bool Connect(string server)
        {
            ConfigXMLMgr.Take(this);
            address = server;
            if (!IsConnected())
            {
                address = null;
            }

            return address != null;
        }

        public void Disconnect()
        {
            address = null;
        }

        public bool IsConnected()
        {
            MediaServer server = MediaServer.At(address);
            return server != null && !server.Down;
        }

        public bool IsServerReady() => IsConnected() && !IsAppServerSuspended() && !IsMediaMgrSuspended();

        public bool IsAppServerSuspended() => MediaServer.At(address)?.AppServerSuspended ?? false;

        public bool IsMediaMgrSuspended() => MediaServer.At(address)?.MediaMgrSuspended ?? false;

        public string GetSoftwareVersion() => Do(s => s.SoftwareVersion);

        public int GetClipStoreBoardId() => Do(s => s.BoardId);

        public string GetSystemModel() => Do(s => s.SystemModel);

        public string GetVideoRefStandard() => Do(s => s.Config.GetVideoReference());

        public bool ValidateConfigXml(string xml) => Do(s => Load(xml) != null);

        /// <summary>Saves a valid configuration; it runs from the next SystemRestart.</summary>
        public bool SetConfigXml(string xml) => Do(s =>
        {
            ConfigXMLMgr config = Load(xml);
            if (config != null)
            {
                s.SavedConfig = config;
            }

            return config != null;
        });

        public bool SystemRestart() => Do(s =>
        {
            s.Restart(s.RestartTime);
            return true;
        });

        public void GetCurrentVolumeBin(out string volume, out string bin) => (volume, bin) = Do(s => (MediaServer.Volume, MediaServer.CurrentBin));
        #endregion

        #region bins
        public bool CreateBin(string bin) => Do(s => PathOf(bin).Length > 0 && PathOf(bin).IndexOf('/') < 0 && s.Bins.Add(PathOf(bin)));

        public bool IsBinExist(string bin) => Do(s => s.Bins.Contains(PathOf(bin)));

        /// <summary>Only an empty bin can be deleted.</summary>
        public bool DeleteBin(string bin) => Do(s => !InBin(s, bin).Any() && s.Bins.Remove(PathOf(bin)));

        public bool RenameBin(string bin, string newBin) => Do(s => RenameBin(s, bin, newBin)) == null;

        public bool InvokeRenameBin(string bin, string newBin, out object errors, out object errorUris) =>
            Report(Do(s => RenameBin(s, bin, newBin)), bin, out errors, out errorUris, out Exception exception);

        public bool InvokeRenameBin(string bin, string newBin, out object errors, out object errorUris, out Exception exception) =>
            Report(Do(s => RenameBin(s, bin, newBin)), bin, out errors, out errorUris, out exception);

        public void GetAllBins(out List<string> bins) => bins = Do(s => s.Bins.ToList());

        public void GetAllClips(out List<string> clips, string bin) =>
            clips = Do(s => InBin(s, bin).Select(c => NameOf(c.Path)).OrderBy(n => n, StringComparer.Ordinal).ToList());

        /// <summary>Gives the SClipAttributes[] of the clips in a bin of the volume.</summary>
        public bool GetClipsProperties(string volume, string bin, out object properties)
        {
            properties = Do(s => volume == MediaServer.Volume && s.Bins.Contains(PathOf(bin)) ? InBin(s, bin).Select(Attributes).ToArray() : null);
            return properties != null;
        }
        #endregion

        #region clips
        public bool IsClipExist(string clip) => Do(s => Find(s, clip) != null);

        /// <summary>With showException, a name that names no clip place (no bin part) throws instead.</summary>
        public bool IsClipExist(string clip, bool showException)
        {
            if (showException && PathOf(clip).IndexOf('/') < 0)
            {
                throw new ArgumentException("Not a clip name: " + clip);
            }

            return IsClipExist(clip);
        }

        public void GetClipAttributes(string clip, out SClipAttributes attributes) =>
            attributes = Do(s => Find(s, clip) is Clip c ? Attributes(c) : null);

        public void GetStringClipLength(string clip, out string length) =>
            length = Do(s => Find(s, clip) is Clip c ? TimecodeText(s, c.MarkOut - c.MarkIn) : string.Empty);

        public void GetCurrentClipMarkIn(string clip, out int mark) => mark = Do(s => Find(s, clip)?.MarkIn ?? 0);

        public void GetCurrentClipMarkOut(string clip, out int mark) => mark = Do(s => Find(s, clip)?.MarkOut ?? 0);

        public void GetVideoFormat(string clip, out string format) => format = Do(s => Find(s, clip)?.VideoFormat ?? string.Empty);

        public void GetVideoCompressionType(string clip, out string type) => type = Do(s => Find(s, clip)?.Compression ?? string.Empty);

        public void GetDropFrameStatus(string clip, out bool dropFrame) => dropFrame = Do(s => Find(s, clip)?.DropFrame ?? false);

        /// <summary>Size in kilobytes.</summary>
        public int GetClipSize(string clip) => Do(s => Find(s, clip) is Clip c ? c.Length * MediaServer.FrameKB * (c.Key == null ? 1 : 2) : 0);

        /// <summary>A small bitmap whose every pixel holds the thumbnail's frame number (blue, green, red bytes).</summary>
        public void GetThumbnail(string clip, out object image) => image = Do(s => Find(s, clip) is Clip c ? Bitmap(c.Thumbnail) : null);

        public bool CreateThumbnail(string clip, int mark) => Do(s =>
        {
            Clip c = Find(s, clip);
            bool inside = c != null && mark >= c.Start && mark < c.Start + c.Length;
            if (inside)
            {
                c.Thumbnail = mark;
            }

            return inside;
        });

        public bool CreateThumbnail(string clip, TC mark) => CreateThumbnail(clip, mark.Frames);

        public bool RenameClip(string clip, string newName) => Do(s => Rename(s, clip, newName)) == null;

        public bool RenameClip(string clip, string newName, out Exception exception) => Fail(Do(s => Rename(s, clip, newName)), out exception);

        public bool MoveClip(string clip, string newClip) => Do(s => Find(s, clip) is Clip c ? Move(s, c, PathOf(newClip)) : "No clip " + clip) == null;

        public bool CopyClip(string clip, string newClip) => Do(s =>
        {
            Clip c = Find(s, clip);
            string path = PathOf(newClip);
            string error = c == null ? "No clip " + clip : CheckNew(s, path);
            if (error == null)
            {
                s.Clips.Add(path, c.Copy(path));
            }

            return error;
        }) == null;

        public bool DeleteClip(string clip) => Do(s => Delete(s, clip)) == null;

        public bool DeleteClipConsolidate(string clip, out object errors, out object errorUris, out Exception exception) =>
            Report(Do(s => Delete(s, clip)), clip, out errors, out errorUris, out exception);

        /// <summary>Marks must lie within the clip, in before out.</summary>
        public bool TrimClip(string clip, int markIn, int markOut) => Do(s =>
        {
            Clip c = Find(s, clip);
            bool inside = c != null && Within(c, markIn, markOut);
            if (inside)
            {
                (c.MarkIn, c.MarkOut) = (markIn, markOut);
            }

            return inside;
        });

        public bool TrimClip(string clip, TC markIn, TC markOut) => TrimClip(clip, markIn.Frames, markOut.Frames);

        public bool CreateSubclip(string clip, string newClip, int markIn, int markOut) => Do(s => Subclip(s, clip, newClip, markIn, markOut)) == null;

        public bool CreateSubclip(string clip, string newClip, TC markIn, TC markOut) => CreateSubclip(clip, newClip, markIn.Frames, markOut.Frames);

        public bool CreateSubclip(string clip, string newClip, int markIn, int markOut, out Exception exception) =>
            Fail(Do(s => Subclip(s, clip, newClip, markIn, markOut)), out exception);

        public bool CreateSubclip(string clip, string newClip, TC markIn, TC markOut, out Exception exception) =>
            CreateSubclip(clip, newClip, markIn.Frames, markOut.Frames, out exception);

        public bool CreateJoinClip(string first, string second, string newClip) => Do(s => Join(s, first, second, newClip)) == null;

        public bool CreateJoinClip(string first, string second, string newClip, out Exception exception) =>
            Fail(Do(s => Join(s, first, second, newClip)), out exception);

        /// <summary>Gives the clip a timecode that starts at the given frame; its marks and thumbnail move with it.</summary>
        public bool StripeTimeCode(string clip, int start, bool dropFrame) => Do(s =>
        {
            Clip c = Find(s, clip);
            if (c != null)
            {
                int shift = start - c.Start;
                (c.Start, c.MarkIn, c.MarkOut, c.Thumbnail, c.DropFrame) = (start, c.MarkIn + shift, c.MarkOut + shift, c.Thumbnail + shift, dropFrame);
            }

            return c != null;
        });

        /// <summary>Frames markIn to markOut of the source (cut to the source) go offset frames into the clip.</summary>
        public bool AddAudioTrack(string clip, string source, int markIn, int markOut, int offset) => AddTrack(clip, source, markIn, markOut, offset, false);

        public bool AddAudioTrack(string clip, string source, TC markIn, int markOut, TC offset) => AddTrack(clip, source, markIn.Frames, markOut, offset.Frames, false);

        public bool AddKeyTrack(string clip, string source, int markIn, int markOut, int offset) => AddTrack(clip, source, markIn, markOut, offset, true);

        public bool AddKeyTrack(string clip, string source, TC markIn, int markOut, TC offset) => AddTrack(clip, source, markIn.Frames, markOut, offset.Frames, true);

        public bool RemoveAllAudioTracks(string clip) => Do(s =>
        {
            Clip c = Find(s, clip);
            c?.Audio.Clear();
            return c != null;
        });

        public bool RemoveKeyTrack(string clip) => Do(s =>
        {
            Clip c = Find(s, clip);
            bool had = c?.Key != null;
            if (had)
            {
                c.Key = null;
            }

            return had;
        });

        /// <summary>Every clip here holds its own media, so a consolidation has nothing to move and ends at once.</summary>
        public int StartMediaConsolidation(string clip) => Do(s =>
        {
            int cookie = s.NextId();
            s.Consolidations.Add(cookie, Find(s, clip) == null ? 1 : 0);
            return cookie;
        });

        public bool GetAsyncOperationStatus(int cookie, out int percentage, out int errorCount)
        {
            int errors = 0;
            bool known = Do(s => s.Consolidations.TryGetValue(cookie, out errors));
            (percentage, errorCount) = (known ? 100 : 0, errors);
            return known;
        }

        public void CompleteMediaConsolidation(int cookie) => Do(s => s.Consolidations.Remove(cookie));
        #endregion

        #region transfers
        /// <summary>Queues the import of a clip file from the share into the named server.</summary>
        public bool ImportClip(string serverName, string clip, string shareFile, out int token)
        {
            Clip imported = MediaServer.ReadClip(shareFile);
            token = Do(s => imported != null && serverName == s.Name ? Queue(s, true, PathOf(clip), shareFile, imported) : 0);
            return token != 0;
        }

        /// <summary>Queues the export of a clip of the named server to a file on the share.</summary>
        public bool ExportClip(string serverName, string clip, string shareFile, out int token)
        {
            token = Do(s => Find(s, clip) is Clip c && serverName == s.Name ? Queue(s, false, c.Path, shareFile, c.Copy(c.Path)) : 0);
            return token != 0;
        }

        public bool CheckTransferStatus(int token, out float percentage, out XfrOpState state, out int errorCode)
        {
            bool known = false;
            (percentage, state, errorCode) = Do(s =>
            {
                MediaServer.Transfer t = s.Transfers.Find(x => x.Token == token);
                known = t != null;
                return t == null ? (0f, XfrOpState.XFR_NOSTATE, 0)
                    : (t.Clip.Length == 0 ? 100f : (float)(t.Done * 100 / t.Clip.Length), t.State, t.Error);
            });
            return known;
        }

        public bool AbortClipTransfer(int token) => Do(s =>
        {
            MediaServer.Transfer transfer = s.Transfers.Find(t => t.Token == token && (t.State == XfrOpState.XFR_QUEUED || t.State == XfrOpState.XFR_RUNNING));
            if (transfer != null)
            {
                transfer.State = XfrOpState.XFR_ABORTED;
            }

            return transfer != null;
        });

        /// <summary>Removes a transfer that has not started yet.</summary>
        public bool RemoveQueuedClipTransfer(int token) => Do(s => s.Transfers.RemoveAll(t => t.Token == token && t.State == XfrOpState.XFR_QUEUED) > 0);
        #endregion

        #region channels
        public bool SetChannelToDefault(int channel) => SetMode(channel, MediaServer.Mode.Default);

        public bool SetChannelToPlayer(int channel) => SetMode(channel, MediaServer.Mode.Player);

        public bool SetChannelToRecorder(int channel) => SetMode(channel, MediaServer.Mode.Recorder);

        public bool IsChannelDefault(int channel) => Do(s => Channel(s, channel)?.Mode == MediaServer.Mode.Default);

        public bool IsChannelPlayer(int channel) => Do(s => Channel(s, channel)?.Mode == MediaServer.Mode.Player);

        public bool IsChannelRecorder(int channel) => Do(s => Channel(s, channel)?.Mode == MediaServer.Mode.Recorder);

        /// <summary>A recorder channel can't load a clip to play.</summary>
        public bool Load(int channel, string clip) => Do(s =>
        {
            MediaServer.Channel c = Channel(s, channel);
            Clip loaded = Find(s, clip);
            bool done = c != null && loaded != null && c.Mode != MediaServer.Mode.Recorder;
            if (done)
            {
                c.Loaded = loaded;
            }

            return done;
        });

        public bool Eject(int channel) => Do(s =>
        {
            MediaServer.Channel c = Channel(s, channel);
            if (c != null)
            {
                c.Loaded = null;
            }

            return c != null;
        });

        public string GetCurrentLoadedClipName(int channel) => Do(s => Channel(s, channel)?.Loaded is Clip c ? MediaServer.Volume + "/" + c.Path : string.Empty);

        public bool SetEEMode(int channel, bool on) => Do(s =>
        {
            MediaServer.Channel c = Channel(s, channel);
            if (c != null)
            {
                c.EE = on;
            }

            return c != null;
        });

        /// <summary>Storage left, as the timecode a recorder channel could still record.</summary>
        public bool TryGetRemainingRecordTime(int channel, out string remainingTime)
        {
            remainingTime = Do(s => Channel(s, channel)?.Mode == MediaServer.Mode.Recorder
                ? TimecodeText(s, (int)((s.CapacityKB - s.UsedKB) / MediaServer.FrameKB))
                : null);
            return remainingTime != null;
        }

        public void GetChannelOfflineStatus(int channel, out bool offline) => offline = Do(s => Channel(s, channel) == null);

        public void GetReferencePresentStatus(int channel, out bool present) => present = Do(s => Channel(s, channel) != null && s.ReferencePresent);

        /// <summary>A channel locks when the reference is present and its output is of the reference's rate family.</summary>
        public void GetReferenceLockedStatus(int channel, out bool locked) => locked = Do(s => Channel(s, channel) != null && s.ReferencePresent
            && IsNtsc(s.Config.GetVideoOutputFormat(channel)) == IsNtsc(s.Config.GetVideoReference()));

        public void GetANCVITCPresentStatus(int channel, out bool present) => present = Do(s => Channel(s, channel)?.AncVitcPresent ?? false);

        public void GetANCLTCPresentStatus(int channel, out bool present) => present = Do(s => Channel(s, channel)?.AncLtcPresent ?? false);

        public string GetChannelDef(int channel) => Setting(channel, "ChannelDef");

        public string GetVideoInputFormat(int channel) => Setting(channel, "VideoInputFormat");

        public string GetVideoOutputFormat(int channel) => Setting(channel, "VideoOutputFormat");

        public string GetCompressionFormat(int channel) => Setting(channel, "CompressionFormat");

        public bool SetCompressionFormat(int channel, string format) => Do(s => s.Config.SetCompressionFormat(channel, format));

        public string GetTimerMode(int channel) => Setting(channel, "TimerMode");

        public string GetCurrentTcInput(int channel) => Setting(channel, "CurrentTcInput");

        public string GetDefaultAfd(int channel) => Setting(channel, "DefaultAfd");

        public string GetDefaultAfdHd(int channel) => Setting(channel, "DefaultAfdHd");

        public string GetAspectRatioConversionMode(int channel) => Setting(channel, "AspectRatioConversionMode");

        public string GetStillPlayMode(int channel) => Setting(channel, "StillPlayMode");

        public string GetTestMode(int channel) => Setting(channel, "TestMode");

        public int GetVITCLine1(int channel) => Number(channel, "VITCLine1");

        public int GetVITCLine2(int channel) => Number(channel, "VITCLine2");

        public int GetVideoSampleOffset(int channel) => Number(channel, "VideoSampleOffset");

        public int GetVideoLineOffset(int channel) => Number(channel, "VideoLineOffset");
        #endregion

        #region timecodes
        public static int NtscTimecodeDecoder(string timecode) => Decode(timecode, 30);

        public static int PalTimecodeDecoder(string timecode) => Decode(timecode, 25);

        public static string NtscTimecodeConverter(int frames) => Encode(frames, 30);

        public static string PalTimecodeConverter(int frames) => Encode(frames, 25);

        private static int Decode(string timecode, int rate)
        {
            int[] fields = TC.Fields(timecode);
            return ((fields[0] * 60 + fields[1]) * 60 + fields[2]) * rate + fields[3];
        }

        private static string Encode(int frames, int rate) =>
            string.Format("{0:00}:{1:00}:{2:00}:{3:00}", frames / rate / 3600, frames / rate / 60 % 60, frames / rate % 60, frames % rate);

        private static bool IsNtsc(string format) => format.Contains("29_97") || format.Contains("59_94");

        private static string TimecodeText(MediaServer server, int frames) =>
            IsNtsc(server.Config.GetVideoReference()) ? NtscTimecodeConverter(frames) : PalTimecodeConverter(frames);
        #endregion

        #region helpers
        /// <summary>Runs an operation on the reached server, under its lock, after moving its transfers on.</summary>
        private T Do<T>(Func<MediaServer, T> operation)
        {
            MediaServer server = MediaServer.At(address);
            if (server == null || server.Down)
            {
                throw new InvalidOperationException("No media server reached");
            }

            lock (server)
            {
                server.RunTransfers();
                return operation(server);
            }
        }

        /// <summary>The configuration the reached server runs from its next restart.</summary>
        internal ConfigXMLMgr SavedConfig() => Do(s => s.SavedConfig);

        private string Setting(int channel, string name) => Do(s => s.Config.Get(channel, name));

        private int Number(int channel, string name)
        {
            int.TryParse(Setting(channel, name), out int number);
            return number;
        }

        private static MediaServer.Channel Channel(MediaServer server, int channel) =>
            channel >= 0 && channel < server.Channels.Length ? server.Channels[channel] : null;

        private bool SetMode(int channel, MediaServer.Mode mode) => Do(s =>
        {
            MediaServer.Channel c = Channel(s, channel);
            if (c != null && c.Mode != mode)
            {
                (c.Mode, c.Loaded) = (mode, null);
            }

            return c != null;
        });

        /// <summary>The name within the volume: "bin" or "bin/clip".</summary>
        private static string PathOf(string name)
        {
            string path = name ?? string.Empty;
            if (path.StartsWith(FullPrefix))
            {
                int volume = path.IndexOf('/', FullPrefix.Length);
                path = volume < 0 ? string.Empty : path.Substring(volume + 1);
            }

            if (path.StartsWith(MediaServer.Volume + "/"))
            {
                path = path.Substring(MediaServer.Volume.Length + 1);
            }

            return path.Trim('/');
        }

        private static string BinOf(string path) => path.Substring(0, Math.Max(0, path.LastIndexOf('/')));

        private static string NameOf(string path) => path.Substring(path.LastIndexOf('/') + 1);

        private static Clip Find(MediaServer server, string clip)
        {
            server.Clips.TryGetValue(PathOf(clip), out Clip found);
            return found;
        }

        private static IEnumerable<Clip> InBin(MediaServer server, string bin) => server.Clips.Values.Where(c => BinOf(c.Path) == PathOf(bin));

        private static SClipAttributes Attributes(Clip clip) =>
            new SClipAttributes { Name = NameOf(clip.Path), Length = clip.Length, MarkIn = clip.MarkIn, MarkOut = clip.MarkOut };

        private static bool Within(Clip clip, int markIn, int markOut) => clip.Start <= markIn && markIn < markOut && markOut <= clip.Start + clip.Length;

        /// <summary>Null when a new clip can go at the path, else why not.</summary>
        private static string CheckNew(MediaServer server, string path) =>
            !server.Bins.Contains(BinOf(path)) || NameOf(path).Length == 0 ? "No bin for " + path
            : server.Clips.ContainsKey(path) ? path + " exists already" : null;

        private static string Move(MediaServer server, Clip clip, string path)
        {
            string error = CheckNew(server, path);
            if (error == null)
            {
                server.Clips.Remove(clip.Path);
                clip.Path = path;
                server.Clips.Add(path, clip);
            }

            return error;
        }

        private static string Rename(MediaServer server, string clip, string newName) =>
            Find(server, clip) is Clip c ? Move(server, c, BinOf(c.Path) + "/" + newName) : "No clip " + clip;

        private static string Delete(MediaServer server, string clip)
        {
            Clip c = Find(server, clip);
            string error = c == null ? "No clip " + clip : server.Channels.Any(channel => channel.Loaded == c) ? clip + " is loaded on a channel" : null;
            if (error == null)
            {
                server.Clips.Remove(c.Path);
            }

            return error;
        }

        private static string RenameBin(MediaServer server, string bin, string newBin)
        {
            string from = PathOf(bin), to = PathOf(newBin);
            if (!server.Bins.Contains(from) || to.Length == 0 || to.IndexOf('/') >= 0 || server.Bins.Contains(to))
            {
                return "Can't rename bin " + from + " to " + to;
            }

            server.Bins.Remove(from);
            server.Bins.Add(to);
            foreach (Clip c in InBin(server, from).ToList())
            {
                server.Clips.Remove(c.Path);
                c.Path = to + "/" + NameOf(c.Path);
                server.Clips.Add(c.Path, c);
            }

            return null;
        }

        private static string Subclip(MediaServer server, string clip, string newClip, int markIn, int markOut)
        {
            Clip c = Find(server, clip);
            string path = PathOf(newClip);
            string error = c == null ? "No clip " + clip : !Within(c, markIn, markOut) ? "Marks outside " + clip : CheckNew(server, path);
            if (error == null)
            {
                Clip sub = c.Copy(path);
                (sub.Start, sub.Length, sub.MarkIn, sub.MarkOut, sub.Thumbnail) = (markIn, markOut - markIn, markIn, markOut, markIn);
                server.Clips.Add(path, sub);
            }

            return error;
        }

        /// <summary>The marked parts of both clips, one after the other, from the first one's mark in.</summary>
        private static string Join(MediaServer server, string first, string second, string newClip)
        {
            Clip a = Find(server, first), b = Find(server, second);
            string path = PathOf(newClip);
            string error = a == null || b == null ? "No clip " + (a == null ? first : second) : CheckNew(server, path);
            if (error == null)
            {
                Clip joined = a.Copy(path);
                joined.Length = a.MarkOut - a.MarkIn + b.MarkOut - b.MarkIn;
                (joined.Start, joined.MarkIn, joined.MarkOut, joined.Thumbnail) = (a.MarkIn, a.MarkIn, a.MarkIn + joined.Length, a.MarkIn);
                server.Clips.Add(path, joined);
            }

            return error;
        }

        private bool AddTrack(string clip, string source, int markIn, int markOut, int offset, bool key) => Do(s =>
        {
            Clip c = Find(s, clip), from = Find(s, source);
            if (c == null || from == null)
            {
                return false;
            }

            var track = new MediaServer.Track
            {
                Source = from.Path,
                In = Math.Max(markIn, from.Start),
                Out = Math.Min(markOut, from.Start + from.Length),
                Offset = offset - c.Start,
            };
            if (track.In >= track.Out || track.Offset < 0 || track.Offset >= c.Length)
            {
                return false;
            }

            if (key)
            {
                c.Key = track;
            }
            else
            {
                c.Audio.Add(track);
            }

            return true;
        });

        private static int Queue(MediaServer server, bool import, string path, string file, Clip clip)
        {
            var transfer = new MediaServer.Transfer { Token = server.NextId(), Import = import, Path = path, File = file, Clip = clip };
            server.Transfers.Add(transfer);
            return transfer.Token;
        }

        private static ConfigXMLMgr Load(string xml)
        {
            try
            {
                return new ConfigXMLMgr(xml);
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        private static bool Fail(string error, out Exception exception)
        {
            exception = error == null ? null : new InvalidOperationException(error);
            return error == null;
        }

        /// <summary>The error and the name it concerns as one-element string arrays (empty on success).</summary>
        private static bool Report(string error, string name, out object errors, out object errorUris, out Exception exception)
        {
            errors = error == null ? new string[0] : new[] { error };
            errorUris = error == null ? new string[0] : new[] { name };
            return Fail(error, out exception);
        }

        private static byte[] Bitmap(int frame)
        {
            const int width = 8, height = 6, header = 54;
            byte[] bitmap = new byte[header + width * height * 3];
            void Put(int at, int value) => BitConverter.GetBytes(value).CopyTo(bitmap, at);
            bitmap[0] = (byte)'B';
            bitmap[1] = (byte)'M';
            Put(2, bitmap.Length);
            Put(10, header);
            Put(14, 40);
            Put(18, width);
            Put(22, height);
            bitmap[26] = 1;
            bitmap[28] = 24;
            for (int i = header; i < bitmap.Length; i += 3)
            {
                (bitmap[i], bitmap[i + 1], bitmap[i + 2]) = ((byte)frame, (byte)(frame >> 8), (byte)(frame >> 16));
            }

            return bitmap;
        }
        #endregion
    }
}
