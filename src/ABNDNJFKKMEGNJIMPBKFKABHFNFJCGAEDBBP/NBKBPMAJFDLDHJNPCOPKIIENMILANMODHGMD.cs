using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;

namespace ABNDNJFKKMEGNJIMPBKFKABHFNFJCGAEDBBP
{
    /// <summary>The answer that lists the user's contacts (WebGetGroupContact).</summary>
    public interface NBKBPMAJFDLDHJNPCOPKIIENMILANMODHGMD
    {
        int ResCode { get; }

        List<CTcontact> KNFNGEHKAPBKCPJHDFMHHEFECAFKDBKIFMJH();
    }
}
