/*
 * Represents one aux bus delegation as a device whose State is found by its DID. It exposes the
 * delegation ID and aux name parameters, and holds a list of further AuxBusDelegation objects that
 * callers append through AddAuxBusDelegation.
 */
using System;
using Devices.CplParameters;
using CplClient;
using System.Collections.ObjectModel;
using LogNut;

namespace Devices
{
    /// <summary>
    /// class abstracting the PI aux bus delegration
    /// </summary>
    public class AuxBusDelegation : DeviceBase, IStatefulDevice
    {
        ObservableCollection<AuxBusDelegation> auxBusDelegations = null;
    
        public ObservableCollection<AuxBusDelegation> AuxBusDelegations
        {
            get { return auxBusDelegations; }
        }
        /// <summary>
        /// Both properties index State, which is null if the base lookup failed; reading them then
        /// throws a NullReferenceException.
        /// </summary>
        public IProperty AuxBusID { get { return State[E_PID.AuxBusDelegationID]; } }
        public IProperty AuxVVKName { get { return State[E_PID.AuxName]; } }

        public void AddAuxBusDelegation(AuxBusDelegation aux)
        {
            try
            {
                auxBusDelegations.Add(aux);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        public AuxBusDelegation(string Name, E_DID DID)
            : base(Name, DID)
        {
            try
            {
                auxBusDelegations = new ObservableCollection<AuxBusDelegation>();

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }
}
