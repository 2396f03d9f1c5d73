/*
 * Declares the callback delegate types that are handed to the native slot setters. It also
 * declares the managed enums, whose numbers are meant to be cast directly to and from their native
 * counterparts.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace Devices
{
    namespace UcppDotNet
    {

        #region delegates for event handlers

        /// <summary>
        /// These unsafe delegates pass native values by raw pointer, with no managed conversion.
        /// </summary>
        internal unsafe delegate void ReceiveTriggerHandler(String id, ParameterValue* e);

        internal unsafe delegate void ReceiveStateHandler(String id, ParameterValue* e);

        internal delegate void ReceiveSubscribeHandler(String id);

        internal delegate void ReceiveUnsubscribeHandler(String id);

        internal unsafe delegate void ReceiveCallHandler(String id, ParameterList* e);

        /// <summary>
        /// Carries the native status enum. UCPPServerDotNet.OnReceiveConnStatus casts it straight
        /// to EConnStatusDotNet, which depends on both enums using the same numbers.
        /// </summary>
        internal delegate void ReceiveConnStatusHandler(EConnStatus status);

        internal unsafe delegate void ReceiveConnectionHandler(UCPPConnection* connection);

        #endregion

        /// <summary>
        /// The numbers repeat those listed for ETransport, so a plain cast converts in either
        /// direction.
        /// </summary>
        public enum ETransportDotNet : int
        {
            /// <summary>
            /// ETransport::kStream
            /// <p>Value= 1 </p>
            /// </summary>
            kStream = 1,
            /// <summary>
            /// ETransport::kDatagram
            /// <p>Value= 0 </p>
            /// </summary>
            kDatagram = 0,
        }
        public enum EConnStatusDotNet : int
        {
            /// <summary>
            /// EConnStatus::kDisconnected
            /// <p>Value= 1 </p>
            /// </summary>
            kDisconnected = 1,
            /// <summary>
            /// EConnStatus::kConnected
            /// <p>Value= 0 </p>
            /// </summary>
            kConnected = 0,
        }
        /// <summary>
        /// The values are character codes widened to int: kConnModeRealtime is 84,
        /// kConnModeReliable 82 and kConnModeDontCare 68. SetSendMode and SetReceiveMode cast them
        /// to EConnMode unchanged.
        /// </summary>
        public enum EConnModeDotNet : int
        {
            /// <summary>
            /// EConnMode::kConnModeRealtime
            /// <p>Value= 'T' </p>
            /// </summary>
            kConnModeRealtime = 'T',
            /// <summary>
            /// EConnMode::kConnModeReliable
            /// <p>Value= 'R' </p>
            /// </summary>
            kConnModeReliable = 'R',
            /// <summary>
            /// EConnMode::kConnModeDontCare
            /// <p>Value= 'D' </p>
            /// </summary>
            kConnModeDontCare = 'D',
        }
    }
}
