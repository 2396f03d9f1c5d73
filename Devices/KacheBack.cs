using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// Module to access the concise clip player/recorder device
    /// </summary>
    public class KacheBack : DeviceBase
    {
        /// <summary>
        /// Only exposes status properties for the device; it sends no commands.
        /// </summary>
        public KacheBack(string Name, E_DID DID) : base(Name, DID) { }

        /// <summary>
        /// KacheBack recorder bus status
        /// </summary>
        public IProperty KacheBackRecorder
        {
            get { return State[E_PID.PID_KBack_RecorderBusStatus]; }
        }

        /// <summary>
        /// KacheBack output bus status
        /// </summary>
        public IProperty KacheBackOutput
        {
            get { return State[E_PID.PID_KBack_OutputBusStatus]; }
        }

        /// <summary>
        /// KacheBack Aux bus status
        /// </summary>
        public IProperty KacheBackAuxBus
        {
            get { return State[E_PID.PID_KBack_AuxBusStatus]; }
        }

        /// <summary>
        /// KacheBack cycles info
        /// </summary>
        public IProperty KacheBackCycles
        {
            get { return State[E_PID.PID_KBack_Cycles]; }
        }

        /// <summary>
        /// Player playing status.
        /// </summary>
        public IProperty KacheBackPlayer
        {
            get { return State[E_PID.PID_KBack_Player]; }
        }

        /// <summary>
        /// Recorder input status.
        /// </summary>
        public IProperty KacheBackInput
        {
            get { return State[E_PID.PID_KBack_RecordStatus]; }
        }
    }
}
