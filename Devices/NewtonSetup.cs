/*
 * Exposes the current Newton setup and its module details through NewtonProvider. Setting Number
 * re-delegates with the current channel, and HasChanged forwards the provider's
 * configuration-change check.
 */
namespace Devices
{
    // Newton Setup Properties and Functions
    public class NewtonSetup
    {
        public string Name
        {
            get { return NewtonProvider.Instance.GetSetupName(); }
        }

        public string ModuleName
        {
            get { return NewtonProvider.Instance.GetModuleName(); }
        }

        public string ModuleFrameName
        {
            get { return NewtonProvider.Instance.GetModuleFrameName(); }
        }

        public string ModuleIPAddress
        {
            get { return NewtonProvider.Instance.GetModuleIPAddress(); }
        }

        public string ModuleSlotName
        {
            get { return NewtonProvider.Instance.GetModuleSlotName(); }
        }

        public int Number
        {
            get { return NewtonProvider.Instance.GetSetupNumber(); }
            
            set 
            {
                // The channel is read before delegating, so changing the setup keeps the channel
                // that is currently selected.
                NewtonProvider.Instance.SetDelegation(NewtonProvider.Instance.GetChannelNumber(), value);
            }
        }

        public bool HasChanged()
        {
            return NewtonProvider.Instance.HasConfigChanged();
        }
    }
}
