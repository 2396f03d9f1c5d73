using System;
using CplClient;
using SwitcherMenuShared.DataStructures;

namespace Devices.CplParameters
{
    /// <summary>
    /// A factory to create device props. It ensures that the same DeviceProperty object is returned for each unique 
    /// E_PID and E_DID combination.
    /// </summary>
    public class DevicePropertyFactory : FlyweightPool<Tuple<E_PID, E_DID>, DeviceProperty>
    {
        /// <summary>
        /// Tuple equality compares both items, so each PID and DID pair maps to its own single
        /// shared DeviceProperty.
        /// </summary>
        protected override DeviceProperty Create(Tuple<E_PID, E_DID> key)
        {
            return new DeviceProperty(key.Item1, key.Item2);
        }

        public DeviceProperty FindOrCreate(E_PID pid, E_DID did)
        {
            return Find(new Tuple<E_PID, E_DID>(pid, did));
        }

        /// <summary>
        /// Checks the pool for the pair without creating an entry for it.
        /// </summary>
        public bool Contains(E_PID pid, E_DID did)
        {
            return ContainsKey(new Tuple<E_PID, E_DID>(pid, did));
        }
    }
}
