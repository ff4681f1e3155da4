using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Vippie.MainWindow.Common
{
    /// <summary>
    /// A background stretched sideways from one image: the image's left MarginLeft and right
    /// MarginRight pixels are drawn at the panel's edges unscaled and the middle of the image fills
    /// the width between them.
    /// </summary>
    internal class PanelTilesFromImageHor : PanelControl
    {
        private Image wholeImage;

        public PanelTilesFromImageHor()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public int MarginLeft { get; set; }

        public int MarginRight { get; set; }

        public Image WholeImage
        {
            get { return wholeImage; }
            set
            {
                wholeImage = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (wholeImage == null || Width <= 0)
                return;
            int left = System.Math.Min(MarginLeft, wholeImage.Width);
            int right = System.Math.Min(MarginRight, wholeImage.Width - left);
            int middle = wholeImage.Width - left - right;
            Graphics g = e.Graphics;
            g.DrawImage(wholeImage, new Rectangle(0, 0, left, Height), new Rectangle(0, 0, left, wholeImage.Height), GraphicsUnit.Pixel);
            if (middle > 0)
                g.DrawImage(wholeImage, new Rectangle(left, 0, Width - left - right, Height), new Rectangle(left, 0, middle, wholeImage.Height), GraphicsUnit.Pixel);
            g.DrawImage(wholeImage, new Rectangle(Width - right, 0, right, Height), new Rectangle(wholeImage.Width - right, 0, right, wholeImage.Height), GraphicsUnit.Pixel);
        }
    }
}
