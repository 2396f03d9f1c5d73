/*
 * Holds one image's property objects keyed by PID and refreshes them from the image list. The
 * indexer forwards to GetProperty and SetProperty. SetAllProperties pulls each stored property's
 * value for an image ID out of Frame.Instance.ImageList through
 * ImagePropertyHelper.GetPropertyValue.
 */
using System.Collections.Generic;
using CplClient;
namespace Devices
{
    public class ImageState
    {
        private Dictionary<E_PID, ImageProperty> state = new Dictionary<E_PID, ImageProperty>();

        public ImageProperty this[E_PID pid]
        {
            get
            {
                return GetProperty(pid);
            }
            set
            {
                SetProperty(pid, value);
            }
        }

        public ImageProperty GetProperty(E_PID pid)
        {
            // Throws KeyNotFoundException if no property was stored for the PID; the setter adds
            // or replaces instead.
            return state[pid];
        }

        public void SetProperty(E_PID pid, ImageProperty property)
        {
            state[pid] = property;      
        }

        /// <summary>
        /// Set the property value based on the imageID. Returns false if it cannot find the image in ListImageMetaData
        /// </summary>
        public bool SetAllProperties(uint imageID)
        {
            ListImageMetaData.ImageDispItem ImageItem = Frame.Instance.ImageList.GetImageDispItem(imageID);
            if (ImageItem != null)
            {
                foreach (KeyValuePair<E_PID, ImageProperty> PIDPair in state)
                {
                    ImageProperty ImageProperty = PIDPair.Value;
                    ImageProperty.ImageID = imageID;
                    // The value is looked up by the property's own PID, not by the dictionary key
                    // it is stored under.
                    object value = ImagePropertyHelper.GetPropertyValue(ImageProperty.PID, ImageItem);
                    ImageProperty.SetProperty(value);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
