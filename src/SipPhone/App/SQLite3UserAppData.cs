using System.Data;
using SipPhone.Common;

namespace SipPhone.App
{
    /// <summary>
    /// The settings of one user as key and value pairs, in the userAppData table of the user's database.
    /// </summary>
    public class SQLite3UserAppData : SQLite3Store<SQLite3UserAppData>
    {
        public override void initializeTables()
        {
            Execute("create table if not exists userAppData (Key TEXT PRIMARY KEY, Value TEXT);");
        }

        public void UpdateAppDataField(string key, string value)
        {
            Save("userAppData", new System.Collections.Generic.Dictionary<string, object> { { "Key", key }, { "Value", value } });
        }

        /// <summary>
        /// The value stored under the key, or an empty string when there is none.
        /// </summary>
        public string getAppDataField(string key)
        {
            DataTable table = Query("select Value from userAppData where Key = @key;", Parameter("@key", key));
            return table.Rows.Count > 0 ? Text(table.Rows[0], "Value") : "";
        }
    }
}
