using System;
using SipPhone.CommApp.WebApiClient;

namespace SipPhone.VippieII.WebApi
{
    /// <summary>The answer to reading the voicemail settings (WebApiDataVoicemail).</summary>
    public interface WebApiDataGetVoicemail
    {
        int ResCode { get; }
    }

    /// <summary>The answer to saving the user's personal data (ProfileApi.UpdateProfileRequest).</summary>
    public interface PersonalDataResult
    {
        int ResCode { get; }
    }

    /// <summary>The answer to uploading the user's avatar (ProfileApi.UploadAvatarRequest): the file sent and the change time.</summary>
    public interface AvatarUploadResult
    {
        int ResCode { get; }

        string GetFileName();

        DateTime GetAvatarChangeTime();
    }

    /// <summary>Deletes the user's avatar from the service.</summary>
    public class AvatarDeleteRequest : WebApiDataBaseString<AvatarDeleteRequest>
    {
        public AvatarDeleteRequest(string login, string userName, string password) : base(login, userName, password, "avatar_delete.ashx", null)
        {
        }
    }
}
