// Stand-in for the outside library CsLib: only the members this project calls.
// GvRegistry keeps its settings in the registry (HKCU\Software\GvRegistry) through Microsoft.Win32.Registry;
// under Mono that registry is kept on disk.
using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace CsLib
{
    public static class DesignerProperties
    {
        /// <summary>True only inside a designer (Visual Studio's license context says so).</summary>
        public static bool IsInDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }

    public static class GvRegistry
    {
        private const string KeyPath = @"Software\GvRegistry";

        public static string FrameIPAddress
        {
            get => Read(nameof(FrameIPAddress), "127.0.0.1");
            set => Write(nameof(FrameIPAddress), value);
        }

        public static int CplSourcePort
        {
            get => Read(nameof(CplSourcePort), 0);
            set => Write(nameof(CplSourcePort), value);
        }

        public static string GvMenuPath
        {
            get => Read(nameof(GvMenuPath), string.Empty);
            set => Write(nameof(GvMenuPath), value);
        }

        public static string LanguageResourcePath
        {
            get => Read(nameof(LanguageResourcePath), string.Empty);
            set => Write(nameof(LanguageResourcePath), value);
        }

        public static bool IsSuppressingSplashScreen
        {
            get => Read(nameof(IsSuppressingSplashScreen), 0) != 0;
            set => Write(nameof(IsSuppressingSplashScreen), value ? 1 : 0);
        }

        public static string KSPAppName
        {
            get => Read(nameof(KSPAppName), string.Empty);
            set => Write(nameof(KSPAppName), value);
        }

        /// <summary>The transport of the operational panel link (1: stream).</summary>
        public static int PanelUcppTransport
        {
            get => Read(nameof(PanelUcppTransport), 1);
            set => Write(nameof(PanelUcppTransport), value);
        }

        /// <summary>The transport of the panel configuration link (1: stream).</summary>
        public static int PanelConfigUcppTransport
        {
            get => Read(nameof(PanelConfigUcppTransport), 1);
            set => Write(nameof(PanelConfigUcppTransport), value);
        }

        private static T Read<T>(string name, T fallback)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                object value = key?.GetValue(name);
                return value == null ? fallback : (T)Convert.ChangeType(value, typeof(T));
            }
        }

        private static void Write(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value ?? string.Empty);
            }
        }
    }

    public static class StringLib
    {
        public static string AsNonNullString(string text) => text ?? string.Empty;

        public static string AsNonNullString(object value) => value?.ToString() ?? string.Empty;
    }
}
