using System;

namespace SipPhone.Common.Delegates
{
    /// <summary>
    /// A dialpad button press: the button (a SipPhone.VippieII.Common.enumDialpadButton value) and
    /// the text it gives, the key's character for a key or the typed number for the call, message
    /// and video buttons.
    /// </summary>
    public class DialpadEventArgs : EventArgs
    {
        public DialpadEventArgs(int dpButton, string strNumber)
        {
            DpButton = dpButton;
            StrNumber = strNumber;
        }

        public int DpButton { get; private set; }

        public string StrNumber { get; private set; }
    }
}
