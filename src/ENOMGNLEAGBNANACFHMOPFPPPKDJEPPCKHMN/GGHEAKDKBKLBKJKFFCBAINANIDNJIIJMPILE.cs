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
using GHILABLINCBEEMCBACFPGFBMGCIBNFBCFBIC;

namespace Vippie.MainWindow.Panels
{
    internal partial class SettingsPanel : XtraUserControl
    {
        #region Instantiate variables

		private string pointsLevel3Price = "NULL";
		private string pointsLevel2Price = "NULL";

		private Color linkNormalColor = Color.FromArgb(156, 76, 135);
		private Color linkHoverColor = Color.FromArgb(120, 50, 124);
		private Color secondLinkHoverColor = Color.FromArgb(198, 77, 130);
		private Color secondLinkNormalColor = Color.FromArgb(158, 76, 135);
		private Color thirdLinkHoverColor = Color.FromArgb(251, 49, 106);
		private Color thirdLinkNormalColor = Color.FromArgb(198, 77, 130);

		private int animationStep = 5;
    
        #endregion

        #region Constructor

        public SettingsPanel()
		{
            // Captions and link visibility are applied before the collapse step, so the collapsed
            // height is computed from the caption's final position and size.
            NNAFHGFLBGDANDLANCDCGIFIMIAPNMCCDEBL(); JEKEJLILLOCIFILFEANPBNCLCHIJAMBGAFBJ(); DJIOAEDJBLCMCOMAJDMDEGLHJNPCOLLDLIFK(); PMPMFCLJMJIMDGNPCMLELEKBMDPLAGOHIPME();
		}

        #endregion

        #region Properties

        public GHILABLINCBEEMCBACFPGFBMGCIBNFBCFBIC.GEIIKBGJIPHNAIDEOJLDFEBBPFGJDCGLBFND OKJGELDJCIEHJJJFDMCEPJHGNAKJJBAIDJJA() { return AGILKIEKGAGMGCKLOJIGBHLFFMNLHAEKIPOM; }

        public void PIDMLEJJJCPPFFLJJBCCDKFJEODHMGHKGGAM(GHILABLINCBEEMCBACFPGFBMGCIBNFBCFBIC.GEIIKBGJIPHNAIDEOJLDFEBBPFGJDCGLBFND b) { AGILKIEKGAGMGCKLOJIGBHLFFMNLHAEKIPOM = b; }

        public SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess LEGGNIDPJHAOFOBBGILGAFPPANDLNKCHJOIL() { return MNMCNOICECKBMKJCGDDFOPJJBAIBPKAACIPH; }

        public void MAAEEPDJFFMKPBBOOCCGHDPBFODHNNGEMBBH(SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess b) { MNMCNOICECKBMKJCGDDFOPJJBAIBPKAACIPH = b; }

        #endregion

        #region Events

        /// <summary>
        /// Subscription uses a compare-and-swap loop, so concurrent add or remove calls from
        /// different threads never lose a handler; the loop retries until no other thread has
        /// changed the delegate in between.
        /// </summary>
        public event EventHandler MJHEEKOFLGNFLEBKNDDEPGELCAALBOIEOIBI { add { EventHandler b = MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA, c; do { c = b; EventHandler d = (EventHandler)Delegate.Combine(c, value); b = System.Threading.Interlocked.CompareExchange(ref MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA, d, c); } while (!ReferenceEquals(b, c)); } remove { EventHandler b = MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA, c; do { c = b; EventHandler d = (EventHandler)Delegate.Remove(c, value); b = System.Threading.Interlocked.CompareExchange(ref MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA, d, c); } while (!ReferenceEquals(b, c)); } }

        #endregion

        #region Methods

        internal void JEKEJLILLOCIFILFEANPBNCLCHIJAMBGAFBJ()
        {
            // The version label combines a localized caption with the configured display version,
            // separated by one space.
            DDNLFBDPKPGDNOBIAPBEGOKEMLOPHBBKJBMD.Text = Resources.BAPLBKPPOFCHFGACJKDBAEAKNIKCMIDJMNBI() + " " + ConfigurationSettings.Default.DISPLAY_VERSION;
            // A link is shown only when its configured address is non-null and non-empty; its text
            // is still assigned when hidden.
            FFKKGEOIPMDCDFDFAMPAEFILALOMKGLPEKIJ.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_DIALER);
            FFKKGEOIPMDCDFDFAMPAEFILALOMKGLPEKIJ.Text = ConfigurationSettings.Default.LINK_DIALER;
            IANCPCHBGPAMEAJPADMEBPLDMFBCCNKPALKH.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_COMPANY);
            IANCPCHBGPAMEAJPADMEBPLDMFBCCNKPALKH.Text = ConfigurationSettings.Default.LINK_COMPANY;
            JDBMKKAGAIIFLFECJIHJGBHOIGFPPOGOJGBD.Text = Resources.BOEHDOPMOCMBPLFPGPKFNLJEKHHCDNMAMKMI();
            AIJIMOIAKIAJJDCFNJJCNAIDMBKCKDNNEFOK.Text = Resources.GIHAJAPDDHPMAJGDKJBEHNHHKMKGINIJEGCK();
            MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG.Text = Resources.PPLOIMCKFFCFHCKGKONOIOLKLPEPKONEOHPA();
            HDFIPFIMEIPFKKKPDGGFCEFDBLFFANFBPBHD.Text = Resources.OJAHLOHHJJKDMJIIEKPNFONCFGKLLEKFLMAG();
            ADPMFKPJPAOONGGEPNGEMEHNCOJAOCPMLCCD.Properties.NullValuePrompt = Resources.LDEAOIBICPHBPJINMGHMNEMBJMBHOEAFNBNG();
            JHMPBMIPBEOMKJDCKABEMFMINDFLBIFJPOGM.Text = Resources.LFAFGJOJHHAPEOEKOCAHHDDPIDJLOOHELFPD();
            MAHKNIICPAKMKIGAFLLACNAFMJGABOMPCPIB.Text = Resources.NHLHMNKKAMKMPFPAEEBGDJDMEILDKDNEMOKN();
            ELCCCJPMKGDOKENLLJPHPBJDGHCAOACKKDIH.Text = Resources.LCINOAOKLMGODBOGEEFEFFIGHPHJBBLHKLMO();
            FAMPNADHEBGNABGNBEKMHEBDBAHLFGEHBHIL.Text = Resources.NCDDHFIFIKPODHJPBHEJMHJHDBKJLMNJKNAD();
            LOEHHLBPMJOFPOEOEPNABBDLFHHFGOCBBOGB.Text = Resources.ODCNDAEOBJJPJCIHDBACCPOCLGDAKOIDCELJ();
            MAEJLCFHFFIKNEBADADGIEJHHJLKGLPFOPHJ.Text = Resources.JNMBOBLNKCJHMEJMGEFLOGCMHAJGNAKNLMKF();
            HHMLEEDHOMNALLJHCOEPNDKGJDMPLNJKHGMF.Text = Resources.MJPIKGIKPOEOBHKBHHFGPMOLGKNKIEFKPNGB();
            // The leading spaces in this caption leave room on the left of the text, presumably
            // for an image drawn by the label.
            ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB.Text = "        " + Resources.JFHNGEOEEMPDFCCAALOKPLIDHCBDCPFMCMDE();
            // Social links are hidden when their configured address is null or empty; no text is
            // set on them here.
            LMFFFCLKOMKALLDPHKDHMGMGPHBPIBEHLLCK.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_GP);
            NBNDFFLAFAOJCFNHJOAIGKBPDMCJNFCOJBNG.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_TWITTER);
            IDKAKCHIBBIEFIIMCMDFPIACJGOHFCFPPHKK.Visible = !String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_FB);

        }

        public void PMPMFCLJMJIMDGNPCMLELEKBMDPLAGOHIPME()
        {
        }

        public void DJIOAEDJBLCMCOMAJDMDEGLHJNPCOLLDLIFK()
        {
			//Panel1
			if (BHCKJEGHJLMKNOBGMALALBCHEPGMHFJLPHLD == 0) BHCKJEGHJLMKNOBGMALALBCHEPGMHFJLPHLD = HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM.Height;
			// Collapsed height of a section: the caption's top margin is applied above and below
			// it, so a caption at Top 8 with Height 20 gives 8*2+20 = 36, leaving only the title
			// visible.
			MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP = (MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG.Top * 2) + MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG.Height;
			OHOBAIAGBNMNFJKOMKKPDNIKJOEIFFMMLPJI = false;
			//Panel2
			if (LGGCOLHMDBEMEOOGIJJEIDFMCCFLJENHCCON == 0) LGGCOLHMDBEMEOOGIJJEIDFMCCFLJENHCCON = NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ.Height;
			IPIDKAMENDCCNAAFBBADACFKEEPEEEKBDEMB = MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP;
			EKEFGHKFCEFJLGLECCOOCHLGBHNINCAAHACJ = false;
			//Panel3
			if (IKLLDPCEBLCFEPLJAMNGKJMHPAGJHNEIJBNI == 0) IKLLDPCEBLCFEPLJAMNGKJMHPAGJHNEIJBNI = EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK.Height;
			EDNCGLPIOHIPDJMLKGEGDHGGBOEOJFNJIHPE = MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP;
			PNPHLFFMDHNJKHLLHIKDEBKMAJKINKMKDFEG = false;
			//Panel4
			if (HIJFMLJLCOMIPIOHDFHMAMMPKLBGLPCAIIFA == 0) HIJFMLJLCOMIPIOHDFHMAMMPKLBGLPCAIIFA = OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD.Height;
			// This section collapses to zero height rather than to the caption height, so it
			// disappears entirely instead of showing its title.
			NBCCMEEJMAMJHHOMILNEIEOPDKDFJBPHJOHM = 0;
			DLKDLDNKGIBMBDLPAJDGLNGGOGDNMICAMPFK = false;
			//Panel5
			if (CAKMKBIABJGABAGEEADHPPLGALAOPMGLDLGF == 0) CAKMKBIABJGABAGEEADHPPLGALAOPMGLDLGF = GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Height;
			POGDPIPBFGNGCEHCHKOOMADOKAELFMEOCNEJ = MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP;
			JBNPHOMPDDFKGJCOKJCDHKJIEMNNADCOIKDF = false;

			//Panel1
			HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM.Height = MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP;
			//Panel2
			NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ.Height = IPIDKAMENDCCNAAFBBADACFKEEPEEEKBDEMB;
			//Panel3
			EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK.Height = EDNCGLPIOHIPDJMLKGEGDHGGBOEOJFNJIHPE;
			//Panel4
			OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD.Height = NBCCMEEJMAMJHHOMILNEIEOPDKDFJBPHJOHM;
			//Panel5
			GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Height = POGDPIPBFGNGCEHCHKOOMADOKAELFMEOCNEJ;
			//PanelControl
			FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD.Height = GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Top + GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Height;
        }

        public void DKDCFMEILKONNPFEKIBAPEKAKKIDNPMDKHIK() { NLFIJFPANIKAJJOKPCIBLBDEHOOFLPOJCFGD(); EOHGECMIPFHPHINLOFDBPBFKPCEMGOCHALMG(); EKBAHMJCBBAHIGLADBKHPDEEFILBNMBJDJCL(); FIEKHCNFHABBFNMAACDMHLJMLLCADGBGJNGI(); }

        #endregion

        #region Event handlers

        /// <summary>
        /// Mouse handlers recolour only LabelControl senders; any other sender is ignored.
        /// </summary>
        private void Link_MouseEnter(object b, EventArgs c)
        {
            // Hover and normal colours come in pairs, one pair for each link style; the MouseEnter
            // and MouseLeave handlers of a link must use the same pair, or the link keeps the
            // wrong colour after the pointer leaves.
            if (b is LabelControl)
				(b as LabelControl).ForeColor = linkHoverColor;
        }

        private void Link_MouseLeave(object b, EventArgs c)
        {
            if (b is LabelControl)
				(b as LabelControl).ForeColor = linkNormalColor;
        }

        private void SecondLink_MouseLeave(object b, EventArgs c)
        {
            if (b is LabelControl)
				(b as LabelControl).ForeColor = secondLinkNormalColor;
        }

        private void SecondLink_MouseEnter(object b, EventArgs c)
        {
            if (b is LabelControl)
				(b as LabelControl).ForeColor = secondLinkHoverColor;
        }

        private void ThirdLink_MouseLeave(object b, EventArgs c)
        {
            if (b is LabelControl)
				(b as LabelControl).ForeColor = thirdLinkNormalColor;
        }

        private void ThirdLink_MouseEnter(object b, EventArgs c)
        {
            if (b is LabelControl)
				(b as LabelControl).ForeColor = thirdLinkHoverColor;
        }

        private void ScrollableControl_Resize(object b, EventArgs c)
        {
			// Keeps the content container horizontally centred in the scrollable host; when the
			// host is narrower than the content the result is negative and the content is shifted
			// left past the host's edge.
			FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD.Left = (GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD.Width - FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD.Width) / 2;
        }

		/// <summary>
		/// Gives the label separate normal, hover and pressed images, so the label swaps the image
		/// itself without any mouse handler.
		/// </summary>
		private void SetSmartCallImages(LabelControl b)
		{
			b.Appearance.Image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.FLPGDAIAMGNPPKFJKDBJEJFLMFIDGBLILGFK();
			b.Appearance.HoverImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.MLGNMJDCNMOLLOKBIKPKCNHKBBBFFICKODME();
			b.Appearance.PressedImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.PPPEFNCAEKIJMEHGDFNMOCHJFDAOJLANKDAF();
		}

		private void SetLinkedInImages(LabelControl b)
		{
			b.Appearance.Image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.NKJAPNHNAOJALFPPNGDKAALOEBPKHKOGPLPA();
			b.Appearance.HoverImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.BPMLPGKGHKELNNPHIONHDADGOKLFFOKMPBIM();
			b.Appearance.PressedImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.KMODMMEJJFJCEMKNPDPOJPDILGFGDHIHJLFC();
		}

		private void SetTwitterImages(LabelControl b)
		{
			b.Appearance.Image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.LJOFLBBOLMBEDJKBGAPDIBMAEHCCAPJAGJPE();
			b.Appearance.HoverImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.CDFGBOEJLPEBKFDCKGACOPOBMEMJCHDHOPAL();
			b.Appearance.PressedImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.FAEDKNKFDDJCLFOIGJJHCNOJKCKFDBHCDDDG();
		}

		private void SetFacebookImages(LabelControl b)
		{
			b.Appearance.Image = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.AJHKALJEGLABFPJBLJKHFKLMOPJANHBCPHDP();
			b.Appearance.HoverImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.FCDMPAHEMKHKNBABDEJMPDJBMJFGAGJNHOPJ();
			b.Appearance.PressedImage = OMMPCHJADCKGIGPDKJFJPJEHHCCEOALMBBCP.NHFMOEIGABPCADBOJPHLHCKGPNKGHMANDFDB.JJOJIJOEIALPLBAPGJGECDHOPMAJCLIDIDKC();
		}

        #endregion
	}
}
