/*
 * Keeps the nine still-image settings of one image ID as ImageProperty objects in an ImageState,
 * and keeps them current from the frame's image list. The constructor fills the state first, then
 * hooks the list's ListReady and ItemChanged events. ListReady triggers SetAllProperties and then
 * unhooks itself. ItemChanged writes the changed values of the matching item into the stored
 * properties. Exceptions in the constructor, the ID setter and both handlers are logged, not
 * thrown.
 */
using System;
using System.Collections.Generic;

using CplClient;
using Devices.CplParameters;
using Devices.CPLClientDotNet;
using LogNut;

namespace Devices
{
    public class Image
    {
        #region Constructors

        /// <summary>
        /// Uses image ID 0; the ImageID setter ignores 0, so only a later nonzero ImageID changes
        /// it.
        /// </summary>
        public Image()
            : this(0)
		{

		}

        public Image(UInt32 imageID)
		{
			try
			{
				this.imageID = imageID;

				// The state is filled before the handlers below are attached, so when they fire,
				// all nine PIDs they look up are present.
				PopulateState();

				Frame.Instance.ImageList.ListReady += new EventHandler(OnImageListReady);
				Frame.Instance.ImageList.ItemChanged += new ListImageMetaData.ItemChangedHandler(OnImageListItemChanged);
			}
			catch (Exception e)
			{
                LogManager.LogException(e);
			}
        }
        #endregion

        private UInt32 imageID;
        private ImageState state = new ImageState();

        #region Properties

        /// <summary>
        /// Each getter reads one of the nine PIDs that PopulateState adds; a PID not added there
        /// would not be in the state.
        /// </summary>
        public ImageProperty FreezeMode { get { return state[E_PID._ImageStillFreezeMode]; } }
        public ImageProperty LoopCount { get { return state[E_PID._ImageStillLoopCount]; } }
        public ImageProperty LoopFrom { get { return state[E_PID._ImageStillLoopFrom]; } }
        public ImageProperty LoopTo { get { return state[E_PID._ImageStillLoopTo]; } }
        public ImageProperty MarkIn { get { return state[E_PID._ImageStillMarkIn]; } }
        public ImageProperty MarkOut { get { return state[E_PID._ImageStillMarkOut]; } }
        public ImageProperty MarkThumb { get { return state[E_PID._ImageStillMarkThumb]; } }
        public ImageProperty KeyOffset { get { return state[E_PID._ImageStillSetupKeyOffset]; } }
        public ImageProperty AudioOffset { get { return state[E_PID._ImageStillSetupAudioOffset]; } }

        public UInt32 ImageID
        {
            get { return imageID; }
            set
            {
				try
				{
					// Zero is ignored, so the stored ID and the properties keep their previous
					// values.
					if (value != 0)
					{
						imageID = value;

						// When SetAllProperties returns false, the ListReady handler is attached
						// so that the call is repeated once the list reports ready.
						bool ready = state.SetAllProperties(imageID);
						if (ready == false)
						{
							Frame.Instance.ImageList.ListReady += new EventHandler(OnImageListReady);
						}
					}
				}
				catch (Exception e)
				{
                    LogManager.LogException(e);
				}
            }
        }
        #endregion

        #region CplClient

        public void Resubscribe()
        {
            Frame.Instance.ImageList.ListReady += new EventHandler(OnImageListReady);
        }

        private void PopulateState()
        {
            List<E_PID> stateList = new List<E_PID>();
            stateList.Add(E_PID._ImageStillSetupAudioOffset);
            stateList.Add(E_PID._ImageStillFreezeMode);
            stateList.Add(E_PID._ImageStillSetupKeyOffset);
            stateList.Add(E_PID._ImageStillLoopCount);
            stateList.Add(E_PID._ImageStillLoopFrom);
            stateList.Add(E_PID._ImageStillLoopTo);
            stateList.Add(E_PID._ImageStillMarkIn);
            stateList.Add(E_PID._ImageStillMarkOut);
            stateList.Add(E_PID._ImageStillMarkThumb);

            foreach (E_PID pid in stateList)
            {
                // Each property is built with the imageID held at this moment, which is the
                // constructor's argument.
                state.SetProperty(pid, new ImageProperty(pid, imageID));
            }
        }

        #endregion

        private void OnImageListReady(object sender, EventArgs e)
        {
			try
			{
				state.SetAllProperties(imageID);
				// A newly created delegate equals the attached one because delegate equality
				// compares target and method, so this removes the handler after it runs.
				Frame.Instance.ImageList.ListReady -= new EventHandler(OnImageListReady);
			}
			catch (Exception ex)
			{
                LogManager.LogException(ex);
			}
        }

        private void OnImageListItemChanged(ListImageMetaData.ImageDispItem oldItem,
                                            ListImageMetaData.ImageDispItem newItem)
        {
            try
            {
                // Events for other image IDs are ignored. Only the PIDs the helper reports as
                // changed are written, each with the value taken from the new item.
                if (this.imageID == newItem.ImageID)
                {
                    List<E_PID> propertyPIDsChanged =
                        ImagePropertyHelper.GetChangedPropertyPIDs(this, newItem);

                    foreach (E_PID pid in propertyPIDsChanged)
                    {
                        ImageProperty property = state.GetProperty(pid);

                        property.SetProperty(ImagePropertyHelper.GetPropertyValue(pid, newItem));
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

    }
}
