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
            // Stays null for kInvalid or any unknown type code, and that null is what the caller
            // gets.
            ParameterValue_t* pvalue = null;
            // Calls the wrapper's own GetType, which shadows object.GetType and returns the native
            // type code.
            switch (value.GetType())
            {
                case (SByte)ParameterValueDotNet.Type.kBoolean:
                    Boolean booleanValue = false;
                    value.GetBooleanValue(ref booleanValue);
                    // Each case makes a new native 44-byte value from the extracted value; the
                    // caller owns the result.
                    ParameterValue_t* pValue1 = (ParameterValue_t*)Module1.@new(44u);
                    bool flag = false;
                    try
                    {
                        // A null allocation gives a null result instead of an exception; the flag
                        // is set so the finally block skips delete.
                        if (pValue1 != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(pValue1, booleanValue);
                            flag = true;
                        }
                        else
                        {
                            pvalue = null;
                            flag = true;
                        }
                    }
                    finally
                    {
                        // Frees the block only when construction threw before the flag was set.
                        if (!flag)
                        {
                            Module1.delete((void*)pValue1);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kFloat:
                    Single floatValue = 0.0f;
                    value.GetFloatValue(ref floatValue);
                    ParameterValue_t* pValue2 = (ParameterValue_t*)Module1.@new(44u);
                    bool flag2 = false;
                    try
                    {
                        if (pValue2 != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(pValue2, floatValue);
                            flag2 = true;
                        }
                        else
                        {
                            pvalue = null;
                            flag2 = true;
                        }
                    }
                    finally
                    {
                        if (!flag2)
                        {
                            Module1.delete((void*)pValue2);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kNumeric:
                    Int32 numericValue = 0;
                    value.GetIntValue(ref numericValue);
                    ParameterValue_t* pValue3 = (ParameterValue_t*)Module1.@new(44u);
                    bool flag3 = false;
                    try
                    {
                        if (pValue3 != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(pValue3, numericValue);
                            flag3 = true;
                        }
                        else
                        {
                            pvalue = null;
                            flag3 = true;
                        }
                    }
                    finally
                    {
                        if (!flag3)
                        {
                            Module1.delete((void*)pValue3);
                        }
                    }
                    break;
                case (SByte)ParameterValueDotNet.Type.kString:
                    // Temporary native copy of the text, freed once construction ends.
                    sbyte* chPtr = ToUnmanagedString(value.GetAsString());
                    ParameterValue_t* pValue4 = (ParameterValue_t*)Module1.@new(44u);
                    bool flag4 = false;
                    try
                    {
                        if (pValue4 != null)
                        {
                            pvalue = Module1.ParameterValue_ctor(pValue4, chPtr);
                            flag4 = true;
                        }
                        else
                        {
                            pvalue = null;
                            flag4 = true;
                        }
                    }
                    finally
                    {
                        if (!flag4)
                        {
                            Module1.delete((void*)pValue4);
                        }
                    }

                    // Freed after construction, so the new native value must hold its own copy of
                    // the text.
                    Module1.delete((void*)chPtr);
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
            value.GetBinary(ref valueStr, size);
            ParameterList_t* plist;
            sbyte* chPtr = ToUnmanagedString(valueStr);

            // New 16-byte native list, built in place by Module1.ParameterList_ctor; the caller owns the returned
            // list.
            ParameterList_t* memory = (ParameterList_t*)Module1.@new(16u);
            bool flag = false;
            try
            {
                if (memory != null)
                {
                    plist = Module1.ParameterList_ctor(memory);
                    flag = true;
                }
                else
                {
                    plist = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    Module1.delete((void*)memory);
                }
            }
            // Fills the new list from the serialized text; when allocation failed, plist is null
            // at this call.
            Module1.ParameterList_CreateFromBinary(plist, chPtr, size);
            // The temporary text is freed after parsing, so the list must not refer to it.
            Module1.delete((void*)chPtr);
            return plist;
        }
    }
}
