using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Devices;
using MediaServerChannelControllerGlobals;
using Xunit;
using Path = System.IO.Path;
using Server = Stubs.MediaServer;

namespace Tests.ClipStores
{
    /// <summary>A clip store joined, as the program joins it, to the media server stand-in at 127.0.0.1.</summary>
    public sealed class ConnectedClipStore : IDisposable
    {
        public const string Address = "127.0.0.1";

        public ConnectedClipStore()
        {
            // The server starts before Initialize and is not kept; the store reaches it only
            // through the address.
            new Server(Address, "server1");
            Store.Initialize(Address);
            // WaitFor blocks until the condition holds; its text names what was awaited.
            FrameRig.WaitFor(() => Store.IsConnected, "the clip store to connect");
        }

        /// <summary>
        /// The auto-property initializer runs before the constructor body, so Store already exists
        /// when the constructor calls Initialize.
        /// </summary>
        public ClipStore Store { get; } = new ClipStore();

        /// <summary>
        /// Runs once, after the last test of the class, and closes the shared store.
        /// </summary>
        public void Dispose() => ClipStoreTests.Close(Store);
    }

    /// <summary>
    /// The clip store and ClipStoreExtDev against the media server stand-in. Each test gets a fresh server at the
    /// address of the shared store; tests that follow the connection itself use their own store at "localhost".
    /// </summary>
    public class ClipStoreTests : IClassFixture<ConnectedClipStore>, IDisposable
    {
        private const string Name = "server1";
        /// <summary>
        /// A new server at the fixture's address and name for each test; the transfer test lowers
        /// TransferRate to 1 so that one transfer stays running while a second one waits.
        /// </summary>
        private readonly Server server = new Server(ConnectedClipStore.Address, Name) { TransferRate = 100000 };
        /// <summary>
        /// A Guid in "N" format is 32 hex digits without hyphens, so each test gets a folder of its
        /// own.
        /// </summary>
        private readonly string share = Path.Combine(Path.GetTempPath(), "clipshare-" + Guid.NewGuid().ToString("N"));
        private readonly ClipStore store;

        public ClipStoreTests(ConnectedClipStore connected)
        {
            store = connected.Store;
            Directory.CreateDirectory(share);
        }

        public void Dispose() => Directory.Delete(share, true);

        internal static void Close(ClipStore store)
        {
            store.Close();
            FrameRig.WaitFor(() => store.ClipStoreIP == "0.0.0.0" && !store.IsConnected, "the clip store to close");
        }

        /// <summary>Waits for a transfer to leave the queue and run to its end; gives its final state.</summary>
        private static string Finished(ClipStore store, int token)
        {
            string state = null;
            // CheckTransferStatus returns false for a token it does not know, so the wait also
            // requires a known token; the lambda writes each polled state into the captured
            // variable, and the last one read is returned.
            FrameRig.WaitFor(() => store.CheckTransferStatus(token, out _, out state, out _) && state != "XFR_QUEUED" && state != "XFR_RUNNING", "the transfer");
            return state;
        }

        /// <summary>Imports a clip of the given frames from a file on the share, as the program brings clips in.</summary>
        private string Import(ClipStore to, string clip, int frames, string serverName = Name)
        {
            // The clip path gives the file name with '/' swapped for '_', e.g. "default/a" becomes
            // "default_a.xml"; the XML holds Start 0 and Length in frames.
            string file = Path.Combine(share, clip.Replace('/', '_') + ".xml");
            File.WriteAllText(file, "<Clip><Start>0</Start><Length>" + frames + "</Length></Clip>");
            // A refused or incomplete import fails the calling test here, so later assertions can
            // rely on the clip existing.
            Assert.True(to.ImportClip(serverName, clip, file, out int token));
            Assert.Equal("XFR_COMPLETE", Finished(to, token));
            return file;
        }

        [Fact]
        public void Initialize_ConnectsOnceTheServerIsOn_AndCloseDisconnects()
        {
            var store = new ClipStore();
            var connected = new ConcurrentQueue<bool>();
            var statuses = new ConcurrentQueue<string>();
            store.IsConnectedChangedEvent += connected.Enqueue;
            store.ClipStoreStatus += statuses.Enqueue;
            // True because the fixture's server is listening on 127.0.0.1.
            Assert.True(store.isConnectionAvailable("127.0.0.1"));

            store.Initialize("localhost");
            // No server is on "localhost" yet; a non-null XmlConfigurationManager marks the end of
            // the first, failed try.
            FrameRig.WaitFor(() => store.XmlConfigurationManager != null, "the first try");
            using (new Server("localhost", "server2") { SoftwareVersion = "2.5", BoardId = 7 })
            {
                FrameRig.WaitFor(() => store.IsConnected, "the reconnect loop");
                Assert.Equal("2.5", store.ClipStoreVersion);
                Assert.Equal(7, store.ClipStoreBoardId);
                Close(store);
            }

            // The failed first try raises false, then the reconnect raises true and Close raises
            // false.
            Assert.Equal(new[] { false, true, false }, connected);
            // The failed first try raises no status text; only the real connect and the close do.
            Assert.Equal(new[] { "Connected", "Disconnected" }, statuses);
        }

        [Fact]
        public void Bins_CreateRenameListAndDelete()
        {
            Assert.True(store.CreateBin("news"));
            // A second bin with the same name is refused.
            Assert.False(store.CreateBin("news"));
            Assert.True(store.RenameBin("news", "sport"));
            Assert.False(store.IsBinExist("news"));
            Assert.True(store.IsBinExist("sport"));
            // "news" no longer exists after the rename, so it comes back as the failed URI.
            Assert.False(store.InvokeRenameBin("news", "weather", out object errors, out object errorUris));
            Assert.Equal(new[] { "news" }, (string[])errorUris);
            Assert.Equal(new[] { "default", "sport" }, store.GetAllBins());
            Assert.True(store.DeleteBin("sport"));
            Assert.Equal(new[] { "default" }, store.GetAllBins());
        }

        [Fact]
        public void Clips_EditAndRead_InTimecodesOfThe525Reference()
        {
            Import(store, "default/a", 300);
            Import(store, "default/b", 150);
            Assert.Equal(new[] { "a", "b" }, store.GetAllClips("default"));
            Assert.True(store.IsClipExist("default/a"));
            // 300 frames read as 10 seconds: the 525 reference counts 30 frames to the timecode
            // second.
            Assert.Equal("00:00:10:00", store.GetClipLength("default/a"));
            // Size follows the frame count: 300 frames are twice 150.
            Assert.Equal(2 * store.GetClipSize("default/b"), store.GetClipSize("default/a"));

            Assert.True(store.TrimClip("default/a", "00:00:01:00", "00:00:05:00"));
            Assert.Equal("00:00:01:00", store.GetCurrentClipMarkIn("default/a"));
            Assert.Equal("00:00:05:00", store.GetCurrentClipMarkOut("default/a"));
            // A mark-out of 5 seconds is 5 × 30 = 150 frames.
            Assert.Equal(150, store.GetClipAttributes("default/a").MarkOut);
            Assert.True(store.CreateSubclip("default/a", "default/sub", "00:00:02:00", "00:00:03:00"));
            // The subclip runs from 2 to 3 seconds, 30 frames.
            Assert.Equal(30, store.GetClipAttributes("default/sub").Length);
            Assert.True(store.CreateJoinClip("default/a", "default/b", "default/ab"));
            // "a" trimmed to 1–5 s contributes 4 s and "b" contributes 150 frames, 5 s, so the
            // joined clip is 9 s.
            Assert.Equal("00:00:09:00", store.GetClipLength("default/ab"));
            Assert.True(store.CreateThumbnail("default/a", "00:00:03:00"));
            Assert.Equal(90, ((byte[])store.GetThumbnail("default/a"))[54]);

            Assert.True(store.RenameClip("default/b", "c"));
            // Renaming onto the existing "a" is refused, and this overload returns the exception.
            Assert.False(store.RenameClip("default/c", "a", out Exception exception));
            Assert.NotNull(exception);
            Assert.True(store.CopyClip("default/c", "default/d"));
            Assert.True(store.CreateBin("old"));
            Assert.True(store.MoveClip("default/d", "old/d"));
            Assert.True(store.DeleteClip("default/c"));
            // "c" was just deleted, so the consolidating delete fails and reports one error.
            Assert.False(store.DeleteClipConsolidate("default/c", out object errors, out _, out _));
            Assert.Single((string[])errors);
            Assert.Equal(new[] { "a", "ab", "sub" }, store.GetAllClips("default"));
            // "V:" is the same prefix that loaded clip names carry, as in "V:/default/a" below.
            Assert.True(store.GetClipsProperties("V:", "old", out object properties));
            Assert.Equal("d", ((SClipAttributes[])properties).Single().Name);
        }

        [Fact]
        public void Tracks_KeyDoublesTheClipAndGoesAgain_AudioAddsAndClears()
        {
            Import(store, "default/a", 300);
            Import(store, "default/k", 300);
            int size = store.GetClipSize("default/a");
            Assert.True(store.AddKeyTrack("default/a", "default/k", "00:00:00:00", "00:00:10:00", "00:00:00:00"));
            // Adding a key track doubles the clip size; removing it brings the size back.
            Assert.Equal(2 * size, store.GetClipSize("default/a"));
            Assert.True(store.RemoveKeyTrack("default/a"));
            Assert.Equal(size, store.GetClipSize("default/a"));

            Assert.True(store.AddAudioTrack("default/a", "default/k", "00:00:01:00", "00:00:02:00", "00:00:05:00", E_TimecodeMode.NDF));
            // Differs from the accepted call only in its last timecode, 12 s, which lies past the
            // 10 s of the source clip, and it is refused.
            Assert.False(store.AddAudioTrack("default/a", "default/k", "00:00:01:00", "00:00:02:00", "00:00:12:00"));
            Assert.True(store.RemoveAllAudioTracks("default/a"));
        }

        [Fact]
        public void Channels_ModesLoadEjectAndStatus()
        {
            Import(store, "default/a", 300);
            Assert.True(store.SetChannelToPlayer(0));
            Assert.True(store.IsChannelPlayer(0));
            Assert.True(store.Load(0, "default/a"));
            Assert.Equal("V:/default/a", store.GetCurrentLoadedClipName(0));
            Assert.True(store.Eject(0));
            Assert.Equal(string.Empty, store.GetCurrentLoadedClipName(0));
            Assert.True(store.SetChannelToRecorder(1));
            Assert.True(store.IsChannelRecorder(1));
            // A channel set to recorder refuses to load a clip.
            Assert.False(store.Load(1, "default/a"));
            Assert.True(store.TryGetRemainingRecordTime(1, out string remaining));
            Assert.NotEmpty(remaining);
            Assert.True(store.SetChannelToDefault(1));
            Assert.True(store.IsChannelDefault(1));

            server.Channels[0].AncVitcPresent = true;
            Assert.True(store.GetReferencePresentStatus(0));
            Assert.True(store.GetReferenceLockedStatus(0));
            Assert.True(store.GetANCVITCPresentStatus(0));
            Assert.False(store.GetANCLTCPresentStatus(0));
            Assert.True(store.SetEEMode(0, true));
            Assert.False(store.GetChannelOfflineStatus(0));
            Assert.True(store.GetChannelOfflineStatus(4));
            // Channel 1 reads as a player even after being set back to default.
            Assert.Equal(E_K2SummitChannelType.E_Player, store.GetChannelTypeEnum(1));
            Assert.Equal(3, store.GetIntVideoInputLineRate(0));
            Assert.Equal("29.97Hz", store.GetStrVideoFrameRate(0));
            Assert.Equal((int)TimecodeSource.InternalRun, store.GetTimecodeSource(0));
            Assert.Equal((int)InputAspectRatio.AspectRatio_16_9, store.GetInputAspectRatio(0));
            Assert.Equal(E_RecordMode.Avci, store.GetCompressionFormat(0));
        }

        [Fact]
        public void Transfers_ImportExport_StatusAbortAndRemoveQueued()
        {
            string file = Import(store, "default/a", 300);
            string exported = Path.Combine(share, "out.xml");
            Assert.True(store.ExportClip(Name, "default/a", exported, out int token));
            Assert.Equal("XFR_COMPLETE", Finished(store, token));
            Assert.Contains("<Length>300</Length>", File.ReadAllText(exported));
            // An import naming a server other than the connected one is refused.
            Assert.False(store.ImportClip("other", "default/x", file, out token));

            server.TransferRate = 1;
            Assert.True(store.ImportClip(Name, "default/x", file, out int running));
            Assert.True(store.ImportClip(Name, "default/y", file, out int queued));
            Assert.True(store.CheckTransferStatus(running, out float percentage, out string state, out int error));
            Assert.Equal("XFR_RUNNING", state);
            // Only a queued transfer can be removed; the running one cannot.
            Assert.False(store.RemoveQueuedClipTransfer(running));
            Assert.True(store.RemoveQueuedClipTransfer(queued));
            // After removal the token is unknown, so the status check fails.
            Assert.False(store.CheckTransferStatus(queued, out percentage, out state, out error));
            Assert.True(store.AbortClipTransfer(running));
            Assert.Equal("XFR_ABORTED", Finished(store, running));
            // The aborted import leaves no clip behind.
            Assert.False(store.IsClipExist("default/x"));
        }

        [Fact]
        public void ExtDev_ConnectsAtOnce_ReadsClipsAndChannels_AndCloses()
        {
            Import(store, "default/a", 300);
            var ext = new ClipStoreExtDev();
            ext.Initialize("localhost");
            // Against "localhost", where no server runs, Initialize returns unconnected; nothing
            // waits for a retry.
            Assert.False(ext.IsConnected);
            ext.Initialize(ConnectedClipStore.Address);
            // Connected as soon as Initialize returns against the fixture's server.
            Assert.True(ext.IsConnected);
            Assert.Equal("00:00:10:00", ext.GetClipLength("default/a"));
            Assert.Equal(0, ((byte[])ext.GetThumbnail("default/a"))[54]);
            Assert.True(ext.SetChannelToPlayer(2));
            Assert.True(ext.IsChannelPlayer(2));
            Assert.Equal(E_K2SummitChannelType.E_Recorder, ext.GetChannelTypeEnum(2));
            Assert.Equal(3, ext.GetIntVideoInputLineRate(2));
            ext.Close();
            // After Close, reads give an empty string.
            Assert.Equal(string.Empty, ext.GetClipLength("default/a"));
        }

        [Fact]
        public void NewConfiguration_RunsAfterRestart_AndMarksFollowItsReference()
        {
            const string Pal = "<MediaServerConfig VideoReference='Format625_25Hz_2To1'>" +
                "<Channel Index='0' ChannelDef='Default' VideoOutputFormat='Format1080_25Hz_2To1'/></MediaServerConfig>";
            var store = new ClipStore();
            var statuses = new ConcurrentQueue<string>();
            store.ClipStoreStatus += statuses.Enqueue;
            using (var server = new Server("localhost", "server2") { RestartTime = 1500 })
            {
                store.Initialize("localhost");
                FrameRig.WaitFor(() => store.IsConnected, "the clip store to connect");
                Import(store, "default/a", 300, "server2");
                Assert.True(store.TrimClip("default/a", "00:00:02:00", "00:00:04:00"));
                Assert.Equal("00:00:02:00", store.GetCurrentClipMarkIn("default/a"));
                Assert.Equal(server.SystemModel, store.GetSystemModel());

                Assert.False(store.ValidateConfigXml("<MediaServerConfig/>"));
                // A configuration without channels fails validation and is not set.
                Assert.False(store.SetConfigXml("<MediaServerConfig/>"));
                Assert.True(store.ValidateConfigXml(Pal));
                Assert.True(store.SetConfigXml(Pal));
                // The new reference is stored but takes effect only after SystemRestart.
                Assert.Equal((int)VideoRefStandardType.Format525_29_97Hz_2To1, store.VideoRefStandard);
                Assert.True(store.SystemRestart());
                // The third status is the reconnect after the restart.
                FrameRig.WaitFor(() => statuses.Count == 3, "the restart");
                Assert.Equal(new[] { "Connected", "Disconnected", "Connected" }, statuses);
                Assert.Equal((int)VideoRefStandardType.Format625_25Hz_2To1, store.VideoRefStandard);
                // The mark-in was 60 frames at 30 frames per second; at the 625/25 reference those
                // 60 frames read as 2 s 10 frames.
                Assert.Equal("00:00:02:10", store.GetCurrentClipMarkIn("default/a"));
                Assert.True(store.TrimClip("default/a", "00:00:02:00", "00:00:04:00"));
                // After the restart, 2 seconds is 2 × 25 = 50 frames.
                Assert.Equal(50, store.GetClipAttributes("default/a").MarkIn);
                Close(store);
            }
        }

        [Fact]
        public void ChannelSetting_RunsOnTheServerFromItsNextRestart()
        {
            // With no restart delay, SystemRestart returns with the setting already in effect.
            server.RestartTime = 0;
            Assert.True(store.SetVITCLine1(1, 20));
            // The new line number is saved but the channel still reports 14 until the restart.
            Assert.Equal(14, store.GetVITCLine1(1));
            Assert.True(store.SystemRestart());
            Assert.Equal(20, store.GetVITCLine1(1));
        }

        [Fact]
        public void LineRateAndReference_KeepEachChannelsConfigurationInOneFamily()
        {
            ConfigXMLMgr config = store.XmlConfigurationManager;

            // Channel 2 records key and fill in HD or SD: going to SD turns its Avci to Dv50, and its output follows.
            Assert.True(store.SetVideoInputLineRate(2, 0));
            Assert.Equal("Format525_29_97Hz_2To1", config.GetVideoInputFormat(2));
            Assert.Equal("Dv50", config.GetCompressionFormat(2));
            Assert.Equal("Format525_29_97Hz_2To1", config.GetVideoOutputFormat(2));

            // Channel 3 records slow motion in HD only: an SD input goes back to 1080, with the first HD compression.
            Assert.True(store.SetVideoInputLineRate(3, 0));
            Assert.Equal("Format1080_29_97Hz_2To1", config.GetVideoInputFormat(3));
            Assert.Equal("Dv100", config.GetCompressionFormat(3));

            Assert.True(store.SetVideoReference("Format625_25Hz_2To1"));
            Assert.Equal("Format625_25Hz_2To1", config.GetVideoInputFormat(2));
            Assert.Equal("Format1080_25Hz_2To1", config.GetVideoInputFormat(3));
            // Setting the reference it already has is refused.
            Assert.False(store.SetVideoReference("Format625_25Hz_2To1"));
        }
    }
}
