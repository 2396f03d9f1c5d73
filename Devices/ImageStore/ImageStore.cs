/*
 * Builds and owns the switcher's image-store device objects: input channels, input bus triples and
 * output channels. It also owns two subscribed image lists, the main list and a reserve list. The
 * constructor hooks four configuration properties and then reads the system model once. Each model
 * change clears the device collections and rebuilds them, with counts and DID encodings chosen by
 * model, and a suite change resubscribes both lists. The lookup, delete, rename and freeze-mode
 * methods try the main list before the reserve list. The next/previous searches scan the main list
 * under its data lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devices.CplParameters;
using Devices.ImageStore;
using Devices.CPLClientDotNet;
using SwitcherMenuShared;
using CplClient;
using System.ComponentModel;

namespace Devices.ImageStore
{
    public class ImageStore
    {
        /// <summary>
        /// Devices based on model type
        /// </summary>
        private const int ELITE_IS_INPUT_BUSES = 2;
        private const int NONELITE_IS_INPUT_BUSES = 3;
        private const int ELITE_IS_OUTPUT_BUSES = 10;
        private const int NONELITE_IS_OUTPUT_BUSES = 6;

        /// <summary>
        /// After the first assignment, setting the same model again does not clear and rebuild the
        /// device lists.
        /// </summary>
        public E_SystemModel CurrentSystemModel
        {
            get
            {
                return currentSystemModel;
            }
            set
            {
                if (!systemModelSet || currentSystemModel != value)
                {
                    systemModelSet = true;
                    currentSystemModel = value;
                    OnSystemModelChanged();
                }
            }
        }

        private E_SuiteIDType currentSuite;
        /// <summary>
        /// Only a value different from the stored one resubscribes both lists; currentSuite starts
        /// at the enum's default, so a first report equal to that default triggers nothing.
        /// </summary>
        public E_SuiteIDType CurrentSuite
        {
            get
            {
                return currentSuite;
            }
            set
            {
                if (currentSuite != value)
                {
                    currentSuite = value;
                    OnCurrentSuiteChanged();
                }
            }
        }

        private int numberOfImageStoreInput = ELITE_IS_INPUT_BUSES;
        /// <summary>
        /// Read by InitializeImageStoreInput; setting it only stores the value, and
        /// OnSystemModelChanged overwrites it with 3 or 2 depending on the model.
        /// </summary>
        public int NumberOfImageStoreInput
        {
            get
            {
                return numberOfImageStoreInput;
            }
            set
            {
                if (numberOfImageStoreInput != value)
                {
                    numberOfImageStoreInput = value;
                }
            }
        }

        private int numberOfImageStoreOutput = ELITE_IS_OUTPUT_BUSES;
        /// <summary>
        /// Sets how many outputs the next rebuild creates; it starts at 10 and is updated from
        /// SystemConfig, but a change here leaves ImageStoreOutputList as it is until the system
        /// model changes.
        /// </summary>
        public int NumberOfImageStoreOutput
        {
            get
            {
                return numberOfImageStoreOutput;
            }
            set
            {
                if (numberOfImageStoreOutput != value)
                {
                    numberOfImageStoreOutput = value;
                }
            }
        }

        /// <summary>
        /// The first model reported always runs OnSystemModelChanged, even when it equals this
        /// initial value.
        /// </summary>
        private E_SystemModel currentSystemModel = E_SystemModel.CapellaMSE;
        private bool systemModelSet;

        #region Image Store

        /// <summary>
        /// List of Image Stores Output
        /// </summary>
        public List<ImageStoreOutput> ImageStoreOutputList { get; private set; }

        public List<ImageStoreInput> ImageStoreInputList { get; private set; }
        
        public ImageStoreInputBusList ImageStoreInputBusList { get; private set; }
        /// <summary>
        /// Image List
        /// </summary>
        public ImageStoreSourceList ImageList { get; private set; }

        /// <summary>
        /// Reserve Image Cache Processing List,.
        /// </summary>
        public ImageStoreSourceList ReserveList { get; private set; }

        #endregion

        #region Construction
        /// <summary>
        /// Initialize a new instance of ImageStore.cs
        /// </summary>
        public ImageStore()
        {
            ImageStoreInputList = new List<ImageStoreInput>();
            ImageStoreOutputList = new List<ImageStoreOutput>();
            
            ImageStoreInputBusList = new ImageStoreInputBusList();
            
            // Both lists use the same image-store DID and differ only in the second argument, 1
            // for the main list and 2 for the reserve list; each is subscribed as soon as it is
            // built.
            ImageList = new ImageStoreSourceList(
                CPLHelper.EncodeDIDImageStore(), 1);
            ImageList.Subscribe();

            ReserveList = new ImageStoreSourceList(
                CPLHelper.EncodeDIDImageStore(), 2);
            ReserveList.Subscribe();

            ((INotifyPropertyChanged)Frame.Instance.SystemSwitcher_Global.SystemModel).PropertyChanged
                += OnSystemModelPropertyChanged;

            ((INotifyPropertyChanged)Frame.Instance.Surface_Global.WhatSuiteAmI).PropertyChanged
                += OnCurrentSuitePropertyChanged;

            ((INotifyPropertyChanged)Frame.Instance.SystemConfig.NumberOfImageStoreInput).PropertyChanged +=
                ImageStoreInputPropertyChanged;

            ((INotifyPropertyChanged)Frame.Instance.SystemConfig.NumberOfImageStoreOuput).PropertyChanged +=
                ImageStoreOutputPropertyChanged;

            // Reads the model that is already known, so the device lists are built during
            // construction; if the model property is still null, the lists stay empty until its
            // change event fires.
            OnSystemModelPropertyChanged(null, null);
        }

        private void ImageStoreInputPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void ImageStoreOutputPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null value is ignored and the previous count is kept.
            if (Frame.Instance.SystemConfig.NumberOfImageStoreOuput.Property != null)
            {
                NumberOfImageStoreOutput =
                    Convert.ToInt32(Frame.Instance.SystemConfig.NumberOfImageStoreOuput.Property);
            }
        }

        private void OnSystemModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Enum.ToObject accepts a number with no matching member; such a value falls to the
            // default case of OnSystemModelChanged.
            if (Frame.Instance.SystemSwitcher_Global.SystemModel.Property != null)
            {
                CurrentSystemModel = (E_SystemModel)Enum.ToObject(
                    typeof(E_SystemModel),
                    Frame.Instance.SystemSwitcher_Global.SystemModel.Property);
            }
        }

        /// <summary>
        /// Image Store Source List and Controls will be subscribed
        /// </summary>
        void OnCurrentSuitePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Null suite values are skipped; a non-null value reaches CurrentSuite, which
            // resubscribes the lists only when it changes.
            if (Frame.Instance.Surface_Global.WhatSuiteAmI.Property != null)
            {
                CurrentSuite = (E_SuiteIDType)Enum.ToObject(
                    typeof(E_SuiteIDType),
                    Frame.Instance.Surface_Global.WhatSuiteAmI.Property);
            }
        }

        #endregion

        #region ImageStore Input 1, 2, Playback, 2Input, External(Not Elite only)
        private void InitializeImageStoreInput()
        {

            // Channels are 1-based in the DID and 0-based in Index: with 2 inputs, channel 1 gets
            // index 0 and channel 2 gets index 1. Every input uses the playback input type on
            // level 1.
            for (int i = 1; i <= NumberOfImageStoreInput; i++)
            {
                String imageStoreInputName = String.Format("ImageStoreInput {0}", i);

                E_DID imageStoreChannelDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)i,
                    eImageStoreInputType.ePlayback,
                    eEMemLevel.EMEMLEVEL1);

                ImageStoreInput imageStoreInputobj = new ImageStoreInput(
                    imageStoreInputName,
                    i - 1,
                    imageStoreChannelDID);

                //Every initialized object is sent to the list for keeping track
                ImageStoreInputList.Add(imageStoreInputobj);

                imageStoreInputName = null;
            }
        }
        #endregion

        #region ImageStore Outputs (Allocation, clear and playback)
        private void InitializeImageStoreOuput()
        {
            // Builds one output per channel: output i uses channel i + 1 for both its output DID
            // and its operation DID.
            for (int i = 0; i < NumberOfImageStoreOutput; i++)
            {
                // The cast binds before the addition, so this is the channel enum value plus one,
                // giving channel 1 for i = 0.
                E_DID imageStoreOuputDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)i + 1,
                    eImageStoreOutputType.ePlayback,
                    eEMemLevel.EMEMLEVEL1);

                // The fourth constructor argument comes from the output index: i + 33 shifted left
                // four bits (528 for i = 0, 544 for i = 1), combined by bitwise OR with the
                // logical machine ID from CPLHelper.
                E_DID imageID = ((E_DID)((i + 33) << 4)) | CPLHelper.EncodeDIDLogicalMachineID();

                E_DID operationDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)i + 1,
                    eImageStoreType.Primary);

                ImageStoreOperation imageStoreOperation = new ImageStoreOperation(
                    String.Format("ImageOperation {0}", i),
                    operationDID);

                ImageStoreOutput imageStoreOuputobj =
                    new ImageStoreOutput(
                        String.Format("ImageStoreOuput {0}", i),
                        i,
                        imageStoreOperation,
                        imageID,
                        imageStoreOuputDID);

                //Every initialized object is sent to the list for keeping track
                ImageStoreOutputList.Add(imageStoreOuputobj);
            }
        }

        private void InitializeUnpairImageStoreOuput()
        {
            // Two consecutive outputs share a channel, with even i getting output type 1 and odd i
            // output type 2. With 6 outputs, i = 0 to 5 map to channels 1, 1, 2, 2, 3, 3; an odd
            // count leaves the last channel with only type 1.
            for (int i = 0; i < NumberOfImageStoreOutput; i++)
            {
                int uiChannelIndex = i / 2 + 1;
                int eIOType = (i % 2) == 0 ? 1 : 2;
                E_DID imageStoreOuputDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)uiChannelIndex,
                    (eImageStoreOutputType)eIOType,
                    eEMemLevel.EMEMLEVEL1);

                // This encodes the same channel and primary type as operationDID, and it is passed
                // as the fourth constructor argument where InitializeImageStoreOuput passes the
                // shifted index value.
                E_DID soTypeDID = (E_DID)CPLDeviceIdEncoder.Encode(
                   (eImageStoreChannelType)uiChannelIndex,
                   eImageStoreType.Primary);

                E_DID operationDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)uiChannelIndex,
                    eImageStoreType.Primary);

                ImageStoreOperation imageStoreOperation = new ImageStoreOperation(
                    String.Format("ImageOperation {0}", i),
                    operationDID);

                ImageStoreOutput imageStoreOuputobj =
                    new ImageStoreOutput(
                        String.Format("ImageStoreOuput {0}", i),
                        i,
                        imageStoreOperation,
                        soTypeDID,
                        imageStoreOuputDID);

                //Every initialized object is sent to the list for keeping track
                ImageStoreOutputList.Add(imageStoreOuputobj);
            }
        }
        #endregion

        #region ImageStore Input Buses
        /// <summary>
        /// True gives one bus channel and false gives three; NumberOfInputBus is stored before the
        /// loop, which reads it as its bound. Each channel adds one cut, one fill and one
        /// second-video bus, so the three lists stay the same length and index k refers to channel
        /// k + 1 in each.
        /// </summary>
        private void InitializeImageStoreBus(bool isEnchilada)
        {
            AuxVideoVideoKeyBusIDType primaryBusId = AuxVideoVideoKeyBusIDType.eImageStore;
            if (isEnchilada)
                ImageStoreInputBusList.NumberOfInputBus = 1;
            else
                ImageStoreInputBusList.NumberOfInputBus = 3;
            for (int i = 1; i <= ImageStoreInputBusList.NumberOfInputBus; i++)
            {
                // The cut, fill and video DIDs differ only in the bus type; channel, image-store
                // bus ID and level are shared.
                E_DID cutBusDID = (E_DID)CPLDeviceIdEncoder.Encode(
                    (eImageStoreChannelType)i,
                    primaryBusId,
                    BusIDType.eCut,
                    eEMemLevel.EMEMLEVEL1);

                ImageStoreInputBusList.AddCutItem(new ImageStoreInputBus(
                    String.Format("ImageStoreInputCutBus {0}", i), cutBusDID));


                E_DID fillBusDID = (E_DID)CPLDeviceIdEncoder.Encode(
                   (eImageStoreChannelType)i,
                   primaryBusId,
                   BusIDType.eFill,
                   eEMemLevel.EMEMLEVEL1);

                ImageStoreInputBusList.AddFillItem(new ImageStoreInputBus(
                    String.Format("ImageStoreInputFillBus {0}", i), fillBusDID));


                E_DID videoBusDID = (E_DID)CPLDeviceIdEncoder.Encode(
                   (eImageStoreChannelType)i,
                   primaryBusId,
                   BusIDType.eVideo,
                   eEMemLevel.EMEMLEVEL1);

                ImageStoreInputBusList.AddSecondVideoItem(new ImageStoreInputBus(
                    String.Format("ImageStoreInputVideoBus {0}", i), videoBusDID));
            }
        }
        #endregion

        #region ImageStore Specific Methods

        /// <summary>
        /// Find runs on a snapshot taken while the main list's lock is held, and returns the first
        /// item with that ID or null if there is none.
        /// </summary>
        public ImageListItem GetImageItemByID(UInt32 imageID)
        {
            using (ImageList.DataLock.AcquireLock())
            {
                List<ImageListItem> list = ImageList.ItemList.ToList();
                return list.Find(c => c.ImageID == imageID);
            }
        }

        /// <summary>
        /// The main list is searched first, so an ID present in both lists returns the main item.
        /// </summary>
        public ImageListItem GetCacheItemByID(UInt32 imageID)
        {
            ImageListItem imageItem = GetImageItemByID(imageID);
            if (imageItem == null)
            {
                imageItem = GetReserveImageItemByID(imageID);
            }

            return imageItem;
        }

        public void DeleteCacheItemByID(UInt32 imageID)
        {
            // Only one list is touched: the main list when the ID is there, otherwise the reserve
            // list; an ID in neither list does nothing.
            if (GetImageItemByID(imageID) != null)
            {
                DeleteImageItemByID(imageID);
            }
            else if (GetReserveImageItemByID(imageID) != null)
            {
                DeleteReserveImageItemByID(imageID);
            }
        }

        public ImageListItem GetReserveImageItemByID(UInt32 imageID)
        {
            // Like GetImageItemByID, this copy is taken under ReserveList's lock.
            using (ReserveList.DataLock.AcquireLock())
            {
                List<ImageListItem> list = ReserveList.ItemList.ToList();
                return list.Find(c => c.ImageID == imageID);
            }
        }

        public void ModifyReserveImageItem(ImageListItem item)
        {
            ReserveList.ModifyImageItem(item);
        }

        public void DeleteImageItemByID(UInt32 imageID)
        {
            // Removal happens while holding the main list's lock, the same lock the lookups and
            // searches take.
            using (ImageList.DataLock.AcquireLock())
            {
                ImageList.RemoveImageItem(imageID);
            }
        }

        public void DeleteReserveImageItemByID(UInt32 imageID)
        {
            using (ReserveList.DataLock.AcquireLock())
            {
                ReserveList.RemoveImageItem(imageID);
            }
        }

        public void ModifyImageName(UInt32 imageID, string name)
        {
            // Same order as DeleteCacheItemByID: main list first, and the reserve list only when
            // the main list lacks the ID.
            if (GetImageItemByID(imageID) != null)
            {
                ImageList.ModifyImageName(imageID, name);
            }
            else if (GetReserveImageItemByID(imageID) != null)
            {
                ReserveList.ModifyImageName(imageID, name);
            }
        }

        /// <summary>
        /// Image search selection when image Id is passed.
        /// </summary>
        public enum ImageSearch
        {
            StillOnly,
            ClipOnly,
            All
        }

        /// <summary>
        /// Gets the next imageID based on the current selection. Be aware that the larger
        /// the number of images the longer this function takes.
        /// </summary>
        /// <param name="imageID">Current imageID.</param>
        /// <param name="selection">Clip or Still only.</param>
        /// <returns>Returns the next imageID if avaiable otherwise 8999.</returns>
        public UInt32 GetNextImageID(UInt32 imageID, ImageSearch selection)
        {
            // 8999 is both the no-result value and the upper bound. An image is a candidate only
            // if its ID is above imageID and not above the best so far, so the loop keeps the
            // smallest qualifying ID whatever the list order. For imageID 5 and IDs 9, 7, 12 in
            // that order, 9 replaces 8999, then 7 replaces 9, and 7 is returned; IDs above 8999
            // are never returned.
            uint returnImageID = 8999;
            bool singleFrame;

            using (ImageList.DataLock.AcquireLock())
            {
                foreach (ImageListItem image in ImageList.ItemList)
                {
                    ///
                    /// Iterate through all the images and find the next imageID based
                    /// on the selection given.
                    /// 
                    if (image.ImageID <= returnImageID && image.ImageID > imageID)
                    {
                        singleFrame = IsSingleFrame(image.ClipLength, image.ImageLineRate);
                        switch (selection)
                        {
                            case ImageSearch.ClipOnly:
                                if (!singleFrame)
                                {
                                    returnImageID = image.ImageID;
                                }
                                break;

                            case ImageSearch.StillOnly:
                                if (singleFrame)
                                {
                                    returnImageID = image.ImageID;
                                }
                                break;

                            default:
                                returnImageID = image.ImageID;
                                break;
                        }
                    }
                }
            }
            return returnImageID;
        }

        /// <summary>
        /// Gets the previous imageID based on the current selection. Be aware that the larger
        /// the number of images the larger the performance hit is when calling this method.
        /// </summary>
        /// <param name="imageID">Current imageID.</param>
        /// <param name="selection">Clip or Still only.</param>
        /// <returns>Returns the previous imageID if avaiable otherwise 0.</returns>
        public UInt32 GetPreviousImageID(UInt32 imageID, ImageSearch selection)
        {
            // Mirror of GetNextImageID: 0 is the no-result value and the lower bound, and the loop
            // keeps the largest ID below imageID. For imageID 10 and IDs 3, 8, 12, it takes 3,
            // then 8, and returns 8.
            uint returnImageID = 0;
            bool singleFrame;

            using (ImageList.DataLock.AcquireLock())
            {
                foreach (ImageListItem image in ImageList.ItemList)
                {
                    ///
                    /// Iterate through all the images and find the previous imageID based
                    /// on the selection given.
                    /// 
                    if (image.ImageID >= returnImageID && image.ImageID < imageID)
                    {
                        singleFrame = IsSingleFrame(image.ClipLength, image.ImageLineRate);
                        switch (selection)
                        {
                            case ImageSearch.ClipOnly:
                                if (!singleFrame)
                                {
                                    returnImageID = image.ImageID;
                                }
                                break;

                            case ImageSearch.StillOnly:
                                if (singleFrame)
                                {
                                    returnImageID = image.ImageID;
                                }
                                break;

                            default:
                                returnImageID = image.ImageID;
                                break;
                        }
                    }
                }
            }
            return returnImageID;
        }

        /// <summary>
        /// Counts a clip as a single frame when its length is 1 for eSD1080i29_97 or
        /// Video720p59_94, and 2 for every other rate. For example, length 2 at Video720p59_94 is a
        /// clip, while length 2 at any other rate is a still.
        /// </summary>
        public bool IsSingleFrame(int clipLength, E_RefType imageLineRate)
        {
            if (imageLineRate == E_RefType.eSD1080i29_97 || imageLineRate == E_RefType.Video720p59_94)
            {
                return clipLength == 1 ? true : false;
            }
            else
            {
                return clipLength == 2 ? true : false;
            }
        }

        /// <summary>
        /// Modify's the image or reserve freeze mode.
        /// </summary>
        public void ModifyFreezeMode(UInt32 imageID, E_SSOutputMode freezeMode)
        {
            if (GetImageItemByID(imageID) != null)
            {
                ImageList.ModifyFreezeMode(imageID, freezeMode);
            }
            else if (GetReserveImageItemByID(imageID) != null)
            {
                ReserveList.ModifyFreezeMode(imageID, freezeMode);
            }
        }

        #endregion


        /// <summary>
        /// Image Store Methods
        /// </summary>

        private void OnSystemModelChanged()
        {
            // Clearing first keeps a rebuild from appending to the previous model's devices.
            ClearList();

            switch (CurrentSystemModel)
            {
                // ElNinoMSE and ElNino26 get three inputs, three bus channels and paired outputs.
                // Every other model, including values with no matching member, gets two inputs,
                // one bus channel and one output per channel.
                case E_SystemModel.ElNinoMSE:
                case E_SystemModel.ElNino26:
                    NumberOfImageStoreInput = 3;
                    InitializeImageStoreBus(false);
                    InitializeUnpairImageStoreOuput();
                    break;
                case E_SystemModel.ElNino32:
                case E_SystemModel.ElNino48:
                default:
                    this.NumberOfImageStoreInput = ELITE_IS_INPUT_BUSES;
                    InitializeImageStoreBus(true);
                    InitializeImageStoreOuput();
                    break;
            }


            // Runs after the switch because it reads NumberOfImageStoreInput, which the switch has
            // just set.
            InitializeImageStoreInput();
        }

        private void OnCurrentSuiteChanged()
        {
            // Both lists are unsubscribed and subscribed again, main list first, whenever the
            // suite value changes.
            ImageList.Unsubscribe();
            ImageList.Subscribe();

            ReserveList.Unsubscribe();
            ReserveList.Subscribe();
        }

        private void ClearList()
        {
            //Clears the previous lists, Object needs to be destroyed
            ImageStoreInputList.Clear();
            // NumberOfInputBus is not reset here; InitializeImageStoreBus sets it on each rebuild.
            ImageStoreInputBusList.ClearList();
            ImageStoreOutputList.Clear();
        }

    }
}
