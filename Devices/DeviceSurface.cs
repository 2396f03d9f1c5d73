/*
 * Models the control surface and its panels, and adjusts the local display through Win32. Surface
 * and SurfaceCtlPoint map surface and system settings from State. When asked, Surface rounds the
 * menu display intensity percentage and passes it to MenuAppearance, which writes a gamma ramp for
 * the whole screen. MenuAppearance can also store a hardware acceleration level under the registry
 * key of the primary display. SurfacePanelOffsets and SurfacePanelStripeMEBusses build their
 * device collections once, at construction, for five stripes: a 4×4 grid of offset devices with
 * computed DIDs per stripe, and six M/E buses per stripe reached through fixed list indices.
 */
using System                        ;
using System.Runtime.InteropServices;
using System.Windows                ;
using System.Collections.Generic     ;

using Devices.CplParameters         ;
using CplClient                     ;
using LogNut                        ;

namespace Devices
{
    /// <summary>
    /// Gathers surface appearance, display intensity, tally and shift/attach settings. The attach,
    /// shift, delegate and several transition properties read multicam engineering parameters; the
    /// rest read system surface parameters.
    /// </summary>
    public class Surface : Devices.CplParameters.DeviceBase
    {

#region Ctor
        internal Surface(string Name, E_DID DID) : base(Name, DID)
        {
        }
#endregion

        /// <summary>
        /// Turns the MenuDisplayIntensity value into a whole-number screen brightness. The value
        /// must be a Percent. DValue is rounded with Math.Round's default to-even rule, so 42.5
        /// gives 42 and 43.5 gives 44, and the result goes to SetMenuBrightness. A null value does
        /// nothing. A failed cast or any other error is logged, not thrown. This class does not
        /// subscribe the method to the property itself.
        /// </summary>
        public void OnMenuDisplayIntensityPropertyChanged()
        {
            try
            {
                if (this.MenuDisplayIntensity.Property != null)
                {
                    double brightness = 0;

                    Percent percent = (Percent)this.MenuDisplayIntensity.Property;
                    double bValue = percent.DValue;

                    brightness = Math.Round(bValue, 0);
                    MenuAppearance.SetMenuBrightness(Convert.ToInt32(brightness));
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public IProperty ChangesApplyRed
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_RedChangesTOApply]; }
        }

        public IProperty ChangesApplyGreen
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_GreenChangesToApply]; }
        }

        public IProperty ChangesApplyBlue
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_BlueChangesToApply]; }
        }

        public IProperty ColorCorrectorMode
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ColorCorrectorWorkingModeUI]; }
        }

        public IProperty DisplayLinKeyAsClipGain
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_DisplayLinKeyAsClipGain]; }
        }

        public IProperty DisplayLumaKeyAsClipGain
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_DisplayLumaKeyAsClipGain]; }
        }

        public IProperty DisplayChromaKeyAsClipGain
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_DisplayChromaKeyAsClipGain]; }
        }

        public IProperty ColorScheme
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ScreenColorScheme]; }
        }
	
        public IProperty TransRateDisplay
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_TransitionRateDisplayType]; }
        }

        public IProperty TransRatePrevMode
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_TransitionRateShowOnPrev]; }
        }

        public IProperty TransCutButtonLayout
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_TransitionCutButtonLayout]; }
        }

        public IProperty SourceDisplayIntensity
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ListBackLightIntensity]; }
        }

        public IProperty TextDisplayIntensity
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ScreenTextBrightness]; }
        }

        /// <summary>
        /// Reads the button display intensity parameter; this is the value
        /// OnMenuDisplayIntensityPropertyChanged turns into screen gamma.
        /// </summary>
        public IProperty MenuDisplayIntensity
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ButtonDisplayIntensity]; }
        }

        public IProperty ButtonHighTallyIntensity
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ButtonHighTallyIntensity]; }
        }

        public IProperty ButtonLowTallyIntensity
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ButtonLowTallyIntensity]; }
        }

        public IProperty MacroAttach
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_AttachMacroSndInvert]; }
        }

        public IProperty ShowAttach
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_AttachShowSndInvert]; }
        }

        public IProperty AttachMode
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_AttachMacroShowSndIvert]; }
        }

        public IProperty DelegateSndInvert
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_DelegateSndInvert]; }
        }

        public IProperty SecondShiftSndInvert
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_SecondShiftSndInvert]; }
        }

        public IProperty ThirdShiftSndInvert
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_ThirdShiftSndInvert]; }
        }

        public IProperty FourthShiftSndInvert
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_FourthShiftSndInvert]; }
        }

        public IProperty DelegateColor
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_DelegateSndColor]; }
        }

        public IProperty SecondShiftSndColor
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_SecondShiftSndColor]; }
        }

        public IProperty ThirdShiftSndColor
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_ThirdShiftSndColor]; }
        }

        public IProperty FourthShiftSndColor
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_FourthShiftSndColor]; }
        }

        public IProperty DPOPAddKeyTrans
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_DPopAddKeyTransEnable]; }
        }

        public IProperty BackgroundTransitionSelectorPosition
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_BKGTransSelRowPosition]; }
        }

        public IProperty TransPreviewAutoOff
        {
            get { return State[(E_PID)E_MulticamEngineeringPIDs.kPID_TransitionPreviewAutoCancelOn]; }
        }
    }

    /// <summary>
    /// Static helpers that change the local graphics setup through Win32: gamma for menu
    /// brightness, and a registry value for acceleration level. Its two static fields are reused by
    /// every call instead of being allocated per call.
    /// </summary>
    public class MenuAppearance
    {
        /// <summary>
        /// Laid out as the three 256-entry 16-bit tables, red then green then blue, that
        /// SetDeviceGammaRamp reads. ByValArray marshals them inline, which is why
        /// SetMenuBrightness allocates exactly 256 entries per array.
        /// </summary>
        private struct RAMP
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public UInt16[] Red;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public UInt16[] Green;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public UInt16[] Blue;
        };

        /// <summary>
        /// Bit flags read from DISPLAY_DEVICE.StateFlags; ChangeHWAccelerationLevel tests only
        /// DISPLAY_DEVICE_PRIMARY_DEVICE.
        /// </summary>
        [Flags]
        public enum DisplayDeviceStateFlags : int
        {
            /// <summary>The device is part of the desktop.</summary>
            DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x1,
            DISPLAY_DEVICE_MULTI_DRIVER = 0x2,
            /// <summary>The device is the primary desktop device.</summary>
            DISPLAY_DEVICE_PRIMARY_DEVICE = 0x4,
            /// <summary>Represents a pseudo device used to mirror application drawing for remoting or other purposes.</summary>
            DISPLAY_DEVICE_MIRRORING_DRIVER = 0x8,
            /// <summary>The device is VGA compatible.</summary>
            DISPLAY_DEVICE_VGA_COMPATIBLE = 0x10,
            /// <summary>The device is removable; it cannot be the primary display.</summary>
            DISPLAY_DEVICE_REMOVABLE = 0x20,
            /// <summary>The device has more display modes than its output devices support.</summary>
            DISPLAY_DEVICE_MODESPRUNED = 0x8000000,
            DISPLAY_DEVICE_REMOTE = 0x4000000,
            DISPLAY_DEVICE_DISCONNECT = 0x2000000,
        }

        /// <summary>
        /// Mirrors the Win32 DISPLAY_DEVICE layout. With the default ANSI marshalling for fixed
        /// strings, Marshal.SizeOf gives 4 + 32 + 128 + 4 + 128 + 128 = 424 bytes. That is the
        /// value cb must hold before each EnumDisplayDevices call.
        /// </summary>
        public struct DISPLAY_DEVICE
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            [MarshalAs(UnmanagedType.U4)]
            public DisplayDeviceStateFlags StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        #region Member Variables

        /// <summary>
        /// ramp is rebuilt on each SetMenuBrightness call; displayDevice is refilled during each
        /// enumeration.
        /// </summary>
        private static RAMP ramp;
        private static DISPLAY_DEVICE displayDevice;

        #endregion

        #region Win32 Native methods

        /// <summary>
        /// GetDC with a zero handle returns the device context of the whole screen, and each
        /// context obtained this way is handed back through ReleaseDC.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool SetDeviceGammaRamp(IntPtr hDC, ref RAMP lpRamp);

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum,
                  ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);
        #endregion

        #region Public Methods
        /// <summary>
        /// Fills every colour channel with the same linear ramp, entry i = i × (brightness + 128),
        /// and applies it to the whole screen. Brightness 0 gives steps of 128 (32640 at entry
        /// 255); brightness 100 gives steps of 228 (58140 at entry 255). Entry 0 stays 0. The
        /// product fits in 16 bits for brightness up to 129 (255 × 257 = 65535). Negative input
        /// changes nothing, and failures are logged.
        /// </summary>
        public static void SetMenuBrightness(Int32 brightness)
        {
            try
            {
                // gamma default is 128 So max brightness is 128 + 128
                if (brightness >= 0)
                {
                    // Fresh arrays each call, so no values from an earlier ramp remain.
                    ramp.Red = new UInt16[256];
                    ramp.Green = new UInt16[256];
                    ramp.Blue = new UInt16[256];

                    for (int i = 1; i < 256; i++)
                    {
                        UInt16 iArrayValue = (UInt16)(i * (brightness + 128));

                        ramp.Red[i] = ramp.Green[i] = ramp.Blue[i] = iArrayValue;
                    }

                    // The context is released in the finally block even if SetDeviceGammaRamp
                    // throws.
                    IntPtr hDC = GetDC(IntPtr.Zero);
                    try
                    {
                        SetDeviceGammaRamp(hDC, ref ramp);
                    }
                    finally
                    {
                        ReleaseDC(IntPtr.Zero, hDC);
                    }
                }
            }

            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Finds the first display device flagged as primary. It turns that device's DeviceKey, a
        /// kernel path under \Registry\Machine\, into a path under HKEY_LOCAL_MACHINE and writes
        /// level there as the value Acceleration.Level. Writing needs write access to that key; a
        /// refusal, like any other exception, is logged and not thrown.
        /// </summary>
        public static void ChangeHWAccelerationLevel(int level)
        {
            try
            {
                //look for the video device
                displayDevice.cb = Marshal.SizeOf(displayDevice);
                string match = string.Empty;
                // EnumDisplayDevices returns false once devId passes the last device, which ends
                // the loop. If no device is marked primary, match stays empty.
                for (uint devId = 0; EnumDisplayDevices(null, devId, ref displayDevice, 0); devId++)
                {
                    DisplayDeviceStateFlags flags = displayDevice.StateFlags;
                    DisplayDeviceStateFlags mask = DisplayDeviceStateFlags.DISPLAY_DEVICE_PRIMARY_DEVICE;
                    if ((flags & mask) != 0)
                    {
                        match = displayDevice.DeviceKey;
                        break;
                    }
                    // cb is set again before the next call because the API expects it to hold the
                    // structure size on each call.
                    displayDevice.cb = Marshal.SizeOf(displayDevice);
                }

                if (!string.IsNullOrEmpty(match))
                {
                    // Drops the first 18 characters, the length of the prefix, leaving a path that
                    // OpenSubKey resolves relative to HKEY_LOCAL_MACHINE.
                    match = match.Remove(0, "\\Registry\\Machine\\".Length);
                    // Passing true opens the key for writing. OpenSubKey returns null when the key
                    // does not exist, and then nothing is written.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(match, true);

                    if (key != null)
                    {
                        // An int value is stored as a REG_DWORD.
                        key.SetValue("Acceleration.Level", level);
                    }

                    match = null;
                }
                else
                {
                    // Trace.WriteLine's second argument is a category, here the text ERROR from
                    // LogLevel.
                    System.Diagnostics.Trace.WriteLine("Failed to find the Video Device.", Shared.LogLevel.ERROR);
                }

                match = null;
            }

            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Exposes system-wide video settings, production aperture edge positions in plain and 16by9
    /// variants, suite resource counts, panel availability flags and transition settings.
    /// BusSourceFront reads a bus parameter from this same device.
    /// </summary>
    public class SurfaceCtlPoint : Devices.CplParameters.DeviceBase
    {
        #region Ctor
        public SurfaceCtlPoint(string Name, E_DID DID) : base(Name, DID)
        {}
        #endregion

        public IProperty VideoAspect
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_VideoAspect]; }
        }

        public IProperty VideoMatteGenLimiter
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_VideoMatteGeneratorLimiter]; }
        }

        public IProperty VideoSettingsSelectAncDataOn
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_VideoSettingsSelectAncDataOn]; }
        }

        public IProperty VideoFieldDominance
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_VideoFieldDominance]; }
        }

        public IProperty ProductionCropTopPos16by9
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureTopPosition16by9]; }
        }

        public IProperty ProductionCropBottomPos16by9
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureBottomPosition16by9]; }
        }

        public IProperty ProductionCropRightPos16by9
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureRightPosition16by9]; }
        }

        public IProperty ProductionCropLeftPos16by9
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureLeftPosition16by9]; }
        }

        public IProperty ProductionCropTopPos
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureTopPosition]; }
        }

        public IProperty ProductionCropBottomPos
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureBottomPosition]; }
        }

        public IProperty ProductionCropRightPos
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureRightPosition]; }
        }

        public IProperty ProductionCropLeftPos
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ProductionApertureLeftPosition]; }
        }

        public IProperty SuiteDesiredChromaCount
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_SuiteDesiredChromaCount]; }
        }

        public IProperty SuiteDesiredTECount
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_SuiteDesiredTECount]; }
        }

        public IProperty EnforceReentryRules
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_EnforceReentryRules]; }
        }

        public IProperty SourceMemoryEnabled
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_SuiteDesiredSourceMemoriesPerSuite]; }
        }

        public IProperty EmemMode
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_EMemMode]; }
        }

        public IProperty SwitchedPreviewFollowOn
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_SwitchedPreviewFollowOn]; }
        }

        public IProperty TransitionPreviewAutoCancelOn
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_TransitionPreviewAutoCancelOn]; }
        }

        public IProperty ArcConfiguration
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_AuxPanelConfiguration]; }
        }

        public IProperty ArcAvailable
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_AuxPanelOnline]; }
        }

        public IProperty AutoTransitionRate
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_AutoTransitionRate]; }
        }

        public IProperty AuxTransAvailable
        {
            get { return State[(E_PID)E_SystemSurfaceResourceControllerPIDs.kPID_ArcPanelOnline]; }
        }

        public IProperty BusSourceFront
        {
            get { return State[(E_PID)E_BusResourceControllerPIDs.kPID_BusSource]; }
        }
    }

    /// <summary>
    /// Builds five SurfacePanelOffsetItem entries at construction, one for each stripe from 0 to 4.
    /// Each entry holds a 4×4 grid of SurfacePanelOffset devices.
    /// </summary>
    public class SurfacePanelOffsets
    {
        #region Nested Definitions

        public class SurfacePanelOffsetItem
        {
            /// <summary>
            /// Indexed [shift, row]; CreateSurfacePanelOffsetItems fills all 16 cells.
            /// </summary>
            private SurfacePanelOffset[,] arrayItem;

            public SurfacePanelOffset[,] ArrayItem
            {
                get { return arrayItem; }
                set { arrayItem = value; }
            }
        }

        #endregion
        #region Ctor

        public SurfacePanelOffsets()
        {
            surfacePanelOffsetItems = new System.Collections.ObjectModel.ObservableCollection<SurfacePanelOffsetItem>();

            CreateSurfacePanelOffsetItems();
        }

        #endregion

        private System.Collections.ObjectModel.ObservableCollection<SurfacePanelOffsetItem> surfacePanelOffsetItems;
        /// <summary>
        /// Items are added in stripe order, so an item's position in the collection is its stripe
        /// index.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SurfacePanelOffsetItem> SurfacePanelOffsetItems
        {
            get { return surfacePanelOffsetItems; }
            set { surfacePanelOffsetItems = value; }
        }

        #region Member Functions
        /// <summary>
        /// Names repeat across stripes (OffsetShift2Row1 appears five times, for example), so only
        /// the DID from GetOffsetDID tells the devices apart. If creating a device throws, the
        /// error is logged and the stripes already added remain, so the collection can hold fewer
        /// than five items.
        /// </summary>
        private void CreateSurfacePanelOffsetItems()
        {
            try
            {
                for (int stripeIndex = 0; stripeIndex <= 4; stripeIndex++)
                {
                    SurfacePanelOffsetItem surfacePanelOffsetItem = new SurfacePanelOffsetItem();

                    surfacePanelOffsetItem.ArrayItem = new SurfacePanelOffset[4, 4];

                    for (int rowIndex = 0; rowIndex < 4; rowIndex++)
                    {
                        for (int shiftIndex = 0; shiftIndex < 4; shiftIndex++)
                        {
                            String name = "OffsetShift" + shiftIndex + "Row" + rowIndex;
                            SurfacePanelOffset surfacePanelOffset = new SurfacePanelOffset(name, GetOffsetDID(stripeIndex, rowIndex, shiftIndex));

                            surfacePanelOffsetItem.ArrayItem[shiftIndex, rowIndex] = surfacePanelOffset;
                        }
                    }

                    surfacePanelOffsetItems.Add(surfacePanelOffsetItem);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Packs the indices into separate hex digits: stripe × 16, row × 256, shift × 4096. Stripe
        /// 2, row 1, shift 3 gives 32 + 256 + 12288 = 12576 (0x3120). The digits stay apart while
        /// each index is below 16, which holds for the loops' ranges of 0–4 and 0–3.
        /// </summary>
        public int GetOffsetDID(int stripe, int row, int shift)
        {
            int offset = ((stripe * 16) +
                (row * 256) +
                (shift * 4096));
            return offset;
        }
        #endregion
    }

    /// <summary>
    /// Adds the packed offset to a fixed base to form its DID, so each stripe, row and shift
    /// combination addresses its own device.
    /// </summary>
    public class SurfacePanelOffset : Devices.CplParameters.DeviceBase
    {

        #region Ctor
        internal SurfacePanelOffset(string Name, Int32 offset)
            : base(Name, (E_DID)(-1979711488 + offset))
        { }
        #endregion

        public IProperty MacroOffset
        {
            get { return State[(E_PID)E_SfcCtlPointResourceControllerPIDs.kPID_SfcPanelMacroOffset]; }
        }

        public IProperty EMEMOffset
        {
            get { return State[(E_PID)E_SfcCtlPointResourceControllerPIDs.kPID_SfcPanelEMemOffset]; }
        }
    }

    /// <summary>
    /// Creates one SurfacePanelStripeMEBus per stripe and bus, stripe by stripe, so list index =
    /// stripe × 6 + bus. The named properties below are fixed indices into that order.
    /// </summary>
    public sealed class SurfacePanelStripeMEBusses
    {
        /// <summary>
        /// kPgmA to kUtil2 take the values 0 to 5. PanelStripeMEBusFirst and PanelStripeMEBusLast
        /// alias 0 and 5, and PanelStripeMEBusCount, which follows Last, is 6.
        /// </summary>
        public enum ePanelStripeMEBusses
        {
            kPgmA,
	        kPgmB,
	        kPgmC,
	        kPgmD,
	        kUtil1,
	        kUtil2,
	        PanelStripeMEBusFirst = kPgmA,
	        PanelStripeMEBusLast = kUtil2,
	        PanelStripeMEBusCount
        };   
    
        #region Ctor
        public SurfacePanelStripeMEBusses()
        {
            this.Subscribe();
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// The constructor calls this. It covers stripes 0 to 4 and buses First to Last, 5 × 6 = 30
        /// entries; stripe 2, bus 4 is named SurfacePanelStripeMEBus2_kUtil1 and lands at index 16.
        /// A second call appends another 30 entries, and the named properties still read the first
        /// 30.
        /// </summary>
        public void Subscribe()
        {
            for (int stripeIndex = 0; stripeIndex <= 4; stripeIndex++)
            {
                for (int busIndex = (int)ePanelStripeMEBusses.PanelStripeMEBusFirst;busIndex <= (int)ePanelStripeMEBusses.PanelStripeMEBusLast;busIndex++)
                {
                    string name = String.Format("SurfacePanelStripeMEBus{0}_{1}", stripeIndex, (ePanelStripeMEBusses)busIndex);
                    SurfacePanelStripeMEBus surfacePanelStripeMEBus = new SurfacePanelStripeMEBus(name, stripeIndex, busIndex);
                    list.Add(surfacePanelStripeMEBus);
                }
            }
        }
        #endregion

        #region Member Variables
        private System.Collections.ObjectModel.ObservableCollection<SurfacePanelStripeMEBus> list = new System.Collections.ObjectModel.ObservableCollection<SurfacePanelStripeMEBus>();
        public System.Collections.ObjectModel.ObservableCollection<SurfacePanelStripeMEBus> List
        {
            get { return this.list; }
        }

        /// <summary>
        /// ME1 to ME4 are stripes 0 to 3. Within each stripe, A, B, C, D, U1 and U2 are buses 0 to
        /// 5; ME3U1, for example, is index 16 = 2 × 6 + 4.
        /// </summary>
        public SurfacePanelStripeMEBus ME1A
        {
            get { return this.list[0]; }
        }
	
        public SurfacePanelStripeMEBus ME1B
        {
            get { return this.list[1]; }
        }
	
        public SurfacePanelStripeMEBus ME1C
        {
            get { return this.list[2]; }
        }

        public SurfacePanelStripeMEBus ME1D
        {
            get { return this.list[3]; } 
        }

        public SurfacePanelStripeMEBus ME1U1
        {
            get { return this.list[4]; }
        }

        public SurfacePanelStripeMEBus ME1U2
        {
            get { return this.list[5]; }
        }

        public SurfacePanelStripeMEBus ME2A
        {
            get { return this.list[6]; }
        }

        public SurfacePanelStripeMEBus ME2B
        {
            get { return this.list[7]; }
        }

        public SurfacePanelStripeMEBus ME2C
        {
            get { return this.list[8]; }
        }

        public SurfacePanelStripeMEBus ME2D
        {
            get { return this.list[9]; }
        }

        public SurfacePanelStripeMEBus ME2U1
        {
            get { return this.list[10]; }
        }

        public SurfacePanelStripeMEBus ME2U2
        {
            get { return this.list[11]; }
        }

        public SurfacePanelStripeMEBus ME3A
        {
            get { return this.list[12]; }
        }

        public SurfacePanelStripeMEBus ME3B
        {
            get { return this.list[13]; }
        }

        public SurfacePanelStripeMEBus ME3C
        {
            get { return this.list[14]; }
        }

        public SurfacePanelStripeMEBus ME3D
        {
            get { return this.list[15]; }
        }

        public SurfacePanelStripeMEBus ME3U1
        {
            get { return this.list[16]; }
        }

        public SurfacePanelStripeMEBus ME3U2
        {
            get { return this.list[17]; }
        }

        public SurfacePanelStripeMEBus ME4A
        {
            get { return this.list[18]; }
        }
 
        public SurfacePanelStripeMEBus ME4B
        {
            get { return this.list[19]; }
        }

        public SurfacePanelStripeMEBus ME4C
        {
            get { return this.list[20]; }
        }

        public SurfacePanelStripeMEBus ME4D
        {
            get { return this.list[21]; }
        }

        public SurfacePanelStripeMEBus ME4U1
        {
            get { return this.list[22]; }
        }

        public SurfacePanelStripeMEBus ME4U2
        {
            get { return this.list[23]; }
        }

        /// <summary>
        /// The PGM entries start at 24 = 4 × 6, the first bus of stripe 4.
        /// </summary>
        public SurfacePanelStripeMEBus PGMA
        {
            get { return this.list[24]; }
        }

        public SurfacePanelStripeMEBus PGMB
        {
            get { return this.list[25]; }
        }

        public SurfacePanelStripeMEBus PGMC
        {
            get { return this.list[26]; }
        }

        public SurfacePanelStripeMEBus PGMD
        {
            get { return this.list[27]; }
        }

        public SurfacePanelStripeMEBus PGMU1
        {
            get { return this.list[28]; }
        }

        public SurfacePanelStripeMEBus PGMU2
        {
            get { return this.list[29]; }
        }
        #endregion

    }
}
