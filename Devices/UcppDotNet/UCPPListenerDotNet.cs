using System.Security;

using UCPPListener_t = global::UCPPListener;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// A UCPPListener object listens on a serial port or IP port for connections from remote serial ports.
    /// </summary>
    public class UCPPListenerDotNet
    {
        /// <summary>
        /// Nothing shown here assigns this field, so Start passes whatever pointer another part has
        /// set.
        /// </summary>
        private unsafe UCPPListener_t* ucppListener;


        /// <summary>
        /// Starts the UCPPListener object. This allows reception of connections from remote serial ports.
        /// <p>No other methods of this object should be called afterwards.</p>
        /// </summary>
        public unsafe void Start() {
            // Start this last; no other method of this object should be called afterwards.
            Module1.UCPPListener_Start(this.ucppListener); 
        }
    }
}
