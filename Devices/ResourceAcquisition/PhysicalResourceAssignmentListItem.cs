/*
 * Holds one physical-to-logical device assignment copied from a SuitePhysItem. The one-argument
 * AssignFrom casts AcquireState straight to a suite ID. The two-argument form does so only when
 * isEnchilada is true. Otherwise it reads the low eight bits of AcquireState as a permission
 * definition and maps that to Studio, MachineControl or IVGBgenAux.
 */
using System;
using CplClient;

namespace Devices.ResourceAcquisition
{
    public class PhysicalResourceAssignmentListItem
    {
        public uint ItemHandle { get; private set; }
        public E_DID PhysicalDeviceID { get; private set; }
        public E_DID LogicalDeviceID { get; private set; }
        public E_SuiteIDType Suite { get; private set; }


        internal void AssignFrom(SuitePhysItem item)
        {
            ItemHandle = item.ItemHandle;
            PhysicalDeviceID = (E_DID)item.PhysicalDID;
            LogicalDeviceID = (E_DID)item.LogicalDID;
            Suite = (E_SuiteIDType)item.AcquireState;
        }

        //RTP 121.1, p/36 LWE p/39: Physical device in an assigned state, but at this time not in an enchilada firmware
        internal void AssignFrom(SuitePhysItem item, bool isEnchilada)
        {
            ItemHandle = item.ItemHandle;
            PhysicalDeviceID = (E_DID)item.PhysicalDID;
            LogicalDeviceID = (E_DID)item.LogicalDID;
            // With isEnchilada true this gives the same result as the one-argument overload.
            Suite = isEnchilada ? (E_SuiteIDType)item.AcquireState : GetSuiteInfo(item.AcquireState);
        }

        private E_SuiteIDType GetSuiteInfo(uint permissionBits)
        {
            // Only bits 0 to 7 choose the case: 0x1234 masks to 0x34, and the higher bits are
            // dropped.
            const uint SuitePermissionDefMask = (uint)0xff;
            long a = (permissionBits & SuitePermissionDefMask);
            // Enum.ToObject accepts values with no named member, so any masked value gets through
            // to the switch.
            E_SuitePermissionDef suitePermissionDef = (E_SuitePermissionDef)System.Enum.ToObject(typeof(E_SuitePermissionDef), a);
            

            // Preview, program, clips, macros and external-device permissions map to
            // MachineControl; the listed aux bus permissions map to IVGBgenAux; the rest map to
            // Studio.
            switch (suitePermissionDef)
            {
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_SWITCHER:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_KEYER:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_DVE:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_SWITCHER_KEYER:  
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_BGEN_PARAM:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ALL_PARAMS:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_PBUS_PARAMS:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_GPIO_CONFIG:
                    return E_SuiteIDType.Studio;

                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_PREVIEW:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_ME_PREVIEW_PROGRAM:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_PARAMS_SETUP_CLIPS:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_PARAMS_MACROS:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_EXT_DEV_PARAMS:
                    return E_SuiteIDType.MachineControl;

                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_AUX_BUS_02:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_AUX_BUS_0123:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_AUX_BUS_89:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_AUX_BUS_89AB:
                case E_SuitePermissionDef.SUITE_PERMISSION_DEF_AUX_BUS_EF:
                    return E_SuiteIDType.IVGBgenAux;

                // Any unlisted value, including one with no named member, returns Studio like the
                // first group.
                default:
                    return E_SuiteIDType.Studio;
            }
        }
    }
}
