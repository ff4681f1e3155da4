/*
 * Event handlers for the personal data panel. A timer handler deletes queued files one per tick.
 * The other handlers recolour the gender, birth date and phone fields: `_validColor` when a field
 * holds its unset or restricted value, and the email field's text colour otherwise.
 */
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
        /// <summary>
        /// Each tick deletes at most one file. `_fileName` keeps the pending path between ticks, so
        /// if `File.Delete` throws, the same path is tried again on the next tick before the queue
        /// moves on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeleteFilesTimer(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(_fileName) && filesToDelete.Count > 0)
            {
                _fileName = filesToDelete.Dequeue();
            }

            // With no pending path and an empty queue, the timer is stopped.
            if (String.IsNullOrEmpty(_fileName))
            {
                deleteFilesTimer.Stop();
            }

            try
            {
                File.Delete(_fileName);
                _fileName = "";
            }
            catch { }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnGenderChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder state with no gender chosen, so it takes _validColor.
            // Other choices use the email field's text colour.
            if (genderCombo.SelectedIndex == 0)
            {
                genderCombo.Properties.Appearance.ForeColor = _validColor;   
            }
            else
            {
                genderCombo.Properties.Appearance.ForeColor = this.emailEdit.Properties.Appearance.ForeColor;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBirthDateChanged(object sender, EventArgs e)
        {
            var value = birthDateEdit.DateTime;
            // A year below 1900 counts as unset. For example, `DateTime.MinValue` has year 1 and
            // so gets `_validColor`.
            if (value.Year < 1900)
            {
                birthDateEdit.Properties.Appearance.ForeColor = _validColor;
            }
            else
            {
                birthDateEdit.Properties.Appearance.ForeColor = this.emailEdit.Properties.Appearance.ForeColor;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnNumberChanged(object sender, EventArgs e)
        {
            // Exact text match: only the `Resources.ContactsRestricted` string gets `_validColor`.
            if (phoneNumberLabel.Text == Resources.ContactsRestricted)
            {
                phoneNumberLabel.Properties.Appearance.ForeColor = _validColor;
            }
            else
            {
                phoneNumberLabel.Properties.Appearance.ForeColor = this.emailEdit.Properties.Appearance.ForeColor;
            }
        }
    }
}
