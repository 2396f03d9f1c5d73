// Stand-in for the native UCPP library: handles, native text and the binary form of values and lists.
// Binary value: [tag byte 'N'|'I'|'F'|'B'|'S'] then int32 LE | float32 LE | 1 byte | u16 length + text bytes.
// Binary list: the entries one after another, each [u16 length + name bytes][value]; an empty list is 0 bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Stubs.Ucpp
{
    /// <summary>
    /// Handles that native structs hold: callbacks (a delegate kept alive with its native entry point)
    /// and the managed objects behind connections, servers and listeners. 0 is no handle.
    /// </summary>
    internal static class Handles
    {
        private static readonly List<object> objects = new List<object>();

        public static int Add(object value)
        {
            lock (objects)
            {
                objects.Add(value);
                return objects.Count;
            }
        }

        public static object Get(int handle)
        {
            lock (objects)
            {
                return handle > 0 && handle <= objects.Count ? objects[handle - 1] : null;
            }
        }

        public static void Free(int handle)
        {
            lock (objects)
            {
                if (handle > 0 && handle <= objects.Count)
                {
                    objects[handle - 1] = null;
                }
            }
        }

        public static List<object> All()
        {
            lock (objects)
            {
                return new List<object>(objects);
            }
        }

        /// <summary>Keeps the delegate and returns the handle of its native entry point.</summary>
        public static int AddCallback(Delegate callback)
        {
            return Add(new Callback { Target = callback, Code = Marshal.GetFunctionPointerForDelegate(callback) });
        }

        /// <summary>The native entry point of a callback slot, zero when nothing is bound.</summary>
        public static IntPtr Code(int handle)
        {
            return Get(handle) is Callback callback ? callback.Code : IntPtr.Zero;
        }

        private sealed class Callback
        {
            public Delegate Target;
            public IntPtr Code;
        }
    }

    /// <summary>Native memory, native text, and the binary form of values and lists.</summary>
    internal static unsafe class Native
    {
        public static void* Alloc(int size)
        {
            return (void*)Marshal.AllocHGlobal(size);
        }

        public static void Free(void* block)
        {
            if (block != null)
            {
                Marshal.FreeHGlobal((IntPtr)block);
            }
        }

        /// <summary>A NUL-terminated copy of the given bytes.</summary>
        public static sbyte* CopyText(byte[] bytes)
        {
            byte* text = (byte*)Alloc(bytes.Length + 1);
            Marshal.Copy(bytes, 0, (IntPtr)text, bytes.Length);
            text[bytes.Length] = 0;
            return (sbyte*)text;
        }

        /// <summary>The bytes of a NUL-terminated text (none for null).</summary>
        public static byte[] TextBytes(sbyte* text)
        {
            int length = 0;
            while (text != null && text[length] != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            if (length > 0)
            {
                Marshal.Copy((IntPtr)text, bytes, 0, length);
            }
            return bytes;
        }

        public static string Text(sbyte* text)
        {
            return Marshal.PtrToStringAnsi((IntPtr)text);
        }

        public static ParameterValue* NewValue()
        {
            return Module1.ParameterValue_ctor((ParameterValue*)Alloc(sizeof(ParameterValue)));
        }

        /// <summary>Frees a value together with its text.</summary>
        public static void FreeValue(ParameterValue* value)
        {
            if (value != null)
            {
                Free(value->Text);
                Free(value);
            }
        }

        public static void ClearList(ParameterList* list)
        {
            for (int i = 0; i < list->Count; i++)
            {
                Free(list->Entries[i].Name);
                FreeValue(list->Entries[i].Value);
            }
            Free(list->Entries);
            list->Count = 0;
            list->Capacity = 0;
            list->Entries = null;
        }

        /// <summary>Appends an entry; the list takes the name and the value.</summary>
        public static void Append(ParameterList* list, sbyte* name, ParameterValue* value)
        {
            if (list->Count == list->Capacity)
            {
                int capacity = Math.Max(4, list->Capacity * 2);
                ParameterListEntry* entries = (ParameterListEntry*)Alloc(capacity * sizeof(ParameterListEntry));
                for (int i = 0; i < list->Count; i++)
                {
                    entries[i] = list->Entries[i];
                }
                Free(list->Entries);
                list->Entries = entries;
                list->Capacity = capacity;
            }
            list->Entries[list->Count].Name = name;
            list->Entries[list->Count].Value = value;
            list->Count++;
        }

        public static byte[] Encode(ParameterValue* value)
        {
            using (MemoryStream memory = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(memory))
            {
                WriteValue(writer, value);
                writer.Flush();
                return memory.ToArray();
            }
        }

        public static byte[] Encode(ParameterList* list)
        {
            using (MemoryStream memory = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(memory))
            {
                for (int i = 0; i < list->Count; i++)
                {
                    WriteText(writer, TextBytes(list->Entries[i].Name));
                    WriteValue(writer, list->Entries[i].Value);
                }
                writer.Flush();
                return memory.ToArray();
            }
        }

        /// <summary>Reads one value into an initialised value; returns the bytes read, 0 on a parse error.</summary>
        public static int Decode(ParameterValue* value, byte* data, int size)
        {
            if (data == null || size <= 0)
            {
                return 0;
            }
            using (UnmanagedMemoryStream memory = new UnmanagedMemoryStream(data, size))
            using (BinaryReader reader = new BinaryReader(memory))
            {
                return ReadValue(reader, value) ? (int)memory.Position : 0;
            }
        }

        /// <summary>Replaces the list's entries with the ones read; returns the bytes read, 0 on a parse error.</summary>
        public static int Decode(ParameterList* list, byte* data, int size)
        {
            ClearList(list);
            if (data == null || size <= 0)
            {
                return 0;
            }
            using (UnmanagedMemoryStream memory = new UnmanagedMemoryStream(data, size))
            using (BinaryReader reader = new BinaryReader(memory))
            {
                while (memory.Position < size)
                {
                    byte[] name = ReadText(reader);
                    ParameterValue* value = NewValue();
                    if (name == null || !ReadValue(reader, value))
                    {
                        FreeValue(value);
                        ClearList(list);
                        return 0;
                    }
                    Append(list, CopyText(name), value);
                }
                return size;
            }
        }

        /// <summary>Copies the binary form into a caller's buffer, with the wrapper's size rules.</summary>
        public static int CopyOut(byte[] data, sbyte* buffer, int bufferSize)
        {
            if (bufferSize < 0)
            {
                return data.Length;
            }
            if (buffer == null || bufferSize < data.Length)
            {
                return -1;
            }
            Marshal.Copy(data, 0, (IntPtr)buffer, data.Length);
            return data.Length;
        }

        private static void WriteValue(BinaryWriter writer, ParameterValue* value)
        {
            writer.Write((byte)value->Type);
            switch ((char)value->Type)
            {
                case 'I':
                    writer.Write(value->Int);
                    break;
                case 'F':
                    writer.Write(value->Float);
                    break;
                case 'B':
                    writer.Write(value->Boolean);
                    break;
                case 'S':
                    WriteText(writer, TextBytes(value->Text));
                    break;
            }
        }

        private static bool ReadValue(BinaryReader reader, ParameterValue* value)
        {
            try
            {
                Free(value->Text);
                Module1.ParameterValue_ctor(value);
                char type = (char)reader.ReadByte();
                switch (type)
                {
                    case 'N':
                        break;
                    case 'I':
                        value->Int = reader.ReadInt32();
                        break;
                    case 'F':
                        value->Float = reader.ReadSingle();
                        break;
                    case 'B':
                        value->Boolean = reader.ReadBoolean();
                        break;
                    case 'S':
                        byte[] text = ReadText(reader);
                        if (text == null)
                        {
                            return false;
                        }
                        value->Text = CopyText(text);
                        break;
                    default:
                        return false;
                }
                value->Type = (sbyte)type;
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private static void WriteText(BinaryWriter writer, byte[] text)
        {
            writer.Write((ushort)text.Length);
            writer.Write(text);
        }

        /// <summary>Null when the data ends inside the text.</summary>
        private static byte[] ReadText(BinaryReader reader)
        {
            try
            {
                int length = reader.ReadUInt16();
                byte[] text = reader.ReadBytes(length);
                return text.Length == length ? text : null;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }
    }
}
