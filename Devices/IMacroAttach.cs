/*
 * Lets an object attach to an integer register and later detach from it.
 */
#region Using directives
using CplClient;
using Devices.CplParameters;

using Devices.Shared;
using Devices.ksp;
#endregion
namespace Devices
{
    public interface IMacroAttach
    {
        void Attach(int reg);
        void Detach();
    }
}
