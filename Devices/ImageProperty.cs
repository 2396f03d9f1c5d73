/*
 * Holds one image value identified by a PID and an image ID. Reads return the cached value, while
 * writes are sent through ImagePropertyHelper.SetPropertyValue. Only SetProperty updates the cache
 * and raises PropertyChanged.
 */
using System.ComponentModel;

using Devices.CPLClientDotNet;
using CplClient;

namespace Devices
{
    public class ImageProperty : INotifyPropertyChanged, IProperty
    {
        private object property = null;        
        private E_PID pid;
        private uint imageID;

        public uint ImageID
        {
            get { return imageID; }
            set { imageID = value; }
        }
        public object Property
        {
            get { return this.property; }
            // Stores nothing locally, so the getter shows the new value only after SetProperty is
            // called.
            set { ImagePropertyHelper.SetPropertyValue(this.pid, this.imageID, value); }
        }

        public ImageProperty(E_PID pid, uint imageID)
        {
            this.pid = pid;
            this.imageID = imageID;
        }

        internal void SetProperty(object value)
        {
            this.property = value;
            this.OnPropertyChanged("Property");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
        #region IProperty Members
        public string Name
        {
            // Always null, and the setter discards its value.
            get { return null; }
            set { }
        }
        public E_PID PID
        {
            get { return this.pid; }
        }
        public E_DID DID
        {
            // A fixed constant, the same whatever pid or imageID hold.
            get { return (E_DID)1124073489; }
        }
        public E_Cpl2SetType SetType
        {
            get
            {
return E_Cpl2SetType.NoSet;
            }
            set
            {
                ;
            }
        }
        public void Reset(E_SubscribeFlags flag)
        {
        }
        public void SetDefaultProperty(System.Type type)
        {
        }
        #endregion

    }

}
