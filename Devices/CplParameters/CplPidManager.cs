using System;
using CplClient;
using LogNut;
using SwitcherMenuShared.DataStructures;

namespace Devices.CplParameters
{
    /// <summary>
    /// Manager for all active CPL parameters.
    /// </summary>
    public class CplPidManager
    {
        private static CplPidManager instance;
        /// <summary>
        /// Created on first access and kept from then on; all device states and shared properties
        /// are reached through this one object.
        /// </summary>
        public static CplPidManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CplPidManager();
                }
                return instance;
            }
        }

        public DeviceStateFactory DeviceStateFactory { get; private set; }
        public DeviceStateFactory GlobalDeviceStateFactory { get; private set; }

        /// <summary>
        /// A factory to support the flyweight design pattern. We don't create new parameters every time
        /// they're used, instead we share a single of instance of same parameter among different UI sources.
        /// </summary>
        public DevicePropertyFactory DevicePropertyFactory { get; private set; }

        private CplPidManager()
        {
            // A failure here is logged, not rethrown, so any factory after the failing one stays
            // null.
            try
            {
                DeviceStateFactory = new DeviceStateFactory();
                GlobalDeviceStateFactory = new DeviceStateFactory();
                DevicePropertyFactory = new DevicePropertyFactory();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        public void SubscribeCplParameters(CplPidHashSet parameters)
        {
            // Item1 is the PID and Item2 the DID; only PIDs that device state does not already
            // hold get subscribed.
            foreach (var parameterId in parameters.ParameterIDs)
            {
                var tempState = DeviceStateFactory.Find(parameterId.Item2);
                tempState.FindOrCreateProperty(parameterId.Item1);
            }
        }

        public void UnsubscribeCplParameters(CplPidHashSet parameters)
        {
            // Resets each listed device as a whole, which drops every subscription of that device,
            // not just the listed PIDs.
            foreach (var DID in parameters.DeviceIDs)
            {
                var tempState = DeviceStateFactory.Find(DID);
                tempState.ResetState();
            }

        }
    }
}
