using System;
using System.Runtime.CompilerServices;

namespace SipPhone.App.Enums
{
    /// <summary>
    /// SIP status codes as the application keeps them, numbered as RFC 3261 does. The engine's own codes are
    /// read through pjsip_status_code_translator.
    /// </summary>
    public enum pjsip_status_code
    {
        PJSIP_SC_TRYING = 100,
        PJSIP_SC_RINGING = 180,
        PJSIP_SC_CALL_BEING_FORWARDED = 181,
        PJSIP_SC_QUEUED = 182,
        PJSIP_SC_PROGRESS = 183,
        PJSIP_SC_OK = 200,
        PJSIP_SC_MULTIPLE_CHOICES = 300,
        PJSIP_SC_MOVED_PERMANENTLY = 301,
        PJSIP_SC_MOVED_TEMPORARILY = 302,
        PJSIP_SC_USE_PROXY = 305,
        PJSIP_SC_ALTERNATIVE_SERVICE = 380,
        PJSIP_SC_BAD_REQUEST = 400,
        PJSIP_SC_UNAUTHORIZED = 401,
        PJSIP_SC_PAYMENT_REQUIRED = 402,
        PJSIP_SC_FORBIDDEN = 403,
        PJSIP_SC_NOT_FOUND = 404,
        PJSIP_SC_METHOD_NOT_ALLOWED = 405,
        PJSIP_SC_NOT_ACCEPTABLE = 406,
        PJSIP_SC_PROXY_AUTHENTICATION_REQUIRED = 407,
        PJSIP_SC_REQUEST_TIMEOUT = 408,
        PJSIP_SC_GONE = 410,
        PJSIP_SC_REQUEST_ENTITY_TOO_LARGE = 413,
        PJSIP_SC_REQUEST_URI_TOO_LONG = 414,
        PJSIP_SC_UNSUPPORTED_MEDIA_TYPE = 415,
        PJSIP_SC_UNSUPPORTED_URI_SCHEME = 416,
        PJSIP_SC_BAD_EXTENSION = 420,
        PJSIP_SC_EXTENSION_REQUIRED = 421,
        PJSIP_SC_SESSION_TIMER_TOO_SMALL = 422,
        PJSIP_SC_INTERVAL_TOO_BRIEF = 423,
        PJSIP_SC_TEMPORARILY_UNAVAILABLE = 480,
        PJSIP_SC_CALL_TSX_DOES_NOT_EXIST = 481,
        PJSIP_SC_LOOP_DETECTED = 482,
        PJSIP_SC_TOO_MANY_HOPS = 483,
        PJSIP_SC_ADDRESS_INCOMPLETE = 484,
        PJSIP_AC_AMBIGUOUS = 485,
        PJSIP_SC_BUSY_HERE = 486,
        PJSIP_SC_REQUEST_TERMINATED = 487,
        PJSIP_SC_NOT_ACCEPTABLE_HERE = 488,
        PJSIP_SC_BAD_EVENT = 489,
        PJSIP_SC_REQUEST_UPDATED = 490,
        PJSIP_SC_REQUEST_PENDING = 491,
        PJSIP_SC_UNDECIPHERABLE = 493,
        PJSIP_SC_INTERNAL_SERVER_ERROR = 500,
        PJSIP_SC_NOT_IMPLEMENTED = 501,
        PJSIP_SC_BAD_GATEWAY = 502,
        PJSIP_SC_SERVICE_UNAVAILABLE = 503,
        PJSIP_SC_SERVER_TIMEOUT = 504,
        PJSIP_SC_VERSION_NOT_SUPPORTED = 505,
        PJSIP_SC_MESSAGE_TOO_LARGE = 513,
        PJSIP_SC_PRECONDITION_FAILURE = 580,
        PJSIP_SC_BUSY_EVERYWHERE = 600,
        PJSIP_SC_DECLINE = 603,
        PJSIP_SC_DOES_NOT_EXIST_ANYWHERE = 604,
        PJSIP_SC_NOT_ACCEPTABLE_ANYWHERE = 606
    }

    /// <summary>
    /// States of a call's invite session, numbered as the engine reports them.
    /// </summary>
    public enum pjsip_inv_state
    {
        PJSIP_INV_STATE_NULL = 0,
        PJSIP_INV_STATE_CALLING = 1,
        PJSIP_INV_STATE_INCOMING = 2,
        PJSIP_INV_STATE_EARLY = 3,
        PJSIP_INV_STATE_CONNECTING = 4,
        PJSIP_INV_STATE_CONFIRMED = 5,
        PJSIP_INV_STATE_DISCONNECTED = 6
    }

    public class pjsip_inv_state_translator
    {
        /// <summary>
        /// The state an engine value stands for; a value the engine does not define reads as no call (NULL).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static pjsip_inv_state translate(int value)
        {
            if (Enum.IsDefined(typeof(pjsip_inv_state), value))
            {
                return (pjsip_inv_state)value;
            }
            return pjsip_inv_state.PJSIP_INV_STATE_NULL;
        }
    }

    public enum MaxAccountsE
    {
        /// <summary>
        /// Account slots configured at one time, as many as the engine holds.
        /// </summary>
        MAX_CONF_AP_PER_TIME = 8
    }

    /// <summary>
    /// The transport real-time text is sent on: SIP messages, a T.140 RTP stream, or none.
    /// </summary>
    public enum ChatRealTimeModeE
    {
        rtcDisabled,
        rtcSIP,
        rtcRTP
    }

    /// <summary>
    /// What a queued call-state request carries: a changed call, a refresh of every view, or a video window to
    /// connect or disconnect.
    /// </summary>
    public enum CallStateQueueReq
    {
        callChange,
        callUpdate,
        vidConnect,
        vidDisconnect
    }
}
