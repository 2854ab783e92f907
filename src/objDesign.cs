using System;

namespace BaseCode6
{
    /// <summary>
    /// The generic table object: its design is chosen by _tableName, which the creator sets.
    /// It holds the designs of Sales_Tax_Rates and of the system table Users.
    /// </summary>
    internal class objDesign : objTbl
    {
        internal override void InitializeDesign()
        {
            try
            {
                // Every list is positional: entry n of each one describes field n.
                switch (_tableName)
                {
                    case "Sales_Tax_Rates":
                        _fldNames = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Region|Tax_Rate|Comments|Sales_Tax_Rates_ID";
                        _fldLabels = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|Region|Tax Rate (%)|Comments|Record ID";
                        _fldTypes = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|NUMERIC|TEXT|VARCHAR";
                        _fldLengths = "100|4|4|4|50|0|100|0|0|255";
                        _fldFormats = "sys|sys|sys|sys|sys|sys||n2||";
                        _fldRequired = "||||||x|x||";
                        _fldVisible = "|x|x||||x|x|x|";
                        _fldCalcs = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||||[Region]";
                        _fldControls = "txt|chktxt|chktxt|txt|txt|txt|txt|txt|txt-m|txt";
                        _formTitle = "Sales Tax Rates";
                        _defSort = "Region ASC";
                        _filterFields = "IsActive|Region";
                        break;

                    case "Users":
                        // The three lists name the tables the user may view, edit and delete,
                        // separated by pipes; an admin has every right.
                        _fldNames = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|User_Name|Is_Admin|Tables_View|Tables_Edit|Tables_Delete|Users_ID";
                        _fldLabels = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|User Name|Is Admin|Tables To View|Tables To Edit|Tables To Delete|Record ID";
                        _fldTypes = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|VARCHAR|TEXT|TEXT|TEXT|VARCHAR";
                        _fldLengths = "100|4|4|4|50|0|100|4|0|0|0|255";
                        _fldFormats = "sys|sys|sys|sys|sys|sys||||||";
                        _fldRequired = "||||||x|||||";
                        _fldVisible = "|x|x||||x|x|x|x|x|";
                        _fldCalcs = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||@DEFAULT(No)||||[User_Name]";
                        _fldControls = "txt|chktxt|chktxt|txt|txt|txt|txt|chktxt|txt|txt|txt|txt";
                        _formTitle = "Users";
                        _defSort = "User_Name ASC";
                        _filterFields = "IsActive|Is_Admin";
                        break;
                }

                // What both designs share: the navigator is the record ID, which is unique.
                string[] empty = new string[_fldNames.Split('|').Length];
                string emptyList = string.Join("|", empty);
                _fldButtons = emptyList;
                _fldWidths = emptyList.Replace("|", "1|") + "1";
                _fldGroups = emptyList;
                _fldSections = emptyList;
                _navigatorFld = _tableName + "_ID";
                _copyField = _navigatorFld;
                _dupCheckFld = _navigatorFld;
                _colorFld = "IsActive";
                _colorFields = _filterFields;
                _defLabelTemplate = "[" + _navigatorFld + "]";
                _defaultColumnWidth = 320;
                _defaultColumnWidth2 = 0;

                if (_newTbl == null)
                {
                    _newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
