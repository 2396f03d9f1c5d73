using System;
using System.Threading;
using System.Windows.Threading;
using CplClient;
using LogNut;

namespace Devices.CplList
{
   /// <summary>
   /// Ties the list to the dispatcher of the thread that built it, because the ObservableCollection
   /// may only be changed on that thread while it is bound.
   /// </summary>
   public abstract class DispatcherListBase<T> : ObservableListBase<T>, IDispatcherObject
   {
      #region Constructors

      public DispatcherListBase(E_LID lid, E_DID did, E_SubscribeFlags flag)
         : base(lid, did, flag)
      {
         AssignDispatcher();
      }

      public DispatcherListBase(E_LID lid, E_DID did, ushort listNumber, E_SubscribeFlags flag)
         : base(lid, did, listNumber, flag)
      {
         AssignDispatcher();
      }

      #endregion

      #region Fields and Properties

      public Dispatcher Dispatcher { get; private set; }

      #endregion

      #region Methods

      private void AssignDispatcher()
      {
         // CurrentDispatcher makes a dispatcher for any thread that has none, so this must be
         // created on the UI thread to bind to the right one.
         Dispatcher = Dispatcher.CurrentDispatcher;
         if (Dispatcher == null)
            throw new InvalidOperationException("An instance of DispatcherListBase needs to be created on the main UI thread.");
      }

      protected override void Clear()
      {
         // On the list's own thread it clears at once; from another thread it waits until the
         // dispatcher has run the clear (a BeginInvoke and a wait: Mono has no synchronous
         // Invoke from another thread). Either way the collection is empty when Clear returns.
         if (Dispatcher.CheckAccess())
            base.Clear();
         else
            using (var cleared = new ManualResetEventSlim())
            {
               Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => { try { base.Clear(); } finally { cleared.Set(); } }));
               cleared.Wait();
            }
      }

      #endregion
   }
}
