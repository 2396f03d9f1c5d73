/*
 * Combines five wipe path sub-devices into one aggregate with its own Type, Hold and IsChecked
 * values. The children get device IDs offset by 0, 256, 512, 768 and 1024 from this device's own.
 * The UI attaches OnTypePathChanged and OnHoldPathChanged to each child's Type and Hold through
 * the Assign methods, and detaches them through the Unassign methods, which use the references
 * Assign cached. Any child change recomputes all five: Type becomes the shared type when all agree
 * and 0 otherwise. Hold becomes true only when all five hold, and is recomputed only while
 * IsChecked is true.
 */
using System;
using System.ComponentModel;
using CplClient;

using Devices.CplParameters;

namespace Devices
{
    public class MEWipePath : DeviceBase
    {
        /// <summary>
        /// Set by the Create methods the constructor calls. Every update and Assign method reads
        /// all five, so they are expected to be non-null.
        /// </summary>
        protected AspectOrRotate _aspectOrRotatePath;
        protected Pos _posPath;
        protected Mod _modPath;
        protected Splits _splitsPath;
        protected PatMix _patMixPath;

        /// <summary>
        /// Aggregate values held by this object alone. Type stores the decoded common type and Hold
        /// the all-children hold flag; only the update methods write them.
        /// </summary>
        protected DeviceProperty _Type = new DeviceProperty("Type", E_SuiteIDType.E_Null);
        protected DeviceProperty _Hold = new DeviceProperty("Hold", E_SuiteIDType.E_Null);

        /// <summary>
        /// Gates UpdateMEWipePathHold. The constructor sets it to false, so Hold is not recomputed
        /// until it is set true.
        /// </summary>
        protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);

        /// <summary>
        /// Cached by the Assign methods so the Unassign methods detach from the same objects. They
        /// stay null until the matching Assign runs.
        /// </summary>
        DeviceProperty dpAspectOrRotatePathType;
        DeviceProperty dpPosPathType;
        DeviceProperty dpModPathType;
        DeviceProperty dpSplitsPathType;
        DeviceProperty dpPatMixPathType;

        DeviceProperty dpAspectOrRotatePathHold;
        DeviceProperty dpPosPathHold;
        DeviceProperty dpModPathHold;
        DeviceProperty dpSplitsPathHold;
        DeviceProperty dpPatMixPathHold;

        public AspectOrRotate  AspectOrRotatePath
        {
            get { return _aspectOrRotatePath; }
        }
        public Pos PosPath
        {
            get { return _posPath; }
        }
        public Mod ModPath
        {
            get { return _modPath; }
        }
        public Splits SplitsPath
        {
            get { return _splitsPath; }
        }
        public PatMix PatMixPath
        {
            get { return _patMixPath; }
        }

        public IProperty Type
        {
            get { return _Type; }
        }
        public IProperty Hold
        {
            get { return _Hold; }
        }
        public IProperty IsChecked
        {
            get { return _IsChecked; }
        }

        /// <summary>
        /// Creates all five children before anything can call the update or Assign methods, since
        /// both read every child.
        /// </summary>
        public MEWipePath(string Name, E_DID DID)
            : base(Name, DID)
        {            
            CreateAspectOrRotate();
            CreatePos();
            CreateMod();
            CreateSplits();
            CreatePatMix();

            _IsChecked.ModifyProperty(false);
        }

        /// <summary>
        /// UI executed to subscribe for Type changed event
        /// </summary>
        public void AssignTypePropertyChangedEventHandler()
        {
            // Each call adds one more handler to each property, and each Unassign call removes
            // one. The references are cached here so that Unassign finds the same objects later.
            dpAspectOrRotatePathType = _aspectOrRotatePath.Type as DeviceProperty;
            dpPosPathType = _posPath.Type as DeviceProperty;
            dpModPathType = _modPath.Type as DeviceProperty;
            dpSplitsPathType = _splitsPath.Type as DeviceProperty;
            dpPatMixPathType = _patMixPath.Type as DeviceProperty;

            dpAspectOrRotatePathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPosPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpModPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpSplitsPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
            dpPatMixPathType.PropertyChanged += new PropertyChangedEventHandler(OnTypePathChanged);
        }
        /// <summary>
        /// UI execute to subscribe for Hold changed event
        /// </summary>
        public void AssignHoldPropertyChangedEventHandler()
        {
            // Same pattern as the Type subscription, here for the five children's Hold properties
            // and OnHoldPathChanged.
            dpAspectOrRotatePathHold = _aspectOrRotatePath.Hold as DeviceProperty;
            dpPosPathHold = _posPath.Hold as DeviceProperty;
            dpModPathHold = _modPath.Hold as DeviceProperty;
            dpSplitsPathHold = _splitsPath.Hold as DeviceProperty;
            dpPatMixPathHold = _patMixPath.Hold as DeviceProperty;

            dpAspectOrRotatePathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPosPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpModPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpSplitsPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);
            dpPatMixPathHold.PropertyChanged += new PropertyChangedEventHandler(OnHoldPathChanged);            
        }
        public void UnassignTypePropertyChangedEventHandler()
        {
            // Each check skips a property that Assign has not cached. A new delegate with the same
            // target and method matches the attached one, and removing a handler that is not
            // attached has no effect.
            if (dpAspectOrRotatePathType != null)
            {
                dpAspectOrRotatePathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            }
            if (dpPosPathType != null)
            {
                dpPosPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            }
            if (dpModPathType != null)
            {
                dpModPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            }
            if (dpSplitsPathType != null)
            {
                dpSplitsPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            }
            if(dpPatMixPathType != null)
            {
                dpPatMixPathType.PropertyChanged -= new PropertyChangedEventHandler(OnTypePathChanged);
            }
        }
        public void UnassignHoldPropertyChangedEventHandler()
        {
            if (dpAspectOrRotatePathHold != null)
            {
                dpAspectOrRotatePathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            }
            if (dpPosPathHold != null)
            {
                dpPosPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            }
            if (dpModPathHold != null)
            {
                dpModPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            }
            if (dpSplitsPathHold != null)
            {
                dpSplitsPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            }
            if (dpPatMixPathHold != null)
            {
                dpPatMixPathHold.PropertyChanged -= new PropertyChangedEventHandler(OnHoldPathChanged);
            }
        }

        /// <summary>
        /// Any child's Type change recomputes from all five children, so the sender and arguments
        /// are not used. Exceptions are logged here, so they do not escape into the child's event
        /// raise.
        /// </summary>
        private void OnTypePathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEWipePathType();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Same as the Type handler: any child's Hold change recomputes the aggregate from all
        /// five, and exceptions are logged.
        /// </summary>
        private void OnHoldPathChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                UpdateMEWipePathHold();
            }
            catch (Exception ex)
            {
                LogNut.LogManager.LogException(ex);
            }
        }

        public void UpdateMEWipePathType()
        {
            // Convert.ToInt32 on a null Property gives 0, which encodes to 0 and forces the
            // combined result to 0.
            int r1 = EncodeBinary(Convert.ToInt32(_aspectOrRotatePath.Type.Property));
            int r2 = EncodeBinary(Convert.ToInt32(_posPath.Type.Property));
            int r3 = EncodeBinary(Convert.ToInt32(_modPath.Type.Property));
            int r4 = EncodeBinary(Convert.ToInt32(_splitsPath.Type.Property));
            int r5 = EncodeBinary(Convert.ToInt32(_patMixPath.Type.Property));

            // Each encoded value is one bit or 0, so the AND keeps a bit only when all five
            // children have the same type. For example, all five at type 3 give 4 & 4 & 4 & 4 & 4
            // = 4, which decodes to 3. Types 2 and 3 mixed give 2 & 4 = 0, which decodes to 0.
            int result = r1 & r2 & r3 & r4 & r5;
            _Type.ModifyProperty(DecodeBinary(result));
        }
        public void UpdateMEWipePathHold()
        {
            // When IsChecked is false, _Hold keeps whatever value it last had.
            if (Convert.ToBoolean(_IsChecked.Property))
            {
                // Convert.ToBoolean on a null Property gives false, so a child with no Hold value
                // makes the aggregate false.
                bool h1 = Convert.ToBoolean(_aspectOrRotatePath.Hold.Property);
                bool h2 = Convert.ToBoolean(_posPath.Hold.Property);
                bool h3 = Convert.ToBoolean(_modPath.Hold.Property);
                bool h4 = Convert.ToBoolean(_splitsPath.Hold.Property);
                bool h5 = Convert.ToBoolean(_patMixPath.Hold.Property);

                if (h1 == true && h2 == true && h3 == true && h4 == true && h5 == true)
                {
                    _Hold.ModifyProperty(true);
                }
                else
                {
                    _Hold.ModifyProperty(false);
                }
            }
        }

        /// <summary>
        /// Maps types 1, 2, 3 and 4 onto the single bits 1, 2, 4 and 8. Any other value, including
        /// 0, maps to 0, which zeroes the AND in UpdateMEWipePathType.
        /// </summary>
        private int EncodeBinary(int type)
        {
            switch(type)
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
        /// Inverse of EncodeBinary. An AND of these single bits is either one of them or 0, so from
        /// UpdateMEWipePathType only 0 reaches the default.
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

        public void CreateAspectOrRotate()
        {
            string name;

            // Parsing the decimal string gives the E_DID with the same numeric value, so this
            // child shares the parent's DID. The name gets a suffix: Name "X" gives
            // "XAspectOrRotate".
            E_DID DID = (E_DID)Enum.Parse(typeof(E_DID), ((int)this.DID).ToString());
            name = String.Format("{0}AspectOrRotate", Name);
            _aspectOrRotatePath = new AspectOrRotate(name, DID);
        }
        public void CreatePos()
        {
            string name;

            // Offset 256 from the parent's numeric DID. Enum.Parse accepts a numeric string even
            // when no named E_DID has that value.
            E_DID DID = (E_DID)Enum.Parse(typeof(E_DID), ((int)this.DID + 256).ToString());
            name = String.Format("{0}Pos", Name);
            _posPath = new Pos(name, DID);
        }
        public void CreateMod()
        {
            string name;

            // Offset 512 from the parent's numeric DID, with suffix Mod.
            E_DID DID = (E_DID)Enum.Parse(typeof(E_DID), ((int)this.DID + 512).ToString());
            name = String.Format("{0}Mod", Name);
            _modPath = new Mod(name, DID);
        }
        public void CreateSplits()
        {
            string name;

            // Offset 768 from the parent's numeric DID, with suffix Splits.
            E_DID DID = (E_DID)Enum.Parse(typeof(E_DID), ((int)this.DID + 768).ToString());
            name = String.Format("{0}Splits", Name);
            _splitsPath = new Splits(name, DID);
        }
        public void CreatePatMix()
        {
            string name;

            // Offset 1024 from the parent's numeric DID, with suffix PatMix.
            E_DID DID = (E_DID)Enum.Parse(typeof(E_DID), ((int)this.DID + 1024).ToString());
            name = String.Format("{0}PatMix", Name);
            _patMixPath = new PatMix(name, DID);
        }

        /// <summary>
        /// Flips the aggregate IsChecked and returns the new value. Hold is not recomputed here,
        /// only on the next UpdateMEWipePathHold call or child Hold change.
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
        /// <summary>
        /// Sets the aggregate flag without recomputing Hold, the same as ChangeIsChecked.
        /// </summary>
        public void SetIsChecked(bool isChecked)
        {
            _IsChecked.ModifyProperty(isChecked);
        }

        #region WIPE PATH TYPES
        /// <summary>
        /// The five nested classes are identical. Each exposes the same wipe path PIDs from its
        /// inherited State and differs only in the name and DID the parent gives it.
        /// </summary>
        public class AspectOrRotate : DeviceBase
        {
            /// <summary>
            /// A local flag, not read from device state; it starts false. The parent never reads
            /// the children's IsChecked, only its own.
            /// </summary>
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);
            public AspectOrRotate(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            /// <summary>
            /// The parent subscribes to this property's change event and reads it with
            /// Convert.ToInt32. Only values 1 to 4 can contribute to a common aggregate type.
            /// </summary>
            public IProperty Type
            {
                get { return State[E_PID._WipePathType]; }
            }
            public IProperty Tension
            {
                get { return State[E_PID._WipePathTension]; }
            }
            public IProperty Continuity
            {
                get { return State[E_PID._WipePathContinuity]; }
            }
            public IProperty Bias
            {
                get { return State[E_PID._WipePathBias]; }
            }
            /// <summary>
            /// The parent reads this with Convert.ToBoolean when it computes the aggregate Hold,
            /// and subscribes to its change event.
            /// </summary>
            public IProperty Hold
            {
                get { return State[E_PID._WipePathHold]; }
            }
            public IProperty IsChecked
            {
                get { return _IsChecked; }
            }

            /// <summary>
            /// Toggles this child's own flag and returns the new value; it does not affect the
            /// parent's IsChecked or Hold.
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
        /// Same members as AspectOrRotate. The parent creates it with its DID plus 256 and the name
        /// suffix Pos.
        /// </summary>
        public class Pos : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);
            public Pos(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID._WipePathType]; }
            }
            public IProperty Tension
            {
                get { return State[E_PID._WipePathTension]; }
            }
            public IProperty Continuity
            {
                get { return State[E_PID._WipePathContinuity]; }
            }
            public IProperty Bias
            {
                get { return State[E_PID._WipePathBias]; }
            }
            public IProperty Hold
            {
                get { return State[E_PID._WipePathHold]; }
            }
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
        /// Same members as AspectOrRotate. The parent creates it with its DID plus 512 and the name
        /// suffix Mod.
        /// </summary>
        public class Mod : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);
            public Mod(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID._WipePathType]; }
            }
            public IProperty Tension
            {
                get { return State[E_PID._WipePathTension]; }
            }
            public IProperty Continuity
            {
                get { return State[E_PID._WipePathContinuity]; }
            }
            public IProperty Bias
            {
                get { return State[E_PID._WipePathBias]; }
            }
            public IProperty Hold
            {
                get { return State[E_PID._WipePathHold]; }
            }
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
        /// Same members as AspectOrRotate. The parent creates it with its DID plus 768 and the name
        /// suffix Splits.
        /// </summary>
        public class Splits : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);
            public Splits(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID._WipePathType]; }
            }
            public IProperty Tension
            {
                get { return State[E_PID._WipePathTension]; }
            }
            public IProperty Continuity
            {
                get { return State[E_PID._WipePathContinuity]; }
            }
            public IProperty Bias
            {
                get { return State[E_PID._WipePathBias]; }
            }
            public IProperty Hold
            {
                get { return State[E_PID._WipePathHold]; }
            }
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
        /// Same members as AspectOrRotate. The parent creates it with its DID plus 1024 and the
        /// name suffix PatMix.
        /// </summary>
        public class PatMix : DeviceBase
        {
            protected DeviceProperty _IsChecked = new DeviceProperty("IsChecked", E_SuiteIDType.E_Null);
            public PatMix(string Name, E_DID DID)
                : base(Name, DID)
            {
                _IsChecked.ModifyProperty(false);
            }

            public IProperty Type
            {
                get { return State[E_PID._WipePathType]; }
            }
            public IProperty Tension
            {
                get { return State[E_PID._WipePathTension]; }
            }
            public IProperty Continuity
            {
                get { return State[E_PID._WipePathContinuity]; }
            }
            public IProperty Bias
            {
                get { return State[E_PID._WipePathBias]; }
            }
            public IProperty Hold
            {
                get { return State[E_PID._WipePathHold]; }
            }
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
        #endregion
    }
}
