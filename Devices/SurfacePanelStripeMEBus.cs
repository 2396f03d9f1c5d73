/*
 * Exposes the Color state of one panel stripe device and implements IPanelColorProperty through
 * that single property.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    public class SurfacePanelStripeMEBus : Devices.CplParameters.DeviceBase, IPanelColorProperty
    {
        internal SurfacePanelStripeMEBus(String Name, Int32 i, Int32 j)
            : base(Name, (CplClient.E_DID)(unchecked((int)0x87000000) + ((16 * i) + (256 * j)))) 
        { }

        public IProperty Color { get { return State[SurfacePanelStripeMEBusProperties.Color]; } }
    }
}
