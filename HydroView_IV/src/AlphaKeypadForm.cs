/*
 * Shows a pop-up keypad that edits a copy of another control's text and writes it back only when
 * OK is pressed. The caller sets Target, which loads the text into tbTextEntry, then calls
 * Show(sender); this records each control's Enabled state on the calling form and disables it.
 * Fifteen key buttons plus Space share btn_Click, which inserts the button's current caption at
 * the caret. The captions change across three pages that the arrow buttons cycle through. OK and
 * Cancel restore the saved Enabled states by position and hide the form, and only OK copies the
 * text back to Target.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using CustomControls;
using HydroView_IV.Classes;

namespace HydroView_IV
{
  public class AlphaKeypadForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Calling form whose controls are disabled while the keypad is up; null when Show was given
    /// something that is not a direct Form subclass, so nothing is restored.
    /// </summary>
    private Form mySender;
    /// <summary>
    /// Enabled state of each control in mySender.Controls, stored by position so OK and Cancel can
    /// restore them in the same order.
    /// </summary>
    private bool[] SenderControlState;
    /// <summary>
    /// Control whose Text is read when Target is set and overwritten on OK; it must be set before
    /// OK is pressed.
    /// </summary>
    private Control target;
    private System.ComponentModel.IContainer components;
    private CustomControls.FancyButton btnJ;
    private CustomControls.FancyButton btnOK;
    private CustomControls.FancyButton btnCancel;
    private System.Windows.Forms.TextBox tbTextEntry;
    private CustomControls.FancyButton btnSpace;
    private CustomControls.FancyButton btnDel;
    private CustomControls.FancyButton btnI;
    private CustomControls.FancyButton btnH;
    private CustomControls.FancyButton btnG;
    private CustomControls.FancyButton btnF;
    private CustomControls.FancyButton btnE;
    private CustomControls.FancyButton btnD;
    private CustomControls.FancyButton btnC;
    private CustomControls.FancyButton btnB;
    private CustomControls.FancyButton btnA;
    private CustomControls.FancyButton btnNextPage;
    private CustomControls.FancyButton btnPreviousPage;
    private CustomControls.FancyButton btnK;
    private CustomControls.FancyButton btnO;
    private CustomControls.FancyButton btnN;
    private CustomControls.FancyButton btnM;
    private CustomControls.FancyButton btnL;

    /// <summary>
    /// Current key page, 1 to 3; it is not reset when the form is hidden, so a reused instance
    /// reopens on the last page shown.
    /// </summary>
    private int page = 1;

    public AlphaKeypadForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public Control Target
    {
      set
      {
        target = value;
        // Target must be non-null; the keypad edits this copy and leaves the control unchanged
        // until OK.
        tbTextEntry.Text = (string)target.Text;
        // Puts the caret after the last character so typing appends by default.
        tbTextEntry.SelectionStart = tbTextEntry.Text.Length;
        tbTextEntry.Focus();
      }
    }

    /// <summary>
    /// Disables every control on the calling form before showing, so only the keypad responds until
    /// OK or Cancel.
    /// </summary>
    public void Show(Object sender)
    {
      Type s = sender.GetType();
      // Only a type whose immediate base is Form qualifies; a form derived from another Form
      // subclass falls to the else branch and its controls stay enabled.
      if (s.BaseType == typeof(Form))
      {
        mySender = (Form)sender;
        // Restoring by index relies on the sender's Controls keeping the same count and order
        // while the keypad is open.
        SenderControlState = new bool[mySender.Controls.Count];
        int n = 0;
        foreach (Control c in mySender.Controls)
        {
          SenderControlState[n++] = c.Enabled;
          c.Enabled = false;
        }
      }
      else mySender = null;
      // Calls the parameterless Form.Show.
      Show();
    }

    #region " SetupControls "
    /// <summary>
    /// Runs from the Load handler and overrides the designer colours and fonts with the shared
    /// ClassGlobal theme, then sets the page-dependent captions and localized OK and Cancel texts.
    /// </summary>
    public void SetupControls()
    {
      ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

      // Every button's BackColor and BaseColor below copy this value, so it must be assigned
      // first.
      this.BackColor = ClassGlobal.PopupColour;

      // Alpha Keys
      btnA.BackColor = this.BackColor;
      btnA.BaseColor = this.BackColor;
      btnA.BorderColor = Color.Black;
      btnA.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnA.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnA.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnB.BackColor = this.BackColor;
      btnB.BaseColor = this.BackColor;
      btnB.BorderColor = Color.Black;
      btnB.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnB.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnB.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnC.BackColor = this.BackColor;
      btnC.BaseColor = this.BackColor;
      btnC.BorderColor = Color.Black;
      btnC.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnC.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnC.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnD.BackColor = this.BackColor;
      btnD.BaseColor = this.BackColor;
      btnD.BorderColor = Color.Black;
      btnD.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnD.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnD.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnE.BackColor = this.BackColor;
      btnE.BaseColor = this.BackColor;
      btnE.BorderColor = Color.Black;
      btnE.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnE.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnE.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnF.BackColor = this.BackColor;
      btnF.BaseColor = this.BackColor;
      btnF.BorderColor = Color.Black;
      btnF.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnF.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnF.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnG.BackColor = this.BackColor;
      btnG.BaseColor = this.BackColor;
      btnG.BorderColor = Color.Black;
      btnG.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnG.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnG.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnH.BackColor = this.BackColor;
      btnH.BaseColor = this.BackColor;
      btnH.BorderColor = Color.Black;
      btnH.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnH.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnH.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnI.BackColor = this.BackColor;
      btnI.BaseColor = this.BackColor;
      btnI.BorderColor = Color.Black;
      btnI.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnI.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnI.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnJ.BackColor = this.BackColor;
      btnJ.BaseColor = this.BackColor;
      btnJ.BorderColor = Color.Black;
      btnJ.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnJ.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnJ.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnK.BackColor = this.BackColor;
      btnK.BaseColor = this.BackColor;
      btnK.BorderColor = Color.Black;
      btnK.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnK.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnK.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnL.BackColor = this.BackColor;
      btnL.BaseColor = this.BackColor;
      btnL.BorderColor = Color.Black;
      btnL.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnL.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnL.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnM.BackColor = this.BackColor;
      btnM.BaseColor = this.BackColor;
      btnM.BorderColor = Color.Black;
      btnM.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnM.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnM.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnN.BackColor = this.BackColor;
      btnN.BaseColor = this.BackColor;
      btnN.BorderColor = Color.Black;
      btnN.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnN.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnN.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      btnO.BackColor = this.BackColor;
      btnO.BaseColor = this.BackColor;
      btnO.BorderColor = Color.Black;
      btnO.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnO.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnO.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      // Space and Del get no font here and keep the designer's 16pt Arial.
      btnSpace.BackColor = this.BackColor;
      btnSpace.BaseColor = this.BackColor;
      btnSpace.BorderColor = Color.Black;
      btnSpace.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnSpace.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;

      // Captions must be set after the key styling and before the form is used, since btn_Click
      // inserts whatever caption a key carries.
      SetupKeyText();

      btnNextPage.BackColor = this.BackColor;
      btnNextPage.BaseColor = this.BackColor;
      btnNextPage.BorderColor = Color.Black;
      btnNextPage.MainColour = (Color)ClassGlobal.ButtonColour;
      btnNextPage.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
      btnNextPage.PressedColour = (Color)ClassGlobal.ButtonPressedColour;

      btnPreviousPage.BackColor = this.BackColor;
      btnPreviousPage.BaseColor = this.BackColor;
      btnPreviousPage.BorderColor = Color.Black;
      btnPreviousPage.MainColour = (Color)ClassGlobal.ButtonColour;
      btnPreviousPage.Font = new Font(ClassGlobal.ControlFontName, (float)ClassGlobal.ControlFontSize, FontStyle.Regular);
      btnPreviousPage.PressedColour = (Color)ClassGlobal.ButtonPressedColour;
      
      btnDel.BackColor = this.BackColor;
      btnDel.BaseColor = this.BackColor;
      btnDel.BorderColor = Color.Black;
      btnDel.MainColour = (Color)ClassGlobal.FunctionButtonColour;
      btnDel.PressedColour = (Color)ClassGlobal.FunctionButtonPressedColour;
      // The hold-down repeat options for this key are turned on here, overriding the designer
      // values of false and 0.
      btnDel.HoldDownRepeatAction = true;
      btnDel.RepeatActionSpeed = 400;

      btnOK.BackColor = this.BackColor;
      btnOK.BaseColor = this.BackColor;
      btnOK.BorderColor = Color.Black;
      btnOK.MainColour = (Color)ClassGlobal.ButtonColour;
      btnOK.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnOK.PressedColour = (Color)ClassGlobal.ButtonPressedColour;
      // OK and Cancel captions come from resource strings looked up with ClassGlobal.Culture.
      btnOK.Text = rm.GetString("BtnOKText", ClassGlobal.Culture);

      btnCancel.BackColor = this.BackColor;
      btnCancel.BaseColor = this.BackColor;
      btnCancel.BorderColor = Color.Black;
      btnCancel.MainColour = (Color)ClassGlobal.ButtonColour;
      btnCancel.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
      btnCancel.PressedColour = (Color)ClassGlobal.ButtonPressedColour;
      btnCancel.Text = rm.GetString("BtnCancelText", ClassGlobal.Culture);
    }

    /// <summary>
    /// Maps the current page to the captions of the fifteen keys btnA to btnO; btnSpace stays a
    /// space on every page. Page 1 holds A to O, page 2 P to Z and four symbols, page 3 digits and
    /// arithmetic signs.
    /// </summary>
    private void SetupKeyText()
    {
      switch (page)
      {
        case 1:
          btnA.Text = "A";
          btnB.Text = "B";
          btnC.Text = "C";
          btnD.Text = "D";
          btnE.Text = "E";
          btnF.Text = "F";
          btnG.Text = "G";
          btnH.Text = "H";
          btnI.Text = "I";
          btnJ.Text = "J";
          btnK.Text = "K";
          btnL.Text = "L";
          btnM.Text = "M";
          btnN.Text = "N";
          btnO.Text = "O";
          btnSpace.Text = " ";
          break;
        case 2:
          btnA.Text = "P";
          btnB.Text = "Q";
          btnC.Text = "R";
          btnD.Text = "S";
          btnE.Text = "T";
          btnF.Text = "U";
          btnG.Text = "V";
          btnH.Text = "W";
          btnI.Text = "X";
          btnJ.Text = "Y";
          btnK.Text = "Z";
          btnL.Text = "#";
          btnM.Text = "&";
          btnN.Text = "(";
          btnO.Text = ")";
          btnSpace.Text = " ";
          break;
        case 3:
          btnA.Text = "+";
          btnB.Text = "1";
          btnC.Text = "2";
          btnD.Text = "3";
          btnE.Text = ".";
          btnF.Text = "-";
          btnG.Text = "4";
          btnH.Text = "5";
          btnI.Text = "6";
          btnJ.Text = "/";
          btnK.Text = "%";
          btnL.Text = "7";
          btnM.Text = "8";
          btnN.Text = "9";
          btnO.Text = "0";
          btnSpace.Text = " ";
          break;
      }
    }

    private void NextPage()
    {
      // Wraps forward: 1 to 2, 2 to 3, 3 back to 1.
      page = (page < 3) ? page + 1 : 1;
      SetupKeyText();
    }

    private void PreviousPage()
    {
      // Wraps backward: 3 to 2, 2 to 1, 1 back to 3.
      page = (page > 1) ? page - 1 : 3;
      SetupKeyText();
    }
    #endregion

    #region " Keypad Button Click "
    /// <summary>
    /// Restores the saved Enabled states, copies the edited text to Target and hides the form
    /// rather than closing it, so the same instance can be shown again.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
      if (mySender != null)
      {
        int n = 0;
        foreach (Control c in mySender.Controls)
          c.Enabled = SenderControlState[n++];
      }
      // This is the only place the edited text reaches the target control.
      target.Text = tbTextEntry.Text;
      Visible = false;
    }

    /// <summary>
    /// Same restore and hide as OK, but Target's text is left as it was.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      if (mySender != null)
      {
        int n = 0;
        foreach (Control c in mySender.Controls)
          c.Enabled = SenderControlState[n++];
      }
      Visible = false;
    }

    /// <summary>
    /// Shared by all character keys; the caret ends one place after where the insertion began,
    /// since every caption is a single character. Example: "ABC" with the caret at 1 and key X
    /// gives "AXBC" with the caret at 2; with "BC" selected in "ABCD" the result is "AXD", caret 2.
    /// </summary>
    private void btn_Click(object sender, System.EventArgs e)
    {
      int n;
      if (tbTextEntry.SelectionLength > 0)
      {
        // Saved before the edit because replacing text moves the caret.
        n = tbTextEntry.SelectionStart + 1;
        tbTextEntry.SelectedText = ((FancyButton)sender).Text;
        tbTextEntry.SelectionStart = n;
      }
      else
      {
        n = tbTextEntry.SelectionStart + 1;
        // Assigning Text resets the caret, which is why n was computed first and is applied
        // afterwards.
        tbTextEntry.Text = tbTextEntry.Text.Insert(tbTextEntry.SelectionStart, ((FancyButton)sender).Text);
        tbTextEntry.SelectionStart = n;
      }
      tbTextEntry.Focus();
    }

    /// <summary>
    /// Styles the controls once the form loads and places the caret at the end of the loaded text.
    /// </summary>
    private void AlphaKeypadForm_Load(object sender, System.EventArgs e)
    {
      SetupControls();
      // Repeats the caret placement done by the Target setter, since SetupControls has run in
      // between.
      tbTextEntry.SelectionStart = tbTextEntry.Text.Length;
      tbTextEntry.Focus();
    }

    private void btnNextPage_Click(object sender, System.EventArgs e)
    {
      NextPage();
    }

    private void btnPreviousPage_Click(object sender, System.EventArgs e)
    {
      PreviousPage();
    }

    /// <summary>
    /// Handled on MouseDown rather than Click. A selection is removed with the caret left at its
    /// start; otherwise the character before the caret is removed. Example: "ABC" with the caret at
    /// 2 becomes "AC" with the caret at 1.
    /// </summary>
    private void btnDel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      int n;
      if (tbTextEntry.SelectionLength > 0)
      {
        n = tbTextEntry.SelectionStart;
        tbTextEntry.SelectedText = "";
        tbTextEntry.SelectionStart = n;
      }
      else
      {
        // With empty text or the caret at position 0 there is nothing before the caret, so the
        // press does nothing.
        if (tbTextEntry.Text.Length > 0)
        {
          if (tbTextEntry.SelectionStart > 0)
          {
            n = tbTextEntry.SelectionStart - 1;
            tbTextEntry.Text = tbTextEntry.Text.Remove(tbTextEntry.SelectionStart - 1, 1);
            tbTextEntry.SelectionStart = n;
          }
        }
      }
      tbTextEntry.Focus();
    }

    private void AlphaKeypadForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Draws the bevel border through the shared ClassGlobal helper, since the form has no border
      // style of its own.
      ClassGlobal.DrawFormBevel(sender, e);
    }
    #endregion

    #region " Windows Form Designer generated code "
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only a managed dispose releases the components container.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tbTextEntry = new System.Windows.Forms.TextBox();
      this.btnO = new CustomControls.FancyButton();
      this.btnN = new CustomControls.FancyButton();
      this.btnM = new CustomControls.FancyButton();
      this.btnL = new CustomControls.FancyButton();
      this.btnK = new CustomControls.FancyButton();
      this.btnPreviousPage = new CustomControls.FancyButton();
      this.btnNextPage = new CustomControls.FancyButton();
      this.btnJ = new CustomControls.FancyButton();
      this.btnOK = new CustomControls.FancyButton();
      this.btnCancel = new CustomControls.FancyButton();
      this.btnSpace = new CustomControls.FancyButton();
      this.btnDel = new CustomControls.FancyButton();
      this.btnI = new CustomControls.FancyButton();
      this.btnH = new CustomControls.FancyButton();
      this.btnG = new CustomControls.FancyButton();
      this.btnF = new CustomControls.FancyButton();
      this.btnE = new CustomControls.FancyButton();
      this.btnD = new CustomControls.FancyButton();
      this.btnC = new CustomControls.FancyButton();
      this.btnB = new CustomControls.FancyButton();
      this.btnA = new CustomControls.FancyButton();
      this.SuspendLayout();
      //
      // tbTextEntry
      //
      this.tbTextEntry.Font = new System.Drawing.Font("Arial", 20.0F, System.Drawing.FontStyle.Regular);
      this.tbTextEntry.HideSelection = false;
      this.tbTextEntry.Location = new System.Drawing.Point(8, 8);
      this.tbTextEntry.Name = "tbTextEntry";
      this.tbTextEntry.Size = new System.Drawing.Size(317, 37);
      this.tbTextEntry.TabIndex = 28;
      //
      // btnO
      //
      this.btnO.BaseColor = System.Drawing.Color.Empty;
      this.btnO.BorderColor = System.Drawing.Color.Black;
      this.btnO.CornerSize = new System.Drawing.Size(15, 15);
      this.btnO.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnO.HoldDownRepeatAction = false;
      this.btnO.Location = new System.Drawing.Point(238, 143);
      this.btnO.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnO.Name = "btnO";
      this.btnO.PressedColour = System.Drawing.Color.Empty;
      this.btnO.RepeatActionSpeed = 0;
      this.btnO.Size = new System.Drawing.Size(40, 40);
      this.btnO.TabIndex = 38;
      this.btnO.Click += new System.EventHandler(this.btn_Click);
      //
      // btnN
      //
      this.btnN.BaseColor = System.Drawing.Color.Empty;
      this.btnN.BorderColor = System.Drawing.Color.Black;
      this.btnN.CornerSize = new System.Drawing.Size(15, 15);
      this.btnN.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnN.HoldDownRepeatAction = false;
      this.btnN.Location = new System.Drawing.Point(192, 143);
      this.btnN.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnN.Name = "btnN";
      this.btnN.PressedColour = System.Drawing.Color.Empty;
      this.btnN.RepeatActionSpeed = 0;
      this.btnN.Size = new System.Drawing.Size(40, 40);
      this.btnN.TabIndex = 37;
      this.btnN.Click += new System.EventHandler(this.btn_Click);
      //
      // btnM
      //
      this.btnM.BaseColor = System.Drawing.Color.Empty;
      this.btnM.BorderColor = System.Drawing.Color.Black;
      this.btnM.CornerSize = new System.Drawing.Size(15, 15);
      this.btnM.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnM.HoldDownRepeatAction = false;
      this.btnM.Location = new System.Drawing.Point(146, 143);
      this.btnM.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnM.Name = "btnM";
      this.btnM.PressedColour = System.Drawing.Color.Empty;
      this.btnM.RepeatActionSpeed = 0;
      this.btnM.Size = new System.Drawing.Size(40, 40);
      this.btnM.TabIndex = 36;
      this.btnM.Click += new System.EventHandler(this.btn_Click);
      //
      // btnL
      //
      this.btnL.BaseColor = System.Drawing.Color.Empty;
      this.btnL.BorderColor = System.Drawing.Color.Black;
      this.btnL.CornerSize = new System.Drawing.Size(15, 15);
      this.btnL.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnL.HoldDownRepeatAction = false;
      this.btnL.Location = new System.Drawing.Point(100, 143);
      this.btnL.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnL.Name = "btnL";
      this.btnL.PressedColour = System.Drawing.Color.Empty;
      this.btnL.RepeatActionSpeed = 0;
      this.btnL.Size = new System.Drawing.Size(40, 40);
      this.btnL.TabIndex = 35;
      this.btnL.Click += new System.EventHandler(this.btn_Click);
      //
      // btnK
      //
      this.btnK.BaseColor = System.Drawing.Color.Empty;
      this.btnK.BorderColor = System.Drawing.Color.Black;
      this.btnK.CornerSize = new System.Drawing.Size(15, 15);
      this.btnK.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnK.HoldDownRepeatAction = false;
      this.btnK.Location = new System.Drawing.Point(54, 143);
      this.btnK.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnK.Name = "btnK";
      this.btnK.PressedColour = System.Drawing.Color.Empty;
      this.btnK.RepeatActionSpeed = 0;
      this.btnK.Size = new System.Drawing.Size(40, 40);
      this.btnK.TabIndex = 34;
      this.btnK.Click += new System.EventHandler(this.btn_Click);
      //
      // btnPreviousPage
      //
      this.btnPreviousPage.BaseColor = System.Drawing.Color.Empty;
      this.btnPreviousPage.BorderColor = System.Drawing.Color.Black;
      this.btnPreviousPage.CornerSize = new System.Drawing.Size(15, 15);
      this.btnPreviousPage.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnPreviousPage.HoldDownRepeatAction = false;
      this.btnPreviousPage.Location = new System.Drawing.Point(8, 51);
      this.btnPreviousPage.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnPreviousPage.Name = "btnPreviousPage";
      this.btnPreviousPage.PressedColour = System.Drawing.Color.Empty;
      this.btnPreviousPage.RepeatActionSpeed = 0;
      this.btnPreviousPage.ScrollDirection = CustomControls.ScrollDirections.Left;
      this.btnPreviousPage.Size = new System.Drawing.Size(40, 132);
      this.btnPreviousPage.TabIndex = 33;
      this.btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPage_Click);
      //
      // btnNextPage
      //
      this.btnNextPage.BaseColor = System.Drawing.Color.Empty;
      this.btnNextPage.BorderColor = System.Drawing.Color.Black;
      this.btnNextPage.CornerSize = new System.Drawing.Size(15, 15);
      this.btnNextPage.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnNextPage.HoldDownRepeatAction = false;
      this.btnNextPage.Location = new System.Drawing.Point(284, 51);
      this.btnNextPage.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnNextPage.Name = "btnNextPage";
      this.btnNextPage.PressedColour = System.Drawing.Color.Empty;
      this.btnNextPage.RepeatActionSpeed = 0;
      this.btnNextPage.ScrollDirection = CustomControls.ScrollDirections.Right;
      this.btnNextPage.Size = new System.Drawing.Size(40, 132);
      this.btnNextPage.TabIndex = 32;
      this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
      //
      // btnJ
      //
      this.btnJ.BaseColor = System.Drawing.Color.Empty;
      this.btnJ.BorderColor = System.Drawing.Color.Black;
      this.btnJ.CornerSize = new System.Drawing.Size(15, 15);
      this.btnJ.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnJ.HoldDownRepeatAction = false;
      this.btnJ.Location = new System.Drawing.Point(238, 97);
      this.btnJ.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnJ.Name = "btnJ";
      this.btnJ.PressedColour = System.Drawing.Color.Empty;
      this.btnJ.RepeatActionSpeed = 0;
      this.btnJ.Size = new System.Drawing.Size(40, 40);
      this.btnJ.TabIndex = 31;
      this.btnJ.Click += new System.EventHandler(this.btn_Click);
      //
      // btnOK
      //
      this.btnOK.BaseColor = System.Drawing.Color.Empty;
      this.btnOK.BorderColor = System.Drawing.Color.Black;
      this.btnOK.CornerSize = new System.Drawing.Size(20, 20);
      this.btnOK.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnOK.HoldDownRepeatAction = false;
      this.btnOK.Location = new System.Drawing.Point(331, 180);
      this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnOK.Name = "btnOK";
      this.btnOK.PressedColour = System.Drawing.Color.Empty;
      this.btnOK.RepeatActionSpeed = 0;
      this.btnOK.Size = new System.Drawing.Size(90, 50);
      this.btnOK.TabIndex = 30;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      //
      // btnCancel
      //
      this.btnCancel.BaseColor = System.Drawing.Color.Empty;
      this.btnCancel.BorderColor = System.Drawing.Color.Black;
      this.btnCancel.CornerSize = new System.Drawing.Size(20, 20);
      this.btnCancel.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnCancel.HoldDownRepeatAction = false;
      this.btnCancel.Location = new System.Drawing.Point(331, 120);
      this.btnCancel.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.PressedColour = System.Drawing.Color.Empty;
      this.btnCancel.RepeatActionSpeed = 0;
      this.btnCancel.Size = new System.Drawing.Size(90, 50);
      this.btnCancel.TabIndex = 29;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // btnSpace
      //
      this.btnSpace.BaseColor = System.Drawing.Color.Empty;
      this.btnSpace.BorderColor = System.Drawing.Color.Black;
      this.btnSpace.CornerSize = new System.Drawing.Size(15, 15);
      this.btnSpace.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnSpace.HoldDownRepeatAction = false;
      this.btnSpace.Location = new System.Drawing.Point(54, 190);
      this.btnSpace.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnSpace.Name = "btnSpace";
      this.btnSpace.PressedColour = System.Drawing.Color.Empty;
      this.btnSpace.RepeatActionSpeed = 0;
      this.btnSpace.Size = new System.Drawing.Size(224, 40);
      this.btnSpace.TabIndex = 26;
      this.btnSpace.Click += new System.EventHandler(this.btn_Click);
      //
      // btnDel
      //
      this.btnDel.BaseColor = System.Drawing.Color.Empty;
      this.btnDel.BorderColor = System.Drawing.Color.Black;
      this.btnDel.CornerSize = new System.Drawing.Size(15, 15);
      this.btnDel.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnDel.HoldDownRepeatAction = false;
      this.btnDel.Location = new System.Drawing.Point(332, 8);
      this.btnDel.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnDel.Name = "btnDel";
      this.btnDel.PressedColour = System.Drawing.Color.Empty;
      this.btnDel.RepeatActionSpeed = 0;
      this.btnDel.ScrollDirection = CustomControls.ScrollDirections.Left;
      this.btnDel.Size = new System.Drawing.Size(46, 37);
      this.btnDel.TabIndex = 25;
      this.btnDel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDel_MouseDown);
      //
      // btnI
      //
      this.btnI.BaseColor = System.Drawing.Color.Empty;
      this.btnI.BorderColor = System.Drawing.Color.Black;
      this.btnI.CornerSize = new System.Drawing.Size(15, 15);
      this.btnI.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnI.HoldDownRepeatAction = false;
      this.btnI.Location = new System.Drawing.Point(192, 97);
      this.btnI.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnI.Name = "btnI";
      this.btnI.PressedColour = System.Drawing.Color.Empty;
      this.btnI.RepeatActionSpeed = 0;
      this.btnI.Size = new System.Drawing.Size(40, 40);
      this.btnI.TabIndex = 24;
      this.btnI.Click += new System.EventHandler(this.btn_Click);
      //
      // btnH
      //
      this.btnH.BaseColor = System.Drawing.Color.Empty;
      this.btnH.BorderColor = System.Drawing.Color.Black;
      this.btnH.CornerSize = new System.Drawing.Size(15, 15);
      this.btnH.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnH.HoldDownRepeatAction = false;
      this.btnH.Location = new System.Drawing.Point(146, 97);
      this.btnH.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnH.Name = "btnH";
      this.btnH.PressedColour = System.Drawing.Color.Empty;
      this.btnH.RepeatActionSpeed = 0;
      this.btnH.Size = new System.Drawing.Size(40, 40);
      this.btnH.TabIndex = 23;
      this.btnH.Click += new System.EventHandler(this.btn_Click);
      //
      // btnG
      //
      this.btnG.BaseColor = System.Drawing.Color.Empty;
      this.btnG.BorderColor = System.Drawing.Color.Black;
      this.btnG.CornerSize = new System.Drawing.Size(15, 15);
      this.btnG.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnG.HoldDownRepeatAction = false;
      this.btnG.Location = new System.Drawing.Point(100, 97);
      this.btnG.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnG.Name = "btnG";
      this.btnG.PressedColour = System.Drawing.Color.Empty;
      this.btnG.RepeatActionSpeed = 0;
      this.btnG.Size = new System.Drawing.Size(40, 40);
      this.btnG.TabIndex = 22;
      this.btnG.Click += new System.EventHandler(this.btn_Click);
      //
      // btnF
      //
      this.btnF.BaseColor = System.Drawing.Color.Empty;
      this.btnF.BorderColor = System.Drawing.Color.Black;
      this.btnF.CornerSize = new System.Drawing.Size(15, 15);
      this.btnF.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnF.HoldDownRepeatAction = false;
      this.btnF.Location = new System.Drawing.Point(54, 97);
      this.btnF.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnF.Name = "btnF";
      this.btnF.PressedColour = System.Drawing.Color.Empty;
      this.btnF.RepeatActionSpeed = 0;
      this.btnF.Size = new System.Drawing.Size(40, 40);
      this.btnF.TabIndex = 21;
      this.btnF.Click += new System.EventHandler(this.btn_Click);
      //
      // btnE
      //
      this.btnE.BaseColor = System.Drawing.Color.Empty;
      this.btnE.BorderColor = System.Drawing.Color.Black;
      this.btnE.CornerSize = new System.Drawing.Size(15, 15);
      this.btnE.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnE.HoldDownRepeatAction = false;
      this.btnE.Location = new System.Drawing.Point(238, 51);
      this.btnE.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnE.Name = "btnE";
      this.btnE.PressedColour = System.Drawing.Color.Empty;
      this.btnE.RepeatActionSpeed = 0;
      this.btnE.Size = new System.Drawing.Size(40, 40);
      this.btnE.TabIndex = 20;
      this.btnE.Click += new System.EventHandler(this.btn_Click);
      //
      // btnD
      //
      this.btnD.BaseColor = System.Drawing.Color.Empty;
      this.btnD.BorderColor = System.Drawing.Color.Black;
      this.btnD.CornerSize = new System.Drawing.Size(15, 15);
      this.btnD.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnD.HoldDownRepeatAction = false;
      this.btnD.Location = new System.Drawing.Point(192, 51);
      this.btnD.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnD.Name = "btnD";
      this.btnD.PressedColour = System.Drawing.Color.Empty;
      this.btnD.RepeatActionSpeed = 0;
      this.btnD.Size = new System.Drawing.Size(40, 40);
      this.btnD.TabIndex = 19;
      this.btnD.Click += new System.EventHandler(this.btn_Click);
      //
      // btnC
      //
      this.btnC.BaseColor = System.Drawing.Color.Empty;
      this.btnC.BorderColor = System.Drawing.Color.Black;
      this.btnC.CornerSize = new System.Drawing.Size(15, 15);
      this.btnC.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnC.HoldDownRepeatAction = false;
      this.btnC.Location = new System.Drawing.Point(146, 51);
      this.btnC.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnC.Name = "btnC";
      this.btnC.PressedColour = System.Drawing.Color.Empty;
      this.btnC.RepeatActionSpeed = 0;
      this.btnC.Size = new System.Drawing.Size(40, 40);
      this.btnC.TabIndex = 18;
      this.btnC.Click += new System.EventHandler(this.btn_Click);
      //
      // btnB
      //
      this.btnB.BaseColor = System.Drawing.Color.Empty;
      this.btnB.BorderColor = System.Drawing.Color.Black;
      this.btnB.CornerSize = new System.Drawing.Size(15, 15);
      this.btnB.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnB.HoldDownRepeatAction = false;
      this.btnB.Location = new System.Drawing.Point(100, 51);
      this.btnB.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnB.Name = "btnB";
      this.btnB.PressedColour = System.Drawing.Color.Empty;
      this.btnB.RepeatActionSpeed = 0;
      this.btnB.Size = new System.Drawing.Size(40, 40);
      this.btnB.TabIndex = 17;
      this.btnB.Click += new System.EventHandler(this.btn_Click);
      //
      // btnA
      //
      this.btnA.BaseColor = System.Drawing.Color.Empty;
      this.btnA.BorderColor = System.Drawing.Color.Black;
      this.btnA.CornerSize = new System.Drawing.Size(15, 15);
      this.btnA.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Regular);
      this.btnA.HoldDownRepeatAction = false;
      this.btnA.Location = new System.Drawing.Point(54, 51);
      this.btnA.MainColour = System.Drawing.Color.LightSkyBlue;
      this.btnA.Name = "btnA";
      this.btnA.PressedColour = System.Drawing.Color.Empty;
      this.btnA.RepeatActionSpeed = 0;
      this.btnA.Size = new System.Drawing.Size(40, 40);
      this.btnA.TabIndex = 16;
      this.btnA.Click += new System.EventHandler(this.btn_Click);
      //
      // AlphaKeypadForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.Goldenrod;
      this.ClientSize = new System.Drawing.Size(428, 238);
      this.ControlBox = false;
      this.Controls.Add(this.btnO);
      this.Controls.Add(this.btnN);
      this.Controls.Add(this.btnM);
      this.Controls.Add(this.btnL);
      this.Controls.Add(this.btnK);
      this.Controls.Add(this.btnPreviousPage);
      this.Controls.Add(this.btnNextPage);
      this.Controls.Add(this.btnJ);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.tbTextEntry);
      this.Controls.Add(this.btnSpace);
      this.Controls.Add(this.btnDel);
      this.Controls.Add(this.btnI);
      this.Controls.Add(this.btnH);
      this.Controls.Add(this.btnG);
      this.Controls.Add(this.btnF);
      this.Controls.Add(this.btnE);
      this.Controls.Add(this.btnD);
      this.Controls.Add(this.btnC);
      this.Controls.Add(this.btnB);
      this.Controls.Add(this.btnA);
      this.Font = new System.Drawing.Font("Arial", 14.0F, System.Drawing.FontStyle.Regular);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Location = new System.Drawing.Point(30, 20);
      this.Name = "AlphaKeypadForm";
      this.Text = "AlphaKeypadForm";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.AlphaKeypadForm_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.AlphaKeypadForm_Paint);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
