using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>The answer that lists the user's contacts (WebGetGroupContact).</summary>
    public interface GroupContactResponse
    {
        int ResCode { get; }

        List<CTcontact> getContacts();
    }
}
