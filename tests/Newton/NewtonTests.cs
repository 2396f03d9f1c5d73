/*
 * Drives NewtonChannel, NewtonSetup and NewtonKnob against NewtonDevice, whose module, channel,
 * setup and knob data the tests set first. NewtonProvider.Instance and the device are shared by
 * the process, so state from one test can remain for another. Each test therefore delegates its
 * own setup number before reading knobs or names.
 */
using System;
using Devices;
using Devices.NewtonDotNet;
using Xunit;

namespace Tests.Newton
{
    /// <summary>
    /// NewtonProvider and its channel, setup and knob classes against the knob device stand-in. The device and the
    /// provider are process-wide: each test delegates to its own channel and setup first.
    /// </summary>
    public class NewtonTests
    {
        [Fact]
        public void Delegation_ChannelAndSetupEachKeepTheOther_NamesAndModuleReadBack()
        {
            NewtonDevice.SetModule("Module A", "Frame 1", "127.0.0.1", "Slot 4");
            NewtonDevice.SetChannel(3, "Camera 3");
            NewtonDevice.SetChannel(5, "Camera 5");
            NewtonDevice.SetSetup(7, "Paint", "Module A");
            var channel = new NewtonChannel();
            var setup = new NewtonSetup();

            // Channel and setup are set in turn, then the channel again, to show that changing one
            // keeps the other's number and name.
            channel.Number = 3;
            setup.Number = 7;
            Assert.Equal(new object[] { 3, "Camera 3" }, new object[] { channel.Number, channel.Name });
            channel.Number = 5;

            Assert.Equal(new object[] { 5, "Camera 5", 7, "Paint" },
                new object[] { channel.Number, channel.Name, setup.Number, setup.Name });
            Assert.Equal(new[] { "Module A", "Frame 1", "127.0.0.1", "Slot 4" },
                new[] { setup.ModuleName, setup.ModuleFrameName, setup.ModuleIPAddress, setup.ModuleSlotName });
        }

        [Fact]
        public void Knobs_ReadBack_TakeAValue_AndRotateByADelta()
        {
            NewtonDevice.SetModule("Module B", "Frame 2", "127.0.0.1", "Slot 1");
            NewtonDevice.SetSetup(8, "Shading", "Module B");
            NewtonDevice.SetKnob(8, 1, "Gain", "Master gain", "0", (KnobType)2, "", (KnobConnectionStatus)1);
            NewtonDevice.SetKnob(8, 2, "Iris", "Iris mode", "Auto", (KnobType)3, "\"Manual\",\"Auto\"", (KnobConnectionStatus)2);
            // A throwaway setup selects setup 8; the new knobs then read from it.
            new NewtonSetup().Number = 8;
            var gain = new NewtonKnob(1);
            var iris = new NewtonKnob(2);

            Assert.Equal(new object[] { "Iris", "Iris mode", "Auto", (KnobType)3, (KnobConnectionStatus)2 },
                new object[] { iris.Text, iris.Description, iris.Value, iris.Type, iris.ConnectionStatus });
            // The quoted, comma-separated list becomes the knob's enum names.
            Assert.Equal(new[] { "Manual", "Auto" }, iris.Enums);

            gain.Value = "12";
            // Rotate adds the delta to the current value: 12 + (-5) = 7.
            gain.Rotate(-5);
            Assert.Equal("7", gain.Value);
            // Changing the gain knob leaves knob 2 unchanged.
            Assert.Equal("Auto", iris.Value);
        }

        [Fact]
        public void KnobIndexOutsideAByte_ThrowsOverflowBeforeTheDeviceIsAsked()
        {
            // 256 does not fit in a byte, so the index conversion throws before any device call.
            Assert.Throws<OverflowException>(() => new NewtonKnob(256).Value);
        }

        [Fact]
        public void ConfigurationChange_IsSeenBySetup()
        {
            var setup = new NewtonSetup();
            // Consumes changes left by earlier tests; the test expects HasChanged to be false
            // right after.
            NewtonProvider.Instance.HasConfigChanged();
            Assert.False(setup.HasChanged());

            // A new channel is a configuration change that the setup reports.
            NewtonDevice.SetChannel(9, "Camera 9");

            Assert.True(setup.HasChanged());
        }
    }
}
