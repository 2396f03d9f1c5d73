using System;

namespace Devices.UcppDotNet
{
    public partial class ParameterListDotNet
    {
        /// <summary>
        /// Adds a numeric parameter to the parameter list.
        /// </summary>
        /// <param name="name">The name of the parameter</param>
        /// <param name="value">The value of the parameter</param>
        public void AddNumeric(String name, Int32 value)
        {
            Add(name, new ParameterValueDotNet(value));
        }

        /// <summary>
        /// Adds a boolean parameter to the parameter list.
        /// </summary>
        public void AddBoolean(String name, Boolean value)
        {
            Add(name, new ParameterValueDotNet(value));
        }

        /// <summary>
        /// Adds a floating point parameter to the parameter list.
        /// </summary>
        public void AddFloat(String name, Single value)
        {
            Add(name, new ParameterValueDotNet(value));
        }

        /// <summary>
        /// Adds a string parameter to the parameter list.
        /// </summary>
        public void AddString(String name, String value)
        {
            Add(name, new ParameterValueDotNet(value));
        }

        /// <summary>
        /// The native list copies the name and keeps the native value.
        /// </summary>
        private unsafe void Add(String name, ParameterValueDotNet value)
        {
            sbyte* namePtr = Helper.ToUnmanagedString(name);
            Module1.ParameterList_Add(this.parameterList, namePtr, value.GetParameterValue());
            Module1.delete(namePtr);
        }
    }
}
