/*
 * Mirrors a name/number list into bindable display items. Its handler resets on BEGINLIST, appends
 * on NEW, updates on MODIFY and raises ListReady on ENDLIST. Raw NameIntItems and display items
 * are held in parallel lists with matching indices. The displayed name falls back to the number
 * when the item has no name, and exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using CplClient;
using Devices.CplList;

namespace Devices
{
	public class ListNamePlus : DispatcherListBase<ListNamePlus.NameIntDispItem>
	{
		/// <summary>
		/// Raw items, kept in the same order as itemList. The list is null until the first
		/// BEGINLIST.
		/// </summary>
		private List<NameIntItem> NameIntItemList;

		public ListNamePlus(E_LID lid, E_DID did, ushort listnumber, E_SubscribeFlags flag)
			: base(lid, did, listnumber, flag)
		{
			try
			{

            // The item event is the only hook, and it is wired only when a subscription exists.
            if ( listSub != null)
               listSub.ReceiveNameIntItemEvent += OnNamesIntListReceived;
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

		private void OnNamesIntListReceived(object sender, NameIntItemEventArgs e)
		{
			try
			{
				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						if (NameIntItemList != null)
						{
							NameIntItemList.Clear();
							itemList.Clear();
						}

						NameIntItemList = new List<NameIntItem>();

						break;

					case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
						OnListReady();
						break;

					case E_ListItemStatusStates.CPL_ITEM_NEW:
						// The display item is appended before the raw item, keeping both lists
						// aligned.
						AddNameIntItem(e.Item);
						NameIntItemList.Add(e.Item);
						break;

					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						// The display item is located by IntValue, while the raw item below is
						// matched by handle.
						ModifyNameIntItem(e.Item);

						for (int i = 0; i < itemList.Count; ++i)
						{
							if (NameIntItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								NameIntItemList.RemoveAt(i);
								NameIntItemList.Insert(i, e.Item);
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

		private void AddNameIntItem(NameIntItem source)
		{
         try
         {
            NameIntDispItem dispItem = new NameIntDispItem();
            dispItem.IntValue = source.IntValue;
            dispItem.Name = source.Name;
            // Convert.ToBoolean turns a numeric flag into true for any nonzero value.
            dispItem.Flag = Convert.ToBoolean(source.Flag);
            // Replaces the name assigned two lines above with the display name.
            dispItem.Name = GetDispName(source);

            itemList.Add(dispItem);
         }
         catch (Exception ex)
         {
            LogNut.LogManager.LogException(ex);
         }
      }

		private void ModifyNameIntItem(NameIntItem source)
		{
         try
         {
            // IntValue is 1-based, so value 1 maps to index 0. An index out of range throws, and
            // the exception is caught and logged. IntValue itself is not updated on modify.
            int index = source.IntValue - 1;

            itemList[index].Name = GetDispName(source);
            itemList[index].Flag = Convert.ToBoolean(source.Flag);
         }
         catch (Exception ex)
         {
            LogNut.LogManager.LogException(ex);
         }
      }

		/// <summary>
		/// Example: an item with an empty name and IntValue 7 displays as "7"; an item named "Cam"
		/// displays as "Cam".
		/// </summary>
		private string GetDispName(NameIntItem NameIntItem)
		{
			string temp = string.Empty;

			// Display name rule: use the name, or set to number if there is no name.

			if (!string.IsNullOrEmpty(NameIntItem.Name))
			{
				temp = NameIntItem.Name;
			}
			else
			{
            temp = NameIntItem.IntValue.ToString();
			}

			return temp;
		}

		/// <summary>
		/// Bindable copy of one name/number item. Every setter raises PropertyChanged with its
		/// property name.
		/// </summary>
		public sealed class NameIntDispItem : INotifyPropertyChanged
		{
			string name;

			int intValue;

			bool flag;

			public string Name
			{
				get { return this.name; }
				set { this.name = value; OnPropertyChanged("Name"); }
			}

			public int IntValue
			{
				get { return this.intValue; }
				set { this.intValue = value; OnPropertyChanged("IntValue"); }
			}

			public Boolean Flag
			{
				get { return this.flag; }
				set { this.flag = value; OnPropertyChanged("Flag"); }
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
