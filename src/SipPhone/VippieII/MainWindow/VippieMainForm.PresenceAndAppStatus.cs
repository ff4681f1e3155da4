/*
 * Turns incoming presence notifications and SIP login-status changes into updates of the main form
 * and the stored user settings. Presence text enters through IViewPresence.GetOnNewPresenceLine,
 * is cut into separate presence documents by DecomposePresenceLines, and each is scanned by
 * ProcessOnePresenceLine for the contact id, basic state, avatar time, note text and note time.
 * Those values go to the ContactStatusManager built in InitializePresenceModule, whose
 * ContactStatusChanged event reaches the displays and UserStatusChanged, which keeps the user's
 * own note and avatar time. AppStatusAction reacts to the login status code and, on the first
 * success, runs PostLogin to set codec priorities, prepare the avatar and reload data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using System.Web;
using System.Drawing.Imaging;
using System.Globalization;

using SipPhone.App.Interfaces;
using SipPhone.App.DataTypes;
using SipPhone.Common.Interfaces;
using SipPhone.Common;
using SipPhone.Common.Contacts;
using SipPhone.Common.Enumerations;
using SipPhone.App;
using SipPhone.App.Enums;

using SipPhone.LanmeniaII.Common;
using SipPhone.VippieII.Common;
using log4net;
using SipPhone.Common.Logger;

namespace SipPhone.VippieII.MainWindow
{
    #region BEGIN Events ProcessingMethods




    #region BEGIN Presence Processing methods
    partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm,
                IViewAccountBalance,
                IViewOtherNotifications,
                IViewContact,
                IViewConnectVideo,
                IViewPresence,
                IViewAppStatus,
                IViewCallState,
                ILanmeniaIIGlobalAccess,
                IViewCloseAppNotify,
                IPlaceholder,
                IWindowCenterer,
                IViewHistory,
                IGlobalAccess,
                IViewChatMessage,
                SipPhone.VippieII.Common.IMainFormView
    {
        #region BEGIN External initialized data      

        /// <summary>
        /// Builds the shared status manager and subscribes the handlers. It must run before any
        /// presence line is handled, because ProcessOnePresenceLine calls statusManager directly.
        /// Without it, that call throws and the exception is only logged there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializePresenceModule()
        {
            CommonLogger.Debug("MainForm, InitializePresenceModule(): statring");
            statusManager = new ContactStatusManager();
            // Multicast handlers run in the order they were added. UserStatusChanged therefore
            // updates the user's own stored status before the display handlers see the same event.
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(UserStatusChanged);
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(contactsDisplay.OnContactStatusChanged);
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(chatDisplay.OnContactStatusChanged);
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(historyDisplay.OnContactStatusChanged);
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(chatDisplay.OnContactStatusChanged);
            statusManager.ContactStatusChanged += new EventHandler<ContactStatusEventArgs>(selContactsDisplay.OnContactStatusChanged);
            // Gives the manager a callback taking a string and a DateTime, bound to
            // getContactAvatar, for it to invoke.
            statusManager.getAvatarD = new Action<string, DateTime>(getContactAvatar);
            // The contacts and chat displays hold this same manager instance, so what they read
            // reflects the values that presence lines write into it.
            contactsDisplay.statusManager = statusManager;
            chatDisplay.statusManager = statusManager;
            CommonLogger.Debug("MainForm, InitializePresenceModule(): finished");
        }


        /// <summary>
        /// Reacts only to events about the account's own id, appCenter.getUsername(0). Events for
        /// any other contact return at once. Stored values are replaced only by strictly newer UTC
        /// times, and all changes are republished together once at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UserStatusChanged(object sender, ContactStatusEventArgs args)
        {
            CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): ID: " + args.ContactID.ToString());
            string userName = appCenter.getUsername(0);
            // String != compares ordinally and case-sensitively, so the id in the presence line
            // must match the account name exactly.
            if (args.ContactStatus.ContactID != userName)
            {
                CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): not user id, exiting");
                return;
            }
            try
            {
                bool changed = false;

                // Equal times count as not newer. For example, a stored time of 10:00 UTC is
                // replaced by an incoming 10:05 UTC, but a second notice stamped 10:00 changes
                // nothing and triggers no publish.
                if (appCenter.AppConf.UserStatusLineTime < args.ContactStatus.StatusLineTime.ToUniversalTime())
                {
                    CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): User status line updating");
                    appCenter.AppConf.UserStatusLine = args.ContactStatus.StatusLine;
                    appCenter.AppConf.UserStatusLineTime = args.ContactStatus.StatusLineTime.ToUniversalTime();
                    // The new line is saved to the configuration before the personal panel is
                    // refreshed.
                    appCenter.AppConf.SaveUserStatusLine();
                    pnlPersonalData.Comment = args.ContactStatus.StatusLine;
                    changed = true;
                }
                // The avatar change time follows the same newer-only rule. The stored time is
                // saved before getUserAvatar is called to fetch the picture.
                if (appCenter.AppConf.UserALC < args.ContactStatus.AvatarLC.ToUniversalTime())
                {
                    appCenter.AppConf.UserALC = args.ContactStatus.AvatarLC.ToUniversalTime();
                    appCenter.AppConf.SaveUserALC();
                    CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): getUserAvatar(null) calling");
                    getUserAvatar();
                    CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): getUserAvatar(null) finished");
                    changed = true;
                }

                // Remove Avatar statement
                if (args.ContactStatus.AvatarLC.ToUniversalTime().Year <= 1900)
                    if (appCenter.AppConf.UserALC.Year > 1900)
                    {
                        // An incoming avatar time in year 1900 or earlier means there is no
                        // avatar. The parser maps year 0001 and any unparsed or missing value into
                        // this range. The stored time is reset to 1 Jan 1900 UTC only if it was
                        // later, so repeated removal notices set changed just once.
                        appCenter.AppConf.UserALC = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        appCenter.AppConf.SaveUserALC();
                        CommonLogger.Debug("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): Avatar removed");
                        changed = true;
                    }

                if (changed)
                {
                    // A single publish for account 0 covers any mix of note and avatar changes
                    // made above.
                    appCenter.PublishUserComment(0);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. Updates saved before the failing step
                // stay in place and no publish happens.
                CommonLogger.Warn("MainForm, UserStatusChanged(Object, ContactStatusEventArgs): error procesing user status: ", ex);
            }
        }


        /// <summary>
        /// Splits text that may hold several concatenated presence documents into one string each.
        /// A chunk runs from "&lt;presence" to the end of the first "&lt;/presence&gt;" that
        /// follows the first "&lt;/tuple&gt;" after the first "&lt;tuple". On the first missing
        /// marker it logs and returns the chunks collected so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> DecomposePresenceLines(string presenceText)
        {
            CommonLogger.Debug("MainForm, decomposePresenceLines(String): starting");
            string remaining = presenceText;
            List<string> lines = new List<string>();
            string xmlPresenceStatementHeader = "<presence";

            string xmlTupleStatementHeader = "<tuple";
            string xmlTupleStatementFooter = "</tuple>";
            string xmlPresenceStatementFooter = "</presence>";
            // The four marker lengths add up to 9 + 6 + 8 + 11 = 34 characters.
            int xmlPresenceHeaderFooterCharSize = xmlPresenceStatementHeader.Length + xmlTupleStatementHeader.Length +
                                                  xmlTupleStatementFooter.Length + xmlPresenceStatementFooter.Length;

            // A leftover of 34 characters or fewer cannot hold all four markers, so it is dropped
            // without a warning. Empty text returns an empty list.
            while (remaining.Length > xmlPresenceHeaderFooterCharSize)
            {
                int xmlPresenceHeaderIndex = remaining.IndexOf(xmlPresenceStatementHeader);
                if (xmlPresenceHeaderIndex < 0)
                {
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) error in presence line, quitting");
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) \"<presence\" not found in line");
                    CommonLogger.Warn(remaining);
                    return lines;
                }
                int xmlTupleHeaderIndex = remaining.IndexOf(xmlTupleStatementHeader, xmlPresenceHeaderIndex);
                // The search starts at the "<presence" index, and "<tuple" cannot match at that
                // same position. So this test fails only when IndexOf returns -1, and the same
                // holds for the two checks below.
                if (xmlTupleHeaderIndex <= xmlPresenceHeaderIndex)
                {
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) error in presence line, quitting");
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) \"<tuple\" not found in line");
                    CommonLogger.Warn(remaining);
                    return lines;
                }
                int xmlTupleFooterIndex = remaining.IndexOf(xmlTupleStatementFooter, xmlTupleHeaderIndex);
                if (xmlTupleFooterIndex <= xmlTupleHeaderIndex)
                {
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) error in presence line, quitting");
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) \"</tuple>\" not found in line");
                    CommonLogger.Warn(remaining);
                    return lines;
                }
                int xmlPresenceFooterIndex = remaining.IndexOf(xmlPresenceStatementFooter, xmlTupleFooterIndex);
                if (xmlPresenceFooterIndex <= xmlTupleFooterIndex)
                {
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) error in presence line, quitting");
                    CommonLogger.Warn("MainForm, decomposePresenceLines(String) \"</presence>\" not found in line");
                    CommonLogger.Warn(remaining);
                    return lines;
                }
                // Text before "<presence" is discarded. For example, with the header at 5 and
                // "</presence>" at 100, the length is 100 + 11 - 5 = 106, covering positions 5
                // through 110.
                lines.Add(remaining.Substring(xmlPresenceHeaderIndex, xmlPresenceFooterIndex + xmlPresenceStatementFooter.Length - xmlPresenceHeaderIndex));

                // Scanning continues just past the closing tag, so each document is taken exactly
                // once.
                remaining = remaining.Substring(xmlPresenceFooterIndex + xmlPresenceStatementFooter.Length);
            }
            CommonLogger.Debug("MainForm, decomposePresenceLines(String) finished, lines count: " + lines.Count.ToString());
            return lines;
        }

        /// <summary>
        /// Handles the chunks in the order they appear. Chunks found before a malformed part are
        /// still processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnNewPresenceLine(string presenceText)
        {
            CommonLogger.Debug("MainForm, onNewPresenceLine(String) started");
            List<string> strPresentLines = DecomposePresenceLines(presenceText);

            for (int i = 0; i < strPresentLines.Count; i++)
            {
                CommonLogger.Debug("MainForm, onNewPresenceLine(String): processOnePresenceLine starting");
                ProcessOnePresenceLine(strPresentLines[i]);
                CommonLogger.Debug("MainForm, onNewPresenceLine(String): processOnePresenceLine finished");
            }
        }



        /// <summary>
        /// Fields are taken by the first occurrence of each tag, not by XML parsing. The "@" is the
        /// first one after "sip:", so "sip:1001@host" yields "1001". A missing basic, alc, text or
        /// timestamp falls back to an empty string or the 1900 default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessOnePresenceLine(string presenceLine)
        {
            string line = presenceLine;
            // If "sip:" is absent, startIndex is -1 and the "@" search starts at 0. The combined
            // check below still rejects the line.
            int startIndex = line.IndexOf("sip:");
            int endIndex = line.IndexOf("@", startIndex + 1);
            // A line without a "sip:...@" id is dropped silently, with no log entry.
            if (startIndex < 0 || endIndex < 0)
            {
                return;
            }
            // The length excludes the four characters of "sip:". For example, with "sip:2002@"
            // starting at 30, endIndex is 38 and Substring(34, 4) gives "2002".
            string contactId = line.Substring(startIndex + 4, endIndex - 4 - startIndex);
            startIndex = line.IndexOf("<basic>");
            endIndex = line.IndexOf("</basic>");
            string currentStatus;
            if (startIndex < 0 || endIndex < 0)
            {
                startIndex = 0;
                currentStatus = "";
                CommonLogger.Warn("MainForm, processOnePresenceLine(String): currentStatus not found!");
            }
            else
            {
                // 7 is the length of "<basic>". The state is the raw text between the first
                // "<basic>" and the first "</basic>".
                currentStatus = line.Substring(startIndex + 7, endIndex - 7 - startIndex);
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): currentStatus: " + currentStatus);
            }
            startIndex = line.IndexOf("<alc>");
            endIndex = line.IndexOf("</alc>");
            string currentAlc;
            if (startIndex < 0 || startIndex + endIndex < 5)
            {
                currentAlc = "";
                CommonLogger.Warn("MainForm, processOnePresenceLine(String): currentALC not found!");
            }
            else
            {
                // 5 is the length of "<alc>". The value is the text between the first "<alc>" and
                // the first "</alc>" in the line.
                currentAlc = line.Substring(startIndex + 5, endIndex - 5 - startIndex);
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): currentAlc: " + currentAlc);
            }
            DateTime dateTimeAlc;
            bool alcParsed;
            if (!string.IsNullOrEmpty(currentAlc))
            {
                // Every "0001" in the text becomes "1900". A year-0001 time then lands in the
                // year-1900 range that UserStatusChanged treats as no avatar.
                currentAlc = currentAlc.Replace("0001", "1900");
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): after year replacement currentAlc: " + currentAlc);
                try
                {
                    // With the invariant culture and AssumeUniversal, a time with no zone is read
                    // as UTC and returned as local time. UserStatusChanged converts it back with
                    // ToUniversalTime. A failed parse leaves dateTimeAlc as DateTime.MinValue,
                    // year 1, which also means no avatar.
                    alcParsed = DateTime.TryParse(currentAlc, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dateTimeAlc);
                    if (alcParsed)
                    {
                        CommonLogger.Debug("MainForm, processOnePresenceLine(String): dateTimeAlc parsing success: " + dateTimeAlc.ToString());
                    }
                }
                catch
                {
                    CommonLogger.Error("MainForm, processOnePresenceLine(String): dateTimeAlc parsing error");
                    dateTimeAlc = new DateTime(1900, 1, 1, 1, 1, 1);
                }
            }
            else
            {
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): no alc found, initializing with default");
                // The default year 1900 places a missing avatar time in the no-avatar range.
                dateTimeAlc = new DateTime(1900, 1, 1, 1, 1, 1);
            }
            startIndex = line.IndexOf("<text>");
            endIndex = line.IndexOf("</text>");
            string currentText;
            if (startIndex < 0 || startIndex + endIndex < 6)
            {
                currentText = "";
                CommonLogger.Warn("MainForm, processOnePresenceLine(String): current text not found");
            }
            else
            {
                // 6 is the length of "<text>". The note is the raw text between the first "<text>"
                // and the first "</text>", with no entity decoding.
                currentText = line.Substring(startIndex + 6, endIndex - 6 - startIndex);
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): current text: " + currentText);
                // Once a note is found, the line is cut to start at "</text>". The timestamp
                // search then sees only what follows the note, so a timestamp placed before the
                // note is not found.
                line = line.Substring(endIndex);
            }
            startIndex = line.IndexOf("<timestamp>");
            endIndex = line.IndexOf("</timestamp>");
            DateTime currentTextTime;
            string currentTextTimeString;
            bool textTimeParsed;
            // The test uses > 0 rather than >= 0. After the cut above, the line begins with
            // "</text>", so a timestamp found there is never at index 0. 11 is the length of
            // "<timestamp>".
            if (startIndex > 0 && startIndex + endIndex >= 11)
            {
                try
                {
                    CommonLogger.Debug("MainForm, processOnePresenceLine(String): entering current text time parsing section");
                    currentTextTimeString = line.Substring(startIndex + 11, endIndex - 11 - startIndex);
                    currentTextTimeString = currentTextTimeString.Replace("0001", "1900");
                    CommonLogger.Debug("MainForm, processOnePresenceLine(String): currentTextTimeString: " + currentTextTimeString);
                    // Uses the same parsing rules as the avatar time. A failed parse yields year
                    // 1, so UserStatusChanged will not treat the note as newer than any stored
                    // time.
                    textTimeParsed = DateTime.TryParse(currentTextTimeString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out currentTextTime);
                    if (textTimeParsed)
                    {
                        CommonLogger.Debug("MainForm, processOnePresenceLine(String): currentTextTimeString parsing success: " + currentTextTime.ToString());
                    }
                }
                catch
                {
                    CommonLogger.Error("MainForm, processOnePresenceLine(String): currentTextTimeString parsing error");
                    currentTextTime = new DateTime(1900, 1, 1, 1, 1, 1);
                }
            }
            else
            {
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): currentTextTimeString not found, initializing with defaults");
                // Without a timestamp, the note gets a 1900 time and cannot replace a stored note
                // through the newer-only check.
                currentTextTime = new DateTime(1900, 1, 1, 1, 1, 1);
            }


            EnumContactState status;
            // Matching is exact and case-sensitive. "open" maps to online and "push" to push. Any
            // other value, including "closed" and the empty string from a missing <basic>, maps to
            // offline.
            switch (currentStatus)
            {
                case "open":
                    status = EnumContactState.ecsOnline;
                    break;
                case "push":
                    status = EnumContactState.ecsPush;
                    break;
                default:
                    status = EnumContactState.escOffline;
                    break;
            }
            CommonLogger.Debug("MainForm, processOnePresenceLine(String): status assigned: " + status.ToString());
            try
            {
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): statusManager.updateCurrentStatus calling");
                // Errors from the manager, including subscriber errors if it raises the event
                // here, are logged with the raw line and not rethrown. OnNewPresenceLine then goes
                // on with the next chunk.
                statusManager.updateCurrentStatus(contactId, status, dateTimeAlc, currentText, currentTextTime);
                CommonLogger.Debug("MainForm, processOnePresenceLine(String): statusManager.updateCurrentStatus finished");
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("MainForm, processOnePresenceLine(String): statusManager.updateCurrentStatus error: ", ex);
                if (!string.IsNullOrEmpty(presenceLine))
                {
                    CommonLogger.Warn("MainForm, processOnePresenceLine(String): " + presenceLine);
                }
            }
        }

        /// <summary>
        /// Points the app at Avatar.jpg in the data folder only when the stored avatar time is
        /// after 1900, which UserStatusChanged uses as the mark of an existing avatar. It does not
        /// check that the file exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareMyAvatar()
        {
            CommonLogger.Debug("MainForm, prepareMyAvatar(): called");
            if (appCenter.AppConf.UserALC.Year > 1900)
            {
                var avatarPath = Path.Combine(appCenter.dataFolder, "Avatar.jpg");
                appCenter.setUserAvatarPath(avatarPath);
                pnlPersonalData.RefreshAvatar();
            }
            CommonLogger.Debug("MainForm, prepareMyAvatar(): finished");
        }



        #region IPresenceForm Members

        /// <summary>
        /// The form itself serves as the presence window.
        /// </summary>
        Form IViewPresence.ThePresenceForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        /// <summary>
        /// Entry point for raw presence text. It passes the text unchanged to the split-and-process
        /// path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IViewPresence.GetOnNewPresenceLine(string presenceText)
        {
            OnNewPresenceLine(presenceText);
        }

        #endregion




        #region IAppStatus Members
        /// <summary>
        /// Reads appCenter.LoginStatus rather than anything from accInfo. The first 200 OK
        /// completes the login, 100 Trying is ignored, and every other code is handled as a
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppStatusAction(IAppAccInfo accInfo)
        {
            CommonLogger.Debug("MainForm.IAppStatus, AppStatusAction(IAppAccInfo): current login status: " + appCenter.LoginStatus.ToString());
            switch (appCenter.LoginStatus)
            {

                case pjsip_status_code.PJSIP_SC_OK:
                    {
                        // A repeated OK while already logged in does nothing, so PostLogin runs
                        // once per login. The flags are set before PostLogin, so code it calls
                        // sees the logged-in state.
                        if (appState.IsLoggedIn)
                            break;
                        SetLoggedInView(true);
                        appState.IsLoggedIn = true;
                        appState.IsLoggingIn = false;
                        toolStripMenuSignOut.Enabled = appState.IsLoggedIn;
                        UpdateLoginControls(true);
                        PostLogin();

                        break;
                    }
                case pjsip_status_code.PJSIP_SC_TRYING:
                    {
                        // Trying is an interim SIP reply, so the state is left as it is.
                        break;
                    }
                case pjsip_status_code.PJSIP_SC_UNAUTHORIZED:
                case pjsip_status_code.PJSIP_SC_SERVICE_UNAVAILABLE:
                    {
                        // A failed attempt clears the in-progress and pending flags and marks the
                        // network and account conditions as not met. The next attempt must check
                        // them again.
                        if (appState.IsLoggingIn)
                        {
                            appState.IsLoggingIn = false;
                            appState.IsLoginPending = false;

                            appState.NetworkConditionState = LoginCnditionsStates.lcsNot;
                            appState.AccountConditionState = LoginCnditionsStates.lcsNot;

                            appState.LoginConditionsChecked = false;
                        }
                        // Losing registration while logged in, and not during sign-out, sets the
                        // reconnecting flag and starts Reconnect.
                        if (appState.IsLoggedIn && !appState.IsLoggingOut)
                        {
                            appState.IsReconnecting = true;
                            Reconnect();
                        }
                        if (pnlTopMenuUser != null)
                            pnlTopMenuUser.UpdateAccountStatus();
                        break;
                    }
                default:
                    {
                        // Any other code gets the same handling as 401 and 503. The only
                        // difference is this log line.
                        CommonLogger.Debug("MainForm.IAppStatus, AppStatusAction(IAppAccInfo): LoginStatus unhandeled ");
                        if (appState.IsLoggingIn)
                        {
                            appState.IsLoggingIn = false;
                            appState.IsLoginPending = false;

                            appState.NetworkConditionState = LoginCnditionsStates.lcsNot;
                            appState.AccountConditionState = LoginCnditionsStates.lcsNot;

                            appState.LoginConditionsChecked = false;
                        }
                        if (appState.IsLoggedIn && !appState.IsLoggingOut)
                        {
                            appState.IsReconnecting = true;
                            Reconnect();
                        }
                        if (pnlTopMenuUser != null)
                            pnlTopMenuUser.UpdateAccountStatus();

                        break;
                    }
            }
            CommonLogger.Debug("MainForm.IAppStatus, AppStatusAction(IAppAccInfo): finished");
        }


        /// <summary>
        /// Runs once after a successful login. It sets the DTMF type, marks the post-login work
        /// done, sets codec priorities, prepares the avatar, refreshes the profile and menus,
        /// starts the watchdog, and loads the local data before the web contact sync.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PostLogin()
        {
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): called");
            appCenter.setDtmfType(1);
            appState.PostLoginDone = true;
            List<IntStrData> codecs = appCenter.AppConf.GetAudioCodecs();
            for (int i = 0; i < codecs.Count; i++)
            {
                // Names are matched case-insensitively by substring, and the first matching branch
                // wins. Opus gets 128, PCMU 64, PCMA 32, any name containing "729" 16, and every
                // other codec 0.
                if (codecs[i].Name.ToUpper().Contains("OPUS"))
                {
                    appCenter.AppConf.SetAudioCodecPriority(codecs[i].Name, 128);
                }
                else if (codecs[i].Name.ToUpper().Contains("PCMU"))
                {
                    appCenter.AppConf.SetAudioCodecPriority(codecs[i].Name, 64);
                }
                else if (codecs[i].Name.ToUpper().Contains("PCMA"))
                {
                    appCenter.AppConf.SetAudioCodecPriority(codecs[i].Name, 32);
                }
                else if (codecs[i].Name.ToUpper().Contains("729"))
                {
                    appCenter.AppConf.SetAudioCodecPriority(codecs[i].Name, 16);
                }
                else
                {
                    appCenter.AppConf.SetAudioCodecPriority(codecs[i].Name, 0);
                }
            }
            codecs = appCenter.AppConf.GetVideoCodecs();
            for (int i = 0; i < codecs.Count; i++)
            {
                // Only VP8 gets a nonzero video priority, 128. H264 and all other video codecs are
                // set to 0.
                if (codecs[i].Name.ToUpper().Contains("VP8"))
                {
                    appCenter.AppConf.SetVidCodecPriority(codecs[i].Name, 128);
                }
                else if (codecs[i].Name.ToUpper().Contains("H264"))
                {
                    appCenter.AppConf.SetVidCodecPriority(codecs[i].Name, 0);
                }
                else
                {
                    appCenter.AppConf.SetVidCodecPriority(codecs[i].Name, 0);
                }
            }

            PrepareMyAvatar();

            if (pnlTopMenuUser != null)
            {
                pnlTopMenuUser.UpdateAccountStatus();
            }
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): webApiGetProfile() calling");
            webApiGetProfile();
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): updateTopMenu() calling");
            UpdateTopMenuItems();

            CommonLogger.Debug("MainForm, MainFormReinitialize(): StartWatchdogTimer() starting");
            StartWatchdogTimer();
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): reading engines data");
            // The local stores for contacts, chat and history are read before the web sync starts,
            // so that sync runs against data already loaded.
            contactsDisplay.readFromDataBase();
            chatDisplay.readFromDataBase();
            historyDisplay.readFromDataBase();
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): ReadContactFromWebAPI(\"0\") calling");
            // The sync counter is reset to 0 before the web contact read is started with "0".
            contactSyncCounter = 0;
            ReadContactFromWebAPI("0");
            CommonLogger.Debug("MainForm.IAppStatus, postLogin(): finished");

        }
        /// <summary>
        /// When called from a non-UI thread, it calls itself again through a synchronous Invoke on
        /// the form's thread, so Activate always runs on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ActivateForm));
                return;
            }
            this.Activate();

        }
        #endregion
    }


    #endregion
    #endregion
    #endregion

}
