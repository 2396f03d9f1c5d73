using System;
using System.Runtime.InteropServices;

namespace Devices.UcppDotNet
{
    partial class Helper
    {
        /// <summary>
        /// Converts a string to a native string; the caller frees it with Module1.delete.
        /// </summary>
        public static unsafe sbyte* ToUnmanagedString(String value)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(value);
        }
    }
}
