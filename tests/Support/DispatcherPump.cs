using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the dispatcher of the calling thread, to which DispatcherListBase lists made on it post their
    /// work, until a condition holds (up to 5 s).
    /// </summary>
    static class DispatcherPump
    {
        public static void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
                var frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
                Thread.Sleep(10);
            }
        }
    }
}
