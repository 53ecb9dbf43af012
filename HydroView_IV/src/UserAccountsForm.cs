/*
 * Runs the access-level page. Each log-in or edit-PIN button points the shared keypad at one of
 * four hidden text boxes. When a number lands in a box, that box's TextChanged handler passes the
 * text to ValidatePIN or UpdatePIN and then clears the box. ValidatePIN and Logout change the
 * shared Global.CurrentUser and have the menu, sensor and system forms rerun their SetupControls
 * so they follow the new level. SetupControls on this form sets captions, colours and enabled
 * buttons from that level; neither the constructor nor the Load handler calls it. UpdatePIN asks
 * for confirmation, then writes the PIN to Global and ClassDatabase and saves the settings.
 */
namespace HydroView_IV
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;
	using CustomControls;
	using Classes;
	using Global = HydroView_IV.Classes.ClassGlobal;

	public class UserAccountsForm : Form
	{
		/// <summary>
		/// Container disposed in Dispose when it is not null; InitializeComponent never assigns it
		/// here.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CustomControls.FancyButton btnMenu;
		private System.Windows.Forms.Label lblCurrentUser;
		private System.Windows.Forms.Label lblSupervisor;
		private System.Windows.Forms.Label lblEngineer;
		private CustomControls.FancyButton btnSupervisorLogIn;
		private CustomControls.FancyButton btnSupervisorLogOut;
		private CustomControls.FancyButton btnSupervisorEditPIN;
		private CustomControls.FancyButton btnEngineerEditPIN;
		private CustomControls.FancyButton btnEngineerLogOut;
		private CustomControls.FancyButton btnEngineerLogIn;
		/// <summary>
		/// The four PIN text boxes are created invisible and never made visible by this form. They
		/// only receive the keypad's output, so their TextChanged events are the hand-off from
		/// keypad to PIN logic.
		/// </summary>
		private System.Windows.Forms.TextBox tbSupervisorPIN;
		private System.Windows.Forms.TextBox tbEngineerPIN;
		private System.Windows.Forms.TextBox tbEngineerNewPIN;
		private System.Windows.Forms.TextBox tbSupervisorNewPIN;
		private ucTitleBar tbTitle;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region "Windows Form Designer generated code"

		/// <summary>
		/// Lays out the 480 by 272 page. Each button's Click and each hidden box's TextChanged is
		/// wired here, which is the only link from the controls to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnMenu = new CustomControls.FancyButton();
			this.lblCurrentUser = new System.Windows.Forms.Label();
			this.lblSupervisor = new System.Windows.Forms.Label();
			this.lblEngineer = new System.Windows.Forms.Label();
			this.btnSupervisorLogIn = new CustomControls.FancyButton();
			this.btnSupervisorLogOut = new CustomControls.FancyButton();
			this.btnSupervisorEditPIN = new CustomControls.FancyButton();
			this.btnEngineerEditPIN = new CustomControls.FancyButton();
			this.btnEngineerLogOut = new CustomControls.FancyButton();
			this.btnEngineerLogIn = new CustomControls.FancyButton();
			this.tbSupervisorPIN = new System.Windows.Forms.TextBox();
			this.tbEngineerPIN = new System.Windows.Forms.TextBox();
			this.tbEngineerNewPIN = new System.Windows.Forms.TextBox();
			this.tbSupervisorNewPIN = new System.Windows.Forms.TextBox();
			this.tbTitle = new ucTitleBar();
			this.SuspendLayout();
			// 
			// btnMenu
			// 
			this.btnMenu.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnMenu.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnMenu.BorderColor = System.Drawing.Color.Black;
			this.btnMenu.CornerSize = new System.Drawing.Size(30, 30);
			this.btnMenu.HoldDownRepeatAction = false;
			this.btnMenu.Location = new System.Drawing.Point(327, 184);
			this.btnMenu.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnMenu.Name = "btnMenu";
			this.btnMenu.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnMenu.RepeatActionSpeed = 0;
			this.btnMenu.Size = new System.Drawing.Size(146, 83);
			this.btnMenu.TabIndex = 47;
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
			// 
			// lblCurrentUser
			// 
			this.lblCurrentUser.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblCurrentUser.ForeColor = System.Drawing.Color.Blue;
			this.lblCurrentUser.Location = new System.Drawing.Point(8, 53);
			this.lblCurrentUser.Name = "lblCurrentUser";
			this.lblCurrentUser.Size = new System.Drawing.Size(391, 24);
			this.lblCurrentUser.Text = "lblCurrentUser";
			// 
			// lblSupervisor
			// 
			this.lblSupervisor.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblSupervisor.Location = new System.Drawing.Point(8, 90);
			this.lblSupervisor.Name = "lblSupervisor";
			this.lblSupervisor.Size = new System.Drawing.Size(185, 24);
			this.lblSupervisor.Text = "lblSupervisor";
			// 
			// lblEngineer
			// 
			this.lblEngineer.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.lblEngineer.Location = new System.Drawing.Point(8, 180);
			this.lblEngineer.Name = "lblEngineer";
			this.lblEngineer.Size = new System.Drawing.Size(185, 24);
			this.lblEngineer.Text = "lblEngineer";
			// 
			// btnSupervisorLogIn
			// 
			this.btnSupervisorLogIn.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorLogIn.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorLogIn.BorderColor = System.Drawing.Color.Black;
			this.btnSupervisorLogIn.CornerSize = new System.Drawing.Size(20, 20);
			this.btnSupervisorLogIn.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnSupervisorLogIn.HoldDownRepeatAction = false;
			this.btnSupervisorLogIn.Location = new System.Drawing.Point(8, 118);
			this.btnSupervisorLogIn.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnSupervisorLogIn.Name = "btnSupervisorLogIn";
			this.btnSupervisorLogIn.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnSupervisorLogIn.RepeatActionSpeed = 0;
			this.btnSupervisorLogIn.Size = new System.Drawing.Size(90, 49);
			this.btnSupervisorLogIn.TabIndex = 54;
			this.btnSupervisorLogIn.Click += new System.EventHandler(this.btnSupervisorLogIn_Click);
			// 
			// btnSupervisorLogOut
			// 
			this.btnSupervisorLogOut.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorLogOut.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorLogOut.BorderColor = System.Drawing.Color.Black;
			this.btnSupervisorLogOut.CornerSize = new System.Drawing.Size(20, 20);
			this.btnSupervisorLogOut.HoldDownRepeatAction = false;
			this.btnSupervisorLogOut.Location = new System.Drawing.Point(103, 118);
			this.btnSupervisorLogOut.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnSupervisorLogOut.Name = "btnSupervisorLogOut";
			this.btnSupervisorLogOut.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnSupervisorLogOut.RepeatActionSpeed = 0;
			this.btnSupervisorLogOut.Size = new System.Drawing.Size(90, 49);
			this.btnSupervisorLogOut.TabIndex = 55;
			this.btnSupervisorLogOut.Click += new System.EventHandler(this.btnSupervisorLogOut_Click);
			// 
			// btnSupervisorEditPIN
			// 
			this.btnSupervisorEditPIN.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorEditPIN.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnSupervisorEditPIN.BorderColor = System.Drawing.Color.Black;
			this.btnSupervisorEditPIN.CornerSize = new System.Drawing.Size(20, 20);
			this.btnSupervisorEditPIN.HoldDownRepeatAction = false;
			this.btnSupervisorEditPIN.Location = new System.Drawing.Point(199, 118);
			this.btnSupervisorEditPIN.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnSupervisorEditPIN.Name = "btnSupervisorEditPIN";
			this.btnSupervisorEditPIN.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnSupervisorEditPIN.RepeatActionSpeed = 0;
			this.btnSupervisorEditPIN.Size = new System.Drawing.Size(90, 49);
			this.btnSupervisorEditPIN.TabIndex = 56;
			this.btnSupervisorEditPIN.Click += new System.EventHandler(this.btnSupervisorEditPIN_Click);
			// 
			// btnEngineerEditPIN
			// 
			this.btnEngineerEditPIN.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerEditPIN.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerEditPIN.BorderColor = System.Drawing.Color.Black;
			this.btnEngineerEditPIN.CornerSize = new System.Drawing.Size(20, 20);
			this.btnEngineerEditPIN.HoldDownRepeatAction = false;
			this.btnEngineerEditPIN.Location = new System.Drawing.Point(199, 207);
			this.btnEngineerEditPIN.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnEngineerEditPIN.Name = "btnEngineerEditPIN";
			this.btnEngineerEditPIN.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnEngineerEditPIN.RepeatActionSpeed = 0;
			this.btnEngineerEditPIN.Size = new System.Drawing.Size(90, 49);
			this.btnEngineerEditPIN.TabIndex = 59;
			this.btnEngineerEditPIN.Click += new System.EventHandler(this.btnEngineerEditPIN_Click);
			// 
			// btnEngineerLogOut
			// 
			this.btnEngineerLogOut.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerLogOut.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerLogOut.BorderColor = System.Drawing.Color.Black;
			this.btnEngineerLogOut.CornerSize = new System.Drawing.Size(20, 20);
			this.btnEngineerLogOut.HoldDownRepeatAction = false;
			this.btnEngineerLogOut.Location = new System.Drawing.Point(103, 207);
			this.btnEngineerLogOut.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnEngineerLogOut.Name = "btnEngineerLogOut";
			this.btnEngineerLogOut.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnEngineerLogOut.RepeatActionSpeed = 0;
			this.btnEngineerLogOut.Size = new System.Drawing.Size(90, 49);
			this.btnEngineerLogOut.TabIndex = 58;
			this.btnEngineerLogOut.Click += new System.EventHandler(this.btnEngineerLogOut_Click);
			// 
			// btnEngineerLogIn
			// 
			this.btnEngineerLogIn.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerLogIn.BaseColor = System.Drawing.Color.PaleGoldenrod;
			this.btnEngineerLogIn.BorderColor = System.Drawing.Color.Black;
			this.btnEngineerLogIn.CornerSize = new System.Drawing.Size(20, 20);
			this.btnEngineerLogIn.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.btnEngineerLogIn.HoldDownRepeatAction = false;
			this.btnEngineerLogIn.Location = new System.Drawing.Point(8, 207);
			this.btnEngineerLogIn.MainColour = System.Drawing.Color.LightSkyBlue;
			this.btnEngineerLogIn.Name = "btnEngineerLogIn";
			this.btnEngineerLogIn.PressedColour = System.Drawing.Color.LightSlateGray;
			this.btnEngineerLogIn.RepeatActionSpeed = 0;
			this.btnEngineerLogIn.Size = new System.Drawing.Size(90, 49);
			this.btnEngineerLogIn.TabIndex = 57;
			this.btnEngineerLogIn.Click += new System.EventHandler(this.btnEngineerLogIn_Click);
			// 
			// tbSupervisorPIN
			// 
			this.tbSupervisorPIN.Location = new System.Drawing.Point(127, 89);
			this.tbSupervisorPIN.Name = "tbSupervisorPIN";
			this.tbSupervisorPIN.Size = new System.Drawing.Size(66, 23);
			this.tbSupervisorPIN.TabIndex = 60;
			this.tbSupervisorPIN.Visible = false;
			this.tbSupervisorPIN.TextChanged += new System.EventHandler(this.tbSupervisorPIN_TextChanged);
			// 
			// tbEngineerPIN
			// 
			this.tbEngineerPIN.Location = new System.Drawing.Point(127, 178);
			this.tbEngineerPIN.Name = "tbEngineerPIN";
			this.tbEngineerPIN.Size = new System.Drawing.Size(66, 23);
			this.tbEngineerPIN.TabIndex = 61;
			this.tbEngineerPIN.Visible = false;
			this.tbEngineerPIN.TextChanged += new System.EventHandler(this.tbEngineerPIN_TextChanged);
			// 
			// tbEngineerNewPIN
			// 
			this.tbEngineerNewPIN.Location = new System.Drawing.Point(223, 178);
			this.tbEngineerNewPIN.Name = "tbEngineerNewPIN";
			this.tbEngineerNewPIN.Size = new System.Drawing.Size(66, 23);
			this.tbEngineerNewPIN.TabIndex = 63;
			this.tbEngineerNewPIN.Visible = false;
			this.tbEngineerNewPIN.TextChanged += new System.EventHandler(this.tbEngineerNewPIN_TextChanged);
			// 
			// tbSupervisorNewPIN
			// 
			this.tbSupervisorNewPIN.Location = new System.Drawing.Point(223, 89);
			this.tbSupervisorNewPIN.Name = "tbSupervisorNewPIN";
			this.tbSupervisorNewPIN.Size = new System.Drawing.Size(66, 23);
			this.tbSupervisorNewPIN.TabIndex = 62;
			this.tbSupervisorNewPIN.Visible = false;
			this.tbSupervisorNewPIN.TextChanged += new System.EventHandler(this.tbSupervisorNewPIN_TextChanged);
			// 
			// tbTitle
			// 
			this.tbTitle.Location = new System.Drawing.Point(8, 6);
			this.tbTitle.Name = "tbTitle";
			this.tbTitle.Size = new System.Drawing.Size(310, 38);
			this.tbTitle.TabIndex = 67;
			// 
			// UserAccountsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 272);
			this.ControlBox = false;
			this.Controls.Add(this.tbTitle);
			this.Controls.Add(this.tbEngineerNewPIN);
			this.Controls.Add(this.tbSupervisorNewPIN);
			this.Controls.Add(this.tbEngineerPIN);
			this.Controls.Add(this.tbSupervisorPIN);
			this.Controls.Add(this.btnEngineerEditPIN);
			this.Controls.Add(this.btnEngineerLogOut);
			this.Controls.Add(this.btnEngineerLogIn);
			this.Controls.Add(this.btnSupervisorEditPIN);
			this.Controls.Add(this.btnSupervisorLogOut);
			this.Controls.Add(this.btnSupervisorLogIn);
			this.Controls.Add(this.lblEngineer);
			this.Controls.Add(this.lblSupervisor);
			this.Controls.Add(this.lblCurrentUser);
			this.Controls.Add(this.btnMenu);
			this.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "UserAccountsForm";
			this.Text = "UserAccountsForm";
			this.Load += new System.EventHandler(this.UserAccountsForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds the controls only. Captions, colours and the per-level enabled states are set
		/// later by SetupControls.
		/// </summary>
		public UserAccountsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hides this page rather than closing it, then shows the shared menu form, so the same
		/// instance and its state survive for the next visit.
		/// </summary>
		private void btnMenu_Click(object sender, System.EventArgs e)
		{
			Visible = false;
			Global.Menu.Show();
		}

		private void UserAccountsForm_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Target is set before Show so the keypad writes into the supervisor box. Hiding the
		/// decimal and plus/minus keys limits entry to digits.
		/// </summary>
		private void btnSupervisorLogIn_Click(object sender, System.EventArgs e)
		{
			Global.Keypad.Target = tbSupervisorPIN;
			Global.Keypad.DecimalVisible = false;
			Global.Keypad.PlusMinusVisible = false;
			Global.Keypad.Show(this);
		}

		/// <summary>
		/// The keypad's value fires this handler, which passes it to ValidatePIN. Clearing the box
		/// fires TextChanged again, but the empty-text check stops that second call, so every entry
		/// is checked exactly once.
		/// </summary>
		private void tbSupervisorPIN_TextChanged(object sender, System.EventArgs e)
		{
			if (tbSupervisorPIN.Text != "")
			{
				ValidatePIN(tbSupervisorPIN.Text, Global.AccessLevel.Supervisor);
				tbSupervisorPIN.Text = "";
			}
		}

		/// <summary>
		/// Same keypad set-up as the supervisor log-in, but aimed at the engineer box so the
		/// engineer level is checked.
		/// </summary>
		private void btnEngineerLogIn_Click(object sender, System.EventArgs e)
		{
			Global.Keypad.Target = tbEngineerPIN;
			Global.Keypad.DecimalVisible = false;
			Global.Keypad.PlusMinusVisible = false;
			Global.Keypad.Show(this);
		}

		/// <summary>
		/// Same flow as the supervisor box: validate against the engineer level, then clear. The
		/// empty-text guard absorbs the event raised by the clear.
		/// </summary>
		private void tbEngineerPIN_TextChanged(object sender, System.EventArgs e)
		{
			if (tbEngineerPIN.Text != "")
			{
				ValidatePIN(tbEngineerPIN.Text, Global.AccessLevel.Engineer);
				tbEngineerPIN.Text = "";
			}
		}

		/// <summary>
		/// Both log-out buttons share Logout, which always drops to the operator level whichever
		/// role was active.
		/// </summary>
		private void btnSupervisorLogOut_Click(object sender, System.EventArgs e)
		{
			Logout();
		}

		private void btnEngineerLogOut_Click(object sender, System.EventArgs e)
		{
			Logout();
		}

		/// <summary>
		/// Keypad aimed at the box that feeds UpdatePIN for the supervisor, not the log-in box, so
		/// this entry sets a new PIN.
		/// </summary>
		private void btnSupervisorEditPIN_Click(object sender, System.EventArgs e)
		{
			Global.Keypad.Target = tbSupervisorNewPIN;
			Global.Keypad.DecimalVisible = false;
			Global.Keypad.PlusMinusVisible = false;
			Global.Keypad.Show(this);
		}

		/// <summary>
		/// Hands the typed PIN to UpdatePIN for confirmation and saving, then clears the box. The
		/// clear's own TextChanged is skipped by the empty check.
		/// </summary>
		private void tbSupervisorNewPIN_TextChanged(object sender, System.EventArgs e)
		{
			if (tbSupervisorNewPIN.Text != "")
			{
				UpdatePIN(tbSupervisorNewPIN.Text, Global.AccessLevel.Supervisor);
				tbSupervisorNewPIN.Text = "";
			}
		}

		/// <summary>
		/// Keypad aimed at the box that feeds UpdatePIN for the engineer.
		/// </summary>
		private void btnEngineerEditPIN_Click(object sender, System.EventArgs e)
		{
			Global.Keypad.Target = tbEngineerNewPIN;
			Global.Keypad.DecimalVisible = false;
			Global.Keypad.PlusMinusVisible = false;
			Global.Keypad.Show(this);
		}

		/// <summary>
		/// Same as the supervisor new-PIN handler, for the engineer level.
		/// </summary>
		private void tbEngineerNewPIN_TextChanged(object sender, System.EventArgs e)
		{
			if (tbEngineerNewPIN.Text != "")
			{
				UpdatePIN(tbEngineerNewPIN.Text, Global.AccessLevel.Engineer);
				tbEngineerNewPIN.Text = "";
			}
		}

		/// <summary>
		/// Public so other code can refresh this page. It reads Global.CurrentUser once and sets
		/// every caption and enabled flag from it, then empties and hides the four PIN boxes so no
		/// earlier entry is left over.
		/// </summary>
		public void SetupControls()
		{
			// Captions come from compiled resource tables looked up with Global.Culture, so this
			// page follows the current language each time this runs.
			ResourceManager lsUserAccounts = new ResourceManager("HydroView_IV.LanguagesFolder.User_Accounts.FrmUserAccounts.LanguageStrings", Assembly.GetExecutingAssembly());
			ResourceManager lsSystemMenu = new ResourceManager("HydroView_IV.LanguagesFolder.System_Setup.FrmSystemMenu1.LanguageStrings", Assembly.GetExecutingAssembly());
			ResourceManager lsMessages = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmMain.LanguageStrings", Assembly.GetExecutingAssembly());

			this.BackColor = Global.FormColour;

			// The pointer is hidden only when Global.RunningCE is set.
			if (Global.RunningCE)
				Cursor.Hide();

			//Form design			
			tbTitle.BackColor = this.BackColor;
			tbTitle.ForeColor = Global.ControlFontColour;
			tbTitle.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			tbTitle.Text = lsUserAccounts.GetString("LblUserAccountsTitleText", Global.Culture);
			tbTitle.ShowPageTrack = false;

			//Buttons
			btnMenu.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnMenu.Text = lsUserAccounts.GetString("BtnMenuText", Global.Culture);
			btnMenu.MainColour = Global.ButtonColour;
			btnMenu.PressedColour = Global.ButtonPressedColour;
			btnMenu.BackColor = this.BackColor;
			btnMenu.BaseColor = this.BackColor;
			btnMenu.ForeColor = Global.ButtonFontColour;
			btnMenu.Enabled = true;

			//Current User
			lblCurrentUser.ForeColor = Global.ControlFontColour;
			lblCurrentUser.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			lblCurrentUser.Text = lsUserAccounts.GetString("LblCurrentUserText", Global.Culture) + " : ";
			// Any level other than Engineer or Supervisor falls to the default and shows the
			// operator caption.
			switch (Global.CurrentUser)
			{
				case Global.AccessLevel.Engineer:
					lblCurrentUser.Text += lsUserAccounts.GetString("EngineerText", Global.Culture);
					break;
				case Global.AccessLevel.Supervisor:
					lblCurrentUser.Text += lsUserAccounts.GetString("SupervisorText", Global.Culture);
					break;
				default:
					lblCurrentUser.Text += lsUserAccounts.GetString("PlantOperatorText", Global.Culture);
					break;
			}

			//Supervisor
			lblSupervisor.ForeColor = Global.ControlFontColour;
			lblSupervisor.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			lblSupervisor.Text = lsUserAccounts.GetString("SupervisorText", Global.Culture);

			//Engineer
			lblEngineer.ForeColor = Global.ControlFontColour;
			lblEngineer.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			lblEngineer.Text = lsUserAccounts.GetString("EngineerText", Global.Culture);

			//Supervisor Log In
			btnSupervisorLogIn.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnSupervisorLogIn.Text = lsMessages.GetString("BtnLoginLogoutTextA", Global.Culture);
			btnSupervisorLogIn.MainColour = Global.FunctionButtonColour;
			btnSupervisorLogIn.PressedColour = Global.FunctionButtonPressedColour;
			btnSupervisorLogIn.BackColor = this.BackColor;
			btnSupervisorLogIn.BaseColor = this.BackColor;
			btnSupervisorLogIn.ForeColor = Global.ButtonFontColour;
			// Log-in is offered only at the operator level. For example, a logged-in engineer sees
			// both log-in buttons disabled and must log out first.
			if (Global.CurrentUser != Global.AccessLevel.Operator)
			{
				btnSupervisorLogIn.Enabled = false;
			}
			else
			{
				btnSupervisorLogIn.Enabled = true;
			}

			//Supervisor Log Out
			btnSupervisorLogOut.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnSupervisorLogOut.Text = lsMessages.GetString("BtnLoginLogoutTextB", Global.Culture);
			btnSupervisorLogOut.MainColour = Global.FunctionButtonColour;
			btnSupervisorLogOut.PressedColour = Global.FunctionButtonPressedColour;
			btnSupervisorLogOut.BackColor = this.BackColor;
			btnSupervisorLogOut.BaseColor = this.BackColor;
			btnSupervisorLogOut.ForeColor = Global.ButtonFontColour;
			// Log-out and edit-PIN for a role are enabled only while that role is the current
			// user, so a supervisor can change only the supervisor PIN.
			if (Global.CurrentUser != Global.AccessLevel.Supervisor)
			{
				btnSupervisorLogOut.Enabled = false;
			}
			else
			{
				btnSupervisorLogOut.Enabled = true;
			}

			//Supervisor Edit PIN
			btnSupervisorEditPIN.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnSupervisorEditPIN.Text = lsUserAccounts.GetString("BtnEditPINText", Global.Culture);
			btnSupervisorEditPIN.MainColour = Global.FunctionButtonColour;
			btnSupervisorEditPIN.PressedColour = Global.FunctionButtonPressedColour;
			btnSupervisorEditPIN.BackColor = this.BackColor;
			btnSupervisorEditPIN.BaseColor = this.BackColor;
			btnSupervisorEditPIN.ForeColor = Global.ButtonFontColour;
			if (Global.CurrentUser != Global.AccessLevel.Supervisor)
			{
				btnSupervisorEditPIN.Enabled = false;
			}
			else
			{
				btnSupervisorEditPIN.Enabled = true;
			}

			tbSupervisorNewPIN.Visible = false;
			tbSupervisorNewPIN.Text = "";
			tbSupervisorPIN.Visible = false;
			tbSupervisorPIN.Text = "";

			//Engineer Log In
			btnEngineerLogIn.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnEngineerLogIn.Text = lsMessages.GetString("BtnLoginLogoutTextA", Global.Culture);
			btnEngineerLogIn.MainColour = Global.FunctionButtonColour;
			btnEngineerLogIn.PressedColour = Global.FunctionButtonPressedColour;
			btnEngineerLogIn.BackColor = this.BackColor;
			btnEngineerLogIn.BaseColor = this.BackColor;
			btnEngineerLogIn.ForeColor = Global.ButtonFontColour;
			if (Global.CurrentUser != Global.AccessLevel.Operator)
			{
				btnEngineerLogIn.Enabled = false;
			}
			else
			{
				btnEngineerLogIn.Enabled = true;
			}

			//Engineer Log Out
			btnEngineerLogOut.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnEngineerLogOut.Text = lsMessages.GetString("BtnLoginLogoutTextB", Global.Culture);
			btnEngineerLogOut.MainColour = Global.FunctionButtonColour;
			btnEngineerLogOut.PressedColour = Global.FunctionButtonPressedColour;
			btnEngineerLogOut.BackColor = this.BackColor;
			btnEngineerLogOut.BaseColor = this.BackColor;
			btnEngineerLogOut.ForeColor = Global.ButtonFontColour;
			if (Global.CurrentUser != Global.AccessLevel.Engineer)
			{
				btnEngineerLogOut.Enabled = false;
			}
			else
			{
				btnEngineerLogOut.Enabled = true;
			}

			//Eninger Edit PIN
			btnEngineerEditPIN.Font = new Font(Global.ControlFontName, Global.ControlFontSize, FontStyle.Regular);
			btnEngineerEditPIN.Text = lsUserAccounts.GetString("BtnEditPINText", Global.Culture);
			btnEngineerEditPIN.MainColour = Global.FunctionButtonColour;
			btnEngineerEditPIN.PressedColour = Global.FunctionButtonPressedColour;
			btnEngineerEditPIN.BackColor = this.BackColor;
			btnEngineerEditPIN.BaseColor = this.BackColor;
			btnEngineerEditPIN.ForeColor = Global.ButtonFontColour;
			if (Global.CurrentUser != Global.AccessLevel.Engineer)
			{
				btnEngineerEditPIN.Enabled = false;
			}
			else
			{
				btnEngineerEditPIN.Enabled = true;
			}
			
			tbEngineerPIN.Visible = false;
			tbEngineerPIN.Text = "";
			tbEngineerNewPIN.Visible = false;
			tbEngineerNewPIN.Text = "";
		}

		/// <summary>
		/// Checks a keypad entry against the stored PIN for the chosen level. On a match, it sets
		/// CurrentUser, hides the keypad and rebuilds the other forms. On a mismatch, nothing
		/// changes and the keypad stays open for another try. The current-user label is rebuilt in
		/// both cases.
		/// </summary>
		private void ValidatePIN(string newPIN, Global.AccessLevel newUser)
		{
			ResourceManager lsUserAccounts = new ResourceManager("HydroView_IV.LanguagesFolder.User_Accounts.FrmUserAccounts.LanguageStrings", Assembly.GetExecutingAssembly());
			int intPIN;

			try
			{
				// Text that Convert.ToInt32 rejects, such as digits beyond the Int32 range, is
				// caught and replaced by 99999. That value then goes through the same comparison.
				intPIN = Convert.ToInt32(newPIN);
			}
			catch
			{
				intPIN = 99999;
			}

			switch (newUser)
			{
				case Global.AccessLevel.Supervisor:
					if (intPIN == Global.SupervisorPIN)
					{
						Global.CurrentUser = Global.AccessLevel.Supervisor;
						// The log-in and menu buttons are disabled while the other forms rerun
						// SetupControls for the new level. The menu button is re-enabled only
						// after that finishes.
						btnEngineerLogIn.Enabled = false;
						btnSupervisorLogIn.Enabled = false;
						btnMenu.Enabled = false;
						Global.Keypad.Hide();
						this.Refresh();
						// Each listed form rebuilds its controls from the updated
						// Global.CurrentUser, so access changes take effect outside this page.
						Global.Menu.SetupControls();
						Global.Sensor0.SetupControls();
						Global.Sensor0a.SetupControls();
						Global.Sensor0b.SetupControls();
						Global.Sensor1.SetupControls();
						Global.Sensor2.SetupControls();
						Global.Sensor3.SetupControls();
						Global.Sensor3b.SetupControls();
						Global.Sensor4.SetupControls();
						Global.Sensor4a.SetupControls();
						Global.Sensor5.SetupControls();
						Global.Sensor6.SetupControls();
						Global.System1.SetupControls();
						Global.System2.SetupControls();

						btnSupervisorEditPIN.Enabled = true;
						btnSupervisorLogOut.Enabled = true;
						btnMenu.Enabled = true;
					}
					break;
				case Global.AccessLevel.Engineer:
					if (intPIN == Global.EngineerPIN)
					{
						Global.CurrentUser = Global.AccessLevel.Engineer;
						btnEngineerLogIn.Enabled = false;
						btnSupervisorLogIn.Enabled = false;
						btnMenu.Enabled = false;
						Global.Keypad.Hide();
						this.Refresh();
						Global.Menu.SetupControls();
						Global.Sensor0.SetupControls();
						Global.Sensor0a.SetupControls();
						Global.Sensor0b.SetupControls();
						Global.Sensor1.SetupControls();
						Global.Sensor2.SetupControls();
						Global.Sensor3.SetupControls();
						Global.Sensor3b.SetupControls();
						Global.Sensor4.SetupControls();
						Global.Sensor4a.SetupControls();
						Global.Sensor5.SetupControls();
						Global.Sensor6.SetupControls();
						Global.System1.SetupControls();

						Global.System2.SetupControls();
	
						btnEngineerLogOut.Enabled = true;
						btnEngineerEditPIN.Enabled = true;
						btnMenu.Enabled = true;
					}
					break;
			}
			// Runs after either branch and on failure too, so the label always shows the level now
			// stored in Global.CurrentUser.
			lblCurrentUser.ForeColor = Global.ControlFontColour;
			lblCurrentUser.Text = lsUserAccounts.GetString("LblCurrentUserText", Global.Culture) + " : ";
			switch (Global.CurrentUser)
			{
				case Global.AccessLevel.Engineer:
					lblCurrentUser.Text += lsUserAccounts.GetString("EngineerText", Global.Culture);
					break;
				case Global.AccessLevel.Supervisor:
					lblCurrentUser.Text += lsUserAccounts.GetString("SupervisorText", Global.Culture);
					break;
				default:
					lblCurrentUser.Text += lsUserAccounts.GetString("PlantOperatorText", Global.Culture);
					break;
			}
		}

		/// <summary>
		/// Sets a new PIN for the given level after a yes/no confirmation, then saves it. Every
		/// failure path is silent: bad text, a number out of range, or a 'no' answer leaves both
		/// stored PINs unchanged.
		/// </summary>
		private void UpdatePIN(string newPIN, Global.AccessLevel newUser)
		{
			ResourceManager lsUserAccounts = new ResourceManager("HydroView_IV.LanguagesFolder.User_Accounts.FrmUserAccounts.LanguageStrings", Assembly.GetExecutingAssembly());
			int pinInt;

			try
			{
				// Convert.ToInt16 throws for text such as 40000, which is beyond the Int16 range.
				// The empty catch then ends the method with the keypad still shown.
				pinInt = Convert.ToInt16(newPIN);

				// Accepts 0 to 9999 only. '-5' parses but is rejected, and so is 10000, with no
				// message and the keypad still open.
				if (pinInt > -1 && pinInt < 10000)
				{
					Global.Keypad.Hide();
					string message = lsUserAccounts.GetString("ChangeText", Global.Culture) + " ";
					if (newUser == Global.AccessLevel.Engineer)
					{
						message = message + lsUserAccounts.GetString("EngineerText", Global.Culture) + " ";
					}
					if (newUser == Global.AccessLevel.Supervisor)
					{
						message = message + lsUserAccounts.GetString("SupervisorText", Global.Culture) + " ";
					}
					message = message + lsUserAccounts.GetString("PINText", Global.Culture) + " ";
					// D4 pads with leading zeros, so 42 is shown as 0042 in the confirmation
					// question.
					message += lsUserAccounts.GetString("ToText", Global.Culture) + " " + pinInt.ToString("D4") + "?";

					if (Global.CustomMessageBox.Show(this, message, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// The message box is hidden and the page repainted before the save.
						Global.CustomMessageBox.Hide();
						this.Refresh();
						switch (newUser)
						{
							case Global.AccessLevel.Supervisor:
								// The PIN is set in both Global, which ValidatePIN compares
								// against, and ClassDatabase, which SaveSystemSettings writes out.
								// Setting only one would make the live check and the saved
								// settings disagree.
								Global.SupervisorPIN = pinInt;
								ClassDatabase.SupervisorPIN = pinInt;
								break;
							case Global.AccessLevel.Engineer:
								Global.EngineerPIN = pinInt;
								ClassDatabase.EngineerPIN = pinInt;
								break;
						}
						ClassDatabase.SaveSystemSettings();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Drops to the operator level whatever role was active. It disables the log-out, edit-PIN
		/// and menu buttons, has the other forms rerun SetupControls for the operator level, resets
		/// the label, and then re-enables both log-in buttons and the menu.
		/// </summary>
		private void Logout()
		{
			ResourceManager lsUserAccounts = new ResourceManager("HydroView_IV.LanguagesFolder.User_Accounts.FrmUserAccounts.LanguageStrings", Assembly.GetExecutingAssembly());

			Global.CurrentUser = Global.AccessLevel.Operator;
			// The menu stays disabled until the forms below have finished rebuilding.
			btnMenu.Enabled = false;
			btnSupervisorLogOut.Enabled = false;
			btnEngineerLogOut.Enabled = false;
			btnSupervisorEditPIN.Enabled = false;
			btnEngineerEditPIN.Enabled = false;
			
			Global.Menu.SetupControls();
			Global.Sensor0.SetupControls();
			Global.Sensor0a.SetupControls();
			Global.Sensor0b.SetupControls();
			Global.Sensor1.SetupControls();
			Global.Sensor2.SetupControls();
			Global.Sensor3.SetupControls();
			Global.Sensor3b.SetupControls();
			Global.Sensor4.SetupControls();
			Global.Sensor4a.SetupControls();
			Global.Sensor5.SetupControls();
			Global.Sensor6.SetupControls();
			Global.System1.SetupControls();
			Global.System2.SetupControls();
			lblCurrentUser.Text = lsUserAccounts.GetString("LblCurrentUserText", Global.Culture) + " : " + lsUserAccounts.GetString("PlantOperatorText", Global.Culture);

			btnEngineerLogIn.Enabled = true;
			btnSupervisorLogIn.Enabled = true;
			btnMenu.Enabled = true;
		}
	}
}
