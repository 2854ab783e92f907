/*
 * Opens a SQL Server or SQLite connection chosen from the connection string, binds values as @p0,
 * @p1 … in argument order, and runs updates, scalars or table reads. Each call opens its own
 * connection and disposes it before returning, so nothing is shared between calls.
 * CreateTableIfMissing turns a pipe-separated field design into a CREATE TABLE statement and sends
 * it through ExecuteUpdateQuery.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace BaseCode6
{
    /// <summary>
    /// Runs SQL against the database of a connection string: SqlConnection for a server, a
    /// SQLite file otherwise. Values always travel as parameters @p0, @p1, ...
    /// </summary>
    internal sealed class gData
    {
        internal static DbConnection OpenConnection(string connString)
        {
            DbConnection conn;
            // Any string mData does not take for SQL Server is opened as a SQLite file.
            if (mData.IsConnStrSQL(connString))
            {
                conn = new SqlConnection(connString);
            }
            else
            {
                conn = new SQLiteConnection(connString);
            }
            conn.Open();
            return conn;
        }

        private static DbCommand NewCommand(DbConnection conn, string sqlText, object[] values)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sqlText;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter prm = cmd.CreateParameter();
                // Names follow the argument index, so values[0] answers @p0; a null value is sent
                // as DBNull so it becomes SQL NULL.
                prm.ParameterName = "@p" + i;
                prm.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(prm);
            }
            return cmd;
        }

        internal static int ExecuteUpdateQuery(string connString, string sqlText, bool showError, bool neverAgain, params object[] values)
        {
            try
            {
                using (DbConnection conn = OpenConnection(connString))
                using (DbCommand cmd = NewCommand(conn, sqlText, values))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the SQL text and reported as -1 rather than thrown, so
                // callers must check the count.
                gLogs.WriteErrorLog("Update failed:\r\n" + ex.Message, sqlText + "\r\n" + ex, showError);
                return -1;
            }
        }

        /// <summary>
        /// Errors are not caught here; gBase's callers catch and log them. The result is null when
        /// no row comes back and DBNull for a NULL value.
        /// </summary>
        internal static object ExecuteScalar(string connString, string sqlText, params object[] values)
        {
            using (DbConnection conn = OpenConnection(connString))
            using (DbCommand cmd = NewCommand(conn, sqlText, values))
            {
                return cmd.ExecuteScalar();
            }
        }

        internal static DataTable ReadDataTable(string connString, string sqlText, params object[] values)
        {
            var dtTbl = new DataTable();
            using (DbConnection conn = OpenConnection(connString))
            using (DbCommand cmd = NewCommand(conn, sqlText, values))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                // Load reads every row before the reader and connection are disposed, so the table
                // stays usable afterwards.
                dtTbl.Load(reader);
            }
            return dtTbl;
        }

        /// <summary>
        /// Creates the table from its design when the database does not hold it: a column a
        /// field, the key field as primary key.
        /// </summary>
        internal static void CreateTableIfMissing(string connString, string tableName, string fieldNames, string fieldTypes, string fieldLengths)
        {
            string[] names = fieldNames.Split('|');
            string[] types = fieldTypes.Split('|');
            string[] lengths = fieldLengths.Split('|');
            var cols = new System.Collections.Generic.List<string>();

            for (int i = 0; i < names.Length; i++)
            {
                string colType = types[i];
                // Only VARCHAR takes a length, and "0" leaves it unbounded: VARCHAR with length 50
                // becomes VARCHAR(50).
                if (colType == "VARCHAR" && i < lengths.Length && lengths[i] != "0") colType += "(" + lengths[i] + ")";
                if (colType == mData.FLDTYPE_IMAGE) colType = "BLOB";
                // Dates are stored as text, which gBase writes as yyyy-MM-dd.
                if (colType == mData.FLDTYPE_DATE) colType = "TEXT";
                cols.Add("[" + names[i] + "] " + colType + (names[i] == mData.FLD_KEYID ? " PRIMARY KEY" : ""));
            }

            string createText = "CREATE TABLE [" + tableName + "] (" + string.Join(", ", cols) + ")";
            if (mData.IsConnStrSQL(connString))
            {
                // The table name is bound as @p0 for OBJECT_ID, so the CREATE runs only when no
                // such object exists.
                ExecuteUpdateQuery(connString, "IF OBJECT_ID(@p0) IS NULL " + createText, true, false, tableName);
            }
            else
            {
                // IF NOT EXISTS makes the statement do nothing when the table is already there.
                ExecuteUpdateQuery(connString, createText.Replace("CREATE TABLE", "CREATE TABLE IF NOT EXISTS"), true, false);
            }
        }
    }
}
