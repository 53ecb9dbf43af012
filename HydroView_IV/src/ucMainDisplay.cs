/*
 * Shows one sensor's live reading in a panel that is either a large numeric button or a trend
 * graph, chosen per sensor by ClassGlobal.MainViewStyle. The owner sets Index, calls SetupControls
 * to style the children and scale the axes, then passes each new reading as text through
 * DisplayValue. DisplayValue recolours the number and appends the value to a rolling history that
 * is redrawn on the graph. Every per-sensor setting is read from ClassGlobal arrays at position
 * Index, and SetupControls may write corrected graph heights back into them. A press on any child
 * starts a 500 ms timer, so a quick release opens the menu and holding opens the sensor summary.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using HydroView_IV.Classes;

namespace HydroView_IV
{
	/// <summary>
	/// One instance per displayed sensor; Resize lays out the children in one of two arrangements
	/// depending on panel width.
	/// </summary>
	public class ucMainDisplay : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Variable type seen by the last SetupControls call; when the sensor switches to another
		/// type the history is cleared so old values are not drawn against the new axis.
		/// </summary>
		private ClassGlobal.DisplayVariable mydisplayvariable;
		/// <summary>
		/// Position of this sensor in every ClassGlobal per-sensor array; it must be set before
		/// SetupControls or DisplayValue, which both index with it.
		/// </summary>
		private int index;
		private System.ComponentModel.IContainer components;
		private CustomControls.FancyButton btnMainDisplay;
		private GraphControl.Graph grMainDisplay;
		private CustomControls.FancyButton btnSensorName;
		private CustomControls.FancyButton btnDisplayVariable;
		private System.Windows.Forms.Label lblXAxisTitle;
		private System.Windows.Forms.Label lbl0;
		private System.Windows.Forms.Label lblYAxisTitle;
		private System.Windows.Forms.Timer tmrMouseDown;

		public int Index {
			get { return index; }
			set { index = value; }
		}

		/// <summary>
		/// Write-only: takes the formatted reading, including any unit suffix, shows it when the
		/// numeric view is visible, and always adds it to the graph history even when the graph is
		/// hidden. Red marks invalid data and dark grey marks an averaging reading; invalid wins
		/// when both are set.
		/// </summary>
		public string DisplayValue {
			set {
				if (btnMainDisplay.Visible) {
					btnMainDisplay.Text = value;
					if (ClassGlobal.DataInvalid [index])
						btnMainDisplay.ForeColor = Color.Red;
					else if (ClassGlobal.Averaging [index])
						btnMainDisplay.ForeColor = Color.DarkGray;
					else
						btnMainDisplay.ForeColor = Color.Black;
				}
				// The variable caption is recoloured in both view styles, not only when the number
				// is shown.
				btnDisplayVariable.ForeColor = (ClassGlobal.DataInvalid [index]) ? Color.Red : Color.Black;

				//Update the graph
				try {
					// The number ends at the first of these unit characters, e.g. "23.4%" gives
					// "23.4" and "75.2°F" gives "75.2"; text without any of them is parsed whole.
					char[] signatures = { '%', 'C', 'F', '°' };
					int removePos = value.IndexOfAny (signatures);
					string reading;
					if (removePos > -1)
						reading = value.Substring (0, removePos);
					else
						reading = value;

					// Each reading after the first is preceded by the midpoint with the previous
					// value, so the history grows by two points per reading; e.g. previous 20 then
					// 24 appends 22 and 24. If a conversion throws, e.g. on non-numeric text, the
					// empty catch drops the exception and nothing is added for that reading.
					if (GraphData.Count > 0)
						GraphData.Add ((GraphData [GraphData.Count - 1] + Convert.ToDouble (reading, ClassGlobal.Culture)) / 2);
					GraphData.Add (Convert.ToDouble (reading, ClassGlobal.Culture));

					// Oldest points are dropped from the front to keep at most 3600 values, about
					// 1800 readings at two points each.
					while (GraphData.Count > 3600)
						GraphData.RemoveAt (0);

					if (grMainDisplay.Visible) {
						GraphControl.Line.DataPoint newPoint = new GraphControl.Line.DataPoint ();
						GraphControl.Line tl = grMainDisplay.GraphData [0];
						tl.LineData.Clear ();
						// Integer step through the history so roughly one point per pixel is
						// plotted; e.g. GraphLength 600 on a 210-pixel graph gives 2, and any
						// length shorter than the width gives 1.
						int jump = ClassGlobal.GraphLength [index] / grMainDisplay.Width;
						if (jump < 1)
							jump = 1;
						int j = 0;
						// Start the window GraphLength points before the newest. With less history
						// than that, i is negative and j takes the shortfall so the data is pushed
						// right: e.g. 100 points with length 600 plot at X 500 to 599, ending at
						// the right edge as a full window would.
						int i = GraphData.Count - ClassGlobal.GraphLength [index];
						if (i < 0) {
							j = -i;
							i = 0;
						}
						// X counts positions in the window, not list indexes, matching the X axis
						// range 0 to GraphLength set in SetupControls.
						for (; i < GraphData.Count; i += jump) {
							newPoint.X = j;
							j += jump;
							newPoint.Y = GraphData [i];
							tl.LineData.Add (newPoint);
						}
						grMainDisplay.GraphData [0] = tl;
						grMainDisplay.DrawGraph ();
					}
				} catch {
				}
			}
		}

		/// <summary>
		/// Rolling history of plotted values, written by DisplayValue and cleared by SetupControls
		/// when the variable type changes. It keeps filling while the numeric view is shown, so
		/// switching to the graph shows recent data at once.
		/// </summary>
		private List<double> GraphData = new List<double>();

		public string SensorName {
			set {
				btnSensorName.Text = value;
			}
		}

		public string DisplayVariable {
			get { return btnDisplayVariable.Text; }
			set { btnDisplayVariable.Text = value; }
		}

		public ucMainDisplay()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Applies the current ClassGlobal settings for Index to every child. Call it after Index
		/// is set, and again whenever the view style, variable type, graph length or graph height
		/// changes. The resource manager supplies the localized temperature unit text.
		/// </summary>
		public void SetupControls()
		{
			System.Resources.ResourceManager res_man;		//declare Resource manager to access to specific cultureinfo
			res_man = new System.Resources.ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig4.LanguageStrings", Assembly.GetExecutingAssembly());



			// The caption buttons take the panel's background in every colour state, so they read
			// as plain labels while still catching presses.
			btnSensorName.BackColor = BackColor;
			btnSensorName.BaseColor = BackColor;
			btnSensorName.MainColour = BackColor;
			btnSensorName.PressedColour = BackColor;
			btnSensorName.BorderColor = BackColor;
			btnSensorName.ForeColor = ClassGlobal.ControlFontColour;
			btnSensorName.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, btnSensorName.Font.Style);
			btnDisplayVariable.BackColor = BackColor;
			btnDisplayVariable.BaseColor = BackColor;
			btnDisplayVariable.MainColour = BackColor;
			btnDisplayVariable.PressedColour = BackColor;
			btnDisplayVariable.BorderColor = BackColor;
			btnDisplayVariable.ForeColor = ClassGlobal.ControlFontColour;
			btnDisplayVariable.Font = new Font(ClassGlobal.ControlFontName, ClassGlobal.ControlFontSize, btnDisplayVariable.Font.Style);
			btnMainDisplay.BackColor = BackColor;
			btnMainDisplay.BaseColor = BackColor;
			btnMainDisplay.BorderColor = Color.Red;
			btnMainDisplay.MainColour = Color.White;
			btnMainDisplay.PressedColour = Color.White;
			// Number height is 60% of the button height by integer math, e.g. 73 pixels gives a
			// 43-point font; the button's own Resize handler repeats this.
			btnMainDisplay.Font = new Font("Arial", btnMainDisplay.Height * 6 / 10, btnMainDisplay.Font.Style);
			btnMainDisplay.Visible = ClassGlobal.MainViewStyle [index] == ClassGlobal.DisplayStyle.Numeric;
			if (mydisplayvariable != ClassGlobal.ActiveVariableType[index])
			{
				mydisplayvariable = ClassGlobal.ActiveVariableType[index];
				GraphData.Clear ();
			}
			//GraphLength
			lblXAxisTitle.Text = "";
			// Only the five standard lengths get a caption; any other GraphLength leaves the label
			// blank.
			if (ClassGlobal.GraphLength [index] == 60)
				lblXAxisTitle.Text = "60s";
			if (ClassGlobal.GraphLength [index] == 300)
				lblXAxisTitle.Text = "5 min";
			if (ClassGlobal.GraphLength [index] == 600)
				lblXAxisTitle.Text = "10 min";
			if (ClassGlobal.GraphLength [index] == 1800)
				lblXAxisTitle.Text = "30 min";
			if (ClassGlobal.GraphLength [index] == 3600)
				lblXAxisTitle.Text = "60 min";
			lblXAxisTitle.BackColor = BackColor;
			lblXAxisTitle.Enabled = false;
			lblXAxisTitle.Left = grMainDisplay.Left;
			lblXAxisTitle.Top = grMainDisplay.Bottom - lblXAxisTitle.Height;
			lblXAxisTitle.Visible = ClassGlobal.MainViewStyle [index] == ClassGlobal.DisplayStyle.Graph;
			lbl0.BackColor = BackColor;
			lbl0.Enabled = false;
			lbl0.Left = grMainDisplay.Right - lbl0.Width;
			lbl0.Top = grMainDisplay.Bottom - lbl0.Height;
			lbl0.Visible = ClassGlobal.MainViewStyle [index] == ClassGlobal.DisplayStyle.Graph;
			grMainDisplay.BackColor = BackColor;
			grMainDisplay.YAxisRight = true;
			grMainDisplay.LegendLineLength = 0;
			// Hides the graph's axis editing widgets and fixes the X range to 0..GraphLength, so
			// the newest point sits at the right edge.
			GraphControl.Axis ta = grMainDisplay.XAxes [0];
			ta.BottomLimitBox.Visible = false;
			ta.BottomShiftUp.Visible = false;
			ta.BottomShiftDown.Visible = false;
			ta.TopLimitBox.Visible = false;
			ta.TopShiftUp.Visible = false;
			ta.TopShiftDown.Visible = false;
			ta.TitleBox.Visible = false;
			ta.BottomLimit = 0;
			ta.TopLimit = ClassGlobal.GraphLength [index];
			grMainDisplay.XAxes [0] = ta;

			ta = grMainDisplay.YAxes [0];
			ta.BottomLimitBox.Visible = false;
			ta.BottomLimitBox.BackColor = BackColor;
			ta.BottomLimitBox.BorderStyle = BorderStyle.None;
			ta.BottomLimitBox.Enabled = false;
			ta.BottomShiftUp.Visible = false;
			ta.BottomShiftDown.Visible = false;
			ta.TopLimitBox.Visible = false;
			ta.TopShiftUp.Visible = false;
			ta.TopShiftDown.Visible = false;
			ta.TitleBox.Visible = false;
			ta.BottomLimit = 0;
			// The Y top is the stored GraphHeight when it lies in 1..max for the variable,
			// otherwise max. Out-of-range values are also written back to ClassGlobal.GraphHeight,
			// e.g. a moisture height of 0 or 150 becomes 100 and the label then shows 100%. The
			// default case uses 100 without writing it back.
			switch (ClassGlobal.ActiveVariableType[index])
			{
				case ClassGlobal.DisplayVariable.Moisture:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 100)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = (ClassGlobal.GraphHeight[index] = 100);
					break;
				case ClassGlobal.DisplayVariable.Unscaled:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 110)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = (ClassGlobal.GraphHeight[index] = 110);
					break;
				case ClassGlobal.DisplayVariable.BRIX:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 120)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = (ClassGlobal.GraphHeight[index] = 120);
					break;
				case ClassGlobal.DisplayVariable.Temperature:
					// Fahrenheit is detected by an F in the localized temperature unit text, which
					// raises the limit to 250 instead of 150.
					if (res_man.GetString("LblCelciusText", ClassGlobal.Culture).Contains("F"))
					{
						if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 250)
							ta.TopLimit = ClassGlobal.GraphHeight[index];
						else
							ta.TopLimit = (ClassGlobal.GraphHeight[index] = 250);
					}
					else
					{
						if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 150)
							ta.TopLimit = ClassGlobal.GraphHeight[index];
						else
							ta.TopLimit = ClassGlobal.GraphHeight[index] = 150;
					}
					break;
				case ClassGlobal.DisplayVariable.AutotrackMoisture:
				case ClassGlobal.DisplayVariable.AutotrackDeviation:
				case ClassGlobal.DisplayVariable.AvMoisture:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 100)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = (ClassGlobal.GraphHeight[index] = 100);
					break;
				case ClassGlobal.DisplayVariable.AvUnscaled:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 110)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = (ClassGlobal.GraphHeight[index] = 110);
					break;
				default:
					if (ClassGlobal.GraphHeight[index] > 0 && ClassGlobal.GraphHeight[index] <= 100)
						ta.TopLimit = ClassGlobal.GraphHeight[index];
					else
						ta.TopLimit = 100;
					break;
			}
			grMainDisplay.YAxes [0] = ta;
			GraphControl.Line tl = grMainDisplay.GraphData [0];
			tl.LegendBox.Visible = false;
			tl.LegendBox.Width = 0;
			tl.DotsVisible = false;
			tl.LineVisible = true;
			switch (ClassGlobal.ActiveVariableType[index])
			{
				case ClassGlobal.DisplayVariable.Moisture:
				case ClassGlobal.DisplayVariable.AvMoisture:
					tl.LineColor = Color.Green;
					break;
				case ClassGlobal.DisplayVariable.BRIX:
					tl.LineColor = Color.DarkOrange;
					break;
				case ClassGlobal.DisplayVariable.Temperature:
					tl.LineColor = Color.Red;
					break;
				case ClassGlobal.DisplayVariable.Unscaled:
				case ClassGlobal.DisplayVariable.AvUnscaled:
				case ClassGlobal.DisplayVariable.AutotrackMoisture:
				case ClassGlobal.DisplayVariable.AutotrackDeviation:
				default:
					tl.LineColor = Color.DarkBlue;
					break;
			}
			grMainDisplay.Visible = ClassGlobal.MainViewStyle[index] == ClassGlobal.DisplayStyle.Graph;
			grMainDisplay.Refresh ();
			// The top-of-axis caption is the height as a whole number plus a unit; unscaled and
			// autotrack variables get no unit.
			lblYAxisTitle.Text = ClassGlobal.GraphHeight [index].ToString ("D0");
			switch (ClassGlobal.ActiveVariableType [index]) {
			case ClassGlobal.DisplayVariable.Moisture:
			case ClassGlobal.DisplayVariable.AvMoisture:
				lblYAxisTitle.Text += "%";
				break;
			case ClassGlobal.DisplayVariable.Temperature:
				lblYAxisTitle.Text += res_man.GetString ("LblCelciusText", ClassGlobal.Culture);
				break;
			case ClassGlobal.DisplayVariable.BRIX:
				lblYAxisTitle.Text += "°Bx";
				break;
			}
			lblYAxisTitle.BackColor = BackColor;
			lblYAxisTitle.Enabled = false;
			lblYAxisTitle.Left = grMainDisplay.Right - lbl0.Width;
			lblYAxisTitle.Top = grMainDisplay.Top - lblYAxisTitle.Height / 2;
			lblYAxisTitle.Visible = ClassGlobal.MainViewStyle [index] == ClassGlobal.DisplayStyle.Graph;
		}

		/// <summary>
		/// Shared by all four child controls: a press arms the long-press timer.
		/// </summary>
		private void btnMainDisplay_MouseDown (object sender, MouseEventArgs e)
		{
			tmrMouseDown.Enabled = true;
		}

		/// <summary>
		/// A timer that is still running means the release came before 500 ms, so the press counts
		/// as a tap: hide the overview and show the menu. After a long press the tick has already
		/// stopped the timer, and the release does nothing.
		/// </summary>
		private void btnMainDisplay_MouseUp (object sender, MouseEventArgs e)
		{
			if (tmrMouseDown.Enabled)
			{
				tmrMouseDown.Enabled = false;
				ClassGlobal.Overview.Hide ();
				ClassGlobal.Menu.Show ();
			}
		}

		/// <summary>
		/// Fires at most once per press: stopping itself prevents repeats and also tells the later
		/// MouseUp that the press was already handled.
		/// </summary>
		private void tmrMouseDown_Tick (object sender, System.EventArgs e)
		{
			tmrMouseDown.Enabled = false;
			ClassGlobal.SensorSummary.Show (Index);
		}

		private void btnMainDisplay_Resize (object sender, System.EventArgs e)
		{
			btnMainDisplay.Font = new Font (btnMainDisplay.Font.Name, btnMainDisplay.Height * 6 / 10, FontStyle.Regular);
		}

		/// <summary>
		/// Above 240 pixels wide, the name and variable share one top row, one at the left and one
		/// from the middle; at 240 or less they are stacked. In both cases the number fills the
		/// rest of the panel. The graph takes the same rows but starts 20 pixels further right and
		/// is 20 narrower, so its right edge lines up with the button.
		/// </summary>
		private void ucMainDisplay_Resize (object sender, System.EventArgs e)
		{
			if (Width > 240) {
				//For 3 or 4 columns
				btnDisplayVariable.Top = 2;
				btnDisplayVariable.Left = Width / 2;
				btnSensorName.Top = 2;
				btnSensorName.Left = 2;
				btnMainDisplay.Top = btnSensorName.Bottom + 3;
				btnMainDisplay.Width = Width - 8;
				btnMainDisplay.Height = Height - btnMainDisplay.Top - 4;
				btnMainDisplay.Left = 4;
				btnMainDisplay.Width = Width - 8;
				if (grMainDisplay.Top != btnMainDisplay.Top)
					grMainDisplay.Top = btnMainDisplay.Top;
				if (grMainDisplay.Height != btnMainDisplay.Height)
					grMainDisplay.Height = btnMainDisplay.Height;
				if (grMainDisplay.Width != btnMainDisplay.Width - 20)
					grMainDisplay.Width = btnMainDisplay.Width - 20;
				if (grMainDisplay.Left != btnMainDisplay.Left + 20)
					grMainDisplay.Left = btnMainDisplay.Left + 20;
			} else {
				//For 1 or 2 columns
				btnSensorName.Top = 2;
				btnSensorName.Left = 4;
				btnSensorName.Width = Width - 8;
				btnDisplayVariable.Top = btnSensorName.Bottom + 2;
				btnDisplayVariable.Left = 4;
				btnDisplayVariable.Width = Width - 8;
				btnMainDisplay.Top = btnDisplayVariable.Bottom + 3;
				btnMainDisplay.Left = 4;
				btnMainDisplay.Width = Width - 8;
				btnMainDisplay.Height = Height - btnMainDisplay.Top - 4;
				if (grMainDisplay.Top != btnMainDisplay.Top)
					grMainDisplay.Top = btnMainDisplay.Top;
				if (grMainDisplay.Height != btnMainDisplay.Height)
					grMainDisplay.Height = btnMainDisplay.Height;
				if (grMainDisplay.Width != btnMainDisplay.Width - 20)
					grMainDisplay.Width = btnMainDisplay.Width - 20;
				if (grMainDisplay.Left != btnMainDisplay.Left + 20)
					grMainDisplay.Left = btnMainDisplay.Left + 20;
			}
			// Axis captions follow the graph: the time span at bottom left, 0 at bottom right, and
			// the top value about centred on the graph's top edge at the right.
			lblXAxisTitle.Left = grMainDisplay.Left;
			lblXAxisTitle.Top = grMainDisplay.Bottom - lblXAxisTitle.Height;
			lbl0.Left = grMainDisplay.Right - lbl0.Width;
			lbl0.Top = grMainDisplay.Bottom - lbl0.Height;
			lblYAxisTitle.Left = grMainDisplay.Right - lblYAxisTitle.Width;
			lblYAxisTitle.Top = grMainDisplay.Top + 3 - lblYAxisTitle.Height / 2;
		}

		/// <summary>
		/// Draws a two-pixel bevel: dark on the right and bottom, then light on the top and left.
		/// The light lines are drawn last, so they cover the shared corner pixels.
		/// </summary>
		private void ucMainDisplay_Paint (object sender, PaintEventArgs e)
		{
			Pen DkPen = new Pen (ClassGlobal.FormBevelDarkColour);
			DkPen.Width = 1;
			e.Graphics.DrawLine (DkPen, Width - 1, 0, Width - 1, Height - 1);
			e.Graphics.DrawLine (DkPen, Width - 2, 1, Width - 2, Height - 2);
			e.Graphics.DrawLine (DkPen, 0, Height - 1, Width - 1, Height - 1);
			e.Graphics.DrawLine (DkPen, 1, Height - 2, Width - 1, Height - 2);
			DkPen.Color = ClassGlobal.FormBevelLightColour;
			e.Graphics.DrawLine (DkPen, 0, 0, Width - 1, 0);
			e.Graphics.DrawLine (DkPen, 0, 1, Width - 2, 1);
			e.Graphics.DrawLine (DkPen, 0, 0, 0, Height - 1);
			e.Graphics.DrawLine (DkPen, 1, 0, 1, Height - 2);
			DkPen.Dispose ();
		}

		/// <summary>
		/// Only the components container is disposed here; child controls in Controls are disposed
		/// by the base class.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
				components.Dispose ();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Builds the default 240x136 layout; Resize and SetupControls later move, size and show
		/// the children. The graph starts hidden, so the numeric view is the default until
		/// SetupControls says otherwise.
		/// </summary>
		private void InitializeComponent ()
		{
			btnMainDisplay = new CustomControls.FancyButton ();
			grMainDisplay = new GraphControl.Graph ();
			btnSensorName = new CustomControls.FancyButton ();
			btnDisplayVariable = new CustomControls.FancyButton ();
			lblXAxisTitle = new System.Windows.Forms.Label ();
			lbl0 = new System.Windows.Forms.Label ();
			lblYAxisTitle = new System.Windows.Forms.Label ();
			tmrMouseDown = new System.Windows.Forms.Timer ();
			SuspendLayout ();
			//
			// btnMainDisplay
			//
			btnMainDisplay.Anchor = AnchorStyles.None;
			btnMainDisplay.BaseColor = SystemColors.Control;
			btnMainDisplay.BorderColor = Color.Red;
			btnMainDisplay.CornerSize = new Size (40, 40);
			btnMainDisplay.Font = new Font ("Arial", 20F, FontStyle.Regular);
			btnMainDisplay.Location = new Point (4, 60);
			btnMainDisplay.MainColour = Color.White;
			btnMainDisplay.Name = "btnMainDisplay";
			btnMainDisplay.PressedColour = Color.White;
			btnMainDisplay.Size = new Size (233, 73);
			btnMainDisplay.TabIndex = 3;
			btnMainDisplay.MouseDown += new MouseEventHandler (btnMainDisplay_MouseDown);
			btnMainDisplay.Resize += new EventHandler (btnMainDisplay_Resize);
			btnMainDisplay.MouseUp += new MouseEventHandler (btnMainDisplay_MouseUp);
			//
			// grMainDisplay
			//
			grMainDisplay.Anchor = AnchorStyles.None;
			grMainDisplay.ClickAddPointEnabled = false;
			grMainDisplay.ClickAddPointLine = 0;
			grMainDisplay.GridLinesEnabled = false;
			grMainDisplay.LegendLineLength = 15;
			grMainDisplay.Location = new Point (7, 59);
			grMainDisplay.Name = "grMainDisplay";
			grMainDisplay.Size = new Size (230, 74);
			grMainDisplay.TabIndex = 57;
			grMainDisplay.Visible = false;
			grMainDisplay.XGridLineDivider = 0;
			grMainDisplay.YAxisRight = false;
			grMainDisplay.YGridLineDivider = 0;
			// The graph and both caption buttons use the same press handlers, so a tap or hold
			// anywhere in the panel acts alike.
			grMainDisplay.MouseDown += new MouseEventHandler (btnMainDisplay_MouseDown);
			grMainDisplay.MouseUp += new MouseEventHandler (btnMainDisplay_MouseUp);
			//
			// btnSensorName
			//
			btnSensorName.Anchor = AnchorStyles.None;
			btnSensorName.Location = new Point (4, 3);
			btnSensorName.Name = "btnSensorName";
			btnSensorName.Size = new Size (232, 28);
			btnSensorName.TabIndex = 59;
			btnSensorName.MouseDown += new MouseEventHandler (btnMainDisplay_MouseDown);
			btnSensorName.MouseUp += new MouseEventHandler (btnMainDisplay_MouseUp);
			//
			// btnDisplayVariable
			//
			btnDisplayVariable.Anchor = AnchorStyles.None;
			btnDisplayVariable.Location = new Point (4, 30);
			btnDisplayVariable.Name = "btnDisplayVariable";
			btnDisplayVariable.Size = new Size (232, 28);
			btnDisplayVariable.TabIndex = 60;
			btnDisplayVariable.MouseDown += new MouseEventHandler (btnMainDisplay_MouseDown);
			btnDisplayVariable.MouseUp += new MouseEventHandler (btnMainDisplay_MouseUp);
			//
			// lblXAxisTitle
			//
			lblXAxisTitle.Location = new Point (7, 113);
			lblXAxisTitle.Name = "lblXAxisTitle";
			lblXAxisTitle.Size = new Size (44, 22);
			lblXAxisTitle.Text = "X Title";
			//
			// lbl0
			//
			lbl0.Location = new Point (186, 113);
			lbl0.Name = "lbl0";
			lbl0.Size = new Size (50, 22);
			lbl0.Text = "0";
			//
			// lblYAxisTitle
			//
			lblYAxisTitle.Location = new Point (186, 63);
			lblYAxisTitle.Name = "lblYAxisTitle";
			lblYAxisTitle.Size = new Size (50, 22);
			lblYAxisTitle.Text = "Y Title";
			//
			// tmrMouseDown
			//
			tmrMouseDown.Interval = 500;
			tmrMouseDown.Tick += new EventHandler (tmrMouseDown_Tick);
			//
			// ucMainDisplay
			//
			AutoScaleDimensions = new SizeF (96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add (lblYAxisTitle);
			Controls.Add (lbl0);
			Controls.Add (lblXAxisTitle);
			Controls.Add (btnDisplayVariable);
			Controls.Add (btnSensorName);
			Controls.Add (grMainDisplay);
			Controls.Add (btnMainDisplay);
			Font = new Font ("Arial", 14F, FontStyle.Regular);
			Name = "ucMainDisplay";
			Size = new Size (240, 136);
			Paint += new PaintEventHandler (ucMainDisplay_Paint);
			Resize += new EventHandler (ucMainDisplay_Resize);
			ResumeLayout (false);
		}
	}
}
