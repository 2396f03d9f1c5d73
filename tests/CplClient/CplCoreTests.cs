/*
 * Runs the shared CPL client from CPLProvider.Instance against a local FrameServer. Each test
 * connects, then sets values, subscribes to parameters or lists, or sends events and file
 * operations. Deliveries are collected by subscription handlers into BlockingCollections, and each
 * expected delivery is awaited for at most five seconds. Every test uses the same client object,
 * so Dispose closes it after each test, and the next test's Connect starts from a closed client.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CplClient;
using Stubs.Frame;
using Xunit;

namespace Tests
{
    /// <summary>The CPL client core, through CPLProvider.Instance as the device model uses it, against the frame stand-in.</summary>
    public class CplCoreTests : IDisposable
    {
        const E_DID Did = E_DID.kDIDMasterEffects;
        const E_Cpl2SetType Default = E_Cpl2SetType.E_SET_DEFAULT;
        /// <summary>
        /// The server is built with 0, and Connect uses whatever port the server reports through
        /// Port.
        /// </summary>
        readonly FrameServer frame = new FrameServer(0);
        /// <summary>
        /// This is CPLProvider.Instance, not a fresh client, so state left by one test would reach
        /// the next unless Dispose closes it.
        /// </summary>
        readonly CPLClient client = CPLProvider.Instance;

        public void Dispose()
        {
            // The client is closed while the server it was connected to still exists; the server
            // is disposed after it.
            client.Close();
            frame.Dispose();
        }

        /// <summary>Connects; deliveries go to the client's own thread (xunit's context runs posts in any order).</summary>
        void Connect()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.True(client.Connect("127.0.0.1", frame.Port, 0));
        }

        /// <summary>
        /// Returns items in the order the handlers added them, so a test can assert deliveries in
        /// sequence.
        /// </summary>
        static T Next<T>(BlockingCollection<T> arrived)
        {
            // The 5000 ms timeout turns a missing delivery into a failed assertion instead of a
            // hang.
            Assert.True(arrived.TryTake(out T item, 5000), "nothing arrived");
            return item;
        }

        /// <summary>
        /// Builds one subscription for all the given PIDs on Did and returns the collection its
        /// handler fills.
        /// </summary>
        BlockingCollection<EventNameEventArgs> Subscribe(params E_PID[] pids)
        {
            var arrived = new BlockingCollection<EventNameEventArgs>();
            CPLSubscription subscription = client.CreateSubscription();
            // The handler is attached before any Subscribe call, so an immediate first delivery
            // cannot be missed.
            subscription.Receive += (sender, e) => arrived.Add(e);
            foreach (E_PID pid in pids)
                subscription.Subscribe(pid, Did, E_SubscribeFlags.E_SUBFLG_IMMEDIATE);
            return arrived;
        }

        [Fact]
        public void SetReachesFrameAndComesBackWithItsType()
        {
            Connect();
            var arrived = Subscribe(E_PID.kNextTransBits, E_PID.kTransProgress, E_PID.kPIDSystemFault);
            // The three sets go to three different PIDs, and the assertions below expect their
            // echoes in this same order.
            client.Command.SetInt32(E_PID.kNextTransBits, Did, Default, 7);
            client.Command.SetFloat(E_PID.kTransProgress, Did, Default, 0.25f);
            client.Command.SetpChar(E_PID.kPIDSystemFault, Did, Default, null);

            Assert.Equal(7, Next(arrived).Value);
            // The 0.25f set on kTransProgress comes back typed as Percent, with FValue 25.
            Assert.Equal(25f, ((Percent)Next(arrived).Value).FValue);
            // The null string that was set arrives as an empty string, not null.
            Assert.Equal("", Next(arrived).Value);
            // The frame itself holds the value, not only the echo.
            Assert.Equal(7, frame.GetValue((int)E_PID.kNextTransBits, (int)Did));
        }

        [Fact]
        public void NewSubscriptionAndGetReceiveTheCurrentValue()
        {
            Connect();
            // Both values are placed on the frame before any subscription exists, so the event
            // below can only be the current value.
            frame.SetValue((int)E_PID.kPIDSystemFault, (int)Did, "fan 2");
            frame.SetValue((int)E_PID.kNextTransBits, (int)Did, (ushort)3);

            EventNameEventArgs e = Next(Subscribe(E_PID.kPIDSystemFault));
            Assert.Equal(E_PID.kPIDSystemFault, e.PID);
            Assert.Equal(Did, e.DID);
            Assert.Equal("fan 2", e.Value);
            // GetInt32 returns 0 on success; the ushort 3 stored on the frame reads back as the
            // int 3.
            Assert.Equal(0, client.Command.GetInt32(E_PID.kNextTransBits, Did, out int bits));
            Assert.Equal(3, bits);
            // A PID with no value on the frame gives a nonzero result and leaves the out string
            // null.
            Assert.NotEqual(0, client.Command.GetpChar(E_PID.kTransProgress, Did, out string none));
            Assert.Null(none);
        }

        [Fact]
        public void ListSubscriptionGetsTheListThenTheEchoOfEachChange()
        {
            Connect();
            const E_LID lid = E_LID.kLIDListScalarSetting;
            // AddItem returns the item's handle; both items go to list number 1 with a single
            // Value field.
            uint first = frame.AddItem((int)lid, (int)Did, 1, ("Value", 10u));
            uint second = frame.AddItem((int)lid, (int)Did, 1, ("Value", 20u));
            var arrived = new BlockingCollection<UInt32ItemEventArgs>();
            CPLListSubscription list = client.CreateListSubscription();
            list.ReceiveUInt32ItemEvent += (sender, e) => arrived.Add(e);

            // Reads the next event and checks its status; a handle of 0 means a BEGINLIST or
            // ENDLIST marker, whose item is not compared.
            void Expect(E_ListItemStatusStates status, uint handle = 0, uint next = 0, uint value = 0)
            {
                UInt32ItemEventArgs e = Next(arrived);
                Assert.Equal(status, e.Status);
                if (handle == 0)
                    return;
                // NewDataHandle is the handle of the following item, 0 for the last one, and
                // ItemStatus carries the same number as the status.
                Assert.Equal(new[] { handle, next, value, (uint)status }, new[] { e.Item.ItemHandle, e.Item.NewDataHandle, e.Item.Value, e.Item.ItemStatus });
            }

            list.Subscribe(lid, 1, Did, E_SubscribeFlags.kSubscribeFlagsContinuous);
            Expect(E_ListItemStatusStates.CPL_ITEM_BEGINLIST);
            // The list arrives in order, first pointing to second, and second to 0.
            Expect(E_ListItemStatusStates.CPL_ITEM_NEW, first, second, 10);
            Expect(E_ListItemStatusStates.CPL_ITEM_NEW, second, 0, 20);
            Expect(E_ListItemStatusStates.CPL_ITEM_ENDLIST);

            // ItemStatus 1 with no handle adds an item; the frame assigns the handle, and the echo
            // is a NEW item followed by ENDLIST.
            list.SetUInt32Item(Did, lid, 1, new UInt32Item { ItemStatus = 1, Value = 30 });
            UInt32ItemEventArgs added = Next(arrived);
            Assert.Equal(E_ListItemStatusStates.CPL_ITEM_NEW, added.Status);
            Assert.Equal(30u, added.Item.Value);
            uint third = added.Item.ItemHandle;
            Assert.DoesNotContain(third, new[] { 0u, first, second });
            Expect(E_ListItemStatusStates.CPL_ITEM_ENDLIST);
            // ItemStatus 2 with an existing handle modifies it; its next handle stays second.
            list.SetUInt32Item(Did, lid, 1, new UInt32Item { ItemHandle = first, ItemStatus = 2, Value = 11 });
            Expect(E_ListItemStatusStates.CPL_ITEM_MODIFY, first, second, 11);
            Expect(E_ListItemStatusStates.CPL_ITEM_ENDLIST);
            // ItemStatus 3 deletes second; after the add the list was first, second, third, so the
            // DELETE echo carries second's old value 20 and its next handle third.
            list.SetUInt32Item(Did, lid, 1, new UInt32Item { ItemHandle = second, ItemStatus = 3 });
            Expect(E_ListItemStatusStates.CPL_ITEM_DELETE, second, third, 20);
            Expect(E_ListItemStatusStates.CPL_ITEM_ENDLIST);

            // a new Subscribe replays the whole list as it is now; of the answer to a request dropped
            // before, only the part delivered before the drop arrives, never its rest after the new begin
            list.Unsubscribe();
            list.Subscribe(lid, 1, Did, E_SubscribeFlags.kSubscribeFlagsContinuous);
            list.Unsubscribe();
            list.Subscribe(lid, 1, Did, E_SubscribeFlags.kSubscribeFlagsContinuous);
            // A parameter change on the frame, sent after the list answers, serves as a barrier
            // for them.
            frame.SetValue((int)E_PID.kNextTransBits, (int)Did, 1);
            Next(Subscribe(E_PID.kNextTransBits)); // delivered after all the frame sent before it
            // This is the list as it stands after the changes: first, with value 11, now points to
            // third, because second was deleted.
            string whole = $"BEGINLIST NEW:{first}>{third}={11} NEW:{third}>0={30} ENDLIST ";
            // Substring(9) drops the CPL_ITEM_ prefix of each status name, leaving e.g. NEW or
            // ENDLIST.
            string got = string.Concat(arrived.Select(e => e.Status.ToString().Substring(9)
                + (e.Item.ItemHandle == 0 ? "" : $":{e.Item.ItemHandle}>{e.Item.NewDataHandle}={e.Item.Value}") + " "));
            Assert.EndsWith(whole, got);
            // Whatever arrived before the last full replay must be a leading part of that replay,
            // which is the part of the dropped request's answer that came before the drop.
            Assert.StartsWith(got.Substring(0, got.Length - whole.Length), whole);
        }

        [Fact]
        public void RulesPatternItemArrivesWithItsPatternName()
        {
            Connect();
            const E_LID lid = E_LID.CPL_LID_SourceRulesPatterns;
            // The item has only a PatternName string field; the typed event below must carry it.
            frame.AddItem((int)lid, (int)Did, 1, ("PatternName", "wipe 4"));
            var arrived = new BlockingCollection<SourceRulesPatternEventArgs>();
            CPLListSubscription list = client.CreateListSubscription();
            list.ReceivedSourceRulesPatternEvent += (sender, e) => arrived.Add(e);

            list.Subscribe(lid, 1, Did, E_SubscribeFlags.kSubscribeFlagsContinuous);
            Assert.Equal(E_ListItemStatusStates.CPL_ITEM_BEGINLIST, Next(arrived).Status);
            Assert.Equal("wipe 4", Next(arrived).Item.PatternName);
            list.Unsubscribe();
        }

        [Fact]
        public void EventAndFileSaveReachTheFrame()
        {
            Connect();
            // Four bytes are passed with a length of 3, and the frame records only 1,2,3.
            client.Command.SetEvent(E_EID.kCopySwap, E_DID.MacroSystem, new byte[] { 1, 2, 3, 4 }, 3);
            // No data and a length of 0 reach the frame as an event with empty data.
            client.Command.SetEvent(E_EID.kCopySwap, Did, 0, 0);
            // The frame records this as one Save of show.xml; arguments 0, 2 and 4 come back as
            // the longs 2, 22 and 5.
            client.Save(2, 0, 22, 0, "show.xml", 5);
            client.Command.GetInt32(E_PID.kNextTransBits, Did, out int unused); // a round trip: the frame has read all before it

            Assert.Equal(new[] { "325 " + (int)E_DID.MacroSystem + " 1,2,3", "325 " + (int)Did + " " },
                frame.Events.Select(e => e.Eid + " " + e.Did + " " + string.Join(",", e.Data)));
            // Single also proves that exactly one file operation reached the frame.
            FileOperation save = frame.FileOperations.Single();
            Assert.Equal(new object[] { "Save", "show.xml", 2L, 22L, 5L },
                new object[] { save.Kind, save.File, save.Arguments[0], save.Arguments[2], save.Arguments[4] });
        }

        [Fact]
        public void UnsubscribedSubscriptionReceivesNothingMore()
        {
            Connect();
            var stopped = new BlockingCollection<EventNameEventArgs>();
            CPLSubscription subscription = client.CreateSubscription();
            subscription.Receive += (sender, e) => stopped.Add(e);
            subscription.Subscribe(E_PID.kNextTransBits, Did, E_SubscribeFlags.E_SUBFLG_IMMEDIATE);
            subscription.Unsubscribe();
            // A second Unsubscribe on an already unsubscribed subscription must not throw.
            subscription.Unsubscribe();
            var live = Subscribe(E_PID.kNextTransBits);
            client.Command.SetInt16(E_PID.kNextTransBits, Did, Default, 4);

            Assert.Equal((short)4, Next(live).Value);
            // This is checked only after the live subscription has received the echo of the same
            // PID, so an echo to the stopped one would have arrived by now.
            Assert.Empty(stopped);
        }

        [Fact]
        public void ConnectWhereNothingListensReturnsFalse()
        {
            // Binds port 0 to obtain a free port, then stops listening, so nothing answers on that
            // port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.False(client.Connect("127.0.0.1", port, 0));
            Assert.False(client.Connect("0.0.0.0", 0));
            // With no connection, a command returns a nonzero result rather than throwing.
            Assert.NotEqual(0, client.Command.SetInt32(E_PID.kNextTransBits, Did, Default, 1));
        }
    }
}
