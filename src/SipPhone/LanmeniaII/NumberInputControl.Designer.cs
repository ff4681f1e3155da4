namespace SipPhone.LanmeniaII
{
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    partial class NumberInputControl
    {
        /// <summary>The texts of the entries that match what is typed.</summary>
        private class SearchList : ListBox
        {
            public void Clear()
            {
                Items.Clear();
            }
        }

        private TextEdit textEditNumber;
        private SearchList listSearch;

        private void InitializeComponent()
        {
            this.textEditNumber = new TextEdit();
            this.listSearch = new SearchList();
            this.SuspendLayout();

            // textEditNumber
            this.textEditNumber.Dock = DockStyle.Top;
            this.textEditNumber.Name = "textEditNumber";
            this.textEditNumber.Size = new Size(320, 20);
            this.textEditNumber.TabIndex = 0;

            // listSearch
            this.listSearch.Dock = DockStyle.Fill;
            this.listSearch.Name = "listSearch";
            this.listSearch.TabIndex = 1;

            // NumberInputControl
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listSearch);
            this.Controls.Add(this.textEditNumber);
            this.Name = "NumberInputControl";
            this.Size = new Size(320, 240);
            this.ResumeLayout(false);
        }
    }
}
