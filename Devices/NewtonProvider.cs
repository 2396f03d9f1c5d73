/*
 * Lazily created, lock-guarded singleton that owns one NewtonAdapter and initializes the Newton
 * DLL once, in its constructor. Every public method forwards to the adapter. Knob methods first
 * convert the int index with Convert.ToByte, which throws OverflowException outside 0 to 255.
 * Enum-returning methods map the adapter's raw value with Enum.ToObject. NewtonChannel, NewtonKnob
 * and NewtonSetup reach the adapter through Instance.
 */
using System;
using Devices.NewtonDotNet;

namespace Devices
{
    public class NewtonProvider
    {
        NewtonAdapter newtonAdapter;

        // locking object
        private static object locker = new object();

        // singleton instance
        private static NewtonProvider instance;

        ///<summary> 
        /// Singleton class instance accessor.
        ///</summary>
        public static NewtonProvider Instance
        {
            // The lock is held while the constructor runs, so a second caller waits until DLL
            // initialization finishes. If the constructor throws, instance stays null and the next
            // access tries again.
            get
            {
                //object locker pattern to avoid multithreading issues
                lock (locker)
                {
                    if (instance == null)
                        instance = new NewtonProvider(); //Initialize upon first time access.
                    return instance;
                }
            }
        }

        ///<summary>
        /// Constructor. 
        /// Creates a new Newton.
        ///</summary>
        protected NewtonProvider()
        {
            // Create clientside Newton interface and initialize the Newton DLL
            newtonAdapter = new NewtonAdapter();
            newtonAdapter.InitNewtonDLL();
        }

        // Delegate 
        public void SetDelegation(int channel, int setup)
        {
            // Channel and setup always travel together. NewtonChannel and NewtonSetup each supply
            // the other's current value when changing one.
            newtonAdapter.Delegate(channel, setup);
        }

        // Channel Properties
        public string GetChannelName()
        {
            return newtonAdapter.GetChannelName();
        }

        public int GetChannelNumber()
        {
            return newtonAdapter.GetChannelNumber();
        }

        // Setup Properties
        public string GetSetupName()
        {
            return newtonAdapter.GetSetupName();
        }

        public int GetSetupNumber()
        {
            return newtonAdapter.GetSetupNumber(); 
        }

        // Module Properties
        public string GetModuleName()
        {
            return newtonAdapter.GetModuleName();
        }

        public string GetModuleFrameName()
        {
            return newtonAdapter.GetModuleFrameName(); 
        }

        public string GetModuleIPAddress()
        {
            return newtonAdapter.GetModuleIPAddress();
        }

        public string GetModuleSlotName()
        {
            return newtonAdapter.GetModuleSlotName();
        }

        // Knob Properties and Function
        public string GetKnobText(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            return newtonAdapter.GetKnobText(knob);
        }

        public string GetKnobDescription(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            return newtonAdapter.GetKnobDescription(knob);
        }

        public string GetKnobValue(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            return newtonAdapter.GetKnobValue(knob);
        }

        public KnobType GetKnobType(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            // Enum.ToObject does not validate, so an adapter value with no named member still
            // comes back as a KnobType value.
            KnobType knobValue = (KnobType)Enum.ToObject(typeof(KnobType), newtonAdapter.GetKnobType(knob));

            return knobValue;
        }

        public string GetKnobEnum(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            return newtonAdapter.GetKnobEnum(knob);
        }

        public KnobConnectionStatus GetKnobConnectionStatus(int knobIndex)
        {
            byte knob = Convert.ToByte(knobIndex);
            KnobConnectionStatus knobConnectionStatus = (KnobConnectionStatus)Enum.ToObject(typeof(KnobConnectionStatus), newtonAdapter.GetKnobConnectionStatus(knob));
            
            return knobConnectionStatus;
        }

        public void SetKnobValue(int knobIndex, string knobValue)
        {
            byte knob = Convert.ToByte(knobIndex);
            newtonAdapter.SetKnobValue(knob, knobValue); 
        }

        public void RotateKnob(int knobIndex, int delta)
        {
            byte knob = Convert.ToByte(knobIndex);
            // The adapter takes delta first and the knob second, the reverse of this method's
            // order.
            newtonAdapter.RotateKnob(delta, knob); 
        }

        // Configuration Notification Handler
        public bool HasConfigChanged()
        {
            // Any adapter result is mapped to bool by Convert.ToBoolean; for a numeric result,
            // every nonzero value reads as changed.
            bool configStatus = Convert.ToBoolean(newtonAdapter.HasConfigChanged());

            return configStatus;
        }
    }
}
