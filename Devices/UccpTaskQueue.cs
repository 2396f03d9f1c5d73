/*
 * Holds pending UCPP tasks in first-in, first-out order for the pump. Duplicates are collapsed, so
 * a repeated request moves to the back instead of running twice.
 */
using SwitcherMenuShared.Threading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Devices
{
    public class UccpTaskQueue : IMessageQueue<UcppTask>
    {
        private List<UcppTask> queue = new List<UcppTask>();

        public void Add(UcppTask message)
        {
            lock (queue)
            {
                // Contains matches with Equals (type and SID for subscribe tasks), and RemoveAll
                // matches by reference. The factory reuses one instance per SID, so the queued
                // copy is removed and added again at the end.
                if (queue.Contains(message))
                {
                    queue.RemoveAll(i => i == message);
                }

                queue.Add(message);

                if (AddMessage != null)
                {
                    AddMessage(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler AddMessage;

        public bool TryGetNextMessage(out UcppTask message)
        {
            bool result = false;
            message = null;

            lock (queue)
            {
                if (queue.Count > 0)
                {
                    message = queue[0];
                    queue.RemoveAt(0);
                    result = true;
                }
            }
            return result;
        }
    }
}
