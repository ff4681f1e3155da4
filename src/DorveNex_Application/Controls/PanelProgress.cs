/*
 * Shows a round spinner control whose frames are cycled by a timer. The constructor first runs
 * InitializeComponent, which sets the 110x110 control, the 68x68 image label at (21,21) and the
 * timer, and then loads 32 frame bitmaps in display order. StartAnimation and StopAnimation only
 * switch the timer on or off. Each tick moves frameIndex forward and puts that frame into the
 * label, going back to the first frame after the last. SetForegroundImage works apart from the
 * animation and replaces the control's background picture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
namespace DorveNex_Application.Controls
{
	internal class PanelProgress : XtraUserControl
	{
        private IContainer components;
        private LabelControl imgProgress;
        /// <summary>
        /// Starts at 0, and a tick adds one before it shows a frame, so frames[0] first appears
        /// only after the list wraps. Until the first tick the label shows the image set in
        /// InitializeComponent.
        /// </summary>
        private int frameIndex;
        private List<Bitmap> frames;
        /// <summary>
        /// It is created inside the components container, so the Dispose override releases it. No
        /// Interval is set, so it ticks at the WinForms default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer animationTimer;
        public PanelProgress()
		{
            // This must run before the list is filled and before StartAnimation, because it
            // creates the timer and the label that the ticks update.
            InitializeComponent();
            // The frames are shown in the order they are added here.
            this.frames = new List<Bitmap>();
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.INPGFJOMGECHEBPFDEEGBPDMJFKONMHFDMLJ());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.HEGKNEKGEMBFMGGMJNEBIJEKLNGKPEFIGPOM());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.OLNFFOFOAEJAJNECOMLEDJICNHHADGKCFONP());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.LBOAFJNGJMPFNNJFOCLGMGEMBOMHFHFCMJEG());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.PHLPKPAKBPIAKOBOFOOEICMAHAKLMJICPIHF());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.BNKBEGONFMGDMCPNMEHJFCOKFCBOGJDPKLCA());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.BBOHAPAFGODFDOBMDNOEMBMNNKOLKJFMJKBD());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.NJIGIHNFCEFNPIILDCIHAPMAPPBKBAHMKEAD());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.BJODMKHNFDFNJJKJFLBAAKGEDHEJGHOPJFDA());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.LIDFAPANJOABJJIOPMKLDDMFAAJMFEDLLJPM());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.PMGDLKFPFNIHOKBCDFKONMDLHNPKKKMNIIMP());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.NABJIFFMBHJPMILMCKIFPAMJLLAHPAOKNLJK());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.AMDOADAFIBPIEDNCAOEKELDOIFEFDADFOKKJ());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.LDMNJBHOAPFHJDBJANICKKLMKPFGKGODHNDA());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.EDLAEAFBEFNJHABLJHFBNHDHKNIPPDCFEMAD());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.BGDBMDGKDDPEFDBOONHKPNPALCEGNNDABPFG());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.MEBAHKNMAOCNGFBLALCMMHKNPFBODLABCOGF());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.NMMLGIBFKLHAOCIEDPKLOCKKBHPCNPBPBAHF());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.EMJPIONHFDOCEEBFHHPLDFDHEEJMALPICBEG());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.AEEKFEJGJEOFMCLFGCCIEKOCDPIDPPFIGFGH());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.COECODOLBGDGCOGJNHLKKGLICJPOFLAMFEFE());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.CPBJIEAJHHCILGCIKIKPGKMBOEKNDHKCAHAB());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.JLILHAGBDCCHGJHEGGAODJJBLDOGNBPJDGDC());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.MCEIHOPKMCFPIEHMNLHIDABOHCOAAPMJKBKL());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.CFFCGLJCBPEAOBNPLGACPLILJOGHCPEPJAJI());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.GLMLNMABHJKAOEEFLFOHCIEOBMJJLBPHMDMN());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.DOAKHEHEKJELMDBGDFOOILOKDKCIKHHAPCPO());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.BGLEIKJPGMMMBCDLECEAKJEHJMCGBDDBMMOO());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.PJEFMIHNLJEKCFMNDIPNIEDLCHKMGKECPNNN());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.EADEMLOOAHEBLKOAGNEBBFBGBNKMOGMNNBBB());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.OBLDCFCMPMLLNOGDALLELPDADOLCLGDKOACC());
			this.frames.Add(SipPhone.VippieII.Properties.SpinnerImages.LLEDKEJDAGMCDFIHGECEBLBHJGGFNIBCLDHH());
		}

        #region Methods

        /// <summary>
        /// Copies the given bitmap, paints a white disc on the copy, draws the centred image on
        /// top, and makes the result the control's background. All coordinates come from the
        /// control's size, not the bitmap's, so they only line up when the bitmap matches the
        /// control.
        /// </summary>
        public void SetForegroundImage(Bitmap foregroundImage)
		{
			Bitmap bitmap = new Bitmap(foregroundImage);
			Graphics graphics = Graphics.FromImage(bitmap);
			// The disc is inset 10 px on every side. On the 110x110 control this gives a 90x90
			// circle at (10,10).
			graphics.FillEllipse(Brushes.White, new Rectangle(10, 10, base.Width - 20, base.Height - 20));
			Bitmap image = SipPhone.VippieII.Properties.AppImages.AIICNGKHKBKHILCODHICCFMKOHHLLGLDGEMB();
			// Centres the image at its native size. With the control 110 wide and an image 50
			// wide, x = (110 - 50) / 2 = 30.
			Rectangle rectangle = new Rectangle((base.Width - image.Width) / 2, (base.Height - image.Height) / 2, image.Width, image.Height);
			Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);
			graphics.DrawImage(image, rectangle, srcRect, GraphicsUnit.Pixel);
			// The Graphics object is released before the bitmap is handed to BackgroundImage, so
			// drawing is finished when the control paints it.
			graphics.Dispose();
			this.BackgroundImage = bitmap;
		}

        public void StartAnimation()
		{
			this.animationTimer.Start();
		}

        public void StopAnimation()
		{
			this.animationTimer.Stop();
		}

        #region Common

        /// <summary>
        /// Disposing components also disposes the timer, so no tick fires after the control is
        /// gone.
        /// </summary>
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
			this.imgProgress.Appearance.Image = SipPhone.VippieII.Properties.SpinnerImages.LBOAFJNGJMPFNNJFOCLGMGEMBOMHFHFCMJEG();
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
			this.BackgroundImage = SipPhone.VippieII.Properties.AppImages.AIICNGKHKBKHILCODHICCFMKOHHLLGLDGEMB();
			base.Controls.Add(this.imgProgress);
			this.DoubleBuffered = true;
			base.Name = "PanelProgress";
			base.Size = new Size(110, 110);
			base.ResumeLayout(false);
		}

        /// <summary>
        /// WinForms raises Tick on the UI thread, so the label can be changed here directly.
        /// </summary>
        private void OnAnimationTimerTick(object obj, EventArgs e)
		{
			this.frameIndex++;
			// With 32 frames, index 31 becomes 32, which fails the bound and resets to 0.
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
