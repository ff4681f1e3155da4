/*
 * Issues web API requests for the stored account at index 0 and handles their results on the main
 * form: voicemail settings, registration, avatar fetch, contact update and add, chat file upload
 * and download, and account removal. Each request method builds a request object from appCenter
 * credentials, attaches a result handler through setResultHandlers together with this form and an
 * optional outer delegate and control, and queues it on a new WebSynch. The result handlers check
 * for ResCode 200 before touching local state such as the avatar file, contacts, chat messages or
 * the account list. The _uploadingMessageIds and _downloadingMessageIds collections hold the ids
 * of messages with a transfer in flight. Each transfer's start adds the id and its result handler
 * removes it.
 */
namespace SipPhone.VippieII.MainWindow {
	using System;
	using System.IO;
	using System.Configuration;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security.Cryptography.X509Certificates;
	using System.Net.Security;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Management;
	using System.Resources;
	using System.Security.Principal;
	using System.Xml.Serialization;
	using DevExpress.Utils;
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Ribbon;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Popup;
	using DevExpress.XtraTab;
	using SipPhone.Common;
	using SipPhone.Common.Chat;
	using SipPhone.Common.Contacts;
	using SipPhone.Common.Interfaces;
	using SipPhone.Common.Logger;
	using SipPhone.App;
	using SipPhone.VippieII.Common;
	using SipPhone.VippieII.Properties;
	using SipPhone.VippieII.WebApi;
	using SipPhone.App.Interfaces;
	using SipPhone.VippieII.Contacts;

	/// <summary>
	/// methods for webapi issues in winforms 
	/// </summary>
	partial class VippieMainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus, IViewCallState, SipPhone.VippieII.Common.IVippieIIGlobalAccess, IViewCloseAppNotify, SipPhone.Common.Interfaces.IPlaceholder, SipPhone.VippieII.Common.IWindowCenterer, IViewHistory, SipPhone.Common.Interfaces.IGlobalAccess, SipPhone.App.Interfaces.IViewChatMessage, IVippieIIWebApi {

		#region IVippieIIWebApi
		/// <summary>
		/// Queues a voicemail settings request for account 0. The result is routed to
		/// getGetVoicemailSettingsRes, and the caller's outerDelegate and outerControl are passed
		/// to setResultHandlers with it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void getVoicemailSettings(System.Action<SipPhone.CommApp.WebApiClient.WebApiDataVoicemail> outerDelegate,
								System.Windows.Forms.Control outerControl)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, getVoicemailSettings(WebProgressDelegate): called");
			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.CommApp.WebApiClient.WebApiDataVoicemail webApi = new SipPhone.CommApp.WebApiClient.WebApiDataVoicemail(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0));
			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataVoicemail>(this.getGetVoicemailSettingsRes), this, outerDelegate, outerControl);
			webApiSender.addRequest(webApi);
			CommonLogger.Debug("MainForm.IVippieIIWebApi, getVoicemailSettings(WebProgressDelegate): finished");
		}

		/// <summary>
		/// Result handler for registerUser. It writes only its two debug lines and reads nothing
		/// from data.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void RegisterUserRes(SipPhone.CommApp.WebApiClient.WebApiDataRegister data)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, RegisterUserRes(WebProgressData): called");
			CommonLogger.Debug("MainForm.IVippieIIWebApi, RegisterUserRes(WebProgressData): finished");
		}
		/// <summary>
		/// Unlike the other requests here, this one is built from the caller's username, password
		/// and email rather than from the stored account 0 credentials. The username is passed for
		/// both of the first two arguments.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void registerUser(string username, string password, string email,
								System.Action<SipPhone.CommApp.WebApiClient.WebApiDataRegister> outerDelegate,
								System.Windows.Forms.Control outerControl)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, registerUser(String, String, String, WebProgressDelegate): called");
			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.CommApp.WebApiClient.WebApiDataRegister webApi = new SipPhone.CommApp.WebApiClient.WebApiDataRegister(username, username, password, email);

			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataRegister>(this.RegisterUserRes), this, outerDelegate, outerControl);
			webApiSender.addRequest(webApi);
			CommonLogger.Debug("MainForm.IVippieIIWebApi, registerUser(String, String, String, WebProgressDelegate): finished");
		}

		/// <summary>
		/// Acts only when the server answered 200 and returned an image. It then writes the image
		/// to Avatar.jpg in the data folder and registers that path. It refreshes the favorites
		/// list so the new picture shows, and stores the current UTC time in UserALC, saving it
		/// right away.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getUserAvatarRes(SipPhone.CommApp.WebApiClient.WebApiDataAvatar data)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, getUserAvatarRes(WebProgressData): called");

			if ((data.ResCode != 200) || (data.getAvatarImage() == null))
			{
				CommonLogger.Debug("MainForm.IVippieIIWebApi, getUserAvatarRes(WebProgressData): wrong arguments, exiting");
				return;
			}

			string fpath = System.IO.Path.Combine(appCenter.dataFolder, "Avatar.jpg");
			// Removes any previous avatar so the new image replaces it at the same fixed path.
			if (File.Exists(fpath)) File.Delete(fpath);
			data.getAvatarImage().Save(fpath);
			appCenter.setUserAvatarPath(fpath);
			// Runs after setUserAvatarPath, so the refreshed favorites list can pick up the new
			// path.
			contactsDisplay.fillFavoritesList();

			appCenter.AppConf.UserALC = DateTime.Now.ToUniversalTime();
			appCenter.AppConf.SaveUserALC();

			CommonLogger.Debug("MainForm.IVippieIIWebApi, getUserAvatarRes(WebProgressData): finished");
		}
		/// <summary>
		/// Requests the signed-in user's own avatar, using the account 0 name both as credentials
		/// and as the avatar owner. No outer delegate or control is given, so the result reaches
		/// only getUserAvatarRes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void getUserAvatar()
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, getUserAvatar(WebProgressDelegate): called");
			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.CommApp.WebApiClient.WebApiDataAvatar webApi = new SipPhone.CommApp.WebApiClient.WebApiDataAvatar(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), appCenter.getUsername(0), 0, 0);

			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataAvatar>(this.getUserAvatarRes), this, null, null);
			webApiSender.addRequest(webApi);
			CommonLogger.Debug("MainForm.IVippieIIWebApi, getUserAvatar(WebProgressDelegate): finished");
		}

		/// <summary>
		/// Merges the contact returned by the server into the local contacts through
		/// updateOneContactFromWebApi with its flag set to false. A non-200 code or a missing
		/// contact is only logged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void resUpdateContactWebApi(SipPhone.CommApp.WebApiClient.WebApiDataContactUpdate data)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, resUpdateContactWebApi(WebProgressData): called");

			if ((data.ResCode == 200) && (data.getContact() != null))
			{
				SipPhone.CommApp.WebApiClient.CTcontact tc = data.getContact();
				CommonLogger.Debug("MainForm.IVippieIIWebApi, resUpdateContactWebApi(WebProgressData): update starting");
				updateOneContactFromWebApi(tc, false);
				CommonLogger.Debug("MainForm.IVippieIIWebApi, resUpdateContactWebApi(WebProgressData): update finished");
			}
			else
			{
				CommonLogger.Debug("MainForm.IVippieIIWebApi, resUpdateContactWebApi(WebProgressData): webApiError");
			}
			CommonLogger.Debug("MainForm.IVippieIIWebApi, resUpdateContactWebApi(WebProgressData): finished");
		}

		/// <summary>
		/// Converts a local Contact into a CTcontactChange and queues an update whose result goes
		/// to resUpdateContactWebApi. A contact left with no phones and no profiles is passed to
		/// deleteContactWebApi instead of being updated.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void updateContactWebApi(Contact contact)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, updateContactWebApi(Contact, WebProgressDelegate): called");
			if (contact.Phones.Count() == 0 && contact.Profiles.Count() == 0)
			{
				CommonLogger.Debug("MainForm.IVippieIIWebApi, updateContactWebApi(Contact, WebProgressDelegate): contact has no phones neither profiles, exiting");
				deleteContactWebApi(contact);
				return;
			}

			Dictionary<string, string> argsDictionary = new Dictionary<string, string>();
			argsDictionary.Add("name", contact.DisplayName);
			argsDictionary.Add("id", contact.Id);

			SipPhone.CommApp.WebApiClient.CTcontactChange ctContactChange = new SipPhone.CommApp.WebApiClient.CTcontactChange();
			try
			{
				// The server id must fit an Int32. "42" becomes 42, while "abc" throws and the
				// method returns without sending anything. A null Id converts to 0 without
				// throwing.
				CommonLogger.Debug("MainForm.IVippieIIWebApi, updateContactWebApi(Contact, WebProgressDelegate): trying to parse id");
				ctContactChange.id = Convert.ToInt32(contact.Id);
			}
			catch (Exception e)
			{
				CommonLogger.Warn("MainForm.IVippieIIWebApi, updateContactWebApi(Contact, WebProgressDelegate): parsing id error, exiting ", e);
				return;
			}

			bool firstNameIsNotDisplayName = (contact.FirstName != contact.DisplayName);
			ctContactChange.firstName = contact.FirstName;
			ctContactChange.lastName = contact.LastName;
			// The contact's Rank is sent as the favorite value.
			ctContactChange.favorite = contact.Rank;

			ctContactChange.items = new List<SipPhone.CommApp.WebApiClient.CTitemShort>();

			// Profiles are copied field for field: label, type, value and country code.
			for (int i = 0; i < contact.Profiles.Count(); i++)
			{
				SipPhone.CommApp.WebApiClient.CTitemShort itemProfile = new SipPhone.CommApp.WebApiClient.CTitemShort();
				ContactItemProfile profile = contact.Profiles.itemAt(i);

				itemProfile.label = profile.Label;
				itemProfile.type = profile.Type;
				itemProfile.value = profile.Value;
				itemProfile.countryCode = profile.CountryCode;
				ctContactChange.items.Add(itemProfile);
			}

			// Phones are split by kind. A SIP number keeps the Sip type, gets the label "1:" plus
			// the short application name and an empty country code, and is sent unchanged. Any
			// other phone is sent as type 1, labelled with its PhoneType name, and has its number
			// normalized.
			for (int i = 0; i < contact.Phones.Count(); i++)
			{
				SipPhone.CommApp.WebApiClient.CTitemShort itemPhone = new SipPhone.CommApp.WebApiClient.CTitemShort();
				ContactItemPhone phone = contact.Phones.itemAt(i);
				if (phone.PhoneType == EnumPhoneType.Sip)
				{
					itemPhone.type = (int)EnumPhoneType.Sip;
					itemPhone.label = "1:" + SipPhone.VippieII.Properties.ConfigurationSettings.Default.APPLICATION_NAME_SHORT;
					itemPhone.countryCode = "";
					itemPhone.value = phone.Number;
					ctContactChange.items.Add(itemPhone);
				}
				else
				{
					itemPhone.type = 1;
					itemPhone.label = phone.PhoneType.ToString();

					string acr = "", version = "";
					// getAcronimForNumber fills acr through its ref parameter. Only that acr is
					// sent as the country code.
					string CIcountryShort = "1:" + FrmCountries.getAcronimForNumber(phone.Number, ref acr, ref version);
					itemPhone.countryCode = acr;
					itemPhone.value = Ring_Common_Library.PhoneNumberUtils.normalize(phone.Number);
					ctContactChange.items.Add(itemPhone);
				}
				CommonLogger.Debug("MainForm.IVippieIIWebApi, updateContactWebApi(Contact, WebProgressDelegate): finished");
			}
			// The built change goes out with the account 0 credentials and no outer delegate or
			// control.
			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.CommApp.WebApiClient.WebApiDataContactUpdate webApi = new SipPhone.CommApp.WebApiClient.WebApiDataContactUpdate(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), ctContactChange);

			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataContactUpdate>(this.resUpdateContactWebApi), this, null, null);
			webApiSender.addRequest(webApi);
		}

		/// <summary>
		/// Returns false without sending when the contact is null or has an empty first name.
		/// Otherwise it queues the add, with resAddContact as the result handler, and returns true.
		/// True means the request was queued, not that the server accepted it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool addContactWebApi(SipPhone.CommApp.WebApiClient.CTcontactAdd contact)
		{
			CommonLogger.Debug("MainForm.IVippieIIWebApi, addContactWebApi(CTcontactAdd): called");
			Dictionary<string, string> argsDictionary = new Dictionary<string, string>();

			if ((contact == null) || String.IsNullOrEmpty(contact.firstName))
			{
				CommonLogger.Debug("MainForm.IVippieIIWebApi, addContactWebApi(CTcontactAdd): invalid contact data, exiting");
				return false;
			}

			argsDictionary.Add("name", contact.firstName);

			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
            SipPhone.CommApp.WebApiClient.WebApiDataContactAdd webApi = new SipPhone.CommApp.WebApiClient.WebApiDataContactAdd(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), contact);
            webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataContactAdd>(this.resAddContact), this, null, null);
            CommonLogger.Debug("MainForm.IVippieIIWebApi, addContactWebApi(CTcontactAdd): adding request");
            webApiSender.addRequest(webApi);
            CommonLogger.Debug("MainForm.IVippieIIWebApi, addContactWebApi(CTcontactAdd): finished");

            return true;
		}

		/// <summary>
		/// Returns the numeric content type that the upload class derives from the file path, as a
		/// string. It becomes the first part of a message's AttType, and the code below treats "0"
		/// as an image.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetFileType(string path)
		{
			return SipPhone.CommApp.WebApiClient.WebApiDataBaseSendFile<SipPhone.VippieII.WebApi.WebApiDataUpload>.GetContentTypeInt(path).ToString();
		}

		/// <summary>
		/// Sets the attachment type of an outgoing file message once. It runs only if the message
		/// exists, has no AttType yet and has a full path. Once AttType is set, later calls return
		/// at the second guard.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void sendFileWebApiRes(SipPhone.VippieII.WebApi.WebApiDataUpload data)
		{
			if (data.Message == null) return;
			if (!String.IsNullOrEmpty(data.Message.AttType)) return;
			if (String.IsNullOrEmpty(data.Message.PathFull)) return;

			string path = data.FileName;

			// Path.GetExtension keeps the dot, so "photo.JPG" gives ".jpg".
			string ext = Path.GetExtension(path).ToLowerInvariant();
			string type = GetFileType(path);

			// For an image, a JPEG thumbnail scaled to the configured thumb size is saved in the
			// thumbnail folder and linked through PathThumb.
			if (type == "0")
			{
				string thumbName = getFileName(FolderType.ftThumb, ext);
				string name = Path.GetFileName(path);

				Bitmap newimage;
				// The using block disposes the source bitmap as soon as the scaled copy exists.
				// The copy itself is disposed right after it is saved.
				using (Bitmap image = System.Drawing.Image.FromFile(path) as Bitmap)
				{
					newimage = new Bitmap(image, Settings.Default.getThumbSize().Width, Settings.Default.getThumbSize().Height);
				}
				newimage.Save(thumbName, System.Drawing.Imaging.ImageFormat.Jpeg);
				newimage.Dispose();
				data.Message.PathThumb = thumbName;
			}

			// Example: type "0" and extension ".jpg" give AttType "0:.jpg". The message is then
			// refreshed in the chat display and in every chat view.
			data.Message.AttType = type + ":" + ext;
			chatDisplay.itemAddOrUpdate(data.Message);
			updateChatMessagesList(data.Message);
		}

		/// <summary>
		/// Final result handler of an upload. It clears the in-flight id and first runs
		/// sendFileWebApiRes, so AttType is set even when the upload failed. A non-200 result marks
		/// the message "Error".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void sendFileWebApiEnd(SipPhone.VippieII.WebApi.WebApiDataUpload data)
		{
			if (data.Message == null) return;
			if (_uploadingMessageIds.Contains(data.Message.Id)) _uploadingMessageIds.Remove(data.Message.Id);

			ChatMessage message = data.Message;

			sendFileWebApiRes(data);


			if (data.ResCode != 200)
			{
				message.Status = "Error";
				appCenter.ChatMessageShowSending(message);
				return;
			}

			// "0:" plus at least one character is needed. A file without an extension yields "0:"
			// and stops here, so no attachment message is sent.
			if (message.AttType == null || message.AttType.Length < 3) return;

			// Example: "0:.jpg" splits into type "0" at index 0 and extension ".jpg" from index 2
			// on.
			string attType = message.AttType.Substring(0, 1);
			string attExt = message.AttType.Substring(2);

			// The message text becomes an inline marker carrying the message id, the server's
			// ResLine as the remote attachment id, and the type and extension. ResLine is also
			// kept in AttID, which downloadFileWebApi later sends to fetch the file.
			string xMLmessageAttach = "~[ID:" + message.MessID + "]~[ATT RID:'" +
				data.ResLine + "' type:'" +
				attType + "' ext:'" +
				attExt + "']";
			message.MessageText = xMLmessageAttach;
			message.AttID = data.ResLine;

			// The marker message is sent through account 0 like an ordinary chat message.
			appCenter.sendSMS(message, 0);
		}


		/// <summary>
		/// Starts a chat file upload. It records the message id and shows the message as sending,
		/// then queues the upload. The request combines the account 0 credentials with the message
		/// and the caller's password and username, and its result goes to sendFileWebApiEnd. An id
		/// already recorded is not added twice, and the upload is still queued.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void sendFileWebApi(string username, string password, SipPhone.Common.Chat.ChatMessage message,
				System.Action<SipPhone.VippieII.WebApi.WebApiDataUpload> outerDelegate,
				System.Windows.Forms.Control outerControl)
		{
			if (!_uploadingMessageIds.Contains(message.Id)) _uploadingMessageIds.Add(message.Id);
			appCenter.ChatMessageShowSending(message);

			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.VippieII.WebApi.WebApiDataUpload webApi = new SipPhone.VippieII.WebApi.WebApiDataUpload(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), message, password, username);

			webApi.setResultHandlers(new Action<SipPhone.VippieII.WebApi.WebApiDataUpload>(this.sendFileWebApiEnd), this, outerDelegate, outerControl);

			webApiSender.addRequest(webApi);
		}

		/// <summary>
		/// Cancel link of the failure notice shown by removeWebApiRes. It only hides that notice.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void skinMessageGlobalCancel_LinkClicked(object sender, EventArgs e)
		{
			vgaHideGlobalConfirmation();
		}

		/// <summary>
		/// On a non-200 result, shows the Account_Failed notice, logs a warning and keeps the
		/// account. On success, deletes account 0 from the local list. When multiple accounts are
		/// allowed and no profile is loading, it also sets ShowOtherAccounts and calls
		/// removeAccounts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void removeWebApiRes(SipPhone.CommApp.WebApiClient.WebApiDataRemove data)
		{
			if (data.ResCode != 200)
			{
				this.vgaShowGlobalConfirmation(Resources.Account_Failed, "", new EventHandler(this.skinMessageGlobalCancel_LinkClicked), null);
				SipPhone.Common.Logger.CommonLogger.Warn("MainForm.IVippieWebApi, resRemoveWebApi: error removing account");
				return;
			}

			appCenter.deleteUserFromList(0);

			if (appState.AllowMultiple && !appState.IsLoadProfile)
			{
				appState.ShowOtherAccounts = true;
				removeAccounts();
			}
		}

		/// <summary>
		/// Queues deletion of account 0 on the server. Local cleanup happens only in
		/// removeWebApiRes, after the server answers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void removeWebApi()
		{
			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			SipPhone.CommApp.WebApiClient.WebApiDataRemove webApi = new SipPhone.CommApp.WebApiClient.WebApiDataRemove(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0));

			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataRemove>(this.removeWebApiRes), this, null, null);
			webApiSender.addRequest(webApi);
		}

		/// <summary>
		/// Download result handler. It removes the message id from the in-flight set, so a failed
		/// download can be started again. A non-200 result marks the message "Error". On success,
		/// it stores the local file path, marks the message "Read" and refreshes its display.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void downloadFileWebApiRes(SipPhone.CommApp.WebApiClient.WebApiDataDownload data)
		{
			if (data.getChatMessage() == null) return;
			if (_downloadingMessageIds.Contains(data.getChatMessage().Id)) _downloadingMessageIds.Remove(data.getChatMessage().Id);

			if (data.ResCode != 200)
			{
				if (data.getChatMessage() != null)
				{
					data.getChatMessage().Status = "Error";
					appCenter.ChatMessageShowSending(data.getChatMessage());
				}

				return;
			}

			data.getChatMessage().PathFull = data.DownloadedFileFullPath();
			data.getChatMessage().Status = "Read";
			appCenter.ChatMessageShowSending(data.getChatMessage());

			// When the download was started with open set, the flag is cleared first and the file
			// is then launched.
			if (data.AttachOpen())
			{
				data.AttachOpenSet(false);

				// UseShellExecute hands the path to the operating system shell, which opens the
				// file with the program associated with its type.
				Process.Start(new ProcessStartInfo(data.DownloadedFileFullPath()) { UseShellExecute = true });
			}
		}

		/// <summary>
		/// Starts an attachment download unless one is already in flight for this message id, in
		/// which case the call does nothing. The request carries the message's AttID as the remote
		/// attachment, the caller's password and the open flag. Its result goes to
		/// downloadFileWebApiRes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void downloadFileWebApi(string password, SipPhone.Common.Chat.ChatMessage message, bool open)
		{
			if (_downloadingMessageIds.Contains(message.Id)) return;
			_downloadingMessageIds.Add(message.Id);

			SipPhone.CommApp.WebApiClient.WebSynch webApiSender = new SipPhone.CommApp.WebApiClient.WebSynch();
			// "Downloading" is shown before the request is queued, so the message view reflects
			// the pending transfer.
			message.Status = "Downloading";
			appCenter.ChatMessageShowSending(message);
			SipPhone.CommApp.WebApiClient.WebApiDataDownload webApi = new SipPhone.CommApp.WebApiClient.WebApiDataDownload(appCenter.getUsername(0), appCenter.getUsername(0), appCenter.getData(0), message, message.AttID, password, open, 0, 0);

			webApi.setResultHandlers(new Action<SipPhone.CommApp.WebApiClient.WebApiDataDownload>(this.downloadFileWebApiRes), this, null, null);
			webApiSender.addRequest(webApi);
		}

		#endregion

		#region Chat

		/// <summary>
		/// Pushes one message to the chat display, the main call view and each open chat form in
		/// chatForms order, so every view that lists chat messages is updated.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void updateChatMessagesList(ChatMessage messageToAdd)
		{
			chatDisplay.updateChatMessagesList(messageToAdd);
			mainCallView.updateChatMessagesList(messageToAdd);
			for (int i = 0; i < chatForms.Count; i++)
				chatForms[i].notifyNewMessage(messageToAdd);
		}
		#endregion
}
}
