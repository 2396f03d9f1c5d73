using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Devices;
using Devices.CplParameters;
using Stubs.Frame;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The frame stand-in on a free loopback port and Frame.Instance joined to it, as the program joins them.
    /// Deliveries run on the client's own thread (no synchronization context).
    /// </summary>
    public sealed class FrameRig : IDisposable
    {
        public FrameServer Server { get; } = new FrameServer(0);

        /// <summary>
        /// Starts the stand-in; call Seed on it first where the model needs values at start. The model
        /// starts anew, as in a new process: Frame.Instance and the pooled device states (whose
        /// subscriptions an earlier Close ended) are made again on first use.
        /// </summary>
        public FrameRig(Action<FrameServer> seed = null)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            typeof(Frame).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(CplPidManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            seed?.Invoke(Server);
        }

        public Frame Initialize()
        {
            Frame.Instance.Initialize("127.0.0.1", Server.Port);
            return Frame.Instance;
        }

        /// <summary>Joins as the soft panel does: InitializeForKSP, which also starts Frame.KSPCplManager.</summary>
        public Frame InitializeForKSP()
        {
            Frame.Instance.InitializeForKSP("127.0.0.1", Server.Port, 0);
            return Frame.Instance;
        }

        /// <summary>Waits up to 5 s for a condition that a delivery makes true.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Frame.Instance.Close();
            Server.Dispose();
        }
    }
}
