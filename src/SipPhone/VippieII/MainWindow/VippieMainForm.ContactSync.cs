/*
 * Keeps the form's contact lists, the local contact database and the avatar files in step with the
 * web API, and maps destinations to SIP domains. Each request is built from account 0's username
 * and data, queued on a new WebSynch, and answered through one of this form's methods as result
 * handler, such as resAddContactAvatar. A full sync updates every contact received, removes those
 * still not flagged as synchronized, and clears that flag in the database and in both displays. It
 * then checks avatars, re-sorts and resubscribes; a failed read is retried on a background thread
 * up to a limit. Avatar changes are reduced to one entry per id, the current time is stored as
 * ALC, and each avatar is fetched, saved under the data folder and handed to the status manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


using SipPhone.Common.Contacts;
using SipPhone.Common.UI;
using Newtonsoft.Json;
using System.Data.SQLite;
using SipPhone.Common.Logger;
using SipPhone.Common.Interfaces;
using SipPhone.VippieII.Common;
using SipPhone.LanmeniaII.Common;
using SipPhone.App;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using System.Threading;

using SipPhone.CommApp;
using SipPhone.CommApp.WebApiClient;
using DevExpress.LookAndFeel;
using System.Drawing;
using SipPhone.App.Interfaces;
using Vippie.MainWindow.Panels;
using Microsoft.VisualBasic.CompilerServices;

namespace SipPhone.VippieII.MainWindow
{
    internal partial class VippieMainForm : RibbonForm, IViewAccountBalance, IViewOtherNotifications, IViewContact, IViewConnectVideo, IViewPresence, IViewAppStatus,
            IViewCallState, IVippieIIGlobalAccess, IViewCloseAppNotify, IPlaceholder, IWindowCenterer, IViewHistory, IGlobalAccess, IViewChatMessage, ISettingsPresenter
    {
        /// <summary>
        /// Queues a web API request for one contact's avatar, answered by resAddContactAvatar. The
        /// username and data come from account 0, and the username fills both of the first two
        /// arguments.
        /// </summary>
        private void getContactAvatar(string contactId, DateTime changeTime)
		{
			if (!string.IsNullOrEmpty(contactId))
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getContactAvatar(String, DateTime): Called with myContactId = " + contactId);
			}
			else
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getContactAvatar(String, DateTime): Called with myContactId = null");
			}
			WebSynch webSynch = new WebSynch();
			WebApiDataAvatar avatarRequest = new WebApiDataAvatar(this.appCenter.getUsername(0), this.appCenter.getUsername(0), this.appCenter.getData(0), contactId, 0, 0);
			avatarRequest.setResultHandlers(new Action<WebApiDataAvatar>(this.resAddContactAvatar), this, null, null);
			webSynch.addRequest(avatarRequest);
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getContactAvatar(String, DateTime): finished");
		}

		/// <summary>The SIP domain for a number: that of the on-net destination it matches.</summary>
		public string getRegDomain(string destination)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): called");
			// Index 0 selects the on-net destination table. getOffnetRegDomain uses 1 for off-net. A
			// negative index means no match and yields the fixed default domain.
			int destIndexCall = this.appCenter.getDestIndex(0, destination);
			if (destIndexCall >= 0)
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): finished with found value");
				// For example, if getDestIndex returns 2, the result is serversByType[0][2].dns.
				return this.serversByType[0][destIndexCall].dns;
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): finished with default value");
			return "s1.sip-service.example";
		}

		/// <summary>The SIP domain for a number reached off-net.</summary>
		public string getOffnetRegDomain(string destination)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): called");
			// Same lookup as getRegDomain but in table 1, with the same fallback domain when no
			// destination matches.
			int destIndexVideoCall = this.appCenter.getDestIndex(1, destination);
			if (destIndexVideoCall >= 0)
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): finished with found value");
				return this.serversByType[1][destIndexVideoCall].dns;
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getRegDomain(String): finished with default value");
			return "s1.sip-service.example";
		}

		/// <summary>
		/// Handles an avatar reply. Status 200 with an image replaces the stored file and reports
		/// the new path. Status 404 deletes any stored file and reports an empty path. Any other
		/// status only logs.
		/// </summary>
		public void resAddContactAvatar(WebApiDataAvatar webProgressData)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): called");
			if (webProgressData.ResCode == 200 && webProgressData.getAvatarImage() != null)
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): new avatar section entered");
				Bitmap avatar = webProgressData.getAvatarImage();
				string avatarFolder = Path.Combine(this.appCenter.dataFolder, "Avatars");
				// Makes sure the Avatars folder exists before a file is written;
				// Directory.CreateDirectory leaves an existing folder unchanged.
				if (!File.Exists(avatarFolder))
				{
					Directory.CreateDirectory(avatarFolder);
				}
				// The file name is derived from the contact id by StringCipher.EncryptPath, so the
				// same id maps to the same file, and the next reply overwrites it.
				string avatarFileName = StringCipher.EncryptPath(webProgressData.getId(), "<avatar-path-key>");
				string avatarPath = Path.Combine(avatarFolder, avatarFileName + ".jpg");
				try
				{
					if (File.Exists(avatarPath))
					{
						SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): deleting old file");
						File.Delete(avatarPath);
					}
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): saving new file");
					// The old file is deleted first so that Save writes a fresh file at the same
					// path.
					avatar.Save(avatarPath);
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): dstatusManager.updateAvatar() calling");
					this.statusManager.updateAvatar(webProgressData.getId(), avatarPath, DateTime.UtcNow);
				}
				catch (Exception ex)
				{
					SipPhone.Common.Logger.CommonLogger.Warn("MainForm.WeApi, resAddContactAvatar(WebProgressData): avatar file operiation error", ex);
					// If deleting or saving throws, updateAvatar is skipped, so the status manager
					// keeps its previous avatar for this contact.
					return;
				}
			}
			else if (webProgressData.ResCode == 404)
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): no avatar section entered");
				string avatarFolder = Path.Combine(this.appCenter.dataFolder, "Avatars");
				if (!File.Exists(avatarFolder))
				{
					Directory.CreateDirectory(avatarFolder);
				}
				string avatarFileName = StringCipher.EncryptPath(webProgressData.getId(), "<avatar-path-key>");
				string avatarPath = Path.Combine(avatarFolder, avatarFileName + ".jpg");
				try
				{
					if (File.Exists(avatarPath))
					{
						SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): deleting old file");
						File.Delete(avatarPath);
					}
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): dstatusManager.updateAvatar() calling");
					// An empty path tells the status manager the contact has no avatar; the UTC
					// time is the change time.
					this.statusManager.updateAvatar(webProgressData.getId(), "", DateTime.UtcNow);
				}
				catch (Exception ex)
				{
					SipPhone.Common.Logger.CommonLogger.Warn("MainForm.WeApi, resAddContactAvatar(WebProgressData): avatar file operiation error", ex);
					return;
				}
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContactAvatar(WebProgressData): finished");
		}

		/// <summary>
		/// Handles the list of changed avatars. It saves the current local time under the ALC key,
		/// which findGlobalALC reads back. It then drops repeated ids and requests each remaining
		/// avatar once.
		/// </summary>
		public void processAvatars(AvatarChangesResponse webProgressData)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, processAvatars(WebProgressData): called");
			if (webProgressData.ResCode == 200 && webProgressData.getChangedAvatars() != null)
			{
				List<ATcheck> list = webProgressData.getChangedAvatars();
				list.Sort();
				int first = 0;
				DateTime currALC = DateTime.Now;
				// ALC is written before any avatar request is queued, so it records when the
				// changes were received, not when the downloads finish.
				SQLite3UserAppData.getInstance().UpdateAppDataField("ALC", currALC.ToString());
				// This is an in-place duplicate removal. later only moves forward when nothing was
				// removed, because RemoveAt shifts the next entry into the slot at later. An empty
				// or single-entry list skips the loop.
				while (first < list.Count - 1)
				{
					int later = first + 1;
					while (later < list.Count)
					{
						if (list[first].l == list[later].l)
						{
							list.RemoveAt(later);
						}
						else
						{
							later = later + 1;
						}
					}
					first++;
				}
				// Each surviving entry's l is unique, so each contact's avatar is requested once.
				// For example, l values 5,5,7,5 reduce to 5,7, and the first occurrence of each
				// value is kept.
				for (int i = 0; i < list.Count; i++)
				{
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, getContactAvatar(myAvList[i].l.ToString(), currALC): calling");
					this.getContactAvatar(list[i].l.ToString(), currALC);
				}
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, processAvatars(WebProgressData): finished");
		}

		/// <summary>
		/// On status 200, applies the newly added contact, resubscribes account 0 and requests an
		/// avatar for each of the contact's profile logins. Any exception is logged as a warning.
		/// Other statuses only log.
		/// </summary>
		public void resAddContact(ContactAddResponse webProgressData)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): called");
			if (webProgressData.ResCode == 200)
			{
				try
				{
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): Trying to parse contact");
					CTcontact ct = webProgressData.getAddedContact();
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): updateOneContactFromWebApi(newContact) calling");
					// Passes true here, while the bulk update in UpdateAllContactsFromWebAPI
					// passes false.
					Contact contact = this.updateOneContactFromWebApi(ct, true);
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): appCe.sendSubscribe(0) calling");
					this.appCenter.sendSubscribe(0);
					foreach (ContactItemProfile contactItemProfile in contact.Profiles)
					{
						string login = contactItemProfile.Login;
						SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): getContactAvatar(cip.Login, DateTime.Now) calling");
						this.getContactAvatar(login, DateTime.Now);
					}
				}
				catch (Exception ex)
				{
					SipPhone.Common.Logger.CommonLogger.Warn("MainForm.WeApi, resAddContact(WebProgressData): error processing new contact", ex);
				}
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, resAddContact(WebProgressData): finished");
		}

		/// <summary>
		/// Full contact sync. On success, the order matters: apply every contact, remove those not
		/// flagged synchronized, then clear the flag everywhere so the next sync starts from an
		/// unflagged state. Avatars are checked and both lists are sorted once at the end.
		/// </summary>
		public void UpdateAllContactsFromWebAPI(GroupContactResponse webProgressData)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): called");
			if (webProgressData.ResCode == 200 && webProgressData.getContacts() != null)
			{
				// Sorting is suspended while contacts are added one by one, so the lists are not
				// re-sorted on every insert. It is resumed and run once after the loop.
				this.contactsDisplay.IsSortSuspended = true;
				this.selContactsDisplay.IsSortSuspended = true;
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): parsing contact list");
				// The received list is kept in the webApiContacts field and then applied contact
				// by contact.
				this.webApiContacts = webProgressData.getContacts();
				int syncedCount = 0;
				DateTime started;
				foreach (CTcontact ct in this.webApiContacts)
				{
					started = DateTime.Now;
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): updateOneContactFromWebApi(con) calling");
					this.updateOneContactFromWebApi(ct, false);
					DateTime finished = DateTime.Now;
					// elapsedMs is elapsed milliseconds, since 10,000 ticks make one millisecond. For
					// example, 25,000 ticks gives 2.
					long elapsedMs = (finished.Ticks - started.Ticks) / 10000L;
					syncedCount++;
					// Lets the UI process pending messages between contacts during a long update.
					Application.DoEvents();
				}
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): removeNotSynhronizedContacts() calling");
				// Must run before markContactNotSynchronized; in the reverse order every contact
				// would be unflagged and therefore removed.
				this.removeNotSynchronizedContacts();
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): markContactNotSynchronized() calling");
				this.markContactNotSynchronized();
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): CheckAvatars() calling");
				this.CheckAvatars();
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): processing engines");
				this.contactsDisplay.IsSortSuspended = false;
				this.contactsDisplay.SortItems();
				this.selContactsDisplay.IsSortSuspended = false;
				this.selContactsDisplay.SortItems();
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): updateOneContactFromWebApi(con) calling");
				this.appCenter.sendSubscribe(0);
			}
			else
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): error reading contacts");
				// Counts failed reads. After the increment, values 1 to 9 start a delayed read,
				// and 10 or more stop retrying.
				this.contactSyncCounter++;
				if (this.contactSyncCounter < 10)
				{
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): starting delayed request, i=" + this.contactSyncCounter);
					this.startDelayedReadContacts();
				}
				else
				{
					SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): starting delayed request max counetr reached, no more retrays");
				}
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, UpdateAllContactsFromWebAPI(WebProgressData): finished");
		}

		/// <summary>
		/// Runs DelayedReadContacts on a new named thread, so the caller returns at once.
		/// </summary>
		private void startDelayedReadContacts()
		{
			new Thread(new ThreadStart(this.DelayedReadContacts))
			{
				Name = "DelayedReadContacts"
			}.Start();
		}

		/// <summary>
		/// Looks the id up in contactsDisplay only. An empty or null id, or an id not found there,
		/// removes nothing.
		/// </summary>
		public void removeContact(string contactId)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(contactId): called");
			if (string.IsNullOrEmpty(contactId))
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(contactId): contactId empty, exiting");
				return;
			}
			Contact contact = this.contactsDisplay.itemFindById(contactId);
			if (contact != null)
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(contactId): removing contact");
				this.removeContact(contact);
			}
			else
			{
				SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(contactId): no contact found for removal");
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(contactId): finished");
		}

		/// <summary>
		/// Removes the contact from both display lists and deletes it from the contacts table.
		/// </summary>
		public void removeContact(Contact oldContact)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(oldContact): called");
			this.contactsDisplay.itemRemove(oldContact);
			this.selContactsDisplay.itemRemove(oldContact);
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(oldContact): removing from database, contacts table");
			SQLite3Contacts.getInstance().deleteContact(oldContact);
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeContact(oldContact): finished");
		}

		/// <summary>
		/// Collects unsynchronized contacts from contactsDisplay while holding its lock, then
		/// releases the lock and removes them. Removing while enumerating would change the
		/// dictionary being enumerated.
		/// </summary>
		public void removeNotSynchronizedContacts()
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeNotSynhronizedContacts(): called");
			List<Contact> list = new List<Contact>();
			this.contactsDisplay.ItemsMutWait();
			using (Dictionary<string, Contact>.Enumerator enumerator = this.contactsDisplay.Items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, Contact> keyValuePair = enumerator.Current;
					if (!keyValuePair.Value.Synchronized)
					{
						list.Add(keyValuePair.Value);
					}
				}
			}
			this.contactsDisplay.ItemsMutRelease();
			// Each removeContact call also removes the contact from selContactsDisplay and deletes
			// it from the database.
			for (int i = 0; i < list.Count; i++)
			{
				this.removeContact(list[i]);
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, removeNotSynhronizedContacts(): finished");
		}

		/// <summary>
		/// Clears the Synchronized flag in the database first, then in each display. Each display's
		/// lock is taken and released in turn, so only one is held at a time.
		/// </summary>
		public void markContactNotSynchronized()
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, markContactNotSynchronized(): called");
			SQLite3Contacts.getInstance().markAllNotSynchronized();
			this.contactsDisplay.ItemsMutWait();
			using (Dictionary<string, Contact>.Enumerator enumerator = this.contactsDisplay.Items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, Contact> keyValuePair = enumerator.Current;
					keyValuePair.Value.Synchronized = false;
				}
			}
			this.contactsDisplay.ItemsMutRelease();
			this.selContactsDisplay.ItemsMutWait();
			using (Dictionary<string, Contact>.Enumerator enumerator2 = this.selContactsDisplay.Items.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KeyValuePair<string, Contact> keyValuePair2 = enumerator2.Current;
					keyValuePair2.Value.Synchronized = false;
				}
			}
			this.selContactsDisplay.ItemsMutRelease();
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, markContactNotSynchronized(): finished");
		}

		/// <summary>
		/// Reads the time stored as ALC by processAvatars. If the value is empty, or
		/// Convert.ToDateTime cannot parse it, 1900-01-01 00:00 is returned.
		/// </summary>
		public DateTime findGlobalALC()
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, findGlobalALC(): called");
			DateTime result;
			string appDataField = SQLite3UserAppData.getInstance().getAppDataField("ALC");
			if (string.IsNullOrEmpty(appDataField))
			{
				result = new DateTime(1900, 1, 1, 0, 0, 0);
			}
			else
			{
				try
				{
					result = Convert.ToDateTime(appDataField);
				}
				catch
				{
					result = new DateTime(1900, 1, 1, 0, 0, 0);
				}
			}
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, findGlobalALC(): finished");
			return result;
		}

		/// <summary>
		/// Queues a delete request for the contact, handled by resDeleteContactWebApi. The request
		/// carries both the numeric id and the Contact object.
		/// </summary>
		private void deleteContactWebApi(Contact contact)
		{
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, deleteContactWebApi(Contact): called");
			CTcontactDelete ctcontactDelete = new CTcontactDelete();
			try
			{
				// If converting contact.Id to an int throws, for example on non-numeric text or a
				// value beyond the int range, the id sent is 0.
				ctcontactDelete.id = Convert.ToInt32(contact.Id);
			}
			catch
			{
				ctcontactDelete.id = 0;
			}
			WebSynch webSynch = new WebSynch();
			WebApiDataContactDelete deleteRequest = new WebApiDataContactDelete(this.appCenter.getUsername(0), this.appCenter.getUsername(0), this.appCenter.getData(0), ctcontactDelete, contact);
			deleteRequest.setResultHandlers(new Action<WebApiDataContactDelete>(this.resDeleteContactWebApi), this, null, null);
			webSynch.addRequest(deleteRequest);
			SipPhone.Common.Logger.CommonLogger.Debug("MainForm.WeApi, deleteContactWebApi(Contact): finished");
		}
	}
}
