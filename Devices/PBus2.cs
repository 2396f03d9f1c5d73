/*
 * Exposes PBUS 2 device parameters and test events on top of DeviceBase, and builds a trigger
 * device that owns sixteen child trigger points, each with its own encoded device ID. Every
 * property getter looks up the shared State by parameter ID on each access. The test methods only
 * send an event ID through the base class.
 */
using System.ComponentModel;
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// PBUS 2
    /// </summary>
    public class PBus2Device : DeviceBase
    {
        /// <summary>
        /// The WhatSuiteAmI change handler is attached before the acquire-list subscription starts,
        /// and nothing here detaches it, so that global object keeps a reference to this device
        /// through the event.
        /// </summary>
        public PBus2Device(string Name, E_DID DID)
            : base(Name, DID, true)
        {
            (Frame.Instance.Surface_Global.WhatSuiteAmI as INotifyPropertyChanged).PropertyChanged += OnWhatSuiteAmIPropertyChanged;
            SubscribeToPBusDeviceAcquireList();
        }
        // Id Note: Firmware at line 18519 of cpl_units_controls.csv shows naming convention:
        //   type,              name,           PortID, PaletteID, PropertyID, DefaultValue, MinimumValue, MaximumValue, StepValue, NumberOfSteps
        //   parameter        "Group.Control".PADID,4488,4504,   value,       value,        value,        1,            value
        public IProperty IsEnabled { get { return isEnabledProperty; } }
        /// <summary>
        /// Indexed on every read, so the getter returns whatever State holds for that parameter ID
        /// at that moment.
        /// </summary>
        public IProperty Enable { get { return State[E_PID.PID_PBUS2_ENABLE]; } }
        public IProperty PBus2RecallAtKeyframe { get { return State[E_PID.PID_PBUS2_RECALL_AT_KEYFRAME]; } }
        public IProperty PBus2LearnAtKeyframe { get { return State[E_PID.PID_PBUS2_LEARN_AT_KEYFRAME]; } }
        public IProperty PBus2RecallEnable { get { return State[E_PID.PID_PBUS2_RECALL_ENABLE]; } }
        public IProperty PBus2LearnEnable { get { return State[E_PID.PID_PBUS2_LEARN_ENABLE]; } }
        public IProperty PBus2RegisterNumber { get { return State[E_PID.PID_PBUS2_REGISTER_NUMBER]; } }
        public IProperty PBus2ConfigInfoDID { get { return State[E_PID.PID_PBUS2_CONFIGINFO_DID]; } }
        public void TestRecall() { SendEvent(E_EID.EID_PBUS2_TEST_RECALL); }
        public void Update() { SendEvent(E_EID.EID_PBUS2_TEST_UPDATE); }

    }

    public class PBus2Trigger : DeviceBase
    {
        private System.Collections.ObjectModel.ObservableCollection<PBus2TriggerPoint> triggerPoints;
        public System.Collections.ObjectModel.ObservableCollection<PBus2TriggerPoint> TriggerPoints { get { return triggerPoints; } }

        /// <summary>
        /// id is 1-based: id - 1 is passed to the encoder as the PBUS 2 number, so id 1 encodes
        /// number 0.
        /// </summary>
        public PBus2Trigger(string Name, int id, E_DID DID)
            : base(Name, DID)
        {
            triggerPoints = new System.Collections.ObjectModel.ObservableCollection<PBus2TriggerPoint>();
            // Creates points 0 to 15; point i gets DID Encode(id - 1, i, 0) and the name
            // PBus2TriggerPoint{i}, so i = 3 gives PBus2TriggerPoint3.
            for (int i = 0; i < 16; i++) {
                E_DID newDID = (E_DID)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode((Devices.CPLClientDotNet.ePBus2NumberType)(id - 1),(Devices.CPLClientDotNet.ePBus2Trigger)i, 0);
                string gName = string.Format("PBus2TriggerPoint{0}", i);
                PBus2TriggerPoint trigger = new PBus2TriggerPoint(gName, newDID);
                triggerPoints.Add(trigger);
            }
        }

        public void TestTrigger() { SendEvent(E_EID.EID_PTRIG_TEST_TRIGGER); }


        public class PBus2TriggerPoint : DeviceBase
        {
            public PBus2TriggerPoint(string Name, E_DID DID)
                : base(Name, DID)
            {

            }

            public IProperty TriggerPoint { get { return State[E_PID.PID_PBUS2_TRIGGER_POINT]; } }
        }

    }

}
