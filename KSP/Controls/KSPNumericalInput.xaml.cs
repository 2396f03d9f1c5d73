#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Media.Animation;

#endregion

namespace KSP.Controls {
  public partial class KSPNumericalInput : System.Windows.Window {
    public event EnterEventHandler Enter;
    public delegate void EnterEventHandler(object sender, Object Value);

    public event CancelEventHandler Cancel;
    public delegate void CancelEventHandler(object sender);

    #region PRIVATE VARIABLES

    private double maxRange;
    private double minRange;
    private double knobMax;
    private double knobMin;
    private object input;

    #endregion

    #region PUBLIC PROPERTIES

    public double MaxRange { get { return maxRange; } set { maxRange = value; } }

    public double MinRange { get { return minRange; } set { minRange = value; } }

    public double KnobMax { get { return knobMax; } set { knobMax = value; } }

    public double KnobMin { get { return knobMin; } set { knobMin = value; } }

    /// <summary>
    /// Setting Input also loads the text box, cut at the first '%' or '°' and fully selected, so
    /// "45°" shows as 45 and "12.5 %" as "12.5 ". OnUndo reloads from the same value.
    /// </summary>
    public object Input {
      get { return input; }
      set {
        input = value;
        PropertyButton_Clicked();
      }
    }
    #endregion

    public KSPNumericalInput() {
      InitializeComponent();
    }

    protected override void OnKeyDown(KeyEventArgs e) {
      if (e.Key == Key.Enter || e.Key == Key.Return) {
        OnButtonEnter(this.button_enter, null);
      }
      else if (e.Key == Key.Escape) {
        this.OnCancel(this.button_Cancel, null);
      }
    }

    #region PRIVATE METHODS

    private void PropertyButton_Clicked() {
      try {
        if (input != null) {
          String s = this.Input.ToString();
          int index = s.IndexOfAny(new char[] { '%', '°' });
          if (index >= 0)
            s = s.Remove(index);
          Text_Input.Text = s;
          Text_Input.SelectAll();
        }
        Text_Input.Focus();
      }
      catch { }
    }

    /// <summary>
    /// Sets the header of the a dialog to the named message
    /// </summary>
    /// <param name="headerMsg"></param>
    public void SetHeaderMsg(String headerMsg) {
      this.Header_Label.Text = headerMsg;
    }

    /// <summary>
    /// Function to handle the event when user clicks on a number button. It will
    /// add the text to the text box at the proper position based on current caret
    /// position.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnNumClick(object sender, System.Windows.RoutedEventArgs e) {

        //Check if there's a 0 there
      if (Text_Input.Text == "0")
        Text_Input.Text = "";
      //If a selection is present, clear it
      if (Text_Input.SelectionLength != 0) {
        Text_Input.SelectedText = "";
      }
      //get the current Text as a string
      // Convert the current string to double
      String result = Text_Input.Text;
      // Any selection is already deleted here, even if the sign or length check below then rejects
      // the digit.
      int selSt = Text_Input.SelectionStart;
      // With no sign IndexOf gives -1, which never equals a caret position; with a leading '-',
      // caret 0 would put the digit before the sign.
      int negIndex = Text_Input.Text.IndexOf('-');

      //If we are typing at the -, take no action
      if (negIndex == selSt) {
        Text_Input.Focus();
        return;
      }

      double currentDisp = Convert.ToDouble(result + Convert.ToDouble((sender as KSPButton).Value));

      //Only take action if the number of characters is < 8
      if (Text_Input.Text.Length >= 8) {
        Text_Input.Focus();
        return;
      }
      // Add the value from button to the current value
      Text_Input.Text = Text_Input.Text.Insert(Text_Input.SelectionStart, (sender as KSPButton).Value);
      // The caret goes to the end after every digit, even one inserted mid-text.
      Text_Input.SelectionStart = Text_Input.Text.Length;
      Text_Input.Select(Text_Input.SelectionStart, Text_Input.SelectionStart);
      Text_Input.Focus();
    }

    //Dumb function to change the + - sign next to the TextBox
    private void OnPosNegClick(object sender, RoutedEventArgs e) {
      int selSt = Text_Input.SelectionStart;
      
      // Expects the '-' to be the first character, since Substring(1) drops index 0.
      if (Text_Input.Text.IndexOf('-') >= 0) {
        Text_Input.Text = Text_Input.Text.Substring(1);
        if (Text_Input.SelectionStart == 0)
          Text_Input.SelectionStart = 0;
        else
          Text_Input.SelectionStart = selSt - 1;
      }
      else {
        Text_Input.Text = '-' + Text_Input.Text;
        Text_Input.SelectionStart = selSt + 1;
      }
      // The caret always ends after the last character, whatever the selection moves above did.
      Text_Input.CaretIndex = Text_Input.Text.Length;
      Text_Input.Focus();
    }

    private void OnDotClick(object sender, RoutedEventArgs e) {
      // Also true for an empty box, where both lengths are 0, and for text fully selected by Input
      // or Undo, so the dot replaces everything; otherwise a second dot is ignored.
      if(Text_Input.SelectionLength == Text_Input.Text.Length)
      {
        Text_Input.Text = ".";
        Text_Input.SelectionStart = Text_Input.Text.Length;
      }
      else if (Text_Input.Text.IndexOfAny(new char[] { '.' }) < 0) {
        Text_Input.Text = Text_Input.Text.Insert(Text_Input.SelectionStart, ".");
        Text_Input.SelectionStart = Text_Input.Text.Length;
      }
      Text_Input.Focus();
    }

    //Clear the Text Box
    private void OnCEClick(object sender, RoutedEventArgs e) {
      Text_Input.Text = "";
      Text_Input.Focus();
    }

    /// <summary>
    /// Moves the caret backward or forward.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnShiftClick(object sender, RoutedEventArgs e) {

      // Find whether the button is a move backward button
      // or move forward button.
      // Action for move backward button.
      if ((sender as KSPButton).Value == "Back") {
        // If a selection is present, set Selection Start to the
        // start of the selection.
        if (Text_Input.SelectionLength != 0) {
            Text_Input.CaretIndex = Text_Input.SelectionStart;
        }  // Actions for no selection
        else if (Text_Input.SelectionStart != 0) {
          Text_Input.CaretIndex = Text_Input.CaretIndex - 1;
        }
      } // Actions for move forward button
      else if ((sender as KSPButton).Value == "Forward") {

        if (Text_Input.SelectionLength != 0) {
            Text_Input.CaretIndex = Text_Input.SelectionStart + Text_Input.SelectionLength;
        } else {
          Text_Input.CaretIndex = Text_Input.CaretIndex + 1;
        }
      }
      Text_Input.Focus();
    }

    private void OnBackClick(object sender, RoutedEventArgs e) {
      //If there's nothing selected and the user isn't at the beginning, backspace
      if (Text_Input.SelectionLength == 0 && Text_Input.SelectionStart != 0) {
        Text_Input.SelectionStart = Text_Input.SelectionStart - 1;
        Text_Input.SelectionLength = 1;
        Text_Input.SelectedText = "";
      } 
      //If there's something highlighted, delete that instead
      else if (Text_Input.SelectionLength > 0) {
          Text_Input.SelectedText = "";
      }
        Text_Input.Focus();
    }

    private void OnButtonEnter(object sender, RoutedEventArgs e) {

      try {
        //If the user hits enter, but hasn't entered anything, don't break the program
        if (Text_Input.Text == "") {
          Text_Input.Focus();
          return;
        }
        // From here Input returns the entered string rather than the value the caller set.
        input = Text_Input.Text;
        if (input == null) {
          this.Close();
        }
        else {
          // Subscribers get the raw text, unparsed; MinRange, MaxRange, KnobMin and KnobMax are
          // not applied here.
          if (this.Enter != null)
            this.Enter(this, this.input);
          Text_Input.Text = "";
          // Setting DialogResult throws InvalidOperationException unless the window was opened
          // with ShowDialog; the catch below then traces it and the window stays open, although
          // Enter has already fired and the text is cleared.
          DialogResult = true;
          this.Close();
        }
      }
      catch (System.Exception ex) {
        Trace.WriteLine("SWR_Num_Input.OnButtonEnter:" + ex.Message);
      }

    }

    private void OnCancel(object sender, RoutedEventArgs e) {
      if (Cancel != null)
        Cancel(this);
      // Closing without setting DialogResult makes ShowDialog return false.
      this.Close();
    }

    private void OnUndo(object sender, RoutedEventArgs e) {
      // Restores the value last given to Input, discarding all edits at once rather than one step.
      if (input != null) {
        String s = this.Input.ToString();
        int index = s.IndexOfAny(new char[] { '%', '°' });
        if (index >= 0)
          s = s.Remove(index);
        Text_Input.Text = s;
        Text_Input.SelectAll();
      }
      Text_Input.Focus();
    }

    /// <summary>
    /// Caps the text at 8 characters, sign and decimal point included; longer text, such as a
    /// paste, keeps its first 8, so "123456789" becomes "12345678".
    /// </summary>
    private void onTextChanged(object sender, TextChangedEventArgs e) {
      //Init (most numbers we have are 8 max, counting the decimal point)
      int length = 8;

      //Only max out if we're greater than zero length length (not initializing)
      if (length > 0 && Text_Input.Text.Length > length - 1) {
        //Eat the last number out of the text box, since we don't want it here
        Text_Input.Text = leftString(Text_Input.Text, length);
        Text_Input.SelectionStart = length;
        Text_Input.SelectionLength = 1;
        Text_Input.SelectedText = "";
      }
    }

    private String leftString(String text, int length) {
      if (length < 0)
        throw new ArgumentOutOfRangeException("length", length, "length must be > 0");
      else if (length == 0 || text.Length == 0)
        return "";
      else if (text.Length <= length)
        return text;
      else
        return text.Substring(0, length);
    }

    #endregion

    //Handles the closing/displaying of the number input window
    private void NumericalInput_Activated(object sender, EventArgs e) {
      this.Topmost = true;
      Text_Input.Focus();
    }

    private void NumericalInput_Closed(object sender, EventArgs e) {
      this.Topmost = false;
    }
  }
}
