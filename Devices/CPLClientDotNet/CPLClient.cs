using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CplClient;
using LogNut;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// A client of the frame's control protocol over TCP (wire format in CplWire.cs). It writes commands,
    /// keeps the live subscriptions by id, and reads the frame's answers and pushes on its own thread,
    /// handing each delivery to the subscription's SynchronizationContext (or to its delivery thread).
    /// </summary>
    public class CPLClient : IDisposable
    {
        /// <summary>How long Connect and a Get wait for the frame.</summary>
        const int TimeoutMs = 5000;

        /// <summary>One open link: a late reader of an old link must not touch the new one.</summary>
        class Link
        {
            public TcpClient Tcp;
            public Stream Stream;
        }

        /// <summary>A Get waiting for the frame's reply.</summary>
        class Request
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public bool Found;
            public object Value;
        }

        readonly string name;
        readonly object sync = new object();
        readonly object writeSync = new object();
        readonly Dictionary<int, object> subscriptions = new Dictionary<int, object>();
        readonly Dictionary<int, Request> requests = new Dictionary<int, Request>();
        readonly BlockingCollection<Action> deliveries = new BlockingCollection<Action>();
        Thread deliveryThread;
        Link link;
        int lastId;

        public CPLClient(string name)
        {
            this.name = name;
            Command = new CPLCommand(this);
        }

        /// <summary>The command interface (Set, Get, events) of this client.</summary>
        public CPLCommand Command { get; }

        public CPLSubscription CreateSubscription()
        {
            return new CPLSubscription(this);
        }

        public CPLListSubscription CreateListSubscription()
        {
            return new CPLListSubscription(this);
        }

        /// <summary>Opens a connection to the frame; false, without throwing, when it can't.</summary>
        public bool Connect(string address, int port)
        {
            return Connect(address, port, 0);
        }

        /// <summary>
        /// Opens a connection to the frame from the source port (any port when 0), closing an earlier
        /// one; false, without throwing, when it can't.
        /// </summary>
        public bool Connect(string address, int port, int sourcePort)
        {
            Close();
            var tcp = new TcpClient(AddressFamily.InterNetwork);
            try
            {
                if (sourcePort != 0)
                {
                    tcp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    tcp.Client.Bind(new IPEndPoint(IPAddress.Any, sourcePort));
                }
                if (!tcp.ConnectAsync(address, port).Wait(TimeoutMs))
                    throw new TimeoutException();
                tcp.NoDelay = true;
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLClient(" + name + ").Connect to " + address + ":" + port, ex);
                tcp.Close();
                return false;
            }
            var opened = new Link { Tcp = tcp, Stream = tcp.GetStream() };
            lock (sync)
                link = opened;
            new Thread(() => Read(opened)) { IsBackground = true, Name = "CPLClient " + name + " reader" }.Start();
            return true;
        }

        /// <summary>
        /// The window to refresh on a status command of the frame: this link has no status command,
        /// so only the argument is checked (0, or -1 for no window).
        /// </summary>
        public int SetStatusHandle(int hWnd)
        {
            return hWnd == 0 ? -1 : 0;
        }

        /// <summary>The scale of a single increment: values travel unscaled, so 1.</summary>
        public double Scale(E_PID nPid, E_DID nDid)
        {
            return 1.0;
        }

        public short Load(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt16 returnId)
        {
            return SendFile("Load", file, fileType, flags, device, ipAddr, returnId);
        }

        public short LoadReg(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file,
            UInt32 levels, UInt16 beginReg, UInt16 endReg, short offsetReg, UInt16 returnId)
        {
            return SendFile("LoadReg", file, fileType, flags, device, ipAddr, levels, beginReg, endReg, offsetReg, returnId);
        }

        public short Save(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file, UInt16 returnId)
        {
            return SendFile("Save", file, fileType, flags, device, ipAddr, returnId);
        }

        public short SaveReg(short fileType, UInt16 flags, UInt32 device, UInt32 ipAddr, string file,
            UInt32 levels, UInt16 beginReg, UInt16 endReg, UInt16 returnId)
        {
            return SendFile("SaveReg", file, fileType, flags, device, ipAddr, levels, beginReg, endReg, returnId);
        }

        /// <summary>
        /// Ends the connection: the subscriptions are forgotten and waiting Gets fail. Nothing more
        /// goes to the frame until Connect.
        /// </summary>
        public void Close()
        {
            Link closed;
            lock (sync)
            {
                closed = link;
                link = null;
                subscriptions.Clear();
                foreach (Request request in requests.Values)
                    request.Done.Set();
                requests.Clear();
            }
            closed?.Tcp.Close();
        }

        public void Dispose()
        {
            Close();
        }

        #region Used by the command and subscription classes

        internal int NextId()
        {
            return Interlocked.Increment(ref lastId);
        }

        /// <summary>Writes a message to the frame; false when there is no connection.</summary>
        internal bool Send(byte[] message)
        {
            Link current;
            lock (sync)
                current = link;
            if (current == null)
                return false;
            try
            {
                lock (writeSync)
                    current.Stream.Write(message, 0, message.Length);
                return true;
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLClient(" + name + ").Send", ex);
                return false;
            }
        }

        /// <summary>Asks the frame for a parameter's value; false when it has none or doesn't answer.</summary>
        internal bool Get(E_PID pid, E_DID did, out object value)
        {
            value = null;
            int id = NextId();
            var request = new Request();
            lock (sync)
                requests[id] = request;
            bool sent = Send(CplWire.Message(CplOp.Get, w =>
            {
                w.Write(id);
                w.Write((int)pid);
                w.Write((int)did);
            }));
            bool answered = sent && request.Done.Wait(TimeoutMs);
            lock (sync)
                requests.Remove(id);
            value = request.Value;
            return answered && request.Found;
        }

        /// <summary>Keeps a live subscription referenced and lets the frame's pushes find it.</summary>
        internal void Register(int id, object subscription)
        {
            lock (sync)
                subscriptions[id] = subscription;
        }

        internal void Unregister(int id)
        {
            lock (sync)
                subscriptions.Remove(id);
        }

        /// <summary>
        /// Runs a delivery later: posted to the context, or on this client's delivery thread when there
        /// is none. An exception is logged.
        /// </summary>
        internal void Post(SynchronizationContext context, Action delivery)
        {
            Action guarded = () =>
            {
                try
                {
                    delivery();
                }
                catch (Exception ex)
                {
                    LogManager.LogException("in CPLClient(" + name + ") delivery", ex);
                }
            };
            if (context != null)
            {
                context.Post(state => guarded(), null);
                return;
            }
            lock (sync)
            {
                if (deliveryThread == null)
                {
                    deliveryThread = new Thread(Deliver) { IsBackground = true, Name = "CPLClient " + name + " delivery" };
                    deliveryThread.Start();
                }
            }
            deliveries.Add(guarded);
        }

        #endregion

        short SendFile(string kind, string file, params long[] arguments)
        {
            return Send(CplWire.Message(CplOp.File, w =>
            {
                w.Write(kind);
                w.Write(file ?? "");
                w.Write(arguments.Length);
                foreach (long argument in arguments)
                    w.Write(argument);
            })) ? (short)0 : (short)-1;
        }

        void Deliver()
        {
            foreach (Action delivery in deliveries.GetConsumingEnumerable())
                delivery();
        }

        /// <summary>Reads the frame's messages until the link ends.</summary>
        void Read(Link from)
        {
            var reader = new BinaryReader(from.Stream);
            while (true)
            {
                byte[] body;
                try
                {
                    body = CplWire.ReadMessage(reader);
                }
                catch (Exception)
                {
                    break; // closed
                }
                try
                {
                    Handle(new BinaryReader(new MemoryStream(body)));
                }
                catch (Exception ex)
                {
                    LogManager.LogException("in CPLClient(" + name + ") reading a message of the frame", ex);
                }
            }
            lock (sync)
            {
                if (link == from)
                    link = null;
            }
        }

        void Handle(BinaryReader message)
        {
            var op = (CplOp)message.ReadByte();
            int id = message.ReadInt32();
            if (op == CplOp.Reply)
            {
                Request request;
                lock (sync)
                    requests.TryGetValue(id, out request);
                if (request == null)
                    return;
                request.Found = message.ReadBoolean();
                if (request.Found)
                    request.Value = CplWire.ReadValue(message);
                request.Done.Set();
                return;
            }
            object subscription;
            lock (sync)
                subscriptions.TryGetValue(id, out subscription);
            if (op == CplOp.Value && subscription is CPLSubscription parameters)
            {
                var pid = (E_PID)message.ReadInt32();
                var did = (E_DID)message.ReadInt32();
                parameters.Deliver(id, pid, did, CplWire.ReadValue(message));
            }
            else if (op == CplOp.ListItem && subscription is CPLListSubscription list)
            {
                var lid = (E_LID)message.ReadInt32();
                ushort status = message.ReadUInt16();
                uint handle = message.ReadUInt32();
                uint next = message.ReadUInt32();
                list.Deliver(id, lid, status, handle, next, message);
            }
        }
    }
}
