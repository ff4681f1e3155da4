// Stand-in for the DevExpress UI library (not served by any registry): only the members the program uses,
// over plain Windows Forms. It draws no skins; appearance values go to the real control properties.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceOptions
    {
        /// <summary>
        /// Nothing here sets these flags: setting BackColor, ForeColor, Font or Image leaves them
        /// false, while in DevExpress setting an appearance value turns its Use flag on.
        /// </summary>
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;

        public TextOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set
            {
                hAlignment = value;
                // Only a Label owner is realigned; for any other owner the alignment is just
                // stored, unlike DevExpress, which aligns the text of its editors by it.
                Label label = owner.Owner as Label;
                if (label != null)
                    label.TextAlign = value == HorzAlignment.Center ? ContentAlignment.MiddleCenter
                        : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>Appearance values of a control; the ones Windows Forms has are written to the owner control.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Font font;
        private Image image;

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        public Control Owner { get { return owner; } }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Color BackColor2 { get; set; }

        public Color BorderColor { get; set; }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                // A translucent color is only stored when the owner is a form, since a Windows
                // Forms form throws on a transparent BackColor.
                if (owner != null && !value.IsEmpty && (value.A == 255 || !(owner is Form)))
                    owner.BackColor = value;
            }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                if (owner != null && !value.IsEmpty && value.A == 255)
                    owner.ForeColor = value;
            }
        }

        public Font Font
        {
            get { return font ?? (owner != null ? owner.Font : Control.DefaultFont); }
            set
            {
                font = value;
                // A form's appearance font is its caption's; given to the form it would pass on to every control on it.
                if (owner != null && value != null && !(owner is Form))
                    owner.Font = value;
            }
        }

        public virtual Image Image
        {
            get { return image; }
            set
            {
                image = value;
                if (owner is Label)
                    ((Label)owner).Image = value;
                else if (owner != null && !(owner is Form))
                    owner.BackgroundImage = value;
            }
        }
    }
}

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();

        public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

        public string SkinName { get; set; }

        public void Assign(UserLookAndFeel source)
        {
            if (source != null)
                SkinName = source.SkinName;
        }
    }

    public class DefaultLookAndFeel : System.ComponentModel.Component
    {
        public DefaultLookAndFeel()
        {
            LookAndFeel = new UserLookAndFeel();
        }

        public DefaultLookAndFeel(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}

namespace DevExpress.Skins
{
    /// <summary>Skins are not drawn by this stand-in: enabling and registering them changes nothing.</summary>
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();

        public static SkinManager Default { get { return defaultManager; } }

        public static void EnableFormSkins()
        {
        }

        public void RegisterAssembly(System.Reflection.Assembly assembly)
        {
        }
    }
}
