using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Controls;

using LogNut;

using Devices;
using Devices.ksp;

using KSP.Utility;

namespace KSP
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private KSPMainWindow mainWindow;  // window for KSP with 2 screens (system prop and KSP options)
        private MenuManager menuManager;   // class for kicking off K-frame menu

        private DispatcherTimer updateTimer; // timer to check for messages and events

        private Configuration config;

        private string host;                // KSP host ip
        private int updateFrequency;        // update frequency in milliseconds
        private bool killMenuOnExit = false;

        // kframe menu process name and path
        private string menuProcessName;
        private string menuPath;

        // single instance mutex
        private static Mutex mutex;

        // properties
        public MenuManager MenuManager
        {
            get { return menuManager; }
        }

        public string Host
        {
            get { return host; }
        }

        public KSPMainWindow MultiWindow
        {
            get { return mainWindow; }
        }

        public Devices.Frame Frame
        {
            get { return Devices.Frame.Instance; }
        }

        int iMenuCheckCounter = 0;
        #region Events

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            iMenuCheckCounter++;

            // Only one event is drained per tick, so at 100 ms the queue empties at no more than
            // ten events per second. An event taken while mainWindow is null is dropped.
            CPLStateEventType eventType = Frame.KSPCplManager != null ? Frame.KSPCplManager.GetNextEvent() : CPLStateEventType.None;
            if (eventType != CPLStateEventType.None && mainWindow != null)
            {
                mainWindow.HandleEvent(eventType);
            }
        }

        #endregion

        #region Methods

        /**
        *   Close running application
        */
        public void CloseApplication()
        {
            if (updateTimer != null)
            {
                // Stopping the timer keeps ticks from polling the frame while the application
                // shuts down.
                updateTimer.Stop();
            }

            // close application
            Shutdown();
        }

        /**
         * Shows a message box before the application runs.
         * Enables us to notify in the event of a critical error outside of the
         * threaded environment.
         **/
        public void ShowTopMostMessage(string message)
        {
            // this window is only so we can set the topmost flag
            // before the actual application runs.
            Window topMostWnd =
                new Window();

            topMostWnd.Topmost = true;
            // A zero-size, borderless topmost window serves as the message box owner. This lifts
            // the box above other windows before any application window exists.
            topMostWnd.Width = 0;
            topMostWnd.Height = 0;
            topMostWnd.WindowStyle = WindowStyle.None;
            topMostWnd.Show();

            // Blocks until the user dismisses the box.
            MessageBox.Show(topMostWnd,
                            message,
                            "IxmeZo K-Frame KSP",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);

            // unset the topmost flag
            topMostWnd.Topmost = false;
            topMostWnd.Close();
        }

        /**
         * Read startup configurations for this application.
         *  (1) host
         *  (2) menu location
         *  (3) timer update frequency
         *  (4) kill menu on exit
         */
        private void ReadConfig()
        {
            try
            {
                // open the configuration file
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // 1. host
                if (Enumerable.Contains(config.AppSettings.Settings.AllKeys, "host")
                        && config.AppSettings.Settings["host"].Value != String.Empty)
                {
                    host = config.AppSettings.Settings["host"].Value;
                }
                else
                {
                    host = CsLib.GvRegistry.FrameIPAddress;
                }

                // 2. update timer frequency
                if (Enumerable.Contains(config.AppSettings.Settings.AllKeys, "updateFrequency"))
                {
                    // Int32.Parse throws on a non-numeric value. The catch below then resets every
                    // setting to its default, including ones already read successfully.
                    updateFrequency = Int32.Parse(config.AppSettings.Settings["updateFrequency"].Value);
                }
                else
                {
                    updateFrequency = 100;
                }

                // 3. menu path
                if (Enumerable.Contains(config.AppSettings.Settings.AllKeys, "menuPath")
                        && config.AppSettings.Settings["menuPath"].Value != String.Empty)
                {
                    menuPath = config.AppSettings.Settings["menuPath"].Value;
                }
                else
                {
                    menuPath = CsLib.GvRegistry.GvMenuPath;
                }

                // 4. menu process name
                if (Enumerable.Contains(config.AppSettings.Settings.AllKeys, "menuProcessName"))
                {
                    // Unlike host and menuPath, an empty value here is kept. It then fails the
                    // check in CreateMainWindows.
                    menuProcessName = config.AppSettings.Settings["menuProcessName"].Value;
                }
                else
                {
                    menuProcessName = "K-Frame_Menu";
                }

                // 5. kill menu on exit
                if (Enumerable.Contains(config.AppSettings.Settings.AllKeys, "killMenuOnExit"))
                {
                    // Boolean.Parse accepts only "true" or "false" (any case). Anything else
                    // throws and resets all settings.
                    killMenuOnExit = Boolean.Parse(config.AppSettings.Settings["killMenuOnExit"].Value);
                }
                else
                {
                    killMenuOnExit = true;
                }

                //set registry values
                CsLib.GvRegistry.IsSuppressingSplashScreen = true;
                // These registry writes are skipped if any earlier read throws.
                CsLib.GvRegistry.KSPAppName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            }
            catch (Exception e)
            {
                LogManager.LogError("Error loading configurations properties from the application " +
                                     "configuration file: " + e.GetBaseException().Message);

                // manipulate default values
                host = "127.0.0.1";
                updateFrequency = 100;
                killMenuOnExit = true;
                menuPath = "C:\\Program Files\\IxmeZo\\K-Frame Menu\\";
                menuProcessName = "K-Frame_Menu";
            }
        }

        //retrieves the GUID for this assembly
        private Guid GetApplicationGuid()
        {
            object[] attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true);
            // An empty Guid is returned when the entry assembly has no GuidAttribute.
            if (attributes.Length > 0)
            {
                return new Guid(((System.Runtime.InteropServices.GuidAttribute)attributes[0]).Value);
            }
            else
            {
                return Guid.Empty;
            }
        }

        /**
         * Create the main window responsible for showing
         * System Prop and Kyes and Soft Panel
         */
        private void CreateMainWindows()
        {
            mainWindow = new KSPMainWindow();

            //the main KSP window must be located with its origin at the same location as the topmost screen
            //of the collective 3840x2160 display
            mainWindow.Left = 0;
            mainWindow.Top = 0;

            //the width and height of the main window equal the width and height of a single screen of
            //the collective display
            mainWindow.Width = 1920;
            mainWindow.Height = 1080;	

            if (menuProcessName != String.Empty && menuPath != String.Empty)
            {
                if (menuManager != null)
                {
                    menuManager.StartMenu(menuPath, menuProcessName);
                    // The title carries the menu version only when a menu manager exists.
                    mainWindow.Title = "IxmeZo KSP v" + menuManager.getMenuVersion();
                }
            }
            else
            {
                ShowTopMostMessage("Could not determine the location of the K-Frame Menu Installation. " +
                                       "Please make sure this product is installed.");
                CloseApplication();
            }

            // show main windows
            mainWindow.Show();
        }

        #endregion

    #region Application Events
        /**
         *  Startup Event
         *  Runs when executable is launched.
         *  Responsible for showing main window and menu.
         */
        private void App_Startup(object sender, StartupEventArgs e)
        {
            //just to make sure nobody has their hands all crazy on the keyboard
            if (GetApplicationGuid() != Guid.Empty)
            {
                //a unique mutex so that we know for sure there's no other instance running
                //locally on this machine
                bool newMutexRequired = false;
                // createdNew is false when another process in this session already holds the same
                // named mutex. Keeping the mutex in a static field keeps its handle open for the
                // life of the process. Without an assembly Guid, this whole single-instance check
                // is skipped.
                mutex = new Mutex(false, @"Local\" + GetApplicationGuid().ToString(), out newMutexRequired);

                //check for existing mutex
                if (!newMutexRequired)
                {
                    ShowTopMostMessage("An instance of the K-Frame Soft Panel is already running on this computer.");

                    //close the app
                    base.Shutdown();
                    return;
                }
            }

            // Created before the config is read, so the Activated and Deactivated handlers can
            // reach it as soon as it exists.
            menuManager = new MenuManager();

            // read configuration properteis
            ReadConfig();

            // show the splash screen
            SplashScreen splashWindow = new SplashScreen();
            splashWindow.ShowInTaskbar = false;
            splashWindow.Show();

            try
            {
                splashWindow.UpdateStatus("Starting menu...");

                // create main windows responsible for showing system prop and ksp softpanel
                CreateMainWindows();

                // subscribe to this event so that when shutdown called we can cleanup.
                this.Exit += new ExitEventHandler(App_Exit);

                // setup timer
                updateTimer = new DispatcherTimer();
                // For example, 100 ms gives at most ten ticks per second. A negative value makes
                // this setter throw, and the catch below reports it and shuts down.
                updateTimer.Interval = TimeSpan.FromMilliseconds(updateFrequency);
                updateTimer.Tick += new EventHandler(updateTimer_Tick);
                updateTimer.Start();

                // hide splash
                splashWindow.Close();
            }
            catch (Exception f)
            {
                // always terminate the splash screen.
                splashWindow.Close();

                // error occured. terminate application.
                LogManager.LogException(f);
                ShowTopMostMessage("Error stating application: '" + f.GetBaseException().Message + "'. Application cannot initialize.");
                this.Shutdown();
            }
        }

        //on app close we do a JIT save to make sure that the new delegation we're using is
        //also the same one we left when we shut down
        private void App_Exit(object sender, ExitEventArgs e)
        {
            // The delegation is saved before unsubscribing and closing the frame, while both are
            // still available.
            mainWindow.SaveLastDelegation("", "");
            mainWindow.UnsubscribeToSoftwareOptionsList();
            mainWindow.UnSubscribeToSystemPropChanged();
            Frame.Close();
            if (menuManager != null)
            {
                // Whether the menu process is killed or left running follows the killMenuOnExit
                // setting.
                menuManager.CloseMenu(killMenuOnExit);
            }
        }

        //we adjust the zorder of the menu based on the focus of the app: when the app is
        //activated the menu is made topmost, when it is de-focused the menu is no longer topmost.
        private void App_Activated(object sender, EventArgs e)
        {
            if (menuManager != null)
            {
                menuManager.SetMenuTopMost(true);
            }
        }

        private void App_Deactivated(object sender, EventArgs e)
        {
            if (menuManager != null)
            {
                menuManager.SetMenuTopMost(false);
            }
        }
        #endregion
    }
}
