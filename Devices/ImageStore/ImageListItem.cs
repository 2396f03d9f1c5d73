/*
 * Holds the metadata of one image in the store and builds the address of its thumbnail. AssignFrom
 * copies every field from an ImageMetaItem, casting its raw numeric codes to the enum types, then
 * derives ThumbnailUrl and IsCacheImage from the copied values. GetThumbnailUrl reads the current
 * suite, the image store IP and the system model from the shared Frame instance, so its result
 * changes when those change. ImageStoreSourceList calls it again to refresh every URL when the
 * panel list becomes ready.
 */
using System;
using System.Windows;
using CplClient;

namespace Devices.ImageStore
{

    /// <summary>
    /// ImageStoreSourceList creates one instance per new item and finds it again by ItemHandle for
    /// modify and delete updates, so ItemHandle acts as its identity.
    /// </summary>
    public class ImageListItem
    {   // The object to represent a still available on the swicher

        public uint ItemHandle
        {
            get;
            set;
        }

        public uint ImageID
        {
            get;
            set;
        }

        public E_RefType ImageLineRate
        {
            get;
            set;
        }

        public E_ImageComponents ImageComponents
        {
            get;
            set;
        }

        public E_VideoFrameRate ImageFrameRate
        {
            get;
            set;
        }

        public ushort FenceSize
        {
            get;
            set;
        }

        public E_SSOutputMode FreezeMode
        {
            get;
            set;
        }

        public byte KeyShaped
        {
            get;
            set;
        }

        public E_State State
        {
            get;
            set;
        }

        public short ClipLength
        {
            get;
            set;
        }

        public short MarkIn
        {
            get;
            set;
        }

        public short MarkOut
        {
            get;
            set;
        }

        public short MarkThumb
        {
            get;
            set;
        }

        public short KeyOffSet
        {
            get;
            set;
        }

        public short AudioOffset
        {
            get;
            set;
        }

        public short LoopFrom
        {
            get;
            set;
        }

        public short LoopTo
        {
            get;
            set;
        }

        public short LoopCount
        {
            get;
            set;
        }

        public string ImageName
        {
            get;
            set;
        }

        public  string ThumbnailUrl
        {
            get;
            set;
        }

        public ushort ItemSize
        {
            get;
            set;
        }

        public ushort ItemStatus
        {
            get;
            set;
        }

        public uint NextItemHandle
        {
            get;
            set;
        }

        public bool IsCacheImage
        {
            get;
            set;
        }

        #region internal methods

        /// <summary>
        /// The source list calls this while holding its DataLock. ThumbnailUrl is computed only
        /// after ImageID and MarkThumb are set, so moving that line up would build the URL from
        /// stale values. A negative MarkThumb wraps when cast to uint, so -1 becomes 4294967295.
        /// </summary>
        internal void AssignFrom(ImageMetaItem item)
        {
            ItemHandle = item.ItemHandle;
            ImageID = item.ImageID;
            ImageLineRate = (E_RefType)item.ImageLineRate;
            ImageComponents = (E_ImageComponents)item.ImageComponents;
            State = (E_State)item.State;
            FreezeMode = (E_SSOutputMode)item.FreezeMode;
            ImageFrameRate = (E_VideoFrameRate)item.ImageFrameRate;
            ImageName = item.ImageName;
            FenceSize = item.FenceSize;
            KeyShaped = item.KeyShaped;
            ClipLength = item.ClipLength;
            MarkIn = item.MarkIn;
            MarkOut = item.MarkOut;
            MarkThumb = item.MarkThumb;
            KeyOffSet = item.KeyOffset;
            AudioOffset = item.AudioOffset;
            LoopFrom = item.LoopFrom;
            LoopTo = item.LoopTo;
            LoopCount = item.LoopCount;
            ThumbnailUrl = GetThumbnailUrl(ImageID, (uint)MarkThumb);
            // Image IDs of 9000 and above count as cache images, so 8999 gives false and 9000
            // gives true.
            IsCacheImage = ImageID >= 9000;
            ItemSize = item.ItemSize;
            ItemStatus = item.ItemStatus;
            NextItemHandle = item.NextItemHandle;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Returns field modulo 30 for a positive field, so 45 gives 15 and 60 gives 0, while a
        /// zero field gives 1. Floor has no effect because the value is already whole.
        /// </summary>
        private int GetFrameCount(uint field)
        {
            if (field > 0)
            {
                var convertedCount = Convert.ToInt16(field % 30);  // one field is assumed per 30
                var floatCount = Convert.ToDouble(convertedCount);
                return Convert.ToInt32(Math.Floor(floatCount));
            }
            return 1;  // will be the first frame is no field exists
        }

        public string GetThumbnailUrl(uint imageID, uint field)
        {
            // Stays 1 when WhatSuiteAmI has no value or names a suite other than E_Suite1 or
            // E_Suite2.
            uint suiteNum = 1;
            var getSuite = Frame.Instance.Surface_Global.WhatSuiteAmI;
            if (getSuite.Property != null)
            {
                var suite = (E_SuiteIDType)(Enum.ToObject(typeof(E_SuiteIDType), Frame.Instance.Surface_Global.WhatSuiteAmI.Property));
                if (suite == E_SuiteIDType.E_Suite1)
                {
                    suiteNum = 1;
                }
                if (suite == E_SuiteIDType.E_Suite2)
                {
                    suiteNum = 2;
                }
            }
            // Stays empty when PanelConnections is not a ListPanelConnections, which gives an
            // address with no host.
            string IP = string.Empty;
            var panelConnections = Frame.Instance.ListCollection.PanelConnections as ListPanelConnections;  // this will break in SDE mode (application built to support desk or edge)
            if (panelConnections != null)
            {
                IP = panelConnections.SystemConfig.ImageStoreIP;
            }
            // These two models take a zero-based suite and a frame count, so suite 2, image 12 and
            // field 45 give Suite=1&image=12&frames=15.
            if (Frame.Instance.SystemModel == E_SystemModel.eEdge3200||Frame.Instance.SystemModel == E_SystemModel.esde000){
                return "http://" + IP + "/retrieveImageData?Type=thumbnail&Source=VideoRAMCache&Suite=" + (suiteNum-1) + "&image=" + imageID.ToString() + "&frames=" + GetFrameCount(field);
            }
            // Other models get four-digit zero-padded values, so suite 2, image 12 and field 45
            // give suite=0002&id=0012&field=0045.
            return "http://" + IP + "/cgi-bin/thumbnail.cgi?suite=" + suiteNum.ToString("0000") + "&id=" + imageID.ToString("0000") + "&field=" + field.ToString("0000");
        }
        #endregion
    }
}
