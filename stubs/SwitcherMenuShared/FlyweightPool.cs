// Stand-in for the outside library SwitcherMenuShared: the flyweight pool, only the members this project calls.
using System.Collections.Generic;

namespace SwitcherMenuShared.DataStructures
{
    /// <summary>
    /// Hands out one shared value per key: the first Find of a key creates the value with Create,
    /// later Finds of an equal key return that same value. Safe to use from several threads.
    /// </summary>
    public abstract class FlyweightPool<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> pool = new Dictionary<TKey, TValue>();

        /// <summary>Makes the value for a key that is not in the pool yet.</summary>
        protected abstract TValue Create(TKey key);

        public TValue Find(TKey key)
        {
            lock (pool)
            {
                TValue value;
                if (!pool.TryGetValue(key, out value))
                {
                    value = Create(key);
                    pool.Add(key, value);
                }
                return value;
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (pool)
            {
                return pool.ContainsKey(key);
            }
        }
    }
}
