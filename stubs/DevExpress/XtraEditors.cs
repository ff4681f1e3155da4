// Stand-in for the DevExpress editors (not served by any registry): thin subclasses of the matching
// Windows Forms controls with only the members the program uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum DateEditCalendarViewType { MonthInfo, YearInfo, YearsInfo, YearsGroupInfo }
}

namespace DevExpress.XtraEditors.Popup
{
    public class PopupDateEditForm : Form
    {
        public PopupDateEditForm()
        {
            Calendar = new DateEditCalendar();
        }

        public DateEditCalendar Calendar { get; private set; }
    }

    public class DateEditCalendar
    {
        public DateEditCalendarViewType View { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                // Every style but NoBorder, Default included, gives the single line border: the
                // stub draws none of the other DevExpress border styles.
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Label appearance: the image shown follows the mouse (hover, pressed) and the Enabled state.</summary>
    public class LabelAppearanceObject : AppearanceObject
    {
        private readonly LabelControl label;
        private Image image;
        private Image hoverImage;
        private Image pressedImage;
        private Image disabledImage;

        public LabelAppearanceObject(LabelControl owner) : base(owner)
        {
            label = owner;
        }

        public override Image Image
        {
            get { return image; }
            set { image = value; label.RefreshImage(); }
        }

        public Image HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; label.RefreshImage(); }
        }

        public Image PressedImage
        {
            get { return pressedImage; }
            set { pressedImage = value; label.RefreshImage(); }
        }

        public Image DisabledImage
        {
            get { return disabledImage; }
            set { disabledImage = value; label.RefreshImage(); }
        }

        public ContentAlignment ImageAlign
        {
            get { return label.ImageAlign; }
            set { label.ImageAlign = value; }
        }

        public int ImageIndex
        {
            get { return label.ImageIndex; }
            set { label.ImageIndex = value; }
        }
    }

    public class LabelControl : Label
    {
        private static readonly ToolTip toolTips = new ToolTip();
        private LabelAutoSizeMode autoSizeMode;
        private BorderStyles borderStyle;
        private string toolTip;
        private bool hovered;
        private bool pressed;

        public LabelControl()
        {
            Appearance = new LabelAppearanceObject(this);
            MouseEnter += delegate { hovered = true; RefreshImage(); };
            MouseLeave += delegate { hovered = false; pressed = false; RefreshImage(); };
            MouseDown += delegate { pressed = true; RefreshImage(); };
            MouseUp += delegate { pressed = false; RefreshImage(); };
            EnabledChanged += delegate { RefreshImage(); };
        }

        public LabelAppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Only stored: no line is drawn with it here in any case.
        /// </summary>
        public Color LineColor { get; set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                // Vertical turns auto-size off, so the label keeps the height it is given; a
                // DevExpress label in Vertical mode wraps its text and grows in height to fit it.
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
            }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                toolTips.SetToolTip(this, value);
            }
        }

        internal void RefreshImage()
        {
            Image shown = Appearance.Image;
            if (!Enabled && Appearance.DisabledImage != null)
                shown = Appearance.DisabledImage;
            else if (pressed && Appearance.PressedImage != null)
                shown = Appearance.PressedImage;
            else if (hovered && Appearance.HoverImage != null)
                shown = Appearance.HoverImage;
            if (!ReferenceEquals(Image, shown))
                Image = shown;
        }
    }

    /// <summary>Editor settings of a TextEdit; appearance and border go to the text box itself.</summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly Control owner;
        private BorderStyles borderStyle;

        public RepositoryItemTextEdit(Control owner)
        {
            this.owner = owner;
            Appearance = new AppearanceObject(owner);
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Only stored: an empty box shows no prompt here, whereas DevExpress draws this text in
        /// the empty editor.
        /// </summary>
        public string NullValuePrompt { get; set; }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                TextBoxBase box = owner as TextBoxBase;
                if (box != null)
                    box.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    public class RepositoryItemComboBox
    {
        public RepositoryItemComboBox(Control owner)
        {
            Appearance = new AppearanceObject(owner);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }

    public class RepositoryItemDateEdit
    {
        private readonly DateTimePicker owner;

        public RepositoryItemDateEdit(DateTimePicker owner)
        {
            this.owner = owner;
            Appearance = new AppearanceObject(owner);
        }

        public AppearanceObject Appearance { get; private set; }

        public DateTime MaxValue
        {
            get { return owner.MaxDate; }
            set { owner.MaxDate = value; }
        }
    }

    /// <summary>A date picker whose value may also be empty (null) or a prompt text, as the DevExpress editor allows.</summary>
    public class DateEdit : DateTimePicker, Utils.Win.IPopupControl
    {
        private object editValue;

        public DateEdit()
        {
            Properties = new RepositoryItemDateEdit(this);
            Format = DateTimePickerFormat.Custom;
            EditValue = null;
            ValueChanged += delegate { if (!(editValue is DateTime) || (DateTime)editValue != Value) SetEditValue(Value); };
            DropDown += delegate { if (Popup != null) Popup(this, EventArgs.Empty); };
        }

        public event EventHandler Popup;

        public RepositoryItemDateEdit Properties { get; private set; }

        /// <summary>
        /// Always null: the drop-down calendar of the Windows Forms picker is no Form, while the
        /// DevExpress date editor gives its popup window here.
        /// </summary>
        public Form PopupWindow { get { return null; } }

        /// <summary>The chosen date; DateTime.MinValue while the editor is empty.</summary>
        public DateTime DateTime
        {
            get { return editValue is DateTime ? (DateTime)editValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (value is DateTime && (DateTime)value >= MinDate && (DateTime)value <= MaxDate)
                    Value = (DateTime)value;
                SetEditValue(value);
            }
        }

        private void SetEditValue(object value)
        {
            editValue = value;
            CustomFormat = value is DateTime ? "yyyy-MM-dd" : "'" + (value == null ? "" : value.ToString().Replace("'", "")) + "'";
        }
    }

    public class SplitterControl : Splitter
    {
        public SplitterControl()
        {
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
