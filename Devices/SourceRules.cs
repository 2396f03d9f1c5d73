/*
 * Holds source-rule state: ten ListSourceRules objects, one MERulesHold device for each partition
 * and ME index, and a ListSourceRulesPattern, all created in the constructor. Subscribe attaches
 * this object's handlers to each list's ListReady event and subscribes the lists; Unsubscribe
 * detaches the handlers and unsubscribes the same lists. ListReady from any of the ten lists is
 * raised again as this object's ListReady. Pattern-list readiness is raised as
 * SrcRulesPattListReady. Current holds a selected MERulesHold and reports changes through
 * PropertyChanged.
 */
using System;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

using LogNut;
using CplClient;

using Devices.CplParameters;

namespace Devices
{
    public sealed class SourceRules : INotifyPropertyChanged
    {
        #region Nested types

        public class MERulesHold : DeviceBase
        {
            /// <summary>
            /// The DID is 50331648 + partID * 16 + MEID; for example, partition 1 with MEID 2 gives
            /// 50331648 + 18. MEID values up to 15 stay distinct within a partition.
            /// </summary>
            internal MERulesHold(string Name, int partID, int MEID) :
                base(Name, (E_DID)(50331648 + partID * 16 + MEID))
            { }

            public IProperty RulesHold
            {
                get
                {
                    return State[(E_PID)4164];
                }
            }
        }

        /// <summary>
        /// ME50 and ME5 share the value 4, which is also Last. EDPM1 and DSK fall outside
        /// First..Last, so the constructor creates no MERulesHold for them.
        /// </summary>
        public static class MEIDType
        {
            public const int First = 0;
            public const int ME1 = 0;
            public const int ME2 = 1;
            public const int ME3 = 2;
            public const int ME4 = 3;
            public const int ME50 = 4;
            public const int ME5 = 4;
            public const int Last = 4;
            public const int EDPM1 = 10;
            public const int DSK = 15;
        }

        public static class PartitionType
        {
            public const int Primary = 0;
            public const int Secondary = 1;
        }

        #endregion

        #region Variables

        public ListSourceRulesPattern sourceRulesPattern;

        private ObservableCollection<ListSourceRules> _srcRules = new ObservableCollection<ListSourceRules>();

        private List<MERulesHold> _rules = new List<MERulesHold>();
        public List<MERulesHold> SourcesRulesHold
        {
            get
            {
                return _rules;
            }
        }
        
        public ObservableCollection<ListSourceRules> Sources
        {
            get
            {
                return _srcRules;
            }
        }
        
        private MERulesHold currentMERH;
        public MERulesHold Current
        {
            get
            {
                return currentMERH;
            }
            set
            {
                currentMERH = value;
                // PropertyChanged is raised on every assignment, even when the same value is set
                // again.
                this.OnPropertyChanged("Current");
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Puts the ME index before the partition: MEID 2 in partition 1 gives "RulesHold2-1".
        /// </summary>
        private string getName(int partID, int MEID)
        {
            return String.Format("RulesHold{0}-{1}", MEID, partID);
        }

        #endregion

        #region Public Method

        public SourceRules()
        {
            try
            {
                // Creates lists with IDs 1 through 10, each subscribed for carousel and list
                // updates.
                for (ushort i = 1; i < 11; i++)
                {
                    this._srcRules.Add(new ListSourceRules(i, E_SubscribeFlags.Carousel | E_SubscribeFlags.List));
                }
                
                // Creates 2 × 5 = 10 devices ordered by partition and then ME index, so entry
                // partitionID * 5 + MEID holds that pair.
                for (int partitionID = PartitionType.Primary; partitionID <= PartitionType.Secondary; partitionID++)
                {
                    for (int i = MEIDType.First; i <= MEIDType.Last; i++)
                    {
                        string name = getName(partitionID, i);
                        this._rules.Add(new MERulesHold(name, partitionID, i));
                    }
                }

                sourceRulesPattern = new ListSourceRulesPattern(E_SubscribeFlags.List);                         
            }
            catch(Exception e)
            {
                // An exception is logged and swallowed here. That leaves the collections partly
                // filled and sourceRulesPattern possibly null.
                LogManager.LogException(e);
            }
        }

        public void Subscribe(Dispatcher dispatcher)
        {

            subscribeToSrcRulesList(dispatcher);
            this.SubscribeToSrcRulesPattList(dispatcher);
        }

        public void Unsubscribe()
        {
            unsubscribeToSrcRulesList();
            this.UnsubscribeToSrcRulesPattList();
        }
        #endregion

        #region events to subscribe
        
        public event EventHandler ListReady;

        private void subscribeToSrcRulesList(Dispatcher dispatcher)
        {
            for (int i = 0; i < _srcRules.Count; i++)
            {
                    ListSourceRules bus = _srcRules[i];
                    // Every list gets the same handler, so this object's ListReady fires once for
                    // each list that becomes ready, without saying which list.
                    bus.ListReady += new EventHandler(item_ListReadyEvent);
                    bus.Subscribe();
            }
        }

        private void item_ListReadyEvent(object sender, EventArgs e)
        {
            try
            {
                // The null check avoids invoking an event that has no subscribers.
                if (this.ListReady != null)
                {
                    this.ListReady(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        
        private void unsubscribeToSrcRulesList()
        {
            for (int i = 0; i < _srcRules.Count; i++)
            {
                ListSourceRules bus = _srcRules[i];
                // A new delegate built from the same target and method compares equal, so this
                // removes the handler added in subscribeToSrcRulesList.
                bus.ListReady -= new EventHandler(item_ListReadyEvent);
                bus.Unsubscribe();
            }
        }        
        
        public event EventHandler SrcRulesPattListReady;
        private void SubscribeToSrcRulesPattList(Dispatcher dispatcher)
        {
            sourceRulesPattern.ListReady += new EventHandler(SrcRulesPatt_ListReadyEvent);
            sourceRulesPattern.Subscribe();
        }
        private void UnsubscribeToSrcRulesPattList()
        {
            sourceRulesPattern.ListReady -= new EventHandler(SrcRulesPatt_ListReadyEvent);
            sourceRulesPattern.Unsubscribe();
        }
        private void SrcRulesPatt_ListReadyEvent(object sender, EventArgs e)
        {
            try
            {
                if (this.SrcRulesPattListReady != null)
                {
                    // The sender passed to handlers is the pattern list's ItemList, not this
                    // object.
                    this.SrcRulesPattListReady(sourceRulesPattern.ItemList, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        #endregion

        #region INotifyPropertyChanged Element

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // The handler is copied to a local so that a subscriber removed between the check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
