using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace WindowsGame20110420
{
    /// <summary>
    /// The top list's SQLite file in data/, made with its schema on first use: areas (id, name)
    /// holding the arcade's area, and records (username, score, a_time, area_id).
    /// </summary>
    class Db
    {
        public static Db I = new Db();

        public const int arcadeAreaId = 1;

        SqliteConnection connection;

        Db()
        {
            Directory.CreateDirectory("data");
            connection = new SqliteConnection("Data Source=" + Path.Combine("data", "toplist.db"));
            connection.Open();

            SqliteCommand schema = connection.CreateCommand();
            schema.CommandText = "CREATE TABLE IF NOT EXISTS areas (id INTEGER PRIMARY KEY, name TEXT NOT NULL);"
                + "CREATE TABLE IF NOT EXISTS records (username TEXT NOT NULL, score INTEGER NOT NULL, a_time TEXT NOT NULL, area_id INTEGER REFERENCES areas (id));"
                + "INSERT OR IGNORE INTO areas (id, name) VALUES ($id, $name);";
            schema.Parameters.AddWithValue("$id", arcadeAreaId);
            schema.Parameters.AddWithValue("$name", "Arcade");
            schema.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the statement and returns its reader, open on the rows it gives.
        /// </summary>
        public IDataReader exec(string sql)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            return command.ExecuteReader();
        }

        /// <summary>
        /// Every row as column name to text, null for NULL.
        /// </summary>
        public List<Dictionary<string, string>> getAll(string sql)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            using (IDataReader reader = exec(sql))
            {
                while (reader.Read())
                {
                    Dictionary<string, string> row = new Dictionary<string, string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetString(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
