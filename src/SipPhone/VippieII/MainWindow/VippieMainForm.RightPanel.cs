using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using log4net;
using SipPhone.App;
using SipPhone.App.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.Common.Utils;
using SipPhone.VippieII;
using SipPhone.VippieII.Common;
namespace SipPhone.VippieII.MainWindow
{
	internal partial class VippieMainForm : RibbonForm, SipPhone.App.Interfaces.IViewAccountBalance, SipPhone.App.Interfaces.IViewOtherNotifications, SipPhone.App.Interfaces.IViewContact, SipPhone.App.Interfaces.IViewConnectVideo, SipPhone.App.Interfaces.IViewPresence, SipPhone.App.Interfaces.IViewAppStatus, SipPhone.App.Interfaces.IViewCallState, IVippieIIGlobalAccess, SipPhone.App.Interfaces.IViewCloseAppNotify, SipPhone.Common.Interfaces.IPlaceholder, SipPhone.VippieII.Common.IWindowCenterer, SipPhone.App.Interfaces.IViewHistory, SipPhone.Common.Interfaces.IGlobalAccess, SipPhone.App.Interfaces.IViewChatMessage, Vippie.MainWindow.Panels.ISettingsPresenter
	{
		/// <summary>
		/// Shows or hides the right-hand panel and re-derives the form and panel size limits. The
		/// call is idempotent: showing an already shown panel only re-applies the limits when the
		/// tutorial flag differs from tutorialVisible, and hiding an already
		/// hidden panel behaves the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowHideRightPanel(bool showRight, bool tutorView = false)
		{
			CommonLogger.Debug("MainForm, ShowHideRightPanel(bool, bool): starting with showRight:" + showRight.ToString() + "tutorView:" + tutorView.ToString());
			if (showRight)
			{
				// First show of the right panel. The left panel is pinned to its current size (min
				// equals max) before any docking or width change. This keeps it from growing or
				// shrinking while the form is widened and the right panel is inserted. The pin is
				// lifted at 65.
				if (!this.layoutSizes.RightPanelShown)
				{
					CommonLogger.Debug("MainForm, ShowHideRightPanel(bool, bool): showing right");
					// The form maximum is lifted before widening. The hidden state leaves a narrow
					// maximum (MaxLeftPanelWidth plus BorderWidth), which would otherwise clamp
					// the new width set below.
					this.MaximumSize = new Size(10000, 5000);
					this.layoutSizes.RightPanelShown = true;
					// The current left width is stored and then reused for the form width and for
					// every minimum-size sum in this method.
					this.layoutSizes.LeftPanelWidth = this.pnlLeft.Width;
					this.pnlLeft.MinimumSize = this.pnlLeft.Size;
					this.pnlLeft.MaximumSize = this.pnlLeft.Size;
					this.pnlLeft.Dock = DockStyle.Left;
					// The right panel takes its stored width and the left panel's height. Min
					// equals max, so it holds that exact size until Dock becomes Fill.
					this.pnlRight.MaximumSize = new Size(this.layoutSizes.RightPanelWidth, this.pnlLeft.Height);
					this.pnlRight.Size = this.pnlRight.MaximumSize;
					this.pnlRight.MinimumSize = this.pnlRight.MaximumSize;
					this.pnlRight.Show();
					if (base.WindowState != FormWindowState.Maximized)
					{
						// The form width is the sum of both panels, the splitter and the border.
						// For example, left 300, right 400, splitter 5 and border 16 give 721.
						base.Width = this.layoutSizes.LeftPanelWidth + this.layoutSizes.RightPanelWidth + this.layoutSizes.SplitterWidth + this.layoutSizes.BorderWidth;
					}
					else
					{
						// A maximized form cannot simply be widened. It is moved to its screen's
						// origin and toggled Normal then Maximized so it re-maximizes under the
						// new limits on that screen. The saved location is then put back.
						Screen screen = Screen.FromControl(this);
						Point location = new Point(base.Left, base.Top);
						base.Location = screen.Bounds.Location;
						base.WindowState = FormWindowState.Normal;
						base.WindowState = FormWindowState.Maximized;
						base.Location = location;
					}
					// The splitter appears and the right panel switches to Fill only after the
					// width is settled, so the right panel takes whatever space remains.
					this.splitterMain.Show();
					this.pnlRight.Dock = DockStyle.Fill;
					// The tutorial window height minus the BorderHeight
					// offset is used here. The same offset is added back for the form limits
					// below.
					this.pnlLeft.MinimumSize = new Size(this.layoutSizes.MinLeftPanelWidth, this.layoutSizes.MinContentHeight - this.layoutSizes.BorderHeight);
					// After the switch, the panels get their normal resize ranges back. The right
					// panel's maximum becomes effectively unlimited.
					this.pnlLeft.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth, 5000);
					this.pnlRight.MinimumSize = new Size(this.layoutSizes.MinRightPanelWidth, this.layoutSizes.MinContentHeight - this.layoutSizes.BorderHeight);
					this.pnlRight.MaximumSize = new Size(10000, 5000);
					// Outside tutorial view, only the form minimum is set. The maximum stays at
					// the 10000 by 5000 set earlier.
					if (!tutorView)
					{
						// The minimum width is the left width plus both extras plus the minimum
						// right width. The right panel can therefore never be squeezed below
						// MinRightPanelWidth.
						this.MinimumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					}
					else
					{
						// In tutorial view, the form maximum equals the minimum, so the form is
						// fixed at the smallest size that fits both panels.
						this.MaximumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
						this.MinimumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					}
				}
				else if (tutorView != this.tutorialVisible)
				{
					// The panel is already shown and only the tutorial flag changed, so docking
					// stays as it is and just the limits are swapped.
					if (!tutorView)
					{
						// Leaving tutorial view lifts both the form maximum and the right panel
						// maximum, so the user can widen the window again.
						this.MaximumSize = new Size(10000, 5000);
						this.MinimumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
						this.pnlRight.MaximumSize = new Size(10000, 5000);
					}
					else
					{
						this.MaximumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
						this.MinimumSize = new Size(this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth + this.layoutSizes.MinRightPanelWidth + this.layoutSizes.SplitterWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					}
				}
			}
			else if (this.layoutSizes.RightPanelShown)
			{
				// Hiding path. The minimum is lowered first so the narrower width set further down
				// is not blocked by a minimum that still counts the right panel.
				CommonLogger.Debug("MainForm, ShowHideRightPanel(bool, bool): hiding right");
				this.MinimumSize = new Size(this.layoutSizes.MinLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
				this.layoutSizes.RightPanelShown = false;
				// Widths are saved only in the normal state, so a maximized layout does not
				// overwrite them. The right width is floored at MinRightPanelWidth: 150 with a
				// minimum of 250 stores 250.
				if (base.WindowState != FormWindowState.Maximized)
				{
					this.layoutSizes.LeftPanelWidth = this.pnlLeft.Width;
					this.layoutSizes.RightPanelWidth = Math.Max(this.pnlRight.Width, this.layoutSizes.MinRightPanelWidth);
				}
				// Both panels are pinned at their current sizes while the splitter is hidden and
				// the docking is rearranged.
				this.pnlLeft.MinimumSize = this.pnlLeft.Size;
				this.pnlLeft.MaximumSize = this.pnlLeft.Size;
				this.pnlRight.MinimumSize = this.pnlRight.Size;
				this.pnlRight.MaximumSize = this.pnlRight.Size;
				this.pnlRight.Dock = DockStyle.Right;
				this.splitterMain.Hide();
				this.pnlLeft.Dock = DockStyle.Left;
				// The Normal/Maximized toggle is needed here as well. The narrow maximum and the
				// left-only width are applied while the form is Normal, so the form re-maximizes
				// under that cap.
				if (base.WindowState == FormWindowState.Maximized)
				{
					Screen screen2 = Screen.FromControl(this);
					Point location = new Point(base.Left, base.Top);
					base.Location = screen2.Bounds.Location;
					base.WindowState = FormWindowState.Normal;
					this.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, 5000);
					base.Width = this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth;
					base.WindowState = FormWindowState.Maximized;
					base.Location = location;
				}
				else if (!tutorView)
				{
					base.Width = this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth;
					this.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, 5000);
				}
				else
				{
					// The tutorial layout fixes the form at MaxLeftPanelWidth plus the border, not
					// at the saved left width. Min equals max, so this sets the width without
					// assigning Width.
					this.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					this.MinimumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
				}
				// Only now is the right panel hidden. The left panel fills the form and gets its
				// normal resize range back.
				this.pnlRight.Hide();
				this.pnlLeft.Dock = DockStyle.Fill;
				this.pnlLeft.MinimumSize = new Size(this.layoutSizes.MinLeftPanelWidth, this.layoutSizes.MinContentHeight - this.layoutSizes.BorderHeight);
				this.pnlLeft.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth, 5000);
			}
			else if (tutorView != this.tutorialVisible)
			{
				// The panel is already hidden and only the tutorial flag changed. Leaving tutorial
				// view restores the stored left width and the usual height freedom.
				if (!tutorView)
				{
					this.MinimumSize = new Size(this.layoutSizes.MinLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					base.Width = this.layoutSizes.LeftPanelWidth + this.layoutSizes.BorderWidth;
					this.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, 5000);
				}
				else
				{
					this.MaximumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
					this.MinimumSize = new Size(this.layoutSizes.MaxLeftPanelWidth + this.layoutSizes.BorderWidth, this.layoutSizes.MinContentHeight + this.layoutSizes.BorderHeight);
				}
			}
			// The requested state and the hide button are updated on every call, including the
			// calls that changed nothing above.
			this.rightPanelRequested = showRight;
			this.btnFormHideRight.Visible = this.layoutSizes.RightPanelShown;
			CommonLogger.Debug("MainForm, ShowHideRightPanel(bool, bool): updateFormButtons() calling");
			// Called after the hide button's visibility is set, so the caption layout sees the
			// final state of that button.
			this.updateCaptionLayout();
			CommonLogger.Debug("MainForm, ShowHideRightPanel(bool, bool): finished");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setNewCenter(object sender, int x, int y)
		{
			// The call is marshalled to the UI thread. Invoke waits for the re-entered call to
			// finish, and the return skips running the body twice.
			if (base.InvokeRequired)
			{
				CommonLogger.Debug("MainForm, setNewCenter(Object, int, int): self invoking");
				base.Invoke(new Action<object, int, int>(this.setNewCenter), new object[]
				{
					sender,
					x,
					y
				});
				return;
			}
			CommonLogger.Debug("MainForm, setNewCenter(Object, int, int): starting");
			// The centre is stored for every sender. Only centres reported by other senders move
			// this form, so the form's own reports just update the stored value.
			this.layoutSizes.WindowCenter.X = x;
			this.layoutSizes.WindowCenter.Y = y;
			if (sender != this)
			{
				// The horizontal offset uses half of GetWindowWidth()
				// instead of the form's Width. The top is clamped at 0 so the caption stays on
				// screen. For example, with a centre of (800, 100) and a height of 600, the top is
				// max(0, -200), which is 0.
				base.Location = new Point(this.layoutSizes.WindowCenter.X - this.layoutSizes.GetWindowWidth() / 2, Math.Max(0, this.layoutSizes.WindowCenter.Y - base.Height / 2));
			}
			CommonLogger.Debug("MainForm, setNewCenter(Object, int, int): finished");
		}
	}
}
