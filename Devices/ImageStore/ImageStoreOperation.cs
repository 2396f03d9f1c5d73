/*
 * Sends transport commands to an image store and exposes its channel input, in and out points and
 * transport mode. Each property reads the inherited State by parameter ID, and each method sends
 * one event through SendEvent. The class keeps no state of its own.
 */
using Devices.CplParameters;
using CplClient;

namespace Devices.ImageStore
{
    public class ImageStoreOperation : DeviceBase
    {
        public ImageStoreOperation(string Name, E_DID DID) : base(Name, DID) { }

        public IProperty ChannelInput
        {
            get { return State[E_PID.PID_ImageStore_ChannelInput]; }
        }

        public IProperty InPoint
        {
            get { return State[E_PID.PID_ImageStore_InPoint]; }
        }

        public IProperty OutPoint
        {
            get { return State[E_PID.PID_ImageStore_OutPoint]; }
        }

        public IProperty DeviceTransportMode
        {
            get { return State[E_PID.PID_ImageStore_TransportMode]; }
        }

        /// <summary>
        /// ImageStoreOutput sends the same five events from methods of the same names.
        /// </summary>
        public void GoToBegin()
        {
            SendEvent(E_EID.EID_ImageStore_Beginning);
        }

        public void ReversePlay()
        {
            SendEvent(E_EID.EID_ImageStore_ReversePlay);
        }

        public void Stop()
        {
            SendEvent(E_EID.EID_ImageStore_Stop);
        }

        public void Play()
        {
            SendEvent(E_EID.EID_ImageStore_Play);
        }

        public void GoToEnd()
        {
            SendEvent(E_EID.EID_ImageStore_End);
        }
    }
}
