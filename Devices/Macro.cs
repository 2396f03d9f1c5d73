using CplClient;
using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// CPL-Interface class for the macro device.
    /// </summary>
    public class Macro : DeviceBase
    {
        #region Constructors
        /// <summary>
        /// Both properties below are looked up in State each time they are read, and nothing is
        /// cached here.
        /// </summary>
        public Macro(string Name, E_DID DID)
            : base(Name, DID)
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Name of the Macro.
        /// </summary>
        public IProperty MacroName
        {
            get { return State[E_PID.PID_MACRO_NAME]; }
        }

        /// <summary>
        /// Size of the Macro.
        /// </summary>
        public IProperty Size
        {
            get { return State[E_PID.PID_MACRO_SIZE]; }
        }
        #endregion Properties
    }
}
