/*
 * Exposes a wipe generator device whose wipe settings sit in a separate Wipe object built from the
 * same name and DID, plus its split-assign state entry.
 */
using System.Windows.Automation;

using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class ComplexWipeGenerator : DeviceBase
    {
        private Wipe wipe;
        public Wipe Wipe { get { return wipe; } }

        public IProperty SplitAssign { get { return State[E_PID.WipeSplitAssign]; } }

        public ComplexWipeGenerator(string Name, E_DID DID)
            : base(Name, DID)
        {
            wipe = new Wipe(Name, DID);
        }
    }
}
