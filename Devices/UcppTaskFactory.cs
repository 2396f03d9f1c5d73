/*
 * Creates tasks bound to one connection provider. It reuses a single reliable-mode task and one
 * subscribe and one unsubscribe task per SID, so the queue recognizes repeats and keeps one copy
 * of each.
 */
using System.Collections.Generic;

namespace Devices
{
    public class UcppTaskFactory
    {
        private IUCPPConnectionProvider connectionProvider;
        private UcppSetReliableMode ucppSetReliableModeTask = null;
        private Dictionary<string, UcppSubscribe> subscribeTasks = new Dictionary<string, UcppSubscribe>();
        private Dictionary<string, UcppUnsubscribe> unsubscribeTasks = new Dictionary<string, UcppUnsubscribe>();

        public UcppTaskFactory(IUCPPConnectionProvider connectionProvider)
        {
            this.connectionProvider = connectionProvider;
        }

        /// <summary>
        /// Repeated SetMode calls enqueue this same instance, which the queue moves to the back
        /// instead of duplicating.
        /// </summary>
        public UcppTask GetUcppSetReliableModeTask()
        {
            if (ucppSetReliableModeTask == null)
            {
                ucppSetReliableModeTask = new UcppSetReliableMode() { ConnectionProvider = connectionProvider };
            }

            return ucppSetReliableModeTask;
        }

        /// <summary>
        /// Keyed by SID: a second call with the same sid returns the cached task without creating a
        /// new one.
        /// </summary>
        public UcppTask GetUcppSubscribeTask(string sid)
        {
            UcppSubscribe subscribeTask;
            if (!subscribeTasks.TryGetValue(sid, out subscribeTask))
            {
                subscribeTask = new UcppSubscribe() 
                { 
                    ConnectionProvider = connectionProvider, 
                    SID = sid 
                };

                subscribeTasks.Add(sid, subscribeTask);
            }

            return subscribeTask;
        }

        public UcppTask GetUcppUnsubscribeTask(string sid)
        {
            UcppUnsubscribe unsubscribeTask;
            if (!unsubscribeTasks.TryGetValue(sid, out unsubscribeTask))
            {
                unsubscribeTask = new UcppUnsubscribe() 
                { 
                    ConnectionProvider = connectionProvider, 
                    SID = sid 
                };

                unsubscribeTasks.Add(sid, unsubscribeTask);
            }

            return unsubscribeTask;
        }

        /// <summary>
        /// Builds a new instance on every call, so function calls are never merged: two identical
        /// calls both run, in order.
        /// </summary>
        public UcppTask GetUcppCallFunctionIdTask(string fid, UcppDotNet.ParameterListDotNet paramList)
        {
            return new UcppCallFunctionId() 
            {
                ConnectionProvider = connectionProvider,
                FID = fid,
                ParamList = paramList
            };
        }
    }
}
