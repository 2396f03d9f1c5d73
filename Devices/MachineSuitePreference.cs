/*
 * Device object for the machine suite preference, addressed by a DID that CPLHelper encodes from
 * the suite preference and the suite control type. It exposes the progressive timecode display
 * mode from its State.
 */
using CplClient;
using Devices.CPLClientDotNet;

namespace Devices
{
   /// <summary>
   /// Used to query machine prefs.
   /// </summary>
	public class MachineSuitePreference: CplParameters.DeviceBase
	{
		public MachineSuitePreference()
		: base("MachineSuitePreference",  CPLHelper.EncodeDIDMachineSuitePreference(eSuitePref.SUITE,  eMachineControlObjectType.CPL_MACHINECONTROL_SUITE) )
		{
		}

	   public IProperty ProgressiveTimeCodeDisplayMode 
	   {
         get { return this.State[E_PID.PID_SUITE_TIMECODE_DISPLAY]; }
      }
	}
}
