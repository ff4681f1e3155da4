using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Vippie.MainWindow.Common
{
    /// <summary>
    /// The window's own title bar and border, drawn from the appearance: a vertical gradient from
    /// BackColor to BackColor2 with a BorderColor line along the bottom.
    /// </summary>
    internal class FormBorderPanel : PanelControl
    {
        public FormBorderPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color top = Appearance.BackColor.IsEmpty ? BackColor : Appearance.BackColor;
            Color bottom = Appearance.BackColor2.IsEmpty ? top : Appearance.BackColor2;
            if (Width <= 0 || Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, top, bottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (!Appearance.BorderColor.IsEmpty)
            {
                using (Pen pen = new Pen(Appearance.BorderColor))
                {
                    e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
                }
            }
        }
    }
}
