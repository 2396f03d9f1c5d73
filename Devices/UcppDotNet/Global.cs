using System.Security;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// Class with methods to control UCPP library .NET wrapper
    /// </summary>
    public class Global
    {
        /// <summary>
        /// Initiates the UCPP .NET wrapper. This needs to be called once at the beginning of a running process. 
        /// </summary>
        public static void UcppInit()
        {
            // Must run once before any other wrapper use in the process.
            Module1.ucppInit();
        }

        /// <summary>
        /// Uninitiates the UCPP .NET wrapper. This needs to be called once before exiting the process. 
        /// </summary>
        public static void UcppDeinit()
        {
            // Must run once before the process exits, after all wrapper objects are done.
            Module1.ucppDeinit();
        }
    }
}
