/*
 * Pop-up numeric keypad, the digit sibling of AlphaKeypadForm. The caller sets Target, which loads
 * the control's text into tbTextEntry, chooses whether the decimal point and plus/minus keys show,
 * then calls Show(sender); this records each control's Enabled state on the calling form and
 * disables it. Digit keys insert at the caret (the loaded text starts selected, so the first key
 * replaces it), the decimal key inserts ClassGlobal.Culture's separator, plus/minus toggles a
 * leading '-', Del removes. OK and Cancel restore the saved Enabled states and hide the form; only
 * OK copies the text to Target, whose TextChanged handler then checks and uses the value.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using CustomControls;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    public class KeypadForm : Form
    {
        /// <summary>
        /// Calling form whose controls are disabled while the keypad is up; null when Show was
        /// given something that is not a direct Form subclass, so nothing is restored.
        /// </summary>
        private Form mySender;
        private bool[] SenderControlState;
        private Control target;

        private TextBox tbTextEntry;
        private FancyButton[] btnDigit = new FancyButton[10];
        private FancyButton btnDecimal;
        private FancyButton btnPlusMinus;
        private FancyButton btnDel;
        private FancyButton btnOK;
        private FancyButton btnCancel;

        public KeypadForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set (non-null) before Show; the keypad edits a copy of its Text.
        /// </summary>
        public Control Target
        {
            set
            {
                target = value;
                tbTextEntry.Text = target.Text;
                tbTextEntry.SelectAll();
            }
        }

        public bool DecimalVisible
        {
            set { btnDecimal.Visible = value; }
        }

        public bool PlusMinusVisible
        {
            set { btnPlusMinus.Visible = value; }
        }

        /// <summary>
        /// Disables every control on the calling form before showing, so only the keypad responds
        /// until OK or Cancel.
        /// </summary>
        public void Show(Object sender)
        {
            if (sender.GetType().BaseType == typeof(Form))
            {
                mySender = (Form)sender;
                SenderControlState = new bool[mySender.Controls.Count];
                int n = 0;
                foreach (Control c in mySender.Controls)
                {
                    SenderControlState[n++] = c.Enabled;
                    c.Enabled = false;
                }
            }
            else mySender = null;
            Show();
            tbTextEntry.Focus();
        }

        /// <summary>
        /// Applies the ClassGlobal theme, the culture's decimal separator and the localized OK and
        /// Cancel texts; rerun after a language or colour scheme change.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            this.BackColor = ClassGlobal.PopupColour;
            foreach (Control c in Controls)
            {
                FancyButton b = c as FancyButton;
                if (b == null) continue;
                bool action = (b == btnOK) || (b == btnCancel);
                b.BackColor = this.BackColor;
                b.BaseColor = this.BackColor;
                b.BorderColor = Color.Black;
                b.ForeColor = ClassGlobal.ButtonFontColour;
                b.MainColour = action ? ClassGlobal.ButtonColour : ClassGlobal.FunctionButtonColour;
                b.PressedColour = action ? ClassGlobal.ButtonPressedColour : ClassGlobal.FunctionButtonPressedColour;
                b.Font = new Font(ClassGlobal.ControlFontName, 16.0F, FontStyle.Regular);
            }
            btnDecimal.Text = ClassGlobal.Culture.NumberFormat.NumberDecimalSeparator;
            btnOK.Text = rm.GetString("BtnOKText", ClassGlobal.Culture);
            btnCancel.Text = rm.GetString("BtnCancelText", ClassGlobal.Culture);
        }

        private void RestoreSender()
        {
            if (mySender != null)
            {
                int n = 0;
                foreach (Control c in mySender.Controls)
                    c.Enabled = SenderControlState[n++];
            }
        }

        /// <summary>
        /// The sender is restored before the text is written, so a TextChanged handler on the
        /// target that changes Enabled states or hides the keypad keeps its changes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            RestoreSender();
            target.Text = tbTextEntry.Text;
            Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            RestoreSender();
            Visible = false;
        }

        /// <summary>
        /// Digit and decimal keys: the caption replaces the selection or goes in at the caret, and
        /// the caret ends just after it.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            int n = tbTextEntry.SelectionStart;
            string key = ((FancyButton)sender).Text;
            tbTextEntry.Text = tbTextEntry.Text.Remove(n, tbTextEntry.SelectionLength).Insert(n, key);
            tbTextEntry.SelectionStart = n + key.Length;
            tbTextEntry.Focus();
        }

        private void btnPlusMinus_Click(object sender, EventArgs e)
        {
            if (tbTextEntry.Text.StartsWith("-")) tbTextEntry.Text = tbTextEntry.Text.Substring(1);
            else tbTextEntry.Text = "-" + tbTextEntry.Text;
            tbTextEntry.SelectionStart = tbTextEntry.Text.Length;
            tbTextEntry.Focus();
        }

        /// <summary>
        /// Handled on MouseDown so the button's hold-down repeat deletes repeatedly. A selection is
        /// removed; otherwise the character before the caret.
        /// </summary>
        private void btnDel_MouseDown(object sender, MouseEventArgs e)
        {
            int n = tbTextEntry.SelectionStart;
            if (tbTextEntry.SelectionLength > 0)
                tbTextEntry.Text = tbTextEntry.Text.Remove(n, tbTextEntry.SelectionLength);
            else if (n > 0)
                tbTextEntry.Text = tbTextEntry.Text.Remove(--n, 1);
            tbTextEntry.SelectionStart = n;
            tbTextEntry.Focus();
        }

        private void KeypadForm_Paint(object sender, PaintEventArgs e)
        {
            ClassGlobal.DrawFormBevel(sender, e);
        }

        private FancyButton NewKey(string text, int x, int y, int w, int h)
        {
            FancyButton b = new FancyButton();
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(w, h);
            b.CornerSize = new Size(15, 15);
            b.BorderColor = Color.Black;
            b.MainColour = Color.LightSkyBlue;
            b.Font = new Font("Arial", 16.0F, FontStyle.Regular);
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Layout for the 480x272 screen: entry box and Del on top, digits 7-8-9 / 4-5-6 / 1-2-3 /
        /// plus-minus-0-decimal in a 3x4 grid, Cancel and OK on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            tbTextEntry = new TextBox();
            tbTextEntry.Font = new Font("Arial", 20.0F, FontStyle.Regular);
            tbTextEntry.HideSelection = false;
            tbTextEntry.Location = new Point(8, 8);
            tbTextEntry.Size = new Size(186, 37);
            Controls.Add(tbTextEntry);

            for (int d = 1; d < 10; d++)
                btnDigit[d] = NewKey(d.ToString(), 8 + ((d - 1) % 3) * 56, 51 + (2 - (d - 1) / 3) * 46, 50, 40);
            btnDigit[0] = NewKey("0", 64, 189, 50, 40);
            btnPlusMinus = NewKey("\u00B1", 8, 189, 50, 40);
            btnDecimal = NewKey(".", 120, 189, 50, 40);
            btnDel = NewKey("", 200, 8, 54, 37);
            btnDel.ScrollDirection = ScrollDirections.Left;
            btnDel.HoldDownRepeatAction = true;
            btnDel.RepeatActionSpeed = 400;
            btnCancel = NewKey("Cancel", 176, 51, 78, 86);
            btnOK = NewKey("OK", 176, 143, 78, 86);

            foreach (FancyButton b in btnDigit) b.Click += new EventHandler(btn_Click);
            btnDecimal.Click += new EventHandler(btn_Click);
            btnPlusMinus.Click += new EventHandler(btnPlusMinus_Click);
            btnDel.MouseDown += new MouseEventHandler(btnDel_MouseDown);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnOK.Click += new EventHandler(btnOK_Click);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(262, 237);
            this.ControlBox = false;
            this.Font = new Font("Arial", 14.0F, FontStyle.Regular);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(109, 17);
            this.Name = "KeypadForm";
            this.Text = "KeypadForm";
            this.TopMost = true;
            this.Paint += new PaintEventHandler(this.KeypadForm_Paint);
            this.ResumeLayout(false);
        }
    }
}
