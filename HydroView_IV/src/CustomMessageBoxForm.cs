/*
 * A reusable borderless pop-up that disables the top-level controls of the calling form, shows a
 * message and then waits for an answer. It can show buttons only, a text box or a pick-list. The
 * waiting overloads poll the shared Result field in a sleep-and-DoEvents loop until a button click
 * handler sets it. They then restore each sender control's saved Enabled flag by position and hide
 * the form so the same instance can be shown again. Because Result, mySender, SenderControlState
 * and NumericInputRequired are instance fields, two Show calls on one instance must not overlap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    public partial class CustomMessageBoxForm : Form
    {
        // ---------------------------------------------------------------------
        // User constructed properties
        // ---------------------------------------------------------------------
        public string Message
        {
            get { return lblMessage.Text; }
            // Refresh repaints at once, so new text becomes visible even while no message loop is
            // running, for example after the non-waiting Show overload.
            set { lblMessage.Text = value; this.Refresh(); }
        }
        // ---------------------------------------------------------------------

        Form mySender;
        /// <summary>
        /// One Enabled flag per sender control, in the order of the sender's Controls collection.
        /// Restoring is by index, so that collection must keep the same count and order while the
        /// box is open.
        /// </summary>
        bool[] SenderControlState;

        /// <summary>
        /// Stays None while waiting. Only the three click handlers change it, and that change ends
        /// the polling loop.
        /// </summary>
        DialogResult Result;
        /// <summary>
        /// Set only by the text-input overload. tbInput_GotFocus reads it to pick the numeric or
        /// the alphanumeric keypad.
        /// </summary>
        bool NumericInputRequired;

        // ---------------------------------------------------------------------
        // Specific setup code for the different data types
        // ---------------------------------------------------------------------
        public void SetupControls()
        {
            // Looks up localized button captions for ClassGlobal.Culture. The Show overloads
            // overwrite some of them again with their own captions.
            ResourceManager myResManager = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            this.BackColor = HydroView_IV.Classes.ClassGlobal.PopupColour;

            btnOK.BackColor = this.BackColor;
            btnOK.BaseColor = this.BackColor;
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.BorderColor = Color.Black;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;
            btnOK.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnOK.Text = myResManager.GetString("BtnOKText", ClassGlobal.Culture);

            btnYes.BackColor = this.BackColor;
            btnYes.BaseColor = this.BackColor;
            btnYes.MainColour = ClassGlobal.ButtonColour;
            btnYes.PressedColour = ClassGlobal.ButtonPressedColour;
            btnYes.BorderColor = Color.Black;
            btnYes.ForeColor = ClassGlobal.ButtonFontColour;
            btnYes.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnYes.Text = myResManager.GetString("BtnYesText", ClassGlobal.Culture);

            btnNo.BackColor = this.BackColor;
            btnNo.BaseColor = this.BackColor;
            btnNo.MainColour = ClassGlobal.ButtonColour;
            btnNo.PressedColour = ClassGlobal.ButtonPressedColour;
            btnNo.BorderColor = Color.Black;
            btnNo.ForeColor = ClassGlobal.ButtonFontColour;
            btnNo.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnNo.Text = myResManager.GetString("BtnNoText", ClassGlobal.Culture);

            lblMessage.ForeColor = ClassGlobal.ControlFontColour;
            lblMessage.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            tbInput.ForeColor = ClassGlobal.ControlFontColour;
            tbInput.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            sbInput.MainColour = ClassGlobal.ButtonColour;
            sbInput.PressedColour = ClassGlobal.ButtonPressedColour;
            sbInput.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);

            sbInput.BackColor = this.BackColor;
            sbInput.BaseColor = this.BackColor;
        }
        // ---------------------------------------------------------------------

        // ---------------------------------------------------------------------
        // Show methods
        // ---------------------------------------------------------------------

        /// <summary>
        /// Shows the message with the requested buttons and waits for the
        /// user's answer.
        /// </summary>
        public DialogResult Show(object sender, string Message, MessageBoxButtons RequiredButtons)
        {
            // Returns the DialogResult of the button pressed: OK for the OK button, Yes or No for
            // the others. Cancel is never returned here.
            ResourceManager myResManager = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Check if the sender is actually a winform
            if (sender != null)
            {
                Type SenderType = sender.GetType();
                // Only direct subclasses of Form match. An instance of a class derived from
                // another custom form fails this test, so its controls are not disabled and
                // nothing is restored afterwards.
                if (SenderType.BaseType == typeof(Form))
                {
                    mySender = (Form)sender;
                    // Only top-level controls are recorded and disabled. Controls inside
                    // containers are covered because their parent is disabled.
                    SenderControlState = new bool[mySender.Controls.Count];

                    int Index = 0;
                    foreach (Control MyControl in mySender.Controls)
                    {
                        SenderControlState[Index++] = MyControl.Enabled;
                        MyControl.Enabled = false;
                    }
                }
                else
                {
                    mySender = null;
                }
            }
            else
            {
                mySender = null;
            }

            // Buttons at Top 105 with the designer height of 83 end at 188, which leaves a
            // 12-pixel margin inside the 200-pixel form.
            this.Height = 200;
            this.Width = 350;

            btnNo.Top = 105;
            btnOK.Top = 105;
            btnYes.Top = 105;

            lblMessage.Text = Message;
            // With the designer Top of 17, a height of 78 ends the label at 95, just above the
            // buttons.
            lblMessage.Height = 78;

            tbInput.Visible = false;
            sbInput.Visible = false;
            // OKCancel and AbortRetryIgnore show just the OK button, and YesNoCancel shows just
            // Yes and No. Values not listed, such as RetryCancel, leave the buttons as an earlier
            // call set them.
            switch (RequiredButtons)
            {
                case (MessageBoxButtons.OK):
                    btnOK.Visible = true;
                    btnOK.Enabled = true;
                    btnYes.Visible = false;
                    btnNo.Visible = false;
                    break;

                case (MessageBoxButtons.OKCancel):
                case (MessageBoxButtons.AbortRetryIgnore):
                    btnOK.Visible = true;
                    btnOK.Enabled = true;
                    btnYes.Visible = false;
                    btnNo.Visible = false;
                    break;

                case (MessageBoxButtons.YesNoCancel):
                    btnOK.Visible = false;
                    btnYes.Visible = true;
                    btnNo.Visible = true;
                    btnYes.Enabled = true;
                    btnNo.Enabled = true;
                    break;

                // Yes, No
                case (MessageBoxButtons.YesNo):
                    btnOK.Visible = false;
                    btnYes.Visible = true;
                    btnNo.Visible = true;
                    btnYes.Enabled = true;
                    btnNo.Enabled = true;
                    break;
            }
            // The input overloads relabel these buttons OK and Cancel on the same instance, so the
            // Yes and No captions must be restored each time.
            btnNo.Text = myResManager.GetString("BtnNoText", ClassGlobal.Culture);
            btnYes.Text = myResManager.GetString("BtnYesText", ClassGlobal.Culture);

            // Shown non-modally. Refresh paints the form before the loop starts, because the loop
            // lets messages through only every 250 ms.
            this.Show();
            this.Refresh();

            Result = DialogResult.None;
            // Each pass sleeps 250 ms and then runs DoEvents so pending clicks are handled. A tap
            // can therefore take up to about a quarter second to end the wait. Events of other
            // open windows also run during this loop.
            while (Result == DialogResult.None)
            {
                Thread.Sleep(250);
                Application.DoEvents();
            }

            // Restores the states saved before the box opened, so a control that was already
            // disabled stays disabled.
            if (mySender != null)
            {
                int Index = 0;
                foreach (Control MyControl in mySender.Controls)
                {
                    MyControl.Enabled = SenderControlState[Index++];
                }
            }

            // Hidden rather than closed, so the instance and its controls survive for the next
            // call.
            this.Hide();
            return(Result);
        }

        /// <summary>
        /// Show shows the dialog without waiting for input from the user, so 
        /// when writing a log file from the messages created this method can 
        /// be used.
        /// </summary>
        /// <param name="sender">
        /// Sender of the message, this is used to block the calling form so only
        /// the customized messagebox of HydroView IV can receive input.
        /// </param>
        /// <param name="Message">Message string.</param>

        public void Show(object sender, string Message)
        {
            // Returns as soon as the message is painted. The form stays on screen until another
            // call hides or replaces it.
            ResourceManager myResManager = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Check if the sender is actually a winform
            if (sender != null)
            {
                Type SenderType = sender.GetType();
                if (SenderType.BaseType == typeof(Form))
                {
                    mySender = (Form)sender;
                    SenderControlState = new bool[mySender.Controls.Count];

                    int Index = 0;
                    foreach (Control MyControl in mySender.Controls)
                    {
                        SenderControlState[Index++] = MyControl.Enabled;
                        MyControl.Enabled = false;
                    }
                }
                else
                {
                    mySender = null;
                }
            }
            else
            {
                mySender = null;
            }

            // No buttons are shown, so the form is cut to 100 pixels. The label from 17 to 95
            // still fits.
            this.Height = 100;
            this.Width = 350;

            lblMessage.Text = Message;
            lblMessage.Height = 78;

            tbInput.Visible = false;
            sbInput.Visible = false;

            btnNo.Visible = false;
            btnOK.Visible = false;
            btnYes.Visible = false;

            this.Show();
            this.Refresh();
        }

        /// <summary>
        /// Shows the message with a text input and waits until the user
        /// confirms or cancels.
        /// </summary>
        public DialogResult Show(object sender, string Message, string DefaultInput, out string SelectedOption, bool NumericInputOnly)
        {
            // Returns OK when the user confirms and Cancel otherwise. The typed text is returned
            // in SelectedOption either way.
            ResourceManager myResManager = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Check if the sender is actually a winform
            if (sender != null)
            {
                Type SenderType = sender.GetType();
                if (SenderType.BaseType == typeof(Form))
                {
                    mySender = (Form)sender;
                    SenderControlState = new bool[mySender.Controls.Count];

                    int Index = 0;
                    foreach (Control MyControl in mySender.Controls)
                    {
                        SenderControlState[Index++] = MyControl.Enabled;
                        MyControl.Enabled = false;
                    }
                }
                else
                {
                    mySender = null;
                }
            }
            else
            {
                mySender = null;
            }

            this.Height = 200;
            this.Width = 350;

            btnNo.Top = 105;
            btnOK.Top = 105;
            btnYes.Top = 105;

            lblMessage.Text = Message;
            // Shrunk to 28 pixels, so the label ends at 45 and does not cover the text box at Top
            // 60.
            lblMessage.Height = 28;

            // Setting Text also raises TextChanged. The line below sets the same state explicitly,
            // which covers the case where the text did not change.
            tbInput.Text = DefaultInput;
            tbInput.Visible = true;
            sbInput.Visible = false;

            btnOK.Visible = false;
            btnYes.Visible = true;
            // The confirm button stays disabled while the box is empty. For example, an empty
            // DefaultInput gives a disabled OK until the first character arrives.
            btnYes.Enabled = (tbInput.Text != "");
            btnNo.Visible = true;
            btnNo.Enabled = true;

            NumericInputRequired = NumericInputOnly;

            // The Yes button acts as OK and the No button as Cancel here. The Yes or No result is
            // mapped back to OK or Cancel below.
            btnNo.Text = myResManager.GetString("BtnCancelText", ClassGlobal.Culture);
            btnYes.Text = myResManager.GetString("BtnOKText", ClassGlobal.Culture);
            this.Show();
            this.Refresh();


            Result = DialogResult.None;
            while (Result == DialogResult.None)
            {
                Thread.Sleep(250);
                Application.DoEvents();
            }

            if (mySender != null)
            {
                int Index = 0;
                foreach (Control MyControl in mySender.Controls)
                {
                    MyControl.Enabled = SenderControlState[Index++];
                }
            }
            // Read before hiding and regardless of the answer, so on Cancel this holds whatever
            // text was left in the box.
            SelectedOption = tbInput.Text;

            this.Hide();
            if (Result == DialogResult.Yes)
            {
                return (DialogResult.OK);
            }
            else
            {
                return (DialogResult.Cancel);
            }
        }

        /// <summary>
        /// Shows the message with a list of options and waits until the user
        /// confirms or cancels.
        /// </summary>
        public DialogResult Show(object sender, string Message, string[] InputOptions, out string SelectedOption)
        {
            // Returns OK with the chosen entry or Cancel with an empty string. A null InputOptions
            // throws in the loop below.
            ResourceManager myResManager = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Check if the sender is actually a winform
            if (sender != null)
            {
                Type SenderType = sender.GetType();
                if (SenderType.BaseType == typeof(Form))
                {
                    mySender = (Form)sender;
                    SenderControlState = new bool[mySender.Controls.Count];

                    int Index = 0;
                    foreach (Control MyControl in mySender.Controls)
                    {
                        SenderControlState[Index++] = MyControl.Enabled;
                        MyControl.Enabled = false;
                    }
                }
                else
                {
                    mySender = null;
                }
            }
            else
            {
                mySender = null;
            }

            this.Height = 200;
            this.Width = 350;

            btnNo.Top = 105;
            btnOK.Top = 105;
            btnYes.Top = 105;

            lblMessage.Text = Message;
            lblMessage.Height = 28;

            sbInput.Items.Clear();
            // Empty strings are skipped, so an array such as {"A", "", "B"} gives a list of two
            // entries.
            foreach (string MyString in InputOptions)
            {
                if (MyString != "")
                {
                    sbInput.Items.Add(MyString);
                }
            }
            // A single remaining option is preselected so the user can confirm it directly.
            // Otherwise nothing is selected.
            if (sbInput.Items.Count == 1)
            {
                sbInput.SelectedIndex = 0;
            }
            else
            {
                sbInput.SelectedIndex = -1;
            }

            tbInput.Visible = false;
            sbInput.Visible = true;

            btnOK.Visible = false;
            btnYes.Visible = true;
            btnNo.Visible = true;
            // Unlike the text-input overload, confirming is allowed even when no entry is
            // selected.
            btnYes.Enabled = true;
            btnNo.Enabled = true;

            btnNo.Text = myResManager.GetString("BtnCancelText", ClassGlobal.Culture);
            btnYes.Text = myResManager.GetString("BtnOKText", ClassGlobal.Culture);

            this.Show();
            this.Refresh();


            Result = DialogResult.None;
            while (Result == DialogResult.None)
            {
                Thread.Sleep(250);
                Application.DoEvents();
            }

            if (mySender != null)
            {
                int Index = 0;
                foreach (Control MyControl in mySender.Controls)
                {
                    MyControl.Enabled = SenderControlState[Index++];
                }
            }
            // Only a confirm passes the list text back. A cancel always yields an empty string.
            if (Result == DialogResult.Yes)
            {
                SelectedOption = sbInput.Text;
            }
            else
            {
                SelectedOption = "";
            }

            this.Hide();
            if (Result == DialogResult.Yes)
            {
                return (DialogResult.OK);
            }
            else
            {
                return (DialogResult.Cancel);
            }
        }
        // ---------------------------------------------------------------------

        // ---------------------------------------------------------------------
        // Form events
        // ---------------------------------------------------------------------
        private void btnNo_Click(object sender, EventArgs e)
        {
            // Each click handler only stores its result. The polling loop in the waiting Show
            // overloads sees the change on its next pass.
            Result = DialogResult.No;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Result = DialogResult.OK;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            Result = DialogResult.Yes;
        }

        private void tbInput_TextChanged(object sender, EventArgs e)
        {
            // Keeps the confirm button in step with the text box, which the on-screen keypads fill
            // by writing to it.
            btnYes.Enabled = (tbInput.Text != "");
        }
        // ---------------------------------------------------------------------

        // ---------------------------------------------------------------------
        // Layout
        // ---------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; 
        /// otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container if one exists, then lets Form dispose the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.tbInput = new System.Windows.Forms.TextBox();
            this.sbInput = new CustomControls.SelectionBox();
            this.btnOK = new CustomControls.FancyButton();
            this.btnYes = new CustomControls.FancyButton();
            this.btnNo = new CustomControls.FancyButton();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblMessage.Location = new System.Drawing.Point(16, 17);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(320, 78);
            this.lblMessage.Text = "lblMessage";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbInput
            // 
            this.tbInput.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbInput.Location = new System.Drawing.Point(16, 60);
            this.tbInput.Name = "tbInput";
            this.tbInput.Size = new System.Drawing.Size(320, 28);
            this.tbInput.TabIndex = 7;
            this.tbInput.TextChanged += new System.EventHandler(this.tbInput_TextChanged);
            this.tbInput.GotFocus += new System.EventHandler(this.tbInput_GotFocus);
            // 
            // sbInput
            // 
            this.sbInput.Location = new System.Drawing.Point(16, 52);
            this.sbInput.Name = "sbInput";
            this.sbInput.Size = new System.Drawing.Size(319, 44);
            this.sbInput.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.CornerSize = new System.Drawing.Size(30, 30);
            this.btnOK.Location = new System.Drawing.Point(106, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(146, 83);
            this.btnOK.TabIndex = 2;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYes.CornerSize = new System.Drawing.Size(30, 30);
            this.btnYes.Location = new System.Drawing.Point(15, 105);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(146, 83);
            this.btnYes.TabIndex = 1;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNo.CornerSize = new System.Drawing.Size(30, 30);
            this.btnNo.Location = new System.Drawing.Point(189, 105);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(146, 83);
            this.btnNo.TabIndex = 0;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // CustomMessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Orange;
            this.ClientSize = new System.Drawing.Size(350, 200);
            this.ControlBox = false;
            this.Controls.Add(this.sbInput);
            this.Controls.Add(this.tbInput);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(65, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "CustomMessageBoxForm";
            this.Text = "CustomMessageBoxForm";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomMessageBoxForm_Paint);
            this.ResumeLayout(false);

        }

        public CustomMessageBoxForm()
        {
            // Builds the controls with designer defaults. Theme colours, fonts and captions come
            // only from SetupControls.
            InitializeComponent();
        }

        private CustomControls.FancyButton btnNo;
        private CustomControls.FancyButton btnYes;
        private CustomControls.FancyButton btnOK;
        private Label lblMessage;
        private CustomControls.SelectionBox sbInput;
        private TextBox tbInput;
        private void CustomMessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            // The form has no border (FormBorderStyle.None), so its outline is drawn here on every
            // paint.
            ClassGlobal.DrawFormBevel(sender, e);
        }
        // ---------------------------------------------------------------------

        private void tbInput_GotFocus(object sender, EventArgs e)
        {
            // Focus moves off the text box right away, so a later tap raises GotFocus again and
            // reopens the keypad.
            btnNo.Focus();

            if (NumericInputRequired)
            {
                // The keypad writes into tbInput. With the plus/minus and decimal keys hidden,
                // only whole numbers without a sign can be entered from it.
                ClassGlobal.Keypad.Target = tbInput;
                ClassGlobal.Keypad.PlusMinusVisible = false;
                ClassGlobal.Keypad.DecimalVisible = false;
                ClassGlobal.Keypad.Show(this);
            }
            else
            {
                // Any input other than numeric uses the alphanumeric keypad, which also targets
                // tbInput.
                ClassGlobal.AlphaKeypad.Target = tbInput;
                ClassGlobal.AlphaKeypad.Show(this);
            }
        }
    }
}
