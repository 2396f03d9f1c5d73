/*
 * Builds 32-bit device IDs by shifting and masking enum values into fixed bit fields under a
 * header byte, and reads some of them back. Every public Encode ends in Did, which puts the header
 * in bits 24-31 and cuts the rest to 24 bits. The ME element families build their bits through
 * Element, and the suite profile and system config IDs wrap another DID through Fold. Each Decode
 * first checks the header, and for elements and PBus also that bits 16-23 are clear. It writes its
 * ref arguments only when that check passes, so for any other DID the caller keeps its own values.
 * The class holds no state, so its methods can be called in any order.
 */
using CplClient;
using Devices.CPLClientDotNet.DIDEnums;

namespace Devices.CPLClientDotNet
{
    /// <summary>
    /// Packs the parts of a device into its device ID (DID) and unpacks them again.
    /// Bits 24-31 hold a header that tells the kind of device. The header byte alone tells the
    /// overload, except in the ME element families, which share a header and tell their children
    /// apart by a kind in bits 16-19:
    /// <list type="bullet">
    /// <item>partition (0x03), background (0x04) and keyer (0x08): logical ME in bits 0-3, the
    /// element in bits 4-7, the EMEM level in bits 8-15 and kind 0 for the element itself; a
    /// child keeps its index in bits 8-15 and any further part in bits 20-23. These are the
    /// bits that CPLHelper's decoders read (GetKeyerID, GetBkgdID, GetPartitionID,
    /// GetUserTransID), and an EDPM channel is a keyer of the EDPM's logical ME, so
    /// CPLClient.GetChannelID reads its EDPM and channel from bits 0-3 and 4-7.</item>
    /// <item>the ME itself (0x02): logical ME in bits 0-3, partition type in bits 4-7, level in
    /// bits 8-15, field in bits 16-19.</item>
    /// </list>
    /// Where the code builds the same device from a literal, the layout gives the same DID: the
    /// system components (0x01), the match and set definitions (0x7F, 0x82), the router sources
    /// (0x61), the external devices (0x3E), the sub-levels at level 1 (0x03, 0x08, 0x13, 0x3D, 0x6C)
    /// and the PBus IDs that EMemPrefs unpacks (0x60). The ME, PBus, machine control and
    /// GPI output DIDs leave bits 22 and 23 free for the E_DID flags EVERY and DID_ACQUIRE, and
    /// the DIDs that are folded into a suite profile or system config DID keep bits 16-23 clear.
    /// </summary>
    public static class CPLDeviceIdEncoder
    {
        #region Headers

        /// <summary>
        /// Each header must fit in one byte, since Did shifts it left by 24 in a uint. The values
        /// are all distinct, so the header alone tells families apart, with the in-family kinds
        /// doing the rest.
        /// </summary>
        const uint SystemHeader = 0x01;
        const uint MEHeader = 0x02;
        const uint PartitionHeader = 0x03;
        const uint BkgdHeader = 0x04;
        const uint WipeGenHeader = 0x05;
        const uint KeyerHeader = 0x08;
        const uint TEChannelHeader = 0x0B;
        const uint BkgdGenHeader = 0x13;
        const uint MEBusHeader = 0x16;
        const uint MEVideoProcHeader = 0x17;
        const uint RemAuxPanelHeader = 0x1C;
        const uint MachineControlSlotHeader = 0x1D;
        const uint MachineControlMapperHeader = 0x1E;
        const uint MachineControlHeader = 0x1F;
        const uint SuitePrefMachineControlHeader = 0x20;
        const uint SuitePrefHeader = 0x21;
        const uint SuitePrefRouterSourceHeader = 0x22;
        const uint RouterHeader = 0x23;
        const uint RouterSuiteHeader = 0x24;
        const uint SystemConfigHeader = 0x25;
        const uint CueDeviceHeader = 0x26;
        const uint ImageManagerHeader = 0x27;
        const uint ImageStoreHeader = 0x28;
        const uint ImageStoreOutputHeader = 0x29;
        const uint ImageStoreInputHeader = 0x2A;
        const uint ImageStoreBusHeader = 0x2B;
        const uint ExternalDeviceTypeHeader = 0x2C;
        const uint GpiOutputDeviceHeader = 0x2D;
        /// <summary>
        /// Outer header for Fold. The wrapped DID's own header is moved to bits 16-23, which is how
        /// the GPI output Decode recognises a wrapped GPIOutHeader DID.
        /// </summary>
        const uint SystemConfigDeviceHeader = 0x2E;
        const uint SuiteProfileDeviceHeader = 0x2F;
        const uint EthernetTallyHeader = 0x32;
        const uint EMemLevelHeader = 0x34;
        const uint ProtocolHeader = 0x36;
        const uint CtrlSurfaceHeader = 0x38;
        const uint AuxBusDelegationHeader = 0x3A;
        const uint GPIOutHeader = 0x3D;
        const uint SrcMachineHeader = 0x3E;
        const uint BusLinkingHeader = 0x41;
        const uint MatchDefEmemHeader = 0x42;
        const uint SetDefEmemHeader = 0x44;
        const uint MatchDefSourceHeader = 0x46;
        const uint SetDefConfigHeader = 0x48;
        const uint CameraHeader = 0x4A;
        const uint PhysicalMEHeader = 0x4B;
        const uint TallyCalcHeader = 0x58;
        const uint CtrlPointHeader = 0x5F;
        const uint PBusHeader = 0x60;
        const uint RouterSourceHeader = 0x61;
        const uint PBusTriggerHeader = 0x62;
        const uint PBusDeviceConfigHeader = 0x63;
        const uint PBusDeviceProfileHeader = 0x65;
        const uint BkgdBusPairHeader = 0x6C;
        const uint MatchDefHeader = 0x7F;
        const uint SetDefHeader = 0x82;

        // Kinds of the children of a partition, background or keyer (bits 16-19).
        const uint ElementKind = 0;
        /// <summary>
        /// Kinds go through Element's 4-bit mask, so values 0-15 are usable; the largest here is 6.
        /// </summary>
        const uint UserTransKind = 1;
        const uint TransWipeKind = 2;
        const uint TransWipeGenKind = 3;
        const uint TransWipeGenColorKind = 4;
        const uint PGMOutputKind = 5;
        const uint ResizerKind = 6;
        /// <summary>
        /// These kinds reuse the values 2 and 3 of the transition wipe kinds. They are only used
        /// under KeyerHeader, and the wipe kinds only under PartitionHeader, so header plus kind
        /// stays unique.
        /// </summary>
        const uint DualKeyWipeKind = 2;
        const uint PathGroupKind = 3;

        // Marks the aux panel DIDs of a control surface (bit 20).
        const uint AuxPanelKind = 1;

        #endregion

        #region Layout helpers

        /// <summary>
        /// The mask stops a too-wide low part from spilling into the header. For example, Did(0x08,
        /// 0x1000123) gives 0x08000123.
        /// </summary>
        static uint Did(uint header, uint low)
        {
            return (header << 24) | (low & 0x00FFFFFF);
        }

        /// <summary>
        /// Each part is masked to its field before shifting, so an out-of-range value is cut, not
        /// carried into its neighbour. Example: keyer header, kind 0, extra 0, index 1, element 2,
        /// me 3 gives 0x08000123.
        /// </summary>
        static uint Element(uint header, uint kind, uint extra, uint index, uint element, uint me)
        {
            return Did(header, ((extra & 0xF) << 20) | ((kind & 0xF) << 16) | ((index & 0xFF) << 8) | ((element & 0xF) << 4) | (me & 0xF));
        }

        /// <summary>
        /// Only the low byte of the level is kept, so a level value of 0x101 encodes as 0x01.
        /// </summary>
        static uint Level(eEMemLevel level)
        {
            return (uint)level & 0xFF;
        }

        /// <summary>
        /// Keeps the header of a DID in bits 16-23 and its low 16 bits, as
        /// CPLHelper.foldSuiteProfileDevice does, under the given header.
        /// </summary>
        static uint Fold(uint header, uint did)
        {
            // Example: folding 0x3D000105 under 0x2E gives 0x2E3D0105. Bits 16-23 of the inner DID
            // are dropped, so the round trip through Unfold is exact only when they were clear.
            return Did(header, (((did >> 24) & 0xFF) << 16) | (did & 0xFFFF));
        }

        static uint Unfold(uint did)
        {
            // Reverses Fold and drops the outer header. For example, 0x2E3D0105 becomes
            // 0x3D000105.
            return (((did >> 16) & 0xFF) << 24) | (did & 0xFFFF);
        }

        static uint Header(uint did)
        {
            // Because did is unsigned, the shift brings in zeros, so a header of 0x82 reads back
            // as 0x82 rather than a sign-extended value.
            return did >> 24;
        }

        /// <summary>
        /// True for the DID of a partition, background or keyer itself (kind 0, bits 16-23 clear).
        /// </summary>
        static bool IsElement(uint did, uint header)
        {
            // Requiring bits 16-23 to be zero rejects every child, which carries a nonzero kind or
            // extra, so a keyer resizer DID is not read as the keyer itself.
            return Header(did) == header && (did & 0x00FF0000) == 0;
        }

        #endregion

        #region Mix effects, partitions, backgrounds and keyers

        public static uint Encode(eLogicalMEId me, eEMemLevel level, eFieldPresent field, eMEPartitionType partition)
        {
            // Example: me 1, partition 2, level 1, field 3 gives 0x02030121. Bits 20-23 stay zero.
            return Did(MEHeader, (((uint)field & 0xF) << 16) | (Level(level) << 8) | (((uint)partition & 0xF) << 4) | ((uint)me & 0xF));
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eEMemLevel level)
        {
            // The partition itself uses kind 0, with the level as the index in bits 8-15.
            return Element(PartitionHeader, ElementKind, 0, Level(level), (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eUserTransID userTrans)
        {
            // Kind 1 in bits 16-19. The user transition uses only bits 8-11 of the index byte.
            return Element(PartitionHeader, UserTransKind, 0, (uint)userTrans & 0xF, (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eTransWipe transWipe)
        {
            // Kind 2. The transition wipe is in bits 8-11, and bits 12-15 are zero.
            return Element(PartitionHeader, TransWipeKind, 0, (uint)transWipe & 0xF, (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eTransWipe transWipe, eTransWipeGenType gen)
        {
            // Kind 3. The index byte packs the generator in its high nibble and the wipe in its
            // low one; generator 2 with wipe 1 gives index 0x21, that is bits 8-15 = 0x21.
            return Element(PartitionHeader, TransWipeGenKind, 0, (((uint)gen & 0xF) << 4) | ((uint)transWipe & 0xF), (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eTransWipe transWipe, eTransWipeGenType gen, ColorIDType color)
        {
            // Kind 4, with the index laid out as for kind 3 and the color in bits 20-23. Element
            // keeps only the color's low 4 bits.
            return Element(PartitionHeader, TransWipeGenColorKind, (uint)color, (((uint)gen & 0xF) << 4) | ((uint)transWipe & 0xF), (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eMEPGMOutputType output)
        {
            // Kind 5. The output type is in bits 8-11.
            return Element(PartitionHeader, PGMOutputKind, 0, (uint)output & 0xF, (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEPartitionType partition, eResizerType resizer, eEMemLevel level)
        {
            // Kind 6. The resizer is in bits 20-23 and the level stays in bits 8-15, as for the
            // partition itself.
            return Element(PartitionHeader, ResizerKind, (uint)resizer, Level(level), (uint)partition, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, BkgdIDType bkgd, eEMemLevel level)
        {
            // The background itself uses kind 0, so it is the form that the background Decode
            // accepts.
            return Element(BkgdHeader, ElementKind, 0, Level(level), (uint)bkgd, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, BkgdIDType bkgd, eResizerType resizer, eEMemLevel level)
        {
            // The same kind 6 as the partition resizer, told apart by BkgdHeader.
            return Element(BkgdHeader, ResizerKind, (uint)resizer, Level(level), (uint)bkgd, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, KeyerIDType keyer, eEMemLevel level)
        {
            // The keyer itself, with kind 0; the keyer Decode below reverses exactly this layout.
            return Element(KeyerHeader, ElementKind, 0, Level(level), (uint)keyer, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, KeyerIDType keyer, eResizerType resizer, eEMemLevel level)
        {
            // The resizer is in bits 20-23; only its low 4 bits survive Element's mask.
            return Element(KeyerHeader, ResizerKind, (uint)resizer, Level(level), (uint)keyer, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, KeyerIDType keyer, eDualKeyWipeID dualKeyWipe, eEMemLevel level)
        {
            // Kind 2 under the keyer header. The dual key wipe goes in the extra field, bits
            // 20-23.
            return Element(KeyerHeader, DualKeyWipeKind, (uint)dualKeyWipe, Level(level), (uint)keyer, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, KeyerIDType keyer, ePathGroupMEKeyer pathGroup)
        {
            // Kind 3. The path group takes the whole index byte, bits 8-15, and has no level.
            return Element(KeyerHeader, PathGroupKind, 0, (uint)pathGroup, (uint)keyer, (uint)me);
        }

        /// <summary>
        /// The channel is in bits 8-15, so bits 4-7 stay clear for the offset that DPM adds to the
        /// background inputs.
        /// </summary>
        public static uint Encode(eLogicalMEId me, TEChannelIDType channel, eEMemLevel level)
        {
            // The level is in bits 16-23 and the ME in bits 0-3.
            return Did(TEChannelHeader, (Level(level) << 16) | (((uint)channel & 0xFF) << 8) | ((uint)me & 0xF));
        }

        public static uint Encode(eLogicalMEId me, WipeGenIDType wipeGen, eEMemLevel level)
        {
            // The wipe generator uses the element layout with kind 0 under its own header.
            return Element(WipeGenHeader, ElementKind, 0, Level(level), (uint)wipeGen, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, BkgdBusPairIDType busPair, eEMemLevel level)
        {
            // The same layout as the wipe generator, under the bus pair header.
            return Element(BkgdBusPairHeader, ElementKind, 0, Level(level), (uint)busPair, (uint)me);
        }

        public static uint Encode(eLogicalMEId me, eMEBusIDType bus)
        {
            // The bus is in bits 4-7 and the ME in bits 0-3. All higher low bits are zero.
            return Did(MEBusHeader, (((uint)bus & 0xF) << 4) | ((uint)me & 0xF));
        }

        public static uint Encode(eLogicalMEId me, ePathGroupMEVideoProc pathGroup)
        {
            // The same layout as the ME bus, under the video processing header.
            return Did(MEVideoProcHeader, (((uint)pathGroup & 0xF) << 4) | ((uint)me & 0xF));
        }

        public static void Decode(uint did, ref eLogicalMEId me, ref KeyerIDType keyer, ref eEMemLevel level)
        {
            // For any DID that is not a plain keyer, including keyer children, the refs are left
            // as passed in.
            if (IsElement(did, KeyerHeader))
            {
                // Example: 0x08000123 gives me 3, keyer 2 and level 1.
                me = (eLogicalMEId)(did & 0xF);
                keyer = (KeyerIDType)((did >> 4) & 0xF);
                level = (eEMemLevel)((did >> 8) & 0xFF);
            }
        }

        public static void Decode(uint did, ref eLogicalMEId me, ref BkgdIDType bkgd, ref eEMemLevel level)
        {
            // Reverses the background Encode with kind 0. Background resizer DIDs fail this check
            // and leave the refs as passed in.
            if (IsElement(did, BkgdHeader))
            {
                me = (eLogicalMEId)(did & 0xF);
                bkgd = (BkgdIDType)((did >> 4) & 0xF);
                level = (eEMemLevel)((did >> 8) & 0xFF);
            }
        }

        public static void Decode(uint did, ref eLogicalMEId me, ref eMEPartitionType partition, ref eEMemLevel level)
        {
            // Reverses the partition Encode with kind 0. Partition children such as user
            // transitions or wipes fail the check.
            if (IsElement(did, PartitionHeader))
            {
                me = (eLogicalMEId)(did & 0xF);
                partition = (eMEPartitionType)((did >> 4) & 0xF);
                level = (eEMemLevel)((did >> 8) & 0xFF);
            }
        }

        #endregion

        #region System, suites and control surfaces

        /// <summary>
        /// The copy/swap object in bits 12-15 and the component in the low byte, from the system
        /// list base (as Shared.Support.GetSystemDID).
        /// </summary>
        public static uint Encode(E_SystemComponents component, eCopySwapObjID copySwapObj)
        {
            // Bits 8-11 and 16-23 stay zero. For example, component 5 with copy/swap object 2
            // gives 0x01002005.
            return Did(SystemHeader, (((uint)copySwapObj & 0xF) << 12) | ((uint)component & 0xFF));
        }

        public static uint Encode(eSystemConfig config, SuiteIDType suite)
        {
            // The config is in bits 8-15 and the suite in bits 0-7.
            return Did(SystemConfigHeader, (((uint)config & 0xFF) << 8) | ((uint)suite & 0xFF));
        }

        public static uint Encode(SuiteIDType suite, eDeviceSelectIDType deviceSelect)
        {
            // The suite is in bits 8-15 and the selected device in bits 0-7.
            return Did(CueDeviceHeader, (((uint)suite & 0xFF) << 8) | ((uint)deviceSelect & 0xFF));
        }

        public static uint Encode(SystemConfigDeviceIDType device)
        {
            // The enum value is taken as a DID and wrapped, so its own header ends up in bits
            // 16-23.
            return Fold(SystemConfigDeviceHeader, (uint)device);
        }

        public static uint Encode(SuiteProfileDeviceIDType device)
        {
            // Wrapped the same way as the system config device, under the suite profile header.
            return Fold(SuiteProfileDeviceHeader, (uint)device);
        }

        public static void Decode(uint did, ref SystemConfigDeviceIDType device)
        {
            // Unfold gives back the inner DID. A DID with any other header leaves the device as
            // passed in.
            if (Header(did) == SystemConfigDeviceHeader)
                device = (SystemConfigDeviceIDType)Unfold(did);
        }

        public static uint Encode(eSuitePref suitePref)
        {
            // Only the low byte of the preference is kept; bits 8-23 are zero.
            return Did(SuitePrefHeader, (uint)suitePref & 0xFF);
        }

        public static uint Encode(eSuitePref suitePref, eMachineControlObjectType machineObject)
        {
            // The preference is in bits 8-15 and the machine control object in bits 0-7.
            return Did(SuitePrefMachineControlHeader, (((uint)suitePref & 0xFF) << 8) | ((uint)machineObject & 0xFF));
        }

        public static uint Encode(eCtrlSurface surface)
        {
            // Bits 8-23 are zero, which sets it apart from the aux panel form that has bit 20 set.
            return Did(CtrlSurfaceHeader, (uint)surface & 0xFF);
        }

        public static uint Encode(eCtrlSurface surface, AuxPanelIDType auxPanel, eAuxBusDelegSection section)
        {
            // Bit 20 marks the aux panel form. The section is in bits 16-19, the panel in 8-15 and
            // the surface in 0-7.
            return Did(CtrlSurfaceHeader, (AuxPanelKind << 20) | (((uint)section & 0xF) << 16) | (((uint)auxPanel & 0xFF) << 8) | ((uint)surface & 0xFF));
        }

        /// <summary>
        /// The button is in bits 8-15, where SystemManager reads it back.
        /// </summary>
        public static uint Encode(E_CrossbarTypes crossbar, eAuxBusDelegationButton button, eAuxBusDelegSection section)
        {
            // The section is in bits 16-19 and the crossbar in bits 0-7.
            return Did(AuxBusDelegationHeader, (((uint)section & 0xF) << 16) | (((uint)button & 0xFF) << 8) | ((uint)crossbar & 0xFF));
        }

        public static uint Encode(eRemAuxPanelDevice device)
        {
            // Only the low byte of the device is kept.
            return Did(RemAuxPanelHeader, (uint)device & 0xFF);
        }

        public static uint Encode(CtrlPointIDType ctrlPoint)
        {
            // Only 4 bits are kept, so control point values above 15 wrap, for example 17 becomes
            // 1.
            return Did(CtrlPointHeader, (uint)ctrlPoint & 0xF);
        }

        public static uint Encode(ePhysicalMEId physicalME)
        {
            // Only the low 4 bits of the physical ME are kept.
            return Did(PhysicalMEHeader, (uint)physicalME & 0xF);
        }

        public static uint Encode(eEthernetTallyID tally)
        {
            // Only the low byte of the tally ID is kept.
            return Did(EthernetTallyHeader, (uint)tally & 0xFF);
        }

        public static uint Encode(eTallyCalcID tallyCalc, int instance)
        {
            // Only the low 4 bits of each part are kept, so an instance of 17 encodes as 1.
            return Did(TallyCalcHeader, (((uint)tallyCalc & 0xF) << 4) | ((uint)instance & 0xF));
        }

        public static uint Encode(ProtocolType protocol, int instance)
        {
            // The protocol is in bits 8-15 and the instance in bits 0-7, so instances run 0-255.
            return Did(ProtocolHeader, (((uint)protocol & 0xFF) << 8) | ((uint)instance & 0xFF));
        }

        public static uint Encode(eCameraID camera)
        {
            // The camera takes the low 16 bits; bits 16-23 are zero.
            return Did(CameraHeader, (uint)camera & 0xFFFF);
        }

        #endregion

        #region Machine control and external devices

        public static uint Encode(eMachineControlObjectType machineObject)
        {
            // Only the low byte of the object type is kept.
            return Did(MachineControlHeader, (uint)machineObject & 0xFF);
        }

        public static uint Encode(PanelMachineControlDeviceSlots slot)
        {
            // Only the low byte of the slot is kept.
            return Did(MachineControlSlotHeader, (uint)slot & 0xFF);
        }

        public static uint Encode(eMachineControlMapperObjectType mapperObject, InstanceIDType instance)
        {
            // The mapper object is in bits 16-23 and the instance in bits 0-15.
            return Did(MachineControlMapperHeader, (((uint)mapperObject & 0xFF) << 16) | ((uint)instance & 0xFFFF));
        }

        /// <summary>
        /// The instance is in bits 4-11, where CPLHelper.GetExtDevID reads it, the level from bit
        /// 12 and the object type in bits 0-3.
        /// </summary>
        public static uint Encode(eSrcMachineObjectType objectType, InstanceIDType instance, eEMemLevel level)
        {
            // The level fills bits 12-19. Example: object type 2, instance 5, level 1 gives
            // 0x3E001052.
            return Did(SrcMachineHeader, (Level(level) << 12) | (((uint)instance & 0xFF) << 4) | ((uint)objectType & 0xF));
        }

        public static uint Encode(eExternalDeviceType deviceType, InstanceIDType instance)
        {
            // The device type is in bits 8-15 and the instance in bits 0-7.
            return Did(ExternalDeviceTypeHeader, (((uint)deviceType & 0xFF) << 8) | ((uint)instance & 0xFF));
        }

        #endregion

        #region Routers

        public static uint Encode(eRouterIDType router, eEMemLevel level)
        {
            // The level is in bits 8-15 and the router in bits 0-3. Bits 4-7 stay zero.
            return Did(RouterHeader, (Level(level) << 8) | ((uint)router & 0xF));
        }

        public static uint Encode(eRouterIDType router, SuiteIDType suite, eEMemLevel level)
        {
            // The same as the plain router form, with the suite added in bits 4-7.
            return Did(RouterSuiteHeader, (Level(level) << 8) | (((uint)suite & 0xF) << 4) | ((uint)router & 0xF));
        }

        public static uint Encode(eRouterIDType router, SourceIDType source)
        {
            // The source fills bits 4-19. Example: router 1, source 0x0123 gives 0x61001231.
            return Did(RouterSourceHeader, (((uint)source & 0xFFFF) << 4) | ((uint)router & 0xF));
        }

        public static uint Encode(eSuitePref suitePref, eRouterIDType router, SourceIDType source)
        {
            // The preference uses bits 20-23, above the router source layout, so all 24 low bits
            // can be in use.
            return Did(SuitePrefRouterSourceHeader, (((uint)suitePref & 0xF) << 20) | (((uint)source & 0xFFFF) << 4) | ((uint)router & 0xF));
        }

        #endregion

        #region Image store

        public static uint Encode(eImageManager manager)
        {
            // Only the low byte of the manager is kept.
            return Did(ImageManagerHeader, (uint)manager & 0xFF);
        }

        public static uint Encode(eImageStoreChannelType channel, eImageStoreType storeType)
        {
            // The store type is in bits 8-15 and the channel in bits 0-7.
            return Did(ImageStoreHeader, (((uint)storeType & 0xFF) << 8) | ((uint)channel & 0xFF));
        }

        public static uint Encode(eImageStoreChannelType channel, eImageStoreOutputType outputType, eEMemLevel level)
        {
            // The level is in bits 8-15, the channel in bits 4-7 and the output type in bits 0-3.
            return Did(ImageStoreOutputHeader, (Level(level) << 8) | (((uint)channel & 0xF) << 4) | ((uint)outputType & 0xF));
        }

        public static uint Encode(eImageStoreChannelType channel, eImageStoreInputType inputType, eEMemLevel level)
        {
            // The same layout as the image store output, under the input header.
            return Did(ImageStoreInputHeader, (Level(level) << 8) | (((uint)channel & 0xF) << 4) | ((uint)inputType & 0xF));
        }

        /// <summary>
        /// The channel, counted from StoreChannel1, is in bits 12-15, where AuxBusManager reads the
        /// image store bus.
        /// </summary>
        public static uint Encode(eImageStoreChannelType channel, AuxVideoVideoKeyBusIDType busGroup, BusIDType bus, eEMemLevel level)
        {
            // Example: StoreChannel1 + 2, bus group 1, bus 3, level 1 gives 0x2B012013.
            // StoreChannel1 itself encodes as 0.
            return Did(ImageStoreBusHeader, (Level(level) << 16) | ((((uint)channel - (uint)eImageStoreChannelType.StoreChannel1) & 0xF) << 12) | (((uint)busGroup & 0xF) << 4) | ((uint)bus & 0xF));
        }

        #endregion

        #region GPI outputs

        public static uint Encode(eGpiOutputDeviceType deviceType, eGPIOutType output)
        {
            // The device type is in bits 8-15 and the output in bits 0-7. This is the layout the
            // matching Decode reads back.
            return Did(GpiOutputDeviceHeader, (((uint)deviceType & 0xFF) << 8) | ((uint)output & 0xFF));
        }

        public static void Decode(uint did, ref eGpiOutputDeviceType deviceType, ref eGPIOutType output)
        {
            if (Header(did) == GpiOutputDeviceHeader)
            {
                // For other headers, both refs are left as passed in.
                deviceType = (eGpiOutputDeviceType)((did >> 8) & 0xFF);
                output = (eGPIOutType)(did & 0xFF);
            }
        }

        public static uint Encode(eGPIOutType output, eEMemLevel level)
        {
            // The level is in bits 8-15 and the output in bits 0-7.
            return Did(GPIOutHeader, (Level(level) << 8) | ((uint)output & 0xFF));
        }

        /// <summary>
        /// Also reads a GPI output DID folded into its system config DID.
        /// </summary>
        public static void Decode(uint did, ref eGPIOutType output, ref eEMemLevel level)
        {
            // Unwrapping first makes a folded 0x2E3D0105 read the same as the bare 0x3D000105. A
            // fold around any other header then fails the next check.
            if (Header(did) == SystemConfigDeviceHeader)
                did = Unfold(did);
            if (Header(did) == GPIOutHeader)
            {
                // For 0x3D000105, this gives output 5 and level 1.
                output = (eGPIOutType)(did & 0xFF);
                level = (eEMemLevel)((did >> 8) & 0xFF);
            }
        }

        #endregion

        #region PBus

        /// <summary>
        /// PBus numbers above 15 carry into bits 12-15; the level is in bits 4-11.
        /// </summary>
        public static uint Encode(ePBus2NumberType pbus, eEMemLevel level)
        {
            // Example: PBus 0x23, level 1 gives 0x60002013. Only 8 bits of the PBus number
            // survive.
            return Did(PBusHeader, ((((uint)pbus >> 4) & 0xF) << 12) | (Level(level) << 4) | ((uint)pbus & 0xF));
        }

        public static void Decode(uint did, ref ePBus2NumberType pbus, ref eEMemLevel level)
        {
            // A DID with any bit in 16-23 set is not decoded, and the refs stay as passed in.
            if (Header(did) == PBusHeader && (did & 0x00FF0000) == 0)
            {
                // This puts back the high nibble from bits 12-15. For example, 0x60002013 gives
                // PBus 0x23 and level 1.
                pbus = (ePBus2NumberType)((((did >> 12) & 0xF) << 4) | (did & 0xF));
                level = (eEMemLevel)((did >> 4) & 0xFF);
            }
        }

        public static uint Encode(ePBus2NumberType pbus, ePBus2Trigger trigger, eEMemLevel level)
        {
            // Here the PBus number takes the whole low byte, unlike the split form above. The
            // trigger is in bits 16-23 and the level in bits 8-15.
            return Did(PBusTriggerHeader, (((uint)trigger & 0xFF) << 16) | (Level(level) << 8) | ((uint)pbus & 0xFF));
        }

        public static uint Encode(ePBus2DeviceConfigNumberType config, ePBus2Trigger trigger, eEMemLevel level)
        {
            // The same layout as the trigger form, with the config number in bits 0-7.
            return Did(PBusDeviceConfigHeader, (((uint)trigger & 0xFF) << 16) | (Level(level) << 8) | ((uint)config & 0xFF));
        }

        public static void Decode(uint did, ref ePBus2DeviceConfigNumberType config, ref ePBus2Trigger trigger, ref eEMemLevel level)
        {
            if (Header(did) == PBusDeviceConfigHeader)
            {
                // This reverses the matching Encode field by field. Other headers leave all three
                // refs untouched.
                config = (ePBus2DeviceConfigNumberType)(did & 0xFF);
                trigger = (ePBus2Trigger)((did >> 16) & 0xFF);
                level = (eEMemLevel)((did >> 8) & 0xFF);
            }
        }

        public static uint Encode(ePBus2DeviceProfileNumberType profile, ePBus2Trigger trigger, eEMemLevel level)
        {
            // The same layout as the device config form, under the profile header.
            return Did(PBusDeviceProfileHeader, (((uint)trigger & 0xFF) << 16) | (Level(level) << 8) | ((uint)profile & 0xFF));
        }

        #endregion

        #region EMEM levels, definitions, bus linking and background generators

        public static uint Encode(eEMemLevel level, eEMemLevel subLevel)
        {
            // The level is in bits 16-23 and the sub-level in bits 4-11. Bits 0-3 and 12-15 stay
            // zero.
            return Did(EMemLevelHeader, (Level(level) << 16) | (Level(subLevel) << 4));
        }

        public static uint Encode(eMatchDefEmem matchDefEmem, eEMemLevel level)
        {
            // The level is in bits 8-15 and the match definition in bits 0-7.
            return Did(MatchDefEmemHeader, (Level(level) << 8) | ((uint)matchDefEmem & 0xFF));
        }

        public static uint Encode(eSetDefEmem setDefEmem, eEMemLevel level)
        {
            // The same layout as the match definition EMEM form, under its own header.
            return Did(SetDefEmemHeader, (Level(level) << 8) | ((uint)setDefEmem & 0xFF));
        }

        public static uint Encode(E_MatchDefSource source)
        {
            // The source takes the low 16 bits; bits 16-23 are zero.
            return Did(MatchDefSourceHeader, (uint)source & 0xFFFF);
        }

        public static uint Encode(E_SetDefConfig config)
        {
            // The config takes the low 16 bits, like the match definition source.
            return Did(SetDefConfigHeader, (uint)config & 0xFFFF);
        }

        public static uint Encode(E_MatchDef matchDef, eEMemLevel level)
        {
            // The level is in bits 8-15 and the match definition in bits 0-7.
            return Did(MatchDefHeader, (Level(level) << 8) | ((uint)matchDef & 0xFF));
        }

        public static uint Encode(E_SetDefID setDef, eEMemLevel level)
        {
            // The same layout as the match definition, under SetDefHeader.
            return Did(SetDefHeader, (Level(level) << 8) | ((uint)setDef & 0xFF));
        }

        public static uint Encode(eBusLinkingBusType busType, eBus bus)
        {
            // The bus type is in bits 16-19 and the bus in bits 0-11. Bits 12-15 stay zero.
            return Did(BusLinkingHeader, (((uint)busType & 0xF) << 16) | ((uint)bus & 0xFFF));
        }

        /// <summary>
        /// The generator is in bits 0-3, where Devices.BkgdGen reads it, and the level from bit 4.
        /// </summary>
        public static uint Encode(BkgdGenIDType bkgdGen, eEMemLevel level)
        {
            // The level fills bits 4-11. Example: generator 2, level 1 gives 0x13000012.
            return Did(BkgdGenHeader, (Level(level) << 4) | ((uint)bkgdGen & 0xF));
        }

        #endregion
    }
}
