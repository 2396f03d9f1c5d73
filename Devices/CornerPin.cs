/*
 * Exposes a device's CPL parameters as IProperty objects, one per parameter ID: X and Y for each
 * of BL, BR, TL and TR, an on flag, and see-through mode on and opacity. Each getter reads through
 * the State indexer, which in DeviceState finds or creates the property and subscribes it on first
 * read, so reading a getter is not free of side effects.
 */
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    public class CornerPin : DeviceBase
    {
        private E_DID did;
        private CplParameters.DeviceState state;

        public CornerPin(string Name, E_DID DID)
            : base(Name, DID)
        {
            // Exceptions from reading State are logged and swallowed, so construction still
            // completes; failures in the base constructor are not caught here.
            try
            {
                state = State;
                did = DID;
            }
            catch (System.Exception e)
            {
                LogManager.LogException(e);
            }
        }

        public IProperty CornerPinBLX
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_BL_X];}
		}
	    public IProperty CornerPinBLY
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_BL_Y];}
		}
	    public IProperty CornerPinBRX
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_BR_X];}
		}
	    public IProperty CornerPinBRY
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_BR_Y];}
		}
	    public IProperty CornerPinOn
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_ON];}
		}
	    public IProperty CornerPinSeeThroughModeOn
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_SEETHROUGHMODE_ON];}
		}
	    public IProperty CornerPinSeeThroughModeOpacity
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_SEETHROUGHMODE_OPACITY];}
		}
	    public IProperty CornerPinTLX
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_TL_X];}
		}
	    public IProperty CornerPinTLY
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_TL_Y];}
		}
	    public IProperty CornerPinTRX
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_TR_X];}
		}
	    public IProperty CornerPinTRY
		{
			get{return State[E_PID.PIDCpl2_DVE_CPB_TR_Y];}
		}
    }
}
