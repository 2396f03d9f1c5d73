using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CplClient;
using Devices;
using Xunit;

namespace Tests.Devices
{
    public class ScratchWalk : IDisposable
    {
        FrameRig rig;
        public void Dispose() => rig.Dispose();
        HashSet<object> seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
        Dictionary<string,int> errors = new Dictionary<string,int>();
        int props;

        void Walk(object o, string path, int depth)
        {
            if (o == null || depth > 6 || o is string || o.GetType().IsPrimitive || o.GetType().IsEnum || !seen.Add(o)) return;
            var t = o.GetType();
            if (!(t.Namespace ?? "").StartsWith("Devices") && !(o is IEnumerable)) return;
            if (o is IEnumerable en && !(o is IProperty))
            {
                int i = 0;
                try { foreach (var x in en.Cast<object>().ToList()) { if (i++ > 3) break; Walk(x, path + "[" + i + "]", depth + 1); } } catch (Exception e) { Note(path + "[]", e); }
                if (!(t.Namespace ?? "").StartsWith("Devices")) return;
            }
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0) continue;
                if (p.DeclaringType == typeof(Frame) && (p.Name == "Instance")) continue;
                object v;
                try { v = p.GetValue(o); props++; } catch (TargetInvocationException e) { Note(t.Name + "." + p.Name, e.InnerException); continue; } catch (Exception e) { Note(t.Name + "." + p.Name, e); continue; }
                if (v is IProperty) continue;
                Walk(v, path + "." + p.Name, depth + 1);
            }
        }
        void Note(string where, Exception e)
        {
            string k = where + ": " + e.GetType().Name + " " + e.Message + " @ " + (e.StackTrace ?? "").Split('\n').FirstOrDefault();
            errors[k] = errors.TryGetValue(k, out int n) ? n + 1 : 1;
        }

        [Theory]
        [InlineData(-1)]
        [InlineData((int)E_SystemModel.ElNino26)]
        [InlineData((int)E_SystemModel.TVEPS3G)]
        public void WalkAll(int model)
        {
            rig = new FrameRig();
            Frame frame = rig.Initialize();
            if (model >= 0)
            {
                var old = frame.ME[0];
                rig.Server.SetValue((int)SystemSwitcher_GlobalProperties.SystemModel, (int)frame.SystemSwitcher_Global.DID, model);
                FrameRig.WaitFor(() => frame.SystemModel == (E_SystemModel)model && frame.ME[0] != old, "model");
            }
            System.Threading.Thread.Sleep(500);
            Walk(frame, "Frame", 0);
            System.Threading.Thread.Sleep(1000);
            Console.WriteLine("MODEL " + model + " props " + props + " objects " + seen.Count);
            foreach (var kv in errors.OrderBy(k => k.Key)) Console.WriteLine("ERR " + kv.Value + " " + kv.Key);
        }
    }
    class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
        public new bool Equals(object a, object b) => ReferenceEquals(a, b);
        public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
    }
}
