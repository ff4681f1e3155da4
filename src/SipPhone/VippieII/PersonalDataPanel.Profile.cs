/*
 * Handles the profile side of the personal data panel: checking the edited fields, copying them
 * into the shared profile object, and sending web requests to update the profile, upload or delete
 * the avatar, or fetch the profile again. OnSaveClick runs the save flow in order: ValidateInput,
 * then ApplyChanges to find out whether anything changed, then the busy overlay, then each needed
 * request. Every request goes through a new WebSynch, with result handlers bound back to this
 * panel. LoadProfile works the other way, filling the controls from the profile. In view mode it
 * shows "not set" placeholder text, and in edit mode it shows the raw values. The literal "NULL"
 * marks an email or birth date that has been cleared.
 */
namespace SipPhone.VippieII
{
    using ProfileApi;
    using DevExpress.XtraEditors;
    using SipPhone.CommApp.WebApiClient;
    using SipPhone.Common.Controls;
    using SipPhone.VippieII;
    using SipPhone.VippieII.Contacts;
    using SipPhone.VippieII.Properties;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Windows.Forms;

    internal partial class PersonalDataPanel : XtraUserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowBusyOverlay()
        {
            // The overlay's foreground is a crop of a snapshot of this panel. If no snapshot comes
            // back, nothing is shown and the controls stay enabled.
            Bitmap snapshot = GraphicsBitmapConverter.CopyInvisibleControl(this);
            if (snapshot != null)
            {
                // Centres the overlay in the panel. For example, a 400x300 panel with a 100x50
                // overlay puts it at (150,125).
                Point p = new Point((base.Width - busyOverlay.Width) / 2, (base.Height - busyOverlay.Height) / 2);
                // Cuts out only the area the overlay will cover. After that the full snapshot is
                // no longer needed and is disposed.
                Bitmap background = snapshot.Clone(new Rectangle(p, busyOverlay.Size), snapshot.PixelFormat);
                snapshot.Dispose();
                busyOverlay.Location = p;
                busyOverlay.SetForegroundImage(background);
                busyOverlay.Show();
                busyOverlay.StartAnimation();
                SetControlsEnabled(false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideBusyOverlay()
        {
            // Re-enables the fields and buttons even if ShowBusyOverlay never showed the overlay.
            busyOverlay.Hide();
            busyOverlay.StopAnimation();
            SetControlsEnabled(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetControlsEnabled(bool enabled)
        {
            // Switching off the save and cancel buttons with the fields stops another save from
            // starting while the overlay is up.
            this.fieldsPanel.Enabled = enabled;
            this.saveButton.Enabled = enabled;
            this.cancelButton.Enabled = enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveClick(object sender, EventArgs e)
        {
            string path;
            // Cleared before validation, so the flag is dropped even when validation fails and
            // nothing is saved.
            this.hasUnsavedChanges = false;
            if (this.ValidateInput())
            {
                // ApplyChanges writes the edited values into the profile before SendProfileUpdate
                // sends that same object.
                this.profileChanged = this.ApplyChanges();
                this.SetEditMode(false);
                // The overlay appears only when at least one request will be queued. ProfileSaved
                // is raised either way.
                if (this.profileChanged || this.avatarChanged || this.avatarDeleted || this.refreshRequested)
                {
                    this.ShowBusyOverlay();
                }
                if (this.profileChanged)
                {
                    this.SendProfileUpdate();
                }
                if (this.avatarChanged)
                {
                    // The avatar is taken from Avatar_temp.jpg in the data folder. That path and a
                    // fresh UTC timestamp are stored in the app configuration before the upload is
                    // queued.
                    path = System.IO.Path.Combine(AppCore.dataFolder, "Avatar_temp.jpg");
                    AppCore.setUserAvatarPath(path);
                    AppCore.AppConf.UserALC = DateTime.UtcNow;
                    AppCore.AppConf.SaveUserALC();
                    this.avatarSaved = true;
                    this.UploadAvatar(path);
                }
                if (this.avatarDeleted)
                {
                    this.DeleteAvatar();
                }
                if (this.refreshRequested)
                {
                    // profileRequested is set before the request is queued, so it is already true
                    // when OnProfileReceived runs.
                    this.profileRequested = true;
                    this.RequestProfile();
                }
                // Raised once the requests have been handed to their WebSynch instances, not when
                // their results arrive.
                if (this.ProfileSaved != null)
                {
                    this.ProfileSaved(sender, e);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendProfileUpdate()
        {
            WebSynch synch = new WebSynch();
            // Passes the username twice plus getData(0), and the profile object that ApplyChanges
            // has just updated.
            UpdateProfileRequest request = new UpdateProfileRequest(AppCore.getUsername(0), AppCore.getUsername(0), AppCore.getData(0), this.profile);
            // Only the third handler slot is filled, and it routes the result to
            // resWebApiPersonalData. personalDataPending is set before queueing.
            request.setResultHandlers(null, null, new Action<UpdateProfileRequest>(this.resWebApiPersonalData), this);
            this.personalDataPending = true;
            synch.addRequest(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UploadAvatar(string avatarPath)
        {
            WebSynch synch = new WebSynch();
            UploadAvatarRequest request = new UploadAvatarRequest(AppCore.getUsername(0), AppCore.getUsername(0), AppCore.getData(0), avatarPath);
            request.setResultHandlers(null, null, new Action<UploadAvatarRequest>(this.resSendAvatarToServer), this);
            this.avatarUploadPending = true;
            synch.addRequest(request);
            // Cleared right after queueing, so a later save does not upload again unless the flag
            // is set once more.
            this.avatarChanged = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestProfile()
        {
            WebSynch synch = new WebSynch();
            GetProfileRequest request = new GetProfileRequest(AppCore.getUsername(0), AppCore.getUsername(0), AppCore.getData(0));
            // Unlike the update and upload requests, this one fills the first handler slot, with
            // OnProfileReceived.
            request.setResultHandlers(new Action<GetProfileRequest>(this.OnProfileReceived), this, null, null);
            synch.addRequest(request);
            this.refreshRequested = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnConfirmationClosed(object sender, EventArgs e)
        {
            mainForm.vgaHideGlobalConfirmation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateInput()
        {
            string input = "";
            // With no profile loaded, input counts as valid, and ApplyChanges then reports no
            // change.
            if (profile == null)
            {
                return true;
            }
            input = emailEdit.Text;
            if ((input.Length > 0) && !Regex.IsMatch(input, @"^[_A-Za-z0-9-\+]+(\.[_A-Za-z0-9-]+)*@[A-Za-z0-9-]+(\.[A-Za-z0-9]+)*(\.[A-Za-z]{2,})$"))
            {
                mainForm.vgaShowGlobalConfirmation(Resources.InvalidEmailText(), "", new EventHandler(this.OnConfirmationClosed), null);
                return false;
            }
            DateTime birthDate = birthDateEdit.DateTime;
            // A year of 1 is treated as no date entered and skips the range check. Other dates
            // must fall from 1900 up to now.
            if (birthDate.Year > 1)
            {
                if ((DateTime.Compare(birthDate, DateTime.Now) > 0) || (birthDate.Year < 1900))
                {
                    mainForm.vgaShowGlobalConfirmation(Resources.InvalidBirthDateText(), "", new EventHandler(this.OnConfirmationClosed), null);
                    return false;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ApplyChanges()
        {
            bool result;
            bool changed;
            // Stays "NULL" for any gender index other than 1 or 2.
            string sx = "NULL";
            if (this.profile == null)
            {
                result = false;
            }
            else
            {
                changed = false;
                if (this.profile.fn != firstNameEdit.Text)
                {
                    this.profile.fn = firstNameEdit.Text;
                    changed = true;
                }
                if (this.profile.ln != lastNameEdit.Text)
                {
                    this.profile.ln = lastNameEdit.Text;
                    changed = true;
                }
                // An empty email field is always stored as "NULL". It counts as a change only if
                // the profile held a real address before.
                if (this.emailEdit.Text.Length > 0)
                {
                    if (this.profile.em != emailEdit.Text)
                    {
                        this.profile.em = emailEdit.Text;
                        changed = true;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.profile.em) && (this.profile.em.ToUpperInvariant() != "NULL"))
                    {
                        changed = true;
                    }
                    this.profile.em = "NULL";
                }
                if (this.profile.co != this.countryAcronym)
                {
                    this.profile.co = this.countryAcronym;
                    changed = true;
                }
                switch (genderCombo.SelectedIndex)
                {
                    case 1:
                        sx = "m";
                        break;

                    case 2:
                        sx = "f";
                        break;
                }
                // Example: the profile's sx is empty and the combo is at index 0, so sx is "NULL".
                // The values differ, but the inner test fails, so an unset gender stays unset and
                // no change is reported.
                if (this.profile.sx != sx)
                {
                    if (!string.IsNullOrEmpty(this.profile.sx) || !(sx == "NULL"))
                    {
                        this.profile.sx = sx;
                        changed = true;
                    }
                }
                DateTime birthDate = birthDateEdit.DateTime;
                // Produces text such as "1985-03-07" for the comparison with the stored value.
                string birthDateText = birthDate.ToString("yyyy-MM-dd");
                if (this.profile.bd != birthDateText)
                {
                    // A year below 2 means the picker is empty. A stored date is then replaced by
                    // "NULL", while an empty stored date is left alone.
                    if (!string.IsNullOrEmpty(this.profile.bd))
                    {
                        if (birthDateEdit.DateTime.Year >= 2)
                        {
                            this.profile.bd = birthDate.ToString("yyyy-MM-dd");
                            changed = true;
                        }
                        else
                        {
                            this.profile.bd = "NULL";
                            changed = true;
                        }
                    }
                    else if (birthDateEdit.DateTime.Year >= 2)
                    {
                        this.profile.bd = birthDate.ToString("yyyy-MM-dd");
                        changed = true;
                    }
                }
                if (this.profile.ci != cityEdit.Text)
                {
                    this.profile.ci = cityEdit.Text;
                    changed = true;
                }
                // The searchable flag is always written as "1" or "0". It marks a change only when
                // it differs from the stored value.
                if (this.searchableCheck.Checked)
                {
                    if (this.profile.sp != "1")
                    {
                        changed = true;
                    }
                    this.profile.sp = "1";
                }
                else
                {
                    if (this.profile.sp != "0")
                    {
                        changed = true;
                    }
                    this.profile.sp = "0";
                }
                result = changed;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadProfile()
        {
            ContactClass contact = this.profile;
            if (contact != null)
            {
                string displayName;
                // The display name falls back in order: the un field, then the phone number, then
                // AppCore's display name, then the short application name.
                displayName = contact.un;
                if (string.IsNullOrEmpty(displayName))
                {
                    displayName = contact.pn;
                }
                if (string.IsNullOrEmpty(displayName))
                {
                    displayName = AppCore.getDisplayName(0);
                }
                if (!string.IsNullOrEmpty(displayName))
                {
                    displayNameLabel.Text = displayName;
                }
                else
                {
                    displayNameLabel.Text = ConfigurationSettings.Default.APPLICATION_NAME_SHORT;
                }
                // In edit mode the raw value is shown, even if empty, so it can be typed over.
                // Otherwise an empty value shows the placeholder text.
                if (!string.IsNullOrEmpty(contact.fn) || this.editMode)
                {
                    firstNameEdit.Text = contact.fn;
                }
                else
                {
                    firstNameEdit.Text = Resources.NotSetText();
                }
                if (!string.IsNullOrEmpty(contact.ln) || this.editMode)
                {
                    lastNameEdit.Text = contact.ln;
                }
                else
                {
                    lastNameEdit.Text = Resources.NotSetText();
                }
                // In edit mode the "NULL" marker and empty values both appear as an empty box,
                // which ApplyChanges turns back into "NULL".
                if ((!string.IsNullOrEmpty(contact.em) && (contact.em != "NULL")) || this.editMode)
                {
                    if (string.IsNullOrEmpty(contact.em) || (contact.em == "NULL"))
                    {
                        emailEdit.Text = "";
                    }
                    else
                    {
                        emailEdit.Text = contact.em;
                    }
                }
                else
                {
                    emailEdit.Text = Resources.NotSetText();
                }
                // Mirrors the mapping in ApplyChanges: index 1 is "m" and index 2 is "f". Edit
                // mode blanks the text, and view mode selects index 0.
                if (contact.sx == "m")
                {
                    this.genderCombo.SelectedIndex = 1;
                }
                else if (contact.sx == "f")
                {
                    this.genderCombo.SelectedIndex = 2;
                }
                else if (this.editMode)
                {
                    this.genderCombo.Text = "";
                }
                else
                {
                    this.genderCombo.SelectedIndex = 0;
                }
                // A usable date needs at least 10 characters in yyyy-MM-dd form, read at offsets
                // 0, 5 and 8. For example, "1985-03-07" gives 1985, 3 and 7.
                bool hasBirthDate = !string.IsNullOrEmpty(contact.bd) && (contact.bd.Length > 9) && (contact.bd.ToUpperInvariant() != "NULL");
                if (hasBirthDate || this.editMode)
                {
                    if (hasBirthDate)
                    {
                        try
                        {
                            int year = Convert.ToInt32(contact.bd.Substring(0, 4));
                            int month = Convert.ToInt32(contact.bd.Substring(5, 2));
                            int day = Convert.ToInt32(contact.bd.Substring(8, 2));
                            birthDateEdit.DateTime = new DateTime(year, month, day);
                            // Year 1 is the same "no date" value that ValidateInput and
                            // ApplyChanges skip, so the editor is cleared.
                            if (year == 1)
                            {
                                birthDateEdit.EditValue = null;
                            }
                        }
                        catch
                        {
                            // A non-numeric part or an impossible date such as month 13 leaves the
                            // editor empty instead of failing the load.
                            birthDateEdit.EditValue = null;
                        }
                    }
                    else
                    {
                        birthDateEdit.EditValue = null;
                    }
                }
                else
                {
                    // In view mode with no date, the placeholder text is put in the editor as its
                    // value.
                    birthDateEdit.EditValue = Resources.NotSetText();
                }
                this.countryAcronym = contact.co;
                if (!string.IsNullOrEmpty(contact.cc) || this.editMode)
                {
                    this.countryNumber = contact.cc;
                }
                else
                {
                    this.countryNumber = Resources.NotSetText();
                }
                // CountryClicked is registered on the countries form, and the form that comes back
                // supplies the flag and the country name for the stored acronym.
                FormCountries countries = mainForm.FrmCountries.getReplacingClicked(new EventHandler<CountryClickedEventArgs>(this.CountryClicked));
                Bitmap flagForAcronim = countries.getFlagForAcronim(contact.co);
                this.SetCountryFlag(flagForAcronim);
                string nameForAcronym = countries.getNameForAcronym(contact.co);
                if (!string.IsNullOrEmpty(nameForAcronym) || this.editMode)
                {
                    linkPersonalDataCountry.Text = nameForAcronym;
                }
                else
                {
                    linkPersonalDataCountry.Text = Resources.NotSetText();
                }
                if (!string.IsNullOrEmpty(contact.ci) || this.editMode)
                {
                    cityEdit.Text = contact.ci;
                }
                else
                {
                    cityEdit.Text = Resources.NotSetText();
                }
                // Only the exact value "1" ticks the box. Anything else, including null, leaves it
                // unticked.
                this.searchableCheck.Checked = contact.sp == "1";
                if (!string.IsNullOrEmpty(contact.pn) || this.editMode)
                {
                    phoneNumberLabel.Text = contact.pn;
                }
                else
                {
                    phoneNumberLabel.Text = "";
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap CropToSquare(Bitmap cloneBitmap)
        {
            // Takes a centred square the size of the shorter side. For example, 640x480 gives the
            // rectangle (80,0,480,480), and 150x300 gives (0,75,150,150).
            int width = cloneBitmap.Width;
            int height = cloneBitmap.Height;
            Rectangle rect = (width <= height) ? new Rectangle(0, (int)(((double)(height - width)) / 2.0), width, width) : new Rectangle((int)(((double)(width - height)) / 2.0), 0, height, height);
            Bitmap square = cloneBitmap.Clone(rect, cloneBitmap.PixelFormat);
            // Squares wider than 200 pixels are scaled down to 200x200. Smaller ones are returned
            // at their own size.
            if (square.Width > 200)
            {
                Bitmap scaled = new Bitmap(200, 200);
                Graphics graphics = Graphics.FromImage(scaled);
                graphics.DrawImage(square, new Rectangle(0, 0, 200, 200), new Rectangle(0, 0, square.Width, square.Height), GraphicsUnit.Pixel);
                graphics.Flush();
                graphics.Dispose();
                // The intermediate square is disposed because only the scaled copy is returned.
                // The input bitmap is left for the caller.
                square.Dispose();
                return scaled;
            }
            return square;
        }
    }
}
