namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>The answer to adding a contact: the contact as the service stored it (WebApiDataContactAdd).</summary>
    public interface ContactAddResponse
    {
        int ResCode { get; }

        CTcontact getAddedContact();
    }
}
