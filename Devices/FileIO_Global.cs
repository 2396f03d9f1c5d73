/*
 * Copies the disk-status values of a global device into properties this object owns. The device
 * has a fixed ID, and its State is looked up in the global device-state factory. The constructor
 * creates thirteen local DeviceProperty objects, twelve status values starting at 0 plus one
 * message starting empty. It then hooks each State-backed status property so that any change is
 * copied by PID into its local twin. A change of Surface_Global.WhatSuiteAmI resets the State.
 * This gives two parallel property sets: the getters ending in Property read State directly, and
 * the getters ending in DiskStatus return the local copies.
 */
using System;
using CplClient;
using Devices.CPLClientDotNet;
using LogNut;
using System.ComponentModel;
using Devices.CplParameters;

namespace Devices
{
    public class FileIO_Global : DeviceBase
    {
        /// <summary>
        /// These local copies are changed after construction only by OnDiskStatusPropertyChanged,
        /// through ModifyProperty.
        /// </summary>
        private DeviceProperty systemConfigDiskStatusProperty;
        private DeviceProperty suiteConfigDiskStatusProperty;
        private DeviceProperty eMemDiskStatusProperty;
        private DeviceProperty edpmDiskStatusProperty;
        private DeviceProperty sourceMemDiskStatusProperty;
        private DeviceProperty rMemDiskStatusProperty;
        private DeviceProperty eventListDiskStatusProperty;
        private DeviceProperty macroDiskStatusProperty;
        private DeviceProperty panelConfigDiskStatusProperty;
        private DeviceProperty cMemDiskStatusProperty;
        private DeviceProperty sourceRulesDiskStatusProperty;
        private DeviceProperty sourceTableDiskStatusProperty;
        private DeviceProperty diskStatusMessageProperty;

        /// <summary>
        /// The local copies are created before any handler is attached, because
        /// OnDiskStatusPropertyChanged writes into them and would otherwise find null fields.
        /// </summary>
        public FileIO_Global()
            : base("FileIO", (E_DID)16777218)//always hardcoded with this did
        {
            try
            {
                // Typed as short, so each local status starts with the same type the handler later
                // passes to ModifyProperty.
                var status = (short)0;
                this.systemConfigDiskStatusProperty = new DeviceProperty("SystemConfigDiskStatus", status);
                this.suiteConfigDiskStatusProperty = new DeviceProperty("SuiteConfigDiskStatus", status);
                this.eMemDiskStatusProperty = new DeviceProperty("EMemDiskStatus", status);
                this.edpmDiskStatusProperty = new DeviceProperty("EdpmDiskStatus", status);
                this.sourceMemDiskStatusProperty = new DeviceProperty("SourceMemDiskStatus", status);
                this.rMemDiskStatusProperty = new DeviceProperty("RMemDiskStatus", status);
                this.eventListDiskStatusProperty = new DeviceProperty("EventListDiskStatus", status);
                this.macroDiskStatusProperty = new DeviceProperty("MacroDiskStatus", status);
                this.panelConfigDiskStatusProperty = new DeviceProperty("PanelConfigDiskStatus", status);
                this.cMemDiskStatusProperty = new DeviceProperty("CMemDiskStatus", status);
                this.sourceRulesDiskStatusProperty = new DeviceProperty("SourceRulesDiskStatus", status);
                this.sourceTableDiskStatusProperty = new DeviceProperty("SourceTableDiskStatus", status);
                this.diskStatusMessageProperty = new DeviceProperty("DiskStatusMessage", string.Empty);

                (Devices.Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty).PropertyChanged += OnWhatSuiteAmIChanged;
                (this.SystemConfigDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.SuiteConfigDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.EMemDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.EdpmDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.SourceMemDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.RMemDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.EventListDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.MacroDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.PanelConfigDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.CMemDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.SourceRulesDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.SourceTableDiskStatusProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
                (this.DiskStatusMessageProperty as DeviceProperty).PropertyChanged += OnDiskStatusPropertyChanged;
            }
            catch (Exception ex)
            {
                // A failure while attaching, such as a property that is not a DeviceProperty
                // making the as-cast null, is logged, and the subscriptions after it are not
                // attached.
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Looks up this device's state by its fixed DID in the global factory rather than building
        /// one. If the lookup throws, the exception is logged and null is returned.
        /// </summary>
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

        /// <summary>
        /// Runs for any PropertyChanged on a State-backed status property, whatever property name e
        /// carries. The sender's PID picks the local twin, and PIDs not listed are ignored.
        /// </summary>
        void OnDiskStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IProperty diskStatusProperty = sender as IProperty;
            // Each case maps one State PID to the local property with the same role. For example,
            // a change on PID_GLOBAL_DISK_STATUS_MACRO with value 3 sets MacroDiskStatus to 3. The
            // (short) unboxing requires the State value to be a boxed short, or it throws
            // InvalidCastException.
            switch(diskStatusProperty.PID)
            {
                case E_PID.PID_GLOBAL_DISK_STATUS_EDPM_CONFIG:
                    this.edpmDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_EMEM_CONFIG:
                    this.eMemDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_EVENT_LIST:
                    this.eventListDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_MACRO:
                    this.macroDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_MESSAGE:
                    // The message is copied as text with ToString, so a non-string value is stored
                    // in its string form, and a null Property throws here.
                    this.diskStatusMessageProperty.ModifyProperty(diskStatusProperty.Property.ToString());
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_PANEL_CONFIG:
                    this.panelConfigDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_MEM_CONFIG:
                    this.sourceMemDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_R_MEM:
                    this.rMemDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_C_MEM:
                    this.cMemDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_RULES_LIST:
                    this.sourceRulesDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_SUITE_CONFIG:
                    this.suiteConfigDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_SYSTEM_CONFIG:
                    this.systemConfigDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
                case E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_TABLE:
                    this.sourceTableDiskStatusProperty.ModifyProperty((short)diskStatusProperty.Property);
                    break;
            }
        }
        /// <summary>
        /// Runs whenever WhatSuiteAmI raises PropertyChanged. Exceptions from Reset are logged
        /// instead of propagating to the code that raised the event.
        /// </summary>
        private void OnWhatSuiteAmIChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.State.Reset();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// These getters index State by PID on every call, and the constructor hooks the objects
        /// they returned at construction time.
        /// </summary>
        public IProperty SystemConfigDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_SYSTEM_CONFIG]; }
        }
        public IProperty SuiteConfigDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_SUITE_CONFIG]; }
        }
        public IProperty EMemDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_EMEM_CONFIG]; }
        }
        public IProperty EdpmDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_EDPM_CONFIG]; }
        }
        public IProperty SourceMemDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_MEM_CONFIG]; }
        }
        public IProperty RMemDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_R_MEM]; }
        }
        public IProperty EventListDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_EVENT_LIST]; }
        }
        public IProperty MacroDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_MACRO]; }
        }
        public IProperty PanelConfigDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_PANEL_CONFIG]; }
        }
        public IProperty CMemDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_C_MEM]; }
        }
        public IProperty SourceRulesDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_RULES_LIST]; }
        }
        public IProperty SourceTableDiskStatusProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_SOURCE_TABLE]; }
        }
        public IProperty DiskStatusMessageProperty
        {
            get { return State[E_PID.PID_GLOBAL_DISK_STATUS_MESSAGE]; }
        }
        #region IFileIO_Global Members
        /// <summary>
        /// These return the local copies, whose values change only when the matching State property
        /// raises PropertyChanged.
        /// </summary>
        public IProperty SystemConfigDiskStatus
        {
            get { return this.systemConfigDiskStatusProperty; }
        }
        public IProperty SuiteConfigDiskStatus
        {
            get { return this.suiteConfigDiskStatusProperty; }
        }
        public IProperty EMemDiskStatus
        {
            get { return this.eMemDiskStatusProperty; }
        }
        public IProperty EdpmDiskStatus
        {
            get { return this.edpmDiskStatusProperty; }
        }
        public IProperty SourceMemDiskStatus
        {
            get { return this.sourceMemDiskStatusProperty; }
        }
        public IProperty RMemDiskStatus
        {
            get { return this.rMemDiskStatusProperty; }
        }
        public IProperty EventListDiskStatus
        {
            get { return this.eventListDiskStatusProperty; }
        }
        public IProperty MacroDiskStatus
        {
            get { return this.macroDiskStatusProperty; }
        }
        public IProperty PanelConfigDiskStatus
        {
            get { return this.panelConfigDiskStatusProperty; }
        }
        public IProperty CMemDiskStatus
        {
            get { return this.cMemDiskStatusProperty; }
        }
        public IProperty SourceRulesDiskStatus
        {
            get { return this.sourceRulesDiskStatusProperty; }
        }
        public IProperty SourceTableDiskStatus
        {
            get { return this.sourceTableDiskStatusProperty; }
        }
        public IProperty DiskStatusMessage
        {
            get { return this.diskStatusMessageProperty; }
        }
        #endregion
    }


}
