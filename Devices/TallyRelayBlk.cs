/*
 * Tally relay block device that reads calculation contribution, relay number and two relay board
 * statuses from State. It also keeps a caller-filled list of child relay blocks and offers a stop
 * event.
 */
using System;

using Devices.CplParameters;
using CplClient;
using System.Collections.ObjectModel;

namespace Devices
{
    public class TallyRelayBlk : DeviceBase
    {
        ObservableCollection<TallyRelayBlk> relayInstance;
        public ObservableCollection<TallyRelayBlk> RelayInstance { get { return relayInstance; } }
        public TallyRelayBlk(String Name, E_DID DID)
            : base(Name, DID) 
        {
            relayInstance = new ObservableCollection<TallyRelayBlk>();
        }      

        /// <summary>
        /// Duplicates and null are accepted; each add raises CollectionChanged.
        /// </summary>
        public void AddTallyRelay(TallyRelayBlk relay)
        {
            relayInstance.Add(relay);
        }

        public IProperty CalculationContrib { get { return State[TallyRelayBlkProperties.CalculationContrib]; } }
        public IProperty RelayNum { get { return State[TallyRelayBlkProperties.RelayNum]; } }
        public IProperty RelayBoard1Status { get { return State[TallyRelayBlkProperties.RelayBoard1Status]; } }
        public IProperty RelayBoard2Status { get { return State[TallyRelayBlkProperties.RelayBoard2Status]; } }

        /// <summary>
        /// Sends event 3 with no payload; any exception is swallowed, so callers get no sign of
        /// failure.
        /// </summary>
        public void StopEvent()
        {
            try
            {
                SendEvent((E_EID)3);
            }
            catch { }
        }
    }
}
