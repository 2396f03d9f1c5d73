using System;
using System.Text;

using CplClient;
using Devices.CplParameters;
using LogNut;

namespace Devices
{
    /// <summary>
    /// Provides access to the macro manager device.
    /// This class provide the low level functions needed for deleting, copying and swapping macros.
    /// </summary>
    public class MacroManager : DeviceBase
    {
        #region Constants
        /// <summary>
        /// The sub-function is the first payload byte. Copy and swap are sent with the same event
        /// ID and differ only in this byte.
        /// </summary>
        private const byte kCSACopy = 1;    // Used in CopyPasteMacros method (subFunction value)
        private const byte kCSASwap = 2;    // Used in SwapMacros method (subFunction value)
        #endregion Constants

        #region Constructors
        public MacroManager(string Name, E_DID DID)            
            : base(Name, DID)
        {
        }
        #endregion Constructors

        #region Properties
        public IProperty Status
        {
            get { return State[E_PID.PID_MACRO_MANAGER_STATUS]; }
        }
        public IProperty Current
        {
            get { return State[E_PID.PID_MACRO_MANAGER_CURRENT]; }
        }
        public IProperty EMemNumber
        {
            get { return State[E_PID.PID_MACRO_MANAGER_EMEM_NUMBER]; }
        }
        public IProperty EMemEnable
        {
            get { return State[E_PID.PID_MACRO_MANAGER_EMEM_ENABLE]; }
        }
        #endregion Properties


        #region Private Methods
        
        /// <summary>
        /// Reverses the sequence of bytes in an array from position to position.
        /// </summary>
        /// <param name="data">Array of bytes.</param>
        /// <param name="startPosition">Array position at which the swap will begin.</param>
        /// <param name="endPosition">Array position at which the swap will end.</param>
        private void SwapByteOrder(ref byte[] data, int startPosition, int endPosition)
        {
            try
            {
                int start = startPosition;
                int end = endPosition;
                do
                {
                    byte temporary = data[start];
                    data[start] = data[end];
                    data[end] = temporary;
                    start++;
                    end--;
                } while (start < end);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// The event is sent to the MacroManagerDevice with the EMem string as text data.
        /// Remove the macro from the internal EMem list.
        /// If the macro is not found the event shall be rejected.
        /// </summary>
        public void DeleteMacro(Int16 macroID)
        {
            byte[] macro = BitConverter.GetBytes(macroID);
            // BitConverter yields host byte order, and the unconditional swap turns a
            // little-endian host's bytes into high byte first. For example, 258 becomes {0x02,
            // 0x01} and is sent as {0x01, 0x02}. Delete carries no sub-function byte.
            SwapByteOrder(ref macro, 0, 1);
            SendEvent(E_EID.EID_MACRO_MANAGER_DELETE, macro, (short)macro.Length);
        }

        /// <summary>
        /// The event is sent to the MacroManagerDevice with the source macro to copy
        /// and the destination macro to paste as text data.
        /// The sub function ID shall indicate that the macros be copied. 
        /// Copy the macro data to a macro in the internal EMem list. 
        /// If the source macro is not found the event shall be rejected.
        /// </summary>
        public void CopyPasteMacros(Int16 sourceMacroID, Int16 destMacroID)
        {
            byte subFunction = kCSACopy;
            byte[] copySource = BitConverter.GetBytes(sourceMacroID);
            SwapByteOrder(ref copySource, 0, 1);
            byte[] copyDestination = BitConverter.GetBytes(destMacroID);
            SwapByteOrder(ref copyDestination, 0, 1);
            // Five bytes are sent: the sub-function, then source and destination, each high byte
            // first. For example, copying macro 3 to 10 sends {1, 0, 3, 0, 10}.
            byte[] copyEvent = { subFunction, copySource[0], copySource[1], copyDestination[0], copyDestination[1] };
            SendEvent(E_EID.EID_MACRO_MANAGER_COPY_MACROS, copyEvent, (short)copyEvent.Length);
        }

        /// <summary>
        /// The event is sent to the MacroManagerDevice with the both two macros to swap and
        /// sub function ID indicating a swap of the macro IDs and the macro names.
        /// If the macros are not found the event shall be rejected.
        /// </summary>
        public void SwapMacros(Int16 macro1ID, Int16 macro2ID)
        {
            byte subFunction = kCSASwap;
            byte[] swapMacro1 = BitConverter.GetBytes(macro1ID);
            SwapByteOrder(ref swapMacro1, 0, 1);
            byte[] swapMacro2 = BitConverter.GetBytes(macro2ID);
            SwapByteOrder(ref swapMacro2, 0, 1);
            byte[] swapEvent = { subFunction, swapMacro1[0], swapMacro1[1], swapMacro2[0], swapMacro2[1] };
            // Uses the copy event ID, and kCSASwap marks it as a swap.
            SendEvent(E_EID.EID_MACRO_MANAGER_COPY_MACROS, swapEvent, (short)swapEvent.Length);
        }

        /// <summary>
        /// Inserts the delay event into event handling system.
        /// </summary>
        /// <param name="eventData">The event data.</param>
        /// <param name="size">The size of the data.</param>
        public void InsertDelayEvent(byte[] eventData, Int16 size)
        {
            // size is passed through unchecked against eventData.Length.
            SendEvent(E_EID.EID_CLFR_PLAY_DELAY_EVENT, eventData, size);
        }
        #endregion
    }
}
