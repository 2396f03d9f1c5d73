/*
 * Shared base for the copy/swap device classes: it fixes the event ID and timeout that subclasses
 * pass to the command call, exposes this device's busy state, and builds the common item with
 * multi-byte fields in network byte order.
 */
using System;
using CplClient;
using Devices.CplParameters;
using System.Net;

namespace Devices
{
    public class CopySwapBase : DeviceBase
    {
        protected const E_EID CopySwapEventID = E_EID.kCopySwap;
        protected const short CopySwapTimeout = 25;

        public CopySwapBase(string Name, CplClient.E_DID DID) : base(Name, DID){}	
	
	    public IProperty Busy { get { return this.State[CplClient.E_PID.CPL_PID_BUSY]; } }

        /// <summary>
        /// Each int is narrowed to Int16 or Int32 before the byte swap, so out-of-range values
        /// throw OverflowException. For example, option 1 becomes 0x0001 and is stored as 256 on a
        /// little-endian host. Format and both source IDs stay zero.
        /// </summary>
        protected CopySwapItem CreateCopySwapItem(eCopySwapAction action, E_DID srcDevice, E_DID destDevice, int srcAction, int destAction, int option)
        {
            return new CopySwapItem
            {
                nFormat = 0x00,
                nCommand = Convert.ToByte(action),
                nOption = IPAddress.HostToNetworkOrder(Convert.ToInt16(option)),
                SrcAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(srcAction)),
                DestAction = IPAddress.HostToNetworkOrder(Convert.ToInt16(destAction)),
                lSrcDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(srcDevice)),
                lDestDID = IPAddress.HostToNetworkOrder(Convert.ToInt32(destDevice)),
                SrcSourceID = 0x00000000,
                DestSourceID = 0x00000000
            };
        }
    }
}
