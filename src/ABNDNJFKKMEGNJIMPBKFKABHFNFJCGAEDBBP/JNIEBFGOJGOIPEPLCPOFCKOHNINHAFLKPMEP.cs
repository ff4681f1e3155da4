using SipPhone.CommApp.WebApiClient;

namespace ABNDNJFKKMEGNJIMPBKFKABHFNFJCGAEDBBP
{
    /// <summary>The answer to adding a contact: the contact as the service stored it (WebApiDataContactAdd).</summary>
    public interface JNIEBFGOJGOIPEPLCPOFCKOHNINHAFLKPMEP
    {
        int ResCode { get; }

        CTcontact KNCHPJOIEIKJOEIADMHJAELPNFPONKMFNNCD();
    }
}
