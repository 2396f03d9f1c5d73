/*
 * Exposes a device's clip-store settings as read-only properties. Each getter looks up one
 * parameter ID in the State inherited from DeviceBase and returns that IProperty object, so
 * callers read and set values through it rather than through this class. The constructor only
 * passes the name and device ID to DeviceBase.
 */
using LogNut;
using CplClient;
using Devices.CplParameters;


namespace Devices
{
    public class ExtDevSrcMachine : DeviceBase
    {
        public ExtDevSrcMachine(string Name, CplClient.E_DID DID) : base (Name, DID) 
        { 
        }

        /// <summary>
        /// Every getter goes to State on each call and keeps no copy, so it returns whatever entry
        /// State holds for that ID at that moment.
        /// </summary>
        public IProperty ClipStoreOutputLineRate
        {
            get { return State[E_PID.kPIDClipStoreOutputLineRate]; }
        }

        public IProperty ClipStoreAspectRatioConversion
        {
            get { return State[E_PID.kPIDClipStoreAspectRatioConversion]; }
        }

        public IProperty ClipStoreStillMode
        {
            get { return State[E_PID.kPIDClipStoreStillMode]; }
        }

        public IProperty ClipStoreBarsToneEnable
        {
            get { return State[E_PID.kPIDClipStoreBarsToneEnable]; }
        }

        public IProperty ClipStoreLineOffset
        {
            get { return State[E_PID.kPIDClipStoreLineOffset]; }
        }

        public IProperty ClipStoreSampleOffset
        {
            get { return State[E_PID.kPIDClipStoreSampleOffset]; }
        }

        public IProperty ClipStoreVITCLine1
        {
            get { return State[E_PID.kPIDClipStoreVITCLine1]; }
        }

        public IProperty ClipStoreVITCLine2
        {
            get { return State[E_PID.kPIDClipStoreVITCLine2]; }
        }
    }
}
