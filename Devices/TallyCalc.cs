/*
 * Tally calculation device that reads its settings and tally contribution values from State and
 * can hold a list of further TallyCalc instances added by the caller. The list is an
 * ObservableCollection, so bound views see each addition through CollectionChanged.
 */
using System;

using Devices.CplParameters;
using CplClient;
using System.Collections.ObjectModel;
namespace Devices
{
    public class TallyCalc : DeviceBase
    {
        /// <summary>
        /// Created once in the constructor and never reassigned, so TallyType is never null.
        /// </summary>
        ObservableCollection<TallyCalc> tallyType;
 
        public ObservableCollection<TallyCalc> TallyType { get { return tallyType; } }

        public TallyCalc(String Name, E_DID DID)
            : base(Name, DID)
        {
            tallyType = new ObservableCollection<TallyCalc>();
        }

        /// <summary>
        /// Duplicates and null are accepted, and each add raises CollectionChanged.
        /// </summary>
        public void AddTallyType(TallyCalc type)
        {
            tallyType.Add(type);
        }

        /// <summary>
        /// Calculation type, ME and level settings; the later properties hold aux, ME bus, suite
        /// and on state, plus METallyTrib, AuxTallyTrib, DSKTallyTrib and their Lap and BusIso
        /// variants.
        /// </summary>
        public IProperty CalcType { get { return State[TallyCalcProperties.CalcType]; } }
        public IProperty METype { get { return State[TallyCalcProperties.METype]; } }
        public IProperty CalcLevel { get { return State[TallyCalcProperties.CalcLevel]; } }
        public IProperty CalcName { get { return State[TallyCalcProperties.CalcName]; } }
        public IProperty Aux { get { return State[TallyCalcProperties.Aux]; } }
        public IProperty AuxOutput { get { return State[TallyCalcProperties.AuxOutput]; } }
        public IProperty MEBus { get { return State[TallyCalcProperties.MEBus]; } }
        public IProperty MEOutput { get { return State[TallyCalcProperties.MEOutput]; } }
        public IProperty SuiteID { get { return State[TallyCalcProperties.SuiteID]; } }
        public IProperty METallyTrib { get { return State[TallyCalcProperties.METallyTrib]; } }
        public IProperty AuxTallyTrib { get { return State[TallyCalcProperties.AuxTallyTrib]; } }
        public IProperty MELapTallyTrib { get { return State[TallyCalcProperties.MELapTallyTrib]; } }
        public IProperty BusIsoMETallyTrib { get { return State[TallyCalcProperties.BusIsoMETallyTrib]; } }
        public IProperty CalcOn { get { return State[TallyCalcProperties.CalcOn]; } }
        public IProperty BusIsoAuxTallyTrib { get { return State[TallyCalcProperties.BusIsoAuxTallyTrib]; } }
        public IProperty DSKTallyTrib { get { return State[TallyCalcProperties.DSKTallyTrib]; } }
        public IProperty DSKLapTallyTrib { get { return State[TallyCalcProperties.DSKLapTallyTrib]; } }
        public IProperty BusIsoDSKTallyTrib { get { return State[TallyCalcProperties.BusIsoDSKTallyTrib]; } }
    }
}
