namespace SipPhone.LanmeniaII.Classes
{
    /// <summary>An entry of a number list: a name and its number.</summary>
    public class CustomListItems
    {
        public string name = "";
        public string number = "";
    }
}
