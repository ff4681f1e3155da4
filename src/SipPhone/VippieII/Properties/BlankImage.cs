using System.Drawing;

namespace SipPhone.VippieII.Properties
{
    /// <summary>The placeholder for every picture the program has no art for: a transparent bitmap.</summary>
    internal static class BlankImage
    {
        internal static Bitmap Create(int width, int height)
        {
            return new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }
    }
}
