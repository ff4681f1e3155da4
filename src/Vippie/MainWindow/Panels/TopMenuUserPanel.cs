/*
 * Builds the user strip from five child controls at fixed positions. Each click event is raised
 * only when a handler is attached. The name box stays read-only until IndicateEditState(true).
 * Entering it remembers the current name, and leaving it or pressing Enter calls EndNameEditing,
 * which reports a changed name through NameEditing and puts the old one back if a handler cancels.
 * IsEditableState and ShowEditButton together decide whether the edit button shows, and clearing
 * IsEditableState also closes editing.
 */
using System;
using SipPhone.App;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;

namespace Vippie.MainWindow.Panels
{
    /// <summary>
    /// The user's strip above the pages: avatar, name, status line and balance. Clicking a part
    /// raises its event; while the profile page is open (IsEditableState) the name can be edited,
    /// and NameEditing reports the new name when the editing ends.
    /// </summary>
    internal class TopMenuUserPanel : XtraUserControl
    {
        private readonly PictureBox picAvatar = new PictureBox();
        private readonly TextEdit txtName = new TextEdit();
        private readonly LabelControl lblComment = new LabelControl();
        private readonly LabelControl lblBalance = new LabelControl();
        private readonly LabelControl btnEdit = new LabelControl();
        private bool isEditableState;
        private bool showEditButton;
        /// <summary>
        /// The name when the box was entered or last settled. It stays null until the box is first
        /// entered, and while it is null EndNameEditing does nothing.
        /// </summary>
        private string editedName;

        public TopMenuUserPanel()
        {
            picAvatar.Name = "picAvatar";
            picAvatar.SetBounds(10, 10, 60, 60);
            picAvatar.SizeMode = PictureBoxSizeMode.Zoom;
            picAvatar.Cursor = Cursors.Hand;
            picAvatar.Click += delegate(object sender, EventArgs e) { if (AvatarClicked != null) AvatarClicked(this, e); };

            txtName.Name = "txtName";
            txtName.SetBounds(80, 10, 170, 20);
            txtName.ReadOnly = true;
            txtName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // While editing is allowed, a click only places the cursor. Otherwise it opens the
            // profile.
            txtName.Click += delegate(object sender, EventArgs e) { if (!isEditableState && ProfileClicked != null) ProfileClicked(this, e); };
            txtName.Enter += delegate { editedName = txtName.Text; };
            txtName.Leave += delegate { EndNameEditing(); };
            // Enter ends editing while the box keeps focus. The later Leave then finds the text
            // equal to editedName and reports nothing again.
            txtName.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) EndNameEditing(); };

            lblComment.Name = "lblComment";
            lblComment.AutoSizeMode = LabelAutoSizeMode.None;
            lblComment.SetBounds(80, 34, 170, 20);
            lblComment.Cursor = Cursors.Hand;
            // The status line stays hidden until ShowStatusMessage is set.
            lblComment.Visible = false;
            lblComment.Click += delegate(object sender, EventArgs e) { if (StatusClicked != null) StatusClicked(this, e); };

            lblBalance.Name = "lblBalance";
            lblBalance.AutoSizeMode = LabelAutoSizeMode.None;
            lblBalance.SetBounds(80, 58, 170, 20);
            lblBalance.Cursor = Cursors.Hand;
            lblBalance.Click += delegate(object sender, EventArgs e) { if (BalanceClicked != null) BalanceClicked(this, e); };

            btnEdit.Name = "btnEdit";
            btnEdit.AutoSizeMode = LabelAutoSizeMode.None;
            btnEdit.SetBounds(230, 10, 60, 20);
            btnEdit.Text = Resources.PersonalDataEdit();
            btnEdit.Cursor = Cursors.Hand;
            // The edit button shows only while both ShowEditButton and IsEditableState are true.
            btnEdit.Visible = false;
            btnEdit.Click += delegate(object sender, EventArgs e) { if (ProfileClicked != null) ProfileClicked(this, e); };

            Controls.Add(btnEdit);
            Controls.Add(lblBalance);
            Controls.Add(lblComment);
            Controls.Add(txtName);
            Controls.Add(picAvatar);
        }

        public event LabelEditEventHandler NameEditing;
        public event EventHandler AvatarClicked;
        public event EventHandler StatusClicked;
        public event EventHandler BalanceClicked;
        public event EventHandler ProfileClicked;

        /// <summary>The user's status line.</summary>
        public string Comment
        {
            get { return lblComment.Text; }
            set { lblComment.Text = value; }
        }

        public bool ShowStatusMessage
        {
            get { return lblComment.Visible; }
            set { lblComment.Visible = value; }
        }

        public bool ShowEditButton
        {
            get { return showEditButton; }
            set
            {
                showEditButton = value;
                // Setting either flag re-checks the other, so the button needs both flags to be
                // true.
                btnEdit.Visible = value && isEditableState;
            }
        }

        /// <summary>Whether the profile page is open, so the name may be edited here.</summary>
        public bool IsEditableState
        {
            get { return isEditableState; }
            set
            {
                isEditableState = value;
                btnEdit.Visible = showEditButton && value;
                // Leaving the editable state also makes the name read-only again and removes the
                // edit marking.
                if (!value)
                    IndicateEditState(false);
            }
        }

        /// <summary>Shows a picture chosen but not saved yet as the avatar; null shows the user's saved avatar again.</summary>
        public void setTempAvatar(Image image)
        {
            // With no image given, the panel falls back to the saved thumbnail. If the app centre
            // does not exist yet, it shows no picture.
            picAvatar.Image = image ?? (AppCenter.Instance != null ? AppCenter.Instance.getUserThumb() : null);
        }

        /// <summary>Opens or closes the name for editing and marks the panel while it is open.</summary>
        public void IndicateEditState(bool editing)
        {
            txtName.ReadOnly = !editing;
            // A white background marks the box as open for editing. Closing it restores the
            // panel's own colour.
            txtName.BackColor = editing ? Color.White : BackColor;
            btnEdit.BorderStyle = editing ? DevExpress.XtraEditors.Controls.BorderStyles.Simple : DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>Shows the signed-in account's name, greyed while it is not registered.</summary>
        public void UpdateAccountStatus()
        {
            AppCenter app = AppCenter.Instance;
            if (app == null)
                return;
            txtName.Text = app.getDisplayName(0);
            // The name is grey while the account is not logged in.
            txtName.ForeColor = app.IsLoggedIn ? ForeColor : Color.Gray;
        }

        public void setAccountBalance(double balance)
        {
            // For example, a balance of 3.5 with a currency character of "$" shows "$3.50" after
            // the text. The decimal separator follows the current culture, so it can be "$3,50".
            lblBalance.Text = Resources.BalanceText() + ": " + ConfigurationSettings.Default.CURRENCY_CHAR + balance.ToString("0.00", CultureInfo.CurrentCulture);
        }

        private void EndNameEditing()
        {
            // There is nothing to report when the box is read-only, was never entered, or still
            // holds the remembered name.
            if (txtName.ReadOnly || editedName == null || editedName == txtName.Text)
                return;
            // Item index 0 is used because the panel has only one name.
            LabelEditEventArgs args = new LabelEditEventArgs(0, txtName.Text);
            if (NameEditing != null)
                NameEditing(this, args);
            // A handler that sets CancelEdit gets the remembered name put back.
            if (args.CancelEdit)
                txtName.Text = editedName;
            // The final text, new or restored, becomes the remembered name, so the same change is
            // not reported twice.
            editedName = txtName.Text;
        }
    }
}
