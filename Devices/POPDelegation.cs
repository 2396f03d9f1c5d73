using System;

namespace Devices
{
    /// <summary>
    /// This class represents objects that are POP Delegation -- POP calls executed for a subscribing
    /// object when a POP call is made that is described in a POPSubscription.
    /// </summary>
    public class POPDelegation:Object
    {
        /// <summary>
        /// Only this field and popType get values from the constructor. menuID, tidSubscription and
        /// subDelegation stay null until they are set.
        /// </summary>
        private string tid;   //The observed TID
        private string tidSubscription;   //The subscribing device's TID.
        private string menuID;   //The menuID used for observing the subscription
        /// <summary>
        /// Being an enum, this key is checked by the compiler rather than matched by spelling,
        /// unlike the string TIDs around it.
        /// </summary>
        private POPType popType;   //This type is to give the subscription enum an optimized, fixed
                                   //key for dictionary look ups. The string key is far too easy to
                                   //create repeated and unexpected errors with.

        private SubDelegation subDelegation;  //This member contains the specifics of a POP Delegation
                                              //event. This can be null for many/most POPType POPs.

        #region public properties


        /// <summary>
        /// Gets/Sets the Menu ID that this subscription was created with.
        /// Useful if implementing multiple subscriptions to a device under different menuIDs.
        /// </summary>
        public string MenuID
        {
            get { return menuID; }
            set { menuID = value; }
        }

        /// <summary>
        /// Gets/Sets the source TID for the subscription
        /// </summary>
        public string TID
        {
            get { return tid; }
            set { tid = value; }
        }

        /// <summary>
        /// Gets/Sets the subscribing device's TID
        /// </summary>
        public string TIDSubscription
        {
            get { return tidSubscription; }
            set { tidSubscription = value; }
        }

        /// <summary>
        /// This member is read/write, however it must be set in the constructor.
        /// </summary>
        public POPType POPType
        {
            // A setter is exposed despite the summary, so the type can be replaced after
            // construction. The constructor value is only the starting one.
            get { return popType; }
            set { popType = value; }
        }

        /// <summary>
        /// Get/Set's the SubDelegation member. This may be null for many POPTypes.
        /// </summary>
        public SubDelegation SubDelegation
        {
            get { return subDelegation; }
            set { subDelegation = value; }
        }

        #endregion


        /// <summary>
        /// Sets base level members for a POP delagation object -- you must set the POPType
        /// as well as the tid parameter.
        /// </summary>
        /// <param name="tid">The tid in question.</param>
        /// <param name="popType">The POP type for the subscription.</param>
        public POPDelegation(string tid, POPType popType):
            base()
        {
            // No null or empty check is made on tid. Whatever the caller passes becomes the
            // observed TID.
            this.tid = tid;
            this.popType = popType;
        }

    }
}
