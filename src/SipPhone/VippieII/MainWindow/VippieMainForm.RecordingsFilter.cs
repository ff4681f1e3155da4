/*
 * Filters the recordings list live. Each change of txtFilterRecordings wraps the typed text as the
 * DisplayName of a blank contact inside a HistoryDataItem and hands that item to
 * voicemailDisplay.ApplyFilter.
 */
using System;

namespace SipPhone.VippieII.MainWindow
{
    partial class VippieMainForm
    {
        /// <summary>
        /// Wird bei jeder Änderung geprüft
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void txtFilterRecordings_TextChanged(object sender, EventArgs e)
        {
            SipPhone.Common.History.HistoryDataItem filterItem = new SipPhone.Common.History.HistoryDataItem();
            // The item's Contact must be created before DisplayName can be set on it.
            filterItem.Contact = new SipPhone.Common.Contacts.Contact();
            filterItem.Contact.DisplayName = txtFilterRecordings.Text;
            SipPhone.Common.Logger.CommonLogger.Debug("MainForm, txtFilterRecordings_TextChanged(object, EventArgs): myVoicemailEngine.ApplyFilter(tempHis) calling");
            this.voicemailDisplay.ApplyFilter(filterItem);
        }
    }
}
