/*
 * Builds device objects on DeviceBase, each given a numeric device ID computed from its
 * constructor arguments. ExtDeviceSrcMaps fills an observable list with 146 ExtDeviceSrcMap
 * entries numbered 1 to 146. ExtDeviceEditor groups two name devices, one status device and one
 * peripheral-setup device, and exposes one of the name devices based on the current suite value.
 * Every device object, and the editor itself, subscribes in its constructor to PropertyChanged on
 * the global WhatSuiteAmI property. Any failure during that setup is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CplClient;
using Devices.CPLClientDotNet;
using Devices.CplParameters;
using LogNut; 

namespace Devices
{
    /// <summary>
    /// ExtDeviceSrcMaps contains 146 ExtDeviceSrcMap objects. 
    /// </summary>
    public sealed class ExtDeviceSrcMaps
    {
        /// <summary>
        /// Created once with the object; Subscribe refills this same instance, so bindings held on
        /// List stay attached to it.
        /// </summary>
        private ObservableCollection<ExtDeviceSrcMap> list = new ObservableCollection<ExtDeviceSrcMap>();

        public ExtDeviceSrcMaps()
        {
            try
            {
                // Any exception while building the entries is logged, so the constructor does not
                // throw and List may be only partly filled.
                Subscribe();
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Populate list
        /// </summary>
        public void Subscribe()
        {
            // Clearing first makes a repeated call rebuild the list rather than append a second
            // set of 146 entries.
            if (list.Count > 0)
                list.Clear();
            for (int i = 1; i <= 146; i++)
            {
                // Each entry gets devType 2 and instance 0, so for i = 1 the device ID works out
                // to 2013265920 + 256 + 2 = 2013266178.
                ExtDeviceSrcMap tmp = new ExtDeviceSrcMap(String.Format("ExtDeviceSrcMap_{0}",i),i, 2, 0);
                list.Add(tmp);
            }
        }

        /// <summary>
        /// Returns the live collection, not a copy.
        /// </summary>
        public ObservableCollection<ExtDeviceSrcMap> List
        {
            get { return list; }
        }
    }

    /// <summary>
    /// ExtDeviceSrcMap 
    /// </summary>
    public sealed class ExtDeviceSrcMap : DeviceBase
    {
        /// <summary>
        /// Holds the srcID passed to the constructor; the initial -1 is overwritten at the start of
        /// the constructor body.
        /// </summary>
        private int idx = -1;

        // Constructor
        public ExtDeviceSrcMap(string Name, int srcID, int devType, int instance)
            : base(Name, (E_DID)(2013265920 + srcID * 256 + devType + instance * 16), true)
        {
            // The base call builds the device ID as 2013265920 + srcID*256 + devType +
            // instance*16, so srcID steps by 256 and instance by 16; srcID 3, devType 2 and
            // instance 0 give 2013266690.
            try
            {
                idx = srcID;

                // If the cast yields null, the += below throws a NullReferenceException, which is
                // logged; the object is still built with Index set, but without the subscription.
                DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                whatSuiteAmI.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #region Public Properties

        /// <summary>
        /// Index 
        /// </summary>
        public int Index
        {
            get { return idx; }
        }

        /// <summary>
        /// SwitcherSrcID
        /// </summary>
        public IProperty SwitcherSrcID
        {
            // Looks up the SwitcherSrcID entry in the inherited State table on each read.
            get { return State[E_PID.SwitcherSrcID]; }
        }

        #endregion
    }


    /// <summary>
    /// Not a DeviceBase itself: it owns child devices and raises its own PropertyChanged, so
    /// bindings to DeviceName and Status refresh when the suite changes.
    /// </summary>
    public class ExtDeviceEditor : INotifyPropertyChanged
    {
        protected void OnPropertyChanged(string name)
        {
            // Copying the event to a local means the null check and the call use the same
            // delegate, even if a handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }


        /// <summary>
        /// Holds two name devices, indexed 0 and 1; DeviceName picks one of them by the suite
        /// value.
        /// </summary>
        ExtDeviceEditor.devName[] myName = new ExtDeviceEditor.devName[2];

        // Constructor
        public ExtDeviceEditor(string Name)
            : base()
        {
            try
            {

                // Builds instances 0 and 1, whose device IDs differ by 16 (see devName).
                for (int iEIdx = 0; iEIdx <= 1; iEIdx++)
                {
                    // Add Editor Names
                    myName[iEIdx] = new ExtDeviceEditor.devName(Name + "_Name"+iEIdx, iEIdx);
                }

                // Add Editor Status
                myStatus = new ExtDeviceEditor.devStatus(Name + "_Status");

                // Only instance 0 of the peripheral-setup device is created.
                peripheralSetupEditorIfOn = new ExtDeviceEditor.peripheralSetupEditor(Name + "_PeriSetupEditor" + 0, 0);

                DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                // Subscribed last, so a failure here still leaves the child devices built.
                whatSuiteAmI.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(dp_PropertyChanged);

            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Holds the enum's zero value until the first WhatSuiteAmI change arrives, so DeviceName
        /// starts out returning myName[0].
        /// </summary>
        private CplClient.E_SuiteIDType suite;


        void dp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Reads the current value from the global property rather than from the event
                // arguments; sender and e are not used.
                E_SuiteIDType type = (E_SuiteIDType)Frame.Instance.Surface_Global.WhatSuiteAmI.Property;
                suite = type;

                // Only DeviceName and Status are re-announced; bindings to
                // PeripheralSetupEditorIfOn get no notification on a suite change.
                this.OnPropertyChanged("DeviceName");
                this.OnPropertyChanged("Status");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public ExtDeviceEditor.devName DeviceName
        {
            // Indexes by the suite's integer value, so only suites whose value is 0 or 1 have a
            // name device here.
            get { return myName[(int)suite]; }
        }

        //contains status information
        ExtDeviceEditor.devStatus myStatus;
        public ExtDeviceEditor.devStatus Status
        {
            get { return myStatus; }
        }

       
        ExtDeviceEditor.peripheralSetupEditor peripheralSetupEditorIfOn;
        public ExtDeviceEditor.peripheralSetupEditor PeripheralSetupEditorIfOn
        {
            get { return peripheralSetupEditorIfOn; }
        }

        /// <summary>
        /// devName is a class that represents the Name of the device.
        /// </summary>
        public sealed  class devName : DeviceBase
        {
            /// <summary>
            /// The device ID is 1073741826 + instance*16, so instance 0 gives 1073741826 and
            /// instance 1 gives 1073741842.
            /// </summary>
            public devName(string Name, int instance)
                : base(Name, (E_DID)(1073741826 + instance * 16), true)
            {
                try
                {

                    DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                    whatSuiteAmI.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                }
                catch (System.Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }



            #region Public Properties

            /// <summary>
            /// Name of Device 
            /// </summary>
            public IProperty DeviceName
            {
                get { return State[E_PID.ExtDeviceName]; }
            }

            #endregion

        }

        /// <summary>
        /// Editor device status
        /// </summary>
        public sealed class devStatus : DeviceBase
        {
            /// <summary>
            /// Unlike the other child devices, its ID comes from CPLHelper.EncodeDIDProtocol for
            /// the DOM protocol, not from a fixed base plus an instance offset.
            /// </summary>
            public devStatus(string Name)
                : base(Name, CPLHelper.EncodeDIDProtocol(ProtocolType.DOM), true)
            {
                try
                {

                    DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                    whatSuiteAmI.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                }
                catch (System.Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }

            #region Public Properties

            /// <summary>
            /// Status of Device 
            /// </summary>
            public IProperty DeviceStatus
            {
                get { return State[E_PID.DevProcessState]; }
            }

            #endregion
        }

        /// <summary>
        /// Editor peripheral setup interface
        /// </summary>
        public sealed class peripheralSetupEditor : DeviceBase
        {
            /// <summary>
            /// The device ID is 1681915906 + instance*16; the editor only passes instance 0.
            /// </summary>
            public peripheralSetupEditor(string Name, int instance)
                : base(Name, (E_DID)(1681915906 + instance * 16), true)
            {
                try
                {

                    DeviceProperty whatSuiteAmI = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                    whatSuiteAmI.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
                }
                catch (System.Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }

            #region Public Properties

            public IProperty PeripheralSetupEditorIfOn
            {
                // Reads EditorPeriSetupIntf_On from the inherited State table on each access.
                get { return State[E_PID.EditorPeriSetupIntf_On]; }
            }



            #endregion
        }

    }



}
