using System;
using System.Windows.Forms;

namespace SipPhone.VippieII.WebApi
{
    /// <summary>The web service calls the main window offers to its panels.</summary>
    public interface IVippieIIWebApi
    {
        void getRatesNumber(string number, Action<WebApiDataGetCRnumber> outerDelegate, Control caller);
    }
}
