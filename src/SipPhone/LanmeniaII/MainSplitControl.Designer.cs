namespace SipPhone.LanmeniaII
{
    using System.Drawing;
    using System.Windows.Forms;

    partial class MainSplitControl
    {
        /// <summary>The banner along the top; the constructor adds it to the control.</summary>
        private PictureBox banner;

        private void InitializeComponent()
        {
            this.banner = new PictureBox();
            this.SuspendLayout();

            // banner
            this.banner.Dock = DockStyle.Top;
            this.banner.Name = "banner";
            this.banner.Size = new Size(320, 60);
            this.banner.SizeMode = PictureBoxSizeMode.Zoom;

            // MainSplitControl
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "MainSplitControl";
            this.Size = new Size(320, 480);
            this.ResumeLayout(false);
        }
    }
}
