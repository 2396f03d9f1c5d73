/*
 * Keeps a process-wide stack of cleanup handlers and runs them when the application domain unloads
 * or the process exits. The static constructor creates the lock and then the single instance,
 * whose constructor hooks SingletonDomainUnload to both AppDomain events. AddHandler pushes
 * handlers under the lock, and the unload handler walks the stack under the same lock, so the most
 * recently added handler runs first.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Policy;
using System.Threading;

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer;

        /// <summary>
        /// Guards the stack in both AddHandler and SingletonDomainUnload; the static constructor
        /// assigns it before the instance exists.
        /// </summary>
        private static object @lock;

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler unload = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += unload;
            AppDomain.CurrentDomain.ProcessExit += unload;
        }

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockWasTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Enter sets lockWasTaken only once the monitor is held, so the finally block
                // releases only a lock that was actually acquired.
                System.Threading.Monitor.Enter(@lock, ref lockWasTaken);
                // Prepares the handler for a constrained execution region when it is registered,
                // rather than on the unload path.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockWasTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockWasTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockWasTaken);
                // Stack enumeration yields the last pushed handler first. A handler that throws
                // stops the remaining ones, but the finally blocks still dispose the enumerator
                // and release the lock.
                var enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    var disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockWasTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new Object();
            _ModuleUninitializer = new ModuleUninitializer();
        }
    }
}
