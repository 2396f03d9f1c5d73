/*
 * Persists a DelegationManager's row, bank and selection state in an XML file beside the
 * application: root DelegationData, one element per row setting, and one child element per MEBank.
 * ReadDelegationXmlFile is the single loader and writes the default file through
 * CreateDefaultxmlConfiguration when the file is absent or fails to load. LoadDelegationXml
 * rebuilds a manager one value at a time through ReadDelegationXmlInnerText, which reloads the
 * file on every call. SaveDelegationXml first checks with VerifyXmlData that every node it will
 * write exists, replaces the file with defaults if not, then writes the manager's values and saves
 * the whole document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Xml;
using System.IO;

using LogNut;

using KSP.Controls;
using Devices.ksp;

namespace KSP.Utility
{
    public static class DelegationXmlManager
    {
        /// <summary>
        /// A relative name, always combined with AppDomain.CurrentDomain.BaseDirectory, so the file
        /// lives in the application's base directory rather than the working directory.
        /// </summary>
        private static string xmlFileName = "KSPDelegationConfiguration.xml";

        /// <summary>
        /// This is to be called recurringly on every data update from the FCP.
        /// This will also create the xml configuration if it doesnt exist already,
        /// or if it's values are corrupted.
        /// </summary>
        public static XmlDocument ReadDelegationXmlFile()
        {
            XmlDocument xmlData = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file
            // references.
            xmlData.XmlResolver = null;

            String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFileName);
            try
            {
                if (File.Exists(filePath))
                {
                    xmlData.Load(filePath);
                }
                else
                {
                    // Defaults are written first so that the load below finds a file that now
                    // exists.
                    CreateDefaultxmlConfiguration();
                    xmlData.Load(filePath);
                }

            }
            catch (Exception e)
            {
                // The catch rewrites defaults and calls itself, so the method returns only after a
                // load succeeds; whatever the unloadable file held is lost.
                LogManager.LogException(e);
                CreateDefaultxmlConfiguration();
                ////This resets the xmlData file
                xmlData = ReadDelegationXmlFile();
            }
            return xmlData;
        }
        
        /// <summary>
        /// For a simple call to obtain an InnerText value for an XmlNode.  With an empty meBankXMlNode
        /// input names a child of the root:
        /// "CurrentSelectedRow","LastDelegation","RowModeRow1/2/3","RowAuxDelegationRow1/2/3",
        /// "RowKFAuxDelegationRow1/2/3","RowShiftStateRow1/2/3" .. notice the lack of the "/".
        /// 
        /// If an MEBank name ("ME1".."ME4","PGM") is provided as meBankXMlNode, input names a child of that bank:
        /// "PartitionPrimaryRow1","PartitionSecondaryRow2","PartitionBothRow3","DelegationMEPartitions" .. etc
        /// </summary>
        /// <param name="input"></param>
        /// <param name="meBankXMlNode"></param>
        public static string ReadDelegationXmlInnerText(string input, string meBankXMlNode)
        {
            String returnString = String.Empty;
            XmlDocument xmlData = ReadDelegationXmlFile();
            if (xmlData != null)
            {
                // LastDelegation is a root child, so passing it as meBankXMlNode is treated like
                // an empty string. Input "PartitionPrimaryRow1" with "ME2" selects
                // /DelegationData/ME2/PartitionPrimaryRow1, and "RowModeRow1" with "" selects
                // /DelegationData/RowModeRow1.
                if (!meBankXMlNode.Equals("LastDelegation") && !String.IsNullOrEmpty(meBankXMlNode))
                {
                    // An absent node makes SelectSingleNode return null and the InnerText access
                    // throw NullReferenceException. It is not caught here; LoadDelegationXml
                    // relies on its own catch to reset the file.
                    returnString = xmlData.SelectSingleNode(String.Format("/DelegationData/{0}/{1}", meBankXMlNode, input)).InnerText;
                    xmlData = null;
                }
                else
                {
                    returnString = xmlData.SelectSingleNode(String.Format("/DelegationData/{0}", input)).InnerText;
                    xmlData = null;
                }
            }
            return returnString;
        }

        /// <summary>
        /// Builds a DelegationManager from the file, the counterpart of SaveDelegationXml: the rows'
        /// modes, aux delegations and shift states, every bank's partition buses and partition,
        /// LastDelegation and CurrentSelectedRow. A missing file is first written with defaults. A file
        /// with an element missing or a value that is no enum name is replaced by the defaults, which
        /// are then read.
        /// </summary>
        public static DelegationManager LoadDelegationXml()
        {
            // The fresh manager supplies the row keys Row1 to Row3 that drive the loops; its
            // nested bus dictionary starts empty and is filled by SetBus.
            DelegationManager delegationManager = new DelegationManager();
            try
            {
                // The keys are copied with ToList because the body assigns into RowModes while
                // looping. Element names are the setting name plus the row, e.g. RowModeRow2.
                foreach (KSPPanelRow row in delegationManager.RowModes.Keys.ToList())
                {
                    delegationManager.RowModes[row] = (RowMode)Enum.Parse(typeof(RowMode), ReadDelegationXmlInnerText("RowMode" + row, ""));
                    delegationManager.RowAuxDelgations[row] = (DelegationBus)Enum.Parse(typeof(DelegationBus), ReadDelegationXmlInnerText("RowAuxDelegation" + row, ""));
                    delegationManager.RowKFAuxDelgations[row] = (KFrameDelegationBus)Enum.Parse(typeof(KFrameDelegationBus), ReadDelegationXmlInnerText("RowKFAuxDelegation" + row, ""));
                    delegationManager.RowShiftStates[row] = (ShiftState)Enum.Parse(typeof(ShiftState), ReadDelegationXmlInnerText("RowShiftState" + row, ""));
                    // The bank loop sits inside the row loop, so each row reads three partitions
                    // for every MEBank value, and each read reloads the file. A bank value with no
                    // element in the file makes its read throw.
                    foreach (MEBank bank in Enum.GetValues(typeof(MEBank)))
                    {
                        foreach (Partition partition in new Partition[] { Partition.Primary, Partition.Secondary, Partition.Both })
                        {
                            // For example, partition Secondary, row Row3 and bank PGM read
                            // /DelegationData/PGM/PartitionSecondaryRow3; the text must be an
                            // MEBus name or Enum.Parse throws.
                            String bus = ReadDelegationXmlInnerText(String.Format("Partition{0}{1}", partition, row), bank.ToString());
                            delegationManager.SetBus(bank, partition, row, (MEBus)Enum.Parse(typeof(MEBus), bus));
                        }
                    }
                }
                foreach (MEBank bank in Enum.GetValues(typeof(MEBank)))
                {
                    // DelegationMEPartitions sits inside each bank element, so the bank name is
                    // passed as the node and the fixed element name as the input.
                    delegationManager.DelegationMEPartitions[bank] = (Partition)Enum.Parse(typeof(Partition), ReadDelegationXmlInnerText("DelegationMEPartitions", bank.ToString()));
                }
                // LastDelegation and CurrentSelectedRow are root children read with an empty node
                // name; the LastDelegation text becomes CurrentME.
                delegationManager.CurrentME = (MEBank)Enum.Parse(typeof(MEBank), ReadDelegationXmlInnerText("LastDelegation", ""));
                delegationManager.CurrentRow = (KSPPanelRow)Enum.Parse(typeof(KSPPanelRow), ReadDelegationXmlInnerText("CurrentSelectedRow", ""));
            }
            catch (Exception e)
            {
                // As in ReadDelegationXmlFile: the stored state is discarded, defaults are
                // rewritten and the read starts over.
                LogManager.LogException(e);
                CreateDefaultxmlConfiguration();
                // The partly built manager is discarded; the result is the one built by the
                // recursive call from the freshly written default file.
                delegationManager = LoadDelegationXml();
            }
            return delegationManager;
        }

        /// <summary>
        /// This is used in cases where we need huge sets of xml read/write.
        /// </summary>
        public static void SaveDelegationXml(DelegationManager delegationManager
            ,String mePartitionNode ="", String mePartitionInnerText="")
        {
            // Reading goes through ReadDelegationXmlFile, so a missing or unloadable file is
            // already replaced by defaults before anything is written.
            XmlDocument xmlData = ReadDelegationXmlFile();

            // If any node targeted by the writes below is absent, the whole file is replaced by
            // defaults. The manager's values are then written over those defaults, and any setting
            // this method does not write keeps its default.
            if(!VerifyXmlData(delegationManager, xmlData, mePartitionNode, mePartitionInnerText))
            {
                CreateDefaultxmlConfiguration();
                xmlData = ReadDelegationXmlFile();
            }

            if (xmlData != null)
            {
                // mePartitionNode is a path relative to the root, written only when it and the
                // text are both non-empty; e.g. "ME3/DelegationMEPartitions" with "Secondary" sets
                // /DelegationData/ME3/DelegationMEPartitions. This is the method's only write of a
                // bank's DelegationMEPartitions.
                if (mePartitionNode != String.Empty && mePartitionInnerText != String.Empty)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/{0}", mePartitionNode));
                    if (node != null)
                    {
                        node.InnerText = mePartitionInnerText;
                    }
                }
                
                /**
                 * Write the last row row information.
                 */
                foreach (KeyValuePair<KSPPanelRow, RowMode> kvp in delegationManager.RowModes)
                {
                    // Row settings go to root children named setting plus row key, e.g.
                    // /DelegationData/RowModeRow1; an absent node is skipped without error.
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowMode{0}", kvp.Key.ToString()));
                    if (node != null)
                    {
                        // Values are stored as enum names, which LoadDelegationXml turns back with
                        // Enum.Parse, so renaming a member makes older files fail to load and
                        // reset to defaults.
                        node.InnerText = delegationManager.RowModes[kvp.Key].ToString();
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, Devices.ksp.DelegationBus> kvp in delegationManager.RowAuxDelgations)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowAuxDelegation{0}", kvp.Key.ToString()));
                    if (node != null)
                    {
                        node.InnerText = delegationManager.RowAuxDelgations[kvp.Key].ToString();
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, KFrameDelegationBus> kvp in delegationManager.RowKFAuxDelgations)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowKFAuxDelegation{0}", kvp.Key.ToString()));
                    if (node != null)
                    {
                        node.InnerText = delegationManager.RowKFAuxDelgations[kvp.Key].ToString(); ;
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, ShiftState> kvp in delegationManager.RowShiftStates)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowShiftState{0}", kvp.Key.ToString()));
                    if (node != null)
                    {
                        node.InnerText = delegationManager.RowShiftStates[kvp.Key].ToString();
                    }
                }

                /**
                 * Write the MEBank/MEBus information data
                 */

                foreach (KeyValuePair<MEBank, Dictionary<Partition, Dictionary<KSPPanelRow, MEBus>>> kvpME in delegationManager)
                {
                    // Only the banks, partitions and rows present in the manager's nested
                    // dictionaries are written; entries that SetBus never stored keep the file's
                    // current text. For bank ME1, Secondary and Row2, the path is
                    // /DelegationData/ME1/PartitionSecondaryRow2.
                    Dictionary<Partition, Dictionary<KSPPanelRow, MEBus>> meValue = kvpME.Value;
                    string nodeOne = String.Format("/DelegationData/{0}", kvpME.Key);
                    foreach (KeyValuePair<Partition, Dictionary<KSPPanelRow, MEBus>> kvpPartition in meValue)
                    {
                        if (kvpPartition.Key == Partition.Primary)
                        {
                            string nodeTwo = String.Format("{0}/PartitionPrimary", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node != null)
                                {
                                    node.InnerText = kvpRow.Value.ToString();
                                }
                            }
                        }
                        // The three branches differ only in the element prefix; any other
                        // Partition value is not written.
                        if (kvpPartition.Key == Partition.Secondary)
                        {
                            string nodeTwo = String.Format("{0}/PartitionSecondary", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node != null)
                                {
                                    node.InnerText = kvpRow.Value.ToString();
                                }
                            }
                        }
                        if (kvpPartition.Key == Partition.Both)
                        {
                            string nodeTwo = String.Format("{0}/PartitionBoth", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node != null)
                                {
                                    node.InnerText = kvpRow.Value.ToString();
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(delegationManager.CurrentME.ToString()))
                {
                    // LastDelegation is the element LoadDelegationXml reads back into CurrentME.
                    XmlNode lastDelegationNode = xmlData.SelectSingleNode("/DelegationData/LastDelegation");
                    if (lastDelegationNode != null)
                    {
                        lastDelegationNode.InnerText = delegationManager.CurrentME.ToString();
                    }
                }

                if (!string.IsNullOrEmpty(delegationManager.CurrentRow.ToString()))
                {
                    XmlNode selectedRowNode = xmlData.SelectSingleNode("/DelegationData/CurrentSelectedRow");
                    if (selectedRowNode != null)
                    {
                        selectedRowNode.InnerText = delegationManager.CurrentRow.ToString();
                    }
                }
                
                /**
                 * Write the info to the flat file
                 */
                String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFileName);
                // Overwrites the file with the whole document, including nodes this method left
                // unchanged.
                xmlData.Save(filePath);

                xmlData = null;
            }
        }

        /// <summary>
        /// Checks the xml file.  If the KFrame aux delegation of a row in an AUX mode is set to
        /// 'Nothing', it is reset to empty string so that the target equipment (video switchers not KSP)
        /// do not accidentially shut down.  This call should be made whenever we flip from
        /// FromOperatingMode back to ToOperatingMode.
        /// </summary>
        /// <param name="delegationManager"></param>
        public static void AuxSelectNothingCheck(DelegationManager delegationManager)
        {
            // The file, not the manager, supplies the current KFrame value; the manager only
            // decides which rows are in an AUX mode.
            XmlDocument xmlData = ReadDelegationXmlFile();

            foreach (KeyValuePair<KSPPanelRow, RowMode> kvp in delegationManager.RowModes)
            {
                // Rows in any other mode are left untouched, even if their stored value is
                // Nothing.
                if (kvp.Value.Equals(RowMode.AUXSelect) || kvp.Value.Equals(RowMode.AUX))
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowKFAuxDelegation{0}", kvp.Key.ToString()));
                    // Only the exact text Nothing is cleared, and any other text is left as is, so
                    // repeated calls change each row at most once.
                    if (node != null && node.InnerText.Equals("Nothing"))
                    {
                        node.InnerText = "";
                        String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFileName);
                        // The save runs once per cleared row, and each save writes the whole
                        // document, including rows cleared earlier in the same call. The manager's
                        // RowKFAuxDelgations is not changed.
                        xmlData.Save(filePath);
                    }
                }
            }
        }

        /// <summary>
        /// Checks structure only: it returns false at the first node SaveDelegationXml would write
        /// that is absent, and true otherwise, without reading any node text. Its XPath expressions
        /// match SaveDelegationXml's, so a change to one must be made in the other. A null document
        /// returns true, and SaveDelegationXml then skips it through its own null check.
        /// </summary>
        public static Boolean VerifyXmlData(DelegationManager delegationManager, XmlDocument xmlData, String mePartitionNode, String mePartitionInnerText)
        {
            if (xmlData != null)
            {
                // Like the save, the extra node is checked only when both the path and the text
                // are non-empty.
                if (mePartitionNode != String.Empty && mePartitionInnerText != String.Empty)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/{0}", mePartitionNode));
                    if (node == null)
                    {
                        return false;
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, RowMode> kvp in delegationManager.RowModes)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowMode{0}", kvp.Key.ToString()));
                    if (node == null)
                    {
                        return false;
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, Devices.ksp.DelegationBus> kvp in delegationManager.RowAuxDelgations)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowAuxDelegation{0}", kvp.Key.ToString()));
                    if (node == null)
                    {
                        return false;
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, KFrameDelegationBus> kvp in delegationManager.RowKFAuxDelgations)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowKFAuxDelegation{0}", kvp.Key.ToString()));
                    if (node == null)
                    {
                        return false;
                    }
                }

                foreach (KeyValuePair<KSPPanelRow, ShiftState> kvp in delegationManager.RowShiftStates)
                {
                    XmlNode node = xmlData.SelectSingleNode(String.Format("/DelegationData/RowShiftState{0}", kvp.Key.ToString()));

                    if (node == null)
                    {
                        return false;
                    }
                }
                // As in the save, only bank/partition/row entries present in the manager are
                // checked, so a manager with no stored buses passes whatever the bank elements
                // look like.
                foreach (KeyValuePair<MEBank, Dictionary<Partition, Dictionary<KSPPanelRow, MEBus>>> kvpME in delegationManager)
                {
                    Dictionary<Partition, Dictionary<KSPPanelRow, MEBus>> meValue = kvpME.Value;
                    string nodeOne = String.Format("/DelegationData/{0}", kvpME.Key);
                    foreach (KeyValuePair<Partition, Dictionary<KSPPanelRow, MEBus>> kvpPartition in meValue)
                    {
                        if (kvpPartition.Key == Partition.Primary)
                        {
                            string nodeTwo = String.Format("{0}/PartitionPrimary", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node == null)
                                {
                                    return false;
                                }
                            }
                        }
                        if (kvpPartition.Key == Partition.Secondary)
                        {
                            string nodeTwo = String.Format("{0}/PartitionSecondary", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node == null)
                                {
                                    return false;
                                }
                            }
                        }
                        if (kvpPartition.Key == Partition.Both)
                        {
                            string nodeTwo = String.Format("{0}/PartitionBoth", nodeOne);
                            Dictionary<KSPPanelRow, MEBus> partitionValue = kvpPartition.Value;
                            foreach (KeyValuePair<KSPPanelRow, MEBus> kvpRow in partitionValue)
                            {
                                string nodeThree = String.Format("{0}{1}", nodeTwo, kvpRow.Key);
                                XmlNode node = xmlData.SelectSingleNode(nodeThree);
                                if (node == null)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(delegationManager.CurrentME.ToString()))
                {
                    XmlNode lastDelegationNode = xmlData.SelectSingleNode("/DelegationData/LastDelegation");
                    if (lastDelegationNode == null)
                    {
                        return false;
                    }
                }

                if (!string.IsNullOrEmpty(delegationManager.CurrentRow.ToString()))
                {
                    XmlNode selectedRowNode = xmlData.SelectSingleNode("/DelegationData/CurrentSelectedRow");
                    if (selectedRowNode == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Creates a new Delegation xml file.
        /// </summary>
        public static void CreateDefaultxmlConfiguration()
        {
            // Builds the complete default layout and overwrites any existing file. Element names
            // come from enum member names, so renaming an MEBank or KSPPanelRow member changes the
            // layout, and older files then fail verification or parsing.
            Array meBankNodes = Enum.GetValues(typeof(MEBank));

            XmlDocument xmlData = new XmlDocument();

            XmlNode newDecNode = xmlData.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlData.AppendChild(newDecNode);

            XmlNode root = xmlData.CreateElement("DelegationData");
            xmlData.AppendChild(root);

            /**
             * Sets up the general delegation information.
             */
            XmlNode delegationNode = xmlData.CreateElement("LastDelegation");
            // These defaults must stay valid MEBank and KSPPanelRow names, because
            // LoadDelegationXml parses them after every reset.
            delegationNode.InnerText = "ME1";
            root.AppendChild(delegationNode);

            XmlNode rowNode = xmlData.CreateElement("CurrentSelectedRow");
            rowNode.AppendChild(xmlData.CreateTextNode("Row1"));
            root.AppendChild(rowNode);

            // Each setting kind is written for all rows before the next kind begins; readers
            // select elements by name, so this order does not affect them.
            Array krows = Enum.GetValues(typeof(KSPPanelRow));
            foreach (Object o in krows)
            {
                // KSPPanelRow.None gets no row elements, matching the manager, whose row
                // dictionaries hold only Row1 to Row3.
                if (!o.ToString().Equals("None"))
                {
                    XmlNode rowModeNode = xmlData.CreateElement(String.Format("RowMode{0}", o));
                    rowModeNode.AppendChild(xmlData.CreateTextNode("Source"));
                    root.AppendChild(rowModeNode);
                }
            }
            foreach (Object o in krows)
            {
                if (!o.ToString().Equals("None"))
                {
                    XmlNode rowAuxDelegationNode = xmlData.CreateElement(String.Format("RowAuxDelegation{0}", o));
                    rowAuxDelegationNode.AppendChild(xmlData.CreateTextNode("Nothing"));
                    root.AppendChild(rowAuxDelegationNode);
                }
            }
            foreach (Object o in krows)
            {
                if (!o.ToString().Equals("None"))
                {
                    XmlNode rowKFAuxDelegationNode = xmlData.CreateElement(String.Format("RowKFAuxDelegation{0}", o));
                    rowKFAuxDelegationNode.AppendChild(xmlData.CreateTextNode("Nothing"));
                    root.AppendChild(rowKFAuxDelegationNode);
                }
            }
            foreach (Object o in krows)
            {
                if (!o.ToString().Equals("None"))
                {
                    XmlNode rowShiftStateNode = xmlData.CreateElement(String.Format("RowShiftState{0}", o));
                    rowShiftStateNode.AppendChild(xmlData.CreateTextNode("First"));
                    root.AppendChild(rowShiftStateNode);
                }
            }

            // One element per MEBank value, each holding nine children named Partition plus
            // Primary, Secondary or Both plus Row1 to Row3, and a DelegationMEPartitions child
            // that defaults to Primary.
            foreach (Object o in meBankNodes)
            {
                XmlNode bankNode = xmlData.CreateElement(o.ToString());
                root.AppendChild(bankNode);

                // Default bus texts: Primary gets Key1, A, B; Secondary gets Key3, C, D; Both
                // repeats Primary. Each must be an MEBus name for LoadDelegationXml to parse it.
                XmlNode row1Node = xmlData.CreateElement("PartitionPrimaryRow1");
                row1Node.AppendChild(xmlData.CreateTextNode("Key1"));
                bankNode.AppendChild(row1Node);

                XmlNode row2Node = xmlData.CreateElement("PartitionPrimaryRow2");
                row2Node.AppendChild(xmlData.CreateTextNode("A"));
                bankNode.AppendChild(row2Node);

                XmlNode row3Node = xmlData.CreateElement("PartitionPrimaryRow3");
                row3Node.AppendChild(xmlData.CreateTextNode("B"));
                bankNode.AppendChild(row3Node);

                XmlNode secondaryRow1Node = xmlData.CreateElement("PartitionSecondaryRow1");
                secondaryRow1Node.AppendChild(xmlData.CreateTextNode("Key3"));
                bankNode.AppendChild(secondaryRow1Node);

                XmlNode secondaryRow2Node = xmlData.CreateElement("PartitionSecondaryRow2");
                secondaryRow2Node.AppendChild(xmlData.CreateTextNode("C"));
                bankNode.AppendChild(secondaryRow2Node);

                XmlNode secondaryRow3Node = xmlData.CreateElement("PartitionSecondaryRow3");
                secondaryRow3Node.AppendChild(xmlData.CreateTextNode("D"));
                bankNode.AppendChild(secondaryRow3Node);

                XmlNode bothRow1Node = xmlData.CreateElement("PartitionBothRow1");
                bothRow1Node.AppendChild(xmlData.CreateTextNode("Key1"));
                bankNode.AppendChild(bothRow1Node);

                XmlNode bothRow2Node = xmlData.CreateElement("PartitionBothRow2");
                bothRow2Node.AppendChild(xmlData.CreateTextNode("A"));
                bankNode.AppendChild(bothRow2Node);

                XmlNode bothRow3Node = xmlData.CreateElement("PartitionBothRow3");
                bothRow3Node.AppendChild(xmlData.CreateTextNode("B"));
                bankNode.AppendChild(bothRow3Node);

                XmlNode dMPNode = xmlData.CreateElement("DelegationMEPartitions");
                dMPNode.AppendChild(xmlData.CreateTextNode("Primary"));
                bankNode.AppendChild(dMPNode);
            }
            String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFileName);
            // Saved with the utf-8 declaration created above, replacing any file at the same path.
            xmlData.Save(filePath);
           
            xmlData = null;
        }
    }
}
