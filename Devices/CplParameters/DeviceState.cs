/*
 * Keeps the live parameter values of one CPL device, keyed by parameter ID, and ties them to a
 * single CPL subscription. Properties are obtained from CplPidManager's DevicePropertyFactory by
 * PID and DID. FindOrCreateProperty, and the indexer that calls it, subscribes a parameter the
 * first time it is asked for, and incoming notifications are routed by PID to the stored property.
 * ResetState drops all subscriptions and entries, while Reset resubscribes the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CplClient;
using LogNut;
using CsLib;

namespace Devices.CplParameters
{
    /// <summary>
    /// This class represents a CPL router with which we expect to communicate
    /// </summary>
    public class DeviceState
    {
        public E_DID DID { get; private set; }
        /// <summary>
        /// Only PIDs stored here receive incoming values; notifications for any other PID are
        /// dropped in OnCplSubscriptionReceived.
        /// </summary>
        private Dictionary<E_PID, DeviceProperty> stateDictionary;
        private CPLSubscription cplSubscription;

        // Indexer declaration.
        public IProperty this[E_PID pid]
        {
            get
            {
                // Reading through the indexer subscribes an unseen PID as a side effect.
                return FindOrCreateProperty(pid);
            }
        }

        public IEnumerable<IProperty> Properties
        {
            get
            {
                // The projection is lazy, so adding a property while it is being enumerated makes
                // the enumerator throw.
                return stateDictionary.Values.Select(p => (IProperty)p);
            }
        }

        /// <summary>
        /// Resest all the parameters of a device
        /// </summary>
        public void ResetState()
        {
            try
            {
                cplSubscription.Unsubscribe();
                // Unsubscribe runs before the clear; afterwards the next read of a PID subscribes
                // it again through FindOrCreateProperty.
                stateDictionary.Clear();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DeviceState(E_DID deviceID)
        {
            // trace records the last step reached and is logged on failure; for example, a logged
            // 2 means CreateSubscription threw.
            int trace = 0;
            try
            {
                DID = deviceID;
                trace = 1;
                stateDictionary = new Dictionary<E_PID, DeviceProperty>();
                trace = 2;
                cplSubscription = CPLProvider.Instance.CreateSubscription();
                trace = 3;
                // In design mode no handler is attached, so stored properties never get values
                // from CPL.
                if(!DesignerProperties.IsInDesignMode)
                {
                    cplSubscription.Receive += OnCplSubscriptionReceived;
                    trace = 4;
                }
            }
            catch (Exception e) // exception boundary
            {
                LogManager.LogException("in DeviceState(" + deviceID + "), " + trace, e);
                throw;
            }
        }

        /// <summary>
        /// A subscription event sink for the CPL subscription.
        /// </summary>
        private void OnCplSubscriptionReceived(object sender, EventNameEventArgs e)
        {
            DeviceProperty tempParameter;
            if (stateDictionary.TryGetValue(e.PID, out tempParameter))
            {
                tempParameter.ModifyProperty(e.Value);
            }
        }

        /// <summary>
        /// Set a device property into our state memory
        /// </summary>
        private void SetProperty(E_PID pid, DeviceProperty property)
        {
            stateDictionary[pid] = property;
        }

        /// <summary>
        /// Find the DeviceProperty if existed
        /// Otherwise, create and subscriping it
        /// </summary>
        public DeviceProperty FindOrCreateProperty(E_PID pid)
        {
            return FindOrCreateProperty(pid, E_SubscribeFlags.E_SUBFLG_IMMEDIATE |
                                                 E_SubscribeFlags.E_SUBFLG_GO_AVAIL);
        }

        public DeviceProperty FindOrCreateProperty(E_PID pid, E_SubscribeFlags flag)
        {
            DeviceProperty property = null;
            try
            {
                // A PID already stored is returned as is, so a later call with different flags
                // does not resubscribe it.
                if (!stateDictionary.TryGetValue(pid, out property))
                {
                    property = CplPidManager.Instance.DevicePropertyFactory.FindOrCreate(pid, DID);

                    SubscribeAndSetProperty(property, pid, flag);
                }
            }
            catch (Exception e) // exception boundary
            {
                LogManager.LogException("in DeviceState.FindOrCreateProperty(" + pid + ",)", e);
                throw;
            }

            return property;
        }

        internal void SubscribeAndSetProperty(DeviceProperty property, E_PID pid, E_SubscribeFlags flag)
        {
            // PID_NONE is neither subscribed nor stored, so the caller still gets the object from
            // the factory but it receives no updates.
            if (pid != E_PID.PID_NONE)
            {
                cplSubscription.Subscribe(pid, DID, flag);
                SetProperty(pid, property);
            } 
        }


        /// <summary>
        /// Reset all properties
        /// </summary>
        public void Reset()
        {
            try
            {
                // With no stored PIDs nothing happens; otherwise every stored PID is resubscribed
                // with the default flags, replacing any flags passed earlier, and the map and its
                // objects are kept.
                if (stateDictionary.Count > 0)
                {
                    cplSubscription.Unsubscribe();
                    foreach (DeviceProperty c in stateDictionary.Values)
                    {
                        cplSubscription.Subscribe(c.PID, DID, E_SubscribeFlags.E_SUBFLG_IMMEDIATE
                                                              | E_SubscribeFlags.E_SUBFLG_GO_AVAIL);
                    }
                }
            }
            catch (Exception e) // exception boundary
            {
                LogManager.LogException(e);
                throw;
            }
        }
    }
}
