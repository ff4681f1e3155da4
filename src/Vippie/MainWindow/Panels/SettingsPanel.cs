/*
 * Fills in the texts and visibility of the settings page whose controls InitializeComponent
 * creates, and sets up its collapsible sections. The constructor's order matters: the controls
 * must exist before the strings are set. resetMenus reads each section's designed height as its
 * full height and then collapses every section. Hover handlers recolour three groups of links, a
 * resize keeps the content column centred, and setSettings loads the images of the picture links.
 * Clicking the settings link raises SettingsClicked.
 */
using System;
using System.Drawing;
using SipPhone.LanmeniaII.Common;
using SipPhone.LanmeniaII.Properties;
using DevExpress.XtraEditors;
using System.Threading;
using SipEngine;
using DevExpress.Utils;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Vippie.MainWindow.Panels
{
    internal partial class SettingsPanel : XtraUserControl
    {
        #region Instantiate variables

		private string pointsLevel3Price = "NULL";
		private string pointsLevel2Price = "NULL";

		/// <summary>
		/// Normal and hover colours of the three link groups, applied by the MouseEnter and
		/// MouseLeave handlers below.
		/// </summary>
		private Color linkNormalColor = Color.FromArgb(156, 76, 135);
		private Color linkHoverColor = Color.FromArgb(120, 50, 124);
		private Color secondLinkHoverColor = Color.FromArgb(198, 77, 130);
		private Color secondLinkNormalColor = Color.FromArgb(158, 76, 135);
		private Color thirdLinkHoverColor = Color.FromArgb(251, 49, 106);
		private Color thirdLinkNormalColor = Color.FromArgb(198, 77, 130);

		/// <summary>
		/// Each animation tick moves the open or closing section by four times this value, 20
		/// pixels. When less than that remains, it moves only the remainder, so it stops exactly on
		/// the target height.
		/// </summary>
		private int animationStep = 5;
    
        #endregion

        #region Constructor

        public SettingsPanel()
		{
            // resetMenus must run after InitializeComponent, while the sections still have their
            // designed heights. Those heights become the full heights it records.
            InitializeComponent(); InitializeStrings(); resetMenus(); FinishInitialization();
		}

        #endregion

        #region Properties

        public ISettingsPresenter getPresenter() { return presenter; }

        public void setPresenter(ISettingsPresenter value) { presenter = value; }

        public SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess getGlobalAccess() { return globalAccess; }

        public void setGlobalAccess(SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess value) { globalAccess = value; }

        #endregion

        #region Events

        /// <summary>
        /// Both accessors retry a compare-and-swap until no other thread has changed the delegate
        /// in between, so a concurrent add or remove is not lost. The settings link's click handler
        /// copies the field before invoking it.
        /// </summary>
        public event EventHandler SettingsClicked { add { EventHandler current = settingsClicked, expected; do { expected = current; EventHandler updated = (EventHandler)Delegate.Combine(expected, value); current = System.Threading.Interlocked.CompareExchange(ref settingsClicked, updated, expected); } while (!ReferenceEquals(current, expected)); } remove { EventHandler current = settingsClicked, expected; do { expected = current; EventHandler updated = (EventHandler)Delegate.Remove(expected, value); current = System.Threading.Interlocked.CompareExchange(ref settingsClicked, updated, expected); } while (!ReferenceEquals(current, expected)); } }

        #endregion

        #region Methods

        internal void InitializeStrings()
        {
            // A resource prefix, a space, then the configured display version.
            versionLabel.Text = Resources.BAPLBKPPOFCHFGACJKDBAEAKNIKCMIDJMNBI() + " " + ConfigurationSettings.Default.DISPLAY_VERSION;
            // A link without a configured address is hidden. The link's text is the address
            // itself, and with no Tag set, Link_Click opens the text. It ignores text that starts
            // with neither "http" nor "www".
            dialerLink.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_DIALER);
            dialerLink.Text = ConfigurationSettings.Default.LINK_DIALER;
            companyLink.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_COMPANY);
            companyLink.Text = ConfigurationSettings.Default.LINK_COMPANY;
            section1Text.Text = Resources.BOEHDOPMOCMBPLFPGPKFNLJEKHHCDNMAMKMI();
            settingsLink.Text = Resources.GIHAJAPDDHPMAJGDKJBEHNHHKMKGINIJEGCK();
            section1Caption.Text = Resources.PPLOIMCKFFCFHCKGKONOIOLKLPEPKONEOHPA();
            section2Caption.Text = Resources.OJAHLOHHJJKDMJIIEKPNFONCFGKLLEKFLMAG();
            section2Edit.Properties.NullValuePrompt = Resources.LDEAOIBICPHBPJINMGHMNEMBJMBHOEAFNBNG();
            section3Caption.Text = Resources.LFAFGJOJHHAPEOEKOCAHHDDPIDJLOOHELFPD();
            section3Text1.Text = Resources.NHLHMNKKAMKMPFPAEEBGDJDMEILDKDNEMOKN();
            section3Text2.Text = Resources.LCINOAOKLMGODBOGEEFEFFIGHPHJBBLHKLMO();
            section4Caption.Text = Resources.NCDDHFIFIKPODHJPBHEJMHJHDBKJLMNJKNAD();
            section4Text.Text = Resources.ODCNDAEOBJJPJCIHDBACCPOCLGDAKOIDCELJ();
            section5Caption.Text = Resources.JNMBOBLNKCJHMEJMGEFLOGCMHAJGNAKNLMKF();
            section5Text.Text = Resources.MJPIKGIKPOEOBHKBHHFGPMOLGKNKIEFKPNGB();
            // The leading spaces shift the text to the right. This label also receives its images
            // from setSettings.
            smartCallLink.Text = "        " + Resources.JFHNGEOEEMPDFCCAALOKPLIDHCBDCPFMCMDE();
            // The social links keep their address in Tag. Each one is hidden when its address is
            // empty.
            gpLink.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_GP);
            twitterLink.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_TWITTER);
            facebookLink.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_FB);

        }

        public void FinishInitialization()
        {
        }

        /// <summary>
        /// A full height is recorded only while it is still zero, so a later call does not
        /// overwrite it with a collapsed height. The method ends by collapsing every section and
        /// setting the content column to end at the bottom of section 5.
        /// </summary>
        public void resetMenus()
        {
			//Panel1
			if (section1Height == 0) section1Height = section1.Height;
			// The collapsed height is the caption plus equal space above and below it. With the
			// caption at top 8 and height 20, that gives 8 * 2 + 20 = 36.
			section1CollapsedHeight = (section1Caption.Top * 2) + section1Caption.Height;
			// Every section starts closed, so the first click on a caption opens that section.
			section1Expanded = false;
			//Panel2
			if (section2Height == 0) section2Height = section2.Height;
			// Sections 2, 3 and 5 share section 1's collapsed height.
			section2CollapsedHeight = section1CollapsedHeight;
			section2Expanded = false;
			//Panel3
			if (section3Height == 0) section3Height = section3.Height;
			section3CollapsedHeight = section1CollapsedHeight;
			section3Expanded = false;
			//Panel4
			if (section4Height == 0) section4Height = section4.Height;
			// Section 4 collapses to zero height, which hides its caption as well, so no click can
			// open it.
			section4CollapsedHeight = 0;
			section4Expanded = false;
			//Panel5
			if (section5Height == 0) section5Height = section5.Height;
			section5CollapsedHeight = section1CollapsedHeight;
			section5Expanded = false;

			//Panel1
			section1.Height = section1CollapsedHeight;
			//Panel2
			section2.Height = section2CollapsedHeight;
			//Panel3
			section3.Height = section3CollapsedHeight;
			//Panel4
			section4.Height = section4CollapsedHeight;
			//Panel5
			section5.Height = section5CollapsedHeight;
			//PanelControl
			contentPanel.Height = section5.Top + section5.Height;
        }

        /// <summary>
        /// Sets normal, hover and pressed images on the call link and the three social links. The
        /// constructor does not call it, so those labels have no images until it runs.
        /// </summary>
        public void setSettings() { LoadSmartCallImages(); LoadLinkedInImages(); LoadTwitterImages(); LoadFacebookImages(); }

        #endregion

        #region Event handlers

        /// <summary>
        /// Senders other than labels are ignored. This handler colours the first section's two
        /// links.
        /// </summary>
        private void Link_MouseEnter(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = linkHoverColor;
        }

        private void Link_MouseLeave(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = linkNormalColor;
        }

        /// <summary>
        /// This group of handlers colours the settings link.
        /// </summary>
        private void SecondLink_MouseLeave(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = secondLinkNormalColor;
        }

        private void SecondLink_MouseEnter(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = secondLinkHoverColor;
        }

        /// <summary>
        /// This group of handlers colours the call link and the three social links.
        /// </summary>
        private void ThirdLink_MouseLeave(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = thirdLinkNormalColor;
        }

        private void ThirdLink_MouseEnter(object sender, EventArgs e)
        {
            if (sender is LabelControl)
				(sender as LabelControl).ForeColor = thirdLinkHoverColor;
        }

        private void ScrollableControl_Resize(object sender, EventArgs e)
        {
			// Centres the fixed 280-wide column. With a 299-wide area, left is (299 - 280) / 2 =
			// 9, since integer division drops the half. An area narrower than 280 gives a negative
			// left.
			contentPanel.Left = (scrollPanel.Width - contentPanel.Width) / 2;
        }

		/// <summary>
		/// Each of these methods sets the normal, hover and pressed images of one label.
		/// </summary>
		private void SetSmartCallImages(LabelControl link)
		{
			link.Appearance.Image = SipPhone.VippieII.Properties.AppImages.FLPGDAIAMGNPPKFJKDBJEJFLMFIDGBLILGFK();
			link.Appearance.HoverImage = SipPhone.VippieII.Properties.AppImages.MLGNMJDCNMOLLOKBIKPKCNHKBBBFFICKODME();
			link.Appearance.PressedImage = SipPhone.VippieII.Properties.AppImages.PPPEFNCAEKIJMEHGDFNMOCHJFDAOJLANKDAF();
		}

		private void SetLinkedInImages(LabelControl link)
		{
			link.Appearance.Image = SipPhone.VippieII.Properties.AppImages.NKJAPNHNAOJALFPPNGDKAALOEBPKHKOGPLPA();
			link.Appearance.HoverImage = SipPhone.VippieII.Properties.AppImages.BPMLPGKGHKELNNPHIONHDADGOKLFFOKMPBIM();
			link.Appearance.PressedImage = SipPhone.VippieII.Properties.AppImages.KMODMMEJJFJCEMKNPDPOJPDILGFGDHIHJLFC();
		}

		private void SetTwitterImages(LabelControl link)
		{
			link.Appearance.Image = SipPhone.VippieII.Properties.AppImages.LJOFLBBOLMBEDJKBGAPDIBMAEHCCAPJAGJPE();
			link.Appearance.HoverImage = SipPhone.VippieII.Properties.AppImages.CDFGBOEJLPEBKFDCKGACOPOBMEMJCHDHOPAL();
			link.Appearance.PressedImage = SipPhone.VippieII.Properties.AppImages.FAEDKNKFDDJCLFOIGJJHCNOJKCKFDBHCDDDG();
		}

		private void SetFacebookImages(LabelControl link)
		{
			link.Appearance.Image = SipPhone.VippieII.Properties.AppImages.AJHKALJEGLABFPJBLJKHFKLMOPJANHBCPHDP();
			link.Appearance.HoverImage = SipPhone.VippieII.Properties.AppImages.FCDMPAHEMKHKNBABDEJMPDJBMJFGAGJNHOPJ();
			link.Appearance.PressedImage = SipPhone.VippieII.Properties.AppImages.JJOJIJOEIALPLBAPGJGECDHOPMAJCLIDIDKC();
		}

        #endregion
	}
}
