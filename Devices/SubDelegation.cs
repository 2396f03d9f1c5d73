namespace Devices
{
    /// <summary>
    /// This class contains the parameters necessary to describe a POP delegation event to a subscribing device.
    /// A POP delegation event is when an action is taken by a device that the parent device controls.
    /// This class should be used to describe the exact variant of POP if more than one possible operation
    /// can occur to a given POPType on a given DID device type.
    /// </summary>
    public class SubDelegation
    {
        private CplClient.E_DID did;   //DID of device POP was executed on

        /// <summary>
        /// These three ints default to 0 and nothing here marks which one applies, so an unused
        /// field reads the same as an explicit index 0. Consumers must decide from the DID which
        /// one is meaningful.
        /// </summary>
        private int keyer;   //Applicable only for keyers
        private int background;    //Applicable only for backgrounds
        private int me;  //Applicable only for MEs

        /// <summary>
        /// All six groups start as null. The comma-separated layouts described on the properties
        /// are a convention only: nothing in this class builds, parses or checks them.
        /// </summary>
        private string parameterGroup1;   //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs
        private string parameterGroup2;  //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs
        private string parameterGroup3;   //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs
        private string parameterGroup4;   //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs
        private string parameterGroup5;   //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs
        private string parameterGroup6;   //A general purpose to put information that is not a TID, but has the same value controlled by all controlling SPOPs

        /// <summary>
        /// Null until assigned. Together with DID it picks the operation variant, so a subscriber
        /// comparing variants should treat a missing value as its own case.
        /// </summary>
        private string spopType;
        /// <summary>
        /// Held as object, so value types are boxed. Readers must cast back to the type the TID
        /// actually carries, or the cast will throw.
        /// </summary>
        private object tidValue;   //The value of the TID associated with the spop POPType variant being observed.

        #region Public Properties

        /// <summary>
        /// DID
        /// </summary>
        public CplClient.E_DID DID
        {
            // Every setter in this class stores its value as given, with no validation and no
            // change notification. A subscriber holding a reference sees later edits.
            get { return did; }
            set { did = value; }
        }

        /// <summary>
        /// Keyer for the tid. 
        /// </summary>
        public int Keyer
        {
            get { return keyer; }
            set { keyer = value; }
        }

        /// <summary>
        /// Background for the subscription task's tid
        /// </summary>
        public int Background
        {
            get { return background; }
            set { background = value; }
        }

        /// <summary>
        /// ME for the subscription task's tid
        /// </summary>
        public int ME
        {
            get { return me; }
            set { me = value; }
        }

        /// <summary>
        /// A string that contains all controlling spoptype options concatinated together; separated by comma
        /// </summary>
        public string ParameterGroup1
        {
            // An empty string and null are both possible here and are not treated alike by
            // anything in this class.
            get { return parameterGroup1; }
            set { parameterGroup1 = value; }
        }

        /// <summary>
        /// A string that only contains the controlling spoptype's shared keyer count concatinated together; separated by comma
        /// </summary>
        public string ParameterGroup2
        {
            get { return parameterGroup2; }
            set { parameterGroup2 = value; }
        }

        /// <summary>
        /// A string that only contains the controlling spoptype's shared background count concatinated together; separated by comma
        /// </summary>
        public string ParameterGroup3
        {
            get { return parameterGroup3; }
            set { parameterGroup3 = value; }
        }

        /// <summary>
        /// A string that only contains the controlling spoptype's shared ME count concatinated together; separated by comma
        /// </summary>
        public string ParameterGroup4
        {
            get { return parameterGroup4; }
            set { parameterGroup4 = value; }
        }

        /// <summary>
        /// A string that contains the subscribing task's tid concatinated together; sepatared by comma
        /// </summary>
        public string ParameterGroup5
        {
            get { return parameterGroup5; }
            set { parameterGroup5 = value; }
        }

        /// <summary>
        /// A string that contains the spoptype'stid concatinated together; sepatared by comma
        /// </summary>
        public string ParameterGroup6
        {
            get { return parameterGroup6; }
            set { parameterGroup6 = value; }
        }

        /// <summary>
        /// A string describing the exact operation that is being observed. See the SPOP calls for further documentation.
        /// </summary>
        public string SpopType
        {
            get { return spopType; }
            set { spopType = value; }
        }

        /// <summary>
        /// The value of the TID in question.
        /// </summary>
        public object TIDValue
        {
            get { return tidValue; }
            set { tidValue = value; }
        }
        #endregion
    }
}
