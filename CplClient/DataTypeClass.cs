/*
 * Defines small value types that wrap a float or an int and convert explicitly to and from the
 * same-named Devices.CPLClientDotNet types: angles, plain floats, percentages, IRE levels, and two
 * time values scaled by an E_VideoFrameRate. Each wrapper has explicit casts, addition and
 * subtraction that build a new instance from the raw values, and a ToString with fixed decimals
 * and a unit. CycleSecFrame stores an integer count and SecFrame stores seconds as a float; both
 * parse '.'-separated text and format it back, using the rate's integer value as the scale. No
 * constructor or operator here applies the static MaxValue and MinValue fields.
 */
using System;

namespace CplClient
{
    /// <summary>
    /// Summary description for Degree.
    /// </summary>
    public struct Degree
    {
        #region Class members
        /// <summary>
        /// Angle held as a float; the double constructor narrows the value to float precision.
        /// </summary>
        private float _value;
        #endregion

        /// <summary>
        /// Public, static and writable, so any code can change the bound for every Degree. Nothing
        /// in this struct clamps values to it.
        /// </summary>
        static public float MaxValue = 359.5F;
        static public float MinValue = 0.0F;

        #region Casting operators
        //construct
        public Degree(double v) { _value = (float)v; }
        public Degree(float v) { _value = v; }

        //fromOperators
        public static explicit operator Degree(float val) { return (new Degree(val)); }
        public static explicit operator Degree(double val) { return (new Degree(val)); }

        /// <summary>
        /// Both directions pass through a float cast, so the device type's own float conversion
        /// decides the value that crosses over.
        /// </summary>
        public static explicit operator Degree(Devices.CPLClientDotNet.Degree val) { return (new Degree((float)val)); }
        public static explicit operator Devices.CPLClientDotNet.Degree(Degree val) { return (new Devices.CPLClientDotNet.Degree((float)val)); }

        public static explicit operator float(Degree val) { return (val._value); }
        public static explicit operator double(Degree val) { return (val._value); }

        /// <summary>
        /// Adds raw values with no wraparound: 350 + 20 gives 370, not 10.
        /// </summary>
        public static Degree operator +(Degree val1, Degree val2)
        {
            return (new Degree(val1._value + val2._value));
        }

        public static Degree operator -(Degree val1, Degree val2)
        {
            return (new Degree(val1._value - val2._value));
        }

        #endregion

        /// <summary>
        /// One decimal in the current culture's number format, then a degree sign, so 45 prints as
        /// "45.0°" where '.' is the decimal point.
        /// </summary>
        public override string ToString()
        { return (_value.ToString("F1") + "°"); }
    }


    /// <summary>
    /// Summary description for CycleSecFrame.
    /// </summary>
    public struct CycleSecFrame
    {
        #region Class members
        /// <summary>
        /// Scale for both conversions. Its integer value is the number of stored units in one
        /// leading display part, and it multiplies or divides the count in StringToField and
        /// FieldToString.
        /// </summary>
        private E_VideoFrameRate lineRate;
        /// <summary>
        /// Chooses the text form in FieldToString. When true it uses '.' separators and ".1" for an
        /// odd unit; when false it uses ':' and "f". Every constructor sets it to false.
        /// </summary>
        private bool isInput;
        /// <summary>
        /// The stored count. The parse formula sums in int, so very large inputs wrap around under
        /// the default unchecked arithmetic.
        /// </summary>
        private int _value;
        #endregion

        const int fieldsPerFrame = 2;

        #region Casting operators
        //construct
        public CycleSecFrame(int val, E_VideoFrameRate lr)
        {
            lineRate = lr;
            _value = val;
            isInput = false;
        }

        /// <summary>
        /// lineRate is assigned before parsing because StringToField reads it. A struct constructor
        /// must also assign every field before it can call an instance method, which is why _value
        /// gets 0 before the real result.
        /// </summary>
        public CycleSecFrame(string input, E_VideoFrameRate lr)
        {
            this.lineRate = lr;
            isInput = false;
            _value = 0;
            //Convert the string to an int
            _value = StringToField(input);
        }

        #region Public Class members
        public bool IsInput
        {
            get
            {
                return isInput;
            }
            set
            {
                isInput = value;
            }
        }
        #endregion

        /// <summary>
        /// Empty or non-numeric text yields 0 instead of throwing, so a malformed part adds nothing
        /// to the total.
        /// </summary>
        private int ToInt(string inString)
        {
            int outInt = 0;
            if (inString != string.Empty)
            {
                if (!int.TryParse(inString, out outInt))
                {
                    outInt = 0;
                }
            }
            return outInt;
        }

        /// <summary>
        /// s must not be null, since IndexOf is called on it directly.
        /// </summary>
        public int StringToField(string s)
        {
            int fieldsPerSecond = ((int)lineRate) / fieldsPerFrame;

            int h, mf, sf, f;
            bool negative = false;
            char sign = '-';
            h = mf = sf = f = 0;

            //Check for negative: Timecoe with - or string with -
            if (s.IndexOf(sign) != -1)
            {
                // A '-' anywhere marks the value negative, but Trim removes only leading and
                // trailing signs.
                s = s.Trim(sign);
                negative = true; //filter negative
            }

            string[] timeArray;
            // The separator is '.', so only the dotted text FieldToString writes when IsInput is
            // true parses back. Colon text or an "f" suffix makes a part non-numeric, and that
            // part counts as 0.
            char[] colon = { '.' };
            timeArray = s.Split(colon);
            // One part is a raw count. Two parts are the leading part and a pair count, three add
            // a single leftover unit, and four put in front a part worth 60 leading parts. Five or
            // more parts match no case and give 0.
            switch (timeArray.Length) //Parse input, SecFrame
            {
                case 1:
                    f = ToInt(timeArray[0]);
                    //h = 0, mf = 0, sf = 0
                    break;
                case 2: //0:10, 0:20, 0:30, 1:40, 1:50, 0:0f , 0:1f
                    mf = ToInt(timeArray[0]);
                    sf = ToInt(timeArray[1]);
                    //h = 0
                    break;
                case 3: //0:1.0
                    mf = ToInt(timeArray[0]);
                    sf = ToInt(timeArray[1]);
                    f = ToInt(timeArray[2]);
                    break;
                case 4: //0:0:0:0
                    h = ToInt(timeArray[0]);
                    mf = ToInt(timeArray[1]);
                    sf = ToInt(timeArray[2]);
                    f = ToInt(timeArray[3]);
                    break;
            }
            int newCycleSecFrame = ((h * 60 * (int)lineRate) + (mf * (int)lineRate) + (sf * 2) + f);
            if (negative)
            {
                newCycleSecFrame *= -1;
            }

            return newCycleSecFrame;
        }

        /// <summary>
        /// Splits the count into leading parts, pairs and one leftover unit. At a rate whose
        /// integer value is 60, 71 gives h=1, mf=11, sf=5, f=1 and prints "1:05f", or "1.05.1" when
        /// IsInput is true, which StringToField reads back as 71. The rate's integer value must be
        /// nonzero or the division throws DivideByZeroException.
        /// </summary>
        public string FieldToString(int val)
        {
            bool negative = false;
            string zero;
            string dot;
            string FFrame = string.Empty;

            //Check for negative 
            if (val < 0)
            {
                // Works on the magnitude so that the division and modulo results are non-negative;
                // the sign comes back as a leading '-'.
                val *= -1;
                negative = true;
            }

            int h, mf, sf, f;
            h = (int)(Math.Floor((decimal)(val / (int)lineRate)));
            mf = val % (int)lineRate;
            sf = mf / 2;
            f = mf % 2;

            //Check SecFrame display zero
            if (sf < 10)
            {
                // Pads the pair count to two digits; values of 10 or more print unchanged.
                zero = "0" + sf.ToString();
            }
            else
            {
                zero = sf.ToString();
            }


            //Check for SecFrame input/display
            if (IsInput)
            {
                dot = ".";
            }
            else
            {
                dot = ":";
            }

            //Check for F frames, 1 
            if (f == 1)
            {
                //Check for SecFrame input/display
                if (IsInput)
                {
                    // Writing ".1" keeps the dotted text parseable, because StringToField then
                    // sees the leftover unit as a third part.
                    FFrame = ".1"; //1/2 frames
                }
                else
                {
                    FFrame = "f";  //1/2 frames
                }

            }

            string returnString = h + dot + zero + FFrame;
            if (negative)
            {
                returnString = "-" + returnString;
            }

            return returnString;
        }
        #endregion

        public static explicit operator int(CycleSecFrame secFrame) { return (secFrame._value); }
        /// <summary>
        /// Takes both the count and the rate from the device value; IsInput starts false.
        /// </summary>
        public static explicit operator CycleSecFrame(Devices.CPLClientDotNet.CycleSecFrame secFrame) { return (new CycleSecFrame((int)secFrame, secFrame.LineRate())); }

        /// <summary>
        /// The result takes the left operand's rate and adds the raw counts unchanged, even when
        /// the right operand's rate differs. IsInput on the result resets to false.
        /// </summary>
        public static CycleSecFrame operator +(CycleSecFrame val1, CycleSecFrame val2)
        {
            return (new CycleSecFrame(val1._value + val2._value, val1.lineRate));
        }

        public static CycleSecFrame operator -(CycleSecFrame val1, CycleSecFrame val2)
        {
            return (new CycleSecFrame(val1._value - val2._value, val1.lineRate));
        }

        /// <summary>
        /// Uses the IsInput value of this copy. Structs are copied by value, so setting IsInput on
        /// a copy leaves the original unchanged.
        /// </summary>
        public override string ToString()
        {
            return FieldToString(_value);
        }
    }


    /// <summary>
    /// Summary description for Float.
    /// </summary>
    public struct Float
    {
        #region Class members
        /// <summary>
        /// Bounds of 0 to 300 follow; like the other wrappers, nothing here enforces them.
        /// </summary>
        private float fValue;
        static public float MaxValue = 300.0f;
        static public float MinValue = 0.0f;
        #endregion

        #region Casting operators
        //construct
        public Float(double v) { fValue = (float)v; }
        public Float(float v) { fValue = v; }

        //fromOperators
        public static explicit operator Float(double val) { return (new Float(val)); }
        public static explicit operator Float(float val) { return (new Float(val)); }
        public static explicit operator float(Float val) { return (val.fValue); }
        public static explicit operator double(Float val) { return (val.fValue); }

        public static explicit operator Float(Devices.CPLClientDotNet.Float val) {  return (new Float((float)val)); }
        public static explicit operator Devices.CPLClientDotNet.Float(Float val) { return (new Devices.CPLClientDotNet.Float((float)val)); }

        public static Float operator +(Float val1, Float val2)
        {
            return (new Float(val1.fValue + val2.fValue));
        }

        public static Float operator -(Float val1, Float val2)
        {
            return (new Float(val1.fValue - val2.fValue));
        }

        #endregion

        /// <summary>
        /// Three decimals and no unit, so 1.5 prints as "1.500" in a culture that uses '.' as the
        /// decimal point.
        /// </summary>
        public override string ToString()
        { return (fValue.ToString("F3")); }
    }

    /// <summary>
    /// Summary description for Percent.
    /// </summary>
    public struct Percent
    {
        #region Class members
        private float _value;
        #endregion

        public static float MaxValue = 200.0F;
        public static float MinValue = 0.0F;

        #region Casting operators
        //construct
        public Percent(double v) { _value = (float)v; }
        public Percent(float v) { _value = v; }

        /// <summary>
        /// FValue and DValue expose the raw value without a cast. DValue widens float to double, so
        /// it shows float rounding; for example, 0.1f reads as about 0.100000001.
        /// </summary>
        public float FValue { get { return (_value); } }
        public double DValue { get { return (_value); } }

        //fromOperators
        public static explicit operator Percent(double val) { return (new Percent(val)); }
        public static explicit operator Percent(float val) { return (new Percent(val)); }

        public static explicit operator Percent(Devices.CPLClientDotNet.Percent val) { return (new Percent((float)val)); }

        public static explicit operator Devices.CPLClientDotNet.Percent(Percent val) { return (new Devices.CPLClientDotNet.Percent((float)val)); }

        public static explicit operator double(Percent val) { return (val._value);  }
        public static explicit operator float(Percent val) { return (val._value); }

        public static Percent operator +(Percent val1, Percent val2)
        {
            return (new Percent(val1._value + val2._value));
        }

        public static Percent operator -(Percent val1, Percent val2)
        {
            return (new Percent(val1._value - val2._value));
        }
        #endregion

        /// <summary>
        /// One decimal followed by '%', so 50 prints as "50.0%".
        /// </summary>
        public override string ToString() { return (_value.ToString("F1") + "%"); }
    }


    public struct IRE
    {
        #region Class members
        private float _value;
        static public float MaxValue = 100.0F;
        static public float MinValue = 0.0F;
        #endregion

        #region Casting operators
        //construct
        public IRE(double v) { _value = (float)v; }
        public IRE(float v) { _value = v; }

        //fromOperators
        public static explicit operator IRE(double val) { return (new IRE(val)); }
        public static explicit operator IRE(float val) { return (new IRE(val)); }

        public static explicit operator IRE(Devices.CPLClientDotNet.IRE val) { return (new IRE((float)val)); }
        public static explicit operator Devices.CPLClientDotNet.IRE(IRE val) { return (new Devices.CPLClientDotNet.IRE((float)val)); }

        public static explicit operator float(IRE val) { return (val._value); }
        public static explicit operator double(IRE val) { return (val._value); }

        public static IRE operator +(IRE val1, IRE val2)
        {
            return (new IRE(val1._value + val2._value));
        }

        public static IRE operator -(IRE val1, IRE val2)
        {
            return (new IRE(val1._value - val2._value));
        }
        #endregion

        /// <summary>
        /// One decimal, a space, then "IRE".
        /// </summary>
        public override string ToString()
        { return (_value.ToString("F1") + " IRE"); }
    }

    /// <summary>
    /// Summary description for SPercent.
    /// </summary>
    public struct SPercent
    {
        #region Class members
        private float _value;
        /// <summary>
        /// Same format as Percent, but the upper bound is 100 instead of 200.
        /// </summary>
        static public float MaxValue = 100.0F;
        static public float MinValue = 0.0F;
        #endregion

        #region Casting operators
        //construct
        public SPercent(double v) { _value = (float)v; }
        public SPercent(float v) { _value = v; }

        //fromOperators
        public static explicit operator SPercent(double val) { return (new SPercent(val)); }
        public static explicit operator SPercent(float val) { return (new SPercent(val)); }

        public static explicit operator SPercent(Devices.CPLClientDotNet.SPercent val) { return (new SPercent((float)val)); }
        public static explicit operator Devices.CPLClientDotNet.SPercent(SPercent val) { return (new Devices.CPLClientDotNet.SPercent((float)val)); }

        public static explicit operator float(SPercent val) { return (val._value); }
        public static explicit operator double(SPercent val) { return (val._value); }

        public static SPercent operator +(SPercent val1, SPercent val2)
        {
            return (new SPercent(val1._value + val2._value));
        }

        public static SPercent operator -(SPercent val1, SPercent val2)
        {
            return (new SPercent(val1._value - val2._value));
        }
        #endregion

        public override string ToString()
        { return (_value.ToString("F1") + "%"); }
    }



    /// <summary>
    /// Summary description for SecFrame.
    /// </summary>
    public struct SecFrame
    {
        #region Class members
        /// <summary>
        /// Scale for parsing and formatting. Constructors that take no rate use kHzDefault.
        /// </summary>
        private E_VideoFrameRate _videoFrameRate;
        /// <summary>
        /// Time in seconds, in the form StringToSec returns, stored as a float.
        /// </summary>
        private float _value;
        private bool _isInput;

        const int fieldsPerFrame = 2;
        #endregion

        #region Casting operators
        //construct
        public SecFrame(float v)
        {
            this._videoFrameRate = E_VideoFrameRate.kHzDefault;
            this._isInput = false;
            _value = v;
        }

        //construct
        public SecFrame(float v, E_VideoFrameRate lineRate)
        {
            this._videoFrameRate = lineRate;
            _value = v;
            this._isInput = false;
        }


        public SecFrame(double v)
        {
            this._videoFrameRate = E_VideoFrameRate.kHzDefault;
            this._isInput = false;
            _value = (float)v;
        }
        public SecFrame(double v, E_VideoFrameRate lineRate)
        {
            this._videoFrameRate = lineRate;
            _value = (float)v;
            this._isInput = false;
        }

        #region Public Class members
        public bool IsInput
        {
            get
            {
                return _isInput;
            }
            set
            {
                _isInput = value;
            }
        }
        /// <summary>
        /// Gets/sets the current video frame rate for the sec/frame.
        /// </summary>
        public E_VideoFrameRate LineRate
        {
            get
            {
                return _videoFrameRate;
            }
            set
            {
                _videoFrameRate = value;
            }
        }
        #endregion

        //Convert string to float time 0.0, Returns float
        public SecFrame(string v)
        {
            // The rate and the flag are set before StringToSec runs because it reads LineRate. A
            // struct constructor must also assign every field before calling an instance method,
            // so _value gets 0 first.
            this._videoFrameRate = E_VideoFrameRate.kHzDefault;
            this._isInput = false;
            _value = 0;

            _value = StringToSec(v);
        }

        public SecFrame(string v, E_VideoFrameRate lineRate)
        {
            this._videoFrameRate = lineRate;
            this._isInput = false;
            _value = 0;

            _value = StringToSec(v);
        }

        private int ToInt(string inString)
        {
            int outInt = 0;
            if (inString != string.Empty)
            {
                if (!int.TryParse(inString, out outInt))
                {
                    outInt = 0;
                }
            }
            return outInt;
        }

        /// <summary>
        /// Splits val into whole seconds, a two-digit count of rate units within the fraction, and
        /// an "f" when half a unit is left over. With a rate whose integer value is 50 and val
        /// 1.25: roundedSeconds = Round(0.76) = 1, the remainder is 62.5 − 50 = 12.5 units,
        /// roundedFfields = Ceiling(12.0) = 12 and frames = Round(1.0) = 1. The text is "1:12f", or
        /// "1.12f" in dot format.
        /// </summary>
        public string SecToString(double val, bool dotFormat)
        {
            bool negative = false;
            string dot = string.Empty;
            string closeString;
            //Check for negative 
            if (val < 0)
            {
                val *= -1;
                negative = true;
            }


            double lineRateDouble = (int)this.LineRate; //convert int to double
            // The added 1/(2*rate) lets a value just under the next second count as that second.
            // At rate 50, 0.995 gives Round(about 0.505) = 1; the remainder of −0.25 units then
            // becomes 0 units, and the text is "1:00".
            int roundedSeconds = (int)Math.Round((decimal)(val - 0.5 + (1 / (2.0 * lineRateDouble))));
           
            int roundedFfields = (int)Math.Ceiling((decimal)((val * lineRateDouble) - (roundedSeconds * lineRateDouble)) - 0.5m);
            
            // Twice the leftover after whole units, rounded with Math.Round on decimal, which
            // sends exact midpoints to the even neighbour. Only whether the result is odd matters
            // below.
            int frames = (int)Math.Round((decimal)((((val * lineRateDouble) - (roundedSeconds * lineRateDouble)) - roundedFfields) * 2));

            
            if (frames % 2 != 0) //Check for odd frames
            {
                dot = "f";
                frames--;
            }

            if (dotFormat)
            {
                closeString = ".";
            }
            else
            {
                closeString = ":";
            }

            string rnd_string = roundedSeconds + closeString + roundedFfields.ToString("00") + dot;
            
            if (negative)
            {
                rnd_string = "-" + rnd_string;
            }

            return rnd_string;
        }

        //Convert string to sec, Returns float
        public float StringToSec(string s)
        {
            // The rate's integer value as a float. A zero rate gives infinity or NaN here instead
            // of an exception.
            float fieldsPerSecond = (int)LineRate;
            //Declare subroutine variables 
            float Hour = 0, //hr
                Minutes = 0, //min
                SecondsRemaining = 0; //s only remaining after hr and  min determined plus additional

            //fields, fields / 60
            float Seconds = 0, //Number of fields that were left as remainders --0.4, 0.25, etc...

            Milliseconds = 0; //if a min and sec are present, the last number left is milliseconds, determined 0.25 += x

            bool negative = false;
            char sign = '-';
            //Check for DF timecode with -
            if (s.IndexOf(sign) != -1)
            {
                // Same sign rule as CycleSecFrame: any '-' marks the value negative, and only
                // outer signs are trimmed.
                s = s.Trim(sign);
                negative = true; //filter negative
            }

            string[] timeString;
            char[] colon = { '.' };
            timeString = s.Split(colon);
            // Splits on '.' only. Text with ':' or the "f" suffix that SecToString writes gives
            // non-numeric parts, which ToInt turns into 0.
            switch (timeString.Length) //Parse input, SecFrame
            {
                case 1: //0, 10, 20, 30
                    Seconds = ToInt(timeString[0]);//0, 10, 20, 30
                    //Hr = 0, min = 0, fields = 0, s = n*10
                    break;
                case 2: //0:10, 0:20, 0:30, 1:40, 1:50, 0:0f, 0:1f
                    Minutes = ToInt(timeString[0]);
                    Seconds = ToInt(timeString[1]);
                    //Hr = 0
                    break;
                case 3: //0:1.0
                    Minutes = ToInt(timeString[0]);
                    Seconds = ToInt(timeString[1]);
                    Milliseconds = ToInt(timeString[2]);
                    break;
                case 4: //0:0:0:0
                    Hour = ToInt(timeString[0]);
                    Minutes = ToInt(timeString[1]);
                    Seconds = ToInt(timeString[2]);
                    Milliseconds = ToInt(timeString[3]);
                    break;
            }

            //Convert to seconds
            float returnSeconds = (Hour * 60.0f) + Minutes + (Seconds / fieldsPerSecond) + (Milliseconds / (fieldsPerSecond * fieldsPerFrame));

            // Worked example with a rate whose integer value is 50: "1.12.1" gives 1 + 12/50 +
            // 1/(50*2) = 1.25, and "25" alone gives 0.5. Hour counts as 60 of the leading part.
            if (negative)
            {
                returnSeconds *= -1;
            }

            return returnSeconds;
        }
        #endregion



        #region Conversion operators
        /// <summary>
        /// Carries the device value's rate across; IsInput starts false.
        /// </summary>
        public static explicit operator SecFrame(Devices.CPLClientDotNet.SecFrame val) { return (new SecFrame((float)val, val.LineRate)); }
        public static explicit operator Devices.CPLClientDotNet.SecFrame(SecFrame val) { return (new Devices.CPLClientDotNet.SecFrame((float)val, val.LineRate)); }

        public static explicit operator float(SecFrame val) { return (val._value); }
        public static explicit operator double(SecFrame val) { return (val._value); }

        /// <summary>
        /// Adds the seconds as floats; IsInput on the result resets to false.
        /// </summary>
        public static SecFrame operator +(SecFrame val1, SecFrame val2)
        {
            // The result uses the left operand's frame rate.
            return (new SecFrame(val1._value + val2._value, val1._videoFrameRate));
        }

        public static SecFrame operator -(SecFrame val1, SecFrame val2)
        {
            return (new SecFrame(val1._value - val2._value, val1._videoFrameRate));
        }
        #endregion

        /// <summary>
        /// IsInput picks the dot format when true and the colon format otherwise.
        /// </summary>
        public override string ToString()
        {
            if (IsInput)
                return SecToString(this._value, true);//dot format
            else
                return SecToString(this._value, false);//colon format
        }

        /// <summary>
        /// Always uses the dot format, whatever IsInput holds.
        /// </summary>
        public string SecToDisplay()
        {
            return SecToString(this._value, true);//dot format
        }
    }

}
