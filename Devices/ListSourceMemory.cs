/*
 * Mirrors the learned state of source memories into bindable display items, and answers whether a
 * keyer's current near cut or fill source has a learned memory. The handler resets on BEGINLIST,
 * appends on NEW, updates on MODIFY, removes on DELETE and raises ListReady on ENDLIST. Raw
 * SrcMemoryLearnedItems and display items are kept in parallel lists with matching indices. Unlike
 * the other lists here, a modify finds its display item by SourceID instead of by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using CplClient;
using Devices.CplList;
using Devices.CplParameters;

namespace Devices
{
	public class ListSourceMemory : DispatcherListBase<ListSourceMemory.SourceMemoryDispItem>
	{
		/// <summary>
		/// Raw items, kept in the same order as itemList. The list is null until the first
		/// BEGINLIST.
		/// </summary>
		private List<SrcMemoryLearnedItem> SrcMemoryLearnedItemList;

		public ListSourceMemory(E_LID lid, E_DID did, ushort listnumber, E_SubscribeFlags flag)
			: base(lid, did, listnumber, flag)
		{
			try
			{

            if ( listSub != null)
               listSub.ReceiveSourceMemoryLearnedItemEvent += OnSrcMemoryLearnedItemListReceived;
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}
	  
		private void ResubscribeList()
		{
			try
			{
				// Move the method call to the dispatcher thread
				if (Dispatcher != null && Dispatcher.CheckAccess() == false)
				{
					Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ResubscribeList));
					return;
				}

				Unsubscribe();
				Subscribe();
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		private void OnSrcMemoryLearnedItemListReceived(object sender, SourceMemoryLearnedItemEventArgs e)
		{
			try
			{
				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						if (SrcMemoryLearnedItemList != null)
						{
							SrcMemoryLearnedItemList.Clear();
							itemList.Clear();
						}

						SrcMemoryLearnedItemList = new List<SrcMemoryLearnedItem>();

						break;

               case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
						OnListReady();
						break;

					case E_ListItemStatusStates.CPL_ITEM_NEW:
						// Here the raw item is appended first and the display item second. Both
						// end up at the same index.
						SrcMemoryLearnedItemList.Add(e.Item);
						AddSrcMemoryLearnedItem(e.Item);
						break;

					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						// Updates the first display item whose SourceID matches.
						ModifySrcMemoryLearnedItem(e.Item);

						for (int i = 0; i < itemList.Count; ++i)
						{
							if (SrcMemoryLearnedItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								SrcMemoryLearnedItemList.RemoveAt(i);
								SrcMemoryLearnedItemList.Insert(i, e.Item);
								break;
							}
						}
						break;

					case E_ListItemStatusStates.CPL_ITEM_DELETE:
						// The match is by handle in the raw list, and the same index is removed
						// from both lists to keep them aligned. An unknown handle changes nothing.
						for (int i = 0; i < SrcMemoryLearnedItemList.Count; ++i)
						{
							if (SrcMemoryLearnedItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								SrcMemoryLearnedItemList.RemoveAt(i);
								itemList.RemoveAt(i);
								break;
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}

		private void AddSrcMemoryLearnedItem(SrcMemoryLearnedItem source)
        {
            try
            {
				SourceMemoryDispItem dispItem = new SourceMemoryDispItem();
				// SourceID is stored as a short, and ModifySrcMemoryLearnedItem compares against
				// the same cast.
				dispItem.SourceID = (short)source.SourceID;
				dispItem.Learned = Convert.ToBoolean(source.Learned);
            
				itemList.Add(dispItem);
            }
            catch (Exception ex)
            {
               LogNut.LogManager.LogException(ex);
            }
         }

		private void ModifySrcMemoryLearnedItem(SrcMemoryLearnedItem source)
		{
            try
            {
				// Stops at the first match, so a duplicate SourceID further down is not updated.
				for (int i = 0; i < this.itemList.Count; ++i)
				{
					if (itemList[i].SourceID == (short)source.SourceID)
					{
						this.itemList[i].Learned = Convert.ToBoolean(source.Learned);
						break;
					}
				}
            }
            catch (Exception ex)
            {
               LogNut.LogManager.LogException(ex);
            }
		}

		/// <summary>
		/// Checks to ensure current source selection should have Learn button enabled
		/// </summary>
		/// <param name="key"> 
		/// IKeyer whose current source selection is checked
		/// </param>
		/// <returns>
		/// Bool that is Learned property for SourceID
		/// </returns>
		public bool isSrcMemoryLearned(IKeyer key)
		{
			try
			{
				// Scans the raw items and stops at the first matching source that is learned. A
				// matching unlearned item does not end the search, and no match at all returns
				// false.
				bool learned = false;

				for (int i = 0; i < itemList.Count; i++)
				{
					// Convert.ToInt16 throws on a SourceID outside the short range. The catch
					// below then makes the method return false.
					if (isCurrentSource(key, Convert.ToInt16(SrcMemoryLearnedItemList[i].SourceID)))
					{
						learned = Convert.ToBoolean(SrcMemoryLearnedItemList[i].Learned);

						if (learned)
							break;
					}
				}

				return learned;
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Check source key selection for Learn button enable/disable
		/// </summary>
		/// <param name="key">
		/// IKeyer to check source selection
		/// </param>
		/// <param name="source">
		/// The source property from Input Header
		/// </param>
		/// <returns>
		/// Bool to determine if selection is current source
		/// </returns>
		private bool isCurrentSource(IKeyer key, short source)
		{
			// Returns true only when both near cut and fill IDs are set and either one equals
			// source. Example: cut 5, fill 6 and source 6 give true, while a null cut gives false.
			bool isCurrentSource = false;

			// The cast throws if the ID is not a DeviceProperty. The exception reaches the
			// caller's catch, which returns false.
			DeviceProperty keyFill = (DeviceProperty)(key.Sources.Near.Fill.ID);
			DeviceProperty keyCut = (DeviceProperty)(key.Sources.Near.Cut.ID);

			if (keyCut.Property != null && keyFill.Property != null)
			{
				short srcCut = Convert.ToInt16(keyCut.Property);
				short srcFill = Convert.ToInt16(keyFill.Property);

				if (srcCut == source || srcFill == source)
					isCurrentSource = true;
			}

			return isCurrentSource;
		}

		/// <summary>
		/// Bindable copy of one source memory. Every setter raises PropertyChanged with its
		/// property name.
		/// </summary>
		public sealed class SourceMemoryDispItem : INotifyPropertyChanged
		{
			short sourceID;

			bool learned;

			public short SourceID
			{
				get { return this.sourceID; }
				set { this.sourceID = value; OnPropertyChanged("SourceID"); }
			}

			public Boolean Learned
			{
				get { return this.learned; }
				set { this.learned = value; OnPropertyChanged("Learned"); }
			}

			// Create the OnPropertyChanged method to raise the event
			private void OnPropertyChanged(string propertyName)
			{
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
			}

			public event PropertyChangedEventHandler PropertyChanged;

		}

	}
}
