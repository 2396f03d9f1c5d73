/*
 * Wraps a device-library subscription so callers receive events carrying local types, gives lazy
 * cached access to a CPLClient, and defines plain data holders for list items and their event
 * arguments. When the wrapped subscription raises Receive, CplSub_Receive copies DID and PID into
 * a local EventNameEventArgs, Recast maps the library value type to its local counterpart, and the
 * wrapper raises its own Receive. A caller builds a CPLSubscription from a library subscription,
 * calls Subscribe, and later calls Unsubscribe, Destroy or Dispose. A design-time instance has no
 * wrapped subscription, so each of its members returns at once. Failures in subscribing,
 * unsubscribing and receiving are logged through LogManager and not thrown to the caller.
 */
using System;
using LogNut;

namespace CplClient
{
    /// <summary>
    /// Static-only access point to the shared client; the private constructor below means the class
    /// is never instantiated.
    /// </summary>
    public class CPLProvider
    {
        /// <summary>
        /// Cache for the client reference; it stays null until Instance is first read.
        /// </summary>
        private static CPLClient _cplClient = null;
        public static CPLClient Instance { get
        {
            // The first read copies CPLClient.The into the cache, and later reads return that
            // cached reference without reading The again.
            if( _cplClient == null)
                _cplClient = CPLClient.The;
            return _cplClient;
        }}

        // ensure that we cannot create any instances
        private CPLProvider()
        {}
    }

    /// <summary>
    /// Wrapper that forwards events from a library subscription and translates their values into
    /// this namespace's types.
    /// </summary>
    public class CPLSubscription : IDisposable
    {
        public delegate void ReceiveEventHandler(object sender, EventNameEventArgs e);
        public event ReceiveEventHandler Receive;

        /// <summary>
        /// Set by Dispose(bool) so a second dispose call skips disposing the wrapped subscription
        /// again.
        /// </summary>
        bool mDisposed;
        /// <summary>
        /// True only for instances made by the parameterless constructor, which have no wrapped
        /// subscription and must not touch mCplSubscription.
        /// </summary>
        private bool _isDesignTime = false;

        Devices.CPLClientDotNet.CPLSubscription mCplSubscription;
        internal CPLSubscription(Devices.CPLClientDotNet.CPLSubscription CplSub)
        {
            mCplSubscription = CplSub;
            mDisposed = false;

            // Removal in the finalizer builds a new delegate for the same instance and method; C#
            // delegate equality matches target and method, so that removal finds this handler.
            mCplSubscription.Receive += new Devices.CPLClientDotNet.CPLSubscription.ReceiveEventHandler(CplSub_Receive);
        }
        /// <summary>
        /// Design-time constructor: mCplSubscription stays null, which is why every member checks
        /// _isDesignTime first.
        /// </summary>
        internal CPLSubscription()
        {
            _isDesignTime = true;
        }
        /// <summary>
        /// Finalizer teardown unhooks the forwarding handler first, so nothing reaches Receive
        /// while the subscription is being unsubscribed. A design-time instance has no
        /// wrapped subscription and returns at once.
        /// </summary>
        ~CPLSubscription()
        {
            if (_isDesignTime)
                return;

            try
            {
                mCplSubscription.Receive -= new Devices.CPLClientDotNet.CPLSubscription.ReceiveEventHandler(CplSub_Receive);
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLSubscription finalizer", ex);
            }

            // Unsubscribe logs any failure itself, and Dispose(false) only sets mDisposed without
            // disposing the wrapped subscription.
            Unsubscribe();
            Dispose(false);
        }
        /// <summary>
        /// Handler for the wrapped subscription's Receive; it converts the library event arguments
        /// into a local EventNameEventArgs and raises this wrapper's Receive.
        /// </summary>
        void CplSub_Receive(object sender, Devices.CPLClientDotNet.EventNameEventArgs e)
        {
            if (_isDesignTime)
                return;

            // These locals are declared outside the try so the catch can put whatever was read so
            // far into its log message.
            EventNameEventArgs EventNameEArgs = null;
            Type t = null;

            // Defaults appear in the log if reading fails early: for a null e.Value, GetType
            // throws first, so the message shows DID=kDIDZero, PID=kPIDDoNotRegister and an empty
            // t, and Receive is not raised.
            E_DID eDID = E_DID.kDIDZero;
            E_PID ePID = E_PID.kPIDDoNotRegister;
            try
            {
                EventNameEArgs = new EventNameEventArgs();

                // The runtime type is captured before any field copy so the log names it even when
                // conversion later fails.
                t = e.Value.GetType();
                EventNameEArgs.DID = e.DID;
                eDID = EventNameEArgs.DID;
                EventNameEArgs.PID = e.PID;
                ePID = EventNameEArgs.PID;

                // Recast runs only after DID and PID are copied, so a conversion failure is logged
                // with the real DID and PID.
                Recast(e.Value, out EventNameEArgs.Value);

                // Any exception thrown by a subscriber's handler is caught below and logged, not
                // passed back to the wrapped subscription.
                Receive(sender, EventNameEArgs);
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLSubscription.CplSub_Receive, DID=" + eDID + ", PID=" + ePID + ",t=" + t, ex);
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Forwards to the wrapped Destroy and leaves mDisposed unchanged, so Dispose can still be
        /// called afterwards.
        /// </summary>
        public void Destroy()
        {
            if (_isDesignTime)
                return;

            mCplSubscription.Destroy();
        }

        /// <summary>
        /// Public dispose path; passing true lets Dispose(bool) dispose the wrapped subscription as
        /// well.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Only a first call with disposing true and a non-design-time instance disposes the
        /// wrapped subscription; with disposing false, as from the finalizer, it only sets
        /// mDisposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!mDisposed)
            {
                if (disposing)
                {
                    if (!_isDesignTime)
                    {
                        mCplSubscription.Dispose();
                    }
                }
            }
            // Set whether or not anything was disposed, so every later call is a no-op.
            mDisposed = true;
        }

        #endregion  

        /// <summary>
        /// Passes PID, DID and the flags to the wrapped subscription unchanged; a failure is logged
        /// and the caller is not told.
        /// </summary>
        public void Subscribe(E_PID PID, E_DID DID, E_SubscribeFlags Operation)
        {
            if (_isDesignTime)
                return;

            try
            {
                mCplSubscription.Subscribe(PID, DID, Operation);
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLSubscription.Subscribe", ex);
            }
        }
        /// <summary>
        /// Same logging behaviour as Subscribe; it is also called from the finalizer before
        /// Dispose(false).
        /// </summary>
        public void Unsubscribe()
        {
            if (_isDesignTime)
                return;
            try
            {
                mCplSubscription.Unsubscribe();
            }
            catch (Exception ex)
            {
                LogManager.LogException("in CPLSubscription.Unsubscribe", ex);
            }
        }
        #region private implementation
        /// <summary>
        /// Maps a library value to the local type of the same name by exact runtime-type
        /// comparison, so a subclass of a listed type is not matched and falls through.
        /// </summary>
        void Recast(Object value, out Object newValue)
        {
            Type t = value.GetType();
            // Each branch unboxes or casts to the library type, then applies the cast to the local
            // type of the same name and stores the result as object.
            if (t == typeof(Devices.CPLClientDotNet.Float))
            {
                Devices.CPLClientDotNet.Float libraryValue = (Devices.CPLClientDotNet.Float)value;
                
                newValue = (Float)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.IRE))
            {
                Devices.CPLClientDotNet.IRE libraryValue = (Devices.CPLClientDotNet.IRE)value;
                
                newValue = (IRE)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.Percent))
            {
                Devices.CPLClientDotNet.Percent libraryValue = (Devices.CPLClientDotNet.Percent)value;
                
                newValue = (Percent)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.CycleSecFrame))
            {
                Devices.CPLClientDotNet.CycleSecFrame libraryValue = (Devices.CPLClientDotNet.CycleSecFrame)value;

                newValue = (CycleSecFrame)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.SPercent))
            {
                Devices.CPLClientDotNet.SPercent libraryValue = (Devices.CPLClientDotNet.SPercent)value;
               
                newValue = (SPercent)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.SecFrame))
            {
                Devices.CPLClientDotNet.SecFrame libraryValue = (Devices.CPLClientDotNet.SecFrame)value;
                
                newValue = (SecFrame)libraryValue;
            }
            else if (t == typeof(Devices.CPLClientDotNet.Degree))
            {
                Devices.CPLClientDotNet.Degree libraryValue = (Devices.CPLClientDotNet.Degree)value;
                
                newValue = (Degree)libraryValue;
            }
            else
                newValue = value;
        }
        #endregion
    }

    /// <summary>
    /// Mutable property bag with no validation; every property reads and writes its backing field
    /// directly.
    /// </summary>
    public class CopySwapItem
    {
        private int m_DestAction;

        private int m_DestSourceID;

        private int m_lDestDID;

        private int m_lSrcDID;

        private byte m_nCommand;

        private byte m_nFormat;

        private int m_nOption;

        private int m_SrcAction;

        private byte m_SrcMemDelimeter;

        private int m_SrcSourceID;

        public int DestAction { get => m_DestAction;  set => m_DestAction = value; }

        public int DestSourceID { get => m_DestSourceID;  set => m_DestSourceID = value; }

        public int lDestDID { get => m_lDestDID;  set => m_lDestDID = value; }

        public int lSrcDID { get => m_lSrcDID;  set => m_lSrcDID = value; }

        public byte nCommand { get => m_nCommand;  set => m_nCommand = value; }

        public byte nFormat { get => m_nFormat;  set => m_nFormat = value; }

        public int nOption { get => m_nOption;  set => m_nOption = value; }

        public int SrcAction { get => m_SrcAction;  set => m_SrcAction = value; }
        public byte SrcMemDelimeter
        {
            get => m_SrcMemDelimeter;
            set => m_SrcMemDelimeter = value;
        }
        public int SrcSourceID
        {
            get => m_SrcSourceID;
            set => m_SrcSourceID = value;
        }
    }

    /// <summary>
    /// Pairs one BkdChainItem with a list status; the constructor supplies an empty item so Item is
    /// not null unless replaced.
    /// </summary>
    public class BkdChainEventArgs
    {
        private BkdChainItem m_Item;
        private E_ListItemStatusStates m_Status;

        public BkdChainEventArgs()
        {
            Item = new BkdChainItem();
        }

        public BkdChainItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }

    }

    /// <summary>
    /// Mutable holder for one chain item; MEBkdChainState is allocated on construction and can be
    /// swapped for any array, including null, through its setter.
    /// </summary>
    public class BkdChainItem
    {
        private ushort m_ChainID;

        private uint m_ItemHandle;

        private ushort m_ItemSize;

        private ushort m_ItemStatus;

        private ushort[] m_MEBkdChainState;

        private uint m_NewDataHandle;

        public ushort ChainID { get => m_ChainID;  set => m_ChainID = value; }

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }

        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }

        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }

        public ushort[] MEBkdChainState { get => m_MEBkdChainState;  set => m_MEBkdChainState = value; }

        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }

        public BkdChainItem()
        {
            // A fresh array of five zeroed entries; callers indexing past index 4 of this default
            // get IndexOutOfRangeException.
            MEBkdChainState = new ushort[5];
        }
    }

    /// <summary>
    /// Pairs one BusLinkingItem with a list status; Item starts as a new empty item.
    /// </summary>
    public class BusLinkingEventArgs
    {
        private BusLinkingItem m_Item;
        private E_ListItemStatusStates m_Status;

        public BusLinkingEventArgs()
        {
            Item = new BusLinkingItem();
        }

        public BusLinkingItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }

    }
    /// <summary>
    /// Mutable holder for one link item; DefinedLink is allocated on construction and
    /// SubstitutionTableName starts null.
    /// </summary>
    public class BusLinkingItem
    {
        private ushort[] m_DefinedLink;

        private uint m_ItemHandle;

        private ushort m_ItemSize;

        private ushort m_ItemStatus;

        private uint m_NewDataHandle;

        private ushort m_SubstitutionTable;

        private string m_SubstitutionTableName;

        public ushort[] DefinedLink { get => m_DefinedLink;  set => m_DefinedLink = value; }

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }

        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }

        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }

        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }

        public ushort SubstitutionTable { get => m_SubstitutionTable;  set => m_SubstitutionTable = value; }

        public string SubstitutionTableName { get => m_SubstitutionTableName;  set => m_SubstitutionTableName = value; }

        public BusLinkingItem()
        {
            // A fresh array of 250 zeroed entries, valid indexes 0 to 249, unless the setter
            // replaces it.
            DefinedLink = new ushort[250];
        }
    }

    /// <summary>
    /// Pairs one CameraSourceItem with a list status; Item starts as a new empty item.
    /// </summary>
    public class CameraSourceEventArgs
    {
        private CameraSourceItem m_Item;
        private E_ListItemStatusStates m_Status;

        public CameraSourceEventArgs()
        {
            Item = new CameraSourceItem();
        }

        public CameraSourceItem Item { get => m_Item;  set => m_Item = value; }
        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }

    }

    /// <summary>
    /// Mutable holder for one camera entry; numeric fields start at zero and both strings start
    /// null, as no constructor sets them.
    /// </summary>
    public class CameraSourceItem
    {
        private ushort m_AspectRatio;

        private byte m_AutoBlackOn;

        private byte m_AutoIrisOn;

        private ushort m_CameraID;

        private string m_CamName;

        private byte m_ColorBarsOn;

        private string m_HeadType;

        private byte m_IsConnected;

        private uint m_ItemHandle;

        private ushort m_ItemSize;

        private ushort m_ItemStatus;

        private ushort m_NDfilter;

        private uint m_NewDataHandle;

        private ushort m_SceneFile;

        private ushort m_SuiteID;

        private byte m_TallyGreen;

        private byte m_TallyRed;

        private byte m_TallyYellow;

        private ushort m_VideoMode;

        public ushort AspectRatio { get => m_AspectRatio;  set => m_AspectRatio = value; }

        public byte AutoBlackOn { get => m_AutoBlackOn;  set => m_AutoBlackOn = value; }

        public byte AutoIrisOn { get => m_AutoIrisOn;  set => m_AutoIrisOn = value; }

        public ushort CameraID { get => m_CameraID;  set => m_CameraID = value; }

        public string CamName { get => m_CamName;  set => m_CamName = value; }

        public byte ColorBarsOn { get => m_ColorBarsOn;  set => m_ColorBarsOn = value; }

        public string HeadType { get => m_HeadType;  set => m_HeadType = value; }

        public byte IsConnected { get => m_IsConnected;  set => m_IsConnected = value; }

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }

        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }

        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }

        public ushort NDfilter { get => m_NDfilter;  set => m_NDfilter = value; }

        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }

        public ushort SceneFile { get => m_SceneFile;  set => m_SceneFile = value; }

        public ushort SuiteID { get => m_SuiteID;  set => m_SuiteID = value; }

        public byte TallyGreen { get => m_TallyGreen;  set => m_TallyGreen = value; }

        public byte TallyRed { get => m_TallyRed;  set => m_TallyRed = value; }

        public byte TallyYellow { get => m_TallyYellow;  set => m_TallyYellow = value; }

        public ushort VideoMode { get => m_VideoMode;  set => m_VideoMode = value; }
    }

    /// <summary>
    /// Mutable holder for one sub-level entry; EMemLevel is the only signed field, so it alone can
    /// hold negative values.
    /// </summary>
    public class DefinableSubLevelItem
    {
        private short m_EMemLevel;

        private uint m_ItemHandle;

        private ushort m_ItemSize;

        private ushort m_ItemStatus;

        private uint m_NewDataHandle;

        private ushort m_SubLevelID;

        private ushort m_SubLevelState;

        private ushort m_SubLevelType;

        public short EMemLevel { get => m_EMemLevel;  set => m_EMemLevel = value; }

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }

        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }

        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }

        public uint NewDataHandle { get => m_NewDataHandle;  set => m_NewDataHandle = value; }

        public ushort SubLevelID { get => m_SubLevelID;  set => m_SubLevelID = value; }

        public ushort SubLevelState { get => m_SubLevelState;  set => m_SubLevelState = value; }

        public ushort SubLevelType { get => m_SubLevelType;  set => m_SubLevelType = value; }
    }

    /// <summary>
    /// Pairs one DefinableSubLevelItem with a list status; Item starts as a new empty item.
    /// </summary>
    public class DefinableSubLevelItemEventArgs
    {
        private DefinableSubLevelItem m_Item;
        private E_ListItemStatusStates m_Status;

        public DefinableSubLevelItemEventArgs()
        {
            Item = new DefinableSubLevelItem();
        }

        public DefinableSubLevelItem Item { get => m_Item;  set => m_Item = value; }

        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    /// <summary>
    /// Pairs one EMEMNamesItem with a list status; Item starts as a new empty item.
    /// </summary>
    public class EMEMNamesEventArgs
    {
        private EMEMNamesItem m_Item;
        private E_ListItemStatusStates m_Status;

        public EMEMNamesEventArgs()
        {
            Item = new EMEMNamesItem();
        }

        public EMEMNamesItem Item { get => m_Item;  set => m_Item = value; }

        public E_ListItemStatusStates Status { get => m_Status;  set => m_Status = value; }
    }

    /// <summary>
    /// Mutable holder for one name entry; unlike the other item classes it has NextItemHandle and
    /// RegisterID and no NewDataHandle.
    /// </summary>
    public class EMEMNamesItem
    {
        private string m_eMEMComment;

        private string m_eMEMName;

        private byte m_isValid;

        private uint m_ItemHandle;

        private ushort m_ItemSize;

        private ushort m_ItemStatus;

        private uint m_NextItemHandle;

        private uint m_RegisterID;

        public string eMEMComment { get => m_eMEMComment;  set => m_eMEMComment = value; }

        public string eMEMName { get => m_eMEMName;  set => m_eMEMName = value; }

        /// <summary>
        /// Stored as a byte, not a bool, so any value from 0 to 255 can be kept.
        /// </summary>
        public byte isValid { get => m_isValid;  set => m_isValid = value; }

        public uint ItemHandle { get => m_ItemHandle;  set => m_ItemHandle = value; }

        public ushort ItemSize { get => m_ItemSize;  set => m_ItemSize = value; }

        public ushort ItemStatus { get => m_ItemStatus;  set => m_ItemStatus = value; }

        public uint NextItemHandle { get => m_NextItemHandle;  set => m_NextItemHandle = value; }

        public uint RegisterID { get => m_RegisterID;  set => m_RegisterID = value; }
    }
}
