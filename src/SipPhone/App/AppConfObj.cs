/*
 * Every setting lives in one dictionary as invariant-culture text, and typed properties and
 * getters parse it back on each read. The key set comes only from MakeDefault: ReadAppData and
 * SaveAppData walk the keys already present, and Import drops any key not among them, so
 * MakeDefault must run first. Codec priorities share the same dictionary under prefixed keys.
 * Store picks the database from the key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using SipPhone.App.DataTypes;
using SipPhone.App.Enums;

namespace SipPhone.App
{
    /// <summary>
    /// The program's settings. Each is kept as text under its key: the login settings (AutoLogin, RememberPassword)
    /// in the appData table of the users database, where they are found before any user's data is open, the others
    /// in the user's own database (SQLite3UserAppData). MakeDefault gives every key its default, ReadAppData takes the
    /// stored values over them; a Set method stores its value at once, and the properties are stored by their Save
    /// method. The user's settings are stored once the user's database is open.
    /// </summary>
    public class AppConfObj
    {
        /// <summary>
        /// A codec's key is its prefix plus its name, e.g. "AudioCodec:opus". Codecs finds codecs
        /// by prefix alone, so no other setting's key may start with these prefixes.
        /// </summary>
        private const string AudioCodecKey = "AudioCodec:";
        private const string VideoCodecKey = "VideoCodec:";
        private const string RedCodec = "red";
        private const string H263PCodec = "H263-1998";
        /// <summary>
        /// These two keys go to the users database through AppCenter; every other key goes to the
        /// user's own database.
        /// </summary>
        private static readonly string[] LoginKeys = { "AutoLogin", "RememberPassword" };

        private readonly AppCenter appCenter;
        /// <summary>
        /// Keyed by setting name; the values are the text written by Set.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppConfObj(AppCenter appCenter)
        {
            this.appCenter = appCenter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MakeDefault(bool isTMeeting)
        {
            // Clearing drops any value read or imported earlier. The Set calls below change memory
            // only and store nothing.
            values.Clear();
            Set("ChatRtMode", (int)ChatRealTimeModeE.rtcSIP);
            Set("AutoLogin", "");
            Set("RememberPassword", false);
            Set("UserStatusLine", "");
            Set("UserStatusLineTime", DateTime.MinValue.Ticks);
            // UserALC defaults to 1900-01-01 UTC, kept as its tick count.
            Set("UserALC", new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks);
            Set("LastCallAddress", "");
            Set("HistoryMissedCall", false);
            Set("WebcamID", -1);
            Set("VideoFPS", 30);
            Set("MicLevel", 1f);
            // Higher numbers come first in GetAudioCodecs and GetVideoCodecs; 0 marks a codec as
            // not used.
            Set(AudioCodecKey + "opus", 128);
            Set(AudioCodecKey + "PCMU", 64);
            Set(AudioCodecKey + "PCMA", 32);
            Set(AudioCodecKey + "G729", 16);
            Set(AudioCodecKey + RedCodec, 0);
            Set(VideoCodecKey + "H264", 128);
            Set(VideoCodecKey + "VP8", 64);
            // red and H263-1998 start at 0, and the two calls below raise them to 255 in meeting
            // mode. Unlike Set, those calls store at once, so the two keys are written whenever
            // the user's database is already open.
            Set(VideoCodecKey + H263PCodec, 0);
            // A meeting answers with text redundancy and H.263+ video first.
            ChangeRedCodecPriority(isTMeeting);
            ChangeH263PCodecPriority(isTMeeting);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadAppData()
        {
            // Iterates over a copy because the loop assigns into values. A stored empty or missing
            // value leaves the default in place.
            foreach (string key in values.Keys.ToList())
            {
                // Reading a user key dereferences userAppDataDb, so the user's database must be
                // open before this runs.
                string stored = IsLoginKey(key) ? appCenter.getAppDataField(key) : appCenter.userAppDataDb.getAppDataField(key);
                if (!string.IsNullOrEmpty(stored))
                {
                    values[key] = stored;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveAppData()
        {
            foreach (string key in values.Keys.ToList())
            {
                Store(key);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveAppDataLogin()
        {
            // Only AutoLogin and RememberPassword, which can be written before any user's database
            // is open.
            foreach (string key in LoginKeys)
            {
                Store(key);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveUserStatusLine()
        {
            // The status line and its time are always stored together.
            Store("UserStatusLine");
            Store("UserStatusLineTime");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveUserALC()
        {
            Store("UserALC");
        }

        /// <summary>
        /// Every setting as it is kept, for the settings export.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> Export()
        {
            // Returns a copy, so callers cannot change the live settings through it.
            return new Dictionary<string, string>(values);
        }

        /// <summary>
        /// Takes and stores the known settings among those given; other keys are left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Import(Dictionary<string, string> settings)
        {
            foreach (KeyValuePair<string, string> setting in settings)
            {
                // Values are taken as text, unchecked; they are parsed only when a getter reads
                // them.
                if (values.ContainsKey(setting.Key))
                {
                    values[setting.Key] = setting.Value;
                    Store(setting.Key);
                }
            }
        }

        /// <summary>
        /// The property setters change memory only; the matching Save method stores them.
        /// </summary>
        public ChatRealTimeModeE ChatRtMode
        {
            get { return (ChatRealTimeModeE)GetInt("ChatRtMode"); }
            set { Set("ChatRtMode", (int)value); }
        }

        public string AutoLogin
        {
            // A null assignment is kept as "".
            get { return values["AutoLogin"]; }
            set { Set("AutoLogin", value ?? ""); }
        }

        public bool RememberPassword
        {
            // Convert.ToString writes a bool as "True" or "False", which bool.Parse reads back.
            get { return bool.Parse(values["RememberPassword"]); }
            set { Set("RememberPassword", value); }
        }

        public string UserStatusLine
        {
            get { return values["UserStatusLine"]; }
            set { Set("UserStatusLine", value ?? ""); }
        }

        public DateTime UserStatusLineTime
        {
            get { return GetTime("UserStatusLineTime"); }
            set { Set("UserStatusLineTime", value.Ticks); }
        }

        public DateTime UserALC
        {
            get { return GetTime("UserALC"); }
            set { Set("UserALC", value.Ticks); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLastCallAddress(string address)
        {
            SetStored("LastCallAddress", address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHistoryMissedCall(bool missed)
        {
            SetStored("HistoryMissedCall", missed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetWebcamID(int webcamID)
        {
            SetStored("WebcamID", webcamID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVideoFPS(int fps)
        {
            SetStored("VideoFPS", fps);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetMicLevel()
        {
            // Invariant culture, so the decimal point does not depend on the locale; the default
            // 1f is kept as "1".
            return float.Parse(values["MicLevel"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Puts the redundant text codec (red) first, or out of use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeRedCodecPriority(bool first)
        {
            // 255 puts red above every default audio codec (the highest, opus, is 128); 0 takes it
            // out of use.
            SetAudioCodecPriority(RedCodec, first ? 255 : 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeH263PCodecPriority(bool first)
        {
            SetVidCodecPriority(H263PCodec, first ? 255 : 0);
        }

        /// <summary>
        /// The audio codecs with their priorities (0 = not used), highest first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IntStrData> GetAudioCodecs()
        {
            return Codecs(AudioCodecKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IntStrData> GetVideoCodecs()
        {
            return Codecs(VideoCodecKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAudioCodecPriority(string codec, int priority)
        {
            SetStored(AudioCodecKey + codec, priority);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVidCodecPriority(string codec, int priority)
        {
            SetStored(VideoCodecKey + codec, priority);
        }

        private List<IntStrData> Codecs(string prefix)
        {
            // Strips the prefix and sorts by priority. With the defaults, audio gives opus 128,
            // PCMU 64, PCMA 32, G729 16, red 0; in meeting mode red at 255 comes first.
            return values.Where(v => v.Key.StartsWith(prefix))
                .Select(v => new IntStrData { Int = int.Parse(v.Value), Name = v.Key.Substring(prefix.Length) })
                .OrderByDescending(c => c.Int).ToList();
        }

        private static bool IsLoginKey(string key)
        {
            return Array.IndexOf(LoginKeys, key) >= 0;
        }

        private void Set(string key, object value)
        {
            // Invariant culture gives stable text: a float as "1", a tick count as plain digits.
            values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void SetStored(string key, object value)
        {
            // Used by the Set methods, which change memory and store at once.
            Set(key, value);
            Store(key);
        }

        /// <summary>
        /// Stores the setting; one of the user's is kept only in memory until the user's database is open.
        /// </summary>
        private void Store(string key)
        {
            // Login keys go to AppCenter's own app data. A user key is skipped while userAppDataDb
            // is null and stays in memory until a later SaveAppData writes it.
            if (IsLoginKey(key))
            {
                appCenter.UpdateAppDataField(key, values[key]);
            }
            else if (appCenter.userAppDataDb != null)
            {
                appCenter.userAppDataDb.UpdateAppDataField(key, values[key]);
            }
        }

        private int GetInt(string key)
        {
            return int.Parse(values[key], CultureInfo.InvariantCulture);
        }

        private DateTime GetTime(string key)
        {
            // The stored ticks are read back as UTC, whatever kind the DateTime had when it was
            // set, because only its Ticks were kept.
            return new DateTime(long.Parse(values[key], CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }
    }
}
