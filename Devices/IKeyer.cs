/*
 * Contract for a keyer device, which also exposes its parameter state through IStatefulDevice.
 * Most of its surface is read-only IProperty parameters covering shaping, clipping, gain,
 * softness, suppression, transition and on-air status. These sit beside processing blocks and
 * per-partition collections. The only operations are a cut, an auto transition, and three
 * source-memory actions that learn or delete stored memories.
 */
using System;
using System.Collections.Generic;

using CplClient;
using Devices.CplParameters;
using System.Collections.ObjectModel;

namespace Devices
{
    /// <summary>
    /// The interface for an Keyer. All KSP keyer classes should inherit this interface.
    /// </summary>
    public interface IKeyer : IStatefulDevice
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the did.
        /// </summary>
        CplClient.E_DID DID { get; }

        /// <summary>
        /// Gets the DPM.
        /// </summary>
        DPM DPM { get; }

        /// <summary>
        /// Wipe and Wipe2 are two separate members of the same Wipe type, so a keyer exposes two
        /// Wipe objects.
        /// </summary>
        Wipe Wipe { get; }

        Resizer Resizer { get; }

        Wipe Wipe2 { get; }

        PointOfUse POU { get; }

        ListSourceMemory ListSourceMemoryLearned { get; }


        KeyerBase.DeviceSources Sources { get; }

        IColorCorrector ColorCorrector { get; }

        VideoProcessor VideoProcessor { get; }

        KeyerBase.KeyerKeyStore KeyStore { get; }

        KeyerBase.KeyerBorderline Borderline { get; }

        KeyerBase.KeyerAutoSetup AutoSetup { get; }

        KeyerBase.KeyerShadow Shadow { get; }

        KeyerBase.KeyerMask Mask { get; }

        /// <summary>
        /// KeyerPartitions holds a single KeyerPartition, while Partition holds a List of them. A
        /// List raises no change notification, unlike the ObservableCollection members that follow
        /// it.
        /// </summary>
        KeyerBase.KeyerPartition KeyerPartitions { get; }
        
        List<KeyerBase.KeyerPartition> Partition { get; }
        /// <summary>
        /// These are ObservableCollection members, so anything subscribed to CollectionChanged is
        /// notified when a partition is added, removed or replaced.
        /// </summary>
        ObservableCollection<KeyerBase.MaskPartition> MPartition { get; }
        ObservableCollection<Keyer_Partition> MattePartition { get; }
        ObservableCollection<Keyer_Partition> WashGenPartition { get; }
        ObservableCollection<Keyer_Partition> MatteColorPartition { get; }

        #region Wipe

        ObservableCollection<KeyerWipe> KeyerWipe { get; }
        #endregion

        ObservableCollection<Wipe> EnchiladaKeyerWipe { get; }

        #region IProperty Members

        IProperty KeyerAvatar { get; }

        IProperty Mode { get; }

        IProperty Output { get; }

        IProperty ForceShaping { get; }

        IProperty SuperAdd { get; }

        IProperty SourceIsShaped { get; }

        IProperty Invert { get; }

        IProperty MatteFillEnable { get; }

        IProperty BorderEnable { get; }

        IProperty Opacity { get; }

        IProperty VideoKeyEnable { get; }

        IProperty ReshapeEnable { get; }

        IProperty KeySize { get; }

        IProperty ClipLo { get; }

        IProperty ClipHi { get; }

        IProperty Gain { get; }

        IProperty SuppressEnable { get; }

        IProperty Offset { get; }


        IProperty KeyHorizontalPosition { get; }

        IProperty NonKeyframableStateShowKeyEnable { get; }

        IProperty PreviewHoldToPrevieEnable { get; }

        //Composite
        IProperty FlareSupressEnable { get; }

        IProperty FlareSupress { get; }

        IProperty CoringEnable { get; }

        IProperty CoringLevel { get; }

        IProperty FringeEnable { get; }

        IProperty FringeLevel { get; }

        IProperty PresetPatternSource { get; }

        IProperty InternalTransform { get; }

        IProperty LevelAssign { get; }

        IProperty SplitAssign { get; }

        IProperty BusOnAir { get; }

        IProperty SourceHold { get; }

        IProperty Softness { get; }

        IProperty SoftnessOn { get; }

        IProperty MEKeyChain { get; }

        /// <summary>
        /// This method and PerformAutoTrans both take no arguments and return void, so a caller
        /// gets no result from them directly.
        /// </summary>
        void PerformCut();

        void PerformAutoTrans();

        IProperty AirState { get; }

        IProperty AutoTransitionRate { get; }

        IProperty IsBusHeld { get; }

        IProperty TransitionInProcess { get; }

        IProperty SrcMemoryEnabled { get; }

        //Smart Source Memory
        void LearnSrcMemory();

        /// <summary>
        /// This method takes no argument, so the memory it removes depends on state held by the
        /// keyer.
        /// </summary>
        void DeleteSrcMemory();
        
        void DeleteSrcMemoryforAllForThisKeyer();
        
        #endregion

        // EFX SEnd
        KeyerBase.MEEFXSend EFXSend { get; }
    }
}
