/*
 * Builds the rows of a panel-connections version list from CPL list-subscription events and keeps
 * their display names and control-surface labels in step with system configuration properties.
 * PanelList_ReceiveEvent collects VersionItem entries between BEGINLIST and ENDLIST into
 * versionItemList. The ListReady handler then rebuilds itemList through ProcessVerDispItem and
 * publishes the image store IP into sysConfig. SubscribePIDs hooks the frame, store and
 * system-node properties to OnPropertyChanged, which caches them in sysConfig and the 16 sysNodes
 * and then rewrites NodeName and CtrlSurface on the existing rows. The name and surface lookups
 * match list entries to sysNodes by raw IP address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows;

using CplClient;
using Devices.CplList;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class ListPanelConnections : ObservableListBase<ListPanelConnections.VersionDispItem>, IPIDSubscriber
    {
		#region Constants and parameters

		/// <summary>
		/// Cache of the frame-wide names filled by OnPropertyChanged and of the image store IP
		/// filled by the ListReady handler. Only ImageStoreIP raises PropertyChanged, so bindings
		/// to FrameName or StillStoreName are not told when those change.
		/// </summary>
		public class SysConfig: System.ComponentModel.INotifyPropertyChanged
		{
			private string frameName;  
			private string stillStoreName;
			private string imageStoreIP;

			public string FrameName
			{ get { return frameName; } set { frameName = value; } }
			public string StillStoreName
			{ get { return stillStoreName; } set { stillStoreName = value; } }
			public string ImageStoreIP 
			{ 
				get { return imageStoreIP;}
				set
				{
					imageStoreIP = value;
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ImageStoreIP"));
					}
				} 
			}
			public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = null;
		}
		private SysConfig sysConfig = null;


		public SysConfig SystemConfig { get { return sysConfig; } }

		/// <summary>
		/// One cached system node, filled field by field as each node property arrives. An
		/// IPAddress of 0 means the node has not reported an address, and the IP lookups in
		/// GetNodeNameText and GetControlSurfaceText skip such nodes.
		/// </summary>
		public class SysNode
		{
			private string nodeName; //System node name
			private UInt32 ipAddress;
			private int controlSurfaceNumber;
			private int suiteNumber;

			public string NodeName { get {return nodeName;} set {nodeName = value;} }
			public UInt32 IPAddress { get {return ipAddress;} set {ipAddress = value;} }
			public int ControlSurfaceNumber { get {return controlSurfaceNumber;} set {controlSurfaceNumber = value;} }
			public int SuiteNumber { get { return suiteNumber; } set {suiteNumber = value; } }
		}
		/// <summary>
		/// Holds the 16 entries created by the constructor, indexed by the node ID that
		/// CPLHelper.GetSystemNodeID derives from a property's DID.
		/// </summary>
		private List<SysNode> sysNodes = null;

		private const int noDispItem = 0;
		/// <summary>
		/// Set on each ListReady to the count returned by GetItemsNeglected.
		/// </summary>
		private int itemToBeNeglected = 0;
		#endregion

		#region Constructors and destructors

		public ListPanelConnections(E_LID lid, E_DID did, E_SubscribeFlags flag)
			: base(lid, did, flag)
		{
			try
			{
				PIDSubscriber = this;

				// The list events are hooked only when the base class provides a subscription;
				// PanelList_ReceiveEvent is wired nowhere else, so without it no version items
				// reach this class.
				if(listSub != null)
				{
					listSub.ReceiveVersionEvent += new CPLListSubscription.ReceiveVersionEventHandler(PanelList_ReceiveEvent);
					this.ListReady += new EventHandler(ListPanelConnections_ListReadyEvent);
				}

				sysConfig = new SysConfig();

				sysNodes = new List<SysNode>();
				// Sixteen placeholder nodes exist before any property arrives, so
				// OnPropertyChanged can index sysNodes directly; a node ID of 16 or more throws
				// there and is logged by that method's catch.
				for (int i = 0; i < 16; ++i)
                {
					sysNodes.Add(new SysNode());
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}
		#endregion

		#region Call backs

		private void ListPanelConnections_ListReadyEvent(object sender, EventArgs e)
		{
			try
			{
				// The order matters: the count and the rows are derived from the list just
				// completed by PanelList_ReceiveEvent, and the image store search below reads the
				// rebuilt rows.
				itemToBeNeglected = GetItemsNeglected();

				ProcessVerDispItem();

				foreach (VersionDispItem i in this.itemList)
				{
					// NodeType is null for CPU types that GetNodeTypeText does not map, so the
					// comparison is made on the literal and such units are skipped.
					if ("Image Store".Equals(i.NodeType))
					{
						// Only the first Image Store row is used, and setting ImageStoreIP raises
						// PropertyChanged on sysConfig.
						this.sysConfig.ImageStoreIP = i.IPAddress;
						break;
					}
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}
		#endregion

		#region Methods

		public void SubscribePIDs()
		{
			try
			{
				DeviceProperty property;

				// Each cast assumes the frame exposes the value as a DeviceProperty; a failed cast
				// stops the remaining subscriptions and is logged.
				property = (DeviceProperty)(Frame.Instance.SystemConfig.FrameName);		
				property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);

				property = (DeviceProperty)(Frame.Instance.SystemConfig.ImageStoreName);
				property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);

				// Each system node contributes four properties, all routed to the same handler,
				// which tells them apart by PID.
				foreach (SystemNode i in Frame.Instance.SystemNodes)
				{
					property = (DeviceProperty)(i.NodeName);
					property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);

					property = (DeviceProperty)(i.ControlSurfaceNumber);
					property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);

					property = (DeviceProperty)(i.SuiteNumber);
					property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
					
					property = (DeviceProperty)(i.IPAddress);
					property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
				}

			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}


		/// <summary>
		/// Caches a changed frame or node property and then, when the rows line up with
		/// versionItemList, rewrites every row's name and control surface.
		/// </summary>
		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				DeviceProperty property = (DeviceProperty)sender;

				switch (property.PID)
				{
					case E_PID.PID_MPE_SYSTEM_CONFIG_UNIT_NAME:
						sysConfig.FrameName = property.Property.ToString();
						break;

					case E_PID.PID_MPE_SYSTEM_CONFIG_STORE_NAME:
						sysConfig.StillStoreName = property.Property.ToString();
						break;

					case E_PID.PID_MPE_SYSTEM_NODE_NAME:
						{
							int i = 0;
							// GetSystemNodeID turns the property's DID into the sysNodes index;
							// the next three cases use it the same way.
							CPLHelper.GetSystemNodeID(property.DID, out i);
							sysNodes[i].NodeName = property.Property.ToString();
						}
						break;

					case E_PID.PID_MPE_SYSTEM_NODE_CS_NO:
						{
							int i = 0;
							CPLHelper.GetSystemNodeID(property.DID, out i);
							// Convert.ToInt16 throws OverflowException for values outside
							// -32768..32767, which skips the row refresh below and is logged.
							sysNodes[i].ControlSurfaceNumber = Convert.ToInt16(property.Property);
						}
						break;

					case E_PID.PID_MPE_SYSTEM_NODE_SUITE_NO:
						{
							int i = 0;
							CPLHelper.GetSystemNodeID(property.DID, out i);
							sysNodes[i].SuiteNumber = Convert.ToInt16(property.Property);
						}
						break;

					case E_PID.PID_MPE_SYSTEM_NODE_IP:
						{
							int i = 0;
							CPLHelper.GetSystemNodeID(property.DID, out i);
							// The IP is kept as the raw UInt32 that list items also carry in
							// ControlPointIPAddress, so the lookups compare numbers rather than
							// formatted strings.
							sysNodes[i].IPAddress = Convert.ToUInt32(property.Property);
						}
						break;
                    
					// Selection changes do not alter the cache, but the rows are still refreshed
					// below.
					case E_PID.PID_MPE_SYSTEM_NODE_SELECTED:
						break;
				}

				// Rows are refreshed only when itemList has one row per versionItemList entry.
				// When ProcessVerDispItem has dropped some CPU types, the counts differ and the
				// refresh is skipped.
				if ((versionItemList != null) && (versionItemList.Count == this.itemList.Count))
				{
					UpdateNodeNames();
					UpdateControlSurfaces();
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}

		public void UnsubscribePIDs()
		{
			try
			{
				Frame.Instance.SystemConfig.State.ResetState();
				Frame.Instance.ResetSystemNodesStates();
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}


		private void UpdateNodeNames()
		{
			try
			{
				// Row i is rebuilt from versionItemList[i], which matches only while no entries
				// were dropped; OnPropertyChanged checks this by comparing counts.
				for (int i = 0; i < versionItemList.Count; ++i)
				{
					this.itemList[i].NodeName = GetNodeNameText(versionItemList[i].ControlPointType, versionItemList[i].ControlPointName, sysConfig.FrameName, 
						sysConfig.StillStoreName, versionItemList[i].ControlPointIPAddress);
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}

		/// <summary>
		/// Called from OnPropertyChanged. It has the same index-alignment assumption as
		/// UpdateNodeNames.
		/// </summary>
		private void UpdateControlSurfaces()
		{
			try
			{
				for (int i = 0; i < versionItemList.Count; ++i)
				{
					this.itemList[i].CtrlSurface = GetControlSurfaceText(versionItemList[i].ControlPointType, versionItemList[i].ControlPointIPAddress);
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}


		/// <summary>
		/// Raw entries of the current list, replaced on each BEGINLIST and filled by NEW events;
		/// null until the first BEGINLIST.
		/// </summary>
		private List<VersionItem> versionItemList = null;

        private void PanelList_ReceiveEvent(object sender, VersionItemEventArgs e)
        {
			try
			{
				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						// A new list object is started on every BEGINLIST, and the previous one is
						// emptied first.
						if (versionItemList != null)
						{
							versionItemList.Clear();
						}
						versionItemList = new List<VersionItem>();
						break;

					case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
						// ENDLIST hands off to the base class's OnListReady. The rows are rebuilt
						// only from the ListReady handler, so MODIFY and DELETE change
						// versionItemList but leave itemList as it was.
						OnListReady();
						break;

					case E_ListItemStatusStates.CPL_ITEM_NEW:
						// A NEW event before any BEGINLIST finds versionItemList null; the
						// exception is caught and logged, and the item is lost.
						versionItemList.Add(e.Item);
						break;

					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						// Each entry with the incoming handle is replaced at its own position,
						// keeping the order that the row indexes rely on.
						for (int i = 0; i < versionItemList.Count; i++)
						{
							if (versionItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								versionItemList.RemoveAt(i);
								versionItemList.Insert(i, e.Item);
							}
						}
						break;

					case E_ListItemStatusStates.CPL_ITEM_DELETE:
						// Entries are removed by handle, and the rows keep showing them until the
						// next ENDLIST.
						for (int i = 0; i < versionItemList.Count; i++)
						{
							if (versionItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								versionItemList.RemoveAt(i);
							}
						}
						break;

					default:
						break;
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}


		/// <summary>
		/// Counts entries whose whole ControlPointType is 7, 1 or 6, comparing the full value
		/// rather than its masked CPU byte. A failure part-way returns the count reached so far.
		/// </summary>
		private int GetItemsNeglected()
		{
			int count = 0;
			try
			{
				for (int i = 0; i < this.versionItemList.Count; i++)
				{
					if ((versionItemList[i].ControlPointType == 7) || (versionItemList[i].ControlPointType == 1) ||
						(versionItemList[i].ControlPointType == 6))
					{
						count++;
					}
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
			return count;
		}


		/// <summary>
		/// Rebuilds itemList from versionItemList with one row per entry, except the excluded CPU
		/// types, using the first entry's SWVersion as the reference version.
		/// </summary>
		private void ProcessVerDispItem()
		{
			string frameSwVer = null;
			string endDate;

			try
			{
				itemList.Clear();
				int size = this.versionItemList.Count;

				if (versionItemList.Count > 0)
				{
					// For a system, there is only one version number and date
					frameSwVer = versionItemList[0].SWVersion;
					endDate = versionItemList[0].BuildDate;

					size = versionItemList.Count;
					for (int i = 0; i < versionItemList.Count; ++i)
					{
						const int upperByteMask = 0xFF;
						const int lowerByteMask = 0xFF00;

                        VersionDispItem item = new VersionDispItem();
                        E_PanelType nPanelType;
                        E_CPUType nCpuType;

						// CPU Type: nCtrlPtType & 0x00FF
						// Panel Type: (nCtrlPtType & 0xFF00) >> 8
						nCpuType = (E_CPUType)(versionItemList[i].ControlPointType & upperByteMask);
						// For a ControlPointType of 0x0203, nCpuType is cast from 0x03 and
						// nPanelType from 0x02.
						nPanelType = (E_PanelType)((versionItemList[i].ControlPointType & lowerByteMask) >> 8);


						// Entries of these three CPU types get no row, so itemList can end up
						// shorter than versionItemList.
						if ((nCpuType != E_CPUType.E_PSACLIENT) &&
							(nCpuType != E_CPUType.E_LNW) &&
							(nCpuType != E_CPUType.E_MOTORO))
						{
							item.CpuType = nCpuType;
							item.NodeType = GetNodeTypeText(nCpuType, nPanelType);
							item.SwVersion = versionItemList[i].SWVersion;
							item.SwDate = versionItemList[i].BuildDate;
							// The UInt32 address is formatted by LongToIPAddress for display,
							// while the raw value stays in versionItemList for the lookups.
							item.IPAddress = LongToIPAddress(versionItemList[i].ControlPointIPAddress);

							if (nCpuType == E_CPUType.E_MOTHER)
							{
								item.VerColor = 0;
							}
							else
							{
								if (versionItemList[i].SWVersion == frameSwVer)
								{
									item.VerColor = 0;
								}
								else 
								{
									item.VerColor = 1;
								}
							}

							item.NodeName = GetNodeNameText(versionItemList[i].ControlPointType, versionItemList[i].ControlPointName, sysConfig.FrameName, sysConfig.StillStoreName, versionItemList[i].ControlPointIPAddress);
							item.CtrlSurface = GetControlSurfaceText(versionItemList[i].ControlPointType, versionItemList[i].ControlPointIPAddress);

							// GetVersionColor decides the value the row keeps: 0 for the mother
							// CPU type or for a version equal to the first entry's, and 1
							// otherwise.
							item.VerColor = GetVersionColor(versionItemList[i].ControlPointType, versionItemList[i].SWVersion);

							itemList.Add(item);
						}
					}
				}
				frameSwVer = null;
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}




        //---------------------------------------------------------------------------
        // Private Utility Methods
        //---------------------------------------------------------------------------

        private static string GetNodeTypeText(E_CPUType nCpuType, E_PanelType nPanelType)
        {
			// CPU types not listed leave nodeType null, while LNW and PSACLIENT give an empty
			// string. Within E_PANEL, any panel type other than the three named ones is shown as
			// RT Panel.
			string nodeType = null;
			try
			{
				switch (nCpuType)
				{
					case E_CPUType.E_MOTHER:
						nodeType = "Video Proc Frame";
						break;

					case E_CPUType.E_IMAGESTORE:
						nodeType = "Image Store";
						break;

					case E_CPUType.E_PANEL:
						switch (nPanelType)
						{
							case E_PanelType.PANEL_MAIN:
								nodeType = "4 M/E Main Panel";
								break;

							case E_PanelType.PANEL_2ME:
								nodeType = "2 M/E Main Panel";
								break;

							case E_PanelType.PANEL_ZODIAK:
								nodeType = "Zodiak Main Panel";
								break;

							default:
								nodeType = "RT Panel";
								break;
						}
						break;

					case E_CPUType.E_LOCALAPPS_PANEL:
						nodeType = "Local Aux Panel";
						break;

					case E_CPUType.E_MENU_PANEL:
						nodeType = "Menu Panel";
						break;

					case E_CPUType.E_LNW:
					case E_CPUType.E_PSACLIENT:
						nodeType = "";
						break;
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
            return nodeType;
        }



        private string GetNodeNameText(int controlPointType, string controlPointName, 
					string frameName, string stillStoreName, UInt32 ipAddress)
        {
			// Picks the display name: the configured frame name for the mother CPU, the configured
			// still store name for the image store, and for other types the name of the system
			// node whose IP equals ipAddress. Whenever the chosen name is null or empty,
			// controlPointName is used instead.
			string name;
			try
			{
				name = null;
				E_CPUType nCpuType;

				nCpuType = (E_CPUType)(controlPointType & 0xFF);

				if (nCpuType == E_CPUType.E_MOTHER)
				{
					if (frameName != null)
					{
						if (frameName.Equals(""))
						{
							name = controlPointName;
						}
						else
						{
							name = frameName;
						}
					}
					else
					{
						name = controlPointName;
					}
				}
				else if (nCpuType == E_CPUType.E_IMAGESTORE)
				{
					if (stillStoreName != null)
					{
						if (stillStoreName.Equals(""))
						{
							name = controlPointName;
						}
						else
						{
							name = stillStoreName;
						}
					}
					else
					{
						name = controlPointName;
					}
				}
				else //RT Panel, PSA Client and Local Apps
				{
					string localName = null;
					//We always need to verify our IP address matches on these
					foreach (SysNode node in sysNodes)
					{
						if (node.IPAddress != 0)
						{
							UInt32 tmpIP = Convert.ToUInt32(node.IPAddress);

							if (tmpIP == ipAddress)
							{
								if (node.NodeName != null)
								{
									localName = node.NodeName;
									break;
								}
							}
						}
					}

					if (localName != null)
					{
						if (localName.Equals(""))
						{
							name = controlPointName;
						}
						else
						{
							name = localName;
						}
					}
					else
					{
						name = controlPointName;
					}
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
				// Any failure yields null, so the row shows no name.
				name = null;
			}
			return name;
        }

        
		//---------------------------------------------------------------------------
		private string GetControlSurfaceText(int controlPointType,
            UInt32 ipAddress)
        {
			// Builds the suite-and-panel label from the first system node whose nonzero IP equals
			// ipAddress. Mother and image store entries get an empty label.
			E_CPUType nCpuType;
			string controlSurface = null;
			int controlSurfaceNumber = -1;
			int suiteNumber = -1;


			try
			{
				nCpuType = (E_CPUType)(controlPointType & 0xFF);
				controlSurface = null;
				if (nCpuType == E_CPUType.E_MOTHER)
				{
					controlSurface = "";
				}
				else if (nCpuType == E_CPUType.E_IMAGESTORE)
				{
					controlSurface = "";
				}
				else //RT Panel,  PSA Client and Local Apps
				{
					// Unlike GetNodeNameText, the first IP match ends the search whether or not
					// its numbers were set; a fresh SysNode reports 0 for both.
					foreach (SysNode node in sysNodes)
					{
						if (node.IPAddress != 0)
						{
							UInt32 tmpIP = Convert.ToUInt32(node.IPAddress);

							if (tmpIP == ipAddress)
							{
								controlSurfaceNumber = node.ControlSurfaceNumber;
								suiteNumber = node.SuiteNumber;
								break;
							}
						}
					}

					// Both numbers stay -1 only when no node matched, which gives an empty label.
					if ((controlSurfaceNumber != -1) && (suiteNumber != -1))
					{
						// For example, ControlSurfaceNumber 1 with SuiteNumber 0 gives "1 B". A
						// suite number other than 0 or 1 gives an empty label, and a control
						// surface number other than 0 or 1 leaves the result null.
						switch (controlSurfaceNumber)
						{
							case 0: // Panel A
								if (suiteNumber == 0)
								{
									controlSurface = "1 A";
								}
								else if (suiteNumber == 1)
								{
									controlSurface = "2 A";
								}
								else
								{
									controlSurface = ""; // Not Set
								}
								break;
							case 1: // Panel B
								if (suiteNumber == 0)
								{
									controlSurface = "1 B";
								}
								else if (suiteNumber == 1)
								{
									controlSurface = "2 B";
								}
								else
								{
									controlSurface = ""; // Not Set
								}
								break;

							default:
								break;
						}
					}
					else
					{
						controlSurface = "";
					}
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
				controlSurface = null;
			}
			return controlSurface;
        }


		/// <summary>
		/// Returns 0 when the entry is the mother CPU or its version equals
		/// versionItemList[0].SWVersion, and 1 otherwise. A null version or an empty list throws
		/// inside and yields 0 after logging.
		/// </summary>
		private int GetVersionColor(int controlPointType, string version)
		{
			try
			{
				E_CPUType nCpuType;
				nCpuType = (E_CPUType)(controlPointType & 0xFF);
				if (nCpuType == E_CPUType.E_MOTHER)
				{
					return 0;
				}

				string frameVer = this.versionItemList[0].SWVersion;
				if (version.Equals(frameVer))
				{
					frameVer = null;
					return 0;
				}
				else
				{
					frameVer = null;
					return 1;
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
				return 0;
			}
		}


        public static string LongToIPAddress(UInt32 myIP)
        {
            // IPAddress(long) reads the value with its lowest byte as the first octet, so
            // 0x0100007F formats as 127.0.0.1.
            return (new IPAddress(myIP)).ToString();
        }

		/// <summary>
		/// One displayed row. Every setter raises PropertyChanged with the property's name, so rows
		/// already in itemList update when UpdateNodeNames or UpdateControlSurfaces rewrite them.
		/// </summary>
		public class VersionDispItem : System.ComponentModel.INotifyPropertyChanged
		{
			protected string disNodeName;
			private string disCtrlSurface;
			private string disNodeType;
			private string disIPAddress;
			private string disSwVersion;
			private string disSwDate;
			private int disVerColor;
			private E_CPUType disCpuType;

            public string NodeName
            {
                get { return disNodeName; }
                set 
                { 
                    disNodeName = value;
                    OnPropertyChanged("NodeName");
                }
            }
            public string CtrlSurface 
            { 
                get { return disCtrlSurface; }
                set 
                { 
                    disCtrlSurface = value;
                    OnPropertyChanged("CtrlSurface");
                }
            }
            public string NodeType
            {
                get { return disNodeType; }
                set 
                { 
                    disNodeType = value;
                    OnPropertyChanged("NodeType");
                }  
            }
            public string IPAddress 
            { 
                get { return disIPAddress; }
                set 
                { 
                    disIPAddress = value;
                    OnPropertyChanged("IPAddress");
                }   
            }
            public string SwVersion 
            { 
                get { return disSwVersion; }
                set 
                { 
                    disSwVersion = value;
                    OnPropertyChanged("SwVersion");
                }   
            }
            public string SwDate 
            { 
                get { return disSwDate; }
                set 
                { 
                    disSwDate = value;
                    OnPropertyChanged("SwDate");
                }   
            }
            public int VerColor 
            { 
                get { return disVerColor; }
                set 
                { 
                    disVerColor = value;
                    OnPropertyChanged("VerColor");
                }   
            }
			public E_CPUType CpuType 
			{ 
				get { return disCpuType; }
                set 
                { 
                    disCpuType = value;
                    OnPropertyChanged("CpuType");
                }  
			}

			#region INotifyPropertyChanged Members

			public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

			private void OnPropertyChanged(string name)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
				}
			}
			#endregion
		}
		#endregion
	}
}
