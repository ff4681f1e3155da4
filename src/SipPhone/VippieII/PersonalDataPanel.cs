/*
 * Shows and edits the signed-in user's profile on a panel built entirely in code. resetInfoData
 * copies the main window's personal data into the ContactClass held in profile, OnProfileReceived
 * replaces it with the service's answer, and both then fill the fields through LoadProfile.
 * SetEditMode switches the fields between read-only and editable, swaps Edit for OK and Cancel,
 * and reloads the profile. The avatar is read from Avatar.jpg in the data folder, and its removal
 * goes out as a web request answered in resAvatarDelete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DorveNex_Application.Controls;
using ProfileApi;
using SipPhone.App;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII
{
    /// <summary>
    /// The profile page under More: the user's avatar, name, number and balance above the
    /// personal data (names, e-mail, gender, date of birth, country, city, searchable), edited in
    /// place and saved to the service, with account, top-up and avatar tools.
    /// </summary>
    internal partial class PersonalDataPanel
    {
        private readonly Color _validColor = Color.Gray;
        /// <summary>
        /// Paths waiting to be deleted; deleteFilesTimer, set to 10 seconds in InitializeComponent,
        /// raises OnDeleteFilesTimer.
        /// </summary>
        private readonly Queue<string> filesToDelete = new Queue<string>();
        private string _fileName = "";
        private System.Windows.Forms.Timer deleteFilesTimer;

        private IVippieIIGlobalAccess mainForm;
        private IPlaceholder placeholder;
        private ContactClass profile;
        private string countryAcronym = "";
        private string countryNumber = "";
        private bool editMode;
        /// <summary>
        /// Progress flags of editing and saving; resetInfoData clears avatarChanged and
        /// avatarDeleted, and DeleteAvatar raises avatarDeletePending while its request is out.
        /// </summary>
        private bool avatarChanged, avatarDeleted, avatarSaved, profileChanged, refreshRequested, profileRequested, hasUnsavedChanges;
        private bool updateError, personalDataPending, avatarUploadPending, avatarDeletePending;
        private int avatarErrorWidth = 200;

        private PictureBox picAvatar;
        private TextEdit displayNameLabel;
        private TextEdit phoneNumberLabel;
        private LabelControl lblComment;
        private LabelControl lblBalance;
        private LabelControl lblAvatarError;
        private Panel fieldsPanel;
        private TextEdit firstNameEdit, lastNameEdit, emailEdit, cityEdit;
        private ComboBoxEdit genderCombo;
        private DateEdit birthDateEdit;
        private LabelControl btnCountryFlag;
        private LabelControl linkPersonalDataCountry;
        private CheckBox searchableCheck;
        private LabelControl saveButton, cancelButton, btnEditProfile, btnAccount, btnTopUp, btnRemoveAccount, btnLinkAccount;
        private LabelControl btnCameraAvatar, btnFileAvatar, btnRemoveAvatar;
        private PanelProgress busyOverlay;
        private OpenFileDialog openFileAvatar;
        private ShadowPanel panelCameraShadow, panelLinkAccountShadow;
        private CameraControl cameraControl;
        private LinkAccountControl linkAccountControl;

        public event EventHandler PhotoClicked;
        public event EventHandler BalanceClicked;
        public event EventHandler NumberClicked;
        public event EventHandler BuyCreditClicked;
        public event EventHandler<LabelEditEventArgs> NameEdited;
        public event EventHandler<LabelEditEventArgs> AvatarChanged;
        public event EventHandler UpdatesFinished;
        public event EventHandler CancelClicked;
        public event EventHandler RemoveAccountClicked;
        public event EventHandler ProfileSaved;

        public PersonalDataPanel()
        {
            InitializeComponent();
            // The controls must exist before this call, since SetEditMode touches the fields and
            // buttons; passing false starts the panel read-only with only Edit showing.
            SetEditMode(false);
        }

        private AppCenter AppCore { get { return AppCenter.Instance; } }

        /// <summary>Whether the personal data is open for editing.</summary>
        public bool IsEditState { get { return editMode; } }

        /// <summary>The user's status line, shown under the name.</summary>
        public string Comment
        {
            get { return lblComment.Text; }
            set { lblComment.Text = value; }
        }

        public void SetGlobalAccess(IVippieIIGlobalAccess access)
        {
            mainForm = access;
        }

        public void SetPlaceholder(IPlaceholder owner)
        {
            placeholder = owner;
        }

        /// <summary>Shows the given personal data, as the main window keeps it, in the fields.</summary>
        public void resetInfoData(CTpresonalData data)
        {
            // A fresh ContactClass is built so later changes to profile do not touch the caller's
            // data object; all eleven fields are copied one by one.
            profile = new ContactClass { fn = data.fn, ln = data.ln, un = data.un, em = data.em, co = data.co, cc = data.cc, ci = data.ci, sx = data.sx, bd = data.bd, sp = data.sp, pn = data.pn };
            avatarChanged = false;
            avatarDeleted = false;
            LoadProfile();
            RefreshAvatar();
        }

        /// <summary>Shows the avatar the program holds for the user, or none.</summary>
        public void RefreshAvatar()
        {
            // No file means no avatar, so any earlier picture is cleared.
            string path = Path.Combine(AppCore.dataFolder, "Avatar.jpg");
            if (!File.Exists(path))
            {
                picAvatar.Image = null;
                return;
            }
            // Image.FromFile keeps the file locked while the image lives, so a copy is drawn into
            // a new Bitmap and the loaded image is disposed, leaving Avatar.jpg free to be
            // replaced or deleted.
            using (Image image = Image.FromFile(path))
            {
                picAvatar.Image = new Bitmap(image);
            }
        }

        /// <summary>Opens the fields for editing, or locks them and shows the stored values again.</summary>
        public void SetEditMode(bool edit)
        {
            editMode = edit;
            SetFieldsEditable(edit);
            // OK and Edit share the spot (10, 415), so exactly one of them shows at a time.
            saveButton.Visible = edit;
            cancelButton.Visible = edit;
            btnEditProfile.Visible = !edit;
            btnCameraAvatar.Visible = btnFileAvatar.Visible = btnRemoveAvatar.Visible = edit;
            LoadProfile();
        }

        /// <summary>Stops editing: the fields take no more input.</summary>
        private void LockEditFields()
        {
            SetFieldsEditable(false);
        }

        private void SetFieldsEditable(bool editable)
        {
            // displayNameLabel is unlocked with the personal fields, while phoneNumberLabel is
            // left out and stays read-only as set in InitializeComponent.
            foreach (TextEdit field in new[] { firstNameEdit, lastNameEdit, emailEdit, cityEdit, displayNameLabel })
            {
                field.ReadOnly = !editable;
            }
            genderCombo.Enabled = editable;
            birthDateEdit.Enabled = editable;
            searchableCheck.Enabled = editable;
            linkPersonalDataCountry.Enabled = editable;
        }

        /// <summary>Asks the service to delete the user's avatar; the answer comes to resAvatarDelete.</summary>
        private void DeleteAvatar()
        {
            WebApi.AvatarDeleteRequest request = new WebApi.AvatarDeleteRequest(AppCore.getUsername(0), AppCore.getUsername(0), AppCore.getData(0));
            request.setResultHandlers(new Action<WebApi.AvatarDeleteRequest>(this.resAvatarDelete), this);
            // The pending flag goes up and avatarDeleted goes down before sending, so nothing
            // treats the removal as done until the answer arrives.
            avatarDeletePending = true;
            avatarDeleted = false;
            new WebSynch().addRequest(request);
        }

        private void OnProfileReceived(GetProfileRequest request)
        {
            // Cleared first, so a failed answer does not leave the panel thinking a request is
            // still out.
            profileRequested = false;
            // A non-200 code or an empty profile is only logged; the profile already shown stays
            // as it was.
            if (request.ResCode != 200 || request.GetProfile() == null)
            {
                CommonLogger.Warn("PersonalDataPanel, OnProfileReceived: profile not read: " + request.ResCode.ToString());
                return;
            }
            profile = request.GetProfile();
            LoadProfile();
        }

        /// <summary>
        /// Builds every control at fixed pixel positions, with the gender list holding "not set",
        /// "m" and "f" at indexes 0 to 2. Controls added first lie on top, so the two shadow panels
        /// cover the rest, and BringToFront then lifts busyOverlay above them. Layout is suspended
        /// while controls are added and resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            picAvatar = new PictureBox { Name = "picAvatar", Bounds = new Rectangle(10, 10, 64, 64), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
            picAvatar.Click += delegate(object sender, EventArgs e) { if (PhotoClicked != null) PhotoClicked(this, e); };
            displayNameLabel = Field("displayNameLabel", 84, 10);
            displayNameLabel.Leave += new EventHandler(displayNameLabel_Leave);
            phoneNumberLabel = Field("phoneNumberLabel", 84, 34);
            phoneNumberLabel.ReadOnly = true;
            phoneNumberLabel.Click += delegate(object sender, EventArgs e) { if (NumberClicked != null) NumberClicked(this, e); };
            phoneNumberLabel.TextChanged += new EventHandler(OnNumberChanged);
            lblComment = Button("lblComment", "", 84, 56, null);
            lblBalance = Button("lblBalance", Resources.BalanceText(), 84, 78, delegate(object sender, EventArgs e) { if (BalanceClicked != null) BalanceClicked(this, e); });
            btnCameraAvatar = Button("btnCameraAvatar", Resources.PersonalDataCamera(), 10, 80, delegate { ShowCameraAvatar(); });
            btnFileAvatar = Button("btnFileAvatar", Resources.PersonalDataFile(), 10, 100, delegate { ShowOpenFileAvatar(); });
            btnRemoveAvatar = Button("btnRemoveAvatar", Resources.PersonalDataRemovePicture(), 10, 120, delegate { RemoveAvatar(); });
            lblAvatarError = Button("lblAvatarError", "", 0, 142, null);
            lblAvatarError.ForeColor = ConfigurationSettings.Default.GLOBAL_COLOR_ERROR;

            fieldsPanel = new Panel { Name = "fieldsPanel", Bounds = new Rectangle(0, 160, 299, 250), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            firstNameEdit = Field("firstNameEdit", 10, 0);
            lastNameEdit = Field("lastNameEdit", 10, 26);
            emailEdit = Field("emailEdit", 10, 52);
            genderCombo = new ComboBoxEdit { Name = "genderCombo", Bounds = new Rectangle(10, 78, 200, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            genderCombo.Items.AddRange(new object[] { Resources.NotSetText(), "m", "f" });
            genderCombo.SelectedIndexChanged += new EventHandler(OnGenderChanged);
            birthDateEdit = new DateEdit { Name = "dateEditDOB", Bounds = new Rectangle(10, 104, 200, 22) };
            birthDateEdit.Popup += new EventHandler(dateEditDOB_Popup);
            birthDateEdit.ValueChanged += new EventHandler(OnBirthDateChanged);
            btnCountryFlag = Button("btnCountryFlag", "", 10, 130, null);
            btnCountryFlag.Size = new Size(24, 20);
            linkPersonalDataCountry = Button("linkPersonalDataCountry", Resources.PersonalDataSelectCountry(), 40, 130, new EventHandler(linkPersonalDataCountry_Click));
            cityEdit = Field("cityEdit", 10, 156);
            searchableCheck = new CheckBox { Name = "searchableCheck", Bounds = new Rectangle(10, 182, 200, 20), Text = ConfigurationSettings.Default.APPLICATION_NAME_SHORT };
            fieldsPanel.Controls.AddRange(new Control[] { firstNameEdit, lastNameEdit, emailEdit, genderCombo, birthDateEdit, btnCountryFlag, linkPersonalDataCountry, cityEdit, searchableCheck });

            btnEditProfile = Button("btnEditProfile", Resources.PersonalDataEdit(), 10, 415, delegate { SetEditMode(true); });
            saveButton = Button("saveButton", Resources.ConfirmOkText(), 10, 415, new EventHandler(OnSaveClick));
            cancelButton = Button("cancelButton", Resources.ConfirmCancelText(), 80, 415, new EventHandler(btnCancel_Click));
            btnAccount = Button("btnAccount", Resources.PersonalDataAccount(), 10, 440, new EventHandler(btnAccount_Click));
            btnTopUp = Button("btnTopUp", Resources.PersonalDataTopUp(), 80, 440, new EventHandler(btnTopUp_Click));
            // OK, My account and Top up end where the button beside them starts.
            saveButton.Width = btnAccount.Width = btnTopUp.Width = 70;
            btnLinkAccount = Button("btnLinkAccount", Resources.PersonalDataLinkAccount(), 150, 440, new EventHandler(btnLinkAccount_Click));
            btnRemoveAccount = Button("btnRemoveAccount", Resources.PersonalDataRemoveAccount(), 10, 465, new EventHandler(btnRemoveAccount_Click));

            busyOverlay = new PanelProgress { Name = "busyOverlay", Visible = false };
            openFileAvatar = new OpenFileDialog { Filter = "Pictures|*.jpg;*.jpeg;*.png;*.bmp;*.gif" };
            openFileAvatar.FileOk += new System.ComponentModel.CancelEventHandler(openFileAvatar_FileOk);
            cameraControl = new CameraControl();
            cameraControl.Cancel += new EventHandler(cameraControl_Cancel);
            cameraControl.PictureTaken += new LabelEditEventHandler(cameraControl_PictureTaken);
            panelCameraShadow = new ShadowPanel { Visible = false };
            panelCameraShadow.Controls.Add(cameraControl);
            linkAccountControl = new LinkAccountControl();
            linkAccountControl.Closed += new EventHandler(linkAccountControl_Closed);
            panelLinkAccountShadow = new ShadowPanel { Visible = false };
            panelLinkAccountShadow.Controls.Add(linkAccountControl);
            panelLinkAccountShadow.Resize += new EventHandler(panelLinkAccountShadow_Resize);

            deleteFilesTimer = new System.Windows.Forms.Timer { Interval = 10000 };
            deleteFilesTimer.Tick += new EventHandler(OnDeleteFilesTimer);

            Controls.AddRange(new Control[] { panelCameraShadow, panelLinkAccountShadow, busyOverlay, picAvatar, displayNameLabel, phoneNumberLabel, lblComment, lblBalance,
                btnCameraAvatar, btnFileAvatar, btnRemoveAvatar, lblAvatarError, fieldsPanel, btnEditProfile, saveButton, cancelButton, btnAccount, btnTopUp, btnLinkAccount, btnRemoveAccount });
            busyOverlay.BringToFront();
            Resize += new EventHandler(PersonalDataPanel_Resize);
            Name = "PersonalDataPanel";
            Size = new Size(299, 490);
            AutoScroll = true;
            ResumeLayout(false);
        }

        private static TextEdit Field(string name, int left, int top)
        {
            return new TextEdit { Name = name, Bounds = new Rectangle(left, top, 200, 22) };
        }

        /// <summary>
        /// Label buttons come from PanelLabels.Button, then get a 200 by 20 box and left-aligned
        /// text; callers shrink some, such as OK, My account and Top up to 70 wide and the flag to
        /// 24 by 20.
        /// </summary>
        private static LabelControl Button(string name, string text, int left, int top, EventHandler click)
        {
            LabelControl label = Vippie.MainWindow.Common.PanelLabels.Button(name, text, click);
            label.Bounds = new Rectangle(left, top, 200, 20);
            label.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            return label;
        }

        /// <summary>An edited display name is handed on when the field is left.</summary>
        private void displayNameLabel_Leave(object sender, EventArgs e)
        {
            // Outside edit mode leaving the field raises nothing; the name goes out with index 0.
            if (editMode && NameEdited != null)
                NameEdited(this, new LabelEditEventArgs(0, displayNameLabel.Text));
        }
    }

    /// <summary>A panel showing a picture of what it covers, as the shade behind an overlay.</summary>
    internal class ShadowPanel : PanelControl
    {
        public Image ContentImage
        {
            // ContentImage is only another name for BackgroundImage.
            get { return BackgroundImage; }
            set { BackgroundImage = value; }
        }
    }
}
