/*
 * Keeps a local copy of the source-alias colour and invert settings for one CPL list, keyed and
 * sorted by SourceAliasID, and copies them onto the logical source display items. Incoming list
 * events from listSub update the sorted copy through updateItem; prepareInternalList then rebuilds
 * itemList from that copy and pushes colour and invert onto each SourceDispItem. The public
 * setters leave the local copy alone: they send a modified item through listSub, and the local
 * entry changes only when an event comes back. A change of the surface's WhatSuiteAmI property
 * drops and renews the list subscription on the dispatcher thread.
 */
using CplClient;
using System;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LogNut;
using Devices.CplParameters;
using Devices.CplList;
using static Devices.ListSrcAliasNames;

namespace Devices
{
  public class ListSrcAliasSrcColors : DispatcherListBase<SourceAliasPanelDisplayItem>
  {
    /// <summary>
    /// Keyed by SourceAliasID, so iteration runs in ascending ID order and a repeated ID replaces
    /// an entry rather than duplicating it.
    /// </summary>
    private SortedList<Int32, SourceAliasPanelDisplayItem> sourceList = new SortedList<Int32, SourceAliasPanelDisplayItem>();
    
    public ListSrcAliasSrcColors(E_LID lid, E_DID did, E_SubscribeFlags flag)
      : base(lid, did, flag)
    {
      try
      {
        // Handlers are attached only when the base class produced a list subscription; without
        // one, sourceList is never filled.
        if (listSub != null)
        {
          listSub.ReceiveSourceAliasSourceColorEvent += OnSourceAliasSourceColorReceived;
          DeviceProperty suite = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
          suite.PropertyChanged += OnWhatSuiteAmIChanged;
          this.ListReady += OnSourceAliasItemListReady;
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }

    void OnSourceAliasItemListReady(object sender, EventArgs e)
    {
      try
      {
        prepareInternalList();
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }

    void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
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
    
    void ResubscribeList()
    {
      try
      {
        // PropertyChanged may fire off the dispatcher's thread, so the call is queued to the
        // dispatcher at Send priority and this pass returns; the resubscribe then runs on the
        // dispatcher's thread whenever a dispatcher exists.
        if (Dispatcher != null && Dispatcher.CheckAccess() == false)
        {
          Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ResubscribeList));
          return;
        }
        // Unsubscribe comes first so the old subscription is dropped before a new one is opened.
        Unsubscribe();
        Subscribe();
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }
    
    void OnSourceAliasSourceColorReceived(Object sender, SourceAliasSourceColorEventArgs e)
    {
      try
      {
        switch (e.Status)
        {
          case E_ListItemStatusStates.CPL_ITEM_ENDLIST:
            OnListReady();
            break;
          // A new item is only stored; a modify also rebuilds itemList and the display straight
          // away.
          case E_ListItemStatusStates.CPL_ITEM_NEW:
            updateItem(e.Item);
            break;
          case E_ListItemStatusStates.CPL_ITEM_MODIFY:
            updateItem(e.Item);
            prepareInternalList();
            break;
          case E_ListItemStatusStates.CPL_ITEM_DELETE:
            break;
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }
    
    void updateItem(SourceAliasPanelDisplayItem item)
    {
      try
      {
        // The alias ID is the key, so an item for an already-known ID updates that entry instead
        // of adding a second one.
        Int32 index = item.SourceAliasID;
        if (!sourceList.ContainsKey(index))
        {
          SourceAliasPanelDisplayItem newItem;
          newItem = new SourceAliasPanelDisplayItem()
          {
            ItemHandle = item.ItemHandle,
            ItemSize = item.ItemSize,
            ItemStatus = item.ItemStatus,
            NextItemHandle = item.NextItemHandle,
            SourceAliasID = item.SourceAliasID,
            SourceAliasColor = item.SourceAliasColor,
            Invert = item.Invert
          };
          sourceList.Add(index, newItem);

        }
        else
        {
          SourceAliasPanelDisplayItem currentItem;
          currentItem = sourceList[index];
          currentItem.ItemHandle = item.ItemHandle;
          currentItem.ItemSize = item.ItemSize;
          currentItem.ItemStatus = item.ItemStatus;
          currentItem.NextItemHandle = item.NextItemHandle;
          currentItem.SourceAliasID = item.SourceAliasID;
          currentItem.SourceAliasColor = item.SourceAliasColor;
          currentItem.Invert = item.Invert;
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }
    
    void prepareInternalList()
    {
      // This step sits outside the try, so a failure here reaches the caller; both callers catch
      // and log it.
      itemList.Clear();
      foreach (KeyValuePair<Int32, SourceAliasPanelDisplayItem> kvp in sourceList)
      {
        itemList.Add(kvp.Value);
      }
      try
      {
        ObservableCollection<SourceDispItem> obs = Frame.Instance.ListCollection.LogicalSources.ItemList as ObservableCollection<SourceDispItem>;
        // A display item whose alias ID is not in sourceList makes the indexer throw; the catch
        // logs it, and the items after it are left unchanged.
        foreach (SourceDispItem panelItem in obs)
        {
          Byte inv = this.sourceList[panelItem.SourceAliasID].Invert;
          // Any non-zero invert byte maps to true: 0 gives false, and 2 gives true.
          panelItem.Invert = (inv == 0) ? false : true;
          panelItem.SourceColor = this.sourceList[panelItem.SourceAliasID].SourceAliasColor;
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }
    }
	
		public void SetSourceColor(String color, Int32 AliasID)
	  {
			try
			{
				// An alias ID that is not in the list is silently ignored.
				if (sourceList.ContainsKey(AliasID))
        {
					// A fresh item carries the request. Its status is set to CPL_ITEM_MODIFY, and
					// only the colour differs from the stored entry; sourceList itself is not
					// changed here.
					SourceAliasPanelDisplayItem newItem = new SourceAliasPanelDisplayItem();
					
					SourceAliasPanelDisplayItem item = sourceList[AliasID];
					newItem.ItemHandle = item.ItemHandle;
          newItem.ItemSize = item.ItemSize;
          newItem.ItemStatus = (UInt16)E_ListItemStatusStates.CPL_ITEM_MODIFY;
          newItem.NextItemHandle = item.NextItemHandle;
          newItem.SourceAliasID = item.SourceAliasID;
          newItem.Invert = item.Invert;
          
          newItem.SourceAliasColor = color;
          listSub.SetSourceAliasPanelDisplayItem(DID, LID, ListNumber, newItem); 
        }
			}
			catch (Exception ex)
      {
        LogManager.LogException(ex);
      }

	  }
		
	  public void ToggleInvert(Int32 AliasID)
	  {
			try
      {
        if (sourceList.ContainsKey(AliasID))
        {
          SourceAliasPanelDisplayItem newItem = new SourceAliasPanelDisplayItem();
          
          SourceAliasPanelDisplayItem item = sourceList[AliasID];
          newItem.ItemHandle = item.ItemHandle;
          newItem.ItemSize = item.ItemSize;
          newItem.ItemStatus = (UInt16)E_ListItemStatusStates.CPL_ITEM_MODIFY;
          newItem.NextItemHandle = item.NextItemHandle;
          newItem.SourceAliasID = item.SourceAliasID;
          
          newItem.SourceAliasColor = item.SourceAliasColor;
          
          // Flips the stored byte: 0 becomes 1, and any non-zero value, such as 2, becomes 0.
          if (item.Invert != 0)
            newItem.Invert = 0;
          else
            newItem.Invert = 1;
          
          listSub.SetSourceAliasPanelDisplayItem(DID, LID, ListNumber, newItem); 
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }

	  }
	  
	  /// <summary>
	  /// Despite the name, this overload sends value as the invert byte exactly as given rather
	  /// than flipping it.
	  /// </summary>
	  public void ToggleInvert(Int32 AliasID, Byte value)
	  {
			try
      {
        if (sourceList.ContainsKey(AliasID))
        {
          SourceAliasPanelDisplayItem newItem = new SourceAliasPanelDisplayItem();
          
          SourceAliasPanelDisplayItem item = sourceList[AliasID];
          newItem.ItemHandle = item.ItemHandle;
          newItem.ItemSize = item.ItemSize;
          newItem.ItemStatus = (UInt16)E_ListItemStatusStates.CPL_ITEM_MODIFY;
          newItem.NextItemHandle = item.NextItemHandle;
          newItem.SourceAliasID = item.SourceAliasID;
          
          newItem.SourceAliasColor = item.SourceAliasColor;
          
          newItem.Invert = value;
          
          listSub.SetSourceAliasPanelDisplayItem(DID, LID, ListNumber, newItem); 
        }
      }
      catch (Exception ex)
      {
        LogManager.LogException(ex);
      }

	  }
		
	public Byte GetINV(Int32 AliasID)
	{
		// The count check guards only an empty list, which returns 255. A non-empty list without
		// AliasID makes the indexer throw, and nothing here catches it.
		if(sourceList.Count > 0)
		{	
			return this.sourceList[AliasID].Invert;
    }
    return 255;
  }

  public String GetSourceColor(Int32 AliasID)
  {
    // As with GetINV, an empty list gives null, while an unknown ID in a non-empty list throws.
    if (sourceList.Count > 0)
    {
      return this.sourceList[AliasID].SourceAliasColor;
    }
    return null;
  }

  }
}
