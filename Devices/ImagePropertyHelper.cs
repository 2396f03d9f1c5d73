/*
 * Translates between image-property PIDs and the fields of a ListImageMetaData.ImageDispItem.
 * SetPropertyValue gets a clone of the stored item for an image ID through CreateItemToModify,
 * writes one converted field, and hands the clone to Frame.Instance.ImageList as a modification.
 * GetPropertyValue reads the same fields back by PID. GetChangedPropertyPIDs compares an Image's
 * current property values with an item and lists the PIDs that differ. The same nine PIDs appear
 * in all three methods, so adding an image property means extending each of them.
 */
using System;
using System.Collections.Generic;
using CplClient;
using LogNut;
using SwitcherMenuShared;

namespace Devices
{
    public class ImagePropertyHelper
    {
        public static void SetPropertyValue(E_PID pid, uint imageID, object value)
        {
            // Any failure in the lookup, clone, conversion or send is caught below and only
            // logged, so the caller gets no indication of it; for example, a value of 40000 for
            // MarkIn overflows Convert.ToInt16 and nothing is sent.
            try
            {
                ///
                /// Retrieve a copy of the existing ImageDispItem from the list
                /// 
                ListImageMetaData.ImageDispItem modifyItem = CreateItemToModify(imageID);

                // Each case converts with Convert, so a null value becomes 0 and a numeric string
                // such as "12" is parsed. A PID not listed here leaves the clone as it was, but
                // the clone is still sent as a modification.
                switch (pid)
                {
                    case E_PID.ImageProperty_FreezeMode:
                        // FreezeMode goes through Convert.ToByte, so values outside 0 to 255 throw
                        // and are logged; the other fields use 16-bit signed conversion.
                        modifyItem.FreezeMode = Convert.ToByte(value);
                        break;
                    case E_PID.ImageProperty_MarkIn:
                        modifyItem.MarkIn = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_MarkOut:
                        modifyItem.MarkOut = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_LoopFrom:
                        modifyItem.LoopFrom = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_LoopTo:
                        modifyItem.LoopTo = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_LoopCount:
                        modifyItem.LoopCount = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_KeyOffset:
                        modifyItem.KeyOffset = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_AudioOffset:
                        modifyItem.AudioOffset = Convert.ToInt16(value);
                        break;
                    case E_PID.ImageProperty_MarkThumb:
                        modifyItem.MarkThumb = Convert.ToInt16(value);
                        break;
                }

                ///
                /// Send modify message to modify the changed item.
                /// 

                ///
                /// We are not setting CPL State here.
                /// DeviceProxy will call SetProperty if it receives a msg confirm for modifying image properties.
                ///

                Frame.Instance.ImageList.ModfiyImageItem(modifyItem);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Retrieve a copy of the existing ImageDispItem from the list
        /// </summary>
        /// <param name="imageID">image id of the ImageDispItem</param>
        static ListImageMetaData.ImageDispItem CreateItemToModify(uint imageID)
        {
            // ImageState treats a null result from GetImageDispItem as an unknown image; here a
            // null makes the Clone call throw, and SetPropertyValue's catch logs it.
            ListImageMetaData.ImageDispItem toModifyMe = Frame.Instance.ImageList.GetImageDispItem(imageID);
            ListImageMetaData.ImageDispItem modifyItem = (ListImageMetaData.ImageDispItem) toModifyMe.Clone();
            return modifyItem;
        }

        /// <summary>
        /// Get property based on the pid
        /// </summary>
        /// <param name="pid">image property pid</param>
        /// <param name="item">Image initial values before changes.</param>
        /// <returns></returns>
        public static object GetPropertyValue(E_PID pid, ListImageMetaData.ImageDispItem item)
        {
            // Stays null for any PID outside the nine image properties, so callers get null rather
            // than an exception for those.
            object property=null;
            switch (pid)
            {
                case  E_PID.ImageProperty_FreezeMode:
                    property = item.FreezeMode;
                    break;
                case E_PID.ImageProperty_MarkIn:
                    property = item.MarkIn;
                    break;
                case E_PID.ImageProperty_MarkOut:
                    property = item.MarkOut;
                    break;
                case E_PID.ImageProperty_LoopFrom:
                    property = item.LoopFrom;
                    break;
                case E_PID.ImageProperty_LoopTo:
                    property = item.LoopTo;
                    break;
                case E_PID.ImageProperty_LoopCount:
                    property = item.LoopCount;
                    break;
                case E_PID.ImageProperty_KeyOffset:
                    property = item.KeyOffset;
                    break;
                case E_PID.ImageProperty_AudioOffset:
                    property = item.AudioOffset;
                    break;
                case E_PID.ImageProperty_MarkThumb:
                    property = item.MarkThumb;
                    break;
            }
            return property;
        }

        /// <summary>
        /// Checks the nine fields in a fixed order and returns the differing PIDs in that order; an
        /// empty list means nothing changed. The old values are converted the same way
        /// SetPropertyValue converts input. A null old value converts to 0, so it counts as
        /// unchanged when the new field is 0.
        /// </summary>
        public static List<E_PID> GetChangedPropertyPIDs(Image oldItem, ListImageMetaData.ImageDispItem newItem)
        {
            List<E_PID> changedPIDs = new List<E_PID>();
            
            if (Convert.ToInt16(oldItem.AudioOffset.Property) != newItem.AudioOffset)
            {
                changedPIDs.Add(E_PID.ImageProperty_AudioOffset);
            }

            if (Convert.ToInt16(oldItem.KeyOffset.Property) != newItem.KeyOffset)
            {
                changedPIDs.Add(E_PID.ImageProperty_KeyOffset);
            }

            // FreezeMode is compared as a byte, matching the conversion used when it is set.
            if (Convert.ToByte(oldItem.FreezeMode.Property) != newItem.FreezeMode)
            {
                changedPIDs.Add(E_PID.ImageProperty_FreezeMode);
            }

            if (Convert.ToInt16(oldItem.LoopCount.Property) != newItem.LoopCount)
            {
                changedPIDs.Add(E_PID.ImageProperty_LoopCount);
            }

            if (Convert.ToInt16(oldItem.LoopFrom.Property) != newItem.LoopFrom)
            {
                changedPIDs.Add(E_PID.ImageProperty_LoopFrom);
            }

            if (Convert.ToInt16(oldItem.LoopTo.Property) != newItem.LoopTo)
            {
                changedPIDs.Add(E_PID.ImageProperty_LoopTo);
            }
            
            if (Convert.ToInt16(oldItem.MarkIn.Property) != newItem.MarkIn)
            {
                changedPIDs.Add(E_PID.ImageProperty_MarkIn);
            }

            if (Convert.ToInt16(oldItem.MarkOut.Property) != newItem.MarkOut)
            {
                changedPIDs.Add(E_PID.ImageProperty_MarkOut);
            }
            
            if (Convert.ToInt16(oldItem.MarkThumb.Property) != newItem.MarkThumb)
            {
                changedPIDs.Add(E_PID.ImageProperty_MarkThumb);
            }

            return changedPIDs;
        }
    }
}
