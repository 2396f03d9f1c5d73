using System;
using CplClient;
using SwitcherMenuShared.DataStructures;
using System.Collections.Generic;
using System.Linq;

namespace Devices.CplParameters
{
    /// <summary>
    /// Tracks which parameter and device pairs are registered. It also keeps a separate set of
    /// devices, so a caller can tell when a device appears for the first time.
    /// </summary>
    public class CplPidHashSet
    {
        HashSet<Tuple<E_PID, E_DID>> parameterIDs = new HashSet<Tuple<E_PID, E_DID>>();
        HashSet<E_DID> deviceIDs = new HashSet<E_DID>();

        internal IEnumerable<Tuple<E_PID, E_DID>> ParameterIDs
        {
            get
            {
                return this.parameterIDs;
            }
        }

        internal IEnumerable<E_DID> DeviceIDs
        {
            get
            {
                return this.deviceIDs;
            }
        }

        public bool Add(E_PID pid, E_DID deviceID)
        {
            return this.Add(new Tuple<E_PID, E_DID>(pid, deviceID));
        }

        /// <summary>
        /// Adds a pid and did to parameterIDs and the did to deviceIDs.
        /// </summary>
        /// <param name="pidAndDid"></param>
        /// <returns>
        /// True if the did was newly added to deviceIDs or the pid/did pair was newly
        /// added to parameterIDs.  False if both were already present.
        /// </returns>
        public bool Add(Tuple<E_PID, E_DID> pidAndDid)
        {
            // Both sets are updated before the result is chosen, so neither Add call is skipped by
            // short-circuit logic.
            bool paramAdded = this.parameterIDs.Add(pidAndDid);
            bool didAdded = this.deviceIDs.Add(pidAndDid.Item2);

            //If the Deviceid was not already present in the hashmap return true, otherwise
            //return whether the pid/did pair was newly added to our parameterIDs HM.
            if (!didAdded)
            {
                return paramAdded;
            }
            return true;
        }

        /// <summary>
        /// Adds an IProperty's PID and DID to the HashMap.
        /// </summary>
        /// <param name="property"></param>
        /// <returns>
        /// true if the property's pid/did pair or its did was newly added to the
        /// hashSets
        /// </returns>
        public bool Add(IProperty property)
        {
            bool result = this.Add(property.PID, property.DID);
            return result;
        }

        /// <summary>
        /// Adds a collection of properties to the HashSet's.  This is meant to show
        /// if ANY of the items added an entry.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public bool AddRange(IEnumerable<IProperty> properties)
        {
            bool result = false;
            // The |= operator does not short-circuit, so every property is added even after one
            // has already returned true.
            properties.ToList().ForEach(p => result |= this.Add(p));
            return result;
        }

        public bool Contain(IProperty property)
        {
            bool result = false;

            Tuple<E_PID, E_DID> tuple = new Tuple<E_PID, E_DID>(property.PID, property.DID);

            // Tuple compares by value, so a newly built pair matches an entry that was stored
            // earlier.
            if (parameterIDs.Contains(tuple))
            {
                result = true;
            }

            return result;
        }

        public void Clear()
        {
            this.parameterIDs.Clear();
            this.deviceIDs.Clear();
        }
    }
}
