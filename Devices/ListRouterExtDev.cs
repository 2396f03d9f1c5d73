/*
 * Mirrors a router-source to external-device list received from the CPL list subscription and
 * turns it into display rows. OnReceiveRtrSrcAndExtDev keeps rtrSrcAndExtDevList current, and
 * ProcessRtrSrcAndExtDevItem rebuilds the rows on ListReady and after each MODIFY or DELETE,
 * naming each device from the frame's external devices. AddItem, RemoveItem and ModifyItem leave
 * the rows alone and send the change through listSub.SetRtrExtDevItem. Device name changes, hooked
 * in SubscribePIDs, trigger a rebuild through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

using Devices.CplList;
using Devices.CplParameters;
using CplClient;
using LogNut;

namespace Devices
{
	public class ListRouterExtDev: DispatcherListBase<ListRouterExtDev.RtrSrcExtDevDispItem>, IPIDSubscriber
	{

		/// <summary>
		/// Display row. EntryID carries the source item's ItemHandle, so GetItem(int) can map a row
		/// back to its list entry.
		/// </summary>
		public class RtrSrcExtDevDispItem
		{
			private UInt16 extDevID;
			private UInt16 extDevType;
            private string rtrSrcName;
			private byte validRtrSrc;

			private string extDevName = null;
			private int entryID;

			public UInt16 ExtDevID { get { return extDevID; } set {extDevID = value;} }
			public UInt16 ExtDevType { get { return extDevType; } set {extDevType = value;} }
			public string RtrSrcName { get { return rtrSrcName; } set {rtrSrcName = value;} }
			public byte ValidRtrSrc { get { return validRtrSrc; } set {validRtrSrc = value;} }

			public string ExtDevName { get { return extDevName; } set {extDevName = value;} }
			public int EntryID { get { return entryID; } set {entryID = value;} }
		}

		/// <summary>
		/// Raw list entries, null until the first BEGINLIST.
		/// </summary>
		private List<RtrSrcAndExtDevItem> rtrSrcAndExtDevList = null;


		public ListRouterExtDev(E_LID lid, E_DID did, E_SubscribeFlags flag)
			: base(lid, did, flag)
		{
			PIDSubscriber = this;
			listSub.ReceiveRtrSrcAndExtDevEvent += new CPLListSubscription.ReceiveRtrSrcAndExtDevHandler(OnReceiveRtrSrcAndExtDev);
			ListReady += new EventHandler(OnRouterExtDevListReady);
		}
		

		private void OnRouterExtDevListReady(object sender, EventArgs e)
		{
			try
			{
				ProcessRtrSrcAndExtDevItem();
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}


        private void OnReceiveRtrSrcAndExtDev(object sender, RtrSrcAndExtDevItemEventArgs e)
		{
			try
			{
				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						if (rtrSrcAndExtDevList != null)
						{
							rtrSrcAndExtDevList.Clear();
						}
						rtrSrcAndExtDevList = new List<RtrSrcAndExtDevItem>();
						break;

					case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
						OnListReady();
						break;

					case E_ListItemStatusStates.CPL_ITEM_NEW:
						// NEW entries are only collected here; their rows appear at the next
						// rebuild.
						rtrSrcAndExtDevList.Add(e.Item);
						break;

					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						// A MODIFY replaces each entry with the same handle, then rebuilds all
						// rows at once.
						for (int i = 0; i < rtrSrcAndExtDevList.Count; i++)
						{
							if (rtrSrcAndExtDevList[i].ItemHandle == e.Item.ItemHandle)
							{
								rtrSrcAndExtDevList.RemoveAt(i);
								rtrSrcAndExtDevList.Insert(i, e.Item);
							}
						}
						ProcessRtrSrcAndExtDevItem();
						break;
					case E_ListItemStatusStates.CPL_ITEM_DELETE:
						// Only the first entry with the handle is removed before the rows are
						// rebuilt.
						for (int i = 0; i < rtrSrcAndExtDevList.Count; i++)
						{
							if (rtrSrcAndExtDevList[i].ItemHandle == e.Item.ItemHandle)
							{
								rtrSrcAndExtDevList.RemoveAt(i);
								break;
							}
						}
						ProcessRtrSrcAndExtDevItem();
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
		/// Clears and refills itemList in list order. ExtDevName is null when no external device
		/// has a matching keyer ID.
		/// </summary>
		private void ProcessRtrSrcAndExtDevItem()
        {
			itemList.Clear();

			RtrSrcExtDevDispItem item;

			foreach (RtrSrcAndExtDevItem i in rtrSrcAndExtDevList)
			{
				item = new RtrSrcExtDevDispItem();
				
				item.ExtDevID = i.ExtDevID;
				item.ExtDevType = i.ExtDevType;
				item.RtrSrcName = i.RtrSrcName;
				item.ValidRtrSrc = i.ValidRtrSrc;
				item.ExtDevName = GetDeviceName(item.ExtDevID);
				item.EntryID = (int)i.ItemHandle;

				itemList.Add(item);
			}
		}

		/// <summary>
		/// Sends a NEW request with zero handle, size and data handle and ValidRtrSrc 0. The local
		/// list gains the entry only when a NEW event arrives in OnReceiveRtrSrcAndExtDev.
		/// </summary>
		public void AddItem(UInt16 extDevID, UInt16 extDevType, string routerSourceName)
		{
			RtrSrcAndExtDevItem item = new RtrSrcAndExtDevItem();
			
			item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_NEW;
			item.ItemHandle = 0;
			item.ItemSize = 0;
			item.NewDataHandle = 0;

			item.ExtDevID = extDevID;
			item.ExtDevType = extDevType;
			item.RtrSrcName = routerSourceName;
			item.ValidRtrSrc = 0;

			listSub.SetRtrExtDevItem(DID, LID, (UInt16)E_ListUpdateTrigger.ON_ADD_MODIFY, item);
		}

		public void RemoveItem(int entryID)
		{
			// An entryID with no matching handle makes GetItem return null, and setting ItemStatus
			// then throws NullReferenceException to the caller.
			RtrSrcAndExtDevItem item = GetItem(entryID);
			
			item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_DELETE;

			listSub.SetRtrExtDevItem(DID, LID, (UInt16)E_ListUpdateTrigger.ON_ADD_MODIFY, item);
		}

		public void ModifyItem(int entryID, string routerSourceName, UInt16 extDevID, UInt16 extDevType)
		{
			// GetItem returns the object held in rtrSrcAndExtDevList, so its fields change locally
			// before the request is sent. The rows are not rebuilt until an event arrives.
			RtrSrcAndExtDevItem item = GetItem(entryID);
			
			item.ItemStatus = (ushort)E_ListItemStatusStates.CPL_ITEM_MODIFY;
			item.ExtDevID = extDevID;
			item.ExtDevType = extDevType;
			item.RtrSrcName = routerSourceName;

			listSub.SetRtrExtDevItem(DID, LID, (UInt16)E_ListUpdateTrigger.ON_ADD_MODIFY, item);
		}

		private void UpdateDeviceName()
        {
            // Queues a rebuild on the Dispatcher thread at Send priority only when called from
            // another thread. On the Dispatcher thread itself, or with no Dispatcher, it does
            // nothing.
            if ((Dispatcher != null) && !Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ProcessRtrSrcAndExtDevItem));
            }
        }

		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				// Device name changes that arrive before any list has been received are ignored.
				if (rtrSrcAndExtDevList != null)
				{
					UpdateDeviceName();
				}
			}
			catch (Exception oEx)
			{
				LogManager.LogException(oEx);
			}
		}

		private string GetDeviceName(UInt16 devID)
		{
			// Returns the name of the first external device whose DID yields a keyerID equal to
			// devID. frameID is not compared, so devices on different frames with the same keyer
			// ID resolve to the first one.
			int frameID = 0;
			int keyerID = 0;

			foreach (ExternalDevice i in Frame.Instance.ExternalDevices)
			{
				frameID = 0;
				keyerID = 0;
				CPLHelper.GetKeyerID(i.DID, out frameID, out keyerID);
				if (keyerID == devID)
				{
					return System.Convert.ToString(i.DeviceName.Property);
				}
			}

			return null;
		}

		/// <summary>
		/// The three GetDispItem overloads search the current rows in order and return the first
		/// match or null. A UInt16 argument selects the device ID overload, and an int selects the
		/// entry ID one.
		/// </summary>
		public RtrSrcExtDevDispItem GetDispItem(int entryID)
		{
			foreach (RtrSrcExtDevDispItem item in this.itemList)
			{
				if (item.EntryID == entryID)
				{
					return item;
				}
			}
			return null;
		}
		public RtrSrcExtDevDispItem GetDispItem(string routerSource)
		{
			foreach (RtrSrcExtDevDispItem item in this.itemList)
			{
				if (item.RtrSrcName == routerSource)
				{
					return item;
				}
			}
			return null;
		}
		public RtrSrcExtDevDispItem GetDispItem(UInt16 devID)
		{
			foreach (RtrSrcExtDevDispItem item in this.itemList)
			{
				if (item.ExtDevID == devID)
				{
					return item;
				}
			}
			return null;
		}
		
		/// <summary>
		/// These are the same lookups over the raw list; they return the live list objects that
		/// RemoveItem and ModifyItem edit.
		/// </summary>
		private RtrSrcAndExtDevItem GetItem(int entryID)
		{
			foreach (RtrSrcAndExtDevItem item in this.rtrSrcAndExtDevList)
			{
				if ((int)item.ItemHandle == entryID)
				{
					return item;
				}
			}
			return null;
		}
        private RtrSrcAndExtDevItem GetItem(string routerSource)
        {
            foreach (RtrSrcAndExtDevItem item in this.rtrSrcAndExtDevList)
            {
                if (item.RtrSrcName.Equals(routerSource))
                {
                    return item;
                }
            }
            return null;
        }
        private RtrSrcAndExtDevItem GetItem(UInt16 devID)
        {
            foreach (RtrSrcAndExtDevItem item in this.rtrSrcAndExtDevList)
            {
                if (item.ExtDevID.Equals(devID))
                {
                    return item;
                }
            }
            return null;
        }
        

		public void SubscribePIDs()
		{
			DeviceProperty property;
			// Hooks every external device's DeviceName, so each rename reaches OnPropertyChanged
			// and then UpdateDeviceName.
			foreach (ExternalDevice i in Frame.Instance.ExternalDevices)
			{
				property = (DeviceProperty)(i.DeviceName);
				property.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
			}
		}

		public void UnsubscribePIDs()
		{
		}
	}
}
