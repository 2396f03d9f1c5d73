/*
 * Groups the image-store input buses into three lists, cut, fill and second video, which
 * ImageStore fills channel by channel and empties on each rebuild. It also defines the bus device
 * whose getters read its State by bus PID.
 */
using Devices.CplParameters;
using System.Collections.Generic;
using CplClient;
namespace Devices.ImageStore
{
    public class ImageStoreInputBusList
    {
        /// <summary>
        /// Set by ImageStore before buses are added; ClearList leaves it unchanged.
        /// </summary>
        public int NumberOfInputBus
        {
            get;
            set;
        }

        public List<ImageStoreInputBus> CutBusList { get; private set; }
        public List<ImageStoreInputBus> FillBusList { get; private set; }
        public List<ImageStoreInputBus> SecondVideoBusList { get; private set; }

        public ImageStoreInputBusList()
        {
            this.CutBusList = new List<ImageStoreInputBus>();
            this.FillBusList = new List<ImageStoreInputBus>();
            this.SecondVideoBusList = new List<ImageStoreInputBus>();
        }

        /// <summary>
        /// The three Add methods append in call order; ImageStore calls each once per channel,
        /// which keeps the lists aligned by index.
        /// </summary>
        public void AddCutItem(ImageStoreInputBus item)
        {
            this.CutBusList.Add(item);
        }

        public void AddFillItem(ImageStoreInputBus item)
        {
            this.FillBusList.Add(item);
        }

        public void AddSecondVideoItem(ImageStoreInputBus item)
        {
            this.SecondVideoBusList.Add(item);
        }

        /// <summary>
        /// Empties all three lists together so they stay aligned.
        /// </summary>
        public void ClearList()
        {
            this.CutBusList.Clear();
            this.FillBusList.Clear();
            this.SecondVideoBusList.Clear();
        }
    }
    public class ImageStoreInputBus : DeviceBase
    {
        public ImageStoreInputBus(string Name, E_DID DID)
            :base(Name, DID)
        {
            
        }
        /// <summary>
        /// Each getter returns the State entry for one fixed Bus PID of this bus device.
        /// </summary>
        public IProperty BusSourceFront
        {
            get
            {
                return this.State[E_PID.Bus_SourceFront];
            }
        }

        public IProperty BusSourceBack
        {
            get
            {
                return this.State[E_PID.Bus_SourceBack];
            }
        }

        public IProperty IsBusHeld
        {
            get
            {
                return this.State[E_PID.Bus_Held];
            }
        }

        public IProperty BackSourceSelected
        {
            get
            {
                return this.State[E_PID.Bus_BackSourceSelected];
            }
        }

        public IProperty IsXptOverride
        {
            get
            {
                return this.State[E_PID.Bus_XptOverride];
            }
        }

        public IProperty IsBusUncalibrated
        {
            get
            {
                return this.State[E_PID.Bus_Uncalibrated];
            }
        }

        public IProperty IsBusAsynchronized
        {
            get
            {
                return this.State[E_PID.Bus_Async];
            }
        }
    }
}
