using System;
using System.Runtime.CompilerServices;

using ParameterValue_t = global::ParameterValue;
using UCPPClient_t = global::UCPPClient;

namespace Devices.UcppDotNet
{
    public partial class UCPPClientDotNet
    {
        /// <summary>
        /// Callbacks handed to the native client; held here so they live as long as the client.
        /// </summary>
        private ReceiveStateHandler receiveStateHandler;
        private ReceiveConnStatusHandler receiveConnStatusHandler;

        /// <summary>
        /// Initializes a new instance of the UCPPClient class.
        /// </summary>
        public unsafe UCPPClientDotNet()
        {
            UCPPClient_t* memory = (UCPPClient_t*)Module1.@new((uint)sizeof(UCPPClient_t));
            bool constructed = false;
            try
            {
                this.ucppClient = memory != null ? Module1.UCPPClient_ctor(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory);
                }
            }
            this.receiveStateHandler = new ReceiveStateHandler(this.OnReceiveState);
            this.receiveConnStatusHandler = new ReceiveConnStatusHandler(this.OnReceiveConnStatus);
            Module1.UCPPClient_SetStateHandler(this.ucppClient, this.receiveStateHandler);
            Module1.ConnStatusSlot_SetHandler(&this.ucppClient->ConnStatus, this.receiveConnStatusHandler);
        }

        /// <summary>
        /// Native state callback passed on to UpdateState, with the state ID in the value.
        /// </summary>
        private unsafe void OnReceiveState(String id, ParameterValue_t* value)
        {
            ParameterValueDotNet state = new ParameterValueDotNet(value);
            state.ID = id;
            raise_UpdateState(state);
        }
    }
}
