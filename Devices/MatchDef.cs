using System.Linq;

using CplClient;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Matrix Definitions (output formatter) Device, ###:13 - multi instance
    /// </summary>
    public class MatchDef : CplParameters.DeviceBase
    {
        /// <summary>
        /// MatchDef Device Constructor
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DID"></param>
        public MatchDef(string Name, E_DID DID)
            : base(Name, DID)
        {
        }

        #region Properties

        //overrd
        //[0]: false	Don't use from mrd
        //[1]: true		use from MD
        public IProperty Override
        {
            get { return State[(E_PID)6710]; }
        }

        //enable
        //[0]: false	Disable the MD
        //[1]: true		Enable the MD
        public IProperty Enable
        {
            get { return State[(E_PID)6711]; }
        }

        //inputFormat
        //[0]: Image channel
        //[2]: Video channel
        //[5]: Communication input instance number
        //[6]: DVI input instance number
        //[7]: CSDI input instance number
        //[8]: YUV input instance number
        //[9]: Audio embedded input instance number
        //[10]: SDI input instance number
        //[12]: Component input instance number
        public IProperty InputFormat
        {
            get { return State[(E_PID)6712]; }
        }

        //aspectRatio
        //[0]: Force out aspect ratio to HD
        //[1]: Force out aspect ratio to NTSC
        //[2]: Force out aspect ratio to PAL
        //[3]: Aspect ratio of input
        public IProperty AspectRatio
        {
            get { return State[(E_PID)6713]; }
        }

        //cropEnable
        //[0]: false	Disable cropping
        //[1]: true		Enable cropping
        public IProperty CropEnable
        {
            get { return State[(E_PID)6714]; }
        }

        //crop_left_right
        //[0.0: 1.0] original live image, value of 1.0 represents the entire image
        public IProperty CropRight
        {
            get { return State[(E_PID)6715]; }
        }

        //crop_left
        //[0.0: 1.0] original live image, value of 1.0 represents the entire image
        public IProperty CropLeft
        {
            get { return State[(E_PID)6716]; }
        }

        //crop_top_bottom
        //[0.0: 1.0] original live image, value of 1.0 represents the entire image
        public IProperty CropTop
        {
            get { return State[(E_PID)6717]; }
        }

        //cropBottom
        //[0.0: 1.0] original live image, value of 1.0 represents the entire image
        public IProperty CropBottom
        {
            get { return State[(E_PID)6718]; }
        }

        //hue
        //[0.0: 1.0]
        public IProperty Hue
        {
            get { return State[(E_PID)6719]; }
        }

        //saturation
        //[0.0: 1.0]
        public IProperty Saturation
        {
            get { return State[(E_PID)6720]; }
        }

        //brightness
        //[0.0: 1.0]
        public IProperty Brightness
        {
            get { return State[(E_PID)6721]; }
        }

        //licenses
        //[0] standard definition, progressive (plus legacy modes)
        //[1] SDI license present (dvi, csdi, cdi, yuv)
        //[2] HD 720p-den license present (fine timings, plus legacy modes)
        //[3] HD dual link (fine timings, plus legacy modes)
        public IProperty Licenses
        {
            get { return State[(E_PID)6722]; }
        }

        //source
        public IProperty Source
        {
            get { return State[(E_PID)6735]; }
        }

        //suiteNumber
        public IProperty SuiteNumber
        {
            get { return State[(E_PID)6736]; }
        }

        //SML Mode control
        public IProperty ScalerLineRate
        {
            get { return State[(E_PID)6737]; }
        }

        //AutoEnable
        public IProperty AutoEnable
        {
            get { return State[(E_PID)6738]; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter reassigns the device id, so every later property lookup and ClearAll call
        /// targets the new id.
        /// </summary>
        public E_DID ID
        {
            get { return DID; }
            set { DID = value; }
        }

        /// <summary>
        /// clear all the MD parameters
        /// </summary>
        public void ClearAll()
        {
            // Each value is committed immediately as its own command, so a failure partway through
            // leaves the earlier values already cleared.
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Crop_LR, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Crop_Left, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Crop_TB, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Crop_Bottom, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            // Hue, saturation and brightness are also set to zero, the low end of their 0.0 to 1.0
            // range, not to a midpoint.
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Hue, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Sat, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
            CPLProvider.Instance.Command.SetFloat(E_PID.PID_MatchDef_Bright, this.DID, E_Cpl2SetType.ImmediateCommit, 0);
        }

        #endregion
    }
}
