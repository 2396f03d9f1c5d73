using System;
using System.Runtime.InteropServices;

namespace Devices.UcppDotNet
{
    public partial class ParameterValueDotNet
    {
        /// <summary>
        /// The value as Int32, Single, Boolean or String after its type; null for an invalid value.
        /// </summary>
        public object Value
        {
            get
            {
                switch (GetType())
                {
                    case (SByte)Type.kNumeric:
                        Int32 numericValue = 0;
                        GetIntValue(ref numericValue);
                        return numericValue;
                    case (SByte)Type.kFloat:
                        Single floatValue = 0.0f;
                        GetFloatValue(ref floatValue);
                        return floatValue;
                    case (SByte)Type.kBoolean:
                        Boolean booleanValue = false;
                        GetBooleanValue(ref booleanValue);
                        return booleanValue;
                    case (SByte)Type.kString:
                        return GetAsString();
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets the value of a numeric parameter.
        /// </summary>
        /// <returns>TRUE if the parameter is numeric; otherwise the value is left unchanged</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetIntValue(ref Int32 value)
        {
            fixed (Int32* ptr = &value)
            {
                return Module1.ParameterValue_GetIntValue(this.parameterValue, ptr);
            }
        }

        /// <summary>
        /// Gets the value of a floating point parameter.
        /// </summary>
        /// <returns>TRUE if the parameter is floating point; otherwise the value is left unchanged</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetFloatValue(ref Single value)
        {
            fixed (Single* ptr = &value)
            {
                return Module1.ParameterValue_GetFloatValue(this.parameterValue, ptr);
            }
        }

        /// <summary>
        /// Gets the value of a boolean parameter.
        /// </summary>
        /// <returns>TRUE if the parameter is boolean; otherwise the value is left unchanged</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBooleanValue(ref Boolean value)
        {
            fixed (Boolean* ptr = &value)
            {
                return Module1.ParameterValue_GetBooleanValue(this.parameterValue, ptr);
            }
        }

        /// <summary>
        /// Gets the value as a string, whatever its type; empty for an invalid value.
        /// </summary>
        public unsafe String GetAsString()
        {
            sbyte* text = Module1.ParameterValue_GetAsString(this.parameterValue);
            String result = Marshal.PtrToStringAnsi(new IntPtr(text));
            Module1.delete(text);
            return result;
        }
    }
}
