/*
 * Filters a number list by T9 input. If SearchTime.TimeBetweenKeys returns true, it reloads the
 * list through LoadNumberList. Otherwise it scans numberBaseList and rebuilds numberList and the
 * listSearch suggestions. Either way, the text box then shows t9Search.entireText with the caret
 * placed at its end.
 */
namespace SipPhone.LanmeniaII
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using SipEngine;
    using DevExpress.XtraEditors;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;

    public partial class NumberInputControl : XtraUserControl
    {
        #region Functions
        private void SearchInNumberListByText()
        {
            numberList.Clear();
            listSearch.Clear();

            if (SipPhone.LanmeniaII.Classes.SearchTime.TimeBetweenKeys(SipPhone.LanmeniaII.Classes.SearchTime.ListType.VoiceMail))
            {
                LoadNumberList(t9Search.entireText, SipPhone.App.AppCenter.Instance.getUsernameOnnet());
            }
            else
            {
                foreach (CustomListItems listItem in numberBaseList)
                {
                    // string.Contains is ordinal and case-sensitive, so "ann" does not match
                    // "Ann".
                    if (listItem.number.Contains(t9Search.variantsText) || listItem.name.Contains(t9Search.variantsText))
                    {

                        numberList.Add(listItem);
                        // Removing before adding keeps each string once; contacts ("123","Ann")
                        // and ("456","Ann") leave Items as "123","456","Ann".
                        if (listSearch.Items.Contains(listItem.number))
                        {
                            listSearch.Items.Remove(listItem.number);
                        }
                        if (listSearch.Items.Contains(listItem.name))
                        {
                            listSearch.Items.Remove(listItem.name);
                        }

                        listSearch.Items.Add(listItem.number);
                        listSearch.Items.Add(listItem.name);
                    }
                }
                ListButtonsDefaultColor();
            }

            textEditNumber.Focus();
            textEditNumber.Text = t9Search.entireText;
            // For entireText "555" SelectionStart becomes 3, so typing appends.
            textEditNumber.SelectionStart = t9Search.entireText.Length;
        }
        #endregion
    }
}
