// Stand-in for the Newton knob device and its .NET adapter: only the members this project calls.
// The device (NewtonDevice) keeps its modules, channels, setups and knobs in memory; tests set them up as the
// device's own configuration would. An adapter delegates to one channel and setup, reads and sets the knobs of
// that setup, and sees each change of the device's configuration once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Devices.NewtonDotNet
{
    /// <summary>The project names no member; the device's numbers pass through as they are.</summary>
    public enum KnobType
    {
    }

    /// <summary>The project names no member; the device's numbers pass through as they are.</summary>
    public enum KnobConnectionStatus
    {
    }

    /// <summary>The knob device: its configuration, shared by every adapter.</summary>
    public static class NewtonDevice
    {
        internal class Module
        {
            public string FrameName, IPAddress, SlotName;
        }

        internal class Setup
        {
            public string Name, ModuleName;
            public readonly Dictionary<byte, Knob> Knobs = new Dictionary<byte, Knob>();
        }

        internal class Knob
        {
            public string Text, Description, Value, EnumList;
            public KnobType Type;
            public KnobConnectionStatus ConnectionStatus;
        }

        internal static readonly object Sync = new object();
        internal static readonly Dictionary<string, Module> Modules = new Dictionary<string, Module>();
        internal static readonly Dictionary<int, string> Channels = new Dictionary<int, string>();
        internal static readonly Dictionary<int, Setup> Setups = new Dictionary<int, Setup>();
        internal static bool ConfigChanged;

        /// <summary>Adds or replaces a module.</summary>
        public static void SetModule(string name, string frameName, string ipAddress, string slotName)
        {
            lock (Sync)
            {
                Modules[name] = new Module { FrameName = frameName, IPAddress = ipAddress, SlotName = slotName };
                ConfigChanged = true;
            }
        }

        /// <summary>Adds or renames a channel.</summary>
        public static void SetChannel(int number, string name)
        {
            lock (Sync)
            {
                Channels[number] = name;
                ConfigChanged = true;
            }
        }

        /// <summary>Adds a setup on a module, or renames it and moves it to that module (its knobs stay).</summary>
        public static void SetSetup(int number, string name, string moduleName)
        {
            lock (Sync)
            {
                Setup setup;
                if (!Setups.TryGetValue(number, out setup))
                    Setups[number] = setup = new Setup();
                setup.Name = name;
                setup.ModuleName = moduleName;
                ConfigChanged = true;
            }
        }

        /// <summary>
        /// Adds or replaces a knob of a setup. enumList is the knob's comma-separated choices (each may be in
        /// double quotes), empty for a numeric knob.
        /// </summary>
        public static void SetKnob(int setupNumber, byte index, string text, string description, string value,
            KnobType type, string enumList, KnobConnectionStatus connectionStatus)
        {
            lock (Sync)
            {
                GetSetup(setupNumber).Knobs[index] = new Knob
                {
                    Text = text, Description = description, Value = value,
                    Type = type, EnumList = enumList, ConnectionStatus = connectionStatus
                };
                ConfigChanged = true;
            }
        }

        internal static Setup GetSetup(int number)
        {
            Setup setup;
            if (!Setups.TryGetValue(number, out setup))
                throw new KeyNotFoundException("The Newton device has no setup " + number + ".");
            return setup;
        }
    }

    /// <summary>The client side of the knob device.</summary>
    public class NewtonAdapter
    {
        private int channelNumber;
        private int setupNumber;

        /// <summary>Connects to the device: configuration changes made before this are not reported.</summary>
        public void InitNewtonDLL()
        {
            lock (NewtonDevice.Sync)
                NewtonDevice.ConfigChanged = false;
        }

        /// <summary>
        /// Delegates this adapter to a channel and a setup (0 and 0 until the first call). Reading a channel,
        /// setup, module or knob the device does not have throws KeyNotFoundException.
        /// </summary>
        public void Delegate(int channel, int setup)
        {
            lock (NewtonDevice.Sync)
            {
                channelNumber = channel;
                setupNumber = setup;
            }
        }

        public string GetChannelName()
        {
            lock (NewtonDevice.Sync)
            {
                string name;
                if (!NewtonDevice.Channels.TryGetValue(channelNumber, out name))
                    throw new KeyNotFoundException("The Newton device has no channel " + channelNumber + ".");
                return name;
            }
        }

        public int GetChannelNumber()
        {
            return channelNumber;
        }

        public string GetSetupName()
        {
            lock (NewtonDevice.Sync)
                return NewtonDevice.GetSetup(setupNumber).Name;
        }

        public int GetSetupNumber()
        {
            return setupNumber;
        }

        public string GetModuleName()
        {
            lock (NewtonDevice.Sync)
                return NewtonDevice.GetSetup(setupNumber).ModuleName;
        }

        public string GetModuleFrameName()
        {
            lock (NewtonDevice.Sync)
                return GetModule().FrameName;
        }

        public string GetModuleIPAddress()
        {
            lock (NewtonDevice.Sync)
                return GetModule().IPAddress;
        }

        public string GetModuleSlotName()
        {
            lock (NewtonDevice.Sync)
                return GetModule().SlotName;
        }

        public string GetKnobText(byte knob)
        {
            lock (NewtonDevice.Sync)
                return GetKnob(knob).Text;
        }

        public string GetKnobDescription(byte knob)
        {
            lock (NewtonDevice.Sync)
                return GetKnob(knob).Description;
        }

        public string GetKnobValue(byte knob)
        {
            lock (NewtonDevice.Sync)
                return GetKnob(knob).Value;
        }

        /// <summary>The knob's type as the device's number.</summary>
        public int GetKnobType(byte knob)
        {
            lock (NewtonDevice.Sync)
                return (int)GetKnob(knob).Type;
        }

        public string GetKnobEnum(byte knob)
        {
            lock (NewtonDevice.Sync)
                return GetKnob(knob).EnumList;
        }

        /// <summary>The knob's connection status as the device's number.</summary>
        public int GetKnobConnectionStatus(byte knob)
        {
            lock (NewtonDevice.Sync)
                return (int)GetKnob(knob).ConnectionStatus;
        }

        public void SetKnobValue(byte knob, string value)
        {
            lock (NewtonDevice.Sync)
                GetKnob(knob).Value = value;
        }

        /// <summary>
        /// Turns a knob by delta steps. A knob with choices moves through them and stops at the first and the
        /// last; any other knob adds delta to its number (FormatException if its value is not a number).
        /// </summary>
        public void RotateKnob(int delta, byte knob)
        {
            lock (NewtonDevice.Sync)
            {
                NewtonDevice.Knob k = GetKnob(knob);
                if (string.IsNullOrEmpty(k.EnumList))
                {
                    decimal value = decimal.Parse(k.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                    k.Value = (value + delta).ToString(CultureInfo.InvariantCulture);
                    return;
                }
                List<string> choices = k.EnumList.Split(',').Select(c => c.Trim('"')).ToList();
                int index = Math.Max(0, Math.Min(choices.Count - 1, choices.IndexOf(k.Value) + delta));
                k.Value = choices[index];
            }
        }

        /// <summary>True once for each run of configuration changes since the last call (or since InitNewtonDLL).</summary>
        public bool HasConfigChanged()
        {
            lock (NewtonDevice.Sync)
            {
                bool changed = NewtonDevice.ConfigChanged;
                NewtonDevice.ConfigChanged = false;
                return changed;
            }
        }

        private NewtonDevice.Module GetModule()
        {
            string name = NewtonDevice.GetSetup(setupNumber).ModuleName;
            NewtonDevice.Module module;
            if (!NewtonDevice.Modules.TryGetValue(name, out module))
                throw new KeyNotFoundException("The Newton device has no module " + name + ".");
            return module;
        }

        private NewtonDevice.Knob GetKnob(byte knob)
        {
            NewtonDevice.Knob k;
            if (!NewtonDevice.GetSetup(setupNumber).Knobs.TryGetValue(knob, out k))
                throw new KeyNotFoundException("Setup " + setupNumber + " of the Newton device has no knob " + knob + ".");
            return k;
        }
    }
}
