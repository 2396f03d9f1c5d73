/*
 * Declares three device classes, each passing name and device ID to the shared device base. Each
 * exposes a single property looked up in its state by parameter ID on every read: the camera
 * gateway connection status, the camera scene file, or whether a camera source's effects memory is
 * in use.
 */
using Devices.CplParameters;
using CplClient;

using LogNut;
using Devices;

namespace Devices
{
    public class CameraC2IP : DeviceBase
    {
        public CameraC2IP(string Name, E_DID DID)
            : base(Name, DID)
        {
        }
        /// <summary>
        /// Supports get, set
        /// PID C2ipGatewayConnected
        /// </summary>
        public IProperty C2ipGatewayConnected
        {
            get
            {
                return this.State[E_PID.PID_CLNT_CAMERA_C2IP_IP_CONNECTED];
            }
        }
    }
    public class CameraConfigEMem : DeviceBase
    {
        public CameraConfigEMem(string Name, E_DID DID)
            : base(Name, DID)
        {
        }
        /// <summary>
        /// Supports get, set
        /// PID CameraSceneFile
        /// </summary>
        public IProperty CameraSceneFile
        {
            get
            {
                return this.State[E_PID.PID_CLNT_CAMERA_CONFIG_EMEM_SCENE_FILE];
            }
        }
    }
    public class CameraSource : DeviceBase
    {
        public CameraSource(string Name, E_DID DID)
            : base(Name, DID)
        {
        }


        /// <summary>
        /// Supports get, set
        /// PID CamSource EMem Enable
        /// </summary>
        public IProperty EmemEnable
        {
            get
            {
                // Every CameraSource reads this same SRC1 PID from its own state, whatever device
                // ID it was built with.
                return this.State[E_PID.PID_CAM_SRC1_PROC_EMEM_IN_USE];
            }
        }
    }
}
