// Stand-in for the outside library SwitcherMenuShared: the message queue interface, only the members this project calls.
using System;

namespace SwitcherMenuShared.Threading
{
    /// <summary>
    /// A queue whose owner is told when a message has been added.
    /// </summary>
    public interface IMessageQueue<TMessage>
    {
        event EventHandler AddMessage;

        /// <summary>Takes the next message; false when the queue is empty.</summary>
        bool TryGetNextMessage(out TMessage message);
    }
}
