using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace SipPhone.VippieII.Menus
{
    /// <summary>
    /// One section of the side menu: the section's own item on top and up to four sub-items below
    /// it, each an image button with a hover and a selected image and a small indicator mark. A
    /// click raises MainMenuEvent with the section and the item (0 is the section itself).
    /// </summary>
    internal class MainMenuSubMenu : XtraUserControl
    {
        private static readonly Color IndicatorColor = Color.FromArgb(248, 55, 87);
        private static readonly Color IndicatorBlinkColor = Color.FromArgb(252, 160, 175);

        private readonly LabelControl[] items = new LabelControl[5];
        private readonly Panel[] indicators = new Panel[5];
        private readonly Image[] images = new Image[5];
        private readonly Image[] hoverImages = new Image[5];
        private readonly Image[] selectedImages = new Image[5];
        private int subItemCount;
        private int itemHeight = 40;
        private int selectedItem = -1;

        public MainMenuSubMenu()
        {
            for (int i = 0; i < items.Length; i++)
            {
                LabelControl item = new LabelControl();
                item.AutoSizeMode = LabelAutoSizeMode.None;
                item.Appearance.ImageAlign = ContentAlignment.MiddleCenter;
                item.TextAlign = ContentAlignment.MiddleCenter;
                item.ForeColor = Color.White;
                item.Font = new Font(FontFamily.GenericSansSerif, 6.5f);
                item.Name = i == 0 ? "itemMain" : "itemSub" + i;
                item.Tag = i;
                item.Cursor = Cursors.Hand;
                item.Click += new EventHandler(Item_Click);

                Panel indicator = new Panel();
                indicator.Name = "indicator" + i;
                indicator.Size = new Size(8, 8);
                indicator.Visible = false;
                indicator.Enabled = false;
                item.Controls.Add(indicator);

                items[i] = item;
                indicators[i] = indicator;
                Controls.Add(item);
            }
            LayoutItems();
        }

        public MainMenuSelectionEnum MenuSelection { get; set; }

        public event MainMenuEventHandler MainMenuEvent;

        public void SetMainImage(Image image) { SetImage(0, image); }
        public void SetMainHoverImage(Image image) { SetHoverImage(0, image); }
        public void SetMainSelectedImage(Image image) { SetSelectedImage(0, image); }
        public void SetSub1Image(Image image) { SetImage(1, image); }
        public void SetSub1HoverImage(Image image) { SetHoverImage(1, image); }
        public void SetSub1SelectedImage(Image image) { SetSelectedImage(1, image); }
        public void SetSub2Image(Image image) { SetImage(2, image); }
        public void SetSub2HoverImage(Image image) { SetHoverImage(2, image); }
        public void SetSub2SelectedImage(Image image) { SetSelectedImage(2, image); }
        public void SetSub3Image(Image image) { SetImage(3, image); }
        public void SetSub3HoverImage(Image image) { SetHoverImage(3, image); }
        public void SetSub3SelectedImage(Image image) { SetSelectedImage(3, image); }
        public void SetSub4Image(Image image) { SetImage(4, image); }
        public void SetSub4HoverImage(Image image) { SetHoverImage(4, image); }
        public void SetSub4SelectedImage(Image image) { SetSelectedImage(4, image); }

        public void SetMainIndicator(int state) { SetIndicator(0, state); }
        public void SetSub1Indicator(int state) { SetIndicator(1, state); }
        public void SetSub2Indicator(int state) { SetIndicator(2, state); }
        public void SetSub3Indicator(int state) { SetIndicator(3, state); }
        public void SetSub4Indicator(int state) { SetIndicator(4, state); }

        public void SetCaption(string caption) { SetItemCaption(0, caption); }
        public void SetSub1Caption(string caption) { SetItemCaption(1, caption); }
        public void SetSub2Caption(string caption) { SetItemCaption(2, caption); }
        public void SetSub3Caption(string caption) { SetItemCaption(3, caption); }
        public void SetSub4Caption(string caption) { SetItemCaption(4, caption); }

        /// <summary>Shows this many sub-items (0 to 4) below the section's own item.</summary>
        public void SetSubItemCount(int count)
        {
            subItemCount = Math.Max(0, Math.Min(4, count));
            LayoutItems();
        }

        public void SetItemHeight(int height)
        {
            itemHeight = height;
            LayoutItems();
        }

        /// <summary>The selected item: -1 for none, 0 for the section itself, 1 to 4 for a sub-item.</summary>
        public int GetSubSelection()
        {
            return selectedItem;
        }

        /// <summary>
        /// Marks the given item as selected: -1 clears the section, 0 selects the section itself and
        /// a sub-item number selects the section together with that sub-item.
        /// </summary>
        public void SetSelection(int item)
        {
            selectedItem = item;
            for (int i = 0; i < items.Length; i++)
            {
                RefreshItemImages(i);
            }
        }

        /// <summary>
        /// 0 hides the item's mark; 1 and 2 show it in the two colours the menu alternates to make
        /// it blink.
        /// </summary>
        private void SetIndicator(int item, int state)
        {
            indicators[item].Visible = state != 0;
            indicators[item].BackColor = state == 2 ? IndicatorBlinkColor : IndicatorColor;
        }

        /// <summary>The caption is written on the item, over its picture, and is its tool tip.</summary>
        private void SetItemCaption(int item, string caption)
        {
            items[item].Text = caption;
            items[item].ToolTip = caption;
        }

        private void SetImage(int item, Image image)
        {
            images[item] = image;
            RefreshItemImages(item);
        }

        private void SetHoverImage(int item, Image image)
        {
            hoverImages[item] = image;
            RefreshItemImages(item);
        }

        private void SetSelectedImage(int item, Image image)
        {
            selectedImages[item] = image;
            RefreshItemImages(item);
        }

        private void RefreshItemImages(int item)
        {
            bool selected = selectedItem >= 0 && (item == 0 || item == selectedItem);
            Image normal = selected && selectedImages[item] != null ? selectedImages[item] : images[item];
            items[item].Appearance.Image = normal;
            items[item].Appearance.HoverImage = selected ? normal : hoverImages[item];
            items[item].Appearance.PressedImage = selectedImages[item];
            items[item].Font = new Font(items[item].Font, selected ? FontStyle.Bold : FontStyle.Regular);
        }

        private void LayoutItems()
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Visible = i <= subItemCount;
                items[i].SetBounds(0, Padding.Top + i * itemHeight, Width, itemHeight);
                indicators[i].Location = new Point(Math.Max(0, Width - indicators[i].Width - 2), 2);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutItems();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            LayoutItems();
        }

        /// <summary>
        /// The section's own item of a section with sub-items opens its first sub-item.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            int item = (int)((Control)sender).Tag;
            if (item == 0 && subItemCount > 0)
            {
                item = 1;
            }
            if (MainMenuEvent != null)
            {
                MainMenuEvent(this, new MainMenuEventArgs(MenuSelection, item));
            }
        }
    }
}
