// Stand-in for the DevExpress tab control (not served by any registry), over System.Windows.Forms.TabControl.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            Appearance = new AppearanceObject(this);
        }

        public new AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Only stored, as is HeaderAutoFill: the tab control's border and header widths don't
        /// change, unlike DevExpress, which applies both.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        public DefaultBoolean HeaderAutoFill { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        /// <summary>False hides the tab headers, so pages are switched from code only.</summary>
        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                if (value == DefaultBoolean.False)
                {
                    base.Appearance = TabAppearance.FlatButtons;
                    ItemSize = new Size(0, 1);
                    SizeMode = TabSizeMode.Fixed;
                }
                else
                {
                    base.Appearance = TabAppearance.Normal;
                    SizeMode = TabSizeMode.Normal;
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XtraTabPageAppearance
    {
        public XtraTabPageAppearance(Control owner)
        {
            PageClient = new AppearanceObject(owner);
        }

        public AppearanceObject PageClient { get; private set; }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
            Appearance = new XtraTabPageAppearance(this);
        }

        public XtraTabPageAppearance Appearance { get; private set; }
    }
}
