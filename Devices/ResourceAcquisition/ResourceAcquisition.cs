/*
 * Gathers the system's physical-resource assignment lists and logical-device lists into one
 * object. The constructor creates every list, so none of these properties is null when the
 * subscribe methods run. SubscribeAcquireResource and UnsubscribeAcquireResource start and stop
 * subscriptions on the logical-device lists and the two board-state objects.
 * SubscribeToPhysicalResource starts subscriptions on the assignment lists. Each subscribe method
 * reads the properties at the time it is called, so it acts on whatever list a property holds at
 * that moment.
 */
using System;

using Devices;

using LogNut;
namespace Devices.ResourceAcquisition
{
    public class ResourceAcquisition
    {
        public MachineControlAssignmentList ExternalDevices { get; private set; }

        public MachineControlAssignmentList ClipStoreChannels { get; private set; }

        public MachineControlAssignmentList ImageStoreChannels { get; private set; }

        public PBusAssignmentList PBuses { get; private set; }

        /// <summary>
        /// Public setter: a list assigned here after SubscribeToPhysicalResource has run is not
        /// subscribed by this class. The list it replaces keeps its subscription.
        /// </summary>
        public BackgroundGeneratorAssignmentList BackgroundGenerators { get; set; }

        public MachineControlLogicalDeviceList MachineControlLogicalDevices { get; private set; }

        public PBusLogicalDeviceList PBusLogicalDevices { get; private set; }

        public BackgroundGeneratorLogicalDeviceList BackgroundGeneratorLogicalDevices { get; private set; }

        public RouterAssignmentList Routers { get; private set; }
        
        public MixEffectAssignmentList MixEffects { get; set; }

        public PhysicalResourceState MixEffectsBoardState { get; set; }

        public PhysicalResourceState ImageStoreBoardState { get; set; }

        public MixEffectAssignmentList EDPMResources { get; set; }

        public MixEffectLogicalDeviceList MixEffectLogicalDevices { get; private set; }

        public GPIOuputAssignmentList GPIOutputList { get; private set; }

        public GPIOuputLogicalList GPIOutputLogicalList { get; private set; }

        public ResourceAcquisition()
        {
            // The three MachineControlAssignmentList instances share one type and differ only in
            // the integer passed to the constructor.
            this.ExternalDevices = new MachineControlAssignmentList(1);
            this.ClipStoreChannels = new MachineControlAssignmentList(2);
            this.ImageStoreChannels = new MachineControlAssignmentList(3);
            this.PBuses = new PBusAssignmentList();
            this.Routers = new RouterAssignmentList();
            this.BackgroundGenerators = new BackgroundGeneratorAssignmentList();
            // MixEffects and EDPMResources also share one list type, told apart by the arguments 1
            // and 2.
            this.MixEffects = new MixEffectAssignmentList(1);
            this.EDPMResources = new MixEffectAssignmentList(2);
            this.GPIOutputList = new GPIOuputAssignmentList();

            this.MachineControlLogicalDevices = new MachineControlLogicalDeviceList();
            this.PBusLogicalDevices = new PBusLogicalDeviceList();
            this.BackgroundGeneratorLogicalDevices = new BackgroundGeneratorLogicalDeviceList();
            this.MixEffectLogicalDevices = new MixEffectLogicalDeviceList();
            // The board-state objects take different integer arguments. They are subscribed with
            // the logical-device lists, not with the physical assignment lists.
            this.MixEffectsBoardState = new PhysicalResourceState(1);
            this.ImageStoreBoardState = new PhysicalResourceState(5);
            this.GPIOutputLogicalList = new GPIOuputLogicalList();
        }

        /// <summary>
        /// Subscribes seven objects: the logical-device lists, both board states and the GPIO
        /// output logical list. Pair each call with UnsubscribeAcquireResource.
        /// </summary>
        public void SubscribeAcquireResource()
        {
            this.MachineControlLogicalDevices.Subscribe();
            this.PBusLogicalDevices.Subscribe();
            this.BackgroundGeneratorLogicalDevices.Subscribe();
            this.MixEffectLogicalDevices.Subscribe();
            this.MixEffectsBoardState.Subscribe();
            this.ImageStoreBoardState.Subscribe();
            this.GPIOutputLogicalList.Subscribe();
        }

        /// <summary>
        /// Stops the same seven objects that SubscribeAcquireResource started. The two board states
        /// are stopped in the opposite order to the one they were subscribed in.
        /// </summary>
        public void UnsubscribeAcquireResource()
        {
            this.MachineControlLogicalDevices.Unsubscribe();
            this.PBusLogicalDevices.Unsubscribe();
            this.BackgroundGeneratorLogicalDevices.Unsubscribe();
            this.MixEffectLogicalDevices.Unsubscribe();
            this.ImageStoreBoardState.Unsubscribe();
            this.MixEffectsBoardState.Unsubscribe();
            this.GPIOutputLogicalList.Unsubscribe();
        }

        /// <summary>
        /// Subscribes all nine assignment lists created in the constructor. It also subscribes
        /// GPIOutputLogicalList, which SubscribeAcquireResource subscribes too.
        /// </summary>
        public void SubscribeToPhysicalResource()
        {
            this.ClipStoreChannels.Subscribe();
            this.ExternalDevices.Subscribe();
            this.ImageStoreChannels.Subscribe();
            this.PBuses.Subscribe();
            this.Routers.Subscribe();
            this.BackgroundGenerators.Subscribe();
            this.EDPMResources.Subscribe();
            this.MixEffects.Subscribe();
            this.GPIOutputList.Subscribe();
            this.GPIOutputLogicalList.Subscribe();
        }
    }
}
