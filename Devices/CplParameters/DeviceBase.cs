/*
 * Provides the base for devices: each instance finds its parameter state by DID, tracks the active
 * suite, and keeps an isEnabled property in step with the physical resource assignment lists a
 * subclass subscribes to. A Subscribe method records the choice in subscribeState, hooks that
 * list's ListReady event and runs the handler once straight away. Each handler copies its list
 * under the list's DataLock and sets isEnabled to whether an item matches both DID and
 * CurrentSuite. A change of CurrentSuite re-runs the subscribed handler, and the SendEvent
 * overloads post events through the CPLProvider command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CplClient;
using LogNut;
using CsLib;
using Devices.ResourceAcquisition;

namespace Devices.CplParameters
{
    /// <summary>
    /// This is the base class for all devices. It contains the device key, the derived name of the device, and the device state.
    /// The device key is used to configure the device and get its state. The derived name of the device, taken its class name,
    /// is used to associate the device name with an instance of a device in called DeviceStateFactory. The device state is an
    /// instance of a class that inherits from DeviceState that creates the devices state.
    /// 
    /// Classes that are devices will typically derive from this class, create their own DeviceState class that derives from
    /// DeviceState, override the CreateDeviceState function to return their device state, and create the protected device
    /// key property. They typically also have public properties that create properties of the actual devices properties from 
    /// the device state for various items in the device of interest to the user interface.
    /// </summary>
    public abstract class DeviceBase
    {
        /// <summary>
        /// One value per resource assignment list that a device can follow; each Subscribe method
        /// sets the matching flag.
        /// </summary>
        public enum E_SubscribeType { ME, EDPM, BackgroundGen, ImageStore, Devices, PBUS, Router, GPIOutput }
        /// <summary>
        /// Every enum value is seeded with false here, so the indexer reads in
        /// OnCurrentSuiteChanged never hit a missing key. Field initializers run before the
        /// constructor body, so the flags are all false when the constructor sets the suite.
        /// </summary>
        private Dictionary<E_SubscribeType, bool> subscribeState = new Dictionary<E_SubscribeType, bool>()
        { { E_SubscribeType.ME, false }, { E_SubscribeType.EDPM, false }, { E_SubscribeType.BackgroundGen, false }, 
          { E_SubscribeType.ImageStore, false }, { E_SubscribeType.Devices, false }, { E_SubscribeType.PBUS, false }, 
          { E_SubscribeType.Router, false }, { E_SubscribeType.GPIOutput, false } };
        
        /// <summary>
        /// The name of the device
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The DID of the device
        /// </summary>
        public E_DID DID { get; protected set; }

        /// <summary>
        /// The state of the device
        /// </summary>
        public DeviceState State { get; private set; }

        private E_SuiteIDType currentSuite = E_SuiteIDType.Unknown;
        /// <summary>
        /// Setting the same value does nothing; only a real change triggers the re-check of the
        /// subscribed list.
        /// </summary>
        public E_SuiteIDType CurrentSuite
        {
            get { return currentSuite; }
            set
            {
                if (currentSuite != value)
                {
                    currentSuite = value;
                    OnCurrentSuiteChanged();
                }
            }
        }
       
        private bool _checkPhysicalAcquiredState = false;
        /// <summary>
        /// Set by the acquisition handlers to true when the device's DID has an assigned item for
        /// the current suite, false otherwise.
        /// </summary>
        protected DeviceProperty isEnabledProperty = null;
        protected DeviceProperty isEnabledPresentProperty = null;

        public IProperty IsEnabledPresent { get { return isEnabledPresentProperty; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name of the device</param>
        /// <param name="deviceID">The DID of the device</param>
        protected DeviceBase(string name, E_DID deviceID, bool checkState)
        {
            try
            {
                Name = name;
                DID = deviceID;
                // CreateDeviceState is virtual and runs here, before isEnabledProperty exists and
                // before any derived constructor body, so an override must not rely on those
                // fields.
                State = CreateDeviceState();

                _checkPhysicalAcquiredState = checkState;
                isEnabledProperty = new DeviceProperty("IsEnabled", deviceID, true);
                isEnabledPresentProperty = new DeviceProperty("IsEnabledPresent", true);
                // No list is subscribed yet, so the suite change this may cause only stores
                // CurrentSuite and runs no handler.
                OnWhatSuiteAmIPropertyChanged(null, null);
            }
            catch (Exception e)
            {
                // Any failure is logged with the name, DID and flag, then rethrown, so no
                // half-built device is returned.
                LogManager.LogException("in DeviceBase(" + StringLib.AsNonNullString(name) + ", " + deviceID + ", " + checkState + ")", e);
                throw;
            }
        }

        protected DeviceBase(string name, E_DID did)
            : this(name, did, false)
        {}

        /// <summary>
        /// This virtual function returns the device state for the device. Derived classes must override this to
        /// return the device state they used to store the device parameters.
        /// </summary>
        protected virtual DeviceState CreateDeviceState()
        {
            try
            {
                // Finds the shared state for this DID in the factory. If the lookup throws, the
                // error is logged and null is returned, so State can be null while construction
                // goes on.
                return CplPidManager.Instance.DeviceStateFactory.Find(DID);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                return null;
            }
        }

        protected void SubscribeToMEAcquireList()
        {
            // The flag is set before the handler runs so a later suite change knows which list to
            // re-check.
            subscribeState[E_SubscribeType.ME] = true;
            Frame.Instance.ResourceAcquisition.MixEffects.ListReady += OnMEAcquiredListResourcesReady;
            // Calling the handler directly with null arguments sets isEnabled from the list as it
            // is now, without waiting for the next ListReady.
            OnMEAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToEDPMMEAcquireList()
        {
            subscribeState[E_SubscribeType.EDPM] = true;
            // The ME flag is set too, so OnCurrentSuiteChanged takes its ME branch and then
            // re-checks the EDPM list as well.
            subscribeState[E_SubscribeType.ME] = true;
            Frame.Instance.ResourceAcquisition.MixEffects.ListReady += OnMEAcquiredListResourcesReady;
            Frame.Instance.ResourceAcquisition.EDPMResources.ListReady += OnEDPMAcquireListResourcesReady;
            OnMEAcquiredListResourcesReady(null, null);
            OnEDPMAcquireListResourcesReady(null, null);
        }

        protected void SubscribeToBackgroundGenAcquireList()
        {
            subscribeState[E_SubscribeType.BackgroundGen] = true;
            Frame.Instance.ResourceAcquisition.BackgroundGenerators.ListReady += OnBackgroundGeneratorAcquiredListResourcesReady;
            OnBackgroundGeneratorAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToImageStoreAcquireList()
        {
            subscribeState[E_SubscribeType.ImageStore] = true;
            Frame.Instance.ResourceAcquisition.ImageStoreChannels.ListReady += OnImageStoreAcquiredListResourcesReady;
            OnImageStoreAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToExternalDeviceAcquireList()
        {
            subscribeState[E_SubscribeType.Devices] = true;
            Frame.Instance.ResourceAcquisition.ExternalDevices.ListReady += OnExternalDeviceAcquiredListResourcesReady;
            // Both lists raise the same handler, which checks the external device list first and
            // then the clip store list.
            Frame.Instance.ResourceAcquisition.ClipStoreChannels.ListReady += OnExternalDeviceAcquiredListResourcesReady;
            OnExternalDeviceAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToPBusDeviceAcquireList()
        {
            subscribeState[E_SubscribeType.PBUS] = true;
            Frame.Instance.ResourceAcquisition.PBuses.ListReady += OnPbusAcquiredListResourcesReady;
            OnPbusAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToRouterAcquireList()
        {
            subscribeState[E_SubscribeType.Router] = true;
            Frame.Instance.ResourceAcquisition.Routers.ListReady += OnRouterAcquiredListResourcesReady;
            OnRouterAcquiredListResourcesReady(null, null);
        }

        protected void SubscribeToGPIOutputAcquireList()
        {
            subscribeState[E_SubscribeType.GPIOutput] = true;
            Frame.Instance.ResourceAcquisition.GPIOutputList.ListReady += OnGPIOutputAcquiredListResourcesReady;
            OnGPIOutputAcquiredListResourcesReady(null, null);
        }

        protected virtual void OnMEAcquiredListResourcesReady(object sender, EventArgs e)
        {
            MixEffectAssignmentList meList = Frame.Instance.ResourceAcquisition.MixEffects;
            // The lock is held only while the items are copied and searched; the copy keeps the
            // search off the live list.
            using(meList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = meList.ItemList.ToList();
                // This reassignment writes the DID property itself, so from then on every lookup,
                // SendEvent call and reader of DID sees the new value.
                if ((int)DID == 0x0300000A)
                    DID = (E_DID)0x0200000A;
                // Find returns null when nothing matches, which gives false below; an item for the
                // same DID in another suite does not count.
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        protected virtual void OnEDPMAcquireListResourcesReady(object sender, EventArgs e)
        {
            // For the two excluded system models the handler returns without touching
            // isEnabledProperty, so it keeps its last value.
            if (Frame.Instance.SystemModel != E_SystemModel.Carbon && Frame.Instance.SystemModel != E_SystemModel.BCT)
            {
                MixEffectAssignmentList resources = Frame.Instance.ResourceAcquisition.EDPMResources;
                using (resources.DataLock.AcquireLock())
                {
                    List<PhysicalResourceAssignmentListItem> items = resources.ItemList.ToList();
                    PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                    isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
                }
            }
        }

        protected virtual void OnBackgroundGeneratorAcquiredListResourcesReady(object sender, EventArgs e)
        {
            BackgroundGeneratorAssignmentList bgList = Frame.Instance.ResourceAcquisition.BackgroundGenerators;
            using (bgList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = bgList.ItemList.ToList();
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        protected virtual void OnImageStoreAcquiredListResourcesReady(object sender, EventArgs e)
        {
            MachineControlAssignmentList imageStoreList = Frame.Instance.ResourceAcquisition.ImageStoreChannels;
            using (imageStoreList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = imageStoreList.ItemList.ToList();
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        /// <summary>
        /// The device counts as enabled if either the external device list or the clip store list
        /// has a matching item.
        /// </summary>
        protected virtual void OnExternalDeviceAcquiredListResourcesReady(object sender, EventArgs e)
        {
            bool foundItem = false;
            MachineControlAssignmentList exDeviceList = Frame.Instance.ResourceAcquisition.ExternalDevices;
            using (exDeviceList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = exDeviceList.ItemList.ToList();
                PhysicalResourceAssignmentListItem item = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);
                foundItem = item != null ? true : false;
            }
            // The clip store list is read only when the first search failed, and each lock is
            // taken separately, never both at once.
            if (!foundItem)
            {
                MachineControlAssignmentList clipStoreList = Frame.Instance.ResourceAcquisition.ClipStoreChannels;
                using (clipStoreList.DataLock.AcquireLock())
                {
                    List<PhysicalResourceAssignmentListItem> items = clipStoreList.ItemList.ToList();
                    PhysicalResourceAssignmentListItem item = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);
                    foundItem = item != null ? true : false;
                }
            }
            // Written once after both searches, so listeners see the final result rather than an
            // intermediate false.
            isEnabledProperty.ModifyProperty(foundItem);
        }

        protected virtual void OnPbusAcquiredListResourcesReady(object sender, EventArgs e)
        {
            PBusAssignmentList pbusList = Frame.Instance.ResourceAcquisition.PBuses;
            using (pbusList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = pbusList.ItemList.ToList();
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        protected virtual void OnRouterAcquiredListResourcesReady(object sender, EventArgs e)
        {
            RouterAssignmentList routerList = Frame.Instance.ResourceAcquisition.Routers;
            using (routerList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = routerList.ItemList.ToList();
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        protected virtual void OnGPIOutputAcquiredListResourcesReady(object sender, EventArgs e)
        {
            GPIOuputAssignmentList gpiList = Frame.Instance.ResourceAcquisition.GPIOutputList;
            using (gpiList.DataLock.AcquireLock())
            {
                List<PhysicalResourceAssignmentListItem> items = gpiList.ItemList.ToList();
                PhysicalResourceAssignmentListItem foundItem = items.Find(a => a.LogicalDeviceID == DID && CurrentSuite == a.Suite);

                isEnabledProperty.ModifyProperty(foundItem != null ? true : false);
            }
        }

        /// <summary>
        /// Has the PropertyChanged handler signature so it can be attached to a property change
        /// event; the constructor also calls it directly.
        /// </summary>
        protected virtual void OnWhatSuiteAmIPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // If the global surface or its WhatSuiteAmI value is null, CurrentSuite keeps its
                // previous value, which is Unknown on first use.
                if (Frame.Instance.Surface_Global != null && Frame.Instance.Surface_Global.WhatSuiteAmI.Property != null)
                    CurrentSuite = (E_SuiteIDType)Enum.ToObject(typeof(E_SuiteIDType), (int)Frame.Instance.Surface_Global.WhatSuiteAmI.Property);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // The exception is rethrown after logging; from the constructor it is then logged
                // again and rethrown by the constructor's catch.
                throw;
            }
        }

        /// <summary>
        /// Only the first subscribed list in this fixed order is re-checked: ME, BackgroundGen,
        /// Devices, EDPM, PBUS, Router, ImageStore, GPIOutput. Because EDPM subscription also sets
        /// ME, an EDPM device re-checks the ME list and then the EDPM list on a suite change.
        /// </summary>
        private void OnCurrentSuiteChanged()
        {
            if (subscribeState[E_SubscribeType.ME])
            {
                OnMEAcquiredListResourcesReady(null, null);
                if (subscribeState[E_SubscribeType.EDPM])
                    OnEDPMAcquireListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.BackgroundGen])
            {
                OnBackgroundGeneratorAcquiredListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.Devices])
            {
                OnExternalDeviceAcquiredListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.EDPM])
            {
                OnEDPMAcquireListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.PBUS])
            {
                OnPbusAcquiredListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.Router])
            {
                OnRouterAcquiredListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.ImageStore])
            {
                OnImageStoreAcquiredListResourcesReady(null, null);
                return;
            }
            if (subscribeState[E_SubscribeType.GPIOutput])
            {
                OnGPIOutputAcquiredListResourcesReady(null, null);
                return;
            }
        }

        /// <summary>
        /// Sends the event for this device's DID with zero data and zero size; every overload
        /// fetches the command from CPLProvider on each call.
        /// </summary>
        protected void SendEvent(E_EID EID)
        {
            try
            {
                CPLCommand event_cmd = CPLProvider.Instance.Command;
                event_cmd.SetEvent(EID, DID, 0, 0);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the given data for this device's DID with a size of zero.
        /// </summary>
        protected void SendEvent(E_EID EID, object data)
        {
            try
            {
                CPLCommand event_cmd = CPLProvider.Instance.Command;
                event_cmd.SetEvent(EID, DID, data, 0);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the given data and size for this device's DID.
        /// </summary>
        protected void SendEvent(E_EID EID, object data, short dataSize)
        {
            try
            {
                CPLCommand event_cmd = CPLProvider.Instance.Command;
                event_cmd.SetEvent(EID, DID, data, dataSize);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the event for the given DID instead of this device's, so one device can address
        /// another.
        /// </summary>
        protected void SendEvent(E_EID EID, E_DID did, object data, short dataSize)
        {
            try
            {
                CPLCommand event_cmd = CPLProvider.Instance.Command;
                event_cmd.SetEvent(EID, did, data, dataSize);
            }
            catch (Exception e)
            {
                // As in the other overloads, the failure is logged and rethrown to the caller.
                LogManager.LogException(e);
                throw;
            }
        }
    }
}
