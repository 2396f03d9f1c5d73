/*
 * Converts managed parameter wrappers into newly allocated native ParameterValue and ParameterList
 * objects. Each conversion first reads the managed data, then allocates raw memory with
 * Module1.@new and constructs the object in place. If construction throws, that memory is freed
 * again. Native string copies made with ToUnmanagedString are deleted once construction or parsing
 * is done, and the returned objects are not freed here.
 */
using System;
using System.Security;

using ParameterValue_t = global::ParameterValue;
using ParameterList_t = global::ParameterList;

namespace Devices.UcppDotNet
{
    partial class Helper
    {
        /// <summary>
        /// Converts a parameter value object to a native parameter value.
        /// </summary>
        public static unsafe ParameterValue_t* ToParameterValue(ParameterValueDotNet value)
        {
            // Stays null when the type code matches none of the four cases, for example kInvalid
            // ('N'), or when allocation returns null.
            ParameterValue_t* pvalue = null;
            // GetType here is ParameterValueDotNet's own method and returns the native sbyte type
            // code. The cases compare it with the enum values cast to SByte; for example, 'B'
            // gives 66.
            switch (value.GetType())
            {
                case (SByte)ParameterValueDotNet.Type.kBoolean:
                    Boolean booleanValue = false;
                    value.GetBooleanValue(ref booleanValue);
                    // 44 bytes is the same size that every ParameterValueDotNet constructor
                    // allocates for a native ParameterValue.
                    ParameterValue_t* booleanMemory = (ParameterValue_t*)Module1.@new(44u);
                    bool booleanConstructed = false;
                    // The flag turns true only after the constructor returns, so if
                    // ParameterValue_ctor throws, the finally block deletes the raw memory. A null
                    // allocation skips construction and yields null.
                    try
                    {
                        if (booleanMemory != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(booleanMemory, booleanValue);
                            booleanConstructed = true;
                        }
                        else
                        {
                            pvalue = null;
                            booleanConstructed = true;
                        }
                    }
                    finally
                    {
                        if (!booleanConstructed)
                        {
                            Module1.delete(booleanMemory);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kFloat:
                    Single floatValue = 0.0f;
                    value.GetFloatValue(ref floatValue);
                    ParameterValue_t* floatMemory = (ParameterValue_t*)Module1.@new(44u);
                    bool floatConstructed = false;
                    try
                    {
                        if (floatMemory != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(floatMemory, floatValue);
                            floatConstructed = true;
                        }
                        else
                        {
                            pvalue = null;
                            floatConstructed = true;
                        }
                    }
                    finally
                    {
                        if (!floatConstructed)
                        {
                            Module1.delete(floatMemory);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kNumeric:
                    Int32 numericValue = 0;
                    value.GetIntValue(ref numericValue);
                    ParameterValue_t* numericMemory = (ParameterValue_t*)Module1.@new(44u);
                    bool numericConstructed = false;
                    try
                    {
                        if (numericMemory != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(numericMemory, numericValue);
                            numericConstructed = true;
                        }
                        else
                        {
                            pvalue = null;
                            numericConstructed = true;
                        }
                    }
                    finally
                    {
                        if (!numericConstructed)
                        {
                            Module1.delete(numericMemory);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kString:
                    // The text is copied to native memory before the object is built and is
                    // deleted right after the construction step below.
                    sbyte* textPtr = ToUnmanagedString(value.GetAsString());
                    ParameterValue_t* stringMemory = (ParameterValue_t*)Module1.@new(44u);
                    bool stringConstructed = false;
                    try
                    {
                        if (stringMemory != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(stringMemory, textPtr);
                            stringConstructed = true;
                        }
                        else
                        {
                            pvalue = null;
                            stringConstructed = true;
                        }
                    }
                    finally
                    {
                        if (!stringConstructed)
                        {
                            Module1.delete(stringMemory);
                        }
                    }

                    Module1.delete(textPtr);
                    break;
            }
            return pvalue;
        }

        /// <summary>
        /// Converts a parameter list object to a native parameter list.
        /// </summary>
        public unsafe static ParameterList_t* ToParameterList(ParameterListDotNet value)
        {
            String valueStr = null;
            // A negative size asks for the byte count, and the second call fills valueStr.
            Int32 size = value.GetBinary(ref valueStr, -1);
            // With a size of 0, as for an empty list, no buffer is allocated and valueStr stays
            // null.
            value.GetBinary(ref valueStr, size);
            ParameterList_t* plist;
            // Gives the native parser a byte buffer; it is deleted after CreateFromBinary returns.
            sbyte* textPtr = ToUnmanagedString(valueStr);

            // New 16-byte native list, built in place by Module1.ParameterList_ctor; the caller owns the returned
            // list.
            ParameterList_t* memory = (ParameterList_t*)Module1.@new(16u);
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    plist = Module1.ParameterList_ctor(memory);
                    constructed = true;
                }
                else
                {
                    plist = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            // Parses the managed list's serialized form, up to size bytes, into the newly
            // constructed native list.
            Module1.ParameterList_CreateFromBinary(plist, textPtr, size);
            Module1.delete(textPtr);
            return plist;
        }
    }
}
