/*
 * Wraps a media server channel controller for one clip store, reached through a lazily created
 * shared instance. Initialize or InitializeInThread records the server and, unless it equals a
 * fixed literal, creates the controller on first use and connects, storing the outcome in
 * IsConnected. Clip operations turn a clip name into a path under the controller's current volume,
 * while channel operations pass a channel index straight through. The controller is created only
 * by a connect attempt, so every member using it except CloseConnection needs that attempt to have
 * happened first. Thumbnails come back as raw objects that ConvertToImageSource turns into frozen
 * WPF images.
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

    public class ClipStoreExtDev
    {
        /// <summary>
        /// Null until InitializeConnection first runs; it is then kept and reused across later
        /// connects and closes, and only CloseConnection checks it for null.
        /// </summary>
        protected MediaServerChannelControllerWrapper controller;              // interface with the clip library

        /// <summary>
        /// Set by Initialize and InitializeInThread even when no connection is attempted, and
        /// placed into the path built by GetFullURI.
        /// </summary>
        protected string clipStoreIP;

        /// <summary>
        /// False until a connect succeeds. GetThumbnail and GetClipLength read it and return their
        /// empty results while it is false, but channel and clip operations do not check it.
        /// </summary>
        protected bool isConnected;

        /// <summary>
        /// The four line-rate names that ConvertLineRateToInt maps to 0 through 3, in this order.
        /// </summary>
        private const string Format525 = "Format525";

        private const string Format625 = "Format625";

        private const string Format720 = "Format720";

        private const string Format1080 = "Format1080";

        /// <summary>
        /// Created on the first read of Instance and returned on every later read.
        /// </summary>
        private static ClipStoreExtDev instance;

        public static ClipStoreExtDev Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ClipStoreExtDev();
                }

                return instance;
            }
        }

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
            // Cleared first, so a skipped or failed connect leaves the object reporting
            // disconnected.
            IsConnected = false;
            ClipStoreIP = server;
            // A server equal to the literal compared here skips connecting: IsConnected stays
            // false and controller is not created.
            if (server != "0.0.0.0")
            {
                // Any exception from creating or connecting the controller propagates to the
                // caller here, unlike in the threaded variant below.
                IsConnected = InitializeConnection(server);
            }
        }

        /// <summary>
        /// Does Initialize's work on a new thread and returns at once. Callers learn the result
        /// only by reading IsConnected after the thread ends, and exceptions are logged, not
        /// thrown.
        /// </summary>
        public void InitializeInThread(string server)
        {
            Thread t = new Thread(() =>
            {
                // Shares the lock with CloseInThread, so a close waits for a connect in progress.
                lock (this)
                {
                    try
                    {
                        IsConnected = false;
                        ClipStoreIP = server;
                        if (server != "0.0.0.0")
                        {
                            IsConnected = InitializeConnection(server);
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
            // The server goes to the wrapper's constructor only on the first call; later calls
            // reuse that wrapper and pass the new server to Connect.
            if (controller == null)
            {
                controller = new MediaServerChannelControllerWrapper("Kayenne.exe", server);
            }

            return controller.Connect(server);
        }

        // --------------------------------
        public void Close()
        {
            // Leaves controller in place, so a later Initialize connects the same wrapper again.
            CloseConnection();
            IsConnected = false;
        }

        public void CloseInThread()
        {
            // Exceptions are logged rather than rethrown. IsConnected stays unchanged until the
            // thread finishes, which waits for an InitializeInThread still in progress.
            Thread t = new Thread(() =>
            {
                lock (this)
                {
                    try
                    {
                        CloseConnection();
                        IsConnected = false;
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
            // With no controller yet, closing does nothing.
            if (controller != null)
            {
                controller.Disconnect();
            }
        }

        // --------------------------------
        protected string GetFullURI(string imageURI)
        {
            string machine = string.Empty;
            string volume = string.Empty;

            // Only the volume feeds the path; the machine value is dropped.
            controller.GetCurrentVolumeBin(out volume, out machine);

            string uri = string.Empty;

            // An empty volume leaves the result empty. Example: IP field "host", volume "V" and
            // imageURI "clip" give "ed1/cmf//host/V/clip".
            if (volume != string.Empty)
            {
                uri = string.Format("ed1/cmf//{0}/{1}/{2}", clipStoreIP, volume, imageURI);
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

            controller.GetCurrentVolumeBin(out volume, out machine);

            string uri = string.Empty;

            // Builds the volume-relative form, e.g. volume "V" and "clip" give "V/clip". An empty
            // volume gives an empty string, which callers pass on to the controller unchanged.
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

            // When not connected this returns null without touching controller; otherwise the
            // thumbnail is requested by the full URI, not the volume-relative one.
            if (isConnected)
            {
                string fullURI = this.GetFullURI(imageURI);

                controller.GetThumbnail(fullURI, out thumbnail);

                fullURI = null;
            }

            return thumbnail;
        }

        /// <summary>
        /// Treats the thumbnail object as encoded image bytes and decodes it into a WPF image; null
        /// input gives null.
        /// </summary>
        public ImageSource ConvertToImageSource(object tbnl)
        {
            ImageSource imageSource = null;
            if (tbnl != null)
            {
                Stream mStream = new MemoryStream(tbnl as byte[]);
                var imageSourceTemp = new BitmapImage();
                imageSourceTemp.BeginInit();
                // OnLoad makes EndInit read the whole stream, which is what lets the stream be
                // closed below while the image stays usable.
                imageSourceTemp.CacheOption = BitmapCacheOption.OnLoad;
                imageSourceTemp.StreamSource = mStream;
                imageSourceTemp.EndInit();

                // A frozen image is read-only and can be used from threads other than the one that
                // created it.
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

            // Returns an empty string when not connected; otherwise the controller receives the
            // volume-relative path from GetURI and writes the length as text.
            if (isConnected)
            {
                controller.GetStringClipLength(GetURI(imageURI), out clipLength);
            }

            return clipLength;
        }

        // --------------------------------
        public bool SetChannelToDefault(int chanIndex)
        {
            // Channel methods from here down do no connection check and pass the index as given,
            // so controller must already exist.
            return controller.SetChannelToDefault(chanIndex);
        }

        // --------------------------------
        public bool SetChannelToPlayer(int chanIndex)
        {
            return controller.SetChannelToPlayer(chanIndex);
        }

        // --------------------------------
        public bool SetChannelToRecorder(int chanIndex)
        {
            return controller.SetChannelToRecorder(chanIndex);
        }

        // --------------------------------
        public bool SetEEMode(int chanIndex, bool bOn)
        {
            return controller.SetEEMode(chanIndex, bOn);
        }

        // --------------------------------
        public bool IsChannelDefault(int chanIndex)
        {
            return controller.IsChannelDefault(chanIndex);
        }

        // --------------------------------
        public bool IsChannelPlayer(int chanIndex)
        {
            return controller.IsChannelPlayer(chanIndex);
        }

        // --------------------------------
        public bool IsChannelRecorder(int chanIndex)
        {
            return controller.IsChannelRecorder(chanIndex);
        }

        // --------------------------------
        public string GetCurrentLoadedClipName(int chanIndex)
        {
            return controller.GetCurrentLoadedClipName(chanIndex);
        }

        // --------------------------------
        public E_K2SummitChannelType GetChannelTypeEnum(int chanIndex)
        {
            // Maps the controller's channel-definition string to the enum by exact, case-sensitive
            // match.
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
                    // Any other string, including null, yields the enum's zero value rather than
                    // an error.
                    return default(E_K2SummitChannelType);
            }
        }

        // --------------------------------
        public bool IsClipExist(string strClip)
        {
            string clip = GetURI(strClip);

            return controller.IsClipExist(clip);
        }

        // --------------------------------
        public bool DeleteClip(string strClip)
        {
            string clip = GetURI(strClip);

            return controller.DeleteClip(clip);
        }

        /// <summary>
        /// Its int result is the cookie that GetAsyncOperationStatus then polls and
        /// CompleteMediaConsolidation clears.
        /// </summary>
        public int StartMediaConsolidation(string strClip)
        {
            string clip = GetURI(strClip);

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
        /// Only the clip name is rewritten to a volume path here; errors reach the caller through
        /// the out values the controller fills.
        /// </summary>
        public bool DeleteClipConsolidate(string strClip, out object errList, out object errUriList, out Exception exception)
        {
            string clip = GetURI(strClip);

            return controller.DeleteClipConsolidate(clip, out errList, out errUriList, out exception);
        }

        // --------------------------------
        public bool Eject(int chanIndex)
        {
            return controller.Eject(chanIndex);
        }

        // --------------------------------
        public int GetIntVideoInputLineRate(int chanIndex)
        {
            // Two steps: the leading segment of the format string names the line rate, which is
            // then mapped to an int.
            string videoFormat = controller.GetVideoInputFormat(chanIndex);
            int lineRateInt = ConvertLineRateToInt(GetLineRateFromVideoFormat(videoFormat));
            videoFormat = null;
            return lineRateInt;
        }

        /// <summary>
        /// Maps a line-rate name to 0 through 3 in the order of the constants above; anything else,
        /// including the "-1" text from GetLineRateFromVideoFormat, gives -1.
        /// </summary>
        private int ConvertLineRateToInt(string lineRate)
        {
            switch (lineRate)
            {
                case Format525:
                    return 0;
                case Format625:
                    return 1;
                case Format720:
                    return 2;
                case Format1080:
                    return 3;
                default:
                    return -1;
            }
        }

        private string GetLineRateFromVideoFormat(string videoFormat)
        {
            // The two not-available values return "-1" directly. Otherwise the text before the
            // first underscore is kept: "Format1080_x" gives "Format1080", which maps to 3; a
            // string with no underscore is returned whole.
            if (videoFormat != "VideoFormat_NA" && videoFormat != "Unknown")
            {
                string[] formatParts = videoFormat.Split(new char[] { '_' });

                if (formatParts.Length > 0)
                {
                    return formatParts[0];
                }
            }

            return "-1";
        }

        /// <summary>
        /// Passes the format string to the controller unchanged, with no connection check.
        /// </summary>
        public bool SetCompressionFormat(int chanIndex, string format)
        {
            return controller.SetCompressionFormat(chanIndex, format);
        }
    }
}
