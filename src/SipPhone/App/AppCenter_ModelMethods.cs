/*
 * Connects the app's call and user state to the SIP engine and to the local users database.
 * Conference membership is kept as string call keys in conf_call_ids and checked against
 * callInfoTable. Each join or leave passes the engine ids of the current members to sipEngine, and
 * local state changes only when the engine reports success. User profiles move between
 * PjsuaAccConfig accounts and the database through UserDef: putUserData fills an account from the
 * loaded profile, and getUserDataFromConfig builds a profile from an account and writes it. The
 * database helpers use usersDb and the appData table, and InitializeUsersDB creates both, so it is
 * expected to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using SipEngine;
using SipPhone.Service;
using SipPhone.App.DataTypes;

namespace SipPhone.App
{
    // Encapsulates the main application processing methods for the application to interact
    // with sipXezPhone library and for general keeping state of the application
    public partial class AppCenter : IDisposable
    {


        #region Model methods

        /// <summary>
        /// Adds one call to the conference. It first rebuilds the list of engine ids of the calls
        /// already joined, then asks the engine to connect the new call to them. If call_id is
        /// already a member, or is not in callInfoTable, nothing happens. Because the list is built
        /// before the call is added, the new call's own id is never in call_res_ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfAddCall(string call_id, bool audio_only)
        {
            // first put all available call_ids' res ids to a list
            List<int> call_res_ids = new List<int>();

            // The loop runs backwards so RemoveAt does not shift entries still to be visited; ids
            // of calls no longer in callInfoTable are dropped, and the rest are collected as
            // the current conference members.
            for (int i = this.conf_call_ids.Count - 1; i >= 0; i--)
                if (this.callInfoTable.ContainsKey(this.conf_call_ids[i]))
                {
                    call_res_ids.Add(this.callInfoTable[this.conf_call_ids[i]].id);
                }
                else
                {
                    this.conf_call_ids.RemoveAt(i);
                }

            // The membership check runs after pruning. A key whose call has left callInfoTable is
            // therefore no longer treated as a member.
            if (this.conf_call_ids.Contains(call_id)) return;

            int call_res_id = 0;

            if (this.callInfoTable.ContainsKey(call_id))
            {
                call_res_id = this.callInfoTable[call_id].id;
            }
            else return;

            // Video is requested only when audio_only is false and the call has active video or
            // has both local and remote video. For example, with audio_only false, IsActiveVideo
            // false, HasLocalVideo true and HasRemoteVideo true, the result is true. With
            // audio_only true, the result is always false.
            bool is_video = !audio_only &&
                (this.callInfoTable[call_id].currState.IsActiveVideo ||
                (this.callInfoTable[call_id].currState.HasLocalVideo &&
                this.callInfoTable[call_id].currState.HasRemoteVideo));

            // All local bookkeeping below runs only when the engine reports the connect succeeded.
            // On failure, conf_call_ids and the call's state stay as they were.
            if (this.sipEngine.ConnectToConf(call_res_ids, call_res_id, is_video))
            {
                this.conf_call_ids.Add(call_id);
                this.CallRecordAdd(call_id);

                AppCallInfo call_info = this.callInfoTable[call_id];
                call_info.currState.IsInConference = true;

                // The state is sent with IsInConference already true. FirstInConference and
                // WasInConference are set after this call, so this notification does not carry
                // them.
                this.CallNotify_State(ref call_info);
                // A count of 1 right after the add means the conference list was empty and this
                // call is its first member. FirstInConference is set only if the call has never
                // been in a conference, because WasInConference is set to true just below and
                // stays true after the call leaves.
                if ((this.conf_call_ids.Count == 1) && !call_info.currState.WasInConference)
                {
                    call_info.currState.FirstInConference = true;
                }
                call_info.currState.WasInConference = true;
            }
        }


        /// <summary>
        /// Tries every call in callInfoTable. Calls that are already members are skipped by
        /// ConfAddCall's own check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfAddAll(bool audio_only)
        {
            foreach (KeyValuePair<string, AppCallInfo> aci in this.callInfoTable)
            {
                this.ConfAddCall(aci.Key, audio_only);
            }
        }

        /// <summary>
        /// Same as ConfAddAll, but skips calls that IsCallOnHold reports as held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfAddAllActive(bool audio_only)
        {
            foreach (KeyValuePair<string, AppCallInfo> aci in this.callInfoTable)
            {
                if (!this.IsCallOnHold(aci.Key))
                {
                    this.ConfAddCall(aci.Key, audio_only);
                }
            }
        }

        /// <summary>
        /// Mirrors ConfAddCall for leaving. Here call_res_ids is built while call_id is still a
        /// member, so the engine receives the full member list, including the call being removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfRemCall(string call_id)
        {
            List<int> call_res_ids = new List<int>();

            for (int i = this.conf_call_ids.Count - 1; i >= 0; i--)
                if (this.callInfoTable.ContainsKey(this.conf_call_ids[i]))
                {
                    call_res_ids.Add(this.callInfoTable[this.conf_call_ids[i]].id);
                }
                else
                {
                    this.conf_call_ids.RemoveAt(i);
                }

            // Returns for calls that are not members, which lets ConfRemAll call this for every
            // call in the table.
            if (!this.conf_call_ids.Contains(call_id)) return;

            int call_res_id = 0;

            if (this.callInfoTable.ContainsKey(call_id))
            {
                call_res_id = this.callInfoTable[call_id].id;
            }
            else return;

            if (this.sipEngine.DisconnectFromConf(call_res_ids, call_res_id))
            {
                this.conf_call_ids.Remove(call_id);

                AppCallInfo call_info = this.callInfoTable[call_id];
                call_info.currState.IsInConference = false;

                this.CallNotify_State(ref call_info);
                // A conference of one is dissolved. When only one member remains, it is removed
                // too through a recursive call. For example, with members A, B and C, removing A
                // leaves two and nothing more happens. Removing B then leaves only C, C is
                // removed, and the list becomes empty, which ends the recursion.
                if (this.conf_call_ids.Count == 1)
                {
                    this.ConfRemCall(this.conf_call_ids.ElementAt(0));
                }
            }
        }

        /// <summary>
        /// Calls ConfRemCall for every call in the table. Non-members return early. The last
        /// remaining member may already have been removed by the recursion in ConfRemCall, in which
        /// case it also returns early.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfRemAll()
        {
            foreach (KeyValuePair<string, AppCallInfo> aci in this.callInfoTable)
            {
                this.ConfRemCall(aci.Key);
            }
        }

        /// <summary>
        /// Takes the engine's numeric call id, not the string key used by callInfoTable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WasCallTransferred(int call_id)
        {
            return this.sipEngine.WasCallTransferred(call_id);
        }

        /// <summary>
        /// Resolves the string call key to the engine id and transfers the call. Nothing happens
        /// for an unknown call_id. callNumber must not be null, because IndexOf is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TransferCall(string callNumber, string call_id, int destIndex = -1, int acc_id=0)
        {
            AppCallInfo call_info;
            if (this.callInfoTable.TryGetValue(call_id, out call_info))
            {
                // Check whether a remote URI. If yes call ignoring WhiteList
                if (callNumber.IndexOf("@") >= 0)
                {
                    this.sipEngine.TransferCall(callNumber, call_info.id, -1, acc_id);
                    return;
                }

                int destIndexToTransfer = destIndex;

                // -1 means the caller chose no destination, so one is looked up from the account
                // and the number. Any other value is passed to the engine as given.
                if (destIndex == -1)
                {
                    destIndexToTransfer = this.getDestIndex(acc_id, callNumber);
                }

                this.sipEngine.TransferCall(callNumber, call_info.id, destIndexToTransfer, acc_id);
            }
        }

        /// <summary>
        /// Attended transfer between two known calls. If either key is missing from callInfoTable,
        /// nothing is sent to the engine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TransferCallReplaces(string call_id, string destination_call_id)
        {
            AppCallInfo call_info, dst_call_info;
            if (this.callInfoTable.TryGetValue(call_id, out call_info))
                if (this.callInfoTable.TryGetValue(destination_call_id, out dst_call_info))
                {
                    this.sipEngine.TransferCallReplaces(call_info.id, dst_call_info.id);
                }                       
        }

        /// <summary>
        /// Counts calls that have not ended: the table size minus the entries whose IsEnded is set.
        /// For example, four entries with one ended give 3. A null table gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CountActiveACI()
        {
            int count_aci = 0;
            if (callInfoTable != null)
            {
                count_aci = callInfoTable.Count;
                foreach (KeyValuePair<string, AppCallInfo> aci in this.callInfoTable)
                {
                    if (aci.Value.currState.IsEnded)
                    {
                        count_aci--;
                    }
                }
            }
            return count_aci;
        }

        /// <summary>
        /// Copies callInfoTable into a new dictionary, then walks its values from the last
        /// enumerated entry toward the first. It returns the first call that has not ended. Returns
        /// null when the table is empty or every call has ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppCallInfo GetLastACI()
        {
            Dictionary<string, AppCallInfo> sorted_dict = new Dictionary<string, AppCallInfo>();
            foreach (KeyValuePair<string, AppCallInfo> aci in this.callInfoTable)
            {
                sorted_dict.Add(aci.Key, aci.Value);
            }

            AppCallInfo call_info;
            if (sorted_dict != null && sorted_dict.Count > 0)
                for (int i = 1; i <= sorted_dict.Count; i++)
                {
                    // With i starting at 1, the first index read is Count - 1, the last entry, and
                    // the last index read is 0.
                    call_info = sorted_dict.Values.ElementAt(sorted_dict.Count - i);
                    if (!call_info.currState.IsEnded)
                    {
                        return call_info;
                    }
                }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sendUpdateAccountBalance()
        {
            this.sipEngine.sendUpdateAccountBalance();
        }

        #endregion Model methods

        #region Other related to model methods

        /// <summary>
        /// Builds the database path as users.db inside mainDataFolder and starts userData from an
        /// empty UserDef. The file is set on the shared SQLite3Users instance before Initialize and
        /// initializeTables are called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void InitializeUsersDB()
        {
            // Create users SQLite DB if needed and initialize data tables
            string users_fpath = System.IO.Path.Combine(this.mainDataFolder, "users.db");

            this.userData = new Common.DataTypes.UserDef();
            this.usersDb = SQLite3Users.getInstance();
            this.usersDb.setFile(users_fpath);
            this.usersDb.Initialize();
            this.usersDb.initializeTables();

            //Initialize AppData DB
            this.InitializeAppDataDB();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateUserDbData(Common.DataTypes.UserDef userData)
        {
            this.usersDb.writeUserDbData(userData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Common.DataTypes.UserDef getUserDataFromFile(string newUserID)
        {
            // readUserDbData loads into usersDb.UserData; the profile is also stored in the
            // userData field.
            this.usersDb.readUserDbData(newUserID);
            userData = this.usersDb.UserData;
            return userData;
        }

        /// <summary>
        /// Fills an account config from the profile currently loaded in usersDb.UserData, and
        /// replaces the userData field with that profile. account.cred_info must hold at least one
        /// entry, because First() throws on an empty list. The first credential is given a realm of
        /// "*" and the digest scheme before the profile fields are applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void putUserData(ref PjsuaAccConfig account)
        {
            PjsipCredInfo cred_info = account.cred_info.First();
            this.setRealm("*", ref cred_info);
            this.setScheme("digest", ref cred_info);
            userData = this.usersDb.UserData;
            this.setAppUser(userData.AppUser, ref account);
            this.setAppPassword(userData.AppPassword, ref account);
            this.setAppEmail(userData.AppEmail, ref account);
            this.setAppCode(userData.AppCode, ref account);
            this.setAppPasswordRem(userData.AppPasswordRem, ref account);
            this.setUserID(userData.UserID, ref account);
            this.setUsername(userData.UserName, ref account, ref cred_info);
            this.setDisplayName(userData.DisplayName, ref account);
            this.setAuthorization(userData.Authorization, ref cred_info);
            this.setExpires(userData.Expires, ref account);
            this.setData(userData.Password, ref cred_info);
            
            this.setSipTransport(userData.UseTransport, ref account);
            this.setICE(userData.UseICE, ref account);

            // Only the first server entry is used. If Server is null or empty, the exception is
            // swallowed and the account's domain, port and enabled flag are left unchanged.
            try
            {
                this.setDomain(userData.Server[0].Server, ref account);
                this.setDomainPort(userData.Server[0].Port, ref account);
                this.setDomainEnabled(userData.Server[0].Enabled, ref account);
            }
            catch { }

            // Each server list is cleared before it is refilled, so repeated calls do not pile up
            // entries. A null list in the profile leaves the account with no servers of that kind.
            this.clearSTUN(ref account);
            if (userData.Stun!=null)
                foreach (Common.DataTypes.ServerDef stun_srv in userData.Stun)
                {
                    this.addSTUN(stun_srv.Server, stun_srv.Port, stun_srv.Enabled, ref account);
                }

            this.clearTURN(ref account);
            if (userData.Turn!=null)
                foreach (Common.DataTypes.ServerDef turn_srv in userData.Turn)
                {
                    this.addTURN(turn_srv.Server, turn_srv.Port, turn_srv.Realm, turn_srv.User, turn_srv.Password, ref account);
                }

            this.clearProxy(ref account);
            if (userData.Proxy!=null)
                foreach (Common.DataTypes.ServerDef proxy_srv in userData.Proxy)
                {
                    this.addProxy(proxy_srv.Prefix, proxy_srv.Server, proxy_srv.Port, proxy_srv.Suffix, proxy_srv.Enabled, ref account);
                }
        }

        /// <summary>
        /// Reverse of putUserData. It builds a new UserDef from accountConfigs[acc_id], or from the
        /// onnet template when that slot is null, stores it in userData and writes it to the users
        /// database. acc_id must be a valid index into accountConfigs. Credential fields come from
        /// cred_info[0], so the account needs at least one credential.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getUserDataFromConfig(int acc_id)
        {
            PjsuaAccConfig acc = this.accountConfigs[acc_id] == null ? this.m_AppUserAccount_Onnet : this.accountConfigs[acc_id];
            userData = new Common.DataTypes.UserDef();

            userData.UserID = acc.UserID;
            userData.AppUser = acc.AppUser;
            userData.AppPassword = acc.AppPassword;
            userData.AppPasswordRem = acc.AppPasswordRem;
            userData.AppEmail = acc.AppEmail;
            userData.AppCode = acc.AppRegCode;
            userData.UserName = acc.userName;
            userData.DisplayName = acc.displayName;
            userData.Authorization = acc.cred_info[0].authorization;
            userData.Password = acc.cred_info[0].data;
            userData.Server = new List<Common.DataTypes.ServerDef>();
            // The profile gets exactly one server entry, with the port converted to a string.
            userData.Server.Add(new Common.DataTypes.ServerDef(acc.domain, acc.domainPort.ToString(), acc.domainEnabled));
            userData.UseTransport = acc.sip_transport;
            userData.UseICE = acc.use_ice;
            userData.Custom1 = acc.cred_info[0].custom1;
            userData.Custom2 = acc.cred_info[0].custom2;
            userData.Expires = acc.expires;
            userData.Stun = new List<Common.DataTypes.ServerDef>();
            // The loops use the stored counts (stun_srv_cnt, turn_srv_cnt, proxy_srv_cnt), not the
            // array lengths. Each array must hold at least that many entries.
            for (int i = 0; i < acc.stun_srv_cnt; i++)
            {
                userData.Stun.Add(new Common.DataTypes.ServerDef(acc.stun_srv[i].prefix, acc.stun_srv[i].server, acc.stun_srv[i].port, acc.stun_srv[i].suffix, acc.stun_srv[i].enabled));
            }

            userData.Turn = new List<Common.DataTypes.ServerDef>();
            for (int i = 0; i < acc.turn_srv_cnt; i++)
            {
                // TURN entries are stored with empty prefix and suffix and with enabled set to
                // true, whatever the account holds.
                userData.Turn.Add(new Common.DataTypes.ServerDef("", acc.turn_srv[i].server, acc.turn_srv[i].port,
                                "", acc.turn_srv[i].realm, acc.turn_srv[i].user, acc.turn_srv[i].password, true));
            }

            userData.Proxy = new List<Common.DataTypes.ServerDef>();
            for (int i = 0; i < acc.proxy_srv_cnt; i++)
            {
                userData.Proxy.Add(new Common.DataTypes.ServerDef(acc.proxy_srv[i].prefix, acc.proxy_srv[i].server, acc.proxy_srv[i].port,
                                acc.proxy_srv[i].suffix, acc.proxy_srv[i].enabled));
            }

            this.usersDb.writeUserDbData(userData);
        }

        /// <summary>
        /// Returns true when the users database has not been set up yet, and otherwise whatever
        /// SQLite3Users reports in IsNewDB.
        /// </summary>
        public bool IsFirstAppRun
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.usersDb == null) return true;
                return this.usersDb.IsNewDB;
            }
        }

        /// <summary>
        /// Has the database reload its user list, then copies the names into dbUsersList. The same
        /// list instance is cleared and refilled on each call, so a list returned earlier changes
        /// contents when this runs again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> getDbUsersList()
        {
            this.usersDb.getDbUsersList();
            if (dbUsersList == null) dbUsersList = new List<string>();
            dbUsersList.Clear();
            for (int i = 0; i < this.usersDb.getDbUsersListCount(); i++)
            {
                dbUsersList.Add(this.usersDb.getDbUserNameAtInd(i));
            }

            return dbUsersList;
        }

        /// <summary>
        /// Resolves the UserID from accountConfigs[acc_id] through getUserID, then deletes that
        /// user from the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void deleteUserFromList(int acc_id = 0)
        {
            string newUserID = this.getUserID(acc_id);
            this.usersDb.deleteUserFromList(newUserID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void deleteUserFromList(string newUserID)
        {
            this.usersDb.deleteUserFromList(newUserID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveUserData(int acc_id = 0)
        {
            // getUserDataFromConfig already writes the profile built from the account to the
            // database.
            getUserDataFromConfig(acc_id);
            UpdateUserDbData(null);
        }

        /// <summary>
        /// Creates a profile from plain values and writes it. The UserID is userName and domain
        /// joined by "@"; for example, userName "u1" with domain "d1" gives "u1@d1". That key is
        /// returned. The transport is fixed to UDP, and the STUN, TURN and proxy lists start empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateOrUpdateDbSipUserProfile(string domain, string port, string userName, string pass, string dispName = "",
            string authName = "", string tunnelSrv = "", ushort tunnelPort = 0, string tunnelSipSrv = "", ushort tunnelSipPort = 0,
            string backTunnelSrv = "", ushort backTunnelPort = 0, string backTunnelSipSrv = "", ushort backTunnelSipPort = 0)
        {   
            Common.DataTypes.UserDef user_data = new Common.DataTypes.UserDef
            {
                UserID = userName + "@" + domain,
                UserName = userName,
                DisplayName = dispName,
                Authorization = authName,
                Password = pass,
                Server = new List<Common.DataTypes.ServerDef>
                {
                     new Common.DataTypes.ServerDef(domain, port, true)
                },
                UseTransport = Common.Enumerations.EnumTransportType.UDP,
                Stun = new List<Common.DataTypes.ServerDef>(),
                Turn = new List<Common.DataTypes.ServerDef>(),
                Proxy = new List<Common.DataTypes.ServerDef>(),
                Tunnel = new List<Common.DataTypes.ServerDef>(),
            };
            // Tunnel and TunnelSip each get zero, one or two entries: the main server first, then
            // the back server. A server is added only when its name is not blank, and its port is
            // stored as text, so the default port 0 becomes "0".
            if (!String.IsNullOrWhiteSpace(tunnelSrv)) 
            {
                user_data.Tunnel.Add(new Common.DataTypes.ServerDef(tunnelSrv, tunnelPort.ToString(), true));
            }
            if (!String.IsNullOrWhiteSpace(backTunnelSrv)) 
            {
                user_data.Tunnel.Add(new Common.DataTypes.ServerDef(backTunnelSrv, backTunnelPort.ToString(), true));
            }
            user_data.TunnelSip = new List<Common.DataTypes.ServerDef> { };
            if (!String.IsNullOrWhiteSpace(tunnelSipSrv))
            {
                user_data.TunnelSip.Add(new Common.DataTypes.ServerDef(tunnelSipSrv, tunnelSipPort.ToString(), true));
            }
            if (!String.IsNullOrWhiteSpace(backTunnelSipSrv))
            {
                user_data.TunnelSip.Add(new Common.DataTypes.ServerDef(backTunnelSipSrv, backTunnelSipPort.ToString(), true));
            }
            this.UpdateUserDbData(user_data);
            return user_data.UserID;
        }

        /// <summary>
        /// Creates a per-user key-value table if it does not exist, so repeated calls are harmless.
        /// The table has no unique constraint on UserID and Key, so UpdateAppDataField does its own
        /// select-then-insert-or-update.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeAppDataDB()
        {
            string cmd_query = "create table if not exists appData (Ind INTEGER PRIMARY KEY AUTOINCREMENT, UserID TEXT, Key TEXT, Value TEXT);";
            this.usersDb.executeCommand(cmd_query);
        }

        /// <summary>
        /// Upserts one value. If no row matches UserID and Key, or the query returns null, a row is
        /// inserted. Otherwise every matching row gets the new Value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAppDataField(string UserID, string Key, string Value)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("@par_UserID", UserID);
            parameters.Add("@par_Key", Key);
            parameters.Add("@par_Value", Value);

            String cmd_query = "select * from appData where UserID = @par_UserID and Key = @par_Key;";
            var data = this.usersDb.executeDataQuery(cmd_query, parameters);

            if (data == null || data.Rows.Count == 0)
            {
                cmd_query = "INSERT INTO appData (UserID, Key, Value) VALUES (@par_UserID, @par_Key, @par_Value);";
            }
            else
            {
                cmd_query = "UPDATE appData SET Value = @par_Value WHERE UserID = @par_UserID AND Key = @par_Key;";
            }

            this.usersDb.executeCommand(cmd_query, parameters);
        }

        /// <summary>
        /// Uses the fixed UserID "ProfileMain" for values not tied to a particular user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateAppDataField(string Key, string Value)
        {
            this.UpdateAppDataField("ProfileMain", Key, Value);
        }

        /// <summary>
        /// Returns the first matching row's Value as a string. It returns an empty string when no
        /// row matches, so a missing key and a stored empty value look the same to callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAppDataField(string UserID, string Key)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("@par_UserID", UserID);
            parameters.Add("@par_Key", Key);

            String cmd_query = "Select Value from appData where UserID = @par_UserID and Key = @par_Key;";
            var data = this.usersDb.executeDataQuery(cmd_query, parameters);
            if (data.Rows.Count > 0)
            {
                return data.Rows[0].ItemArray[0].ToString();
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAppDataField(string Key)
        {
            return this.getAppDataField("ProfileMain",Key);
        }

        /// <summary>
        /// Removes every key stored under this UserID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void removeAppData(string UserID)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("@par_UserID", UserID);

            String cmd_query = "delete from appData where UserID = @par_UserID;";
            this.usersDb.executeCommand(cmd_query, parameters);
        }       

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void testData()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveAppData()
        {
            appConfObj.SaveAppData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadAppData()
        {
            appConfObj.ReadAppData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DropSettings(string filePath)
        {
            SettingsExportImport.DropData(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DropContacts(string filePath)
        {
            ContactsExportImport.DropData(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DropCallHistory(string filePath)
        {
            CallHistoryExportImport.DropData(filePath);
        }

        /// <summary>
        /// The settings are read back into appConfObj after the import, so in-memory settings match
        /// the imported file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImportSettings(string filePath)
        {
            SettingsExportImport.ImportData(filePath);
            this.ReadAppData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImportContacts(string filePath)
        {
            ContactsExportImport.ImportData(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImportCallHistory(string filePath)
        {
            CallHistoryExportImport.ImportData(filePath);
        }

        /// <summary>
        /// Replaces the onnet account template with a fresh one holding a single new credential.
        /// cred_count is bumped together with the Add so the count tracks the list. The previous
        /// template and credential objects are dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AllocateTempAccount()
        {
            this.m_AppUserAccount_Onnet = new PjsuaAccConfig();
            this.m_CredentialsOnnet = new PjsipCredInfo();
            this.m_AppUserAccount_Onnet.cred_info.Add(this.m_CredentialsOnnet);
            this.m_AppUserAccount_Onnet.cred_count++;
        }

        /// <summary>
        /// Same as AllocateTempAccount, for the offnet template and credential.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AllocateTempOffnetAccount()
        {
            this.m_AppUserAccount_Offnet = new PjsuaAccConfig();
            this.m_CredentialsOffnet = new PjsipCredInfo();
            this.m_AppUserAccount_Offnet.cred_info.Add(this.m_CredentialsOffnet);
            this.m_AppUserAccount_Offnet.cred_count++;
        }

        /// <summary>
        /// Stores the ID after trimming it with SafeTrim. The overloads below apply it to the onnet
        /// or offnet template by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserID(string newUserID, ref SipEngine.PjsuaAccConfig account)
        {
            account.UserID = Common.Utils.Converter.SafeTrim(newUserID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserID(string newUserID)
        {
            this.setUserID(newUserID, ref this.m_AppUserAccount_Onnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserIDOffnet(string newUserID)
        {
            this.setUserID(newUserID, ref this.m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getUserID(int acc_id = 0)
        {
            // acc_id indexes accountConfigs directly, so the slot must already exist.
            return this.accountConfigs[acc_id].UserID;
        }


        #endregion Other model-related

        #region Project methods

        /// <summary>
        /// Saves the status text with a UTC timestamp through appConfObj only. It is not sent to
        /// the engine here; PublishUserComment copies it over and publishes. acc_id is not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserComment(string newUserComment, int acc_id = 0)
        {
            appConfObj.UserStatusLine = newUserComment;
            appConfObj.UserStatusLineTime = DateTime.UtcNow;
            appConfObj.SaveUserStatusLine();
        }


        /// <summary>
        /// Copies the saved status text, its time and the ALC value from appConfObj into the
        /// engine's current status fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteUserCommentToPhone()
        {
            this.sipEngine.CurrentStatus = appConfObj.UserStatusLine;
            this.sipEngine.CurrentStatusTime = appConfObj.UserStatusLineTime;
            this.sipEngine.CurrentALC = appConfObj.UserALC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PublishUserComment(int acc_id = 0)
        {
            // The status must be copied into the engine before the publish, or the previous text is
            // sent.
            this.WriteUserCommentToPhone();
            this.sipEngine.sendPublish(0, acc_id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserOffline(int acc_id = 0)
        {
            // Unlike PublishUserComment, this does not copy the status line into the engine first.
            this.sipEngine.sendPublish(3, acc_id);
        }

        #endregion Project methods

    }

}
