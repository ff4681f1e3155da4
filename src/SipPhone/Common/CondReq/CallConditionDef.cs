namespace SipPhone.Common.CondReq
{
    /// <summary>
    /// A call action held back until a condition on the other calls is met: the call and whether it is answered
    /// with video.
    /// </summary>
    public class CallConditionDef
    {
        public string call_id;
        public bool withVideo;
    }
}
