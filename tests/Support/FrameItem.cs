using System.Collections.Generic;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Reads the fields of an item as the frame stand-in holds it (a copy/swap event's data): a count of
    /// (name, type tag, value), the layout of stubs/Frame/FrameWire.cs (scalars only).
    /// </summary>
    static class FrameItem
    {
        public static Dictionary<string, object> Read(byte[] data)
        {
            var reader = new BinaryReader(new MemoryStream(data));
            var fields = new Dictionary<string, object>();
            for (int count = reader.ReadInt32(); count > 0; count--)
            {
                string name = reader.ReadString();
                switch (reader.ReadByte())
                {
                    case 2: fields[name] = reader.ReadByte(); break;
                    case 3: fields[name] = reader.ReadInt16(); break;
                    case 4: fields[name] = reader.ReadUInt16(); break;
                    case 5: fields[name] = reader.ReadInt32(); break;
                    case 6: fields[name] = reader.ReadUInt32(); break;
                    default: throw new InvalidDataException("unexpected field type of " + name);
                }
            }
            return fields;
        }
    }
}
