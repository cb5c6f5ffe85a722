using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Mono.Data.Sqlite;

namespace TimeManager.Web.Models
{
    // The SQLite database of the TimeManager connection string; changes wait for Save, one transaction.
    public abstract class Repository
    {
        /// <summary>
        /// The script can run again safely: IF NOT EXISTS and INSERT OR IGNORE leave existing
        /// tables and seed rows alone. The seed ids are fixed, so category 3 and user 2 can be used
        /// by number. Duration holds ticks.
        /// </summary>
        private const string Schema = @"PRAGMA foreign_keys = ON;
CREATE TABLE IF NOT EXISTS Categories (CategoryId INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Users (UserId INTEGER PRIMARY KEY, Name TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Projects (ProjectId INTEGER PRIMARY KEY, Name TEXT NOT NULL, CategoryId INTEGER NOT NULL REFERENCES Categories);
CREATE TABLE IF NOT EXISTS Tasks (TaskId INTEGER PRIMARY KEY, Description TEXT NOT NULL, TimeStart DATETIME NOT NULL,
Duration INTEGER NOT NULL, UserId INTEGER NOT NULL REFERENCES Users, ProjectId INTEGER NOT NULL REFERENCES Projects ON DELETE CASCADE);
INSERT OR IGNORE INTO Categories VALUES (1, 'Development'), (2, 'Testing'), (3, 'Documentation');
INSERT OR IGNORE INTO Users VALUES (1, 'Joe Smith'), (2, 'Jane Doe'), (3, 'Sam Lee');";

        /// <summary>
        /// Static, so it is shared by every repository in the process; it is set once the first
        /// connection has run Schema.
        /// </summary>
        private static bool created;

        /// <summary>
        /// Held per instance: a change queued on one repository object is written only by that
        /// object's Save.
        /// </summary>
        private readonly List<Tuple<string, object[]>> changes = new List<Tuple<string, object[]>>();

        /// <summary>
        /// Runs the queued statements in order on one connection inside one transaction and clears
        /// the queue only after Commit. If a statement throws, disposing the transaction rolls it
        /// back and the queue keeps every change, so a later Save runs them all again.
        /// </summary>
        public void Save()
        {
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                changes.ForEach(change => Command(connection, change.Item1, change.Item2).ExecuteNonQuery());
                transaction.Commit();
                changes.Clear();
            }
        }

        /// <summary>
        /// The arguments are evaluated when Change is called, so editing the entity afterwards does
        /// not alter the queued statement.
        /// </summary>
        protected void Change(string sql, params object[] values)
        {
            changes.Add(Tuple.Create(sql, values));
        }

        /// <summary>
        /// Reads every row into a list before the connection is disposed, so callers can enumerate
        /// the result after it closes; three Categories rows give a list of three.
        /// </summary>
        protected static List<T> Query<T>(Func<IDataRecord, T> read, string sql)
        {
            var items = new List<T>();
            using (var connection = Open())
            using (var reader = Command(connection, sql).ExecuteReader())
            {
                while (reader.Read()) items.Add(read(reader));
            }
            return items;
        }

        /// <summary>
        /// Each lambda must be a plain member access on a reference-typed member, such as p =&gt;
        /// p.Category; a value-typed member gets wrapped in a Convert node, and the cast then
        /// throws.
        /// </summary>
        protected static bool Includes<T>(Expression<Func<T, object>>[] includeProperties, string name)
        {
            return includeProperties.Any(include => ((MemberExpression)include.Body).Member.Name == name);
        }

        /// <summary>
        /// SQLite keeps foreign_keys per connection and starts with it off, so every connection
        /// turns it on, the first one through Schema. The caller owns the connection and must
        /// dispose of it.
        /// </summary>
        private static SqliteConnection Open()
        {
            var connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["TimeManager"].ConnectionString);
            connection.Open();
            Command(connection, created ? "PRAGMA foreign_keys = ON" : Schema).ExecuteNonQuery();
            created = true;
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            var command = new SqliteCommand(sql, connection);
            // Binds values[i] to @p{i}, so with values (7) the SQL must name @p0; values the SQL
            // does not name are bound as well.
            for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }
    }
}
