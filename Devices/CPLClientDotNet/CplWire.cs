using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// Message kinds of the link to the frame: client to frame below 100, frame to client above.
    /// </summary>
    internal enum CplOp : byte
    {
        Set = 1,            // pid, did, value
        Get = 2,            // request, pid, did
        Subscribe = 3,      // subscription, pid, did
        Unsubscribe = 4,    // subscription
        ListSubscribe = 5,  // subscription, lid, did, list number
        ListSet = 6,        // lid, did, list number, item status, item handle, item
        Event = 7,          // eid, did, data
        File = 8,           // kind, file name, argument count, arguments (Int64)
        Value = 101,        // subscription, pid, did, value
        Reply = 102,        // request, found, value
        ListItem = 103,     // subscription, lid, item status, item handle, next item handle, item
    }

    /// <summary>
    /// The wire format of the link to the frame. Every message is an Int32 length and a body: an op
    /// byte, then little-endian fields. A value is a type tag and its data (so its CLR type survives the
    /// round trip); an item is a count of (property name, value) pairs.
    /// </summary>
    internal static class CplWire
    {
        /// <summary>Tag of each type: its index here. Tag 0 is null; 0x80 marks an array of the tagged type.</summary>
        static readonly Type[] Types =
        {
            null, typeof(bool), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(string), typeof(sbyte),
        };

        const byte ArrayFlag = 0x80;

        /// <summary>Item properties that travel in the list item's header instead of its data.</summary>
        static readonly string[] HeaderProperties = { "ItemHandle", "ItemStatus", "NewDataHandle", "NextItemHandle" };

        public static byte[] ReadMessage(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            byte[] body = reader.ReadBytes(length);
            if (body.Length != length)
                throw new EndOfStreamException();
            return body;
        }

        public static byte[] Message(CplOp op, Action<BinaryWriter> fields)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(0);
            writer.Write((byte)op);
            fields(writer);
            writer.Flush();
            byte[] message = body.ToArray();
            BitConverter.GetBytes(message.Length - 4).CopyTo(message, 0);
            return message;
        }

        public static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write((byte)0);
                return;
            }
            Type type = value.GetType();
            if (type.IsEnum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(type));
                type = value.GetType();
            }
            if (type.IsArray)
            {
                var array = (Array)value;
                writer.Write((byte)(Tag(type.GetElementType()) | ArrayFlag));
                writer.Write(array.Length);
                foreach (object element in array)
                    WriteScalar(writer, element);
            }
            else
            {
                writer.Write(Tag(type));
                WriteScalar(writer, value);
            }
        }

        public static object ReadValue(BinaryReader reader)
        {
            byte tag = reader.ReadByte();
            if (tag == 0)
                return null;
            if ((tag & ArrayFlag) == 0)
                return ReadScalar(reader, tag);
            byte elementTag = (byte)(tag & ~ArrayFlag);
            var array = Array.CreateInstance(Types[elementTag], reader.ReadInt32());
            for (int i = 0; i < array.Length; i++)
                array.SetValue(ReadScalar(reader, elementTag), i);
            return array;
        }

        /// <summary>Writes an item as its public read-write properties, except the header ones.</summary>
        public static void WriteItem(BinaryWriter writer, object item)
        {
            var properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && Array.IndexOf(HeaderProperties, property.Name) < 0)
                    properties.Add(property);
            }
            writer.Write(properties.Count);
            foreach (PropertyInfo property in properties)
            {
                writer.Write(property.Name);
                WriteValue(writer, property.GetValue(item));
            }
        }

        /// <summary>Reads an item written by WriteItem into a new object of the type; unknown names are skipped.</summary>
        public static object ReadItem(BinaryReader reader, Type itemType)
        {
            object item = Activator.CreateInstance(itemType);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string name = reader.ReadString();
                object value = ReadValue(reader);
                PropertyInfo property = itemType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite)
                    continue;
                Type type = property.PropertyType;
                if (value != null && type.IsEnum)
                    value = Enum.ToObject(type, value);
                else if (value != null && !type.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                property.SetValue(item, value);
            }
            return item;
        }

        static byte Tag(Type type)
        {
            int tag = Array.IndexOf(Types, type);
            if (tag <= 0)
                throw new NotSupportedException("no wire type for " + type);
            return (byte)tag;
        }

        static void WriteScalar(BinaryWriter writer, object value)
        {
            switch (value)
            {
                case bool v: writer.Write(v); break;
                case byte v: writer.Write(v); break;
                case short v: writer.Write(v); break;
                case ushort v: writer.Write(v); break;
                case int v: writer.Write(v); break;
                case uint v: writer.Write(v); break;
                case long v: writer.Write(v); break;
                case ulong v: writer.Write(v); break;
                case float v: writer.Write(v); break;
                case double v: writer.Write(v); break;
                case string v: writer.Write(v); break;
                case sbyte v: writer.Write(v); break;
            }
        }

        static object ReadScalar(BinaryReader reader, byte tag)
        {
            switch (tag)
            {
                case 1: return reader.ReadBoolean();
                case 2: return reader.ReadByte();
                case 3: return reader.ReadInt16();
                case 4: return reader.ReadUInt16();
                case 5: return reader.ReadInt32();
                case 6: return reader.ReadUInt32();
                case 7: return reader.ReadInt64();
                case 8: return reader.ReadUInt64();
                case 9: return reader.ReadSingle();
                case 10: return reader.ReadDouble();
                case 11: return reader.ReadString();
                case 12: return reader.ReadSByte();
                default: throw new InvalidDataException("unknown value tag " + tag);
            }
        }
    }
}
