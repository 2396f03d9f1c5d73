using CplClient;
using Devices.CplParameters;
using SwitcherMenuShared.DataStructures;
using System;
using System.Collections.ObjectModel;
using LogNut;


namespace Devices
{
    /// <summary>
    /// Holds two color paths and two wash paths whose DIDs are derived from this device's DID;
    /// TypeSet and HoldSet are merged from path 1 of each.
    /// </summary>
    public class eDPMBkgdGen : DeviceBase, IStatefulDevice
    {
        #region Bkgd generator class properties
        public class BkgdColor : DeviceBase //one set of bkgd color gen properties
        {
            /// <summary>
            /// Local-only value with no PID, so changing it never reaches the device. The second
            /// argument becomes the initial value and the constructor replaces it with false.
            /// </summary>
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1)));

            public BkgdColor(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Type]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Tension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Continuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Bias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Hold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            public bool ChangeIsChecked()
            {
                // Convert.ToBoolean reads a null value as false, so the first toggle yields true;
                // the new state is returned.
                if (Convert.ToBoolean(_IsChecked.Property)) //currently bkgd gen state is enabled
                {
                    _IsChecked.ModifyProperty(false); //set bkgd gen state to disabled
                    return false; //return disabled state
                }
                else
                {
                    _IsChecked.ModifyProperty(true); //set bkgd gen state to enabled
                    return true; //return enabled state
                }
            }

            /// <summary>
            /// Sets whether or not the global background generator checkbox is enabled and otherwise does not do anything to it.
            /// </summary>
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
        }

        public class BkgdWash : DeviceBase //one set of bkgd wash properties
        {
            /// <summary>
            /// Same local-only checkbox as in BkgdColor, starting as false.
            /// </summary>
            protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1)));

            public BkgdWash(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Type]; }
            }

            public IProperty Tension
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Tension]; }
            }

            public IProperty Continuity
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Continuity]; }
            }

            public IProperty Bias
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Bias]; }
            }

            public IProperty Hold
            {
                get { return State[E_PID.PIDCpl2_BkgdGen_Hold]; }
            }

            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            public bool ChangeIsChecked()
            {
                // As in BkgdColor: null reads as false and the new state is returned.
                if (Convert.ToBoolean(_IsChecked.Property)) //currently Bkgd gen state is enabled
                {
                    _IsChecked.ModifyProperty(false); //set group state to disabled
                    return false; //return disabled state
                }
                else
                {
                    _IsChecked.ModifyProperty(true); //set group state to enabled
                    return true; //return enabled state
                }
            }

            /// <summary>
            /// Sets whether or not the global background generator checkbox is enabled and otherwise does not do anything to it.
            /// </summary>
            public void SetIsChecked(bool isChecked)
            {
                _IsChecked.ModifyProperty(isChecked);
            }
        }
        #endregion

        //two bkgdcolor paths and two bkgdwash paths
        protected ObservableCollection<BkgdColor> _bkgdColorPath;
        /// <summary>
        /// Filled in order by CreateBkgdColor, so index 0 is path 1 and index 1 is path 2.
        /// </summary>
        public ObservableCollection<BkgdColor> BkgdColorPath
        {
            get { return _bkgdColorPath; }
        }

        protected ObservableCollection<BkgdWash> _bkgdWashPath;
        public ObservableCollection<BkgdWash> BkgdWashPath
        {
            get { return _bkgdWashPath; }
        }

        /// <summary>
        /// These three are local values set or computed here, not device PIDs; each constructor
        /// argument is replaced before use.
        /// </summary>
        protected CplParameters.DeviceProperty _Type = new CplParameters.DeviceProperty("Type", unchecked((E_SuiteIDType)(-1)));
        protected CplParameters.DeviceProperty _Hold = new CplParameters.DeviceProperty("Hold", unchecked((E_SuiteIDType)(-1)));
        protected CplParameters.DeviceProperty _IsChecked = new CplParameters.DeviceProperty("IsChecked", unchecked((E_SuiteIDType)(-1)));

        private CplParameters.DeviceProperty dpBkgdColorPathType;
        private CplParameters.DeviceProperty dpBkgdWashPathType;
        private CplParameters.DeviceProperty dpBkgdColorPathHold;
        private CplParameters.DeviceProperty dpBkgdWashPathHold;


        public eDPMBkgdGen(string Name, E_DID DID) :
            base(Name, DID, true)
        {
            try
            {
                // The collections must exist and be filled before any Assign method runs, since
                // those read index 0. Errors are logged and may leave the paths partly built.
                _bkgdColorPath = new ObservableCollection<BkgdColor>();
                _bkgdWashPath = new ObservableCollection<BkgdWash>();

                CreateBkgdColor();
                CreateBkgdWash();

                _IsChecked.ModifyProperty(false);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Entire device properties
        /// </summary>
        public IProperty Type
        {
            get
            {
                return State[E_PID.PIDCpl2_BkgdGen_Type];
            }
        }

        public IProperty Hold
        {
            get
            {
                return State[E_PID.PIDCpl2_BkgdGen_Hold];
            }
        }

        /// <summary>
        /// Merged from path 1 of color and wash by UpdatePathType, unlike Type, which is the
        /// device's own PID.
        /// </summary>
        public IProperty TypeSet
        {
            get { return _Type; }
        }

        public IProperty HoldSet
        {
            get { return _Hold; }
        }

        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }

        public void AssignTypePropertyChangedEventHandler()
        {
            // Needs both paths built and watches only path 1. Calling it twice attaches the
            // handler twice, and each Unassign call removes one.
            dpBkgdColorPathType = _bkgdColorPath[0].Type as CplParameters.DeviceProperty;
            dpBkgdWashPathType = _bkgdWashPath[0].Type as CplParameters.DeviceProperty;

            dpBkgdColorPathType.PropertyChanged += OnTypePathChanged;
            dpBkgdWashPathType.PropertyChanged += OnTypePathChanged;
        }

        public void AssignHoldPropertyChangedEventHandler()
        {
            dpBkgdColorPathHold = _bkgdColorPath[0].Hold as CplParameters.DeviceProperty;
            dpBkgdWashPathHold = _bkgdWashPath[0].Hold as CplParameters.DeviceProperty;

            dpBkgdColorPathHold.PropertyChanged += OnHoldPathChanged;
            dpBkgdWashPathHold.PropertyChanged += OnHoldPathChanged;
        }

        /// <summary>
        /// Must follow the matching Assign call; before that the fields are null.
        /// </summary>
        public void UnassignTypePropertyChangedEventHandler()
        {
            dpBkgdColorPathType.PropertyChanged -= OnTypePathChanged;
            dpBkgdWashPathType.PropertyChanged -= OnTypePathChanged;
        }

        public void UnassignHoldPropertyChangedEventHandler()
        {
            dpBkgdColorPathHold.PropertyChanged -= OnHoldPathChanged;
            dpBkgdWashPathHold.PropertyChanged -= OnHoldPathChanged;
        }

        private void OnTypePathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathType();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void OnHoldPathChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                UpdatePathHold();
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void UpdatePathType()
        {
            // Convert.ToInt32 reads a null value as 0, which encodes to no bit.
            int bkgdColorType = EncodeBinary(Convert.ToInt32(_bkgdColorPath[0].Type.Property)); //get the colorpath type for path 1 and then covert it to binary
            int bkgdWashType = EncodeBinary(Convert.ToInt32(_bkgdWashPath[0].Type.Property)); //get the washpath type for path 1 and then covert it to binary

            //AND singnal and wash types to get the encoded patten type
            int type = bkgdColorType & bkgdWashType;

            // Each known type is one bit, so the AND keeps a bit only when both paths agree. Color
            // 2 and wash 2 give 0x2 & 0x2 = 0x2, decoded to 2; color 2 and wash 3 give 0x2 & 0x4 =
            // 0, decoded to 0.
            _Type.ModifyProperty(DecodeBinary(type));
        }

        public void UpdatePathHold()
        {
            bool bkgdColorHold = Convert.ToBoolean(_bkgdColorPath[0].Hold.Property); //get the colorpath hold for path 1
            bool bkgdWashHold = Convert.ToBoolean(_bkgdWashPath[0].Hold.Property); //get the washpath hold for path 1

            // True only when both path 1 holds are true; a null value reads as false.
            if (bkgdColorHold && bkgdWashHold)
                _Hold.ModifyProperty(true);
            else
                _Hold.ModifyProperty(false);
        }

        private int EncodeBinary(int type)
        {
            // Types 1 to 4 map to one bit each; any other value gives 0 and so forces a merged
            // result of 0.
            switch (type)
            {
                case 1: return 0x1;
                case 2: return 0x2;
                case 3: return 0x4;
                case 4: return 0x8;
                default: return 0x0;
            }
        }
        private int DecodeBinary(int type)
        {
            // Inverse of EncodeBinary for single bits; any other mask, including 0, gives 0.
            switch (type)
            {
                case 0x1: return 1;
                case 0x2: return 2;
                case 0x4: return 3;
                case 0x8: return 4;
                default: return 0;
            }
        }

        public void CreateBkgdColor()
        {
            string name;
            // Only the low four bits of the DID are kept, so numDID is 0 to 15.
            long numDID = (long)DID & (long)0xf;

            //create bkgd color gen path 1
            long bkgdColor1 = (long)922746880 + numDID + 4096;
            // For numDID = 2, path 1 is 922746880 + 2 + 4096 = 922750978; Enum.Parse accepts the
            // numeric string and yields that value even if no named member has it.
            E_DID bkgdColor1DID = (E_DID)Enum.Parse(typeof(E_DID), bkgdColor1.ToString());

            //create bkgd color gen path 2
            long bkgdColor2 = (long)922746880 + numDID + 256 + 4096 + 65536;
            // Path 2 adds another 256 + 65536: for numDID = 2, 922750978 + 65792 = 922816770.
            E_DID bkgdColor2DID = (E_DID)Enum.Parse(typeof(E_DID), bkgdColor2.ToString());

            name = string.Format("{0}BkgdColor1", Name);
            // Path 1 goes in first so it sits at index 0, which the merge handlers read.
            _bkgdColorPath.Add(new BkgdColor(name, bkgdColor1DID));

            name = null;
            name = string.Format("{0}BkgdColor2", Name);
            _bkgdColorPath.Add(new BkgdColor(name, bkgdColor2DID));

            name = null;
        }

        public void CreateBkgdWash()
        {
            string name;
            long numDID = (long)DID & (long)0xf;

            //For EDPM, it should combine the base DID and eDPM number
            //create bkgd wash path 1
            long bkgdwash1 = (long)1442840576 + numDID;
            // For numDID = 2, wash path 1 is 1442840578 and path 2, 256 higher, is 1442840834.
            E_DID bkgdwash1DID = (E_DID)Enum.Parse(typeof(E_DID), bkgdwash1.ToString());
            
            //create bkgd wash path 2
            long bkgdwash2 = (long)1442840576 + numDID + 256;
            E_DID bkgdwash2DID = (E_DID)Enum.Parse(typeof(E_DID), bkgdwash2.ToString());

            name = string.Format("{0}BkgdWash1", Name);
            _bkgdWashPath.Add(new BkgdWash(name, bkgdwash1DID));

            name = string.Format("{0}BkgdWash2", Name);
            _bkgdWashPath.Add(new BkgdWash(name, bkgdwash2DID));
        }


        /// <summary>
        /// Changes the background generator checkbox between enabled and not enabled.
        /// </summary>
        /// <returns>Whether the background generator checkbox is currently checked or not.</returns>
        public bool ChangeIsChecked()
        {
            // A null value reads as false, so the first toggle yields true; the new state is
            // returned.
            if (Convert.ToBoolean(_IsChecked.Property)) //currently group state is enabled
            {
                _IsChecked.ModifyProperty(false); //set group state to disabled
                return false; //return disabled state
            }
            else
            {
                _IsChecked.ModifyProperty(true); //set group state to enabled
                return true; //return enabled state
            }
        }

        /// <summary>
        /// Sets whether or not the global background generator checkbox is enabled and otherwise does not do anything to it.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }
    }
}
