using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Panels
{
    /// <summary>
    /// The first-start tour: five pages of short notes, the first three in a small box beside the
    /// menu and the last two in a large one. Next raises Finished and Skip raises Skipped; the
    /// window decides which page follows.
    /// </summary>
    internal class TutorialPanel : XtraUserControl
    {
        public const int PageCount = 5;
        private static readonly Size SmallSize = new Size(180, 130);
        private static readonly Size LargeSize = new Size(300, 200);

        private readonly LabelControl lblText = new LabelControl();
        private readonly LabelControl btnNext;
        private readonly LabelControl btnSkip;
        private int page;

        public TutorialPanel()
        {
            lblText.Name = "lblText";
            lblText.Dock = DockStyle.Fill;
            lblText.AutoSizeMode = LabelAutoSizeMode.None;
            lblText.Padding = new Padding(8);

            btnNext = PanelLabels.Button("btnNext", Resources.TutorialNextText(), delegate(object sender, EventArgs e) { if (Finished != null) Finished(this, e); });
            btnSkip = PanelLabels.Button("btnSkip", Resources.TutorialSkipText(), delegate(object sender, EventArgs e) { if (Skipped != null) Skipped(this, e); });

            Controls.Add(lblText);
            Controls.Add(PanelLabels.ButtonRow(btnNext, btnSkip));
        }

        public object Model { get; set; }

        public object Presenter { get; set; }

        public event EventHandler Finished;

        public event EventHandler Skipped;

        /// <summary>
        /// Shows the given page (1 to 5) at the point, in the window's coordinates, beside the list
        /// it explains. False, with nothing shown, for a page outside the tour.
        /// </summary>
        public bool ShowPage(object list, Point location, int pageIndex)
        {
            if (pageIndex < 1 || pageIndex > PageCount)
                return false;
            page = pageIndex;
            Size = pageIndex <= 3 ? SmallSize : LargeSize;
            Location = location;
            lblText.Text = Resources.TutorialPageText(pageIndex);
            Show();
            BringToFront();
            return true;
        }

        /// <summary>The page shown; 0 while the tour is hidden.</summary>
        public int GetPage()
        {
            return Visible ? page : 0;
        }
    }
}
