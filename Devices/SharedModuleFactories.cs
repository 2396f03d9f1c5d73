using System;
using CplClient;
using CsLib;
using Devices;

namespace Devices
{
#region Light Models
	/// <summary>
	/// Aggregates four device classes
	/// LightControl
	/// LightColorControl
	/// FlareColorControl
	/// ShadowColorControl
	/// </summary>
	public class Light
	{
		// fields
		private LightControl lightControls;
		private LightColorControl lightColorControls;
		private FlareColorControl flareColorControls;
		private ShadowColorControl shadowColorControls;
	
		// properties
		public LightControl LightControls
		{
			get { return lightControls; }
		}

		public LightColorControl LightColorControls
		{
			get { return lightColorControls; }
		}
        
		public FlareColorControl FlareColorControls
		{
			get { return flareColorControls; }
		}

		public ShadowColorControl ShadowColorControls
		{
			get { return shadowColorControls; }
		}

        // constructor
          internal Light(string name, E_DID did, int did_header_parameter, int did_parameter)
          {
                int UniqueID;
                int LightID;
                try
                {
                    //Determine DeviceID based on a hexidecimal number.
                    //And convert that value FROM type "enumDID" TO type "int"
                    int tempDID = (int)did;

                    string strSearch = String.Empty;
                    strSearch = string.Format("{0:x8}", tempDID);
                    // The header tests match the leading two hex digits, where the header sits.
                    // The "55" test still matches anywhere in the eight digits, so keep the
                    // header tests ahead of it.
                    if (strSearch.StartsWith("08"))        //Right shift by 27 bits gives the device id (as in Device Id Bit 27-31)
                    {
                        // Worked example: a did of 0x08000123 formats as "08000123", starts with "08"
                        // and leaves UniqueID = 0x123.
                        UniqueID = tempDID - 0x8000000;
                    }
                    else if (strSearch.StartsWith("04"))       //Right shift by 26 bits gives the Device Id 
                    {
                        UniqueID = tempDID - 0x4000000;
                    }
                    else if (strSearch.StartsWith("30"))        //Device Id Shift
                    {
                        UniqueID = tempDID - 0x30000000;
                    }
                    else if (strSearch.StartsWith("f0"))        //Right shift by 28
                    {
                        // The subtraction is done in long because 0xF0000000 does not fit in an
                        // int. The result is cast back, which is unchecked by default and keeps
                        // the low 32 bits.
                        UniqueID = (int)(tempDID - 0xF0000000L);
                    }
                    else if (strSearch.Contains("55"))       //right shift of 24 conflicts with CUE/VRI DeviceID
                    {
                        // This branch leaves all four control fields null, so callers reading
                        // Light's properties must allow for null here.
                        strSearch = null;
                        return;
                    }
                    else
                    {
                        // This throw is caught by the catch below and only logged, so no control
                        // is created and the properties stay null.
                        throw new System.ArgumentException("str (" + StringLib.AsNonNullString(strSearch) + ") indicates DID Header is unknown.");
                        //throw exception since need a device did header.  At a later time may display a dialog box.
                        //could return and ignore the header DID, but this is not a good solution since on creation parameters were not passed to constructor.
                    }

                    // The lowest hex digit is the light number, 0 to 15. For UniqueID 0x123 that
                    // gives LightID 3.
                    LightID = UniqueID % 0x10;
                    // Clearing the low digit makes room to add LightID back onto the combined id.
                    // For UniqueID 0x123 this gives 0x120.
                    UniqueID = (int)((UniqueID - LightID)); //Clear out the device. 
                    // (0x1 + 0xFF) is 0x100, so did_parameter lands in the second byte and above.
                    // For example, a header H with did_parameter 2, UniqueID 0x120 and LightID 3
                    // gives H + 0x200 + 0x123.
                    int tempInt2 = did_header_parameter + (did_parameter * (0x1 + 0xFF)) + UniqueID + LightID;

                    // All four devices share the same computed did. They differ only in their
                    // class and the PIDs each one exposes.
                    lightControls = new LightControl(name, (E_DID)tempInt2);
                    lightColorControls = new LightColorControl(name, (E_DID)tempInt2);
                    flareColorControls = new FlareColorControl(name, (E_DID)tempInt2);
                    shadowColorControls = new ShadowColorControl(name, (E_DID)tempInt2);

                    strSearch = null;
                }
                catch (Exception ex)
                {
                    // Any failure above, including an unknown header, ends here. The object is
                    // still constructed, but its controls may be null.
                    LogNut.LogManager.LogException("in Light(" + StringLib.AsNonNullString(name) + "," + did + "," + did_header_parameter + "," + did_parameter + ")", ex);
                }
          }
	}

	/// <summary>
	/// Provides Positional, Rotational, LightType,
	///Specular Intensity, Specular Gloss,
	///Flare Intensity, Flare Softness,Flare Glare and
	///Independent Flare Intensity
	/// for Light Attribute.
	/// </summary>
	public class LightControl : Devices.CplParameters.DeviceBase, IStatefulDevice
	{
		// fields
		private E_DID did;
		private Devices.CplParameters.DeviceState state;


		// Positional
		public IProperty PosX
		{ get { return State[E_PID.LIGHT_POS_X]; } }
		public IProperty PosY
		{ get { return State[E_PID.LIGHT_POS_Y]; } }
		public IProperty PosZ
		{ get { return State[E_PID.LIGHT_POS_Z]; } }


		// Rotational
		public IProperty RotX
		{ get { return State[E_PID.LIGHT_ROT_X]; } }
		public IProperty RotY
		{ get { return State[E_PID.LIGHT_ROT_Y]; } }
		public IProperty RotZ
		{ get { return State[E_PID.LIGHT_ROT_Z]; } }


		// SpecIntensity
		public IProperty SpecIntensity
		{ get { return State[E_PID.SPECULAR_INTENSITY]; } }


		// SpecGloss
		public IProperty SpecGloss
		{ get { return State[E_PID.SPECULAR_GLOSS]; } }
	

		// FlareIntensity
		public IProperty FlareIntensity
		{ get { return State[E_PID.FLARE_INTENSITY]; } }

		// FlareSoftness
		public IProperty FlareSoftness
		{ get { return State[E_PID.FLARE_SOFTNESS]; } }

		// FlareGlare
		public IProperty FlareGlare
		{ get { return State[E_PID.FLARE_GLARE]; } }

		// IndependentFlareIntensity
		public IProperty IndependentFlareIntensity
		{ get { return State[E_PID.INDEPENDENT_FLARE_INTENSITY]; } }

		// LightType
		public IProperty LightType
		{ get { return State[E_PID.LIGHT_TYPE]; } }


	    /// <summary>
		/// Constructor for LightControl Device.
		/// This device implements Positional, Rotational, LightType,
		///Specular Intensity, Specular Gloss,
		///Flare Intensity, Flare Softness,
		///Flare Glare and Independent Flare Intensity
		/// for Light Attribute.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DID"></param>
		public LightControl(string Name, E_DID DID)
			:
			base(Name, DID)
		{
            try
            {
                did = DID;
                // State is read from the base class after base(Name, DID) has run. The catch only
                // logs a failure, so the object still exists if this throws.
                state = State;
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
		}
	}

	/// <summary>
	/// Provides Light Color Control, which includes Hue, 
	/// Saturation and Brightness for the Light Attribute.
	/// </summary>
	public class LightColorControl : Devices.CplParameters.DeviceBase, IStatefulDevice
	{
		// fields
		private E_DID did;
		private Devices.CplParameters.DeviceState state;


		// Hue
		public IProperty LightColorHue
		{ get { return State[E_PID.COLOR_INPUT_Value_H]; } }


		//Saturation
		public IProperty LightColorSat
		{ get { return State[E_PID.COLOR_INPUT_Value_S]; } }


		// Brightness
		public IProperty LightColorBright
		{ get { return State[E_PID.COLOR_INPUT_Value_L]; } }

	
		/// <summary>
		/// Constructor for LightColorControl Device.
		/// This device implements Light Color Control, 
		/// including Hue, Saturation and Brightness
		/// for Light Attribute.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DID"></param>
		public LightColorControl(string Name, E_DID DID)
			:
			base(Name, DID)
		{
			// Unlike the sibling controls, this constructor has no try/catch, so an exception
			// raised here reaches the caller, which is the Light constructor.
			did = DID;
			state = State;
		}
	}

	/// <summary>
	/// Provides control over the Light's Flare Color Control, which includes Hue, 
	/// Saturation and Brightness for the Light Attribute.
	/// </summary>
	public class FlareColorControl : Devices.CplParameters.DeviceBase, IStatefulDevice
	{
		// fields
		private E_DID did;
		private Devices.CplParameters.DeviceState state;


		// Hue
		public IProperty FlareColorHue
		{ get { return State[E_PID.COLOR_INPUT_Value_H]; } }

		//Saturation
		public IProperty FlareColorSat
		{ get { return State[E_PID.COLOR_INPUT_Value_S]; } }

		// Brightness
		public IProperty FlareColorBright
		{ get { return State[E_PID.COLOR_INPUT_Value_L]; } }

		
		/// <summary>
		/// Constructor for FlareColorControl Device.
		/// This device implements Color Control for Light's Flare Color, 
		/// including Hue, Saturation and Brightness.
		/// for Light Attribute.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DID"></param>
		public FlareColorControl(string Name, E_DID DID)
			: base(Name, DID)
		{
            try
            {
                did = DID;
                state = State;
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
		}
	}

	/// <summary>
	/// Provide control over the device's Shadow Color Control properties.  For objects, this object controls, 
	/// the color of the named object's shadows in DiI.
	/// </summary>
	public class ShadowColorControl : Devices.CplParameters.DeviceBase, IStatefulDevice
	{
		// fields
		private E_DID did;
		private Devices.CplParameters.DeviceState state;


		// Hue
		public IProperty ShadowColorHue
		{ get { return State[E_PID.COLOR_INPUT_Value_H]; } }

		// Saturation
		public IProperty ShadowColorSat
		{ get { return State[E_PID.COLOR_INPUT_Value_S]; } }

		// Brightness
		public IProperty ShadowColorBright
		{ get { return State[E_PID.COLOR_INPUT_Value_L]; } }


	    /// <summary>
		/// Constructor for ShadowColorControl Device.
		/// This device implements Color Control for Light's Shadow Color, 
		/// including Hue, Saturation and Brightness.
		/// 
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DID"></param>
		public ShadowColorControl(string Name, E_DID DID)
			:
			base(Name, DID)
		{
            try
            {
                did = DID;
                state = State;
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
		}
	}
	#endregion

	#region Path Model
	/// <summary>
	/// Aggregates the device class
	/// PathControls
	/// </summary>
	public class Path
    {
        // The kinds of path that a path's Type property reports; 0 is none of them.
        public const int eLuma = 1, eChroma = 2, eLinear = 3, eAll = 4;

		// fields
        private PathControl pathControls;

		// properties
        public PathControl PathControls
		{
			get {return pathControls;}
		}
        //Constructor for Path with _did_header_paramater
        internal Path(string name, E_DID did, int did_header_parameter, int did_parameter)
        {
            try
            {
                int tempDID = (int)did;
                int UniqueID; //Used to determine which unique path is being found
                int PathID; //Look for the number of the path.

                string strSearch = string.Format("{0:x8}", tempDID);
                // Unlike Light, this test looks for a leading "03" rather than "30". Only three
                // header patterns are accepted, and any other pattern throws.
                if (strSearch.StartsWith("08"))        //Right shift by 27 bits gives the device id (as in Device Id Bit 27-31)
                {
                    UniqueID = tempDID - 0x8000000;
                }
                else if (strSearch.StartsWith("04"))       //Right shift by 26 bits gives the Device Id 
                {
                    UniqueID = tempDID - 0x4000000;
                }
                else if (strSearch.StartsWith("03"))        //Device Id Shift
                {
                    UniqueID = tempDID - 0x3000000;
                }
                else
                {
                    throw new System.ArgumentException("str (" + StringLib.AsNonNullString(strSearch) + ") indicates DID Header unknown.");  //Passed parameter for the number of points is unknown.
                }

                // The low hex digit selects the path, 0 to 15, and is added back separately when
                // the id is rebuilt.
                PathID = UniqueID % 0x10;
                UniqueID = (int)((UniqueID - (PathID))); //Get rid of the points device 
                
                //Override DID for header if its a PathHead
                if (did_header_parameter == (int)e_DeviceDid.PATH_HEAD_DID)
                {
                    // For a path head, the computed UniqueID is replaced by the second-lowest hex
                    // digit of the incoming did (tempDID & 0xF0). PathID is still added on top of
                    // it afterwards.
                    UniqueID = (int)(tempDID & 0xF0); 
                }

                
                // The layout is the same as in Light: header + did_parameter * 0x100 + UniqueID +
                // PathID.
                int tempInt2 = did_header_parameter + (did_parameter * (0x1 + 0xFF)) + UniqueID + (PathID);

                pathControls = new PathControl(name, (E_DID)tempInt2);

                strSearch = null;
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException("in Devices.Path.ctor1("
                    + StringLib.AsNonNullString(name) + ","
                    + did + ","
                    + did_header_parameter + ","
                    + did_parameter + ")", ex);
            }
        }
        //Constructor for Path with _iDPMMenuPartameter
        internal Path(string name, E_DID did, int did_iDPMMenuParameter)
        {
            try
            {
                // Converting through int to uint keeps the bit pattern, so ids with the top bit
                // set stay positive for the hex formatting and arithmetic below.
                uint tempDID = (uint)((int)did);
                uint UniqueID; //Used to determine which unique path is being found
                uint PathID; //Look for the number of the path.
                // The header chosen in the branches below replaces any header the caller might
                // supply. This constructor takes only the menu parameter.
                uint DidHeader = (uint)e_DeviceDid.PATH_DID;

                string strSearch = string.Format("{0:x8}", tempDID);
                if (strSearch.StartsWith("08"))        //Right shift by 27 bits gives the device id (as in Device Id Bit 27-31)
                {
                    UniqueID = tempDID - 0x8000000;
                    DidHeader = (uint)e_DeviceDid.PATH_DID;

                }
                else if (strSearch.StartsWith("04"))       //Right shift by 26 bits gives the Device Id 
                {
                    UniqueID = tempDID - 0x4000000;
                    DidHeader = (uint)e_DeviceDid.CNTRLPT_BUF_SIZE_DID;
                }
                else if (strSearch.StartsWith("03"))        //Device Id Shift
                {
                    UniqueID = tempDID - 0x3000000;
                    DidHeader = (uint)e_DeviceDid.PATH_VIEW_DID;
                }
                else
                {
                    throw new System.ArgumentException("str (" + StringLib.AsNonNullString(strSearch) + ") indicates DID Header unknown.");  //Passed parameter for the number of points is unknown.
                }

                PathID = UniqueID % 0x10;
                UniqueID = (UniqueID - (PathID)); //Get rid of the points device 

                //Override DID for header if its a PathHead
                if (DidHeader == (uint)e_DeviceDid.PATH_HEAD_DID)
                {
                    UniqueID = (tempDID & 0xF0);
                }



                // Adding an int to a uint promotes the sum to long in C#, which is why tempInt2 is
                // a long here.
                long tempInt2 = DidHeader + (did_iDPMMenuParameter * 0x100) + UniqueID + PathID;

                // The unchecked cast to int keeps only the low 32 bits of the long sum before it
                // is converted to E_DID.
                pathControls = new PathControl(name, (E_DID)(int)tempInt2);

                strSearch = null;
            }
            catch (Exception ex)
            {
                // As in the other constructor, the exception is only logged, so pathControls stays
                // null on failure.
                LogNut.LogManager.LogException("in Devices.Path.ctor2("
                    + StringLib.AsNonNullString(name) + ","
                    + did + ","
                    + did_iDPMMenuParameter + ")", ex);
            }
        }
   }

    /// <summary>
    /// Provide control over each Path's properties.  For objects, this class controls
    /// each selected point for the object.
    /// </summary>
    public class PathControl : Devices.CplParameters.DeviceBase, IStatefulDevice
	{
		// fields
		private E_DID did;
		private Devices.CplParameters.DeviceState state;

		// Path Type
		public IProperty Type
		{ get { return State[E_PID.PATH_TYPE]; } }

		// Hold
		public IProperty Hold
		{ get { return State[E_PID.PATH_HOLD]; } }

		// Tension
		public IProperty Tension
		{ get { return State[E_PID.PATH_TENSION]; } }

		// Continuity
		public IProperty Continuity
		{ get { return State[E_PID.PATH_CONTINUITY]; } }

		// Bias
		public IProperty Bias
		{ get { return State[E_PID.PATH_BIAS]; } }


		/// <summary>
		/// Constructor for PathControl Device.
		/// This device implements Path Control 
		/// including Path Type/Hold/Tension/Continuity/Bias
		/// for Path Attribute.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="DID"></param>
		public PathControl(string Name, E_DID DID)
			: base(Name, DID)
		{
            try
            {
                did = DID;
                state = State;
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
	}
	#endregion

	#region Editor Models
	/// <summary>
	/// E_FLASH_DeviceName_String (DveType)
	/// </summary>
	public class DveDeviceType : Devices.CplParameters.DeviceBase
	{
        /// <summary>
        /// Constructor for DveDeviceType Device.
        /// This device implements E_FLASH_DeviceName_String (DveType)
        /// under Editor Attribute.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DID"></param>
		public DveDeviceType(string Name, E_DID DID)
			: base(Name, DID)
		{ }


		// DeviceName
		public IProperty DeviceName
		{ get { return State[E_PID.DVE_DEVICE_NAME]; } }

		// Dve Type
		public IProperty DveType
		{ get { return State[E_PID.DVE_TYPE]; } }
		}

	/// <summary>
	/// Do serial port stuff here.
	/// Serial port, device name,...
	/// </summary>
	public class Editor : Devices.CplParameters.DeviceBase, IPortDevice,
		IPortNumDevice, IBaudParityDevice
	{
        public Editor(string Name, E_DID DID)
            : base(Name, DID)
        { }


		// Flash_DeviceNameStrig (Dve Device)
		// Flash_DeviceNameString (Still Store)
		// Flash_DeviceNameString (Motion FX)
		// aka Editor Name
		public IProperty DeviceName
		{ get { return State[E_PID.DVE_DEVICE_NAME]; } }

		/// <summary>
		/// The serial port number, parity and baud rate are read through the Editor's own did, not
		/// through any did the DVE device uses.
		/// </summary>
		public IProperty SerialPortNum
		{ get { return State[E_PID.EDITOR_SERIAL_PORT_NUM]; } }

		public IProperty SerialPortParity
		{ get { return State[E_PID.EDITOR_SERIAL_PORT_PARITY]; } }

		public IProperty SerialPortBaudrate
		{ get { return State[E_PID.EDITOR_SERIAL_PORT_BAUDRATE]; } }
	}
	#endregion
}
