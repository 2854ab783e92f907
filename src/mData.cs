using System;
using System.Data;

namespace BaseCode6
{
    /// <summary>
    /// The open database and the field names, types and filters that every table shares.
    /// </summary>
    internal sealed class mData
    {
        internal const string FLD_KEYID = "KeyID";
        internal const string FILTER_ACTIVE = "IsDeleted = 'No' AND IsActive = 'Yes'";

        internal const string FLDTYPE_NUMERIC = "NUMERIC";
        internal const string FLDTYPE_DECIMAL = "DECIMAL";
        internal const string FLDTYPE_INT = "INT";
        internal const string FLDTYPE_BIGINT = "BIGINT";
        internal const string FLDTYPE_DATE = "DATETIME";
        internal const string FLDTYPE_IMAGE = "IMAGE";

        internal static string CurrentDatabase = "";
        internal static string CurrentConnectionString = "";

        /// <summary>
        /// A server connection string (SQL Server style) names its server; a database file's
        /// connection string only names the file.
        /// </summary>
        internal static bool IsConnStrSQL(string connString)
        {
            string conn = (connString ?? "").ToLower().Replace(" ", "");
            return conn.Contains("server=") || conn.Contains("initialcatalog=") || conn.Contains("integratedsecurity=");
        }

        internal static string FileConnectionString(string databaseFile)
        {
            return "Data Source=" + databaseFile + ";";
        }

        /// <summary>
        /// A DataTable with one typed column a field of the design; with setPrimaryKey the key
        /// field is its primary key.
        /// </summary>
        internal static DataTable CreateEmptyTable(ref string fieldNames, ref string fieldTypes, string tableName, bool setPrimaryKey = true)
        {
            var dtTbl = new DataTable(tableName);
            string[] names = fieldNames.Split('|');
            string[] types = fieldTypes.Split('|');

            for (int i = 0; i < names.Length; i++)
            {
                dtTbl.Columns.Add(names[i], ColumnType(types[i]));
            }

            if (setPrimaryKey && dtTbl.Columns.Contains(FLD_KEYID))
            {
                dtTbl.PrimaryKey = new DataColumn[] { dtTbl.Columns[FLD_KEYID] };
            }
            return dtTbl;
        }

        /// <summary>
        /// Dates stay text (yyyy-MM-dd), so that they sort and compare as written.
        /// </summary>
        internal static Type ColumnType(string fieldType)
        {
            switch (fieldType)
            {
                case FLDTYPE_NUMERIC:
                case FLDTYPE_DECIMAL:
                    return typeof(double);
                case FLDTYPE_INT:
                    return typeof(int);
                case FLDTYPE_BIGINT:
                    return typeof(long);
                case FLDTYPE_IMAGE:
                    return typeof(byte[]);
                default:
                    return typeof(string);
            }
        }
    }
}
