/*
 * A global mix-effect device whose state comes from the global device state factory, paired with a
 * small MEGlobalRef object that mirrors its full-acquisition flag. Both classes raise
 * PropertyChanged from their setters. Setting IsFullMEAcq on the device also writes the same value
 * into the current MEGlobalRef, which raises its own event.
 */
using System;
using System.ComponentModel;

using CplClient;
using Devices.CplParameters;
using Devices.CPLClientDotNet;
using LogNut;

namespace Devices
{
    public class MixEffect_Global : MixEffectBase, INotifyPropertyChanged
    {
        private MEGlobalRef         mEGlobal_Ref;        
        protected bool isFullMEAcq = false;
        protected bool isFullMEKeyerAcq = false;
        
        public MixEffect_Global(string Name, E_DID DID)
            : base(Name, DID, true)
        {
            try
            {
                // If anything here throws, the exception is logged and construction continues; the
                // MEGlobalRef below is then not created, because it comes after the subscription.
                DeviceProperty dp = Frame.Instance.Surface_Global.WhatSuiteAmI as DeviceProperty;
                dp.PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);

                mEGlobal_Ref = new MEGlobalRef();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                // Looks up the state by this device's DID. If the lookup throws, the exception is
                // logged and null is returned.
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        #region properties       

        public MEGlobalRef MEGlobal_Ref
        {
            get { return mEGlobal_Ref; }
            set
            {
                // Replacing the reference does not copy IsFullMEAcq into the new object; only the
                // IsFullMEAcq setter writes that value into it.
                mEGlobal_Ref = value;
                OnPropertyChanged("MEGlobal_Ref");
            }
        }
        public bool IsFullMEAcq
        {
            get { return isFullMEAcq; }
            set
            {
                isFullMEAcq = value;
                // Keeps the MEGlobalRef copy in step, so one assignment raises an IsFullMEAcq
                // change event on both objects.
                mEGlobal_Ref.IsFullMEAcq = value;
                OnPropertyChanged("IsFullMEAcq");
            }
        }
        public bool IsFullMEKeyerAcq
        {
            get { return isFullMEKeyerAcq; }
            set
            {
                // Unlike IsFullMEAcq, this flag is not mirrored into MEGlobalRef.
                isFullMEKeyerAcq = value;
                OnPropertyChanged("IsFullMEKeyerAcq");
            }
        }

        #endregion properties

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // With no subscribers, no notification is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion INotifyPropertyChanged Members
    }

    /// <summary>
    /// Holds only the full-acquisition flag. The device's IsFullMEAcq setter writes it, and its own
    /// setter raises the change event.
    /// </summary>
    public class MEGlobalRef : INotifyPropertyChanged
    {
        protected bool isFullMEAcq = false;
        public bool IsFullMEAcq
        {
            get { return isFullMEAcq; }
            set
            {
                isFullMEAcq = value;
                OnPropertyChanged("IsFullMEAcq");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion INotifyPropertyChanged Members
    }
}
