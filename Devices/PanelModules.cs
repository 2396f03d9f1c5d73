/*
 * Tracks the panel modules attached to one workplace and collects their widgets into per-group
 * lists for display. SubscribeIDs watches the ID state of every port and connector pair. An
 * incoming "w.g.m" value for this workplace is queued onto the UI dispatcher, which creates a
 * Module and watches its RC-number state. RC-number changes drive ProcessRCNumber, which looks up
 * widget names and IDs for that number in Modules.xml through ModuleXmlMgr and adds the widgets to
 * the module. PopulateWidgetList then copies them into four ME lists (groups 1-4) or the Misc list
 * and raises WidgetsAdded. ClearStates undoes the subscriptions, empties every collection and
 * raises WidgetsRemoved.
 */
namespace Devices
{
    using Devices.UcppDotNet;
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using LogNut;
    using System.Windows.Threading;
    using System.Windows;
    using System.Threading;
    using CplClient;

    /// <summary>
    /// Addresses a device by workplace, group and module ID; Name is not set by the constructor and
    /// stays null until assigned, for example by ProcessRCNumber from the XML module name.
    /// </summary>
    public class PanelDevice : IPanelDevice
    {
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        int workplaceID;
        public int WorkplaceID
        {
            get { return workplaceID; }
            set { workplaceID = value; }
        }


        int groupID;
        public int GroupID
        {
            get { return groupID; }
            set { groupID = value; }
        }


        int moduleID;
        public int ModuleID
        {
            get { return moduleID; }
            set { moduleID = value; }
        }


        public PanelDevice(int wID, int gID, int mID)
        {
            workplaceID = wID;
            groupID = gID;
            moduleID = mID;
        }
    }
    /// <summary>
    /// Adds a connector number and keeps its widgets twice: in a dictionary keyed by WidgetID and
    /// in an observable collection that the widget lists and events reuse.
    /// </summary>
    public class Module : PanelDevice, IModule
    {
        int connector;
        public int Connector
        {
            get { return connector; }
            set { connector = value; }
        }

        /// <summary>
        /// Keyed by WidgetID alone, so a second widget with the same WidgetID makes Dictionary.Add
        /// throw ArgumentException; callers check ContainsWidget before adding.
        /// </summary>
        Dictionary<int, Widget> widgets;
        ObservableCollection<Widget> widgetObs;
        public ObservableCollection<Widget> WidgetObs
        {
            get { return widgetObs; }
        }

        public Module(int wID, int gID, int mID, int connectorID)
            : base(wID, gID, mID)
        {
            widgets = new Dictionary<int, Widget>();
            widgetObs = new ObservableCollection<Widget>();
            connector = connectorID;
        }

        /// <summary>
        /// The dictionary is filled first, so if it throws on a duplicate WidgetID the observable
        /// collection is not touched and both collections keep the same widgets.
        /// </summary>
        public void Add(Widget widget)
        {
            widgets.Add(widget.WidgetID, widget);
            widgetObs.Add(widget);

        }

        /// <summary>
        /// Linear search of widgetObs that matches only when workplace, group, module and widget ID
        /// are all equal; returns false for an empty module.
        /// </summary>
        public bool ContainsWidget(Widget wid)
        {
            bool contains = false;

            foreach (Widget widget in widgetObs)
            {
                if (widget.WorkplaceID == wid.WorkplaceID &&
                    widget.GroupID == wid.GroupID &&
                    widget.ModuleID == wid.ModuleID &&
                    widget.WidgetID == wid.WidgetID
                    )
                {
                    contains = true;
                    break;
                }
            }

            return contains;

        }



        /// <summary>
        /// Not cached: each read looks up the module's RC SID in the shared Panel.Instance.State,
        /// so the value follows the latest state pushed for this module.
        /// </summary>
        public PanelDeviceProperty RCNumber
        {
            get
            {
                return Panel.Instance.State[PanelHelper.GetModuleRCSID(WorkplaceID, GroupID , ModuleID)];
            }
        }

    }
    public class ModuleList
    {
        #region Constants
        /// <summary>
        /// Ports 1-8 and connectors 1-7 give 56 slots; the loops count from 1, while moduleArray is
        /// indexed from 0.
        /// </summary>
        const int NumOfPort = 8;
        const int NumOfConnector = 7;
        /// <summary>
        /// A relative path, so File.Exists and XmlDocument.Load resolve it against the process's
        /// current directory.
        /// </summary>
        const string modulesXmlPath = @"Modules.xml";
        const string DefaultLevel = "DEFAULT";
        #endregion Constants


        #region Event Declaration
        public delegate void WidgetsAddedHandler(IList<Widget> widgets);
        public delegate void WidgetsRemovedHandler(IList<Widget> widgets);
        #endregion Event Declaration

        #region IVariables
        PanelDeviceState state;
        PanelDeviceStateList stateList;
        ObservableCollection<Module> moduleObs;

        /// <summary>
        /// Filled only by ProcessModule at [port - 1, connector - 1]; ClearStates walks it to find
        /// which module properties to unhook.
        /// </summary>
        Module[,] moduleArray;

        /// <summary>
        /// Always holds four lists, one per ME group; group N uses index N - 1, as
        /// PopulateWidgetList computes.
        /// </summary>
        ObservableCollection<WidgetList> mes;
        WidgetList misc;

        /// <summary>
        /// Defaults to 1; incoming module IDs from other workplaces are ignored, and the macro SIDs
        /// are built from this value.
        /// </summary>
        int workplaceID = 1;
        #endregion IVariables

        #region Properties
        public int WorkplaceID
        {
            get { return workplaceID; }
            set { workplaceID = value; }
        }

        public ObservableCollection<Module> ModuleObs
        {
            get { return moduleObs; }
        }

        public ObservableCollection<WidgetList> MEs
        {
            get { return mes; }
        }

        public WidgetList Misc
        {
            get { return misc; }
        }

        /// <summary>
        /// The first module, in moduleObs order, whose RC number is 4310, 4316 or 4323 decides the
        /// result; "ffff" values and other numbers are skipped. For example, modules reading 4330
        /// then 4316 give Diamond_256. If no module matches, or reading or converting any RC value
        /// throws (for example a non-numeric string or a null property), the result is Karrera_320
        /// and the exception is logged.
        /// </summary>
        public E_CrossbarTypes CrossBarType
        {
            get
            {
                E_CrossbarTypes crossBarType;
                try
                {
                    foreach (Module module in moduleObs)
                    {

                        if (module.RCNumber.Property.ToString() != "ffff")
                        {

                            int rcNumber = Convert.ToInt32(module.RCNumber.Property);
                            if (rcNumber == 4310)
                            {
                                crossBarType = E_CrossbarTypes.Diamond_330;
                                return crossBarType;
                            }
                            else if (rcNumber == 4316)
                            {
                                crossBarType = E_CrossbarTypes.Diamond_256;
                                return crossBarType;
                            }
                            else if (rcNumber == 4323)
                            {
                                crossBarType = E_CrossbarTypes.Karrera_320;
                                return crossBarType;
                            }
                        }
                    }

                    crossBarType = E_CrossbarTypes.Karrera_320;
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                    crossBarType = E_CrossbarTypes.Karrera_320;
                }
                return crossBarType;
            }
        }

        /// <summary>
        /// Same scan as CrossBarType with different numbers: the first 4320 gives Diamond_256 and
        /// the first 4326 gives Karrera_320. The default, and the result after a logged exception,
        /// is Diamond_330.
        /// </summary>
        public E_CrossbarTypes AuxBusType
        {
            get
            {
                E_CrossbarTypes crossBarType;
                try
                {
                    foreach (Module module in moduleObs)
                    {

                        if (module.RCNumber.Property.ToString() != "ffff")
                        {
                            int rcNumber = Convert.ToInt32(module.RCNumber.Property);

                            if (rcNumber == 4320)
                            {
                                crossBarType = E_CrossbarTypes.Diamond_256;
                                return crossBarType;
                            }
                            else if (rcNumber == 4326)
                            {
                                crossBarType = E_CrossbarTypes.Karrera_320;
                                return crossBarType;
                            }
                        }
                    }

                    crossBarType = E_CrossbarTypes.Diamond_330;
                }
                catch (Exception ex)
                {
                    LogManager.LogException(ex);
                    crossBarType = E_CrossbarTypes.Diamond_330;
                }
                return crossBarType;
            }
        }
        #endregion Properties

        /// <summary>
        /// ProcessModuleCallBack queues module creation only when this is set and the caller is not
        /// on its thread, and ProcessRCNumber queues PopulateWidgetList under the same test.
        /// </summary>
        Dispatcher dispatcherUIThread;
        public Dispatcher DispatcherUIThread
        {
            get { return dispatcherUIThread; }
            set { dispatcherUIThread = value; }
        }

        public event WidgetsAddedHandler WidgetsAdded;
        public event WidgetsRemovedHandler WidgetsRemoved;
        /// <summary>
        /// Field initializers run before the constructor body, so Modules.xml is read once for each
        /// ModuleList; a missing file leaves an empty document and every lookup then finds nothing.
        /// </summary>
        ModuleXmlMgr moduleXmlMgr = new ModuleXmlMgr(modulesXmlPath);
        /// <summary>
        /// state holds the per-module RC-number and system-bar properties, while stateList holds
        /// the port/connector ID properties; no subscription is made here, so SubscribeIDs has to
        /// be called separately.
        /// </summary>
        public ModuleList(PanelDeviceState state, PanelDeviceStateList stateList)
        {
            this.state = state;
            this.stateList = stateList;
            moduleObs = new ObservableCollection<Module>();

            moduleArray = new Module[NumOfPort, NumOfConnector];

            mes = new ObservableCollection<WidgetList>();
            for (int i = 0; i < 4; i++)
            {
                mes.Add(new WidgetList());
            }
            misc = new WidgetList();
        }

        /// <summary>
        /// Attaches OnIDsPropertyChanged to each of the 56 port/connector ID properties, then sends
        /// one range subscription covering all of them. Each call attaches the handlers again, so
        /// calling it twice without ClearStates in between runs the handler twice per change.
        /// </summary>
        public void SubscribeIDs()
        {
            int port;
            int connector;

            for (port = 1; port <= NumOfPort; port++)
            {

                for (connector = 1; connector <= NumOfConnector; connector++)
                {
                    stateList[PanelHelper.GetPortConnSID(port, connector)].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnIDsPropertyChanged);
                }
            }

            // With 8 ports and 7 connectors this builds
            // "PANEL.PORT[port:1-8].CONNECTOR[con:1-7].ID", one SID that covers the whole grid.
            string sid = "PANEL.PORT[port:1-" + NumOfPort.ToString() + "].CONNECTOR[con:1-" + NumOfConnector.ToString() + "].ID";
            stateList.SubscribeSID(sid);

        }

        /// <summary>
        /// Steps run in a fixed order: unhook and remove the ID properties, then the RC-number and
        /// system-bar properties of modules found in moduleArray, then reset the module
        /// collections. It then gathers the widgets before emptying the lists, raises
        /// WidgetsRemoved, and finally renews the macro-attach subscription.
        /// </summary>
        public void ClearStates()
        {
            int port;
            int connector;
            string sid;
            for (port = 1; port <= NumOfPort; port++)
            {

                for (connector = 1; connector <= NumOfConnector; connector++)
                {
                    sid = PanelHelper.GetPortConnSID(port, connector);
                    if (stateList.CheckPropertyAvailability(sid))
                    {
                        // Removing with a new delegate instance still detaches the handler,
                        // because delegates compare equal when their target and method match.
                        stateList[sid].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnIDsPropertyChanged);
                        stateList.RemoveProperty(sid);
                    }
                }
            }

            // Only modules placed through ProcessModule are in moduleArray; modules added by
            // AddTestModules or AddTestModulesTako exist only in moduleObs, so their properties
            // are not removed here.
            foreach (Module module in moduleArray)
            {
                if (module != null)
                {
                    sid = PanelHelper.GetModuleRCSID(module.WorkplaceID, module.GroupID, module.ModuleID);
                    if (state.CheckPropertyAvailability(sid))
                    {
                        state[sid].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnRCNumberPropertyChanged);
                        state.RemoveProperty(sid);
                    }
                }
            }

            foreach (Module module in moduleArray)
            {
                if (module != null)
                {
                    sid = PanelHelper.GetSBSSID(module.WorkplaceID, module.GroupID, module.ModuleID);
                    if (state.CheckPropertyAvailability(sid))
                    {
                        state[sid].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnSystemBarDetectPropertyChanged);
                        state.RemoveProperty(sid);
                    }
                }
            }

            moduleObs.Clear();
            moduleArray = new Module[NumOfPort, NumOfConnector];

            // The widgets are copied into a separate list first, because Clear empties the same
            // collections that the ME and Misc lists expose.
            List<Widget> removedWidgets = new List<Widget>();

            foreach (WidgetList widList in mes)
            {
                removedWidgets.AddRange(widList.Widgets);
            }

            removedWidgets.AddRange(misc.Widgets);


            foreach (WidgetList widList in mes)
            {
                widList.Clear();
            }
            misc.Clear();

            if (WidgetsRemoved != null)
            {
                WidgetsRemoved(removedWidgets);
            }

            // Removes the wildcard property and subscribes again, since SubscribeToMacroAttachType
            // skips the call while the property is still available.
            UnsubscribeToMacroAttachType();
            SubscribeToMacroAttachType();
        }

        /// <summary>
        /// For workplace 1 this calls "PANEL.MACRO1.DETACHALL" with an empty parameter list.
        /// </summary>
        public void ClearAllMacroAttachments()
        {
            ParameterListDotNet parameterListDotNet = new ParameterListDotNet();


            UCPPProviderFactory.PanelInstance.CallFunctionId("PANEL.MACRO" + workplaceID.ToString() + ".DETACHALL", parameterListDotNet);
        }

        /// <summary>
        /// Builds a fixed layout straight into moduleObs, without moduleArray or ID subscriptions:
        /// module 1, 11 and 21 in each of groups 1-4, plus module 1 in groups 10-13. Each gets a
        /// fixed RC number through ProcessRCNumber. Called on the UI thread, ProcessRCNumber does
        /// not fill the widget lists, so AddWidgetLists has to follow.
        /// </summary>
        public void AddTestModules()
        {
            int groupID;
            for (groupID = 1; groupID <= 4; groupID++)
            {
                Module m1 = new Module(1, groupID, 1, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, groupID, 1, 4323);
            }
            int mID;
            for (mID = 1; mID <= 4; mID++)
            {
                Module m1 = new Module(1, mID, 11, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, mID, 11, 4330);

            }
            for (mID = 1; mID <= 4; mID++)
            {
                Module m1 = new Module(1, mID, 21, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, mID, 21, 4335);
            }


            Module m2 = new Module(1, 10, 1, 1);
            moduleObs.Add(m2);
            ProcessRCNumber(1, 10, 1, 4326);

            Module m3 = new Module(1, 11, 1, 1);
            moduleObs.Add(m3);
            ProcessRCNumber(1, 11, 1, 4340);

            Module m4 = new Module(1, 12, 1, 1);
            moduleObs.Add(m4);
            ProcessRCNumber(1, 12, 1, 4350);


            Module m5 = new Module(1, 13, 1, 1);
            moduleObs.Add(m5);
            ProcessRCNumber(1, 13, 1, 4355);



        }

        /// <summary>
        /// Same layout as AddTestModules but with other RC numbers and only groups 10-12 after the
        /// ME groups. 4741 goes through the 15-button remapping, which reads the live RC state of
        /// the other modules.
        /// </summary>
        public void AddTestModulesTako()
        {
            int groupID;
            for (groupID = 1; groupID <= 4; groupID++)
            {
                Module m1 = new Module(1, groupID, 1, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, groupID, 1, 4741);

            }
            int mID;
            for (mID = 1; mID <= 4; mID++)
            {
                Module m1 = new Module(1, mID, 11, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, mID, 11, 4723);

            }
            for (mID = 1; mID <= 4; mID++)
            {
                Module m1 = new Module(1, mID, 21, 1);
                moduleObs.Add(m1);
                ProcessRCNumber(1, mID, 21, 4720);
            }

            Module m2 = new Module(1, 10, 1, 1);
            moduleObs.Add(m2);
            ProcessRCNumber(1, 10, 1, 4739);

            Module m3 = new Module(1, 11, 1, 1);
            moduleObs.Add(m3);
            ProcessRCNumber(1, 11, 1, 4726);

            Module m4 = new Module(1, 12, 1, 1);
            moduleObs.Add(m4);
            ProcessRCNumber(1, 12, 1, 4725);
        }

        /// <summary>
        /// Duplicates are skipped inside each list, but WidgetsAdded is raised again for every
        /// module on each call.
        /// </summary>
        public void AddWidgetLists()
        {
            foreach (Module module in moduleObs)
            {
                PopulateWidgetList(module);
            }
        }

        /// <summary>
        /// For workplace 1 the SID is "PANEL.MACRO1.ATTACH.*"; the availability check keeps
        /// repeated calls from subscribing twice.
        /// </summary>
        public void SubscribeToMacroAttachType()
        {
            string sid = "PANEL.MACRO" + workplaceID.ToString() +".ATTACH.*";

            if (!Panel.Instance.StateList.CheckPropertyAvailability(sid))
            {
                Panel.Instance.StateList.SubscribeSID(sid);
            }
        }

        public void UnsubscribeToMacroAttachType()
        {
            string sid = "PANEL.MACRO" + workplaceID.ToString() + ".ATTACH.*";

            if (Panel.Instance.StateList.CheckPropertyAvailability(sid))
            {
                Panel.Instance.StateList.RemoveProperty(sid);
            }
        }
        #region Private Methods

        #region IDs Related

        /// <summary>
        /// Linear search that returns the first module with matching IDs, or null if none is found.
        /// </summary>
        Module GetModule(int wID, int gID, int mID)
        {
            foreach (Module module in moduleObs)
            {
                if (module.WorkplaceID == wID &&
                    module.GroupID == gID &&
                    module.ModuleID == mID
                    )
                {
                    return module;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on the UI thread via ProcessModuleCallBack. A port outside 1-8 or a connector
        /// outside 1-7 throws IndexOutOfRangeException before the module reaches moduleObs; the
        /// exception is only logged.
        /// </summary>
        void ProcessModule(int port, int connector, int wID, int gID, int mID)
        {
            try
            {
                
                Module module = new Module(wID, gID, mID, connector);
                moduleArray[port - 1, connector - 1] = module;
                moduleObs.Add(module);
                SubscribeRCNumber(wID, gID, mID);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }

        }

        #endregion


        #region RC Number Related

        /// <summary>
        /// RC 4379 marks a system bar and is redirected to system-bar detection instead. Any other
        /// number may be remapped by the two Karrera helpers, then used to look up widgets in the
        /// XML. For example, 4741 with one 4731 module on a lower connector in the same group
        /// becomes 47411, and the widgets under 47411 are loaded. A module not yet in moduleObs is
        /// ignored.
        /// </summary>
        void ProcessRCNumber(int wID, int gID, int mID, int rcNumber)
        {
            try
            {
                if(rcNumber == 4379)
                {
                    SubscribeSystemBarSBS(wID, gID, mID);
                    return;
                }

                
                Module module = GetModule(wID, gID, mID);
                if (module != null)
                {
                    // 4741/4728 and 4731/4734 are handled by different helpers, and the first
                    // helper's outputs (such as 47411) are not inputs of the second, so at most
                    // one remapping applies.
                    rcNumber = GetKarreraSrcSel15BtnRCNumber(module, rcNumber);
                    rcNumber = GetKarreraSrcSel10BtnRCNumber(module, rcNumber);

                    List<WidgetNameID> wgtNameIDs = moduleXmlMgr.GetWidgetNameIDs(rcNumber);

                    // With no widgets listed for this RC number, the module keeps its name and
                    // nothing is queued for the lists.
                    if (wgtNameIDs.Count != 0)
                    {
                        module.Name = moduleXmlMgr.GetModuleName(rcNumber);

                        foreach (WidgetNameID wgt in wgtNameIDs)
                        {
                            // The widget carries the remapped RC number and DefaultLevel.
                            Widget widget = new Widget(wID, gID, mID, rcNumber, wgt.ID, DefaultLevel);
                            widget.Name = wgt.Name;

                            if (!module.ContainsWidget(widget))
                            {
                                module.Add(widget);
                            }
                        }


                        // When the dispatcher is unset, or this already runs on the UI thread, the
                        // lists are not filled here; AddWidgetLists does that later.
                        if (dispatcherUIThread != null && !dispatcherUIThread.CheckAccess())
                        {
                            dispatcherUIThread.BeginInvoke(DispatcherPriority.Send, (ThreadStart)delegate()
                            {
                                PopulateWidgetList(module);
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Called only from OnSystemBarDetectPropertyChanged with 4379. Widgets are looked up by
        /// module name ("Long" or "Short"), while the module's displayed name still comes from the
        /// 4379 entry in the XML.
        /// </summary>
        void ProcessSystemBar(int wID, int gID, int mID, int rcNumber, string moduleName)
        {
            try
            {

                if(rcNumber == 4379)
                {

                    List<WidgetNameID> wgtNameIDs = moduleXmlMgr.GetSystemBarWidgetNameIDs(moduleName);

                    if(wgtNameIDs.Count != 0)
                    {
                        Module module = GetModule(wID, gID, mID);
                        if(module != null)
                        {
                            module.Name = moduleXmlMgr.GetModuleName(rcNumber);

                            foreach (WidgetNameID wgt in wgtNameIDs)
                            {
                                Widget widget = new Widget(wID, gID, mID, rcNumber, wgt.ID, DefaultLevel);
                                widget.Name = wgt.Name;

                                if (!module.ContainsWidget(widget))
                                {
                                    module.Add(widget);
                                }
                            }
                        }

                        if (dispatcherUIThread != null && !dispatcherUIThread.CheckAccess())
                        {
                            dispatcherUIThread.BeginInvoke(DispatcherPriority.Send, (ThreadStart)delegate()
                            {
                                PopulateWidgetList(module);
                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Counts modules in the same group whose current RC number is 4731 or 4734 and whose
        /// connector number is lower than this module's. A count of 1 or 2 selects a suffixed
        /// number, for example 4741 becomes 47411 or 47412 and 4728 becomes 47281 or 47282. A count
        /// of 0, or more than 2, leaves the number unchanged. For example, a 4741 module on
        /// connector 3 after 4731 modules on connectors 1 and 2 gives 47412.
        /// </summary>
        private int GetKarreraSrcSel15BtnRCNumber(Module module, int rcNumber)
        {
            if(rcNumber == 4741 || rcNumber == 4728)
            {
                int counter = 0;
                foreach (Module temp in ModuleObs)
                {
                    // Null and "ffff" values are skipped before conversion; a value that
                    // Convert.ToInt16 cannot parse throws, and ProcessRCNumber's catch logs it, so
                    // that module gets no widgets.
                    if (temp.RCNumber.Property != null && temp.RCNumber.Property.ToString() != "ffff")
                    {
                        if (module.GroupID.Equals(temp.GroupID))
                        {
                            if (Convert.ToInt16(temp.RCNumber.Property) == 4731 || Convert.ToInt16(temp.RCNumber.Property) == 4734)
                            {
                                if(module.Connector > temp.Connector)
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }

                if(rcNumber == 4741)
                {
                    if (counter == 1)
                    {
                        rcNumber = 47411;
                    }
                    else if (counter == 2)
                    {
                        rcNumber = 47412;
                    }
                }
                else if(rcNumber == 4728)
                {
                    if (counter == 1)
                    {
                        rcNumber = 47281;
                    }
                    else if (counter == 2)
                    {
                        rcNumber = 47282;
                    }
                }
            }
            return rcNumber;
        }
        /// <summary>
        /// Uses the same count as the 15-button helper; only a count of exactly 1 remaps, 4731 to
        /// 47311 and 4734 to 47341. The module's own entry never counts, because its connector is
        /// not greater than itself, so the first such module in a group keeps its plain number.
        /// </summary>
        private int GetKarreraSrcSel10BtnRCNumber(Module module, int rcNumber)
        {
            if(rcNumber == 4731 || rcNumber == 4734)
            {
                int counter = 0;
                foreach (Module temp in ModuleObs)
                {
                    if (temp.RCNumber.Property != null && temp.RCNumber.Property.ToString() != "ffff")
                    {
                        if (module.GroupID.Equals(temp.GroupID))
                        {
                            if (Convert.ToInt16(temp.RCNumber.Property) == 4731 || Convert.ToInt16(temp.RCNumber.Property) == 4734)
                            {
                                if (module.Connector > temp.Connector)
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }

                if (counter == 1)
                {
                    if(rcNumber == 4731)
                    {
                        rcNumber = 47311;
                    }
                    else if(rcNumber == 4734)
                    {
                        rcNumber = 47341;
                    }
                }
            }
            return rcNumber;
        }

        /// <summary>
        /// True only for 4323 and 4326, the two RC numbers GetWidgetLevel has ranges for.
        /// </summary>
        private bool IsBusOrAux(int rcNumber)
        {
            if (rcNumber == 4323 || rcNumber == 4326)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps widget-ID ranges to level names, only for RC 4323 and 4326. For example, 4323 with
        /// widget 215 gives "BGDANEAR_1ST", and 4326 with widget 820 gives "AUXDEL_1ST". Any other
        /// RC number, or an ID outside the ranges, gives DefaultLevel.
        /// </summary>
        private string GetWidgetLevel(int rcNumber, int widgetID)
        {
            string widgetLevel = DefaultLevel;

            if (rcNumber == 4323)
            {
                if (widgetID >= 201 && widgetID <= 235)
                {
                    widgetLevel = "BGDANEAR_1ST";
                }
                else if (widgetID >= 101 && widgetID <= 135)
                {
                    widgetLevel = "BGDBNEAR_1ST";
                }
                else if (widgetID >= 801 && widgetID <= 835)
                {
                    widgetLevel = "K1FILLNEAR_1ST";
                }
                else if (widgetID >= 501 && widgetID <= 535)
                {
                    widgetLevel = "K2FILLNEAR_1ST";
                }
            }
            else if (rcNumber == 4326)
            {
                if (widgetID >= 401 && widgetID <= 435)
                {
                    widgetLevel = "AUXDEL_1ST";
                }
                else if (widgetID >= 101 && widgetID <= 135)
                {
                    widgetLevel = "AUX1_1ST";
                }
                else if (widgetID >= 801 && widgetID <= 835)
                {
                    widgetLevel = "AUXDEL_1ST";
                }
                else if (widgetID >= 501 && widgetID <= 535)
                {
                    widgetLevel = "AUX1_1ST";
                }
            }

            return widgetLevel;
        }



        /// <summary>
        /// The handler is attached only when state reports the SID as not yet available; the
        /// property object is then read through the state indexer.
        /// </summary>
        void SubscribeRCNumber(int wID, int gID, int mID)
        {
            string sid = PanelHelper.GetModuleRCSID(wID, gID, mID);

            if (!state.CheckPropertyAvailability(sid))
            {
                state[PanelHelper.GetModuleRCSID(wID, gID, mID)].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnRCNumberPropertyChanged);
            }
        }

        /// <summary>
        /// Same pattern as SubscribeRCNumber, for the system-bar detect SID and its handler.
        /// </summary>
        void SubscribeSystemBarSBS(int wID, int gID, int mID)
        {
            string sid = PanelHelper.GetSBSSID(wID, gID, mID);

            if (!state.CheckPropertyAvailability(sid))
            {
                state[PanelHelper.GetSBSSID(wID, gID, mID)].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnSystemBarDetectPropertyChanged);
            }
        }

        #endregion RC Number Related


        /// <summary>
        /// Registers a new property for the SID in state; any exception, such as a duplicate, is
        /// logged and not rethrown.
        /// </summary>
        void AddProp(string sid)
        {
            try
            {

                PanelDeviceProperty p = new PanelDeviceProperty(sid);
                state.AddProperty(p);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion Private Methods

        #region Event Handlers
        /// <summary>
        /// Matches ProcessModule's signature so it can be handed to Dispatcher.BeginInvoke with its
        /// five arguments.
        /// </summary>
        delegate void IDsCallBack(int port, int connector, int wID, int gID, int mID);
        /// <summary>
        /// Queues ProcessModule asynchronously at Send priority only when a dispatcher is set and
        /// the caller is not on its thread; in any other case no module is created.
        /// </summary>
        void ProcessModuleCallBack(int port, int connector, int wID, int gID, int mID)
        {
            if (dispatcherUIThread != null && !dispatcherUIThread.CheckAccess())
            {
                dispatcherUIThread.BeginInvoke(DispatcherPriority.Send
                   , new IDsCallBack(ProcessModule), port, connector, wID, gID, mID);
            }
        }

        delegate void RCNumberCallBack(int wID, int gID, int mID, int rcNumber);
        delegate void SystemBarCallBack(int wID, int gID, int mID, int rcNumber, string moduleName);
        delegate void WidgetsEventCallBack(IList<Widget> widgets);

        /// <summary>
        /// Groups 1-4 go to the ME list at GroupID - 1, so group 3 fills mes[2]; every other group
        /// goes to Misc. Widgets already in the target list (same four IDs) are skipped.
        /// WidgetsAdded receives the module's whole widget collection, including widgets that were
        /// already listed.
        /// </summary>
        void PopulateWidgetList(Module module)
        {
            try
            {
                if (IsMEModule(module.GroupID))
                {
                    int groupIndex = module.GroupID - 1;
                    foreach (Widget widget in module.WidgetObs)
                    {
                        if (!ContainsWidget(widget, mes[groupIndex]))
                        {
                            mes[groupIndex].Add(widget);
                        }
                    }
                }
                else
                {
                    foreach (Widget widget in module.WidgetObs)
                    {
                        if (!ContainsWidget(widget, misc))
                        {
                            misc.Add(widget);
                        }
                    }
                }

                if (WidgetsAdded != null)
                {
                    WidgetsAdded(module.WidgetObs);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        bool IsMEModule(int groupID)
        {
            if (groupID == 1 || groupID == 2 || groupID == 3 || groupID == 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same four-ID match as Module.ContainsWidget, applied to a WidgetList; returns false for
        /// an empty list.
        /// </summary>
        bool ContainsWidget(Widget wid, WidgetList widList)
        {
            bool contains = false;

            foreach (Widget widget in widList.Widgets)
            {
                if (widget.WorkplaceID == wid.WorkplaceID &&
                    widget.GroupID == wid.GroupID &&
                    widget.ModuleID == wid.ModuleID &&
                    widget.WidgetID == wid.WidgetID
                    )
                {
                    contains = true;
                    break;
                }
            }

            return contains;

        }
        #region Updated Event Handlers
        /// <summary>
        /// The ID value is a dotted "w.g.m" string, and port and connector come from the property's
        /// SID. For example, "1.3.11" on port 2, connector 4 calls ProcessModuleCallBack(2, 4, 1,
        /// 3, 11) when workplaceID is 1. An empty value is ignored. A value with fewer than three
        /// parts, or with parts that are not numbers, throws, and the exception is logged.
        /// </summary>
        void OnIDsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                PanelDeviceProperty p = sender as PanelDeviceProperty;
                string ids =  p.Property.ToString();

                if (ids != string.Empty)
                {

                    int port = 0;
                    int connector = 0;
                    PanelHelper.GetPortConn(p.SID, out port, out connector);

                    string[] idsArr = ids.Split('.');
                    int wID = Convert.ToInt16(idsArr[0]);
                    int gID = Convert.ToInt16(idsArr[1]);
                    int mID = Convert.ToInt16(idsArr[2]);

                    if (wID == workplaceID)
                    {
                        ProcessModuleCallBack(port, connector, wID, gID, mID);
                    }

                }

            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// IDs are parsed from the SID and the value from the property; "ffff" is skipped, and any
        /// other value is converted with Convert.ToInt16 before processing.
        /// </summary>
        void OnRCNumberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                PanelDeviceProperty p = sender as PanelDeviceProperty;
                int wID = 0;
                int gID = 0;
                int mID = 0;
                PanelHelper.GetModuleIDs(p.SID, out wID, out gID, out mID);

                if (p.Property.ToString() != "ffff")
                {
                    int rcNumber = Convert.ToInt16(p.Property);
                    ProcessRCNumber(wID, gID, mID, rcNumber);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        
        /// <summary>
        /// An empty value is ignored. Only two exact values are recognised, choosing the "Long" or
        /// "Short" system-bar module name; both use RC 4379, and any other value does nothing.
        /// </summary>
        void OnSystemBarDetectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                PanelDeviceProperty p = sender as PanelDeviceProperty;
                Trace.WriteLine(p.SID.ToString());
                if(p.Property.ToString() != "")
                {
                    int wID = 0;
                    int gID = 0;
                    int mID = 0;
                    PanelHelper.GetSBSIDs(p.SID, out wID, out gID, out mID);

                    if (p.Property.ToString() == "11.01.01.01")
                    {
                        int rcNumber = 4379;
                        string moduleName = "System Bar Module Long";
                        ProcessSystemBar(wID, gID, mID, rcNumber,moduleName);
                    }
                    else if(p.Property.ToString() == "00.00.11.01")
                    {
                        int rcNumber = 4379;
                        string moduleName = "System Bar Module Short";
                        ProcessSystemBar(wID, gID, mID, rcNumber,moduleName);
                    }
                }

            }
            catch(Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #endregion Updated Event Handlers


        #endregion Event Handlers



    }
    /// <summary>
    /// Thin wrapper that does no duplicate check itself; PopulateWidgetList checks ContainsWidget
    /// before each Add.
    /// </summary>
    public class WidgetList
    {
        ObservableCollection<Widget> widgets = new ObservableCollection<Widget>();
        public ObservableCollection<Widget> Widgets
        {
            get { return widgets; }
        }

        public void Add(Widget widget)
        {
            widgets.Add(widget);
        }

        public void Clear()
        {
            widgets.Clear();
        }
    }
    /// <summary>
    /// One Widget entry read from the XML: its optional name and its numeric ID.
    /// </summary>
    public class WidgetNameID
    {
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        int id;
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public WidgetNameID(string name, int id)
        {
            this.name = name;
            this.id = id;
        }
    }
    /// <summary>
    /// Answers widget and module-name queries by running XPath expressions against Modules.xml,
    /// which is loaded once at construction.
    /// </summary>
    public class ModuleXmlMgr
    {
        XmlDocument doc = new XmlDocument();

        /// <summary>
        /// When the file is missing, doc stays empty: list queries return no nodes and single-node
        /// queries return null.
        /// </summary>
        public ModuleXmlMgr(string filePath)
        {
            if (File.Exists(filePath))
            {
                doc.Load(filePath);
            }
            else
            {
                Trace.WriteLine("Modules XML file not found", "INFO");
            }
        }
        public List<WidgetNameID> GetWidgetNameIDs(int rcNumber)
        {
            List<XmlNode> nodes = SelectNodes("//Module[@rcNumber = '" + rcNumber.ToString() + "']/Widget");
            List<WidgetNameID> wgtNameIDs = new List<WidgetNameID>();
            string name;
            XmlNode xmlName;
            int id;
            foreach(XmlNode node in nodes)
            {
                xmlName = node.SelectSingleNode("@name");
                if (xmlName != null)
                {
                    name = xmlName.Value;
                }
                else
                {
                    name = string.Empty;
                }
                id = Convert.ToInt16(node.Attributes["id"].Value);
                wgtNameIDs.Add(new WidgetNameID(name, id));
            }
            return wgtNameIDs;
        }

        /// <summary>
        /// Matches modules by their name attribute instead of rcNumber; the name is inserted
        /// between quotes in the XPath as given. Widget parsing is the same as in GetWidgetNameIDs.
        /// </summary>
        public List<WidgetNameID> GetSystemBarWidgetNameIDs(string moduleName)
        {
            List<XmlNode> nodes = SelectNodes("//Module[@name = '" + moduleName + "' ]/Widget");
            List<WidgetNameID> wgtNameIDs = new List<WidgetNameID>();
            string name;
            XmlNode xmlName;
            int id;
            foreach(XmlNode node in nodes)
            {
                xmlName = node.SelectSingleNode("@name");
                if (xmlName != null)
                {
                    name = xmlName.Value;
                }
                else
                {
                    name = string.Empty;
                }
                id = Convert.ToInt16(node.Attributes["id"].Value);
                wgtNameIDs.Add(new WidgetNameID(name, id));
            }
            return wgtNameIDs;
        }

        /// <summary>
        /// Returns the name attribute of the first module with this rcNumber.
        /// </summary>
        public string GetModuleName(int rcNumber)
        {
            XmlNode moduleNode = SelectSingleNode("//Module[@rcNumber = '" + rcNumber.ToString() + "']");
            return moduleNode.Attributes["name"].Value;
        }

        /// <summary>
        /// Copies the XmlNodeList into a List so that callers get a plain list; no match gives an
        /// empty list.
        /// </summary>
        List<XmlNode> SelectNodes(string xpath)
        {
            List<XmlNode> nodes = new List<XmlNode>();

            foreach (XmlNode node in doc.SelectNodes(xpath))
            {
                nodes.Add(node);
            }

            return nodes;
        }

        XmlNode SelectSingleNode(string xpath)
        {
            return doc.SelectSingleNode(xpath);
        }
    }
}
