/*
 * Starts or finds an external program by process name and takes its main window. It docks that
 * window at a fixed screen position, keeps it topmost, borderless and off the taskbar, and can
 * later restore or kill it. StartMenu must run first: IsMenuRunning stores the window handle and
 * process in shared fields. Every other window method does nothing while the handle is zero.
 * CloseMenu either undoes the style changes or ends the process. getMenuVersion builds a protocol
 * version string from the executable's file version.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows;

namespace KSP.Utility
{
    /// <summary>
    /// 功能选单管理类
    /// </summary>
    public partial class MenuManager
    {
        #region defines
        /// <summary>
        /// Win32 insert-after values for SetWindowPos. They are passed through ToInt32 because the
        /// import below declares that argument as int.
        /// </summary>
        static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);

        private const short SWP_NOSIZE = 0x0001;
        private const short SWP_NOMOVE = 0x0002;
        private const short SWP_NOZORDER = 0x0004;
        private const short SWP_NOACTIVATE = 0x0010;
        private const short SWP_NOOWNERZORDER = 0x0200;
        private const short SWP_ASYNCWINDOWPOS = 0x4000;
        private const int SWP_SHOWWINDOW = 0x0040;
        private const int SWP_HIDEWINDOW = 0x0080;

        /// <summary>
        /// Indexes for GetWindowLong/SetWindowLong that pick the window style or the extended
        /// style.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;

        private const int WS_CAPTION = 0xC00000;
        private const int WS_DLGFRAME = 0x400000;
        private const int WS_BORDER = 0x800000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_THICKFRAME = 0x40000;

        private const int WS_EX_APPWINDOW = 0x40000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;

        /// <summary>
        /// COM Object used to Hide/Unhide the Window in the Taskbar
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("56FDF342-FD6D-11d0-958A-006097C9A090")]
        public interface ITaskbarList
        {
            /// <summary>
            /// In a ComImport interface the methods must keep this exact order, since calls go by
            /// vtable slot. HrInit must be called before any of the others.
            /// </summary>
            void HrInit();
            void AddTab([In] IntPtr hWnd);

            void DeleteTab([In] IntPtr hWnd);

            void ActivateTab([In] IntPtr hWnd);

            void SetActiveAlt([In] IntPtr hWnd);
        }

        #endregion

        #region 私有成员

        /// <summary>
        /// Set true only at the end of a successful StartMenu. CloseMenu does nothing unless it is
        /// true.
        /// </summary>
        bool menuInitialized;

        /// <summary>
        /// Main window of the found process, filled in by IsMenuRunning. Zero means no window is
        /// known yet.
        /// </summary>
        IntPtr menuHandle;

        /// <summary>
        /// 子程序listmodelssmp
        /// </summary>
        Process menuProcess;

        /// <summary>
        /// 子程序listmodelssmp文件完整路径
        /// </summary>
        string menuProcessFullPath;

        #endregion

        #region DllImport

        [DllImport("User32.DLL")]
        static extern IntPtr SetWindowPos(
            IntPtr hWnd, // window handle
            int hWndInsertAfter, // placement-order handle
            int x, // horizontal position
            int Y, // vertical position
            int cx, // width
            int cy, // height
            int wFlags); // window positioning flags

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetFocus(IntPtr hwnd);

        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public MenuManager()
        {
            menuInitialized = false;
            menuProcess = null;
            menuHandle = IntPtr.Zero;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// The public setters let callers overwrite the state that StartMenu and IsMenuRunning
        /// normally set.
        /// </summary>
        public bool MenuInitialized
        {
            get { return menuInitialized; }
            set { menuInitialized = value; }
        }

        public IntPtr MenuHandle
        {
            get { return menuHandle; }
            set { menuHandle = value; }
        }

        public System.Diagnostics.Process MenuProcess
        {
            get { return menuProcess; }
            set { menuProcess = value; }
        }

        #endregion

        #region 函数

        /// <summary>
        /// 启动listmodelssmp
        /// </summary>
        /// <param name="menuPath">文件路径</param>
        /// <param name="menuName">文件名</param>
        public void StartMenu(string menuPath, string menuName)
        {
            // Stored without an extension; getMenuVersion appends ".exe" to it.
            menuProcessFullPath = Path.Combine(menuPath, menuName);

            // Blocks for up to about 60 seconds if the program has to be launched. On timeout
            // nothing further happens and menuInitialized stays false.
            if (WaitForMenu(menuPath, menuName))
            {
                if (menuHandle != IntPtr.Zero)
                {
                    // Positioning comes before the topmost change, because SetMenuPos's zero
                    // insert-after with no SWP_NOZORDER puts the window at the top of the normal
                    // z-order.
                    SetMenuPos(0, 0);

                    SetMenuTopMost(true);

                    /***the right way to no border,if using noCloseMenu***/
                    int intStyle = GetWindowLong(menuHandle, GWL_STYLE);
                    intStyle &= ~WS_CAPTION;
                    intStyle &= ~WS_BORDER;
                    intStyle &= ~WS_DLGFRAME;
                    intStyle &= ~WS_THICKFRAME;
                    intStyle &= ~WS_MINIMIZEBOX;
                    intStyle &= ~WS_MAXIMIZEBOX;
                    SetWindowLong(menuHandle, GWL_STYLE, intStyle);

                    int intExStyle = GetWindowLong(menuHandle, GWL_EXSTYLE);
                    // A tool window without the app-window bit stays off the taskbar. DeleteTab
                    // then removes any button that was already shown.
                    intExStyle |= WS_EX_TOOLWINDOW;
                    intExStyle &= ~WS_EX_APPWINDOW;
                    SetWindowLong(menuHandle, GWL_EXSTYLE, intExStyle);

                    ITaskbarList TaskBar = new CoTaskbarList() as MenuManager.ITaskbarList;
                    TaskBar.HrInit();
                    TaskBar.DeleteTab(menuHandle);

                    menuInitialized = true;
                }
            }
        }

        /// <summary>
        /// 结束子程序
        /// </summary>
        /// <param name="killMenu">true：立即关闭；false：还原窗口样式，允许用户可以关闭当前关口</param>
        public void CloseMenu(bool killMenu)
        {
            try
            {
                if (menuInitialized && menuHandle != IntPtr.Zero)
                {
                    // Reverses every style change StartMenu made, puts the taskbar button back and
                    // drops topmost. The window stays open for the user to close.
                    if (!killMenu) //may be close cmdWindow by user
                    {
                        int intStyle = GetWindowLong(menuHandle, GWL_STYLE);
                        intStyle |= WS_CAPTION;
                        intStyle |= WS_BORDER;
                        intStyle |= WS_DLGFRAME;
                        intStyle |= WS_THICKFRAME;
                        intStyle |= WS_MINIMIZEBOX;
                        intStyle |= WS_MAXIMIZEBOX;
                        SetWindowLong(menuHandle, GWL_STYLE, intStyle);

                        int intExStyle = GetWindowLong(menuHandle, GWL_EXSTYLE);
                        intExStyle &= ~WS_EX_TOOLWINDOW;
                        intExStyle |= WS_EX_APPWINDOW;
                        SetWindowLong(menuHandle, GWL_EXSTYLE, intExStyle);

                        ITaskbarList TaskBar = new CoTaskbarList() as MenuManager.ITaskbarList;
                        TaskBar.HrInit();
                        TaskBar.AddTab(menuHandle);

                        // With SWP_NOMOVE the 0,0 position is ignored, so only the size changes
                        // while the window stays where it is.
                        SetWindowPos(menuHandle, HWND_NOTOPMOST.ToInt32(),
                        0, 0, 1275, 795, SWP_NOMOVE | SWP_NOACTIVATE | SWP_SHOWWINDOW | SWP_ASYNCWINDOWPOS);
                    }
                    else
                    {
                        // Kills the process only if it is still alive. Any failure in either
                        // branch is logged and not rethrown.
                        if ((menuProcess != null) && !menuProcess.HasExited)
                        {
                            menuProcess.Kill();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// 设置子程序是否Top most
        /// </summary>
        /// <param name="bFlag"></param>
        public void SetMenuTopMost(bool bFlag)
        {
            if (bFlag)
            {
                if (menuHandle != IntPtr.Zero)
                {
                    // Both branches use the same flags and differ only in the insert-after value.
                    // NOMOVE and NOSIZE leave geometry alone, and NOACTIVATE keeps focus where it
                    // is.
                    int wFlag = SWP_SHOWWINDOW | SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS;
                    SetWindowPos(menuHandle, HWND_TOPMOST.ToInt32(), 0, 0, 0, 0, wFlag);
                }
            }
            else
            {
                if (menuHandle != IntPtr.Zero)
                {
                    int wFlag = SWP_SHOWWINDOW | SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS;
                    SetWindowPos(menuHandle, HWND_NOTOPMOST.ToInt32(), 0, 0, 0, 0, wFlag);
                }
            }
        }

        /// <summary>
        /// 设置子程序显示位置
        /// </summary>
        /// <param name="offsetX">水平offset偏移量</param>
        /// <param name="offsetY">竖直offset偏移量</param>
        public void SetMenuPos(int offsetX, int offsetY)
        {
            if (menuHandle != IntPtr.Zero)
            {
                // The top edge moves down by the caption height plus 5, and the height shrinks by
                // the same amount, so the bottom edge stays at offsetY + 795. For a caption height
                // of 23: y = 28, height = 767.
                int captionHeight = (int)(SystemParameters.WindowCaptionHeight + 5);

                SetWindowPos(menuHandle, 0, offsetX + 640, offsetY + captionHeight, 1275, 795 - captionHeight, SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS);
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void HideMenu()
        {
            if (menuHandle != IntPtr.Zero)
            {
                // Only hides the window; the process keeps running and the handle stays valid for
                // ShowMenu.
                SetWindowPos(menuHandle, 0, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_HIDEWINDOW | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS);
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void ShowMenu()
        {
            if (menuHandle != IntPtr.Zero)
            {
                // Unlike HideMenu, SWP_NOZORDER keeps the current stacking, so a topmost window
                // stays topmost.
                SetWindowPos(menuHandle, 0, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_SHOWWINDOW | SWP_NOACTIVATE | SWP_NOOWNERZORDER | SWP_ASYNCWINDOWPOS);
            }
        }

        /// <summary>
        /// 获取listmodelssmp的版本号,用于提供通讯协议版本和listmodelssmp相同
        /// </summary>
        /// <returns>版本号</returns>
        public string getMenuVersion()
        {
            string sVersion = null;
            if (menuHandle != IntPtr.Zero)
            {
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo(menuProcessFullPath + ".exe");
                try
                {
                    string[] ver2 = ver.FileVersion.Split('.');
                    if (ver2.Length == 5 || ver2.Length == 4)
                    {
                        int v = Convert.ToInt32(ver2[3]);
                        int v2 = v % 100;
                        v = (v - v2) / 100;
                        v = v + 65; //'A' is 65

                        int v3 = 6; //last version
                        // A letter code of 'z' or 'Z' drops the suffix and leaves only
                        // "6.minor.build".
                        if (v == 122) //'z'
                        {
                            sVersion = v3.ToString() + '.' + ver2[1] + '.' + ver2[2];
                        }
                        else if (v == 90) //'Z'
                        {
                            sVersion = v3.ToString() + '.' + ver2[1] + '.' + ver2[2];
                        }
                        else
                        {
                            char v1 = Convert.ToChar(v);
                            string sv1 = v1.ToString();
                            string sv2 = v2.ToString();
                            if (v2 < 10)
                            {
                                sv2 = "0" + sv2;
                            }

                            sVersion = v3.ToString() + '.' + ver2[1] + '.' + ver2[2] + sv1 + sv2;
                        }
                    }
                    else if (ver2.Length == 3) //only include major minor patch
                    {
                        sVersion = ver2[0] + '.' + ver2[1] + '.' + ver2[2];
                    }
                }
                //version has fewer than two components or more than four components.
                catch (ArgumentException)
                {
                    System.Diagnostics.Trace.WriteLine("version has fewer than two components or more than four components.", "ERROR");
                }
                //At least one component of version does not parse to an integer.
                catch (FormatException)
                {
                    System.Diagnostics.Trace.WriteLine("At least one component of version does not parse to an integer.", "ERROR");
                }
                //version represents a number less than  System.Int32.MinValue or greater than  System.Int32.MaxValue.
                catch (OverflowException)
                {
                    System.Diagnostics.Trace.WriteLine("At least one component of version caused an overflow.", "ERROR");
                }
                catch (Exception ex)
                {
                    LogNut.LogManager.LogException(ex);
                }
            }

            return sVersion;
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 等待listmodelssmp相应
        /// </summary>
        /// <param name="menuPath">listmodelssmp路径</param>
        /// <param name="menuName">listmodelssmp名称</param>
        private bool WaitForMenu(string menuPath, string menuName)
        {
            // An already running instance is reused without launching a second one.
            if (!IsMenuRunning(menuName))
            {
                LaunchMenu(menuPath, menuName);

                // 300 polls at 200 ms each is about a minute. The calling thread sleeps during
                // this time.
                for (int i = 0; i < 300; i++)//300*0.2second=60second
                {
                    //检测子进程是否运行
                    if (IsMenuRunning(menuName))
                    {
                        return (true);
                    }

                    System.Threading.Thread.Sleep(200);
                }

                return (false);
            }

            return (true);
        }

        /// <summary>
        /// 运行listmodelssmp
        /// </summary>
        /// <param name="menuPath">listmodelssmp路径</param>
        /// <param name="menuName">listmodelssmp名称</param>
        private void LaunchMenu(string menuPath, string menuName)
        {
            // WorkingDirectory is set to the program's folder, so relative paths inside it resolve
            // there.
            string exe = Path.Combine(menuPath, menuName);

            System.Diagnostics.Process.Start(new ProcessStartInfo(exe)
            {
                WindowStyle = ProcessWindowStyle.Normal,

                WorkingDirectory = menuPath  //子程序执行路径变量
            });
        }

        /// <summary>
        /// 检测子程序是否正在运行
        /// </summary>
        /// <param name="menuName">子程序EXE进程名称</param>
        /// <returns>true：正在运行；false：没有运行；</returns>

        public bool IsMenuRunning(string menuName)
        {
            Process[] process = Process.GetProcesses(".");
            foreach (System.Diagnostics.Process proc in process)
            {
                // The name is compared case-insensitively against ProcessName, which has no
                // extension. The process must also have a main window with a non-empty title, so
                // one still starting up is not accepted yet. The first match wins.
                if (proc.ProcessName.ToLower() == menuName.ToLower()
                    && proc.MainWindowHandle != IntPtr.Zero
                    && !string.IsNullOrEmpty(proc.MainWindowTitle))

                {
                    // Called for this side effect: the handle and process found here are what
                    // every other method operates on.
                    menuHandle = proc.MainWindowHandle;

                    menuProcess = proc;

                    return (true);
                }
            }

            return (false);
        }

        #endregion
    }

}
