/*
 * A thin pink strip with one centred label that the user clicks to ask for more items; the click
 * is raised again as ShowMoreClick with the panel as sender. The label text starts as "..." and is
 * replaced by a resource string, so ApplyLocalization has to run after InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SipPhone.VippieII.Properties;

namespace History
{
    class PanelShowMore : XtraUserControl
    {
        private IContainer components;
        
        private LabelControl btnMore;
        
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
            this.btnMore = new LabelControl();
            base.SuspendLayout();

            // btnMore
            this.btnMore.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnMore.Appearance.Font = new Font("Century Gothic", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnMore.Appearance.ForeColor = Color.White;
            this.btnMore.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.btnMore.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.btnMore.BorderStyle = BorderStyles.NoBorder;
            this.btnMore.Location = new Point(126, 1);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new Size(167, 16);
            this.btnMore.TabIndex = 1;
            this.btnMore.Text = "...";
            this.btnMore.Click += this.btnMore_Click;
            
            // PanelShowMore
            this.Appearance.BackColor = Color.FromArgb(251, 49, 106);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnMore);
            this.DoubleBuffered = true;
            this.Name = "PanelShowMore";
            this.Size = new Size(298, 21);
            base.ResumeLayout(false);
        }
        
        public event EventHandler ShowMoreClick;
        
        public PanelShowMore()
        {
            this.InitializeComponent();
            ApplyLocalization();
        }
        
        internal void ApplyLocalization()
        {
            this.btnMore.Text = Resources.JHNEMCGKBAKIEHCBLCOLLIGALDBBFNCPMADC();
        }
        
        private void btnMore_Click(object sender, EventArgs e)
        {
            // With no subscribers, a click does nothing.
            if (ShowMoreClick != null)
            {
                ShowMoreClick(this, e);
            }
        }
    }
}
