/*
 * Defines the units of work the provider queue runs. Each task reads the live connection through
 * its ConnectionProvider when it executes, not when it is created. Every concrete task catches and
 * logs its own exceptions, so a failing call does not stop the pump from taking the next task.
 */
using LogNut;
using System;

namespace Devices
{
    public abstract class UcppTask
    {
        public abstract void ProcessMessage();
        public IUCPPConnectionProvider ConnectionProvider { get; set; }
    }

    public class UcppSetReliableMode : UcppTask
    {
        public override void ProcessMessage()
        {
            try
            {
                ConnectionProvider.Connection.SetSendMode(UcppDotNet.EConnModeDotNet.kConnModeReliable);
                ConnectionProvider.Connection.SetReceiveMode(UcppDotNet.EConnModeDotNet.kConnModeReliable);
            }
            catch (Exception ex)
            { 
                LogManager.LogException(ex);
            }
        }
    }

    public abstract class UcppSidTask : UcppTask
    {
        public string SID { get; set; }

        /// <summary>
        /// Two tasks are equal when their runtime types match and their SIDs are equal. A subscribe
        /// and an unsubscribe for the same SID therefore stay distinct, and both remain queued.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;

            if (obj.GetType() == GetType())
            {
                result = (obj as UcppSidTask).SID == SID;
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Combines type and SID the same way Equals compares them, so hashing stays consistent
            // with equality.
            return GetType().GetHashCode() ^ SID.GetHashCode();
        }
    }

    public class UcppSubscribe : UcppSidTask
    {
        public override void ProcessMessage()
        {
            try
            {
                ConnectionProvider.Connection.Subscribe(SID);

                string trace = string.Format("Panel Subscription: sid={0}", SID);
                System.Diagnostics.Trace.WriteLine(trace, "INFO_PANEL");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }

    public class UcppUnsubscribe : UcppSidTask
    {
        public override void ProcessMessage()
        {
            try
            {
                ConnectionProvider.Connection.Unsubscribe(SID);

                string trace = string.Format("Panel Unsubscribtion: sid={0}", SID);
                System.Diagnostics.Trace.WriteLine(trace, "INFO_PANEL");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }

    public class UcppCallFunctionId : UcppTask
    {
        /// <summary>
        /// This is not a SID task, so it uses reference equality and every call request is queued
        /// separately.
        /// </summary>
        public string FID { get; set; }
        public UcppDotNet.ParameterListDotNet ParamList { get; set; }

        public override void ProcessMessage()
        {
            try
            {
                ConnectionProvider.Connection.CallFunctionId(FID, ParamList);
                System.Diagnostics.Trace.WriteLine(new object[] { FID, ParamList }, "INFO_PANEL");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
    }
}
