/*
 * Holds the application's copy of one SIP account's state, plus the data passed around when video
 * for a call is disconnected. AppAccInfo is filled from an engine account record by
 * copyPjsuaAccInfo, which also splits the account URI into name, domain and display parts. It can
 * be cloned field by field with CopyTo. Callers read it back through IAppAccInfo, whose properties
 * are implemented explicitly and so are visible only through an interface reference. The class
 * also doubles as a case-insensitive string comparer.
 */
using System;
using System.Collections.Generic;
using SipPhone.App.Enums;
using SipPhone.Common;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;


 namespace SipPhone.App.DataTypes
{

    /// <summary>
    /// Data fields are public and writable directly; the IAppAccInfo view on top of them is
    /// read-only.
    /// </summary>
    public class AppAccInfo : IAppAccInfo, IEqualityComparer<string>
    {
        protected int id;
        protected bool is_default;
        public string acc_uri;
        public bool has_registration;
        public int expires;
        /// <summary>
        /// Stays unauthorized until a copy overwrites it, so a freshly constructed account never
        /// reports success.
        /// </summary>
        public pjsip_status_code status = Enums.pjsip_status_code.PJSIP_SC_UNAUTHORIZED;
        public int reg_last_err;
        public string status_text;
        public bool online_status;
        public string online_status_text;
        /// <summary>
        /// Neither copy method touches this flag, so it keeps whatever value was set on the target
        /// object.
        /// </summary>
        public bool loginChanged;
        public string name;
        public string domain;
        public string longName;
        public string dispName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppAccInfo() { }

        /// <summary>
        /// newAAI must already reference an object: the method only mutates its fields and never
        /// assigns a new instance, even though it is passed by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void copyPjsuaAccInfo(SipEngine.PjsuaAccInfo oldPAI, ref SipPhone.App.DataTypes.AppAccInfo newAAI)
        {
            newAAI.id = oldPAI.id;
            newAAI.is_default = oldPAI.is_default;
            newAAI.acc_uri = oldPAI.acc_uri;
            newAAI.has_registration = oldPAI.has_registration;
            newAAI.expires = oldPAI.expires;
            // The engine's status code goes through the translator rather than being copied
            // directly, because the two fields have different enum types.
            newAAI.status = SipPhone.App.Enums.pjsip_status_code_translator.translate(oldPAI.status);
            newAAI.reg_last_err = oldPAI.reg_last_err;
            newAAI.status_text = oldPAI.status_text;
            newAAI.online_status = oldPAI.online_status;
            newAAI.online_status_text = oldPAI.online_status_text;

            // Runs after acc_uri has been copied, so the four derived name fields always come from
            // the same URI that was just stored.
            AccUri aur = new AccUri(newAAI.acc_uri);
            newAAI.name = aur.name;
            newAAI.domain = aur.domain;
            newAAI.longName = aur.longName;
            newAAI.dispName = aur.dispName;
        }

        /// <summary>
        /// Copies the derived name fields as they are instead of re-parsing acc_uri, so the target
        /// matches this object exactly, except for loginChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(ref AppAccInfo newAAI)
        {
            newAAI.id = id;
            newAAI.is_default = is_default;
            newAAI.acc_uri = acc_uri;
            newAAI.has_registration = has_registration;
            newAAI.expires = expires;
            newAAI.status = status;
            newAAI.reg_last_err = reg_last_err;
            newAAI.status_text = status_text;
            newAAI.online_status = online_status;
            newAAI.online_status_text = online_status_text;
            
            newAAI.name = name;
            newAAI.domain = domain;
            newAAI.longName = longName;
            newAAI.dispName = dispName;

        }
        /// <summary>
        /// both args case insensitive
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(string x, string y)
        {
            // Returns false if either argument is null, including when both are null; otherwise it
            // compares upper-invariant forms, so "Sip" equals "SIP".
            if (x != null && y != null && x.ToUpperInvariant() == y.ToUpperInvariant())
                return true;
            else
                return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(string obj)
        {
            // Hashes the upper-invariant form to stay consistent with Equals; a null argument
            // throws NullReferenceException.
            return obj.ToUpperInvariant().GetHashCode();
        }

        #region IAppAccInfo Members

        /// <summary>
        /// Each property below returns the matching field directly, with no conversion.
        /// </summary>
        int IAppAccInfo.Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.id; }
        }

        bool IAppAccInfo.IsDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.is_default; }
        }

        string IAppAccInfo.AccUri
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.acc_uri; }
        }

        bool IAppAccInfo.HasRegistration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.has_registration; }
        }

        int IAppAccInfo.Expires
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.expires; }
        }

        pjsip_status_code IAppAccInfo.Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.status; }
        }

        int IAppAccInfo.RegLastErr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.reg_last_err; }
        }

        string IAppAccInfo.StatusText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.status_text; }
        }

        bool IAppAccInfo.OnlineStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.online_status; }
        }

        string IAppAccInfo.OnlineStatusText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.online_status_text; }
        }

        bool IAppAccInfo.LoginChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.loginChanged; }
        }

        string IAppAccInfo.Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.name; }
        }

        string IAppAccInfo.Domain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.domain; }
        }

        string IAppAccInfo.LongName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.longName; }
        }

        string IAppAccInfo.DispName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.dispName; }
        }

        #endregion
    }

    /// <summary>
    /// Pairs a call id with a list of native handles for that call's video.
    /// </summary>
    public class DisconnectVideoData
    {
        public string call_id;
        public List<IntPtr> vidList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisconnectVideoData() { }
    }

}
