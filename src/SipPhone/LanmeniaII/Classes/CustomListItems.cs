namespace SipPhone.LanmeniaII.Classes
{
    /// <summary>An entry of a number list: a name (text1) and its number (text2).</summary>
    public class CustomListItems
    {
        public string text1 = "";
        public string text2 = "";
    }
}
