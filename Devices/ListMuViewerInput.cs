/*
 * Mirrors a viewer-input list from the subscription into bindable display items. The constructor
 * hooks the item event and the global suite property, and a suite change causes an Unsubscribe
 * followed by a Subscribe on the dispatcher thread. The item handler treats BEGINLIST as a reset,
 * NEW as an append, MODIFY as an in-place update and ENDLIST as the signal to raise ListReady. Raw
 * items and display items are kept in two parallel lists with matching indices. Exceptions here
 * are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using CplClient;
using Devices.CplList;
using Devices.CplParameters;
using Devices.CPLClientDotNet;
using CPLListSubscription = CplClient.CPLListSubscription;
using MuViewerInputItem = CplClient.MuViewerInputItem;
using MuViewerInputItemEventArgs = CplClient.MuViewerInputItemEventArgs;
using LogNut;

namespace Devices
{
	public class ListMuViewerInput : DispatcherListBase<ListMuViewerInput.MuViewerInputDispItem>
	{
		/// <summary>
		/// Raw items, kept in the same order as itemList. The list is null until the first
		/// BEGINLIST.
		/// </summary>
		private List<MuViewerInputItem> muViewerInputItemList;


		public ListMuViewerInput(E_LID lid, E_DID did, E_SubscribeFlags flag)
			: base(lid, did, flag)
		{
			try
			{
				#region Setup list subscription event

				// The item handler, suite watcher and ListReady hook are wired only when a
				// subscription exists.
				if (listSub != null)
				{
					listSub.ReceiveMuViewerInputItemEvent += new CPLListSubscription.ReceiveMuViewerInputItemHandler(OnMuViewerInputListReceived);

					DeviceProperty suite = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
					// Any property change on the suite value triggers a full resubscribe.
					suite.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIChanged);

               ListReady += OnMuViewerInputItemListReady;
				}

				#endregion
			}
			catch (Exception e)
			{
				LogManager.LogException(e);
			}
		}

      private void OnMuViewerInputItemListReady(object sender, EventArgs e)
      {
      }

      private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
      {
         try
         {
            ResubscribeList();
         }
         catch (Exception ex)
         {
            LogManager.LogException(ex);
         }
      }

		/// <summary>
		/// When called off the dispatcher thread, the method queues itself at Send priority and
		/// returns. The queued call then runs with CheckAccess true and takes the normal path.
		/// </summary>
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

				// Unsubscribe clears the items through the dispatcher-aware Clear, so the new
				// subscription repopulates an empty list.
				Unsubscribe();
				Subscribe();
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

		private void OnMuViewerInputListReceived(object sender, MuViewerInputItemEventArgs e)
		{
			try
			{
				System.Diagnostics.Debug.Assert(this.Dispatcher.CheckAccess()); // Assure this is running on teh Dispatcher thread

				switch (e.Status)
				{
					case E_ListItemStatusStates.CPL_ITEM_BEGINLIST:
						// On the first BEGINLIST the raw list is still null and there is nothing
						// to clear. On later ones, both lists are emptied together.
						if (muViewerInputItemList != null)
						{
							muViewerInputItemList.Clear();
							itemList.Clear();
						}

						muViewerInputItemList = new List<MuViewerInputItem>();

						break;

               case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
                  OnListReady();
                  break;

					case E_ListItemStatusStates.CPL_ITEM_NEW:
						// Appending the display item and then the raw item keeps both lists at the
						// same length and order.
						AddMuViewerInputItem(e.Item);
						muViewerInputItemList.Add(e.Item);
						break;

					case E_ListItemStatusStates.CPL_ITEM_MODIFY:
						// The display item is found by InputID, while the raw item below is found
						// by handle.
						ModifyMuViewerInputItem(e.Item);

						// The bound comes from itemList.Count, which relies on both lists having
						// the same length.
						for (int i = 0; i < itemList.Count; ++i)
						{
							if (muViewerInputItemList[i].ItemHandle == e.Item.ItemHandle)
							{
								muViewerInputItemList.RemoveAt(i);
								muViewerInputItemList.Insert(i, e.Item);
								break;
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

      private void AddMuViewerInputItem(MuViewerInputItem muViewerInput)
		{
			try
			{
				MuViewerInputDispItem dispItem = new MuViewerInputDispItem();
				dispItem.InputID = muViewerInput.InputID;
				dispItem.Origin = muViewerInput.Origin;
				dispItem.SrcAliasID = muViewerInput.SrcAliasID;
				dispItem.AuxBusID = muViewerInput.AuxBusID;

				itemList.Add(dispItem);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

		private void ModifyMuViewerInputItem(MuViewerInputItem muViewerInput)
		{
			try
			{
				// InputID is treated as 1-based. InputID 3 maps to index 2, and IDs of 0 or above
				// Count are ignored.
				int index = muViewerInput.InputID - 1;

				if (index >= 0 && itemList.Count > index)
				{
					
				// Fields are updated in place, each raising PropertyChanged, so the collection
				// itself raises no change event.
				itemList[index].InputID = muViewerInput.InputID;
				itemList[index].Origin = muViewerInput.Origin;
				itemList[index].SrcAliasID = muViewerInput.SrcAliasID;
				itemList[index].AuxBusID = muViewerInput.AuxBusID;
				 
				}
				
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
		}

      /// <summary>
      /// Bindable copy of one input. Every setter raises PropertyChanged with its own property
      /// name, even when the value is unchanged.
      /// </summary>
      public sealed class MuViewerInputDispItem : INotifyPropertyChanged
      {
         ushort inputID;
         ushort origin;
         ushort srcAliasID;
         ushort auxBusID;

         public ushort InputID
         {
            get { return this.inputID; }
            set { this.inputID = value; OnPropertyChanged("InputID"); }
         }

         public ushort Origin
         {
            get { return this.origin; }
            set { this.origin = value; OnPropertyChanged("Origin"); }
         }

         public ushort SrcAliasID
         {
            get { return this.srcAliasID; }
            set { this.srcAliasID = value; OnPropertyChanged("SrcAliasID"); }
         }

         public ushort AuxBusID
         {
            get { return this.auxBusID; }
            set { this.auxBusID = value; OnPropertyChanged("AuxBusID"); }
         }


         // Create the OnPropertyChanged method to raise the event
         private void OnPropertyChanged(string propertyName)
         {
            // With no subscribers the event is simply not raised.
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
         }

         public event PropertyChangedEventHandler PropertyChanged;
      }
	}
}
