using System;
using Devices.UcppDotNet;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Field list For PANEL.CONFIG: RTP 125.2, LWE 26.2
    /// </summary>
    public class PCUConfig
    {
        /// <summary>
        /// Holds no state; both properties read live from the Panel singleton by key.
        /// </summary>
        public PCUConfig()
        {
            
        }

       
        /// <summary>
        /// PANEL.WP1.MFD0.IPADDR - MFD Config Wp1 IP (example: 192.168.1.40), Type: string
        /// </summary>
        public PanelDeviceProperty Wp1MFDIP { get { return Panel.Instance.State["PANEL.WP1.MFD0.IPADDR"]; } }
        /// <summary>
        /// PANEL.WP2.MFD0.IPADDR - MFD Config Wp2 IP (example: 192.168.1.40), Type: string
        /// </summary>
        public PanelDeviceProperty Wp2MFDIP { get { return Panel.Instance.State["PANEL.WP2.MFD0.IPADDR"]; } }
    }
}
