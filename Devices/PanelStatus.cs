/*
 * Gathers PCU diagnostic properties from Panel.Instance.State by fixed string id. It covers slow
 * flags for fans 1 to 3, fan-fault, power-present and power-off flags for power units 1 and 2, and
 * one temperature fault. Each collection property builds a new ObservableCollection on every read,
 * so a caller bound to it gets a fresh object rather than one that changes in place.
 */
using System.Collections.ObjectModel;

namespace Devices
{
    public class PanelStatus
    {
        public PanelStatus()
        { 
            
        }

        #region PCU

        public ObservableCollection<PanelDeviceProperty> PCUFansSlow
        {
            // Each read calls the builder again and returns a new collection.
            get { return GetPCUFansSlowStatus(); }
        }

        public ObservableCollection<PanelDeviceProperty> PCUFansFault
        {
            get { return GetPCUFansFaultStatus(); }
        }

        public ObservableCollection<PanelDeviceProperty> PCUPowerPresent
        {
            get { return GetPCUPowerPresentStatus(); }
        }

        public ObservableCollection<PanelDeviceProperty> PCUPowerOFF
        {
            get { return GetPCUPowerOFFStatus(); }
        }

        public PanelDeviceProperty PCUTemperature
        {
            get { return Panel.Instance.State["PANEL.DIAGNOSIS.STATUS.PCU.TEMPERATURE.FAULT"]; }
        }
        #endregion

        #region Methods
        public ObservableCollection<PanelDeviceProperty> GetPCUFansSlowStatus()
        {
            ObservableCollection<PanelDeviceProperty> pcuFansSlow = new ObservableCollection<PanelDeviceProperty>();

            // Three fans: i = 2 gives "PANEL.DIAGNOSIS.STATUS.PCU.FAN2.SLOW".
            for (int i = 1; i <= 3; i++)
            {
                PanelDeviceProperty pcuFanSlow = Panel.Instance.State["PANEL.DIAGNOSIS.STATUS.PCU.FAN" + i + ".SLOW"];
                pcuFansSlow.Add(pcuFanSlow);
            }

            return pcuFansSlow;
        }

        public ObservableCollection<PanelDeviceProperty> GetPCUFansFaultStatus()
        {
            ObservableCollection<PanelDeviceProperty> pcuFanFault = new ObservableCollection<PanelDeviceProperty>();

            for (int i = 1; i <= 2; i++)
            {
                // Fan faults are keyed by power unit, so there are two entries, e.g.
                // "PANEL.DIAGNOSIS.STATUS.PCU.POWER1.FAN.FAULT".
                PanelDeviceProperty pcuFanFaultStatus = Panel.Instance.State["PANEL.DIAGNOSIS.STATUS.PCU.POWER" + i + ".FAN.FAULT"];
                pcuFanFault.Add(pcuFanFaultStatus);
            }

            return pcuFanFault;
        }

        public ObservableCollection<PanelDeviceProperty> GetPCUPowerPresentStatus()
        {
            ObservableCollection<PanelDeviceProperty> powerPresent = new ObservableCollection<PanelDeviceProperty>();

            for (int i = 1; i <= 2; i++)
            {
                // Presence comes from the INFO branch, unlike the STATUS ids used by the other
                // groups.
                PanelDeviceProperty pcuPowerPresent = Panel.Instance.State["PANEL.DIAGNOSIS.INFO.PCU.POWER" + i + ".PRESENT"];
                powerPresent.Add(pcuPowerPresent);
            }

            return powerPresent;
        }

        public ObservableCollection<PanelDeviceProperty> GetPCUPowerOFFStatus()
        {
            ObservableCollection<PanelDeviceProperty> powerOFF = new ObservableCollection<PanelDeviceProperty>();

            for (int i = 1; i <= 2; i++)
            {
                // One off flag per power unit: i = 1 gives
                // "PANEL.DIAGNOSIS.STATUS.PCU.POWER1.OFF".
                PanelDeviceProperty pcuPowerOFF = Panel.Instance.State["PANEL.DIAGNOSIS.STATUS.PCU.POWER" + i + ".OFF"];
                powerOFF.Add(pcuPowerOFF);
            }

            return powerOFF;
        }
        #endregion
    }
}
