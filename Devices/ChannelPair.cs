/*
 * Sets up a paired-channel device that, on construction, listens for changes to the global
 * suite-mode value and subscribes to the image store acquire list. Pair and Unpair each send one
 * event with no payload.
 */
using System;
using CplClient;
using LogNut;
using Devices.CplParameters;

namespace Devices
{
    public partial class ChannelPair : DeviceBase
    {
        public IProperty IsEnabled { get { return isEnabledProperty; } }


        public ChannelPair(string Name, E_DID DID)
            : base(Name, DID, true)
        {
            try
            {
                // property notification for what is the current mode
                ((System.ComponentModel.INotifyPropertyChanged)Frame.Instance.Surface_Global.WhatSuiteAmI).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);

                SubscribeToImageStoreAcquireList();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }
        public void Pair()
        {
            this.SendEvent(E_EID.EID_PAIR_CMD);
        }
        public void Unpair()
        {
            this.SendEvent(E_EID.EID_UNPAIR_CMD);
        }
    }
}
