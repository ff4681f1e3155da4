/*
 * Provides the main window's tray icon, custom title-bar dragging and top-edge resizing, taskbar
 * flashing and a taskbar icon badge, plus the view callbacks for account balance, contact changes,
 * destination loading and user registration. The mouse handlers share dragState: each MouseDown
 * records the start window position and cursor, MouseMove reads them, and MouseUp clears the flag
 * that MouseMove checks. While isModalActive is set, the close, hide, drag and resize handlers do
 * their normal work not at all; instead they reset modalFlashCount and start timerMove. The badge
 * logic caches lastBadgeCount so the icon is only rebuilt when the count changes.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using Bitmap = System.Drawing.Bitmap;
using Newtonsoft.Json;
using SipPhone.Common.Logger;
using SipPhone.Common.Contacts;
using SipPhone.Common.Interfaces;
using SipPhone.VippieII;
using SipPhone.VippieII.Common;
using DevExpress.XtraBars.Ribbon;
using SipPhone.App;
using SipPhone.App.Interfaces;
using System.Timers;
using SipPhone.CommApp.WebApiClient;
using RegistrationApi;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, IViewHistory, IGlobalAccess, IViewChatMessage, SipPhone.VippieII.Common.IMainFormView
    {
		#region Tray and window chrome


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DisposeTrayIcon()
		{
			// A failure anywhere here is swallowed, so a call when trayIcon is already null or
			// disposed does nothing visible; hiding comes before Dispose so the icon leaves the
			// notification area first.
			try
			{
				trayIcon.Visible = false;
				trayIcon.Dispose();
				trayIcon = null;
			}
			catch
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void trayMenuShow_Click(object sender, EventArgs e)
		{
			Visible = true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void trayIcon_MouseClick(object sender, MouseEventArgs e)
		{
			// Only a left click restores the window; other buttons leave it as it is.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			Visible = true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnHide_Click(object sender, EventArgs e)
		{
			// With a modal view open, the window is not hidden; modalFlashCount goes back to 0 and
			// timerMove is started instead.
			if (isModalActive)
			{
				modalFlashCount = 0;
				timerMove.Start();
				return;
			}
			Visible = false;
			return;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (isModalActive)
			{
				modalFlashCount = 0;
				timerMove.Start();
				return;
			}
			// Once closing has begun, a second click must not run prepareExit and closeApplication
			// again.
			if (this.isClosing)
			{
				return;
			}
			// prepareExit(false) runs before closeApplication, so its work is done while the
			// application is still up.
			prepareExit(false);
			closeApplication();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void titleBar_MouseDown(object sender, MouseEventArgs e)
		{
			if (isModalActive)
			{
				modalFlashCount = 0;
				timerMove.Start();
				return;
			}
			// Both the window origin and the cursor are taken in screen coordinates, so MouseMove
			// can work from the cursor's total travel rather than from e.Location, which is
			// relative to the title bar and shifts as the window moves.
			dragState.IsDragging = true;
			dragState.StartLocation = new System.Drawing.Point(base.Location.X, base.Location.Y);
			dragState.StartCursor = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void titleBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (!dragState.IsDragging)
			{
				return;
			}
			Point point = System.Windows.Forms.Cursor.Position;
			Point point2 = new System.Drawing.Point(point.X, System.Windows.Forms.Cursor.Position.Y);
			// New location is the start location plus the cursor's travel: start (100,200), cursor
			// from (150,210) to (170,250) gives location (120,240).
			base.Location = new System.Drawing.Point(dragState.StartLocation.X + point2.X - dragState.StartCursor.X, dragState.StartLocation.Y + point2.Y - dragState.StartCursor.Y);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void titleBar_MouseUp(object sender, MouseEventArgs e)
		{
			// Clearing the flag makes any further MouseMove return at once.
			dragState.IsDragging = false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void resizeGrip_MouseDown(object sender, MouseEventArgs e)
		{
			if (isModalActive)
			{
				modalFlashCount = 0;
				timerMove.Start();
				return;
			}
			// The grip resizes from the top edge, so both the start location and the start size
			// are needed by MouseMove.
			dragState.IsResizing = true;
			dragState.StartLocation = new System.Drawing.Point(base.Location.X, base.Location.Y);
			dragState.StartCursor = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
			dragState.StartSize = new System.Drawing.Size(base.Width, base.Height);
			dragState.CurrentSize = new System.Drawing.Size(base.Width, base.Height);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void resizeGrip_MouseMove(object sender, MouseEventArgs e)
		{
			if (!dragState.IsResizing)
			{
				return;
			}
			Point point = System.Windows.Forms.Cursor.Position;
			Point point2 = new System.Drawing.Point(point.X, System.Windows.Forms.Cursor.Position.Y);
			// New height is start height minus the cursor's upward travel: height 600, cursor from
			// Y 300 to 250 gives 650. A move that would make it smaller than ContentHeight plus
			// HeaderHeight is ignored, leaving the last accepted size.
			if (dragState.StartSize.Height - point2.Y + dragState.StartCursor.Y < dragState.ContentHeight + dragState.HeaderHeight)
			{
				return;
			}
			// The top moves by the same amount the height grows, so the bottom edge stays put;
			// width never changes.
			base.Location = new System.Drawing.Point(dragState.StartLocation.X, dragState.StartLocation.Y + point2.Y - dragState.StartCursor.Y);
			base.Size = new System.Drawing.Size(dragState.StartSize.Width, dragState.StartSize.Height - point2.Y + dragState.StartCursor.Y);
			Refresh();
			// Repainting and pumping messages here lets the window redraw while the mouse is still
			// held down.
			System.Windows.Forms.Application.DoEvents();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void resizeGrip_MouseUp(object sender, MouseEventArgs e)
		{
			dragState.IsResizing = false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateRestart_Click(object sender, EventArgs e)
		{
			// Nothing happens unless an update is ready; RestartPending is set before
			// closeForUpdate so the close path can see it.
			if (AppState.UpdateReady)
			{
				AppState.RestartPending = true;
				this.closeForUpdate();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FlashWindowIfInactive()
		{
			// An already foreground window is not flashed.
			if (GetForegroundWindowHandle() == base.Handle)
			{
				return;
			}
			VippieMainForm.FLASHWINFO flashInfo = default(VippieMainForm.FLASHWINFO);
			// FlashWindowEx needs cbSize to hold the struct's own size. Flags 3 are FLASHW_CAPTION
			// plus FLASHW_TRAY, so caption and taskbar button both flash, three times, and a
			// timeout of 0 uses the default cursor blink rate.
			flashInfo.cbSize = System.Convert.ToUInt32(Marshal.SizeOf(flashInfo));
			flashInfo.hwnd = base.Handle;
			flashInfo.dwFlags = 3u;
			flashInfo.uCount = 3u;
			flashInfo.dwTimeout = 0u;
			FlashWindowEx(ref flashInfo);
		}
		#endregion

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateIconBadge(bool clear)
		{
			// The badge is cleared on request or whenever ForeWindowData holds a form type other
			// than eftNone.
			if (clear || this.ForeWindowData.FormType != EnumFormType.eftNone)
			{
				this.UpdateIconBadge(0);
				return;
			}
			// Count is missed calls plus unread chats since lastFormVisibleStamp, e.g. 2 missed
			// and 3 unread gives 5.
			int badgeCount = MissedCallCounter.Count(lastFormVisibleStamp) + UnreadChatCounter.Count(lastFormVisibleStamp);
			this.UpdateIconBadge(badgeCount);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateIconBadge(int badgeCount)
		{
			// Unchanged counts skip all drawing and handle work; lastBadgeCount is only updated
			// after a new icon is set.
			if (lastBadgeCount != badgeCount)
			{
				if (badgeCount == 0)
				{
					base.Icon = AppIcons.GetAppIcon();
				}
				else
				{
					// Drawing goes into a new Bitmap made from the app image, not into the image
					// AppIcons returns.
					Bitmap baseImage = new Bitmap(AppIcons.GetAppImage());
					Bitmap badgeImage = AppIcons.GetBadgeImage();
					Graphics graphics = Graphics.FromImage(baseImage);
					// Badge sits in the bottom-right corner; the text rectangle is 5 pixels wider
					// on each side so several digits stay centred on it. A 64x64 image with a
					// 24x24 badge gives badge (40,40,24,24) and text (35,40,34,24).
					Rectangle destRect = new Rectangle(baseImage.Width - badgeImage.Width, baseImage.Height - badgeImage.Height, badgeImage.Width, badgeImage.Height);
					RectangleF destF = new Rectangle(baseImage.Width - badgeImage.Width - 5, baseImage.Height - badgeImage.Height, badgeImage.Width + 10, badgeImage.Height);
					graphics.DrawImage(badgeImage, destRect);
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Center;
					using (SolidBrush brush = new SolidBrush(SipPhone.VippieII.Properties.ConfigurationSettings.Default.ICON_BADGE_FONT_COLOR))
						graphics.DrawString(badgeCount.ToString(), SipPhone.VippieII.Properties.ConfigurationSettings.Default.ICON_BADGE_FONT, brush, destF, stringFormat);
					graphics.Flush();
					graphics.Dispose();
					stringFormat.Dispose();
					badgeImage.Dispose();
					// GetHicon makes a native icon handle from the bitmap, so the bitmap can be
					// disposed straight after.
					Icon icon = System.Drawing.Icon.FromHandle(baseImage.GetHicon());
					baseImage.Dispose();
					if (icon != null)
					{
						base.Icon = icon;
					}
					else
					{
						base.Icon = AppIcons.GetAppIcon();
					}
				}
				// Either icon above is made from a new handle; the form keeps a copy, so the handle is released.
				IntPtr iconHandle = this.Icon.Handle;
				base.Icon = new Icon(this.Icon, new System.Drawing.Size(128, 128));
				DestroyIcon(iconHandle);
				lastBadgeCount = badgeCount;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void accountBalanceChangedAction(string line)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): called", null);
			if (!string.IsNullOrEmpty(line))
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): Line: " + line, null);
			}
			else
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): line empty", null);
			}
			// Parsing uses "." as decimal separator and a space between groups of three, whatever
			// the current culture, so "1 234.50" gives 1234.5.
			double balance = 0.0;
			NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
			numberFormatInfo.NumberDecimalSeparator = ".";
			numberFormatInfo.NumberGroupSeparator = " ";
			numberFormatInfo.NumberGroupSizes = new int[]
			{
				3
			};
			try
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): Trying to parse account balance", null);
				// A null line converts to 0; an empty or badly formed line throws, is logged as a
				// warning and also gives 0.
				balance = Convert.ToDouble(line, numberFormatInfo);
			}
			catch (Exception ex)
			{
				SipPhone.Common.Logger.CommonLogger.Warn("MainForm, accountBalanceChangedAction(String): balance parsing error", ex);
				balance = 0.0;
			}
			// The stored balance is set before the panel and the call cost are updated, so both
			// see the new value.
			this.accountBalance = balance;
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): pnlTopMenuUser.setAccountBalance(newB) calling", null);
			this.pnlTopMenuUser.setAccountBalance(balance);
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): dialpadMain.updateCallCost() calling", null);
			this.dialpadMain.updateCallCost();
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm, accountBalanceChangedAction(String): finished", null);
		}

		System.Windows.Forms.Form IViewAccountBalance.TheAccountBalanceForm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewAccountBalance.AccountBalanceChanged(string line)
		{
			this.accountBalanceChangedAction(line);
		}

		System.Windows.Forms.Form IViewOtherNotifications.TheNotifyForm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this;
			}
		}

		/// <summary>
		/// This notification, and the ones below with empty bodies, are accepted and ignored by
		/// this form.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.Alert()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.BeforeInitStack()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.MWINotify(string line, string fromField)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.OnAlertDeviceListChange(string msg)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.OnForwardDTMF(int pSessionId, int pInbandDtmfByte)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.AviAnswerEnded(bool reinvite)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.WelcomeVideoListChanged()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.LongProcessInfoStart(int pupil, string text, Control caller)
		{
			// Only a warning is logged; no progress display is shown.
			SipPhone.Common.Logger.CommonLogger.Warn("Long process info start called", null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewOtherNotifications.LongProcessInfoEnd(int pupil)
		{
			SipPhone.Common.Logger.CommonLogger.Warn("Long process info end called", null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		int IViewOtherNotifications.GetDestIndex(int dialplanNo, string prefix)
		{
			// Returns -1 when no server table exists, the dialplan number has no entry, or the
			// prefix is null or empty.
			if (this.serversByType == null || !this.serversByType.ContainsKey(dialplanNo) || string.IsNullOrEmpty(prefix))
			{
				return -1;
			}
			List<BOneServer> list = this.serversByType[dialplanNo];
			for (int i = 0; i < list.Count; i++)
			{
				// The first server whose prefix begins the given prefix wins, not the longest:
				// with server prefixes "48" and "4822", prefix "48221234" gives 0. A server with
				// an empty prefix matches every prefix.
				if (prefix.IndexOf(list[i].prefix) == 0)
				{
					return i;
				}
			}
			return -1;
		}

		System.Windows.Forms.Form IViewContact.TheContactForm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewContact.ContactChangedAdd(string line)
		{
			// Messages are told apart only by whether the text contains "phones" or "users". For a
			// phones message each number is looked up and every matching contact is refreshed
			// through updateContactWebApi; users messages are dropped and anything else is only
			// logged.
			if (line.Contains("phones"))
			{
				VippieMainForm.ContactPhonesMessage phonesMessage = JsonConvert.DeserializeObject<VippieMainForm.ContactPhonesMessage>(line);
				for (int i = 0; i < phonesMessage.phones.Count; i++)
				{
					List<Contact> list = contactsDisplay.FindByPhone(phonesMessage.phones[i].number);
					for (int j = 0; j < list.Count; j++)
					{
						this.updateContactWebApi(list[j]);
					}
				}
				return;
			}
			if (line.Contains("users"))
			{
				return;
			}
			SipPhone.Common.Logger.CommonLogger.Debug("Siplink add", null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IViewContact.ContactChangedDel(string line)
		{
			// A delete is handled like an add: matching contacts are refreshed rather than removed
			// here.
			if (line.Contains("phones"))
			{
				VippieMainForm.ContactPhonesMessage phonesMessage = JsonConvert.DeserializeObject<VippieMainForm.ContactPhonesMessage>(line);
				for (int i = 0; i < phonesMessage.phones.Count; i++)
				{
					List<Contact> list = contactsDisplay.FindByPhone(phonesMessage.phones[i].number);
					for (int j = 0; j < list.Count; j++)
					{
						this.updateContactWebApi(list[j]);
					}
				}
				return;
			}
			SipPhone.Common.Logger.CommonLogger.Debug("Siplink del", null);
		}

		/// <summary>The accounts of this sign-in get the destinations the balancing answer gave, and no old servers.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void loadBOneDestinations()
		{
			// Calls from other threads are marshalled to the UI thread with a blocking Invoke and
			// the method returns after it.
			if (base.InvokeRequired)
			{
				base.Invoke(new MethodInvoker(delegate
				{
					this.loadBOneDestinations();
				}));
				return;
			}
			// Destinations are cleared before any are added, so when serversByType is null or
			// holds neither key, the list ends up empty.
			this.appCenter.clearDest(0);
			if (this.serversByType != null)
			{
				List<BOneServer> onnetServers;
				// Key 0 feeds addDest and key 1 feeds addDestOffnet; servers under any other key
				// are not loaded.
				this.serversByType.TryGetValue(0, out onnetServers);
				if (onnetServers != null)
				{
					using (List<BOneServer>.Enumerator enumerator = onnetServers.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							BOneServer server = enumerator.Current;
							this.appCenter.addDest(server.dns, "");
						}
					}
				}
				List<BOneServer> offnetServers;
				this.serversByType.TryGetValue(1, out offnetServers);
				if (offnetServers != null)
				{
					using (List<BOneServer>.Enumerator enumerator2 = offnetServers.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							BOneServer server = enumerator2.Current;
							this.appCenter.addDestOffnet(server.dns, "");
						}
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void onRegisterUserResponse(RegisterUserResponse response)
		{
			// The in-progress flag is cleared first, so it is reset even when no login view is
			// present.
			AppState.RegistrationInProgress = false;
			if (this._loginView == null)
			{
				return;
			}
			// Only code 201 counts as success, and even then the success view appears only if
			// ShowRegistrationSuccess is set; every other code goes to showRegisterError.
			if (response.ResCode == 201)
			{
				if (AppState.ShowRegistrationSuccess)
				{
					this._loginView.showRegisterSuccess();
					return;
				}
			}
			else
			{
				this._loginView.showRegisterError(response.ResCode);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void registerNewUser(string user, string password, string app_version)
		{
			// onRegisterUserResponse is handed in as the callback, so the registration result
			// reaches the login view through it.
			this.registerUser(user, password, app_version, new Action<RegisterUserResponse>(this.onRegisterUserResponse), this);
		}
	
		/// <summary>What FlashWindowEx is told: the window, how it flashes, how often and how fast.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct FLASHWINFO
		{
			/// <summary>
			/// Sequential layout keeps the fields in the order FlashWindowEx reads them; dwFlags
			/// selects what flashes, uCount how many times and dwTimeout the rate in milliseconds.
			/// </summary>
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

		/// <summary>
		/// Releases a native icon handle; UpdateIconBadge calls it for the handle of the icon it
		/// replaces.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>A contact change pushed by the server: the phone numbers it concerns.</summary>
		public class ContactPhonesMessage
		{
			/// <summary>
			/// Starting from an empty list means a message without a phones entry deserializes to
			/// zero numbers, and the loops in the contact handlers run no times.
			/// </summary>
			public List<ContactPhone> phones = new List<ContactPhone>();

			public class ContactPhone
			{
				public string number;
			}
		}
}
}
