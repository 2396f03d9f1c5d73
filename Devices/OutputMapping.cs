/*
 * Represents one output device by combining read-only lookups into the base class's State table
 * with three view-side values: source name, display name and checked flag. Those three values
 * raise PropertyChanged so that a bound UI refreshes. The ID is set only in the constructor and
 * has no setter. The State-backed properties hand back IProperty objects looked up by E_PID key,
 * and their getters never raise this class's PropertyChanged.
 */
using CplClient;
using System.ComponentModel;

namespace Devices
{
    public class OutputMapping : CplParameters.DeviceBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        #region Member Data


        private int myID;
        private string sourceName;

        private string outputDisplayName;

        private bool isChecked;
        #endregion

        /// <summary>
        /// Name and DID are passed to the base class, while ID is kept locally and exposed
        /// read-only.
        /// </summary>
        public OutputMapping(string Name, 
            int ID, CplClient.E_DID DID)
            : base(Name, DID)
        {
            myID = ID;
        }



        public int ID
        {
            get { return myID; }
        }

        /// <summary>
        /// Each of these getters indexes State by its E_PID key on every access instead of caching
        /// the result.
        /// </summary>
        public IProperty OutputName
        {
            get { return State[E_PID.OutputName]; }
        }

        public IProperty Origin
        {
            get { return State[E_PID.Origin]; }
        }

        public IProperty IsSideA
        {
            get { return State[E_PID.IsSideA]; }
        }

        public IProperty IsSideAOfPair
        {
            get { return State[E_PID.IsSideAOfPair]; }
        }

        public IProperty Source
        {
            get { return State[E_PID.Source]; }
        }

        public IProperty OriginSuite
        {
            get { return State[E_PID.OriginSuite]; }
        }

        public IProperty AutoTimingOn
        {
            get { return State[E_PID.AutoTimingOn]; }
        }

        public IProperty ShapingMethod
        {
            get { return State[E_PID.ShapingMethod]; }
        }

        public IProperty AuxBus
        {
            get { return State[E_PID.AuxBus]; }
        }

        public IProperty AuxBusPair
        {
            get { return State[E_PID.AuxBusPair]; }
        }

        

        /// <summary>
        /// SourceName and OutputDisplayName raise a notification on every set, even when the new
        /// value equals the old one.
        /// </summary>
        public string SourceName
        {
            get { return sourceName; }
            set 
            { 
                sourceName = value;
                OnPropertyChanged("SourceName");
            }
        }

        public string OutputDisplayName
        {
            get { return outputDisplayName; }
            set 
            { 
                outputDisplayName = value;
                OnPropertyChanged("OutputDisplayName");
            }
        }

        // This is used for the right hand window. The checkbox needs to 
        // show up that anything checked on any tab use this and only update
        // that part of the function.
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Unlike the two string setters, this one returns early when the value is
                // unchanged, so setting true twice in a row raises PropertyChanged only once.
                if (isChecked == value)
                    return;
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }


        private void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local before the null check keeps a handler removed on
            // another thread between the check and the call from causing a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


    }


}
