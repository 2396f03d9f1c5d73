/*
 * Drives each device group of Frame.Instance through a FrameServer. A test either sets values and
 * adds list items on the server and polls with FrameRig.WaitFor until the frame's model shows the
 * effect, or it calls the model and reads back the events the frame sent. WithFrame gives each
 * test its own rig, and an optional seed reaches the server before the frame is initialized. In
 * the resource-acquisition tests, Acquire adds an assignment item whose AcquireState carries the
 * suite, and IsEnabled reflects what the current suite, chosen through the surface type, has
 * acquired. The aggregate path tests set every sub-path through FrameSets and check the combined
 * value.
 */
using System;
using System.Linq;
using System.Net;
using CplClient;
using Devices;
using Devices.ImageStore;
using Devices.ResourceAcquisition;
using Stubs.Frame;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device groups Frame builds, from Frame.Instance against the frame stand-in: resource acquisition,
    /// and each group whose path differs from a plain property, event or list.
    /// </summary>
    public class DeviceGroupTests
    {
        /// <summary>Runs a test on a frame joined to a fresh stand-in (made here, so deliveries go to the client's thread).</summary>
        static void WithFrame(Action<FrameServer, Frame> test, Action<FrameServer> seed = null)
        {
            // The rig is disposed when the test returns or throws. The seed is handed to the rig
            // before Initialize joins the frame, so a test that needs a system model from the
            // start passes it here instead of setting it inside the test.
            using (var rig = new FrameRig(seed))
                test(rig.Server, rig.Initialize());
        }

        /// <summary>The frame sets a parameter of the model.</summary>
        static void FrameSets(FrameServer server, IProperty property, object value)
        {
            // PID and DID are enum-typed on the model, but the server is keyed by plain ints, so
            // both are cast before the value is stored.
            server.SetValue((int)property.PID, (int)property.DID, value);
        }

        /// <summary>The frame assigns a physical resource to a logical device of a suite.</summary>
        static void Acquire(FrameServer server, PhysicalResourceAssignmentList list, E_DID logical, E_SuiteIDType suite)
        {
            // The item goes to the list's own LID, DID and list number. The physical DID is fixed,
            // LogicalDID names the device to enable, and the suite travels in AcquireState; tests
            // where the suite should not matter pass E_SuiteIDType.Any.
            server.AddItem((int)list.LID, (int)list.DID, list.ListNumber,
                ("PhysicalDID", 0x40000001u), ("LogicalDID", (uint)logical), ("AcquireState", (uint)suite));
        }

        /// <summary>
        /// PSC_2_ME makes the panel a suite 1 surface and PSC_1_ME makes it a suite 2 surface. ME 1
        /// is acquired for suite 1 only, and ME 2 is never acquired, so it stays off. Moving the
        /// panel to suite 2 turns ME 1 off again even though its list item remains.
        /// </summary>
        [Fact]
        public void AcquisitionListEnablesTheMixEffectsOfTheCurrentSuite() => WithFrame((server, frame) =>
        {
            E_DID surface = frame.Surface_Global.DID;
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_2_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off while nothing is acquired");

            Acquire(server, frame.ResourceAcquisition.MixEffects, frame.ME[0].DID, E_SuiteIDType.E_Suite1);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is true, "ME 1 acquired by suite 1");
            // Only ME 1 was acquired, so ME 2 has to stay disabled once ME 1's change has arrived.
            Assert.False((bool)frame.ME[1].IsEnabled.Property);

            // the panel becomes a suite 2 surface: ME 1 belongs to suite 1 only
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_1_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off in suite 2");
        });

        /// <summary>
        /// External device 1 is enabled through the clip store channel list and device 2 through
        /// the external device list. Device 3 is in neither list and stays off. Both items use Any,
        /// so the panel's suite plays no part.
        /// </summary>
        [Fact]
        public void ClipStoreChannelEnablesAnExternalDeviceTheExternalListLacks() => WithFrame((server, frame) =>
        {
            ResourceAcquisition acquisition = frame.ResourceAcquisition;
            ExternalDeviceInfo first = frame.ExternalDevices[0].Extra, second = frame.ExternalDevices[1].Extra;
            FrameRig.WaitFor(() => first.IsEnabled.Property is false, "device 1 off while nothing is acquired");

            Acquire(server, acquisition.ClipStoreChannels, first.DID, E_SuiteIDType.Any);
            Acquire(server, acquisition.ExternalDevices, second.DID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => first.IsEnabled.Property is true && second.IsEnabled.Property is true, "both acquired");
            Assert.False((bool)frame.ExternalDevices[2].Extra.IsEnabled.Property);
        });

        /// <summary>
        /// Under the initial model (BCT, per the wait message) an entry in the mix effects list
        /// enables the eDPM. After SystemModel becomes ElNino26 that entry no longer enables it,
        /// and only an entry in the eDPM resource list does.
        /// </summary>
        [Fact]
        public void EdpmListDecidesOverTheMixEffectListExceptOnBctAndCarbon() => WithFrame((server, frame) =>
        {
            ResourceAcquisition acquisition = frame.ResourceAcquisition;
            Acquire(server, acquisition.MixEffects, frame.EDPM[0].DID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => frame.EDPM[0].IsEnabled.Property is true, "BCT: the ME list decides");

            eDPM bct = frame.EDPM[0];
            server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)frame.SystemSwitcher_Global.DID, (int)E_SystemModel.ElNino26);
            // The model change rebuilds the eDPM devices. The wait therefore checks for a new
            // object, and the later steps read frame.EDPM[0] again instead of using bct.
            FrameRig.WaitFor(() => frame.EDPM[0] != bct && frame.EDPM[0].IsEnabled.Property is false, "ElNino: the eDPM list decides");
            Acquire(server, acquisition.EDPMResources, frame.EDPM[0].DID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => frame.EDPM[0].IsEnabled.Property is true, "acquired through the eDPM list");
        });

        /// <summary>
        /// The eDPM is acquired for suite 1 while the panel is not yet a suite 1 surface. It stays
        /// off until the surface type moves the current suite to 1.
        /// </summary>
        [Fact]
        public void EdpmListStillDecidesAfterASuiteChange() => WithFrame((server, frame) =>
        {
            server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)frame.SystemSwitcher_Global.DID, (int)E_SystemModel.ElNino26);
            FrameRig.WaitFor(() => frame.SystemModel == E_SystemModel.ElNino26 && frame.EDPM[0].IsEnabled.Property is false, "ElNino: nothing acquired");
            eDPM edpm = frame.EDPM[0];
            Acquire(server, frame.ResourceAcquisition.EDPMResources, edpm.DID, E_SuiteIDType.E_Suite1);
            // Waiting for the list item first gives the next assertion its meaning; otherwise
            // IsEnabled could still be false only because the acquisition had not arrived yet.
            FrameRig.WaitFor(() => frame.ResourceAcquisition.EDPMResources.ItemList.Any(), "the eDPM acquisition");
            Assert.False((bool)edpm.IsEnabled.Property);

            // the panel becomes a suite 1 surface, the suite the eDPM list acquired it for
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)frame.Surface_Global.DID, (int)E_CtrlSurfaceIDType.PSC_2_ME);
            FrameRig.WaitFor(() => edpm.CurrentSuite == E_SuiteIDType.E_Suite1, "suite 1");
            FrameRig.WaitFor(() => edpm.IsEnabled.Property is true, "acquired through the eDPM list in suite 1");
        });

        /// <summary>
        /// With ElNino32 seeded, the image store has ten outputs. Acquiring output 2's own DID in
        /// the image store channel list does not enable it, while acquiring output 1's
        /// ImageStoreLogicalDID does. An output therefore follows the channel of its logical
        /// machine.
        /// </summary>
        [Fact]
        public void ImageStoreOutputIsEnabledByTheChannelOfItsLogicalMachine() => WithFrame((server, frame) =>
        {
            FrameRig.WaitFor(() => frame.ImageStore.ImageStoreOutputList.Count == 10, "the model's outputs");
            ImageStoreOutput first = frame.ImageStore.ImageStoreOutputList[0], second = frame.ImageStore.ImageStoreOutputList[1];
            FrameRig.WaitFor(() => first.IsEnabled.Property is false, "output 1 off while nothing is acquired");

            Acquire(server, frame.ResourceAcquisition.ImageStoreChannels, second.DID, E_SuiteIDType.Any);
            Acquire(server, frame.ResourceAcquisition.ImageStoreChannels, first.ImageStoreLogicalDID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => first.IsEnabled.Property is true, "output 1 by its logical machine");
            Assert.False((bool)second.IsEnabled.Property);
        }, server => server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)E_DID.kDIDSystemSwitcher1, (int)E_SystemModel.ElNino32));

        /// <summary>
        /// CapellaMSE is on the server before initialization, so the first model the image store
        /// sees is already set. The image store is still expected to build ten outputs and two
        /// inputs from it.
        /// </summary>
        [Fact]
        public void ImageStoreBuildsItsDevicesForAFirstModelEqualToItsInitialOne() => WithFrame((server, frame) =>
        {
            FrameRig.WaitFor(() => frame.ImageStore.ImageStoreOutputList.Count == 10, "the model's outputs");
            Assert.Equal(2, frame.ImageStore.ImageStoreInputList.Count);
        }, server => server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)E_DID.kDIDSystemSwitcher1, (int)E_SystemModel.CapellaMSE));

        /// <summary>
        /// The item is added before Subscribe, so it reaches the list through the subscription. The
        /// short LogicalMeId 2 comes out as E_DID 2, and the six keyer incarnations arrive as the
        /// same array.
        /// </summary>
        [Fact]
        public void AcquiredMixEffectListCarriesTheKeyerIncarnations() => WithFrame((server, frame) =>
        {
            AcquireMEList list = frame.ListCollection.AcquireMEList;
            server.AddItem((int)list.LID, (int)list.DID, list.ListNumber,
                ("LogicalMeId", (short)2), ("MEAvatar", (short)1), ("KeyerCount", (ushort)6), ("KeyerIncarnations", new short[] { 1, 2, 3, 4, 5, 6 }));
            list.Subscribe();

            FrameRig.WaitFor(() => list.ItemList.Any(), "the acquired ME");
            MEAcquireResourceItem item = list.ItemList.Single();
            Assert.Equal((E_DID)2, item.LogicalMEID);
            Assert.Equal(new short[] { 1, 2, 3, 4, 5, 6 }, item.KeyerIncarnations);
        });

        /// <summary>
        /// Each copy/swap object sends one event to its own DID with event ID 325. Single-byte
        /// fields (command, format, delimiter) go as they are. The 32-bit fields are compared in
        /// network order: Swap's sources 5 and 6 with ME 2's DID as destination, and Undo's source
        /// 7.
        /// </summary>
        [Fact]
        public void SourceMemoryAndTimelineCopySwapItemsCarryTheirSourcesInNetworkOrder() => WithFrame((server, frame) =>
        {
            E_DID me1 = frame.ME[0].DID, me2 = frame.ME[1].DID;
            frame.CopySwapSource.Swap(me1, me2, 5, 6, 1, 2, 1, 3, 4);
            frame.CopySwapTimeline.Undo(me1, me2, 7, 8, 0, 0, 0);
            FrameRig.WaitFor(() => server.Events.Count == 2, "both copy/swap events");

            // FrameItem.Read splits an event's payload into named fields, so the assertions can
            // pick them by name.
            var source = FrameItem.Read(server.Events[0].Data);
            var timeline = FrameItem.Read(server.Events[1].Data);
            Assert.Equal(new[] { (int)frame.CopySwapSource.DID, (int)frame.CopySwapTimeline.DID }, server.Events.Select(e => e.Did));
            Assert.All(server.Events, e => Assert.Equal(325, e.Eid));
            Assert.Equal(new object[] { (byte)eCopySwapAction.CPL_COPYSWAP_SWAP, (byte)1, (byte)4, IPAddress.HostToNetworkOrder(5), IPAddress.HostToNetworkOrder(6), IPAddress.HostToNetworkOrder((int)me2) },
                new[] { source["nCommand"], source["nFormat"], source["SrcMemDelimeter"], source["SrcSourceID"], source["DestSourceID"], source["lDestDID"] });
            Assert.Equal(new object[] { (byte)eCopySwapAction.CPL_COPYSWAP_UNDO, (byte)0, (byte)0, IPAddress.HostToNetworkOrder(7) },
                new[] { timeline["nCommand"], timeline["nFormat"], timeline["SrcMemDelimeter"], timeline["SrcSourceID"] });
        });

        /// <summary>
        /// Two sub-levels are subscribed. The delegate trigger set on the second one must land only
        /// in its own entry, leaving the first one's TimelineDelegate null.
        /// </summary>
        [Fact]
        public void SubLevelTimelineParametersAndKeyframesFollowTheirOwnSubLevel() => WithFrame((server, frame) =>
        {
            E_DID[] subLevels = frame.SubLevelParam.DictionaryList.Keys.Take(2).ToArray();
            foreach (E_DID subLevel in subLevels)
                frame.SubLevelParam.Subscribe(subLevel);
            server.SetValue((int)E_PID.Trigger_Delegate_Is_Timeline, (int)subLevels[1], 1);
            FrameRig.WaitFor(() => Equals(frame.SubLevelParam.DictionaryList[subLevels[1]].TimelineDelegate.Property, 1), "the second sub-level's delegate");
            Assert.Null(frame.SubLevelParam.DictionaryList[subLevels[0]].TimelineDelegate.Property);

            ListKFTimeline keyframes = frame.KFTimelineMgr.KfTimeDictionary[subLevels[0]].KFTimelineList;
            // The keyframe is stored under the list's LID with the sub-level as DID before
            // KFTimelineMgr subscribes that sub-level, so the subscription must deliver it.
            server.AddItem((int)keyframes.LID, (int)subLevels[0], keyframes.ListNumber, ("KfTime", 90u), ("Pause", (byte)1));
            frame.KFTimelineMgr.Subscribe(subLevels[0]);
            FrameRig.WaitFor(() => keyframes.ItemList.Any(), "the keyframe");
            Assert.Equal(90u, keyframes.ItemList.Single().KfTime);
        });

        /// <summary>
        /// Installed and InUse are byte flags on the wire and come out as booleans, 1 as True and 0
        /// as False. The items keep the order in which they were added.
        /// </summary>
        [Fact]
        public void DirectPlaybackDeviceListShowsWhichAreInstalledAndInUse() => WithFrame((server, frame) =>
        {
            // ListCollection.DPMList is cast to ListDPM to reach its typed items.
            var dpms = (ListDPM)frame.ListCollection.DPMList;
            server.AddItem((int)dpms.LID, (int)dpms.DID, dpms.ListNumber, ("DpmID", 1), ("Installed", (byte)1), ("InUse", (byte)0));
            server.AddItem((int)dpms.LID, (int)dpms.DID, dpms.ListNumber, ("DpmID", 2), ("Installed", (byte)1), ("InUse", (byte)1));
            dpms.Subscribe();

            FrameRig.WaitFor(() => dpms.ItemList.Count() == 2, "both DPMs");
            Assert.Equal(new[] { "1 True False", "2 True True" }, dpms.ItemList.Select(d => d.DpmID + " " + d.IsInstalled + " " + d.IsInUsed));
        });

        /// <summary>
        /// Worked numbers: slot 0x23 shifted by 4 is 0x230, so the acquired ID is 0x3E000232 and
        /// the slot's DID is kDIDExtDevDomainMsg + 0x230. The protocol is set on that slot before
        /// the acquisition, so once the acquired info moves to the slot it reads the value already
        /// on the server.
        /// </summary>
        [Fact]
        public void AcquiredDeviceIdMovesTheAcquiredDeviceInfoToThatSlot() => WithFrame((server, frame) =>
        {
            ExternalDeviceInfo info = frame.ExternalDevices[0].Extra;
            const int slot = 0x23, acquired = 0x3E000000 + (slot << 4) + 2;
            E_DID slotDid = E_DID.kDIDExtDevDomainMsg + slot * 0x10;
            server.SetValue((int)E_PID.kVTRIfProtocolPID, (int)slotDid, 5);

            server.SetValue((int)E_PID.kAcquiredDeviceID, (int)info.DID, acquired);
            FrameRig.WaitFor(() => info.ExternalDeviceAcquiredDeviceInfo.DID == slotDid, "the acquired slot");
            FrameRig.WaitFor(() => Equals(info.ExternalDeviceAcquiredDeviceInfo.VtrIfProtocol.Property, 5), "the slot's protocol");
        });

        /// <summary>
        /// Only the entry for button 3 in the ME 2 row of the 35 pin crossbar gets the source. The
        /// same button on the 25 pin crossbar and on the ME 1 row stays null.
        /// </summary>
        [Fact]
        public void MappingButtonsAreAddressedByButtonCrossbarAndRow() => WithFrame((server, frame) =>
        {
            // button 3 of the ME 2 row of the 35 pin crossbar
            int offset = (3 << 12) + ((int)E_CrossbarTypes.Crossbar_35_pin << 8) + (1 << 4);
            // Worked offset: 3 << 12 is 0x3000 and 1 << 4 is 0x10, with the crossbar type shifted
            // into bits 8 and up. Row value 1 is ME 2, and button 3 is read at index 2 of that
            // row's list.
            server.SetValue((int)E_PID.kButtonSourceID, (int)E_DID.kOldCRP + offset, 17);

            SurfacePanelMappingButtons buttons = frame.SurfacePanelMappingButtons;
            FrameRig.WaitFor(() => Equals(buttons.CrossBar35Button.ListME2[2].ButtonSourceID.Property, 17), "the mapped source");
            Assert.Null(buttons.CrossBar25Button.ListME2[2].ButtonSourceID.Property);
            Assert.Null(buttons.CrossBar35Button.ListME1[2].ButtonSourceID.Property);
        });

        /// <summary>
        /// Assigning and releasing a resource each send one event. The test checks their order by
        /// event ID and the layout of their payloads.
        /// </summary>
        [Fact]
        public void ResourceManagerAssignsAndReleasesForTheSuiteGiven() => WithFrame((server, frame) =>
        {
            frame.SystemResourceMgr.AssignResource(E_DID.kDIDME1, (E_DID)0x40000001, E_SuiteIDType.E_Suite2);
            frame.SystemResourceMgr.ReleaseResource(E_DID.kDIDME1, E_SuiteIDType.E_Suite1);
            FrameRig.WaitFor(() => server.Events.Count == 2, "both events");

            // the DIDs big-endian (ME 1 is 0x02008050), then the suite: suite 2 is 2, suite 1 is 0
            Assert.Equal(new[] { 1208, 1209 }, server.Events.Select(e => e.Eid));
            // The assign payload is ten bytes: the logical DID, then the physical DID, then the
            // suite as a two-byte big-endian value. The release payload leaves out the physical
            // DID and is six bytes long.
            Assert.Equal(new byte[] { 2, 0, 0x80, 0x50, 0x40, 0, 0, 1, 0, 2 }, server.Events[0].Data);
            Assert.Equal(new byte[] { 2, 0, 0x80, 0x50, 0, 0 }, server.Events[1].Data);
        });

        /// <summary>
        /// Display items are updated through a dispatcher, so these waits use
        /// DispatcherPump.WaitFor rather than FrameRig.WaitFor.
        /// </summary>
        [Fact]
        public void RouterSourceListNamesItsExternalDevicesAndTakesTheFramesHandleForAnAdd() => WithFrame((server, frame) =>
        {
            var routes = (ListRouterExtDev)frame.ListCollection.RouterExtDev;
            ExternalDevice vtr = frame.ExternalDevices[2];
            server.SetValue((int)E_PID.kDeviceName, (int)vtr.DID, "VTR 3");
            // The route names its device by ID only, and ExtDevName is looked up from that
            // device's kDeviceName. Renaming the device therefore shows on the route without
            // touching the list item.
            server.AddItem((int)routes.LID, (int)routes.DID, routes.ListNumber,
                ("ExtDevID", (ushort)vtr.ID), ("ExtDevType", (ushort)1), ("RtrSrcName", "Cam 7"), ("ValidRtrSrc", (byte)1));
            routes.Subscribe();
            DispatcherPump.WaitFor(() => routes.GetDispItem("Cam 7")?.ExtDevName == "VTR 3", "the device's name");

            // the device is renamed: the list shows the new name through its dispatcher
            server.SetValue((int)E_PID.kDeviceName, (int)vtr.DID, "Replay");
            DispatcherPump.WaitFor(() => routes.GetDispItem("Cam 7")?.ExtDevName == "Replay", "the new name");

            // AddItem sends the new source to the frame, and the test waits for the frame's echo.
            // The echoed entry ID must be non-zero and differ from the one held by Cam 7.
            routes.AddItem(4, 1, "Cam 8");
            DispatcherPump.WaitFor(() => routes.GetDispItem("Cam 8") != null, "the echo of the added source");
            Assert.NotEqual(0, routes.GetDispItem("Cam 8").EntryID);
            Assert.NotEqual(routes.GetDispItem("Cam 7").EntryID, routes.GetDispItem("Cam 8").EntryID);
        });

        /// <summary>
        /// The seed makes the panel a suite 2 surface and stores images 12 and 13 before
        /// initialization. The thumbnail URL carries the suite and the image ID as four decimal
        /// digits, so 2 becomes 0002 and 12 becomes 0012. Rename and delete are sent to the frame
        /// and awaited as echoes, which leaves only image 13.
        /// </summary>
        [Fact]
        public void ImageStoreListShowsTheSuitesThumbnailsAndSendsRenameAndDelete() => WithFrame((server, frame) =>
        {
            ImageStoreSourceList images = frame.ImageStore.ImageList;
            FrameRig.WaitFor(() => frame.ImageStore.GetImageItemByID(12) != null, "the image");
            Assert.Contains("suite=0002&id=0012", frame.ImageStore.GetImageItemByID(12).ThumbnailUrl);

            frame.ImageStore.ModifyImageName(12, "Bug");
            FrameRig.WaitFor(() => frame.ImageStore.GetImageItemByID(12)?.ImageName == "Bug", "the renamed image");
            frame.ImageStore.DeleteCacheItemByID(12);
            FrameRig.WaitFor(() => frame.ImageStore.GetImageItemByID(12) == null, "the deletion");
            Assert.Equal(new uint[] { 13 }, images.ItemList.Select(i => i.ImageID));
        }, server =>
        {
            // a suite 2 panel, and the frame's still library with two images
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)CPLHelper.EncodeDIDSurface(), (int)E_CtrlSurfaceIDType.PSC_1_ME);
            foreach (uint image in new uint[] { 12, 13 })
                server.AddItem((int)E_LID.LID_ImageStoreItem, (int)CPLHelper.EncodeDIDImageStore(), 1, ("ImageID", image), ("ImageName", "Logo " + image));
        });

        /// <summary>
        /// The handler is assigned before any sub-path value is set. The wipe path's Type is 3
        /// while all five sub-paths are 3; once the pattern mix sub-path changes to 2 they
        /// disagree, and the Type drops to 0.
        /// </summary>
        [Fact]
        public void WipePathTypeIsTheTypeAllFiveWipeSubPathsShare() => WithFrame((server, frame) =>
        {
            MEWipePath wipe = frame.ME[0].WipePath[0];
            wipe.AssignTypePropertyChangedEventHandler();
            IProperty[] types = { wipe.AspectOrRotatePath.Type, wipe.PosPath.Type, wipe.ModPath.Type, wipe.SplitsPath.Type, wipe.PatMixPath.Type };
            foreach (IProperty type in types)
                FrameSets(server, type, 3);
            FrameRig.WaitFor(() => Equals(wipe.Type.Property, 3), "the common type");

            FrameSets(server, types[4], 2);
            FrameRig.WaitFor(() => Equals(wipe.Type.Property, 0), "no common type");
        });

        [Fact]
        public void EdpmKeyerPathTypeFollowsItsSecondKeyerWipe() => WithFrame((server, frame) =>
        {
            // Fifteen sub-path types are set to 3. Changing only the second keyer wipe to 2 brings
            // the keyer path's Type to 0, which shows that this sub-path takes part in the common
            // value.
            eDPMKeyerPath keyer = frame.EDPM[0].eDPMKeyerPath[0];
            keyer.AssignTypePropertyChangedEventHandler();
            IProperty[] types = { keyer.VideoProcPath.Type, keyer.KeyerWipePath.Type, keyer.KeyerWipe2Path.Type, keyer.BoxGenPath.Type,
                keyer.MaskSetupPath[0].Type, keyer.OpacityPath.Type, keyer.SetupPath.Type, keyer.ChromaPath[0].Type, keyer.PstPtnSizePath.Type,
                keyer.PstPtnBorderPath.Type, keyer.PstPtnWashPath.Type, keyer.MatFillColorPath[0].Type, keyer.MatFillWashPath.Type,
                keyer.ShadowPath.Type, keyer.GlowPath.Type };
            foreach (IProperty type in types)
                FrameSets(server, type, 3);
            FrameRig.WaitFor(() => Equals(keyer.Type.Property, 3), "the common type");

            FrameSets(server, keyer.KeyerWipe2Path.Type, 2);
            FrameRig.WaitFor(() => Equals(keyer.Type.Property, 0), "no common type");
        });

        [Fact]
        public void KeyerCurlStateAndWipeTextureRatioSetTheirOwnParameters() => WithFrame((server, frame) =>
        {
            // Each setter writes only its own PID and DID. Once the curl state and the texture mix
            // ratio echo back, the freeze state and the pattern mix ratio have never been set on
            // the server, so it returns null for them.
            KeyerBase keyer = (KeyerBase)frame.ME[0].Keyers[0];
            keyer.DPM.Kurl.State.Property = true;
            keyer.Wipe.Texture.MixRatio.Property = 0.5f;
            FrameRig.WaitFor(() => Equals(keyer.DPM.Kurl.State.Property, true) && Equals(keyer.Wipe.Texture.MixRatio.Property, 0.5f), "the echoes");

            // the freeze and the pattern mix ratio are other parameters, left as they were
            Assert.Null(server.GetValue((int)keyer.DPM.Freeze.State.PID, (int)keyer.DPM.Freeze.State.DID));
            Assert.Null(server.GetValue((int)keyer.Wipe.PatternMix.Ratio.PID, (int)keyer.Wipe.PatternMix.Ratio.DID));
        });

        /// <summary>
        /// Hold becomes true once the six picture sub-paths hold, even with the matte fill path
        /// released. Releasing the crop alone turns it false again.
        /// </summary>
        [Fact]
        public void BackgroundPathHoldsWhenItsSixPictureSubPathsHoldWhateverTheMatteFill() => WithFrame((server, frame) =>
        {
            MEABUPath background = frame.ME[1].ABUPath[0];
            background.AssignHoldPropertyChangedEventHandler();
            IProperty[] holds = { background.VideoProcPath.Hold, background.AspectPath2DPM.Hold, background.PostXformPath2DPM.Hold,
                background.CropPath2DPM.Hold, background.BorderPath2DPM.Hold, background.EdgePinPath2DPM.Hold };
            foreach (IProperty hold in holds)
                FrameSets(server, hold, true);
            // The matte fill is released before the wait, so a true hold shows that it is left out
            // of the combined value.
            FrameSets(server, background.MatteFillPath2DPM.Hold, false);
            FrameRig.WaitFor(() => Equals(background.Hold.Property, true), "the path's hold");

            FrameSets(server, holds[3], false);
            FrameRig.WaitFor(() => Equals(background.Hold.Property, false), "the crop's release");
        });
    }
}
