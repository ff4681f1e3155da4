using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
namespace DorveNex_Application.Controls
{
	/// <summary>
	/// A 110x110 panel whose label swaps through a fixed set of frames on each timer tick, drawn
	/// over a round background.
	/// </summary>
	internal class PanelProgress : XtraUserControl
	{
        private IContainer components;
        private LabelControl imgProgress;
        private int frameIndex;
        /// <summary>
        /// Filled once in the constructor with 30 frames; the tick handler indexes into it, so it
        /// must never be empty while the timer runs.
        /// </summary>
        private List<Bitmap> frames;
        private System.Windows.Forms.Timer animationTimer;
        public PanelProgress()
		{
            InitializeComponent();
            this.frames = new List<Bitmap>();
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.INPGFJOMGECHEBPFDEEGBPDMJFKONMHFDMLJ());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.HEGKNEKGEMBFMGGMJNEBIJEKLNGKPEFIGPOM());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.OLNFFOFOAEJAJNECOMLEDJICNHHADGKCFONP());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.LBOAFJNGJMPFNNJFOCLGMGEMBOMHFHFCMJEG());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.PHLPKPAKBPIAKOBOFOOEICMAHAKLMJICPIHF());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.BNKBEGONFMGDMCPNMEHJFCOKFCBOGJDPKLCA());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.BBOHAPAFGODFDOBMDNOEMBMNNKOLKJFMJKBD());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.NJIGIHNFCEFNPIILDCIHAPMAPPBKBAHMKEAD());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.BJODMKHNFDFNJJKJFLBAAKGEDHEJGHOPJFDA());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.LIDFAPANJOABJJIOPMKLDDMFAAJMFEDLLJPM());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.PMGDLKFPFNIHOKBCDFKONMDLHNPKKKMNIIMP());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.NABJIFFMBHJPMILMCKIFPAMJLLAHPAOKNLJK());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.AMDOADAFIBPIEDNCAOEKELDOIFEFDADFOKKJ());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.LDMNJBHOAPFHJDBJANICKKLMKPFGKGODHNDA());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.EDLAEAFBEFNJHABLJHFBNHDHKNIPPDCFEMAD());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.BGDBMDGKDDPEFDBOONHKPNPALCEGNNDABPFG());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.MEBAHKNMAOCNGFBLALCMMHKNPFBODLABCOGF());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.NMMLGIBFKLHAOCIEDPKLOCKKBHPCNPBPBAHF());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.EMJPIONHFDOCEEBFHHPLDFDHEEJMALPICBEG());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.AEEKFEJGJEOFMCLFGCCIEKOCDPIDPPFIGFGH());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.COECODOLBGDGCOGJNHLKKGLICJPOFLAMFEFE());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.CPBJIEAJHHCILGCIKIKPGKMBOEKNDHKCAHAB());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.JLILHAGBDCCHGJHEGGAODJJBLDOGNBPJDGDC());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.MCEIHOPKMCFPIEHMNLHIDABOHCOAAPMJKBKL());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.CFFCGLJCBPEAOBNPLGACPLILJOGHCPEPJAJI());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.GLMLNMABHJKAOEEFLFOHCIEOBMJJLBPHMDMN());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.DOAKHEHEKJELMDBGDFOOILOKDKCIKHHAPCPO());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.BGLEIKJPGMMMBCDLECEAKJEHJMCGBDDBMMOO());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.PJEFMIHNLJEKCFMNDIPNIEDLCHKMGKECPNNN());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.EADEMLOOAHEBLKOAGNEBBFBGBNKMOGMNNBBB());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.OBLDCFCMPMLLNOGDALLELPDADOLCLGDKOACC());
			this.frames.Add(OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.LLEDKEJDAGMCDFIHGECEBLBHJGGFNIBCLDHH());
		}

        #region Methods

        /// <summary>
        /// The white ellipse is inset 10 pixels from each edge of the control; at the default
        /// 110x110 it is 90x90 at (10, 10). The image is then centered, e.g. a 50x50 image lands at
        /// (30, 30).
        /// </summary>
        public void SetForegroundImage(Bitmap foregroundImage)
		{
			// A copy is drawn on, so the caller's bitmap stays unchanged.
			Bitmap bitmap = new Bitmap(foregroundImage);
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.FillEllipse(Brushes.White, new Rectangle(10, 10, base.Width - 20, base.Height - 20));
			Bitmap image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.AIICNGKHKBKHILCODHICCFMKOHHLLGLDGEMB();
			Rectangle rectangle = new Rectangle((base.Width - image.Width) / 2, (base.Height - image.Height) / 2, image.Width, image.Height);
			Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);
			graphics.DrawImage(image, rectangle, srcRect, GraphicsUnit.Pixel);
			graphics.Dispose();
			this.BackgroundImage = bitmap;
		}

        /// <summary>
        /// The timer's Interval is never set here, so it ticks at the WinForms default unless set
        /// elsewhere.
        /// </summary>
        public void StartAnimation()
		{
			this.animationTimer.Start();
		}

        public void StopAnimation()
		{
			this.animationTimer.Stop();
		}

        #region Common

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
		{
			this.components = new Container();
			this.imgProgress = new LabelControl();
			this.animationTimer = new System.Windows.Forms.Timer(this.components);
			base.SuspendLayout();
			this.imgProgress.Appearance.BackColor = Color.Transparent;
			this.imgProgress.Appearance.Image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.IALLEHPADDBNHDMEEPEENPIKCBFCBHMEHDFC.LBOAFJNGJMPFNNJFOCLGMGEMBOMHFHFCMJEG();
			this.imgProgress.Appearance.ImageIndex = 0;
			this.imgProgress.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.imgProgress.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.imgProgress.LineColor = Color.Transparent;
			this.imgProgress.Location = new Point(21, 21);
			this.imgProgress.Name = "imgProgress";
			this.imgProgress.Size = new Size(68, 68);
			this.imgProgress.TabIndex = 27;
			this.animationTimer.Tick += this.OnAnimationTimerTick;
			base.Appearance.ForeColor = Color.CornflowerBlue;
			base.Appearance.Options.UseForeColor = true;
			this.BackgroundImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.AIICNGKHKBKHILCODHICCFMKOHHLLGLDGEMB();
			base.Controls.Add(this.imgProgress);
			this.DoubleBuffered = true;
			base.Name = "PanelProgress";
			base.Size = new Size(110, 110);
			base.ResumeLayout(false);
		}

        /// <summary>
        /// Runs on the UI thread because it is a Windows Forms timer, so the label can be updated
        /// directly.
        /// </summary>
        private void OnAnimationTimerTick(object obj, EventArgs e)
		{
			// The first tick moves to frame 1, not 0; after the last frame it wraps back to 0.
			this.frameIndex++;
			if (this.frameIndex >= this.frames.Count)
			{
				this.frameIndex = 0;
			}
			this.imgProgress.Appearance.Image = this.frames[this.frameIndex];
		}
        #endregion
        #endregion
    }
}
