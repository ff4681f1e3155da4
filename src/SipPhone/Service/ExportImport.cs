/*
 * Each of three static classes pairs a DropData with an ImportData. DropData turns a store into
 * indented JSON and writes it to the path, and ImportData reads the whole file back and hands each
 * entry to the same store.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SipPhone.App;
using SipPhone.Common.Contacts;
using SipPhone.Common.History;

namespace SipPhone.Service
{
    // The user's settings, contacts and call history written to a file (DropData) and taken back from one
    // (ImportData), as JSON. An import adds to what is stored and replaces what has the same key or id.

    public static class SettingsExportImport
    {
        public static void DropData(string filePath)
        {
            // File.WriteAllText creates the file or overwrites an existing one; an export holds
            // only what Export returns.
            File.WriteAllText(filePath, JsonConvert.SerializeObject(AppCenter.Instance.AppConf.Export(), Formatting.Indented));
        }

        public static void ImportData(string filePath)
        {
            // The file must hold one JSON object of names and values.
            AppCenter.Instance.AppConf.Import(JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(filePath)));
        }
    }

    public static class ContactsExportImport
    {
        public static void DropData(string filePath)
        {
            File.WriteAllText(filePath, JsonConvert.SerializeObject(SQLite3Contacts.getInstance().getContacts(), Formatting.Indented));
        }

        public static void ImportData(string filePath)
        {
            // Contacts are written one at a time; if one fails, those before it stay stored.
            foreach (Contact contact in JsonConvert.DeserializeObject<List<Contact>>(File.ReadAllText(filePath)))
            {
                SQLite3Contacts.getInstance().updateContactItem(contact);
            }
        }
    }

    public static class CallHistoryExportImport
    {
        public static void DropData(string filePath)
        {
            SQLite3History history = SQLite3History.getInstance();
            // Refreshed first, so getHistoryCount and the indices below read the same table.
            history.updateHistoryTable();
            List<HistoryDataItem> items = new List<HistoryDataItem>();
            for (int i = 0; i < history.getHistoryCount(); i++)
            {
                // Indices run from 0 to count minus 1; a count of 3 reads items 0, 1 and 2.
                items.Add(history.getHistoryItemAtInd(i, EHistoryTableType.httCurrentHistory));
            }
            File.WriteAllText(filePath, JsonConvert.SerializeObject(items, Formatting.Indented));
        }

        public static void ImportData(string filePath)
        {
            foreach (HistoryDataItem item in JsonConvert.DeserializeObject<List<HistoryDataItem>>(File.ReadAllText(filePath)))
            {
                SQLite3History.getInstance().updateHistoryItem(item, true);
            }
        }
    }
}
