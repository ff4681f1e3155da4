/*
 * Builds the keypad page in code. It has a contact name, a number box, a rate line, a 3 by 4 grid
 * of keys and a row of three action buttons. All the buttons are labels that share Button_Click.
 * Each button carries its enumDialpadButton in Tag, and the handler treats values from eDBnum0 up
 * as keys that append to the number; the others pass on the whole number. Every change to the
 * number asks the hosting form for the rate, if the form implements IVippieIIWebApi. The rate is
 * shown only if the answer still matches the typed text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using SipPhone.Common.Contacts;
using SipPhone.Common.Delegates;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Properties;
using SipPhone.VippieII.WebApi;
using Vippie.MainWindow.Common;

namespace Vippie.MainWindow.Dialpad
{
    /// <summary>
    /// The keypad page: the typed number above twelve keys and the call, message and video
    /// buttons. A key adds its character to the number and raises KeyPressed with that character;
    /// the three buttons raise KeyPressed with the whole typed number.
    /// </summary>
    internal class DialpadControl : XtraUserControl
    {
        /// <summary>
        /// KeyTexts and KeyButtons are parallel arrays: entry i of one goes with entry i of the
        /// other. Both must keep twelve entries in keypad order.
        /// </summary>
        private static readonly string[] KeyTexts = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", "0", "#" };
        private static readonly enumDialpadButton[] KeyButtons = {
            enumDialpadButton.eDBnum1, enumDialpadButton.eDBnum2, enumDialpadButton.eDBnum3,
            enumDialpadButton.eDBnum4, enumDialpadButton.eDBnum5, enumDialpadButton.eDBnum6,
            enumDialpadButton.eDBnum7, enumDialpadButton.eDBnum8, enumDialpadButton.eDBnum9,
            enumDialpadButton.eDBast, enumDialpadButton.eDBnum0, enumDialpadButton.eDBhas };

        private readonly LabelControl lblContact = new LabelControl();
        private readonly TextEdit txtNumber = new TextEdit();
        private readonly LabelControl lblCallCost = new LabelControl();
        private readonly TableLayoutPanel keys = new TableLayoutPanel();
        private readonly FlowLayoutPanel actions = new FlowLayoutPanel();
        private Contact contact;

        public DialpadControl()
        {
            lblContact.Dock = DockStyle.Top;
            lblContact.AutoSizeMode = LabelAutoSizeMode.None;
            lblContact.Height = 20;
            lblContact.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            txtNumber.Name = "txtNumber";
            txtNumber.Dock = DockStyle.Top;
            txtNumber.TextAlign = HorizontalAlignment.Center;
            txtNumber.Font = new Font(FontFamily.GenericSansSerif, 16f);
            txtNumber.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // AppendText and resetDialpad both change the text, so every key press and every reset
            // also runs updateCallCost.
            txtNumber.TextChanged += delegate { updateCallCost(); };

            lblCallCost.Dock = DockStyle.Top;
            lblCallCost.AutoSizeMode = LabelAutoSizeMode.None;
            lblCallCost.Height = 18;
            lblCallCost.ForeColor = ConfigurationSettings.Default.DIALPAD_RATE_COLOR;
            lblCallCost.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            keys.Dock = DockStyle.Fill;
            keys.ColumnCount = 3;
            keys.RowCount = 4;
            for (int i = 0; i < 3; i++)
                keys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
            for (int i = 0; i < 4; i++)
                keys.RowStyles.Add(new RowStyle(SizeType.Percent, 25f));
            for (int i = 0; i < KeyTexts.Length; i++)
            {
                // i % 3 gives the column and i / 3 the row. For example, index 10, the "0" key,
                // goes in column 1 of row 3.
                keys.Controls.Add(CreateButton("btnKey" + KeyTexts[i], KeyTexts[i], KeyButtons[i]), i % 3, i / 3);
            }

            actions.Dock = DockStyle.Bottom;
            actions.Height = 44;
            actions.FlowDirection = FlowDirection.LeftToRight;
            actions.Controls.Add(CreateButton("btnAudio", "Call", enumDialpadButton.eDBaudio));
            actions.Controls.Add(CreateButton("btnChat", "Message", enumDialpadButton.eDBchat));
            actions.Controls.Add(CreateButton("btnVideo", "Video", enumDialpadButton.eDBvideo));

            // Docked controls are laid out from the last one added, so lblContact ends up on top,
            // followed by txtNumber and lblCallCost. The actions row goes to the bottom, and keys,
            // added first, fills the space left over.
            Controls.Add(keys);
            Controls.Add(actions);
            Controls.Add(lblCallCost);
            Controls.Add(txtNumber);
            Controls.Add(lblContact);
        }

        /// <summary>The contact the number is dialled for; its name is shown above the number.</summary>
        public Contact Contact
        {
            get { return contact; }
            set
            {
                contact = value;
                // A null contact clears the name line instead of failing.
                lblContact.Text = value == null ? "" : value.DisplayName;
            }
        }

        public object Model { get; set; }

        public object Presenter { get; set; }

        public event EventHandler<DialpadEventArgs> KeyPressed;

        /// <summary>Empties the typed number and its call cost.</summary>
        public void resetDialpad()
        {
            // This triggers TextChanged, and updateCallCost then clears the cost and stops because
            // the number is empty. The next line also clears the cost, so the reset holds either
            // way.
            txtNumber.Text = "";
            lblCallCost.Text = "";
        }

        /// <summary>
        /// Asks the window's web service for the rate of the typed number and shows it below the
        /// number; nothing is shown for an empty number or outside a window that offers rates.
        /// </summary>
        public void updateCallCost()
        {
            lblCallCost.Text = "";
            // FindForm gives null while the control is not on a form. That null, like a form that
            // is not an IVippieIIWebApi, skips the request.
            IVippieIIWebApi webApi = FindForm() as IVippieIIWebApi;
            if (webApi == null || txtNumber.Text.Length == 0)
                return;
            // The answer comes back through ShowCallCost, and this control is passed as the
            // caller.
            webApi.getRatesNumber(txtNumber.Text, new Action<WebApiDataGetCRnumber>(ShowCallCost), this);
        }

        private void ShowCallCost(WebApiDataGetCRnumber rate)
        {
            // Answers are ignored if they have a code other than 200, carry no result, or are for
            // a number that does not end with the cleaned current text. The last check drops
            // replies for an entry that has since changed.
            if (rate.ResCode != 200 || rate.getResult() == null || !rate.getNumber().EndsWith(NumberUtils.cleanNumber(txtNumber.Text)))
                return;
            // The rate is formatted with two decimals after the currency character, so 1.2 shows
            // as 1.20.
            lblCallCost.Text = ConfigurationSettings.Default.CURRENCY_CHAR + rate.getResult().cr.r.ToString("0.00");
        }

        private LabelControl CreateButton(string name, string text, enumDialpadButton button)
        {
            LabelControl label = PanelLabels.Button(name, text, new EventHandler(Button_Click));
            label.Tag = button;
            label.Size = new Size(90, 40);
            // Keys fill their grid cells, while the action buttons keep their 90 by 40 size in the
            // flow row.
            label.Dock = button >= enumDialpadButton.eDBnum0 ? DockStyle.Fill : DockStyle.None;
            return label;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // Only labels made by CreateButton use this handler, so Tag always holds an
            // enumDialpadButton here.
            enumDialpadButton button = (enumDialpadButton)((Control)sender).Tag;
            string text;
            if (button >= enumDialpadButton.eDBnum0)
            {
                text = ((Control)sender).Text;
                // The key's own text is appended, and that change starts a new rate request.
                txtNumber.AppendText(text);
            }
            else
            {
                text = txtNumber.Text;
            }
            CommonLogger.Debug("DialpadControl, Button_Click: " + button.ToString());
            if (KeyPressed != null)
                KeyPressed(this, new DialpadEventArgs((int)button, text));
        }
    }
}
