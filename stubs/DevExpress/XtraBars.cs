// Stand-in for the DevExpress ribbon form (not served by any registry): a plain Form that draws no skin.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : Form
    {
        public RibbonForm()
        {
            Appearance = new AppearanceObject(this);
        }

        public DefaultBoolean AllowFormGlass { get; set; }

        public AppearanceObject Appearance { get; private set; }
    }
}
