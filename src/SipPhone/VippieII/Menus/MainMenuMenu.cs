/*
 * Builds a vertical menu strip from seven MainMenuSubMenu controls, relays their MainMenuEvent to
 * its own subscribers, tracks which main entry is selected, and blinks indicator badges on
 * entries. Callers start or stop an indicator by menu and item. Each request is stored in a
 * mutex-guarded dictionary under the key menu*10+item. A 200 ms Windows Forms timer then
 * alternates active badges between states 1 and 2, resets stopped ones to 0, and stops itself once
 * nothing is left. Help and Invite start hidden, and the captions are filled in after the layout
 * is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using SipPhone.VippieII.Menus;
using SipPhone.VippieII.Properties;
using SkinResources = Skins.Properties.Resources;

namespace SipPhone.VippieII.Menus {
    internal class MainMenuMenu : XtraUserControl {
        #region Members
        private IContainer components;
        private MainMenuSubMenu subContacts;
        private MainMenuSubMenu subMessages;
        private MainMenuSubMenu subDialpad;
        private MainMenuSubMenu subRecents;
        private MainMenuSubMenu subMore;
        private MainMenuSubMenu subInvite;
        private System.Windows.Forms.Timer restoreTimer;
        private MainMenuSubMenu subHelp;
        /// <summary>
        /// Current main entry, written only by SetSelection and read by Selection and SubSelection;
        /// until then it holds the enum's default value.
        /// </summary>
        private MainMenuSelectionEnum selection;
        #endregion

        #region Construction
        /// <summary>
        /// InitializeStrings must follow InitializeComponent, because it writes captions into
        /// sub-menus that InitializeComponent creates.
        /// </summary>
        public MainMenuMenu() {
            InitializeComponent();
            InitializeStrings();
        } //New

        /// <summary>
        /// components owns restoreTimer, so disposing it also ends the blink ticks.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //Dispose

        /// <summary>
        /// The top-docked Locations stack by cumulative height: contacts at 0 with height 163,
        /// messages at 163, dialpad at 163+43=206, recents at 206+43=249, more at 249+123=372.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.restoreTimer = new System.Windows.Forms.Timer(this.components);
            this.subHelp = new MainMenuSubMenu();
            this.subInvite = new MainMenuSubMenu();
            this.subMore = new MainMenuSubMenu();
            this.subRecents = new MainMenuSubMenu();
            this.subDialpad = new MainMenuSubMenu();
            this.subMessages = new MainMenuSubMenu();
            this.subContacts = new MainMenuSubMenu();
            this.SuspendLayout();
            // 
            // restoreTimer
            // 
            this.restoreTimer.Interval = 200;
            this.restoreTimer.Tick += new EventHandler(this.RestoreTimer_Tick);
            // 
            // subHelp
            // 
            this.subHelp.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subHelp.Appearance.Options.UseBackColor = true;
            this.subHelp.BackgroundImageLayout = ImageLayout.Center;
            this.subHelp.SetSub1Image(null);
            this.subHelp.SetSub1HoverImage(null);
            this.subHelp.SetSub1SelectedImage(null);
            this.subHelp.SetSub2Image(null);
            this.subHelp.SetSub2HoverImage(null);
            this.subHelp.SetSub2SelectedImage(null);
            this.subHelp.SetSub3Image(null);
            this.subHelp.SetSub3HoverImage(null);
            this.subHelp.SetSub3SelectedImage(null);
            this.subHelp.SetSub4Image(null);
            this.subHelp.SetSub4HoverImage(null);
            this.subHelp.SetSub4SelectedImage(null);
            this.subHelp.SetMainImage(SkinResources.MenuHelp);
            this.subHelp.SetMainHoverImage(SkinResources.MenuHelpHover);
            this.subHelp.SetMainSelectedImage(SkinResources.MenuHelpSelected);
            this.subHelp.SetSub1Indicator(0);
            this.subHelp.SetSub2Indicator(0);
            this.subHelp.SetSub3Indicator(0);
            this.subHelp.SetSub4Indicator(0);
            this.subHelp.SetMainIndicator(0);
            this.subHelp.SetSubItemCount(0);
            this.subHelp.SetItemHeight(40);
            this.subHelp.Dock = DockStyle.Bottom;
            this.subHelp.Location = new Point(3, 535);
            this.subHelp.Margin = new Padding(0);
            this.subHelp.Name = "subHelp";
            this.subHelp.Padding = new Padding(0, 3, 0, 0);
            this.subHelp.Size = new Size(40, 40);
            this.subHelp.MenuSelection = MainMenuSelectionEnum.mmsHelp;
            this.subHelp.TabIndex = 11;
            this.subHelp.SetSub1Caption("");
            this.subHelp.SetSub2Caption("");
            this.subHelp.SetSub3Caption("");
            this.subHelp.SetSub4Caption("");
            this.subHelp.SetCaption("");
            this.subHelp.Visible = false;
            this.subHelp.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subInvite
            // 
            this.subInvite.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subInvite.Appearance.Options.UseBackColor = true;
            this.subInvite.BackgroundImageLayout = ImageLayout.Center;
            this.subInvite.SetSub1Image(null);
            this.subInvite.SetSub1HoverImage(null);
            this.subInvite.SetSub1SelectedImage(null);
            this.subInvite.SetSub2Image(null);
            this.subInvite.SetSub2HoverImage(null);
            this.subInvite.SetSub2SelectedImage(null);
            this.subInvite.SetSub3Image(null);
            this.subInvite.SetSub3HoverImage(null);
            this.subInvite.SetSub3SelectedImage(null);
            this.subInvite.SetSub4Image(null);
            this.subInvite.SetSub4HoverImage(null);
            this.subInvite.SetSub4SelectedImage(null);
            this.subInvite.SetMainImage(SkinResources.MenuInvite);
            this.subInvite.SetMainHoverImage(SkinResources.MenuInviteHover);
            this.subInvite.SetMainSelectedImage(SkinResources.MenuInviteSelected);
            this.subInvite.SetSub1Indicator(0);
            this.subInvite.SetSub2Indicator(0);
            this.subInvite.SetSub3Indicator(0);
            this.subInvite.SetSub4Indicator(0);
            this.subInvite.SetMainIndicator(0);
            this.subInvite.SetSubItemCount(0);
            this.subInvite.SetItemHeight(40);
            this.subInvite.Dock = DockStyle.Bottom;
            this.subInvite.Location = new Point(3, 575);
            this.subInvite.Margin = new Padding(0);
            this.subInvite.Name = "subInvite";
            this.subInvite.Padding = new Padding(0, 3, 0, 0);
            this.subInvite.Size = new Size(40, 40);
            this.subInvite.MenuSelection = MainMenuSelectionEnum.mmsInvite;
            this.subInvite.TabIndex = 10;
            this.subInvite.SetSub1Caption("");
            this.subInvite.SetSub2Caption("");
            this.subInvite.SetSub3Caption("");
            this.subInvite.SetSub4Caption("");
            this.subInvite.SetCaption("");
            this.subInvite.Visible = false;
            this.subInvite.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subMore
            // 
            this.subMore.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subMore.Appearance.Options.UseBackColor = true;
            this.subMore.BackgroundImageLayout = ImageLayout.Center;
            this.subMore.SetSub1Image(SkinResources.MenuMoreSub1);
            this.subMore.SetSub1HoverImage(SkinResources.MenuMoreSub1Hover);
            this.subMore.SetSub1SelectedImage(SkinResources.MenuMoreSub1Selected);
            this.subMore.SetSub2Image(SkinResources.MenuMoreSub2);
            this.subMore.SetSub2HoverImage(SkinResources.MenuMoreSub2Hover);
            this.subMore.SetSub2SelectedImage(SkinResources.MenuMoreSub2Selected);
            this.subMore.SetSub3Image(SkinResources.MenuMoreSub3);
            this.subMore.SetSub3HoverImage(SkinResources.MenuMoreSub3Hover);
            this.subMore.SetSub3SelectedImage(SkinResources.MenuMoreSub3Selected);
            this.subMore.SetSub4Image(null);
            this.subMore.SetSub4HoverImage(null);
            this.subMore.SetSub4SelectedImage(null);
            this.subMore.SetMainImage(SkinResources.MenuMore);
            this.subMore.SetMainHoverImage(SkinResources.MenuMoreHover);
            this.subMore.SetMainSelectedImage(SkinResources.MenuMoreSelected);
            this.subMore.SetSub1Indicator(0);
            this.subMore.SetSub2Indicator(0);
            this.subMore.SetSub3Indicator(0);
            this.subMore.SetSub4Indicator(0);
            this.subMore.SetMainIndicator(0);
            this.subMore.SetSubItemCount(3);
            this.subMore.SetItemHeight(40);
            this.subMore.Dock = DockStyle.Top;
            this.subMore.Location = new Point(3, 372);
            this.subMore.Margin = new Padding(0);
            this.subMore.Name = "subMore";
            this.subMore.Padding = new Padding(0, 3, 0, 0);
            this.subMore.Size = new Size(40, 168);
            this.subMore.MenuSelection = MainMenuSelectionEnum.mmsMore;
            this.subMore.TabIndex = 9;
            this.subMore.SetSub1Caption("");
            this.subMore.SetSub2Caption("");
            this.subMore.SetSub3Caption("");
            this.subMore.SetSub4Caption("");
            this.subMore.SetCaption("");
            this.subMore.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subRecents
            // 
            this.subRecents.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subRecents.Appearance.Options.UseBackColor = true;
            this.subRecents.BackgroundImageLayout = ImageLayout.Center;
            this.subRecents.SetSub1Image(SkinResources.MenuRecentsSub1);
            this.subRecents.SetSub1HoverImage(SkinResources.MenuRecentsSub1Hover);
            this.subRecents.SetSub1SelectedImage(SkinResources.MenuRecentsSub1Selected);
            this.subRecents.SetSub2Image(SkinResources.MenuRecentsSub2);
            this.subRecents.SetSub2HoverImage(SkinResources.MenuRecentsSub2Hover);
            this.subRecents.SetSub2SelectedImage(SkinResources.MenuRecentsSub2Selected);
            this.subRecents.SetSub3Image(null);
            this.subRecents.SetSub3HoverImage(null);
            this.subRecents.SetSub3SelectedImage(null);
            this.subRecents.SetSub4Image(null);
            this.subRecents.SetSub4HoverImage(null);
            this.subRecents.SetSub4SelectedImage(null);
            this.subRecents.SetMainImage(SkinResources.MenuRecents);
            this.subRecents.SetMainHoverImage(SkinResources.MenuRecentsHover);
            this.subRecents.SetMainSelectedImage(SkinResources.MenuRecentsSelected);
            this.subRecents.SetSub1Indicator(0);
            this.subRecents.SetSub2Indicator(0);
            this.subRecents.SetSub3Indicator(0);
            this.subRecents.SetSub4Indicator(0);
            this.subRecents.SetMainIndicator(0);
            this.subRecents.SetSubItemCount(2);
            this.subRecents.SetItemHeight(40);
            this.subRecents.Dock = DockStyle.Top;
            this.subRecents.Location = new Point(3, 249);
            this.subRecents.Margin = new Padding(0);
            this.subRecents.Name = "subRecents";
            this.subRecents.Padding = new Padding(0, 3, 0, 0);
            this.subRecents.Size = new Size(40, 123);
            this.subRecents.MenuSelection = MainMenuSelectionEnum.mmsRecents;
            this.subRecents.TabIndex = 8;
            this.subRecents.SetSub1Caption("");
            this.subRecents.SetSub2Caption("");
            this.subRecents.SetSub3Caption("");
            this.subRecents.SetSub4Caption("");
            this.subRecents.SetCaption("");
            this.subRecents.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subDialpad
            // 
            this.subDialpad.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subDialpad.Appearance.Options.UseBackColor = true;
            this.subDialpad.BackgroundImageLayout = ImageLayout.Center;
            this.subDialpad.SetSub1Image(null);
            this.subDialpad.SetSub1HoverImage(null);
            this.subDialpad.SetSub1SelectedImage(null);
            this.subDialpad.SetSub2Image(null);
            this.subDialpad.SetSub2HoverImage(null);
            this.subDialpad.SetSub2SelectedImage(null);
            this.subDialpad.SetSub3Image(null);
            this.subDialpad.SetSub3HoverImage(null);
            this.subDialpad.SetSub3SelectedImage(null);
            this.subDialpad.SetSub4Image(null);
            this.subDialpad.SetSub4HoverImage(null);
            this.subDialpad.SetSub4SelectedImage(null);
            this.subDialpad.SetMainImage(SkinResources.MenuDialpad);
            this.subDialpad.SetMainHoverImage(SkinResources.MenuDialpadHover);
            this.subDialpad.SetMainSelectedImage(SkinResources.MenuDialpadSelected);
            this.subDialpad.SetSub1Indicator(0);
            this.subDialpad.SetSub2Indicator(0);
            this.subDialpad.SetSub3Indicator(0);
            this.subDialpad.SetSub4Indicator(0);
            this.subDialpad.SetMainIndicator(0);
            this.subDialpad.SetSubItemCount(0);
            this.subDialpad.SetItemHeight(40);
            this.subDialpad.Dock = DockStyle.Top;
            this.subDialpad.Location = new Point(3, 206);
            this.subDialpad.Margin = new Padding(0);
            this.subDialpad.Name = "subDialpad";
            this.subDialpad.Padding = new Padding(0, 3, 0, 0);
            this.subDialpad.Size = new Size(40, 43);
            this.subDialpad.MenuSelection = MainMenuSelectionEnum.mmsDialpad;
            this.subDialpad.TabIndex = 7;
            this.subDialpad.SetSub1Caption("");
            this.subDialpad.SetSub2Caption("");
            this.subDialpad.SetSub3Caption("");
            this.subDialpad.SetSub4Caption("");
            this.subDialpad.SetCaption("");
            this.subDialpad.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subMessages
            // 
            this.subMessages.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subMessages.Appearance.Options.UseBackColor = true;
            this.subMessages.BackgroundImageLayout = ImageLayout.Center;
            this.subMessages.SetSub1Image(null);
            this.subMessages.SetSub1HoverImage(null);
            this.subMessages.SetSub1SelectedImage(null);
            this.subMessages.SetSub2Image(null);
            this.subMessages.SetSub2HoverImage(null);
            this.subMessages.SetSub2SelectedImage(null);
            this.subMessages.SetSub3Image(null);
            this.subMessages.SetSub3HoverImage(null);
            this.subMessages.SetSub3SelectedImage(null);
            this.subMessages.SetSub4Image(null);
            this.subMessages.SetSub4HoverImage(null);
            this.subMessages.SetSub4SelectedImage(null);
            this.subMessages.SetMainImage(SkinResources.MenuMessages);
            this.subMessages.SetMainHoverImage(SkinResources.MenuMessagesHover);
            this.subMessages.SetMainSelectedImage(SkinResources.MenuMessagesSelected);
            this.subMessages.SetSub1Indicator(0);
            this.subMessages.SetSub2Indicator(0);
            this.subMessages.SetSub3Indicator(0);
            this.subMessages.SetSub4Indicator(0);
            this.subMessages.SetMainIndicator(0);
            this.subMessages.SetSubItemCount(0);
            this.subMessages.SetItemHeight(40);
            this.subMessages.Dock = DockStyle.Top;
            this.subMessages.Location = new Point(3, 163);
            this.subMessages.Margin = new Padding(0);
            this.subMessages.Name = "subMessages";
            this.subMessages.Padding = new Padding(0, 3, 0, 0);
            this.subMessages.Size = new Size(40, 43);
            this.subMessages.MenuSelection = MainMenuSelectionEnum.mmsChat;
            this.subMessages.TabIndex = 6;
            this.subMessages.SetSub1Caption("");
            this.subMessages.SetSub2Caption("");
            this.subMessages.SetSub3Caption("");
            this.subMessages.SetSub4Caption("");
            this.subMessages.SetCaption("");
            this.subMessages.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // subContacts
            // 
            this.subContacts.Appearance.BackColor = Color.FromArgb(77, 77, 77);
            this.subContacts.Appearance.Options.UseBackColor = true;
            this.subContacts.BackgroundImageLayout = ImageLayout.Center;
            this.subContacts.SetSub1Image(SkinResources.MenuContactsSub1);
            this.subContacts.SetSub1HoverImage(SkinResources.MenuContactsSub1Hover);
            this.subContacts.SetSub1SelectedImage(SkinResources.MenuContactsSub1Selected);
            this.subContacts.SetSub2Image(SkinResources.MenuContactsSub2);
            this.subContacts.SetSub2HoverImage(SkinResources.MenuContactsSub2Hover);
            this.subContacts.SetSub2SelectedImage(SkinResources.MenuContactsSub2Selected);
            this.subContacts.SetSub3Image(SkinResources.MenuContactsSub3);
            this.subContacts.SetSub3HoverImage(SkinResources.MenuContactsSub3Hover);
            this.subContacts.SetSub3SelectedImage(SkinResources.MenuContactsSub3Selected);
            this.subContacts.SetSub4Image(null);
            this.subContacts.SetSub4HoverImage(null);
            this.subContacts.SetSub4SelectedImage(null);
            this.subContacts.SetMainImage(SkinResources.MenuContacts);
            this.subContacts.SetMainHoverImage(SkinResources.MenuContactsHover);
            this.subContacts.SetMainSelectedImage(SkinResources.MenuContactsSelected);
            this.subContacts.SetSub1Indicator(0);
            this.subContacts.SetSub2Indicator(0);
            this.subContacts.SetSub3Indicator(0);
            this.subContacts.SetSub4Indicator(0);
            this.subContacts.SetMainIndicator(0);
            this.subContacts.SetSubItemCount(3);
            this.subContacts.SetItemHeight(40);
            this.subContacts.Dock = DockStyle.Top;
            this.subContacts.Location = new Point(3, 0);
            this.subContacts.Margin = new Padding(0);
            this.subContacts.Name = "subContacts";
            this.subContacts.Padding = new Padding(0, 3, 0, 0);
            this.subContacts.Size = new Size(40, 163);
            this.subContacts.MenuSelection = MainMenuSelectionEnum.mmsContacts;
            this.subContacts.TabIndex = 5;
            this.subContacts.SetSub1Caption("");
            this.subContacts.SetSub2Caption("");
            this.subContacts.SetSub3Caption("");
            this.subContacts.SetSub4Caption("");
            this.subContacts.SetCaption("");
            this.subContacts.MainMenuEvent += new MainMenuEventHandler(this.MainMenu_MainMenuEvent);
            // 
            // MainMenuMenu
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackgroundImage = SkinResources.MainMenuBackground;
            this.Controls.Add(this.subHelp);
            this.Controls.Add(this.subInvite);
            this.Controls.Add(this.subMore);
            this.Controls.Add(this.subRecents);
            this.Controls.Add(this.subDialpad);
            this.Controls.Add(this.subMessages);
            this.Controls.Add(this.subContacts);
            this.DoubleBuffered = true;
            this.Name = "MainMenuMenu";
            this.Padding = new Padding(3, 0, 3, 0);
            this.Size = new Size(46, 615);
            this.ResumeLayout(false);
        } //InitializeComponent

        /// <summary>
        /// Internal rather than private, so callers can re-run it to refresh the captions. The
        /// second contacts caption has its $APPLICATION_NAME_SHORT placeholder replaced with the
        /// configured short name.
        /// </summary>
        internal void InitializeStrings() {
            subContacts.SetSub1Caption(Resources.MainMenuContactsSub1);
            subContacts.SetSub2Caption(Resources.MainMenuContactsSub2.Replace("$APPLICATION_NAME_SHORT", ConfigurationSettings.Default.APPLICATION_NAME_SHORT));
            subContacts.SetSub3Caption(Resources.MainMenuContactsSub3);
            subContacts.SetCaption(Resources.MainMenuContacts);
            subMessages.SetCaption(Resources.MainMenuMessages);
            subDialpad.SetCaption(Resources.MainMenuDialpad);
            subRecents.SetSub1Caption(Resources.MainMenuRecentsSub1);
            subRecents.SetSub2Caption(Resources.MainMenuRecentsSub2);
            subRecents.SetCaption(Resources.MainMenuRecents);
            subMore.SetSub1Caption(Resources.MainMenuMoreSub1);
            subMore.SetSub2Caption(Resources.MainMenuMoreSub2);
            subMore.SetSub3Caption(Resources.MainMenuMoreSub3);
            subMore.SetCaption(Resources.MainMenuMore);
            subHelp.SetCaption(Resources.MainMenuHelp);
            subInvite.SetCaption(Resources.MainMenuInvite);
        } //InitializeStrings

        #endregion

        #region Interface

        public MainMenuSelectionEnum Selection {
            get { return selection; }
        } //Selection

        /// <summary>
        /// Asks the currently selected sub-menu for its own sub-selection. Help, or any selection
        /// not listed below, yields 0.
        /// </summary>
        public int SubSelection {
            get {
                switch (selection) {
                    case MainMenuSelectionEnum.mmsContacts:
                        return subContacts.GetSubSelection();
                    case MainMenuSelectionEnum.mmsChat:
                        return subMessages.GetSubSelection();
                    case MainMenuSelectionEnum.mmsDialpad:
                        return subDialpad.GetSubSelection();
                    case MainMenuSelectionEnum.mmsRecents:
                        return subRecents.GetSubSelection();
                    case MainMenuSelectionEnum.mmsMore:
                        return subMore.GetSubSelection();
                    case MainMenuSelectionEnum.mmsInvite:
                        return subInvite.GetSubSelection();
                }
                return 0;
            }
        } //SubSelection Get


        public event MainMenuEventHandler MainMenuEvent;

        /// <summary>
        /// First sends -1 to each non-matching sub-menu in the checks below, then passes
        /// args.SubSelection to the sub-menu that matches args.Selection.
        /// </summary>
        public void SetSelection(MainMenuEventArgs args) {
            selection = args.Selection;
            if (args.Selection != MainMenuSelectionEnum.mmsContacts) {
                subContacts.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsChat) {
                subMessages.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsDialpad) {
                subDialpad.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsRecents) {
                subRecents.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsRecordings) {
                subRecents.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsMore) {
                subMore.SetSelection(-1);
            } //if
            if (args.Selection != MainMenuSelectionEnum.mmsInvite) {
                subInvite.SetSelection(-1);
            } //if

            switch (args.Selection) {
                case MainMenuSelectionEnum.mmsContacts:
                    subContacts.SetSelection(args.SubSelection);
                    break;
                case MainMenuSelectionEnum.mmsChat:
                    subMessages.SetSelection(args.SubSelection);
                    break;
                case MainMenuSelectionEnum.mmsDialpad:
                    subDialpad.SetSelection(args.SubSelection);
                    break;
                case MainMenuSelectionEnum.mmsRecents:
                    subRecents.SetSelection(args.SubSelection);
                    break;
                case MainMenuSelectionEnum.mmsMore:
                    subMore.SetSelection(args.SubSelection);
                    break;
                case MainMenuSelectionEnum.mmsInvite:
                    subInvite.SetSelection(args.SubSelection);
                    break;
            } //switch

        } //SetSelection

        /// <summary>
        /// Forwards the child's original sender and args unchanged, so listeners can tell which
        /// sub-menu raised the event. With no subscribers it does nothing.
        /// </summary>
        private void MainMenu_MainMenuEvent(object sender, MainMenuEventArgs e) {
            if (MainMenuEvent != null) {
                MainMenuEvent(sender, e);
            }
        } //MainMenu_MainMenuEvent

        #endregion

        #region Normal Indicator Handling

        /// <summary>
        /// Serialises access to indicators between the public Start/Stop calls and the timer tick
        /// in UpdateIndicators.
        /// </summary>
        private Mutex indicatorMutex = new Mutex();

        /// <summary>
        /// Blink phase passed to SetIndicator: it alternates between 1 and 2 on each tick, while 0
        /// is used to switch a badge off.
        /// </summary>
        private int blinkState = 1;
        /// <summary>
        /// Key is menu*10+item. A value of true means the badge should keep blinking. A value of
        /// false means a stop was requested, and the entry is removed on the next tick.
        /// </summary>
        private Dictionary<int, bool> indicators = new Dictionary<int, bool>();
        /// <summary>
        /// Maps the enum to the numeric menu index 0 to 5 used by SetIndicator. Help and any other
        /// value fall through and are ignored.
        /// </summary>
        public void StartIndicator(MainMenuSelectionEnum menu, int item) {
            switch (menu) {
                case MainMenuSelectionEnum.mmsContacts:
                    StartIndicator(0, item);
                    break;
                case MainMenuSelectionEnum.mmsChat:
                    StartIndicator(1, item);
                    break;
                case MainMenuSelectionEnum.mmsDialpad:
                    StartIndicator(2, item);
                    break;
                case MainMenuSelectionEnum.mmsRecents:
                    StartIndicator(3, item);
                    break;
                case MainMenuSelectionEnum.mmsMore:
                    StartIndicator(4, item);
                    break;
                case MainMenuSelectionEnum.mmsInvite:
                    StartIndicator(5, item);
                    break;
            } //switch
        } //StartIndicator

        /// <summary>
        /// Example: recents (3), sub item 2 gives key 32. The item must stay below 10, or the
        /// decode in UpdateIndicators would read a different menu. Starting an existing key just
        /// sets it back to true. The timer is started on every call so the tick loop keeps running.
        /// </summary>
        public void StartIndicator(int menu, int item) {
            indicatorMutex.WaitOne();

            int key = menu * 10 + item;
            if (indicators.ContainsKey(key)) {
                indicators[key] = true;
            } else {
                indicators.Add(key, true);
            } //if
            restoreTimer.Start();

            indicatorMutex.ReleaseMutex();
        } //StartIndicator

        /// <summary>
        /// Same enum-to-index mapping as the StartIndicator overload; unlisted values are ignored.
        /// </summary>
        public void StopIndicator(MainMenuSelectionEnum menu, int item) {
            switch (menu) {
                case MainMenuSelectionEnum.mmsContacts:
                    StopIndicator(0, item);
                    break;
                case MainMenuSelectionEnum.mmsChat:
                    StopIndicator(1, item);
                    break; 
                case MainMenuSelectionEnum.mmsDialpad:
                    StopIndicator(2, item);
                    break;
                case MainMenuSelectionEnum.mmsRecents:
                    StopIndicator(3, item);
                    break;
                case MainMenuSelectionEnum.mmsMore:
                    StopIndicator(4, item);
                    break;
                case MainMenuSelectionEnum.mmsInvite:
                    StopIndicator(5, item);
                    break;
            } //switch
        } //StopIndicator

        /// <summary>
        /// Only flags the entry as false; the badge is actually reset to 0 on the next tick. A key
        /// that was never started is ignored.
        /// </summary>
        public void StopIndicator(int menu, int item) {
            indicatorMutex.WaitOne();

            int key = menu * 10 + item;
            if (indicators.ContainsKey(key)) {
                indicators[key] = false;
            } //if

            indicatorMutex.ReleaseMutex();
        } //StopIndicator

        /// <summary>
        /// The work on the dictionary is done on copies under the mutex, because removing entries
        /// while enumerating the same dictionary would throw. The lock is released before any
        /// control is touched, so SetIndicator runs without holding it.
        /// </summary>
        private void UpdateIndicators() {

            Dictionary<int, bool> active = new Dictionary<int, bool>();
            Dictionary<int, bool> stopped = new Dictionary<int, bool>();

            indicatorMutex.WaitOne();

            foreach (KeyValuePair<int, bool> entry in indicators) {
                active.Add(entry.Key, entry.Value);
            } //for

            foreach (KeyValuePair<int, bool> entry in active) {
                if (!entry.Value) {
                    indicators.Remove(entry.Key);
                    stopped.Add(entry.Key, entry.Value);
                } //if
            } //foreach

            // This second snapshot holds only the entries still blinking; it is used after the
            // lock is released.
            active.Clear();
            foreach (KeyValuePair<int, bool> entry in indicators) {
                active.Add(entry.Key, entry.Value);
            } //foreach

            // When nothing remains, the timer stops. The stopped badges are still cleared below on
            // this last tick.
            if (active.Count == 0) {
                restoreTimer.Stop();
            } //if

            indicatorMutex.ReleaseMutex();

            int menu;
            int item;

            foreach (KeyValuePair<int, bool> entry in stopped) {
                // Reverses the key encoding: 32 / 10 gives menu 3, and 32 % 10 gives item 2.
                menu = entry.Key / 10;
                item = entry.Key % 10;

                SetIndicator(menu, item, 0);
            } //foreach


            // One phase toggle per tick means each active badge alternates between states 1 and 2
            // every 200 ms.
            if (blinkState == 1) {
                blinkState = 2;
            } else {
                blinkState = 1;
            } //if

            foreach (KeyValuePair<int, bool> entry in active) {
                menu = entry.Key / 10;
                item = entry.Key % 10;

                SetIndicator(menu, item, blinkState);
            } //foreach

        } //UpdateIndicators

        /// <summary>
        /// Menus 0 to 5 map to contacts, messages, dialpad, recents, more and invite. Item 0 is the
        /// main entry and items 1 to 4 are the sub entries. Any other menu or item value changes
        /// nothing.
        /// </summary>
        private void SetIndicator(int menu, int item, int state) {
            MainMenuSubMenu subMenu = null;

            switch (menu) {
                case 0:
                    subMenu = subContacts;
                    break;
                case 1:
                    subMenu = subMessages;
                    break;
                case 2:
                    subMenu = subDialpad;
                    break;
                case 3:
                    subMenu = subRecents;
                    break;
                case 4:
                    subMenu = subMore;
                    break;
                case 5:
                    subMenu = subInvite;
                    break;
            } //switch

            if (subMenu == null) {
                return;
            } //if


            switch (item) {
                case 0:
                    subMenu.SetMainIndicator(state);
                    break;
                case 1:
                    subMenu.SetSub1Indicator(state);
                    break;
                case 2:
                    subMenu.SetSub2Indicator(state);
                    break;
                case 3:
                    subMenu.SetSub3Indicator(state);
                    break;
                case 4:
                    subMenu.SetSub4Indicator(state);
                    break;
            } //switch

        } //SetIndicator

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the control updates in
        /// UpdateIndicators run on that thread.
        /// </summary>
        private void RestoreTimer_Tick(object sender, EventArgs e) {
            UpdateIndicators();
        } //RestoreTimer_Tick

        #endregion
    } //MainMenuMenu
} //SipPhone.VippieII.Menus
