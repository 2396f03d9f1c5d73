/*
 * Builds the object graph for one keyer. The constructor derives M/E and keyer indices from the
 * keyer's device ID. It then creates helper objects that share the keyer's State, mask partitions
 * at a computed partner device ID, two encoded partitions, and per-keyer wipe objects. It also
 * creates matte, wash-generator and matte-color partitions whose device IDs are found by enum
 * name. The Clear Work Buffer methods each send one ME event whose single payload byte selects
 * what to clear. If any constructor step throws, the exception is logged and every field after
 * that point stays unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Keyer Device object. Includes all contructors, properties, and methods as defined by the Command Protocol Leg and Suite Description Language configuration files. Do not change anything unless you need to that these can be regenerated
    /// </summary>
    public class Keyer : KeyerBase
    {
        /// <summary>
        /// The number of KeyerPartition objects the constructor creates, one for each loop value 0
        /// and 1.
        /// </summary>
        const int _numPartitions = 2;

   
        //constructor
        public Keyer(string Name, CplClient.E_DID DID, CplClient.E_DID pathDID)
            : base(Name, DID)
        {
            try
            {
                int intKeyerDID = (int)DID;
                // Convert CPL-based DID to an MERelativeIndex.
                int keyerindex;
                int meindex;
                int index = intKeyerDID - 0x08000000;
                keyerindex = index % 16;
                meindex = index - keyerindex;
                // The keyerindex and meindex set by this call feed the partner device ID computed
                // next, 0x0A000000 + keyerindex + 16 × meindex. For example, keyerindex 1 and
                // meindex 2 give 0x0A000021 for the force partition and 0x0A000121 for the inhibit
                // partition.
                CPLHelper.GetKeyerID((E_DID)intKeyerDID, out keyerindex, out meindex);

                //object for reference of partition 2 desid
                int partnerkeyerDIDAddition = 0x0A000000 + keyerindex + (meindex * 16);


                // The DPM, point of use, color corrector, video processor, sources, keystore,
                // border line, auto setup, shadow, mask and EFX send objects all receive this
                // keyer's State, so they work on the same property store. The wipes get only the
                // name and device ID, and the wipe partition gets only the device ID.
                _dpm = new DPM(METype.Keyer, DID, State);
                _wipe = new Wipe(Name, DID);
                _wipe2 = new Wipe(Name, DID);
                _pou = new PointOfUse(DID, State);
                _colorcorrector = new ColorCorrector(DID, State);
                _videoprocessor = new VideoProcessor(DID, State);
                _videosources = new DeviceSources(DID, State);
                _keystore = new KeyerKeyStore(DID, State);
                _borderline = new KeyerBorderline(DID, State);
                _autosetup = new KeyerAutoSetup(DID, State);
                _wipepartition = new WipesPartition(DID);
                _shadow = new KeyerShadow(DID, State);
                _mask = new KeyerMask(DID, State);
                _efxsend = new MEEFXSend(DID, State);
                _mpartition = new System.Collections.ObjectModel.ObservableCollection<MaskPartition>();
                _mpartition.Add(new MaskPartition("Force Partition", (E_DID)partnerkeyerDIDAddition));
                _mpartition.Add(new MaskPartition("Inhibit Partition", (E_DID)partnerkeyerDIDAddition + 0x100));
                listSourceMemoryLearned = new ListSourceMemory(E_LID.kLID_SourceMemory_Learned, DID, 0x01, E_SubscribeFlags.kValidatedUpdates);
                _mattepartition = new ObservableCollection<Keyer_Partition>();
                _washgenpartition = new ObservableCollection<Keyer_Partition>();
                _mattecolorpartition = new ObservableCollection<Keyer_Partition>();
                // This must run after the three partition collections above exist, because
                // CreateMattePartition adds items to them.
                CreateMattePartition();
                

                //create partitions based off 2 
                _partitions = new List<KeyerPartition>();

                
                int meIndex;
                int keyerIndex;
                // The meIndex and keyerIndex set by this call drive the partition device IDs and
                // the wipe enum names below.
                CPLHelper.GetKeyerID(DID, out meIndex, out keyerIndex);
                                
                for (int i = 0; i < _numPartitions; i++)
                {
                    // Each partition ID comes from DIDEncoder with the fixed arguments 14 and 0,
                    // the loop index i and the two indices, so the two IDs differ only in the i
                    // argument.
                    _partitions.Add(new KeyerPartition(CPLHelper.DIDEncoder(14, 0, i, keyerIndex, meIndex)));
                }

                _keyerWipe = new ObservableCollection<KeyerWipe>();

                // The wipe count comes from kNumKeyerWipeGens. Both loops below run i from 1
                // through that count inclusive, so the names they build end in Wipe1 through
                // WipeN.
                int topKeyerWipe = Convert.ToInt32(E_KeyerWipeGen.kNumKeyerWipeGens);
                for (int i = 1; i < topKeyerWipe + 1; i++)
                {
                    // Both indices have 1 added for the name. For example, meIndex 0, keyerIndex 1
                    // and i 1 give kDIDME1Keyer2Wipe1. Enum.Parse throws ArgumentException when no
                    // E_DID member has that name, which sends the constructor to its catch.
                    string rcpDID = "kDIDME" + (meIndex + 1) + "Keyer" + (keyerIndex + 1) +  "Wipe" + i;
                    
                    E_DID rcpWipeDID = (E_DID)Enum.Parse(typeof(E_DID), rcpDID);
                    _keyerWipe.Add(new KeyerWipe(rcpDID,rcpWipeDID));
                    rcpDID = null;
                }

                // A second collection over the same device IDs that holds Wipe objects instead of
                // KeyerWipe objects, so each wipe generator appears in both collections.
                _enchiladaKeyerWipe = new ObservableCollection<Wipe>();
                for (int i = 1; i < topKeyerWipe + 1; i++)
                {
                    string rcpDID = "kDIDME" + (meIndex + 1) + "Keyer" + (keyerIndex + 1) + "Wipe" + i;

                    E_DID rcpWipeDID = (E_DID)Enum.Parse(typeof(E_DID), rcpDID);
                    _enchiladaKeyerWipe.Add(new Wipe(rcpDID, rcpWipeDID));
                    rcpDID = null;
                }

                // The resizer's device ID is the constant plus pathDID. The sum is computed as
                // long, so it cannot overflow Int32.
                long ResizerDID = -1358954496L + (Int32)(pathDID);
                _resizer = new Resizer(DID, State, ResizerDID);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }//constructor

         
      
        /// <summary>
        /// Fills the matte, wash-generator and matte-color partition collections, which must
        /// already be constructed. For Matte and then WashGen, it parses three E_DID names such as
        /// kDIDME1Keyer2Matte1 and adds three labelled Keyer_Partition objects. It then builds
        /// three color partitions on the keyer's own device ID and gives each a Base and a Wash
        /// Matte. The method has no catch of its own, so an unknown enum name throws out to the
        /// caller.
        /// </summary>
        public void CreateMattePartition()
        {

            // Convert CPL-based DID to an MERelativeIndex.
            int meIndex;
            int keyerIndex;
            CPLHelper.GetKeyerID(DID, out meIndex, out keyerIndex);

            // From here on both indices are one-based, because the enum names and the labels use
            // them that way.
            meIndex += 1;
            keyerIndex += 1;


            for (int t = 0; t < 2; t++)
            {
                
                string newLabel = "";
                if (t == 0)
                { newLabel = "Matte"; }
                if (t == 1)
                { newLabel = "WashGen"; }
                E_DID partition1 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + newLabel + "1");
                E_DID partition2 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + newLabel + "2");
                E_DID partition3 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + newLabel + "3");


                string label1;
                string label2;
                string label3;

                // One-based M/E 4 is labelled P-P and M/E 5 is labelled M/E 50; any other M/E
                // appears as its number. For example, meIndex 2, keyerIndex 1 and WashGen give
                // "Matte M/E 2 Keyer 1 WashGen1".
                if (meIndex == 4)
                {
                    label1 = "Matte P-P Keyer " + keyerIndex + " " + newLabel + "1";
                    label2 = "Matte P-P Keyer " + keyerIndex + " " + newLabel + "2";
                    label3 = "Matte P-P Keyer " + keyerIndex + " " + newLabel + "3";
                    

                }
                else if (meIndex == 5)
                {
                    label1 = "Matte M/E 50 Keyer " + keyerIndex + " " + newLabel + "1";
                    label2 = "Matte M/E 50 Keyer " + keyerIndex + " " + newLabel + "2";
                    label3 = "Matte M/E 50 Keyer " + keyerIndex + " " + newLabel + "3";
                    

                }
                else
                {
                    label1 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " " + newLabel + "1";
                    label2 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " " + newLabel + "2";
                    label3 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " " + newLabel + "3";
                    

                }

                // newLabel decides which collection receives the three partitions: pass t 0 fills
                // _mattepartition and pass t 1 fills _washgenpartition.
                if (newLabel == "Matte")
                {
                    _mattepartition.Add(new Keyer_Partition(label1, partition1));
                    _mattepartition.Add(new Keyer_Partition(label2, partition2));
                    _mattepartition.Add(new Keyer_Partition(label3, partition3));
                }
                if (newLabel == "WashGen")
                {
                    _washgenpartition.Add(new Keyer_Partition(label1, partition1));
                    _washgenpartition.Add(new Keyer_Partition(label2, partition2));
                    _washgenpartition.Add(new Keyer_Partition(label3, partition3));
                }

                newLabel = null;
            }

            // All three color partitions share the keyer's own device ID and differ only in name.
            // Their per-part device IDs live in the Matte objects added in the loop below.
            Keyer_Partition temp1 = new Keyer_Partition("MasterKeyerMatteColorPart1", (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex));
            Keyer_Partition temp2 = new Keyer_Partition("MasterKeyerMatteColorPart2", (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex));
            Keyer_Partition temp3 = new Keyer_Partition("MasterKeyerMatteColorPart3", (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex));
            int numOfMatteColors = 2;

            // Pass k 1 adds Base mattes and pass k 2 adds Wash mattes, so each color partition
            // ends up with two Matte entries taken from its own Part number.
            for (int k = 1; k <= numOfMatteColors;k++)
            {
                string mattePlate="";
                if(k==1)
                { mattePlate = "Base";}
                if(k==2)
                { mattePlate = "Wash";}
                E_DID cpart1 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + "MatteColor" + mattePlate + "Part1");
                E_DID cpart2 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + "MatteColor" + mattePlate + "Part2");
                E_DID cpart3 = (E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + meIndex + "Keyer" + keyerIndex + "MatteColor" + mattePlate + "Part3");

                string clabel1;
                string clabel2;
                string clabel3;
                // Uses the same index-to-label rule as above. For example, meIndex 4, keyerIndex 2
                // and Base give "Matte P-P Keyer 2 Color Base Part1".
                if (meIndex == 4)
                {
                   
                    clabel1 = "Matte P-P Keyer " + keyerIndex + " Color " + mattePlate + " Part1";
                    clabel2 = "Matte P-P Keyer " + keyerIndex + " Color " + mattePlate + " Part2";
                    clabel3 = "Matte P-P Keyer " + keyerIndex + " Color " + mattePlate + " Part3";

                }
                else if (meIndex == 5)
                {
                    clabel1 = "Matte M/E 50 Keyer " + keyerIndex + " Color " + mattePlate + " Part1";
                    clabel2 = "Matte M/E 50 Keyer " + keyerIndex + " Color " + mattePlate + " Part2";
                    clabel3 = "Matte M/E 50 Keyer " + keyerIndex + " Color " + mattePlate + " Part3";
                   

                }
                else
                {
                    clabel1 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " Color " + mattePlate + " Part1";
                    clabel2 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " Color " + mattePlate + " Part2";
                    clabel3 = "Matte M/E " + meIndex + " Keyer " + keyerIndex + " Color " + mattePlate + " Part3";
                }
                temp1.AddMatte(new Matte(clabel1, cpart1));
                temp2.AddMatte(new Matte(clabel2, cpart2));
                temp3.AddMatte(new Matte(clabel3, cpart3));

                mattePlate = null;

            }

            // The color partitions are added only after both plates are in, so observers of the
            // collection receive partitions that already hold both Matte entries.
            _mattecolorpartition.Add(temp1);
            _mattecolorpartition.Add(temp2);
            _mattecolorpartition.Add(temp3);
        }

        

        //Clear Work Buffer Methods
        /// <summary>
        /// Calls id 265 for Clear Work Buffer. When clearing the workbuffer this clears everything included in the Transforms panel and the TE panel.
        /// </summary>
        public void ClearWBTransformEngineAllParameters()
        {
            try
            {
                // The event payload is one byte holding the clear-work-buffer selector, and its
                // length is passed with it. Convert.ToByte throws OverflowException for a selector
                // above 255; the exception is logged and no event is sent.
                byte[] theBytes = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_AllParameters) };
                SendEvent(E_EID.kEID_ME_ClearWorkBuffer, theBytes, (short)theBytes.Length);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }//ClearWBTransformEngineAllParameters()

        /// <summary>
        /// Calls id 264 for Clear Work Buffer. When clearing the workbuffer this clears everything included in the Transforms panel.
        /// </summary>
        public void ClearWBTransformEngineTransformsOnly()
        {
            try
            {
                byte[] theBytes = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_TransformEngine_TransformsOnly) };
                SendEvent(E_EID.kEID_ME_ClearWorkBuffer, theBytes, (short)theBytes.Length);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }//ClearWBTransformEngineTransformsOnly()

        /// <summary>
        /// Calls id 267 for Clear Work Buffer. When clearing the workbuffer this clears everything included in the Transforms panel, TE panel, Border Line panel, and Keyer panel.
        /// </summary>
        public void ClearWBResizerTransformEngineAllParameters()
        {
            try
            {
                byte[] theBytes = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_AllParameters) };
                SendEvent(E_EID.kEID_ME_ClearWorkBuffer, theBytes, (short)theBytes.Length);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }//ClearWBResizerTransformEngineAllParameters()

        /// <summary>
        /// Calls id 266 for Clear Work Buffer. When clearing the workbuffer this clears everything included in the Transforms panel, Border Line panel, and Keyer panel. The Cropping settings do not get cleared.
        /// </summary>
        public void ClearWBResizerTransformEngineTransformsOnly()
        {
            try
            {           
                // All four clear methods send the same kEID_ME_ClearWorkBuffer event and differ
                // only in this selector byte.
                byte[] theBytes = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.kEIDCWB_ResizerTransformEngine_TransformsOnly) };
                SendEvent(E_EID.kEID_ME_ClearWorkBuffer, theBytes, (short)theBytes.Length);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }//ClearWBResizerTransformEngineTransformsOnly()

    }//Keyer
}
