/*
 * Drives three custom controls directly through subclasses that expose their protected input
 * handlers, and checks what they raise: a selection box reports a change only when its index
 * really changes, a check box flips its tick before Click handlers run, and a held button repeats
 * its press at RepeatActionSpeed until it is released.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace Tests
{
    public class CustomControlsTests
    {
        /// <summary>
        /// Calls the protected OnClick, so a tap needs no real input.
        /// </summary>
        class TappedCheckBox : FancyCheckBox
        {
            public void Tap() { OnClick(EventArgs.Empty); }
        }

        class HeldButton : FancyButton
        {
            /// <summary>
            /// Both events use the left button at 5,5, as one finger held down and then lifted.
            /// </summary>
            public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
            public void Release() { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
        }

        [Fact]
        public void ChangedChoiceIsRaisedOnceAndSameChoiceNotAtAll()
        {
            SelectionBox box = new SelectionBox();
            box.Items.Add("1 min");
            box.Items.Add("5 min");
            int raised = 0;
            box.SelectedIndexChanged += delegate { raised++; };
            box.SelectedIndex = 1;
            box.SelectedIndex = 1;
            Assert.Equal(1, raised);
            Assert.Equal("5 min", box.Text);
        }

        [Fact]
        public void TapTogglesTickBeforeClick()
        {
            TappedCheckBox box = new TappedCheckBox();
            int changes = 0;
            bool seenByClick = false;
            box.CheckChanged += delegate { changes++; };
            // Click reads Checked, so seenByClick is true only if the tick had already flipped.
            box.Click += delegate { seenByClick = box.Checked; };
            box.Tap();
            Assert.True(seenByClick);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void HeldButtonRepeatsItsPress()
        {
            HeldButton button = new HeldButton { HoldDownRepeatAction = true, RepeatActionSpeed = 50 };
            int downs = 0, clicks = 0, after = 0;
            long heldFor = 0;
            button.MouseDown += delegate { downs++; };
            button.Click += delegate { clicks++; };
            // The button is held on a screen of its own message loop, as on the device, where its
            // repeat ticks whatever another thread's loop is doing.
            Form screen = new Form();
            screen.Controls.Add(button);
            screen.Shown += delegate
            {
                button.Press();
                Stopwatch held = Stopwatch.StartNew();
                while (clicks < 3 && held.ElapsedMilliseconds < 5000)
                {
                    // Shown runs inside the screen's own loop, so that loop is pumped by hand
                    // while the button stays pressed, until three clicks arrive or 5 s pass.
                    Application.DoEvents();
                }
                heldFor = held.ElapsedMilliseconds;
                button.Release();
                after = clicks;
                held.Restart();
                // Four more repeat periods of pumping after the release give any stray repeat time
                // to be counted.
                while (held.ElapsedMilliseconds < 200)
                {
                    Application.DoEvents();
                }
                screen.Close();
            };
            Thread ui = new Thread(() => Application.Run(screen));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(30000));
            // Three presses come at the repeat speed, not at once, and none after the release.
            Assert.InRange(after, 3, 4);
            Assert.InRange(heldFor, 100, 4000);
            // One more MouseDown than Click fits the real press plus one MouseDown with each
            // repeated Click.
            Assert.Equal(clicks + 1, downs);
            Assert.Equal(after, clicks);
        }
    }
}
