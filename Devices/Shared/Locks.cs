/*
 * Implements IDataLock with an AutoResetEvent that starts signaled. AcquireLock returns a
 * WaitHandleLockDisposer whose constructor blocks in WaitOne until the event is free; disposing it
 * calls Set, which lets the next waiter in. Hold the lock in a using block.
 */
using System;
using System.Threading;

namespace Devices.Shared
{
    public class AutoResetEventLock : IDataLock
    {
         private AutoResetEvent autoResetEvent = new AutoResetEvent(true);

         public IDisposable AcquireLock()
         {
             return new WaitHandleLockDisposer(autoResetEvent);
         }
    }

    public class WaitHandleLockDisposer : IDisposable
    {
        private EventWaitHandle waitHandle;
        public WaitHandleLockDisposer(EventWaitHandle waitHandle)
        {
            this.waitHandle = waitHandle;
            waitHandle.WaitOne();
        }

        ~WaitHandleLockDisposer()
        { 
            Dispose(false); 
        }

        protected virtual void Dispose(bool managed)
        {
            // Set is reached either from Dispose or, for a disposer that is never disposed, from
            // the finalizer. Until one of them runs, other callers stay blocked.
            this.waitHandle.Set();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
