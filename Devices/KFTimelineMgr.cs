/*
 * Keeps one ListKFTimeline per device id and tracks whether each is subscribed, so a list's
 * Subscribe or Unsubscribe is called only when its state changes. Callers register timelines with
 * CreateKF, then switch them one at a time or all together. Each switch reads CurrentSuite, which
 * the constructor keeps current by listening to the global surface's WhatSuiteAmI property. When
 * the suite is RP2021_11, the device id encoded from Emem at Suite level is excluded: subscribing
 * only marks it unsubscribed, and unsubscribing leaves it untouched.
 */
using System;
using System.Collections.Generic;
using CplClient;
using System.ComponentModel;
using LogNut;

namespace Devices
{
    //This is here to collect all the pieces that need to be subscribe and unsubscribed.

    public class KFTimelineMgr
    {
        /// <summary>
        /// Pairs a timeline list with its device id and a subscribed flag; the manager reads and
        /// writes the flag so each list's Subscribe and Unsubscribe run only on a change of state.
        /// </summary>
        public class KfTimeItem
        {
            private ListKFTimeline kfTimelineList;
            public ListKFTimeline KFTimelineList { get { return kfTimelineList; } set { kfTimelineList = value; } }

            private bool isSubscribed;
            public bool IsSubscribed { get { return isSubscribed; } set { isSubscribed = value; } }

            private E_DID did;
            public E_DID DID { get { return did; } }

            internal KfTimeItem(E_DID did, ListKFTimeline kfTimelineList)
            {
                this.did = did;
                this.kfTimelineList = kfTimelineList;
            }
        }

        /// <summary>
        /// Keyed by device id, so each device has at most one timeline; entries are only added
        /// here, never removed.
        /// </summary>
        Dictionary<E_DID, KfTimeItem> kfTimeDictionary;
        public Dictionary<E_DID, KfTimeItem> KfTimeDictionary { get { return kfTimeDictionary; } }

        /// <summary>
        /// Holds the enum's default value until the first WhatSuiteAmI change notice arrives.
        /// </summary>
        public E_SuiteIDType CurrentSuite { get; private set; }

        public KFTimelineMgr()
        {
            kfTimeDictionary = new Dictionary<E_DID, KfTimeItem>();

            (Frame.Instance.Surface_Global.WhatSuiteAmI as INotifyPropertyChanged).PropertyChanged += OnWhatSuiteAmIPropertyChanged;
        }

        protected virtual void OnWhatSuiteAmIPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // When Property is null, CurrentSuite keeps its previous value; otherwise the raw
                // value is turned into the enum with Enum.ToObject.
                if (Frame.Instance.Surface_Global != null && Frame.Instance.Surface_Global.WhatSuiteAmI.Property != null)
                {
                    CurrentSuite = (E_SuiteIDType)(Enum.ToObject(typeof(E_SuiteIDType), Frame.Instance.Surface_Global.WhatSuiteAmI.Property));
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                // Rethrows after logging, so the exception also reaches whoever raised
                // PropertyChanged.
                throw;
            }
        }

        public void CreateKF(E_LID lid, E_DID did, E_SubscribeFlags flag)
        {
            // A repeated device id is ignored, so the lid and flag from the first registration are
            // kept.
            if (!kfTimeDictionary.ContainsKey(did))
            {
                ListKFTimeline kftl = new ListKFTimeline(lid, did, flag);
                kfTimeDictionary.Add(did, new KfTimeItem(did, kftl));
            }
        }

        public void Subscribe(E_DID did)
        {
            // Device id built by the encoder from Emem at Suite level, used to recognise the
            // global device.
            E_DID globalDevice = (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eMatchDefEmem.Emem, Devices.CPLClientDotNet.eEMemLevel.Suite);
            // For this one device under RP2021_11, the flag is cleared without calling its list,
            // and Unsubscribe skips it as well.
            if (CurrentSuite == E_SuiteIDType.RP2021_11 && did == globalDevice)
            {
                this.kfTimeDictionary[did].IsSubscribed = false;
                return;
            }

            // did must already have been registered with CreateKF, or the indexer throws
            // KeyNotFoundException.
            if (!kfTimeDictionary[did].IsSubscribed)
            {
                kfTimeDictionary[did].KFTimelineList.Subscribe();
                kfTimeDictionary[did].IsSubscribed = true;
            }
        }

        public void Unsubscribe(E_DID did)
        {
            E_DID globalDevice = (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eMatchDefEmem.Emem, Devices.CPLClientDotNet.eEMemLevel.Suite);
            if (CurrentSuite == E_SuiteIDType.RP2021_11 && did == globalDevice)
            {
                return;
            }

            if (kfTimeDictionary[did].IsSubscribed)
            {
                kfTimeDictionary[did].KFTimelineList.Unsubscribe();
                kfTimeDictionary[did].IsSubscribed = false;
            }
        }

        public void SubscribeAll()
        {
            // Only item properties change inside the loop, and the dictionary itself is not added
            // to or removed from while it is enumerated.
            foreach (KeyValuePair<E_DID, KfTimeItem> kft in kfTimeDictionary)
            {
                KfTimeItem kfti = kft.Value;

                E_DID globalDevice = (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eMatchDefEmem.Emem, Devices.CPLClientDotNet.eEMemLevel.Suite);
                if (CurrentSuite == E_SuiteIDType.RP2021_11 && kfti.DID == globalDevice)
                {
                    kfti.IsSubscribed = false;
                    continue;
                }

                if (!kfti.IsSubscribed)
                {
                    kfti.KFTimelineList.Subscribe();
                    kfti.IsSubscribed = true;
                }
            }
        }

        public void UnsubscribeAll()
        {
            foreach (KeyValuePair<E_DID, KfTimeItem> kft in kfTimeDictionary)
            {
                KfTimeItem kfti = kft.Value;
                E_DID globalDevice = (E_DID)(int)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode(Devices.CPLClientDotNet.eMatchDefEmem.Emem, Devices.CPLClientDotNet.eEMemLevel.Suite);
                if (CurrentSuite == E_SuiteIDType.RP2021_11 && kfti.DID == globalDevice)
                {
                    continue;
                }

                if (kfti.IsSubscribed)
                {
                    kfti.KFTimelineList.Unsubscribe();
                    kfti.IsSubscribed = false;
                }
            }
        }
    }
}
