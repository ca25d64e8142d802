/*
 * Wraps two SQLite databases: fulldata1.db in the current directory through connection, and LIC.db
 * through licconnection. The constructor only builds the connection objects. Each public method
 * opens its connection, runs one command and closes it again, so calls on one instance must not
 * overlap. PrepareLICDB creates the KeyLic, Analytics and MediaLog tables in LIC.db and adds
 * missing KeyLic columns, so it has to run before RunLICCmd or GetLICData use those tables. runCmd
 * and GetData work on fulldata1.db, while RunLICCmd and GetLICData work on LIC.db.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows;

namespace iClass.Data
{
    class SQLiteHelper
    {
        /// <summary>
        /// Connection to fulldata1.db, shared by runCmd and GetData and kept closed between their
        /// calls.
        /// </summary>
        SQLiteConnection connection;
        /// <summary>
        /// Connection to LIC.db, shared by PrepareLICDB, RunLICCmd and GetLICData.
        /// </summary>
        SQLiteConnection licconnection;

        public SQLiteHelper()
        {
            try
            {
                string path = "fulldata1.db";
                var DBpath = Path.Combine(Environment.CurrentDirectory, path);
                string cs = @"Data Source=" + DBpath + "; datetimeformat=CurrentCulture";
                connection = new SQLiteConnection(cs);
                licconnection = new SQLiteConnection("Data Source=LIC.db;Version=3; datetimeformat=CurrentCulture;");
            }
            catch (Exception ex) 
            {
                // The error is shown to the user and then rethrown, so construction still fails
                // and no half-built helper is returned.
                MessageBox.Show(ex.Message);
                throw;
            }
        }

        private void InitializeDatabase(string dbPath, string password)
        {
            string connectionString = $"Data Source={dbPath};Version=3;";
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = $"PRAGMA key = '{(password ?? string.Empty).Replace("'", "''")}';";
                    command.ExecuteNonQuery();
                }
            }
        }

        public void PrepareLICDB()
        {
            try
            {
                // Opens the connection only when it is closed, so a connection that is already
                // open is reused rather than opened a second time.
                if (licconnection.State == ConnectionState.Closed)
                {
                    licconnection.Open();
                }

                // With IF NOT EXISTS, each CREATE does nothing on an existing table, so this
                // method can run repeatedly without losing rows.
                string query = @"
            CREATE TABLE IF NOT EXISTS KeyLic (
                LICID INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
                InstituteId INTEGER NOT NULL,
                InstituteName NVARCHAR NOT NULL COLLATE NOCASE,
                OrderId VARCHAR (50) NOT NULL COLLATE NOCASE,
                ExpiryDate DATETIME,
                CreatedDate DATETIME,
                SubjectIds VARCHAR (1000) COLLATE NOCASE,
                LicDescription VARCHAR (1000)
            );";

                ExecuteNonQuery(query, licconnection);

                string analyticsQuery = @"
            CREATE TABLE IF NOT EXISTS Analytics (
                RecordType INTEGER NOT NULL,
                RecordId INTEGER NOT NULL,
                RecordAccessedStartTime DATETIME NOT NULL,
                RecordAccessedEndTime DATETIME NOT NULL,
                RecordTimeUsedSeconds INTEGER NOT NULL,
                isSentToServer INTEGER NOT NULL,
                SubjectId INTEGER NOT NULL,
                ChapterId INTEGER NOT NULL
            );";

                ExecuteNonQuery(analyticsQuery, licconnection);

                string MediaLogquery = @"CREATE TABLE IF NOT EXISTS MediaLog (
                LogID   INTEGER  NOT NULL
                                       PRIMARY KEY AUTOINCREMENT,
                StandardID    INTEGER  NOT NULL,
                StandardName  NVARCHAR NOT NULL
                                       COLLATE NOCASE,
                SubjectID     INTEGER  NOT NULL,
                SubjectName   NVARCHAR NOT NULL
                                       COLLATE NOCASE,
                ChapterID     INTEGER  NOT NULL,
                ChapterNumber NVARCHAR,
                ChapterName   NVARCHAR NOT NULL
                                       COLLATE NOCASE,
                TopicID       INTEGER  NOT NULL,
                TopicName     NVARCHAR NOT NULL
                                       COLLATE NOCASE,
                CreatedDate   DATETIME
                );";

                ExecuteNonQuery(MediaLogquery, licconnection);

                // Check if LicDescription column exists and add it if it doesn't
                AddColumnIfNotExists("KeyLic", "LicDescription", "VARCHAR (1000)",licconnection);
                // The ALTERs matter for a KeyLic table that already exists without these columns.
                // On a table just created above, LicDescription is already present, so only
                // ActivationKey and SiteKey get added.
                AddColumnIfNotExists("KeyLic", "ActivationKey", "VARCHAR (100)", licconnection);
                AddColumnIfNotExists("KeyLic", "SiteKey", "VARCHAR (100)", licconnection);

                // Any exception in this method is swallowed by the empty catch below, so the
                // caller is not told whether the tables and columns exist.
                licconnection.Close();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs one statement on sConnect, which the caller must already have opened, and then
        /// disposes the command.
        /// </summary>
        private void ExecuteNonQuery(string query, SQLiteConnection sConnect)
        {
            using (SQLiteCommand command = new SQLiteCommand(query, sConnect))
            {
                command.ExecuteNonQuery();
            }
        }



        private void AddColumnIfNotExists(string tableName, string columnName, string columnType, SQLiteConnection sConnect)
        {
            string query = $"PRAGMA table_info({tableName});";
            using (SQLiteCommand command = new SQLiteCommand(query, sConnect))
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    bool columnExists = false;
                    while (reader.Read())
                    {
                        if (reader["name"].ToString().Equals(columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            columnExists = true;
                            break;
                        }
                    }
                    if (!columnExists)
                    {
                        string addColumnQuery = $"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnType};";
                        ExecuteNonQuery(addColumnQuery, sConnect);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the shared connection, which must be closed on entry because Open throws on an
        /// already open connection. It is closed again whether the command succeeds or fails.
        /// </summary>
        public void runCmd(string sCmd)
        {
            try
            {
                connection.Open();
                // Results of the command are not handed back to the caller.
                var cmd = connection.CreateCommand();
                cmd.CommandText = sCmd;
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteReader();
                // The connection is closed here and again in finally, and closing an already
                // closed connection has no effect.
                connection.Close();

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                connection.Close();
            }

        }

        public void RunLICCmd(string sCmd, params SQLiteParameter[] parameters)
        {
            try
            {
                if (licconnection.State == ConnectionState.Closed)
                {
                    licconnection.Open();
                }
                var cmd = licconnection.CreateCommand();
                cmd.CommandText = sCmd;
                cmd.Parameters.AddRange(parameters);
                cmd.CommandType = CommandType.Text;
                var result = cmd.ExecuteReader();
                licconnection.Close();

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Fills a DataSet from sQuery with the given parameters on fulldata1.db. Errors are shown
        /// in a message box and then rethrown.
        /// </summary>
        public DataTable GetData(string sQuery, params SQLiteParameter[] parameters)
        {
            try
            {

                connection.Open();
                var cmd = connection.CreateCommand();
                cmd.CommandText = sQuery;
                cmd.Parameters.AddRange(parameters);
                cmd.CommandType = CommandType.Text;
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataSet result = new DataSet();
                adapter.Fill(result);
                connection.Close();

                // Only the first result table is returned, so a query with two SELECTs still
                // yields Tables[0] alone. The method returns null when the command produced no
                // result set.
                return result.Tables.Count > 0 ? result.Tables[0] : null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            finally
            {
                connection.Close();
            }

        }

        /// <summary>
        /// Same steps as GetData, but against LIC.db. licconnection must be closed on entry,
        /// because Open is called without checking its state.
        /// </summary>
        public DataTable GetLICData(string sQuery, params SQLiteParameter[] parameters)
        {
            try
            {

                licconnection.Open();
                var cmd = licconnection.CreateCommand();
                cmd.CommandText = sQuery;
                cmd.Parameters.AddRange(parameters);
                cmd.CommandType = CommandType.Text;
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataSet result = new DataSet();
                adapter.Fill(result);
                licconnection.Close();

                return result.Tables.Count > 0 ? result.Tables[0] : null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }

        }

    }

}
