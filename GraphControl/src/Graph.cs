/*
 * Renders several data series in a Windows Forms control, drawing each frame into a bitmap that is
 * then copied to the screen. Public lists of horizontal axes, vertical axes and lines hold the
 * shared state. The axes at index 0 define the plot frame, and the first line's legend checkbox
 * sets the width taken by the legend. Adding an axis hooks its limit controls to AutoRefresh, and
 * every add or remove calls RepositionAxis to restack the axes; Resize reflows the axes and the
 * legend. Each paint draws the legend strokes, frame and grid, then every checked line, clipped to
 * that line's own axes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GraphControl
{
    public partial class Graph : UserControl
    {

        /// <summary>
        /// This is a constant padding between the axes/labels and the graph itself
        /// </summary>
        private const int GraphicsSpace = 5;

        /// <summary>
        /// Result of checking a point against the limits of its axes
        /// </summary>
        private struct DataPointValid
        {
            /// <summary>
            /// X value less than the bottom limit
            /// </summary>
            public bool XLow;
            /// <summary>
            /// X value greater than the top limit
            /// </summary>
            public bool XHigh;
            /// <summary>
            /// Y value less than the bottom limit
            /// </summary>
            public bool YLow;
            /// <summary>
            /// Y Value greater than the top limit
            /// </summary>
            public bool YHigh;
            /// <summary>
            /// All values of the point are within the limits of the axes
            /// </summary>
            public bool AllValid;
        }

        /// <summary>
        /// Index into GraphData that Graph_MouseDown uses to choose which line gains or loses
        /// clicked points. It starts at the first line, which RemoveLine never removes.
        /// </summary>
        private int clickaddpointline = 0;

        /// <summary>
        /// Defines the index number (in the GraphData collection) of the line to which clicks will be mapped into data points.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public int ClickAddPointLine
        {
            get
            {
                return clickaddpointline;
            }
            set
            {
                // Values that are not below the current GraphData.Count are ignored and the
                // previous index is kept, so a line must be added before it can be chosen.
                if (value < GraphData.Count)
                {
                    clickaddpointline = value;
                }
            }
        }

        /// <summary>
        /// Graph_MouseDown checks this first; while it is false, clicks leave every line's data
        /// untouched.
        /// </summary>
        private bool clickaddpointenabled = false;

        /// <summary>
        /// Enables/disables the option to add/subtract data points to a selected line based on mouse or pen clicks.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ClickAddPointEnabled
        {
            get
            {
                return clickaddpointenabled;
            }
            set
            {
                clickaddpointenabled = value;
            }
        }

        /// <summary>
        /// Read on every paint. Changing it does not repaint by itself, so the new setting shows at
        /// the next Refresh or DrawGraph.
        /// </summary>
        private bool gridlinesenabled = false;

        /// <summary>
        /// Enables/Disables Grid Lines
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool GridLinesEnabled
        {
            get
            {
                return gridlinesenabled;
            }
            set
            {
                gridlinesenabled = value;
            }
        }

        /// <summary>
        /// Number of equal parts along the first X axis. Graph_Paint draws divider minus one
        /// interior vertical lines, so 10 gives 9 lines. With 0 or 1 the loop starting at 1 never
        /// runs, so no lines are drawn and no division happens.
        /// </summary>
        private int xgridlinedivider = 10;

        /// <summary>
        /// Defines how many columns to divide the graph into for the y grid lines.
        /// </summary>
        [System.ComponentModel.DefaultValue(10)]
        public int XGridLineDivider
        {
            get
            {
                return xgridlinedivider;
            }
            set
            {
                xgridlinedivider = value;
            }
        }

        /// <summary>
        /// Same rule for horizontal lines along the first Y axis: 10 gives 9 lines, and 0 or 1
        /// gives none.
        /// </summary>
        private int ygridlinedivider = 10;

        /// <summary>
        /// Defines how many rows to divide the graph into for the x grid lines.
        /// </summary>
        [System.ComponentModel.DefaultValue(10)]
        public int YGridLineDivider
        {
            get
            {
                return ygridlinedivider;
            }
            set
            {
                ygridlinedivider = value;
            }
        }

        /// <summary>
        /// Flips the layout. When true, the X axes start at pixel 0 and the Y axes sit right of the
        /// plot, just left of the legend. Graph_Paint, DrawGraph and RepositionAxis all branch on
        /// it.
        /// </summary>
        private bool yaxisright=false;

        /// <summary>
        /// Defines if the Y-Axis is located on the Right of the graph or the left of the graph (default). 
        /// </summary>
        public bool YAxisRight
        {
            get
            {
                return yaxisright;
            }
            set
            {
                yaxisright = value;
                // Only repaints. The axis controls keep their positions until RepositionAxis runs
                // for each direction, which is where this flag moves them.
                this.Refresh();
            }
        }

        /// <summary>
        /// Collection of the horizontal Axes for the graph.
        /// </summary>
        public List<Axis> XAxes = new List<Axis>();

        /// <summary>
        /// Collection of the vertical Axes for the graph.
        /// </summary>
        public List<Axis> YAxes = new List<Axis>();

        /// <summary>
        /// Collection of the lines to be displayed on the graph with their associated data points.
        /// </summary>
        public List<Line> GraphData = new List<Line>();

        /// <summary>
        /// Pixel width kept right of the legend checkboxes for the sample stroke. It is also
        /// subtracted when sizing the X axes and when finding the legend's left edge.
        /// </summary>
        private int legendlinelength = 15;

        /// <summary>
        /// Length of the horizontal line used to indicate color, style, and width of the line in the legend
        /// </summary>
        public int LegendLineLength
        {
            get
            {
                return legendlinelength;
            }
            set
            {
                // Zero and negative lengths are ignored, so the sample stroke always keeps a
                // positive length.
                if (value > 0) { legendlinelength = value; }
            }
        }
        
        /// <summary>
        /// Graph Constructor
        /// </summary>
        public Graph ()
        {
            // Designer setup wires Paint to Graph_Paint and Resize to Graph_Resize before any axis
            // or line exists.
            InitializeComponent();

            // MouseDown is hooked here in code. The handler returns at once unless
            // ClickAddPointEnabled is set.
            this.MouseDown += new MouseEventHandler(Graph_MouseDown);

            //Create starter X and Y axes
            XAxes.Add(new Axis(Axis.AxisType.X));
            // Each list keeps at least one axis, because RemoveAxis refuses to drop the last one.
            // Layout and painting measure the frame from whichever axis is at index 0.
            YAxes.Add(new Axis(Axis.AxisType.Y));

            //Create starter line
            GraphData.Add(new Line(this));

            //Set Axes and Legend locations
            RepositionLegend();

            // The X axis width leaves room for the Y axis limit box, the first line's legend
            // checkbox, the padding and the legend stroke. Example: a 400-pixel control with a
            // 50-pixel limit box, an 80-pixel legend box and a 15-pixel stroke gives
            // 400-50-80-5-15 = 250.
            XAxes[0].Width = this.Width - XAxes[0].BottomLimitBox.Width - GraphData[0].LegendBox.Width - GraphicsSpace - legendlinelength;

            // yaxisright still holds its field value false here, so only the left-layout branches
            // run during construction.
            if (yaxisright == false)
            {
                // The X axis starts right of the Y axis limit box and is flush with the bottom
                // edge of the control.
                XAxes[0].Location = new Point(YAxes[0].BottomLimitBox.Width, this.Height - XAxes[0].Height);
            }
            else
            {
                XAxes[0].Location = new Point(0, this.Height - XAxes[0].Height);
            }
            // The Y axis runs from the top down to the height of the X axis limit box.
            YAxes[0].Height = this.Height - XAxes[0].BottomLimitBox.Height;

            if (yaxisright == false)
            {
                YAxes[0].Location = new Point(0, 0);
            }
            else
            {
                YAxes[0].Location = new Point(XAxes[0].Right, 0);
            }
            
            //Add X-Axis to Control and set event handler
            this.Controls.Add(XAxes[0]);
            // Every limit box edit and shift button click on the axis triggers AutoRefresh, so a
            // change to a limit redraws the plot immediately.
            XAxes[0].BottomShiftDown.Click += new EventHandler(AutoRefresh);
            XAxes[0].BottomShiftUp.Click += new EventHandler(AutoRefresh);
            XAxes[0].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
            XAxes[0].TopShiftDown.Click += new EventHandler(AutoRefresh);
            XAxes[0].TopShiftUp.Click += new EventHandler(AutoRefresh);
            XAxes[0].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);

            //Add Y-Axis to Control and set event handler
            this.Controls.Add(YAxes[0]);
            YAxes[0].BottomShiftDown.Click += new EventHandler(AutoRefresh);
            YAxes[0].BottomShiftUp.Click += new EventHandler(AutoRefresh);
            YAxes[0].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
            YAxes[0].TopShiftDown.Click += new EventHandler(AutoRefresh);
            YAxes[0].TopShiftUp.Click += new EventHandler(AutoRefresh);
            YAxes[0].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);

        }

        /// <summary>
        /// Add a new X or Y Axis
        /// </summary>
        /// <param name="Direction">X- or Y-Axis</param>
        public void AddAxis(Axis.AxisType Direction)
        {
            // RepositionAxis restacks every axis of this direction in list order. A new X axis
            // therefore lands below the X stack, and a new Y axis lands outward of the Y stack.
            switch (Direction)
            {
                case Axis.AxisType.X:
                    XAxes.Add(new Axis(Axis.AxisType.X));
                    RepositionAxis(Direction);
                    this.Controls.Add(XAxes[XAxes.Count-1]);
                    XAxes[XAxes.Count-1].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count-1].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count-1].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count-1].TopShiftDown.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count-1].TopShiftUp.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count-1].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    break;
                case Axis.AxisType.Y:
                    YAxes.Add(new Axis(Axis.AxisType.Y));
                    RepositionAxis(Direction);
                    this.Controls.Add(YAxes[YAxes.Count-1]);
                    YAxes[YAxes.Count-1].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count-1].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count-1].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count-1].TopShiftDown.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count-1].TopShiftUp.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count-1].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    break;
            }
        }

        /// <summary>
        /// Add a new X or Y axis from an existing axis
        /// </summary>
        /// <param name="newAxis">New X or Y axis</param>
        public void AddAxis(Axis newAxis)
        {
            // The given axis keeps its limits. After its controls are hooked to AutoRefresh,
            // RepositionAxis sets its position and, for an X axis, its width.
            switch (newAxis.AxisDirection)
            {
                case Axis.AxisType.X:
                    XAxes.Add(newAxis);
                    this.Controls.Add(XAxes[XAxes.Count - 1]);
                    XAxes[XAxes.Count - 1].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count - 1].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count - 1].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count - 1].TopShiftDown.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count - 1].TopShiftUp.Click += new EventHandler(AutoRefresh);
                    XAxes[XAxes.Count - 1].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    RepositionAxis(Axis.AxisType.X);
                    break;
                case Axis.AxisType.Y:
                    YAxes.Add(newAxis);
                    this.Controls.Add(YAxes[YAxes.Count - 1]);
                    YAxes[YAxes.Count - 1].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count - 1].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count - 1].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count - 1].TopShiftDown.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count - 1].TopShiftUp.Click += new EventHandler(AutoRefresh);
                    YAxes[YAxes.Count - 1].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                    RepositionAxis(Axis.AxisType.Y);
                    break;
            }
        }

        /// <summary>
        /// Add an axis in a specified index
        /// </summary>
        /// <param name="Direction">X- or Y-Axis</param>
        /// <param name="Index">Index to insert</param>
        public void AddAxis(Axis.AxisType Direction, int Index)
        {
            // X and Y accept different index ranges. An X index must name an existing slot (0 to
            // Count-1), while a Y index may also equal Count, which appends. An index out of range
            // shows a message box and changes nothing.
            switch (Direction)
            {
                case Axis.AxisType.X:
                    if ((Index >= 0) && (Index <= XAxes.Count - 1))
                    {
                        XAxes.Insert(Index, new Axis(Axis.AxisType.X));
                        this.Controls.Add(XAxes[Index]);
                        XAxes[Index].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                        XAxes[Index].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                        XAxes[Index].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                        XAxes[Index].TopShiftDown.Click += new EventHandler(AutoRefresh);
                        XAxes[Index].TopShiftUp.Click += new EventHandler(AutoRefresh);
                        XAxes[Index].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                        // At index 0 the new axis becomes the frame reference. It takes its width
                        // from the former first axis, now at index 1, and starts at the first Y
                        // axis's right edge before RepositionAxis restacks everything.
                        if (Index == 0)
                        {
                            XAxes[0].Width = XAxes[1].Width;
                            XAxes[0].Left = YAxes[0].Right;
                        }
                        RepositionAxis(Direction);
                    }
                    else
                    {
                        MessageBox.Show("Axis must be inserted in a position within the bounds of the number of axes");
                    }
                    break;
                case Axis.AxisType.Y:
                    
                    if ((Index >= 0) && (Index <= YAxes.Count))
                    {
                        YAxes.Insert(Index, new Axis(Axis.AxisType.Y));
                        this.Controls.Add(YAxes[Index]);
                        YAxes[Index].BottomShiftDown.Click += new EventHandler(AutoRefresh);
                        YAxes[Index].BottomShiftUp.Click += new EventHandler(AutoRefresh);
                        YAxes[Index].BottomLimitBox.TextChanged += new EventHandler(AutoRefresh);
                        YAxes[Index].TopShiftDown.Click += new EventHandler(AutoRefresh);
                        YAxes[Index].TopShiftUp.Click += new EventHandler(AutoRefresh);
                        YAxes[Index].TopLimitBox.TextChanged += new EventHandler(AutoRefresh);
                        // A Y axis inserted at index 0 copies the height of the former first axis
                        // and starts at that axis's right edge. RepositionAxis then recomputes
                        // Left for the whole stack.
                        if (Index == 0)
                        {
                            YAxes[0].Height = YAxes[1].Height;
                            YAxes[0].Left = YAxes[1].Right;
                        }
                        RepositionAxis(Direction);

                    }
                    else
                    {
                        MessageBox.Show("Axis must be inserted in a position within the bounds of the number of axes");
                    }
                    break;
            }
        }

        /// <summary>
        /// Remove the most recently added axis
        /// </summary>
        /// <param name="Direction">X- or Y-Axis</param>
        public void RemoveAxis(Axis.AxisType Direction)
        {
            // Only the last axis in the list is removed. It leaves Controls first, so it
            // disappears from the control, then leaves the list, and RepositionAxis closes the
            // gap. A single remaining axis is kept, and a message box is shown instead.
            switch (Direction)
            {
                case Axis.AxisType.X:
                    if (XAxes.Count > 1)
                    {
                        this.Controls.Remove(XAxes[XAxes.Count - 1]);
                        XAxes.Remove(XAxes[XAxes.Count - 1]);
                        RepositionAxis(Direction);
                    }
                    else
                    {
                        MessageBox.Show("Minimum of 1 Axis Required");
                    }
                    break;
                case Axis.AxisType.Y:
                    if (YAxes.Count > 1)
                    {
                        this.Controls.Remove(YAxes[YAxes.Count - 1]);
                        YAxes.Remove(YAxes[YAxes.Count - 1]);
                        RepositionAxis(Direction);
                    }
                    else
                    {
                        MessageBox.Show("Minimum of 1 Axis Required");
                    }
                    break;
            }
        }

        /// <summary>
        /// Remove axis at specified index
        /// </summary>
        /// <param name="Direction">X- or Y-Axis</param>
        /// <param name="index">Index of Axis to be removed</param>
        /// <remarks>Minimum 1 Axis required</remarks>
        public void RemoveAxis(Axis.AxisType Direction, int index)
        {
            // Removes by position. Removing index 0 promotes the next axis to frame reference for
            // layout and painting. The index checks and the one-axis minimum share one message.
            switch (Direction)
            {
                case Axis.AxisType.X:
                    if ((XAxes.Count > 1) && (index >= 0) && (index < XAxes.Count))
                    {
                        this.Controls.Remove(XAxes[index]);
                        XAxes.RemoveAt(index);
                        RepositionAxis(Direction);
                    }
                    else
                    {
                        MessageBox.Show("Minimum of 1 Axis Required and index must be positive and less than the number of axes that exist");
                    }
                    break;
                case Axis.AxisType.Y:
                    if ((YAxes.Count > 1)  && (index >= 0) && (index < YAxes.Count))
                    {
                        this.Controls.Remove(YAxes[index]);
                        YAxes.Remove(YAxes[index]);
                        RepositionAxis(Direction);
                    }
                    else
                    {
                        MessageBox.Show("Minimum of 1 Axis Required and index must be positive and less than the number of axes that exist");
                    }
                    break;
            }
        }

        /// <summary>
        /// Remove the line specified by it's index in the list
        /// </summary>
        /// <param name="LineToRemove">Index of the line to remove</param>
        /// <remarks>Cannot be the first line in the list</remarks>
        public void RemoveLine(int LineToRemove)
        {
            // Index 0 is refused along with out-of-range values. This keeps GraphData[0] present
            // for Graph_Resize and RepositionAxis, which size the plot from its legend box.
            if (LineToRemove > 0 && LineToRemove < GraphData.Count )
            {
                // Disposing a child control also removes it from its parent's Controls, so
                // RepositionLegend stops counting this checkbox.
                GraphData[LineToRemove].LegendBox.Dispose();
                GraphData.RemoveAt(LineToRemove);
                this.Refresh();
            }
            else
            {
                MessageBox.Show("Cannot remove Line.  Graph must contain at least 1 line object and first line object cannot be removed from collection");
            }
        }

        /// <summary>
        /// Function to be called following changes to axes of graph
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoRefresh(object sender, EventArgs e)
        {
            // Refresh repaints synchronously through the Paint event. DrawGraph then renders the
            // same frame again through a Graphics from CreateGraphics.
            this.Refresh();
            DrawGraph();
        }

        /// <summary>
        /// Updates the legend on the graph
        /// </summary>
        public void Graph_UpdateLegend()
        {
            // Legend checkboxes are not moved here; this only repaints. Sample strokes follow each
            // checkbox's current Visible state and each line's style.
            this.Refresh();
        }

        /// <summary>
        /// Draws the Graph
        /// </summary>
        public void DrawGraph()
        {
            // Calls the paint routine directly with a Graphics from CreateGraphics instead of
            // waiting for a Paint message. Mouse edits use this path to show at once. The whole
            // buffer is drawn at 0,0 in both layouts. Until the control has its window, the Paint
            // event draws it; asking for a Graphics sooner would make that window away from its
            // parent under Mono, where it is never shown.
            if (!IsHandleCreated) return;
            if (yaxisright == false)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    Graph_Paint(this, new PaintEventArgs(g, new Rectangle(YAxes[0].Right, 0, this.Width - (YAxes[0].Right - 1), this.Height - XAxes[0].Height)));
                }
            }
            else
            {
                using (Graphics g = this.CreateGraphics())
                {
                    Graph_Paint(this, new PaintEventArgs(g, new Rectangle(0, 0, YAxes[0].Left, XAxes[0].Top)));
                }
            }
        }

        /// <summary>
        /// Paints the legend, axes, grid lines and data lines of the graph
        /// </summary>
        private void Graph_Paint(object sender, PaintEventArgs e)
        {
            // Two-pixel insets between the first axis controls and the frame lines; the plot
            // origin below is derived from them.
            int HeightOffset = 2;
            int WidthOffset = 2;
            int loop = 0;
            int loop2 = 0;
            int xOffset = 0;
            int yOffset = 0;
            int div = 0;
            int TmpInt;
            double Gain, Offset;
            Line.DataPoint TmpPoint1, TmpPoint2;
            DataPointValid P1Valid, P2Valid;

            //Create Image Buffer
            Bitmap BufferImage = new Bitmap(this.Width, this.Height);
            // Everything is drawn into an off-screen bitmap the size of the control and copied in
            // one DrawImage at the end.
            Graphics BufferGraphics = Graphics.FromImage(BufferImage);

            Pen pen = new Pen(Color.Red);
            SolidBrush brush = new SolidBrush(Color.Black);
            try
            {
                //Clear Screen
                brush.Color = this.BackColor;
                // Filling with BackColor gives every frame a uniform background, since the new
                // bitmap starts blank.
                BufferGraphics.FillRectangle(brush, 0, 0, this.Width, this.Height);


                // Axis controls are kept at the graph's BackColor. The comparison avoids setting
                // the property on every pass when it already matches.
                foreach (Axis Axis in XAxes)
                {
                    if (Axis.BackColor != this.BackColor)
                    {
                        Axis.BackColor = this.BackColor;
                    }
                }
                foreach (Axis Axis in YAxes)
                {
                    if (Axis.BackColor != this.BackColor)
                    {
                        Axis.BackColor = this.BackColor;
                    }
                }

                if (GraphData != null)
                {
                    //Draw Line
                    foreach (Line Line in GraphData)
                    {
                        // Only lines whose legend checkbox is Visible get a sample stroke, in the
                        // line's color, width and dash style. It runs from Width -
                        // LegendLineLength to the right edge at the checkbox's vertical middle; a
                        // checkbox with top 22 and height 17 puts it at y = 22 + 8 = 30.
                        if (Line.LegendBox.Visible == true)
                        {
                            //Draw Legend
                            pen.Color = Line.LineColor;
                            pen.Width = (float)Line.LineWidth;
                            pen.DashStyle = Line.LineStyle;
                            BufferGraphics.DrawLine(pen, this.Width - legendlinelength, Line.LegendBox.Top + (Line.LegendBox.Height / 2), this.Width, Line.LegendBox.Top + (Line.LegendBox.Height / 2));
                        }
                    }
                }

                //Draw Axes
                xOffset = YAxes[0].Right + WidthOffset;
                // Plot origin for the left layout: two pixels right of the first Y axis and two
                // above the first X axis. YAxes[0].Right 50 and XAxes[0].Top 220 give (52, 218).
                // Data Y is subtracted from yOffset because screen Y grows downward.
                yOffset = XAxes[0].Top - HeightOffset;
                pen.Color = Color.Black;
                pen.Width = 1;
                // Frame. The left layout draws an L from the top down to yOffset - HeightOffset
                // and then right to the X axis's right edge. The right layout mirrors it, with the
                // vertical line two pixels left of XAxes[0].Right.
                if (yaxisright == false)
                {
                    BufferGraphics.DrawLine(pen, xOffset, 0, xOffset, yOffset - HeightOffset);
                    BufferGraphics.DrawLine(pen, xOffset, yOffset - HeightOffset, XAxes[0].Right, yOffset - HeightOffset);
                }
                else
                {
                    BufferGraphics.DrawLine(pen, 0, XAxes[0].Top - HeightOffset, YAxes[0].Left - WidthOffset, XAxes[0].Top - HeightOffset);
                    BufferGraphics.DrawLine(pen, XAxes[0].Right - WidthOffset, 0, XAxes[0].Right - WidthOffset, XAxes[0].Top - HeightOffset);

                }
                
                //Draw Gridlines
                if (gridlinesenabled == true)
                {
                    pen.Color = Color.Black;
                    pen.Width = 1;
                    if (yaxisright == false)
                    {
                        BufferGraphics.DrawLine(pen, xOffset, 0, XAxes[0].Right, 0);
                        BufferGraphics.DrawLine(pen, XAxes[0].Right, yOffset - HeightOffset, XAxes[0].Right, 0);
                        // The top and right borders close the box. Grid spacing is (TopLimit -
                        // BottomLimit) / divider data units times AxisScale pixels. Limits 0..100,
                        // divider 10 and AxisScale 2.5 give 25 pixels, so lines fall at xOffset+25
                        // through xOffset+225. Convert.ToInt32 rounds halves to even.
                        for (div = 1; div < xgridlinedivider; div++)
                        {
                            BufferGraphics.DrawLine(pen, Convert.ToInt32(xOffset + (XAxes[0].TopLimit - XAxes[0].BottomLimit) / xgridlinedivider * (div) * XAxes[0].AxisScale), 0, Convert.ToInt32(xOffset + (XAxes[0].TopLimit - XAxes[0].BottomLimit) / xgridlinedivider * (div) * XAxes[0].AxisScale), yOffset - HeightOffset);
                        }
                        // Horizontal lines are measured upward from yOffset, using the first Y
                        // axis's range and scale.
                        for (div = 1; div < ygridlinedivider; div++)
                        {
                            BufferGraphics.DrawLine(pen, xOffset, Convert.ToInt32(yOffset - (YAxes[0].TopLimit - YAxes[0].BottomLimit) / ygridlinedivider * (div) * YAxes[0].AxisScale), XAxes[0].Right, Convert.ToInt32(yOffset - (YAxes[0].TopLimit - YAxes[0].BottomLimit) / ygridlinedivider * (div) * YAxes[0].AxisScale));
                        }
                    }
                    else
                    {
                        // In the right layout the box is closed on the left and top. Grid offsets
                        // are counted from pixel 0 at the left, and from the top edge downward,
                        // rather than from the frame origin.
                        BufferGraphics.DrawLine(pen, 0, 0, 0, XAxes[0].Top - HeightOffset);
                        BufferGraphics.DrawLine(pen, 0, 0, YAxes[0].Left - WidthOffset, 0);
                        for (div = 1; div < xgridlinedivider; div++)
                        {
                            BufferGraphics.DrawLine(pen, Convert.ToInt32((XAxes[0].TopLimit - XAxes[0].BottomLimit) / xgridlinedivider * (div) * XAxes[0].AxisScale), 0, Convert.ToInt32((XAxes[0].TopLimit - XAxes[0].BottomLimit) / xgridlinedivider * (div) * XAxes[0].AxisScale), XAxes[0].Top - HeightOffset);
                        }
                        for (div = 1; div < ygridlinedivider; div++)
                        {
                            BufferGraphics.DrawLine(pen, 0, Convert.ToInt32((YAxes[0].TopLimit - YAxes[0].BottomLimit) / ygridlinedivider * (div) * YAxes[0].AxisScale), YAxes[0].Left - WidthOffset, Convert.ToInt32((YAxes[0].TopLimit - YAxes[0].BottomLimit) / ygridlinedivider * (div) * YAxes[0].AxisScale));
                        }
                    }
                }

                // Only lines whose legend checkbox is Checked are plotted. A cleared checkbox
                // hides the data while the sample stroke stays.
                for (loop = 0; loop < GraphData.Count; loop++)
                {
                    //Redraw line
                    if (GraphData[loop].LegendBox.Checked == true)
                    {
                        pen.Color = GraphData[loop].LineColor;
                        // Each line starts with width 1 for hollow dot outlines. Once its first
                        // segment is drawn, the pen keeps LineWidth for that line's remaining
                        // dots.
                        pen.Width = 1;
                        brush.Color = GraphData[loop].LineColor;

                        for (loop2 = 0; loop2 < GraphData[loop].LineData.Count - 1; loop2++)
                        {
                            TmpPoint1 = GraphData[loop].LineData[loop2];
                            TmpPoint2 = GraphData[loop].LineData[loop2 + 1];
                            // Slope and intercept of the segment, used only to clip an endpoint
                            // outside the axes. This is double division, so equal X values give an
                            // infinity instead of throwing, or NaN when both coordinates match.
                            Gain = (TmpPoint2.Y - TmpPoint1.Y) / (TmpPoint2.X - TmpPoint1.X);
                            Offset = (TmpPoint1.Y - (Gain * TmpPoint1.X));
                            // Each endpoint is checked against the limits of the axes this line is
                            // bound to through its XAxis and YAxis indexes, not against the
                            // frame's first axes.
                            P1Valid = ValidateDataPoint(GraphData[loop].LineData[loop2], XAxes[GraphData[loop].XAxis].TopLimit, XAxes[GraphData[loop].XAxis].BottomLimit, YAxes[GraphData[loop].YAxis].TopLimit, YAxes[GraphData[loop].YAxis].BottomLimit);
                            P2Valid = ValidateDataPoint(GraphData[loop].LineData[loop2 + 1], XAxes[GraphData[loop].XAxis].TopLimit, XAxes[GraphData[loop].XAxis].BottomLimit, YAxes[GraphData[loop].YAxis].TopLimit, YAxes[GraphData[loop].YAxis].BottomLimit);

                            // A segment is drawn only when at least one endpoint lies within those
                            // limits. When both endpoints are outside, the whole segment is
                            // skipped.
                            if (P2Valid.AllValid == true || P1Valid.AllValid == true)
                            {
                                //Reposition Point 1
                                if (P1Valid.AllValid == false)
                                {
                                    TmpPoint1 = RepositionDataPoint(GraphData[loop], TmpPoint1, P1Valid, Gain, Offset);
                                }

                                //Reposition Point 2
                                if (P2Valid.AllValid == false)
                                {
                                    TmpPoint2 = RepositionDataPoint(GraphData[loop], TmpPoint2, P2Valid, Gain, Offset);
                                }
                                // Data to pixels is (value - BottomLimit) * AxisScale, added to
                                // xOffset for X and subtracted from yOffset for Y. X limits
                                // 0..100, AxisScale 2.5 and xOffset 52 map X 40 to 52 + 100 = 152.
                                // The scale comes from the line's own axis, but the origin comes
                                // from the first axes.
                                if (yaxisright == false)
                                {
                                    TmpPoint1.X = xOffset + Convert.ToInt32((TmpPoint1.X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale);
                                    TmpPoint1.Y = yOffset - Convert.ToInt32((TmpPoint1.Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                    TmpPoint2.X = xOffset + Convert.ToInt32((TmpPoint2.X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale);
                                    TmpPoint2.Y = yOffset - Convert.ToInt32((TmpPoint2.Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                }
                                else
                                {
                                    // In the right layout, X is counted from pixel 0 minus the
                                    // inset, and Y from two pixels above the first X axis.
                                    TmpPoint1.X = Convert.ToInt32((TmpPoint1.X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale) - WidthOffset;
                                    TmpPoint1.Y = XAxes[0].Top - HeightOffset - Convert.ToInt32((TmpPoint1.Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                    TmpPoint2.X = Convert.ToInt32((TmpPoint2.X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale) - WidthOffset;
                                    TmpPoint2.Y = XAxes[0].Top - HeightOffset - Convert.ToInt32((TmpPoint2.Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                }
                                // Dots are drawn only at endpoints that were inside the limits,
                                // never at clipped ends. TmpInt is twice DotSize and serves as the
                                // radius, so DotSize 2 gives an 8 by 8 ellipse centred on the
                                // point. Interior points are drawn by both neighbouring segments
                                // at the same spot.
                                if (GraphData[loop].DotsVisible == true)
                                {
                                    TmpInt = (GraphData[loop].DotSize * 2);
                                    if (GraphData[loop].DotsFilled == true)
                                    {
                                        if (P1Valid.AllValid == true) BufferGraphics.FillEllipse(brush, new Rectangle(Convert.ToInt32(TmpPoint1.X) - TmpInt, Convert.ToInt32(TmpPoint1.Y) - TmpInt, TmpInt * 2, TmpInt * 2));
                                        if (P2Valid.AllValid == true) BufferGraphics.FillEllipse(brush, new Rectangle(Convert.ToInt32(TmpPoint2.X - TmpInt), Convert.ToInt32(TmpPoint2.Y - TmpInt), TmpInt * 2, TmpInt * 2));
                                    }
                                    else
                                    {
                                        if (P1Valid.AllValid == true) BufferGraphics.DrawEllipse(pen, new Rectangle(Convert.ToInt32(TmpPoint1.X) - TmpInt, Convert.ToInt32(TmpPoint1.Y) - TmpInt, TmpInt * 2, TmpInt * 2));
                                        if (P2Valid.AllValid == true) BufferGraphics.DrawEllipse(pen, new Rectangle(Convert.ToInt32(TmpPoint2.X - TmpInt), Convert.ToInt32(TmpPoint2.Y - TmpInt), TmpInt * 2, TmpInt * 2));
                                    }
                                }
                                if (GraphData[loop].LineVisible == true)
                                {
                                    pen.Width = (float)GraphData[loop].LineWidth;
                                    // Coordinates pass through Convert.ToInt16, so a pixel value
                                    // outside -32768..32767 throws OverflowException. The catch
                                    // below then abandons the whole pass.
                                    BufferGraphics.DrawLine(pen, (int)Convert.ToInt16(TmpPoint1.X), (int)Convert.ToInt16(TmpPoint1.Y), (int)Convert.ToInt16(TmpPoint2.X), (int)Convert.ToInt16(TmpPoint2.Y));
                                }

                            }
                        }
                        // A line with exactly one point has no segment, so that point is shown as
                        // a dot when dots are visible and it lies within the limits. A line with
                        // no points draws nothing.
                        if (GraphData[loop].LineData.Count == 1 && GraphData[loop].DotsVisible == true)
                        {
                            //If one point, we assume its a point
                            P1Valid = ValidateDataPoint(GraphData[loop].LineData[0], XAxes[GraphData[loop].XAxis].TopLimit, XAxes[GraphData[loop].XAxis].BottomLimit, YAxes[GraphData[loop].YAxis].TopLimit, YAxes[GraphData[loop].YAxis].BottomLimit);
                            if (P1Valid.AllValid == true)
                            {
                                if (yaxisright == false)
                                {
                                    TmpPoint1.X = xOffset + Convert.ToInt32((GraphData[loop].LineData[0].X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale);
                                    TmpPoint1.Y = yOffset - Convert.ToInt32((GraphData[loop].LineData[0].Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                    TmpInt = (GraphData[loop].DotSize * 2);
                                    if (GraphData[loop].DotsFilled == true)
                                    {
                                        BufferGraphics.FillEllipse(brush, new Rectangle(Convert.ToInt32(TmpPoint1.X) - TmpInt, Convert.ToInt32(TmpPoint1.Y) - TmpInt, TmpInt * 2, TmpInt * 2));
                                    }
                                    else
                                    {
                                        BufferGraphics.DrawEllipse(pen, new Rectangle(Convert.ToInt32(TmpPoint1.X) - TmpInt, Convert.ToInt32(TmpPoint1.Y) - TmpInt, TmpInt * 2, TmpInt * 2));
                                    }
                                }
                                else
                                {
                                    // The right-layout branch always fills a fixed 4 by 4 dot,
                                    // whatever DotSize and DotsFilled are, and measures Y up from
                                    // the bottom of the first Y axis.
                                    TmpPoint1.X = Convert.ToInt32((GraphData[loop].LineData[0].X - XAxes[GraphData[loop].XAxis].BottomLimit) * XAxes[GraphData[loop].XAxis].AxisScale);
                                    TmpPoint1.Y = YAxes[0].Bottom - Convert.ToInt32((GraphData[loop].LineData[0].Y - YAxes[GraphData[loop].YAxis].BottomLimit) * YAxes[GraphData[loop].YAxis].AxisScale);
                                    BufferGraphics.FillEllipse(brush, new Rectangle(Convert.ToInt32(TmpPoint1.X) - 2, Convert.ToInt32(TmpPoint1.Y) - 2, 4, 4));
                                }
                            }
                           
                        }
                    }
                }
                // Copies the finished buffer onto the target Graphics, which comes either from the
                // Paint event or from DrawGraph.
                e.Graphics.DrawImage(BufferImage, 0, 0);

            }
            catch
            {
                // Any exception while drawing is caught and its message discarded. The buffer is
                // not copied, so nothing from this pass reaches the screen.
            }
            finally
            {
                // The buffer's Graphics and bitmap are released on every path, including after a
                // caught exception.
                BufferGraphics.Dispose();
                BufferImage.Dispose();
                pen.Dispose();
                brush.Dispose();
            }
        }

        /// <summary>
        /// Moves an out-of-range endpoint onto the boundary along y = Gain·x + Offset. It first
        /// clamps X and recomputes Y from the line, then clamps Y and recomputes X from Y. Segment
        /// (0,0)-(50,200) with both axes 0..100 has Gain 4: the far point keeps X 50, gets Y 200,
        /// is clamped to Y 100, and X becomes 100/4 = 25.
        /// </summary>
        private Line.DataPoint RepositionDataPoint(Line ThisLine, Line.DataPoint ThisPoint, DataPointValid Validation, double Gain, double Offset)
        {
            //X Value Validation
            if (Validation.XLow == true)
            {
                //To Left of Frame
                ThisPoint.X = XAxes[ThisLine.XAxis].BottomLimit;
            }
            if (Validation.XHigh == true)
            {
                //To Right of Frame
                ThisPoint.X = XAxes[ThisLine.XAxis].TopLimit;
            }
            // A gain whose magnitude is 1e300 or more fails this test, including either infinity from a vertical
            // segment. NaN fails it too, because comparisons with NaN are false. Y is then set to
            // the top limit instead of being computed.
            if (Math.Abs(Gain) < Math.Pow(10, 300))
            {
                ThisPoint.Y = (Gain * ThisPoint.X) + Offset;
            }
            else
            {
                ThisPoint.Y = YAxes[ThisLine.YAxis].TopLimit;
            }


            //Y value Validation
            Validation = ValidateDataPoint(ThisPoint, XAxes[ThisLine.XAxis].TopLimit, XAxes[ThisLine.XAxis].BottomLimit, YAxes[ThisLine.YAxis].TopLimit, YAxes[ThisLine.YAxis].BottomLimit);
            // Only the Y flags of the fresh check matter here, since X was already clamped above.
            if (Validation.YLow == true)
            {
                //Below the Frame
                ThisPoint.Y = YAxes[ThisLine.YAxis].BottomLimit;
            }
            if (Validation.YHigh == true)
            {
                //Above the frame
                ThisPoint.Y = YAxes[ThisLine.YAxis].TopLimit;
            }
            // With zero gain (a horizontal segment) X cannot be recovered from Y, so the clamped X
            // stays; the same holds for huge gains. Segment (0,0)-(200,100) against X limits
            // 0..100 gives Gain 0.5: X is clamped to 100, Y = 50 lies within the limits, and X =
            // 50/0.5 = 100 again.
            if (Gain != 0 && Math.Abs(Gain) < Math.Pow(10, 300))
            {
                ThisPoint.X = (ThisPoint.Y - Offset) / Gain;
            }
            return ThisPoint;
        }

        /// <summary>
        /// Verifies the point does not fall outside the bounds of the graph
        /// </summary>
        /// <param name="ThisPoint">Line.DataPoint : Point to be validated</param>
        /// <returns>DataPointValid : If the point is valid or not</returns>
        private DataPointValid ValidateDataPoint(Line.DataPoint ThisPoint, double XTopLimit, double XBottomLimit, double YTopLimit, double YBottomLimit)
        {
            // Limits are inclusive, so a value equal to BottomLimit or TopLimit counts as inside.
            // AllValid is true only when all four flags are false; (100, -1) against 0..100 sets
            // only YLow. If a bottom limit is set above its top limit, every value trips a flag.
            DataPointValid ReturnStruct = new DataPointValid();
            if (ThisPoint.X < XBottomLimit)
            {
                ReturnStruct.XLow = true;
            }
            else
            {
                ReturnStruct.XLow = false;
            }
            if (ThisPoint.X > XTopLimit)
            {
                ReturnStruct.XHigh = true;
            }
            else
            {
                ReturnStruct.XHigh = false;
            }
            if (ThisPoint.Y < YBottomLimit)
            {
                ReturnStruct.YLow = true;
            }
            else
            {
                ReturnStruct.YLow = false;
            }
            if (ThisPoint.Y > YTopLimit)
            {
                ReturnStruct.YHigh = true;
            }
            else
            {
                ReturnStruct.YHigh = false;
            }
            if ((ReturnStruct.XLow == false) && (ReturnStruct.XHigh == false) && (ReturnStruct.YHigh == false) && (ReturnStruct.YLow == false))
            {
                ReturnStruct.AllValid = true;
            }
            else
            {
                ReturnStruct.AllValid = false;
            }
            return ReturnStruct;
        }

        /// <summary>
        /// Resizes the graph and or legend
        /// </summary>
        private void Graph_Resize(object sender, EventArgs e)
        {
            //Resize X and Y Axes
            foreach (Axis Axis in XAxes)
            {
                // X axes get the width left after the first Y axis, the first line's legend box,
                // the legend stroke and the padding. Width 400, YAxes[0].Right 50, legend box 80
                // and stroke 15 give 250.
                Axis.Width = this.Width - YAxes[0].Right - GraphData[0].LegendBox.Width - legendlinelength - GraphicsSpace;
            }
            foreach (Axis Axis in YAxes)
            {
                // These heights use the X axis top from before the resize. RepositionAxis(X) below
                // overwrites them, setting every Y axis height to the new XAxes[0].Top.
                Axis.Height = this.Height - XAxes[0].Top;
            }

            // The X pass sets the axis tops and the Y heights. The Y pass then sets the Y
            // positions and the X axes' left edge and width, so the final X widths come from it.
            // The legend is restacked last against the new control width.
            RepositionAxis(Axis.AxisType.X);
            RepositionAxis(Axis.AxisType.Y);
            RepositionLegend();
        }

        /// <summary>
        /// Repositions the legend checkboxs
        /// </summary>
        internal void RepositionLegend()
        {
            // All visible CheckBox children are aligned on one left edge set by the widest of
            // them, with room for the padding and sample stroke. They are then stacked top-down in
            // Controls order. Width 400, widest checkbox 80 and stroke 15 give a left edge of 300;
            // 17-pixel checkboxes get tops 5, 22 and 39.
            int loop = 0;
            int leftedge = this.Width;

            //Find leftmost Control
            if (GraphData != null)
            {
                foreach (Control TmpControl in this.Controls)
                {
                    // The exact-type test counts only plain CheckBox children, so a subclass is
                    // neither counted nor moved. Hidden checkboxes take no slot, so later ones
                    // move up.
                    if (TmpControl.GetType() == typeof(CheckBox))
                    {
                        if (TmpControl.Visible)
                        {
                            if (leftedge > (this.Width - TmpControl.Width - GraphicsSpace - legendlinelength))
                            {
                                leftedge = this.Width - TmpControl.Width - GraphicsSpace - legendlinelength;
                            }
                        }
                    }
                }
            }

            //Reposition legend item checkbox to stack on the right
            if (GraphData != null)
            {
                foreach (Control TmpControl in this.Controls)
                {
                    if (TmpControl.GetType() == typeof(CheckBox))
                    {
                        if (TmpControl.Visible)
                        {
                            TmpControl.Location = new Point(leftedge, TmpControl.Height * loop + GraphicsSpace);
                            loop++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repositions the Axes of the Graph
        /// </summary>
        /// <param name="Direction">X- or Y-Axis</param>
        /// <remarks>Used after adding or removing an X or Y axis</remarks>
        internal void RepositionAxis(Axis.AxisType Direction)
        {
            // Restacks every axis of one direction in list order, then adjusts the axes of the
            // other direction to match, and ends with Refresh.
            int loop = 0;
            int height = 0;
            int width = 0;


            switch (Direction)
            {
                case Axis.AxisType.X:

                    // X axes stack downward from the first one, so its top is the control height
                    // minus the sum of all X axis heights. Two 40-pixel axes in a 300-pixel
                    // control put XAxes[0] at 220 and XAxes[1] at 260.
                    for (loop = 0; loop < XAxes.Count; loop++ )
                    {
                        height = height + XAxes[loop].Height;
                    }

                    if (yaxisright == false)
                    {
                        XAxes[0].Location = new Point(XAxes[0].Left, this.Height - height);
                    }
                    else
                    {
                        XAxes[0].Location = new Point(0, this.Height - height);
                        // In the right layout the X axes start at 0 and end where the first Y axis
                        // begins.
                        XAxes[0].Width = YAxes[0].Left;
                    }
                    
                    this.Name = this.Name;  //Arb. Function to force control to resize

                    for (loop = 1; loop < XAxes.Count; loop++)
                    {
                        // Each further X axis sits directly under the previous one, with the first
                        // axis's left edge and width.
                        XAxes[loop].Location = new Point(XAxes[0].Left, XAxes[loop - 1].Bottom);
                        XAxes[loop].Width = XAxes[0].Width;
                    }

                    foreach (Axis XAxis in YAxes)
                    {
                        // Every Y axis ends where the X stack starts.
                        XAxis.Height = XAxes[0].Top;
                    }

                    break;
                case Axis.AxisType.Y:
                    
                    // In the left layout the first Y axis is innermost, next to the plot, and the
                    // others extend outward to the left. Its Left is the total width minus its
                    // own, so widths 50 and 60 put YAxes[0] at 60..110 and YAxes[1] at 0..60.
                    for (loop = 0; loop < YAxes.Count; loop++ )
                    {
                        width = width + YAxes[loop].Width;
                    }
                    if (yaxisright == false)
                    {
                        YAxes[0].Left = width - YAxes[0].Width;
                    }
                    else
                    {
                        // In the right layout the whole Y stack sits left of the legend column,
                        // with the first axis nearest the plot and the rest to its right.
                        YAxes[0].Left = this.Width - GraphData[0].LegendBox.Width - legendlinelength - width - GraphicsSpace;
                    }
                    
                    for (loop = 1; loop < YAxes.Count; loop++)
                    {
                        if (yaxisright == false)
                        {
                            YAxes[loop].Left = YAxes[loop - 1].Left - YAxes[loop].Width;
                            // Only the left layout copies the first axis's height here; in both
                            // layouts the X pass sets all Y heights to XAxes[0].Top.
                            YAxes[loop].Height = YAxes[0].Height;
                        }
                        else
                        {
                            YAxes[loop].Left = YAxes[loop - 1].Right;
                        }

                    }

                    foreach (Axis YAxis in XAxes)
                    {
                        
                        // In the left layout the X axes are fitted between the Y stack and the
                        // legend, where the literal 5 equals GraphicsSpace. In the right layout
                        // they run from 0 up to the first Y axis.
                        if (yaxisright == false)
                        {
                            YAxis.Left = YAxes[0].Right;
                            YAxis.Width = this.Width - YAxes[0].Right - GraphData[0].LegendBox.Width - legendlinelength - 5;
                        }
                        else
                        {
                            YAxis.Left = 0;
                            YAxis.Width = YAxes[0].Left;

                        }

                    }
                    break;
            }

            // Repaints with the new positions after either pass.
            this.Refresh();
        }

        /// <summary>
        /// Mouse down event to add a data point to the selected line
        /// </summary>
        private void Graph_MouseDown(object sender, MouseEventArgs e)
        {
            // Converts the click into data values on the axes of the line chosen by
            // ClickAddPointLine. Y is flipped so that it counts up from the bottom of the control.
            if (clickaddpointenabled)
            {
                double XReal;
                double YReal;
                double Xtol; double Ytol;
                int loop;
                int X = e.X;
                int Y = this.Height - e.Y;
                MouseButtons MouseBtn = MouseButtons.None;
                MouseBtn = e.Button;
                Line mline = GraphData[clickaddpointline];
                Axis mxaxis = new Axis();
                Line.DataPoint newpoint = new Line.DataPoint();

                mxaxis = XAxes[mline.XAxis];
                // Pixels are offset by the plot origin (the first Y axis right edge in the left
                // layout, 0 in the right layout; for Y the height of the X axis stack), then
                // scaled by axis range over axis length. X limits 0..100, axis width 400,
                // YAxes[0].Right 50 and e.X 250 give 100×200/400 = 50. Y limits 0..10, height 200,
                // an X stack 40 high, control height 250 and e.Y 110 give 10×100/200 = 5.
                XReal = mxaxis.BottomLimit + ((mxaxis.TopLimit - mxaxis.BottomLimit) * (X - (yaxisright ? 0 : YAxes[0].Right)) / (mxaxis.Width));
                mxaxis = YAxes[mline.YAxis];
                YReal = mxaxis.BottomLimit + ((mxaxis.TopLimit - mxaxis.BottomLimit) * (Y - (this.Height - XAxes[0].Top)) / (mxaxis.Height));


                // A left click appends the point at the end of LineData. The next segment is drawn
                // from the previous last point to it, whatever its X value.
                if (MouseBtn == MouseButtons.Left)
                {
                    //Add Point
                    newpoint.X = XReal;
                    newpoint.Y = YReal;
                    mline.LineData.Add(newpoint);
                }
                // A right click removes points within 1 percent of each axis range of the click,
                // in both X and Y. Limits 0..100 give a tolerance of 1, so (50.5, 49.2) is removed
                // by a click at (50, 50).
                if (MouseBtn == MouseButtons.Right)
                {
                    //Subtract point
                    mxaxis = XAxes[mline.XAxis];
                    Xtol = (mxaxis.TopLimit - mxaxis.BottomLimit) / 100;
                    mxaxis = YAxes[mline.YAxis];
                    Ytol = (mxaxis.TopLimit - mxaxis.BottomLimit) / 100;
                    for (loop = 0; loop < mline.LineData.Count; loop++)
                    {
                        newpoint = mline.LineData[loop];
                        if (Math.Abs(newpoint.X - XReal) < Xtol && Math.Abs(newpoint.Y - YReal) < Ytol)
                        {
                            mline.LineData.Remove(newpoint);
                            loop--;
                        }
                    }
                }
                // Redraws at once. Buttons other than left and right also redraw, without changing
                // any data.
                DrawGraph();
            }
        }//End Graph_MouseDown

    }
}
