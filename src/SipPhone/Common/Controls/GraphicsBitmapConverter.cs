using System.Drawing;
using System.Windows.Forms;

namespace SipPhone.Common.Controls
{
    /// <summary>Pictures of controls, for overlays drawn over them.</summary>
    public static class GraphicsBitmapConverter
    {
        /// <summary>The control as it would be drawn, whether or not it is on the screen; null for an empty control.</summary>
        public static Bitmap CopyInvisibleControl(Control control)
        {
            if (control.Width <= 0 || control.Height <= 0)
                return null;
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>The control's picture covered by the given (usually half-transparent) colour.</summary>
        public static Bitmap ControlToShadow(Control control, Color shadow)
        {
            Bitmap bitmap = CopyInvisibleControl(control);
            if (bitmap == null)
                return null;
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (SolidBrush brush = new SolidBrush(shadow))
            {
                graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            }
            return bitmap;
        }
    }
}
