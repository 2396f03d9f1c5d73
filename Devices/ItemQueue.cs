/*
 * A lock-guarded first-in, first-out queue that raises AddItem after each enqueue, so a consumer
 * thread can sleep until work arrives and then take items one at a time with GetFirstItem. Add,
 * GetFirstItem, Contains and Clear share one lock, so their queue operations never overlap.
 */
using System.Collections.Generic;
using System;

namespace Devices
    {
    public class ItemQueue<T>
        {
        protected Queue<T> itemQueue = new Queue<T>();

        protected object objLock = new object();

        public delegate void ItemQueueEventHandler(object sender, EventArgs e);

        public event ItemQueueEventHandler AddItem;

        public void Add(T item)
            {
            lock (objLock)
                {
                this.itemQueue.Enqueue(item);

                // The handler runs on the adding thread while the lock is still held, so other
                // threads using this queue block until it returns.
                if (this.AddItem != null)
                    {
                    this.AddItem(this, new EventArgs());
                    }
                }
            }

        public virtual bool GetFirstItem(out T item)
            {
            lock (objLock)
                {
                if (this.itemQueue.Count > 0)
                    {
                    item = this.itemQueue.Dequeue();
                    return true;
                    }

                // An empty queue gives false, with item set to default(T), for example null for a
                // class type.
                item = default(T);

                return false;
                }
            }

        public int Count
            {
            get
                {
                return this.itemQueue.Count;
                }
            }

        public virtual bool Contains(T item)
            {
            lock (objLock)
                {
                if (this.itemQueue.Contains(item))
                    {
                    return true;
                    }

                return false;
                }
            }

        public void Clear()
            {
            lock (objLock)
                {
                if (this.itemQueue.Count > 0)
                    {
                    this.itemQueue.Clear();
                    }
                }
            }
        }

    }
