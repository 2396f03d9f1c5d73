/*
 * Runs the Frame device model against a FrameServer through FrameRig, whose constructor callback
 * seeds the server before Initialize. Each test changes the model or the server and then waits
 * with FrameRig.WaitFor until the matching change shows on the other side. The tests cover model
 * selection and rebuild, fault messages, Close, property sets and their echoes, device events,
 * list sync, and file save and load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using CplClient;
using Devices;
using Stubs.Frame;
using Xunit;

namespace Tests
{
    /// <summary>The device model's jobs from Frame.Instance, against the frame stand-in.</summary>
    public class FrameJobsTests
    {
        /// <summary>
        /// FaultDid and EMemNamesDid are raw DIDs that the tests write to on the server and that
        /// the model is expected to follow.
        /// </summary>
        const int SystemDid = (int)E_DID.kDIDSystemSwitcher1, FaultDid = 0x01000002, EMemNamesDid = 0x35000001;

        /// <summary>
        /// Writes the system model as an int on the SystemModel PID of the system switcher DID,
        /// which the model reads to choose its layout.
        /// </summary>
        static void ReportModel(FrameServer server, E_SystemModel model)
        {
            server.SetValue((int)E_PID.SystemModel, SystemDid, (int)model);
        }

        [Fact]
        public void InitializeBuildsTheReportedModelRebuildsOnChangeRaisesFaultsAndCloseEndsAll()
        {
            // The model is reported in the seed callback, so it is already on the server when
            // Initialize runs.
            using (var rig = new FrameRig(server => ReportModel(server, E_SystemModel.TVEPS3G)))
            {
                Frame frame = rig.Initialize();
                // A TVEPS3G layout has 46 AuxVVKs; Carbon, reported below, has 96, which is how
                // the rebuild is detected.
                FrameRig.WaitFor(() => frame.AuxVVKs?.Length == 46, "the model of the reported system");
                Assert.Contains(frame.MultipleBusLink.SlaveBusses, bus => bus.Name == "ME4 U2");
                string fault = null;
                // The handler is attached before the fault is written, so the message cannot be
                // missed.
                frame.SystemStatus += message => fault = message;

                rig.Server.SetValue((int)E_PID.kPIDSystemFault, FaultDid, "fan 2 stopped");
                ReportModel(rig.Server, E_SystemModel.Carbon);
                FrameRig.WaitFor(() => frame.AuxVVKs.Length == 96 && fault != null, "the rebuild and the fault");
                Assert.Equal("fan 2 stopped", fault);
                Assert.Equal(E_SystemModel.Carbon, frame.SystemModel);

                // After Close, neither a new fault nor a property set may cross in either
                // direction.
                frame.Close();
                rig.Server.SetValue((int)E_PID.kPIDSystemFault, FaultDid, "after close");
                frame.ME[0].Partitions[0].LeverArm.Property = 0.25f;
                // Nothing is waited for here, so a fixed delay gives a late delivery time to show.
                Thread.Sleep(200);
                Assert.Equal("fan 2 stopped", fault);
                // A null value on the server means the lever arm set never reached it.
                Assert.Null(rig.Server.GetValue((int)E_PID.CXPID_ME_LEVER_ARM_POSITION, (int)frame.ME[0].Partitions[0].DID));
            }
        }

        [Fact]
        public void PropertySetReachesTheFrameAndItsEchoUpdatesTheProperty()
        {
            using (var rig = new FrameRig())
            {
                Frame frame = rig.Initialize();
                IProperty lever = frame.ME[0].Partitions[0].LeverArm;
                IProperty clip = ((KeyerBase)frame.ME[1].Keyers[2]).ClipHi;
                var changed = new List<IProperty>();
                // The handler locks, since echoes can be raised off the test thread while WaitFor
                // reads the list.
                foreach (IProperty property in new[] { lever, clip })
                    ((INotifyPropertyChanged)property).PropertyChanged += (sender, e) => { lock (changed) changed.Add((IProperty)sender); };

                lever.Property = 0.5f;
                clip.Property = 0.75f;
                FrameRig.WaitFor(() => { lock (changed) return changed.Count == 2; }, "both echoes");
                // The echoes arrive in the order the properties were set, and each property then
                // holds its sent value.
                Assert.Equal(new[] { lever, clip }, changed);
                Assert.Equal(new object[] { 0.5f, 0.75f }, new[] { lever.Property, clip.Property });
                Assert.Equal(0.75f, rig.Server.GetValue((int)E_PID.PID_VIDEO_KEYER_CLIP_HI, (int)clip.DID));
            }
        }

        [Fact]
        public void DeviceEventsReachTheFrameWithTheirData()
        {
            using (var rig = new FrameRig())
            {
                Frame frame = rig.Initialize();
                Partition partition = frame.ME[0].Partitions[0];
                partition.PerformCut();
                frame.MasterEMEMLevel.Recall(0x0102, true, false, true);
                frame.CopySwapME.Copy(frame.ME[0].DID, frame.ME[1].DID);
                // Waiting for three events also fixes their order for the assertions below.
                FrameRig.WaitFor(() => rig.Server.Events.Count == 3, "three events");

                FrameEvent[] events = rig.Server.Events.ToArray();
                // The third event ID is checked as the number 325, which is what the frame records
                // for the copy/swap call.
                Assert.Equal(new[] { (int)E_EID.CXEVT_CMD_TRANS_CUT, (int)E_EID.EID_EMemMstr_Recall, 325 }, events.Select(e => e.Eid));
                Assert.Equal(new[] { (int)partition.DID, (int)frame.MasterEMEMLevel.DID, (int)frame.CopySwapME.DID }, events.Select(e => e.Did));
                Assert.Empty(events[0].Data);
                // The recall's arguments arrive as these seven data bytes.
                Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 2, 5 }, events[1].Data);
                // the copy/swap item carries both M/Es in network byte order
                foreach (E_DID me in new[] { frame.ME[0].DID, frame.ME[1].DID })
                    Assert.Contains(BitConverter.ToString(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)me))), BitConverter.ToString(events[2].Data));
            }
        }

        [Fact]
        public void ListsFillFromTheFrameFollowItsChangesAndSendTheModelsChanges()
        {
            const E_LID lid = E_LID.kLIDMatPNames;
            // Seeds one valid name with register 1 before Initialize, so the list fills at
            // startup.
            using (var rig = new FrameRig(server => server.AddItem((int)lid, EMemNamesDid, 1,
                ("RegisterID", 1u), ("isValid", (byte)1), ("eMEMName", "Opening"), ("eMEMComment", ""))))
            {
                Frame frame = rig.Initialize();
                var names = (ListEmemName)frame.ListCollection.EMEMNames;
                // Renders the list as RegisterID:Name pairs joined by commas, in list order.
                string Names() => string.Join(",", names.ItemList.ToList().Select(item => item.RegisterID + ":" + item.EMEMName));
                FrameRig.WaitFor(() => Names() == "1:Opening", "the list");

                // An item added on the server after startup must reach the model's list.
                uint added = rig.Server.AddItem((int)lid, EMemNamesDid, 1, ("RegisterID", 2u), ("isValid", (byte)1), ("eMEMName", "News"), ("eMEMComment", ""));
                FrameRig.WaitFor(() => Names() == "1:Opening,2:News", "the added item");
                // The rename goes to the frame, and only its echo updates the list.
                names.SetName(1, "Finale");
                FrameRig.WaitFor(() => Names() == "1:Finale,2:News", "the echo of the rename");

                // another client of the frame deletes an item
                CPLProvider.Instance.CreateListSubscription().SetEMEMNamesItem((E_DID)EMemNamesDid, lid, 1,
                    new EMEMNamesItem { ItemHandle = added, ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE });
                FrameRig.WaitFor(() => Names() == "1:Finale", "the deletion");
            }
        }

        [Fact]
        public void FileSaveAndLoadReachTheFrame()
        {
            using (var rig = new FrameRig())
            {
                Frame frame = rig.Initialize();
                frame.FileIO.Save((E_FileTypes)2, "show.xml");
                frame.FileIO.Load((E_FileTypes)2, "show.xml");
                // Waiting for two operations also fixes their order: Save, then Load.
                FrameRig.WaitFor(() => rig.Server.FileOperations.Count == 2, "both operations");

                long master = (long)E_DID.kDIDMasterEffects;
                // Both operations carry file type 2 and the master effects DID as the first and
                // third of five arguments.
                Assert.Equal(new[] { "Save show.xml 2,0," + master + ",0,0", "Load show.xml 2,0," + master + ",0,0" },
                    rig.Server.FileOperations.Select(f => f.Kind + " " + f.File + " " + string.Join(",", f.Arguments)));
            }
        }
    }
}
