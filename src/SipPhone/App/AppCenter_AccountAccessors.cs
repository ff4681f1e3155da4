using System;
using System.Runtime.CompilerServices;
using log4net;
using System.Drawing;
using SipPhone.Common.Utils;
using SipPhone.Common.Enumerations;

using SipEngine;
using SipPhone.App;

namespace SipPhone.App
{
    public partial class AppCenter : IDisposable
    {

        #region WLAN Access Data
        /// <summary>
        ///To Set Avatar
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUserAvatarPath(string newAvatarPath)
        {
            // Avatar handling is passed straight to m_AppStorage and is not tied to either
            // account, so on-net and off-net share one avatar.
            m_AppStorage.SetAvatarPath(newAvatarPath);
        }
        /// <summary>
        /// To Get Avatar
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getUserAvatarPath()
        {
            return m_AppStorage.GetAvatarPath();
        }
        /// <summary>
        /// To Get User Avatar
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap getUserAvatar()
        {
            return m_AppStorage.GetAvatar();
        }
        /// <summary>
        /// To Get UserThumb
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap getUserThumb()
        {
            return m_AppStorage.GetThumb();
        }

        /// <summary>
        /// Save username to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppUser(string newUsername, ref PjsuaAccConfig account)
        {
            // The overloads taking a ref account let one body serve both profiles; the public
            // wrappers below pass m_AppUserAccount_Onnet or m_AppUserAccount_Offnet.
            account.AppUser = newUsername;
        }
        /// <summary>
        /// Save username to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppUser(string newUsername)
        {
            // Without a suffix the on-net account is always the one changed; the Offnet variant
            // changes the off-net account.
            setAppUser(newUsername, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save username to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppUserOffnet(string newUsername)
        {
            setAppUser(newUsername, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Get WLAN access "user" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAppUser(int acc_id = 0)
        {
            // Getters read from accountConfigs by index, while the setters in this region write to
            // the on-net and off-net account fields. A value set here is only seen through a
            // getter if the account slot refers to that same account.
            return accountConfigs[acc_id].AppUser;
        }
        /// <summary>
        /// Save app password to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPassword(string newPassword, ref PjsuaAccConfig account)
        {
            account.AppPassword = newPassword;
        }
        /// <summary>
        /// Save app password to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPassword(string newPassword)
        {
            setAppPassword(newPassword, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save app password to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPasswordOffnet(string newPassword)
        {
            setAppPassword(newPassword, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Get WLAN access "password" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAppPassword(int acc_id = 0)
        {
            return accountConfigs[acc_id].AppPassword;
        }
        /// <summary>
        /// Save app instance to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppInstance(string app_instance, ref PjsuaAccConfig account)
        {
            account.app_instance = app_instance;
        }
        /// <summary>
        /// Save app instance to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppInstance(string app_instance)
        {
            setAppInstance(app_instance, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save app instance to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppInstanceOffnet(string app_instance)
        {
            setAppInstance(app_instance, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Sets do Registration parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDoRegistration(bool newRegistartion, ref PjsuaAccConfig account)
        {
            account.doRegistation = newRegistartion;
        }
        /// <summary>
        /// Sets do Registration parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDoRegistration(bool newRegistartion)
        {
            setDoRegistration(newRegistartion, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Sets do Registration parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDoRegistrationOffnet(bool newRegistartion)
        {
            setDoRegistration(newRegistartion, ref m_AppUserAccount_Offnet);
        }
        /// <summary>
        /// Gets do Registration parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getDoRegistration(int acc_id = 0)
        {
            return accountConfigs[acc_id].doRegistation;
        }
        /// <summary>
        /// Save app Password Remain to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPasswordRem(bool newPasswordRem, ref PjsuaAccConfig account)
        {
            account.AppPasswordRem = newPasswordRem;
        }
        /// <summary>
        /// Save app Password Remain to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPasswordRem(bool newPasswordRem)
        {
            setAppPasswordRem(newPasswordRem, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save app Password Remain to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppPasswordRemOffnet(bool newPasswordRem)
        {
            setAppPasswordRem(newPasswordRem, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Get app Password Remain get.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getAppPasswordRem(int acc_id = 0)
        {
            return accountConfigs[acc_id].AppPasswordRem;
        }

        /// <summary>
        /// Save app Email to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppEmail(string newEmail, ref PjsuaAccConfig account)
        {
            account.AppEmail = newEmail;
        }
        /// <summary>
        /// Save app Email to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppEmail(string newEmail)
        {
            setAppEmail(newEmail, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save app Email to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppEmailOffnet(string newEmail)
        {
            setAppEmail(newEmail, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Get app Email.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAppEmail(int acc_id = 0)
        {
            return accountConfigs[acc_id].AppEmail;
        }
        /// <summary>
        /// Save app Code to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppCode(string newCode, ref PjsuaAccConfig account)
        {
            account.AppRegCode = newCode;
        }
        /// <summary>
        /// Save app Code to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppCode(string newCode)
        {
            setAppCode(newCode, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save app Code to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAppCodeOffnet(string newCode)
        {
            setAppCode(newCode, ref m_AppUserAccount_Offnet);
        }

        #endregion //WLAN Access Data

        #region SIP CONFIG Functions

        /// <summary>
        /// Save WLAN access "username" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUsername(string newUsername, ref PjsuaAccConfig account, ref PjsipCredInfo credentials)
        {
            // The trimmed name is written both to the account and to the credentials, so the two
            // always hold the same string after this call. Setting one of them directly elsewhere
            // can make them disagree.
            newUsername = Converter.SafeTrim(newUsername);
            account.userName = newUsername;
            credentials.username = newUsername;
        }
        /// <summary>
        /// Save WLAN access "username" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUsername(string newUsername)
        {
            setUsername(newUsername, ref m_AppUserAccount_Onnet, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access "username" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setUsernameOffnet(string newUsername)
        {
            setUsername(newUsername, ref m_AppUserAccount_Offnet, ref m_CredentialsOffnet);
        }

        /// <summary>
        /// Get WLAN access "username" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getUsername(int acc_id = 0)
        {
            // The account slot may be empty, so this falls back to the on-net account and then to an
            // empty string rather than returning null. The index itself is not range checked, and
            // an out-of-range acc_id fails in the slot access.
            if(accountConfigs[acc_id] != null)
                return accountConfigs[acc_id].userName;
            if (m_AppUserAccount_Onnet != null)
                return m_AppUserAccount_Onnet.userName;
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getUsernameOnnet()
        {
            return m_AppUserAccount_Onnet.userName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getUsernameOffnet()
        {
            return m_AppUserAccount_Offnet.userName;
        }


        /// <summary>
        /// Save WLAN access "realm" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRealm(string newRealm, ref PjsipCredInfo credentials)
        {
            // Realm, scheme, data type, data and custom values are written to the credential
            // objects, not to the account objects that the getters read.
            credentials.realm = newRealm;
        }
        /// <summary>
        /// Save WLAN access "realm" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRealm(string newRealm)
        {
            setRealm(newRealm, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access "realm" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRealmOffnet(string newRealm)
        {
            setRealm(newRealm, ref m_CredentialsOffnet);
        }
        /// <summary>
        /// Save credentials "scheme" to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setScheme(string newSheme, ref PjsipCredInfo credentials)
        {
            credentials.scheme = newSheme;
        }
        /// <summary>
        /// Save credentials "scheme" to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setScheme(string newSheme)
        {
            setScheme(newSheme, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save credentials "scheme" to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setSchemeOffnet(string newSheme)
        {
            setScheme(newSheme, ref m_CredentialsOffnet);
        }
        /// <summary>
        /// Save WLAN access "dataType" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDataType(int newDataType, ref PjsipCredInfo credentials)
        {
            credentials.data_type = newDataType;
        }
        /// <summary>
        /// Save WLAN access "dataType" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDataType(int newDataType)
        {
            setDataType(newDataType, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access "dataType" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDataTypeOffnet(int newDataType)
        {
            setDataType(newDataType, ref m_CredentialsOffnet);
        }

        /// <summary>
        /// Get WLAN access "data" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getData(int acc_id = 0)
        {
            // Same fallback order as getUsername. Only the first credential entry is read, so
            // cred_info must hold at least one entry on whichever account is used.
            if (accountConfigs[acc_id] != null)
                return accountConfigs[acc_id].cred_info[0].data;
            if (m_AppUserAccount_Onnet != null)
                return m_AppUserAccount_Onnet.cred_info[0].data;
            return "";
        }
        /// <summary>
        /// Save WLAN access "data" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setData(string newData, ref PjsipCredInfo credentials)
        {
            // Stored as given, with no trimming, so any leading or trailing characters are kept in
            // the secret.
            credentials.data = newData;
        }
        /// <summary>
        /// Save WLAN access "data" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setData(string newData)
        {
            setData(newData, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access "data" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDataOffnet(string newData)
        {
            setData(newData, ref m_CredentialsOffnet);
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before storing, as for the user name, so a pasted "
        /// sip.example " is kept without its spaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomain(string newDomain, ref PjsuaAccConfig account)
        {
            account.domain = Converter.SafeTrim(newDomain);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomain(string newDomain)
        {
            setDomain(newDomain, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainOffnet(string newDomain)
        {
            setDomain(newDomain, ref m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getDomain(int acc_id = 0)
        {
            return accountConfigs[acc_id].domain;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainEnabled(bool newDomainEnabled, ref PjsuaAccConfig account)
        {
            account.domainEnabled = newDomainEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainEnabled(bool newDomainEnabled)
        {
            setDomainEnabled(newDomainEnabled, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainEnabledOffnet(bool newDomainEnabled)
        {
            setDomainEnabled(newDomainEnabled, ref m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainPort(string newDomainPort, ref PjsuaAccConfig account)
        {
            newDomainPort = Converter.SafeTrim(newDomainPort);
            // Starts below zero so that a null, empty, blank or unparsable value falls through to
            // the default port instead of being stored.
            Int32 tempInt = -1;
            if (newDomainPort != null)
            {
                if (newDomainPort.Length > 0)
                {
                    try
                    {
                        // Any conversion failure, such as letters or a value too large for Int32,
                        // is swallowed here and leaves tempInt at -1. For example "5080" gives
                        // 5080, while "abc" or "99999999999" end up as the default.
                        tempInt = Convert.ToInt32(newDomainPort);
                    }
                    catch
                    {
                    }
                }
            }
            // Zero counts as a valid port and is stored as given; only negative results or failed
            // parses fall back to the default. A typed "-5" parses to -5 and is replaced as well.
            if (tempInt >= 0)
            {
                account.domainPort = tempInt;
            }
            else
            {
                // 5060 is the standard SIP port, so the account keeps a usable port whenever the
                // input is missing or not a non-negative number.
                account.domainPort = 5060;//Set default value
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainPort(string newDomainPort)
        {
            setDomainPort(newDomainPort, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDomainPortOffnet(string newDomainPort)
        {
            setDomainPort(newDomainPort, ref m_AppUserAccount_Offnet);
        }
       
        /// <summary>
        /// Save WLAN access "authorization" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAuthorization(string newAuthorization, ref PjsipCredInfo credentials)
        {
            // The authorization value is trimmed before storing, while realm, scheme and data are
            // stored exactly as given.
            credentials.authorization = Converter.SafeTrim(newAuthorization);
        }
       

        /// <summary>
        /// Save WLAN access "authorization" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAuthorization(string newAuthorization)
        {
            setAuthorization(newAuthorization, ref m_CredentialsOnnet);
        }

        /// <summary>
        /// Save WLAN access "authorization" to connect to server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setAuthorizationOffnet(string newAuthorization)
        {
            setAuthorization(newAuthorization, ref m_CredentialsOffnet);
        }
        /// <summary>
        /// Save WLAN access custom1 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom1(object newValue, ref PjsipCredInfo credentials)
        {
            // Any object is accepted and stored without checks.
            credentials.custom1 = newValue;
        }
        /// <summary>
        /// Save WLAN access custom1 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom1(object newValue)
        {
            setCustom1(newValue, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access custom1 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom1Offnet(object newValue)
        {
            setCustom1(newValue, ref m_CredentialsOffnet);
        }

        /// <summary>
        /// Save WLAN access custom2 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom2(object newValue, ref PjsipCredInfo credentials)
        {
            credentials.custom2 = newValue;
        }
        /// <summary>
        /// Save WLAN access custom2 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom2(object newValue)
        {
            setCustom2(newValue, ref m_CredentialsOnnet);
        }
        /// <summary>
        /// Save WLAN access custom2 to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setCustom2Offnet(object newValue)
        {
            setCustom2(newValue, ref m_CredentialsOffnet);
        }
        /// <summary>
        /// Save account expires to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setExpires(int newValue, ref PjsuaAccConfig account)
        {
            // Stored as given; no range check is made, so zero or negative values pass through
            // unchanged.
            account.expires = newValue;
        }
        /// <summary>
        /// Save account expires to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setExpires(int newValue)
        {
            setExpires(newValue, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save account expires to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setExpiresOffnet(int newValue)
        {
            setExpires(newValue, ref m_AppUserAccount_Offnet);
        }
        /// <summary>
        /// Save account rfc5626_instance_id to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRfc5626InstanceId(string newInstanceId, ref PjsuaAccConfig account)
        {
            account.rfc5626_instance_id = newInstanceId;
        }
        /// <summary>
        /// Save account rfc5626_instance_id to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRfc5626InstanceId(string newInstanceId)
        {
            setRfc5626InstanceId(newInstanceId, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save account rfc5626_instance_id to configuration file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRfc5626InstanceIdOffnet(string newInstanceId)
        {
            setRfc5626InstanceId(newInstanceId, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Get account rfc5626_instance_id
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string  getRfc5626InstanceId(int acc_id = 0)
        {
            // Unlike getUsername, there is no null check on the account slot itself; an empty slot
            // fails here instead of falling back to the on-net account. A null instance id is
            // returned as an empty string.
            if(accountConfigs[acc_id].rfc5626_instance_id != null)
                return accountConfigs[acc_id].rfc5626_instance_id;
            return "";
        }
     
        /// <summary>
        /// Save configuration "display name" for account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDisplayName(string newDisplayName, ref PjsuaAccConfig account)
        {
            account.displayName = newDisplayName;
        }
        /// <summary>
        /// Save configuration "display name" for account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDisplayName(string newDisplayName)
        {
            setDisplayName(newDisplayName, ref m_AppUserAccount_Onnet);
        }
        /// <summary>
        /// Save configuration "display name" for account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDisplayNameOffnet(string newDisplayName)
        {
            setDisplayName(newDisplayName, ref m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getDisplayName(int acc_id = 0)
        {
            // A null display name becomes an empty string, but the account slot must already be
            // filled for this to work.
            if (accountConfigs[acc_id].displayName != null )
                return accountConfigs[acc_id].displayName;
            return "";
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearDest(int acc_id = 0)
        {
            // With an empty account slot this clears the on-net account regardless of acc_id, so
            // clearDest(1) on an empty slot wipes the on-net destinations.
            if (accountConfigs[acc_id] != null)
            {
                accountConfigs[acc_id].ClearDest();
            }
            else
            {
                if (m_AppUserAccount_Onnet != null)
                {
                    m_AppUserAccount_Onnet.ClearDest();
                }
            }
        }

        /// <summary>
        /// Each call appends one more server definition; clearDest must run first when the list is
        /// to be replaced instead of extended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDest(string newServer, string newPort, ref PjsuaAccConfig account)
        {
            account.AddDest(new PjsuaServerDef(newServer, newPort));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDest(string newServer, string newPort)
        {
            addDest(newServer, newPort, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDestOffnet(string newServer, string newPort)
        {
            addDest(newServer, newPort, ref m_AppUserAccount_Offnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDest(string newPrefix, string newServer, string newPort, string newSuffix, ref PjsuaAccConfig account)
        {
            account.AddDest(new PjsuaServerDef(newPrefix, newServer, newPort, newSuffix));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDest(string newPrefix, string newServer, string newPort, string newSuffix)
        {
            addDest(newPrefix, newServer, newPort, newSuffix, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addDestOffnet(string newPrefix, string newServer, string newPort, string newSuffix)
        {
            addDest(newPrefix, newServer, newPort, newSuffix, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// Unlike clearDest, the overloads below call ClearProxy on the on-net or off-net field
        /// directly, with no null check and no slot lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearProxy(ref PjsuaAccConfig account)
        {
            account.ClearProxy();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearProxy()
        {
             m_AppUserAccount_Onnet.ClearProxy();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearProxyOffnet()
        {
             m_AppUserAccount_Offnet.ClearProxy();
        }
        /// <summary>
        /// The overloads that take an account are private, so outside callers can only add proxies
        /// to the on-net or off-net account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addProxy(string newServer, string newPort, ref PjsuaAccConfig account)
        {
            account.AddProxy(new PjsuaServerDef(newServer, newPort));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProxy(string newServer, string newPort)
        {
            addProxy(newServer, newPort, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProxyOffnet(string newServer, string newPort)
        {
            addProxy(newServer, newPort, ref m_AppUserAccount_Offnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addProxy(string newPrefix, string newServer, string newPort, string newSuffix, ref PjsuaAccConfig account)
        {
            account.AddProxy(new PjsuaServerDef(newPrefix, newServer, newPort, newSuffix));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProxy(string newPrefix, string newServer, string newPort, string newSuffix)
        {
            addProxy(newPrefix, newServer, newPort, newSuffix, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProxyOffnet(string newPrefix, string newServer, string newPort, string newSuffix)
        {
            addProxy(newPrefix, newServer, newPort, newSuffix, ref m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addProxy(string newPrefix, string newServer, string newPort, string newSuffix, bool newEnabled, ref PjsuaAccConfig account)
        {
            PjsuaServerDef proxy = new PjsuaServerDef(newPrefix, newServer, newPort, newSuffix);
            proxy.enabled = newEnabled;
            account.AddProxy(proxy);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setSipTransport(EnumTransportType newTransport, ref PjsuaAccConfig account)
        {
            account.sip_transport = newTransport;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setSipTransport(EnumTransportType newTransport)
        {
            setSipTransport(newTransport, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setSipTransportOffnet(EnumTransportType newTransport)
        {
            setSipTransport(newTransport, ref m_AppUserAccount_Offnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setICE(bool newUseIce, ref PjsuaAccConfig account)
        {
            account.use_ice = newUseIce;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setICE(bool newUseIce)
        {
            setICE(newUseIce, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setICEOffnet(bool newUseIce)
        {
            setICE(newUseIce, ref m_AppUserAccount_Offnet);
        }

        /// <summary>
        /// The STUN and TURN lists are fixed arrays, as the engine holds them; servers past their end are left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearSTUN(ref PjsuaAccConfig account)
        {
            Array.Clear(account.stun_srv, 0, account.stun_srv.Length);
            account.stun_srv_cnt = 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSTUN(string newServer, string newPort, bool newEnabled, ref PjsuaAccConfig account)
        {
            if (account.stun_srv_cnt < account.stun_srv.Length)
            {
                PjsuaServerDef stun = new PjsuaServerDef(newServer, newPort);
                stun.enabled = newEnabled;
                account.stun_srv[account.stun_srv_cnt++] = stun;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSTUN(string newServer, string newPort)
        {
            addSTUN(newServer, newPort, true, ref m_AppUserAccount_Onnet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clearTURN(ref PjsuaAccConfig account)
        {
            Array.Clear(account.turn_srv, 0, account.turn_srv.Length);
            account.turn_srv_cnt = 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addTURN(string newServer, string newPort, string newRealm, string newUser, string newPassword, ref PjsuaAccConfig account)
        {
            if (account.turn_srv_cnt < account.turn_srv.Length)
            {
                PjsuaServerDef turn = new PjsuaServerDef(newServer, newPort);
                turn.realm = newRealm;
                turn.user = newUser;
                turn.password = newPassword;
                account.turn_srv[account.turn_srv_cnt++] = turn;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addTURN(string newServer, string newPort, string newRealm, string newUser, string newPassword)
        {
            addTURN(newServer, newPort, newRealm, newUser, newPassword, ref m_AppUserAccount_Onnet);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addTURNOffnet(string newServer, string newPort, string newRealm, string newUser, string newPassword)
        {
            addTURN(newServer, newPort, newRealm, newUser, newPassword, ref m_AppUserAccount_Offnet);
        }

        #endregion // SIP CONFIG Functions
    }
}
