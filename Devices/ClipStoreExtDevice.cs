/*
 * Wraps a media server channel controller for one clip store as an ordinary instance. Initialize
 * or InitializeInThread records the server and, unless it equals a fixed literal, creates the
 * controller on first use and connects, storing the result in the isConnected field. Clip
 * operations convert a clip name into a path under the controller's current volume, and channel
 * operations pass a channel index straight through. The controller is created only by a connect
 * attempt, so every member using it except CloseConnection needs that attempt first.
 * ConvertToImageSource turns returned thumbnails into frozen WPF images.
 */
namespace Devices
{
    using System;
    using System.Threading;
    using CplClient;
    using LogNut;
    using MediaServerChannelControllerGlobals;
    using System.Windows.Media;
    using System.IO;
    using System.Windows.Media.Imaging;

    public class ClipStoreExtDevice
    {
        /// <summary>
        /// Created by the first InitializeConnection and then kept across later connects and
        /// closes.
        /// </summary>
        protected MediaServerChannelControllerWrapper controller;              // interface with the clip library

        /// <summary>
        /// Recorded on every Initialize even when no connection is made, and inserted into the path
        /// built by GetFullURI.
        /// </summary>
        protected string clipStoreIP;

        /// <summary>
        /// Written directly by the initialize and close methods. GetThumbnail and GetClipLength
        /// return empty results while it is false; other operations do not consult it.
        /// </summary>
        protected bool isConnected;

        // --------------------------------
        public string ClipStoreIP
        {
            get { return clipStoreIP; }
            set { clipStoreIP = value; }
        }

        // --------------------------------
        public bool IsConnected
        {
            get { return isConnected; }
            set { isConnected = value; }
        }

        // --------------------------------
        public void Initialize(string server)
        {
            // Cleared before connecting, so a skipped or failed connect reports disconnected;
            // exceptions from the connect reach the caller.
            this.isConnected = false;
            this.ClipStoreIP = server;
            // A server equal to the literal compared here skips connecting and leaves controller
            // unset.
            if (server != "0.0.0.0")
            {
                this.isConnected = InitializeConnection(server);
            }
        }

        /// <summary>
        /// Does Initialize's work on a new thread and returns immediately. The outcome shows up in
        /// IsConnected once the thread ends, and exceptions are logged, not thrown.
        /// </summary>
        public void InitializeInThread(string server)
        {
            Thread t = new Thread(() =>
            {
                // InitializeInThread and CloseInThread take the lock on this object and run one
                // after another, but Initialize and Close do not wait for it.
                lock (this)
                {
                    try
                    {
                        this.isConnected = false;
                        this.ClipStoreIP = server;
                        if (server != "0.0.0.0")
                        {
                            this.isConnected = InitializeConnection(server);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.LogException(ex);
                    }
                }
            });
            t.Start();
        }

        // --------------------------------
        protected bool InitializeConnection(string server)
        {
            // The constructor receives the server only once; later calls reconnect the same
            // wrapper to whatever server is passed.
            if (this.controller == null)
            {
                this.controller = new MediaServerChannelControllerWrapper("Kayenne.exe", server);
            }

            return this.controller.Connect(server);
        }

        // --------------------------------
        public void Close()
        {
            // The wrapper survives closing, so a later Initialize reconnects it.
            CloseConnection();
            this.isConnected = false;
        }

        public void CloseInThread()
        {
            // Takes the lock, so it waits for an InitializeInThread still in progress.
            Thread t = new Thread(() =>
            {
                lock (this)
                {
                    try
                    {
                        CloseConnection();
                        this.isConnected = false;
                    }
                    catch (Exception ex)
                    {
                        LogManager.LogException(ex);
                    }
                }
            });
            t.Start();
        }

        // --------------------------------
        protected void CloseConnection()
        {
            // Closing before any connect attempt does nothing.
            if (this.controller != null)
            {
                this.controller.Disconnect();
            }
        }

        // --------------------------------
        protected string GetFullURI(string imageURI)
        {
            string machine = string.Empty;
            string volume = string.Empty;

            // Only the volume feeds the path built below.
            this.controller.GetCurrentVolumeBin(out volume, out machine);

            string uri = string.Empty;

            // An empty volume leaves the result empty; otherwise IP field "host", volume "V" and
            // "clip" become "ed1/cmf//host/V/clip".
            if (volume != string.Empty)
            {
                uri = string.Format("ed1/cmf//{0}/{1}/{2}", this.clipStoreIP, volume, imageURI);
            }

            machine = null;
            volume = null;
            return uri;
        }

        // --------------------------------
        protected string GetURI(string imageURI)
        {
            string machine = string.Empty;
            string volume = string.Empty;

            this.controller.GetCurrentVolumeBin(out volume, out machine);

            string uri = string.Empty;

            // The volume-relative form used for clip length, existence, deletion and
            // consolidation: "V" and "clip" give "V/clip".
            if (volume != string.Empty)
            {
                uri = string.Format("{0}/{1}", volume, imageURI);
            }

            machine = null;
            volume = null;
            return uri;
        }

        // --------------------------------
        public object GetThumbnail(string imageURI)
        {
            object thumbnail = null;

            // Returns null when not connected; otherwise asks for the thumbnail by the full URI.
            if (this.isConnected)
            {
                string fullURI = this.GetFullURI(imageURI);

                this.controller.GetThumbnail(fullURI, out thumbnail);

                fullURI = null;
            }

            return thumbnail;
        }

        /// <summary>
        /// Treats the thumbnail object as encoded image bytes and decodes it; null input yields
        /// null.
        /// </summary>
        public ImageSource ConvertToImageSource(object tbnl)
        {
            ImageSource imageSource = null;
            if (tbnl != null)
            {
                Stream mStream = new MemoryStream(tbnl as byte[]);
                var imageSourceTemp = new BitmapImage();
                imageSourceTemp.BeginInit();
                // OnLoad decodes all data during EndInit, so closing the stream afterwards does
                // not affect the image.
                imageSourceTemp.CacheOption = BitmapCacheOption.OnLoad;
                imageSourceTemp.StreamSource = mStream;
                imageSourceTemp.EndInit();

                // Freezing makes the image read-only and usable across threads.
                if (imageSourceTemp.CanFreeze)
                {
                    imageSourceTemp.Freeze();
                }
                mStream.Close();


                imageSource = imageSourceTemp;
            }


            return imageSource;
        }

        // --------------------------------
        public string GetClipLength(string imageURI)
        {
            string clipLength = string.Empty;

            // Gives an empty string when not connected; otherwise the controller returns the
            // length as text.
            if (this.isConnected)
            {
                this.controller.GetStringClipLength(this.GetURI(imageURI), out clipLength);
            }

            return clipLength;
        }

        // --------------------------------
        public bool SetChannelToDefault(int chanIndex)
        {
            // No connection check from here on; controller must already exist.
            return this.controller.SetChannelToDefault(chanIndex);
        }

        // --------------------------------
        public bool SetChannelToPlayer(int chanIndex)
        {
            return this.controller.SetChannelToPlayer(chanIndex);
        }

        // --------------------------------
        public bool SetChannelToRecorder(int chanIndex)
        {
            return this.controller.SetChannelToRecorder(chanIndex);
        }

        // --------------------------------
        public bool SetEEMode(int chanIndex, bool bOn)
        {
            return this.controller.SetEEMode(chanIndex, bOn);
        }

        // --------------------------------
        public bool IsChannelDefault(int chanIndex)
        {
            return this.controller.IsChannelDefault(chanIndex);
        }

        // --------------------------------
        public bool IsChannelPlayer(int chanIndex)
        {
            return this.controller.IsChannelPlayer(chanIndex);
        }

        // --------------------------------
        public bool IsChannelRecorder(int chanIndex)
        {
            return this.controller.IsChannelRecorder(chanIndex);
        }

        // --------------------------------
        public string GetCurrentLoadedClipName(int chanIndex)
        {
            return this.controller.GetCurrentLoadedClipName(chanIndex);
        }

        // --------------------------------
        public E_K2SummitChannelType GetChannelTypeEnum(int chanIndex)
        {
            // Exact, case-sensitive match on the controller's definition string.
            string chanDef = controller.GetChannelDef(chanIndex);
            switch (chanDef)
            {
                case "Default":
                    return E_K2SummitChannelType.E_General;
                case "KeyFillPlayer":
                    return E_K2SummitChannelType.E_Player;
                case "KeyFillRecorder":
                    return E_K2SummitChannelType.E_Recorder;
                case "MultiCamRecorder":
                    {
                        return E_K2SummitChannelType.E_MultiCamRecorder;
                    }
                case "SloMoRecorder":
                    {
                        return E_K2SummitChannelType.E_SloMoRecorder;
                    }


                default:
                    // Unknown strings and null map to the enum's zero value.
                    return default(E_K2SummitChannelType);
            }
        }

        // --------------------------------
        public bool IsClipExist(string strClip)
        {
            string clip = this.GetURI(strClip);

            return controller.IsClipExist(clip);
        }

        // --------------------------------
        public bool DeleteClip(string strClip)
        {
            string clip = this.GetURI(strClip);

            return controller.DeleteClip(clip);
        }

        /// <summary>
        /// Returns the cookie that GetAsyncOperationStatus polls and CompleteMediaConsolidation
        /// then clears.
        /// </summary>
        public int StartMediaConsolidation(string strClip)
        {
            string clip = this.GetURI(strClip);

            return controller.StartMediaConsolidation(clip);
        }

        /// <summary>
        /// clears any async operation handled by cookie number
        /// </summary>
        /// <param name="cookie"></param>
        public void CompleteMediaConsolidation(int cookie)
        {
            controller.CompleteMediaConsolidation(cookie);
        }

        /// <summary>
        /// Returns status information of asynchronous operation handled by a cookie number
        /// </summary>
        /// <param name="cookie">returned from an async operationcall</param>
        /// <param name="percentage">returns the completion percentage of task</param>
        /// <returns></returns>
        public bool GetAsyncOperationStatus(int cookie, out int percentage, out int errorCount)
        {
            return controller.GetAsyncOperationStatus(cookie, out percentage, out errorCount);
        }


        /// <summary>
        /// Only the clip name is converted to a volume path; errors reach the caller through the
        /// controller's out values.
        /// </summary>
        public bool DeleteClipConsolidate(string strClip, out object errList, out object errUriList, out Exception exception)
        {
            string clip = this.GetURI(strClip);

            return controller.DeleteClipConsolidate(clip, out errList, out errUriList, out exception);
        }

        // --------------------------------
        public bool Eject(int chanIndex)
        {
            // Passes the channel index unchanged, with no connection check.
            return controller.Eject(chanIndex);
        }
    }
}
