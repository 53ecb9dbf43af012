/*
 * Holds one plotted series for a Graph: its drawing style, its measured points, a legend tick box,
 * and the results of three curve fits. The constructor creates the tick box and, when given an
 * owning graph, adds it to the graph's controls and asks the graph to lay out the legend again;
 * renaming the line does the same. CalculateBestFit and CalculateBestQuadraticFit share one set of
 * result fields and write fitted values back into every stored point, so the BestFit properties
 * and bfY reflect whichever of the two ran last. CalculateBRIXFit fills its own separate fields
 * and leaves the points untouched. No fit runs by itself, so callers must call one again after
 * changing LineData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphControl
{
    public class Line
    {
        /// <summary>
        /// Describes how a line will be rendered
        /// </summary>
        private DashStyle linestyle;
        /// <summary>
        /// Color of line and dots
        /// </summary>
        private Color linecolor;
        /// <summary>
        /// How large is the line in pixels
        /// </summary>
        private int linewidth;
        /// <summary>
        /// The diameter of the datapoint circles
        /// </summary>
        private int dotsize;
        /// <summary>
        /// Describes if a point should draw a filled circle or a ring
        /// </summary>
        private bool dotsfilled;
        /// <summary>
        /// A human-readable name for the line, linked to a checkbox in the legend
        /// </summary>
        private string name;
        /// <summary>
        /// Describes whether the data line should be drawn or not
        /// </summary>
        private bool linevisible;
        /// <summary>
        /// Describes whether the data points should be drawn or not
        /// </summary>
        private bool dotsvisible;

        private int xaxis, yaxis;

        /// <summary>
        /// A structure for storing x,y data pairs
        /// </summary>
        public struct DataPoint
        {
            /// <summary>
            /// Measured coordinates, filled in by whoever adds points to LineData.
            /// </summary>
            public double X,Y;
            /// <summary>
            /// bfY is the fitted value at X and bfErr is the residual divided by bfY; both are
            /// written only by the two polynomial fits, and bfErr becomes infinite or NaN wherever
            /// the fitted value is zero.
            /// </summary>
            public double bfY,bfErr;
        }
        /// <summary>
        /// A list of all points on the given line
        /// </summary>
        private List<DataPoint> lineData = new List<DataPoint>();

        /// <summary>
        /// Creates a new line with default style attributes and joins it to the given graph object
        /// </summary>
        /// <param name="sender">The graph object to join the line to</param>
        public Line(Graph sender)
        {
            // A new font is made for each line's legend box; the width formulas below estimate 8
            // pixels for each character of this font.
            Font LegendFont = new Font("Courier New", 8, FontStyle.Regular);

            linestyle = DashStyle.Solid;
            linecolor = Color.Red;
            linewidth = 1;
            dotsize = 1;
            dotsfilled = true;
            name = "Line";
            linevisible = true;
            dotsvisible = true;
            xaxis = 0;
            yaxis = 0;
            lineData = new List<DataPoint>();

            legendBox = new CheckBox();
            legendBox.Text = name;
            legendBox.Font = LegendFont;
            legendBox.Visible = true;
            legendBox.Checked = true;
            legendBox.Height = 18;
            // With the default name "Line" this gives 17 + 4 * 8 = 49 pixels.
            legendBox.Width = 17 + name.Length * 8;

            Owner = sender;
            
            // Without an owner the box exists but is added to no form and has no click handler, so
            // the legend never shows it.
            if (Owner != null)
            {
                sender.Controls.Add(legendBox);
                legendBox.Refresh();
                legendBox.Click += new EventHandler(legendBox_Click);
                // Runs after the box is added so the new box is included in the layout.
                Owner.RepositionLegend();
            }
        }

        /// <summary>
        /// Clicking the tick box only asks the owning graph to repaint; nothing here reads Checked.
        /// </summary>
        private void legendBox_Click(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                
                Owner.Refresh();
            }
        }


        [DefaultValue(DashStyle.Solid)]
        public DashStyle LineStyle
        {
            get { return linestyle; }
            set { linestyle = value; }
        }

        public Color LineColor
        {
            get { return linecolor; }
            set { linecolor = value; }
        }

        [DefaultValue(1)]
        public int LineWidth
        {
            get 
            {
                return linewidth; 
            }
            set 
            {
                // Only widths 1 to 5 are accepted; any other value is ignored and the old width
                // stays.
                if (value > 0 && value < 6)
                {
                    linewidth = value; 
                } 
            }
        }

        [DefaultValue(1)]
        public int DotSize
        {
            get { return dotsize; }
            set 
            {
                // Zero or negative sizes are ignored.
                if (value > 0)
                {
                    dotsize = value; 
                } 
            }
        }

        [DefaultValue(true)]
        public bool DotsFilled
        {
            get { return dotsfilled; }
            set { dotsfilled = value; }
        }

        [DefaultValue(true)]
        public bool LineVisible
        {
            get { return linevisible; }
            set { linevisible = value; }
        }

        [DefaultValue(true)]
        public bool DotsVisible
        {
            get { return dotsvisible; }
            set { dotsvisible = value; }
        }

        public List<DataPoint> LineData
        {
            // Returns the live list, not a copy, so points added through it are seen by the fits;
            // because DataPoint is a struct, changing an element needs a read, modify and write
            // back through the indexer.
            get { return lineData; }
        }
        [DefaultValue(0)]
        public int XAxis
        {
            get { return xaxis; }
            set { xaxis = value; }
        }
        [DefaultValue(0)]
        public int YAxis
        {
            get { return yaxis; }
            set { yaxis = value; }
        }
        /// <summary>
        /// Changes the name of the line, calls the owning graph to move all legend checkboxes around until they are orderely
        /// </summary>
        [DefaultValue("Line")]
        public string Name
        {
            get
            {
                return name;
            }
            set 
            {
                name = value;
                legendBox.Text = name;
                // This width formula matches the constructor's, so "Line" is 49 pixels wide
                // after a rename as at creation.
                legendBox.Width = 17 + name.Length * 8;
                legendBox.Refresh();


                if (Owner != null)
                {
                    Owner.RepositionLegend(); 
                }
            }

        }

        /// <summary>
        /// Accesses the legend checkbox for this line, when this is changed, that is, when the checkbox is changed, this triggers the
        /// reformatting of the legend checkboxes.
        /// </summary>
        public CheckBox LegendBox
        {
            get { return legendBox; }
            set 
            {
                legendBox = value;

                if (Owner != null)
                {
                    Owner.RepositionLegend();
                }
            }
        }
        public double BestFitSlope
        {
            get
            {
                // Coefficient of x from the last polynomial fit.
                return bestfitslope;
            }
        }
        public double BestFitOffset
        {
            get
            {
                return bestfitoffset;
            }
        }
        public double BestFitSquare
        {
            get
            {
                // Coefficient of x squared from the quadratic fit; CalculateBestFit sets it to 0.
                return bestfitsquare;
            }
        }
        public double BestFitError
        {
            get
            {
                // Holds 1 minus the residual sum of squares over the total sum of squares about
                // the mean, so 1 is a perfect fit.
                return bestfiterror;
            }
        }
        public double BrixA
        {
            get
            {
                // BrixA to BrixD are the coefficients a, b, c and d of y = a - b * exp(c * x) /
                // 100000 + d * x * x / 1000 after the search.
                return brixa;
            }
        }
        public double BrixB
        {
            get
            {
                return brixb;
            }
        }
        public double BrixC
        {
            get
            {
                return brixc;
            }
        }
        public double BrixD
        {
            get
            {
                return brixd;
            }
        }
        public double BrixError
        {
            get
            {
                // The smallest mean squared error the search found.
                return brixerror;
            }
        }

        private CheckBox legendBox;

        private Graph Owner;

        private double bestfitsquare;
        private double bestfitslope;
        private double bestfitoffset;
        private double bestfiterror;


        private double brixa;
        private double brixb;
        private double brixc;
        private double brixd;
        private double brixerror;




        /// <summary>
        /// Fits the four-parameter curve by a bounded coordinate search: it nudges one parameter at
        /// a time, keeps going while the mean squared error falls, and otherwise turns back or
        /// moves on to the next parameter.
        /// </summary>
        public void CalculateBRIXFit()
        {
            int a = 0;
            int b;
            int c;
            int d;
            int e;
            double f;
            double g;
            double h;
            double i;

            double[] CurrentGuess = new double[4];
            double[] ParameterValue = new double[4];
            double[] MinParameter = new double[4];
            double[] MaxParameter = new double[4];
            double[] StepSize = new double[4];
            double[] BestParameter = new double[4];

            // With fewer than three points nothing is computed and the previous Brix values stay.
            if (lineData.Count > 2)
            {


                CurrentGuess[0] = 101; // starting point for a
                CurrentGuess[1] = 0.15; // starting point for b
                CurrentGuess[2] = 0.17; // starting point for c
                CurrentGuess[3] = -2.5; // starting point for d
                ParameterValue[0] = 101; //current best for a
                ParameterValue[1] = 0.1F; // best for b
                ParameterValue[2] = 0.17; // best for c
                ParameterValue[3] = -2.5; //best for d
                MinParameter[0] = 97; //Minimum allowable value for a
                MinParameter[1] = 0.1; // Minimum allowed value for b
                MinParameter[2] = 0.1;//Minimum allowed value for c
                MinParameter[3] = -10; //Minim allowed value for d
                MaxParameter[0] = 105;//Maxim allowed value for a
                MaxParameter[1] = 10;// Max allowed value for b
                MaxParameter[2] = 0.5;// Ma allowed value for c
                MaxParameter[3] = 0;// Max allowed value for d


                for (b = 0; b < 4; b++)//Stepsize is calculated for each variable
                {
                    // Each step is taken from its own parameter's range, so a starts at (105 -
                    // 97) / 10000 = 0.0008.
                    StepSize[b] = (MaxParameter[b] - MinParameter[b]) / 10000;

                }


                // c is the step direction (+1 or -1), d the direction of travel through the
                // parameter indices, e the parameter being varied, f the lowest error so far and g
                // the current error.
                c = 1;
                d = 1;
                e = 0;
                f = 9999999;
                g = 9999999;
                // a counts how often e runs past either end of the parameter list, so the search
                // stops after 100 such turns.
                while (a < 100)
                {
                    CurrentGuess[e] = CurrentGuess[e] + (c * StepSize[e]);


                    // A step that is clamped to a bound leaves the error unchanged, and an
                    // unchanged error counts as no improvement below, so the direction flips.
                    if (CurrentGuess[e] < MinParameter[e])//chack to see if we have gone out of bounds and set it to the min/max if necessary.
                    {
                        CurrentGuess[e] = MinParameter[e];
                    }
                    if (CurrentGuess[e] > MaxParameter[e])
                    {
                        CurrentGuess[e] = MaxParameter[e];
                    }



                    // h keeps the previous step's error; the first step compares against 9999999,
                    // so it almost always counts as an improvement.
                    h = g;
                    g = 0;
                 
                      double xdata = 0;
            double ydata = 0;
                   foreach (DataPoint dp in lineData)
                   {
                       xdata = dp.X;
                       ydata = dp.Y;
                       
                       
                        // Evaluates the model at this point with the current guesses; the
                        // divisions by 100000 and 1000 are part of the model that BrixA to BrixD
                        // describe.
                        i = CurrentGuess[0] - CurrentGuess[1] * Math.Exp(CurrentGuess[2] * xdata) / 100000 + CurrentGuess[3] * xdata * xdata / 1000;
                        g = g + Math.Pow((ydata - i), 2);
                    }
                    g = g / lineData.Count;

                    // Improvement is judged against the previous step, not against the best so
                    // far; only a new overall minimum is copied into BestParameter.
                    if (g < h)//if the error has decreased, then this is good
                    {
                        if (g < f)
                        {
                            f = g;
                            BestParameter[0] = CurrentGuess[0];
                            BestParameter[1] = CurrentGuess[1];
                            BestParameter[2] = CurrentGuess[2];
                            BestParameter[3] = CurrentGuess[3];
                        }

                    }
                    else
                    {
                        // Starting from +1, the first failure turns to -1; a second failure makes
                        // c positive again, which means both directions were tried for this
                        // parameter.
                        c *= -1; //if the error has not decrillsed, then step the other way

                        if (c > 0)//if we stepped back againg, then we need to move on to the next parameter
                        {
                            ParameterValue[e] = BestParameter[e];
                            // The limit is this parameter's range / 10000, the same as its
                            // starting step; a larger step shrinks by a factor of 0.8 at a
                            // time.
                            if (StepSize[e] > (MaxParameter[e] - MinParameter[e]) / 10000 * 1) //also, contract the step size further
                            {
                                StepSize[e] *= 0.8F;
                            }
                            e += d;
                        }
                        // Running past either end reverses d and puts e back on the end parameter,
                        // so the sweep goes 0 to 3, then 3 to 0, and so on.
                        if (e >= 4 || e < 0)
                        {
                            a += 1;
                            d *= -1;
                            if (e >= 4)
                            {
                                e = 3;
                            }
                            if (e < 0)
                            {
                                e = 0;
                            }
                        }

                        // Restarts the parameter now being varied from its stored best value.
                        CurrentGuess[e] = ParameterValue[e];
                    }
                }
                // Stores the BestParameter set that gave f.
                brixa = BestParameter[0];
                brixb = BestParameter[1];
                brixc = BestParameter[2];
                brixd = BestParameter[3];
                brixerror = f;
                
            }
        }


        /// <summary>
        /// Calculates the "best fit" line, that is, the straight line which passes closest to all the measured data points.
        /// This uses the classic method of summing ((x-avg_x)*(y-avg_y)) and dividing by sum((x-avg_x)^2)
        /// The y-intercept is calculated using y=mx+b to find the y-offset of the graph.  Then it calculates y-val at each
        /// point and stores it for display.
        /// </summary>
        public void CalculateBestFit()
        {
            // Least-squares straight line: biga is the sum of x, bigb the sum of y, bigc the sum
            // of x squared and bigd the sum of x * y.
            double biga = 0;
            double bigb = 0;
            double bigc = 0;
            double bigd = 0;
            double ya = 0;
            double finalbigd = 0;
            double bigdavg = 0;
            foreach (DataPoint dp in lineData)
            {
                biga += dp.X;
                bigb += dp.Y;
                bigc += (dp.X * dp.X);
                bigd += dp.X * dp.Y;
            }
            // The test value is n times the variance of x, so it is zero when all x are equal;
            // with an empty list it is 0 / 0 = NaN, the comparison is false, and the else branch
            // runs.
            if (Math.Abs(bigc - (biga * biga / lineData.Count)) > 0)
            {
                // Example: points (0,1), (1,3), (2,5) give sums 3, 9, 5, 13 and n = 3, so slope =
                // (13 - 9) / (5 - 3) = 2 and offset = (9 - 2 * 3) / 3 = 1.
                bestfitslope = (bigd - (bigb * biga / lineData.Count)) / (bigc - (biga * biga / lineData.Count));
                bestfitoffset = (bigb - bestfitslope * biga) / lineData.Count;
                bestfitsquare = 0;
                // Mean of y, used for the total sum of squares; in the else branch it stays 0, so
                // that sum becomes the sum of y squared.
                ya = (bigb) / lineData.Count;
            }
            else
            {
                bestfitslope = 0;
                bestfitoffset = 0;
                bestfitsquare = 0;
            }
            int index = 0;
            DataPoint t;
            while (index < lineData.Count)
            {

                // The element is a struct copy, so it is changed and then written back at the same
                // index.
                t = lineData[index];
                t.bfY = bestfitoffset + bestfitslope * t.X;
                t.bfErr = (t.Y - t.bfY) / t.bfY;

                finalbigd += (t.Y - t.bfY) * (t.Y - t.bfY);
                bigdavg += (t.Y - ya) * (t.Y - ya);
                lineData[index] = t;

                index++;
            }
            try
            {
                // The goodness-of-fit measure; with the example above every residual is 0 and the
                // result is 1.
                bestfiterror = bigdavg != 0 ? 1 - (finalbigd / bigdavg) : 0;
            }
            catch
            {
                bestfiterror = 0;
            }

        }

        public void CalculateBestQuadraticFit()
        {
            double biga = 0;
            double bigb = 0;
            double bigc = 0;
            double bigd = 0;
            double bige = 0;


            double bigf = 0;
            double bigg = 0;
            double bigh = 0;
            double ya;

            if (lineData.Count > 0)
            {

                foreach (DataPoint dp in lineData)
                {
                    // Sums for the quadratic normal equations: biga to bigd are the sums of x^4,
                    // x^3, x^2 and x, bige counts the points, and bigf, bigg and bigh are the sums
                    // of x^2*y, x*y and y.
                    biga += Math.Pow(dp.X, 4);
                    bigb += Math.Pow(dp.X, 3);
                    bigc += Math.Pow(dp.X, 2);
                    bigd += dp.X;
                    bige += 1;
                    bigf += Math.Pow(dp.X, 2) * dp.Y;
                    bigg += dp.X * dp.Y;
                    bigh += dp.Y;
                }
                ya = (bigh) / bige;
                // Solves the three normal equations by determinants, which needs only the
                // system's own determinant to be nonzero.
                double det = biga * (bigc * bige - bigd * bigd) - bigb * (bigb * bige - bigd * bigc) + bigc * (bigb * bigd - bigc * bigc);
                bestfitoffset = (biga * (bigc * bigh - bigg * bigd) - bigb * (bigb * bigh - bigg * bigc) + bigf * (bigb * bigd - bigc * bigc)) / det;
                // The coefficient of x, from the same determinants.
                bestfitslope = (biga * (bigg * bige - bigd * bigh) - bigf * (bigb * bige - bigd * bigc) + bigc * (bigb * bigh - bigg * bigc)) / det;
                // Example: y = x squared at x = 1, 2, 3 gives offset 0, slope 0 and square 1.
                bestfitsquare = bigf / biga - bigb / biga * bestfitslope - bigc / biga * bestfitoffset;

                int index = 0;
                DataPoint t;
                double finalbigd=0;
                double bigdavg=0;
                while (index < lineData.Count)
                {

                    t = lineData[index];
                    // Fitted value of the parabola, with the same relative residual and sums of
                    // squares as in the straight-line fit.
                    t.bfY = bestfitoffset + bestfitslope * t.X + bestfitsquare * t.X * t.X;
                    t.bfErr = (t.Y - t.bfY) / t.bfY;

                    finalbigd += (t.Y - t.bfY) * (t.Y - t.bfY);
                    bigdavg += (t.Y - ya) * (t.Y - ya);
                    lineData[index] = t;

                    index++;
                }
                try
                {
                    bestfiterror = 1 - (finalbigd / bigdavg);
                }
                catch
                {
                    bestfiterror = 0;
                }

            }
            else
            {
                bestfiterror = 0;
                bestfitoffset = 0;
                bestfitslope = 0;
                bestfitsquare = 0;
            }
        }




        public void Line_MouseClick(object sender, MouseEventArgs e)
        {

        }

    }
}
