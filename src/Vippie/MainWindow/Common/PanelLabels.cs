using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Vippie.MainWindow.Common
{
    /// <summary>The text lines and text buttons the main window's panels are built from.</summary>
    internal static class PanelLabels
    {
        /// <summary>A centred line across the panel's width at the given height; a click handler makes it a button.</summary>
        public static LabelControl Line(string name, string text, int top, int height, EventHandler click)
        {
            LabelControl label = Button(name, text, click);
            label.SetBounds(0, top, 300, height);
            // It takes its panel's width when placed, and keeps it as the panel is sized.
            label.ParentChanged += delegate { if (label.Parent != null) label.Width = label.Parent.ClientSize.Width; };
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            if (click != null)
                label.ForeColor = Color.CornflowerBlue;
            return label;
        }

        /// <summary>A centred text button of the size the panels' button rows use.</summary>
        public static LabelControl Button(string name, string text, EventHandler click)
        {
            LabelControl label = new LabelControl();
            label.Name = name;
            label.Text = text;
            label.AutoSizeMode = LabelAutoSizeMode.None;
            label.Size = new Size(60, 22);
            label.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (click != null)
            {
                label.Cursor = Cursors.Hand;
                label.Click += click;
            }
            return label;
        }

        /// <summary>A row at the panel's bottom holding the buttons from the right.</summary>
        public static FlowLayoutPanel ButtonRow(params Control[] buttons)
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.Dock = DockStyle.Bottom;
            row.Height = 28;
            row.FlowDirection = FlowDirection.RightToLeft;
            row.Controls.AddRange(buttons);
            return row;
        }
    }
}
