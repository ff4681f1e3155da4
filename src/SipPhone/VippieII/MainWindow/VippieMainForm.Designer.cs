using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using SipPhone.App.Interfaces;
using SipPhone.Common.Controls;
using SipPhone.Common.Delegates;
using SipPhone.Common.Interfaces;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Menus;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Calls;
using Vippie.MainWindow.Common;
using Vippie.MainWindow.Confirm;
using Vippie.MainWindow.Contacts;
using Vippie.MainWindow.Dialpad;
using Vippie.MainWindow.Panels;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm :
        RibbonForm,
        IViewAccountBalance,
        IViewOtherNotifications,
        IViewContact,
        IViewConnectVideo,
        IViewPresence,
        IViewAppStatus,
        IViewCallState,
        IVippieIIGlobalAccess,
        IViewCloseAppNotify,
        IPlaceholder,
        IWindowCenterer,
        IViewHistory,
        IGlobalAccess,
        IViewChatMessage,
        IMainFormView
    {
        /// <summary>
        /// Docked controls are laid out in reverse order of adding, so the top border and title bar
        /// stack above pnlLeft, the splitter and pnlRight. pnlGlobalHider and pnlTutorial, added
        /// first, sit above all others.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VippieMainForm));
            this.defaultLookAndFeel = new DefaultLookAndFeel(this.components);
            this.tabControlSections = new XtraTabControl();
            this.tabPageContacts = new XtraTabPage();
            this.panelControlContacts = new PanelControl();
            this.pnlContactsBck = new PanelControl();
            this.pnlContacts = new PanelControl();
            this.pnlContactsEmpty = new ContactsEmptyPanel();
            this.pnlAddcontactBck = new PanelControl();
            this.btnAddContact = new LabelControl();
            this.menuContactsSubmenu = new PanelControl();
            this.lblMenuContactsBin = new LabelControl();
            this.txtFilterContactsBck = new PanelTilesFromImageHor();
            this.txtFilterContacts = new TextEdit();
            this.btnFilterContactsClear = new LabelControl();
            this.lblMenuContactsFavorites = new LabelControl();
            this.tabPageChat = new XtraTabPage();
            this.pnlMessages = new PanelControl();
            this.menuChatSubmenu = new PanelControl();
            this.lblMenuChatBin = new LabelControl();
            this.txtFilterChatBck = new PanelTilesFromImageHor();
            this.lblFilterChatClear = new LabelControl();
            this.txtFilterChat = new TextEdit();
            this.tabPageKeypad = new XtraTabPage();
            this.pnlDialpadBck = new PanelControl();
            this.dialpadMain = new DialpadControl();
            this.tabPageRecents = new XtraTabPage();
            this.pnlHistory = new PanelControl();
            this.menuRecentsSubmenu = new PanelControl();
            this.lblMenuRecentsBin = new LabelControl();
            this.txtFilterHistoryBck = new PanelTilesFromImageHor();
            this.lblFilterHistoryClear = new LabelControl();
            this.txtFilterHistory = new TextEdit();
            this.tabPageRecordings = new XtraTabPage();
            this.pnlVoicemail = new PanelControl();
            this.menuRecordingsSubmenu = new PanelControl();
            this.lblMenuRecordingsBin = new LabelControl();
            this.txtFilterRecordingsBck = new PanelTilesFromImageHor();
            this.lblFilterRecordingsClear = new LabelControl();
            this.txtFilterRecordings = new TextEdit();
            this.tabPageMore = new XtraTabPage();
            this.pnlHelp = new HelpPanel();
            this.pnlSettings = new SettingsPanel();
            this.pnlPersonalData = new PersonalDataPanel();
            this.tabPageInvite = new XtraTabPage();
            this.pnlInvite = new InvitePanel();
            this.pnlTopMenuUser = new TopMenuUserPanel();
            this.pnlLeft = new PanelControl();
            this.pnlReturnToCall = new ReturnToCallPanel();
            this.pnlNoInternet = new NoInternetPanel();
            this.pnlMainMenu = new MainMenuMenu();
            this.formTopBorder = new FormBorderPanel();
            this.formTitleBar = new FormBorderPanel();
            this.btnFormHideRight = new LabelControl();
            this.btnFormMinimize = new LabelControl();
            this.btnFormRestore = new LabelControl();
            this.btnFormMaximize = new LabelControl();
            this.btnFormClose = new LabelControl();
            this.btnFormIcon = new LabelControl();
            this.lblFormCaption = new LabelControl();
            this.pnlRight = new PanelControl();
            this.splitterMain = new SplitterControl();
            this.pnlGlobalHider = new PanelControl();
            this.pnlGlobalConfirm = new GlobalConfirmPanel();
            this.pnlTutorial = new TutorialPanel();
            this.timerMove = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStripNotify = new ContextMenuStrip(this.components);
            this.toolStripNotifyRestore = new ToolStripMenuItem();
            this.toolStripNotifyClose = new ToolStripMenuItem();
            this.toolStripMenuSignOut = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlSections)).BeginInit();
            this.tabControlSections.SuspendLayout();
            this.tabPageContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlContacts)).BeginInit();
            this.panelControlContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContactsBck)).BeginInit();
            this.pnlContactsBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContacts)).BeginInit();
            this.pnlContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAddcontactBck)).BeginInit();
            this.pnlAddcontactBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuContactsSubmenu)).BeginInit();
            this.menuContactsSubmenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterContactsBck)).BeginInit();
            this.txtFilterContactsBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterContacts.Properties)).BeginInit();
            this.tabPageChat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuChatSubmenu)).BeginInit();
            this.menuChatSubmenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterChatBck)).BeginInit();
            this.txtFilterChatBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterChat.Properties)).BeginInit();
            this.tabPageKeypad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDialpadBck)).BeginInit();
            this.pnlDialpadBck.SuspendLayout();
            this.tabPageRecents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuRecentsSubmenu)).BeginInit();
            this.menuRecentsSubmenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterHistoryBck)).BeginInit();
            this.txtFilterHistoryBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterHistory.Properties)).BeginInit();
            this.tabPageRecordings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlVoicemail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuRecordingsSubmenu)).BeginInit();
            this.menuRecordingsSubmenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRecordingsBck)).BeginInit();
            this.txtFilterRecordingsBck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRecordings.Properties)).BeginInit();
            this.tabPageMore.SuspendLayout();
            this.tabPageInvite.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).BeginInit();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formTopBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTitleBar)).BeginInit();
            this.formTitleBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlGlobalHider)).BeginInit();
            this.pnlGlobalHider.SuspendLayout();
            this.contextMenuStripNotify.SuspendLayout();
            this.SuspendLayout();
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "MainSkin";
            // 
            // tabControlSections
            // 
            this.tabControlSections.Appearance.BackColor = Color.FromArgb(243, 243, 243);
            this.tabControlSections.Appearance.Options.UseBackColor = true;
            this.tabControlSections.BorderStyle = BorderStyles.NoBorder;
            this.tabControlSections.Dock = DockStyle.Fill;
            this.tabControlSections.HeaderAutoFill = DefaultBoolean.True;
            this.tabControlSections.Location = new Point(46, 174);
            this.tabControlSections.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlSections.Name = "tabControlSections";
            this.tabControlSections.SelectedTabPage = this.tabPageContacts;
            this.tabControlSections.Size = new Size(300, 351);
            this.tabControlSections.TabIndex = 2;
            this.tabControlSections.TabPages.AddRange(new XtraTabPage[] {
                this.tabPageContacts,
                this.tabPageChat,
                this.tabPageKeypad,
                this.tabPageRecents,
                this.tabPageRecordings,
                this.tabPageMore,
                this.tabPageInvite});
            // 
            // tabPageContacts
            // 
            this.tabPageContacts.Controls.Add(this.panelControlContacts);
            this.tabPageContacts.ImageIndex = 0;
            this.tabPageContacts.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageContacts.Name = "tabPageContacts";
            this.tabPageContacts.Size = new Size(300, 328);
            this.tabPageContacts.Text = "Contacts";
            // 
            // panelControlContacts
            // 
            this.panelControlContacts.BorderStyle = BorderStyles.NoBorder;
            this.panelControlContacts.Controls.Add(this.pnlContactsBck);
            this.panelControlContacts.Controls.Add(this.menuContactsSubmenu);
            this.panelControlContacts.Dock = DockStyle.Fill;
            this.panelControlContacts.Location = new Point(0, 0);
            this.panelControlContacts.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlContacts.Name = "panelControlContacts";
            this.panelControlContacts.Size = new Size(300, 328);
            this.panelControlContacts.TabIndex = 0;
            // 
            // pnlContactsBck
            // 
            this.pnlContactsBck.Appearance.BackColor = Color.WhiteSmoke;
            this.pnlContactsBck.Appearance.Options.UseBackColor = true;
            this.pnlContactsBck.BorderStyle = BorderStyles.NoBorder;
            this.pnlContactsBck.Controls.Add(this.pnlContacts);
            this.pnlContactsBck.Dock = DockStyle.Fill;
            this.pnlContactsBck.Location = new Point(0, 31);
            this.pnlContactsBck.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContactsBck.Name = "panelControl3";
            this.pnlContactsBck.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pnlContactsBck.Size = new Size(300, 297);
            this.pnlContactsBck.TabIndex = 5;
            // 
            // pnlContacts
            // 
            this.pnlContacts.Appearance.BackColor = Color.White;
            this.pnlContacts.Appearance.Options.UseBackColor = true;
            this.pnlContacts.BorderStyle = BorderStyles.NoBorder;
            this.pnlContacts.Controls.Add(this.pnlContactsEmpty);
            this.pnlContacts.Controls.Add(this.pnlAddcontactBck);
            this.pnlContacts.Dock = DockStyle.Fill;
            this.pnlContacts.Location = new Point(0, 0);
            this.pnlContacts.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContacts.Name = "pnlContacts";
            this.pnlContacts.Size = new Size(299, 297);
            this.pnlContacts.TabIndex = 3;
            // 
            // pnlContactsEmpty
            // 
            this.pnlContactsEmpty.Appearance.BackColor = Color.Transparent;
            this.pnlContactsEmpty.Appearance.Options.UseBackColor = true;
            this.pnlContactsEmpty.Dock = DockStyle.Fill;
            this.pnlContactsEmpty.Location = new Point(0, 38);
            this.pnlContactsEmpty.Name = "pnlContactsEmpty";
            this.pnlContactsEmpty.Size = new Size(299, 259);
            this.pnlContactsEmpty.TabIndex = 1;
            this.pnlContactsEmpty.ActionClicked += new EventHandler(this.pnlContactsEmpty_InviteButtonClicked);
            // 
            // pnlAddcontactBck
            // 
            this.pnlAddcontactBck.BorderStyle = BorderStyles.NoBorder;
            this.pnlAddcontactBck.Controls.Add(this.btnAddContact);
            this.pnlAddcontactBck.Dock = DockStyle.Top;
            this.pnlAddcontactBck.Location = new Point(0, 0);
            this.pnlAddcontactBck.Name = "pnlAddcontactBck";
            this.pnlAddcontactBck.Padding = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.pnlAddcontactBck.Size = new Size(299, 38);
            this.pnlAddcontactBck.TabIndex = 7;
            // 
            // btnAddContact
            // 
            this.btnAddContact.Appearance.BackColor = Color.White;
            this.btnAddContact.Appearance.Font = new Font("Century Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnAddContact.Appearance.ForeColor = Color.White;
            this.btnAddContact.Appearance.HoverImage = Resources.AddContactHover;
            this.btnAddContact.Appearance.Image = Resources.AddContact;
            this.btnAddContact.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAddContact.Appearance.PressedImage = Resources.AddContactPressed;
            this.btnAddContact.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnAddContact.BorderStyle = BorderStyles.NoBorder;
            this.btnAddContact.Dock = DockStyle.Fill;
            this.btnAddContact.Location = new Point(1, 3);
            this.btnAddContact.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddContact.Name = "btnAddContact";
            this.btnAddContact.Size = new Size(295, 32);
            this.btnAddContact.TabIndex = 6;
            this.btnAddContact.Text = "              add new / search contact";
            this.btnAddContact.Click += new EventHandler(this.btnAddContact_Click);
            // 
            // menuContactsSubmenu
            // 
            this.menuContactsSubmenu.AllowDrop = true;
            this.menuContactsSubmenu.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.menuContactsSubmenu.Appearance.Options.UseBackColor = true;
            this.menuContactsSubmenu.BorderStyle = BorderStyles.NoBorder;
            this.menuContactsSubmenu.Controls.Add(this.lblMenuContactsBin);
            this.menuContactsSubmenu.Controls.Add(this.txtFilterContactsBck);
            this.menuContactsSubmenu.Controls.Add(this.lblMenuContactsFavorites);
            this.menuContactsSubmenu.Dock = DockStyle.Top;
            this.menuContactsSubmenu.Location = new Point(0, 0);
            this.menuContactsSubmenu.Name = "menuContactsSubmenu";
            this.menuContactsSubmenu.Size = new Size(300, 31);
            this.menuContactsSubmenu.TabIndex = 2;
            // 
            // lblMenuContactsBin
            // 
            this.lblMenuContactsBin.AllowDrop = true;
            this.lblMenuContactsBin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMenuContactsBin.Appearance.BackColor = Color.Transparent;
            this.lblMenuContactsBin.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblMenuContactsBin.Appearance.HoverImage = Resources.BinHover;
            this.lblMenuContactsBin.Appearance.Image = Resources.Bin;
            this.lblMenuContactsBin.Appearance.PressedImage = Resources.BinPressed;
            this.lblMenuContactsBin.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblMenuContactsBin.Location = new Point(266, 0);
            this.lblMenuContactsBin.Name = "lblMenuContactsBin";
            this.lblMenuContactsBin.Size = new Size(31, 31);
            this.lblMenuContactsBin.TabIndex = 0;
            this.lblMenuContactsBin.DragDrop += new DragEventHandler(this.lblMenuContactsBin_DragDrop);
            this.lblMenuContactsBin.DragEnter += new DragEventHandler(this.lblMenuContactsBin_DragEnter);
            // 
            // txtFilterContactsBck
            // 
            this.txtFilterContactsBck.AllowDrop = true;
            this.txtFilterContactsBck.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterContactsBck.Appearance.BackColor = Color.Gainsboro;
            this.txtFilterContactsBck.Appearance.Image = (Image)resources.GetObject("txtFilterContactsBck.Appearance.Image");
            this.txtFilterContactsBck.Appearance.Options.UseBackColor = true;
            this.txtFilterContactsBck.Appearance.Options.UseImage = true;
            this.txtFilterContactsBck.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterContactsBck.Controls.Add(this.txtFilterContacts);
            this.txtFilterContactsBck.Controls.Add(this.btnFilterContactsClear);
            this.txtFilterContactsBck.Location = new Point(0, 0);
            this.txtFilterContactsBck.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterContactsBck.MarginLeft = 20;
            this.txtFilterContactsBck.MarginRight = 25;
            this.txtFilterContactsBck.Name = "txtFilterContactsBck";
            this.txtFilterContactsBck.Size = new Size(243, 31);
            this.txtFilterContactsBck.TabIndex = 6;
            this.txtFilterContactsBck.WholeImage = Resources.FilterBackground;
            // 
            // txtFilterContacts
            // 
            this.txtFilterContacts.AllowDrop = true;
            this.txtFilterContacts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterContacts.EditValue = "";
            this.txtFilterContacts.Location = new Point(14, 4);
            this.txtFilterContacts.Name = "txtFilterContacts";
            this.txtFilterContacts.Properties.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.txtFilterContacts.Properties.Appearance.BorderColor = Color.FromArgb(224, 224, 224);
            this.txtFilterContacts.Properties.Appearance.Font = new Font("Century Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtFilterContacts.Properties.Appearance.ForeColor = Color.FromArgb(230, 230, 230);
            this.txtFilterContacts.Properties.Appearance.Options.UseBackColor = true;
            this.txtFilterContacts.Properties.Appearance.Options.UseBorderColor = true;
            this.txtFilterContacts.Properties.Appearance.Options.UseFont = true;
            this.txtFilterContacts.Properties.Appearance.Options.UseForeColor = true;
            this.txtFilterContacts.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterContacts.Size = new Size(180, 20);
            this.txtFilterContacts.TabIndex = 5;
            this.txtFilterContacts.TextChanged += new EventHandler(this.txtFilterContacts_TextChanged);
            // 
            // btnFilterContactsClear
            // 
            this.btnFilterContactsClear.AllowDrop = true;
            this.btnFilterContactsClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFilterContactsClear.Appearance.BackColor = Color.Transparent;
            this.btnFilterContactsClear.Appearance.Font = new Font("Century Gothic", 5F);
            this.btnFilterContactsClear.Appearance.HoverImage = Resources.ClearHover;
            this.btnFilterContactsClear.Appearance.Image = Resources.Clear;
            this.btnFilterContactsClear.Appearance.PressedImage = Resources.ClearPressed;
            this.btnFilterContactsClear.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFilterContactsClear.Location = new Point(194, 4);
            this.btnFilterContactsClear.Name = "btnFilterContactsClear";
            this.btnFilterContactsClear.Size = new Size(20, 20);
            this.btnFilterContactsClear.TabIndex = 0;
            this.btnFilterContactsClear.Click += new EventHandler(this.btnClearFilterContacts_Click);
            // 
            // lblMenuContactsFavorites
            // 
            this.lblMenuContactsFavorites.AllowDrop = true;
            this.lblMenuContactsFavorites.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMenuContactsFavorites.Appearance.BackColor = Color.Transparent;
            this.lblMenuContactsFavorites.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblMenuContactsFavorites.Appearance.HoverImage = Resources.FavoritesHover;
            this.lblMenuContactsFavorites.Appearance.Image = Resources.Favorites;
            this.lblMenuContactsFavorites.Appearance.PressedImage = Resources.FavoritesPressed;
            this.lblMenuContactsFavorites.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblMenuContactsFavorites.Location = new Point(241, 0);
            this.lblMenuContactsFavorites.Name = "lblMenuContactsFavorites";
            this.lblMenuContactsFavorites.Size = new Size(31, 31);
            this.lblMenuContactsFavorites.TabIndex = 0;
            this.lblMenuContactsFavorites.GiveFeedback += new GiveFeedbackEventHandler(this.lblFavorites_GiveFeedback);
            this.lblMenuContactsFavorites.MouseDown += new MouseEventHandler(this.lblFavorites_MouseDown);
            // 
            // tabPageChat
            // 
            this.tabPageChat.Appearance.PageClient.BackColor = Color.Black;
            this.tabPageChat.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageChat.Controls.Add(this.pnlMessages);
            this.tabPageChat.Controls.Add(this.menuChatSubmenu);
            this.tabPageChat.ImageIndex = 2;
            this.tabPageChat.Name = "tabPageChat";
            this.tabPageChat.Size = new Size(300, 328);
            this.tabPageChat.Text = "Chat";
            // 
            // pnlMessages
            // 
            this.pnlMessages.Appearance.BackColor = Color.White;
            this.pnlMessages.Appearance.Options.UseBackColor = true;
            this.pnlMessages.BorderStyle = BorderStyles.NoBorder;
            this.pnlMessages.Dock = DockStyle.Fill;
            this.pnlMessages.Location = new Point(0, 31);
            this.pnlMessages.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMessages.Name = "pnlMessages";
            this.pnlMessages.Size = new Size(300, 297);
            this.pnlMessages.TabIndex = 4;
            // 
            // menuChatSubmenu
            // 
            this.menuChatSubmenu.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.menuChatSubmenu.Appearance.Options.UseBackColor = true;
            this.menuChatSubmenu.BorderStyle = BorderStyles.NoBorder;
            this.menuChatSubmenu.Controls.Add(this.lblMenuChatBin);
            this.menuChatSubmenu.Controls.Add(this.txtFilterChatBck);
            this.menuChatSubmenu.Dock = DockStyle.Top;
            this.menuChatSubmenu.Location = new Point(0, 0);
            this.menuChatSubmenu.Name = "menuChatSubnemu";
            this.menuChatSubmenu.Size = new Size(300, 31);
            this.menuChatSubmenu.TabIndex = 7;
            // 
            // lblMenuChatBin
            // 
            this.lblMenuChatBin.AllowDrop = true;
            this.lblMenuChatBin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMenuChatBin.Appearance.BackColor = Color.Transparent;
            this.lblMenuChatBin.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblMenuChatBin.Appearance.HoverImage = Resources.BinHover;
            this.lblMenuChatBin.Appearance.Image = Resources.Bin;
            this.lblMenuChatBin.Appearance.PressedImage = Resources.BinPressed;
            this.lblMenuChatBin.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblMenuChatBin.Location = new Point(266, 0);
            this.lblMenuChatBin.Name = "lblMenuChatBin";
            this.lblMenuChatBin.Size = new Size(31, 31);
            this.lblMenuChatBin.TabIndex = 9;
            this.lblMenuChatBin.DragDrop += new DragEventHandler(this.lblMenuChatBin_DragDrop);
            this.lblMenuChatBin.DragEnter += new DragEventHandler(this.lblMenuChatBin_DragEnter);
            // 
            // txtFilterChatBck
            // 
            this.txtFilterChatBck.AllowDrop = true;
            this.txtFilterChatBck.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterChatBck.Appearance.BackColor = Color.Gainsboro;
            this.txtFilterChatBck.Appearance.Image = (Image)resources.GetObject("txtFilterChatBck.Appearance.Image");
            this.txtFilterChatBck.Appearance.Options.UseBackColor = true;
            this.txtFilterChatBck.Appearance.Options.UseImage = true;
            this.txtFilterChatBck.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterChatBck.Controls.Add(this.lblFilterChatClear);
            this.txtFilterChatBck.Controls.Add(this.txtFilterChat);
            this.txtFilterChatBck.Location = new Point(0, 0);
            this.txtFilterChatBck.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterChatBck.MarginLeft = 20;
            this.txtFilterChatBck.MarginRight = 25;
            this.txtFilterChatBck.Name = "txtFilterChatBck";
            this.txtFilterChatBck.Size = new Size(266, 31);
            this.txtFilterChatBck.TabIndex = 8;
            this.txtFilterChatBck.WholeImage = Resources.FilterBackground;
            // 
            // lblFilterChatClear
            // 
            this.lblFilterChatClear.AllowDrop = true;
            this.lblFilterChatClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFilterChatClear.Appearance.BackColor = Color.Transparent;
            this.lblFilterChatClear.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblFilterChatClear.Appearance.HoverImage = Resources.ClearHover;
            this.lblFilterChatClear.Appearance.Image = Resources.Clear;
            this.lblFilterChatClear.Appearance.PressedImage = Resources.ClearPressed;
            this.lblFilterChatClear.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblFilterChatClear.Location = new Point(217, 4);
            this.lblFilterChatClear.Name = "lblFilterChatClear";
            this.lblFilterChatClear.Size = new Size(20, 20);
            this.lblFilterChatClear.TabIndex = 8;
            this.lblFilterChatClear.Click += new EventHandler(this.btnClearFilterChat_Click);
            // 
            // txtFilterChat
            // 
            this.txtFilterChat.AllowDrop = true;
            this.txtFilterChat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterChat.EditValue = "";
            this.txtFilterChat.Location = new Point(14, 4);
            this.txtFilterChat.Name = "txtFilterChat";
            this.txtFilterChat.Properties.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.txtFilterChat.Properties.Appearance.BorderColor = Color.FromArgb(224, 224, 224);
            this.txtFilterChat.Properties.Appearance.Font = new Font("Century Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtFilterChat.Properties.Appearance.ForeColor = Color.FromArgb(230, 230, 230);
            this.txtFilterChat.Properties.Appearance.Options.UseBackColor = true;
            this.txtFilterChat.Properties.Appearance.Options.UseBorderColor = true;
            this.txtFilterChat.Properties.Appearance.Options.UseFont = true;
            this.txtFilterChat.Properties.Appearance.Options.UseForeColor = true;
            this.txtFilterChat.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterChat.Size = new Size(203, 20);
            this.txtFilterChat.TabIndex = 7;
            this.txtFilterChat.TextChanged += new EventHandler(this.txtFilterChat_TextChanged);
            // 
            // tabPageKeypad
            // 
            this.tabPageKeypad.Appearance.PageClient.BackColor = Color.WhiteSmoke;
            this.tabPageKeypad.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageKeypad.Controls.Add(this.pnlDialpadBck);
            this.tabPageKeypad.ImageIndex = 4;
            this.tabPageKeypad.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageKeypad.Name = "tabPageKeypad";
            this.tabPageKeypad.Size = new Size(300, 328);
            this.tabPageKeypad.Text = "Keypad";
            // 
            // pnlDialpadBck
            // 
            this.pnlDialpadBck.Appearance.BackColor = Color.WhiteSmoke;
            this.pnlDialpadBck.Appearance.Options.UseBackColor = true;
            this.pnlDialpadBck.BorderStyle = BorderStyles.NoBorder;
            this.pnlDialpadBck.Controls.Add(this.dialpadMain);
            this.pnlDialpadBck.Dock = DockStyle.Fill;
            this.pnlDialpadBck.Location = new Point(0, 0);
            this.pnlDialpadBck.Name = "pnlDialpadBck";
            this.pnlDialpadBck.Size = new Size(300, 328);
            this.pnlDialpadBck.TabIndex = 1;
            // 
            // dialpadMain
            // 
            this.dialpadMain.Appearance.BackColor = Color.White;
            this.dialpadMain.Appearance.Options.UseBackColor = true;
            this.dialpadMain.Contact = null;
            this.dialpadMain.Dock = DockStyle.Fill;
            this.dialpadMain.Location = new Point(0, 0);
            this.dialpadMain.Name = "dialpadMain";
            this.dialpadMain.Size = new Size(300, 328);
            this.dialpadMain.TabIndex = 0;
            this.dialpadMain.Model = null;
            this.dialpadMain.Presenter = null;
            this.dialpadMain.KeyPressed += new EventHandler<DialpadEventArgs>(this.dialpadMain_Clicked);
            // 
            // tabPageRecents
            // 
            this.tabPageRecents.Controls.Add(this.pnlHistory);
            this.tabPageRecents.Controls.Add(this.menuRecentsSubmenu);
            this.tabPageRecents.ImageIndex = 6;
            this.tabPageRecents.Name = "tabPageRecents";
            this.tabPageRecents.Size = new Size(300, 328);
            this.tabPageRecents.Text = "Recents";
            // 
            // pnlHistory
            // 
            this.pnlHistory.Appearance.BackColor = Color.White;
            this.pnlHistory.Appearance.Options.UseBackColor = true;
            this.pnlHistory.BorderStyle = BorderStyles.NoBorder;
            this.pnlHistory.Dock = DockStyle.Fill;
            this.pnlHistory.Location = new Point(0, 31);
            this.pnlHistory.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHistory.Name = "pnlHistory";
            this.pnlHistory.Size = new Size(300, 297);
            this.pnlHistory.TabIndex = 12;
            // 
            // menuRecentsSubmenu
            // 
            this.menuRecentsSubmenu.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.menuRecentsSubmenu.Appearance.Options.UseBackColor = true;
            this.menuRecentsSubmenu.BorderStyle = BorderStyles.NoBorder;
            this.menuRecentsSubmenu.Controls.Add(this.lblMenuRecentsBin);
            this.menuRecentsSubmenu.Controls.Add(this.txtFilterHistoryBck);
            this.menuRecentsSubmenu.Dock = DockStyle.Top;
            this.menuRecentsSubmenu.Location = new Point(0, 0);
            this.menuRecentsSubmenu.Name = "menuRecentsSubmenu";
            this.menuRecentsSubmenu.Size = new Size(300, 31);
            this.menuRecentsSubmenu.TabIndex = 15;
            // 
            // lblMenuRecentsBin
            // 
            this.lblMenuRecentsBin.AllowDrop = true;
            this.lblMenuRecentsBin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMenuRecentsBin.Appearance.BackColor = Color.Transparent;
            this.lblMenuRecentsBin.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblMenuRecentsBin.Appearance.HoverImage = Resources.BinHover;
            this.lblMenuRecentsBin.Appearance.Image = Resources.Bin;
            this.lblMenuRecentsBin.Appearance.PressedImage = Resources.BinPressed;
            this.lblMenuRecentsBin.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblMenuRecentsBin.Location = new Point(266, 0);
            this.lblMenuRecentsBin.Name = "lblMenuRecentsBin";
            this.lblMenuRecentsBin.Size = new Size(31, 31);
            this.lblMenuRecentsBin.TabIndex = 11;
            this.lblMenuRecentsBin.DragDrop += new DragEventHandler(this.lblMenuRecentsBin_DragDrop);
            this.lblMenuRecentsBin.DragEnter += new DragEventHandler(this.lblMenuRecentsBin_DragEnter);
            // 
            // txtFilterHistoryBck
            // 
            this.txtFilterHistoryBck.AllowDrop = true;
            this.txtFilterHistoryBck.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterHistoryBck.Appearance.BackColor = Color.Gainsboro;
            this.txtFilterHistoryBck.Appearance.Image = (Image)resources.GetObject("txtFilterHistoryBck.Appearance.Image");
            this.txtFilterHistoryBck.Appearance.Options.UseBackColor = true;
            this.txtFilterHistoryBck.Appearance.Options.UseImage = true;
            this.txtFilterHistoryBck.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterHistoryBck.Controls.Add(this.lblFilterHistoryClear);
            this.txtFilterHistoryBck.Controls.Add(this.txtFilterHistory);
            this.txtFilterHistoryBck.Location = new Point(0, 0);
            this.txtFilterHistoryBck.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterHistoryBck.MarginLeft = 20;
            this.txtFilterHistoryBck.MarginRight = 25;
            this.txtFilterHistoryBck.Name = "txtFilterHistoryBck";
            this.txtFilterHistoryBck.Size = new Size(266, 31);
            this.txtFilterHistoryBck.TabIndex = 10;
            this.txtFilterHistoryBck.WholeImage = Resources.FilterBackground;
            // 
            // lblFilterHistoryClear
            // 
            this.lblFilterHistoryClear.AllowDrop = true;
            this.lblFilterHistoryClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFilterHistoryClear.Appearance.BackColor = Color.Transparent;
            this.lblFilterHistoryClear.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblFilterHistoryClear.Appearance.HoverImage = Resources.ClearHover;
            this.lblFilterHistoryClear.Appearance.Image = Resources.Clear;
            this.lblFilterHistoryClear.Appearance.PressedImage = Resources.ClearPressed;
            this.lblFilterHistoryClear.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblFilterHistoryClear.Location = new Point(217, 4);
            this.lblFilterHistoryClear.Name = "lblFilterHistoryClear";
            this.lblFilterHistoryClear.Size = new Size(20, 20);
            this.lblFilterHistoryClear.TabIndex = 9;
            this.lblFilterHistoryClear.Click += new EventHandler(this.btnClearFilterHistory_Click);
            // 
            // txtFilterHistory
            // 
            this.txtFilterHistory.AllowDrop = true;
            this.txtFilterHistory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterHistory.EditValue = "";
            this.txtFilterHistory.Location = new Point(14, 4);
            this.txtFilterHistory.Name = "txtFilterHistory";
            this.txtFilterHistory.Properties.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.txtFilterHistory.Properties.Appearance.BorderColor = Color.FromArgb(224, 224, 224);
            this.txtFilterHistory.Properties.Appearance.Font = new Font("Century Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtFilterHistory.Properties.Appearance.ForeColor = Color.FromArgb(230, 230, 230);
            this.txtFilterHistory.Properties.Appearance.Options.UseBackColor = true;
            this.txtFilterHistory.Properties.Appearance.Options.UseBorderColor = true;
            this.txtFilterHistory.Properties.Appearance.Options.UseFont = true;
            this.txtFilterHistory.Properties.Appearance.Options.UseForeColor = true;
            this.txtFilterHistory.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterHistory.Size = new Size(203, 20);
            this.txtFilterHistory.TabIndex = 7;
            this.txtFilterHistory.TextChanged += new EventHandler(this.txtFilterRecents_TextChanged);
            // 
            // tabPageRecordings
            // 
            this.tabPageRecordings.Controls.Add(this.pnlVoicemail);
            this.tabPageRecordings.Controls.Add(this.menuRecordingsSubmenu);
            this.tabPageRecordings.Name = "tabPageRecordings";
            this.tabPageRecordings.Size = new Size(300, 328);
            this.tabPageRecordings.Text = "Recordings";
            // 
            // pnlVoicemail
            // 
            this.pnlVoicemail.Appearance.BackColor = Color.White;
            this.pnlVoicemail.Appearance.Options.UseBackColor = true;
            this.pnlVoicemail.BorderStyle = BorderStyles.NoBorder;
            this.pnlVoicemail.Dock = DockStyle.Fill;
            this.pnlVoicemail.Location = new Point(0, 31);
            this.pnlVoicemail.Margin = new System.Windows.Forms.Padding(0);
            this.pnlVoicemail.Name = "pnlVoicemail";
            this.pnlVoicemail.Size = new Size(300, 297);
            this.pnlVoicemail.TabIndex = 15;
            // 
            // menuRecordingsSubmenu
            // 
            this.menuRecordingsSubmenu.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.menuRecordingsSubmenu.Appearance.Options.UseBackColor = true;
            this.menuRecordingsSubmenu.BorderStyle = BorderStyles.NoBorder;
            this.menuRecordingsSubmenu.Controls.Add(this.lblMenuRecordingsBin);
            this.menuRecordingsSubmenu.Controls.Add(this.txtFilterRecordingsBck);
            this.menuRecordingsSubmenu.Dock = DockStyle.Top;
            this.menuRecordingsSubmenu.Location = new Point(0, 0);
            this.menuRecordingsSubmenu.Name = "menuRecordingsSubmenu";
            this.menuRecordingsSubmenu.Size = new Size(300, 31);
            this.menuRecordingsSubmenu.TabIndex = 16;
            // 
            // lblMenuRecordingsBin
            // 
            this.lblMenuRecordingsBin.AllowDrop = true;
            this.lblMenuRecordingsBin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMenuRecordingsBin.Appearance.BackColor = Color.Transparent;
            this.lblMenuRecordingsBin.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblMenuRecordingsBin.Appearance.HoverImage = Resources.BinHover;
            this.lblMenuRecordingsBin.Appearance.Image = Resources.Bin;
            this.lblMenuRecordingsBin.Appearance.PressedImage = Resources.BinPressed;
            this.lblMenuRecordingsBin.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblMenuRecordingsBin.Location = new Point(266, 0);
            this.lblMenuRecordingsBin.Name = "lblMenuRecordingsBin";
            this.lblMenuRecordingsBin.Size = new Size(31, 31);
            this.lblMenuRecordingsBin.TabIndex = 11;
            this.lblMenuRecordingsBin.DragDrop += new DragEventHandler(this.lblMenuRecordingsBin_DragDrop);
            this.lblMenuRecordingsBin.DragEnter += new DragEventHandler(this.lblMenuRecordingsBin_DragEnter);
            // 
            // txtFilterRecordingsBck
            // 
            this.txtFilterRecordingsBck.AllowDrop = true;
            this.txtFilterRecordingsBck.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterRecordingsBck.Appearance.BackColor = Color.Gainsboro;
            this.txtFilterRecordingsBck.Appearance.Image = (Image)resources.GetObject("txtFilterRecordingsBck.Appearance.Image");
            this.txtFilterRecordingsBck.Appearance.Options.UseBackColor = true;
            this.txtFilterRecordingsBck.Appearance.Options.UseImage = true;
            this.txtFilterRecordingsBck.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterRecordingsBck.Controls.Add(this.lblFilterRecordingsClear);
            this.txtFilterRecordingsBck.Controls.Add(this.txtFilterRecordings);
            this.txtFilterRecordingsBck.Location = new Point(0, 0);
            this.txtFilterRecordingsBck.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterRecordingsBck.MarginLeft = 20;
            this.txtFilterRecordingsBck.MarginRight = 25;
            this.txtFilterRecordingsBck.Name = "txtFilterRecordingsBck";
            this.txtFilterRecordingsBck.Size = new Size(266, 31);
            this.txtFilterRecordingsBck.TabIndex = 10;
            this.txtFilterRecordingsBck.WholeImage = Resources.FilterBackground;
            // 
            // lblFilterRecordingsClear
            // 
            this.lblFilterRecordingsClear.AllowDrop = true;
            this.lblFilterRecordingsClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFilterRecordingsClear.Appearance.BackColor = Color.Transparent;
            this.lblFilterRecordingsClear.Appearance.Font = new Font("Century Gothic", 5F);
            this.lblFilterRecordingsClear.Appearance.HoverImage = Resources.ClearHover;
            this.lblFilterRecordingsClear.Appearance.Image = Resources.Clear;
            this.lblFilterRecordingsClear.Appearance.PressedImage = Resources.ClearPressed;
            this.lblFilterRecordingsClear.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblFilterRecordingsClear.Location = new Point(217, 4);
            this.lblFilterRecordingsClear.Name = "lblFilterRecordingsClear";
            this.lblFilterRecordingsClear.Size = new Size(20, 20);
            this.lblFilterRecordingsClear.TabIndex = 9;
            this.lblFilterRecordingsClear.Click += new EventHandler(this.btnClearFilterRecordings_Click);
            // 
            // txtFilterRecordings
            // 
            this.txtFilterRecordings.AllowDrop = true;
            this.txtFilterRecordings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilterRecordings.EditValue = "";
            this.txtFilterRecordings.Location = new Point(14, 4);
            this.txtFilterRecordings.Name = "txtFilterRecordings";
            this.txtFilterRecordings.Properties.Appearance.BackColor = Color.FromArgb(96, 96, 96);
            this.txtFilterRecordings.Properties.Appearance.BorderColor = Color.FromArgb(224, 224, 224);
            this.txtFilterRecordings.Properties.Appearance.Font = new Font("Century Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtFilterRecordings.Properties.Appearance.ForeColor = Color.FromArgb(230, 230, 230);
            this.txtFilterRecordings.Properties.Appearance.Options.UseBackColor = true;
            this.txtFilterRecordings.Properties.Appearance.Options.UseBorderColor = true;
            this.txtFilterRecordings.Properties.Appearance.Options.UseFont = true;
            this.txtFilterRecordings.Properties.Appearance.Options.UseForeColor = true;
            this.txtFilterRecordings.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtFilterRecordings.Size = new Size(203, 20);
            this.txtFilterRecordings.TabIndex = 7;
            this.txtFilterRecordings.TextChanged += new EventHandler(this.txtFilterRecordings_TextChanged);
            // 
            // tabPageMore
            // 
            this.tabPageMore.Appearance.PageClient.BackColor = Color.WhiteSmoke;
            this.tabPageMore.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageMore.Controls.Add(this.pnlHelp);
            this.tabPageMore.Controls.Add(this.pnlSettings);
            this.tabPageMore.Controls.Add(this.pnlPersonalData);
            this.tabPageMore.Name = "tabPageMore";
            this.tabPageMore.Padding = new System.Windows.Forms.Padding(0, 1, 1, 0);
            this.tabPageMore.Size = new Size(300, 328);
            this.tabPageMore.Text = "More";
            // 
            // pnlHelp
            // 
            this.pnlHelp.Appearance.BackColor = Color.White;
            this.pnlHelp.Appearance.Options.UseBackColor = true;
            this.pnlHelp.Dock = DockStyle.Top;
            this.pnlHelp.Location = new Point(0, 196);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new Size(299, 125);
            this.pnlHelp.TabIndex = 3;
            this.pnlHelp.Model = null;
            this.pnlHelp.Presenter = null;
            // 
            // pnlSettings
            // 
            this.pnlSettings.Appearance.BackColor = Color.White;
            this.pnlSettings.Appearance.Options.UseBackColor = true;
            this.pnlSettings.Dock = DockStyle.Top;
            this.pnlSettings.Location = new Point(0, 87);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new Size(299, 109);
            this.pnlSettings.TabIndex = 3;
            this.pnlSettings.setPresenter(null);
            this.pnlSettings.SettingsClicked += new EventHandler(this.pnlSettings_SettingsClicked);
            // 
            // pnlPersonalData
            // 
            this.pnlPersonalData.Appearance.BackColor = Color.White;
            this.pnlPersonalData.Appearance.Options.UseBackColor = true;
            this.pnlPersonalData.BackgroundImageLayout = ImageLayout.Center;
            this.pnlPersonalData.Dock = DockStyle.Top;
            this.pnlPersonalData.Location = new Point(0, 1);
            this.pnlPersonalData.Name = "pnlPersonalData";
            this.pnlPersonalData.Size = new Size(299, 86);
            this.pnlPersonalData.TabIndex = 2;
            this.pnlPersonalData.Visible = false;
            this.pnlPersonalData.PhotoClicked += new EventHandler(this.pnlPersonalData_PhotoClicked);
            this.pnlPersonalData.BalanceClicked += new EventHandler(this.pnlPersonalData_BalanceClicked);
            this.pnlPersonalData.NumberClicked += new EventHandler(this.pnlPersonalData_NumberClicked);
            this.pnlPersonalData.BuyCreditClicked += new EventHandler(this.pnlPersonalData_BuyCreditClicked);
            this.pnlPersonalData.NameEdited += new EventHandler<LabelEditEventArgs>(this.pnlPersonalData_NameEdited);
            this.pnlPersonalData.AvatarChanged += new EventHandler<LabelEditEventArgs>(this.pnlPersonalData_AvatarChanged);
            this.pnlPersonalData.UpdatesFinished += delegate { this.webApiGetProfile(); };
            this.pnlPersonalData.RemoveAccountClicked += delegate { this.removeWebApi(); };
            // 
            // tabPageInvite
            // 
            this.tabPageInvite.Appearance.PageClient.BackColor = Color.WhiteSmoke;
            this.tabPageInvite.Appearance.PageClient.Options.UseBackColor = true;
            this.tabPageInvite.Controls.Add(this.pnlInvite);
            this.tabPageInvite.Name = "tabPageInvite";
            this.tabPageInvite.Padding = new System.Windows.Forms.Padding(0, 1, 1, 0);
            this.tabPageInvite.Size = new Size(300, 328);
            this.tabPageInvite.Text = "Invite";
            // 
            // pnlInvite
            // 
            this.pnlInvite.Appearance.BackColor = Color.White;
            this.pnlInvite.Appearance.Options.UseBackColor = true;
            this.pnlInvite.Dock = DockStyle.Fill;
            this.pnlInvite.Location = new Point(0, 1);
            this.pnlInvite.Name = "pnlInvite";
            this.pnlInvite.Size = new Size(299, 327);
            this.pnlInvite.TabIndex = 4;
            // 
            // pnlTopMenuUser
            // 
            this.pnlTopMenuUser.Appearance.BackColor = Color.FromArgb(243, 243, 243);
            this.pnlTopMenuUser.Appearance.Options.UseBackColor = true;
            this.pnlTopMenuUser.BackgroundImage = Resources.TopMenuUserBackground;
            this.pnlTopMenuUser.BackgroundImageLayout = ImageLayout.None;
            this.pnlTopMenuUser.Comment = "";
            this.pnlTopMenuUser.Dock = DockStyle.Top;
            this.pnlTopMenuUser.ShowEditButton = false;
            this.pnlTopMenuUser.ShowStatusMessage = false;
            this.pnlTopMenuUser.Location = new Point(46, 0);
            this.pnlTopMenuUser.Name = "pnlTopMenuUser";
            this.pnlTopMenuUser.Size = new Size(300, 100);
            this.pnlTopMenuUser.TabIndex = 0;
            this.pnlTopMenuUser.NameEditing += new LabelEditEventHandler(this.pnlTopMenuUser_NameEditing);
            this.pnlTopMenuUser.AvatarClicked += new EventHandler(this.pnlTopMenuUser_AvatarClicked);
            this.pnlTopMenuUser.StatusClicked += new EventHandler(this.pnlTopMenuUser_StatusClicked);
            this.pnlTopMenuUser.BalanceClicked += new EventHandler(this.pnlTopMenuUser_BalanceClicked);
            this.pnlTopMenuUser.ProfileClicked += new EventHandler(this.pnlTopMenuUser_ProfileClicked);
            // 
            // pnlLeft
            // 
            this.pnlLeft.Appearance.BackColor = Color.White;
            this.pnlLeft.Appearance.Options.UseBackColor = true;
            this.pnlLeft.BorderStyle = BorderStyles.NoBorder;
            this.pnlLeft.Controls.Add(this.tabControlSections);
            this.pnlLeft.Controls.Add(this.pnlReturnToCall);
            this.pnlLeft.Controls.Add(this.pnlNoInternet);
            this.pnlLeft.Controls.Add(this.pnlTopMenuUser);
            this.pnlLeft.Controls.Add(this.pnlMainMenu);
            this.pnlLeft.Dock = DockStyle.Left;
            this.pnlLeft.Location = new Point(0, 33);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new Size(346, 525);
            this.pnlLeft.TabIndex = 6;
            // 
            // pnlReturnToCall
            // 
            this.pnlReturnToCall.BackColor = Color.White;
            this.pnlReturnToCall.Dock = DockStyle.Top;
            this.pnlReturnToCall.ForeColor = Color.CornflowerBlue;
            this.pnlReturnToCall.Location = new Point(46, 134);
            this.pnlReturnToCall.Name = "pnlReturnToCall";
            this.pnlReturnToCall.Size = new Size(300, 40);
            this.pnlReturnToCall.TabIndex = 20;
            this.pnlReturnToCall.ReturnClicked += new EventHandler(this.pnlReturnToCall_ButtonReturnClicked);
            // 
            // pnlNoInternet
            // 
            this.pnlNoInternet.Appearance.BackColor = Color.FromArgb(248, 55, 87);
            this.pnlNoInternet.Appearance.Options.UseBackColor = true;
            this.pnlNoInternet.Dock = DockStyle.Top;
            this.pnlNoInternet.Location = new Point(46, 100);
            this.pnlNoInternet.Name = "pnlNoInternet";
            this.pnlNoInternet.Size = new Size(300, 34);
            this.pnlNoInternet.TabIndex = 19;
            // 
            // pnlMainMenu
            // 
            this.pnlMainMenu.AllowDrop = true;
            this.pnlMainMenu.BackgroundImage = (Image)resources.GetObject("pnlMainMenu.BackgroundImage");
            this.pnlMainMenu.Dock = DockStyle.Left;
            this.pnlMainMenu.Location = new Point(0, 0);
            this.pnlMainMenu.Name = "pnlMainMenu";
            this.pnlMainMenu.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.pnlMainMenu.Size = new Size(46, 525);
            this.pnlMainMenu.TabIndex = 19;
            this.pnlMainMenu.MainMenuEvent += new MainMenuEventHandler(this.selectMenuPage);
            // 
            // formTopBorder
            // 
            this.formTopBorder.Appearance.BackColor = Color.FromArgb(140, 140, 140);
            this.formTopBorder.Appearance.BackColor2 = Color.FromArgb(140, 140, 140);
            this.formTopBorder.Appearance.BorderColor = Color.FromArgb(140, 140, 140);
            this.formTopBorder.Appearance.Options.UseBackColor = true;
            this.formTopBorder.Appearance.Options.UseBorderColor = true;
            this.formTopBorder.BorderStyle = BorderStyles.NoBorder;
            this.formTopBorder.Cursor = Cursors.SizeNS;
            this.formTopBorder.Dock = DockStyle.Top;
            this.formTopBorder.Location = new Point(0, 0);
            this.formTopBorder.Margin = new System.Windows.Forms.Padding(0);
            this.formTopBorder.Name = "formTopBorder";
            this.formTopBorder.Size = new Size(640, 5);
            this.formTopBorder.TabIndex = 18;
            this.formTopBorder.MouseDown += new MouseEventHandler(this.resizeGrip_MouseDown);
            this.formTopBorder.MouseMove += new MouseEventHandler(this.resizeGrip_MouseMove);
            this.formTopBorder.MouseUp += new MouseEventHandler(this.resizeGrip_MouseUp);
            // 
            // formTitleBar
            // 
            this.formTitleBar.Appearance.BackColor = Color.FromArgb(140, 140, 140);
            this.formTitleBar.Appearance.BackColor2 = Color.FromArgb(140, 140, 140);
            this.formTitleBar.Appearance.BorderColor = Color.FromArgb(140, 140, 140);
            this.formTitleBar.Appearance.Options.UseBackColor = true;
            this.formTitleBar.Appearance.Options.UseBorderColor = true;
            this.formTitleBar.BorderStyle = BorderStyles.NoBorder;
            this.formTitleBar.Controls.Add(this.btnFormHideRight);
            this.formTitleBar.Controls.Add(this.btnFormMinimize);
            this.formTitleBar.Controls.Add(this.btnFormRestore);
            this.formTitleBar.Controls.Add(this.btnFormMaximize);
            this.formTitleBar.Controls.Add(this.btnFormClose);
            this.formTitleBar.Controls.Add(this.btnFormIcon);
            this.formTitleBar.Controls.Add(this.lblFormCaption);
            this.formTitleBar.Dock = DockStyle.Top;
            this.formTitleBar.Location = new Point(0, 5);
            this.formTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.formTitleBar.Name = "formTitleBar";
            this.formTitleBar.Size = new Size(640, 28);
            this.formTitleBar.TabIndex = 19;
            this.formTitleBar.DoubleClick += new EventHandler(this.maximizeRestoreToggle_Click);
            this.formTitleBar.MouseDown += new MouseEventHandler(this.titleBar_MouseDown);
            this.formTitleBar.MouseMove += new MouseEventHandler(this.titleBar_MouseMove);
            this.formTitleBar.MouseUp += new MouseEventHandler(this.titleBar_MouseUp);
            // 
            // btnFormHideRight
            // 
            this.btnFormHideRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormHideRight.Appearance.DisabledImage = Resources.HideRight;
            this.btnFormHideRight.Appearance.HoverImage = Resources.HideRightHover;
            this.btnFormHideRight.Appearance.Image = Resources.HideRight;
            this.btnFormHideRight.Appearance.PressedImage = Resources.HideRightPressed;
            this.btnFormHideRight.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormHideRight.BorderStyle = BorderStyles.NoBorder;
            this.btnFormHideRight.Location = new Point(546, 5);
            this.btnFormHideRight.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormHideRight.Name = "btnFormHideRight";
            this.btnFormHideRight.Size = new Size(20, 20);
            this.btnFormHideRight.TabIndex = 5;
            this.btnFormHideRight.Visible = false;
            this.btnFormHideRight.Click += new EventHandler(this.btnFormHideRight_Click);
            // 
            // btnFormMinimize
            // 
            this.btnFormMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormMinimize.Appearance.DisabledImage = Resources.Minimize;
            this.btnFormMinimize.Appearance.HoverImage = Resources.MinimizeHover;
            this.btnFormMinimize.Appearance.Image = Resources.Minimize;
            this.btnFormMinimize.Appearance.PressedImage = Resources.MinimizePressed;
            this.btnFormMinimize.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormMinimize.BorderStyle = BorderStyles.NoBorder;
            this.btnFormMinimize.Location = new Point(575, 5);
            this.btnFormMinimize.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormMinimize.Name = "btnFormMinimize";
            this.btnFormMinimize.Size = new Size(20, 20);
            this.btnFormMinimize.TabIndex = 5;
            this.btnFormMinimize.Click += new EventHandler(this.minimizeButton_Click);
            // 
            // btnFormRestore
            // 
            this.btnFormRestore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormRestore.Appearance.DisabledImage = Resources.Restore;
            this.btnFormRestore.Appearance.HoverImage = Resources.RestoreHover;
            this.btnFormRestore.Appearance.Image = Resources.Restore;
            this.btnFormRestore.Appearance.PressedImage = Resources.RestorePressed;
            this.btnFormRestore.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormRestore.BorderStyle = BorderStyles.NoBorder;
            this.btnFormRestore.Location = new Point(596, 5);
            this.btnFormRestore.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormRestore.Name = "btnFormRestore";
            this.btnFormRestore.Size = new Size(20, 20);
            this.btnFormRestore.TabIndex = 5;
            this.btnFormRestore.Visible = false;
            this.btnFormRestore.Click += new EventHandler(this.restoreButton_Click);
            // 
            // btnFormMaximize
            // 
            this.btnFormMaximize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormMaximize.Appearance.HoverImage = Resources.MaximizeHover;
            this.btnFormMaximize.Appearance.Image = Resources.Maximize;
            this.btnFormMaximize.Appearance.PressedImage = Resources.MaximizePressed;
            this.btnFormMaximize.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormMaximize.BorderStyle = BorderStyles.NoBorder;
            this.btnFormMaximize.Location = new Point(595, 5);
            this.btnFormMaximize.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormMaximize.Name = "btnFormMaximize";
            this.btnFormMaximize.Size = new Size(20, 20);
            this.btnFormMaximize.TabIndex = 5;
            this.btnFormMaximize.Click += new EventHandler(this.maximizeButton_Click);
            // 
            // btnFormClose
            // 
            this.btnFormClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormClose.Appearance.DisabledImage = Resources.Close;
            this.btnFormClose.Appearance.HoverImage = Resources.CloseHover;
            this.btnFormClose.Appearance.Image = Resources.Close;
            this.btnFormClose.Appearance.PressedImage = Resources.ClosePressed;
            this.btnFormClose.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormClose.BorderStyle = BorderStyles.NoBorder;
            this.btnFormClose.Location = new Point(615, 5);
            this.btnFormClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormClose.Name = "btnFormClose";
            this.btnFormClose.Size = new Size(20, 20);
            this.btnFormClose.TabIndex = 5;
            this.btnFormClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnFormIcon
            // 
            this.btnFormIcon.Appearance.HoverImage = Resources.FormIcon;
            this.btnFormIcon.Appearance.Image = Resources.FormIcon;
            this.btnFormIcon.Appearance.PressedImage = Resources.FormIcon;
            this.btnFormIcon.AutoSizeMode = LabelAutoSizeMode.None;
            this.btnFormIcon.BorderStyle = BorderStyles.NoBorder;
            this.btnFormIcon.Location = new Point(1, 4);
            this.btnFormIcon.Margin = new System.Windows.Forms.Padding(0);
            this.btnFormIcon.Name = "btnFormIcon";
            this.btnFormIcon.Size = new Size(24, 24);
            this.btnFormIcon.TabIndex = 5;
            this.btnFormIcon.Click += new EventHandler(this.btnFormIcon_Click);
            // 
            // lblFormCaption
            // 
            this.lblFormCaption.Appearance.Font = new Font("Century Gothic", 8.25F, FontStyle.Bold);
            this.lblFormCaption.Appearance.Image = Resources.FormCaptionIcon;
            this.lblFormCaption.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblFormCaption.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblFormCaption.Location = new Point(28, 6);
            this.lblFormCaption.Name = "lblFormCaption";
            this.lblFormCaption.Size = new Size(100, 22);
            this.lblFormCaption.TabIndex = 0;
            this.lblFormCaption.MouseDown += new MouseEventHandler(this.titleBar_MouseDown);
            this.lblFormCaption.MouseMove += new MouseEventHandler(this.titleBar_MouseMove);
            this.lblFormCaption.MouseUp += new MouseEventHandler(this.titleBar_MouseUp);
            // 
            // pnlRight
            // 
            this.pnlRight.Appearance.BackColor = Color.WhiteSmoke;
            this.pnlRight.Appearance.Options.UseBackColor = true;
            this.pnlRight.BorderStyle = BorderStyles.NoBorder;
            this.pnlRight.Dock = DockStyle.Fill;
            this.pnlRight.Location = new Point(351, 33);
            this.pnlRight.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.pnlRight.Size = new Size(289, 525);
            this.pnlRight.TabIndex = 7;
            this.pnlRight.ControlAdded += new ControlEventHandler(this.pnlRight_ControlAdded);
            // 
            // splitterMain
            // 
            this.splitterMain.Appearance.BackColor = Color.White;
            this.splitterMain.Appearance.Options.UseBackColor = true;
            this.splitterMain.Location = new Point(346, 33);
            this.splitterMain.MinSize = 200;
            this.splitterMain.Name = "splitterMain";
            this.splitterMain.Size = new Size(5, 525);
            this.splitterMain.TabIndex = 20;
            this.splitterMain.TabStop = false;
            this.splitterMain.SplitterMoved += new SplitterEventHandler(this.splitter_SplitterMoved);
            // 
            // pnlGlobalHider
            // 
            this.pnlGlobalHider.Appearance.BackColor = Color.Lime;
            this.pnlGlobalHider.Appearance.Options.UseBackColor = true;
            this.pnlGlobalHider.BorderStyle = BorderStyles.NoBorder;
            this.pnlGlobalHider.Controls.Add(this.pnlGlobalConfirm);
            this.pnlGlobalHider.Location = new Point(400, 50);
            this.pnlGlobalHider.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGlobalHider.Name = "pnlGlobalHider";
            this.pnlGlobalHider.Size = new Size(180, 130);
            this.pnlGlobalHider.TabIndex = 21;
            this.pnlGlobalHider.Visible = false;
            // 
            // pnlGlobalConfirm
            // 
            this.pnlGlobalConfirm.AllowDrop = true;
            this.pnlGlobalConfirm.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.pnlGlobalConfirm.Appearance.Options.UseBackColor = true;
            this.pnlGlobalConfirm.Location = new Point(27, 17);
            this.pnlGlobalConfirm.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGlobalConfirm.Name = "pnlGlobalConfirm";
            this.pnlGlobalConfirm.Size = new Size(139, 93);
            this.pnlGlobalConfirm.TabIndex = 21;
            // 
            // pnlTutorial
            // 
            this.pnlTutorial.Appearance.BackColor = Color.Azure;
            this.pnlTutorial.Appearance.Options.UseBackColor = true;
            this.pnlTutorial.Location = new Point(400, 250);
            this.pnlTutorial.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTutorial.Name = "pnlTutorial";
            this.pnlTutorial.Size = new Size(180, 130);
            this.pnlTutorial.TabIndex = 22;
            this.pnlTutorial.Model = null;
            this.pnlTutorial.Presenter = null;
            this.pnlTutorial.Visible = false;
            this.pnlTutorial.Finished += new EventHandler(this.pnlTutorial_BtnNextClicked);
            this.pnlTutorial.Skipped += new EventHandler(this.pnlTutorial_BtnSkipClicked);
            // 
            // timerMove
            // 
            this.timerMove.Interval = 125;
            this.timerMove.Tick += new EventHandler(this.timerMove_Tick);
            // 
            // contextMenuStripNotify
            // 
            this.contextMenuStripNotify.Items.AddRange(new ToolStripItem[] {
                this.toolStripNotifyRestore,
                this.toolStripNotifyClose,
                this.toolStripMenuSignOut});
            this.contextMenuStripNotify.Name = "contextMenuStripNotify";
            this.contextMenuStripNotify.Size = new Size(134, 70);
            // 
            // toolStripNotifyRestore
            // 
            this.toolStripNotifyRestore.Image = Resources.NotifyOpen;
            this.toolStripNotifyRestore.Name = "toolStripNotifyRestore";
            this.toolStripNotifyRestore.Size = new Size(133, 22);
            this.toolStripNotifyRestore.Text = "Open";
            this.toolStripNotifyRestore.Click += new EventHandler(this.trayMenuShow_Click);
            // 
            // toolStripNotifyClose
            // 
            this.toolStripNotifyClose.Image = Resources.NotifyQuit;
            this.toolStripNotifyClose.Name = "toolStripNotifyClose";
            this.toolStripNotifyClose.Size = new Size(133, 22);
            this.toolStripNotifyClose.Text = "Quit Vippie";
            this.toolStripNotifyClose.Click += new EventHandler(this.exitMenuItem_Click);
            // 
            // toolStripMenuSignOut
            // 
            this.toolStripMenuSignOut.Enabled = false;
            this.toolStripMenuSignOut.Image = Resources.SignOut;
            this.toolStripMenuSignOut.Name = "toolStripMenuSignOut";
            this.toolStripMenuSignOut.Size = new Size(133, 22);
            this.toolStripMenuSignOut.Text = "Sign out";
            this.toolStripMenuSignOut.Click += new EventHandler(this.toolStripMenuSignOut_Click);
            // 
            // VippieMainForm
            // 
            this.AllowDrop = true;
            this.AllowFormGlass = DefaultBoolean.False;
            this.Appearance.Font = new Font("Century Gothic", 30F);
            this.Appearance.ForeColor = Color.Transparent;
            this.Appearance.Options.UseFont = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(640, 558);
            this.Controls.Add(this.pnlGlobalHider);
            this.Controls.Add(this.pnlTutorial);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.splitterMain);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.formTitleBar);
            this.Controls.Add(this.formTopBorder);
            this.MinimumSize = new Size(198, 443);
            this.Name = "VippieMainForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Activated += new EventHandler(this.VippieMainForm_Activated);
            this.Deactivate += new EventHandler(this.VippieMainForm_Deactivate);
            this.FormClosing += new FormClosingEventHandler(this.VippieMainForm_FormClosing);
            this.ResizeEnd += new EventHandler(this.VippieMainForm_ResizeEnd);
            this.SizeChanged += new EventHandler(this.VippieMainForm_SizeChanged);
            this.VisibleChanged += new EventHandler(this.VippieMainForm_VisibleChanged);
            this.Resize += new EventHandler(this.VippieMainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlSections)).EndInit();
            this.tabControlSections.ResumeLayout(false);
            this.tabPageContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlContacts)).EndInit();
            this.panelControlContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContactsBck)).EndInit();
            this.pnlContactsBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContacts)).EndInit();
            this.pnlContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlAddcontactBck)).EndInit();
            this.pnlAddcontactBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.menuContactsSubmenu)).EndInit();
            this.menuContactsSubmenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterContactsBck)).EndInit();
            this.txtFilterContactsBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterContacts.Properties)).EndInit();
            this.tabPageChat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuChatSubmenu)).EndInit();
            this.menuChatSubmenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterChatBck)).EndInit();
            this.txtFilterChatBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterChat.Properties)).EndInit();
            this.tabPageKeypad.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlDialpadBck)).EndInit();
            this.pnlDialpadBck.ResumeLayout(false);
            this.tabPageRecents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuRecentsSubmenu)).EndInit();
            this.menuRecentsSubmenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterHistoryBck)).EndInit();
            this.txtFilterHistoryBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterHistory.Properties)).EndInit();
            this.tabPageRecordings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlVoicemail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuRecordingsSubmenu)).EndInit();
            this.menuRecordingsSubmenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRecordingsBck)).EndInit();
            this.txtFilterRecordingsBck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRecordings.Properties)).EndInit();
            this.tabPageMore.ResumeLayout(false);
            this.tabPageInvite.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formTopBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTitleBar)).EndInit();
            this.formTitleBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlGlobalHider)).EndInit();
            this.pnlGlobalHider.ResumeLayout(false);
            this.contextMenuStripNotify.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private DefaultLookAndFeel defaultLookAndFeel;
        private XtraTabControl tabControlSections;
        private XtraTabPage tabPageContacts;
        private PanelControl panelControlContacts;
        private PanelControl pnlContactsBck;
        private PanelControl pnlContacts;
        private ContactsEmptyPanel pnlContactsEmpty;
        private PanelControl pnlAddcontactBck;
        private LabelControl btnAddContact;
        private PanelControl menuContactsSubmenu;
        private LabelControl lblMenuContactsBin;
        private PanelTilesFromImageHor txtFilterContactsBck;
        private TextEdit txtFilterContacts;
        private LabelControl btnFilterContactsClear;
        private LabelControl lblMenuContactsFavorites;
        private XtraTabPage tabPageChat;
        private PanelControl pnlMessages;
        private PanelControl menuChatSubmenu;
        private LabelControl lblMenuChatBin;
        private PanelTilesFromImageHor txtFilterChatBck;
        private LabelControl lblFilterChatClear;
        private TextEdit txtFilterChat;
        private XtraTabPage tabPageKeypad;
        private PanelControl pnlDialpadBck;
        private DialpadControl dialpadMain;
        private XtraTabPage tabPageRecents;
        private PanelControl pnlHistory;
        private PanelControl menuRecentsSubmenu;
        private LabelControl lblMenuRecentsBin;
        private PanelTilesFromImageHor txtFilterHistoryBck;
        private LabelControl lblFilterHistoryClear;
        private TextEdit txtFilterHistory;
        private XtraTabPage tabPageRecordings;
        private PanelControl pnlVoicemail;
        private PanelControl menuRecordingsSubmenu;
        private LabelControl lblMenuRecordingsBin;
        private PanelTilesFromImageHor txtFilterRecordingsBck;
        private LabelControl lblFilterRecordingsClear;
        private TextEdit txtFilterRecordings;
        private XtraTabPage tabPageMore;
        private HelpPanel pnlHelp;
        private SettingsPanel pnlSettings;
        private PersonalDataPanel pnlPersonalData;
        private XtraTabPage tabPageInvite;
        private InvitePanel pnlInvite;
        private TopMenuUserPanel pnlTopMenuUser;
        private PanelControl pnlLeft;
        private ReturnToCallPanel pnlReturnToCall;
        private NoInternetPanel pnlNoInternet;
        private MainMenuMenu pnlMainMenu;
        private FormBorderPanel formTopBorder;
        private FormBorderPanel formTitleBar;
        private LabelControl btnFormHideRight;
        private LabelControl btnFormMinimize;
        private LabelControl btnFormRestore;
        private LabelControl btnFormMaximize;
        private LabelControl btnFormClose;
        private LabelControl btnFormIcon;
        private LabelControl lblFormCaption;
        private PanelControl pnlRight;
        private SplitterControl splitterMain;
        private PanelControl pnlGlobalHider;
        private GlobalConfirmPanel pnlGlobalConfirm;
        private TutorialPanel pnlTutorial;
        private System.Windows.Forms.Timer timerMove;
        private ContextMenuStrip contextMenuStripNotify;
        private ToolStripMenuItem toolStripNotifyRestore;
        private ToolStripMenuItem toolStripNotifyClose;
        private ToolStripMenuItem toolStripMenuSignOut;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
