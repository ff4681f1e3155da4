using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;
using SipPhone.VippieII.Contacts;
using System.Net.Sockets;
using SipPhone.Common;
using SipPhone.Common.Logger;
using SipPhone.Common.Contacts;
using SipPhone.VippieII.Chat;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
    }
}
