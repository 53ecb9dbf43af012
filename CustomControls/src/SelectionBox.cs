using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// A chooser for a touch screen: a FancyButton face showing the chosen item. A tap opens the
    /// list of Items over the screen; tapping one chooses it. SelectedIndexChanged is raised once
    /// when the index changes, whether by a tap or by code, and not when it is set to the same index.
    /// Text may also be set to show a value that is not in the list.
    /// </summary>
    public class SelectionBox : FancyButton
    {
        private int selectedIndex = -1;

        public ItemCollection Items { get; }

        public event EventHandler SelectedIndexChanged;

        public SelectionBox()
        {
            Items = new ItemCollection(this);
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Always shows the item, so a list refilled in another language is relabelled.
                Text = value == -1 ? "" : Items[value];
                if (value != selectedIndex)
                {
                    selectedIndex = value;
                    SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Items.Count == 0)
            {
                return;
            }
            using (Form popup = new Form())
            using (ListBox list = new ListBox())
            {
                list.Dock = DockStyle.Fill;
                list.Font = Font;
                list.IntegralHeight = false;
                foreach (string item in Items)
                {
                    list.Items.Add(item);
                }
                list.SelectedIndex = selectedIndex;
                list.MouseUp += delegate { if (list.SelectedIndex > -1) popup.DialogResult = DialogResult.OK; };
                popup.FormBorderStyle = FormBorderStyle.None;
                popup.ShowInTaskbar = false;
                popup.StartPosition = FormStartPosition.Manual;
                popup.Controls.Add(list);
                // Below the box, as wide, moved up and cut to fit the screen.
                Rectangle screen = Screen.FromControl(this).Bounds;
                int height = Math.Min(Items.Count * list.ItemHeight + 4, screen.Height);
                Point at = PointToScreen(new Point(0, Height));
                popup.Bounds = new Rectangle(at.X, Math.Max(screen.Top, Math.Min(at.Y, screen.Bottom - height)), Width, height);
                popup.Deactivate += delegate { popup.Close(); };
                if (popup.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    SelectedIndex = list.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// The items as strings; clearing them blanks the text but keeps the index, so a list
        /// refilled and set to the same choice raises no SelectedIndexChanged.
        /// </summary>
        public class ItemCollection : Collection<string>
        {
            private readonly SelectionBox owner;

            internal ItemCollection(SelectionBox owner)
            {
                this.owner = owner;
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                owner.Text = "";
            }
        }
    }
}
