/*
 * Lets the user set the device clock from a borderless pop-up. The caller pushes current values
 * through the write-only Hour, Minute, Date, Month and Year properties, which fill the text boxes.
 * Each box's TextChanged handler range-checks the text and stores it in the matching private
 * field. Tapping a box makes it the target of the shared on-screen keypad, so edits also arrive as
 * text changes. SetupControls must run after construction to apply colours, localized texts,
 * culture separators and the culture's day/month order. OK packs the stored fields into a
 * SystemTime for SetLocalTime; both buttons then re-enable the controls of ClassGlobal.System1 and
 * hide the form.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using CustomControls;
using System.Drawing;
using HydroView_IV.Classes;
using System.Resources;
using System.Reflection;

namespace HydroView_IV
{
    public class DateTimeForm : Form
    {
        /// <summary>
        /// Windows CE exports SetLocalTime from coredll.dll; the struct goes by reference, so its
        /// memory layout must match the native one.
        /// </summary>
        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern bool SetLocalTime(ref SystemTime sysTime);

        /// <summary>
        /// Field order and the 16-bit size of every field give the layout the native call reads, so
        /// fields must not be reordered or retyped.
        /// </summary>
        public struct SystemTime
        {
            public short Year;
            public short Month;
            public short DayOfWeek;
            public short Day;
            public short Hour;
            public short Minute;
            public short Second;
            public short Millisecond;
        }

        /// <summary>
        /// Last accepted values. Only the TextChanged handlers write them and only btnOK_Click
        /// reads them; they start at zero until a box receives valid text.
        /// </summary>
        private int hour;
        private int minute;
        private int date;
        private int month;
        private int year;

        /// <summary>
        /// Write-only: values outside 0 to 23 are ignored and leave the box as it was. Accepted
        /// values are zero-padded, so 7 shows as 07. The hour field itself is set afterwards by
        /// tbHour_TextChanged.
        /// </summary>
        public int Hour
        {
            set
            {
                if ((value >= 0) && (value < 24))
                {
                    tbHour.Text = value.ToString("00");
                }
            }
        }
        public int Minute
        {
            set
            {
                if ((value >= 0) && (value < 60))
                {
                    tbMinute.Text = value.ToString("00");
                }
            }
        }
        /// <summary>
        /// Accepts 1 to 31 without regard to the month, and adds no padding, so 5 shows as 5.
        /// </summary>
        public int Date
        {
            set
            {
                if ((value > 0) && (value < 32))
                {
                    tbDate.Text = value.ToString();
                }
            }
        }
        public int Month
        {
            set
            {
                if ((value > 0) && (value < 13))
                {
                    tbMonth.Text = value.ToString();
                }
            }
        }
        /// <summary>
        /// Accepts 2011 to 2100, the same range tbYear_TextChanged enforces.
        /// </summary>
        public int Year
        {
            set
            {
                if ((value > 2010) && (value < 2101))
                {
                    tbYear.Text = value.ToString();
                }
            }
        }
        /// <summary>
        /// Call once after construction and before showing. Colours and fonts come from ClassGlobal
        /// and texts from two resource sets in ClassGlobal.Culture. The separator labels take the
        /// culture's date and time separators in place of the designer's / and :.
        /// </summary>
        public void SetupControls()
        {
            ResourceManager rm = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());
            ResourceManager rm2 = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu2.LanguageStrings", Assembly.GetExecutingAssembly());

            BackColor = ClassGlobal.PopupColour;

            tbTitle.BackColor = BackColor;
            tbTitle.ForeColor = ClassGlobal.ControlFontColour;
            tbTitle.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            tbTitle.Text = rm2.GetString("BtnEditTimeDateText", ClassGlobal.Culture);

            btnOK.BackColor = BackColor;
            btnOK.BaseColor = BackColor;
            btnOK.BorderColor = Color.Black;
            btnOK.ForeColor = ClassGlobal.ButtonFontColour;
            btnOK.MainColour = ClassGlobal.ButtonColour;
            btnOK.PressedColour = ClassGlobal.ButtonPressedColour;
            btnOK.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnOK.Text = rm.GetString("BtnOKText", ClassGlobal.Culture);

            btnCancel.BackColor = BackColor;
            btnCancel.BaseColor = BackColor;
            btnCancel.BorderColor = Color.Black;
            btnCancel.ForeColor = ClassGlobal.ButtonFontColour;
            btnCancel.MainColour = ClassGlobal.ButtonColour;
            btnCancel.PressedColour = ClassGlobal.ButtonPressedColour;
            btnCancel.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, FontStyle.Regular);
            btnCancel.Text = rm.GetString("BtnCancelText", ClassGlobal.Culture);

            lblColon.ForeColor = ClassGlobal.ControlFontColour;
            lblColon.Font = new Font(ClassGlobal.ControlFontName, 16, FontStyle.Regular);
            lblColon.Text = ClassGlobal.Culture.DateTimeFormat.TimeSeparator;

            lblSlash1.ForeColor = ClassGlobal.ControlFontColour;
            lblSlash1.Font = new Font(ClassGlobal.ControlFontName, 16, FontStyle.Regular);
            lblSlash1.Text = ClassGlobal.Culture.DateTimeFormat.DateSeparator;

            lblSlash2.ForeColor = ClassGlobal.ControlFontColour;
            lblSlash2.Font = new Font(ClassGlobal.ControlFontName, 16, FontStyle.Regular);
            lblSlash2.Text = ClassGlobal.Culture.DateTimeFormat.DateSeparator;

            // Only the two left positions swap. With LCID 1033, month sits first at 9 and date
            // second at 86; otherwise date comes first. Year always stays third at 163.
            if (ClassGlobal.Culture.LCID == 1033)
            {
                tbDate.Left = 86;
                tbMonth.Left = 9;
            }
            else
            {
                tbMonth.Left = 86;
                tbDate.Left = 9;
            }
        }

        /// <summary>
        /// Releases the designer container before the base form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing == true) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Button to confirm and apply the entered date and time.
        /// </summary>
        private FancyButton btnOK;
        /// <summary>
        /// Button to close without changes.
        /// </summary>
        private FancyButton btnCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Generated
        /// <summary>
        /// Colon label.
        /// </summary>
        private System.Windows.Forms.Label lblColon;
        /// <summary>
        /// First separator for date.
        /// </summary>
        private System.Windows.Forms.Label lblSlash1;
        /// <summary>
        /// Slash for date.
        /// </summary>
        private System.Windows.Forms.Label lblSlash2;
        /// <summary>
        /// Date entry.
        /// </summary>
        private TextBox tbDate;
        /// <summary>
        /// Month entry.
        /// </summary>
        private TextBox tbMonth;
        /// <summary>
        /// Year entry.
        /// </summary>
        private TextBox tbYear;
        /// <summary>
        /// Hour entry.
        /// </summary>
        private TextBox tbHour;
        /// <summary>
        /// Minute entry.
        /// </summary>
        private TextBox tbMinute;
        /// <summary>
        /// Title text.
        /// </summary>
        private TextBox tbTitle;
        #endregion

        /// <summary>
        /// Designer layout puts the date row at y 43, the time row at y 91 and the buttons on the
        /// right. Every entry box shares tbGotFocus and has its own TextChanged handler, which is
        /// how keypad input reaches the stored fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new FancyButton();
            this.btnCancel = new FancyButton();
            this.lblColon = new System.Windows.Forms.Label();
            this.lblSlash1 = new System.Windows.Forms.Label();
            this.lblSlash2 = new System.Windows.Forms.Label();
            this.tbDate = new System.Windows.Forms.TextBox();
            this.tbMonth = new System.Windows.Forms.TextBox();
            this.tbYear = new System.Windows.Forms.TextBox();
            this.tbHour = new System.Windows.Forms.TextBox();
            this.tbMinute = new System.Windows.Forms.TextBox();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BaseColor = System.Drawing.Color.Empty;
            this.btnOK.BorderColor = System.Drawing.Color.Black;
            this.btnOK.CornerSize = new System.Drawing.Size(20, 20);
            this.btnOK.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnOK.HoldDownRepeatAction = false;
            this.btnOK.Location = new System.Drawing.Point(211, 134);
            this.btnOK.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnOK.Name = "btnOK";
            this.btnOK.PressedColour = System.Drawing.Color.Empty;
            this.btnOK.RepeatActionSpeed = ((byte)(0));
            this.btnOK.Size = new System.Drawing.Size(90, 50);
            this.btnOK.TabIndex = 32;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BaseColor = System.Drawing.Color.Empty;
            this.btnCancel.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.CornerSize = new System.Drawing.Size(20, 20);
            this.btnCancel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.btnCancel.HoldDownRepeatAction = false;
            this.btnCancel.Location = new System.Drawing.Point(212, 78);
            this.btnCancel.MainColour = System.Drawing.Color.LightSkyBlue;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.PressedColour = System.Drawing.Color.Empty;
            this.btnCancel.RepeatActionSpeed = ((byte)(0));
            this.btnCancel.Size = new System.Drawing.Size(90, 50);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblColon
            // 
            this.lblColon.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblColon.Location = new System.Drawing.Point(65, 91);
            this.lblColon.Name = "lblColon";
            this.lblColon.Size = new System.Drawing.Size(15, 28);
            this.lblColon.Text = ":";
            // 
            // lblSlash1
            // 
            this.lblSlash1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblSlash1.Location = new System.Drawing.Point(65, 43);
            this.lblSlash1.Name = "lblSlash1";
            this.lblSlash1.Size = new System.Drawing.Size(15, 28);
            this.lblSlash1.Text = "/";
            // 
            // lblSlash2
            // 
            this.lblSlash2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.lblSlash2.Location = new System.Drawing.Point(142, 43);
            this.lblSlash2.Name = "lblSlash2";
            this.lblSlash2.Size = new System.Drawing.Size(15, 28);
            this.lblSlash2.Text = "/";
            // 
            // tbDate
            // 
            this.tbDate.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbDate.Location = new System.Drawing.Point(9, 43);
            this.tbDate.Name = "tbDate";
            this.tbDate.Size = new System.Drawing.Size(50, 28);
            this.tbDate.TabIndex = 46;
            this.tbDate.TextChanged += new System.EventHandler(this.tbDate_TextChanged);
            this.tbDate.GotFocus += new System.EventHandler(this.tbGotFocus);
            // 
            // tbMonth
            // 
            this.tbMonth.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbMonth.Location = new System.Drawing.Point(86, 43);
            this.tbMonth.Name = "tbMonth";
            this.tbMonth.Size = new System.Drawing.Size(50, 28);
            this.tbMonth.TabIndex = 47;
            this.tbMonth.TextChanged += new System.EventHandler(this.tbMonth_TextChanged);
            this.tbMonth.GotFocus += new System.EventHandler(this.tbGotFocus);
            // 
            // tbYear
            // 
            this.tbYear.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbYear.Location = new System.Drawing.Point(163, 43);
            this.tbYear.Name = "tbYear";
            this.tbYear.Size = new System.Drawing.Size(76, 28);
            this.tbYear.TabIndex = 48;
            this.tbYear.TextChanged += new System.EventHandler(this.tbYear_TextChanged);
            this.tbYear.GotFocus += new System.EventHandler(this.tbGotFocus);
            // 
            // tbHour
            // 
            this.tbHour.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbHour.Location = new System.Drawing.Point(9, 91);
            this.tbHour.Name = "tbHour";
            this.tbHour.Size = new System.Drawing.Size(50, 28);
            this.tbHour.TabIndex = 49;
            this.tbHour.TextChanged += new System.EventHandler(this.tbHour_TextChanged);
            this.tbHour.GotFocus += new System.EventHandler(this.tbGotFocus);
            // 
            // tbMinute
            // 
            this.tbMinute.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbMinute.Location = new System.Drawing.Point(86, 91);
            this.tbMinute.Name = "tbMinute";
            this.tbMinute.Size = new System.Drawing.Size(50, 28);
            this.tbMinute.TabIndex = 50;
            this.tbMinute.TextChanged += new System.EventHandler(this.tbMinute_TextChanged);
            this.tbMinute.GotFocus += new System.EventHandler(this.tbGotFocus);
            // 
            // tbTitle
            // 
            this.tbTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.tbTitle.Location = new System.Drawing.Point(9, 9);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(292, 28);
            this.tbTitle.TabIndex = 54;
            // 
            // DateTimeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Orange;
            this.ClientSize = new System.Drawing.Size(312, 193);
            this.ControlBox = false;
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.tbMinute);
            this.Controls.Add(this.tbHour);
            this.Controls.Add(this.tbYear);
            this.Controls.Add(this.tbMonth);
            this.Controls.Add(this.tbDate);
            this.Controls.Add(this.lblSlash2);
            this.Controls.Add(this.lblSlash1);
            this.Controls.Add(this.lblColon);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(84, 42);
            this.Name = "DateTimeForm";
            this.Text = "DateTimeForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DateTimeForm_Paint);
            this.ResumeLayout(false);
        }

        public DateTimeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focus moves to btnOK first, so the box never keeps focus and a later tap on it raises
        /// GotFocus again, reopening the keypad. Sign and decimal keys are hidden because every
        /// field is a whole non-negative number.
        /// </summary>
        private void tbGotFocus(object sender, EventArgs e)
        {
            btnOK.Focus();
            ClassGlobal.Keypad.Target = (TextBox)sender;
            ClassGlobal.Keypad.PlusMinusVisible = false;
            ClassGlobal.Keypad.DecimalVisible = false;
            ClassGlobal.Keypad.Show(this);
        }

        /// <summary>
        /// Seconds and milliseconds are zeroed and DayOfWeek stays 0. The date parts come from the
        /// stored fields, not from the box texts. Example: hour 9, minute 5, date 14, month 3 and
        /// year 2024 set the clock to 09:05:00 on 14 March 2024.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SystemTime st = new SystemTime();
            st.Hour = (short)hour;
            st.Minute = (short)minute;
            st.Second = 0;
            st.Millisecond = 0;
            st.Year = (short)year;
            st.Month = (short)month;
            st.Day = (short)date;
            if (!DateTimeForm.SetLocalTime(ref st))
            {
                return;
            }
            // Hide keeps this instance and its stored fields for the next showing.
            foreach (Control c in ClassGlobal.System1.Controls)
            {
                c.Enabled = true;
            }
            this.Hide();
        }
        /// <summary>
        /// Same restore and hide as OK but without touching the clock.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            foreach (Control c in ClassGlobal.System1.Controls)
            {
                c.Enabled = true;
            }
            this.Hide();
        }

        /// <summary>
        /// An out-of-range number puts the last accepted hour back into the box, unpadded; e.g.
        /// with hour 10, typing 25 gives 10 again. Text that does not parse, including an empty
        /// box, throws and is swallowed, leaving hour unchanged.
        /// </summary>
        private void tbHour_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int i = Convert.ToInt32(tbHour.Text);
                if ((i < 0) || (i > 23))
                {
                    tbHour.Text = hour.ToString();
                }
                else
                {
                    hour = i;
                }
            }
            catch
            {
                //invalid entry of character
            }
        }

        private void tbMinute_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int i = Convert.ToInt32(tbMinute.Text);
                if ((i < 0) || (i > 59))
                {
                    tbMinute.Text = minute.ToString();
                }
                else
                {
                    minute = i;
                }
            }
            catch
            {
                //invalid entry of character
            }
        }

        /// <summary>
        /// Same scheme as tbHour_TextChanged with range 1 to 31.
        /// </summary>
        private void tbDate_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int i = Convert.ToInt32(tbDate.Text);
                if ((i < 1) || (i > 31))
                {
                    tbDate.Text = date.ToString();
                }
                else
                {
                    date = i;
                }
            }
            catch
            {
                //invalid entry of character
            }
        }

        /// <summary>
        /// Same scheme with range 1 to 12.
        /// </summary>
        private void tbMonth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int i = Convert.ToInt32(tbMonth.Text);
                if ((i < 1) || (i > 12))
                {
                    tbMonth.Text = month.ToString();
                }
                else
                {
                    month = i;
                }
            }
            catch
            {
                //invalid entry of character
            }
        }

        /// <summary>
        /// Same scheme with range 2011 to 2100, so any shorter text such as 20 counts as out of
        /// range and is replaced by the stored year.
        /// </summary>
        private void tbYear_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int i = Convert.ToInt32(tbYear.Text);
                if ((i < 2011) || (i > 2100))
                {
                    tbYear.Text = year.ToString();
                }
                else
                {
                    year = i;
                }
            }
            catch
            {
                //invalid entry of character
            }
        }

        /// <summary>
        /// The form has no border, so the bevel helper draws its edge on every repaint.
        /// </summary>
        private void DateTimeForm_Paint(object sender, PaintEventArgs e)
        {
            ClassGlobal.DrawFormBevel(sender, e);
        }
    }
}
