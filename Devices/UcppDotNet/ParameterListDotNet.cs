using System;
using System.Runtime.InteropServices;
using System.Security;

using ParameterList_t = global::ParameterList;

namespace Devices.UcppDotNet
{
    /// <summary>
    /// A class that allows applications and controllers to exchange a list of named parameter value pairs.
    /// </summary>
    public partial class ParameterListDotNet
    {
        /// <summary>
        /// Native list this wrapper reads and writes; it is never released here, so whoever created
        /// it keeps ownership.
        /// </summary>
        private unsafe ParameterList_t* parameterList;
        internal unsafe ParameterListDotNet(ParameterList_t* value)
        {
            this.parameterList = value;
        }

        /// <summary>
        /// Initializes a new instance of the ParameterList class.
        /// </summary>
        public unsafe ParameterListDotNet()
        {
            // Raw 16-byte native allocation that Module1.ParameterList_ctor then constructs in place; both sizes
            // must match the native type.
            ParameterList_t* memory = (ParameterList_t*)Module1.@new(16u);
            bool constructed = false;
            try
            {
                this.parameterList = memory != null ? Module1.ParameterList_ctor(memory) : null;
                constructed = true;
            }
            finally
            {
                // Frees the raw block only when construction threw; on success the constructed
                // object owns the memory.
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
        }

        /// <summary>
        /// Adds a parameter value object to the parameter list.
        /// </summary>
        /// <param name="name">The name of the parameter</param>
        /// <param name="value">The value of the parameter</param>
        public void AddValue(string name, object value)
        {
            // Throws NullReferenceException on a null value, and types other than Int32, Boolean,
            // Single and String are ignored silently.
            Type type = value.GetType();
            // Matches on the short type name, so any type named "Int32" in another namespace also
            // reaches the cast and fails there.
            if (type.Name.Equals("Int32"))
            {
                AddNumeric(name, (Int32)value);
            }
            else if (type.Name.Equals("Boolean"))
            {
                AddBoolean(name, (Boolean)value);
            }
            else if (type.Name.Equals("Single"))
            {
                AddFloat(name, (Single)value);
            }
            else if (type.Name.Equals("String"))
            {
                AddString(name, value.ToString());
            }
        }

        /// <summary>
        /// Serializes the parameter list into a binary stream.
        /// </summary>
        /// <param name="buffer">The pointer to the buffer into which the data will be saved</param>
        /// <returns>Number of bytes placed into the buffer, 0 if the parameter list is empty. If buffer size is insufficient, -1 will be returned together with 
        /// the number of bytes that need to be allocated for the stream (use a negative buffer size to retrieve the required number of bytes)</returns>
        public unsafe Int32 GetBinary(ref String buffer, Int32 bufferSize)
        {
            // A native buffer is allocated only for a positive bufferSize; a negative bufferSize
            // asks for the required byte count.
            var intptr = bufferSize > 0 ? Marshal.AllocHGlobal(bufferSize) : IntPtr.Zero;
            try
            {
                Int32 ret = Module1.ParameterList_GetBinary(this.parameterList, (sbyte*)intptr.ToPointer(), bufferSize);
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
        /// Constructs a parameter list from a binary representation of an UCPP parameter list.
        /// </summary>
        /// <param name="data">The pointer to the buffer containing the UCPP parameter list</param>
        /// <returns>Number of bytes read from the buffer, 0 if there was a parsing error</returns>
        public unsafe Int32 CreateFromBinary(ref String data, Int32 size)
        {
            // Native copy of the data, read by the native parser up to the given size.
            var intptr = Marshal.StringToHGlobalAnsi(data);
            try
            {
                return Module1.ParameterList_CreateFromBinary(this.parameterList, (sbyte*)intptr.ToPointer(), size);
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
        /// Exposes the raw pointer to other wrapper classes, which must not outlive this object's
        /// native list.
        /// </summary>
        internal unsafe ParameterList_t* GetParameterList()
        {
            return this.parameterList;
        }


    }
}
