using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Devices.UcppDotNet;
using Stubs.Panel;
using Xunit;

namespace Tests.Ucpp
{
    /// <summary>The UCPP wrapper's connection, client and lists against the control panel stand-in on a free loopback port.</summary>
    public class UcppTests : IDisposable
    {
        private readonly ControlPanel panel = new ControlPanel(0);
        private readonly UCPPClientDotNet client = new UCPPClientDotNet();
        private readonly UCPPConnectionDotNet connection = new UCPPConnectionDotNet(ETransportDotNet.kStream);
        /// <summary>
        /// Filled by the event handlers on whichever thread raises them and drained by Next on the
        /// test thread.
        /// </summary>
        private readonly BlockingCollection<EConnStatusDotNet> statuses = new BlockingCollection<EConnStatusDotNet>();
        private readonly BlockingCollection<KeyValuePair<string, object>> states = new BlockingCollection<KeyValuePair<string, object>>();

        public UcppTests()
        {
            panel.Start();
            // The handlers are attached before any Connect, so the first kConnected status is
            // never missed.
            client.ConnStatus += status => statuses.Add(status);
            client.UpdateState += value => states.Add(new KeyValuePair<string, object>(value.ID, value.Value));
        }

        public void Dispose()
        {
            connection.Disconnect();
            panel.Dispose();
        }

        private static T Next<T>(BlockingCollection<T> received)
        {
            T item;
            // TryTake blocks for up to 5000 ms, so a missing event fails with "nothing arrived"
            // instead of blocking forever.
            Assert.True(received.TryTake(out item, 5000), "nothing arrived");
            return item;
        }

        private void Connect()
        {
            Assert.True(connection.Connect("127.0.0.1", panel.Port, client));
            // A true return from Connect is not enough on its own. This line also takes kConnected
            // off the queue, so the next Next(statuses) sees the status that follows it.
            Assert.Equal(EConnStatusDotNet.kConnected, Next(statuses));
        }

        [Fact]
        public void Connect_ReportsConnected_DisconnectReportsDisconnected()
        {
            Connect();
            connection.Disconnect();
            Assert.Equal(EConnStatusDotNet.kDisconnected, Next(statuses));
        }

        [Fact]
        public void PanelGoingAway_ReportsDisconnected_AndConnectionRefusesWork()
        {
            Connect();
            panel.Dispose();
            Assert.Equal(EConnStatusDotNet.kDisconnected, Next(statuses));
            // Once the panel is gone, Subscribe throws, and a new Connect to the closed port
            // returns false.
            Assert.Throws<InvalidOperationException>(() => connection.Subscribe("PANEL.WP1.MFDCOUNT"));
            Assert.False(connection.Connect("127.0.0.1", panel.Port, client));
        }

        [Fact]
        public void Subscribe_GetsValueAndChanges_UntilUnsubscribed()
        {
            panel.SetState("PANEL.WP1.MFDCOUNT", 2);
            panel.SetState("PANEL.WP1.MFD0", "MISS1");
            Connect();
            connection.Subscribe("PANEL.WP1.MFDCOUNT");
            // A subscription first delivers the current value (2) and then each change (3).
            Assert.Equal(new KeyValuePair<string, object>("PANEL.WP1.MFDCOUNT", 2), Next(states));
            panel.SetState("PANEL.WP1.MFDCOUNT", 3);
            Assert.Equal(new KeyValuePair<string, object>("PANEL.WP1.MFDCOUNT", 3), Next(states));

            connection.Unsubscribe("PANEL.WP1.MFDCOUNT");
            connection.Subscribe("PANEL.WP1.MFD0");
            Assert.Equal(new KeyValuePair<string, object>("PANEL.WP1.MFD0", "MISS1"), Next(states));
            // After Unsubscribe, the MFDCOUNT change to 4 must produce nothing. If it did produce
            // a state, Next would return MFDCOUNT=4 and the assertion below would fail.
            panel.SetState("PANEL.WP1.MFDCOUNT", 4);
            panel.SetState("PANEL.WP1.MFD0", "MISS2");
            Assert.Equal(new KeyValuePair<string, object>("PANEL.WP1.MFD0", "MISS2"), Next(states));
        }

        [Fact]
        public void RangedSubscription_GetsTheIdsInsideItsRanges()
        {
            panel.SetState("MISS2.MENUOPEN.IDPM.ME2.KEY3.ROTATION", 1);
            panel.SetState("MISS2.MENUOPEN.IDPM.ME2.KEY7.ROTATION", 2);
            Connect();
            // Ranges are inclusive: me 0–4 and key 1–6. KEY7 falls outside the key range, so only
            // ME2.KEY3=1 arrives at first. ME5 falls outside the me range, so the next state is
            // ME0.KEY6=4.
            connection.Subscribe("MISS2.MENUOPEN.IDPM.ME[me:0-4].KEY[key:1-6].ROTATION");
            Assert.Equal(new KeyValuePair<string, object>("MISS2.MENUOPEN.IDPM.ME2.KEY3.ROTATION", 1), Next(states));
            panel.SetState("MISS2.MENUOPEN.IDPM.ME5.KEY1.ROTATION", 3);
            panel.SetState("MISS2.MENUOPEN.IDPM.ME0.KEY6.ROTATION", 4);
            Assert.Equal(new KeyValuePair<string, object>("MISS2.MENUOPEN.IDPM.ME0.KEY6.ROTATION", 4), Next(states));
        }

        [Fact]
        public void StateValues_KeepTheirTypeOverTheLink()
        {
            panel.SetState("A", 7);
            panel.SetState("B", 1.5f);
            panel.SetState("C", true);
            panel.SetState("D", "");
            Connect();
            foreach (string id in new[] { "A", "B", "C", "D" })
            {
                connection.Subscribe(id);
            }
            // The array initializer calls Next left to right, so the values must arrive in
            // subscription order. Each value must also keep its runtime type (int, float, bool,
            // string) to be equal.
            Assert.Equal(new object[] { 7, 1.5f, true, "" }, new[] { Next(states).Value, Next(states).Value, Next(states).Value, Next(states).Value });
        }

        [Fact]
        public void CallFunctionId_IsRecordedByThePanel()
        {
            Connect();
            ParameterListDotNet parameters = new ParameterListDotNet();
            parameters.AddValue("WPID", "1");
            parameters.AddValue("PORT", 3);
            parameters.AddValue("ON", true);
            parameters.AddValue("GAIN", 0.5f);
            connection.CallFunctionId("PANEL.PORT.CONFIG.ASSIGN_WP", parameters);
            connection.CallFunctionId("PANEL.MACRO1.DETACHALL", new ParameterListDotNet());

            // The panel records calls asynchronously, so SpinUntil polls for up to 5 s for both.
            Assert.True(SpinWait.SpinUntil(() => panel.Calls.Count == 2, 5000));
            Assert.Equal("PANEL.PORT.CONFIG.ASSIGN_WP", panel.Calls[0].Id);
            // The parameters are expected in the order they were added, each with its original
            // type.
            Assert.Equal(new[]
            {
                new KeyValuePair<string, object>("WPID", "1"),
                new KeyValuePair<string, object>("PORT", 3),
                new KeyValuePair<string, object>("ON", true),
                new KeyValuePair<string, object>("GAIN", 0.5f),
            }, panel.Calls[0].Parameters);
            Assert.Equal("PANEL.MACRO1.DETACHALL", panel.Calls[1].Id);
            // A call with an empty parameter list is recorded with no parameters.
            Assert.Empty(panel.Calls[1].Parameters);
        }
    }
}
