/*
 * Runs each store's SQL against one SQLite file, opening a fresh connection for every statement
 * and closing it when done. Execute and Query are the only paths to the file, and both hold
 * dbLock, so statements on one store run one at a time. Values pass through ToDb on the way in,
 * and the Text, Number, Flag, Time and Span readers turn columns back on the way out. A missing
 * column value reads as empty text or zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SipPhone.Common
{
    /// <summary>
    /// One SQLite database file behind a store, the one store of its kind (getInstance). setFile names the file,
    /// Initialize creates it (and its folder) when it is missing, initializeTables creates the store's tables. Every
    /// statement takes its values as parameters; dates and times are kept as ticks, so they come back exactly as they
    /// were written.
    /// </summary>
    public abstract class SQLite3Store<T> where T : SQLite3Store<T>, new()
    {
        /// <summary>
        /// Created on the first getInstance call and shared by every later caller; setFile must
        /// name the file before Initialize or any statement runs.
        /// </summary>
        private static T instance;
        protected readonly object dbLock = new object();
        protected string dbFile;
        protected bool isNewDB;

        public static T getInstance()
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }

        public void setFile(string newFile)
        {
            dbFile = newFile;
        }

        public void Initialize()
        {
            lock (dbLock)
            {
                // Recorded before the open below, because opening the connection creates the file
                // when it is missing.
                isNewDB = !File.Exists(dbFile);
                string folder = Path.GetDirectoryName(dbFile);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Opened only so that SQLite creates the file; the connection is closed at once
                // and no table is made here.
                using (SQLiteConnection connection = Open())
                {
                }
            }
        }

        public abstract void initializeTables();

        private SQLiteConnection Open()
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile);
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, ToDb(parameter.Value));
                }
            }
            return command;
        }

        private static object ToDb(object value)
        {
            // Checked in this order before the value is passed to SQLite: DateTime and TimeSpan
            // become ticks, so a 90-second TimeSpan is stored as 900000000.
            if (value is DateTime)
            {
                return ((DateTime)value).Ticks;
            }
            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks;
            }
            if (value is bool)
            {
                // true is stored as 1 and false as 0, which Flag reads back as any non-zero value
                // being true.
                return (bool)value ? 1 : 0;
            }
            if (value is Enum)
            {
                // An enum is stored as its number, so CallTypeE.CtRecording is written as 5 and
                // cast back by the caller after Number.
                return Convert.ToInt32(value);
            }
            // null becomes DBNull so the parameter binds as SQL NULL.
            return value ?? DBNull.Value;
        }

        protected int Execute(string sql, IEnumerable<KeyValuePair<string, object>> parameters = null)
        {
            lock (dbLock)
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand command = Command(connection, sql, parameters))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        protected DataTable Query(string sql, IEnumerable<KeyValuePair<string, object>> parameters = null)
        {
            lock (dbLock)
            {
                using (SQLiteConnection connection = Open())
                using (SQLiteCommand command = Command(connection, sql, parameters))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    DataTable table = new DataTable();
                    // Loaded into a DataTable so the rows can still be read after the reader and
                    // connection are closed.
                    table.Load(reader);
                    return table;
                }
            }
        }

        /// <summary>
        /// Writes one row, replacing the row with the same key.
        /// </summary>
        protected void Save(string table, IDictionary<string, object> row)
        {
            // Keys double as column names and parameter names; keys Id and Address give "(Id,
            // Address) VALUES (@Id, @Address)".
            Execute("INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", row.Keys) + ") VALUES (" + string.Join(", ", row.Keys.Select(k => "@" + k)) + ");",
                row.Select(c => new KeyValuePair<string, object>("@" + c.Key, c.Value)));
        }

        protected static Dictionary<string, object> Parameter(string name, object value)
        {
            return new Dictionary<string, object> { { name, value } };
        }

        protected static string Text(DataRow row, string column)
        {
            // A NULL column reads as "" rather than null.
            return row[column] == DBNull.Value ? "" : Convert.ToString(row[column]);
        }

        protected static long Number(DataRow row, string column)
        {
            // A NULL column reads as 0, so Time gives DateTime.MinValue and Span gives
            // TimeSpan.Zero for it.
            return row[column] == DBNull.Value ? 0 : Convert.ToInt64(row[column]);
        }

        protected static bool Flag(DataRow row, string column)
        {
            return Number(row, column) != 0;
        }

        protected static DateTime Time(DataRow row, string column)
        {
            return new DateTime(Number(row, column));
        }

        protected static TimeSpan Span(DataRow row, string column)
        {
            return new TimeSpan(Number(row, column));
        }
    }
}
