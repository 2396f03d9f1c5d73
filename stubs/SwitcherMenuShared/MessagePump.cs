// Stand-in for the outside library SwitcherMenuShared: the message pump, only the members this project calls.
using System;
using System.Threading;
using LogNut;

namespace SwitcherMenuShared.Threading
{
    /// <summary>
    /// Runs ProcessMessage for every message of its queue, in queue order, on its own background
    /// thread, which starts with the pump. An exception from ProcessMessage is logged and the pump
    /// goes on with the next message. Dispose stops the thread once the message in hand is done.
    /// </summary>
    public abstract class MessagePump<TMessage, TQueue> : IDisposable
        where TQueue : IMessageQueue<TMessage>
    {
        private readonly AutoResetEvent messageAdded = new AutoResetEvent(false);
        private volatile bool disposed;

        protected MessagePump(TQueue messageQueue)
        {
            MessageQueue = messageQueue;
            MessageQueue.AddMessage += (sender, e) => messageAdded.Set();

            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = GetType().Name;
            thread.Start();
        }

        public TQueue MessageQueue { get; private set; }

        public abstract void ProcessMessage(TMessage message);

        public void Dispose()
        {
            disposed = true;
            messageAdded.Set();
        }

        private void Run()
        {
            while (!disposed)
            {
                TMessage message;
                while (!disposed && MessageQueue.TryGetNextMessage(out message))
                {
                    try
                    {
                        ProcessMessage(message);
                    }
                    catch (Exception e)
                    {
                        LogManager.LogException(e);
                    }
                }
                messageAdded.WaitOne();
            }
        }
    }
}
