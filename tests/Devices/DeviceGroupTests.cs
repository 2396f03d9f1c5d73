using System;
using System.Linq;
using CplClient;
using Devices;
using Devices.ResourceAcquisition;
using Xunit;

namespace Tests
{
    public class DeviceGroupTests : IDisposable
    {
        readonly FrameRig rig = new FrameRig();

        public void Dispose() => rig.Dispose();

        uint Acquire(PhysicalResourceAssignmentList list, E_DID logical, E_SuiteIDType suite)
        {
            return rig.Server.AddItem((int)list.LID, (int)list.DID, list.ListNumber,
                ("PhysicalDID", (uint)0x40000001), ("LogicalDID", (uint)logical), ("AcquireState", (uint)suite));
        }

        [Fact]
        public void AcquisitionListEnablesTheMixEffectsOfTheCurrentSuite()
        {
            Frame frame = rig.Initialize();
            E_DID surface = frame.Surface_Global.DID;
            rig.Server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_2_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off while nothing is acquired");

            Acquire(frame.ResourceAcquisition.MixEffects, frame.ME[0].DID, E_SuiteIDType.E_Suite1);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is true, "ME 1 acquired by suite 1");
            Assert.False((bool)frame.ME[1].IsEnabled.Property);

            // The panel becomes a suite 2 surface: ME 1 belongs to suite 1 only.
            rig.Server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_1_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off in suite 2");
        }
        [Fact]
        public void Again()
        {
            Frame frame = rig.Initialize();
            E_DID surface = frame.Surface_Global.DID;
            rig.Server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_2_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off while nothing is acquired");

            Acquire(frame.ResourceAcquisition.MixEffects, frame.ME[0].DID, E_SuiteIDType.E_Suite1);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is true, "ME 1 acquired by suite 1");
            Assert.False((bool)frame.ME[1].IsEnabled.Property);

            // The panel becomes a suite 2 surface: ME 1 belongs to suite 1 only.
            rig.Server.SetValue((int)SurfaceGlobalProperties.WhatSurfaceAmI, (int)surface, (int)E_CtrlSurfaceIDType.PSC_1_ME);
            FrameRig.WaitFor(() => frame.ME[0].IsEnabled.Property is false, "ME 1 off in suite 2");
        }
    }
}
