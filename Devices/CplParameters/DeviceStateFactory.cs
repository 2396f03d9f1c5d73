using CplClient;
using SwitcherMenuShared.DataStructures;

namespace Devices.CplParameters
{
    /// <summary>
    /// A factory to create DeviceState. It ensures that the same DeviceState object is returned for a unique E_DID.
    /// </summary>
    public class DeviceStateFactory : FlyweightPool<E_DID, DeviceState>
    {
        /// <summary>
        /// One DeviceState per DID; the DeviceState constructor logs its errors and rethrows them.
        /// </summary>
        protected override DeviceState Create(E_DID key)
        {
            return new DeviceState(key);
        }
    }
}
