using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using SipPhone.Common;
using SipPhone.Common.DataTypes;

namespace SipPhone.App
{
    /// <summary>
    /// The users database (users.db): one row per user profile, the profile kept whole as JSON beside its id and
    /// user name, and the tables the application keeps beside them through executeCommand and executeDataQuery
    /// (its appData key and value table).
    /// </summary>
    public class SQLite3Users : SQLite3Store<SQLite3Users>
    {
        private List<string> usersList = new List<string>();

        /// <summary>
        /// The profile read last by readUserDbData, or written last by writeUserDbData.
        /// </summary>
        public UserDef UserData = new UserDef();

        /// <summary>
        /// Whether Initialize created the database file, so the program runs for the first time.
        /// </summary>
        public bool IsNewDB
        {
            get { return isNewDB; }
        }

        public override void initializeTables()
        {
            Execute("create table if not exists users (UserID TEXT PRIMARY KEY, UserName TEXT, Data TEXT);");
        }

        /// <summary>
        /// Reads the profile of the user into UserData; a user not stored gives an empty profile with that id.
        /// </summary>
        public void readUserDbData(string userID)
        {
            DataTable table = Query("select Data from users where UserID = @id;", Parameter("@id", userID));
            UserData = table.Rows.Count > 0 ? JsonConvert.DeserializeObject<UserDef>(Text(table.Rows[0], "Data")) : new UserDef { UserID = userID };
        }

        /// <summary>
        /// Stores the profile under its user id and makes it UserData; null stores UserData as it is.
        /// </summary>
        public void writeUserDbData(UserDef userData)
        {
            if (userData != null)
            {
                UserData = userData;
            }
            Save("users", new Dictionary<string, object>
            {
                { "UserID", UserData.UserID }, { "UserName", UserData.UserName }, { "Data", JsonConvert.SerializeObject(UserData) }
            });
        }

        /// <summary>
        /// Reads the ids of the stored users, in the order they were last written.
        /// </summary>
        public void getDbUsersList()
        {
            usersList = Query("select UserID from users order by rowid;").Rows.Cast<DataRow>().Select(row => Text(row, "UserID")).ToList();
        }

        public int getDbUsersListCount()
        {
            return usersList.Count;
        }

        public string getDbUserNameAtInd(int index)
        {
            return usersList[index];
        }

        public void deleteUserFromList(string userID)
        {
            Execute("delete from users where UserID = @id;", Parameter("@id", userID));
            usersList.Remove(userID);
        }

        public void executeCommand(string sql, Dictionary<string, string> parameters = null)
        {
            Execute(sql, parameters == null ? null : parameters.Select(p => new KeyValuePair<string, object>(p.Key, p.Value)));
        }

        public DataTable executeDataQuery(string sql, Dictionary<string, string> parameters)
        {
            return Query(sql, parameters == null ? null : parameters.Select(p => new KeyValuePair<string, object>(p.Key, p.Value)));
        }
    }
}
