using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace WorkdayTimeline
{
    /// <summary>
    /// One recorded state: it began at time (ticks) and lasts until the next row.
    /// </summary>
    public class WdtRecordData
    {
        public long time;
        public string workName;
        public string workCategory;
        public string appPath;

        public WdtRecordData(long time, string workName, string workCategory, string appPath)
        {
            this.time = time;
            this.workName = workName;
            this.workCategory = workCategory;
            this.appPath = appPath;
        }
    }

    public class WdtRecordMemo
    {
        public long id;
        public long time;
        public string workName;
        public string workCategory;
        /// <summary>-1 where the graph finds the point itself.</summary>
        public int position;
        public string appPath;
        public string memo;

        public WdtRecordMemo(long id, long time, string workName, string workCategory,
            int position, string appPath, string memo)
        {
            this.id = id;
            this.time = time;
            this.workName = workName;
            this.workCategory = workCategory;
            this.position = position;
            this.appPath = appPath;
            this.memo = memo;
        }

        public WdtRecordMemo(WdtRecordMemo recordMemo, string memoText)
            : this(recordMemo.id, recordMemo.time, recordMemo.workName, recordMemo.workCategory,
                recordMemo.position, recordMemo.appPath, memoText)
        {
        }
    }

    /// <summary>
    /// The record database, wdt.db in the working folder; tables are created when missing.
    /// </summary>
    public class WdtDb : IDisposable
    {
        private const string FILE_DB = "wdt.db";
        private readonly SqliteConnection conn;

        public WdtDb(bool writable)
        {
            // This is checked before Open, because opening a missing file creates it.
            bool exists = File.Exists(FILE_DB);
            // A missing file is opened writable so its tables can be created. Default Timeout
            // waits up to 10 seconds on a locked database.
            string readOnly = (writable || !exists) ? "" : ";Read Only=True";
            conn = new SqliteConnection("Data Source=" + FILE_DB + ";Default Timeout=10" + readOnly);
            conn.Open();
            if (writable || !exists) {
                Execute("CREATE TABLE IF NOT EXISTS record (time INTEGER, workName TEXT,"
                    + " workCategory TEXT, appPath TEXT);"
                    + " CREATE INDEX IF NOT EXISTS record_time ON record (time);"
                    + " CREATE TABLE IF NOT EXISTS memo (id INTEGER PRIMARY KEY, time INTEGER,"
                    + " workName TEXT, workCategory TEXT, position INTEGER, appPath TEXT, memo TEXT);"
                    + " CREATE TABLE IF NOT EXISTS last_time (id INTEGER PRIMARY KEY, time INTEGER);"
                    + " CREATE TABLE IF NOT EXISTS work_key (key TEXT PRIMARY KEY, work TEXT,"
                    + " time INTEGER);");
            }
        }

        public void Dispose()
        {
            conn.Dispose();
        }

        private SqliteCommand Command(string sql, params object[] nameValues)
        {
            SqliteCommand command = new SqliteCommand(sql, conn);
            // nameValues holds name, value pairs, so an odd count throws.
            for (int i = 0; i < nameValues.Length; i += 2) {
                command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
            }
            return command;
        }

        private int Execute(string sql, params object[] nameValues)
        {
            using (SqliteCommand command = Command(sql, nameValues)) {
                return command.ExecuteNonQuery();
            }
        }

        private List<WdtRecordData> SelectData(string sql, params object[] nameValues)
        {
            List<WdtRecordData> result = new List<WdtRecordData>();
            using (SqliteCommand command = Command(sql, nameValues))
            using (SqliteDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    // Every text column is read with GetString, so these columns must not hold
                    // NULL.
                    result.Add(new WdtRecordData(reader.GetInt64(0), reader.GetString(1),
                        reader.GetString(2), reader.GetString(3)));
                }
            }
            return result;
        }

        /// <summary>
        /// The state in effect at time (the latest row at or before it), or null.
        /// </summary>
        private WdtRecordData SelectDataAt(long time)
        {
            List<WdtRecordData> rows = SelectData("SELECT time, workName, workCategory, appPath"
                + " FROM record WHERE time <= @time ORDER BY time DESC, rowid DESC LIMIT 1",
                "@time", time);
            return rows.Count == 0 ? null : rows[0];
        }

        /// <summary>
        /// The rows in [start, end), led by the row in effect at start moved to start; lastTime is
        /// the latest moment the recorder recorded (0 where it never did).
        /// </summary>
        public List<WdtRecordData> SelectDataEx(long start, long end, out long lastTime)
        {
            List<WdtRecordData> result = new List<WdtRecordData>();
            WdtRecordData first = SelectDataAt(start);
            if (first != null) {
                // Moving the row to start makes the result begin exactly at start. Example: with a
                // row at 5 and start 8, the first item has time 8.
                first.time = start;
                result.Add(first);
            }
            // The strict lower bound keeps a row lying exactly at start from appearing twice
            // beside the moved one.
            result.AddRange(SelectData("SELECT time, workName, workCategory, appPath FROM record"
                + " WHERE @start < time AND time < @end ORDER BY time, rowid",
                "@start", start, "@end", end));
            lastTime = SelectLastTime();
            return result;
        }

        private long SelectLastTime()
        {
            using (SqliteCommand command = Command("SELECT time FROM last_time WHERE id = 0")) {
                object value = command.ExecuteScalar();
                // No last_time row yet reads as 0.
                return value == null ? 0 : Convert.ToInt64(value);
            }
        }

        public void InsertData(long time, string workName, string workCategory, string appPath)
        {
            Execute("INSERT INTO record (time, workName, workCategory, appPath)"
                + " VALUES (@time, @workName, @workCategory, @appPath)",
                "@time", time, "@workName", workName, "@workCategory", workCategory,
                "@appPath", appPath);
        }

        public void UpdateLastTime(long time)
        {
            // last_time holds a single row with id 0, replaced on every update.
            Execute("INSERT OR REPLACE INTO last_time (id, time) VALUES (0, @time)", "@time", time);
        }

        /// <summary>
        /// Records [start, end) as the task, up to the last recorded time: application paths are
        /// kept, and the state before start and from end on stays as it was.
        /// </summary>
        public void UpdateWork(long start, long end, string workName, string workCategory)
        {
            // When nothing was ever recorded, last time is 0 and the method returns without
            // changes.
            end = Math.Min(end, SelectLastTime());
            if (end <= start) {
                return;
            }
            using (SqliteTransaction transaction = conn.BeginTransaction()) {
                // The state in effect at end goes on from end.
                WdtRecordData atEnd = SelectDataAt(end);
                // A row already at end carries its own state, so none is added.
                if (atEnd != null && atEnd.time != end) {
                    InsertData(end, atEnd.workName, atEnd.workCategory, atEnd.appPath);
                }
                WdtRecordData atStart = SelectDataAt(start);
                // With no row exactly at start, one is inserted with the new task and the previous
                // app path, or "" before the first record. A row at start is handled by the UPDATE
                // below.
                if (atStart == null || atStart.time != start) {
                    InsertData(start, workName, workCategory, atStart == null ? "" : atStart.appPath);
                }
                // The range is half-open, so the row at end keeps the earlier state.
                Execute("UPDATE record SET workName = @workName, workCategory = @workCategory"
                    + " WHERE @start <= time AND time < @end", "@workName", workName,
                    "@workCategory", workCategory, "@start", start, "@end", end);
                // Leaving the block without Commit rolls back both inserts and the update.
                transaction.Commit();
            }
        }

        public List<string> SelectWorkCategory(long start, long end)
        {
            List<string> result = new List<string>();
            using (SqliteCommand command = Command("SELECT DISTINCT workCategory FROM record"
                + " WHERE @start <= time AND time < @end", "@start", start, "@end", end))
            using (SqliteDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    result.Add(reader.GetString(0));
                }
            }
            return result;
        }

        /// <summary>The tasks the recorder remembers for its window keys.</summary>
        public Dictionary<string, string> SelectWorkKey()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            using (SqliteCommand command = Command("SELECT key, work FROM work_key"))
            using (SqliteDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    result[reader.GetString(0)] = reader.GetString(1);
                }
            }
            return result;
        }

        public void ReplaceWorkKey(string key, string work, long time)
        {
            // key is the primary key, so an existing key gets its task and time replaced.
            Execute("INSERT OR REPLACE INTO work_key (key, work, time) VALUES (@key, @work, @time)",
                "@key", key, "@work", work, "@time", time);
        }

        /// <summary>Forgets what was remembered before time.</summary>
        public void DeleteWorkKey(long time)
        {
            // time is the moment passed to ReplaceWorkKey when the key was last stored.
            Execute("DELETE FROM work_key WHERE time < @time", "@time", time);
        }

        public List<WdtRecordMemo> SelectMemo(long start, long end)
        {
            List<WdtRecordMemo> result = new List<WdtRecordMemo>();
            using (SqliteCommand command = Command("SELECT id, time, workName, workCategory,"
                + " position, appPath, memo FROM memo WHERE @start <= time AND time < @end"
                + " ORDER BY time, id", "@start", start, "@end", end))
            using (SqliteDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    result.Add(new WdtRecordMemo(reader.GetInt64(0), reader.GetInt64(1),
                        reader.GetString(2), reader.GetString(3), reader.GetInt32(4),
                        reader.GetString(5), reader.GetString(6)));
                }
            }
            return result;
        }

        public long InsertMemo(long time, string workName, string workCategory, int position,
            string appPath, string memo)
        {
            using (SqliteCommand command = Command("INSERT INTO memo"
                + " (time, workName, workCategory, position, appPath, memo)"
                + " VALUES (@time, @workName, @workCategory, @position, @appPath, @memo);"
                + " SELECT last_insert_rowid()",
                "@time", time, "@workName", workName, "@workCategory", workCategory,
                "@position", position, "@appPath", appPath, "@memo", memo)) {
                // last_insert_rowid on this connection gives the id of the memo just inserted.
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        public void ReplaceMemo(long id, long time, string workName, string workCategory,
            int position, string appPath, string memo)
        {
            // An existing id has its whole row replaced; an unknown id inserts a new row with that
            // id.
            Execute("INSERT OR REPLACE INTO memo"
                + " (id, time, workName, workCategory, position, appPath, memo)"
                + " VALUES (@id, @time, @workName, @workCategory, @position, @appPath, @memo)",
                "@id", id, "@time", time, "@workName", workName, "@workCategory", workCategory,
                "@position", position, "@appPath", appPath, "@memo", memo);
        }

        public void DeleteMemo(long id)
        {
            Execute("DELETE FROM memo WHERE id = @id", "@id", id);
        }
    }
}
