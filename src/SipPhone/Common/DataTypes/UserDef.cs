using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using SipPhone.Common.Enumerations;

namespace SipPhone.Common.DataTypes
{
    /// <summary>
    /// One user profile as the users database keeps it: the SIP account, the application login and the servers
    /// (registrar, STUN, TURN, proxies and tunnels) it reaches them through.
    /// </summary>
    public class UserDef
    {
        public string UserID;
        public string UserName;
        public string DisplayName;
        public string Authorization;
        public string Password;
        public string AppUser;
        public string AppPassword;
        public bool AppPasswordRem;
        public string AppEmail;
        public string AppCode;
        public int Expires;
        public EnumTransportType UseTransport;
        public bool UseICE;
        public object Custom1;
        public object Custom2;
        public List<ServerDef> Server;
        public List<ServerDef> Stun;
        public List<ServerDef> Turn;
        public List<ServerDef> Proxy;
        public List<ServerDef> Tunnel;
        public List<ServerDef> TunnelSip;
    }

    /// <summary>
    /// A server address with its dial prefix and suffix, and the credentials a TURN server asks for.
    /// </summary>
    public class ServerDef
    {
        public string Prefix;
        public string Server;
        public string Port;
        public string Suffix;
        public string Realm;
        public string User;
        public string Password;
        public bool Enabled;

        public ServerDef(string server, string port, bool enabled)
            : this("", server, port, "", enabled)
        {
        }

        public ServerDef(string prefix, string server, string port, string suffix, bool enabled)
            : this(prefix, server, port, suffix, "", "", "", enabled)
        {
        }

        [JsonConstructor]
        public ServerDef(string prefix, string server, string port, string suffix, string realm, string user, string password, bool enabled)
        {
            Prefix = prefix;
            Server = server;
            Port = port;
            Suffix = suffix;
            Realm = realm;
            User = user;
            Password = password;
            Enabled = enabled;
        }
    }

    /// <summary>
    /// The answer to a network check: whether the check ran, whether a connection exists and on which interface.
    /// </summary>
    public class ConnectionCheckData
    {
        public bool Success;
        public bool HasConnection;
        public int Interface;
    }

    public static class VoicemailData
    {
        /// <summary>
        /// One voicemail message as the voicemail server reports it, with its start time and length read from the
        /// report's text (a length in seconds or as hh:mm:ss).
        /// </summary>
        public class MessageInfo
        {
            public DateTime MessageStart;
            public TimeSpan MessageDuration;

            public MessageInfo(string id, string caller_ani, string display_name, string message_type, string message_start, string duration)
            {
                if (!DateTime.TryParse(message_start, CultureInfo.InvariantCulture, DateTimeStyles.None, out MessageStart))
                {
                    MessageStart = DateTime.Now;
                }
                int seconds;
                if (int.TryParse(duration, out seconds))
                {
                    MessageDuration = TimeSpan.FromSeconds(seconds);
                }
                else if (!TimeSpan.TryParse(duration, CultureInfo.InvariantCulture, out MessageDuration))
                {
                    MessageDuration = TimeSpan.Zero;
                }
            }
        }
    }
}
