/*
 * Represents a tally camera color device that reads its calculation contribution from device
 * state. It also holds an observable list of other TallyCameraColor entries, and bound views are
 * notified as entries are added.
 */
using System.Collections.ObjectModel;
using System.Windows.Automation;

using Devices.CplParameters;
using CplClient;

namespace Devices
{
    public class TallyCameraColor : CplParameters.DeviceBase
    {
        private ObservableCollection<TallyCameraColor> calc;
        public ObservableCollection<TallyCameraColor> Calc
        {
            get { return calc; }
        }
        
        public TallyCameraColor(string Name, E_DID DID)
            : base(Name, DID)
        {
            calc = new ObservableCollection<TallyCameraColor>();
        }

        /// <summary>
        /// Appends without checking for duplicates.
        /// </summary>
        public void AddTallyRelayColorCalc(TallyCameraColor color)
        {
            calc.Add(color);
        }

        public IProperty CalculationContrib
        {
            get { return State[E_PID.TallyCameraColorCalculationContrib]; }
        }
    }
}
