using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>The answer that lists the logins whose avatar changed (WebGetAvatars).</summary>
    public interface AvatarChangesResponse
    {
        int ResCode { get; }

        List<ATcheck> getChangedAvatars();
    }
}
