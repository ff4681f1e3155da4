// Stand-in for the SipEngine native SIP stack binding (not served by any registry): its data types, codes and
// callback delegates, with only the members the program uses. ClassPhone.cs holds the engine itself.
using System;
using System.Collections.Generic;
using SipPhone.Common.Enumerations;

namespace SipEngine
{
    public delegate void DRegStateDelegate(PjsuaAccInfo accInfo);
    public delegate void DCallStateDelegate(PjsuaCallInfo callInfo);
    public delegate void DConnectVideoDelegate(string call_id, IntPtr vidHandle, IntPtr prevHandle, List<IntPtr> vidList);
    public delegate void DStopVideoDelegate(string call_id, List<IntPtr> vidList);
    public delegate void DLocalCameraPreviewConfigChangedDelegate(IntPtr prevHandle);
    public delegate void DLocalCameraPreviewInActiveCallChangedDelegate(IntPtr prevHandle);
    public delegate bool DcallExistsDelegate(string call_id);
    public delegate void DonRxStateDelegate(string msgBuf);
    public delegate void DChatMessegeFinished(string messageId, int myToken, string resultText);
    public delegate void DNewChatMessage(string messageId, string fromWhomFull, string message, string to, string timeInfo);
    public delegate void DNewChatMessage2(string messageId, int call_id, string message, string to);
    public delegate void DNewVoicemail(string id, string caller_ani, string display_name, string message_type, string message_start, string duration);
    public delegate void DNewAccoountBalance(string line);
    public delegate void DNewContactEvent(string line);
    public delegate void DChatConfigChanged();
    public delegate void DAlertNotification();
    public delegate void DWavPlayEnded(int player_id);
    public delegate void DAviAnswerEnded(bool reinvite);
    public delegate void DCloseApplication();
    public delegate void DmwiDelegate(string line, string fromField);
    public delegate void DAlertDeviceListChangedDelegate(string msg);
    public delegate void DOnDTMFCallbackDelegate(int pSessionId, int pInbandDtmfByte);
    public delegate void DAppInstanceID(int app_instance_id);
    public delegate void DTypingState(string fromWhom, bool isTyping);

    [Flags]
    public enum EnumAppPredefConf
    {
        NONE = 0,
        JUST_ONE_AUTO_ANSWER = 1
    }

    public enum pjmedia_type
    {
        PJMEDIA_TYPE_NONE = 0,
        PJMEDIA_TYPE_AUDIO = 1,
        PJMEDIA_TYPE_VIDEO = 2
    }

    public enum pjmedia_dir
    {
        PJMEDIA_DIR_NONE = 0,
        PJMEDIA_DIR_ENCODING = 1,
        PJMEDIA_DIR_DECODING = 2,
        PJMEDIA_DIR_ENCODING_DECODING = 3
    }

    public enum pjsua_call_media_status
    {
        PJSUA_CALL_MEDIA_NONE = 0,
        PJSUA_CALL_MEDIA_ACTIVE = 1,
        PJSUA_CALL_MEDIA_LOCAL_HOLD = 2,
        PJSUA_CALL_MEDIA_REMOTE_HOLD = 3,
        PJSUA_CALL_MEDIA_ERROR = 4
    }

    /// <summary>
    /// The SIP status codes the engine reports, as RFC 3261 numbers them. A transaction timeout or transport
    /// failure is reported with the code of the response it stands for.
    /// </summary>
    public static class e_pjsip_status_code
    {
        public static int PJSIP_SC_TRYING() { return 100; }
        public static int PJSIP_SC_RINGING() { return 180; }
        public static int PJSIP_SC_CALL_BEING_FORWARDED() { return 181; }
        public static int PJSIP_SC_QUEUED() { return 182; }
        public static int PJSIP_SC_PROGRESS() { return 183; }
        public static int PJSIP_SC_OK() { return 200; }
        public static int PJSIP_SC_MULTIPLE_CHOICES() { return 300; }
        public static int PJSIP_SC_MOVED_PERMANENTLY() { return 301; }
        public static int PJSIP_SC_MOVED_TEMPORARILY() { return 302; }
        public static int PJSIP_SC_USE_PROXY() { return 305; }
        public static int PJSIP_SC_ALTERNATIVE_SERVICE() { return 380; }
        public static int PJSIP_SC_BAD_REQUEST() { return 400; }
        public static int PJSIP_SC_UNAUTHORIZED() { return 401; }
        public static int PJSIP_SC_PAYMENT_REQUIRED() { return 402; }
        public static int PJSIP_SC_FORBIDDEN() { return 403; }
        public static int PJSIP_SC_NOT_FOUND() { return 404; }
        public static int PJSIP_SC_METHOD_NOT_ALLOWED() { return 405; }
        public static int PJSIP_SC_NOT_ACCEPTABLE() { return 406; }
        public static int PJSIP_SC_PROXY_AUTHENTICATION_REQUIRED() { return 407; }
        public static int PJSIP_SC_REQUEST_TIMEOUT() { return 408; }
        public static int PJSIP_SC_GONE() { return 410; }
        public static int PJSIP_SC_REQUEST_ENTITY_TOO_LARGE() { return 413; }
        public static int PJSIP_SC_REQUEST_URI_TOO_LONG() { return 414; }
        public static int PJSIP_SC_UNSUPPORTED_MEDIA_TYPE() { return 415; }
        public static int PJSIP_SC_UNSUPPORTED_URI_SCHEME() { return 416; }
        public static int PJSIP_SC_BAD_EXTENSION() { return 420; }
        public static int PJSIP_SC_EXTENSION_REQUIRED() { return 421; }
        public static int PJSIP_SC_SESSION_TIMER_TOO_SMALL() { return 422; }
        public static int PJSIP_SC_INTERVAL_TOO_BRIEF() { return 423; }
        public static int PJSIP_SC_TEMPORARILY_UNAVAILABLE() { return 480; }
        public static int PJSIP_SC_CALL_TSX_DOES_NOT_EXIST() { return 481; }
        public static int PJSIP_SC_LOOP_DETECTED() { return 482; }
        public static int PJSIP_SC_TOO_MANY_HOPS() { return 483; }
        public static int PJSIP_SC_ADDRESS_INCOMPLETE() { return 484; }
        public static int PJSIP_AC_AMBIGUOUS() { return 485; }
        public static int PJSIP_SC_BUSY_HERE() { return 486; }
        public static int PJSIP_SC_REQUEST_TERMINATED() { return 487; }
        public static int PJSIP_SC_NOT_ACCEPTABLE_HERE() { return 488; }
        public static int PJSIP_SC_BAD_EVENT() { return 489; }
        public static int PJSIP_SC_REQUEST_UPDATED() { return 490; }
        public static int PJSIP_SC_REQUEST_PENDING() { return 491; }
        public static int PJSIP_SC_UNDECIPHERABLE() { return 493; }
        public static int PJSIP_SC_INTERNAL_SERVER_ERROR() { return 500; }
        public static int PJSIP_SC_NOT_IMPLEMENTED() { return 501; }
        public static int PJSIP_SC_BAD_GATEWAY() { return 502; }
        public static int PJSIP_SC_SERVICE_UNAVAILABLE() { return 503; }
        public static int PJSIP_SC_SERVER_TIMEOUT() { return 504; }
        public static int PJSIP_SC_VERSION_NOT_SUPPORTED() { return 505; }
        public static int PJSIP_SC_MESSAGE_TOO_LARGE() { return 513; }
        public static int PJSIP_SC_PRECONDITION_FAILURE() { return 580; }
        public static int PJSIP_SC_BUSY_EVERYWHERE() { return 600; }
        public static int PJSIP_SC_DECLINE() { return 603; }
        public static int PJSIP_SC_DOES_NOT_EXIST_ANYWHERE() { return 604; }
        public static int PJSIP_SC_NOT_ACCEPTABLE_ANYWHERE() { return 606; }
        public static int PJSIP_SC_TSX_TIMEOUT() { return PJSIP_SC_REQUEST_TIMEOUT(); }
        public static int PJSIP_SC_TSX_TRANSPORT_ERROR() { return PJSIP_SC_SERVICE_UNAVAILABLE(); }
    }

    public class PjsuaServerDef
    {
        public string prefix = "";
        public string server = "";
        public string port = "";
        public string suffix = "";
        public bool enabled = true;
        public string realm = "";
        public string user = "";
        public string password = "";

        public PjsuaServerDef(string server, string port)
        {
            this.server = server;
            this.port = port;
        }

        public PjsuaServerDef(string prefix, string server, string port, string suffix)
            : this(server, port)
        {
            this.prefix = prefix;
            this.suffix = suffix;
        }
    }

    public class PjsipCredInfo
    {
        public string username;
        public string realm;
        public string scheme;
        public int data_type;
        public string data;
        public string authorization;
        public object custom1;
        public object custom2;
    }

    public class PjTunnelConfig
    {
        public string srvIpAddr;
        public ushort srvPort;
        public string srvSipIpAddr;
        public ushort srvSipPort;
        public string registrarDnsAddr;
        public ushort registrarPort;
    }

    public class PjsuaAccConfig
    {
        public string userName;
        public string displayName;
        public string UserID;
        public string app_instance;
        public string rfc5626_instance_id;
        public string AppUser;
        public string AppPassword;
        public bool AppPasswordRem;
        public string AppEmail;
        public string AppRegCode;
        public bool doRegistation = true;
        public string domain;
        public int domainPort = 5060;
        public bool domainEnabled = true;
        public int expires = 300;
        public List<PjsipCredInfo> cred_info = new List<PjsipCredInfo>();
        public int cred_count;
        public EnumTransportType sip_transport = EnumTransportType.UDP;
        public bool use_ice;
        public bool use_tunnel;
        public PjTunnelConfig tunnelCfg;
        public PjsuaServerDef[] stun_srv = new PjsuaServerDef[8];
        public int stun_srv_cnt;
        public PjsuaServerDef[] turn_srv = new PjsuaServerDef[8];
        public int turn_srv_cnt;
        public PjsuaServerDef[] proxy_srv = new PjsuaServerDef[8];
        public int proxy_srv_cnt;
        internal readonly List<PjsuaServerDef> dest_srv = new List<PjsuaServerDef>();

        public void AddDest(PjsuaServerDef dest)
        {
            dest_srv.Add(dest);
        }

        public void ClearDest()
        {
            dest_srv.Clear();
        }

        public void AddProxy(PjsuaServerDef proxy)
        {
            // The proxy list is a fixed array, as the native configuration holds it; entries past its end are
            // dropped.
            if (proxy_srv_cnt < proxy_srv.Length)
            {
                proxy_srv[proxy_srv_cnt++] = proxy;
            }
        }

        public void ClearProxy()
        {
            Array.Clear(proxy_srv, 0, proxy_srv.Length);
            proxy_srv_cnt = 0;
        }
    }

    public class PjsuaAccInfo
    {
        public int id;
        public bool is_default;
        public string acc_uri;
        public bool has_registration;
        public int expires;
        public int status;
        public int reg_last_err;
        public string status_text;
        public bool online_status;
        public string online_status_text;
    }

    public class PjsuaMedia
    {
        public int index;
        public int type;
        public int dir;
        public int status;
        public int conf_slot = -1;
        public int win_in = -1;
        public int cap_dev = -1;
    }

    public class PjsuaCallSetting
    {
        public uint flag;
        public uint req_keyframe_method;
        public uint aud_cnt = 1;
        public uint vid_cnt;
    }

    public class PjsuaCallInfo
    {
        public int id;
        public int role;
        public int acc_id;
        public string local_info = "";
        public string local_contact = "";
        public string remote_info = "";
        public string remote_contact = "";
        public string call_id = "";
        public PjsuaCallSetting setting = new PjsuaCallSetting();
        public int state;
        public string state_text = "";
        public int last_status;
        public string last_status_text = "";
        public int media_status;
        public int media_dir;
        public int conf_slot = -1;
        public int media_cnt;
        public List<PjsuaMedia> media = new List<PjsuaMedia>();
        public int rem_aud_cnt;
        public int rem_vid_cnt;
        public bool rem_offerer;
        public bool isNew;
        public bool reqIncoming;
        public bool reqCallState;
        public bool reqMediaState;
        public bool reqRxOffer;
        public long audioBytesSent;
        public long audioBytesReceived;
        public long videoBytesSent;
        public long videoBytesReceived;
        public string audioCodecActive = "NONE";
        public string videoCodecActive = "NONE";
        public bool addToConference;
        public bool reject;

        /// <summary>
        /// The most media streams one call carries.
        /// </summary>
        public static int getMediaMax()
        {
            return 4;
        }
    }
}
