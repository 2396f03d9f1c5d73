using System;
using System.IO;
using System.Threading;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// What a parameter or list subscription keeps at its client: its id, the SynchronizationContext
    /// current at creation (deliveries are posted there), and whether it is live. Subscribe, Unsubscribe
    /// and the delivery check are the same for both kinds. Unsubscribe retires the id and a later
    /// Subscribe asks under a new one, so what the frame still sends for a dropped request (a list's
    /// end without its begin, say) never reaches the new one.
    /// </summary>
    internal sealed class SubscriptionSlot
    {
        readonly CPLClient client;
        readonly object owner;
        readonly SynchronizationContext context = SynchronizationContext.Current;
        volatile int id;
        readonly object sync = new object();
        volatile bool subscribed;

        internal SubscriptionSlot(CPLClient client, object owner)
        {
            this.client = client;
            this.owner = owner;
            id = client.NextId();
        }

        /// <summary>Registers the owner for the frame's pushes and sends the request: the op, this id, then the fields.</summary>
        internal void Subscribe(CplOp op, Action<BinaryWriter> fields)
        {
            lock (sync)
            {
                subscribed = true;
                client.Register(id, owner);
            }
            client.Send(CplWire.Message(op, w =>
            {
                w.Write(id);
                fields(w);
            }));
        }

        /// <summary>Drops everything of this subscription; nothing more is delivered. Can be repeated, from any thread.</summary>
        internal void Unsubscribe()
        {
            int dropped;
            lock (sync)
            {
                if (!subscribed)
                    return;
                subscribed = false;
                client.Unregister(id);
                dropped = id;
                id = client.NextId();
            }
            client.Send(CplWire.Message(CplOp.Unsubscribe, w => w.Write(dropped)));
        }

        /// <summary>Posts a delivery of a message sent to the id to the context; it runs only while that id is still the live one.</summary>
        internal void Post(int messageId, Action delivery)
        {
            client.Post(context, () =>
            {
                if (subscribed && id == messageId)
                    delivery();
            });
        }
    }
}
