/*
 * Holds one call's details for the application and fills them from engine snapshots:
 * copyAppCallInfo copies a PjsuaCallInfo into an AppCallInfo, and CopyTo copies one AppCallInfo
 * into another. Both write into the target's existing media list and settings object rather than
 * replacing them, so the target must come from the AppCallInfo constructor. Both also derive the
 * remote audio/video counts from the media entries and keep a connect timestamp. AccUri splits a
 * quoted-display-name SIP URI into display name, user, domain and user@domain. CallStateQueueDef
 * pairs a CallStateQueueReq with a single payload: call info, video connect or disconnect data, or
 * a raw pointer.
 */
using System;
using System.Collections.Generic;
using SipPhone.App.Enums;
using System.Xml.Serialization;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;
using SipEngine;

namespace SipPhone.App.DataTypes
{
    //----------------------------------------------------------------------------------------
    //  Call Information Datatypes
    //----------------------------------------------------------------------------------------
    #region Call Information Datatypes

    #region class AppCallInfo
    /// <summary>
    /// pjsua_call_info
    /// Call information. Application can query the call information by calling call_get_info(), 
    /// although it's probably easier and cheaper to just monitor the call state and media state change callback.
    /// </summary>
    public class AppCallInfo : System.Collections.Generic.IEqualityComparer<string>, System.Runtime.Serialization.ISerializable
    {
        //----------------------------------------------------------------------------------------
        //  Class Variables
        //----------------------------------------------------------------------------------------
        #region Class Variables

        DateTime creationTime = DateTime.Now;
        /// <summary>
        /// creationTime is stamped when the object is built. connectTime keeps the default DateTime
        /// (year 1) until a copy sets it. Show_time and both copy methods read "year above 1000" as
        /// "connect time has been set".
        /// </summary>
        DateTime connectTime;

        //  this call ID
        public int id;
        //  is it incoming or outgoing?
        public int role;
        //  associated account
        public int acc_id;
        //  "Display Name" <sip:URL>
        public string local_info;
        //  Local contact
        public string local_contact;
        //  "Remote Name" <sip:URL>
        public string remote_info;
        //  Parsed Remote Display Name
        public string remote_display_name;
        //  Remote contact
        public string remote_contact;
        //  SIP call ID
        public string call_id;  // pjsua_call_info

        /// <summary>
        /// SelectedChatType and the two chat counters are carried over only by CopyTo;
        /// copyAppCallInfo never writes them, so they keep whatever the target already held.
        /// </summary>
        public ChatRealTimeModeE SelectedChatType;
        /// <summary>
        /// Created in the constructor and never replaced; both copy methods assign its four fields
        /// one by one, so it must not be null.
        /// </summary>
        internal PjsuaCallSetting settings;

        //  Call state
        public pjsip_inv_state state;
        public string state_text;
        //  Last status code heard
        public int last_status;
        //  The status text of the last status heard
        public string last_status_text;

        public long ChatCharactersSent;
        public long ChatCharactersReceived;

        public int media_status;
        public int media_dir;
        public int conf_slot;
        //  Number of media in the call
        public int media_cnt;
        /// <summary>
        /// Pre-filled by the constructor with getMediaMax() entries. The copy loops index it by the
        /// source's positions, so it must hold at least as many entries as the source's media list,
        /// or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        internal List<PjsuaMedia> media;

        //  Remote offer.
        public bool rem_offerer;

        //  Number of audio streams offered by remote.
        public int rem_aud_cnt;
        //  Number of video streams offered by remote.
        public int rem_vid_cnt;

        /// <summary>
        /// Overwritten wholesale on every copy, so they hold the latest totals reported by the
        /// source, not sums across copies.
        /// </summary>
        public long audioBytesSent;
        public long audioBytesReceived;
        public long videoBytesSent;
        public long videoBytesReceived;

        /// <summary>
        /// Stays "NONE" until copyAppCallInfo writes the engine's active codec names over it.
        /// </summary>
        public string SelectedAudioCodec = "NONE";
        public string SelectedVideoCodec = "NONE";

        #region  External Variables
        /// <summary>
        /// copyAppCallInfo always clears this; CopyTo copies the recording only when the source has
        /// one and otherwise leaves the target's value alone.
        /// </summary>
        public RecordingDataItem rec;
        #endregion //  External Variables

        public string tmId = "0";

        #region Internal & Control Variables
        /// <summary>
        /// Request flags taken from the engine snapshot. IsStartCaptured is the exception:
        /// copyAppCallInfo does not write it, and only CopyTo passes it on.
        /// </summary>
        public bool IsNew;
        public bool IsStartCaptured;
        public bool reqIncoming;
        public bool reqCallState;
        public bool reqMediaState;
        public bool reqRxOffer;
        #endregion //  Internal & Control Variables

        #region Remote Attribution Variables
        //  For GUI/Engine Messaging
        public string name;
        public string domain;
        public string longName;
        public string dispName;
        #endregion //  Remote Attribution Variables

        /// <summary>
        /// XmlSerializer skips currState and contact; needAction has no such attribute and is
        /// serialized with the rest of the public fields.
        /// </summary>
        [XmlIgnore]
        public AppCallState currState;
        public AppCallChange needAction;

        [XmlIgnore]
        public Contact contact;

        #endregion //  Class Variables

        /// <summary>
        /// Builds the helper objects that the copy methods need. It creates the media slots,
        /// settings, currState and needAction, with the last two given a back-reference to this
        /// instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppCallInfo()
        {
            media = new List<PjsuaMedia>();
            for (int i = 0, mediaMax = PjsuaCallInfo.getMediaMax(); i < mediaMax; i++)
            {
                media.Add(new PjsuaMedia());
            }
            settings = new PjsuaCallSetting();
            currState = new AppCallState(this);
            needAction = new AppCallChange(this);
        }

        public DateTime Creation_time
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return creationTime; }
        }
        public DateTime Connect_time
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return connectTime; }
        }
        /// <summary>
        /// Elapsed time measured from connection once connectTime is set, or from creation before
        /// that. Example: created at 10:00:00 and connected at 10:00:05; read at 10:01:05, it gives
        /// 1 minute, not 1:05.
        /// </summary>
        public TimeSpan Show_time
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (connectTime.Year > 1000)
                {
                    return (DateTime.Now - connectTime);
                }
                return (DateTime.Now - creationTime);
            }
        }


        //  For GUI/Engine Messaging
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void copyAppCallInfo(PjsuaCallInfo oldPCI, ref AppCallInfo newACI)
        {
            // Fills an existing AppCallInfo from an engine snapshot. It copies the identity, state
            // and media fields, parses the remote strings, derives the remote counts, and may
            // stamp connectTime. remote_info must be non-null, because IndexOf is called on it
            // directly.
            newACI.id = oldPCI.id;

            newACI.role = oldPCI.role;

            newACI.acc_id = oldPCI.acc_id;

            newACI.local_info = oldPCI.local_info;

            newACI.local_contact = oldPCI.local_contact;

            newACI.remote_info = oldPCI.remote_info;
            newACI.remote_contact = oldPCI.remote_contact;

            newACI.call_id = oldPCI.call_id;

            //   Parse out the remote id
            int startPos = newACI.remote_info.IndexOf("\"");
            // With no quote at all, startPos is -1 and the search from index 0 also returns -1, so
            // the display name becomes empty. With just one quote, endPos is -1, which has the
            // same result.
            int endPos = newACI.remote_info.IndexOf("\"", startPos + 1);
            if ((startPos < 0) || (endPos < 0))
            {
                newACI.remote_display_name = "";
            }
            else
            {
                // Quoted display name: with remote_info = "\"Bob\" <sip:bob@host>", startPos is 0
                // and endPos is 4, so the substring starts at 1 with length 3 and gives Bob. The
                // second quote is searched from startPos + 1, wherever the opening quote stands.
                newACI.remote_display_name = newACI.remote_info.Substring(startPos + 1, endPos - startPos - 1);
            }

            newACI.settings.flag = oldPCI.setting.flag;
            newACI.settings.req_keyframe_method = oldPCI.setting.req_keyframe_method;
            newACI.settings.aud_cnt = oldPCI.setting.aud_cnt;
            newACI.settings.vid_cnt = oldPCI.setting.vid_cnt;


            // The state arrives in the engine's form and is converted before use, so the connect
            // check below compares against translated values.
            newACI.state = pjsip_inv_state_translator.translate(oldPCI.state);

            newACI.state_text = oldPCI.state_text;

            newACI.last_status = oldPCI.last_status;

            newACI.last_status_text = oldPCI.last_status_text;

            newACI.media_status = oldPCI.media_status;

            newACI.media_dir = oldPCI.media_dir;

            newACI.conf_slot = oldPCI.conf_slot;

            newACI.media_cnt = oldPCI.media_cnt;

            newACI.rem_aud_cnt = oldPCI.rem_aud_cnt;
            newACI.rem_vid_cnt = oldPCI.rem_vid_cnt;

            // Runs over the source's media count, not media_cnt or the target's slot count. Only
            // the seven listed fields are copied per entry.
            for (int j = 0; j < oldPCI.media.Count; j++)
            {
                newACI.media[j].index = oldPCI.media[j].index;
                newACI.media[j].type = oldPCI.media[j].type;
                newACI.media[j].dir = oldPCI.media[j].dir;
                newACI.media[j].status = oldPCI.media[j].status;
                newACI.media[j].conf_slot = oldPCI.media[j].conf_slot;
                newACI.media[j].win_in = oldPCI.media[j].win_in;
                newACI.media[j].cap_dev = oldPCI.media[j].cap_dev;

                // Counts from media entries only when the engine reported zero, and each count can
                // rise by one at most. Example: rem_aud_cnt 0 with two active audio entries that
                // both encode and decode gives 1 after the first match, and the second match is
                // skipped because the count is no longer 0.
                if ((newACI.rem_aud_cnt == 0) &&
                   (oldPCI.media[j].type == (int)pjmedia_type.PJMEDIA_TYPE_AUDIO) &&
                   (oldPCI.media[j].status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE) &&
                   (oldPCI.media[j].dir == (int)pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING))
                {
                    newACI.rem_aud_cnt++;
                }
                if ((newACI.rem_vid_cnt == 0) &&
                   (oldPCI.media[j].type == (int)pjmedia_type.PJMEDIA_TYPE_VIDEO) &&
                   (oldPCI.media[j].status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE) &&
                   (oldPCI.media[j].dir == (int)pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING))
                {
                    newACI.rem_vid_cnt++;
                }

            }


            // Stamps the time on the first snapshot whose state is CONNECTING, and only if no time
            // is stored yet. Later snapshots, including CONFIRMED, never move it.
            if ((newACI.Connect_time.Year < 1000) && (newACI.state == pjsip_inv_state.PJSIP_INV_STATE_CONNECTING))
            {
                newACI.connectTime = DateTime.Now;
            }

            newACI.rem_offerer = oldPCI.rem_offerer;

            // Clears any recording attached earlier, so after this call the object carries no
            // recording until CopyTo supplies one.
            newACI.rec = null;

            newACI.IsNew = oldPCI.isNew;
            newACI.reqIncoming = oldPCI.reqIncoming;
            newACI.reqCallState = oldPCI.reqCallState;
            newACI.reqMediaState = oldPCI.reqMediaState;
            newACI.reqRxOffer = oldPCI.reqRxOffer;

            //  Parse out the incoming Remote Attribution Info
            AccUri parsedOldPci = new AccUri(newACI.remote_info);
            // The name fields come from a second parse of remote_info by AccUri, which works apart
            // from the remote_display_name parse above; see AccUri.decode for the rules.
            newACI.name = parsedOldPci.name;
            newACI.domain = parsedOldPci.domain;
            newACI.longName = parsedOldPci.longName;
            newACI.dispName = parsedOldPci.dispName;

            //  Media Statistics updates
            newACI.audioBytesSent = oldPCI.audioBytesSent;
            newACI.audioBytesReceived = oldPCI.audioBytesReceived;
            newACI.videoBytesSent = oldPCI.videoBytesSent;
            newACI.videoBytesReceived = oldPCI.videoBytesReceived;



            //  Selected Codecs
            newACI.SelectedAudioCodec = oldPCI.audioCodecActive;
            newACI.SelectedVideoCodec = oldPCI.videoCodecActive;

            //  Performing Tasks
            newACI.needAction.addToConference = oldPCI.addToConference;     // Setting me to add to the conference bridge
            // Only these two needAction flags are taken from the snapshot; the other needAction
            // and currState content is left as it was.
            newACI.needAction.reject = oldPCI.reject;   // Setting me to reject this call

        }   //  void copyAppCallInfo(PjsuaCallInfo oldPCI, ref AppCallInfo newACI)

        /// <summary>
        /// Copies this call info to another call info
        /// </summary>
        /// <param name="newACI"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyTo(ref AppCallInfo newACI)
        {
            // Copies field by field into an existing target, which must be fully built (media
            // slots, settings, currState, needAction). rec and connectTime are merged rather than
            // overwritten; the rest simply takes the source's values.
            newACI.id = this.id;

            newACI.role = this.role;

            newACI.acc_id = this.acc_id;

            newACI.local_info = this.local_info;

            newACI.local_contact = this.local_contact;

            newACI.remote_info = this.remote_info;
            newACI.remote_contact = this.remote_contact;

            newACI.call_id = this.call_id;

            // The recording is copied into the target's own RecordingDataItem, which is created on
            // first need. A null source rec leaves the target's rec untouched.
            if (this.rec != null)
            {
                if (newACI.rec == null)
                {
                    newACI.rec = new RecordingDataItem();
                }
                this.rec.CopyTo(newACI.rec);
            }


            newACI.settings.flag = this.settings.flag;
            newACI.settings.req_keyframe_method = this.settings.req_keyframe_method;
            newACI.settings.aud_cnt = this.settings.aud_cnt;
            newACI.settings.vid_cnt = this.settings.vid_cnt;

            newACI.state = this.state;
            newACI.state_text = this.state_text;
            newACI.last_status = this.last_status;
            newACI.last_status_text = this.last_status_text;
            newACI.media_status = this.media_status;
            newACI.media_dir = this.media_dir;
            newACI.conf_slot = this.conf_slot;
            newACI.media_cnt = this.media_cnt;

            // Keeps the earliest connect time: the source's time is taken only when the target has
            // none or a later one. Example: target 10:00:07, source 10:00:05, so the target
            // becomes 10:00:05; reversed, the target keeps 10:00:05.
            if (this.Connect_time.Year > 1000)
            {
                if ((newACI.Connect_time.Year < 1000) || (newACI.Connect_time > this.Connect_time))
                {
                    newACI.connectTime = new DateTime(this.Connect_time.Ticks);
                }
            }

            newACI.rem_aud_cnt = this.rem_aud_cnt;
            newACI.rem_vid_cnt = this.rem_vid_cnt;


            // Uses the same rule as copyAppCallInfo: after the counts are copied, a zero count may
            // rise to one from an active audio or video entry that both encodes and decodes.
            for (int j = 0; j < this.media.Count; j++)
            {
                newACI.media[j].index = this.media[j].index;
                newACI.media[j].type = this.media[j].type;
                newACI.media[j].dir = this.media[j].dir;
                newACI.media[j].status = this.media[j].status;
                newACI.media[j].conf_slot = this.media[j].conf_slot;
                newACI.media[j].win_in = this.media[j].win_in;
                newACI.media[j].cap_dev = this.media[j].cap_dev;

                if ((newACI.rem_aud_cnt == 0) &&
                   (this.media[j].type == (int)pjmedia_type.PJMEDIA_TYPE_AUDIO) &&
                   (this.media[j].status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE) &&
                   (this.media[j].dir == (int)pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING))
                {
                    newACI.rem_aud_cnt++;
                }
                if ((newACI.rem_vid_cnt == 0) &&
                   (this.media[j].type == (int)pjmedia_type.PJMEDIA_TYPE_VIDEO) &&
                   (this.media[j].status == (int)pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE) &&
                   (this.media[j].dir == (int)pjmedia_dir.PJMEDIA_DIR_ENCODING_DECODING))
                {
                    newACI.rem_vid_cnt++;
                }
            }

            newACI.rem_offerer = this.rem_offerer;

            newACI.IsNew = this.IsNew;
            newACI.IsStartCaptured = this.IsStartCaptured;
            newACI.reqIncoming = this.reqIncoming;
            newACI.reqCallState = this.reqCallState;
            newACI.reqMediaState = this.reqMediaState;
            newACI.reqRxOffer = this.reqRxOffer;
            newACI.name = this.name;
            newACI.domain = this.domain;
            newACI.longName = this.longName;
            newACI.dispName = this.dispName;
            // Passed by ref so that the CopyTo of currState and needAction can fill or replace the
            // target's objects; both must be non-null on this instance.
            this.currState.CopyTo(ref newACI.currState);
            this.needAction.CopyTo(ref newACI.needAction);

            // A plain assignment, so both objects now refer to whatever this contact field holds.
            newACI.contact = this.contact;

            newACI.SelectedAudioCodec = this.SelectedAudioCodec;
            newACI.SelectedVideoCodec = this.SelectedVideoCodec;

            //  Media Statistics updates
            newACI.SelectedChatType = this.SelectedChatType;
            newACI.audioBytesSent = this.audioBytesSent;
            newACI.audioBytesReceived = this.audioBytesReceived;
            newACI.videoBytesSent = this.videoBytesSent;
            newACI.videoBytesReceived = this.videoBytesReceived;
            newACI.ChatCharactersSent = this.ChatCharactersSent;
            newACI.ChatCharactersReceived = this.ChatCharactersReceived;

        }   //  void CopyTo(ref AppCallInfo newACI)

        #region Equality functions

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool System.Collections.Generic.IEqualityComparer<string>.Equals(string x, string y)
        {
            // Case-insensitive through the invariant culture. A null on either side gives false,
            // so two nulls are not equal. Example: "Alice" and "ALICE" match.
            if (x != null && y != null && x.ToUpperInvariant() == y.ToUpperInvariant())
            {
                return true;
            }

            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int System.Collections.Generic.IEqualityComparer<string>.GetHashCode(string obj)
        {
            // Hashes the upper-cased text, so strings that Equals treats as equal always share a
            // hash. A null argument throws NullReferenceException.
            return obj.ToUpperInvariant().GetHashCode();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Only id, role and acc_id are written to the SerializationInfo, under those names;
            // every other field is left out of this path.
            info.AddValue("id", id, typeof(string));
            info.AddValue("role", role, typeof(string));
            info.AddValue("acc_id", acc_id, typeof(string));
        }

        #endregion Equality functions

    }   //  public class AppCallInfo
    #endregion //  class AppCallInfo

    #region  class CallStateQueueDef
    /// <summary>
    /// A queue item holding a request type and at most one payload. Each public constructor sets
    /// exactly one payload, or none, and clears the others to null or IntPtr.Zero, so readers pick
    /// the accessor that matches ReqType.
    /// </summary>
    public class CallStateQueueDef
    {
        public CallStateQueueReq reqType;
        private AppCallInfo callInformation;
        private ConnectVideoData conVidData;
        private DisconnectVideoData disVidData;
        private IntPtr videoPtr;
        /// <summary>
        /// Private, so every instance outside this class must be created with a request type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CallStateQueueDef()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallStateQueueDef(CallStateQueueReq newType)
        {
            this.reqType = newType;
            this.callInformation = null;
            this.conVidData = null;
            this.disVidData = null;
            this.videoPtr = System.IntPtr.Zero;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallStateQueueDef(CallStateQueueReq newType, AppCallInfo newData)
        {
            this.reqType = newType;
            this.callInformation = newData;
            this.conVidData = null;
            this.disVidData = null;
            this.videoPtr = System.IntPtr.Zero;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallStateQueueDef(CallStateQueueReq newType, ConnectVideoData newData)
        {
            this.reqType = newType;
            this.callInformation = null;
            this.conVidData = newData;
            this.disVidData = null;
            this.videoPtr = System.IntPtr.Zero;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallStateQueueDef(CallStateQueueReq newType, DisconnectVideoData newData)
        {
            this.reqType = newType;
            this.callInformation = null;
            this.conVidData = null;
            this.disVidData = newData;
            this.videoPtr = System.IntPtr.Zero;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CallStateQueueDef(CallStateQueueReq newType, IntPtr newData)
        {
            this.reqType = newType;
            this.callInformation = null;
            this.conVidData = null;
            this.disVidData = null;
            this.videoPtr = newData;
        }

        public CallStateQueueReq ReqType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.reqType; }
        }
        public AppCallInfo CallData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.callInformation; }
        }
        public ConnectVideoData ConVidData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.conVidData; }
        }
        public DisconnectVideoData DisVidData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.disVidData; }
        }
        public IntPtr VidPtr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.videoPtr; }
        }
    }   //  public class CallStateQueueDef
    #endregion //  class CallStateQueueDef

    #region  class AccUri
    /// <summary>
    /// Splits a string shaped like "Name" &lt;sip:user@host&gt; into its parts. fullName keeps the
    /// input as given; the parsed fields are set once by the constructor and are not refreshed if
    /// fullName changes.
    /// </summary>
    public class AccUri
    {
        public string fullName;
        public string name;
        public string domain;
        public string longName;
        public string dispName;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AccUri(string newAccUri)
        {
            // Parsing happens right away; a null argument fails inside decode at the first
            // IndexOf.
            this.fullName = newAccUri;
            this.decode();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void decode()
        {
            //  Parse out the Display Name
            string tempUrl = this.fullName;
            // Example "\"Bob\" <sip:bob@host>": the quotes sit at 0 and 4, so dispName is Bob, and
            // the rest becomes " <sip:bob@host>" for the steps below.
            int startPos = tempUrl.IndexOf('"');
            int endPos = 0;
            if (startPos >= 0)
            {
                endPos = tempUrl.IndexOf('"', startPos + 1);
                // A gap of 1 or less means no character between the quotes, so an empty display
                // name comes out empty.
                if ((endPos - startPos) > 1)
                {
                    this.dispName = tempUrl.Substring(startPos + 1, endPos - startPos - 1);
                }
                else
                {
                    this.dispName = "";
                }
                // With an opening quote but no closing one, endPos is -1, so Substring(0) keeps
                // the whole string and the URI parse still runs on it.
                tempUrl = tempUrl.Substring(endPos + 1);
            }
            else
            {
                this.dispName = "";
            }

            //  Parse out the Long Name
            startPos = tempUrl.IndexOf(':');
            // Takes the text between the first ':' and the first '>'. If there is no '>' (or it
            // sits at index 0), it takes everything after the colon. If there is no colon,
            // longName and then name and domain all end up empty. In the example, longName is
            // bob@host.
            if (startPos >= 0)
            {
                endPos = tempUrl.IndexOf('>');
                if (endPos > 0)
                {
                    tempUrl = tempUrl.Substring(startPos + 1, endPos - startPos - 1);
                }
                else
                {
                    tempUrl = tempUrl.Substring(startPos + 1);
                }
            }
            else
            {
                tempUrl = "";
            }

            this.longName = tempUrl;

            //  Parse out the Name and Domain
            startPos = tempUrl.IndexOf('@');
            // The '@' must have at least one character on each side; "bob@host" gives name bob and
            // domain host, while "@host" or "bob@" sets both to empty.
            if ((startPos > 0) && (startPos < (tempUrl.Length - 1)))
            {
                this.name = tempUrl.Substring(0, startPos);
                this.domain = tempUrl.Substring(startPos + 1);
            }
            else
            {
                this.name = "";
                this.domain = "";
            }
        }   //  decode()


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void code()
        {
        }   //  code()

        /// <summary>
        /// Hands back the four parsed parts through ref parameters, without fullName, which is
        /// readable directly as a public field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void getFields(ref string _dispName, ref string _name, ref string _domain, ref string _longName)
        {
            _dispName = this.dispName;
            _name = this.name;
            _domain = this.domain;
            _longName = this.longName;
        }
    }   //  public class AccUri
    #endregion //  class AccUri

    #endregion //  Call Information Datatypes
}
