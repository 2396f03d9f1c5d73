using System;
using System.Linq;
using CplClient;
using Devices;
using Devices.ResourceAcquisition;
using Stubs.Frame;
using Xunit;

namespace Tests.Devices
{
    /// <summary>
    /// The device groups Frame builds, from Frame.Instance against the frame stand-in: resource acquisition,
    /// and each group whose path differs from a plain property, event or list.
    /// </summary>
    public class DeviceGroupTests
    {
        /// <summary>Runs a test on a frame joined to a fresh stand-in (made here, so deliveries go to the client's thread).</summary>
        static void WithFrame(Action<FrameServer, Frame> test)
        {
            using (var rig = new FrameRig())
                test(rig.Server, rig.Initialize());
        }

        /// <summary>The frame assigns a physical resource to a logical device of a suite.</summary>
        static void Acquire(FrameServer server, PhysicalResourceAssignmentList list, E_DID logical, E_SuiteIDType suite)
        {
            server.AddItem((int)list.LID, (int)list.DID, list.ListNumber,
                ("PhysicalDID", 0x40000001u), ("LogicalDID", (uint)logical), ("AcquireState", (uint)suite));
        }

        [Fact]
        public void AcquisitionListEnablesTheMixEffectsOfTheCurrentSuite() => WithFrame((server, frame) =>
        {
            E_DID surface = frame.Surface_Global.DID;
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_2_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off while nothing is acquired");

            Acquire(server, frame.ResourceAcquisition.MixEffects, frame.ME[0].DID, E_SuiteIDType.E_Suite1);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is true, "ME 1 acquired by suite 1");
            Assert.False((bool)frame.ME[1].IsEnabled.Property);

            // the panel becomes a suite 2 surface: ME 1 belongs to suite 1 only
            server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_1_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off in suite 2");
        });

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

        [Fact]
        public void EdpmListDecidesOverTheMixEffectListExceptOnBctAndCarbon() => WithFrame((server, frame) =>
        {
            ResourceAcquisition acquisition = frame.ResourceAcquisition;
            Acquire(server, acquisition.MixEffects, frame.EDPM[0].DID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => frame.EDPM[0].IsEnabled.Property is true, "BCT: the ME list decides");

            eDPM bct = frame.EDPM[0];
            server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)frame.SystemSwitcher_Global.DID, (int)E_SystemModel.ElNino26);
            FrameRig.WaitFor(() => frame.EDPM[0] != bct && frame.EDPM[0].IsEnabled.Property is false, "ElNino: the eDPM list decides");
            Acquire(server, acquisition.EDPMResources, frame.EDPM[0].DID, E_SuiteIDType.Any);
            FrameRig.WaitFor(() => frame.EDPM[0].IsEnabled.Property is true, "acquired through the eDPM list");
        });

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
    }
}
