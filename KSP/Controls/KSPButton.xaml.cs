/*
 * A WPF button that carries a string Value dependency property and forwards each change of it to
 * its own ValueChanged event. The constructor subscribes to Value changes through a
 * DependencyPropertyDescriptor, and Loaded and Unloaded then add or remove that subscription, with
 * the valueHooked flag keeping it to one. Errors in each step are written to Trace rather than
 * thrown.
 */
using System;
using Control = System.Windows.Controls.Control;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;

namespace KSP.Controls
{
    public class KSPButton : Button
    {
        public static readonly DependencyProperty ValueProperty =
   DependencyProperty.Register("Value", typeof(string), typeof(KSPButton));

        /// <summary>
        /// True while OnValuePropertyChanged is subscribed; the constructor sets it so the first
        /// Loaded does not add a second subscription.
        /// </summary>
        private bool valueHooked;

        public KSPButton()
        {
            try {
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(KSPButton.ValueProperty, typeof(KSPButton));
                dpd.AddValueChanged(this, new EventHandler(OnValuePropertyChanged));
                valueHooked = true;
                Loaded += (s, e) => SetValueHook(true);
                // Unloaded removes the descriptor subscription and a later Loaded adds it back, so
                // a button that is unloaded and reloaded keeps exactly one handler.
                Unloaded += (s, e) => SetValueHook(false);
            } catch (Exception ex) { Trace.WriteLine("KSP_Button(): " + ex.Message, "ERROR");  }
        }
        private void SetValueHook(bool hook) {
            try {
                // Returns early when the requested state already holds, so repeated Loaded or
                // Unloaded events change nothing.
                if (hook == valueHooked)
                    return;
                DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(KSPButton.ValueProperty, typeof(KSPButton));
                if (hook)
                    dpd.AddValueChanged(this, new EventHandler(OnValuePropertyChanged));
                else
                    dpd.RemoveValueChanged(this, new EventHandler(OnValuePropertyChanged));
                valueHooked = hook;
            } catch (Exception ex) { Trace.WriteLine("SetValueHook(): " + ex.Message, "ERROR");  }
        }
        protected void OnValuePropertyChanged(object sender, EventArgs args) {
            try {
                // Passes the current Value, read after the change, as the event argument.
                if(ValueChanged != null)
                    ValueChanged(this, Value);
            } catch (Exception ex) {  Trace.WriteLine("OnValuePropertyChanged " + ex.Message, "ERROR");  }
        }
        protected void CommandPropertyChanged(object sender, EventArgs args) {
            try {
                // Sets Command to null on every call.
                SetValue(CommandProperty, null);
            } catch (Exception ex) {  Trace.WriteLine("CommandPropertyChanged(): " + ex.Message, "ERROR");  }
        }
        public string Value
        {
            get { return (string)GetValue(KSPButton.ValueProperty); }
            set { SetValue(KSPButton.ValueProperty, value); }
        }
        public delegate void ValueEventHandler(object sender, object Value);
        public event ValueEventHandler ValueChanged;

        /// <summary>
        /// Invoked when an unhandled System.Windows.UIElement.MouseLeftButtonUp routed event is raised on this element. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The System.Windows.Input.MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                base.OnMouseLeftButtonUp(e);
                // The base button may mark the release handled; clearing Handled lets
                // MouseLeftButtonUp keep routing to ancestor elements.
                e.Handled = false;
            } catch (Exception ex) { Trace.WriteLine("OnMouseLeftButtonUp(): " + ex.Message, "ERROR");  }
        }
    }
}
