namespace SipPhone.LanmeniaII
{
    using System.Collections.Generic;
    using System.Drawing;

    using SipPhone.Common.Contacts;
    using SipPhone.LanmeniaII.Classes;
    using SipPhone.LanmeniaII.Properties;

    public partial class NumberInputControl
    {
        /// <summary>Every number the list is searched in, with the name it belongs to.</summary>
        private readonly List<CustomListItems> numberBaseList = new List<CustomListItems>();

        /// <summary>The entries of numberBaseList that match what is typed.</summary>
        private readonly List<CustomListItems> numberList = new List<CustomListItems>();

        private readonly T9Search t9Search = new T9Search();

        public NumberInputControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the numbers of the stored contacts, all but this phone's own number, into numberBaseList, and
        /// puts those whose name or number holds the text into numberList and their texts, once each, into
        /// listSearch.
        /// </summary>
        private void LoadNumberList(string text, string ownNumber)
        {
            numberBaseList.Clear();
            foreach (Contact contact in SQLite3Contacts.getInstance().getContacts())
            {
                foreach (ContactItemPhone phone in contact.Phones)
                {
                    if (phone.Number != ownNumber)
                    {
                        numberBaseList.Add(new CustomListItems { name = contact.DisplayName, number = phone.Number });
                    }
                }
            }
            foreach (CustomListItems listItem in numberBaseList.FindAll(item => item.name.Contains(text) || item.number.Contains(text)))
            {
                numberList.Add(listItem);
                foreach (string value in new[] { listItem.number, listItem.name })
                {
                    if (!listSearch.Items.Contains(value))
                    {
                        listSearch.Items.Add(value);
                    }
                }
            }
            ListButtonsDefaultColor();
        }

        /// <summary>Gives the list its normal colours.</summary>
        private void ListButtonsDefaultColor()
        {
            listSearch.BackColor = Color.White;
            listSearch.ForeColor = ConfigurationSettings.Default.MAIN_LIST_NAME_COLOR_NORMAL;
        }
    }
}
