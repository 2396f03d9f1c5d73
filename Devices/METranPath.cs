/*
 * Builds and maintains a transition-path device that owns child devices (two Border, two
 * MatteColor and two MatteWash entries, plus one TransRamp), each with a child device ID derived
 * from this device's DID. The Assign methods subscribe to the Type and Hold properties of the
 * first entry of each path. Any change recomputes a combined Type and Hold on this device, using
 * the mode read from the MixEffect passed at construction. The Unassign methods detach those
 * handlers and need the references cached by the matching Assign call. Each class also keeps a
 * local IsChecked flag that is toggled or set directly and never read from device state.
 */
using System;
using System.Collections.ObjectModel;
using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
	public class METranPath : DeviceBase
	{
		/// <summary>
		/// A child device whose Type, Tension, Continuity, Bias and Hold are looked up in its own
		/// State by fixed property IDs, plus a local IsChecked flag.
		/// </summary>
		public class Border : DeviceBase
		{
            /// <summary>
            /// Held only in this object and not in State; the constructor starts it at false.
            /// </summary>
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1)); 
			public Border(string Name, E_DID DID)
				: base(Name, DID)
			{
                _IsChecked.ModifyProperty(false);
			}

            public IProperty Type
            {
                // METranPath converts this value to an int and treats 1 to 4 as valid types; a
                // null value converts to 0.
                get { return State[(E_PID)4006]; }
            }

            public IProperty Tension { get { return State[(E_PID)4008]; } }
            public IProperty Continuity { get { return State[(E_PID)4009]; } }
            public IProperty Bias { get { return State[(E_PID)4010]; } }
            public IProperty Hold { get { return State[(E_PID)4007]; } }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Flips the flag and returns the new value; a null value counts as false through
            /// Convert.ToBoolean, so the first call on it returns true.
            /// </summary>
            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }

            public void SetIsChecked(bool isChecked)
            {
                    _IsChecked.ModifyProperty(isChecked);
            }
		}

		/// <summary>
		/// Same members and behaviour as Border; only the child device ID differs, and METranPath
		/// creates two of these.
		/// </summary>
		public class MatteColor : DeviceBase
		{
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1)); 
			public MatteColor(string Name, E_DID DID)
				: base(Name, DID)
			{
                _IsChecked.ModifyProperty(false);
			}

            public IProperty Type
            {
                get { return State[(E_PID)4006]; }
            }
            
            public IProperty Tension { get { return State[(E_PID)4008]; } }
            public IProperty Continuity { get { return State[(E_PID)4009]; } }
            public IProperty Bias { get { return State[(E_PID)4010]; } }
            public IProperty Hold { get { return State[(E_PID)4007]; } }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }

            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
		}

		/// <summary>
		/// Same members and behaviour as Border; METranPath creates two of these.
		/// </summary>
		public class MatteWash : DeviceBase
		{
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1)); 
			public MatteWash(string Name, E_DID DID)
				: base(Name, DID)
			{
                _IsChecked.ModifyProperty(false);
			}

            public IProperty Type
            {
                get { return State[(E_PID)4006]; }
            }
            
            public IProperty Tension { get { return State[(E_PID)4008]; } }
            public IProperty Continuity { get { return State[(E_PID)4009]; } }
            public IProperty Bias { get { return State[(E_PID)4010]; } }
            public IProperty Hold { get { return State[(E_PID)4007]; } }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }

            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
		}

		/// <summary>
		/// Same members and behaviour as Border, but METranPath holds a single instance instead of
		/// a collection.
		/// </summary>
		public class TransRamp : DeviceBase
		{
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1)); 
			public TransRamp(string Name, E_DID DID)
				: base(Name, DID)
			{
                _IsChecked.ModifyProperty(false);
			}

            public IProperty Type
            {
                get { return State[(E_PID)4006]; }
            }
            
            public IProperty Tension { get { return State[(E_PID)4008]; } }
            public IProperty Continuity { get { return State[(E_PID)4009]; } }
            public IProperty Bias { get { return State[(E_PID)4010]; } }
            public IProperty Hold { get { return State[(E_PID)4007]; } }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            public bool ChangeIsChecked()
            {
                if (Convert.ToBoolean(_IsChecked.Property))
                {
                    _IsChecked.ModifyProperty(false);
                    return false;
                }
                else
                {
                    _IsChecked.ModifyProperty(true);
                    return true;
                }
            }

            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
		}

		/// <summary>
		/// Each collection holds two entries after construction, but only index 0 feeds the
		/// combined Type and Hold.
		/// </summary>
		protected ObservableCollection<Border> _borderPath;
		public ObservableCollection<Border> BorderPath { get { return _borderPath; } }
		protected ObservableCollection<MatteColor> _matteColorPath;
		public ObservableCollection<MatteColor> MatteColorPath { get { return _matteColorPath; } }
		protected ObservableCollection<MatteWash> _matteWashPath;
		public ObservableCollection<MatteWash> MatteWashPath { get { return _matteWashPath; } }
		protected TransRamp _transRampPath;
		public TransRamp TransRampPath { get { return _transRampPath; } }
		/// <summary>
		/// Left null by the two-argument constructor; while null, UpdateMETranPathType and
		/// UpdateMETranPathHold change nothing.
		/// </summary>
		private MixEffect _me;

        /// <summary>
        /// Combined value written only by UpdateMETranPathType, never by the child devices
        /// directly.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", (E_SuiteIDType)(-1));
        public IProperty Type { get { return _Type; } }

        protected DeviceProperty _Hold = new DeviceProperty("Hold", (E_SuiteIDType)(-1));
        public IProperty Hold { get { return _Hold; } }

        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", (E_SuiteIDType)(-1)); 
        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }

        /// <summary>
        /// Cached by the Assign methods so the Unassign methods detach the same property objects
        /// they subscribed to.
        /// </summary>
        private DeviceProperty dpBorderPathType;
        private DeviceProperty dpMatteColorPathType;
        private DeviceProperty dpMatteWashPathType;
        private DeviceProperty dpTransRampPathType;

        private DeviceProperty dpBorderPathHold;
        private DeviceProperty dpMatteColorPathHold;
        private DeviceProperty dpMatteWashPathHold;
        private DeviceProperty dpTransRampPathHold;

        public METranPath(string Name, E_DID DID)
            : this(Name, DID, null)
		{}

        /// <summary>
        /// The collections must exist before the Create methods run, because three of them Add to
        /// them; Name and DID come from the base constructor.
        /// </summary>
        public METranPath(string Name, E_DID DID, MixEffect me)
			: base(Name, DID)
		{
			_borderPath = new ObservableCollection<Border>();
			_matteColorPath = new ObservableCollection<MatteColor>();
			_matteWashPath = new ObservableCollection<MatteWash>();

			CreateBorder();
			CreateMatteColor();
			CreateMatteWash();
			CreateTransRamp();

			_IsChecked.ModifyProperty(false);

            if (me != null)
                this._me = me;
		}

        /// <summary>
        /// Needs the first entry of each collection and the TransRamp to exist, which the
        /// constructor guarantees. Calling it twice subscribes twice, so each change then runs the
        /// update twice.
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            dpBorderPathType = (_borderPath[0].Type as DeviceProperty);
            dpMatteColorPathType = (_matteColorPath[0].Type as DeviceProperty);
            dpMatteWashPathType = (_matteWashPath[0].Type as DeviceProperty);
            dpTransRampPathType = (_transRampPath.Type as DeviceProperty);

            dpBorderPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatteColorPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpMatteWashPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
            dpTransRampPathType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTypePathChanged);
        }

        public void AssignHoldPropertyChangedEventHandler()
        {
            dpBorderPathHold = (_borderPath[0].Hold as DeviceProperty);
            dpMatteColorPathHold = (_matteColorPath[0].Hold as DeviceProperty);
            dpMatteWashPathHold = (_matteWashPath[0].Hold as DeviceProperty);
            dpTransRampPathHold = (_transRampPath.Hold as DeviceProperty);

            dpBorderPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatteColorPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpMatteWashPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
            dpTransRampPathHold.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnHoldPathChanged);
        }

        /// <summary>
        /// Must follow AssignTypePropertyChangedEventHandler; before that the cached fields are
        /// null and the first line throws.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            dpBorderPathType.PropertyChanged -= OnTypePathChanged;
            dpMatteColorPathType.PropertyChanged -= OnTypePathChanged;
            dpMatteWashPathType.PropertyChanged -= OnTypePathChanged;
            dpTransRampPathType.PropertyChanged -= OnTypePathChanged;
        }

        /// <summary>
        /// Must follow AssignHoldPropertyChangedEventHandler for the same reason.
        /// </summary>
        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpBorderPathHold.PropertyChanged -= OnHoldPathChanged;
            dpMatteColorPathHold.PropertyChanged -= OnHoldPathChanged;
            dpMatteWashPathHold.PropertyChanged -= OnHoldPathChanged;
            dpTransRampPathHold.PropertyChanged -= OnHoldPathChanged;
        }

        /// <summary>
        /// Exceptions from the update, such as a failed Convert, are logged and not passed back to
        /// the code that raised the change event.
        /// </summary>
        void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMETranPathType();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMETranPathHold();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Encodes each path's type as one bit and ANDs the four bits, so the result is nonzero
        /// only when all four agree. Example: all four are 2, each encodes to 2, the AND is 2 and
        /// decodes to 2. If Border is 3 (bit 4) and the rest are 2, the AND is 0 and _Type becomes
        /// 0.
        /// </summary>
        public void UpdateMETranPathType()
        {
            int borderType = 0, matteColorType = 0, matteWashType = 0, transRampType = 0;
            int allCutType;

            borderType = EncodeBinary(Convert.ToInt32(_borderPath[0].Type.Property));
            matteColorType = EncodeBinary(Convert.ToInt32(_matteColorPath[0].Type.Property));
            matteWashType = EncodeBinary(Convert.ToInt32(_matteWashPath[0].Type.Property));
            transRampType = EncodeBinary(Convert.ToInt32(_transRampPath.Type.Property));
            
            // Stays -1 when no MixEffect was given, so neither branch below runs and _Type keeps
            // its value.
            int keyBank = -1;
            if (_me != null)
            {
                keyBank = Convert.ToInt32(_me.MEAvatar.Property);
            }

            // Modes 0 and 3 combine all four paths, mode 1 uses only the TransRamp type, and any
            // other mode leaves _Type unchanged.
            if (keyBank == 0 || keyBank == 3)
            {
                allCutType = borderType & matteColorType & matteWashType & transRampType;
                _Type.ModifyProperty(DecodeBinary(allCutType));
            }
            else if (keyBank == 1)
            {
                _Type.ModifyProperty(DecodeBinary(transRampType));
            }
        }

        /// <summary>
        /// Mirrors the type logic with booleans. In modes 0 and 3, Hold is true only when all four
        /// first-entry holds are true. In mode 1 it copies the TransRamp hold. Other modes,
        /// including -1 with no MixEffect, change nothing.
        /// </summary>
        public void UpdateMETranPathHold()
        {
            bool holdBorder = false, holdMatteColor = false, holdMatteWash = false, holdTransRamp = false;
            holdBorder = Convert.ToBoolean(_borderPath[0].Hold.Property);
            holdMatteColor = Convert.ToBoolean(_matteColorPath[0].Hold.Property);
            holdMatteWash = Convert.ToBoolean(_matteWashPath[0].Hold.Property);
            holdTransRamp = Convert.ToBoolean(_transRampPath.Hold.Property);

            int keyBank = -1;
            if (_me != null)
            {
                keyBank = Convert.ToInt32(_me.MEAvatar.Property);
            }

            if (keyBank == 0 || keyBank == 3)
            {
                if (holdBorder && holdMatteColor && holdMatteWash && holdTransRamp)
                {
                    _Hold.ModifyProperty(true);
                }
                else
                {
                    _Hold.ModifyProperty(false);
                }
            }
            else if (keyBank == 1)
            {
                _Hold.ModifyProperty(holdTransRamp);
            }
        }

        /// <summary>
        /// Maps types 1 to 4 to the single bits 1, 2, 4 and 8. Any other value, including 0 from a
        /// null property, maps to 0, which forces the AND in UpdateMETranPathType to 0.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of EncodeBinary. Any value that is not exactly one of those four bits, such as 0
        /// from a mismatch, decodes to type 0.
        /// </summary>
        private int DecodeBinary(int type)
        {
            switch (type)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 4:
                    return 3;
                case 8:
                    return 4;
                default:
                    return 0;
            }
        }

		/// <summary>
		/// Each Border ID is a fixed base plus this device's DID; the second entry adds 0x100 more.
		/// Calling this again appends two more entries instead of replacing them.
		/// </summary>
		public void CreateBorder()
		{
			string name;
            
            long did1Value = 0x72000000 + (Int32)DID;
            // Enum.Parse accepts a numeric string even when no E_DID member has that value. It
            // throws if the value does not fit the enum's underlying type.
            E_DID did1 = (E_DID)Enum.Parse(typeof(E_DID), did1Value.ToString());

            long did2Value = 0x72000000 + (Int32)DID + 0x100;
            E_DID did2 = (E_DID)Enum.Parse(typeof(E_DID), did2Value.ToString());

			name = String.Format("{0}BorderTransWipe1", this.Name);
			_borderPath.Add(new Border(name, did1));
			name = null;

			name = String.Format("{0}BorderTransWipe2", this.Name);
			_borderPath.Add(new Border(name, did2));
			name = null;
		}

		public void CreateMatteColor()
		{
			string name;

            // Unlike the other paths, the first ID adds 0x1000 and the second adds 0x100, 0x1000
            // and 0x10000 on top of the base and DID.
            long did1Value = 0x37000000 + (Int32)DID + 0x1000;
            E_DID did1 = (E_DID)Enum.Parse(typeof(E_DID), did1Value.ToString());

            long did2Value = 0x37000000 + (Int32)DID + 0x100 + 0x1000 + 0x10000;
            E_DID did2 = (E_DID)Enum.Parse(typeof(E_DID), did2Value.ToString());

			name = String.Format("{0}MatteColorTransWipe1", this.Name);
			_matteColorPath.Add(new MatteColor(name, did1));
			name = null;

			name = String.Format("{0}MatteColorTransWipe2", this.Name);
			_matteColorPath.Add(new MatteColor(name, did2));
			name = null;
		}

		public void CreateMatteWash()
		{
			string name;

            long did1Value = 0x56000000 + (Int32)DID;
            E_DID did1 = (E_DID)Enum.Parse(typeof(E_DID), did1Value.ToString());

            long did2Value = 0x56000000 + (Int32)DID + 0x100;
            E_DID did2 = (E_DID)Enum.Parse(typeof(E_DID), did2Value.ToString());

			name = String.Format("{0}MatteWashTransWipe1", this.Name);
			_matteWashPath.Add(new MatteWash(name, did1));
			name = null;

			name = String.Format("{0}MatteWashTransWipe2", this.Name);
			_matteWashPath.Add(new MatteWash(name, did2));
			name = null;
		}

		/// <summary>
		/// Assigns a single instance, so calling this again replaces the TransRamp, and handlers
		/// already attached stay on the old one's properties.
		/// </summary>
		public void CreateTransRamp()
		{
			string name;

            long did1Value = 0x4E000000 + (Int32)DID;
            E_DID did1 = (E_DID)Enum.Parse(typeof(E_DID), did1Value.ToString());

			name = String.Format("{0}TransRamp", this.Name);
			_transRampPath = new TransRamp(name, did1);
			name = null;
		}

        /// <summary>
        /// Toggles this device's own flag independently of the children's flags and returns the new
        /// value; a null value counts as false.
        /// </summary>
        public bool ChangeIsChecked()
        {
            if (Convert.ToBoolean(_IsChecked.Property))
            {
                _IsChecked.ModifyProperty(false);
                return false;
            }
            else
            {
                _IsChecked.ModifyProperty(true);
                return true;
            }
        }

        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
	}
}
