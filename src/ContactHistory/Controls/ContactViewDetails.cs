/*
 * A contact detail view built on ContactItemDisplayBase that only sets a grey background and a
 * fixed 549 by 126 size, applied once from the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SipPhone.Common.Contacts;

namespace ContactHistory.Controls
{
    class ContactViewDetails :ContactItemDisplayBase
    {
        private IContainer components;
        
        /// <summary>
        /// The designer container is released only on an explicit dispose, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Appearance.BackColor = Color.FromArgb(216, 217, 219);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = "ContactViewDetails";
            this.Size = new Size(549, 126);
            base.ResumeLayout(false);
        }
        
        public ContactViewDetails()
        {
            this.InitializeComponent();
        }
    }
}
