using System.Drawing;

namespace SipPhone.VippieII.Common
{
    /// <summary>
    /// The main window as the point new windows are centred on: its centre, and the new centre a
    /// moved window reports.
    /// </summary>
    public interface IWindowCenterer
    {
        Point getWindowCenter();

        void setNewCenter(object sender, int x, int y);
    }
}
