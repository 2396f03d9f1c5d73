/*
 * A WPF user control that exposes a bindable string Label through a registered dependency
 * property; its visual content is built by the constructor's component initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace KSP.Controls
{
    public partial class KSPGroupBracket : UserControl
    {
            public KSPGroupBracket()
            {
                InitializeComponent();
            }

            /// <summary>
            /// Registered without metadata, so Label defaults to null.
            /// </summary>
            public static readonly DependencyProperty LabelProperty =
                DependencyProperty.Register("Label", typeof(String), typeof(KSPGroupBracket));
            /// <summary>
            /// XAML bindings and styles bypass this wrapper, so logic added to it won't run for
            /// them.
            /// </summary>
            public String Label
            {
                get { return (String)GetValue(LabelProperty); }
                set { SetValue(LabelProperty, value); }
            }
    }

}
