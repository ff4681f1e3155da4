/*
 * Three requests to the web API for the signed-in user's profile, each built on a base class given
 * the login, user name, password and a handler name. UpdateProfileRequest sends a ContactClass,
 * UploadAvatarRequest posts a file, and GetProfileRequest sends nothing. The reading requests
 * override processResult, and their getters return what the last parse stored.
 */
using System;
using System.Collections.Generic;
using SipPhone.CommApp.WebApiClient;
using SipPhone.VippieII.WebApi;

namespace ProfileApi
{
    /// <summary>Saves the user's profile.</summary>
    public class UpdateProfileRequest : WebApiDataBaseString<UpdateProfileRequest>, PersonalDataResult
    {
        public UpdateProfileRequest(string login, string userName, string password, ContactClass profile) : base(login, userName, password, "profile_update.ashx", profile)
        {
        }
    }

    /// <summary>Uploads a picture file as the user's avatar; the answer is the time the avatar changed.</summary>
    public class UploadAvatarRequest : WebApiDataBaseSendFile<UploadAvatarRequest>, AvatarUploadResult
    {
        private string path;
        private Dictionary<string, DateTime> changed;

        public UploadAvatarRequest(string login, string userName, string password, string path) : base(login, userName, password, "avatar_upload.ashx")
        {
            this.path = path;
        }

        public string GetFileName()
        {
            return path;
        }

        public DateTime GetAvatarChangeTime()
        {
            DateTime time;
            // Reads the change time stored under the key "t". With no parsed answer, or no such
            // key, the result is DateTime.MinValue, which a caller can test for.
            return changed != null && changed.TryGetValue("t", out time) ? time : DateTime.MinValue;
        }

        /// <summary>
        /// The base class reads the file to send from here. It is the same path GetFileName
        /// returns.
        /// </summary>
        protected override string getFilePath()
        {
            return path;
        }

        protected override int processResult(string json)
        {
            // parse's result code is passed back as this request's result. The dictionary it fills
            // is what GetAvatarChangeTime reads.
            return parse(json, out changed);
        }
    }

    /// <summary>Reads the user's profile.</summary>
    public class GetProfileRequest : WebApiDataBaseString<GetProfileRequest>
    {
        private ContactClass profile;

        public GetProfileRequest(string login, string userName, string password) : base(login, userName, password, "profile.ashx", null)
        {
        }

        /// <summary>The profile read; null before an answer or after a failed one.</summary>
        public ContactClass GetProfile()
        {
            return profile;
        }

        protected override int processResult(string json)
        {
            // The profile GetProfile returns is whatever this parse stores.
            return parse(json, out profile);
        }
    }
}
