/*
 * Title bar at the top of a page. It paints Text on the left in the control's Font, ForeColor and
 * BackColor and, while ShowPageTrack is set and PageCount is above 1, a row of PageCount dots on
 * the right with the dot for PageNumber filled. Setting Text, PageCount, PageNumber or
 * ShowPageTrack repaints it; Font and colour changes repaint through the base control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HydroView_IV
{
    public class ucTitleBar : UserControl
    {
        private int pagecount = 1;
        private int pagenumber = 1;
        private bool showpagetrack = true;

        public ucTitleBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public int PageCount
        {
            get { return pagecount; }
            set { pagecount = value; Invalidate(); }
        }

        /// <summary>
        /// Page to mark, from 1 to PageCount; a number outside that range marks no dot.
        /// </summary>
        public int PageNumber
        {
            get { return pagenumber; }
            set { pagenumber = value; Invalidate(); }
        }

        public bool ShowPageTrack
        {
            get { return showpagetrack; }
            set { showpagetrack = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            const int dot = 8, step = 12;
            int trackwidth = (showpagetrack && pagecount > 1) ? pagecount * step : 0;

            using (Brush fore = new SolidBrush(ForeColor))
            using (Pen outline = new Pen(ForeColor))
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(Text, Font, fore, new RectangleF(0, 0, Width - trackwidth, Height), sf);

                // Dots sit right-aligned and centred vertically, the current page's one filled.
                for (int n = 1; n <= pagecount && trackwidth > 0; n++)
                {
                    Rectangle r = new Rectangle(Width - trackwidth + (n - 1) * step + (step - dot) / 2, (Height - dot) / 2, dot, dot);
                    if (n == pagenumber) g.FillEllipse(fore, r);
                    else g.DrawEllipse(outline, r);
                }
            }
        }
    }
}
