using System;


namespace CplClient
{
    #region CPLClient

    /// <summary>
    /// Provides a logical grouping of functionality for scripting.
    /// </summary>
    public class CPLClient : IDisposable
    {
        #region Member Variables

        private static CPLClient _theInstance;   //!< Static instance object member variable

        private String mName;
        private Devices.CPLClientDotNet.CPLClient mCplClientDotNet;
        private Devices.CPLClientDotNet.CPLSubscription mCplSubscription;
        private Devices.CPLClientDotNet.CPLListSubscription mCplListSubscription;
        private CPLCommand _command;
        private bool _isDesignTime = false;

        #endregion

        #region Construction

        private CPLClient()
        {
            // The parameterless constructor reads the designer flag and sets the property from it,
            // so it can also set design mode back to false. The named constructor only ever sets
            // it to true.
            IsInDesignMode = CsLib.DesignerProperties.IsInDesignMode;
        }
    
        /// <summary>
        /// The singleton is built here with the name "client". The name is stored so the underlying
        /// client can be created later, on first real use, not at construction.
        /// </summary>
        private CPLClient(string name)
        {
            mName = name;
            if (CsLib.DesignerProperties.IsInDesignMode)
            {
                IsInDesignMode = true;
            }
        }

        #endregion

        #region Properties

        private Devices.CPLClientDotNet.CPLClient CplClientDotNet
        {
            get
            {
                // Log if this property gets called while in design mode
                if (_isDesignTime)
                {
                    // This should never happen
                    LogNut.LogManager.Log("CPLClient.CplClientDotNet property getting called even though in design mode!");
                }
                // The underlying client is created lazily, on the first access, using mName. In
                // design mode the callers never reach this getter, so no real client is created
                // there.
                if (mCplClientDotNet == null)
                {
                    mCplClientDotNet = new Devices.CPLClientDotNet.CPLClient(mName);
                }

                return mCplClientDotNet;
            }
        }

        /// <summary>
        /// Map to a static singleton instance.
        /// </summary>
        public static CPLClient The
        {
            get
            {
                if (_theInstance == null)
                {
                    // The null check and assignment have no lock. If two threads read The for the
                    // first time at once, each can build its own instance and one of them is lost.
                    _theInstance = new CPLClient("client");
                }

                return _theInstance;
            }
        }

        /// <summary>
        /// Indicates if this class instance is being used in design mode.
        /// </summary>
        public bool IsInDesignMode
        {
            get { return this._isDesignTime; }
            set
            {
                this._isDesignTime = value;
            }
        }

        /// <summary>
        /// Access to the underlying CPLCommand class.
        /// </summary>
        public CPLCommand Command
        {
            get
            {
                // The command wrapper is cached the first time it is read. If IsInDesignMode is
                // switched after that, Command keeps whichever kind it was first created as, real
                // or design-time.
                if (_command == null)
                {
                    if(! _isDesignTime)
                        _command = new CPLCommand(CplClientDotNet.Command);
                    else
                        _command = new CPLCommand();
                }

                return this._command;
            }
        }
        #endregion

        #region static Methods

        /// <summary>
        /// Returns the EDPM and Channel information from a DID.
        /// </summary>
        /// <param name="did">The DID to be converted.</param>
        /// <param name="EDPM">The EDPM number.</param>
        /// <param name="Channel">The Channel or KV number.</param>
        public static void GetChannelID(E_DID did, out int EDPM, out int Channel)
        {
            // Only the low byte of the DID is used: bits 0-3 give EDPM and bits 4-7 give Channel,
            // and any higher bits are dropped. For example, 0x2A gives EDPM 10 and Channel 2, and
            // 0x12A gives the same result.
            int data = (int)did;
            EDPM = data & 0x0F;
            Channel = (data & 0xF0) >> 4;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a subscription object.
        /// </summary>
        /// <returns>Returns the subscription object.</returns>
        public CPLSubscription CreateSubscription()
        {
            if (!_isDesignTime)
            {
                // Only the most recent subscription is kept in the field. Each call overwrites the
                // reference to the previous one, but the caller still holds the wrapper it was
                // given.
                mCplSubscription = CplClientDotNet.CreateSubscription();
                return new CPLSubscription(mCplSubscription);
            }
            else
                return new CPLSubscription();
        }

        /// <summary>
        /// Creates a subscription object.
        /// </summary>
        /// <returns>Returns the subscription object.</returns>
        public CPLListSubscription CreateListSubscription()
        {
            if (!_isDesignTime)
            {
                // As with CreateSubscription, the field holds only the most recently created list
                // subscription.
                mCplListSubscription = CplClientDotNet.CreateListSubscription();
                return new CPLListSubscription(mCplListSubscription);
            }
            else
                return new CPLListSubscription();
        }


        /// <summary>
        /// Initializes the link between client and server.
        /// </summary>
        /// <param name="Address">The IP address of the CPL server.</param>
        /// <param name="Port">The port number of the CPL server.</param>
        /// <returns></returns>
        public bool Connect(string Address, int Port)
        {
            // In design mode, Connect reports success without any network traffic, so scripts can
            // run inside the designer.
            if (!_isDesignTime)
                return CplClientDotNet.Connect(Address, Port);
            else
                return true;
        }

        /// <summary>
        /// Initializes the link between client and server.
        /// </summary>
        /// <param name="Address">The IP address of the CPL server.</param>
        /// <param name="Port">The port number of the CPL server.</param>
        /// <param name="SourcePort">The port number of the client.</param>
        /// <returns></returns>
        public bool Connect(string Address, int Port, int SourcePort)
        {
            if (!_isDesignTime)
                return CplClientDotNet.Connect(Address, Port, SourcePort);
            else
                return true;
        }

        /// <summary>
        /// DO NOT USE THIS FUNCTION!!! WILL BE CHANGED TO NON PUBLIC. Allows an external app to set the Window Handle of a window used to refresh data items 
        /// such as DIDs when a status command is received from the server.
        /// </summary>
        /// <param name="hWnd">Handle to the window that should be used to receive the refresh command.</param>
        /// <returns>0 for success, -1 for invalid parameter.</returns>
        public int SetStatusHandle(int hWnd)
        {
            // In design mode this returns 0, which is the value documented for success.
            if (!_isDesignTime)
                return CplClientDotNet.SetStatusHandle(hWnd);
            else
                return 0;
        }

        /// <summary>
        /// Obtains the scale represented by a single increment.
        /// </summary>
        /// <param name="nPid">The Product ID.</param>
        /// <param name="nDid">The Device ID.</param>
        /// <returns>The scale value or 0 on error.</returns>
        public double Scale(E_PID nPid, E_DID nDid)
        {
            // In design mode the scale is 1.0 rather than the 0 that signals an error, so scripts
            // that divide by the scale do not fail in the designer.
            if (!_isDesignTime)
                return CplClientDotNet.Scale(nPid, nDid);
            else
                return 1.0;
        }

        public short Load(
            short fileType,
            UInt16 flags,
            UInt32 device,
            UInt32 ipAddr,
            string pFileName,
            UInt16 returnId)
        {
            // In design mode every load or save reports 0 and touches no file and no device.
            if (!_isDesignTime)
                return CplClientDotNet.Load(fileType, flags, device, ipAddr, pFileName, returnId);
            else
                return 0;
        }

        public short LoadReg(
             short fileType,
            UInt16 flags,
            UInt32 device,
            UInt32 ipAddr,
            string pFileName,
            UInt32 levels,
            UInt16 beginReg,
            UInt16 endReg,
            short offsetReg,
            UInt16 returnId)
        {
            if (!_isDesignTime)
                return CplClientDotNet.LoadReg(fileType, flags, device, ipAddr, pFileName, levels, beginReg, endReg, offsetReg, returnId);
            else
                return 0;
        }

        public short Save(
            short fileType,
            UInt16 flags,
            UInt32 device,
            UInt32 ipAddr,
            string pFileName,
            UInt16 returnId)
        {
            if (!_isDesignTime)
                return CplClientDotNet.Save(fileType, flags, device, ipAddr, pFileName, returnId);
            else
                return 0;
        }

        public short SaveReg(
            short fileType,
            UInt16 flags,
            UInt32 device,
            UInt32 ipAddr,
            string pFileName,
            UInt32 levels,
            UInt16 beginReg,
            UInt16 endReg,
            UInt16 returnId)
        {
            if (!_isDesignTime)
                return CplClientDotNet.SaveReg(fileType, flags, device, ipAddr, pFileName, levels, beginReg, endReg, returnId);
            else
                return 0;
        }

        /// <summary>
        /// Calling this method tells the CPL client to shut down and stop all socket traffic. Once closed
        /// no further operations are permitted until successfully opening a connection with a remote server.
        /// To re-open the connection, call the Connect() method.  
        /// However, no messages are passed to the server.
        /// </summary>
        public void Close()
        {
            if (!_isDesignTime)
            {
                // Close checks the backing field rather than the property. Reading the property
                // would create a new client just to close it, so a client that was never used is
                // left alone.
                if (this.mCplClientDotNet != null)
                {
                    this.CplClientDotNet.Close();
                }
            }
        }

        /// <summary>
        /// Must be called when the client is ready to shut down.
        /// </summary>
        public void Dispose()
        {
            if (!_isDesignTime)
            {
                // Dispose uses the same backing-field check as Close, so a client that was never
                // created is never created here. The singleton field is left pointing at this
                // instance after Dispose.
                if (this.mCplClientDotNet != null)
                {
                    this.CplClientDotNet.Dispose();
                }
            }
        }

        #endregion

    }

    #endregion

    #region CPL Command
    /// <summary>
    /// Provides a logical grouping of functionality for control command execution scripting.
    /// </summary>
    public class CPLCommand
    {
        private Devices.CPLClientDotNet.CPLCommand mCplCommand;
        private bool _isDesignTime = false;

        internal CPLCommand(Devices.CPLClientDotNet.CPLCommand CplCmd)
        {
            mCplCommand = CplCmd;
        }

        /// <summary>
        /// In design mode mCplCommand stays null. Every method must test _isDesignTime before it
        /// uses mCplCommand, otherwise it will dereference null.
        /// </summary>
        internal CPLCommand()
        {
            _isDesignTime = true;
        }

        public short GetBool(E_PID PID, E_DID DID, out bool returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetBool(PID, DID, out returnValue);
            else
            {
                // The design-time boolean is true, not false, so code that branches on it runs its
                // "enabled" path inside the designer.
                returnValue = true;
                return 0;
            }
        }

        public short GetFloat(E_PID PID, E_DID DID, out float returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetFloat(PID, DID, out returnValue);
            else
            {
                returnValue = 0.0f;
                return 0;
            }
        }

        public short GetInt16(E_PID PID, E_DID DID, out Int16 returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetInt16(PID, DID, out returnValue);
            else
            {
                returnValue = 0;
                return 0;
            }
        }

        public short GetInt32(E_PID PID, E_DID DID, out Int32 returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetInt32(PID, DID, out returnValue);
            else
            {
                returnValue = 0;
                return 0;
            }
        }

        public short GetpChar(E_PID PID, E_DID DID, out String returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetpChar(PID, DID, out returnValue);
            else
            {
                // This returns an empty string rather than null, so callers can use the value
                // without a null check in design mode.
                returnValue = String.Empty;
                return 0;
            }
        }

        public short GetUInt16(E_PID PID, E_DID DID, out UInt16 returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetUInt16(PID, DID, out returnValue);
            else
            {
                returnValue = 0;
                return 0;
            }
        }

        public short GetUInt32(E_PID PID, E_DID DID, out uint returnValue)
        {
            if (!_isDesignTime)
                return mCplCommand.GetUInt32(PID, DID, out returnValue);
            else
            {
                returnValue = 0;
                return 0;
            }
        }

        public short SetBool(E_PID PID, E_DID DID, E_Cpl2SetType SetType, bool Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetBool(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetEvent(E_EID EID, E_DID DID, object data, Int16 nSize)
        {
            if (!_isDesignTime)
                return mCplCommand.SetEvent(EID, DID, data, nSize);
            else
                return 0;
        }

        public short SetEventCopySwap(E_EID EID, E_DID DID, CopySwapItem data, Int16 nSize)
        {
            if (!_isDesignTime)
            {
                // The library's CopySwapItem is built field by field from the wrapper's own
                // CopySwapItem type. Any field added to either type has to be copied here as well,
                // or it reaches the client at its default value.
                Devices.CPLClientDotNet.CopySwapItem cs = new Devices.CPLClientDotNet.CopySwapItem();
                cs.DestAction = data.DestAction;
                cs.DestSourceID = data.DestSourceID;
                cs.lDestDID = data.lDestDID;
                cs.lSrcDID = data.lSrcDID;
                cs.nCommand = data.nCommand;
                cs.nFormat = data.nFormat;
                cs.nOption = data.nOption;
                cs.SrcAction = data.SrcAction;
                cs.SrcMemDelimeter = data.SrcMemDelimeter;
                cs.SrcSourceID = data.SrcSourceID;

                return mCplCommand.SetEventCopySwap(EID, DID, cs, nSize);
            }
            else
                return 0;
        }

        public short SetFloat(E_PID PID, E_DID DID, E_Cpl2SetType SetType, float Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetFloat(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int16 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetInt16(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int32 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetInt32(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetpChar(E_PID PID, E_DID DID, E_Cpl2SetType SetType, String Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetpChar(PID, DID, SetType, Value);
            else
                return 0;
        }

        /// <summary>
        /// This overload takes a signed Int16 and passes it straight through, so the value is not
        /// range-checked here. The UInt16 overload below is chosen only when the argument is
        /// already typed as UInt16.
        /// </summary>
        public short SetUInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int16 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetUInt16(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetUInt16(E_PID PID, E_DID DID, E_Cpl2SetType SetType, UInt16 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetUInt16(PID, DID, SetType, Value);
            else
                return 0;
        }

        /// <summary>
        /// This overload takes a signed Int32 and passes it unchanged. Whether negative values are
        /// accepted is decided by the underlying client, not here.
        /// </summary>
        public short SetUInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, Int32 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetUInt32(PID, DID, SetType, Value);
            else
                return 0;
        }

        public short SetUInt32(E_PID PID, E_DID DID, E_Cpl2SetType SetType, UInt32 Value)
        {
            if (!_isDesignTime)
                return mCplCommand.SetUInt32(PID, DID, SetType, Value);
            else
                return 0;
        }
    }

    #endregion

}
