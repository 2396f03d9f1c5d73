/*
 * Checks CPLDeviceIdEncoder against named E_DID members and against CPLClient.GetChannelID. EDPM
 * channel DIDs must decode back to their EDPM and channel, and named M/E, keyer, user-transition
 * and EDPM DIDs must equal their encoded forms. Decode overloads must invert Encode and leave
 * their ref arguments alone for DIDs of another kind. Member names are built as strings and
 * resolved with Enum.Parse, so a missing name throws instead of failing an assertion.
 */
using System;
using CplClient;
using Devices.CPLClientDotNet;
using Xunit;

namespace Tests
{
    public class DeviceIdTests
    {
        [Fact]
        public void EdpmChannelDidsDecodeThroughGetChannelID()
        {
            // Channels 0 to 5 map to the members named Channel1 to Channel6, whose numbering
            // starts at one.
            for (int channel = 0; channel < 6; channel++)
            {
                E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eLogicalMEId.kBkDGnlk, (KeyerIDType)channel, eEMemLevel.AirEdit_None);

                global::CplClient.CPLClient.GetChannelID(did, out int edpm, out int decodedChannel);

                // GetChannelID gives back the numeric value of kBkDGnlk as the EDPM.
                Assert.Equal((int)eLogicalMEId.kBkDGnlk, edpm);
                Assert.Equal(channel, decodedChannel);
                Assert.Equal(did, (E_DID)Enum.Parse(typeof(E_DID), "kDIDEDPM1Channel" + (channel + 1)));
            }
        }

        [Fact]
        public void NamedMixEffectDidsAreTheEncodedDevices()
        {
            // M/E indexes 0 to 4 match the names ME1 to ME5; keyer 5 matches Keyer6, and user
            // transition 5 on the secondary partition matches Part2UserTrans6.
            for (int me = 0; me < 5; me++)
            {
                Assert.Equal(CPLDeviceIdEncoder.Encode((eLogicalMEId)me, eEMemLevel.IProcessed, eFieldPresent.Frame, eMEPartitionType.MEPartition),
                    (uint)(E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + (me + 1)));
                Assert.Equal(CPLDeviceIdEncoder.Encode((eLogicalMEId)me, (KeyerIDType)5, eEMemLevel.AirEdit_None),
                    (uint)(E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + (me + 1) + "Keyer6"));
                Assert.Equal(CPLDeviceIdEncoder.Encode((eLogicalMEId)me, eMEPartitionType.Secondary, (eUserTransID)5),
                    (uint)(E_DID)Enum.Parse(typeof(E_DID), "kDIDME" + (me + 1) + "Part2UserTrans6"));
            }
            Assert.Equal(CPLDeviceIdEncoder.Encode(eLogicalMEId.kBkDGnlk, eMEPartitionType.kPartitionTypePrimary, eEMemLevel.IProcessed), (uint)E_DID.kDIDEDPM1Base);
        }

        [Fact]
        public void DecodeInvertsEncodeAndLeavesOtherDidsAlone()
        {
            eLogicalMEId me = eLogicalMEId.None;
            KeyerIDType keyer = KeyerIDType.Key1;
            eEMemLevel level = eEMemLevel.IProcessed;
            // Encoding M/E 3, keyer 4 and level 1, then decoding, must give back the same three
            // values through the ref arguments.
            CPLDeviceIdEncoder.Decode(CPLDeviceIdEncoder.Encode((eLogicalMEId)3, (KeyerIDType)4, eEMemLevel.EMEMLEVEL1), ref me, ref keyer, ref level);
            Assert.Equal(((eLogicalMEId)3, (KeyerIDType)4, eEMemLevel.EMEMLEVEL1), (me, keyer, level));

            eMEPartitionType partition = eMEPartitionType.PartitionA;
            me = eLogicalMEId.None;
            // A keyer DID given to the partition overload leaves me and partition exactly as they
            // were set before the call.
            CPLDeviceIdEncoder.Decode((uint)E_DID.kDIDME2Keyer1, ref me, ref partition, ref level);
            Assert.Equal((eLogicalMEId.None, eMEPartitionType.PartitionA), (me, partition));

            ePBus2DeviceConfigNumberType config = ePBus2DeviceConfigNumberType.None;
            ePBus2Trigger trigger = ePBus2Trigger.None;
            // The PBus2 config and trigger overloads must round-trip 23 and 15 with the master
            // pattern level.
            CPLDeviceIdEncoder.Decode(CPLDeviceIdEncoder.Encode((ePBus2DeviceConfigNumberType)23, (ePBus2Trigger)15, eEMemLevel.kEMemLevelMasterPattern), ref config, ref trigger, ref level);
            Assert.Equal(((ePBus2DeviceConfigNumberType)23, (ePBus2Trigger)15, eEMemLevel.kEMemLevelMasterPattern), (config, trigger, level));
        }

        [Fact]
        public void GpiOutputDecodesFromItsSystemConfigDid()
        {
            // A GPI output DID is wrapped as a system config device ID, and both decodes below
            // start from that one config DID.
            uint gpiDid = CPLDeviceIdEncoder.Encode((eGPIOutType)31, eEMemLevel.IProcessed);
            uint configDid = CPLDeviceIdEncoder.Encode((SystemConfigDeviceIDType)gpiDid);

            SystemConfigDeviceIDType device = (SystemConfigDeviceIDType)0;
            // Decoding as a system config device gives back the original GPI DID unchanged.
            CPLDeviceIdEncoder.Decode(configDid, ref device);
            eGPIOutType output = eGPIOutType.Out1;
            eEMemLevel level = eEMemLevel.kEMemLevelMasterPattern;
            // The GPI overload reads output 31 and its level straight from the config DID.
            CPLDeviceIdEncoder.Decode(configDid, ref output, ref level);

            Assert.Equal(gpiDid, (uint)device);
            Assert.Equal(((eGPIOutType)31, eEMemLevel.IProcessed), (output, level));
        }
    }
}
