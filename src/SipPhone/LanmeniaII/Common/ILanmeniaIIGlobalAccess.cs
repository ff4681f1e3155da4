using SipPhone.Common.Contacts;

namespace SipPhone.LanmeniaII.Common
{
    /// <summary>What the main window offers to the call and settings panels.</summary>
    public interface ILanmeniaIIGlobalAccess
    {
        bool vgaCallContactAudio(Contact contact, bool isConference);
    }
}
