/*
 * Checks the model's list classes against a FrameServer seeded through FrameRig. These lists are
 * created on the test thread and update through its dispatcher, so most waits use
 * DispatcherPump.WaitFor, which runs that dispatcher while waiting. Many lists are requested only
 * after the frame reports a panel suite, which is why ChangeSuite comes before most waits. The
 * source alias names, colours and rules, an eng source, the panel connection list, the E-MEM name
 * list and the image list are covered.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CplClient;
using Devices;
using LogNut;
using Stubs.Frame;
using Xunit;
using static Devices.ListSrcAliasNames;

namespace Tests
{
    /// <summary>
    /// Lists of the device model from Frame.Instance against the frame stand-in, made on the test thread,
    /// whose dispatcher the tests run: the source alias lists, a name list's unsubscribe, the image list.
    /// </summary>
    public class ListsTests
    {
        /// <summary>The frame reports a suite 2 panel: the lists that follow the suite are requested again.</summary>
        static void ChangeSuite(FrameServer server)
        {
            // Writes PSC_1_ME as the WhatSurfaceAmI value on the surface DID.
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)CPLHelper.EncodeDIDSurface(), (int)E_CtrlSurfaceIDType.PSC_1_ME);
        }

        /// <summary>
        /// Adds one source alias name item with only its ID and name set; the other text fields are
        /// empty.
        /// </summary>
        static void AddSource(FrameServer server, ushort id, string name)
        {
            server.AddItem((int)E_LID.kLIDListSourceAliasNames, 0x641B0000, 1, ("SourceAliasID", id), ("SourceAliasName", name),
                ("SourceAliasMenuName", ""), ("SourceAliasNickname", ""), ("SourceAliasModuleName", ""), ("EngSourceName", ""));
        }

        [Fact]
        public void SourceAliasListFillsSendsARenameAndTakesColourAndInvertFromTheColoursList()
        {
            using (var rig = new FrameRig(server =>
            {
                // Source 1 gets Blue with Invert 0, and source 2 gets Green with Invert 1, from
                // (byte)(id - 1).
                foreach (ushort id in new ushort[] { 1, 2 })
                {
                    AddSource(server, id, "CAM " + id);
                    server.AddItem((int)E_LID.kLIDListSourceAliasSourceColors, (int)CPLHelper.EncodeDIDSurface(), 1,
                        ("SourceAliasID", id), ("SourceAliasColor", id == 1 ? "Blue" : "Green"), ("Invert", (byte)(id - 1)));
                }
            }))
            {
                Frame frame = rig.Initialize();
                var sources = (ListSrcAliasNames)frame.ListCollection.LogicalSources;
                var colours = (ListSrcAliasSrcColors)frame.ListCollection.SourceAliasSourceColors;
                SourceDispItem First() => sources.ItemList.FirstOrDefault(s => s.SourceAliasID == 1);
                // The lists that follow the suite are requested only after this change.
                ChangeSuite(rig.Server);
                // The wait also requires the last source to be inverted, which shows that the
                // colour list's Invert has been applied to the source items.
                DispatcherPump.WaitFor(() => string.Join(",", sources.ItemList.Select(s => s.Name)) == "CAM 1,CAM 2"
                    && colours.ItemList.Any() && sources.ItemList.Last().Invert, "the sources and their colours");
                Assert.Equal("Blue", First().SourceColor);

                // Each setter below goes to the frame, and only its echo changes the source item.
                sources.SetAliasName("Studio", 1);
                DispatcherPump.WaitFor(() => First().SourceAliasName == "Studio", "the echo of the rename");
                colours.SetSourceColor("Red", 1);
                DispatcherPump.WaitFor(() => First().SourceColor == "Red", "the echo of the new colour");
                // Source 1 starts with Invert 0, so the toggle must echo back as true.
                colours.ToggleInvert(1);
                DispatcherPump.WaitFor(() => First().Invert, "the echo of the invert");
            }
        }

        [Fact]
        public void SourceColourIsSentForAnAliasIdAboveTheNumberOfSources()
        {
            // Colours exist for IDs 1 and 5, but no source alias names are seeded, so 5 is above
            // the number of sources.
            using (var rig = new FrameRig(server =>
            {
                foreach (ushort id in new ushort[] { 1, 5 })
                    server.AddItem((int)E_LID.kLIDListSourceAliasSourceColors, (int)CPLHelper.EncodeDIDSurface(), 1,
                        ("SourceAliasID", id), ("SourceAliasColor", "Blue"), ("Invert", (byte)0));
            }))
            {
                var colours = (ListSrcAliasSrcColors)rig.Initialize().ListCollection.SourceAliasSourceColors;
                ChangeSuite(rig.Server);
                DispatcherPump.WaitFor(() => colours.ItemList.Count() == 2, "the colours");

                colours.SetSourceColor("Red", 5);
                DispatcherPump.WaitFor(() => colours.GetSourceColor(5) == "Red", "the echo of the new colour");
            }
        }

        [Fact]
        public void SourceRulesOfAnAliasIdAboveTheNumberOfSourcesAreSentAndShown()
        {
            using (var rig = new FrameRig(server =>
            {
                // Rules exist for IDs 2 and 5, each with six zero entries, under
                // CPL_INVALID_DEVICE_ID.
                foreach (ushort id in new ushort[] { 2, 5 })
                    server.AddItem((int)E_LID.CPL_LID_SourceRules, (int)E_DID.CPL_INVALID_DEVICE_ID, 1,
                        ("SourceAliasID", id), ("RulesAr", new ushort[] { 0, 0, 0, 0, 0, 0 }));
            }))
            {
                ListSourceRules rules = rig.Initialize().SourceRule.Sources[0];
                rules.Subscribe();
                DispatcherPump.WaitFor(() => rules.ItemList.Count() == 2, "the rules");

                string Rules() => string.Join(",", rules.ItemList.Select(r => r.SourceAliasID + ":" + r.RulesStr));
                // Setting position 3 to 1 for source 5 shows as "000100"; source 2 stays
                // unchanged.
                rules.SetSourceRule(3, 1, 5);
                DispatcherPump.WaitFor(() => Rules() == "2:000000,5:000100", "the echo of the rule of source 5");
                // Setting position 0 for source 2 gives "100000", and source 5 keeps its earlier
                // rule.
                rules.SetSourceRule(0, 1, 2);
                DispatcherPump.WaitFor(() => Rules() == "2:100000,5:000100", "the echo of the rule of source 2");
            }
        }

        [Fact]
        public void EngSourceRenameKeepsItsRightInputsAndKeyTiming()
        {
            using (var rig = new FrameRig())
            {
                ListEngSource list = rig.Initialize().ListCollection.EngSourceList;
                // The item is added after Initialize with right video input 7, right key input 8
                // and key timing 2, which the rename must keep.
                rig.Server.AddItem((int)list.LID, (int)list.DID, list.ListNumber, ("EngSourceID", (ushort)3), ("VideoXptR", (ushort)7),
                    ("KeyXptR", (ushort)8), ("KeyTiming", (ushort)2), ("EngSourceName", "Cam"), ("RouterSrcName", ""), ("CameraSrcName", ""));
                // The eng source list is subscribed explicitly, so FrameRig.WaitFor is enough
                // here.
                list.Subscribe();
                FrameRig.WaitFor(() => list.GetEngSource(3) != null, "the eng source");

                list.SetEngSrcName("Studio", 3);
                FrameRig.WaitFor(() => list.GetEngSource(3)?.EngSourceName == "Studio", "the echo of the rename");
                ListEngSource.EngSrcItem item = list.GetEngSource(3);
                // After the renamed echo, the right inputs and key timing still read 7, 8 and 2.
                Assert.Equal(new ushort[] { 7, 8, 2 }, new[] { item.VideoInputRight, item.SourceKeyInputRight, item.SourceKeyTiming });
            }
        }

        [Fact]
        public void SourceRenameKeepsTheSourceConfigurable()
        {
            // The only seeded source has IsConfigurable set to 1.
            using (var rig = new FrameRig(server => server.AddItem((int)E_LID.kLIDListSourceAliasNames, 0x641B0000, 1, ("SourceAliasID", (ushort)1),
                ("SourceAliasName", "CAM 1"), ("SourceAliasMenuName", ""), ("SourceAliasNickname", ""), ("SourceAliasModuleName", ""),
                ("EngSourceName", ""), ("IsConfigurable", (byte)1))))
            {
                var sources = (ListSrcAliasNames)rig.Initialize().ListCollection.LogicalSources;
                ChangeSuite(rig.Server);
                DispatcherPump.WaitFor(() => sources.ItemList.Any(s => s.IsConfigurable), "the source");
                sources.SetAliasName("Studio", 1);
                DispatcherPump.WaitFor(() => sources.ItemList.Any(s => s.SourceAliasName == "Studio"), "the echo of the rename");

                // Unsubscribing and subscribing again makes the list fresh from the frame, so the
                // flag is checked on the item as the frame now holds it.
                sources.Unsubscribe();
                sources.Subscribe();
                DispatcherPump.WaitFor(() => sources.ItemList.Any(), "the list requested again");
                // Single also proves that the request made again did not duplicate the item.
                Assert.True(sources.ItemList.Single().IsConfigurable);
            }
        }

        [Fact]
        public void ImageStoreAddressIsTakenFromTheUnitListPastAUnitOfAnUnknownType()
        {
            using (var rig = new FrameRig(server =>
            {
                foreach ((ushort type, uint ip) in new[] { ((ushort)8, 0x0100000Au), ((ushort)E_CPUType.E_IMAGESTORE, 0x0200000Au) })
                    server.AddItem((int)E_LID.kLIDPanelConnections, (int)E_DID.kDIDSystemSwitcher1, 1, ("ControlPointType", type), ("ControlPointIPAddress", ip),
                        ("ControlPointName", ""), ("SWVersion", "1.0"), ("BuildDate", ""), ("BuildTimeStamp", ""));
            }))
            {
                var panels = (ListPanelConnections)rig.Initialize().ListCollection.PanelConnections;
                panels.Subscribe();
                FrameRig.WaitFor(() => panels.SystemConfig.ImageStoreIP == "10.0.0.2", "the image store's address");
            }
        }

        [Fact]
        public void NameListUnsubscribedFromAnotherThreadIsEmptiedAndRequestedAgainOnASuiteChange()
        {
            // The E-MEM name list and its DID, the same as in the frame jobs tests.
            const int lid = (int)E_LID.kLIDMatPNames, did = 0x35000001;
            using (var rig = new FrameRig(server => server.AddItem(lid, did, 1,
                ("RegisterID", 1u), ("isValid", (byte)1), ("eMEMName", "Opening"), ("eMEMComment", ""))))
            {
                var names = (ListEmemName)rig.Initialize().ListCollection.EMEMNames;
                string Names() => string.Join(",", names.ItemList.Select(item => item.RegisterID + ":" + item.EMEMName));
                DispatcherPump.WaitFor(() => Names() == "1:Opening", "the list");

                // as a manager does, from its own thread: the list is cleared on its dispatcher
                Task unsubscribe = Task.Run(() => names.Unsubscribe());
                // The dispatcher is run while the task is waiting, since the clearing happens on
                // it; Wait then rethrows any exception from the task.
                DispatcherPump.WaitFor(() => unsubscribe.IsCompleted, "the unsubscribe");
                unsubscribe.Wait();
                // Unsubscribe leaves the list empty, not stale.
                Assert.Empty(names.ItemList);

                // A second name is added on the server while the list is unsubscribed; only the
                // suite change can bring it in.
                rig.Server.AddItem(lid, did, 1, ("RegisterID", 2u), ("isValid", (byte)1), ("eMEMName", "News"), ("eMEMComment", ""));
                ChangeSuite(rig.Server);
                DispatcherPump.WaitFor(() => Names() == "1:Opening,2:News", "the list requested again");
            }
        }

        [Fact]
        public void ImageListFillsAtStartThroughTheSuiteChangeWithoutAnException()
        {
            // The log is redirected to a temp file so this test can read what was written during
            // startup.
            string log = LogManager.LogFile, file = System.IO.Path.GetTempFileName();
            LogManager.LogFile = file;
            try
            {
                // One image with ID 7 is seeded in the still manager list under the image store
                // DID, with the cache still library as its list number.
                using (var rig = new FrameRig(server => server.AddItem((int)E_LID.DwStillMgr, (int)CPLHelper.EncodeDIDImageStore(),
                    (int)E_SKDSerivesType.SKDServicesType_CacheStillLibrary, ("ImageID", 7u), ("ImageName", "Logo"))))
                {
                    ListCacheReserved images = rig.Initialize().ImageList;
                    bool refilled = false;
                    // ItemsCleared marks that the list was emptied for a new request, so the wait
                    // below sees a refill after the suite change, not the startup fill.
                    images.ItemsCleared += () => refilled = true;
                    ChangeSuite(rig.Server);
                    DispatcherPump.WaitFor(() => refilled && images.GetImageDispItem(7)?.ImageName == "Logo", "the image after the suite change");
                }
                // The log must not contain ImageMetaData; it is read after the rig is disposed.
                Assert.DoesNotContain("ImageMetaData", File.ReadAllText(file));
            }
            finally
            {
                // The previous log file is restored and the temp file deleted even when an
                // assertion fails.
                LogManager.LogFile = log;
                File.Delete(file);
            }
        }
    }
}
