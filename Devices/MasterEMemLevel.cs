/*
 * Exposes the master effects-memory device through two kinds of members: read-only properties that
 * look up device state by numeric parameter ID, and commands that pack register numbers, rates and
 * flags into byte payloads and send them with SendEvent. Each short or float is split with
 * BitConverter and its bytes are copied in reverse of the machine order, which on a little-endian
 * host puts the high byte first. The V2 commands and their V3 overloads send the same event IDs.
 * The V3 form appends an eDPM level byte after the V2 layout, or sends the level alone where V2
 * sends no payload. The keyframe timeline members add more state properties, commands that forward
 * payloads built by the caller, and one projected keyframe list created together with the device.
 */
using System;
using System.Linq;
using System.Text;

using CplClient;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Master (MLC) Device, 06 sub ID - no instance
    /// </summary>
    public class MasterEMemLevel : CplParameters.DeviceBase
    {
        /// <summary>
        /// Created once in the constructor and handed out by MasterProjectedKfList.
        /// </summary>
        private ListKFTimeline masterProjectedKfList;

        /// <summary>
        /// Device Constructor (note not public, devices are created by
        /// device factories only)
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DID"></param>
        internal MasterEMemLevel(string Name, E_DID DID)
            : base(Name, DID)
        {
            // Subscribes to the active list for this same DID at construction, so every caller of
            // MasterProjectedKfList gets this one instance.
            masterProjectedKfList = new ListKFTimeline(E_LID.ActiveList, DID, E_SubscribeFlags.CPLSubscribe);
        }

        #region Properties

        //effDisStateLearned
        public IProperty EffDisStateLearned
        {
            // Each property casts a fixed parameter number to E_PID and reads it from the device's
            // State on every access; nothing is cached here.
            get { return State[(E_PID)5032]; }
        }

        //sequenceStateLearned
        public IProperty SequenceStateLearned
        {
            get { return State[(E_PID)5033]; }
        }

        //memAvail
        public IProperty MemAvail
        {
            get { return State[(E_PID)5005]; }
        }

        //nextAvailEMEMReg
        public IProperty NextAvailEMEMReg
        {
            get { return State[(E_PID)5016]; }
        }

        //autoRun
        public IProperty AutoRun
        {
            get { return State[(E_PID)5006]; }
        }

        //curRegNum
        public IProperty CurRegNum
        {
            get { return State[(E_PID)5007]; }
        }

        //curRegName
        public IProperty CurRegName
        {
            get { return State[(E_PID)5008]; }
        }

        //regComment
        public IProperty RegComment
        {
            get { return State[(E_PID)5009]; }
        }

        //effDisState
        public IProperty EffDisState
        {
            get { return State[(E_PID)5010]; }
        }

        //sequenceState
        public IProperty SequenceState
        {
            get { return State[(E_PID)5011]; }
        }

        //effectRunState
        public IProperty EffectRunState
        {
            get { return State[(E_PID)5012]; }
        }

        //registerLock
        public IProperty RegisterLock
        {
            get { return State[(E_PID)5013]; }
        }

        //curRegValid
        public IProperty CurRegValid
        {
            get { return State[(E_PID)5014]; }
        }

        //autoRecall
        public IProperty AutoRecall
        {
            get { return State[(E_PID)5015]; }
        }

        //eMemCmdStatus
        public IProperty EMemCmdStatus
        {
            get { return State[(E_PID)5017]; }
        }

        //eMemDiskLoad
        public IProperty EMemDiskLoad
        {
            get { return State[(E_PID)5018]; }
        }

        //eMemRegDiff
        public IProperty EMemRegDiff
        {
            get { return State[(E_PID)5019]; }
        }

        //eMemRegLoading
        public IProperty EMemRegLoading
        {
            get { return State[(E_PID)5020]; }
        }

        //eMemModeLearnedInRegister
        public IProperty EMemModeLearnedInRegister
        {
            get { return State[(E_PID)5021]; }
        }

        //effDisRateDefault
        public IProperty EffDisRateDefault
        {
            get { return State[(E_PID)5023]; }
        }

        //enableGroup
        public IProperty EnableGroup
        {
            get { return State[(E_PID)5028]; }
        }

        #region V2 Model + Functions

        /// <summary>
        /// The payload is 9 bytes: from register in bytes 0-1, to register in 2-3, a delay flag in
        /// byte 4 and the delay float in bytes 5-8, each multi-byte value high byte first.
        /// </summary>
        public void AddLink(short fromReg, short toReg, float delay)
        {
            // Convert.ToInt16 and Convert.ToSingle return the same value for a short or float; the
            // byte arrays come back in the host's byte order.
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            byte[] delayArray = BitConverter.GetBytes(Convert.ToSingle(delay));

            short byteCount = (short)9;
            byte[] data = new byte[byteCount];
            // Bytes are copied in reverse, e.g. register 258 (0x0102) comes out of BitConverter on
            // a little-endian host as 02 01 and is sent as 01 02.
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];

            // A delay of zero or less leaves bytes 4-8 at 0, so neither flag nor delay is sent; a
            // delay of 1.0 sends 01 3F 80 00 00 in bytes 4-8.
            if (delay > 0)
            {
                data[4] = 0x01;
                data[5] = delayArray[3];
                data[6] = delayArray[2];
                data[7] = delayArray[1];
                data[8] = delayArray[0];
            }

            this.SendEvent(E_EID.EID_EMemMstr_AddLink, data, byteCount);
        }

        public void RemoveLink(short reg)
        {
            short byteCount = 2;
            // GetSwappedBytes returns exactly 2 bytes, which matches byteCount.
            byte[] data = GetSwappedBytes(reg);

            this.SendEvent(E_EID.EID_EMemMstr_RemoveLink, data, byteCount);
        }

        public void CancelSeq()
        {
            // Sent without a payload, unlike CancelSeq(byte), which sends the level as its only
            // byte.
            this.SendEvent(E_EID.EID_EMemMstr_CancelSeq);
        }

        public void CancelEffDis()
        {
            this.SendEvent(E_EID.EID_EMemMstr_CancelEffDis);
        }

        public void GetReg(short reg)
        {
            short byteCount = 2;
            // Same 2-byte register payload as RemoveLink and PutReg; only the event ID differs.
            byte[] data = GetSwappedBytes(reg);

            this.SendEvent(E_EID.EID_EMemMstr_Get, data, byteCount);
        }

        public void PutReg(short reg)
        {
            short byteCount = 2;
            byte[] data = GetSwappedBytes(reg);

            this.SendEvent(E_EID.EID_EMemMstr_Put, data, byteCount);
        }

        public void ClearReg(short reg)
        {
            // A single register is cleared as a range whose start and end are equal.
            ClearReg(reg, reg);
        }

        public void ClearReg(short fromReg, short toReg)
        {
            // The 4-byte payload holds the start register and then the end register, each high
            // byte first; both values are sent as given, without reordering.
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            short byteCount = 4;
            byte[] data = new byte[byteCount];
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];

            this.SendEvent(E_EID.EID_EMemMstr_Clear, data, byteCount);
        }

        public void ClearRegSeq(short reg)
        {
            ClearRegSeq(reg, reg);
        }

        public void ClearRegSeq(short fromReg, short toReg)
        {
            // Same layout as ClearReg, sent under the ClearSeq event ID.
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            short byteCount = 4;
            byte[] data = new byte[byteCount];
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];

            this.SendEvent(E_EID.EID_EMemMstr_ClearSeq, data, byteCount);
        }

        /// <summary>
        /// The 7-byte payload leaves bytes 0-3 at 0, puts the register in bytes 4-5 high byte first
        /// and holds the option flags in byte 6.
        /// </summary>
        public void Recall(short reg, bool isSeqOn, bool isEffDisOn, bool isAutoRun)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 7;
            byte[] data = new byte[byteCount];

            data[4] = regArray[1];
            data[5] = regArray[0];

            int seqOn = 1;
            int effDisOn = 2;
            int autoRun = 4;
            int outputs = 0;

            // The flags are OR-ed bits: isSeqOn 1, isEffDisOn 2, isAutoRun 4. Sequence plus auto
            // run gives 5, and the largest value, 7, always fits the byte conversion.
            if (isSeqOn) { outputs = outputs | seqOn; }
            if (isEffDisOn) { outputs = outputs | effDisOn; }
            if (isAutoRun) { outputs = outputs | autoRun; }

            byte dataByte = Convert.ToByte(outputs);
            data[6] = dataByte;

            this.SendEvent(E_EID.EID_EMemMstr_Recall, data, byteCount);
        }

        public void Learn(short reg)
        {
            // Sends 7 bytes with only the register in bytes 0-1; the mode byte and the rate bytes
            // stay 0.
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 7;
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        public void Learn(short reg, float effDisRate)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            byte[] rateArray = BitConverter.GetBytes(Convert.ToSingle(effDisRate));
            short byteCount = 7;
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            // 2 is the value GetLearnByteData gives for isEffDisOn alone, and 3 adds the
            // isEffDisPresent bit.
            data[2] = 2;

            // Escape code with effect duration.
            if (effDisRate >= 0)
            {
                // A rate of 0 or more switches the code to 3 and fills bytes 3-6 with the float
                // high byte first; a negative rate such as -1 keeps code 2 and leaves the rate
                // bytes zero.
                data[2] = 3;
                data[3] = rateArray[3];
                data[4] = rateArray[2];
                data[5] = rateArray[1];
                data[6] = rateArray[0];
            }

            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        public void LearnPartial(short reg)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 7;
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            // Uses the same 7-byte layout as Learn, but the mode byte comes from GetLearnByteData
            // with only isLearnPartial set, which gives 64.
            data[2] = this.GetLearnByteData(false, true, false, false);
            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        public void LearnPartial(short reg, float effDisRate)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            byte[] rateArray = BitConverter.GetBytes(Convert.ToSingle(effDisRate));
            short byteCount = 7;
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            // Starts at 66 (64 + 2). A rate of 0 or more raises it to 67 by adding the
            // isEffDisPresent bit and puts the rate in bytes 3-6.
            data[2] = this.GetLearnByteData(false, true, true, false);
            
            // Escape code with effect duration.
            if (effDisRate >= 0)
            {
                data[2] = this.GetLearnByteData(false, true, true, true);
                data[3] = rateArray[3];
                data[4] = rateArray[2];
                data[5] = rateArray[1];
                data[6] = rateArray[0];
            }

            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        /// <summary>
        /// Adds one power of two per flag: isCP 128, isLearnPartial 64, isEffDisOn 2,
        /// isEffDisPresent 1; bits 2-5 are never set. The largest sum, 195, fits a byte, and any
        /// conversion failure is logged and returns 0.
        /// </summary>
        private byte GetLearnByteData(bool isCP, bool isLearnPartial, bool isEffDisOn, bool isEffDisPresent)
        {
            int value = 0;
            byte ret = 0;
            try
            {
                if (isCP) { value += Convert.ToInt32(Math.Pow(2, 7)); }
                if (isLearnPartial) { value += Convert.ToInt32(Math.Pow(2, 6)); }
                if (isEffDisOn) { value += Convert.ToInt32(Math.Pow(2, 1)); }
                if (isEffDisPresent) { value += Convert.ToInt32(Math.Pow(2, 0)); }
                ret = Convert.ToByte(value);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
            return ret;
        }

        public void LearnMod()
        {
            byte eDPM = 3;
            // The 6-byte payload has only byte 0 set; bytes 1-5 stay 0.
            short byteCount = 6;
            byte[] data = new byte[byteCount];
            data[0] = eDPM; // eDPM level change code.
            this.SendEvent(E_EID.EID_EMemMstr_learnMod, data, byteCount);
        }

        public void LearnMod(float effDisRate)
        {
            byte eDPM = 3;
            byte[] rateArray = BitConverter.GetBytes(Convert.ToSingle(effDisRate));
            short byteCount = 6;
            byte[] data = new byte[byteCount];
            data[0] = eDPM; // eDPM level change code.
            data[1] = 2; // Escape code.

            // As in Learn, a rate of 0 or more raises the escape code to 3 and sends the float
            // high byte first in bytes 2-5.
            if (effDisRate >= 0)
            {
                data[1] = 3; // Escape code with effect duration.
                data[2] = rateArray[3];
                data[3] = rateArray[2];
                data[4] = rateArray[1];
                data[5] = rateArray[0];
            }

            this.SendEvent(E_EID.EID_EMemMstr_learnMod, data, byteCount);
        }

        /// <summary>
        /// Run and Rewind send no payload; their V3 overloads send the level as a single byte.
        /// </summary>
        public void Run()
        {
            SendEvent(E_EID.EID_EMemMstr_Run);
        }

        public void Rewind()
        {
            SendEvent(E_EID.EID_EMemMstr_Rewind);
        }

        /// <summary>
        /// Returns a new 2-byte array with the register high byte first, e.g. 258 becomes 01 02 on
        /// a little-endian host.
        /// </summary>
        private byte[] GetSwappedBytes(short reg)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 2;
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            return data;
        }

        #endregion

        #region V3 Model + Functions

        /// <summary>
        /// Uses the V2 layout with the eDPM level added in byte 9; bytes 4-8 follow the same delay
        /// rule.
        /// </summary>
        public void AddLink(short fromReg, short toReg, float delay, byte eDPMLevel)
        {
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            byte[] delayArray = BitConverter.GetBytes(Convert.ToSingle(delay));

            short byteCount = (short)10;    //Added eDPMLevel to COM PM, needed to modify the byte count
            byte[] data = new byte[byteCount];
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];

            if (delay > 0)
            {
                data[4] = 0x01;
                data[5] = delayArray[3];
                data[6] = delayArray[2];
                data[7] = delayArray[1];
                data[8] = delayArray[0];
            }

            data[9] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_AddLink, data, byteCount);
        }

        public void RemoveLink(short reg, byte eDPMLevel)
        {
            short byteCount = 3;
            byte[] data = new byte[byteCount];
            // The swapped register fills bytes 0-1 and the level takes byte 2, giving 3 bytes in
            // all.
            byte[] swappedBytes = GetSwappedBytes(reg);
            data[0] = swappedBytes[0];
            data[1] = swappedBytes[1];
            data[2] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_RemoveLink, data, byteCount);
        }

        public void CancelSeq(byte eDPMLevel)
        {
            // The level is the whole 1-byte payload, here and in CancelEffDis, Run and Rewind.
            short byteCount = 1;
            byte[] data = new byte[byteCount];
            data[0] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_CancelSeq, data, byteCount);
        }

        public void CancelEffDis(byte eDPMLevel)
        {
            short byteCount = 1;
            byte[] data = new byte[byteCount];
            data[0] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_CancelEffDis, data, byteCount);
        }

        public void GetReg(short reg, byte eDPMLevel)
        {
            // Same 3-byte layout as RemoveLink(short, byte), under a different event ID.
            short byteCount = 3;
            byte[] data = new byte[byteCount];
            byte[] swappedBytes = GetSwappedBytes(reg);
            data[0] = swappedBytes[0];
            data[1] = swappedBytes[1];
            data[2] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Get, data, byteCount);
        }

        public void PutReg(short reg, byte eDPMLevel)
        {
            short byteCount = 3;
            byte[] data = new byte[byteCount];
            byte[] swappedBytes = GetSwappedBytes(reg);
            data[0] = swappedBytes[0];
            data[1] = swappedBytes[1];
            data[2] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Put, data, byteCount);
        }

        public void ClearReg(short fromReg, short toReg, byte eDPMLevel)
        {
            // Uses the V2 range layout with the level added in byte 4.
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            short byteCount = 5;
            byte[] data = new byte[byteCount];
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];
            data[4] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Clear, data, byteCount);
        }

        public void ClearRegSeq(short reg, byte eDPMLevel)
        {
            // A single register is sent as a range with equal ends, as in the V2 overload.
            ClearRegSeq(reg, reg, eDPMLevel);
        }

        public void ClearRegSeq(short fromReg, short toReg, byte eDPMLevel)
        {
            byte[] fromRegArray = BitConverter.GetBytes(Convert.ToInt16(fromReg));
            byte[] toRegArray = BitConverter.GetBytes(Convert.ToInt16(toReg));
            short byteCount = 5;
            byte[] data = new byte[byteCount];
            data[0] = fromRegArray[1];
            data[1] = fromRegArray[0];
            data[2] = toRegArray[1];
            data[3] = toRegArray[0];
            data[4] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_ClearSeq, data, byteCount);
        }

        public void Recall(short reg, bool isSeqOn, bool isEffDisOn, bool isAutoRun, byte eDPMLevel)
        {
            // Uses the V2 Recall layout with the level added in byte 7, for 8 bytes in all.
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 8;
            byte[] data = new byte[byteCount];

            data[4] = regArray[1];
            data[5] = regArray[0];

            int seqOn = 1;
            int effDisOn = 2;
            int autoRun = 4;
            int outputs = 0;

            if (isSeqOn) { outputs = outputs | seqOn; }
            if (isEffDisOn) { outputs = outputs | effDisOn; }
            if (isAutoRun) { outputs = outputs | autoRun; }

            byte dataByte = Convert.ToByte(outputs);
            data[6] = dataByte;
            data[7] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Recall, data, byteCount);
        }

        public void Learn(short reg, byte eDPMLevel)
        {
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            short byteCount = 8;    //Changed to 8 for command to work in COM PM
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];

            //Extra data from COM PM
            //data[2] and data[3] zero
            //data[4], data[5], and data[6] is current edit rate skipping
            //data[7] is eDPM level
            data[7] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        public void Learn(short reg, float effDisRate, byte eDPMLevel)
        {
            // Same mode byte and rate rule as Learn(short, float), with the level in byte 7.
            byte[] regArray = BitConverter.GetBytes(Convert.ToInt16(reg));
            byte[] rateArray = BitConverter.GetBytes(Convert.ToSingle(effDisRate));
            short byteCount = 8;    //Changed to 8 for command to work in COM PM
            byte[] data = new byte[byteCount];
            data[0] = regArray[1];
            data[1] = regArray[0];
            data[2] = 2;

            // Escape code with effect duration.
            if (effDisRate >= 0)
            {
                data[2] = 3;
                data[3] = rateArray[3];
                data[4] = rateArray[2];
                data[5] = rateArray[1];
                data[6] = rateArray[0];
            }

            data[7] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Learn, data, byteCount);
        }

        public void Run(byte eDPMLevel)
        {
            short byteCount = 1;
            byte[] data = new byte[byteCount];
            data[0] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Run, data, byteCount);
        }

        public void Rewind(byte eDPMLevel)
        {
            short byteCount = 1;
            byte[] data = new byte[byteCount];
            data[0] = eDPMLevel;

            this.SendEvent(E_EID.EID_EMemMstr_Rewind, data, byteCount);
        }

        public void RestoreWorkBuffer(byte eDPMLevel)
        {
            // Sends the level alone under the work-buffer restore event ID; the overload without a
            // level sends no payload.
            short byteCount = 1;
            byte[] data = new byte[byteCount];
            data[0] = eDPMLevel;

            this.SendEvent(E_EID.EID_KeyDef_RestoreWorkBuffer, data, byteCount);
        }

        public void ClearWorkBuffer(byte[] eventData, byte eDPMLevel)
        {
            // Copies the caller's bytes and appends the level, e.g. eventData {5} with level 3
            // sends {5, 3} with a count of 2; the caller's array is not changed.
            byte[] data = new byte[(eventData.Length + 1)];

            for (int i = 0; i < eventData.Length; i++)
            {
                data[i] = eventData[i];
            }

            data[eventData.Length] = eDPMLevel;

            this.SendEvent(E_EID.EID_KeyDef_ClearWorkBuffer, data, (short)data.Length);
        }
        #endregion

        #region KeyframeTimeline Members

        public IProperty ActiveCursor
        {
            // Keyframe timeline state is read the same way as the properties above, from a
            // separate block of parameter numbers.
            get { return State[(E_PID)5900]; }
        }

        public IProperty CursorPosition
        {
            get { return State[(E_PID)5902]; }
        }

        public IProperty EditCursorTime
        {
            get { return State[(E_PID)5903]; }
        }

        public IProperty TimeCursorTime
        {
            get { return State[(E_PID)5904]; }
        }

        public IProperty CurrentEffectDuration
        {
            get { return State[(E_PID)5905]; }
        }

        public IProperty KeyframeDuration
        {
            get { return State[(E_PID)5906]; }
        }

        public IProperty ConstantDuration
        {
            get { return State[(E_PID)5907]; }
        }

        public IProperty PartialKeyframe
        {
            get { return State[(E_PID)5908]; }
        }

        public IProperty ClipboardNotEmpty
        {
            get { return State[(E_PID)5909]; }
        }

        public IProperty EmemEnable
        {
            get { return State[(E_PID)5910]; }
        }

        public IProperty TimelineDelegateGroup
        {
            get { return State[(E_PID)5911]; }
        }

        public IProperty TimelineDelegate
        {
            get { return State[(E_PID)5912]; }
        }

        public IProperty IndependentRun
        {
            get { return State[(E_PID)5913]; }
        }

        public IProperty StopNextKF
        {
            get { return State[(E_PID)5914]; }
        }

        public IProperty Reverse
        {
            get { return State[(E_PID)5915]; }
        }

        public IProperty CurrentKeyframe
        {
            get { return State[(E_PID)5916]; }
        }

        public IProperty MarkHold
        {
            get { return State[(E_PID)5917]; }
        }

        public IProperty StartTime
        {
            get { return State[(E_PID)5918]; }
        }

        public IProperty KeyframeCount
        {
            get { return State[(E_PID)5919]; }
        }

        public IProperty FirstEditKeyframe
        {
            get { return State[(E_PID)5920]; }
        }

        public IProperty KfPauseState
        {
            get { return State[(E_PID)5921]; }
        }

        public IProperty KfEditEnabled
        {
            get { return State[(E_PID)5922]; }
        }

        public IProperty ForcedDurationOn
        {
            get { return State[(E_PID)5923]; }
        }

        public IProperty SnapKfEditInhibit
        {
            get { return State[(E_PID)5924]; }
        }

        public IProperty EditDelegationIsOn
        {
            get { return State[(E_PID)5925]; }
        }

        public IProperty DelegatedEffectDuration
        {
            get { return State[(E_PID)5926]; }
        }

        #endregion

        #region KeyframeTimeline Functions

        public void SetCursorTime(byte[] eventData)
        {
			byte[] byteArray = eventData;
            // Forwards the caller's array as is, with its full length as the byte count.
            short byteCount = (short)eventData.Length;
            SendEvent(E_EID.EID_KTPlay_SetCursorTime, byteArray, byteCount);
        }

        public void InsertKf(byte[] eventData)
        {
            short byteCount = 1;
            // Passes a byte count of 1 whatever the length of eventData; Clipboard does the same.
            SendEvent(E_EID.EID_KTEdit_InsertKf, eventData, byteCount);
        }

        public void ModModAll(byte[] eventData)
        {
            byte[] byteArray = eventData;

            //Byte count = 1 for EDPM 3.1 + 3 new bytes for LRD for CP.EDPM 
            short byteCount = (short)eventData.Length;
            
            SendEvent(E_EID.EID_KTEdit_lrd, byteArray, byteCount);
        }

        public void Delete()
        {
            SendEvent(E_EID.EID_KTMemSeq_Delete);
        }

        public void EffectDuration(byte[] eventData)
        {
            byte[] byteArray = eventData;
            // EffectDuration and StartTimeEvent forward payloads built by the caller at their full
            // length; the caller sets the layout.
            short byteCount = (short)eventData.Length;
            SendEvent(E_EID.EID_KTEdit_EffectDuration, byteArray, byteCount);
        }

        public void StartTimeEvent(byte[] eventData)
        {
            byte[] byteArray = eventData;
            short byteCount = (short)eventData.Length;
            SendEvent(E_EID.EID_KTEdit_SetStartTime, byteArray, byteCount);
        }

        public void Clipboard(byte[] eventData)
        {
            short byteCount = 1;
            SendEvent(E_EID.EID_KTMemSeq_Clipboard, eventData, byteCount);
        }

        public void RestoreWorkBuffer()
        {
            SendEvent(E_EID.EID_KeyDef_RestoreWorkBuffer);
        }

        public void ClearWorkBuffer(byte[] eventData)
        {
            // Sends the caller's bytes at their full length; the overload that takes a level
            // appends one byte.
            SendEvent(E_EID.EID_KeyDef_ClearWorkBuffer, eventData, (short)eventData.Length);
        }

		public void SetDefaultKeyframeToFactoryDefaults()
        {
            try
            {
                // Sends the RestoreFactoryDefaults value of E_EID_ClearWorkBuffer as a one-byte
                // payload on the ClearWorkBuffer event; if the conversion fails, it is logged and
                // nothing is sent.
                byte[] eventData = new byte[] { Convert.ToByte(E_EID_ClearWorkBuffer.RestoreFactoryDefaults) };
                SendEvent(E_EID.EID_KeyDef_ClearWorkBuffer, eventData, (short)eventData.Length);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        public void LearnDefaultKeyframe()
        {
			try
			{
				// Same one-byte ClearWorkBuffer event as SetDefaultKeyframeToFactoryDefaults, but
				// carrying LearnDelayedEffDis.
				byte[] eventData = new byte[] {Convert.ToByte(E_EID_ClearWorkBuffer.LearnDelayedEffDis)};
				SendEvent(E_EID.EID_KeyDef_ClearWorkBuffer, eventData, (short)eventData.Length);
			}
			catch (Exception ex)
			{
				LogManager.LogException(ex);
			}
        }	
        #endregion

        #region KeyframeTimeline Lists

        //EID_KTPlay_CursorPosition
        public ListKFTimeline MasterProjectedKfList
        {
            // Always returns the instance built in the constructor.
            get { return masterProjectedKfList; }
        }

        #endregion

        #endregion
    }
}
