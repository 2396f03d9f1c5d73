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
using Part = Devices.ksp.Partition;

namespace Tests
{
    /// <summary>
    /// The soft panel's state managers, started as the program starts them (Frame.InitializeForKSP), against
    /// the frame stand-in. Deliveries go to this thread's dispatcher, as they go to the program's UI thread.
    /// </summary>
    public class KspManagerTests : IDisposable
    {
        const int AllocationLid = (int)E_LID.eToggleControl, AllocationDid = (int)E_DID.TojamSwitcher_Global;

        readonly FrameRig rig = new FrameRig();
        Frame frame;
        CPLManager cpl;

        public void Dispose() => rig.Dispose();

        /// <summary>Posts deliveries to this thread's dispatcher.</summary>
        sealed class DispatcherContext : SynchronizationContext
        {
            readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            public override void Post(SendOrPostCallback callback, object state) =>
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => callback(state)));
        }

        static void WaitFor(Func<bool> condition, string what)
        {
            FrameRig.WaitFor(() =>
            {
                var pumped = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => pumped.Continue = false));
                Dispatcher.PushFrame(pumped);
                return condition();
            }, what);
        }

        /// <summary>The frame holds ME1 and PGM for this panel; starts the program's managers and waits for the M/E managers.</summary>
        void Start(Action<Stubs.Frame.FrameServer> seed = null)
        {
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME1), ("Assigned", (byte)1));
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME2), ("Assigned", (byte)0));
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.PGM), ("Assigned", (byte)1));
            seed?.Invoke(rig.Server);
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            frame = rig.InitializeForKSP();
            cpl = frame.KSPCplManager;
            WaitFor(() => cpl.GetMEManager(MEBank.PGM) != null, "the M/E managers");
        }

        /// <summary>Sets a parameter on the frame as the switcher would.</summary>
        void Report(IProperty property, object value)
        {
            var p = (DeviceProperty)property;
            rig.Server.SetValue((int)p.PID, (int)p.DID, value);
        }

        List<CPLStateEventType> Drain()
        {
            var events = new List<CPLStateEventType>();
            for (CPLStateEventType e; (e = cpl.GetNextEvent()) != CPLStateEventType.None;)
                events.Add(e);
            return events;
        }

        byte[] LastEvent(E_EID eid, E_DID did) =>
            rig.Server.Events.LastOrDefault(e => e.Eid == (int)eid && e.Did == (int)did)?.Data;

        [Fact]
        public void StartBuildsTheManagersThenTheMEAndAuxManagersOfTheAllocationAndQueuesOneEventPerType()
        {
            Start();

            Assert.NotNull(cpl.ManagerSystem);
            Assert.NotNull(cpl.ManagerEMEM);
            Assert.NotNull(cpl.ManagerMacro);
            Assert.NotNull(cpl.ManagerSource);
            Assert.True(cpl.Connected);
            MEManager me1 = cpl.GetMEManager(MEBank.ME1);
            Assert.NotNull(me1);
            Assert.Null(cpl.GetMEManager(MEBank.ME2));
            Assert.NotNull(cpl.GetAuxBusManager(DelegationBus.AUX1));
            Assert.NotNull(cpl.GetAuxBusManager(DelegationBus.eDPMBUSLAST));

            List<CPLStateEventType> events = Drain();
            Assert.Contains(CPLStateEventType.System, events);
            Assert.DoesNotContain(CPLStateEventType.Initialize, events);
            Assert.Equal(events.Distinct(), events);

            // The frame gives ME2 to the panel: its manager joins, the others stay as they are.
            rig.Server.AddItem(AllocationLid, AllocationDid, 1, ("MeId", (ushort)MEBank.ME2), ("Assigned", (byte)1));
            WaitFor(() => cpl.GetMEManager(MEBank.ME2) != null, "the ME2 manager");
            Assert.Same(me1, cpl.GetMEManager(MEBank.ME1));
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
            Report(frame.ME[0].Bkgds[1].BusOnAir, true);
            Report(frame.ME[0].Keyers[1].BusOnAir, true);
            WaitFor(() => me.RulesHold && me.CrossbarMgr.IsBusOnAir(MEKeyBus.Key2), "the echoes");

            Assert.Equal(12, me.CrossbarMgr.GetSelectedSource(MEBackgroundBus.B));
            Assert.Equal(7, me.CrossbarMgr.GetSelectedSource(MEKeyBus.Key2));
            Assert.Equal(-1, me.CrossbarMgr.GetSelectedSource(MEBackgroundBus.C));
            Assert.True(me.GetBusHold(MEBackgroundBus.A));
            Assert.False(me.GetBusHold(MEBackgroundBus.B));
            Assert.True(me.GetBusHold(MEKeyBus.Key1));
            Assert.True(me.CrossbarMgr.IsBusOnAir(MEBackgroundBus.B));
            Assert.False(me.CrossbarMgr.IsBusOnAir(MEBackgroundBus.A));
            Assert.Equal("ME,CrossBar", string.Join(",", Drain().OrderBy(e => e)));
            Assert.Null(cpl.GetMEManager(MEBank.ME2));
        }

        [Fact]
        public void TransitionsAndKeysCutAutoAndSetTypeElementsRateAndLeverArm()
        {
            Start();
            TransitionManager trans = cpl.GetMEManager(MEBank.ME1).TransitionMgr;
            var primary = frame.ME[0].Partitions[0];
            var secondary = frame.ME[0].Partitions[1];
            Report(frame.ME[0].Keyers[1].LevelAssign, (int)Part.Secondary);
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
            WaitFor(() => (float)state.TransitionProgress == 50f && trans.GetPartition(Part.Secondary).NextTransitionType == TransitionType.Wipe2, "the echoes");

            Assert.NotNull(LastEvent(E_EID.CXEVT_CMD_TRANS_CUT, primary.DID));
            Assert.NotNull(LastEvent(E_EID.CXEVT_CMD_TRANS_AUTO, primary.DID));
            Assert.Null(LastEvent(E_EID.CXEVT_CMD_TRANS_AUTO, secondary.DID));
            Assert.NotNull(LastEvent(E_EID.EID_VIDEO_KEYER_L_CUT, frame.ME[0].Keyers[1].DID));
            Assert.NotNull(LastEvent(E_EID.EID_VIDEO_KEYER_L_AUTOTRANS, frame.ME[0].Keyers[0].DID));
            Assert.Equal(TransitionType.Wipe2, state.NextTransitionType);
            // Key 2 belongs to the other partition, so only the background and key 1 go next here.
            Assert.Equal("Background,Key1", string.Join(",", state.NextTransitionElements));
            Assert.Equal(1.5f, state.AutoTransRate);
            Assert.Contains(CPLStateEventType.Transition, Drain());
        }
    }
}
