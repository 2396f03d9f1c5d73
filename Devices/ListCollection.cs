/*
 * Gives named access to the system's item lists, each looked up by list ID in a private ListState
 * on every read. Most getters return the stored IItemList as it is. The camera source, macro name,
 * engine source and acquire ME getters cast it with as to a concrete list type, so they return
 * null when the stored list has another type. Add places an extra list into the same ListState
 * under a given ID.
 */
using System;
using LogNut;
using CplClient;
using System.Collections.ObjectModel;

namespace Devices
{
    /// <summary>
    /// Collection of all lists in the system. Every object can reference the collection though an object inside the "Frame" master object. This allows all objects to use any data required.
    /// </summary>

    public class ListCollection
    {
        /// <summary>
        /// Created with the collection and never replaced; every getter and Add goes through its
        /// E_LID indexer.
        /// </summary>
        private ListState listState = new ListState();


        public IItemList PanelConnections
        {
            get { return listState[E_LID.kLIDPanelConnections]; }
        }

        public IItemList LogicalSources
        {
            get { return listState[E_LID.kLIDListSourceAliasNames]; }
        }

        public IItemList SourcesAdjust
        {
            get { return listState[E_LID.kLIDListSourceAdjust]; }
        }

        public IItemList SoftwareOptions
        {
            get { return listState[E_LID.kLIDSoftwareOptions]; }
        }

        public IItemList RouterExtDev
        {
            get { return listState[E_LID.kLIDRoutableExternalDevices]; }
        }

        public IItemList RouterSources
        {
            get { return listState[E_LID.kLID_RouterSources]; }
        }

        public IItemList NewRouterSources
        {
            get { return listState[E_LID.kLID_NewRouterSources]; }
        }

        public IItemList DesiredLogicalDevices
        {
            get { return listState[E_LID.kLIDListSuiteDesiredDevices]; }
        }

        public IItemList MatchSetDefScalars
        {
            get { return listState[E_LID.kLIDListSuiteDesiredDevices]; }
        }

        public IItemList SWPWSources
        {
            get { return listState[E_LID.kLIDListSuiteDesiredDevices]; }
        }

        public IItemList UInt32List
        {
            get { return listState[E_LID.kLIDListScalarSetting]; }
        }

        public IItemList SourceAliasSourceColors
        {
            get { return listState[E_LID.kLIDListSourceAliasSourceColors]; }
        }

        public IItemList JobList
        {
            get { return listState[E_LID.kLIDJobs]; }
        }
        
        public IItemList EMEMNames
        {
            get { return listState[E_LID.kLIDMatPNames]; }
        }

        public IItemList ResourceAllocation
        {
            get { return listState[E_LID.kLIDListSuiteResourceAllocation]; }
        }

        public IItemList ModularBoardStatus
        {
            get { return listState[E_LID.kLID_ModularBoardStatus]; }
        }

        public ListCameraSource CameraSourceList
        {
            get
            {
                // as returns null instead of throwing when the stored list is not a
                // ListCameraSource, so callers need to check for null.
                ListCameraSource list = listState[E_LID.kLIDListCameraSource] as ListCameraSource;
                return list;
            }
        }

        public IItemList KeyChainList
        {
            get { return listState[E_LID.kLIDListKeyChain]; }
        }

        public IItemList BkdChainList
        {
            get { return listState[E_LID.kLIDListBkgdChain]; }
        }

        public ListMacroName MacroNameList
        {
            get
            {
                ListMacroName list = listState[E_LID.kLIDListMacroName] as ListMacroName;
                return list;
            } 
        }

        public ListEngSource EngSourceList
        {
            get
            {
                // This getter reads the list stored under the aux bus mapping ID.
                ListEngSource list = listState[E_LID.kLIDListAuxBusMapping] as ListEngSource;
                return list;
            }
        }

        public AcquireMEList AcquireMEList
        {
            get
            {
                AcquireMEList list = listState[E_LID.kLIDListAcquireME] as AcquireMEList;
                return list;
            }
        }

        public IItemList DPMList
        {
            get { return listState[E_LID.kLIDListDirectPlaybackDevice]; }
        }



        /// <summary>
        /// Object to add lists that are required that are not default for the full software
        /// </summary>
        public void Add(E_LID lid, IItemList list)
        {
            // Writes through the ListState indexer under lid, the same key the matching getter
            // reads. For the typed getters, the list must be of their concrete type, or they
            // return null.
            listState[lid] = list;
        }
    }
}
