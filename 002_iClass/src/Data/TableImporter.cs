/*
 * Copies tables into the local SQLite file, either from SQL Server or from a DataTable already in
 * memory. ImportTable reads the source column layout with an empty SELECT, creates a matching
 * local table if none exists, reads the rows and writes each one with INSERT OR REPLACE.
 * ImportSQLiteTable skips the SQL Server steps and writes rows using the local table's existing
 * columns. Every step opens and disposes its own connection, so no connection state carries over
 * between calls.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Data.SqlClient;

namespace iClass.Data
{
    class TableImporter
    {
        /// <summary>
        /// Set only by the two-argument constructor, so ImportTable needs that constructor; after
        /// the parameterless one this stays unset.
        /// </summary>
        private string mssqlConnectionString;
        /// <summary>
        /// Defaults to fulldata1.db in the current directory, the same file SQLiteHelper opens as
        /// its main database.
        /// </summary>
        private string sqliteConnectionString = $@"Data Source={Path.Combine
            (Environment.CurrentDirectory, "fulldata1.db")}";

        public TableImporter()
        {

        }

        public TableImporter(string mssqlConnectionString, string sqliteConnectionString)
        {
            this.mssqlConnectionString = mssqlConnectionString;
            this.sqliteConnectionString = sqliteConnectionString;
        }

        /// <summary>
        /// condition is appended after the table name: "WHERE Id &gt; 10" gives SELECT * FROM T
        /// WHERE Id &gt; 10, and an empty condition copies every row.
        /// </summary>
        public void ImportTable(string tableName, string condition = "")
        {
            var schemaTable = GetSchemaTable(tableName);
            CreateTable(schemaTable);
            var dataTable = GetData(tableName, condition);
            InsertOrUpdateData(tableName, schemaTable, dataTable);
        }



        /// <summary>
        /// Columns come from the local table, so sourcedataTable must contain every local column
        /// name. A row that the local table refuses throws to the caller.
        /// </summary>
        public void ImportSQLiteTable(string tableName, DataTable sourcedataTable)
        {
            var schemaTable = GetSQLiteSchemaTable(tableName);
            InsertOrUpdateData(tableName, schemaTable, sourcedataTable);
        }

        /// <summary>
        /// LIMIT 0 returns no rows, so FillSchema yields only the local column names and types,
        /// which drive the INSERT.
        /// </summary>
        private DataTable GetSQLiteSchemaTable(string tableName)
        {
            using (var connection = new SQLiteConnection(sqliteConnectionString))
            {
                connection.Open();
                var command = new SQLiteCommand($"SELECT * FROM {tableName} LIMIT 0", connection);
                var adapter = new SQLiteDataAdapter(command);
                var dataTable = new DataTable();
                adapter.FillSchema(dataTable, SchemaType.Source);
                return dataTable;
            }
        }


        private DataTable GetSchemaTable(string tableName)
        {
            using (var connection = new SqlConnection(mssqlConnectionString))
            {
                connection.Open();
                // TOP 0 gives the column layout without reading any rows.
                var command = new SqlCommand($"SELECT TOP 0 * FROM {tableName}", connection);
                var adapter = new SqlDataAdapter(command);
                // Named after the table, because GetCreateTableSql creates the table by this name.
                var dataTable = new DataTable(tableName);
                adapter.FillSchema(dataTable, SchemaType.Source);
                return dataTable;
            }
        }

        private void CreateTable(DataTable schemaTable)
        {
            using (var connection = new SQLiteConnection(sqliteConnectionString))
            {
                connection.Open();
                var command = new SQLiteCommand(GetCreateTableSql(schemaTable), connection);
                command.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// With columns Id (int) and Name (string) in table T, this builds CREATE TABLE IF NOT
        /// EXISTS T (Id INTEGER, Name TEXT). No keys or constraints are carried over, and an
        /// existing table is left unchanged even if the source columns differ.
        /// </summary>
        private string GetCreateTableSql(DataTable schemaTable)
        {
            string sql = $"CREATE TABLE IF NOT EXISTS {schemaTable.TableName} (";

            foreach (DataColumn column in schemaTable.Columns)
            {
                sql += $"{column.ColumnName} {GetSqlType(column.DataType)}, ";
            }

            // Removes the trailing ", " left by the loop before closing the column list.
            sql = sql.TrimEnd(',', ' ') + ")";

            return sql;
        }

        /// <summary>
        /// bool maps to INTEGER, the same as int. Any other type, such as decimal or long, throws
        /// ArgumentException, which stops ImportTable before the table is created.
        /// </summary>
        private string GetSqlType(Type dataType)
        {
            if (dataType == typeof(int))
            {
                return "INTEGER";
            }
            else if (dataType == typeof(string))
            {
                return "TEXT";
            }
            else if (dataType == typeof(double))
            {
                return "REAL";
            }
            else if (dataType == typeof(bool))
            {
                return "INTEGER";
            }
            else if (dataType == typeof(DateTime))
            {
                return "DATETIME";
            }
            else
            {
                throw new ArgumentException($"Unsupported data type: {dataType.Name}");
            }
        }

        private DataTable GetData(string tableName, string condition = "")
        {
            using (var connection = new SqlConnection(mssqlConnectionString))
            {
                connection.Open();
                var command = new SqlCommand($"SELECT * FROM {tableName} " + condition, connection);
                var adapter = new SqlDataAdapter(command);
                var dataTable = new DataTable();
                adapter.Fill(dataTable);
                return dataTable;
            }
        }

        /// <summary>
        /// Each row runs as its own statement with no transaction, so a failure partway through
        /// leaves the earlier rows written; an empty dataTable writes nothing.
        /// </summary>
        private void InsertOrUpdateData(string tableName, DataTable schemaTable, DataTable dataTable)
        {
            using (var connection = new SQLiteConnection(sqliteConnectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                foreach (DataRow row in dataTable.Rows)
                {
                    // Each row binds its own values on the reused command.
                    command.Parameters.Clear();
                    command.CommandText = GetInsertOrUpdateSql(tableName, schemaTable, row, command);
                    command.ExecuteNonQuery();
                }
            }
        }

        private string GetInsertOrUpdateSql(string tableName, DataTable schemaTable, DataRow dataRow, SQLiteCommand command)
        {
            string sql = $"INSERT OR REPLACE INTO {tableName} (";
            string columns = "";
            string values = "";

            foreach (DataColumn column in schemaTable.Columns)
            {
                columns += $"{column.ColumnName}, ";
                values += $"@{column.ColumnName}, ";
                SQLiteParameter parameter = new SQLiteParameter($"@{column.ColumnName}", column.DataType);
                // Looks the value up by column name, so a row without one of the schema columns
                // makes the DataRow indexer throw ArgumentException.
                parameter.Value = dataRow[column.ColumnName];
                parameter.Direction = ParameterDirection.Input;
                command.Parameters.Add(parameter);

            }

            columns = columns.TrimEnd(',', ' ');
            values = values.TrimEnd(',', ' ');

            sql += $"{columns}) VALUES ({values})";

            return sql;
        }

    }
}
