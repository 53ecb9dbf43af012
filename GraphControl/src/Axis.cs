namespace GraphControl
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>Axis object can be either for the X- or Y-axis(es) on a graph.
	/// Axis object inherits from the base class UserControl</summary>
	public class Axis : System.Windows.Forms.UserControl
	{
		#region Designer-Generated Code
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		// === Data Members ===
		// Must set some default values here, such as width/height
		private double leftbuttonstep = 10.0;
		private double rightbuttonstep = 1.0;

		private AxisType axisdirection;
		private double bottomlimit;
		private double toplimit;
		private string title;
		private bool buttonsvisible;
		private bool limitseditable;
		private double axisscale;
		private int axislength;
		private int verticalposition;
		private int horizontalposition;
		private System.Drawing.Color colour;

		private int dpprecision = 2;
		private bool dpprecisionenabled = true;

		private double upperbound;
		private double lowerbound;
		private bool boundsenabled;
		
		// ==== DESIGN STUFF - COSMETIC ====
		private int valueboxwidth = 32;
		private int valueboxheight = 18;
		private int titleboxheight = 18;
		private int buttonheight = 20;
		private int buttonwidth = 30;
		private int titleboxwidth = 32;

		// === AXIS CONTROLS ===
		public System.Windows.Forms.TextBox TopLimitBox;
		public System.Windows.Forms.TextBox BottomLimitBox;
		public System.Windows.Forms.Label TitleBox;
		public System.Windows.Forms.Button TopShiftUp;
		public System.Windows.Forms.Button TopShiftDown;
		public System.Windows.Forms.Button BottomShiftUp;
		public System.Windows.Forms.Button BottomShiftDown;
		
		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && ( components != null ) )
				{
					components.Dispose();}
					base.Dispose(disposing);
			}

		#region Component Designer generated code
		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
			{
				this.SuspendLayout();
				// 
				// Axis
				// 
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
				this.Name = "Axis";
				this.Resize += new System.EventHandler(this.Axis_Resize);
				this.ResumeLayout(false);
		}
		#endregion
		
		// === PROPERTIES ===
		/// <summary>Gets / Sets the step taken to shift a boundry when the left-click mouse button is pressed</summary>
		[System.ComponentModel.DefaultValue(10)]
		public double LeftButtonStep
		{
			get { return(leftbuttonstep);}
			set { leftbuttonstep = value;}
		}
		
		/// <summary>Gets / Sets the step taken to shift a boundry when the right-click mouse button is pressed</summary>
		[System.ComponentModel.DefaultValue(1)]
		public double RightButtonStep
		{
			get { return(rightbuttonstep);}
			set { rightbuttonstep = value;}
		}
		
		/// <summary>Gets / Sets the direction of the axis</summary>
		[System.ComponentModel.DefaultValue(AxisType.X)]
		public AxisType AxisDirection
		{
			get { return axisdirection; }
			set
				{
					axisdirection = value;
					switch (axisdirection)
						{
							case AxisType.X: SetUpXAxis(); break;
							case AxisType.Y: SetUpYAxis(); break;
						}
				}
		}

		/// <summary>Gets or Sets Bottom Axis Limit</summary>
		[System.ComponentModel.DefaultValue(0)]
		public double BottomLimit
		{
			get{ return bottomlimit; }
			set
				{
					if (value < toplimit) bottomlimit = value;
					string blb = System.Convert.ToString(System.Math.Round(bottomlimit, dpprecision));
					this.BottomLimitBox.Text = blb ;
				}
		}
		/// <summary>Gets or Sets Top Axis Limit by Property</summary>
		[System.ComponentModel.DefaultValue(100)]
		public double TopLimit
		{
			get{ return toplimit; }
			set
				{
					if (value > bottomlimit) toplimit = value;
					string tlb = System.Convert.ToString(System.Math.Round(toplimit, dpprecision));
					this.TopLimitBox.Text = tlb ;
					this.LimitBox_TextChanged(this,new System.EventArgs()); //This call is necessary for proper scaling when new axis limits are set
				}
		}
		/// <summary>Gets the axis scale in the desired direction in pixels per unit</summary>
		[System.ComponentModel.DefaultValue(1)]
		public double AxisScale
		{get{ return axisscale; }}

		/// <summary>Gets the axis length</summary>
		[System.ComponentModel.DefaultValue(100)]
		public int AxisLength
		{get{ return axislength; } internal set{if(value > 0)axislength = value;}}

		/// <summary>Gets the vertical position relative to the top of the graph</summary>
		[System.ComponentModel.DefaultValue(0)]
		public int VerticalPosition
		{get{ return verticalposition; } internal set{if(value >= 0)verticalposition = value;}}

		/// <summary>Gets the horizontal position relative to the left edge of the graph</summary>
		[System.ComponentModel.DefaultValue(0)]
		public int HorizontalPosition
		{get{ return horizontalposition; } internal set{if(value >= 0)horizontalposition = value;}}

		/// <summary>Gets/ Sets the axis title</summary>
		[System.ComponentModel.DefaultValue("Axis")]
		public string Title
		{get{ return title;} set{title = value; this.TitleBox.Text = title;}}

		/// <summary> Gets/ Sets the visibility of the up/down shifting buttons</summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool ButtonsVisible
		{get{ return buttonsvisible;}
			set
				{
					buttonsvisible = value;
					this.TopShiftDown.Visible = this.buttonsvisible;
					this.TopShiftUp.Visible = this.buttonsvisible;
					this.BottomShiftDown.Visible = this.buttonsvisible;
					this.BottomShiftUp.Visible = this.buttonsvisible;
				}
		}

		/// <summary>Gets / Sets whether the limit value boxes are editable by the user</summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool LimitsEditable
		{
			get {return limitseditable;}
			set
				{
					limitseditable = value;
					this.TopLimitBox.ReadOnly = !this.limitseditable;
					this.BottomLimitBox.ReadOnly = !this.limitseditable;
				}
		}

		/// <summary>Gets or sets the upper bound for the axis limits</summary>
		[System.ComponentModel.DefaultValue(100)]
		public double UpperBound
		{get{return upperbound;} set{upperbound = value;}}

		/// <summary>Gets or sets the lower bound for the axis limits</summary>
		[System.ComponentModel.DefaultValue(0)]
		public double LowerBound
		{get{return lowerbound;} set{lowerbound = value;}}

		/// <summary>Gets/ Sets whether axis bounds are considered or neglected for limit shifting and setting</summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool BoundsEnabled
		{get{return boundsenabled;} set{boundsenabled = value;}}

		/// <summary>Gets/ Sets the axis limit decimal point precision</summary>
		[System.ComponentModel.DefaultValue(1)]
		public int DPPrecision
		{get{return dpprecision;} set{dpprecision = value;}}

		/// <summary>Gets/ Sets whether the precision rounding is taken into account when the new user
		/// input is accepted or when limits are shifted by buttons</summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool DPPrecisionEnabled
		{get{return dpprecisionenabled;} set{dpprecisionenabled = value;}}

		/// <summary>Gets/ Sets the colour of all graphics objects</summary>
		public System.Drawing.Color Colour
		{
			get{return colour;}
			set
				{
					colour = value;
					this.TitleBox.ForeColor = colour;
					this.TopLimitBox.ForeColor = colour;
					this.BottomLimitBox.ForeColor = colour;
					BottomShiftDown.ForeColor = colour;
					BottomShiftUp.ForeColor = colour;
					TopShiftDown.ForeColor = colour;
					TopShiftUp.ForeColor = colour;
				}
		}

		/// <summary>Defines the direction an axis is to be drawn in</summary>
		public enum AxisType
			{
				X,	//X - Axis
				Y	//Y - Axis
			}
		#endregion //Designer-Generated Code

		#region Constructors and [utility] Methods
		/// <summary> Default Constructor</summary>
		public Axis()
			{
			// Required designer variable.
			this.InitializeComponent();

			// Axis Construction methods
			this.CreateControls();
			this.SetUpAxisComponents();
			this.SetUpXAxis();

			this.Controls.Add(this.TopLimitBox);
			this.Controls.Add(this.BottomLimitBox);
			this.Controls.Add(this.TopShiftUp);
			this.Controls.Add(this.BottomShiftDown);
			this.Controls.Add(this.BottomShiftUp);
			this.Controls.Add(this.TopShiftDown);
			this.Controls.Add(this.TitleBox);

			this.axisscale = ((double) this.Width)/(System.Convert.ToDouble(this.TopLimitBox.Text) - System.Convert.ToDouble(this.BottomLimitBox.Text));

			}

		/// <summary> Overloaded constructor - direction specified</summary>
		public Axis(AxisType direction)
			{
			// Required designer variable.
			this.InitializeComponent();

			this.Name = "Axis";
			System.Drawing.Font fnt = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Regular);

			this.axisdirection = direction ;

			// Axis Construction methods
			this.CreateControls();
			this.SetUpAxisComponents();

			switch (axisdirection)
				{
					case AxisType.X: SetUpXAxis();break;
					case AxisType.Y: SetUpYAxis();break;
				}

			this.Controls.Add(this.TopLimitBox);
			this.Controls.Add(this.BottomLimitBox);
			this.Controls.Add(this.TopShiftUp);
			this.Controls.Add(this.BottomShiftDown);
			this.Controls.Add(this.BottomShiftUp);
			this.Controls.Add(this.TopShiftDown);
			this.Controls.Add(this.TitleBox);
		}

		/// <summary> Instantiate Controls Method</summary>
		private void CreateControls()
			{
				// AXIS CONTROLS ===
				this.TopLimitBox = new System.Windows.Forms.TextBox();
				this.BottomLimitBox = new System.Windows.Forms.TextBox();
				this.TopShiftUp = new Button();
				this.TopShiftDown = new Button();
				this.BottomShiftDown = new Button();
				this.BottomShiftUp = new Button();
				this.TitleBox = new System.Windows.Forms.Label();

				// Add event handler for all text-boxes
				this.TopLimitBox.GotFocus += new System.EventHandler(this.LimitBox_GotFocus);
				this.BottomLimitBox.GotFocus += new System.EventHandler(this.LimitBox_GotFocus);
			}

		/// <summary> Method sets up non-graphical data members</summary>
		private void SetUpAxisComponents()
			{
				this.bottomlimit = 0.0;
				this.toplimit = 100.0;
				this.title = "Axis";
				this.buttonsvisible = true;
				this.limitseditable = true;
				this.upperbound = 100.0;
				this.lowerbound = 0.0;
				this.boundsenabled = false;
				this.dpprecision = 1;
				this.dpprecisionenabled = false;

				System.Drawing.Font fnt = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Regular);

				//*************** Top Limit text box ***********************
				this.TopLimitBox.Height = this.valueboxheight;
				this.TopLimitBox.Width = this.valueboxwidth;
				this.TopLimitBox.Visible = true;
				this.TopLimitBox.Font = fnt;
				this.TopLimitBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
				this.TopLimitBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LimitBox_KeyPressed);
				this.TopLimitBox.LostFocus += new System.EventHandler(this.LimitBox_LostFocus);
				this.TopLimitBox.TextChanged += new System.EventHandler(this.LimitBox_TextChanged);
				//***************************************************************

				//*************** Bottom Limit text box ***********************
				this.BottomLimitBox.Height = this.valueboxheight;
				this.BottomLimitBox.Width = this.valueboxwidth;
				this.BottomLimitBox.Visible = true;
				this.BottomLimitBox.Font = fnt;
				this.BottomLimitBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
				this.BottomLimitBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LimitBox_KeyPressed);
				this.BottomLimitBox.LostFocus += new System.EventHandler(this.LimitBox_LostFocus);
				this.BottomLimitBox.TextChanged += new System.EventHandler(this.LimitBox_TextChanged);
				//***************************************************************

				//********* Control BUTTONS ********
				this.TopShiftUp.Name = "btnTopShiftUp";
				this.TopShiftUp.Visible = true;
				this.TopShiftUp.Text = "+";
				this.TopShiftUp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);
				this.TopShiftUp.Click += new System.EventHandler(this.TSUBtnGenericClick);
				this.TopShiftUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShiftBtn_RightMouseUp);
				this.TopShiftUp.Height = this.buttonheight;
				this.TopShiftUp.Width = this.buttonwidth;

				this.TopShiftDown.Name = "btnTopShiftDown";
				this.TopShiftDown.Visible = true;
				this.TopShiftDown.Text = "-";
				this.TopShiftDown.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);
				this.TopShiftDown.Click += new System.EventHandler(this.TSDBtnGenericClick);
				this.TopShiftDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShiftBtn_RightMouseUp);
				this.TopShiftDown.Height = this.buttonheight;
				this.TopShiftDown.Width = this.buttonwidth;

				this.BottomShiftDown.Name = "btnBottomShiftDown";
				this.BottomShiftDown.Visible = true;
				this.BottomShiftDown.Text = "-";
				this.BottomShiftDown.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);
				this.BottomShiftDown.Click += new System.EventHandler(this.BSDBtnGenericClick);
				this.BottomShiftDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShiftBtn_RightMouseUp);
				this.BottomShiftDown.Height = this.buttonheight;
				this.BottomShiftDown.Width = this.buttonwidth;

				this.BottomShiftUp.Name = "btnBottomShiftUp";
				this.BottomShiftUp.Visible = true;
				this.BottomShiftUp.Text = "+";
				this.BottomShiftUp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);
				this.BottomShiftUp.Click += new System.EventHandler(this.BSUBtnGenericClick);
				this.BottomShiftUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShiftBtn_RightMouseUp);
				this.BottomShiftUp.Height = this.buttonheight;
				this.BottomShiftUp.Width = this.buttonwidth;
				//********* END Control BUTTONS *******

				this.TitleBox.Height = this.titleboxheight;
				this.TitleBox.Width = this.titleboxwidth;
				this.TitleBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
				this.TitleBox.Visible = true;
				this.TitleBox.Font = fnt;
				this.TitleBox.Text = this.title;
				this.TitleBox.TextChanged += new System.EventHandler(this.TitleBox_TextChanged);
			}
		
		/// <summary> Method initially sets up axis as an X- Axis </summary>
		private void SetUpXAxis()
			{
				this.axisdirection = AxisType.X;

				this.Location = new System.Drawing.Point(0,0);

					this.Width = this.valueboxwidth*2 + this.buttonwidth*4 + this.titleboxwidth;
					this.Height = this.valueboxheight+5;

				// Controls locations

				//*** Place all the limit text boxes and control buttons properly
				this.TopLimitBox.Location = new System.Drawing.Point(this.Right - this.valueboxwidth,this.Top);
				this.TopLimitBox.Anchor = AnchorStyles.Right ;

				this.BottomLimitBox.Location = new System.Drawing.Point(this.Left,this.Top);
				this.BottomLimitBox.Anchor = AnchorStyles.Left ;

				this.TopShiftUp.Location = new System.Drawing.Point(this.TopLimitBox.Left - this.valueboxwidth,this.Top);
				this.TopShiftUp.Anchor = AnchorStyles.Right ;

				this.TopShiftDown.Location = new Point(this.TopShiftUp.Left - this.buttonwidth,this.Top);
				this.TopShiftDown.Anchor = AnchorStyles.Right ;

				this.BottomShiftDown.Location = new System.Drawing.Point(this.BottomLimitBox.Right,this.Top);
				this.BottomShiftDown.Anchor = AnchorStyles.Left ;

				this.BottomShiftUp.Location = new System.Drawing.Point(this.BottomShiftDown.Right,this.Top);
				this.BottomShiftUp.Anchor = AnchorStyles.Left ;

				this.TitleBox.Location = new System.Drawing.Point(this.BottomShiftUp.Right,this.Top);

				this.axisscale = ((double) this.Width)/(System.Convert.ToDouble(this.TopLimitBox.Text) - System.Convert.ToDouble(this.BottomLimitBox.Text));
			}

		/// <summary>Method initially sets up axis as a Y- Axis </summary>
		private void SetUpYAxis()
			{
				this.axisdirection = AxisType.Y;

				this.Location = new System.Drawing.Point(0,0);

					int mostwide = 1;

					if (this.valueboxwidth > mostwide &&  this.TopLimitBox.Visible) mostwide = this.valueboxwidth;
					if (this.buttonwidth > mostwide && this.buttonsvisible) mostwide = this.buttonwidth;
					if (this.titleboxwidth > mostwide && this.TitleBox.Visible) mostwide = this.titleboxwidth;

					this.Width = mostwide;
					this.Height = this.valueboxheight *2 + this.buttonheight*4 + this.titleboxheight;

				// Controls locations

				//*** Place all the limit text boxes and control buttons properly
				this.TopLimitBox.Location = new System.Drawing.Point(0,0);

				this.BottomLimitBox.Location = new System.Drawing.Point(0,this.Height - this.valueboxheight-5);

				this.TopShiftUp.Location = new System.Drawing.Point(0,this.TopLimitBox.Bottom);

				this.TopShiftDown.Location = new System.Drawing.Point(0,this.TopShiftUp.Bottom);

				this.BottomShiftDown.Location = new System.Drawing.Point(0,this.BottomLimitBox.Top - this.buttonheight);

				this.BottomShiftUp.Location = new System.Drawing.Point(0,this.BottomShiftDown.Top - this.buttonheight);

				this.TitleBox.Location = new System.Drawing.Point(0,this.TopShiftDown.Bottom +(this.BottomShiftUp.Top - this.TopShiftDown.Bottom-this.TitleBox.Height)/2  );

				this.axisscale = ((double) this.Height)/(System.Convert.ToDouble(this.TopLimitBox.Text) - System.Convert.ToDouble(this.BottomLimitBox.Text));
			}

		# endregion //Constructors and [utility]Methods

		#region Event handlers

		/// <summary> Button+ - generic</summary>
		private void TSUBtnGenericClick(object sender, System.EventArgs e)
			{
				if(this.boundsenabled)
					{
						if(this.toplimit + this.leftbuttonstep<this.upperbound)
							{
								this.toplimit = this.toplimit + this.leftbuttonstep;
							}
						else
							{
								this.toplimit = this.upperbound;
							}
						this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
					}
				else
					{
						this.TopLimit = this.TopLimit + this.leftbuttonstep;
						this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
					}
					
			}

		/// <summary> Button- - generic</summary>
		private void BSDBtnGenericClick(object sender, System.EventArgs e)
			{
				if(this.boundsenabled)
					{
						if(this.bottomlimit - this.leftbuttonstep>this.lowerbound)
							{
								this.bottomlimit = this.bottomlimit - this.leftbuttonstep;
							}
						else
							{
								this.bottomlimit = this.lowerbound;
							}
						this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
					}
				else
					{
					this.BottomLimit = this.BottomLimit - this.leftbuttonstep;
					this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
					}
			}

		/// <summary> Button- - generic</summary>
		private void TSDBtnGenericClick(object sender, System.EventArgs e)
			{
				if(this.toplimit - this.leftbuttonstep>this.bottomlimit)
				{
					this.TopLimit = this.TopLimit - this.leftbuttonstep;
					this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
				}
			}

		/// <summary> Button+ - generic</summary>
		private void BSUBtnGenericClick(object sender, System.EventArgs e)
			{
				if(this.BottomLimit + this.leftbuttonstep < this.toplimit)
				{
					this.BottomLimit = this.BottomLimit + this.leftbuttonstep;
					this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
				}
			}

		/// <summary> Button: Top Shift Up</summary>
		private void btn_TSU_Click(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if(e.Button == MouseButtons.Left)
				{
					if(this.boundsenabled)
						{
							if(this.toplimit + this.leftbuttonstep<this.upperbound)
								{
									this.toplimit = this.toplimit + this.leftbuttonstep;
									this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
								}
							else
								{
									this.toplimit = this.upperbound;
									this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
								}
						}
					else
						{
							this.TopLimit = this.TopLimit + this.leftbuttonstep;
							this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
						}
				}
				if(e.Button == MouseButtons.Right)
				{
					if(this.boundsenabled)
						{
							if(this.toplimit + this.rightbuttonstep<this.upperbound)
								{
									this.toplimit = this.toplimit + this.rightbuttonstep;
									this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
								}
							else
								{
									this.toplimit = this.upperbound;
									this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
								}
						}
					else
						{
							this.TopLimit = this.TopLimit + this.rightbuttonstep;
							this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
						}
					
				}
			}
		
		/// <summary> Button: Bottom Shift Down</summary>
		private void btn_BSD_Click(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if(e.Button == MouseButtons.Left)
				{
					if(this.boundsenabled)
						{
							if(this.bottomlimit - this.leftbuttonstep>this.lowerbound)
								{
									this.bottomlimit = this.bottomlimit - this.leftbuttonstep;
									this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
								}
							else
								{
									this.bottomlimit = this.lowerbound;
									this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
								}
						}
					else
						{
						this.BottomLimit = this.BottomLimit - this.leftbuttonstep;
						this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
						}
				}
				if(e.Button == MouseButtons.Right)
				{
					if(this.boundsenabled)
						{
							if(this.bottomlimit - this.rightbuttonstep>this.lowerbound)
								{
									this.bottomlimit = this.bottomlimit - this.rightbuttonstep;
									this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
								}
							else
								{
									this.bottomlimit = this.lowerbound;
									this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
								}
						}
					else
						{
						this.BottomLimit = this.BottomLimit - this.rightbuttonstep;
						this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
						}
				}
			}

		/// <summary> Button: Top Shift Down</summary>
		private void btn_TSD_Click(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if(e.Button == MouseButtons.Left && this.toplimit - this.leftbuttonstep>this.bottomlimit)
				{
					this.TopLimit = this.TopLimit - this.leftbuttonstep;
					this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
				}
				if(e.Button == MouseButtons.Right && this.toplimit - this.rightbuttonstep>this.bottomlimit)
				{
					this.TopLimit = this.TopLimit - this.rightbuttonstep;
					this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
				}
					
			}

		/// <summary> Button: Bottom Shift Up</summary>
		private void btn_BSU_Click(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if(e.Button == MouseButtons.Left && this.BottomLimit + this.leftbuttonstep < this.toplimit)
				{
					this.BottomLimit = this.BottomLimit + this.leftbuttonstep;
					this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
				}
				if(e.Button == MouseButtons.Right && this.BottomLimit + this.rightbuttonstep < this.toplimit)
				{
					this.BottomLimit = this.BottomLimit + this.rightbuttonstep;
					this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
				}
			}

		/// <summary> Routes right mouse button releases on the shift buttons to the matching handler</summary>
		private void ShiftBtn_RightMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if(e.Button != MouseButtons.Right) return;
				if(sender == this.TopShiftUp) this.btn_TSU_Click(sender, e);
				else if(sender == this.TopShiftDown) this.btn_TSD_Click(sender, e);
				else if(sender == this.BottomShiftDown) this.btn_BSD_Click(sender, e);
				else if(sender == this.BottomShiftUp) this.btn_BSU_Click(sender, e);
			}

		/// <summary> On Got focus, prevents the user from typing into and textbox when LimitsEditable == False</summary>
		private void LimitBox_GotFocus(object sender, System.EventArgs e)
			{
				if( ((System.Windows.Forms.TextBox) sender).ReadOnly == true) this.Focus();
			}

		/// <summary> On Lost focus, sets the original value back in the text-box only if LimitsEditable == True</summary>
		private void LimitBox_LostFocus(object sender, System.EventArgs e)
			{
				if( ((System.Windows.Forms.TextBox) sender).ReadOnly == false)
				{
					this.TopLimitBox.Text = this.toplimit.ToString();
					this.BottomLimitBox.Text = this.bottomlimit.ToString();
				}
			}

		/// <summary> Limit textbox overloaded key-press event handler, in this case waits for user to press enter </summary>
		private void LimitBox_KeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
			{
				if(e.KeyChar == Convert.ToChar("\r"))
				{
					if(TopLimitBox != null && BottomLimitBox != null)
					try
						{
							if (System.Convert.ToDouble(TopLimitBox.Text) <= System.Convert.ToDouble(BottomLimitBox.Text))
								{
									this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
									this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
								}
							else
								{
									if(boundsenabled == false)
										{
											this.toplimit = System.Convert.ToDouble(this.TopLimitBox.Text);
											this.bottomlimit = System.Convert.ToDouble(this.BottomLimitBox.Text);
											if(dpprecisionenabled && System.Math.Round(this.toplimit,dpprecision) > System.Math.Round(this.bottomlimit,dpprecision))
												{
													this.toplimit = System.Math.Round(this.toplimit,dpprecision);
													this.bottomlimit = System.Math.Round(this.bottomlimit,dpprecision);
													this.TopLimitBox.Text = this.toplimit.ToString();
													this.BottomLimitBox.Text = this.bottomlimit.ToString();
												}
										}
									else
										{
											if(System.Convert.ToDouble(this.TopLimitBox.Text) <= this.upperbound)
												{
													if(dpprecisionenabled == false)
														{
															this.toplimit = System.Convert.ToDouble(this.TopLimitBox.Text);
														}
													else
														{
															this.toplimit = System.Math.Round(System.Convert.ToDouble(this.TopLimitBox.Text),dpprecision);
															this.TopLimitBox.Text = this.toplimit.ToString();
														}

												}
											else
												{
													this.toplimit = this.upperbound;
													this.TopLimitBox.Text = this.toplimit.ToString();
												}
											if(System.Convert.ToDouble(this.BottomLimitBox.Text) >= this.toplimit)
												{
													this.BottomLimitBox.Text = this.bottomlimit.ToString();
												}
											else if(System.Convert.ToDouble(this.BottomLimitBox.Text) >= this.lowerbound)
												{
													if(dpprecisionenabled == false)
														{
															this.bottomlimit = System.Convert.ToDouble(this.BottomLimitBox.Text);
														}
													else
														{
															this.bottomlimit = System.Math.Round(System.Convert.ToDouble(this.BottomLimitBox.Text),dpprecision);
															this.BottomLimitBox.Text = this.bottomlimit.ToString();
														}
												}
											else
												{
													this.bottomlimit = this.lowerbound;
													this.BottomLimitBox.Text = this.bottomlimit.ToString();
												}
										}
								}
						}
					catch
						{
							this.TopLimitBox.Text = System.Convert.ToString(this.toplimit);
							this.BottomLimitBox.Text = System.Convert.ToString(this.bottomlimit);
						}
						try
							{
								if (this.axisdirection == AxisType.X)this.axisscale = ((double) this.Width)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));
								else this.axisscale = ((double) this.Height)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));
							}
						catch
							{
							}
				}
			}
		
		/// <summary> Method links the text box width to the length of data currently held in it and scales axis encompass</summary>
		private void LimitBox_TextChanged(object sender, System.EventArgs e)
			{
				if(this.TopLimitBox != null && this.BottomLimitBox != null)
					{
						this.valueboxwidth = (this.BottomLimitBox.TextLength > this.TopLimitBox.TextLength)? this.BottomLimitBox.TextLength*8 +7: this.TopLimitBox.TextLength*8 + 7 ;
						if(this.valueboxwidth<25)this.valueboxwidth = 25;

						this.BottomLimitBox.Width = valueboxwidth;
						this.TopLimitBox.Width = valueboxwidth;
					}

				if(this.axisdirection == AxisType.X)
					{
						this.axisscale = ((double) this.Width)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));
						
						this.BottomLimitBox.Left = 0;
						this.BottomShiftDown.Left = this.BottomLimitBox.Right;
						this.BottomShiftUp.Left = this.BottomShiftDown.Right;

						this.TopLimitBox.Left = this.Width - this.TopLimitBox.Width -1;
						this.TopShiftUp.Left = this.TopLimitBox.Left - this.TopShiftUp.Width;
						this.TopShiftDown.Left = this.TopShiftUp.Left - this.TopShiftDown.Width;
						this.TitleBox.Left = this.BottomShiftUp.Right + (this.TopShiftDown.Left - this.BottomShiftUp.Right - this.TitleBox.Width)/2 ;

					}
				else
					{
						this.axisscale = ((double) this.Height)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));

						int mostwide = 1;

						if (this.valueboxwidth > mostwide) mostwide = this.valueboxwidth;
						if (this.buttonwidth > mostwide) mostwide = this.buttonwidth;
						if (this.titleboxwidth > mostwide) mostwide = this.titleboxwidth;

						this.Width = mostwide + 2;
						if (this.Parent != null && this.Parent.GetType() == typeof(Graph))
						{
							if (((Graph)this.Parent).YAxisRight)
							{
								this.TopLimitBox.Left = 0;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = 0;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = 0;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = 0;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = 0;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = 0;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
							else
							{
								this.TopLimitBox.Left = this.Width - this.TopLimitBox.Width;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = this.Width - this.BottomLimitBox.Width;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = this.Width - this.TopShiftUp.Width;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = this.Width - this.TopShiftDown.Width;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = this.Width - this.BottomShiftDown.Width;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = this.Width - this.BottomShiftUp.Width;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
						}

						if (this.Parent != null && this.Parent.GetType() == typeof(Graph))
						{
							((Graph)this.Parent).RepositionAxis(AxisType.Y);
						}
					}
			}
		
		/// <summary> Method links the axis  width to the length of data currently held in the text-box </summary>
		private void TitleBox_TextChanged(object sender, System.EventArgs e)
			{
				this.titleboxwidth = this.TitleBox.Text.Length*8 +2;
				if(this.titleboxwidth < 20)this.titleboxwidth = 20;

				this.TitleBox.Width = this.titleboxwidth;

				if(this.axisdirection == AxisType.X)
					{
						this.BottomLimitBox.Left = 0;
						this.BottomShiftDown.Left = this.BottomLimitBox.Right;
						this.BottomShiftUp.Left = this.BottomShiftDown.Right;

						this.TopLimitBox.Left = this.Width - this.TopLimitBox.Width -1;
						this.TopShiftUp.Left = this.TopLimitBox.Left - this.TopShiftUp.Width;
						this.TopShiftDown.Left = this.TopShiftUp.Left - this.TopShiftDown.Width;
						this.TitleBox.Left = (this.Width - this.TitleBox.Width)/2;
					}
				else
					{
						int mostwide = 1;

						if (this.valueboxwidth > mostwide) mostwide = this.valueboxwidth;
						if (this.buttonwidth > mostwide) mostwide = this.buttonwidth;
						if (this.titleboxwidth > mostwide) mostwide = this.titleboxwidth;

						this.Width = mostwide + 2;
						if (this.Parent != null && this.Parent.GetType() == typeof(Graph))
						{
							if (((Graph)this.Parent).YAxisRight)
							{
								this.TopLimitBox.Left = 0;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = 0;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = 0;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = 0;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = 0;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = 0;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
							else
							{
								this.TopLimitBox.Left = this.Width - this.TopLimitBox.Width;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = this.Width - this.BottomLimitBox.Width;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = this.Width - this.TopShiftUp.Width;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = this.Width - this.TopShiftDown.Width;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = this.Width - this.BottomShiftDown.Width;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = this.Width - this.BottomShiftUp.Width;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
						}

						if (this.Parent != null && this.Parent.GetType() == typeof(Graph))
						{
							((Graph)this.Parent).RepositionAxis(AxisType.Y);
						}
					}

			}

		/// <summary> Method ensures title is constantly on the top and stays centered</summary>
		private void Axis_Resize(object sender, System.EventArgs e)
			{
				switch(this.axisdirection)
				{
					case AxisType.X: this.TitleBox.Top = 0;
									 this.TitleBox.Left = (this.Width - this.TitleBox.Width)/2;
						break;
					case AxisType.Y: this.TitleBox.Top = (this.Height - this.TitleBox.Height)/2;

						if (this.Parent != null && this.Parent.GetType() == typeof(Graph))
						{
							if (((Graph)this.Parent).YAxisRight)
							{
								this.TopLimitBox.Left = 0;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = 0;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = 0;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = 0;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = 0;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = 0;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
							else
							{
								this.TopLimitBox.Left = this.Width - this.TopLimitBox.Width;
								this.TopLimitBox.Top = 0;

								this.BottomLimitBox.Left = this.Width - this.BottomLimitBox.Width;
								this.BottomLimitBox.Top = this.Height - this.BottomLimitBox.Height;

								this.TopShiftUp.Left = this.Width - this.TopShiftUp.Width;
								this.TopShiftUp.Top = this.TopLimitBox.Bottom;

								this.TopShiftDown.Left = this.Width - this.TopShiftDown.Width;
								this.TopShiftDown.Top = this.TopShiftUp.Bottom;

								this.BottomShiftDown.Left = this.Width - this.BottomShiftDown.Width;
								this.BottomShiftDown.Top = this.BottomLimitBox.Top - this.BottomShiftDown.Height;

								this.BottomShiftUp.Left = this.Width - this.BottomShiftUp.Width;
								this.BottomShiftUp.Top = this.BottomShiftDown.Top - this.BottomShiftUp.Height;
							}
						}

						break;
						
				}
				if(this.axisdirection == AxisType.X)
					{
						this.axisscale = ((double) this.Width)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));
					}
				else
					{
						this.axisscale = ((double) this.Height)/(System.Convert.ToDouble(this.TopLimit) - System.Convert.ToDouble(this.BottomLimit));
					}
				
				this.Refresh();
			}
			
		#endregion// Event Handlers
	}
}
