// Stand-in for the switcher frame (CPL server): its wire format, the same as the client core's
// (Devices/CPLClientDotNet/CplWire.cs). Every message is an Int32 length and a body; the body
// starts with an op byte, then little-endian fields. A value is a type tag and its data; an item is
// a count of (name, value) fields. The frame keeps values and items as these bytes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Stubs.Frame
{
    /// <summary>Message kinds: client to frame below 100, frame to client above.</summary>
    internal enum FrameOp : byte
    {
        Set = 1,
        Get = 2,
        Subscribe = 3,
        Unsubscribe = 4,
        ListSubscribe = 5,
        ListSet = 6,
        Event = 7,
        File = 8,
        Value = 101,
        Reply = 102,
        ListItem = 103,
    }

    /// <summary>Framing and the tagged value codec.</summary>
    internal static class FrameWire
    {
        /// <summary>Tag of each type: its index here. Tag 0 is null; 0x80 marks an array of the tagged type.</summary>
        static readonly Type[] Types =
        {
            null, typeof(bool), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(string), typeof(sbyte),
        };

        /// <summary>Names of the types in the file of initial values (same order as Types).</summary>
        static readonly string[] TypeNames =
        {
            null, "bool", "byte", "int16", "uint16", "int32", "uint32", "int64", "uint64", "float", "double", "string", "sbyte",
        };

        const byte ArrayFlag = 0x80;

        public static byte[] ReadMessage(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            byte[] body = reader.ReadBytes(length);
            if (body.Length != length)
                throw new EndOfStreamException();
            return body;
        }

        public static byte[] Message(FrameOp op, Action<BinaryWriter> fields)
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

        public static byte[] Rest(BinaryReader reader)
        {
            return reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
        }

        public static byte[] EncodeValue(object value)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            WriteValue(writer, value);
            writer.Flush();
            return stream.ToArray();
        }

        public static object DecodeValue(byte[] data)
        {
            return ReadValue(new BinaryReader(new MemoryStream(data)));
        }

        /// <summary>An item: a count of named values.</summary>
        public static byte[] EncodeItem(IList<(string Name, object Value)> fields)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(fields.Count);
            foreach (var field in fields)
            {
                writer.Write(field.Name);
                WriteValue(writer, field.Value);
            }
            writer.Flush();
            return stream.ToArray();
        }

        static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write((byte)0);
                return;
            }
            Type type = value.GetType();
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

        static object ReadValue(BinaryReader reader)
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

        /// <summary>
        /// A value of the file of initial values: a type name ("int32", "string", "uint16[]", ...) and
        /// its text (array elements separated by commas).
        /// </summary>
        public static object ParseValue(string typeName, string text)
        {
            bool isArray = typeName.EndsWith("[]");
            int tag = Array.IndexOf(TypeNames, isArray ? typeName.Substring(0, typeName.Length - 2) : typeName);
            if (tag <= 0)
                throw new FormatException("unknown type " + typeName);
            Type type = Types[tag];
            if (!isArray)
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
            var array = Array.CreateInstance(type, parts.Length);
            for (int i = 0; i < parts.Length; i++)
                array.SetValue(Convert.ChangeType(parts[i].Trim(), type, CultureInfo.InvariantCulture), i);
            return array;
        }

        /// <summary>An integer of the file: decimal, or hexadecimal with 0x.</summary>
        public static int ParseInt(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? unchecked((int)uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
