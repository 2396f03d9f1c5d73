/*
 * Keeps a local copy of BkdChain items received through a list subscription and turns it into
 * display elements. Status events from the subscription drive the raw list: BEGINLIST empties it,
 * NEW appends, MODIFY and DELETE match entries by ItemHandle, and ENDLIST calls OnListReady. The
 * ListReady handler then refills the base class's itemList with one BkdChainDispElement per raw
 * item, copying its chain ID and five-entry state array.
 */
namespace Devices
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using CPLClientDotNet;
	using CplClient;
	using CPLListSubscription = CplClient.CPLListSubscription;
	using BkdChainEventArgs = CplClient.BkdChainEventArgs;
	using BkdChainItem = CplClient.BkdChainItem;
	using LogNut;
	using CplList;

	public class ListBkdChain : ObservableListBase<ListBkdChain.BkdChainDispElement>
	{
		/// <summary>
		/// Raw items in arrival order. It is created on the first BEGINLIST and cleared on later
		/// ones, so a NEW, MODIFY or DELETE that comes before any BEGINLIST throws, and the
		/// exception is only logged.
		/// </summary>
		List<BkdChainItem> bkdChainItemList;

		#region Constructor

		public ListBkdChain(E_LID lid, E_DID did, E_SubscribeFlags flag) : base (lid, did, flag)
		{
			try
			{
				// Handlers are attached only when the base constructor produced a subscription;
				// otherwise this object receives no events at all.
				if(listSub != null)
				{
					listSub.ReceivedBkdChainEvent += new CPLListSubscription.ReceivedBkdChainEventHandler(listSub_ReceivedBkdChainEvent);
					// ListReady is handled by ListBkdChain_ListReadyEvent, so each ready
					// notification rebuilds the display elements from bkdChainItemList.
					ListReady += new EventHandler(ListBkdChain_ListReadyEvent);
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
				return;
			}
		}
		#endregion

		void listSub_ReceivedBkdChainEvent(object sender, BkdChainEventArgs e)
		{
			try
			{
				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						if (bkdChainItemList != null)
						{
							bkdChainItemList.Clear();
						}
						else
						{
							bkdChainItemList = new List<BkdChainItem>();
						}
						break;
					case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
						OnListReady();
						break;
					case E_ListItemStatusStates.CPL_ITEM_NEW:
						bkdChainItemList.Add(e.Item);
						break;
					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						for (int i = 0; i < bkdChainItemList.Count; i++)
						{
							if (bkdChainItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								// Removing and then inserting at the same index keeps the updated
								// item at its original position in the list.
								bkdChainItemList.RemoveAt(i);
								bkdChainItemList.Insert(i, e.Item);
							}
						}
						break;
					case E_ListItemStatusStates.CPL_ITEM_DELETE:
						for (int i = 0; i < bkdChainItemList.Count; i++)
						{
							if (bkdChainItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								bkdChainItemList.RemoveAt(i);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

		void ListBkdChain_ListReadyEvent(object sender, EventArgs e)
		{
			try
			{
				ProcessBkdChainItem();
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

		private void ProcessBkdChainItem()
		{
			try
			{
				// The display list is rebuilt from scratch on every ready notification, so display
				// elements are not reused between notifications.
				itemList.Clear();

				foreach (BkdChainItem bkdChainItem in bkdChainItemList)
				{
					BkdChainDispElement bkdChainDispElement = new BkdChainDispElement();
					bkdChainDispElement.ChainID = bkdChainItem.ChainID;
					bkdChainDispElement.MEBkdChainState = bkdChainItem.MEBkdChainState;				
					itemList.Add(bkdChainDispElement);
				}
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

		#region BkdChainDispElementClass

		public class BkdChainDispElement : INotifyPropertyChanged
		{
			private ushort chainID;
			/// <summary>
			/// Always five entries long; the setter copies into this array rather than keeping the
			/// caller's array.
			/// </summary>
			private ushort[] meBkdChainState = new ushort[5];
			public BkdChainDispElement()
			{
			}
			
			public uint Handle { get; set; }

			public ushort[] MEBkdChainState
			{
				get { return this.meBkdChainState; }
				set
				{
					// Copies exactly five values, so a null or shorter array makes Array.Copy
					// throw. Unlike ChainID, the change notification is raised even when the
					// values are unchanged.
					Array.Copy(value, this.meBkdChainState, 5);
					this.OnPropertyChanged("MEBkdChainState");
				}
			}
			public ushort ChainID
			{
				get
				{
					return this.chainID;
				}
				set
				{
					if (this.chainID != value)
					{
						this.chainID = value;
						this.OnPropertyChanged("ChainID");
					}
				}
			}

			private void OnPropertyChanged(string prop)
			{
				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs(prop));
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;
		}

		#endregion
		
	}
}
