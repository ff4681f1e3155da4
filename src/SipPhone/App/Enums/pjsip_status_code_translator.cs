/*
 * Turns an integer status value into the matching member of the pjsip_status_code enum. translate
 * compares the input, one check at a time, against the value returned by the like-named method on
 * e_pjsip_status_code, and returns the enum member for the first match. Two transaction-level
 * values are folded into ordinary response codes, and any value that matches nothing falls through
 * to a default. The class holds no state, so calls need no particular order and share nothing.
 */
using System.Runtime.CompilerServices;
using SipEngine;

namespace SipPhone.App.Enums
{    public class pjsip_status_code_translator
    {        [MethodImpl(MethodImplOptions.NoInlining)]
        public static pjsip_status_code translate(int value)
        {
            // Each check calls a method on e_pjsip_status_code rather than reading a constant, so
            // the values compared against are whatever those methods return at call time. An input
            // that matches nothing reaches the end only after every one of these calls has been
            // made.
            if (value == e_pjsip_status_code.PJSIP_SC_TRYING ())
            {
                // The checks run top to bottom and the first match returns. If two of the
                // e_pjsip_status_code methods ever returned the same number, only the earlier
                // check could be reached for it.
                return pjsip_status_code.PJSIP_SC_TRYING;
            }

            // From here each block pairs an e_pjsip_status_code method with the enum member of the
            // same name. Adding a code means adding one more such pair anywhere above the special
            // cases near the end.
            if (value == e_pjsip_status_code.PJSIP_SC_RINGING ()) {
                return pjsip_status_code.PJSIP_SC_RINGING;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_CALL_BEING_FORWARDED ()) {
                return pjsip_status_code.PJSIP_SC_CALL_BEING_FORWARDED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_QUEUED ()) {
                return pjsip_status_code.PJSIP_SC_QUEUED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_PROGRESS ()) {
                return pjsip_status_code.PJSIP_SC_PROGRESS;
            }

            // The success code is checked only after the provisional codes, but order matters only
            // if values collide. It does not matter for distinct values.
            if (value == e_pjsip_status_code.PJSIP_SC_OK ()) {
                return pjsip_status_code.PJSIP_SC_OK;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_MULTIPLE_CHOICES ()) {
                return pjsip_status_code.PJSIP_SC_MULTIPLE_CHOICES;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_MOVED_PERMANENTLY ()) {
                return pjsip_status_code.PJSIP_SC_MOVED_PERMANENTLY;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_MOVED_TEMPORARILY ()) {
                return pjsip_status_code.PJSIP_SC_MOVED_TEMPORARILY;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_USE_PROXY ()) {
                return pjsip_status_code.PJSIP_SC_USE_PROXY;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_ALTERNATIVE_SERVICE ()) {
                return pjsip_status_code.PJSIP_SC_ALTERNATIVE_SERVICE;
            }

            // The request-failure group starts here and runs through the checks below. Each check
            // is still an exact equality test, not a range test, so a number in between known
            // codes still falls to the final default.
            if (value == e_pjsip_status_code.PJSIP_SC_BAD_REQUEST ()) {
                return pjsip_status_code.PJSIP_SC_BAD_REQUEST;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_UNAUTHORIZED ()) {
                return pjsip_status_code.PJSIP_SC_UNAUTHORIZED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_PAYMENT_REQUIRED ()) {
                return pjsip_status_code.PJSIP_SC_PAYMENT_REQUIRED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_FORBIDDEN ()) {
                return pjsip_status_code.PJSIP_SC_FORBIDDEN;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_NOT_FOUND ()) {
                return pjsip_status_code.PJSIP_SC_NOT_FOUND;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_METHOD_NOT_ALLOWED ()) {
                return pjsip_status_code.PJSIP_SC_METHOD_NOT_ALLOWED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE ()) {
                return pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE;
            }

            // Uses the same one-to-one pattern as the checks around it. The enum member returned
            // is the one whose name matches the method called.
            if (value == e_pjsip_status_code.PJSIP_SC_PROXY_AUTHENTICATION_REQUIRED ()) {
                return pjsip_status_code.PJSIP_SC_PROXY_AUTHENTICATION_REQUIRED;
            }

            // A value equal to what PJSIP_SC_TSX_TIMEOUT() returns also ends up as
            // PJSIP_SC_REQUEST_TIMEOUT, through the special case further down. Callers therefore
            // cannot tell those two inputs apart from the result.
            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_TIMEOUT ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_TIMEOUT;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_GONE ()) {
                return pjsip_status_code.PJSIP_SC_GONE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_ENTITY_TOO_LARGE ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_ENTITY_TOO_LARGE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_URI_TOO_LONG ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_URI_TOO_LONG;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_UNSUPPORTED_MEDIA_TYPE ()) {
                return pjsip_status_code.PJSIP_SC_UNSUPPORTED_MEDIA_TYPE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_UNSUPPORTED_URI_SCHEME ()) {
                return pjsip_status_code.PJSIP_SC_UNSUPPORTED_URI_SCHEME;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_BAD_EXTENSION ()) {
                return pjsip_status_code.PJSIP_SC_BAD_EXTENSION;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_EXTENSION_REQUIRED ()) {
                return pjsip_status_code.PJSIP_SC_EXTENSION_REQUIRED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_SESSION_TIMER_TOO_SMALL ()) {
                return pjsip_status_code.PJSIP_SC_SESSION_TIMER_TOO_SMALL;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_INTERVAL_TOO_BRIEF ()) {
                return pjsip_status_code.PJSIP_SC_INTERVAL_TOO_BRIEF;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_TEMPORARILY_UNAVAILABLE ()) {
                return pjsip_status_code.PJSIP_SC_TEMPORARILY_UNAVAILABLE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_CALL_TSX_DOES_NOT_EXIST ()) {
                return pjsip_status_code.PJSIP_SC_CALL_TSX_DOES_NOT_EXIST;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_LOOP_DETECTED ()) {
                return pjsip_status_code.PJSIP_SC_LOOP_DETECTED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_TOO_MANY_HOPS ()) {
                return pjsip_status_code.PJSIP_SC_TOO_MANY_HOPS;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_ADDRESS_INCOMPLETE ()) {
                return pjsip_status_code.PJSIP_SC_ADDRESS_INCOMPLETE;
            }

            // The method and enum member here are both named PJSIP_AC_AMBIGUOUS, not PJSIP_SC_.
            // The two names must keep matching each other for this pair to map.
            if (value == e_pjsip_status_code.PJSIP_AC_AMBIGUOUS ()) {
                return pjsip_status_code.PJSIP_AC_AMBIGUOUS;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_BUSY_HERE ()) {
                return pjsip_status_code.PJSIP_SC_BUSY_HERE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_TERMINATED ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_TERMINATED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE_HERE ()) {
                return pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE_HERE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_BAD_EVENT ()) {
                return pjsip_status_code.PJSIP_SC_BAD_EVENT;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_UPDATED ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_UPDATED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_REQUEST_PENDING ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_PENDING;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_UNDECIPHERABLE ()) {
                return pjsip_status_code.PJSIP_SC_UNDECIPHERABLE;
            }

            // Likewise, PJSIP_SC_SERVICE_UNAVAILABLE is returned for its own value and, through a
            // later special case, for the transport-error value.
            if (value == e_pjsip_status_code.PJSIP_SC_INTERNAL_SERVER_ERROR ()) {
                return pjsip_status_code.PJSIP_SC_INTERNAL_SERVER_ERROR;
            }

            // PJSIP_SC_NOT_IMPLEMENTED is returned here for its own value and again by the final
            // fallback. A result of NOT_IMPLEMENTED may therefore mean either that exact code or
            // an unrecognised input.
            if (value == e_pjsip_status_code.PJSIP_SC_NOT_IMPLEMENTED ()) {
                return pjsip_status_code.PJSIP_SC_NOT_IMPLEMENTED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_BAD_GATEWAY ()) {
                return pjsip_status_code.PJSIP_SC_BAD_GATEWAY;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_SERVICE_UNAVAILABLE ()) {
                return pjsip_status_code.PJSIP_SC_SERVICE_UNAVAILABLE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_SERVER_TIMEOUT ()) {
                return pjsip_status_code.PJSIP_SC_SERVER_TIMEOUT;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_VERSION_NOT_SUPPORTED ()) {
                return pjsip_status_code.PJSIP_SC_VERSION_NOT_SUPPORTED;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_MESSAGE_TOO_LARGE ()) {
                return pjsip_status_code.PJSIP_SC_MESSAGE_TOO_LARGE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_PRECONDITION_FAILURE ()) {
                return pjsip_status_code.PJSIP_SC_PRECONDITION_FAILURE;
            }

            // The global-failure checks below are the last one-to-one pairs. After them come the
            // cases where the name of the input method and the name of the returned member differ.
            if (value == e_pjsip_status_code.PJSIP_SC_BUSY_EVERYWHERE ()) {
                return pjsip_status_code.PJSIP_SC_BUSY_EVERYWHERE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_DECLINE ()) {
                return pjsip_status_code.PJSIP_SC_DECLINE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_DOES_NOT_EXIST_ANYWHERE ()) {
                return pjsip_status_code.PJSIP_SC_DOES_NOT_EXIST_ANYWHERE;
            }

            if (value == e_pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE_ANYWHERE ()) {
                return pjsip_status_code.PJSIP_SC_NOT_ACCEPTABLE_ANYWHERE;
            }

            // Transaction timeout has no enum member of its own here. It is reported as
            // PJSIP_SC_REQUEST_TIMEOUT, so a timed-out transaction and a received timeout response
            // give the same result.
            if (value == e_pjsip_status_code.PJSIP_SC_TSX_TIMEOUT ()) {
                return pjsip_status_code.PJSIP_SC_REQUEST_TIMEOUT;
            }

            // A transport error is reported as PJSIP_SC_SERVICE_UNAVAILABLE. This check comes
            // after the real SERVICE_UNAVAILABLE check, and both give the same member.
            if (value == e_pjsip_status_code.PJSIP_SC_TSX_TRANSPORT_ERROR ()) {
                return pjsip_status_code.PJSIP_SC_SERVICE_UNAVAILABLE;
            }

            // Reached for any input that matched no check above, such as zero, a negative number
            // or an unlisted code. The method never throws and never returns an unmapped value.
            // For example, an input matching none of the methods yields PJSIP_SC_NOT_IMPLEMENTED.
            return pjsip_status_code.PJSIP_SC_NOT_IMPLEMENTED;
        }

        /// <summary>
        /// The constructor is public and empty. translate is static, so no instance is needed to
        /// use it. NoInlining keeps the JIT from inlining this constructor, as the attribute on
        /// translate does for that method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public pjsip_status_code_translator()
        {
        }
    }
}
