/*
 * Sends resource assignment and release requests for a suite as events 1208 and 1209, each payload
 * packed by hand. Four-byte DIDs are written most significant byte first on a little-endian host,
 * followed by a two-byte suite flag in the same order. FrameMemoryAvail is read from State.
 */
using System;
using System.Text;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SystemResourceMgr : DeviceBase
    {
        public SystemResourceMgr(String Name, E_DID DID) : base(Name, DID) { }
        public IProperty FrameMemoryAvail { get { return State[SystemResourceMgrProperties.FrameMemoryAvail]; } }
        
        //-------------------------------------------------------------------------------BTN-1210--------------------------

        public void ReleaseResource(E_DID logicalDID, E_SuiteIDType suite)
        {
            // Convert.ToUInt32 takes the enum's numeric value; BitConverter then returns it in
            // host byte order.
            byte[] lgcDID = BitConverter.GetBytes(Convert.ToUInt32(logicalDID));

            UInt16 suiteFlag = 0;

            // E_Suite1 maps to flag 0 and E_Suite2 to 2; any other suite keeps the initial 0.
            if (suite == E_SuiteIDType.E_Suite1)
            {
                suiteFlag = 0;
            }
            else if (suite == E_SuiteIDType.E_Suite2)
            {
                suiteFlag = 2;
            }

            byte[] suiteData = BitConverter.GetBytes(suiteFlag);
            Int16 cmdLength = 6;
            byte[] cmdData = new byte[cmdLength];

            // Example: DID 0x01020304 gives lgcDID {04,03,02,01} on a little-endian host, written
            // here as {01,02,03,04}; E_Suite2 then appends {00,02}.
            cmdData[0] = lgcDID[3];
            cmdData[1] = lgcDID[2];
            cmdData[2] = lgcDID[1];
            cmdData[3] = lgcDID[0];
            cmdData[4] = suiteData[1];
            cmdData[5] = suiteData[0];

            SendEvent((E_EID)1209, cmdData, cmdLength);
        }

        //-------------------------------------------------------------------------------BTN-1210------------------------- 
        public void AssignResource(E_DID logicalDID, E_DID physicalDID, E_SuiteIDType suite)
        {
            byte[] lgcDID = BitConverter.GetBytes(Convert.ToUInt32(logicalDID));
            byte[] phyDID = BitConverter.GetBytes(Convert.ToUInt32(physicalDID));

            UInt16 suiteFlag = 0;

            if (suite == E_SuiteIDType.E_Suite1)
            {
                suiteFlag = 0;
            }
            else if (suite == E_SuiteIDType.E_Suite2)
            {
                suiteFlag = 2;
            }
   
            byte[] suiteData = BitConverter.GetBytes(suiteFlag);
            // Ten bytes: logical DID, physical DID, then suite flag, each reversed as in
            // ReleaseResource.
            Int16 cmdLength = 10;
            byte[] cmdData = new byte[cmdLength];

            cmdData[0] = lgcDID[3];
            cmdData[1] = lgcDID[2];
            cmdData[2] = lgcDID[1];
            cmdData[3] = lgcDID[0];
            cmdData[4] = phyDID[3];
            cmdData[5] = phyDID[2];
            cmdData[6] = phyDID[1];
            cmdData[7] = phyDID[0];
            cmdData[8] = suiteData[1];
            cmdData[9] = suiteData[0];
          
            SendEvent((E_EID)1208, cmdData, cmdLength);
        }
    }
}
