/*
 * Derives a suite number from the reported control surface and publishes it through a locally held
 * WhatSuiteAmI property. The constructor makes sure WhatSurfaceAmI exists in the shared global
 * state, then subscribes to it and to SystemConfig_Global.SuiteDefinitionChangeCount, so
 * Frame.Instance.SystemConfig_Global must already exist for that subscription to take effect. A
 * surface change remaps the suite and notifies listeners only when the suite differs. A definition
 * count change resets State. Exceptions are logged rather than thrown.
 */
using System;
using CplClient;
using Devices.CplParameters;
using LogNut;
using System.Diagnostics;

namespace Devices
{
    public class Surface_Global : DeviceBase
    {
        /// <summary>
        /// Starts at the enum default and is assigned only in the surface change handler.
        /// </summary>
        E_SuiteIDType whatSuiteAmI;
        /// <summary>
        /// Built with new DeviceProperty outside State; SystemFileOpsManager_Global subscribes to
        /// its changes through WhatSuiteAmI.
        /// </summary>
        DeviceProperty whatSuiteAmIProperty;
        internal Surface_Global() : base("Surface_Global", CPLHelper.EncodeDIDSurface())
        {
            try
            {
                // Ensures the property exists so the WhatSurfaceAmI lookup below has an object to
                // subscribe to.
                base.State.FindOrCreateProperty(SurfaceGlobalProperties.WhatSurfaceAmI);

                whatSuiteAmIProperty = new DeviceProperty("WhatSuiteAmI", (int)whatSuiteAmI);

                DeviceProperty whatSurfaceAmIPt = WhatSurfaceAmI as DeviceProperty;
                whatSurfaceAmIPt.PropertyChanged += OnWhatSurfaceAmIPropertyChanged;

                DeviceProperty suiteDefinitionChangeCountPt = Frame.Instance.SystemConfig_Global.SuiteDefinitionChangeCount as DeviceProperty;
                suiteDefinitionChangeCountPt.PropertyChanged += OnSuiteDefinitionChangeCountChanged;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        protected override DeviceState CreateDeviceState()
        {
            try
            {
                return CplPidManager.Instance.GlobalDeviceStateFactory.Find(DID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
        }

        void OnSuiteDefinitionChangeCountChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                State.Reset();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        void OnWhatSurfaceAmIPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                IProperty whatSurfaceAreWeProperty = sender as IProperty;
                // Enum.ToObject accepts any integral value, so unnamed surface codes fall to the
                // default branch; a null value throws and is logged.
                E_CtrlSurfaceIDType controlSurface = (E_CtrlSurfaceIDType)System.Enum.ToObject(typeof(E_CtrlSurfaceIDType), whatSurfaceAreWeProperty.Property);

                E_SuiteIDType newWhatSuiteAmI = whatSuiteAmI;

                // Unknown, PSC_2_ME and unlisted surfaces give E_Suite1; PSC_2_ME_DUAL and
                // PSC_1_ME give E_Suite2; PSC_3_ME gives E_Suite3.
                switch (controlSurface)
                {
                    case E_CtrlSurfaceIDType.SURFACE_ID_UNKNOWN:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite1;
                        break;
                    case E_CtrlSurfaceIDType.PSC_2_ME:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite1;
                        break;
                    case E_CtrlSurfaceIDType.PSC_2_ME_DUAL:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite2;
                        break;
                    case E_CtrlSurfaceIDType.PSC_1_ME:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite2;
                        break;
                    case E_CtrlSurfaceIDType.PSC_3_ME:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite3;
                        break;
                    default:
                        newWhatSuiteAmI = E_SuiteIDType.E_Suite1;
                        break;
                }

                // Repeated reports of the same surface raise no change, so WhatSuiteAmI listeners
                // such as the SystemFileOpsManager_Global reset run once per suite switch.
                if (newWhatSuiteAmI != whatSuiteAmI)
                {
                    whatSuiteAmI = newWhatSuiteAmI;
                    Trace.WriteLine("Change suite to " + whatSuiteAmI.ToString());
                    whatSuiteAmIProperty.ModifyProperty((int)whatSuiteAmI);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

        }
        public IProperty WhatSurfaceAmI { get { return State[SurfaceGlobalProperties.WhatSurfaceAmI]; } }
        public IProperty WhatSuiteAmI { get { return whatSuiteAmIProperty; } }
    }
}
