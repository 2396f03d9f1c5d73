/*
 * Provides two providers created on first use, one for the panel and one for panel configuration,
 * each bound to the transport read from GvRegistry.
 */
using CsLib;
using Devices.UcppDotNet;

namespace Devices
{
    public static class UCPPProviderFactory
    {
        static ETransportDotNet panelUcppTransport = ETransportDotNet.kStream;
        static ETransportDotNet panelConfigUcppTransport = ETransportDotNet.kStream;
        static UCPPProviderClass panelInstance;
        static UCPPProviderClass panelConfigInstance;

        public static UCPPProviderClass PanelInstance
        {
            get
            {
                if (panelInstance == null)
                {
                    panelInstance = new UCPPProviderClass(panelUcppTransport);
                }
                return panelInstance;
            }
        }

        public static UCPPProviderClass PanelConfigInstance
        {
            get
            {
                if (panelConfigInstance == null)
                {
                    panelConfigInstance = new UCPPProviderClass(panelConfigUcppTransport);
                }
                return panelConfigInstance;
            }
        }

        /// <summary>
        /// Runs before the first use of either property. Both providers are therefore built with
        /// the registry transports, not the kStream defaults from the field initializers.
        /// </summary>
        static UCPPProviderFactory()
        {
            panelUcppTransport = (ETransportDotNet)GvRegistry.PanelUcppTransport;
            panelConfigUcppTransport = (ETransportDotNet)GvRegistry.PanelConfigUcppTransport;
        }
    }
}
