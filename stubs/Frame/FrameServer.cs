// Stand-in for the switcher frame (CPL server): a TCP server on 127.0.0.1 that keeps parameter values
// by (PID, DID) and list items by (LID, DID, list number), assigns item handles, records events and file
// operations, and pushes each change to the subscribers of that parameter or list. Values and items are
// opaque to it (tagged bytes, FrameWire.cs); it has no switcher logic.
// As a program: Stubs.exe frame <port> [file], printing a line for each event ("event <eid> <did> <data
// bytes in hex>") and file operation ("file <kind> <file> <arguments>") it receives; the file's lines are
//   value <pid> <did> <type> <text>
//   item <lid> <did> <number> <name>=<type>:<text>[; <name>=<type>:<text> ...]
// (numbers decimal or 0x hex; types bool, byte, sbyte, int16, uint16, int32, uint32, int64, uint64, float,
// double, string, each also as an array "type[]" with comma-separated elements; # starts a comment).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.Frame
{
    /// <summary>An event the frame received.</summary>
    public class FrameEvent
    {
        public int Eid { get; set; }
        public int Did { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>A file operation (Load, LoadReg, Save, SaveReg) the frame received.</summary>
    public class FileOperation
    {
        public string Kind { get; set; }
        public string File { get; set; }
        public long[] Arguments { get; set; }
    }

    public sealed class FrameServer : IDisposable
    {
        // List item statuses on the wire.
        const ushort ItemNew = 1, ItemModify = 2, ItemDelete = 3, ListBegin = 4, ListEnd = 5;

        class Entry
        {
            public uint Handle;
            public byte[] Data;
        }

        class Connection
        {
            public TcpClient Client;
            public Stream Stream;
        }

        readonly TcpListener listener;
        readonly object sync = new object();
        readonly Dictionary<(int Pid, int Did), byte[]> values = new Dictionary<(int, int), byte[]>();
        readonly Dictionary<(int Lid, int Did, int Number), List<Entry>> lists = new Dictionary<(int, int, int), List<Entry>>();
        readonly Dictionary<(int Pid, int Did), List<(Connection, int)>> valueSubscribers = new Dictionary<(int, int), List<(Connection, int)>>();
        readonly Dictionary<(int Lid, int Did, int Number), List<(Connection, int)>> listSubscribers = new Dictionary<(int, int, int), List<(Connection, int)>>();
        readonly List<Connection> connections = new List<Connection>();
        readonly List<FrameEvent> events = new List<FrameEvent>();
        readonly List<FileOperation> files = new List<FileOperation>();
        uint lastHandle;

        /// <summary>Starts listening on 127.0.0.1 at the port (0: a free one, see Port).</summary>
        public FrameServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "frame accept" }.Start();
        }

        public int Port { get; }

        /// <summary>Where a line is printed for each event and file operation received (Run: standard output); null: nowhere.</summary>
        public TextWriter Out { get; set; }

        /// <summary>Events received so far, oldest first.</summary>
        public IList<FrameEvent> Events
        {
            get { lock (sync) return events.ToList(); }
        }

        /// <summary>File operations received so far, oldest first.</summary>
        public IList<FileOperation> FileOperations
        {
            get { lock (sync) return files.ToList(); }
        }

        /// <summary>Runs the stand-in as a program: frame &lt;port&gt; [file].</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[1], out int port))
            {
                Console.Error.WriteLine("usage: Stubs.exe frame <port> [initial-values-file]");
                return 2;
            }
            var frame = new FrameServer(port) { Out = Console.Out };
            if (args.Length > 2)
                frame.Load(args[2]);
            Console.WriteLine("frame stand-in listening on 127.0.0.1:" + frame.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Reads a file of initial values and list items (format at the top of this file).</summary>
        public void Load(string file)
        {
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new[] { ' ', '\t' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "value")
                {
                    SetValue(FrameWire.ParseInt(parts[1]), FrameWire.ParseInt(parts[2]),
                        FrameWire.ParseValue(parts[3], parts.Length > 4 ? parts[4] : ""));
                }
                else if (parts[0] == "item")
                {
                    var fields = new List<(string, object)>();
                    foreach (string field in (parts.Length > 4 ? parts[4] : "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int equals = field.IndexOf('='), colon = field.IndexOf(':', equals + 1);
                        fields.Add((field.Substring(0, equals).Trim(),
                            FrameWire.ParseValue(field.Substring(equals + 1, colon - equals - 1).Trim(), field.Substring(colon + 1))));
                    }
                    AddItem(FrameWire.ParseInt(parts[1]), FrameWire.ParseInt(parts[2]), FrameWire.ParseInt(parts[3]), fields.ToArray());
                }
                else
                    throw new FormatException("unknown line in " + file + ": " + line);
            }
        }

        /// <summary>Sets a parameter as the frame would, and pushes it to its subscribers.</summary>
        public void SetValue(int pid, int did, object value)
        {
            lock (sync)
                StoreValue(pid, did, FrameWire.EncodeValue(value));
        }

        /// <summary>The value held for a parameter, or null.</summary>
        public object GetValue(int pid, int did)
        {
            lock (sync)
                return values.TryGetValue((pid, did), out byte[] data) ? FrameWire.DecodeValue(data) : null;
        }

        /// <summary>Adds a list item as the frame would, pushes it to the list's subscribers, and returns its handle.</summary>
        public uint AddItem(int lid, int did, int number, params (string Name, object Value)[] fields)
        {
            lock (sync)
                return ChangeList((lid, did, number), ItemNew, 0, FrameWire.EncodeItem(fields));
        }

        public void Dispose()
        {
            listener.Stop();
            lock (sync)
            {
                foreach (Connection connection in connections.ToList())
                    Drop(connection);
            }
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                var connection = new Connection { Client = client, Stream = client.GetStream() };
                lock (sync)
                    connections.Add(connection);
                new Thread(() => Serve(connection)) { IsBackground = true, Name = "frame connection" }.Start();
            }
        }

        void Serve(Connection connection)
        {
            var reader = new BinaryReader(connection.Stream);
            try
            {
                while (true)
                {
                    byte[] body = FrameWire.ReadMessage(reader);
                    lock (sync)
                        Handle(connection, new BinaryReader(new MemoryStream(body)));
                }
            }
            catch (Exception)
            {
                // the client went away (or sent what this frame can't read): forget it
            }
            lock (sync)
                Drop(connection);
        }

        void Handle(Connection connection, BinaryReader message)
        {
            switch ((FrameOp)message.ReadByte())
            {
                case FrameOp.Set:
                {
                    int pid = message.ReadInt32(), did = message.ReadInt32();
                    StoreValue(pid, did, FrameWire.Rest(message));
                    break;
                }
                case FrameOp.Get:
                {
                    int request = message.ReadInt32(), pid = message.ReadInt32(), did = message.ReadInt32();
                    bool found = values.TryGetValue((pid, did), out byte[] data);
                    Send(connection, FrameWire.Message(FrameOp.Reply, w =>
                    {
                        w.Write(request);
                        w.Write(found);
                        if (found)
                            w.Write(data);
                    }));
                    break;
                }
                case FrameOp.Subscribe:
                {
                    int subscription = message.ReadInt32(), pid = message.ReadInt32(), did = message.ReadInt32();
                    AddSubscriber(valueSubscribers, (pid, did), (connection, subscription));
                    if (values.TryGetValue((pid, did), out byte[] data))
                        SendValue((connection, subscription), pid, did, data);
                    break;
                }
                case FrameOp.Unsubscribe:
                {
                    int subscription = message.ReadInt32();
                    RemoveSubscribers(s => s.Item1 == connection && s.Item2 == subscription);
                    break;
                }
                case FrameOp.ListSubscribe:
                {
                    int subscription = message.ReadInt32();
                    var key = (message.ReadInt32(), message.ReadInt32(), message.ReadInt32());
                    AddSubscriber(listSubscribers, key, (connection, subscription));
                    SendItem((connection, subscription), key.Item1, ListBegin, 0, 0, new byte[0]);
                    List<Entry> items = Items(key);
                    for (int i = 0; i < items.Count; i++)
                        SendItem((connection, subscription), key.Item1, ItemNew, items[i].Handle,
                            i + 1 < items.Count ? items[i + 1].Handle : 0, items[i].Data);
                    SendItem((connection, subscription), key.Item1, ListEnd, 0, 0, new byte[0]);
                    break;
                }
                case FrameOp.ListSet:
                {
                    var key = (message.ReadInt32(), message.ReadInt32(), message.ReadInt32());
                    ushort status = message.ReadUInt16();
                    uint handle = message.ReadUInt32();
                    ChangeList(key, status, handle, FrameWire.Rest(message));
                    break;
                }
                case FrameOp.Event:
                {
                    int eid = message.ReadInt32(), did = message.ReadInt32();
                    events.Add(new FrameEvent { Eid = eid, Did = did, Data = FrameWire.Rest(message) });
                    Out?.WriteLine("event {0} 0x{1:X8} {2}", eid, did, BitConverter.ToString(events[events.Count - 1].Data).Replace("-", ""));
                    break;
                }
                case FrameOp.File:
                {
                    var operation = new FileOperation { Kind = message.ReadString(), File = message.ReadString() };
                    operation.Arguments = new long[message.ReadInt32()];
                    for (int i = 0; i < operation.Arguments.Length; i++)
                        operation.Arguments[i] = message.ReadInt64();
                    files.Add(operation);
                    Out?.WriteLine(string.Join(" ", new[] { "file", operation.Kind, operation.File }.Concat(operation.Arguments.Select(a => a.ToString()))));
                    break;
                }
            }
        }

        void StoreValue(int pid, int did, byte[] data)
        {
            values[(pid, did)] = data;
            if (valueSubscribers.TryGetValue((pid, did), out var subscribers))
                foreach (var subscriber in subscribers.ToList())
                    SendValue(subscriber, pid, did, data);
        }

        /// <summary>
        /// Adds (handle 0, the frame assigns one), modifies or deletes an item, then sends the change and
        /// the end of the list to every subscriber of the list. Returns the item's handle (0 when the
        /// item to modify or delete isn't there, which changes nothing).
        /// </summary>
        uint ChangeList((int Lid, int Did, int Number) key, ushort status, uint handle, byte[] data)
        {
            List<Entry> items = Items(key);
            int index;
            if (status == ItemNew)
            {
                items.Add(new Entry { Handle = ++lastHandle, Data = data });
                index = items.Count - 1;
            }
            else if (status == ItemModify || status == ItemDelete)
            {
                index = items.FindIndex(e => e.Handle == handle);
                if (index < 0)
                    return 0;
                if (status == ItemModify)
                    items[index].Data = data;
            }
            else
                return 0;
            Entry entry = items[index];
            uint next = index + 1 < items.Count ? items[index + 1].Handle : 0;
            if (status == ItemDelete)
                items.RemoveAt(index);
            if (listSubscribers.TryGetValue(key, out var subscribers))
            {
                foreach (var subscriber in subscribers.ToList())
                {
                    SendItem(subscriber, key.Lid, status, entry.Handle, next, entry.Data);
                    SendItem(subscriber, key.Lid, ListEnd, 0, 0, new byte[0]);
                }
            }
            return entry.Handle;
        }

        List<Entry> Items((int, int, int) key)
        {
            if (!lists.TryGetValue(key, out List<Entry> items))
                lists[key] = items = new List<Entry>();
            return items;
        }

        static void AddSubscriber<TKey>(Dictionary<TKey, List<(Connection, int)>> table, TKey key, (Connection, int) subscriber)
        {
            if (!table.TryGetValue(key, out var subscribers))
                table[key] = subscribers = new List<(Connection, int)>();
            if (!subscribers.Contains(subscriber))
                subscribers.Add(subscriber);
        }

        void RemoveSubscribers(Predicate<(Connection, int)> match)
        {
            foreach (var subscribers in valueSubscribers.Values.Concat(listSubscribers.Values))
                subscribers.RemoveAll(match);
        }

        void SendValue((Connection, int) subscriber, int pid, int did, byte[] data)
        {
            Send(subscriber.Item1, FrameWire.Message(FrameOp.Value, w =>
            {
                w.Write(subscriber.Item2);
                w.Write(pid);
                w.Write(did);
                w.Write(data);
            }));
        }

        void SendItem((Connection, int) subscriber, int lid, ushort status, uint handle, uint next, byte[] data)
        {
            Send(subscriber.Item1, FrameWire.Message(FrameOp.ListItem, w =>
            {
                w.Write(subscriber.Item2);
                w.Write(lid);
                w.Write(status);
                w.Write(handle);
                w.Write(next);
                w.Write(data);
            }));
        }

        /// <summary>Writes a message (under the frame's lock, so messages keep their order); a dead client is dropped.</summary>
        void Send(Connection connection, byte[] message)
        {
            try
            {
                connection.Stream.Write(message, 0, message.Length);
            }
            catch (Exception)
            {
                Drop(connection);
            }
        }

        void Drop(Connection connection)
        {
            if (!connections.Remove(connection))
                return;
            RemoveSubscribers(s => s.Item1 == connection);
            connection.Client.Close();
        }
    }
}
