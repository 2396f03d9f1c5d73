/*
 * Holds the items in an ObservableCollection, so bound views are notified of additions and
 * removals. Clear empties that collection, and ItemList returns the collection itself.
 */
using System.Collections.ObjectModel;
using CplClient;

namespace Devices.CplList
{
   public abstract class ObservableListBase<T>: ListBase<T>
   {
      /// <summary>
      /// Derived lists add, modify and remove entries on this collection directly.
      /// </summary>
      protected ObservableCollection<T> itemList = new ObservableCollection<T>();

      #region Constructors

      public ObservableListBase(E_LID lid, E_DID did, E_SubscribeFlags flag)
         : base(lid, did, flag)
      {
      }

      public ObservableListBase(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag)
         : base(lid, did, listNumber, flag)
      {
      }




      #endregion

      #region Methods

      protected override void Clear()
      {
         itemList.Clear();
      }

      #endregion

      #region IItemList<T> impl

      public override System.Collections.Generic.IEnumerable<T> ItemList
      {
         get { return this.itemList; }
      }

      #endregion
   }
}
