/*
 * Base for the device lists. It stores a list's identity (LID, DID, list number, flags), creates
 * the subscription during construction, and offers Subscribe and Unsubscribe that drive it.
 * Subclasses supply Clear and ItemList, fill their items from the subscription's events, and call
 * OnListReady when a list is complete. Exceptions in the constructor and in these methods are
 * logged and rethrown.
 */
using System;
using CplClient;
using LogNut;

namespace Devices.CplList
{
   public abstract class ListBase<T>: IItemList<T>, IItemList
   {
      #region Fields and Properties

      protected readonly CPLListSubscription listSub;

      public event EventHandler ListReady;

      public E_DID DID { get; protected set; }

      public E_LID LID { get; private set; }

      public ushort ListNumber { get; private set; }

      public E_SubscribeFlags Flags  { get; private set; }

      public IPIDSubscriber PIDSubscriber { get; protected set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Uses list number 1 when none is given.
      /// </summary>
      public ListBase(E_LID lid, E_DID did, E_SubscribeFlags flag ) 
         : this(lid, did, 1, flag )
      {      
      }

      public ListBase(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag )
      {
         try
         {
            ListNumber = listNumber;

            DID = did;
            LID = lid;
            Flags = flag;
            // CreateListSubscription is virtual and runs from this constructor, so an override
            // executes before the derived constructor body. The identity properties are already
            // set at that point.
            listSub = CreateListSubscription();
         }
         catch(Exception e)
         {
            LogManager.LogException(e);
            throw;
         }
      }

      #endregion

      #region Methods

      protected abstract void Clear();

      protected virtual CPLListSubscription CreateListSubscription()
      {
         return CPLClient.The.CreateListSubscription();
      }

      protected virtual void OnListReady()
      {
         try
         {
            // Copies the handler to a local first, so a handler removed after the null check is
            // not invoked as null.
            var listReady = ListReady;
            if (listReady != null)
               listReady(this, EventArgs.Empty);
         }
         catch (Exception e)
         {
            LogManager.LogException(e);
            throw;
         }
      }

      public void Subscribe()
      {
         try
         {
            // Subscribes the PIDs before the list. Unsubscribe releases them in the same order,
            // PIDs first.
            if (PIDSubscriber != null) PIDSubscriber.SubscribePIDs();

            listSub.Subscribe (LID, ListNumber, DID, Flags);
         }
         catch (Exception e)
         {
            LogManager.LogException(e);
            throw;
         }
      }

      public void Unsubscribe()
      {
         try
         {
            if (PIDSubscriber != null) PIDSubscriber.UnsubscribePIDs();

            // Empties the local items before dropping the subscription, so no stale entries remain
            // after unsubscribing.
            Clear();
            listSub.Unsubscribe();
         }
         catch (Exception e)
         {
            LogManager.LogException(e);
            throw;
         }
      }

      #endregion

      #region IItemList<T> impl

      public abstract System.Collections.Generic.IEnumerable<T> ItemList { get; }

      /// <summary>
      /// The non-generic interface returns the same enumerable as the typed property.
      /// </summary>
      object IItemList.ItemList
      {
         get { return this.ItemList; }
      }

      #endregion
   }
}
