using System.Drawing;

namespace ClientLayout
{
    /// <summary>
    /// The main window's panel sizes: the left panel (menu and lists) and the right panel (details) beside it, the
    /// splitter between them and the window's frame; whether the right panel shows; the window centre the login form
    /// opens on.
    /// </summary>
    internal class LayoutSizes
    {
        public int LeftPanelWidth = 346;
        public int MinRightPanelWidth = 200;
        public int SplitterWidth = 5;
        public int BorderWidth;
        public int BorderHeight = 33;
        public int MinContentHeight = 410;

        // The smallest and largest left panel, the right panel's width and whether it shows, the window centre.
        public int AGCHFMJMDENCJKOCPIEAHOLLBIOANOGNEONC = 198;
        public int DPGFMEBEGHANCAOPLGMMIGBHLPIGBHCHBEFK = 500;
        public int OLOMGIPCCEKDDLDFDABODCNAFFJAECMAENPD = 289;
        public bool EHDLOIKIECAIPINHHMOHDEHBMKAACINLANBO = true;
        public Point PIMEKGMLEDHNPNHDMLGJMFGHNHDAPHNMODAO;

        // The names the window's other parts use for the same sizes.
        public int OJHNAOPHANEONEEJFCPNGLAIENOENNPKPABN { get { return LeftPanelWidth; } set { LeftPanelWidth = value; } }
        public int JFOKIKIINLIHKMADEJJCEIDHDICNADGODCLD { get { return MinRightPanelWidth; } set { MinRightPanelWidth = value; } }
        public int HMIEBAIODOGNAEGECDBKKBPCBCPHDCMGKEMG { get { return SplitterWidth; } set { SplitterWidth = value; } }
        public int POEPJDBGJHJEJCEDLDAOEAGEDBOFKIANHHKL { get { return BorderWidth; } set { BorderWidth = value; } }
        public int MAHHJMIGBAJLFDDKMMNLNGIMBBLNEBBMKEEK { get { return BorderHeight; } set { BorderHeight = value; } }
        public int JMNKJHFFNFHKCFMFKPHHHCAHEEPDABOKBIIL { get { return MinContentHeight; } set { MinContentHeight = value; } }

        /// <summary>The window's width for these sizes: the left panel, and the right one while it shows.</summary>
        public int EPDFIDIGCGHCALKHDBOKPCKCLENDKJEIALCM()
        {
            return LeftPanelWidth + BorderWidth + (EHDLOIKIECAIPINHHMOHDEHBMKAACINLANBO ? SplitterWidth + OLOMGIPCCEKDDLDFDABODCNAFFJAECMAENPD : 0);
        }
    }
}
