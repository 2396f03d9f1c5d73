/*
 * Shows a WPF window whose status label callers overwrite with progress text through UpdateStatus.
 */
using System.Windows;
using System.Windows.Controls;

namespace KSP
{
    /// <summary>
    /// SplashScreen.xaml の相互作用ロジック
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public SplashScreen()
        {
            InitializeComponent();
        }

        public void UpdateStatus(string status)
        {
            // Replaces the previous message rather than appending, and must run on the window's UI
            // thread.
            lblStatus.Content = status;
        }
    }
}
