using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BaseCode6
{
    /// <summary>
    /// The framework's entry points: the open database and its login, the system table's object,
    /// and the reads, checks and forms that every table object shares.
    /// </summary>
    internal sealed class gBase
    {
        internal static string TABLES_SYSTEM = "Users";

        private static string _sectionKey = "gBase";
        private static objDesign _oUsers = null;

        /// <summary>
        /// The main window, told of each login (ShowLoginName, _userIsAdmin).
        /// </summary>
        internal static baseMain _mainForm = null;

        internal static string CurrentUser = "";
        internal static bool CurrentUserIsAdmin = false;

        #region "Table objects"

        /// <summary>
        /// The system table's object is held here; every other name goes to gApp.
        /// </summary>
        internal static bool IsObjectInitialized(ref bool wasInitialized, string tableName)
        {
            if (tableName != TABLES_SYSTEM)
            {
                return gApp.IsObjectInitialized(ref wasInitialized, tableName);
            }

            wasInitialized = _oUsers != null;
            if (_oUsers == null)
            {
                _oUsers = new objDesign();
                _oUsers._tableName = TABLES_SYSTEM;
            }
            return _oUsers.IsInitialized();
        }

        internal static objTbl ReferenceToTableObject(string tableName)
        {
            return tableName == TABLES_SYSTEM ? _oUsers : gApp.ReferenceToTableObject(tableName);
        }

        internal static void CloseAppObject(string tableName)
        {
            if (tableName != TABLES_SYSTEM)
            {
                gApp.CloseAppObject(tableName);
            }
            else if (_oUsers != null)
            {
                _oUsers.CloseObject();
                _oUsers = null;
            }
        }

        #endregion

        #region "Database and login"

        /// <summary>
        /// Opens the last database and logs the user in; false when there is none or the user has
        /// no active row in it.
        /// </summary>
        internal static bool ApplicationOpen()
        {
            string lastDatabase = gPrefs.UserPrefRead(_sectionKey, "LastDatabase");
            if (lastDatabase.Length == 0 || !File.Exists(lastDatabase))
            {
                return false;
            }
            return OpenDatabase(lastDatabase, false);
        }

        /// <summary>
        /// The databases opened before, newest first.
        /// </summary>
        internal static string[] KnownDatabases()
        {
            return gPrefs.UserPrefRead(_sectionKey, "Databases").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Makes the file the open database (remembered as the last one), creates the system
        /// table in it, adds the creator of a new database as its admin and logs the user in.
        /// </summary>
        internal static bool OpenDatabase(string databaseFile, bool createNew)
        {
            try
            {
                // The windows and objects made for the previous database hold its connection; the
                // windows are closed and the objects rebuilt.
                foreach (System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f != _mainForm && f.Visible).ToArray())
                {
                    frm.Close();
                }
                foreach (string tableName in (TABLES_SYSTEM + "|" + gApp.TABLES_CUSTOM).Split('|'))
                {
                    CloseAppObject(tableName);
                }

                if (createNew && File.Exists(databaseFile))
                {
                    File.Delete(databaseFile);
                }

                mData.CurrentDatabase = databaseFile;
                mData.CurrentConnectionString = mData.FileConnectionString(databaseFile);

                var known = new ArrayList(KnownDatabases());
                known.Remove(databaseFile);
                known.Insert(0, databaseFile);
                gPrefs.UserPrefSave(_sectionKey, "Databases", string.Join("|", (string[])known.ToArray(typeof(string))));
                gPrefs.UserPrefSave(_sectionKey, "LastDatabase", databaseFile);

                bool wasInitialized = false;
                if (!IsObjectInitialized(ref wasInitialized, TABLES_SYSTEM))
                {
                    return false;
                }

                if (createNew)
                {
                    DataRow admin = _oUsers._newTbl.NewRow();
                    admin["User_Name"] = Environment.UserName;
                    admin["Is_Admin"] = "Yes";
                    _oUsers.ValidateDataRow(ref admin, true, false);
                    _oUsers.SaveDataRowNoChecks(ref admin, true);
                }

                return LoginUser();
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("Could not open the database " + databaseFile + ":\r\n" + ex.Message, ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// The user is the operating-system account; the login holds while that account has an
        /// active row in the system table.
        /// </summary>
        internal static bool LoginUser()
        {
            DataRow userRow = ReadUserRow(Environment.UserName);
            CurrentUser = userRow == null ? "" : Environment.UserName;
            CurrentUserIsAdmin = userRow != null && userRow["Is_Admin"].ToString() == "Yes";

            if (_mainForm != null)
            {
                _mainForm._userIsAdmin = CurrentUserIsAdmin;
                _mainForm.ShowLoginName(CurrentUser);
            }
            return userRow != null;
        }

        private static DataRow ReadUserRow(string userName)
        {
            DataTable users = gData.ReadDataTable(mData.CurrentConnectionString,
                "SELECT * FROM [" + TABLES_SYSTEM + "] WHERE User_Name = @p0 AND " + mData.FILTER_ACTIVE, userName);
            return users.Rows.Count > 0 ? users.Rows[0] : null;
        }

        /// <summary>
        /// True when the user ("" for the one logged in) is active and may view the table; fills
        /// the three rights from the user's lists. An admin has them all.
        /// </summary>
        internal static bool UserAccessByTable(ref bool allowDelete, ref bool allowEdit, ref bool allowView, string tableName, string userName)
        {
            allowDelete = false;
            allowEdit = false;
            allowView = false;
            try
            {
                DataRow userRow = ReadUserRow(userName.Length > 0 ? userName : CurrentUser);
                if (userRow == null) return false;

                bool isAdmin = userRow["Is_Admin"].ToString() == "Yes";
                allowView = isAdmin || InPipeList(userRow["Tables_View"].ToString(), tableName);
                allowEdit = isAdmin || InPipeList(userRow["Tables_Edit"].ToString(), tableName);
                allowDelete = isAdmin || InPipeList(userRow["Tables_Delete"].ToString(), tableName);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
            return allowView;
        }

        private static bool InPipeList(string pipeList, string item)
        {
            return Array.IndexOf(pipeList.Split('|'), item) >= 0;
        }

        #endregion

        #region "Reading data"

        /// <summary>
        /// The KeyID of the row whose navigator field holds the value; "" when there is none.
        /// </summary>
        internal static string ReadKeyByNavigatorValue(string tableName, string navigatorField, string navigatorValue, bool includeDeleted)
        {
            try
            {
                object key = gData.ExecuteScalar(mData.CurrentConnectionString,
                    "SELECT " + mData.FLD_KEYID + " FROM [" + tableName + "] WHERE [" + navigatorField + "] = @p0" + (includeDeleted ? "" : " AND IsDeleted = 'No'"), navigatorValue);
                return key == null || key is DBNull ? "" : key.ToString();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
        }

        /// <summary>
        /// The distinct, non-empty values of one field of the rows that pass the where clause.
        /// </summary>
        internal static ArrayList ReadFieldList(string tableName, string fieldName, string whereClause, string sortOrder, bool includeBlank, bool showError)
        {
            var values = new ArrayList();
            try
            {
                string sqlText = "SELECT DISTINCT [" + fieldName + "] FROM [" + tableName + "]" + (whereClause.Length > 0 ? " WHERE " + whereClause : "")
                    + " ORDER BY " + (sortOrder.Length > 0 ? sortOrder : "[" + fieldName + "]");
                foreach (DataRow dRow in gData.ReadDataTable(mData.CurrentConnectionString, sqlText).Rows)
                {
                    string value = dRow[0].ToString();
                    if (value.Length > 0 || includeBlank) values.Add(value);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("ReadFieldList:\r\n" + ex.Message, ex.ToString(), showError);
            }
            return values;
        }

        /// <summary>
        /// The rows that pass the where clause (not the deleted ones unless asked); @p0, @p1 … in
        /// the clause take the values given.
        /// </summary>
        internal static DataTable ReadTableData(string tableName, bool showError, int maxRows, string whereClause, string sortOrder, bool includeDeleted, params object[] values)
        {
            try
            {
                string where = includeDeleted ? whereClause : (whereClause.Length > 0 ? "(" + whereClause + ") AND " : "") + "IsDeleted = 'No'";
                string sqlText = "SELECT * FROM [" + tableName + "]" + (where.Length > 0 ? " WHERE " + where : "")
                    + (sortOrder.Length > 0 ? " ORDER BY " + sortOrder : "") + (maxRows > 0 ? " LIMIT " + maxRows : "");
                return gData.ReadDataTable(mData.CurrentConnectionString, sqlText, values);
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("ReadTableData:\r\n" + ex.Message, ex.ToString(), showError);
                return null;
            }
        }

        #endregion

        #region "Forms and checks"

        /// <summary>
        /// Computes the calculated fields in design order, then checks required fields, lengths
        /// and types; with promptUser the user is told what is wrong. True when the row may be saved.
        /// </summary>
        internal static bool ValidateInput(ref DataRow dRow, string fldNames, string fldTypes, string fldLabels, string fldFormats, string fldLengths, string fldRequired, string fldCalcs, string fldControls, bool isNewRecord, bool promptUser)
        {
            string[] fN = fldNames.Split('|');
            string[] fT = fldTypes.Split('|');
            string[] fL = fldLabels.Split('|');
            string[] fE = fldLengths.Split('|');
            string[] fR = fldRequired.Split('|');
            string[] fC = fldCalcs.Split('|');
            string problem = "";

            try
            {
                if (isNewRecord && FieldText(dRow, mData.FLD_KEYID).Length == 0)
                {
                    dRow[mData.FLD_KEYID] = Guid.NewGuid().ToString();
                }

                // Dates are kept as yyyy-MM-dd, and the calculations read them so.
                for (int i = 0; i < fN.Length; i++)
                {
                    if (fT[i] == mData.FLDTYPE_DATE && DateTime.TryParse(FieldText(dRow, fN[i]), out DateTime dateValue))
                    {
                        dRow[fN[i]] = dateValue.ToString("yyyy-MM-dd");
                    }
                }

                for (int i = 0; i < fN.Length && i < fC.Length; i++)
                {
                    if (fC[i].Length == 0) continue;
                    string calc = fC[i];
                    string result;

                    if (calc.StartsWith("@DEFAULT("))
                    {
                        if (!isNewRecord || FieldText(dRow, fN[i]).Length > 0) continue;
                        result = InsideBrackets(calc);
                    }
                    else if (calc == "@EDITOR")
                    {
                        result = CurrentUser.Length > 0 ? CurrentUser : Environment.UserName;
                    }
                    else if (calc == "@EDITDATENUM")
                    {
                        result = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }
                    else if (calc.StartsWith("SELECT "))
                    {
                        object scalar = gData.ExecuteScalar(mData.CurrentConnectionString, FillFields(dRow, calc, true));
                        result = scalar == null || scalar is DBNull ? "" : Convert.ToString(scalar, CultureInfo.InvariantCulture);
                    }
                    else if (calc.StartsWith("@NUMBER("))
                    {
                        string expr = FillFields(dRow, InsideBrackets(calc), false, "0");
                        result = Convert.ToString(new DataTable().Compute(expr, ""), CultureInfo.InvariantCulture);
                    }
                    else if (calc.StartsWith("@RIGHTDASH("))
                    {
                        result = FillFields(dRow, InsideBrackets(calc), false);
                        result = result.Substring(result.IndexOf('-') + 1).Trim();
                    }
                    else if (calc.StartsWith("@IF("))
                    {
                        string[] parts = InsideBrackets(calc).Split('!');
                        string[] sides = parts[0].Split(new string[] { "<>", "=" }, 2, StringSplitOptions.None);
                        bool equal = Unquote(FillFields(dRow, sides[0], false)) == Unquote(FillFields(dRow, sides[1], false));
                        result = FillFields(dRow, (equal != parts[0].Contains("<>")) ? parts[1] : parts[2], false).Trim();
                    }
                    else if (calc.StartsWith("@DATEDIFFWORKDAYS("))
                    {
                        string[] dates = FillFields(dRow, InsideBrackets(calc), false).Split(',');
                        result = WorkDays(dates[0], dates[1]);
                    }
                    else
                    {
                        result = FillFields(dRow, calc, false);
                    }

                    SetFieldText(dRow, fN[i], result);
                }

                for (int i = 0; i < fN.Length && problem.Length == 0; i++)
                {
                    string label = i < fL.Length && fL[i].Length > 0 ? fL[i] : fN[i].Replace("_", " ");
                    string value = FieldText(dRow, fN[i]);
                    int maxLength = 0;

                    if (i < fR.Length && fR[i] == "x" && value.Trim().Length == 0)
                    {
                        problem = "Please enter a value for " + label + ".";
                    }
                    else if (i < fE.Length && int.TryParse(fE[i], out maxLength) && maxLength > 0 && value.Length > maxLength)
                    {
                        problem = label + " is longer than " + maxLength + " characters.";
                    }
                    else if (value.Length > 0 && fT[i] == mData.FLDTYPE_DATE && !DateTime.TryParse(value, out _))
                    {
                        problem = label + " is not a date.";
                    }
                }
            }
            catch (Exception ex)
            {
                problem = ex.Message;
                gLogs.WriteToLog(ref ex, true);
            }

            if (problem.Length > 0 && promptUser)
            {
                System.Windows.Forms.MessageBox.Show(problem, "Please Check", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            return problem.Length == 0;
        }

        private static string FieldText(DataRow dRow, string fieldName)
        {
            object value = dRow[fieldName];
            return value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Puts the text into the field's column type; an empty or unreadable number leaves it empty.
        /// </summary>
        private static void SetFieldText(DataRow dRow, string fieldName, string text)
        {
            Type colType = dRow.Table.Columns[fieldName].DataType;
            if (colType == typeof(string))
            {
                dRow[fieldName] = text;
            }
            else if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out double number))
            {
                dRow[fieldName] = Convert.ChangeType(number, colType, CultureInfo.InvariantCulture);
            }
            else
            {
                dRow[fieldName] = DBNull.Value;
            }
        }

        private static string InsideBrackets(string calc)
        {
            int open = calc.IndexOf('(');
            return calc.Substring(open + 1, calc.LastIndexOf(')') - open - 1);
        }

        private static string Unquote(string text)
        {
            return text.Trim().Trim('\'').Trim();
        }

        /// <summary>
        /// Replaces each [Field] mark with the row's value; for SQL the quotes are doubled, and an
        /// empty value becomes emptyAs.
        /// </summary>
        internal static string FillFields(DataRow dRow, string template, bool forSql, string emptyAs = "")
        {
            foreach (DataColumn col in dRow.Table.Columns)
            {
                string mark = "[" + col.ColumnName + "]";
                if (!template.Contains(mark)) continue;
                string value = FieldText(dRow, col.ColumnName);
                if (value.Length == 0) value = emptyAs;
                template = template.Replace(mark, forSql ? value.Replace("'", "''") : value);
            }
            return template;
        }

        /// <summary>
        /// Monday to Friday days from the first date to the second, both counted; "" when either
        /// is not a date.
        /// </summary>
        private static string WorkDays(string fromDate, string toDate)
        {
            if (!DateTime.TryParse(fromDate.Trim(), out DateTime day) || !DateTime.TryParse(toDate.Trim(), out DateTime last))
            {
                return "";
            }
            int days = 0;
            for (; day <= last; day = day.AddDays(1))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday) days++;
            }
            return days.ToString();
        }

        /// <summary>
        /// The child sheets of the open table page, by child table.
        /// </summary>
        internal static Dictionary<string, ctrlSheet> _childSheets = new Dictionary<string, ctrlSheet>();

        /// <summary>
        /// The table's object, ready for the user, with the edit right as _isEditor; null (and the
        /// user told) when the user may not view the table.
        /// </summary>
        internal static objTbl OpenTableObject(string tableName)
        {
            bool wasInitialized = false, allowDelete = false, allowEdit = false, allowView = false;
            if (!IsObjectInitialized(ref wasInitialized, tableName)) return null;
            if (!UserAccessByTable(ref allowDelete, ref allowEdit, ref allowView, tableName, ""))
            {
                System.Windows.Forms.MessageBox.Show("You have no access to " + tableName.Replace("_", " ") + ".", "No Access");
                return null;
            }
            objTbl tableObject = ReferenceToTableObject(tableName);
            tableObject._isEditor = allowEdit;
            return tableObject;
        }

        /// <summary>
        /// Opens the record form for a new row, a row or a copy of it, or deletes the row after
        /// asking; returns the navigator value of the row saved or deleted (its key in keyValue),
        /// "" when nothing was done.
        /// </summary>
        internal static string AddEditRecord(ref string keyValue, bool isNewRecord, bool isCopyRecord, bool isDeletedRecord, string tableName, string parentKeyID = "", string parentName = "")
        {
            try
            {
                objTbl tableObject = OpenTableObject(tableName);
                if (tableObject == null) return "";

                if (isDeletedRecord)
                {
                    DataRow dRow = tableObject.ReadDataRow(keyValue);
                    if (dRow == null) return "";
                    string navigatorValue = dRow[tableObject._navigatorFld].ToString();
                    if (System.Windows.Forms.MessageBox.Show("Delete \"" + navigatorValue + "\"?", "Delete Record", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return "";
                    return tableObject.DeleteRecord(keyValue) ? navigatorValue : "";
                }

                return dlgRecord.ShowRecord(tableObject, ref keyValue, isNewRecord, isCopyRecord, !tableObject._isEditor, parentKeyID, parentName);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
        }

        /// <summary>
        /// Reloads the open page's sheet of that child table with the rows of the where clause, in
        /// which @p0 stands for the parent key. The child rows changed outside the page's forms, so
        /// the parent record computes its totals again.
        /// </summary>
        internal static void ChildLoadWorksheet(string childTable, string whereClause, string parentKeyID, bool forceReload)
        {
            if (!LoadChildSheet(childTable, whereClause, parentKeyID)) return;
            objTbl parent = ReferenceToTableObject(ReferenceToTableObject(childTable)?._parentTable ?? "");
            parent?.ParentChildRecordSaved(childTable, parentKeyID);
        }

        /// <summary>
        /// Loads the open page's sheet of that child table; false when no page shows it.
        /// </summary>
        internal static bool LoadChildSheet(string childTable, string whereClause, string parentKeyID)
        {
            if (!_childSheets.TryGetValue(childTable, out ctrlSheet sheet)) return false;
            sheet._parentKeyID = parentKeyID;
            if (whereClause.Contains("@p0"))
                sheet.LoadSheet(whereClause, parentKeyID);
            else
                sheet.LoadSheet(whereClause);
            return true;
        }

        /// <summary>
        /// A colour chooser for a field, opened on the field's colour; the chosen one goes into the
        /// field as its HTML name (such as "Red" or "#1E90FF").
        /// </summary>
        internal static void ShowColorDialog(ctrlFlds cFlds, string fieldName, string fieldValue)
        {
            try
            {
                using (var dlg = new System.Windows.Forms.ColorDialog())
                {
                    if (fieldValue.Length > 0) dlg.Color = System.Drawing.ColorTranslator.FromHtml(fieldValue);
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        cFlds.SetFieldValue(System.Drawing.ColorTranslator.ToHtml(dlg.Color), fieldName, "");
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        #endregion
    }
}
