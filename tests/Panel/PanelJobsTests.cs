/*
 * Exercises the panel links against ControlPanel instances listening on loopback. Each test starts
 * a ControlPanel on a port the system chooses and connects PanelConfig or Panel to it. It then
 * checks either the state values reaching PanelDeviceProperty objects or the calls the
 * ControlPanel records. PanelConfig.Instance, Panel.Instance and the factory's links are shared by
 * every test, which is why Dispose drops both links and stops the ControlPanels. Calls are
 * compared as the strings that Text builds, and waits go through FrameRig.WaitFor, with Pump run
 * inside the wait wherever work is posted to this thread's dispatcher.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Devices;
using Stubs.Panel;
using Xunit;

namespace Tests.Panel
{
    /// <summary>
    /// The panel links against the control panel stand-in on a free loopback port: PanelConfig's link to the
    /// panel control unit with its configuration calls, and Panel's operational link.
    /// </summary>
    public class PanelJobsTests : IDisposable
    {
        private const string Host = "127.0.0.1";
        /// <summary>
        /// Port 0 lets the ControlPanel bind to a free port, which the tests read back through
        /// panel.Port.
        /// </summary>
        private readonly ControlPanel panel = new ControlPanel(0);
        /// <summary>
        /// Set by the tests that need a second panel, either on the first panel's port after it
        /// stops or on a port of its own.
        /// </summary>
        private ControlPanel second;

        public PanelJobsTests()
        {
            panel.Start();
        }

        /// <summary>Both links are dropped from this side, so each disconnection is handled before the next test connects.</summary>
        public void Dispose()
        {
            UCPPProviderFactory.PanelConfigInstance.Disconnect();
            UCPPProviderFactory.PanelInstance.Disconnect();
            panel.Dispose();
            second?.Dispose();
        }

        private static bool Connected => (bool)PanelConfig.Instance.IsConnected.Property;

        private static string Text(PanelCall call)
        {
            // Formats a call as its ID followed by its key=value pairs in the order they were
            // sent, for example "PANEL.PORT.CONFIG.UNASSIGN PORT=3", so a whole call can be
            // compared as one string.
            return string.Join(" ", new[] { call.Id }.Concat(call.Parameters.Select(p => p.Key + "=" + p.Value)));
        }

        private string[] CallsWhen(int count)
        {
            // Waits for at least count calls and returns every call recorded so far, so extra
            // calls do not fail the wait.
            FrameRig.WaitFor(() => panel.Calls.Count >= count, count + " calls");
            return panel.Calls.Select(Text).ToArray();
        }

        /// <summary>Runs this thread's dispatcher, where the code posts its work, once through.</summary>
        private static void Pump()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // The callback at Background priority runs only after the work posted at higher
            // priorities, so PushFrame returns once that work has run.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// After the panel drops, ReconnectToPCU runs on another thread with this thread's
        /// dispatcher set, so the reconnection's work is posted here. The wait pumps the dispatcher
        /// on each poll. A new ControlPanel on the same port reporting count 4 shows that the state
        /// was subscribed again.
        /// </summary>
        [Fact]
        public void PanelConfig_SubscribesItsState_AndReconnectsWhenTheLinkDrops()
        {
            PanelConfig config = PanelConfig.Instance;
            panel.SetState("PANEL.WP1.MFDCOUNT", 2);
            PanelDeviceProperty count = config.State["PANEL.WP1.MFDCOUNT"];
            config.ConnectToPCU(Host, panel.Port);
            FrameRig.WaitFor(() => Connected && Equals(count.Property, 2), "the count");
            panel.SetState("PANEL.WP1.MFDCOUNT", 3);
            FrameRig.WaitFor(() => Equals(count.Property, 3), "the change");

            panel.Dispose();
            FrameRig.WaitFor(() => !Connected, "the drop");
            config.DispatcherUIThread = Dispatcher.CurrentDispatcher;
            // The caller is joined before the new panel starts, so nothing is listening on the
            // port when ReconnectToPCU runs and the connection has to come later.
            Thread caller = new Thread(config.ReconnectToPCU);
            caller.Start();
            caller.Join();
            second = new ControlPanel(panel.Port);
            second.SetState("PANEL.WP1.MFDCOUNT", 4);
            second.Start();
            FrameRig.WaitFor(() => { Pump(); return Connected && Equals(count.Property, 4); }, "the reconnection");
        }

        /// <summary>
        /// The same drop, but with no dispatcher set and ReconnectToPCU called on the test thread.
        /// The link must come back and resubscribe without any pumping.
        /// </summary>
        [Fact]
        public void PanelConfig_ReconnectsWithoutADispatcher()
        {
            PanelConfig config = PanelConfig.Instance;
            panel.SetState("PANEL.WP1.MFDCOUNT", 2);
            PanelDeviceProperty count = config.State["PANEL.WP1.MFDCOUNT"];
            config.ConnectToPCU(Host, panel.Port);
            FrameRig.WaitFor(() => Connected && Equals(count.Property, 2), "the count");

            panel.Dispose();
            FrameRig.WaitFor(() => !Connected, "the drop");
            config.DispatcherUIThread = null;
            config.ReconnectToPCU();
            second = new ControlPanel(panel.Port);
            second.SetState("PANEL.WP1.MFDCOUNT", 5);
            second.Start();
            FrameRig.WaitFor(() => Connected && Equals(count.Property, 5), "the reconnection");
        }

        /// <summary>
        /// A second ConnectToPCU to another port replaces the first link, after which the count
        /// follows the second panel's value of 2.
        /// </summary>
        [Fact]
        public void PanelConfig_ConnectingElsewhere_DropsTheLinkAndSubscribesThere()
        {
            PanelConfig config = PanelConfig.Instance;
            second = new ControlPanel(0);
            second.Start();
            panel.SetState("PANEL.WP2.MFDCOUNT", 1);
            second.SetState("PANEL.WP2.MFDCOUNT", 2);
            PanelDeviceProperty count = config.State["PANEL.WP2.MFDCOUNT"];
            config.ConnectToPCU(Host, panel.Port);
            FrameRig.WaitFor(() => Equals(count.Property, 1), "the first panel's count");
            config.ConnectToPCU(Host, second.Port);
            FrameRig.WaitFor(() => Connected && Equals(count.Property, 2), "the second panel's count");
        }

        /// <summary>
        /// Each configuration method sends one panel call, and Reset sends a reboot. The parameter
        /// order of the MFD add call is checked in full, while its TYPE and VERSION values are left
        /// out of the string checks.
        /// </summary>
        [Fact]
        public void PcuConfigurationCalls_ReachThePanel()
        {
            PanelConfig config = PanelConfig.Instance;
            config.ConnectToPCU(Host, panel.Port);
            config.PcuConfig.SendMfdAdd(2, "127.0.0.2");
            config.PcuConfig.SendMfdRemove(2);
            config.PcuConfig.SendDefaultMfdRemove(1);
            config.PcuConfig.SendPortConfigAssignWp(1, 3);
            config.PcuConfig.SendPortConfigUnassign(3);
            config.Reset();

            string[] calls = CallsWhen(6);
            Assert.Equal(new[] { "WPID", "MFDID", "TYPE", "VERSION", "WORKDIR", "IFCTYPE", "IPADDR", "NETWORKIFC" }, panel.Calls[0].Parameters.Select(p => p.Key));
            // SendMfdAdd(2, ...) derives the MFD ID MISS2 and the work directory data/MISS2 from
            // the workplace number, while SendDefaultMfdRemove(1) uses plain MISS.
            Assert.StartsWith("PANEL.MFD.ADD WPID=2 MFDID=MISS2 ", calls[0]);
            Assert.EndsWith(" WORKDIR=data/MISS2 IFCTYPE=direct IPADDR=127.0.0.2 NETWORKIFC=eth0", calls[0]);
            Assert.Equal(new[]
            {
                "PANEL.MFD.REMOVE WPID=2 MFDID=MISS2",
                "PANEL.MFD.REMOVE WPID=1 MFDID=MISS",
                "PANEL.PORT.CONFIG.ASSIGN_WP WPID=1 PORT=3",
                "PANEL.PORT.CONFIG.UNASSIGN PORT=3",
                "PANEL.SYSTEM.REBOOT MODE=OS",
            }, calls.Skip(1));
        }

        /// <summary>
        /// POPManager subscribes the triggers before the link comes up, and after ConnectToPanel
        /// their initial values arrive. The knob's delegation is for ME 1 and the button's
        /// delegation is a macro trigger. A later rotation of -3 is delivered as well.
        /// </summary>
        [Fact]
        public void KnobAndButtonTriggers_SubscribedByPOPManager_ArriveOverThePanelLink()
        {
            panel.SetState("PANEL.KNOB2.ROTATE", 5);
            panel.SetState("PANEL.BUTTON.1.2.3.DOWN", true);
            PanelDeviceProperty knob = Devices.Panel.Instance.StateList["PANEL.KNOB2.ROTATE"];
            PanelDeviceProperty button = Devices.Panel.Instance.StateList["PANEL.BUTTON.1.2.3.DOWN"];
            POPManager pop = new POPManager();
            pop.PopulatePanelKnobEvents();
            // Both widgets share workplace 1, group 2 and module 3 and differ only in widget
            // number.
            pop.PopulatePanelButtonEvents(new[] { new Widget(1, 2, 3, 0, 4, "DEFAULT"), new Widget(1, 2, 3, 0, 5, "DEFAULT") });
            Devices.Panel.Instance.ConnectToPanel(Host, panel.Port);

            FrameRig.WaitFor(() => Equals(knob.Property, 5) && Equals(button.Property, true), "the triggers");
            Assert.Equal(1, pop.POPDelegations[knob.SID].SubDelegation.ME);
            Assert.Equal(POPType.MacroSPOP, pop.POPDelegations[button.SID].POPType);
            panel.SetState("PANEL.KNOB2.ROTATE", -3);
            FrameRig.WaitFor(() => Equals(knob.Property, -3), "the rotation");
            Assert.Equal(Host, Devices.Panel.Instance.PanelIP);
        }

        /// <summary>
        /// ResetTIDs moves the subscriptions to another workplace. After the move to MISS2, only
        /// MISS2 values follow the panel and MISS1 keeps its last value of 1. After the move to
        /// MISS, the MISS2 delegations are gone.
        /// </summary>
        [Fact]
        public void POPManager_ChangingWorkplace_MovesTheTriggerSubscriptions()
        {
            panel.SetState("MISS1.MENUOPEN.AUX", 1);
            panel.SetState("MISS2.MENUOPEN.AUX", 1);
            PanelDeviceProperty miss1 = Devices.Panel.Instance.StateList["MISS1.MENUOPEN.AUX"];
            PanelDeviceProperty miss2 = Devices.Panel.Instance.StateList["MISS2.MENUOPEN.AUX"];
            POPManager pop = new POPManager();
            pop.PopulatePOPDelegations();
            Devices.Panel.Instance.ConnectToPanel(Host, panel.Port);
            FrameRig.WaitFor(() => Equals(miss1.Property, 1), "the MISS1 trigger");
            Assert.Null(miss2.Property);

            pop.ResetTIDs(POPManager.E_Workplace.MISS2);
            FrameRig.WaitFor(() => Equals(miss2.Property, 1), "the MISS2 trigger");
            panel.SetState("MISS1.MENUOPEN.AUX", 2);
            panel.SetState("MISS2.MENUOPEN.AUX", 2);
            FrameRig.WaitFor(() => Equals(miss2.Property, 2), "the MISS2 change");
            Assert.Equal(1, miss1.Property);

            // the MISS workplace takes its own entries: panel ME 4 is the device's ME 5, as ME 0 is its ME 4
            panel.SetState("MISS.MENUOPEN.AUX", 1);
            PanelDeviceProperty miss = Devices.Panel.Instance.StateList["MISS.MENUOPEN.AUX"];
            pop.ResetTIDs(POPManager.E_Workplace.MISS);
            FrameRig.WaitFor(() => Equals(miss.Property, 1), "the MISS trigger");
            Assert.Equal(new[] { 4, 5 }, new[] { "ME0", "ME4" }.Select(me => pop.POPDelegations["MISS.MENUOPEN.IDPM." + me + ".KEY1.SPIN"].SubDelegation.ME));
            Assert.DoesNotContain("MISS2.MENUOPEN.AUX", pop.POPDelegations.Keys);
        }

        /// <summary>
        /// The colour channels are built from the panel's tally states. SetRed(255) gives HI FF2030
        /// and LOW AA1420, the low channel being two thirds of the new value (255 becomes 170,
        /// which is 0xAA). SetGreen(0x40) later gives HI 104030 and LOW 0a2A20 (64 becomes 42,
        /// which is 0x2A), so each call rebuilds from the states, which still hold red 0x10. OFF is
        /// passed through exactly as stored.
        /// </summary>
        [Fact]
        public void PanelCalls_ColourMemoryAndMacros_ReachThePanel()
        {
            panel.SetState("PANEL.COLOR1.HITALLY", "0x102030");
            panel.SetState("PANEL.COLOR1.LOWTALLY", "0x0a1420");
            panel.SetState("PANEL.COLOR1.OFFTALLY", "0x000000");
            PanelColor color = new PanelColor(1, "C1");
            color.SetRed(255);
            Devices.Panel.Instance.ConnectToPanel(Host, panel.Port);
            // SetRed ran before ConnectToPanel, and its call is still the first one the panel
            // records once the link is up.
            Assert.Equal("PANEL.COLOR.SET NAME=C1 HI=FF2030 LOW=AA1420 OFF=0x000000", CallsWhen(1)[0]);

            color.SetGreen(0x40);
            new PanelMemory().SendPanelMemoryRename(1, 5, 7);
            Widget widget = new Widget(1, 2, 3, 0, 4, "DEFAULT");
            widget.Pre.Attach(12);
            widget.Post.Detach();
            // ClearAllMacroAttachments sends a single DETACHALL call.
            new ModuleList(Devices.Panel.Instance.State, Devices.Panel.Instance.StateList).ClearAllMacroAttachments();
            Assert.Equal(new[]
            {
                "PANEL.COLOR.SET NAME=C1 HI=104030 LOW=0a2A20 OFF=0x000000",
                "PANEL.MEMORY.RENAME REG=5 WP=1 NAME=pmem7",
                "PANEL.MACRO1.ATTACH WORKPLACE=1 GROUP=2 MODULE=3 WIDGET=4 TYPE=PRE REG=12",
                "PANEL.MACRO1.DETACH WORKPLACE=1 GROUP=2 MODULE=3 WIDGET=4 TYPE=POST",
                "PANEL.MACRO1.DETACHALL",
            }, CallsWhen(6).Skip(1));
        }
    }
}
