/*
 * The partial AppCenter handles call recording, recording with no call, WAV playback and SIP
 * accounts, and also creates the singleton and loads each user's profile. Call recording uses one
 * shared recorder. CallRecordStart creates it and starts the engine. CallRecordAdd and
 * AddAllConfCallsToRecorder give conference calls copies that carry the same Rec_id.
 * CallRecordStop stops the engine only when no other call holds that Rec_id. Recording with no
 * call is tracked by noCallRecordFileName, where an empty name means idle. The index of an entry
 * in accountConfigs is the account id passed to the engine.
 */
using AppHelpers;
using SipEngine;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SipPhone.App.DataTypes;
using SipPhone.App.Interfaces;
using SipPhone.Common;
using SipPhone.Common.Chat;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;
using SipPhone.Common.History;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using System.Linq;
using System.Collections.Generic;

namespace SipPhone.App
{
	public partial class AppCenter : IDisposable
	{
		private bool optionFlag2 = true;

		private string welcomeRecNamePrefix = "WelcomeVideo";

		/// <summary>
		/// Holds the handle given to SetMainWindowPtr, and stays IntPtr.Zero until that is called.
		/// </summary>
		private IntPtr mainWindowHandle = IntPtr.Zero;

		private string applicationName = "";

		/// <summary>
		/// ConcurrentQueue lets different threads enqueue and dequeue without a lock.
		/// </summary>
		private System.Collections.Concurrent.ConcurrentQueue<CallStateQueueDef> callStateQueue = new System.Collections.Concurrent.ConcurrentQueue<CallStateQueueDef>();
			
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DisconnectAudioFromSink(int call_id)
		{
			sipEngine.DisconnectAudio(call_id);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CallRecordStart(string call_id, bool isVideo = false, string forceFilename = "", bool recordPreview = false)
		{
			AppCallInfo appCallInfo;
			if (callInfoTable.TryGetValue(call_id, out appCallInfo))
			{
				// A call with no contact is not recorded, and no recorder is created for it.
				if (appCallInfo.contact == null)
				{
					return;
				}
				// Only one recorder exists at a time. Conference legs get copies of it through
				// CallRecordAdd, and later starts resume it instead of creating another.
				if (recorder == null)
				{
					recorder = new RecordingDataItem();
					recorder.Duration = default(TimeSpan);
					if (string.IsNullOrEmpty(forceFilename))
					{
                        // With no forced name, getRecordingFileName builds the name from this call
                        // and the isVideo flag.
                        recorder.FileName = getRecordingFileName(call_id, isVideo);
					}
					else
					{
						recorder.FileName = forceFilename;
					}
					sipEngine.InternalLog(5, "Recorder created - filename = " + recorder.FileName);
					recorder.Rec_id = -1;
					recorder.IsVideo = isVideo;
					recorder.Contact = appCallInfo.contact;
					// Address, AddressInt and Username come from the remote party info of the call
					// that created the recorder.
					ContactExtractor contactExtractor = new ContactExtractor(appCallInfo.remote_info);
					recorder.Address = contactExtractor.Ident;
					recorder.AddressInt = contactExtractor.IsInt;
					recorder.Username = contactExtractor.Username;
					// Attaching the recorder to the call is how CallRecordStop and
					// CallRecordDestroy find it later.
					appCallInfo.rec = recorder;
				}
				// DateEdited marks the start of the running segment. CallRecordStop adds Now minus
				// DateEdited to Duration, so a start at 10:00:00 and a stop at 10:00:30 add 30
				// seconds.
				recorder.DateEdited = DateTime.Now;
				// Passes the current Rec_id back to the engine. It is -1 for a new recorder, and
				// the engine's id for a restart, so repeated calls reuse the same recorder and
				// file name instead of making new ones.
				recorder.Rec_id = sipEngine.RecordStart(appCallInfo.id, recorder.Rec_id, recorder.FileName, isVideo, recordPreview);
				recorder.Is_on = true;
				// In IsTMeeting mode the views are not notified of the recording state through
				// callStateNotify.
				if (!this.IsTMeeting)
				{
					this.callStateNotify(ref appCallInfo);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddAllConfCallsToRecorder(string current_call_id)
		{
			foreach (KeyValuePair<string, AppCallInfo> current in CiTable)
			{
				// Skips the call that started the recording, because it already holds the
				// recorder.
				if (!(current.Key == current_call_id) && current.Value.currState.IsInConference)
				{
					this.CallRecordAdd(current.Key);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CallRecordAdd(string call_id_new)
		{
			sipEngine.InternalLog(5, "CallRecordAdd - start");
			AppCallInfo appCallInfo;
			if (callInfoTable.TryGetValue(call_id_new, out appCallInfo))
			{
				sipEngine.InternalLog(5, "Call with id " + call_id_new + "found");
				RecordingDataItem recordingDataItem = appCallInfo.rec;
				if (this.recorder == null)
				{
					return;
				}
				// Only a call with no recording of its own gets a copy of the shared recorder. A
				// call that already has one keeps it unchanged.
				if (recordingDataItem == null)
				{
					// The copy keeps the recorder's engine Rec_id, which CallRecordStop uses to
					// count the calls that share one recording. Duration and the remote party
					// fields are then reset for this call.
					recordingDataItem = new RecordingDataItem(this.recorder);
					sipEngine.InternalLog(5, " Copy Recorder!");
				}
				else
				{
					return;
				}
				// The copy starts with zero duration and takes the contact and remote address of
				// its own call, not those of the call that created the recorder.
				recordingDataItem.Duration = default(TimeSpan);
				recordingDataItem.Contact = appCallInfo.contact;
				ContactExtractor contactExtractor = new ContactExtractor(appCallInfo.remote_info);
				recordingDataItem.Address = contactExtractor.Ident;
				recordingDataItem.AddressInt = contactExtractor.IsInt;
				recordingDataItem.Username = contactExtractor.Username;
				appCallInfo.rec = recordingDataItem;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NoCallRecordVideoStart(string newFileName)
		{
			this.noCallRecordFileName = newFileName;
			this.sipEngine.RecordStartNoCall(newFileName, true);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RecordNewWelcomeVideoStart()
		{
			if (this.recordToTempFile)
			{
				this.noCallRecordFileName = "videoTempFile";
			}
			else
			{
				this.noCallRecordFileName = this.GetWelcomeRecDefName();
			}
			this.sipEngine.RecordStartNoCall(this.GetWelcomeRecFileName(this.noCallRecordFileName), true);
			return this.noCallRecordFileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NoCallRecordVideoStop()
		{
			this.NoCallRecordStop();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RecordNewWelcomeVideoStop()
		{
			// The name is read before NoCallRecordStop clears it, so the caller receives the name
			// of the recording that just stopped.
			string fileName = this.noCallRecordFileName;
			this.NoCallRecordStop();
			return fileName;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool NoCallRecordStart(string newFileName)
		{
			if (string.IsNullOrEmpty(this.noCallRecordFileName))
			{
				this.noCallRecordFileName = newFileName;
				this.sipEngine.RecordStartNoCall(this.noCallRecordFileName, false);
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool NoCallRecordStop()
		{
			if (!string.IsNullOrEmpty(this.noCallRecordFileName))
			{
				this.noCallRecordFileName = "";
				this.sipEngine.RecordStopNoCall();
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CallRecordStop(string call_id, bool disconnect = true)
		{
			sipEngine.InternalLog(5, "CallRecordStop");
			AppCallInfo appCallInfo;
			if (!callInfoTable.TryGetValue(call_id, out appCallInfo))
			{
				return false;
			}
			RecordingDataItem recordingDataItem = appCallInfo.rec;
			if (recordingDataItem == null)
			{
				return false;
			}
			if (!recordingDataItem.Is_on)
			{
				return true;
			}
			int num = 0;
			foreach (KeyValuePair<string, AppCallInfo> current in CiTable)
			{
				if (!(current.Key == call_id) && current.Value.rec != null && current.Value.rec.Rec_id == recordingDataItem.Rec_id)
				{
					num++;
				}
			}
			sipEngine.InternalLog(5, "Calls in this recorder: " + num.ToString());
			// Duration is added even when the engine keeps recording for other calls. This call's
			// segment ends here, whichever way the method returns.
			recordingDataItem.Duration += DateTime.Now - recordingDataItem.DateEdited;
			if (num == 0)
			{
				sipEngine.InternalLog(5, "CallRecordStop -> RecordStop");
				// disconnect goes to the engine unchanged, and Is_on is cleared only after the
				// engine stop returns.
				sipEngine.RecordStop(appCallInfo.id, recordingDataItem.Rec_id, recordingDataItem.IsVideo, disconnect);
				recordingDataItem.Is_on = false;
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CallRecordDestroy(string call_id)
		{
			AppCallInfo appCallInfo;
			if (!callInfoTable.TryGetValue(call_id, out appCallInfo))
			{
				return;
			}
			RecordingDataItem recordingDataItem = appCallInfo.rec;
			if (recordingDataItem == null)
			{
				return;
			}
			try
			{
				sipEngine.RecordDestroy(recordingDataItem.Rec_id);
				recordingDataItem.Destroy = true;
			}
			catch (Exception e)
			{
				CommonLogger.Warn("AppCenter.Recording: CallRecordDestroy error", e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WAVfilePlay(string call_id, Action startedD, Action stopedD, string forceFilename = "")
		{
			string text = "";
			if (string.IsNullOrEmpty(forceFilename))
			{
				text = this.getRecordingFileName(call_id, false);
			}
			else
			{
				text = forceFilename;
			}
			if (!string.IsNullOrEmpty(text) && File.Exists(text))
			{
				int num = sipEngine.WAVfilePlay(text);
				if (num >= 0)
				{
					WavPlayerData wavPlayerData = new WavPlayerData();
					wavPlayerData.Call_id = call_id;
					wavPlayerData.Player_id = num;
					wavPlayerData.PlayStarted = startedD;
					wavPlayerData.PlayStopped = stopedD;
					if (this.wavPlayers == null)
					{
						this.wavPlayers = new List<WavPlayerData>();
					}
					// The entry is added before startedD runs, so a callback that calls
					// WavFilePlaying already finds this player. Exceptions from startedD are
					// ignored.
					this.wavPlayers.Add(wavPlayerData);
					try
					{
						startedD();
					}
					catch
					{
					}
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WavPlayEndedD(int player_id)
		{
			if (this.wavPlayers == null)
			{
				return;
			}
			Console.WriteLine("play ended: " + player_id.ToString());
			for (int i = 0; i < this.wavPlayers.Count; i++)
			{
				if (this.wavPlayers[i].Player_id == player_id)
				{
					try
					{
						this.wavPlayers[i].PlayStopped();
					}
					catch
					{
					}
					this.wavPlayers.RemoveAt(i);
					return;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WAVFileStop(string call_id)
		{
			if (this.wavPlayers == null)
			{
				return;
			}
			for (int i = 0; i < this.wavPlayers.Count; i++)
			{
				if (this.wavPlayers[i].Call_id == call_id)
				{
					sipEngine.WAVfileStop(this.wavPlayers[i].Player_id);
					return;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool WavFilePlaying(string call_id, Action newPlayStopped)
		{
			if (this.wavPlayers == null)
			{
				return false;
			}
			for (int i = 0; i < this.wavPlayers.Count; i++)
			{
				if (this.wavPlayers[i].Call_id == call_id)
				{
					this.wavPlayers[i].PlayStopped = newPlayStopped;
					return true;
				}
			}
			return false;
		}
		public static AppCenter Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AppCenter.instance;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMainWindowPtr(IntPtr mainWindow)
		{
			this.mainWindowHandle = mainWindow;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetApplicationName(string name)
		{
			this.applicationName = name;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize()
		{
			// Lazy singleton without locking. It is meant to be called before Instance is used,
			// and Instance stays null until then. The first call also starts the engine.
			if (AppCenter.instance == null)
			{
				AppCenter.instance = new AppCenter();
				AppCenter.instance.Reinitialize();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private AppCenter()
		{
			int debugPort = this.GetDebugPort();
			this.InitializeDebugging(debugPort);
			this.m_AppStorage = new AppHelper();
			this.appAccInfo = new AppAccInfo[(int)Enums.MaxAccountsE.MAX_CONF_AP_PER_TIME];
			for (int i = 0; i < (int)Enums.MaxAccountsE.MAX_CONF_AP_PER_TIME; i++)
			{
				this.appAccInfo[i] = new AppAccInfo();
			}
			// The main data folder is the application data folder plus the product name, and logs
			// go to a logs subfolder inside it.
			string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
			this.setMainDataFolder(text);
			this.setLogDataFolder(Path.Combine(text, "logs"));
			this.InitializeUsersDB();
			this.accountConfigs = new PjsuaAccConfig[(int)Enums.MaxAccountsE.MAX_CONF_AP_PER_TIME];
			this.appConfObj = new AppConfObj(this);
			this.appStatusViews = new List<IViewAppStatus>();
			this.callStateViews = new List<IViewCallState>();
			this.connectVideoViews = new List<IViewConnectVideo>();
			this.chatMessageViews = new List<IViewChatMessage>();
			this.callInfoTable = new Dictionary<string, AppCallInfo>();
			this.idList = new List<string>();
			this.contactsTable = new Dictionary<string, Contact>();
			this.groupsTable = new Dictionary<string, Contact>();
			this.tempSmsList = new Dictionary<int, ChatMessage>();
			// MakeDefault runs last, after every table and list it might touch exists.
			this.appConfObj.MakeDefault(this.IsTMeeting);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeDBs()
		{
			string dbPath = Path.Combine(this.dataFolder, "UserData.db");
			this.userAppDataDb = SQLite3UserAppData.getInstance();
			this.userAppDataDb.setFile(dbPath);
			this.userAppDataDb.Initialize();
			this.userAppDataDb.initializeTables();
			this.contactsDb = SQLite3Contacts.getInstance();
			this.contactsDb.setFile(dbPath);
			this.contactsDb.Initialize();
			this.contactsDb.initializeTables();
			this.historyDb = SQLite3History.getInstance();
			this.historyDb.setFile(dbPath);
			this.historyDb.Initialize();
			this.historyDb.initializeTables();
			this.historyDb.removeVoicemailHistoryAll();
			this.chatDb = SQLite3Chat.getInstance();
			this.chatDb.setFile(dbPath);
			this.chatDb.Initialize();
			this.chatDb.initializeTables();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetSipAccountID(string route)
		{
			int num = 0;
			PjsuaAccConfig[] array = this.accountConfigs;
			for (int i = 0; i < array.Length; i++)
			{
				PjsuaAccConfig pjsuaAccConfig = array[i];
				if (pjsuaAccConfig != null && string.Compare(route, pjsuaAccConfig.UserID) == 0)
				{
					return num;
				}
				num++;
			}
			return -1;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTunnelUrl(int tunnelNo)
		{
			return this.userData.Tunnel[tunnelNo].Server;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAccount(UserDef userDef, int tunnelNo = 0)
        {
            try
            {
                PjsuaAccConfig pjsuaAccConfig = new PjsuaAccConfig();
                PjsipCredInfo pjsipCredInfo = new PjsipCredInfo();
                this.setUsername(userDef.UserName, ref pjsuaAccConfig, ref pjsipCredInfo);
                pjsuaAccConfig.cred_info.Add(pjsipCredInfo);
                pjsuaAccConfig.cred_count++;
                this.setData(userDef.Password, ref pjsipCredInfo);
                AppConf.RememberPassword = true;
                this.setDomain(userDef.Server[0].Server, ref pjsuaAccConfig);
                this.setDomainPort(userDef.Server[0].Port, ref pjsuaAccConfig);
                this.setDomainEnabled(true, ref pjsuaAccConfig);
                this.setAuthorization(userDef.Authorization, ref pjsipCredInfo);

                // A tunnel is set only when Tunnel and TunnelSip both have at least tunnelNo+1
                // entries. For example, tunnelNo 1 needs two entries in each.
                if (userDef.Tunnel != null && userDef.TunnelSip != null && userDef.Tunnel.Count() >= (tunnelNo + 1) && userDef.TunnelSip.Count() >= (tunnelNo + 1))
                {
                    PjTunnelConfig tunnelCfg = new PjTunnelConfig();
                    tunnelCfg.srvIpAddr = userDef.Tunnel[tunnelNo].Server;
                    tunnelCfg.srvPort = Convert.ToUInt16(userDef.Tunnel[tunnelNo].Port);
                    tunnelCfg.srvSipIpAddr = userDef.TunnelSip[tunnelNo].Server;
                    tunnelCfg.srvSipPort = Convert.ToUInt16(userDef.TunnelSip[tunnelNo].Port);
                    // The tunnel's registrar is the account's first server, not a tunnel entry.
                    tunnelCfg.registrarDnsAddr = userDef.Server[0].Server;
                    tunnelCfg.registrarPort = Convert.ToUInt16(userDef.Server[0].Port);

                    pjsuaAccConfig.use_tunnel = true;
                    pjsuaAccConfig.tunnelCfg = tunnelCfg;
                }
                this.DoLogin(ref pjsuaAccConfig);
            }
            catch (Exception e)
            {
                CommonLogger.Error("AppCenter, AddAccount(UserDef, int): account not added", e);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDefaultAccount(string sipAddress)
		{
			int sipAccountID = this.GetSipAccountID(sipAddress);
			if (sipAccountID >= 0)
			{
				sipEngine.SetAccountAsDefault(sipAccountID);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChangeAccountState(string userID, bool state = true)
		{
			UserDef userDataFromFile = AppCenter.Instance.getUserDataFromFile(userID);
			userDataFromFile.Server[0].Enabled = state;
			this.usersDb.writeUserDbData(userDataFromFile);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AccountRefreshState(string userID, bool state = true, int tunnelNo = 0)
		{
			try
			{
				int sipAccountID = this.GetSipAccountID(userID);
				if (sipAccountID >= 0)
				{
					sipEngine.RefreshAccount(sipAccountID, state);
				}
				else if (state)
				{
					this.AddAccount(AppCenter.Instance.getUserDataFromFile(userID), tunnelNo);
				}
			}
			catch
			{
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AccountReInitialize(string userID, int tunnelNo = 0)
		{
			this.RemoveAccount(this.GetSipAccountID(userID));
			this.AccountRefreshState(userID, true, tunnelNo);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveAllAccounts()
		{
			for (int i = 0; i < this.accountConfigs.Count<PjsuaAccConfig>(); i++)
			{
				if (this.accountConfigs[i] != null)
				{
					this.RemoveAccount(i);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveAccount(int accId)
		{
			if (accId < 0)
			{
				return;
			}
			sipEngine.RemoveAccount(accId);
			this.accountConfigs[accId] = null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetAverageNetworkBandwidth()
		{
			return sipEngine.getVidBandwidthInKbps();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getGroupIdForContactName(string name)
		{
			return this.contactsDb.getGroupIdForContact(name);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void connectContactsMembers()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void connectGroupsMembers()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetDebugPort()
		{
			bool flag = false;
			int result = 0;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			for (int i = 0; i < commandLineArgs.Length; i++)
			{
				string text = commandLineArgs[i];
				if (flag && int.TryParse(text, out result))
				{
					return result;
				}
				if (text.Equals("--debug"))
				{
					flag = true;
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string CheckDataFile(string userID)
		{
			this.setDataFolder(Path.Combine(this.mainDataFolder, userID));
			return Path.Combine(this.dataFolder, "UserData.db");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitUserProfile(string userID, bool loadEngines = true)
        {

            this.setDataFolder(Path.Combine(this.mainDataFolder, userID));
            this.getUserDataFromFile(userID);
            this.InitializeDBs();
            this.appConfObj.ReadAppData();
            if (loadEngines)
            {
                try
                {
                    this.ReadContactsData();
                }
                catch (Exception)
                {
                }
                if (this.historyEngine != null)
                {
                    this.historyEngine.readFromDataBase();
                }
                if (this.voicemailEngine != null)
                {
                    this.voicemailEngine.readFromDataBase();
                }
                if (this.chatEngine != null)
                {
                    this.chatEngine.readFromDataBase();
                }
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitEngineAndDoLogin()
		{
		}
	}
}
