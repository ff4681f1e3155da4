/*
 * A white-backed user control that runs designer setup, applies localized texts through
 * WindowsLanguageTextSearch, adds banner to its controls, and raises nextTab whenever
 * NextTabAction records a tab name.
 */
namespace SipPhone.LanmeniaII
{
    using System.Drawing;
    using System.Windows.Forms;
    using System;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;
    using Newtonsoft.Json;

    public partial class MainSplitControl : UserControl
    {
        #region Events
        public event EventHandler nextTab;
        #endregion

        #region Variables
        /// <summary>
        /// Holds the name from the latest NextTabAction call; it is set before nextTab fires.
        /// </summary>
        private string actualTab { get; set; }
        #endregion

        #region Constructor

        public MainSplitControl()
        {
            InitializeComponent();
            setAllLanguages();

            this.BackColor = Color.White;

            this.Controls.Add(banner);
        }

        #endregion

        #region SetLanguages

        private void setAllLanguages()
        {
            new WindowsLanguageTextSearch(this).runSearch();
        }

        #endregion SetLanguages

        #region Banner
        public void NextTabAction(string tabName)
        {
            actualTab = tabName;
            // Copying the delegate to a local keeps the null check and the call on the same value.
            var handler = this.nextTab;
            if (handler != null) handler(this, new EventArgs());
        }
        #endregion

    }
}
