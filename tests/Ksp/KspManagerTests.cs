/*
 * Starts the soft panel's CPLManager as Frame.InitializeForKSP does, against a FrameRig whose
 * server holds the frame's items, values and received events. Start seeds the M/E allocation,
 * installs a dispatcher-backed SynchronizationContext and waits until the M/E managers exist.
 * Tests then drive a manager, use Report to set frame values as the switcher would, and WaitFor,
 * which pumps the dispatcher, until the echoes arrive. Finally they check the server's recorded
 * events and values and Drain the panel's queued state events. Each test must call Start before
 * using frame or cpl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using CplClient;
using Devices;
using Devices.CplParameters;
using Devices.ksp;
using Xunit;
using Keyer = Devices.ksp.Keyer;
using MacroManager = Devices.ksp.MacroManager;
using Part = Devices.ksp.Partition;

namespace Tests
{
    /// <summary>
    /// The soft panel's state managers, started as the program starts them (Frame.InitializeForKSP), against
    /// the frame stand-in. Deliveries go to this thread's dispatcher, as they go to the program's UI thread.
    /// </summary>
    public class KspManagerTests : IDisposable
    {
        /// <summary>
        /// List and device IDs of the allocation items; each item names an M/E by MeId and flags it
        /// Assigned (1) or not (0).
        /// </summary>
        const int AllocationLid = (int)E_LID.eToggleControl, AllocationDid = (int)E_DID.TojamSwitcher_Global;

        readonly FrameRig rig = new FrameRig();
        Frame frame;
        CPLManager cpl;

        public void Dispose() => rig.Dispose();

        /// <summary>Posts deliveries to this thread's dispatcher.</summary>
        sealed class DispatcherContext : SynchronizationContext
        {
            /// <summary>
            /// Captured when the context is built, so callbacks go to the dispatcher of the thread
            /// that ran Start.
            /// </summary>
            readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            /// <summary>
            /// Only Post is overridden: asynchronous deliveries are queued at Normal priority and
            /// run only while the dispatcher is pumped, as WaitFor does.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state) =>
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => callback(state)));
        }

        static void WaitFor(Func<bool> condition, string what)
        {
            // Each check first pushes a frame that ends when a Background item runs; Background is
            // below Normal, so deliveries already posted run before the condition is read.
            FrameRig.WaitFor(() =>
            {
                var pumped = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => pumped.Continue = false));
                Dispatcher.PushFrame(pumped);
                return condition();
            }, what);
        }

        /// <summary>The frame gives ME1 and PGM (not ME2) to this panel; starts the program's managers and waits for the M/E managers.</summary>
        void Start(Action<Stubs.Frame.FrameServer> seed = null)
        {
            // Seeded before the managers start, so the first allocation they read holds ME1 and
            // PGM assigned and ME2 not.
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME1), ("Assigned", (byte)1));
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME2), ("Assigned", (byte)0));
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.PGM), ("Assigned", (byte)1));
            // Lets a test add items or values before start-up, so they are read as initial state
            // rather than as later changes.
            seed?.Invoke(rig.Server);
            // Must come before InitializeForKSP so the managers capture this context and deliver
            // on the test thread.
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            frame = rig.InitializeForKSP();
            cpl = frame.KSPCplManager;
            // PGM's manager is the one awaited before any test code runs.
            WaitFor(() => cpl.GetMEManager(MEBank.PGM) != null, "the M/E managers");
        }

        /// <summary>Sets a parameter on the frame as the switcher would.</summary>
        void Report(IProperty property, object value)
        {
            // The property's PID and DID address the value on the server.
            var p = (DeviceProperty)property;
            rig.Server.SetValue((int)p.PID, (int)p.DID, value);
        }

        List<CPLStateEventType> Drain()
        {
            var events = new List<CPLStateEventType>();
            // GetNextEvent returns None once the queue is empty, so the loop empties it and keeps
            // the order.
            for (CPLStateEventType e; (e = cpl.GetNextEvent()) != CPLStateEventType.None;)
                events.Add(e);
            return events;
        }

        /// <summary>
        /// Returns the Data of the latest matching event, or null when none was sent, which the
        /// tests use to check a command did not go out.
        /// </summary>
        byte[] LastEvent(E_EID eid, E_DID did) =>
            rig.Server.Events.LastOrDefault(e => e.Eid == (int)eid && e.Did == (int)did)?.Data;

        [Fact]
        public void StartBuildsTheManagersThenTheMEAndAuxManagersOfTheAllocationAndQueuesOneEventPerType()
        {
            Start();

            MEManager me1 = cpl.GetMEManager(MEBank.ME1);
            Assert.All(new object[] { cpl.ManagerSystem, cpl.ManagerEMEM, cpl.ManagerMacro, cpl.ManagerSource, me1,
                cpl.GetAuxBusManager(DelegationBus.AUX1), cpl.GetAuxBusManager(DelegationBus.eDPMBUSLAST) }, Assert.NotNull);
            // ME2 was seeded with Assigned 0, so no manager is built for it.
            Assert.Null(cpl.GetMEManager(MEBank.ME2));

            List<CPLStateEventType> events = Drain();
            Assert.Contains(CPLStateEventType.System, events);
            Assert.DoesNotContain(CPLStateEventType.Initialize, events);
            // Equal to its distinct sequence means no event type was queued twice.
            Assert.Equal(events.Distinct(), events);

            // The frame gives ME2 to the panel: its manager joins, the others stay as they are.
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME2), ("Assigned", (byte)1));
            WaitFor(() => cpl.GetMEManager(MEBank.ME2) != null, "the ME2 manager");
            Assert.Same(me1, cpl.GetMEManager(MEBank.ME1));
            // Joining ME2 queues a single System event and no other type.
            Assert.Equal("System", string.Join(",", Drain()));
        }

        [Fact]
        public void MESelectsSourcesHoldsBusesAndRulesAndReadsBackSourcesAndOnAirState()
        {
            Start();
            MEManager me = cpl.GetMEManager(MEBank.ME1);
            Drain();

            me.CrossbarMgr.SelectSource(MEBackgroundBus.B, 12);
            me.CrossbarMgr.SelectSource(MEKeyBus.Key2, 7);
            me.SetBusHold(MEBackgroundBus.A, true);
            me.SetBusHold(MEKeyBus.Key1, true);
            me.SetRulesHold(true);
            // Index 1 is background bus B and, below, keyer 1 is Key2; the WaitFor condition reads
            // Key2's on-air state to know the report arrived.
            Report(frame.ME[0].Bkgds[1].BusOnAir, true);
            Report(frame.ME[0].Keyers[1].BusOnAir, true);
            WaitFor(() => me.RulesHold && me.CrossbarMgr.IsBusOnAir(MEKeyBus.Key2), "the echoes");

            Assert.Equal(12, me.CrossbarMgr.GetSelectedSource(MEBackgroundBus.B));
            Assert.Equal(7, me.CrossbarMgr.GetSelectedSource(MEKeyBus.Key2));
            // A bus with no selection reads -1.
            Assert.Equal(-1, me.CrossbarMgr.GetSelectedSource(MEBackgroundBus.C));
            Assert.True(me.GetBusHold(MEBackgroundBus.A));
            Assert.False(me.GetBusHold(MEBackgroundBus.B));
            Assert.True(me.GetBusHold(MEKeyBus.Key1));
            Assert.True(me.CrossbarMgr.IsBusOnAir(MEBackgroundBus.B));
            Assert.False(me.CrossbarMgr.IsBusOnAir(MEBackgroundBus.A));
            // Sorted so the check does not depend on delivery order.
            Assert.Equal("ME,CrossBar", string.Join(",", Drain().OrderBy(e => e)));
        }

        [Fact]
        public void TransitionsAndKeysCutAutoAndSetTypeElementsRateAndLeverArm()
        {
            Start();
            TransitionManager trans = cpl.GetMEManager(MEBank.ME1).TransitionMgr;
            var primary = frame.ME[0].Partitions[0];
            var secondary = frame.ME[0].Partitions[1];
            Report(frame.ME[0].Keyers[1].LevelAssign, (int)Part.Secondary);
            // Waiting here matters: KeyCut and the next-elements filter below depend on key 2's
            // partition already being Secondary.
            WaitFor(() => trans.GetKeyPartition(Keyer.Key2) == Part.Secondary, "key 2 on the secondary partition");

            trans.Cut(Part.Primary);
            trans.AutoTrans(Part.Both);
            trans.KeyCut(Keyer.Key2);
            trans.KeyAuto(Keyer.Key1);
            trans.SetTransitionType(TransitionType.Wipe2, Part.Both);
            trans.SetNextTransitionElements(new List<TransitionElement> { TransitionElement.Background, TransitionElement.Key1, TransitionElement.Key2 }, Part.Primary);
            trans.SetAutoTransRate(45, E_VideoFrameRate.kHzDefault, Part.Primary);
            trans.SetLeverArmPosition(50, Part.Primary);
            PartitionState state = trans.GetPartition(Part.Primary);
            // Waits for both the lever position on Primary and the Both-partition type reaching
            // Secondary.
            WaitFor(() => (float)state.TransitionProgress == 50f && trans.GetPartition(Part.Secondary).NextTransitionType == TransitionType.Wipe2, "the echoes");

            Assert.NotNull(LastEvent(E_EID.CXEVT_CMD_TRANS_CUT, primary.DID));
            Assert.NotNull(LastEvent(E_EID.CXEVT_CMD_TRANS_AUTO, primary.DID));
            // An auto on Both sends its command on the primary partition's device only; the
            // secondary gets none.
            Assert.Null(LastEvent(E_EID.CXEVT_CMD_TRANS_AUTO, secondary.DID));
            Assert.NotNull(LastEvent(E_EID.EID_VIDEO_KEYER_L_CUT, frame.ME[0].Keyers[1].DID));
            Assert.NotNull(LastEvent(E_EID.EID_VIDEO_KEYER_L_AUTOTRANS, frame.ME[0].Keyers[0].DID));
            Assert.Equal(TransitionType.Wipe2, state.NextTransitionType);
            // Key 2 belongs to the other partition, so only the background and key 1 go next here.
            Assert.Equal("Background,Key1", string.Join(",", state.NextTransitionElements));
            Assert.Equal(1.5f, state.AutoTransRate);
            Assert.Contains(CPLStateEventType.Transition, Drain());
        }

        [Fact]
        public void MacrosRunRecordAppendStopInsertDelaysAndDeleteKnownMacrosAndShowTheirNames()
        {
            Start(server =>
            {
                // Macro 5 has a panel name; macro 6's is empty, so GetMacroName falls back to its
                // macroName "Close"; 7 is not listed and reads "".
                server.AddItem((int)E_LID.kLIDListMacroName, (int)E_DID.MacroSystem, 1, ("MacroID", (ushort)5), ("macroName", "Opening"), ("macroPanelName", "OPEN"));
                server.AddItem((int)E_LID.kLIDListMacroName, (int)E_DID.MacroSystem, 1, ("MacroID", (ushort)6), ("macroName", "Close"), ("macroPanelName", ""));
            });
            MacroManager macros = cpl.ManagerMacro;
            WaitFor(() => macros.Macros.Count == 2, "the macro names");
            Assert.Equal("OPEN", macros.GetMacroName(5));
            Assert.Equal("Close", macros.GetMacroName(6));
            Assert.Equal("", macros.GetMacroName(7));

            macros.RunMacro(5);
            macros.RecordMacro(6);
            macros.AppendMacro(5);
            macros.RunMacro(7);
            macros.StopMacroRecord();
            macros.InsertDelayFields(90);
            // Macro 7 is unknown, and stop and delays wait for the frame to record.
            WaitFor(() => rig.Server.Events.Count(e => e.Did == (int)E_DID.MacroSystem) == 3, "the commands");

            Report(frame.MacroManager.Status, (int)MacroSystemStatus.Recording);
            WaitFor(() => macros.Status == MacroSystemStatus.Recording, "the recording status");
            // Recording is reported first, so these delays and the stop now reach the frame.
            macros.InsertDelayFields(90);
            macros.InsertDelaySeconds(2);
            macros.StopMacroRecord();
            macros.DeleteMacro(6);
            WaitFor(() => LastEvent(E_EID.EmptyEvent, E_DID.MacroSystem) != null, "the delete");
            // Only two Delta events exist although InsertDelayFields was called twice, so the one
            // before recording sent nothing.
            Assert.Equal(new byte[][] { new byte[] { 0, 90, 0 }, new byte[] { 0, 20, 2 } },
                rig.Server.Events.Where(e => e.Eid == (int)E_EID.Delta).Select(e => e.Data));
            Assert.Equal(new byte[][] { new byte[] { 0, 5, 0 }, new byte[] { 0, 4, 1 }, new byte[] { 0xFF, 0xFF, 0 } },
                rig.Server.Events.Where(e => e.Eid == (int)E_EID.Data).Select(e => e.Data));
            Assert.Equal(new byte[] { 0, 5 }, LastEvent(E_EID.EmptyEvent, E_DID.MacroSystem));
            Assert.Equal(new byte[] { 0, 4, 0 }, rig.Server.Events.Single(e => e.Eid == (int)E_EID.Signal).Data);
            Assert.Contains(CPLStateEventType.Macro, Drain());
        }

        [Fact]
        public void EMEMLoadsValidRegistersLearnsRunsRewindsAndEchoesItsSettingsAndNames()
        {
            const int NamesDid = 0x35000001;
            Start(server =>
            {
                // Register 300 is valid and named; 301 is listed but flagged not valid.
                server.AddItem((int)E_LID.kLIDMatPNames, NamesDid, 1, ("RegisterID", 300u), ("isValid", (byte)1), ("eMEMName", "Opener"));
                server.AddItem((int)E_LID.kLIDMatPNames, NamesDid, 1, ("RegisterID", 301u), ("isValid", (byte)0), ("eMEMName", ""));
            });
            EMEMManager emem = cpl.ManagerEMEM;
            WaitFor(() => emem.Registers.Count == 2, "the register names");
            Assert.Equal("Opener", emem.GetEMEMName(300));
            // 302 is not listed, so its name reads "".
            Assert.Equal("", emem.GetEMEMName(302));

            // 301 is not valid, so only the load of 300 reaches the frame, as Assert.Single on the
            // load events checks.
            emem.LoadRegister(301);
            emem.LoadRegister(300);
            emem.LearnRegister(12);
            emem.Run();
            emem.Rewind();
            emem.SetAutoRecall(true);
            emem.SetAutoRun(true);
            emem.SetPauseState(true);
            emem.SetReverse(true);
            emem.SetStopNextKF(true);
            Report(frame.MasterEMEMLevel.CurRegNum, 300);
            // LoadedRegister becomes 300 from the CurRegNum report; StopNext is the last setting
            // sent, so its echo marks the others done.
            WaitFor(() => emem.StopNext && emem.LoadedRegister == 300, "the echoes");

            Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0x2C, 0 }, LastEvent(E_EID.SurfacePanelEventEMEMLoadRegister, E_DID.SurfacePanel));
            Assert.Single(rig.Server.Events, e => e.Eid == (int)E_EID.SurfacePanelEventEMEMLoadRegister);
            Assert.Equal(new byte[] { 0, 12, 0, 0, 0, 0, 0 }, LastEvent(E_EID.SurfacePanelEventEMEMLearnRegister, E_DID.SurfacePanel));
            Assert.NotNull(LastEvent(E_EID.EID_EMemMstr_Run, frame.MasterEMEMLevel.DID));
            Assert.NotNull(LastEvent(E_EID.EID_EMemMstr_Rewind, frame.MasterEMEMLevel.DID));
            Assert.True(emem.AutoRecall && emem.AutoRun && emem.Pause && emem.Reverse);
            Assert.Equal(2, rig.Server.GetValue((int)((DeviceProperty)frame.MasterEMEMLevel.KfPauseState).PID, (int)frame.MasterEMEMLevel.DID));
            Assert.Contains(CPLStateEventType.EMEM, Drain());
        }

        [Theory]
        [InlineData(E_SystemModel.eMCS7108)]
        [InlineData(E_SystemModel.eMCS7112)]
        public void AuxBusesOfTheReportedModelSelectSourcesAndHold(E_SystemModel model)
        {
            // The eMCS7112 model takes the K-Frame path: IsEnchilada is true and buses come from
            // GetKFAuxBusManager.
            bool kFrame = model == E_SystemModel.eMCS7112;
            // Looks up both enums by the same name so one body covers both models.
            Func<string, AuxBusManager> aux = name => kFrame
                ? cpl.GetKFAuxBusManager((KFrameDelegationBus)Enum.Parse(typeof(KFrameDelegationBus), name))
                : cpl.GetAuxBusManager((DelegationBus)Enum.Parse(typeof(DelegationBus), name));
            Start(server => server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)E_DID.kDIDSystemSwitcher1, (int)model));
            Assert.Equal(kFrame, cpl.ManagerSystem.IsEnchilada);
            AuxBusManager aux3 = aux("AUX3"), edpm2 = aux("eDPM2");
            // The third aux VVK serves AUX3, whose Near report below echoes the selection.
            AuxVVK vvk = frame.AuxBusVVKs[2];
            Drain();

            aux3.SelectSource(0x123);
            edpm2.SelectSource(9);
            aux3.SetBusHold(true);
            Report(vvk.Near, 0x123);
            WaitFor(() => aux3.BusHold && aux3.SelectedSource == 0x123 && edpm2.SelectedSource == 9, "the echoes");

            Assert.Equal(new byte[] { 1, 0x23, 0, 1 }, LastEvent(E_EID.BusAuxRecordTransMsg, vvk.DID + 256));
            var farFill = (DeviceProperty)frame.EDPM[0].Channel[1].Sources.Far.Fill.ID;
            // eDPM2 maps to the second channel of the first eDPM, and the selection is written to
            // its far fill source.
            Assert.Equal(9, rig.Server.GetValue((int)farFill.PID, (int)farFill.DID));
            // AUX4 got no selection and reads -1.
            Assert.Equal(-1, aux("AUX4").SelectedSource);
            Assert.Contains(CPLStateEventType.Aux, Drain());
        }

        [Theory]
        [InlineData(E_SystemModel.eMCS7108)]
        [InlineData(E_SystemModel.eMCS7112)]
        public void EDPMBusHoldGoesToItsChannelAndReadsBack(E_SystemModel model)
        {
            Start(server => server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)E_DID.kDIDSystemSwitcher1, (int)model));
            // Same bus name, resolved through the K-Frame or standard enum by model.
            AuxBusManager edpm2 = model == E_SystemModel.eMCS7112 ? cpl.GetKFAuxBusManager(KFrameDelegationBus.eDPM2) : cpl.GetAuxBusManager(DelegationBus.eDPM2);

            edpm2.SetBusHold(true);
            WaitFor(() => edpm2.BusHold, "the hold");

            var held = (DeviceProperty)frame.EDPM[0].Channel[1].IsBusHeld;
            // The hold is written to the channel's IsBusHeld value on the server, not sent as an
            // event.
            Assert.Equal(true, rig.Server.GetValue((int)held.PID, (int)held.DID));
        }

        [Fact]
        public void SourceNamesValidMEsTheSystemModelAndTheLicenceFollowTheFrame()
        {
            (string, object)[] Names(string menu, string nickname) => new (string, object)[]
                { ("SourceAliasMenuName", menu), ("SourceAliasNickname", nickname), ("SourceAliasModuleName", ""), ("EngSourceName", "") };
            Start(server =>
            {
                // Each alias is the ID followed by the four name fields.
                server.AddItem((int)E_LID.SourceAlias, (int)E_DID.SourceAlias, 1, Names("CAM 1", "Cam").Prepend(("SourceAliasID", (ushort)5)).ToArray());
                server.AddItem((int)E_LID.SourceAlias, (int)E_DID.SourceAlias, 1, Names("", "Desk").Prepend(("SourceAliasID", (ushort)6)).ToArray());
                server.AddItem((int)E_LID.SourceAlias, (int)E_DID.SourceAlias, 1, Names("", "").Prepend(("SourceAliasID", (ushort)7)).ToArray());
            });
            SystemManager system = cpl.ManagerSystem;
            WaitFor(() => cpl.ManagerSource.GetSource(7) != null, "the source names");
            // Name order: menu name, else nickname, else the ID as text; unlisted 9 gives "".
            Assert.Equal(new[] { "CAM 1", "Desk", "7", "" }, new uint[] { 5, 6, 7, 9 }.Select(id => SourceManager.GetSourceName(cpl.ManagerSource.GetSource(id))));
            Assert.Equal("ME1,PGM", string.Join(",", system.ValidMEs.OrderBy(me => me)));
            // No software options item has been seeded, so the panel is not licensed.
            Assert.False(system.IsLicensed);

            // An option without the soft panel; a model the panel does not know counts as the largest; ME1 is
            // taken away, an ME beyond the banks is ignored.
            rig.Server.AddItem((int)E_LID.kLIDSoftwareOptions, (int)E_DID.kDIDSystemSwitcher1, 1, ("SoftPanelEnabled", (byte)0));
            rig.Server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)E_DID.kDIDSystemSwitcher1, (int)E_SystemModel.Carbon);
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME1), ("Assigned", (byte)0));
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)9), ("Assigned", (byte)1));
            // Carbon is read as eMCS7112, and ME1's manager drops out of the present M/Es.
            WaitFor(() => system.SystemModel == E_SystemModel.eMCS7112 && !system.IsMEPresent(MEBank.ME1), "the model and the allocation");
            Assert.True(system.IsEnchilada);
            // ME 9 is beyond the banks and ignored, so PGM alone remains.
            Assert.Equal("PGM", string.Join(",", system.ValidMEs));
            Assert.False(system.IsLicensed);

            rig.Server.AddItem((int)E_LID.kLIDSoftwareOptions, (int)E_DID.kDIDSystemSwitcher1, 1, ("SoftPanelEnabled", (byte)1));
            // A later options item with SoftPanelEnabled 1 turns the licence on.
            WaitFor(() => system.IsLicensed, "the soft panel option");
            Assert.Contains(CPLStateEventType.Config, Drain());
        }
    }
}
