/*
 * A modal dialog where the user enters a delay in frames, fields or seconds. The delay is always
 * stored internally as a count of fields. Typing text or pressing OK converts the text through
 * UpdateFields, using whichever unit radio button is checked. Switching the unit redraws the
 * stored count through UpdateDisplay. OK raises Enter with the field count and closes with
 * DialogResult true, but only if the text parses. Cancel or Escape raises Cancel and closes with
 * false.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CplClient;

#endregion

namespace KSP.Controls {
  public partial class KSPMacroDelay : Window {
    public event EnterEventHandler Enter;
    public delegate void EnterEventHandler(object sender, Object Value);

    public event CancelEventHandler Cancel;
    public delegate void CancelEventHandler(object sender);

    /// <summary>
    /// Enter and Escape reuse the button handlers; those handlers ignore their event arguments, so
    /// null is passed.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e) {
      if (e.Key == Key.Enter || e.Key == Key.Return) {
        buttonOkay_Click(this.buttonOkay, null);
      }
      else if (e.Key == Key.Escape) {
        this.buttonCancel_Click(this.buttonCancel, null);
      }
    }

    private void buttonOkay_Click(object sender, RoutedEventArgs e) {
      float value = 0.0f;
      // Text that does not parse leaves the dialog open and raises no event.
      if (float.TryParse(this.txtInput.Text, out value)) {
        this.UpdateFields(value);
        if (this.Enter != null)
          this.Enter(this, this.fields);
        this.DialogResult = true;
        this.Close();
      }
    }

    private void buttonCancel_Click(object sender, RoutedEventArgs e) {
      if (this.Cancel != null)
        this.Cancel(this);
      this.DialogResult = false;
      this.Close();
    }

    private void Window_Activated(object sender, EventArgs e) {
      this.Topmost = true;
      this.txtInput.Focus();
      this.txtInput.SelectAll();
    }

    private void Window_Closed(object sender, EventArgs e) {
      this.Topmost = false;
    }

    private void buttonDelay_Checked(object sender, RoutedEventArgs e) {
      this.UpdateDisplay();
    }

    private void txtInput_TextChanged(object sender, TextChangedEventArgs e) {
      float value = 0.0f;
      if (float.TryParse(this.txtInput.Text, out value)) {
        this.UpdateFields(value);
      }
    }

    /// <summary>
    /// The null checks cover the Checked handler running before every radio button exists. Frames
    /// use integer division, so 5 fields show as "2".
    /// </summary>
    private void UpdateDisplay() {
      if (this.buttonDelayFrames != null && this.buttonDelayFrames.IsChecked.Value)
        this.txtInput.Text = (this.fields / 2).ToString();
      else if (this.buttonDelayFields != null && this.buttonDelayFields.IsChecked.Value)
        this.txtInput.Text = this.fields.ToString();
      else if (this.buttonDelaySeconds != null && this.buttonDelaySeconds.IsChecked.Value)
        this.txtInput.Text = ((float)this.fields / (int)this.frameRate).ToString();
    }

    /// <summary>
    /// Fractions are cut off by the uint casts; 12.7 frames becomes 25 fields.
    /// </summary>
    private void UpdateFields(float value) {
      if (this.buttonDelayFrames != null && this.buttonDelayFrames.IsChecked.Value)
        this.fields = (uint)(value * 2);
      else if (this.buttonDelayFields != null && this.buttonDelayFields.IsChecked.Value)
        this.fields = (uint)value;
      else if (this.buttonDelaySeconds != null && this.buttonDelaySeconds.IsChecked.Value)
        this.fields = (uint)(value * (int)this.frameRate);
    }

    #region Private Fields

    private E_VideoFrameRate frameRate;

    private uint fields;

    #endregion

    #region Public Properties

    public uint Fields {
      get { return this.fields; }
      set {
        this.fields = value;
        this.UpdateDisplay();
      }
    }

    public uint Frames {
      get { return this.fields / 2; }
    }

    /// <summary>
    /// Frames are divided by half the frame rate's integer value.
    /// </summary>
    public float Seconds {
      get { return (float)this.Frames / ((int)this.frameRate / 2); }
    }

    #endregion

    /// <summary>
    /// The frame rate is fixed per dialog and drives every seconds conversion.
    /// </summary>
    public KSPMacroDelay(E_VideoFrameRate frameRate) {
      this.InitializeComponent();

      this.fields = 0;
      this.frameRate = frameRate;
    }
  }
}
