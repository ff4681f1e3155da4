using System.Collections.Generic;
using System.Data;

namespace SipPhone.Common.History
{
    /// <summary>
    /// The call, recording and voicemail history of one user, in the history table of the user's database. Reads
    /// go into one of two tables held here: the whole current history (updateHistoryTable) or the one item read by
    /// its id (oneCallTable_update), from which getHistoryItemAtInd hands out the items.
    /// </summary>
    public class SQLite3History : SQLite3Store<SQLite3History>
    {
        private List<HistoryDataItem> currentHistory = new List<HistoryDataItem>();
        private List<HistoryDataItem> oneItemTable = new List<HistoryDataItem>();

        public override void initializeTables()
        {
            Execute("create table if not exists history (Id TEXT PRIMARY KEY, FirstName TEXT, Address TEXT, Domain TEXT, AddressInt INTEGER, DisplayName TEXT, " +
                "ContactID TEXT, Custom1 TEXT, Duration INTEGER, RecDuration INTEGER, RecIsVideo INTEGER, RecFilename TEXT, CallType INTEGER, " +
                "DateAdded INTEGER, Details TEXT);");
        }

        /// <summary>
        /// Writes the item: a new one only when addIfMissing is set, otherwise only over the stored item with the
        /// same id.
        /// </summary>
        public void updateHistoryItem(HistoryDataItem item, bool addIfMissing)
        {
            Dictionary<string, object> row = new Dictionary<string, object>
            {
                { "Id", item.Id }, { "FirstName", item.FirstName }, { "Address", item.Address }, { "Domain", item.Domain },
                { "AddressInt", item.AddressInt }, { "DisplayName", item.DisplayName }, { "ContactID", item.ContactID },
                { "Custom1", item.Custom1 }, { "Duration", item.Duration }, { "RecDuration", item.RecDuration },
                { "RecIsVideo", item.RecIsVideo }, { "RecFilename", item.RecFilename }, { "CallType", item.CallType },
                { "DateAdded", item.DateAdded }, { "Details", item.Details }
            };
            if (addIfMissing || Query("select Id from history where Id = @id;", Parameter("@id", item.Id)).Rows.Count > 0)
            {
                Save("history", row);
            }
        }

        public void deleteHistoryItem(HistoryDataItem item)
        {
            Execute("delete from history where Id = @id;", Parameter("@id", item.Id));
        }

        /// <summary>
        /// Deletes the items of one call type; CtShowAll and CtNotSpecified, which a filter shows everything with,
        /// delete every item.
        /// </summary>
        public void deleteFilteredHistoryItems(CallTypeE callType)
        {
            if (callType == CallTypeE.CtShowAll || callType == CallTypeE.CtNotSpecified)
            {
                Execute("delete from history;");
            }
            else
            {
                Execute("delete from history where CallType = @type;", Parameter("@type", callType));
            }
        }

        public void removeVoicemailHistoryAll()
        {
            Execute("delete from history where CallType in (@new, @unheard, @old);", new Dictionary<string, object>
            {
                { "@new", CallTypeE.CtVoicemailNew }, { "@unheard", CallTypeE.CtVoicemailUnheard }, { "@old", CallTypeE.CtVoicemailOld }
            });
        }

        /// <summary>
        /// Reads the whole history, oldest first, as the current history table.
        /// </summary>
        public void updateHistoryTable()
        {
            currentHistory = Read(Query("select * from history order by DateAdded;"));
        }

        /// <summary>
        /// The number of stored items of this call type added after the given time.
        /// </summary>
        public int countHistoryItemsSince(CallTypeE callType, System.DateTime since)
        {
            return Query("select Id from history where CallType = @type and DateAdded > @since;", new Dictionary<string, object>
            {
                { "@type", callType }, { "@since", since }
            }).Rows.Count;
        }

        public int getHistoryCount()
        {
            return currentHistory.Count;
        }

        /// <summary>
        /// Reads the item with this id, if there is one, as the one-item table.
        /// </summary>
        public void oneCallTable_update(string id)
        {
            oneItemTable = Read(Query("select * from history where Id = @id;", Parameter("@id", id)));
        }

        /// <summary>
        /// The item at this place of the table last read, or null past its end.
        /// </summary>
        public HistoryDataItem getHistoryItemAtInd(int index, EHistoryTableType tableType)
        {
            List<HistoryDataItem> table = tableType == EHistoryTableType.httOneItemTable ? oneItemTable : currentHistory;
            return index >= 0 && index < table.Count ? table[index] : null;
        }

        private static List<HistoryDataItem> Read(DataTable table)
        {
            List<HistoryDataItem> items = new List<HistoryDataItem>();
            foreach (DataRow row in table.Rows)
            {
                items.Add(new HistoryDataItem
                {
                    Id = Text(row, "Id"),
                    FirstName = Text(row, "FirstName"),
                    Address = Text(row, "Address"),
                    Domain = Text(row, "Domain"),
                    AddressInt = Flag(row, "AddressInt"),
                    DisplayName = Text(row, "DisplayName"),
                    ContactID = Text(row, "ContactID"),
                    Custom1 = Text(row, "Custom1"),
                    Duration = Span(row, "Duration"),
                    RecDuration = Span(row, "RecDuration"),
                    RecIsVideo = Flag(row, "RecIsVideo"),
                    RecFilename = Text(row, "RecFilename"),
                    CallType = (CallTypeE)Number(row, "CallType"),
                    DateAdded = Time(row, "DateAdded"),
                    Details = Text(row, "Details")
                });
            }
            return items;
        }
    }
}
