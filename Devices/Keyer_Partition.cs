/*
 * Represents one keyer partition. It exposes colour, wash-generator, super-black and point-of-use
 * clip, gain and border-offset values as IProperty getters over the inherited State. It also holds
 * a list of Matte objects added through AddMatte. Keyer creates these partitions and, for
 * matte-color partitions, adds one Matte for each plate.
 */
using System;
using LogNut;
using CplClient;
using Devices.CplParameters;
using System.Collections.ObjectModel;

namespace Devices
{
    /// <summary>
    /// Partition object.
    /// </summary>
    public class Keyer_Partition : DeviceBase
    {
        /// <summary>
        /// Created in the constructor. If creation fails, the exception is only logged and the
        /// field stays null; AddMatte's Add then throws, and AddMatte logs that too.
        /// </summary>
        private ObservableCollection<Matte> _basewashpartition;
        public ObservableCollection<Matte> BaseWashPartition
        {
            get { return _basewashpartition; }
        }

        public IProperty ColorHue
        {
            get { return State[E_PID.kPIDKeyerColorHue]; }
        }

        public IProperty ColorSaturation
        {
            get { return State[E_PID.kPIDKeyerColorSaturation]; }
        }

        public IProperty ColorBrightness
        {
            get { return State[E_PID.kPIDKeyerColorBrightness]; }
        }

        public IProperty ColorFillSource
        {
            get { return State[E_PID.kPIDKeyerColorFill]; }
        }
        
        public IProperty GenWashSource
        {
            get{ return State[E_PID.kPIDKeyerGenWashSource];}
        }

        public IProperty GenWashOn
        {
            get{ return State[E_PID.kPIDKeyerGenWashOn];}
        }

        public IProperty SuperBlackOn
        {
            get{ return State[E_PID.kPIDKeyerSuperBlackOn];}
        }

        /// <summary>
        /// These point-of-use names read the keyer's primary clip, primary gain and primary border
        /// Y-offset parameter IDs.
        /// </summary>
        public IProperty POUClipSize
        {
            get { return State[E_PID.kPIDKeyerPrimaryClip]; }
        }

        public IProperty POUGainSoftness
        {
            get { return State[E_PID.kPIDKeyerPrimaryGain]; }
        }

        public IProperty POUBorderOffset
        {
            get {return State[E_PID.kPIDKeyerBorderYOffsetPrimary]; }
        }

        //constructor
        public Keyer_Partition(string Name, CplClient.E_DID DID) : base (Name, DID)
        { try { _basewashpartition = new ObservableCollection<Matte>(); } catch (Exception exception) { LogManager.LogException(exception); }
        }//constructor

        public void AddMatte(Matte matte)
        {
            try
            {
                _basewashpartition.Add(matte);
            }
            catch (Exception exception)
            {
                LogManager.LogException(exception);
            }
        }

    }//Partition
}
