/*
 * Exposes the current Newton channel through NewtonProvider; setting Number delegates to the new
 * channel while keeping the current setup number.
 */
namespace Devices
{
    // Newton Channel Properties
    public class NewtonChannel
    {
        public string Name
        {
            get { return NewtonProvider.Instance.GetChannelName(); }
        }

        public int Number
        {
            get { return NewtonProvider.Instance.GetChannelNumber(); }
            
            set
            {
                NewtonProvider.Instance.SetDelegation(value, NewtonProvider.Instance.GetSetupNumber());
            }
        }        
    }
}
