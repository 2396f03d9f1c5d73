using System;
using CplClient;
using Devices.CplParameters;


namespace Devices
{
    public class SysResourceMgr : DeviceBase
    {
        public SysResourceMgr(String Name, CplClient.E_DID DID) : base(Name, DID) { }
        public IProperty SysStatePoolCKAvail { get { return State[SysResourceMgrProperties.SysStatePoolCKAvail]; } }
        public IProperty SysStatePoolTEAvail { get { return State[SysResourceMgrProperties.SysStatePoolTEAvail]; } }

        //-----------------------------------------------------------------------------------//
        // BTN-1207/BTN-1208: MediaServer send timestamp for logging errors                  //
        //-----------------------------------------------------------------------------------//
        public void SendEventLogTimestamp(byte[] eventData)
        {
            try
            {
                // The length is cast to Int16, so payloads over 32767 bytes would wrap; all
                // exceptions are swallowed silently.
                SendEvent((E_EID)700, eventData, (Int16)eventData.Length);
            }
            catch { }
        }

        //--------------------------------------------BTN-1210--------------------------------------------//
        // send an event to SystemSwitcher to assign resources needed by a suite based on suite definition //
        //------------------------------------------------------------------------------------------------//
        public void SendEventSuiteAssignResource(byte[] eventData)
        {
            try
            {
                // Event 1200 carries a caller-built payload, and it is sent as given with no
                // checks.
                SendEvent((E_EID)1200, eventData, (Int16)eventData.Length);
            }
            catch { }
        }

        //---------------------------------------------BTN-1210-------------------------------------------//
        //  handler of releasing resources when suite system start or ends
        //------------------------------------------------------------------------------------------------//
        public void SendEventSuiteReleaseResources(byte[] eventData)
        {
            try
            {
                // Event 1201 releases resources; as with the others, a failure is swallowed
                // without logging.
                SendEvent((E_EID)1201, eventData, (Int16)eventData.Length);
            }
            catch { }
        }

        //---------------------------------------------BTN-1210-------------------------------------------//
        //  handler of releasing all assigned resources when MANAGER system starts
        //------------------------------------------------------------------------------------------------//
        public void SendEventSuiteReleaseResourcesAll()
        {
            try
            {
                // Event 1203 carries no payload, so all assigned resources are released.
                SendEvent((E_EID)1203);
            }
            catch { }
        }

        //---------------------------------------------BTN-1210---------------------------------------------//
        //  handler of setting TE per suite for MANAGER system to exceed TE with in MANAGER license reservation
        //--------------------------------------------------------------------------------------------------//
        public void SendEventSuiteSetTEPoolSize(byte[] eventData)
        {
            try
            {
                // Event 1205 sets the TE pool size per suite from the caller's payload.
                SendEvent((E_EID)1205, eventData, (Int16)eventData.Length);
            }
            catch { }
        }

        //---------------------------------------------BTN-1210----------------------------------------------//
        // post the event for SSW to release all resource in the idle queue if required 
        // when new suite goes on line or MANAGER removes the resource from one suite
        //---------------------------------------------------------------------------------------------------//
        public void SendEventSuiteAcquireDesired()
        {
            try
            {
                // Event 1204 carries no payload.
                SendEvent((E_EID)1204);
            }
            catch { }
        }


    }
}
