/*
 * Sends panel MFD and port configuration commands through the UCPP provider given to the
 * constructor, and reads workplace port lists, MFD counts and MFD addresses from PanelConfig's
 * shared state by string key. Each send builds a fresh ParameterListDotNet of name/value strings
 * and calls CallFunctionId with a function name. Any exception is logged and swallowed, so callers
 * get no result or error back. The read members build keys from the workplace number, for example
 * PANEL.WP1.MFDCOUNT.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LogNut;
using Devices.UcppDotNet;
using Devices.UcppDotNet;

namespace Devices
{
    /// <summary>
    /// Field list For PANEL.CONFIG: RTP 125.2, LWE 26.2
    /// </summary>
    public class PCUConfigClass
    {
        /// <summary>
        /// Set once by the constructor; every Send method calls through it.
        /// </summary>
        private UCPPProviderClass ucppProvider;
        public PCUConfigClass(UCPPProviderClass ucppProvider)
        {
            this.ucppProvider = ucppProvider;
        }

        
        /// <summary>
        /// The MFD ID is MISS followed by the workplace number, so workplace 2 gives MFDID MISS2
        /// and WORKDIR data/MISS2. Only WPID, MFDID, WORKDIR and IPADDR vary; the other values are
        /// fixed strings.
        /// </summary>
        public void SendMfdAdd(int workplace, string ipAdd)
        {
            try {
                ParameterListDotNet newPL = new ParameterListDotNet();
                newPL.AddValue("WPID", workplace.ToString());
                newPL.AddValue("MFDID", "MISS" + workplace.ToString());
                newPL.AddValue("TYPE", "Kayenne");
                newPL.AddValue("VERSION", "1.0");
                newPL.AddValue("WORKDIR", string.Concat("data/", "MISS" + workplace.ToString()));
                newPL.AddValue("IFCTYPE", "direct");
                newPL.AddValue("IPADDR", ipAdd);
                newPL.AddValue("NETWORKIFC", "eth0");
                ucppProvider.CallFunctionId("PANEL.MFD.ADD", newPL);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Targets the same MISS plus workplace ID that SendMfdAdd creates, so workplace 2 removes
        /// MISS2.
        /// </summary>
        public void SendMfdRemove(int workplace)
        {
            try
            {
                ParameterListDotNet newPL = new ParameterListDotNet();
                newPL.AddValue("WPID", workplace.ToString());
                newPL.AddValue("MFDID", "MISS" + workplace.ToString());
                ucppProvider.CallFunctionId("PANEL.MFD.REMOVE", newPL);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Removes the MFD whose ID is the bare string MISS, with no workplace number appended,
        /// from the given workplace.
        /// </summary>
        public void SendDefaultMfdRemove(int workplace)
        {
            try
            {
                ParameterListDotNet newPL = new ParameterListDotNet();
                newPL.AddValue("WPID", workplace.ToString());
                newPL.AddValue("MFDID", "MISS");
                ucppProvider.CallFunctionId("PANEL.MFD.REMOVE", newPL);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Sends both the workplace and the port number with the assign call.
        /// </summary>
        public void SendPortConfigAssignWp(int workplace, int port)
        {
            try
            {
                ParameterListDotNet newPL = new ParameterListDotNet();
                newPL.AddValue("WPID", workplace.ToString());
                newPL.AddValue("PORT", port.ToString());
                ucppProvider.CallFunctionId("PANEL.PORT.CONFIG.ASSIGN_WP", newPL);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Carries only the port number; no workplace is named.
        /// </summary>
        public void SendPortConfigUnassign(int port)
        {
            try
            {
                ParameterListDotNet newPL = new ParameterListDotNet();
                newPL.AddValue("PORT", port.ToString());
                ucppProvider.CallFunctionId("PANEL.PORT.CONFIG.UNASSIGN", newPL);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Reads keys PANEL.WP{workplace}.PORTLIST0 through PORTLIST7, so workplace 1 reads
        /// PANEL.WP1.PORTLIST0 first. If a lookup throws, the exception is logged and the returned
        /// list holds only the ports read before it.
        /// </summary>
        public ObservableCollection<PanelDeviceProperty> GetWpPortList(int workplace)
        {
            int maxPorts = 8;
            ObservableCollection<PanelDeviceProperty> portList = new ObservableCollection<PanelDeviceProperty>();
            try
            {
                for (int i = 0; i < maxPorts; i++)
                {
                    PanelDeviceProperty panelPropPort = PanelConfig.Instance.State["PANEL.WP" + workplace.ToString() + ".PORTLIST" + i.ToString()];
                    portList.Add(panelPropPort);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
            return portList;
        }

        /// <summary>
        /// Each read calls GetWpPortList again, so every access returns a new collection rather
        /// than a shared one.
        /// </summary>
        public ObservableCollection<PanelDeviceProperty> Wp1PortList { get { return GetWpPortList(1); } }
        public ObservableCollection<PanelDeviceProperty> Wp2PortList { get { return GetWpPortList(2); } }

        /// <summary>
        /// PANEL.WP1.MFDCOUNT - MFD Count Wp1, Type: int
        /// </summary>
        public PanelDeviceProperty Wp1MFDCount { get { return PanelConfig.Instance.State["PANEL.WP1.MFDCOUNT"]; } }
        /// <summary>
        /// PANEL.WP2.MFDCOUNT - MFD Count Wp2, Type: int
        /// </summary>
        public PanelDeviceProperty Wp2MFDCount { get { return PanelConfig.Instance.State["PANEL.WP2.MFDCOUNT"]; } }

        /// <summary>
        /// PANEL.WP1.MFD0.IPADDR - MFD Config Wp1 IP (example: 192.168.1.40), Type: string
        /// </summary>
        public PanelDeviceProperty Wp1MFDIP { get { return PanelConfig.Instance.State["PANEL.WP1.MFD0.IPADDR"]; } }
        /// <summary>
        /// PANEL.WP2.MFD0.IPADDR - MFD Config Wp2 IP (example: 192.168.1.40), Type: string
        /// </summary>
        public PanelDeviceProperty Wp2MFDIP { get { return PanelConfig.Instance.State["PANEL.WP2.MFD0.IPADDR"]; } }

        /// <summary>
        /// PANEL.WP1.MFD0 - MFD Config Wp1 IP (example: MISS0 MISS) , Type: string
        /// </summary>
        public PanelDeviceProperty Wp1MFDID { get { return PanelConfig.Instance.State["PANEL.WP1.MFD0"]; } }

    }
}
