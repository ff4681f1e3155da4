using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ABNDNJFKKMEGNJIMPBKFKABHFNFJCGAEDBBP
{
    /// <summary>The answer that lists the logins whose avatar changed (WebGetAvatars).</summary>
    public interface GECPLCDHLICPECNNBAJEELCEKKKHMNFGOCAP
    {
        int ResCode { get; }

        List<ATcheck> PHPPECFKBBEPJLKCGPMNBGEPIGIJBCGLLMGC();
    }
}
