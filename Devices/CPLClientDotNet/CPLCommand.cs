using System;
using System.Globalization;
using System.IO;
using CplClient;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// Commands to the frame. Each Set sends the value with its type; each Get asks the frame. All
    /// return 0 on success and -1 when there is no connection (a Get also when the frame has no value
    /// that converts to the type asked for, with the type's default value).
    /// </summary>
    public class CPLCommand
    {
        readonly CPLClient client;

        internal CPLCommand(CPLClient client)
        {
            this.client = client;
        }

        public short GetBool(E_PID PID, E_DID DID, out bool returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetFloat(E_PID PID, E_DID DID, out float returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetInt16(E_PID PID, E_DID DID, out Int16 returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetInt32(E_PID PID, E_DID DID, out Int32 returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetpChar(E_PID PID, E_DID DID, out String returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetUInt16(E_PID PID, E_DID DID, out UInt16 returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short GetUInt32(E_PID PID, E_DID DID, out uint returnValue)
        {
            return Get(PID, DID, out returnValue);
        }

        public short SetBool(E_PID PID, E_DID DID, E_Cpl2SetType SetType, bool Value)
        {
            return Set(PID, DID, Value);
        }

        public short SetFloat(E_PID PID, E_DID DID, E_Cpl2SetType SetType, float Value)
        {
            return Set(PID, DID, Value);
        }

        public short SetInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int16 Value)
        {
            return Set(PID, DID, Value);
        }

        public short SetInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int32 Value)
        {
            return Set(PID, DID, Value);
        }

        /// <summary>A null string is sent as an empty one.</summary>
        public short SetpChar(E_PID PID, E_DID DID, E_Cpl2SetType SetType, String Value)
        {
            return Set(PID, DID, Value ?? String.Empty);
        }

        /// <summary>The parameter is a UInt16: the Int16 is sent as its bits.</summary>
        public short SetUInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int16 Value)
        {
            return Set(PID, DID, unchecked((UInt16)Value));
        }

        public short SetUInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, UInt16 Value)
        {
            return Set(PID, DID, Value);
        }

        /// <summary>The parameter is a UInt32: the Int32 is sent as its bits.</summary>
        public short SetUInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int32 Value)
        {
            return Set(PID, DID, unchecked((UInt32)Value));
        }

        public short SetUInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, UInt32 Value)
        {
            return Set(PID, DID, Value);
        }

        /// <summary>
        /// Sends an event. The data is a byte array (its first nSize bytes when nSize is positive and
        /// smaller); anything else (the callers pass 0) sends no data.
        /// </summary>
        public short SetEvent(E_EID EID, E_DID DID, object data, Int16 nSize)
        {
            byte[] bytes = data as byte[] ?? new byte[0];
            if (nSize > 0 && nSize < bytes.Length)
                Array.Resize(ref bytes, nSize);
            return SendEvent(EID, DID, w => w.Write(bytes));
        }

        /// <summary>Sends a copy/swap event; its data is the item's properties.</summary>
        public short SetEventCopySwap(E_EID EID, E_DID DID, CopySwapItem data, Int16 nSize)
        {
            return SendEvent(EID, DID, w => CplWire.WriteItem(w, data));
        }

        short Set(E_PID pid, E_DID did, object value)
        {
            return client.Send(CplWire.Message(CplOp.Set, w =>
            {
                w.Write((int)pid);
                w.Write((int)did);
                CplWire.WriteValue(w, value);
            })) ? (short)0 : (short)-1;
        }

        short Get<T>(E_PID pid, E_DID did, out T returnValue)
        {
            returnValue = default(T);
            if (!client.Get(pid, did, out object value))
                return -1;
            try
            {
                returnValue = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                return 0;
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                return -1;
            }
        }

        short SendEvent(E_EID eid, E_DID did, Action<BinaryWriter> data)
        {
            return client.Send(CplWire.Message(CplOp.Event, w =>
            {
                w.Write((int)eid);
                w.Write((int)did);
                data(w);
            })) ? (short)0 : (short)-1;
        }
    }
}
