/*
 * Creates the list subscription on a separate thread and waits for it, and gives subclasses a data
 * lock for guarding items updated from subscription events. The caller blocks on Join, so
 * construction stays synchronous, and an exception during creation leaves the subscription null
 * instead of propagating.
 */
using System;
using System.Threading;
using CplClient;
using Devices.Shared;

namespace Devices.CplList
{
   public abstract class AsynchronousListBase<T> : ListBase<T>
   {
      #region Constructors

      public AsynchronousListBase(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag)
         :base( lid, did, listNumber, flag )
      {
         // The ListBase constructor calls CreateListSubscription before this line runs, so
         // DataLock is still null inside that override and must not be used there.
         DataLock = new AutoResetEventLock();
      }

      #endregion

      #region Methods

      protected override CPLListSubscription CreateListSubscription()
      {
         // Binds the base implementation explicitly so the worker thread runs it rather than this
         // override, which would recurse.
         Func<CPLListSubscription> createDelegate = base.CreateListSubscription;

         CplClient.CPLListSubscription subscription=null;
         Thread t = new Thread(()=>
                                    {
                                       try
                                       {
                                          subscription = createDelegate();
                                       }
                                       catch (Exception)
                                       {
                                          subscription = null;
                                       }
                                    });
         t.Start();
         // Join returns only after the thread has finished, so the captured subscription is
         // assigned before it is returned.
         t.Join();
         return subscription;
      }

      #endregion

      #region Fields and Properties

      public IDataLock DataLock { get; private set; }

      #endregion
   }
}
