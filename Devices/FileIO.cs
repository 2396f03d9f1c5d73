/*
 * Wraps a suite's file-system device. It exposes disk-status and preview-state values as IProperty
 * getters over the inherited State, and turns save and load requests into calls on the CPLProvider
 * singleton. Construction hooks the global WhatSuiteAmI property, so a change of suite clears
 * State and values are fetched again. The Save, SaveReg, Load and LoadReg overloads differ only in
 * which arguments they fix: scope, start device ID, sections or register range. Each of these
 * methods catches any exception and logs it, so callers get neither a return value nor an
 * exception when a request fails.
 */
using System;
using LogNut;
using System.ComponentModel;

using CplClient;
using Devices.CplParameters;


namespace Devices
{
    /// <summary>
    /// File System Object. There is one in the ME of each suite
    /// </summary>
    public class FileIO : DeviceBase
    {
        public FileIO(string Name, CplClient.E_DID DID) : base (Name, DID) 
        {
            try
            {
                // The as cast yields null when WhatSuiteAmI is not a DeviceProperty, and the next
                // line then throws. The catch logs that exception, and the object is built without
                // the suite-change handler, so its State is not reset when the suite switches.
                DeviceProperty devProperty = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                devProperty.PropertyChanged += OnWhatSuiteAmIChanged;
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        /// <summary>
        /// Reset our list states so that all property values on the Fileio devices are verified with the CPL
        /// </summary>
        private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            // This runs for any PropertyChanged event raised by WhatSuiteAmI, whatever property
            // name e carries, so every notification throws away all cached State values.
            try
            {
                //reset list state
                State.Reset();
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }
        
        public IProperty SystemConfigDiskStatus
        {
            get { return State[E_PID.kPIDSystemConfigDiskStatus]; }
        }

        public IProperty UserConfigDiskStatus
        {
            get {return State[E_PID.kPIDUserConfigDiskStatus];}
        }

        public IProperty SuiteConfigDiskStatus
        {
            get {return State[E_PID.kPIDSuiteConfigDiskStatus];}
        }

        public IProperty EMemDiskStatus
        {
            get {return State[E_PID.kPIDEMemDiskStatus];}
        }

        public IProperty EdpmDiskStatus
        {
            get { return State[E_PID.kPIDEdpmDiskStatus]; }
        }

        public IProperty SourceMemDiskStatus
        {
            get {return State[E_PID.kPIDSourceMemDiskStatus];}
        }

        public IProperty RMemDiskStatus
        {
            get {return State[E_PID.kPIDRMemDiskStatus];}
        }

        public IProperty EventListDiskStatus
        {
            get {return State[E_PID.kPIDEventListDiskStatus];}
        }

        public IProperty UserTransitionsDiskStatus
        {
            get { return State[E_PID.kPIDUserConfigDiskStatus]; }
        }

        public IProperty UserRemoteAusDiskStatus
        {
            get {return State[E_PID.kPIDUserRemoteAusDiskStatus];}
        }

        public IProperty MacroDiskStatus
        {
            get { return State[E_PID.kPIDMacroDiskStatus];}
        }

        public IProperty PanelConfigDiskStatus
        {
            get {return State[E_PID.kPIDPanelConfigDiskStatus];}
        }

        public IProperty CMemDiskStatus
        {
            get {return State[E_PID.kPIDCMemDiskStatus];}
        }

        public IProperty SourceRulesDiskStatus
        {
            get {return State[E_PID.kPIDSourceRulesDiskStatus];}
        }        

        public IProperty SourceTableDiskStatus
        {
            get {return State[E_PID.kPIDSourceTableDiskStatus];} 
        }

        public IProperty DiskStatusMessage
        {
            get { return State[E_PID.kPIDDiskStatusMessage]; }
        }

        /// <summary>
        /// These four getters expose preview and bus-hold state rather than disk status. They share
        /// State with the disk properties and are cleared by the same suite-change reset.
        /// </summary>
        public IProperty SwitchedPreview
        {
            get { return State[E_PID.kPIDIDFSwitchedPreviewModeActive]; }
        }

        public IProperty PreviewPrimary
        {
            get { return State[E_PID.kPIDIDFPreviewPrimary]; }
        }

        public IProperty IsBusHeld
        {
            get { return State[E_PID.kPIDIsBusHeld]; }
        }

        public IProperty IsPreviewPrimaryActive
        {
            get { return State[E_PID.kPIDIsPreviewPrimaryActive]; }
        }

        /// <summary>
        /// Call to initiate a Save operation against the CPL
        /// </summary>
        public void Save(E_FileTypes fileType, string fileName)
        {
            try
            {
                // Sends a device-scoped save that starts at the master effects device ID, with the
                // remaining numeric arguments fixed at zero. If the fileType value does not fit in
                // Int16, Convert throws OverflowException; the exception is logged and no save is
                // sent.
                CPLProvider.Instance.Save(Convert.ToInt16(fileType),
                    Convert.ToUInt16(E_FileIOScope.kScope_DID), // fileIOScope (E_FileIOScope)
                    Convert.ToUInt32(E_DID.kDIDMasterEffects), // startDID
                    Convert.ToUInt32(0),
                    fileName,
                    Convert.ToUInt16(0));
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void Save(E_FileTypes fileType, uint device, string fileName)
        {
            try
            {
                // Works like the two-argument Save, except that the caller chooses the start
                // device ID, which is passed straight through as a uint.
                CPLProvider.Instance.Save(Convert.ToInt16(fileType),
                    Convert.ToUInt16(E_FileIOScope.kScope_DID), // fileIOScope (E_FileIOScope)
                    device, // startDID
                    Convert.ToUInt32(0),
                    fileName,
                    Convert.ToUInt16(0));
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void SaveReg(E_FileTypes fileType, string fileName, UInt16 beginReg, UInt16 endReg)
        {
            try
            {
                // Register saves use file scope instead of device scope, with start device ID zero
                // and a constant 1 in the argument before the register bounds. beginReg and endReg
                // are passed unchanged, and nothing here checks that beginReg is not greater than
                // endReg.
                CPLProvider.Instance.SaveReg(Convert.ToInt16(fileType), //fileType,
                    Convert.ToUInt16(E_FileIOScope.kScope_File), // fileIOScope (E_FileIOScope)
                    Convert.ToUInt32(0), //startDID
                    0,
                    fileName, // last parameter is filename or fileID
                    Convert.ToUInt32(1),
                    beginReg, // beginReg,
                    endReg, // endReg
                    0);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void Load(E_FileTypes fileType, string fileName)
        {
            try
            {
                // Unlike Save, this passes a literal 0 in the scope argument rather than
                // kScope_DID, together with the master effects start device ID.
                CPLProvider.Instance.Load(Convert.ToInt16(fileType),
                    Convert.ToUInt16(0), // fileIOScope
                    Convert.ToUInt32(E_DID.kDIDMasterEffects), // startDID
                    Convert.ToUInt32(0),
                    fileName,
                    Convert.ToUInt16(0));
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void Load(E_FileTypes fileType, UInt16 fileSections, string fileName)
        {
            try
            {
                // The second argument carries the caller's fileSections value in place of a scope.
                // Converting a value that is already UInt16 leaves it unchanged.
                CPLProvider.Instance.Load(Convert.ToInt16(fileType),
                    Convert.ToUInt16(fileSections), // fileSections E_ConfigFileSections
                    Convert.ToUInt32(E_DID.kDIDMasterEffects), // startDID
                    Convert.ToUInt32(0),
                    fileName,
                    Convert.ToUInt16(0));
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void Load(E_FileTypes fileType, uint device, string fileName)
        {
            try
            {
                // A device-scoped load that mirrors the three-argument Save: the caller's device
                // becomes the start device ID.
                CPLProvider.Instance.Load(Convert.ToInt16(fileType),
                    Convert.ToUInt16(E_FileIOScope.kScope_DID), // fileIOScope (E_FileIOScope)
                    device, // startDID
                    Convert.ToUInt32(0),
                    fileName,
                    Convert.ToUInt16(0));
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

        public void LoadReg(E_FileTypes fileType, UInt16 regFileFlag, string fileName, UInt16 beginReg, UInt16 endReg, short offsetReg)
        {
            try
            {
                // Follows the SaveReg layout, but the caller's regFileFlag takes the argument that
                // SaveReg fills with kScope_File. A signed offsetReg and a trailing zero come
                // after the register range.
                CPLProvider.Instance.LoadReg(Convert.ToInt16(fileType), // fileType
                    Convert.ToUInt16(regFileFlag), // regFileFlag
                    Convert.ToUInt32(0), // startDID
                    0,
                    fileName, // filename or fileID (Note, the provider/cmc for loadreg expects a filename, not a fileID)
                    Convert.ToUInt32(1),
                    beginReg, // beginReg
                    endReg, // endTobe
                    offsetReg, // offsetReg
                    0); // padding
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

    }//FileIO
}
