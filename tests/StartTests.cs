/*
 * Checks what the first start leaves behind, that every label on every page draws visible text,
 * and that the overview's graph tile paints its line on the screen. The label test redraws a copy
 * of each label onto a bitmap and looks for dark pixels, and the graph test copies the screen
 * under the tile and looks for its line colour. The graph test changes shared overview settings
 * and puts them back in a finally block so the other tests see the layout they expect.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HydroView_IV.Classes;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly App app;
        public StartTests(App app) { this.app = app; }

        [Fact]
        public void FirstStartCreatesTheSettingsAndShowsTheOverview()
        {
            Assert.True(File.Exists(App.Database));
            Assert.Equal(App.SerialNumber, ClassGlobal.SerialNumber);
            Assert.Equal(App.SerialNumber, ClassDatabase.SerialNumber);
            // The overview must be up with the splash screen's message hidden once start-up is
            // done.
            Assert.True(app.OnUi(() => ClassGlobal.Overview.Visible && !ClassGlobal.Splash.lblMessage.Visible));
        }

        static IEnumerable<Label> Labels(Control parent)
        {
            // Walks the whole control tree depth first, so labels inside panels and group boxes
            // are found too.
            return parent.Controls.Cast<Control>().SelectMany(c => (c is Label ? new[] { (Label)c } : new Label[0]).Concat(Labels(c)));
        }

        // Drawn as the label is, with its first line of text (or a sample while it has none):
        // Mono leaves out a line that the label is not tall enough to hold whole.
        static bool Draws(Label l)
        {
            string line = l.Text.Split('\n')[0].Trim();
            // A blank label is drawn with a sample instead, so a label too short for any line is
            // still caught.
            Label copy = new Label { Font = l.Font, Size = l.Size, BorderStyle = l.BorderStyle, Padding = l.Padding, TextAlign = l.TextAlign, Text = line == "" ? "Xg" : line, BackColor = Color.White, ForeColor = Color.Black };
            using (Bitmap b = new Bitmap(l.Width, l.Height))
            {
                // Black on white, any pixel darker than 0.4 brightness counts as drawn text.
                copy.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++)
                        if (b.GetPixel(x, y).GetBrightness() < 0.4) return true;
            }
            return false;
        }

        [Fact]
        public void EveryLabelOnEveryPageShowsItsText()
        {
            // Every set public static Form field of ClassGlobal is searched; zero-sized labels are
            // skipped, and failures are named as field and label for the message.
            List<string> blank = app.OnUi(() => typeof(ClassGlobal).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => typeof(Form).IsAssignableFrom(f.FieldType) && f.GetValue(null) != null)
                .SelectMany(f => Labels((Control)f.GetValue(null)).Where(l => l.Width > 0 && l.Height > 0 && !Draws(l)).Select(l => f.Name + "." + l.Name)).ToList());
            Assert.Empty(blank);
        }

        [Fact]
        public void OverviewGraphTileDrawsItsLineWithFourTiles()
        {
            // Four tiles, the first a 1 min graph of its reading, as the display wizard sets them.
            int views = ClassGlobal.MainViewCount, length = ClassGlobal.GraphLength[0];
            // The current count, style and length are saved so the finally block can restore them
            // even if the wait fails.
            ClassGlobal.DisplayStyle style = ClassGlobal.MainViewStyle[0];
            app.OnUi(() =>
            {
                ClassGlobal.MainViewCount = 4;
                ClassGlobal.MainViewStyle[0] = ClassGlobal.DisplayStyle.Graph;
                ClassGlobal.GraphLength[0] = 60;
                // The overview is rebuilt for the new settings, as the display wizard does.
                ClassGlobal.Overview.SetupControls();
            });
            try
            {
                // The line's pixels, as they are on the screen.
                Assert.True(App.WaitFor(() => app.OnUi(() =>
                {
                    Control graph = App.Find(ClassGlobal.Overview, "grMainDisplay");
                    Rectangle r = graph.Parent.RectangleToScreen(graph.Bounds);
                    using (Bitmap b = new Bitmap(r.Width, r.Height))
                    {
                        // Pixels are copied from the screen itself, so the overview must be shown
                        // and uncovered for the line to be found.
                        using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                        for (int x = 0; x < b.Width; x++)
                            for (int y = 0; y < b.Height; y++)
                                if (b.GetPixel(x, y).ToArgb() == Color.DarkBlue.ToArgb()) return true;
                    }
                    return false;
                }), 20000), "no line on the screen");
            }
            finally
            {
                app.OnUi(() =>
                {
                    ClassGlobal.MainViewCount = views;
                    ClassGlobal.MainViewStyle[0] = style;
                    ClassGlobal.GraphLength[0] = length;
                    ClassGlobal.Overview.SetupControls();
                });
            }
        }
    }
}
