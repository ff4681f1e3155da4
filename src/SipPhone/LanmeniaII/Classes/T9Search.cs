namespace SipPhone.LanmeniaII.Classes
{
    /// <summary>
    /// The text typed on the keypad so far (entireText) and the text a list entry is matched with
    /// (variantsText).
    /// </summary>
    public class T9Search
    {
        public string entireText = "";
        public string variantsText = "";
    }
}
