/*
 * Builds a panel device that owns sixteen AuxBusDelegation children, each on its own DID offset
 * from the panel's DID, and exposes them through a getter-only collection.
 */
using System;
using Devices.CplParameters;
using System.Collections.ObjectModel;
using CplClient;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Abstracts the PI AuxBusPanel
    /// </summary>
    public class AuxBusPanel : DeviceBase, IStatefulDevice
    {
        ObservableCollection<AuxBusDelegation> auxBusDelegation = null;


        public ObservableCollection<AuxBusDelegation> AuxBusDelegations
        {
            get { return auxBusDelegation; }
        }
     

        public AuxBusPanel(string Name, E_DID DID)
            : base(Name, DID)
        {
            try
            {
                auxBusDelegation = new ObservableCollection<AuxBusDelegation>();
                for (int i = 0; i < 16; i++)
                {
                    string name = string.Format("AuxBusDelegation{0}", i);
                    // The child DID is the panel DID plus i times 2<<11 (4096, 0x1000), so i = 3
                    // adds 0x3000. If a child constructor throws, the catch logs it and only
                    // earlier children stay in the list.
                    AuxBusDelegation aux = new AuxBusDelegation(name, (E_DID)(Convert.ToInt32(DID) + i*(2<<11)));
                    auxBusDelegation.Add(aux);

                    name = null;
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }
}
