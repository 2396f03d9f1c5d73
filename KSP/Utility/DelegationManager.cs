using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

using KSP.Controls;
using Devices.ksp;

namespace KSP.Utility
{
    /// <summary>
    /// Manages the status and delegation which are currently holding true.
    /// 
    /// </summary>
    public class DelegationManager : Dictionary<MEBank, Dictionary<Partition, Dictionary<KSPPanelRow, MEBus>>>
    {
        #region Private properties

        /// <summary>
        /// Holds a MEBank with Key/Value pair information for Partition.
        /// A Partition serves no other functionality other than to determine
        /// if a MEBank is divided between the Primary/Secondary KSPDisplay objects.
        /// </summary>
        private Dictionary<MEBank, Partition> delegationMEPartitions;

        /// <summary>
        /// Holds the Row compilation of ShiftStates for each Row.  
        /// Note that the Row.None column isnt really a column.
        /// </summary>
        private Dictionary<KSPPanelRow, ShiftState> rowShiftStates;

        /// <summary>
        /// Holds the Row compilation of RowModes for each Row.  
        /// Note that the Row.None column isnt really a column.
        /// </summary>
        private Dictionary<KSPPanelRow, RowMode> rowModes;

        /// <summary>
        /// A Row/Delegation Key for DelegationBus which held the compiled
        /// information on what delgations were chosen when the row is in
        /// RowMode.AUX or RowMode.AUXSelect.
        /// </summary>
        private Dictionary<KSPPanelRow, DelegationBus> rowAuxDelgations;

        /// <summary>
        /// Same as DelegationBus, except this holds the KFrameDelegationBus
        /// values for the rows.
        /// </summary>
        private Dictionary<KSPPanelRow, KFrameDelegationBus> rowKFAuxDelgations;

        /// <summary>
        /// Holds the current row that the user has clicked on
        /// </summary>
        private KSPPanelRow currentRow;

        /// <summary>
        /// Holds the current ME bank that the user has opted to have
        /// delegated in the rows.
        /// </summary>
        private MEBank currentME;

        #endregion

        /// <summary>
        /// Initializes the DelegationManager.  This creates all the necesary Dictionary
        /// values for rows, and returns them back to their default values
        /// (as described in the related propery getters).
        /// </summary>
        public DelegationManager()
        {
            // Only Row1 to Row3 are seeded. KSPPanelRow.None has no entry in any of these row
            // dictionaries, so indexing them with None throws KeyNotFoundException.
            // DelegationXmlManager iterates these keys to build element names such as RowModeRow1,
            // so this key set decides which elements are saved and verified.
            rowShiftStates = new Dictionary<KSPPanelRow, ShiftState>();
            rowShiftStates.Add(KSPPanelRow.Row1, ShiftState.First);
            rowShiftStates.Add(KSPPanelRow.Row2, ShiftState.First);
            rowShiftStates.Add(KSPPanelRow.Row3, ShiftState.First);

            rowModes = new Dictionary<KSPPanelRow, RowMode>();
            rowModes.Add(KSPPanelRow.Row1, RowMode.Source);
            rowModes.Add(KSPPanelRow.Row2, RowMode.Source);
            rowModes.Add(KSPPanelRow.Row3, RowMode.Source);
 
            // Partitions are seeded for every bank: ME1 to ME4 and PGM.
            delegationMEPartitions = new Dictionary<MEBank, Partition>();
            delegationMEPartitions.Add(MEBank.ME1, Partition.Primary);
            delegationMEPartitions.Add(MEBank.ME2, Partition.Primary);
            delegationMEPartitions.Add(MEBank.ME3, Partition.Primary);
            delegationMEPartitions.Add(MEBank.ME4, Partition.Primary);
            delegationMEPartitions.Add(MEBank.PGM, Partition.Primary);

            rowAuxDelgations = new Dictionary<KSPPanelRow, DelegationBus>();
            rowAuxDelgations.Add(KSPPanelRow.Row1, DelegationBus.Nothing);
            rowAuxDelgations.Add(KSPPanelRow.Row2, DelegationBus.Nothing);
            rowAuxDelgations.Add(KSPPanelRow.Row3, DelegationBus.Nothing);

            rowKFAuxDelgations = new Dictionary<KSPPanelRow, KFrameDelegationBus>();
            rowKFAuxDelgations.Add(KSPPanelRow.Row1, KFrameDelegationBus.Nothing);
            rowKFAuxDelgations.Add(KSPPanelRow.Row2, KFrameDelegationBus.Nothing);
            rowKFAuxDelgations.Add(KSPPanelRow.Row3, KFrameDelegationBus.Nothing);

        }

        #region Public properties

        /// <summary>
        /// Holds the current ShiftStates of the rows.
        /// </summary>
        public Dictionary<KSPPanelRow, ShiftState> RowShiftStates
        {
            // Returns the live dictionary, not a copy. Callers change row state by writing into
            // it, and the XML save reads it from here.
            get { return rowShiftStates; }
        }

        /// <summary>
        /// Holds the current RowModes of the rows.
        /// </summary>
        public Dictionary<KSPPanelRow, RowMode> RowModes
        {
            get { return rowModes; }
        }

        /// <summary>
        /// Holds the currently selected partition for delegation on a specific
        /// MEBank if any were delegated.
        /// </summary>
        public Dictionary<MEBank, Partition> DelegationMEPartitions
        {
            get { return delegationMEPartitions; }
        }

        /// <summary>
        /// Holds the current Aux delegations of the rows.
        /// </summary>
        public Dictionary<KSPPanelRow, DelegationBus> RowAuxDelgations
        {
            // This is also the live dictionary. AuxSelectNothingCheck edits the file only, so
            // values held here are unaffected by it.
            get { return rowAuxDelgations; }
        }

        /// <summary>
        /// Holds the current KFrame delegations of the rows.
        /// </summary>
        public Dictionary<KSPPanelRow, KFrameDelegationBus> RowKFAuxDelgations
        {
            get { return rowKFAuxDelgations; }
        }

        /// <summary>
        /// Holds the current selected Row.
        /// </summary>
        public KSPPanelRow CurrentRow
        {
            get { return currentRow; }
            set { currentRow = value; }
        }

        /// <summary>
        /// Holds the current selected MEBank.
        /// </summary>
        public MEBank CurrentME
        {
            get { return currentME; }
            set { currentME = value; }
        }

        #endregion

        /// <summary>
        /// Sets the Bus information for a specific MEBank, Partition and KSPPanelRow.  If the
        /// MEBank and Partition do not exist, it will add an empty entry.  The MEBus is set
        /// regardless of whether a previous datagram for the value existed.  This should be
        /// called liberally from anywhere in the KSPShell or wherever, but not within the 
        /// UI itself.
        /// </summary>
        /// <param name="bank">MEBank enums the ME_X_DlyXX are contained in.</param>
        /// <param name="partition">Primary or Secondary.</param>
        /// <param name="row">One of the three CSP not including KSPPanelRow.None</param>
        /// <param name="bus">ME_I_DlyXX or MEBus.Nothing to set it to.</param>
        public void SetBus(MEBank bank, Partition partition, KSPPanelRow row, MEBus bus)
        {
            // The manager itself starts empty. Bank and partition levels are created on first
            // write, so only combinations ever set appear when the manager is enumerated for
            // saving.
            if(!base.ContainsKey(bank))
                base.Add(bank, new Dictionary<Partition,Dictionary<KSPPanelRow,MEBus>>());

            if(!base[bank].ContainsKey(partition))
                base[bank].Add(partition, new Dictionary<KSPPanelRow,MEBus>());

            // Last write wins. An existing bus for the row is overwritten.
            if (!base[bank][partition].ContainsKey(row))
                base[bank][partition].Add(row, bus);
            else
                base[bank][partition][row] = bus;

        }

        /// <summary>
        /// Gets the MEBus value that is currently stored based on the parameters.  This logic includes
        /// also a check to see if there are no entries for values requested and will return
        /// MEBus.None if no datagram was processed yet.
        /// </summary>
        /// <param name="bank">MEBanks 1-4, these equate to pages P28/P30/P32/P34</param>
        /// <param name="partition">Primary - OF, Secondary - PF</param>
        /// <param name="row">Upper/Middle/Lower CSP</param>
        /// <returns></returns>
        public MEBus GetBus(MEBank bank, Partition partition, KSPPanelRow row)
        {
            // A missing level at any depth yields MEBus.None rather than an exception, so
            // reading before any datagram has been stored is allowed.
            if (base.ContainsKey(bank) && base[bank].ContainsKey(partition) && base[bank][partition].ContainsKey(row))
                return base[bank][partition][row];
            else
                return MEBus.None;
        }
    }
}
