/*
 * Handles the personal data panel's user actions and server replies: choosing or capturing an
 * avatar, picking a country, limiting the birth date, and opening the account and top-up web
 * pages. The file dialog and the camera both copy the image into a new Bitmap, crop it with
 * CropToSquare, save it as Avatar_temp.jpg in the data folder, set the avatarChanged/avatarDeleted
 * flags and raise AvatarChanged with that path. The avatar delete, personal data and avatar upload
 * replies each clear their own pending flag, set updateError on a non-200 code, and call
 * finishUpdates, which completes the batch only once all three flags are false. The account page
 * is opened through a generated local HTML file that is queued for deletion through filesToDelete
 * and deleteFilesTimer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using System.IO;
using System.Globalization;
using SipPhone.Common.Logger;
using DevExpress.XtraBars;
using DevExpress.Utils;
using System.Web;
using SipPhone.VippieII.Contacts;
using Newtonsoft.Json;

namespace SipPhone.VippieII
{
    internal partial class PersonalDataPanel : DevExpress.XtraEditors.XtraUserControl
    {
        #region new avatar methods

        /// <summary>
        /// Runs when the avatar file dialog is confirmed; any failure to load the chosen file ends
        /// the handler without touching the avatar flags or raising AvatarChanged.
        /// </summary>
        private void openFileAvatar_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Bitmap imageFile;
            try
            {
                // The decoded image is copied into a separate Bitmap so the one returned by
                // Image.FromFile, which keeps its file open, can be disposed at the end of the
                // using block.
                using (Image image = Image.FromFile(openFileAvatar.FileName) as Bitmap)
                {
                    imageFile = new Bitmap(image);
                }
            }
            catch { return; }
               

            //first copy the bitmap to the data dir

            string newAvatarPath = Path.Combine(AppCore.dataFolder, "Avatar_temp.jpg");
            // The square crop is what gets written to disk, not imageFile itself.
            Bitmap saveImage = CropToSquare(imageFile);
            try
            {
                saveImage.Save(newAvatarPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (Exception ex)
            {
                // On a save failure the flags keep their old values and listeners are not
                // notified.
                CommonLogger.Warn("openFileAvatar_FileOk, problem saving temporary avatar: ", ex);
                return;
            }

            imageFile.Dispose();

            // The two flags are kept opposite: a newly chosen avatar cancels any earlier removal
            // request.
            avatarDeleted = false;
            avatarChanged = true;

            // Listeners get the temporary file path in the Label of LabelEditEventArgs;
            // RemoveAvatar uses the same event with an empty Label.
            if (AvatarChanged != null)
                AvatarChanged(this, new System.Windows.Forms.LabelEditEventArgs(0, newAvatarPath));
            
        }

        /// <summary>
        /// Does the same as the file dialog handler for a picture from cameraControl, whose path
        /// arrives in cameraAvatarPath.
        /// </summary>
        private void setAvatarFromCamera(string cameraAvatarPath)
        {
            Bitmap imageFile;
            //make a temp copy of the file, cause it's locked me thinks
            try
            {
                // A Bitmap built from a path also keeps the file open, so it is copied and the
                // original disposed by the using block.
                using (Bitmap image = new Bitmap(cameraAvatarPath))
                {
                    imageFile = new Bitmap(image);
                }
            }
            catch { return; }


            //first copy the bitmap to the data dir

            string newAvatarPath = Path.Combine(AppCore.dataFolder, "Avatar_temp.jpg");
            Bitmap saveImage = CropToSquare(imageFile);
            try
            {
                // Any earlier Avatar_temp.jpg is deleted before the new one is saved at the same
                // path.
                if (System.IO.File.Exists(newAvatarPath))
                    System.IO.File.Delete(newAvatarPath);
                saveImage.Save(newAvatarPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (Exception ex)
            {
                CommonLogger.Warn("setAvatarFromCamera, problem saving temporary avatar: ", ex);
                return;
            }

            imageFile.Dispose();

            avatarDeleted = false;
            avatarChanged = true;

            if (AvatarChanged != null)
                AvatarChanged(this, new System.Windows.Forms.LabelEditEventArgs(0, newAvatarPath));
            
        }

        #endregion

        #region contry shizzle

        public void ShowCountries()
        {
            // The main form's countries form is asked for with CountryClicked as its selection
            // handler; its location is set after Show, at the screen position of the flag button's
            // top-left corner.
            FormCountries countries = mainForm.FrmCountries.getReplacingClicked(new EventHandler<CountryClickedEventArgs>(CountryClicked));
            countries.ShowNumber = false;
            countries.Show();
            countries.Location = btnCountryFlag.PointToScreen(new Point(0, 0));

        }

        /// <summary>
        /// Stores the chosen country's acronym and number in fields and shows its name, or the
        /// localized select-country prompt when the name is null or empty.
        /// </summary>
        public void CountryClicked(object sender, CountryClickedEventArgs e)
        {
            SetCountryFlag(e.Image);
            countryAcronym = e.Acronym;
            countryNumber = e.Number;

            if (!String.IsNullOrEmpty(e.Name))
                linkPersonalDataCountry.Text = e.Name;
            else
                linkPersonalDataCountry.Text = Resources.PersonalDataSelectCountry();
        }

        /// <summary>
        /// Draws the flag centred on a white canvas the size of the button; for a 32x24 button and
        /// a 16x11 flag the integer maths gives (32-16)/2=8 and (24-11)/2=6, so it is drawn at
        /// (8,6). With a null image the button is hidden instead.
        /// </summary>
        public void SetCountryFlag(Bitmap img)
        {
            Bitmap newImg = new Bitmap(btnCountryFlag.Width, btnCountryFlag.Height);
            Graphics g = Graphics.FromImage(newImg);
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, newImg.Width, newImg.Height));

            if (img != null)
            {
                g.DrawImage(img, new Rectangle((btnCountryFlag.Width - img.Width) / 2, (btnCountryFlag.Height - img.Height) / 2, img.Width, img.Height));

                // The same bitmap is assigned to every appearance state, so the flag looks the
                // same when hovered, pressed or disabled.
                btnCountryFlag.Appearance.Image = newImg;
                btnCountryFlag.Appearance.HoverImage = newImg;
                btnCountryFlag.Appearance.PressedImage = newImg;
                btnCountryFlag.Appearance.DisabledImage = newImg;

                btnCountryFlag.Visible = true;
            }
            else
                btnCountryFlag.Visible = false;
            // Only the Graphics is disposed; the bitmap stays in use by the button.
            g.Dispose();
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Empty handler: an event wired to it does nothing.
        /// </summary>
        private void OnIgnoredEvent(System.Object sender, System.EventArgs e)
        {
        }

        #endregion

        #region server methods
        /// <summary>
        /// Closes the global confirmation that the server reply handlers show on an error.
        /// </summary>
        private void confirmationOk_Click(object sender, EventArgs e)
        {
            mainForm.vgaHideGlobalConfirmation();
        }

        /// <summary>
        /// Handles the server reply to an avatar delete request. On success it deletes the local
        /// Avatar.jpg, clears the user avatar path, stores a fixed 1900-01-01 UTC value in UserALC,
        /// saves it and publishes the user comment.
        /// </summary>
        public void resAvatarDelete(WebApi.AvatarDeleteRequest result)
        {

            avatarDeletePending = false;

            // Any code other than 200 counts as a failure; the message is only shown when mainForm
            // is set, but the warning is always logged.
            if (result.ResCode != 200)
            {
                updateError = true;

                if (mainForm != null)
                    mainForm.vgaShowGlobalConfirmation(Resources.AvatarDeleteError() + ": " + result.ResCode.ToString(), "", confirmationOk_Click);

                CommonLogger.Warn("PanelPersonalData, resAvatarDelete: error removing avatar: " + result.ResCode.ToString());
            }
            else
            {
                //delete avatar!
                string avatarLocalSavePath = Path.Combine(AppCore.dataFolder, "Avatar.jpg");
                if (File.Exists(avatarLocalSavePath))
                    File.Delete(avatarLocalSavePath);

                AppCore.setUserAvatarPath("");
                AppCore.AppConf.UserALC = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                AppCore.AppConf.SaveUserALC();
                AppCore.PublishUserComment(0);
            }

            // Reached on both branches, so a failed request still clears its pending flag and lets
            // the batch finish.
            finishUpdates();
        }
        /// <summary>
        /// Handles the personal data update reply; success needs no work beyond clearing the
        /// pending flag.
        /// </summary>
        public void resWebApiPersonalData(WebApi.PersonalDataResult result)
        {
            personalDataPending = false;

            if (result.ResCode != 200)
            {
                updateError = true;

                if (mainForm != null)
                    mainForm.vgaShowGlobalConfirmation(Resources.PersonalDataUpdateError() + ": " + result.ResCode.ToString(), "", confirmationOk_Click);
                CommonLogger.Warn("PanelPersonalData, resWebApiPersonalData: error updateing user data: " + result.ResCode.ToString());
            }

            finishUpdates();
        }
        /// <summary>
        /// Handles the avatar upload reply. A failure deletes the uploaded file, named by
        /// result.GetFileName() under the data folder, and only logs a deletion error. A success
        /// moves the uploaded file to Avatar.jpg and stores the server's change time in UserALC.
        /// </summary>
        public void resSendAvatarToServer(WebApi.AvatarUploadResult result)
        {
            avatarUploadPending = false;

            if (result.ResCode != 200)
            {
                CommonLogger.Warn("PanelPersonalData, resSendAvatarToServer: avatar upload error");
                updateError = true;

                if (mainForm != null)
                    mainForm.vgaShowGlobalConfirmation(Resources.AvatarUploadError() + ": " + result.ResCode.ToString(), "", confirmationOk_Click);

                CommonLogger.Warn("PanelPersonalData, resSendAvatarToServer: error updateing user data: " + result.ResCode.ToString());

                //delete file
                string path = Path.Combine(AppCore.dataFolder, result.GetFileName());
                try
                {
                    if (System.IO.File.Exists(path))
                        System.IO.File.Delete(path);
                }
                catch (Exception ex)
                {
                    CommonLogger.Warn("PanelPersonalData, resSendAvatarToServer: error deleting file", ex);
                }
            }
            else
            {
                CommonLogger.Debug("PanelPersonalData, resSendAvatarToServer: avatar upload success");

                //rename file, small prob that we get a ALC change before this is done!
                string imagePath = Path.Combine(AppCore.dataFolder, "Avatar.jpg");

                try
                {
                    if (System.IO.File.Exists(imagePath))
                        System.IO.File.Delete(imagePath);
                    // Avatar.jpg is deleted first because File.Move throws if the destination
                    // already exists.
                    System.IO.File.Move(result.GetFileName(), imagePath);
                }
                catch (Exception ex)
                {
                    CommonLogger.Warn("PanelPersonalData, resSendAvatarToServer: error during files mainpulation", ex);
                }

                // These steps run even when the file step failed, because the catch above only
                // logs.
                AppCore.setUserAvatarPath(imagePath);
                AppCore.AppConf.UserALC = result.GetAvatarChangeTime();
                AppCore.AppConf.SaveUserALC();
                AppCore.PublishUserComment(0);
            }

            finishUpdates();
        }

        /// <summary>
        /// Completes an update batch only when no delete, personal data or upload reply is still
        /// awaited. If a data update and an upload were both started, the first reply returns here
        /// early and the second, seeing both flags false, hides the overlay, locks the fields and
        /// raises UpdatesFinished.
        /// </summary>
        public void finishUpdates()
        {
            if (personalDataPending || avatarUploadPending || avatarDeletePending)
                return;

            //enable save button
            HideBusyOverlay();

            //this will block the edit fields
            LockEditFields();

            if (updateError)
                CommonLogger.Debug("PanelPersonalData, finishUpdates: error updating data");

            if (UpdatesFinished != null)
                UpdatesFinished(this, new EventArgs());

            // updateError is cleared only after UpdatesFinished is raised, so it still reflects a
            // failure from any reply of the batch while the event runs.
            updateError = false;
            SetEditMode(false);
        }
        #endregion

        #region avatar methods
        private void PersonalDataPanel_Resize(object sender, EventArgs e)
        {
            // Centres the error label at its preferred width. With Width 400 and avatarErrorWidth
            // 300, Left is 50 and 350 fits, so the width stays 300; with Width 200, Left is -50
            // and -50+300=250 exceeds 200, so the width becomes 250.
            lblAvatarError.Left = (this.Width - avatarErrorWidth) / 2;
            if (lblAvatarError.Left + avatarErrorWidth > this.Width)
                lblAvatarError.Width = this.Width - lblAvatarError.Left;
            else
                lblAvatarError.Width = avatarErrorWidth;
        }
        #endregion

        #region camera methods


        public void ShowCameraAvatar()
        {
            // A semi-transparent grey shadow image of the whole panel is set as the overlay's
            // content, shown over it, and the camera started; cameraControl_Cancel and
            // cameraControl_PictureTaken stop it and hide the overlay.
            panelCameraShadow.ContentImage = SipPhone.Common.Controls.GraphicsBitmapConverter.ControlToShadow(this, Color.FromArgb(128, 128, 128, 128));
            panelCameraShadow.Dock = DockStyle.Fill;
            panelCameraShadow.Visible = true;
            cameraControl.StartCamera();
        }

        public void ShowOpenFileAvatar()
        {
            openFileAvatar.ShowDialog();
        }
        /// <summary>
        /// Only sets the flags and tells listeners with an empty Label; no file or server request
        /// is touched here.
        /// </summary>
        public void RemoveAvatar()
        {
            avatarChanged = false;
            avatarDeleted = true;

            if (AvatarChanged != null)
                AvatarChanged(this, new System.Windows.Forms.LabelEditEventArgs(0, ""));
        }


        private void cameraControl_Cancel(object sender, EventArgs e)
        {
            cameraControl.StopCamera();
            panelCameraShadow.Visible = false;
        }

        private void cameraControl_PictureTaken(object sender, LabelEditEventArgs e)
        {
            // An empty Label means no picture was taken; the camera is stopped and the overlay
            // hidden in either case.
            if (!string.IsNullOrEmpty(e.Label))
            {
                setAvatarFromCamera(e.Label);
            }

            cameraControl.StopCamera();
            panelCameraShadow.Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling locks the fields and leaves edit mode before CancelClicked is raised.
            LockEditFields();
            SetEditMode(false);

            if (CancelClicked != null)
                CancelClicked(sender, e);
        }

        #endregion

        #region DOB methods

        private void dateEditDOB_Popup(object sender, EventArgs e)
        {
            // The maximum is reset to today on every popup, so a future date can't be picked, and
            // the calendar opens in its years view when the popup is the standard date form.
            birthDateEdit.Properties.MaxValue = DateTime.Today;
            
            if (((DevExpress.Utils.Win.IPopupControl)birthDateEdit).PopupWindow is DevExpress.XtraEditors.Popup.PopupDateEditForm)
            {
                DevExpress.XtraEditors.Popup.PopupDateEditForm fc = ((DevExpress.Utils.Win.IPopupControl)birthDateEdit).PopupWindow as DevExpress.XtraEditors.Popup.PopupDateEditForm;
                fc.Calendar.View = DevExpress.XtraEditors.Controls.DateEditCalendarViewType.YearsGroupInfo;
            }
        }


        #endregion

        #region country link methods

        private void linkPersonalDataCountry_Click(object sender, EventArgs e)
        {
            ShowCountries();
        }

        #endregion

        private void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            if (RemoveAccountClicked != null)
                RemoveAccountClicked(sender, e);
        }

        #region linkaccount methods

        private void btnLinkAccount_Click(object sender, EventArgs e)
        {
            // The overlay is brought to the front before it is shown, and the link account view is
            // initialized only after it is visible.
            panelLinkAccountShadow.BringToFront();
            panelLinkAccountShadow.ContentImage = SipPhone.Common.Controls.GraphicsBitmapConverter.ControlToShadow(this, Color.FromArgb(128, 128, 128, 128));
            panelLinkAccountShadow.Dock = DockStyle.Fill;
            panelLinkAccountShadow.Visible = true;
            linkAccountControl.InitializeView();
        }

        private void linkAccountControl_Closed(object sender, EventArgs e)
        {
            panelLinkAccountShadow.Visible = false;
            // Dock is reset to None when closed; btnLinkAccount_Click sets it back to Fill.
            panelLinkAccountShadow.Dock = DockStyle.None;
        }

        private void panelLinkAccountShadow_Resize(object sender, EventArgs e)
        {
            // Centres the link account control; a 600x400 overlay and a 300x200 control give the
            // location (150,100).
            linkAccountControl.Location = new Point((panelLinkAccountShadow.Width - linkAccountControl.Width) / 2, (panelLinkAccountShadow.Height - linkAccountControl.Height) / 2);
        }
        #endregion



        #region account utility methods

        private void btnAccount_Click(object sender, EventArgs e)
        {
            OpenAccountPage();
        }

        private void btnTopUp_Click(object sender, EventArgs e)
        {
            OpenTopUpPage();
        }

        /// <summary>
        /// Does nothing when no account link is configured. Otherwise it writes a page into the
        /// user's folder that, on load, submits a hidden form with the app user and password to
        /// LINK_ACCOUNT, and opens it with the default handler.
        /// </summary>
        public void OpenAccountPage()
        {
            if (String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_ACCOUNT))
                return;

            string dir = Path.Combine(AppCore.mainDataFolder, AppCore.userData.UserID);
            string tempPath = "";
            int index = 0;

            // Picks the first unused name; if index.html and index1.html exist, the loop tries
            // index, index1 and then settles on index2.html.
            while(string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.Combine(dir, "index" + (index == 0 ? "" : index.ToString()) + ".html");
                if(File.Exists(tempPath))
                {
                    tempPath = "";
                    index++;
                }
            }
            
            // The user name and password are HTML-attribute-encoded before going into the value
            // attributes; the form's id matches the one the script looks up.
            string[] lines = {  "<html>",
                                "<head>",
                                "<title>JS POST HTTP Request</title>",
                                "<script type=\"text/javascript\">",
                                "function myfunc() {",
                                "var frm =  document.getElementById(\"" + ConfigurationSettings.Default.APPLICATION_NAME_SHORT + "\");",
                                "frm.submit();",
                                "}",
                                "window.onload = myfunc;",
                                "</script>",         
                                "</head>",
                                "<body>",
                                "<form method=\"post\" action=\"" + ConfigurationSettings.Default.LINK_ACCOUNT + " \"id=\"" + ConfigurationSettings.Default.APPLICATION_NAME_SHORT + "\">",
                                "<input type=\"hidden\" id=\"" + ConfigurationSettings.Default.APPLICATION_NAME_SHORT + "id\" name=\"" + ConfigurationSettings.Default.APPLICATION_NAME_SHORT + "id\" value=\"" + HttpUtility.HtmlAttributeEncode(AppCore.userData.AppUser) + "\" />",
                                "<input type=\"hidden\" id=\"password\" name=\"password\"  value=\"" + HttpUtility.HtmlAttributeEncode(AppCore.userData.AppPassword) + "\"/>",
                                "</form>",
                                "</body>",
                                "</html>"
                             };

            System.IO.File.WriteAllLines(tempPath, lines);
            System.Diagnostics.Process.Start(tempPath);
            // Deletion goes through the queue and timer rather than happening here, so the file
            // still exists when the opened process reads it.
            ScheduleFileDelete(tempPath);
        }

        public void OpenTopUpPage()
        {
            if (String.IsNullOrEmpty(ConfigurationSettings.Default.LINK_TOPUP))
                return;

            // The user name is URL-encoded, so a user "a b" gives "?l=a+b".
            string link = ConfigurationSettings.Default.LINK_TOPUP + "?l=" + HttpUtility.UrlEncode(AppCore.userData.AppUser);
            System.Diagnostics.Process.Start(link);
        }

        /// <summary>
        /// Queues the path in filesToDelete and starts deleteFilesTimer, which handles the queued
        /// deletions.
        /// </summary>
        public void ScheduleFileDelete(string path)
        {
            filesToDelete.Enqueue(path);
            deleteFilesTimer.Start();
        }
        #endregion

    }
}
