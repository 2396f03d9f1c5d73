using System;

using ParameterList_t = global::ParameterList;

namespace Devices.UcppDotNet
{
    public partial class UCPPServerDotNet
    {
        /// <summary>
        /// Native call callback passed on to the public event.
        /// </summary>
        private unsafe void OnReceiveCall(String id, ParameterList_t* parameters)
        {
            CallHandler call = this.callHandler;
            if (call != null)
            {
                call(id, new ParameterListDotNet(parameters));
            }
        }
    }
}
