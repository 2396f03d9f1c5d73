/*
 * Keeps per-panel tables of state properties keyed by a string SID, and sends writes to those
 * properties to the panel as function calls. Assigning `PanelDeviceProperty.Property` runs its
 * `PanelDeviceFunction`, which builds a `ParameterListDotNet` and calls
 * `UCPPProviderFactory.PanelInstance.CallFunctionId`. The value the getter returns changes only
 * through the internal `SetProperty`, which also raises `PropertyChanged`. `PanelDeviceState` and
 * `PanelDeviceStateList` create missing properties on first lookup through an `AddPanelProperty`
 * handler. `PanelDeviceState` also raises `AddSubscription` on that lookup, while
 * `PanelDeviceStateList` leaves it to `SubscribeSID`. `PanelHelper` builds dot-separated SID
 * strings and parses numbers back out of them.
 */
using System;
using System.Collections.Generic;
using Devices.UcppDotNet;
using CplClient;
using System.ComponentModel;

namespace Devices
{
    /// <summary>
    /// Name/value pair that `PanelDeviceFunction.Execute` copies into the parameter list sent with
    /// a function call.
    /// </summary>
    public class Parameter
    {
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        object value;
        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public Parameter(string name, object value)
        {
            this.name = name;
            this.value = value;
        }
    }

      
    public class PanelDeviceFunction
    {
        string fID;
        /// <summary>
        /// Parameters sent with every call of this function, ahead of the caller's value; null when
        /// none were given.
        /// </summary>
        Parameter[] presetParameters;

        public PanelDeviceFunction(string fid)
        {
            fID = fid;
        }

        public PanelDeviceFunction(string fid, Parameter[] presetparameters)
        {
            fID = fid;
            if (presetparameters != null)
            {
                // Clone copies only the array, so the caller can later change its own array
                // without affecting this function, but the `Parameter` objects themselves are
                // shared.
                presetParameters = (Parameter[])presetparameters.Clone();
            }
        }

        /// <summary>
        /// Builds a new parameter list on each call, so nothing carries over between calls. Presets
        /// are added first and the caller's value last; a null value sends the presets alone.
        /// </summary>
        public void Execute(Parameter value)
        {
            ParameterListDotNet newparmlist = new ParameterListDotNet();
            if (presetParameters != null)
            {
                foreach (Parameter p in presetParameters)
                {
                    newparmlist.AddValue(p.Name, p.Value);
                }
            }

            if (value != null)
            {
                newparmlist.AddValue(value.Name, value.Value);
            }

            UCPPProviderFactory.PanelInstance.CallFunctionId(fID, newparmlist);
        }
    }

    /// <summary>
    /// A panel state value with write-through: reads return the last value pushed in through
    /// `SetProperty`, and writes go to the panel through `Function`.
    /// </summary>
    public class PanelDeviceProperty : INotifyPropertyChanged, IProperty
    {
        string sID;
        PanelDeviceFunction function;
        string valueName;
        object stateValue;

        public PanelDeviceFunction Function 
        {
            get { return function; }
            set { function = value; }
        }

        public string ValueName
        {
            get { return valueName; }
            set { valueName = value; }
        }

        public string SID
        {
            get { return sID; }
            set { sID = value; }
        }

        /// <summary>
        /// The setter does not store the value. The getter still returns the old value until the
        /// panel's reply arrives through `SetProperty`. The written value is sent under
        /// `ValueName`; with a null `Function` the write is dropped.
        /// </summary>
        public object Property
        {
            get { return stateValue; }
            set
            {
                if (function != null)
                {
                    function.Execute(new Parameter(valueName, value));
                }
            }
        }

        /// <summary>
        /// Entry point for incoming state. It stores the value and raises `PropertyChanged` with
        /// the name "Property", so bound listeners re-read the getter.
        /// </summary>
        internal void SetProperty(object value)
        {
            stateValue = value;
            OnPropertyChanged("Property");
        }

        /// <summary>
        /// Passes a null function id, so `Function` is still a non-null `PanelDeviceFunction`,
        /// built with a null id and no presets.
        /// </summary>
        public PanelDeviceProperty(string sid) : this(sid, null, null, null) { }

        public PanelDeviceProperty(string sid, string fid, string valuename)
            : this(sid, fid, valuename, null)
        {

        }

        public PanelDeviceProperty(string sid, string fid, string valuename, Parameter[] presetparameters)
        {
            sID = sid;
            valueName = valuename;
            function = new PanelDeviceFunction(fid, presetparameters);
        }

        /// <summary>
        /// Lets several properties share one `PanelDeviceFunction` instance instead of each
        /// building its own.
        /// </summary>
        public PanelDeviceProperty(string sid, PanelDeviceFunction func, string valuename)
        {
            sID = sid;
            valueName = valuename;
            function = func;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot leave a null invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #region Not implemented IProperty members

        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unlike the other members in this region, PID answers without throwing, returning
        /// `E_PID.PID_NONE`.
        /// </summary>
        public E_PID PID
        {
            get { return E_PID.PID_NONE; }
        }

        public E_DID DID
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public E_Cpl2SetType SetType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Reset(E_SubscribeFlags flag)
        {
            throw new NotImplementedException();
        }

        public void SetDefaultProperty(Type type)
        {
            throw new NotImplementedException();
        }

        #endregion

    }

    /// <summary>
    /// SID-keyed table that creates missing properties on demand and asks for a subscription
    /// whenever a property is created or found without a value.
    /// </summary>
    public class PanelDeviceState
    {
        public delegate PanelDeviceProperty AddPropertyEventHandler(string sid);
        /// <summary>
        /// Factory for missing properties. With more than one handler attached, the value returned
        /// by the last handler is the one used.
        /// </summary>
        public event AddPropertyEventHandler AddPanelProperty;

        public delegate void AddSubscriptionEventHandler(string sid);
        public event AddSubscriptionEventHandler AddSubscription;

        Dictionary<string, PanelDeviceProperty> state;

        /// <summary>
        /// Starts empty. Properties appear only through `GetProperty`'s factory path, `AddProperty`
        /// or `SetProperty`.
        /// </summary>
        public PanelDeviceState() {
            state = new Dictionary<string, PanelDeviceProperty>();
        }

        // Indexer for reading/setting a property
        public PanelDeviceProperty this[string sid]
        {
            get { return GetProperty(sid); }
            set { SetProperty(sid, value); }
        }

        // Get a PanelDeviceProperty - Used in device layer 
        public PanelDeviceProperty GetProperty(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            state.TryGetValue(sid, out panelDeviceProperty);

            // With no `AddPanelProperty` handler attached, a missing SID simply returns null and
            // nothing is added or subscribed.
            if (panelDeviceProperty == null)
            {
                if (AddPanelProperty != null)
                {
                    // Call the event handler - to create a new panel property
                    panelDeviceProperty = AddPanelProperty(sid);
                    // Add it to the state
                    AddProperty(panelDeviceProperty);
                    // Update the CPL about the addition of a new property
                    if (AddSubscription != null)
                        AddSubscription(sid);
                }
            }
            else
            {   // Property is available
                // Check if value is null and subscription was earlier reset because of 0 ref count
                // Update the subscription with CPL
                if (panelDeviceProperty.Property == null)
                {
                    // A present property whose value is still null gets `AddSubscription` raised
                    // again on every read until a value arrives through `SetProperty`.
                    if (AddSubscription != null)
                        AddSubscription(sid);
                }
            }
            return panelDeviceProperty;
        }

        /// <summary>
        /// Plain lookup with no side effects: a missing SID returns null without calling the
        /// factory or raising `AddSubscription`.
        /// </summary>
        internal PanelDeviceProperty GetPropertyToWrite(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            state.TryGetValue(sid, out panelDeviceProperty);
            return panelDeviceProperty;
        }

        // Set a PanelDeviceProperty - Used in device layer 
        public void SetProperty(string sid, PanelDeviceProperty property)
        {
            // Overwrites any existing entry for sid, unlike `AddProperty`, which keeps the first
            // one.
            state[sid] = property;
        }

        // Add a PanelDeviceProperty
        public void AddProperty(PanelDeviceProperty property)
        {
            PanelDeviceProperty oldpanelDeviceProperty = null;
            // Keeps the first property registered for a SID; a later one with the same SID is
            // ignored, so existing listeners stay attached to the original object.
            if (state.TryGetValue(property.SID, out oldpanelDeviceProperty) == false)
            {
                state[property.SID] = property;
            }
        }

        /// <summary>
        /// Checks only the table, so it neither creates a property nor raises an event.
        /// </summary>
        public bool CheckPropertyAvailability(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            if (state.TryGetValue(sid, out panelDeviceProperty) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Remove a PanelDeviceProperty
        public void RemoveProperty(string sid)
        {
            state.Remove(sid);
        }

        // Get all preoperties
        public List<PanelDeviceProperty> GetAllProperties()
        {
            // Returns a snapshot list, so callers may add or remove entries while iterating it
            // without disturbing the dictionary enumeration.
            List<PanelDeviceProperty> properties = new List<PanelDeviceProperty>();
            foreach (KeyValuePair<string, PanelDeviceProperty> kvp in state)
            {
                properties.Add(kvp.Value);
            }

            return properties;
        }
    }

    /// <summary>
    /// Same table as `PanelDeviceState`, except `GetProperty` never raises `AddSubscription`. The
    /// device layer decides when to subscribe through `SubscribeSID`.
    /// </summary>
    public class PanelDeviceStateList
    {
        public delegate PanelDeviceProperty AddPropertyEventHandler(string sid);
        public event AddPropertyEventHandler AddPanelProperty;

        public delegate void AddSubscriptionEventHandler(string sid);
        public event AddSubscriptionEventHandler AddSubscription;

        Dictionary<string, PanelDeviceProperty> state;

        public PanelDeviceStateList()
        {
            state = new Dictionary<string, PanelDeviceProperty>();
        }

        // Indexer for reading/setting a property
        public PanelDeviceProperty this[string sid]
        {
            get { return GetProperty(sid); }
            set { SetProperty(sid, value); }
        }

        // Get a PanelDeviceProperty - Used in device layer 
        public PanelDeviceProperty GetProperty(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            state.TryGetValue(sid, out panelDeviceProperty);

            // A missing SID is created through the factory and stored by its SID. A property found
            // with a null value is returned as is, without resubscribing.
            if (panelDeviceProperty == null)
            {
                if (AddPanelProperty != null)
                {
                    // Call the event handler - to create a new panel property
                    panelDeviceProperty = AddPanelProperty(sid);
                    // Add it to the state
                    AddProperty(panelDeviceProperty);
                }
            }

            return panelDeviceProperty;
        }

        internal PanelDeviceProperty GetPropertyToWrite(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            state.TryGetValue(sid, out panelDeviceProperty);
            return panelDeviceProperty;
        }

        // Set a PanelDeviceProperty - Used in device layer 
        public void SetProperty(string sid, PanelDeviceProperty property)
        {
            state[sid] = property;
        }

        // Add a PanelDeviceProperty
        public void AddProperty(PanelDeviceProperty property)
        {
            PanelDeviceProperty oldpanelDeviceProperty = null;
            if (!state.TryGetValue(property.SID, out oldpanelDeviceProperty))
            {
                state[property.SID] = property;
            }
        }

        public bool CheckPropertyAvailability(string sid)
        {
            PanelDeviceProperty panelDeviceProperty = null;
            if (state.TryGetValue(sid, out panelDeviceProperty) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Remove a PanelDeviceProperty
        public void RemoveProperty(string sid)
        {
            state.Remove(sid);
        }

        // Get all preoperties
        public List<PanelDeviceProperty> GetAllProperties()
        {
            List<PanelDeviceProperty> properties = new List<PanelDeviceProperty>();
            foreach (KeyValuePair<string, PanelDeviceProperty> kvp in state)
            {
                properties.Add(kvp.Value);
            }

            return properties;
        }

        // Device layer will use this call to raise the AddSubscription event
        public void SubscribeSID(string sid)
        {
            // Raises the event directly, so at least one `AddSubscription` handler must be
            // attached before this is called.
            AddSubscription(sid);
        }
    }

    /// <summary>
    /// Builds and parses SID strings whose numeric fields sit at fixed dot-separated positions.
    /// </summary>
    public class PanelHelper
    {
        /// <summary>
        /// For example port 3, connector 12 gives "PANEL.PORT3.CONNECTOR12.ID", which `GetPortConn`
        /// parses back.
        /// </summary>
        public static string GetPortConnSID(int port, int connector)
        {
            string sid = "PANEL.PORT" + port.ToString() +
                         ".CONNECTOR" + connector.ToString() + ".ID";
            return sid;
        }

        /// <summary>
        /// Splits on dots and strips the fixed prefixes: "PORT3" minus its first 4 characters gives
        /// 3, and "CONNECTOR12" minus its first 9 gives 12. `Convert.ToInt16` throws on non-numeric
        /// text or values outside the short range.
        /// </summary>
        public static void GetPortConn(string sid, out int port, out int connector)
        {
            string[] sidSlice = sid.Split('.');
            string strPort = sidSlice[1].ToString();
            port = System.Convert.ToInt16(strPort.Substring(4));
            string strConnector = sidSlice[2].ToString();
            connector = System.Convert.ToInt16(strConnector.Substring(9));
        }

        /// <summary>
        /// For example 1, 2, 3 gives "PANEL.MODULE.1.2.3.MODULE.ID". The ids sit at dot positions
        /// 2, 3 and 4, which `GetModuleIDs` reads.
        /// </summary>
        public static string GetModuleRCSID(int workplaceID, int groupID, int moduleID)
        {
            string sid = "PANEL.MODULE." + workplaceID.ToString() + "." +
                       groupID.ToString() + "." + moduleID.ToString() + ".MODULE.ID";
            return sid;
        }

        /// <summary>
        /// Reads dot slices 2, 3 and 4. "PANEL.MODULE.1.2.3.MODULE.ID" gives workplace 1, group 2
        /// and module 3, and fewer slices throws `IndexOutOfRangeException`.
        /// </summary>
        public static void GetModuleIDs(string sid, out int workplaceID, out int groupID, out int moduleID)
        {
            string[] sidSlice = sid.Split('.');
            string strWorkplaceId = sidSlice[2].ToString();
            workplaceID = System.Convert.ToInt16(strWorkplaceId.ToString());
            string strGroupId = sidSlice[3].ToString();
            groupID = System.Convert.ToInt16(strGroupId.ToString());
            string strModuleId = sidSlice[4].ToString();
            moduleID = System.Convert.ToInt16(strModuleId.ToString());
        }

        public static string GetMacroSID(int workplaceID, int groupID, int moduleID, int widgetID, string level, string attachmentType)
        {
            string swpId = workplaceID.ToString();
            string sgId = groupID.ToString();
            string smId = moduleID.ToString();
            string swgId = widgetID.ToString();

            // Placeholders {0} and {1} both receive the workplace id. Workplace 1, group 2, module
            // 3, widget 4, level "L" and type "T" give "PANEL.MACRO1.ATTACH.1.2.3.4.L.T".
            string sid = string.Format("PANEL.MACRO{0}.ATTACH.{1}.{2}.{3}.{4}.{5}.{6}",
                        swpId, swpId, sgId, smId, swgId, level, attachmentType);
            return sid;
        }

        public static string GetButtonEventTID(int workplaceID, int groupID, int moduleID, int widgetID)
        {
            string swpId = workplaceID.ToString();
            string sgId = groupID.ToString();
            string smId = moduleID.ToString();
            // The result depends only on the workplace, group and module ids. For example 1, 2, 3
            // gives "PANEL.BUTTON.1.2.3.DOWN".
            string sid = string.Format("PANEL.BUTTON.{0}.{1}.{2}.DOWN",
                        swpId, sgId, smId);
            return sid;
        }

        /// <summary>
        /// For example 1, 2, 3 gives "PANEL.MODULE.1.2.3.SBS"; `GetSBSIDs` reads the same three
        /// positions back.
        /// </summary>
        public static string GetSBSSID(int workplaceID, int groupID, int moduleID)
        {
            string sid = string.Format("PANEL.MODULE.{0}.{1}.{2}.SBS",
                        workplaceID.ToString(), groupID.ToString(), moduleID.ToString());
            return sid;
        }

        /// <summary>
        /// Parses the same slice positions as `GetModuleIDs`, so it also accepts module RC SIDs.
        /// "PANEL.MODULE.1.2.3.SBS" gives 1, 2 and 3.
        /// </summary>
        public static void GetSBSIDs(string sid, out int workplaceID, out int groupID, out int moduleID)
        {
            string[] sidSlice = sid.Split('.');
            string strWorkplaceId = sidSlice[2].ToString();
            workplaceID = System.Convert.ToInt16(strWorkplaceId.ToString());
            string strGroupId = sidSlice[3].ToString();
            groupID = System.Convert.ToInt16(strGroupId.ToString());
            string strModuleId = sidSlice[4].ToString();
            moduleID = System.Convert.ToInt16(strModuleId.ToString());
        }

    }
}
