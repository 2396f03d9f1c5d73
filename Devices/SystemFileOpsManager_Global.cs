/*
 * Global file operations device exposing SwitcherFullyOperational, FrameCDriveFreeSpace and
 * DiskOperationMemoryStatus from shared global state, and resetting that state whenever
 * Surface_Global's WhatSuiteAmI changes.
 */
using System;
using CplClient;
using Devices.CplParameters;
using LogNut;
using Devices.CPLClientDotNet;
using System.ComponentModel;

namespace Devices
{
    public class SystemFileOpsManager_Global : DeviceBase
    {
        /// <summary>
        /// DID is built by CPLDeviceIdEncoder from the file ops manager component and the global
        /// object ID.
        /// </summary>
        public SystemFileOpsManager_Global() : base("SystemFileOpsManager", (E_DID)(int)CPLDeviceIdEncoder.Encode(E_SystemComponents.systemFileOpsManager, eCopySwapObjID.GLOBAL_COMPONENT) )
        { 
            // Requires Frame.Instance.Surface_Global to be built first; nothing in this
            // constructor is caught, so a missing surface device fails construction.
            DeviceProperty Frame_Global_Suite2SwitcherOnLinePt = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
            Frame_Global_Suite2SwitcherOnLinePt.PropertyChanged += OnWhatSuiteAmIChanged;
            // Makes sure the three properties exist in State before any getter reads them.
            State.FindOrCreateProperty(SystemFileOpsManager_GlobalProperties.SwitcherFullyOperational);
            State.FindOrCreateProperty(SystemFileOpsManager_GlobalProperties.FrameCDriveFreeSpace);
            State.FindOrCreateProperty(SystemFileOpsManager_GlobalProperties.DiskOperationMemoryStatus);
        }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // WhatSuiteAmI is raised only when the derived suite changes, so this reset runs
                // once per suite switch.
                State.Reset();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public IProperty SwitcherFullyOperational { get { return State[SystemFileOpsManager_GlobalProperties.SwitcherFullyOperational]; } }
        public IProperty FrameCDriveFreeSpace { get { return State[SystemFileOpsManager_GlobalProperties.FrameCDriveFreeSpace]; } }
        public IProperty DiskOperationMemoryStatus { get { return State[SystemFileOpsManager_GlobalProperties.DiskOperationMemoryStatus]; } }
    }
}
