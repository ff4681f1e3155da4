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
        private ISettingsPresenter presenter;
        private SipPhone.LanmeniaII.Common.ILanmeniaIIGlobalAccess globalAccess;
        private EventHandler settingsClicked;

        private Panel scrollPanel;
        private PanelControl contentPanel;
        private PanelControl section1;
        private PanelControl section2;
        private PanelControl section3;
        private PanelControl section4;
        private PanelControl section5;

        private LabelControl section1Caption;
        private LabelControl versionLabel;
        private LabelControl dialerLink;
        private LabelControl companyLink;
        private LabelControl section1Text;
        private LabelControl section2Caption;
        private LabelControl settingsLink;
        private TextEdit section2Edit;
        private LabelControl section3Caption;
        private LabelControl section3Text1;
        private LabelControl section3Text2;
        private LabelControl section4Caption;
        private LabelControl section4Text;
        private LabelControl section5Caption;
        private LabelControl section5Text;
        private LabelControl smartCallLink;
        private LabelControl gpLink;
        private LabelControl twitterLink;
        private LabelControl facebookLink;

        // Full and collapsed heights and the open state of sections 1 to 5.
        private int section1Height, section1CollapsedHeight;
        private int section2Height, section2CollapsedHeight;
        private int section3Height, section3CollapsedHeight;
        private int section4Height, section4CollapsedHeight;
        private int section5Height, section5CollapsedHeight;
        private bool section1Expanded, section2Expanded, section3Expanded, section4Expanded, section5Expanded;

        private System.Windows.Forms.Timer animationTimer;
        private PanelControl animatedSection;
        private int animationTarget;

        private void InitializeComponent()
        {
            SuspendLayout();
            scrollPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            scrollPanel.Resize += ScrollableControl_Resize;
            contentPanel = new PanelControl { BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder, Width = 280, Height = 600 };
            scrollPanel.Controls.Add(contentPanel);

            section1Caption = Caption();
            versionLabel = Item(36, null);
            dialerLink = Link(60, Link_MouseEnter, Link_MouseLeave);
            companyLink = Link(84, Link_MouseEnter, Link_MouseLeave);
            section1Text = Item(108, null);
            section1 = Section(140, section1Caption, versionLabel, dialerLink, companyLink, section1Text);

            section2Caption = Caption();
            settingsLink = Link(36, SecondLink_MouseEnter, SecondLink_MouseLeave);
            settingsLink.Click += delegate(object sender, EventArgs e) { EventHandler handler = settingsClicked; if (handler != null) handler(this, e); };
            section2Edit = new TextEdit { Location = new Point(8, 60), Width = 264 };
            section2 = Section(92, section2Caption, settingsLink, section2Edit);

            section3Caption = Caption();
            section3Text1 = Item(36, null);
            section3Text2 = Item(60, null);
            section3 = Section(92, section3Caption, section3Text1, section3Text2);

            section4Caption = Caption();
            section4Text = Item(36, null);
            section4 = Section(68, section4Caption, section4Text);

            section5Caption = Caption();
            section5Text = Item(36, null);
            smartCallLink = Link(60, ThirdLink_MouseEnter, ThirdLink_MouseLeave);
            smartCallLink.Tag = ConfigurationSettings.Default.LINK_DIALER;
            gpLink = SocialLink(8, ConfigurationSettings.Default.LINK_GP);
            twitterLink = SocialLink(48, ConfigurationSettings.Default.LINK_TWITTER);
            facebookLink = SocialLink(88, ConfigurationSettings.Default.LINK_FB);
            section5 = Section(132, section5Caption, section5Text, smartCallLink, gpLink, twitterLink, facebookLink);

            // Docked to the top in reverse, so section 1 ends up first.
            contentPanel.Controls.AddRange(new Control[] { section5, section4, section3, section2, section1 });
            section1Caption.Click += delegate { ToggleSection(section1, section1Height, section1CollapsedHeight, ref section1Expanded); };
            section2Caption.Click += delegate { ToggleSection(section2, section2Height, section2CollapsedHeight, ref section2Expanded); };
            section3Caption.Click += delegate { ToggleSection(section3, section3Height, section3CollapsedHeight, ref section3Expanded); };
            section4Caption.Click += delegate { ToggleSection(section4, section4Height, section4CollapsedHeight, ref section4Expanded); };
            section5Caption.Click += delegate { ToggleSection(section5, section5Height, section5CollapsedHeight, ref section5Expanded); };

            animationTimer = new System.Windows.Forms.Timer { Interval = 15 };
            animationTimer.Tick += AnimationTimer_Tick;

            Controls.Add(scrollPanel);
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
            contentPanel.Height = section5.Top + section5.Height;
            if (animatedSection.Height == animationTarget)
                animationTimer.Stop();
        }

        private void LoadSmartCallImages() { SetSmartCallImages(smartCallLink); }

        private void LoadLinkedInImages() { SetLinkedInImages(gpLink); }

        private void LoadTwitterImages() { SetTwitterImages(twitterLink); }

        private void LoadFacebookImages() { SetFacebookImages(facebookLink); }
    }
}
