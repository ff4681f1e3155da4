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
        public int MinLeftPanelWidth = 198;
        public int MaxLeftPanelWidth = 500;
        public int RightPanelWidth = 289;
        public bool RightPanelShown = true;
        public Point WindowCenter;

        /// <summary>The window's width for these sizes: the left panel, and the right one while it shows.</summary>
        public int GetWindowWidth()
        {
            return LeftPanelWidth + BorderWidth + (RightPanelShown ? SplitterWidth + RightPanelWidth : 0);
        }
    }
}
