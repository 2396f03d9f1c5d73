/*
 * Saves a DelegationManager's panel delegation through DelegationXmlManager and loads it back from
 * the XML file in the program's base directory. The first test checks that saved rows, buses, the
 * partition written by path, the current M/E and the current row come back, while untouched
 * entries keep their defaults. The second test edits a bus in the file to a value the loader
 * rejects and expects the whole file to be rewritten with defaults. The constructor and Dispose
 * delete the file, so no test sees another's data.
 */
using System;
using System.IO;
using System.Xml;
using Devices.ksp;
using KSP.Controls;
using KSP.Utility;
using Xunit;

namespace Tests.Ksp
{
    /// <summary>The soft panel's delegation kept in its XML file (KSPDelegationConfiguration.xml in the program's folder).</summary>
    public class DelegationTests : IDisposable
    {
        /// <summary>
        /// The same path the loader reads, so edits through XmlDocument here are what
        /// LoadDelegationXml sees.
        /// </summary>
        readonly string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KSPDelegationConfiguration.xml");

        public DelegationTests()
        {
            // Without this delete, LoadDelegationXml could restore a file left by an earlier test
            // or run.
            File.Delete(file);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void SavedDelegation_IsRestoredAtStart()
        {
            DelegationManager saved = new DelegationManager();
            saved.RowModes[KSPPanelRow.Row2] = RowMode.AUX;
            saved.RowAuxDelgations[KSPPanelRow.Row2] = DelegationBus.AUX5;
            saved.RowKFAuxDelgations[KSPPanelRow.Row3] = KFrameDelegationBus.AUX96;
            saved.SetBus(MEBank.ME2, Partition.Secondary, KSPPanelRow.Row1, MEBus.Key4);
            saved.CurrentME = MEBank.PGM;
            saved.CurrentRow = KSPPanelRow.Row3;
            // The path and value arguments write Secondary under ME3/DelegationMEPartitions, which
            // the partition assertion for ME3 reads back; ME1 keeps Primary.
            DelegationXmlManager.SaveDelegationXml(saved, "ME3/DelegationMEPartitions", "Secondary");

            DelegationManager restored = DelegationXmlManager.LoadDelegationXml();

            Assert.Equal(RowMode.AUX, restored.RowModes[KSPPanelRow.Row2]);
            // Row1's mode was never set, so the default Source comes back; the shift state below
            // is likewise the default First.
            Assert.Equal(RowMode.Source, restored.RowModes[KSPPanelRow.Row1]);
            Assert.Equal(DelegationBus.AUX5, restored.RowAuxDelgations[KSPPanelRow.Row2]);
            Assert.Equal(KFrameDelegationBus.AUX96, restored.RowKFAuxDelgations[KSPPanelRow.Row3]);
            Assert.Equal(ShiftState.First, restored.RowShiftStates[KSPPanelRow.Row1]);
            Assert.Equal(MEBus.Key4, restored.GetBus(MEBank.ME2, Partition.Secondary, KSPPanelRow.Row1));
            // Buses the manager never held keep the file's defaults.
            Assert.Equal(MEBus.A, restored.GetBus(MEBank.ME2, Partition.Primary, KSPPanelRow.Row2));
            Assert.Equal(Partition.Secondary, restored.DelegationMEPartitions[MEBank.ME3]);
            Assert.Equal(Partition.Primary, restored.DelegationMEPartitions[MEBank.ME1]);
            Assert.Equal(MEBank.PGM, restored.CurrentME);
            Assert.Equal(KSPPanelRow.Row3, restored.CurrentRow);
        }

        [Fact]
        public void FileWithAValueNoLongerNamed_IsReplacedByDefaults()
        {
            DelegationManager saved = new DelegationManager();
            saved.RowModes[KSPPanelRow.Row1] = RowMode.AUXSelect;
            DelegationXmlManager.SaveDelegationXml(saved);
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            // Writes Key9 straight into the file, bypassing the manager, so the load has to cope
            // with a name it cannot parse.
            xml.SelectSingleNode("/DelegationData/ME4/PartitionBothRow2").InnerText = "Key9";
            xml.Save(file);

            DelegationManager restored = DelegationXmlManager.LoadDelegationXml();

            // Row1 was saved as AUXSelect, so seeing Source here shows the whole file was
            // replaced, not only the bad node.
            Assert.Equal(RowMode.Source, restored.RowModes[KSPPanelRow.Row1]);
            Assert.Equal(MEBus.A, restored.GetBus(MEBank.ME4, Partition.Both, KSPPanelRow.Row2));
            Assert.Equal(KSPPanelRow.Row1, restored.CurrentRow);
            // Reads the file itself, showing the defaults were also written back to disk.
            Assert.Equal("Source", DelegationXmlManager.ReadDelegationXmlInnerText("RowModeRow1", ""));
        }
    }
}
