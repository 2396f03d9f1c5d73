using System;
using System.Runtime.InteropServices;
using System.Security;

using ParameterValue_t = global::ParameterValue;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// A class that represents a single parameter, with an id and a value. 
    /// </summary>
    public partial class ParameterValueDotNet
    {
        /// <summary>
        /// Native value this object wraps; the wrapper never frees it.
        /// </summary>
        private unsafe ParameterValue_t* parameterValue;
        /// <summary>
        /// Managed-only label; it is not passed to the native value.
        /// </summary>
        private String id = null;

        internal unsafe ParameterValueDotNet(ParameterValue_t* value)
        {
            this.parameterValue = value;
        }

        /// <summary>
        /// Initializes a new instance of the ParameterValue class with a specific value.
        /// </summary>
        public unsafe ParameterValueDotNet(Single value)
        {
            // Each constructor allocates 44 bytes and constructs in place with the overload of
            // Module1.ParameterValue_ctor that matches the argument type.
            ParameterValue_t* memory = (ParameterValue_t*)Module1.@new(44u);
            bool constructed = false;
            try
            {
                this.parameterValue = memory != null ? Module1.ParameterValue_ctor(memory, value) : null;
                constructed = true;
            }
            finally
            {
                // Frees the raw block only when construction threw; once constructed, the native
                // value owns it.
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the ParameterValue class with a specific value.
        /// </summary>
        public unsafe ParameterValueDotNet([MarshalAs(UnmanagedType.U1)] Boolean value)
        {
            ParameterValue_t* memory = (ParameterValue_t*)Module1.@new(44u);
            bool constructed = false;
            try
            {
                this.parameterValue = memory != null ? Module1.ParameterValue_ctor(memory, value) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the ParameterValue class with a specific value.
        /// </summary>
        public unsafe ParameterValueDotNet(Int32 value)
        {
            ParameterValue_t* memory = (ParameterValue_t*)Module1.@new(44u);
            bool constructed = false;
            try
            {
                this.parameterValue = memory != null ? Module1.ParameterValue_ctor(memory, value) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the ParameterValue class with a specific value.
        /// </summary>
        public unsafe ParameterValueDotNet(String value)
        {
            // Native copy of the string, which Module1.ParameterValue_ctor reads during construction.
            sbyte* ptr = Helper.ToUnmanagedString(value);
            ParameterValue_t* memory = (ParameterValue_t*)Module1.@new(44u);
            bool constructed = false;
            try
            {
                this.parameterValue = memory != null ? Module1.ParameterValue_ctor(memory, ptr) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            // Frees the temporary string copy after construction, so the native value must not
            // keep this pointer.
            Module1.delete(ptr);
        }

        /// <summary>
        /// Initializes a new instance of the ParameterValue class with an invalid value.
        /// </summary>
        public unsafe ParameterValueDotNet()
        {
            // Parameterless construction gives the invalid value, reported as Type.kInvalid ('N').
            ParameterValue_t* memory = (ParameterValue_t*)Module1.@new(44u);
            bool constructed = false;
            try
            {
                this.parameterValue = memory != null ? Module1.ParameterValue_ctor(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Serializes the parameter value into a binary stream.
        /// </summary>
        /// <param name="buffer">The pointer to the buffer into which the data will be saved</param>
        /// <returns>Number of bytes placed into the buffer. If buffer size is insufficient, -1 will be returned together with 
        /// the number of bytes that need to be allocated for the stream (use a negative buffer size to retrieve the required number of bytes)</returns>
        public unsafe Int32 GetBinaryValue(ref String buffer, Int32 bufferSize)
        {
            // A native buffer is allocated only for a positive bufferSize; a negative bufferSize
            // asks for the required length.
            var intptr = bufferSize > 0 ? Marshal.AllocHGlobal(bufferSize) : IntPtr.Zero;
            try
            {
                Int32 ret = Module1.ParameterValue_GetBinaryValue(this.parameterValue, (sbyte*)intptr.ToPointer(), bufferSize);
                // Null when nothing was written into the buffer.
                buffer = (intptr != IntPtr.Zero && ret > 0) ? Marshal.PtrToStringAnsi(intptr, ret) : null;
                return ret;
            }
            finally
            {
                if (intptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intptr);
                }
            }
        }

        /// <summary>
        /// Constructs a parameter value from a binary representation of an UCPP parameter value.
        /// </summary>
        /// <param name="data">The pointer to the buffer containing the UCPP parameter value</param>
        /// <returns>Number of bytes read from the buffer, 0 if there was a parsing error</returns>
        public unsafe Int32 CreateFromBinary(ref String data, Int32 size)
        {
            // Native copy of the data, read by the native parser up to the given size.
            var intptr = Marshal.StringToHGlobalAnsi(data);
            try
            {
                return Module1.ParameterValue_CreateFromBinary(this.parameterValue, (sbyte*)intptr.ToPointer(), size);
            }
            finally
            {
                if (intptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intptr);
                }
            }
        }

        /// <summary>
        /// Parameter value type. 
        /// </summary>
        public enum Type : int
        {
            /// <summary>
            /// ParameterValue::kInvalid. Could not determine parameter 
            /// <p>Value= 'N' </p>
            /// </summary>
            kInvalid = 'N',
            /// <summary>
            /// ParameterValue::kFloat. Floating point parameter 
            /// <p>Value= 'F' </p>
            /// </summary>
            kFloat = 'F',
            /// <summary>
            /// ParameterValue::kBoolean. Boolean parameter 
            /// <p>Value= 'B' </p>
            /// </summary>
            kBoolean = 'B',
            /// <summary>
            /// ParameterValue::kNumeric. Numeric parameter 
            /// <p>Value= 'I' </p>
            /// </summary>
            kNumeric = 'I',
            /// <summary>
            /// ParameterValue::kString. String parameter 
            /// <p>Value= 'S' </p>
            /// </summary>
            kString = 'S',
        }

        /// <summary>
        /// Held only on the managed side; it is never written into the native value.
        /// </summary>
        public string ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Raw pointer for other wrapper classes; it is valid only while the native value is alive.
        /// </summary>
        internal unsafe ParameterValue_t* GetParameterValue()
        {
            return this.parameterValue;
        }

        /// <summary>
        /// Gets the type of the value stored in the parameter value object.
        /// </summary>
        /// <returns>The type of the value stored in the parameter value object.</returns>
        public new unsafe SByte GetType()
        {
            // Returns the type code as a signed byte; compare it with the Type enum after casting,
            // for example (SByte)Type.kFloat, which is 'F'.
            return Module1.ParameterValue_GetType(this.parameterValue);
        }
    }
}
