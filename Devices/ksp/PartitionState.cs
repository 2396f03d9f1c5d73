/*
 * Holds the pending-transition state of one partition: which elements take part in the next
 * transition (as a bit set), its type, whether it is running, its progress and an auto-transition
 * rate. Setters store values as given with no checks, and NextTransitionElements decodes the bit
 * set through NextTransContainsElement.
 */
using System.Collections.Generic;
using CplClient;

namespace Devices.ksp
{
    public class PartitionState
    {
        #region private members

        private Partition partition;
        private short nextTransition;
        private TransitionType transitionType;
        private bool transInProgress;
        private Percent transProgress;
        private float transRate;

        #endregion

        #region	constructor

        /// <summary>
        /// Starts with no elements selected, TransitionType.Unknown, not running, zero progress and
        /// zero rate; only the partition comes from the caller.
        /// </summary>
        public PartitionState(Partition partition)
        {
            this.partition = partition;
            this.nextTransition = 0;
            this.transitionType = TransitionType.Unknown;
            this.transInProgress = false;
            this.transProgress = new Percent(0.0f);
            this.transRate = 0.0f;
        }

        #endregion

        #region public members

        public Partition Partition { get { return partition; } }

        public short NextTransitionBits { get { return nextTransition; } set { nextTransition = value; } }

        /// <summary>
        /// Builds a new list on each read, in the fixed order Background, then Key1 to Key6,
        /// whatever the bit positions; for example, bits for Key2 and Background give [Background,
        /// Key2].
        /// </summary>
        public List<TransitionElement> NextTransitionElements
        {
            get
            {
                List<TransitionElement> list = new List<TransitionElement>();

                if (NextTransContainsElement(TransitionElement.Background))
                    list.Add(TransitionElement.Background);

                if (NextTransContainsElement(TransitionElement.Key1))
                    list.Add(TransitionElement.Key1);

                if (NextTransContainsElement(TransitionElement.Key2))
                    list.Add(TransitionElement.Key2);

                if (NextTransContainsElement(TransitionElement.Key3))
                    list.Add(TransitionElement.Key3);

                if (NextTransContainsElement(TransitionElement.Key4))
                    list.Add(TransitionElement.Key4);

                if (NextTransContainsElement(TransitionElement.Key5))
                    list.Add(TransitionElement.Key5);

                if (NextTransContainsElement(TransitionElement.Key6))
                    list.Add(TransitionElement.Key6);

                return list;
            }
        }

        public TransitionType NextTransitionType { get { return transitionType; } set { transitionType = value; } }

        public bool TransitionInProgress { get { return transInProgress; } set { transInProgress = value; } }

        public Percent TransitionProgress { get { return transProgress; } set { transProgress = value; } }

        public float AutoTransRate { get { return transRate; } set { transRate = value; } }

        /// <summary>
        /// True only when every bit of element is set in nextTransition, so an element with several
        /// bits needs all of them, and an element whose value is zero would always match.
        /// </summary>
        public bool NextTransContainsElement(TransitionElement element)
        {
            return ((nextTransition & (short)element) == (short)element);
        }

        #endregion

    }

}
