using System.Windows.Controls;

namespace KSP.Controls
{
    /// <summary>
    /// The soft panel's radio button: the buttons of one panel form one group.
    /// </summary>
    public class KSPRadioButton : RadioButton
    {
    }
}
