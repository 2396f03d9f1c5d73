/*
 * Device object for source adjustment. It exposes the current source and the red, green and blue
 * color-correction apply flags from its State, and builds a color corrector and a video processor
 * over the same DID and State.
 */
using System;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
	public class SourceAdjust : DeviceBase
	{

		#region Properties

		public IProperty CurrentSource { get { return State[E_PID.PID_IO_SOURCE_ADJ_SOURCE]; } }

		public IProperty ChangesApplyRed			{ get { return State[E_PID.PID_COLOR_CORR_USE_CHANGES_APPLY_RED]; } }
		public IProperty ChangesApplyGreen			{ get { return State[E_PID.PID_COLOR_CORR_USE_CHANGES_APPLY_GREEN]; } }
		public IProperty ChangesApplyBlue			{ get { return State[E_PID.PID_COLOR_CORR_USE_CHANGES_APPLY_BLUE]; } }

		private IColorCorrector _colorcorrector;
		public IColorCorrector ColorCorrector
		{
			get { return _colorcorrector; }
			set { _colorcorrector = value; }
		}

		private VideoProcessor _videoprocessor;
		public VideoProcessor VideoProcessor
		{
			get { return _videoprocessor; }
			set { _videoprocessor = value; }
		}

		#endregion

		public SourceAdjust(string Name, E_DID DID)
		: base(Name, DID)
		{
			// A failure while building either helper is logged and construction still succeeds. If
			// ColorCorrector throws, the video processor is never created and both fields stay
			// null.
			try
			{
				_colorcorrector = new ColorCorrector(DID, State);
				_videoprocessor = new VideoProcessor(DID, State);
			}
			catch (Exception ex)
			{
				LogNut.LogManager.LogException(ex);
			}
		}
	}
}
