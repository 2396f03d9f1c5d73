using System.Reflection;
using Devices;
using Devices.CplParameters;

namespace Tests
{
    /// <summary>
    /// Forgets the process-wide model, as a new process starts without it: Frame.Instance and the pools of
    /// device states and properties. Their subscriptions were made on the connection that Close ended,
    /// so a new Initialize must not take them up again.
    /// </summary>
    static class ModelReset
    {
        public static void Forget()
        {
            const BindingFlags privateStatic = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(Frame).GetField("_instance", privateStatic).SetValue(null, null);
            typeof(CplPidManager).GetField("instance", privateStatic).SetValue(null, null);
        }
    }
}
