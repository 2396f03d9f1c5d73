using System;
using System.Collections.Generic;
using CplClient;
using LogNut;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// Subscriptions to parameters of the frame. Each Subscribe asks the frame for the parameter's
    /// value and its later changes; each arrives as Receive, after the calling method has returned, in
    /// order, posted to the SynchronizationContext current at creation (or on the client's delivery
    /// thread when there was none).
    /// </summary>
    public class CPLSubscription : IDisposable
    {
        public delegate void ReceiveEventHandler(object sender, EventNameEventArgs e);

        public event ReceiveEventHandler Receive;

        /// <summary>
        /// Parameters whose readers unbox a unit type. The frame holds them as floats; Percent travels
        /// divided by 100 (CPLHelper.SetProperty), so it is multiplied back here.
        /// </summary>
        static readonly Dictionary<E_PID, Func<float, object>> UnitValues = new Dictionary<E_PID, Func<float, object>>
        {
            { E_PID.kTransProgress, v => new Percent(v * 100) },
            { (E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ButtonDisplayIntensity, v => new Percent(v * 100) },
        };

        readonly SubscriptionSlot slot;

        internal CPLSubscription(CPLClient client)
        {
            slot = new SubscriptionSlot(client, this);
        }

        /// <summary>Asks the frame for the parameter's value and its later changes (the flags are not used).</summary>
        public void Subscribe(E_PID PID, E_DID DID, E_SubscribeFlags flags)
        {
            slot.Subscribe(CplOp.Subscribe, w =>
            {
                w.Write((int)PID);
                w.Write((int)DID);
            });
        }

        /// <summary>Drops every parameter of this subscription; nothing more is delivered. Can be repeated, from any thread.</summary>
        public void Unsubscribe()
        {
            slot.Unsubscribe();
        }

        public void Destroy()
        {
            Unsubscribe();
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        /// <summary>A value pushed by the frame (on the reader thread): delivered later, never null.</summary>
        internal void Deliver(int id, E_PID pid, E_DID did, object value)
        {
            if (value == null)
                return;
            if (value is float f && UnitValues.TryGetValue(pid, out Func<float, object> unit))
                value = unit(f);
            var args = new EventNameEventArgs { PID = pid, DID = did, Value = value };
            slot.Post(id, () =>
            {
                ReceiveEventHandler handlers = Receive;
                if (handlers == null)
                    return;
                foreach (ReceiveEventHandler handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler(this, args);
                    }
                    catch (Exception ex)
                    {
                        LogManager.LogException("in CPLSubscription.Receive, PID=" + pid + ", DID=" + did, ex);
                    }
                }
            });
        }
    }
}
