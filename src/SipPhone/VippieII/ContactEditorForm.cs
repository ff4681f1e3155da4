using System;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using SipPhone.VippieII.Properties;
using Newtonsoft.Json;

namespace SipPhone.VippieII
{
    partial class PersonalDataPanel : XtraUserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnQueueTimer(object sender, EventArgs e)
        {
            // A file is taken from the queue only once the previous one is deleted, so one file is
            // handled per tick.
            if (String.IsNullOrEmpty(_fileName) && _queue.Count > 0)
            {
                _fileName = _queue.Dequeue();
            }

            if (String.IsNullOrEmpty(_fileName))
            {
                _queueTimer.Stop();
            }

            try
            {
                // If the delete throws, _fileName is kept and the same file is retried on the next
                // tick before any other queued file.
                File.Delete(_fileName);
                _fileName = "";
            }
            catch { }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTypeOfTimeChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder state with no time type chosen, so it takes _validColor.
            // Other choices use the email field's text colour.
            if (typeOfTime.SelectedIndex == 0)
            {
                typeOfTime.Properties.Appearance.ForeColor = _validColor;   
            }
            else
            {
                typeOfTime.Properties.Appearance.ForeColor = this.email.Properties.Appearance.ForeColor;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEmailDateChanged(object sender, EventArgs e)
        {
            var value = date.DateTime;
            // Years before 1900 count as no date set.
            if (value.Year < 1900)
            {
                date.Properties.Appearance.ForeColor = _validColor;
            }
            else
            {
                date.Properties.Appearance.ForeColor = this.email.Properties.Appearance.ForeColor;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnNumberChanged(object sender, EventArgs e)
        {
            // The restricted-number text is the placeholder for a withheld caller.
            if (sender_callerid.Text == Resources.ContactsRestricted)
            {
                sender_callerid.Properties.Appearance.ForeColor = _validColor;
            }
            else
            {
                sender_callerid.Properties.Appearance.ForeColor = this.email.Properties.Appearance.ForeColor;
            }
        }
    }
}
