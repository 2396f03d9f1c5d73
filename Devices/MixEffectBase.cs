/*
 * Defines the abstract base for a mix-effect device. It holds observable collections of
 * sub-devices (keyers, backgrounds, wipe generators and partitions, fader and transition paths,
 * chains) and exposes them as get-only properties. The constructor derives a keyer instance from
 * the device ID and creates four complex-wipe partition devices from it; no other collection is
 * assigned in this class. Three nested helper devices are also declared: ComplexWipePartition
 * wraps a Wipe, while TransPartition and MatteGen are containers whose lists start empty and grow
 * only through their Add methods.
 */
using System;
using System.Collections.ObjectModel;
using LogNut;
using Devices.CPLClientDotNet;
using Devices.CplParameters;
using CplClient;

namespace Devices
{
    /// <summary>
    /// class that represents the Mix Effect Block 
    /// </summary>
    public abstract class MixEffectBase : DeviceBase, IStatefulDevice
    {
        
        /// <summary>
        /// Apart from _cwpartition, none of these fields is assigned in this class, so their
        /// getters return null until a subclass sets them.
        /// </summary>
        protected ObservableCollection<IKeyer> _keyers;
        protected ObservableCollection<IBkgd> _bkgds;
        protected ObservableCollection<ComplexWipeGenerator> _complexwipegenerators;
        protected ObservableCollection<ComplexWipePartition> _cwpartition;
        protected ObservableCollection<Matte> washcolortranspartition;
        protected ObservableCollection<PGMOutput> _pgmoutputs;
        protected ObservableCollection<Partition> _partitions;
        protected ObservableCollection<MEABUPath> _abuPath;
        protected ObservableCollection<MEWipePath> _wipePath;
        protected ObservableCollection<METEPath> _tePath;
        protected ObservableCollection<MEGlobalTEPath> _globalTEPath;
        protected ObservableCollection<METranPath> _tranPath;
        protected ObservableCollection<MEKeyerPath> _keyerPath;
        protected ObservableCollection<eDPMKeyerPath> _edpmKeyerPath;
        protected ObservableCollection<TransPartition> prisecpartition;
        protected ObservableCollection<Matte> _partitiontranswipe;
        protected ObservableCollection<TransPartition> prisecclrpartition;
        protected ObservableCollection<TransPartition> prisectranswipe;
        protected ObservableCollection<KeyChain> keyChain;
        protected BkdChain bkdChain;
           

         

        #region public properties

        /// <summary>
        /// Keyers
        /// </summary>    
        public ObservableCollection<IKeyer> Keyers
        {
            get { return _keyers; }
        }

        /// <summary>
        /// Background Matte 
        /// </summary>  
        public ObservableCollection<IBkgd> Bkgds
        {
            get { return _bkgds; }
        }

        /// <summary>
        /// generates that represent the Complex Wipe Generator
        /// </summary>    
        public ObservableCollection<ComplexWipeGenerator> ComplexWipeGenerators
        {
            get { return _complexwipegenerators; }
            
        }

        /// <summary>
        /// generates that represent the Complex Wipe Partition
        /// </summary>    
        public ObservableCollection<ComplexWipePartition> CWPartition
        {
            get { return _cwpartition; }

        }

        /// <summary>
        /// Exposes the washcolortranspartition field under a different name; it has no backing
        /// allocation in this class.
        /// </summary>
        public ObservableCollection<Matte> WashColorTrans
        {
            get { return washcolortranspartition; }

        }

        /// <summary>
        /// generates that represent the PGM outputs
        /// </summary>    
        public ObservableCollection<PGMOutput> PGMOutputs
        {
            get { return _pgmoutputs; }
        }

        /// <summary>
        /// generates that represent the Partiition
        /// </summary>    
        public ObservableCollection<Partition> Partitions
        {
            get { return _partitions; }
        }

        /// <summary>
        /// Auto transition fader.
        /// </summary> 
        public ObservableCollection<MEABUPath> ABUPath
        {
            get { return _abuPath; }
        }

        /// <summary>
        /// Wipe fader.
        /// </summary> 
        public ObservableCollection<MEWipePath> WipePath
        {
            get { return _wipePath; }
        }

        /// <summary>
        /// Transition Element timing and position path for various Transition Types
        /// </summary> 
        public ObservableCollection<METEPath> TEPath
        {
            get { return _tePath; }
        }

        /// <summary>
        /// Provides access to Global parameter settings for each Transition Type
        /// </summary> 
        public ObservableCollection<MEGlobalTEPath> GlobalTEPath
        {
            get { return _globalTEPath; }
        }

        /// <summary>
        /// Provides a transition activation path and transition progress indicator
        /// </summary> 
        public ObservableCollection<METranPath> TranPath
        {
            get { return _tranPath; }
        }

        /// <summary>
        /// Provides access to Keyer Layer level things 
        /// </summary> 
        public ObservableCollection<MEKeyerPath> KeyerPath
        {
            get
            {
                return _keyerPath;
            }
        }

        /// <summary>
        /// Provides access to new key parameter's PMD
        /// </summary> 
        public ObservableCollection<eDPMKeyerPath> eDPMKeyerPath
        {
            get
            {
                return _edpmKeyerPath;
            }
        }

        public ObservableCollection<KeyChain> KeyChains
        {
            get { return keyChain; }
        }

        public BkdChain BkdChains
        {
            get { return bkdChain; }
        }

        /// <summary>
        /// MEAvatar and Mode are looked up by property ID in the inherited State table on each
        /// read.
        /// </summary>
        public IProperty MEAvatar
        {
            get { return State[E_PID.MEAvatar]; }
        }

        public IProperty Mode
        {
            get { return State[E_PID.Mode]; }
        }

        /// <summary>
        /// Mix Effect IsEnabled
        /// </summary>
        public IProperty IsEnabled
        {
            // Returns isEnabledProperty, a member not declared in this class, instead of doing a
            // State lookup like the properties above.
            get { return isEnabledProperty; }
        }

        #endregion public properties

        /// <summary>
        /// Passes checkState through to DeviceBase; the two-argument overload below fixes it to
        /// false.
        /// </summary>
        public MixEffectBase(string name, CplClient.E_DID DID, bool checkState)
            : base(name, DID, checkState)
        {
            try
            {
                int order;
                int instance;

                // Only the instance output is used afterwards; order is not read.
                CPLHelper.GetKeyerID(DID , out instance, out order);
                // The suite-1 keyer P1 ID plus the instance gives the first partition's ID, and
                // the other three follow at steps of 16. For example, instance 2 yields base+2,
                // base+18, base+34 and base+50 for P1, P2, S1 and S2.
                int nDID = (int)E_DID.DEV_SUITE_1_KEYER_P1 + instance;
                // If GetKeyerID throws, the exception is logged and _cwpartition stays null, so
                // CWPartition returns null.
                _cwpartition = new ObservableCollection<ComplexWipePartition>();
                _cwpartition.Add(new ComplexWipePartition("CW Partition P1", (E_DID)nDID));
                _cwpartition.Add(new ComplexWipePartition("CW Partition P2", (E_DID)nDID + 16));
                _cwpartition.Add(new ComplexWipePartition("CW Partition S1", (E_DID)nDID + 32));
                _cwpartition.Add(new ComplexWipePartition("CW Partition S2", (E_DID)nDID + 48));

            }
            catch (System.Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        // Constructor:Constructor: base device without state tracking
        public MixEffectBase(string Name, CplClient.E_DID DID)
            : this(Name, DID, false)
        {
        }


        /// <summary>
        /// Pairs a partition device with a Wipe built from the same name and device ID, so both
        /// address the same device.
        /// </summary>
        public class ComplexWipePartition : DeviceBase
        {
            protected Wipe _wipe;
            /// <summary>
            /// provides access to wipe path
            /// </summary>
            public Wipe Wipe
            {
                get { return _wipe; }
            }

            public ComplexWipePartition(string Name, CplClient.E_DID DID)
                :base(Name, DID)
            {
                // Created in the constructor, so Wipe is non-null as soon as construction
                // finishes.
                _wipe = new Wipe(Name, DID);
            }
        }

        /// <summary>
        /// Container device for a transition partition that holds wipe mattes and matte generators;
        /// both lists start empty.
        /// </summary>
        public class TransPartition : DeviceBase
        {
            protected ObservableCollection<Matte> wipepartition;
            protected ObservableCollection<MatteGen> transclrpartition;

            public ObservableCollection<Matte> WipePartition
            {
                get { return wipepartition; }
            }

            public ObservableCollection<MatteGen> TransClrPartition
            {
                get { return transclrpartition; }
            }

            public TransPartition(string Name, CplClient.E_DID DID)
                : base(Name, DID)
            {
                wipepartition = new ObservableCollection<Matte>();
                transclrpartition = new ObservableCollection<MatteGen>();
            }

            /// <summary>
            /// Appends without checking for null or duplicates, so the same Matte can appear more
            /// than once.
            /// </summary>
            public void AddWipePartition(Matte part)
            {
                wipepartition.Add(part);
            }


            /// <summary>
            /// Same behaviour as AddWipePartition, but for the MatteGen list exposed as
            /// TransClrPartition.
            /// </summary>
            public void AddTransPartition(MatteGen part)
            {
                transclrpartition.Add(part);
            }
        }


        /// <summary>
        /// Groups Matte partitions under one generator device; a TransPartition can hold several of
        /// these through AddTransPartition.
        /// </summary>
        public class MatteGen:DeviceBase
        {
            protected ObservableCollection<Matte> genpartition;
            
            public ObservableCollection<Matte> GenPartition
            {
                get { return genpartition; }
            }

            public MatteGen(string Name, CplClient.E_DID DID)
                : base(Name, DID)
            {
                genpartition = new ObservableCollection<Matte>();
            }

            /// <summary>
            /// Appends to GenPartition in call order, with no null or duplicate check.
            /// </summary>
            public void AddPartition(Matte part)
            {
                genpartition.Add(part);
            }
        }
    }
}
