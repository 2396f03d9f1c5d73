/*
 * Static helpers that connect application values to the CPL command interface and work with the
 * 32-bit device IDs (E_DID) that address devices on it. Typed property writes check the runtime
 * type of the value, convert it to the matching primitive, scale the percentage-like types, and
 * send it through the command object from the CPLProvider singleton. Most IDs pack a header in the
 * top byte and small fields in nibbles below it; the Get* methods read those fields back out with
 * masks and shifts. EncodeSubLevelDID takes a numeric sub-level type, picks an encoder for it, and
 * passes in a level or stage number. The remaining Encode/Decode methods are thin wrappers over
 * CPLDeviceIdEncoder.
 */
using System;
using CplClient;
using System.Diagnostics;

using Devices.CPLClientDotNet;
using CPLCommand = CplClient.CPLCommand;
using Degree = CplClient.Degree;
using Float = CplClient.Float;
using IRE = CplClient.IRE;
using Percent = CplClient.Percent;
using SPercent = CplClient.SPercent;
using SecFrame = CplClient.SecFrame;
using CsLib;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Stateless static class. Each call either reads a singleton (CPLProvider.Instance,
    /// Frame.Instance) at call time or does pure arithmetic on its arguments, so nothing is cached
    /// between calls.
    /// </summary>
    public class CPLHelper
    {
        /// <summary>
        /// Public entry point for a typed write. It uses the value's runtime type to choose the
        /// setter. A null value is ignored and sends nothing. Any exception from the conversion or
        /// the command is logged with the pid, did and value and then rethrown, so callers still
        /// see the failure.
        /// </summary>
        public static void SetProperty(E_PID pid, E_DID did, object newValue, E_Cpl2SetType setType)
        {
            try
            {
                if (newValue != null)
                {
                    // GetType gives the exact runtime type. A boxed value therefore matches only
                    // the branch for that exact type: a boxed int never reaches the short or float
                    // branches.
                    SetProperty(pid, did, newValue, newValue.GetType(), setType);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException("pid = " + pid + ", did = " + did + ", newValue = " + StringLib.AsNonNullString(newValue), ex);
                // A bare throw rethrows the original exception and keeps its stack trace after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Runs a chain of exact type comparisons. Each branch unboxes or converts the value and
        /// calls the matching typed setter on the shared command object. Any type not listed ends
        /// in InvalidCastException, which the public overload logs and rethrows.
        /// </summary>
        static void SetProperty(E_PID pid, E_DID did, object newValue, Type type, E_Cpl2SetType setType)
        {
            // Fetched on every call, not cached, so each write goes through whatever command
            // object the provider holds at that moment.
            CPLCommand pCpl2Command = CPLProvider.Instance.Command;

            if (type == typeof(float))
            {
                float value = (float)newValue;
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(Float))
            {
                // Float is unboxed to its own type first and then converted to a primitive float.
                // Casting the object straight to float would fail, because unboxing needs the
                // exact boxed type.
                float value = (float)((Float)newValue);
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(short))
            {
                short value = (short)newValue;
                pCpl2Command.SetInt16(pid, did, setType, value);
            }
            else if (type == typeof(int))
            {
                int value = (int)newValue;
                pCpl2Command.SetInt32(pid, did, setType, value);
            }
            else if (type == typeof(ushort))
            {
                ushort value = (ushort)newValue;
                pCpl2Command.SetUInt16(pid, did, setType, value);
            }
            else if (type == typeof(uint))
            {
                uint value = (uint)newValue;
                pCpl2Command.SetUInt32(pid, did, setType, value);
            }
            else if (type == typeof(bool))
            {
                bool value = (bool)newValue;
                pCpl2Command.SetBool(pid, did, setType, value);
            }
            else if (type == typeof(string))
            {
                // Strings are reference types, so "as" gives the same instance. Null never reaches
                // this point because the public overload filters it out.
                string value = newValue as string;
                pCpl2Command.SetpChar(pid, did, setType, value);
                value = null;
            }
            else if (type == typeof(Percent))
            {
                // Percent is sent as a fraction. 50 becomes 0.5f after the division, so the device
                // receives values scaled down by 100.
                float value = (float)((Percent)newValue);
                value /= 100;
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(Degree))
            {
                // Degree is sent unchanged, with no division by 100, unlike Percent, IRE, SPercent
                // and SecFrame.
                float value = (float)((Degree)newValue);
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(IRE))
            {
                // IRE is also divided by 100 before sending. For example, 75 IRE is transmitted as
                // 0.75f.
                float value = (float)((IRE)newValue);
                value /= 100;
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(SPercent))
            {
                // SPercent is scaled the same way as Percent: -25 becomes -0.25f.
                float value = (float)((SPercent)newValue);
                value /= 100;
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else if (type == typeof(SecFrame))
            {
                // SecFrame is divided by 100 as well. A value of 150 is sent as 1.5f.
                float value = (float)((SecFrame)newValue);
                value /= 100;
                pCpl2Command.SetFloat(pid, did, setType, value);
            }
            else
            {
                // Reached for any type outside the list above, such as double, long or byte.
                // Callers have to convert to one of the listed types first.
                throw new InvalidCastException("CPLHelper.SetProperty - Unsupported data type!");
            }
        }

        /// <summary>
        /// Splits the two lowest nibbles of the DID. For example, 0x08000123 gives ME = 3 (bits
        /// 0-3) and Keyer = 2 (bits 4-7). The header byte is not checked.
        /// </summary>
        public static void GetKeyerID(E_DID did, out int ME, out int Keyer)
        {
            int iDID = (int)did;
            ME = iDID & 0xF;
            Keyer = (iDID & 0xF0) >> 4;
        }

        /// <summary>
        /// Same ME and Keyer fields as GetKeyerID, plus Wipe from bits 12-15. Bits 8-11 are
        /// skipped. For example, 0x00003021 gives ME 1, Keyer 2, Wipe 3.
        /// </summary>
        public static void GetKeyerWipeID(E_DID did, out int ME, out int Keyer, out int Wipe)
        {
            int iDID = (int)did;
            ME = iDID & 0xF;
            Keyer = (iDID & 0xF0) >> 4;
            Wipe = (iDID & 0xF000) >> 12;
        }

        /// <summary>
        /// Same layout as GetKeyerID, with the fields named EDPM (bits 0-3) and Channel (bits 4-7).
        /// No header check.
        /// </summary>
        public static void GetChannelID(E_DID did, out int EDPM, out int Channel)
        {
            int iDID = (int)did;
            EDPM = iDID & 0xF;
            Channel = (iDID & 0xF0) >> 4;
        }

        /// <summary>
        /// Like GetChannelID, plus Wipe from bits 12-15. Bits 8-11 are ignored.
        /// </summary>
        public static void GetChannelWipeID(E_DID did, out int EDPM, out int Channel, out int Wipe)
        {
            int iDID = (int)did;
            EDPM = iDID & 0xF;
            Channel = (iDID & 0xF0) >> 4;
            Wipe = (iDID & 0xF000) >> 12;
        }

        /// <summary>
        /// Accepts the DID only when bits 24-27 equal 4. The top nibble is masked off, so both
        /// 0x04000021 and 0x14000021 pass and give ME 1, Keyer 2. Any other value in those bits
        /// throws before the outputs are assigned.
        /// </summary>
        public static void GetBkgdID(E_DID did, out int ME, out int Keyer)
        {
            int iDID = (int)did;
            if ((iDID & 0x0F000000) != 0x04000000)
                throw new Exception("Invalid DID"); 

            ME = iDID & 0xF;
            Keyer = (iDID & 0xF0) >> 4;
        }

        /// <summary>
        /// Reads three consecutive nibbles: ME in bits 0-3, Part in bits 4-7, TransWipe in bits
        /// 8-11. For example, 0x00000321 gives 1, 2, 3. No header check.
        /// </summary>
        public static void GetPartTransWipeID(E_DID did, out int ME, out int Part, out int TransWipe)
        {
            int iDID = (int)did;
            ME = iDID & 0xF;
            Part = (iDID & 0xF0) >> 4;
            TransWipe = (iDID & 0xF00) >> 8;
        }

        /// <summary>
        /// Requires 3 in bits 24-27. This matches the IDs built by EncodeMEPartitionSubLevelID:
        /// 0x03000112 passes and gives ME 2, Partition 1.
        /// </summary>
        public static void GetPartitionID(E_DID did, out int ME, out int Partition)
        {
            int iDID = (int)did;
            if ((iDID & 0x0F000000) != 0x03000000)
                throw new Exception("Invalid DID");

            ME = iDID & 0xF;
            Partition = (iDID & 0xF0) >> 4;
        }

        /// <summary>
        /// Same header check as GetPartitionID, plus UserTrans from bits 8-11. For example,
        /// 0x03000412 gives ME 2, Partition 1, UserTrans 4.
        /// </summary>
        public static void GetUserTransID(E_DID did, out int ME, out int Partition, out int UserTrans)
        {
            int iDID = (int)did;
            if ((iDID & 0x0F000000) != 0x03000000)
                throw new Exception("Invalid DID");

            ME = iDID & 0xF;
            Partition = (iDID & 0xF0) >> 4;
            UserTrans = (iDID & 0xF00) >> 8;
        }

        /// <summary>
        /// Reads ME from bits 0-3 and Part from bits 4-7, with no header validation.
        /// </summary>
        public static void GetWipeID(E_DID did, out int ME, out int Part)
        {
            int iDID = (int)did;
            ME = iDID & 0xF;
            Part = (iDID & 0xF0) >> 4;
        }

        /// <summary>
        /// Here the whole top byte must be 0x5F, not just bits 24-27. For a passing DID, Node is
        /// the low nibble: 0x5F000007 gives Node 7.
        /// </summary>
        public static void GetSystemNodeID(E_DID did, out int Node)
        {
            int iDID = (int)did;
            if ((iDID & 0xFF000000) != 0x5F000000)
                throw new Exception("Invalid DID");

            Node = iDID & 0xF;
        }

        /// <summary>
        /// Packs a header byte into bits 24-31 and four fields at bits 12, 8, 4 and 0, using OR.
        /// Bits 16-23 stay zero. For example, DIDEncoder(0x03, 0, 0, 1, 2) = 0x03000012. Fields are
        /// not masked, so a value wider than four bits spills into the next field. A header of 0x80
        /// or more sets the sign bit of the int.
        /// </summary>
        public static E_DID DIDEncoder(int DIDHeader, int D, int C, int B, int A)
        {
            int iDID = DIDHeader << 24;
            iDID |= D << 12;
            iDID |= C << 8;
            iDID |= B << 4;
            iDID |= A;
        
            return(E_DID)iDID;
        }

        /// <summary>
        /// Shifts each field down but masks with 0xFF rather than 0xF, so every output also picks
        /// up the nibble above it. For example, 0x05001234 gives D = 0x01, C = 0x12, B = 0x23, A =
        /// 0x34. To get the single nibbles that DIDEncoder wrote, callers must mask each output
        /// with 0xF.
        /// </summary>
        public static void DIDDecoder(E_DID did, out int D, out int C, out int B, out int A)
        {
            D = ((int)did >> 12) & 0xff;
            C = ((int)did >> 8) & 0xff;
            B = ((int)did >> 4) & 0xff;
            A = ((int)did) & 0xff;
        }

        /// <summary>
        /// Returns a short label for the runtime type of the value, checking the same type list
        /// that SetProperty supports. Note that float is labelled "Single" while Float is labelled
        /// "Float". Types not in the list get "Unrecognized data type".
        /// </summary>
        public static string GetPropertyType(object inData)
        {
            string typeString = string.Empty;
            try
            {
                // A null inData throws here. The catch logs it and the method returns the initial
                // empty string, so an empty result means the type could not be read.
                Type inputType = inData.GetType();
                if (inputType == typeof(float))
                {
                    typeString = "Single";
                }
                else if (inputType == typeof(Float))
                {
                    typeString = "Float";
                }
                else if (inputType == typeof(short))
                {
                    typeString = "Int16";
                }
                else if (inputType == typeof(int))
                {
                    typeString = "Int32";
                }
                else if (inputType == typeof(ushort))
                {
                    typeString = "UInt16";
                }
                else if (inputType == typeof(uint))
                {
                    typeString = "UInt32";
                }
                else if (inputType == typeof(bool))
                {
                    typeString = "Bool";
                }
                else if (inputType == typeof(string))
                {
                    typeString = "String";
                }
                else if (inputType == typeof(Percent))
                {
                    typeString = "Percent";
                }
                else if (inputType == typeof(Degree))
                {
                    typeString = "Degree";
                }
                else if (inputType == typeof(IRE))
                {
                    typeString = "IRE";
                }
                else if (inputType == typeof(SPercent))
                {
                    typeString = "SPercent";
                }
                else if (inputType == typeof(SecFrame))
                {
                    typeString = "SecFrame";
                }
                else
                {
                    typeString = "Unrecognized data type";
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException("inData is " + StringLib.AsNonNullString(inData), ex);
            }
            return typeString;
        }

        /// <summary>
        /// Converts the enum member to its numeric value as a decimal string. For example, a member
        /// with value 42 returns "42". If the conversion throws, the error is logged and an empty
        /// string is returned, so callers must treat empty as failure.
        /// </summary>
        public static string GetPID(E_PID inPID)
        {
            string pid = string.Empty;
            try
            {
                pid = Convert.ToInt32(inPID).ToString();

            }
            catch (Exception ex)
            {
                LogManager.LogException("inPID = " + inPID, ex);
            }
            return pid;
        }

        /// <summary>
        /// Moves the top byte of a DID down into bits 16-23 and keeps the low 16 bits. This works
        /// only when bits 16-23 start out empty. For example, 0x03000012 folds to 0x00030012.
        /// </summary>
        public static int foldSuiteProfileDevice(int nMEPartitionDID)
        {
            // the third byte of the DID should be unused for the suite profile partition
            // if something exists in that location then we cannot convert
            if ((nMEPartitionDID & 0x00FF0000) == 0) 
            {
                // shift by 24 to the right, keeping only the top byte
                int byte0_temp = nMEPartitionDID / 0x01000000;

                // anding it keeps only the lower two bytes
                int byte3_temp = nMEPartitionDID & 0x0000FFFF;

                // shift byte0_temp by 16 to the left and add the lower two bytes
                int dwID = ((byte0_temp) << 16) + byte3_temp;
                // The folded ID can be told apart from the 0 failure result only because the
                // input's header byte or low word is non-zero.
                return dwID;
            }
            else
            {
                // A non-empty third byte cannot be folded. The method traces an error and returns
                // 0, so callers must check for 0.
                System.Diagnostics.Trace.WriteLine("Unable to fold " + nMEPartitionDID + " into SuiteProfileDevice ID", "ERROR");
                return 0;
            }

        }
        /// <summary>
        /// Converts the numeric sub-level type into E_EMemSubLevelType and sends it to one encoder.
        /// The second argument acts as a memory level for stored items and as the ME/stage value
        /// (0, 1, 2, 3, 4 or 10) for the staged groups. Types not handled, including values that
        /// are not defined in the enum, leave the result at 0.
        /// </summary>
        public static E_DID EncodeSubLevelDID(int subLevelID, int subLevelType)
        {
            E_DID refDID = (E_DID)0;
            // Parsing the decimal text of a number always succeeds for Enum.Parse, even when the
            // value is not a defined member. Such values fall through every case and return DID 0.
            E_EMemSubLevelType eSubLevelType = (E_EMemSubLevelType)Enum.Parse(typeof(E_EMemSubLevelType), subLevelType.ToString());

            switch (eSubLevelType)
            {
                // Stored items such as aux, GPIO, PBUS, stores, external devices, backgrounds and
                // DVE are encoded at memory level 1 from the sub-level ID.
                case E_EMemSubLevelType.SL_AUX_VVK:
                    refDID = EncodeAuxVVKID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_GPIO_OUTPUT:
                    refDID = EncodeGPIOutputID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_PBUS_OUTPUT:
                    refDID = EncodePBUSOutputID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_STORE_OUTPUTS:
                    refDID = refDID = EncodeStillOutputID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_EXTDEVICE:
                    refDID = EncodeExtDevID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_BKGD:
                    refDID = EncodeBkgdGenID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_DVE:
                    refDID = EncodeDVEID(subLevelID, 1);
                    break;
                // Macro, recall-memory and cue IDs depend only on the level, so subLevelID does
                // not affect them. Match and set definitions still use it.
                case E_EMemSubLevelType.RM_MACRO:
                    refDID = EncodeMacroDID(1);
                    break;
                case E_EMemSubLevelType.RM_RECALL_MEMORY:
                    refDID = EncodeRMemDID(1);
                    break;
                case E_EMemSubLevelType.RM_MATCH_DEFINITION:
                    refDID = EncodeMatchDefID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.RM_SET_DEFINITION:
                    refDID = EncodeSetDefID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.RM_CUE:
                    refDID = EncodeCueDID(1);
                    break;
                ///// OnAir SubLevels Go Here ////

                case E_EMemSubLevelType.SL_ME_ONAIR:
                    // The OnAir group passes 0 as the ME/stage value. The ME sub-level takes only
                    // that value, so subLevelID plays no part in its ID.
                    refDID = EncodeMESubLevelID(0);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_ONAIR:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_ONAIR:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_ONAIR:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_WIPE_ONAIR:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_KEYER_ONAIR:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_ONAIR:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID,0);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_ONAIR:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_MATTE_ONAIR:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_ONAIR:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_ONAIR:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 0);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_KEYER_ONAIR:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 0);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_BKGD_ONAIR:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 0);
                    break;

                ///// Preview SubLevels Go Here ////

                case E_EMemSubLevelType.SL_ME_PVW:
                    // The Preview group repeats the OnAir mapping with stage value 1. For example,
                    // SL_MEPARTITION_PVW with subLevelID 1 becomes 0x03000111.
                    refDID = EncodeMESubLevelID(1);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_PVW:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_PVW:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_PVW:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_WIPE_PVW:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_KEYER_PVW:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_PVW:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_PVW:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_MATTE_PVW:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 1);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_PVW:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 1);
                    break;

                case E_EMemSubLevelType.SL_BKGD_BUS_PVW:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 1);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_KEYER_PVW:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_BKGD_PVW:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 1);
                    break;

                ///// Program SubLevels Go Here ////

                case E_EMemSubLevelType.SL_ME_PROGRAM:
                    // The Program group uses stage value 2. The partition ID for subLevelID 1
                    // becomes 0x03000112.
                    refDID = EncodeMESubLevelID(2);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_PROGRAM:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_PROGRAM:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_PROGRAM:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_WIPE_PROGRAM:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_KEYER_PROGRAM:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_PROGRAM:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_PROGRAM:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_MATTE_PROGRAM:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PROGRAM:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 2);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_PROGRAM:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 2);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_KEYER_PROGRAM:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 2);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_BKGD_PROGRAM:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 2);
                    break;

                ///// Timed Go Here ////

                case E_EMemSubLevelType.SL_ME_TIMED:
                    // The Timed group uses stage value 3, placed in the lowest nibble of the
                    // directly computed IDs.
                    refDID = EncodeMESubLevelID(3);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_TIMED:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_TIMED:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_TIMED:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_WIPE_TIMED:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_KEYER_TIMED:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_TIMED:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_TIMED:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_MATTE_TIMED:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_TIMED:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 3);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_TIMED:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 3);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_BKGD_TIMED:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 3);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_KEYER_TIMED:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 3);
                    break;


                ///// Live Go Here ////

                case E_EMemSubLevelType.SL_ME_LIVE:
                    // The Live group uses stage value 4.
                    refDID = EncodeMESubLevelID(4);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_LIVE:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_LIVE:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_LIVE:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_WIPE_LIVE:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_KEYER_LIVE:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_LIVE:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_LIVE:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_MATTE_LIVE:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_LIVE:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 4);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_LIVE:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 4);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_KEYER_LIVE:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 4);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_BKGD_LIVE:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 4);
                    break;



                ///// Future SubLevels Go Here ////

                case E_EMemSubLevelType.SL_ME_FUTURE:
                    // The Future group uses stage value 10, which appears as 0xA in the lowest
                    // nibble. For example, the ME sub-level becomes 0x0200001A.
                    refDID = EncodeMESubLevelID(10);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_PAIR_FUTURE:
                    refDID = EncodeBkgdBusPairSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_MEPARTITION_FUTURE:
                    refDID = EncodeMEPartitionSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_TRANSITION_FUTURE:
                    refDID = EncodeTransitionSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_KEYER_FUTURE:
                    refDID = EncodeMEKeyerSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_KEYWIPE_FUTURE:
                    refDID = EncodeKeyWipeSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_PATTERN_FUTURE:
                    refDID = EncodeiDPMSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_WIPE_FUTURE:
                    refDID = EncodeMEWipeSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_EXLEVEL_FUTURE:
                    // The ExLevel encoder is reached only from the Future group.
                    refDID = EncodeExLevelSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_MATTE_FUTURE:
                    refDID = EncodeDualKeyWipeSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_BKGD_BUS_FUTURE:
                    refDID = EncodeBkgdBusSubLevelID(subLevelID, 10);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_GLOBAL_FUTURE:
                    refDID = EncodeGlobelResizerSubLevelID(subLevelID, 10);
                    break;

                case E_EMemSubLevelType.SL_RESIZER_BKGD_FUTURE:
                    refDID = EncodeBkgdResizerSubLevelID(subLevelID, 10);
                    break;
                case E_EMemSubLevelType.SL_RESIZER_KEYER_FUTURE:
                    refDID = EncodeKeyerResizerSubLevelID(subLevelID, 10);
                    break;


                // Bus linker and camera select are encoded at memory level 1.
                case E_EMemSubLevelType.SL_BUS_LINKER:
                    refDID = EncodeBusLinkID(subLevelID, 1);
                    break;
                case E_EMemSubLevelType.SL_CameraSelect:
                    refDID = EncodeCameraSrcID(subLevelID, 1);
                    break;


                // These types are accepted, but they produce no DID and leave the result at 0, the
                // same as an unknown type.
                case E_EMemSubLevelType.SL_REF_STORE:
                case E_EMemSubLevelType.SL_KEYER_GLOBAL:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_ONAIR:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_PVW:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_PROGRAM:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_TIMED:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_LIVE:
                case E_EMemSubLevelType.SL_EXTERNAL_DEVICE_FUTURE:


                    break;
            }
            return refDID;
        }

        /// <summary>
        /// Header 0x18, level times 0x100, plus the raw sub-level ID. For level 1 and sub-level 5
        /// this gives 0x18000105. It uses addition, so a sub-level of 0x100 or more carries into
        /// the level bits.
        /// </summary>
        static E_DID EncodeAuxVVKID(int subLevelID, int eMemLevel)
        {
            E_DID refDID = (E_DID)(0x18000000 + eMemLevel * 0x100 + subLevelID);
            return refDID;
        }

        /// <summary>
        /// Same arithmetic as EncodeAuxVVKID but under header 0x3D. Level 1 with sub-level 5 gives
        /// 0x3D000105.
        /// </summary>
        static E_DID EncodeGPIOutputID(int subLevelID, int eMemLevel)
        {
            E_DID refDID = (E_DID)(0x3D000000 + subLevelID + eMemLevel * 0x100);
            return refDID;
        }

        static E_DID EncodePBUSOutputID(int subLevelID, int eMemLevel)
        {
            // The sub-level ID is cast straight to a PBUS number and encoded at EMEMLEVEL1,
            // whatever level the caller passed.
            E_DID refDID = (E_DID)Devices.CPLClientDotNet.CPLDeviceIdEncoder.Encode((ePBus2NumberType)subLevelID, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        static E_DID EncodeStillOutputID(int subLevelID, int eMemLevel)
        {
            // Store channel numbering starts at one above the sub-level ID, so sub-level 0 maps to
            // the channel whose value is 1. The frame output type is fixed.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eImageStoreChannelType)subLevelID + 1, eImageStoreOutputType.FrameOutput, (eEMemLevel)eMemLevel);
            return refDID;
        }

        static E_DID EncodeExtDevID(int subLevelID, int eMemLevel)
        {
            // Like the store encoder, the instance ID is subLevelID + 1 under the GraphicSources
            // machine type.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode(eSrcMachineObjectType.GraphicSources, (InstanceIDType)(subLevelID + 1), (eEMemLevel)eMemLevel);
            return refDID;
        }

        static E_DID EncodeBkgdGenID(int subLevelID, int eMemLevel)
        {
            // Level occupies bits 4-7 and the sub-level occupies bits 0-3. Sub-level 2 at level 1
            // gives 0x13000012.
            E_DID refDID = (E_DID)(0x13000000 + subLevelID + eMemLevel * 0x10);
            return refDID;
        }

        static E_DID EncodeDVEID(int subLevelID, int eMemLevel)
        {
            // Same layout as EncodeBkgdGenID under header 0x3F. Sub-level 2 at level 1 gives
            // 0x3F000012.
            E_DID refDID = (E_DID)(0x3F000000 + subLevelID + eMemLevel * 0x10);
            return refDID;
        }

        static E_DID EncodeMacroDID(int eMemLevel)
        {
            // Level is placed at bit 12. Level 1 gives 0x77001000.
            E_DID refDID = (E_DID)(0x77000000 + eMemLevel * 0x1000);
            return refDID;
        }
        static E_DID EncodeRMemDID(int eMemLevel)
        {
            // Converts the integer level to eEMemLevel by parsing its decimal text, then builds
            // the router-suite DID at that level.
            E_DID refDID = EncodeDIDRouterSuite((Devices.CPLClientDotNet.eEMemLevel)Enum.Parse(typeof(Devices.CPLClientDotNet.eEMemLevel), eMemLevel.ToString()));
            return refDID;
        }

        static E_DID EncodeMatchDefID(int subLevelID, int eMemLevel)
        {
            E_DID refDID = (E_DID)0;
            // The match-definition ID is produced only when the global surface reports the
            // Production suite. In any other suite it returns 0, the same as an unhandled
            // sub-level.
            if (Convert.ToInt32(Frame.Instance.Surface_Global.WhatSuiteAmI.Property) == (int)E_SuiteIDType.Production)
            {
                refDID = (E_DID)(0x9F000000 + subLevelID + eMemLevel * 0x10);
            }
            return refDID;
        }

        static E_DID EncodeSetDefID(int subLevelID, int eMemLevel)
        {
            E_DID refDID = (E_DID)0;
            // Level in bits 4-7 and sub-level in bits 0-3 under header 0xA0. Sub-level 3 at level
            // 1 gives 0xA0000013.
            refDID = (E_DID)(0xA0000000 + subLevelID + eMemLevel * 0x10);
            return refDID;
        }

        static E_DID EncodePartBoundaryID(int subLevelID, int eMemLevel)
        {
            // Level times 0x10 plus the sub-level under header 0x84. Sub-level 3 at level 1 gives
            // 0x84000013.
            E_DID refDID = (E_DID)(0x84000000 + subLevelID + eMemLevel * 0x10);
            return refDID;
        }

        static E_DID EncodeMESubLevelID(int ME)
        {
            // Header 0x02, with a fixed 1 in bits 4-7 and the ME value in bits 0-3. ME 2 gives
            // 0x02000012.
            E_DID refDID = (E_DID)(0x2000010 + ME);
            return refDID;
        }

        static E_DID EncodeMEPartitionSubLevelID(int subLevelID, int ME)
        {
            // Header 0x03, a fixed 1 in bits 8-11, sub-level in bits 4-7, ME in bits 0-3. This is
            // the layout GetPartitionID checks and reads back.
            E_DID refDID = (E_DID)(0x3000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        static E_DID EncodeMEWipeSubLevelID(int subLevelID, int ME)
        {
            // Same field layout as the partition encoder under header 0x6D. Sub-level 1 with ME 2
            // gives 0x6D000112.
            E_DID refDID = (E_DID)(0x6D000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        static E_DID EncodeMEKeyerSubLevelID(int subLevelID, int ME)
        {
            // Same layout under header 0x08. Sub-level 2 with ME 1 gives 0x08000121, which
            // GetKeyerID reads back as ME 1, Keyer 2.
            E_DID refDID = (E_DID)(0x8000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        public static E_DID EncodeDualKeyWipeSubLevelID(int subLevelID, int ME)
        {
            // The ME value and sub-level ID are cast into the encoder's ME and keyer types. Dual1
            // and EMEMLEVEL1 are fixed. The bit layout is decided by CPLDeviceIdEncoder.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (KeyerIDType)subLevelID, eDualKeyWipeID.Dual1, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        public static E_DID EncodeGlobelResizerSubLevelID(int subLevelID, int ME)
        {
            // The sub-level ID is used as a partition type, with the global resizer kind at
            // EMEMLEVEL1.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (eMEPartitionType)subLevelID, eResizerType.GlobalResizer, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        public static E_DID EncodeKeyerResizerSubLevelID(int subLevelID, int ME)
        {
            // The sub-level ID is used as a keyer ID, with the keyer resizer kind at EMEMLEVEL1.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (KeyerIDType)subLevelID, eResizerType.KeyerResizer, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        public static E_DID EncodeBkgdResizerSubLevelID(int subLevelID, int ME)
        {
            // The sub-level ID is used as a background ID, with the background resizer kind at
            // EMEMLEVEL1.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (BkgdIDType)subLevelID, eResizerType.BkgdResizer, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        static E_DID EncodeBkgdBusPairSubLevelID(int subLevelID, int ME)
        {
            // The sub-level ID is cast to a background bus pair ID and encoded with the ME at
            // EMEMLEVEL1.
            E_DID refDID = (E_DID)CPLDeviceIdEncoder.Encode((eLogicalMEId)ME, (BkgdBusPairIDType)subLevelID, eEMemLevel.EMEMLEVEL1);
            return refDID;
        }

        static E_DID EncodeBkgdBusSubLevelID(int subLevelID, int ME)
        {
            // Same nibble layout as the partition encoder under header 0x6B. Sub-level 1 with ME 4
            // gives 0x6B000114.
            E_DID refDID = (E_DID)(0x6B000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        public static E_DID EncodeiDPMSubLevelID(int subLevelID, int ME)
        {
            // Header 0x90 with the same layout. Sub-level 1 with ME 10 gives 0x9000011A.
            E_DID refDID = (E_DID)(0x90000100 + subLevelID * 0x10 + ME);
            return refDID;
        }


        static E_DID EncodeTransitionSubLevelID(int subLevelID, int ME)
        {
            // Header 0x91 with the same layout. Sub-level 0 with ME 2 gives 0x91000102.
            E_DID refDID = (E_DID)(0x91000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        public static E_DID EncodeKeyWipeSubLevelID(int subLevelID, int ME)
        {
            // Header 0x92 with the same layout. Sub-level 3 with ME 1 gives 0x92000131.
            E_DID refDID = (E_DID)(0x92000100 + subLevelID * 0x10 + ME);
            return refDID;
        }

        public static E_DID EncodeExLevelSubLevelID(int subLevelID, int ME)
        {
            // This one puts the sub-level in bits 8-15 and a fixed 1 in bits 4-7. Sub-level 2 with
            // ME 10 gives 0x9B00021A.
            E_DID refDID = (E_DID)(0x9B000000 + subLevelID * 0x100 + 0x10 + ME);
            return refDID;
        }

        static E_DID EncodeBusLinkID(int subLevelID, int eMemLevel)
        {
            // Level times 0x100 plus the sub-level under header 0x9A. Sub-level 4 at level 1 gives
            // 0x9A000104.
            E_DID refDID = (E_DID)(0x9A000000 + eMemLevel * 0x100 + subLevelID);
            return refDID;
        }

        static E_DID EncodeCameraSrcID(int subLevelID, int eMemLevel)
        {
            // Only the level enters the ID, at bits 4-7. Level 1 gives 0x9D000010.
            E_DID refDID = (E_DID)(0x9D000000 + eMemLevel * 0x10);
            return refDID;
        }
        static E_DID EncodeCueDID(int eMemLevel)
        {
            // The level is added to the low bits. Level 1 gives 0x8E000001.
            E_DID refDID = (E_DID)(0x8E000000 + eMemLevel);
            return refDID;
        }

        public static E_DID EncodeSubLevelEnableDID(int subLevelID, int subLevelType)
        {
            // Header 0x84 with 6 in bits 16-23, the type byte in bits 8-15, a 7-bit ID in bits
            // 1-7, and bit 0 always set. ID 3 with type 5 gives 0x84060507.
            E_DID refDID = (E_DID)(0x84000000 + LeftShift(6, 16) + LeftShift(subLevelType & 0xFF, 8) + LeftShift(subLevelID & 0x7F, 1) + 1);
            return refDID;
        }
        public static E_DID EncodeDefineEmenDID(int subLevelID, int subLevelType, int eMemLevel)
        {
            // Header 0x85 with a 6-bit level in bits 16-21, the type byte in bits 8-15, a 7-bit ID
            // in bits 1-7, and bit 0 set. Level 2, type 5, ID 3 gives 0x85020507.
            E_DID refDID = (E_DID)(0x85000000 + LeftShift(eMemLevel & 0x3F, 16) + LeftShift(subLevelType & 0xFF, 8) + LeftShift(subLevelID & 0x7F, 1) + 1);
            return refDID;
        }

        static int LeftShift(int nValue, int nBits)
        {
            // Multiplies by a power of two computed in floating point. For the masked inputs and
            // shifts of 16 or less used here the result is exact. For example, LeftShift(5, 8) =
            // 1280.
            return nValue * ((int)Math.Pow(2.0, nBits));
        }


        public static void GetMEID(E_DID did, out int ME)
        {
            int iDID = (int)did;
            // Low nibble only. For example, 0x08000123 gives ME 3.
            ME = iDID & 0xF;
        }

        public static void GetBusID(E_DID did, out int ID)
        {
            int iDID = (int)did;
            // Whole low byte. For example, 0x3D000105 gives ID 5.
            ID = iDID & 0xFF;
        }

        public static UInt16 GetExternalDeviceID(E_DID did)
        {
            int iDID = (int)did;
            // Bits 4-11 as an unsigned 16-bit value. For example, 0x000012A0 gives 0x2A.
            return (UInt16)((iDID & 0xFF0) >> 4);
        }
        public static int GetExtDevID(E_DID did)
        {
            int iDID = (int)did;
            // Same bits 4-11 as GetExternalDeviceID, returned as int.
            return (iDID & 0xFF0) >> 4;
        }

        public static E_EMemLevels GetEmemLevel(E_DID did)
        {
            int iDID = (int)did;
            // Reads bits 4-11 as the level. For example, 0x00000120 gives 0x12 = 18.
            int iLevel = (iDID & 0xFF0) >> 4;
            // Enum.ToObject does not validate, so a number with no defined member still comes back
            // as an E_EMemLevels value.
            return (E_EMemLevels)Enum.ToObject(typeof(E_EMemLevels), iLevel);
        }

        /// <summary>
        /// Reverses the bytes from startPosition to endPosition in place, both ends included. For
        /// example, {1,2,3,4} with 0 and 3 becomes {4,3,2,1}.
        /// </summary>
        public static void SwapByteOrder(ref Byte[] data, int startPosition, int endPosition)
        {
            try
            {
                int iStart = startPosition;
                int iEnd = endPosition;
                // The do-while makes one swap before testing. Equal indices swap a byte with
                // itself, and start greater than end still swaps those two bytes once.
                do
                {
                    byte tmp = data[iStart];
                    data[iStart] = data[iEnd];
                    data[iEnd] = tmp;
                    ++iStart;
                    --iEnd;
                } while (iStart < iEnd);
            }
            catch(Exception ex)
            {
                // Bad indices or a null array are logged, not thrown. Swaps made before the
                // failure stay in the array, so the caller cannot tell a partial reverse from a
                // full one.
                LogManager.LogException("startPositiion = " + startPosition + ", endPositioin = " + endPosition, ex);
            }
        }

        //To set the default property for a PID
        public static void SetDefaultProperty(Type type, E_PID _pid, E_DID _did)
        {
            // Sends a zero value of the matching primitive with E_Cpl2SetType.Default: 0, 0f,
            // false or an empty string. The type list is the same as in SetProperty. Unlike the
            // public SetProperty, exceptions are not logged here.
            CPLCommand pCpl2Command = CPLProvider.Instance.Command;

            if (type == typeof(float))
            {
                float value = 0f;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(Float))
            {
                float value = 0f;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(short))
            {
                short value = 0;
                pCpl2Command.SetInt16(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(int))
            {
                int value = 0;
                pCpl2Command.SetInt32(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(ushort))
            {
                ushort value = 0;
                pCpl2Command.SetUInt16(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(uint))
            {
                uint value = 0;
                pCpl2Command.SetUInt32(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(bool))
            {
                bool value = false;
                pCpl2Command.SetBool(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(string))
            {
                string value = string.Empty;
                pCpl2Command.SetpChar(_pid, _did, E_Cpl2SetType.Default, value);
                value = null;
            }
            else if (type == typeof(Percent))
            {
                // Percent, Degree, IRE, SPercent and SecFrame all send 0f. No scaling is needed
                // because zero divided by 100 is still zero.
                float value = 0;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(Degree))
            {
                float value = 0;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(IRE))
            {
                float value = 0;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(SPercent))
            {
                float value = 0;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else if (type == typeof(SecFrame))
            {
                float value = 0;
                pCpl2Command.SetFloat(_pid, _did, E_Cpl2SetType.Default, value);
            }
            else
            {
                // Types outside the supported list throw straight to the caller.
                throw new InvalidCastException("CPLHelper.SetDefaultProperty - Unsupported data type!");
            }

        }

        /// <summary>
        /// Each EncodeDID* method passes fixed or given enum selectors to CPLDeviceIdEncoder.Encode
        /// and casts the numeric result to E_DID. The bit layout comes entirely from that encoder.
        /// </summary>
        public static E_DID EncodeDIDSystemConfigSuite(SuiteIDType suiteID)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eSystemConfig.SuiteID, suiteID);
            return did;
        }

        public static E_DID EncodeDIDImageStore()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eImageManager.ImageStore);
            return did;
        }

        public static E_DID EncodeDIDImageStorePhysical()
        {
            // The physical, logical and map variants all use store channel 1 and differ only in
            // the store type.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eImageStoreChannelType.StoreChannel1, eImageStoreType.PhysicalSource);
            return did;
        }

        public static E_DID EncodeDIDImageStoreLogical()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eImageStoreChannelType.StoreChannel1, eImageStoreType.LogicalStore);
            return did;
        }

        public static E_DID EncodeDIDImageStoreKayenneMap()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eImageStoreChannelType.StoreChannel1, eImageStoreType.KayenneMap);
            return did;
        }

        public static E_DID EncodeDIDMachineID()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eMachineControlObjectType.MachineControlID);
            return did;
        }

        public static E_DID EncodeDIDSuitePreference()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eSuitePref.FullPrefSuite);
            return did;
        }

        public static E_DID EncodeDIDGPIOutputMap()
        {
            // Both GPI map IDs are anchored on output Out1.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eGpiOutputDeviceType.GpiOutputMap, eGPIOutType.Out1);
            return did;
        }

        public static E_DID EncodeDIDGPIOutputPhysicalManager()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eGpiOutputDeviceType.GpoPhysicalManager, eGPIOutType.Out1);
            return did;
        }

        public static E_DID EncodeDIDRouterSource()
        {
            // Builds exactly the same call as EncodeDIDRouter, so the two return equal DIDs.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eRouterIDType.RouterHandle, eEMemLevel.IProcessed);
            return did;
        }

        public static E_DID EncodeDIDME(eLogicalMEId meId)
        {
            // For an ME as a whole, the Frame field option and the MEPartition type are fixed at
            // the IProcessed level.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(meId, eEMemLevel.IProcessed, eFieldPresent.Frame, eMEPartitionType.MEPartition);
            return did;
        }

        public static E_DID EncodeDIDMEPartition(eLogicalMEId meId, eMEPartitionType partitionType)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(meId, partitionType, eEMemLevel.IProcessed);
            return did;
        }

        public static E_DID EncodeDIDGPIOuputLogical(eGPIOutType gpiOutputType)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eGpiOutputDeviceType.GpiOutputLogical, gpiOutputType);
            return did;
        }

        public static E_DID EncodeDIDGPIOuputPhysical(eGPIOutType gpiOutputType)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eGpiOutputDeviceType.GpoPhysical, gpiOutputType);
            return did;
        }

        public static E_DID EncodeDIDPhysicalME()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(ePhysicalMEId.None);
            return did;
        }

        public static E_DID EncodeDIDLogicalMachineID()
        {
            // Instance 0 under GraphicSources. By comparison, EncodeExtDevID offsets the instance
            // by one.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eSrcMachineObjectType.GraphicSources, (InstanceIDType)0, eEMemLevel.IProcessed);
            return did;
        }

        public static E_DID EncodeDIDRouter()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eRouterIDType.RouterHandle, eEMemLevel.IProcessed);
            return did;
        }

        public static E_DID EncodeDIDRouterSuite(eEMemLevel ememLevel)
        {
            // The suite is always ProductionSuite. Only the level changes, and EncodeRMemDID feeds
            // it.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eRouterIDType.RouterHandle, SuiteIDType.ProductionSuite, ememLevel);
            return did;
        }

        public static E_DID EncodeDIDSurface()
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eCtrlSurface.CtrlSurface);
            return did;
        }

        public static E_DID EncodeDIDTally()
        {
            // The tally calculator is encoded with a fixed second argument of 0.
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(eTallyCalcID.TallyCalculator, 0);
            return did;
        }

        public static E_DID EncodeDIDProtocol(ProtocolType protocolType)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(protocolType, 0);
            return did;
        }

        public static E_DID EncodeDIDGPIOut(eGPIOutType gpiOutputType)
        {
            // This takes two steps. It first encodes the GPI output at IProcessed, then reads that
            // number as a SystemConfigDeviceIDType and encodes it again as a system config device.
            uint nDID = CPLDeviceIdEncoder.Encode(gpiOutputType, eEMemLevel.IProcessed);
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode((SystemConfigDeviceIDType)Enum.ToObject(typeof(SystemConfigDeviceIDType), nDID));
            return did;
        }

        public static E_DID EncodeDIDEthernetTally(eEthernetTallyID ethernetTallyID)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(ethernetTallyID);
            return did;
        }

        public static E_DID EncodeDIDPBusDevice(ePBus2NumberType pbusIndex)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(pbusIndex, eEMemLevel.IProcessed);
            return did;
        }

        public static E_DID EncodeDIDMachineSuitePreference(eSuitePref suitePref, eMachineControlObjectType machineObjectType)
        {
            E_DID did = (E_DID)CPLDeviceIdEncoder.Encode(suitePref, machineObjectType);
            return did;
        }

        /// <summary>
        /// Decodes the DID as a GPI output plus memory level and returns both as ints through the
        /// ref parameters.
        /// </summary>
        public static void DecodeDIDGPIOut(int did, ref int gpiOutputID, ref int ememLevel)
        {
            SystemConfigDeviceIDType systemConfigDeviceType = (SystemConfigDeviceIDType)Enum.ToObject(typeof(SystemConfigDeviceIDType), 0);
            CPLDeviceIdEncoder.Decode((uint)did, ref systemConfigDeviceType);

            // The locals are seeded because Decode takes them by ref. If the decoder leaves a
            // value unassigned, the seed (Out1, IProcessed) is what the caller receives.
            eGPIOutType gpio = eGPIOutType.Out1;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref gpio, ref ememLvl);

            gpiOutputID = (int)gpio;
            ememLevel = (int)ememLvl;
        }

        public static void DecodeDIDGPIOuputType(int did, ref int gpiOutputDevType, ref int gpiOutputID)
        {
            // The seeds are GpoPhysical and Out1. The decoder fills in the device type and output
            // number, which are then returned as ints.
            eGpiOutputDeviceType devType = eGpiOutputDeviceType.GpoPhysical;
            eGPIOutType gpio = eGPIOutType.Out1;
            CPLDeviceIdEncoder.Decode((uint)did, ref devType, ref gpio);

            gpiOutputDevType = (int)devType;
            gpiOutputID = (int)gpio;
        }

        public static void DecodeDIDMEKeyer(int did, ref int meID, ref int keyerID, ref int ememLevel)
        {
            // Seeded with None, Key1 and IProcessed before the by-ref decode. The decoded ME,
            // keyer and level are copied out as ints.
            eLogicalMEId me = eLogicalMEId.None;
            KeyerIDType key = KeyerIDType.Key1;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref me, ref key, ref ememLvl);

            meID = (int)me;
            keyerID = (int)key;
            ememLevel = (int)ememLvl;
        }

        public static void DecodeDIDMEBkgd(int did, ref int meID, ref int bkgdID, ref int ememLevel)
        {
            // Same pattern as the keyer decoder, with PrimaryBackground as the seed for the
            // background ID.
            eLogicalMEId me = eLogicalMEId.None;
            BkgdIDType bkgd = BkgdIDType.PrimaryBackground;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref me, ref bkgd, ref ememLvl);

            meID = (int)me;
            bkgdID = (int)bkgd;
            ememLevel = (int)ememLvl;
        }

        public static void DecodeDIDMEPartition(int did, ref int meID, ref int mePartitionType, ref int ememLevel)
        {
            // The partition seed is PartitionA. The outputs are the ME, partition type and level
            // as ints.
            eLogicalMEId me = eLogicalMEId.None;
            eMEPartitionType mePart = eMEPartitionType.PartitionA;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref me, ref mePart, ref ememLvl);

            meID = (int)me;
            mePartitionType = (int)mePart;
            ememLevel = (int)ememLvl;
        }

        public static void DecodeDIDPBus(int did, ref int pbusID, ref int ememLevel)
        {
            // Seeded with None and IProcessed. The decoded PBUS number and level are returned as
            // ints.
            ePBus2NumberType pbusid = ePBus2NumberType.None;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref pbusid, ref ememLvl);

            pbusID = (int)pbusid;
            ememLevel = (int)ememLvl;
        }

        public static void DecodeDIDPBusDeviceConfig(int did, ref int pbusID, ref int triggerID, ref int ememLevel)
        {
            // The argument order is device config number, then trigger, then level, while the ref
            // parameters return pbusID, triggerID and ememLevel. The mapping between them is made
            // explicitly below.
            ePBus2Trigger trigger = ePBus2Trigger.None;
            ePBus2DeviceConfigNumberType pbusid = ePBus2DeviceConfigNumberType.None;
            eEMemLevel ememLvl = eEMemLevel.IProcessed;
            CPLDeviceIdEncoder.Decode((uint)did, ref pbusid, ref trigger, ref ememLvl);

            pbusID = (int)pbusid;
            triggerID = (int)trigger;
            ememLevel = (int)ememLvl;
        }

    }
}
