// Stand-in for the native UCPP library: Module1 holds its global functions, named Type_Method after the
// native method they stand for (Type_ctor for a constructor). This file: memory, values and lists.
using System;
using System.Globalization;
using System.Net.Sockets;
using Stubs.Ucpp;

public static unsafe partial class Module1
{
    /// <summary>ucppInit: the library needs no process-wide setup; its parts start when they are made.</summary>
    public static void ucppInit()
    {
    }

    /// <summary>ucppDeinit: closes every open connection and listener.</summary>
    public static void ucppDeinit()
    {
        foreach (object part in Handles.All())
        {
            if (part is UcppLink link)
            {
                link.Close();
            }
            else if (part is TcpListener listener)
            {
                listener.Stop();
            }
        }
    }

    /// <summary>operator new.</summary>
    public static void* @new(uint size)
    {
        return Native.Alloc((int)size);
    }

    /// <summary>operator delete.</summary>
    public static void delete(void* block)
    {
        Native.Free(block);
    }

    /// <summary>ParameterValue(): the invalid value ('N').</summary>
    public static ParameterValue* ParameterValue_ctor(ParameterValue* value)
    {
        value->Type = (sbyte)'N';
        value->Int = 0;
        value->Float = 0;
        value->Boolean = false;
        value->Text = null;
        return value;
    }

    public static ParameterValue* ParameterValue_ctor(ParameterValue* value, float number)
    {
        ParameterValue_ctor(value);
        value->Type = (sbyte)'F';
        value->Float = number;
        return value;
    }

    public static ParameterValue* ParameterValue_ctor(ParameterValue* value, bool flag)
    {
        ParameterValue_ctor(value);
        value->Type = (sbyte)'B';
        value->Boolean = flag;
        return value;
    }

    public static ParameterValue* ParameterValue_ctor(ParameterValue* value, int number)
    {
        ParameterValue_ctor(value);
        value->Type = (sbyte)'I';
        value->Int = number;
        return value;
    }

    /// <summary>ParameterValue(const char*): keeps its own copy of the text (null is the empty text).</summary>
    public static ParameterValue* ParameterValue_ctor(ParameterValue* value, sbyte* text)
    {
        ParameterValue_ctor(value);
        value->Type = (sbyte)'S';
        value->Text = Native.CopyText(Native.TextBytes(text));
        return value;
    }

    /// <summary>ParameterValue::GetType: the type tag.</summary>
    public static sbyte ParameterValue_GetType(ParameterValue* value)
    {
        return value->Type;
    }

    /// <summary>
    /// ParameterValue::GetBinaryValue: bytes written; -1 when the buffer is missing or too small; a negative
    /// size asks for the number of bytes needed.
    /// </summary>
    public static int ParameterValue_GetBinaryValue(ParameterValue* value, sbyte* buffer, int size)
    {
        return Native.CopyOut(Native.Encode(value), buffer, size);
    }

    /// <summary>ParameterValue::CreateFromBinary: bytes read, 0 on a parse error.</summary>
    public static int ParameterValue_CreateFromBinary(ParameterValue* value, sbyte* data, int size)
    {
        return Native.Decode(value, (byte*)data, size);
    }

    public static bool ParameterValue_GetIntValue(ParameterValue* value, int* number)
    {
        if (value->Type != 'I')
        {
            return false;
        }
        *number = value->Int;
        return true;
    }

    public static bool ParameterValue_GetFloatValue(ParameterValue* value, float* number)
    {
        if (value->Type != 'F')
        {
            return false;
        }
        *number = value->Float;
        return true;
    }

    public static bool ParameterValue_GetBooleanValue(ParameterValue* value, bool* flag)
    {
        if (value->Type != 'B')
        {
            return false;
        }
        *flag = value->Boolean;
        return true;
    }

    /// <summary>ParameterValue::GetAsString: a new text (free it with delete); empty for the invalid value.</summary>
    public static sbyte* ParameterValue_GetAsString(ParameterValue* value)
    {
        switch ((char)value->Type)
        {
            case 'S':
                return Native.CopyText(Native.TextBytes(value->Text));
            case 'I':
                return Native.CopyText(Ascii(value->Int.ToString(CultureInfo.InvariantCulture)));
            case 'F':
                return Native.CopyText(Ascii(value->Float.ToString("R", CultureInfo.InvariantCulture)));
            case 'B':
                return Native.CopyText(Ascii(value->Boolean ? "true" : "false"));
            default:
                return Native.CopyText(new byte[0]);
        }
    }

    /// <summary>ParameterList(): an empty list.</summary>
    public static ParameterList* ParameterList_ctor(ParameterList* list)
    {
        list->Count = 0;
        list->Capacity = 0;
        list->Entries = null;
        return list;
    }

    /// <summary>
    /// ParameterList::GetBinary: bytes written, 0 for an empty list; -1 when the buffer is missing or too
    /// small; a negative size asks for the number of bytes needed.
    /// </summary>
    public static int ParameterList_GetBinary(ParameterList* list, sbyte* buffer, int size)
    {
        return Native.CopyOut(Native.Encode(list), buffer, size);
    }

    /// <summary>ParameterList::CreateFromBinary: replaces the entries; bytes read, 0 on a parse error.</summary>
    public static int ParameterList_CreateFromBinary(ParameterList* list, sbyte* data, int size)
    {
        return Native.Decode(list, (byte*)data, size);
    }

    /// <summary>ParameterList::Add: copies the name; the list takes the value.</summary>
    public static void ParameterList_Add(ParameterList* list, sbyte* name, ParameterValue* value)
    {
        Native.Append(list, Native.CopyText(Native.TextBytes(name)), value);
    }

    private static byte[] Ascii(string text)
    {
        return System.Text.Encoding.ASCII.GetBytes(text);
    }
}
