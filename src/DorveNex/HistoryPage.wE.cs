using SipPhone.App.Interfaces;
using SipPhone.VippieII.Common;
using System.Windows.Forms;

namespace DorveNex
{
    partial class MainForm
    {
    }
}
