using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.Common.Logger;
using SipPhone.LanmeniaII.Properties;

namespace Vippie.MainWindow.Panels
{
    /// <summary>
    /// The settings page's controls: five sections in a centred column, each opened and closed by
    /// a click on its caption, with links that open in the browser.
    /// </summary>
    internal partial class SettingsPanel
    {
        private GHILABLINCBEEMCBACFPGFBMGCIBNFBCFBIC.GEIIKBGJIPHNAIDEOJLDFEBBPFGJDCGLBFND AGILKIEKGAGMGCKLOJIGBHLFFMNLHAEKIPOM;
        private SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess MNMCNOICECKBMKJCGDDFOPJJBAIBPKAACIPH;
        private EventHandler MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA;

        private Panel GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD;
        private PanelControl FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD;
        private PanelControl HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM;
        private PanelControl NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ;
        private PanelControl EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK;
        private PanelControl OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD;
        private PanelControl GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA;

        private LabelControl MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG;
        private LabelControl DDNLFBDPKPGDNOBIAPBEGOKEMLOPHBBKJBMD;
        private LabelControl FFKKGEOIPMDCDFDFAMPAEFILALOMKGLPEKIJ;
        private LabelControl IANCPCHBGPAMEAJPADMEBPLDMFBCCNKPALKH;
        private LabelControl JDBMKKAGAIIFLFECJIHJGBHOIGFPPOGOJGBD;
        private LabelControl HDFIPFIMEIPFKKKPDGGFCEFDBLFFANFBPBHD;
        private LabelControl AIJIMOIAKIAJJDCFNJJCNAIDMBKCKDNNEFOK;
        private TextEdit ADPMFKPJPAOONGGEPNGEMEHNCOJAOCPMLCCD;
        private LabelControl JHMPBMIPBEOMKJDCKABEMFMINDFLBIFJPOGM;
        private LabelControl MAHKNIICPAKMKIGAFLLACNAFMJGABOMPCPIB;
        private LabelControl ELCCCJPMKGDOKENLLJPHPBJDGHCAOACKKDIH;
        private LabelControl FAMPNADHEBGNABGNBEKMHEBDBAHLFGEHBHIL;
        private LabelControl LOEHHLBPMJOFPOEOEPNABBDLFHHFGOCBBOGB;
        private LabelControl MAEJLCFHFFIKNEBADADGIEJHHJLKGLPFOPHJ;
        private LabelControl HHMLEEDHOMNALLJHCOEPNDKGJDMPLNJKHGMF;
        private LabelControl ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB;
        private LabelControl LMFFFCLKOMKALLDPHKDHMGMGPHBPIBEHLLCK;
        private LabelControl NBNDFFLAFAOJCFNHJOAIGKBPDMCJNFCOJBNG;
        private LabelControl IDKAKCHIBBIEFIIMCMDFPIACJGOHFCFPPHKK;

        // Full and collapsed heights and the open state of sections 1 to 5.
        private int BHCKJEGHJLMKNOBGMALALBCHEPGMHFJLPHLD, MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP;
        private int LGGCOLHMDBEMEOOGIJJEIDFMCCFLJENHCCON, IPIDKAMENDCCNAAFBBADACFKEEPEEEKBDEMB;
        private int IKLLDPCEBLCFEPLJAMNGKJMHPAGJHNEIJBNI, EDNCGLPIOHIPDJMLKGEGDHGGBOEOJFNJIHPE;
        private int HIJFMLJLCOMIPIOHDFHMAMMPKLBGLPCAIIFA, NBCCMEEJMAMJHHOMILNEIEOPDKDFJBPHJOHM;
        private int CAKMKBIABJGABAGEEADHPPLGALAOPMGLDLGF, POGDPIPBFGNGCEHCHKOOMADOKAELFMEOCNEJ;
        private bool OHOBAIAGBNMNFJKOMKKPDNIKJOEIFFMMLPJI, EKEFGHKFCEFJLGLECCOOCHLGBHNINCAAHACJ, PNPHLFFMDHNJKHLLHIKDEBKMAJKINKMKDFEG, DLKDLDNKGIBMBDLPAJDGLNGGOGDNMICAMPFK, JBNPHOMPDDFKGJCOKJCDHKJIEMNNADCOIKDF;

        private System.Windows.Forms.Timer animationTimer;
        private PanelControl animatedSection;
        private int animationTarget;

        private void NNAFHGFLBGDANDLANCDCGIFIMIAPNMCCDEBL()
        {
            SuspendLayout();
            GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD.Resize += ScrollableControl_Resize;
            FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD = new PanelControl { BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Width = 280, Height = 600 };
            GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD.Controls.Add(FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD);

            MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG = Caption();
            DDNLFBDPKPGDNOBIAPBEGOKEMLOPHBBKJBMD = Item(36, null);
            FFKKGEOIPMDCDFDFAMPAEFILALOMKGLPEKIJ = Link(60, Link_MouseEnter, Link_MouseLeave);
            IANCPCHBGPAMEAJPADMEBPLDMFBCCNKPALKH = Link(84, Link_MouseEnter, Link_MouseLeave);
            JDBMKKAGAIIFLFECJIHJGBHOIGFPPOGOJGBD = Item(108, null);
            HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM = Section(140, MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG, DDNLFBDPKPGDNOBIAPBEGOKEMLOPHBBKJBMD, FFKKGEOIPMDCDFDFAMPAEFILALOMKGLPEKIJ, IANCPCHBGPAMEAJPADMEBPLDMFBCCNKPALKH, JDBMKKAGAIIFLFECJIHJGBHOIGFPPOGOJGBD);

            HDFIPFIMEIPFKKKPDGGFCEFDBLFFANFBPBHD = Caption();
            AIJIMOIAKIAJJDCFNJJCNAIDMBKCKDNNEFOK = Link(36, SecondLink_MouseEnter, SecondLink_MouseLeave);
            AIJIMOIAKIAJJDCFNJJCNAIDMBKCKDNNEFOK.Click += delegate(object sender, EventArgs e) { EventHandler handler = MIKLHHEOEEFJPEMJIMOMFHMHCGBKOCOBMEMA; if (handler != null) handler(this, e); };
            ADPMFKPJPAOONGGEPNGEMEHNCOJAOCPMLCCD = new TextEdit { Location = new Point(8, 60), Width = 264 };
            NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ = Section(92, HDFIPFIMEIPFKKKPDGGFCEFDBLFFANFBPBHD, AIJIMOIAKIAJJDCFNJJCNAIDMBKCKDNNEFOK, ADPMFKPJPAOONGGEPNGEMEHNCOJAOCPMLCCD);

            JHMPBMIPBEOMKJDCKABEMFMINDFLBIFJPOGM = Caption();
            MAHKNIICPAKMKIGAFLLACNAFMJGABOMPCPIB = Item(36, null);
            ELCCCJPMKGDOKENLLJPHPBJDGHCAOACKKDIH = Item(60, null);
            EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK = Section(92, JHMPBMIPBEOMKJDCKABEMFMINDFLBIFJPOGM, MAHKNIICPAKMKIGAFLLACNAFMJGABOMPCPIB, ELCCCJPMKGDOKENLLJPHPBJDGHCAOACKKDIH);

            FAMPNADHEBGNABGNBEKMHEBDBAHLFGEHBHIL = Caption();
            LOEHHLBPMJOFPOEOEPNABBDLFHHFGOCBBOGB = Item(36, null);
            OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD = Section(68, FAMPNADHEBGNABGNBEKMHEBDBAHLFGEHBHIL, LOEHHLBPMJOFPOEOEPNABBDLFHHFGOCBBOGB);

            MAEJLCFHFFIKNEBADADGIEJHHJLKGLPFOPHJ = Caption();
            HHMLEEDHOMNALLJHCOEPNDKGJDMPLNJKHGMF = Item(36, null);
            ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB = Link(60, ThirdLink_MouseEnter, ThirdLink_MouseLeave);
            ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB.Tag = ConfigurationSettings.Default.LINK_DIALER;
            LMFFFCLKOMKALLDPHKDHMGMGPHBPIBEHLLCK = SocialLink(8, ConfigurationSettings.Default.LINK_GP);
            NBNDFFLAFAOJCFNHJOAIGKBPDMCJNFCOJBNG = SocialLink(48, ConfigurationSettings.Default.LINK_TWITTER);
            IDKAKCHIBBIEFIIMCMDFPIACJGOHFCFPPHKK = SocialLink(88, ConfigurationSettings.Default.LINK_FB);
            GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA = Section(132, MAEJLCFHFFIKNEBADADGIEJHHJLKGLPFOPHJ, HHMLEEDHOMNALLJHCOEPNDKGJDMPLNJKHGMF, ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB, LMFFFCLKOMKALLDPHKDHMGMGPHBPIBEHLLCK, NBNDFFLAFAOJCFNHJOAIGKBPDMCJNFCOJBNG, IDKAKCHIBBIEFIIMCMDFPIACJGOHFCFPPHKK);

            // Docked to the top in reverse, so section 1 ends up first.
            FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD.Controls.AddRange(new Control[] { GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA, OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD, EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK, NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ, HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM });
            MCNBCLOAAHDFPGFNBDDJNKGPFPEBOPGOHCJG.Click += delegate { ToggleSection(HFCCBCGCMEOPOKNCOJGHLFEDJOGFMLFMPPEM, BHCKJEGHJLMKNOBGMALALBCHEPGMHFJLPHLD, MJBLBOCGGOHMKHJAFKKJDGCBKDFNAMDOOBJP, ref OHOBAIAGBNMNFJKOMKKPDNIKJOEIFFMMLPJI); };
            HDFIPFIMEIPFKKKPDGGFCEFDBLFFANFBPBHD.Click += delegate { ToggleSection(NGPBDPLHDNOBGKCPBEMOIMJBFKHPKCNMKMBJ, LGGCOLHMDBEMEOOGIJJEIDFMCCFLJENHCCON, IPIDKAMENDCCNAAFBBADACFKEEPEEEKBDEMB, ref EKEFGHKFCEFJLGLECCOOCHLGBHNINCAAHACJ); };
            JHMPBMIPBEOMKJDCKABEMFMINDFLBIFJPOGM.Click += delegate { ToggleSection(EKNNAPHFELDAGIOAKEGHAHIAONCOIMIFJNCK, IKLLDPCEBLCFEPLJAMNGKJMHPAGJHNEIJBNI, EDNCGLPIOHIPDJMLKGEGDHGGBOEOJFNJIHPE, ref PNPHLFFMDHNJKHLLHIKDEBKMAJKINKMKDFEG); };
            FAMPNADHEBGNABGNBEKMHEBDBAHLFGEHBHIL.Click += delegate { ToggleSection(OBBFJFFKKCKHDNNPHCHDHFPMOIHHANFFAKLD, HIJFMLJLCOMIPIOHDFHMAMMPKLBGLPCAIIFA, NBCCMEEJMAMJHHOMILNEIEOPDKDFJBPHJOHM, ref DLKDLDNKGIBMBDLPAJDGLNGGOGDNMICAMPFK); };
            MAEJLCFHFFIKNEBADADGIEJHHJLKGLPFOPHJ.Click += delegate { ToggleSection(GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA, CAKMKBIABJGABAGEEADHPPLGALAOPMGLDLGF, POGDPIPBFGNGCEHCHKOOMADOKAELFMEOCNEJ, ref JBNPHOMPDDFKGJCOKJCDHKJIEMNNADCOIKDF); };

            animationTimer = new System.Windows.Forms.Timer { Interval = 15 };
            animationTimer.Tick += AnimationTimer_Tick;

            Controls.Add(GAJKACGHALBPIHIONMIKBHGBJCPCPJKMNGHD);
            Name = "SettingsPanel";
            Size = new Size(299, 400);
            ResumeLayout(false);
        }

        private static LabelControl Caption()
        {
            LabelControl caption = Item(8, null);
            caption.Font = new Font(caption.Font, FontStyle.Bold);
            caption.Cursor = Cursors.Hand;
            return caption;
        }

        private static LabelControl Item(int top, EventHandler click)
        {
            LabelControl item = new LabelControl { AutoSizeMode = LabelAutoSizeMode.None, Location = new Point(8, top), Size = new Size(264, 20) };
            if (click != null)
            {
                item.Cursor = Cursors.Hand;
                item.Click += click;
            }
            return item;
        }

        private LabelControl Link(int top, EventHandler enter, EventHandler leave)
        {
            LabelControl link = Item(top, Link_Click);
            link.MouseEnter += enter;
            link.MouseLeave += leave;
            return link;
        }

        private LabelControl SocialLink(int left, string address)
        {
            LabelControl link = Link(84, ThirdLink_MouseEnter, ThirdLink_MouseLeave);
            link.SetBounds(left, 84, 32, 32);
            link.Tag = address;
            return link;
        }

        private static PanelControl Section(int height, params Control[] controls)
        {
            PanelControl section = new PanelControl { BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Dock = DockStyle.Top, Height = height };
            section.Controls.AddRange(controls);
            return section;
        }

        /// <summary>A link opens its address: the one in its Tag, else its own text.</summary>
        private void Link_Click(object sender, EventArgs e)
        {
            Control link = (Control)sender;
            string address = link.Tag as string ?? link.Text;
            if (string.IsNullOrEmpty(address) || !(address.StartsWith("http") || address.StartsWith("www")))
                return;
            try
            {
                Process.Start(address);
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("SettingsPanel, Link_Click: cannot open " + address, ex);
            }
        }

        /// <summary>Opens a closed section to its full height or closes an open one to its caption.</summary>
        private void ToggleSection(PanelControl section, int fullHeight, int collapsedHeight, ref bool expanded)
        {
            expanded = !expanded;
            animatedSection = section;
            animationTarget = expanded ? fullHeight : collapsedHeight;
            animationTimer.Start();
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            int height = animatedSection.Height;
            int step = Math.Min(animationStep * 4, Math.Abs(animationTarget - height));
            animatedSection.Height = height + (animationTarget > height ? step : -step);
            FDNDODHCMEDBEOGCOBGOCHKNLOGNALBIDJAD.Height = GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Top + GKEIAAAEHPLHLGNOHOABPAFALCDJEAMADLIA.Height;
            if (animatedSection.Height == animationTarget)
                animationTimer.Stop();
        }

        private void NLFIJFPANIKAJJOKPCIBLBDEHOOFLPOJCFGD() { SetSmartCallImages(ILMDKIOOKOAOJNMKJMFFLKLADDIJNGBBFJDB); }

        private void EOHGECMIPFHPHINLOFDBPBFKPCEMGOCHALMG() { SetLinkedInImages(LMFFFCLKOMKALLDPHKDHMGMGPHBPIBEHLLCK); }

        private void EKBAHMJCBBAHIGLADBKHPDEEFILBNMBJDJCL() { SetTwitterImages(NBNDFFLAFAOJCFNHJOAIGKBPDMCJNFCOJBNG); }

        private void FIEKHCNFHABBFNMAACDMHLJMLLCADGBGJNGI() { SetFacebookImages(IDKAKCHIBBIEFIIMCMDFPIACJGOHFCFPPHKK); }
    }
}
