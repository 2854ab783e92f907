/*
 * Describes the Project_Items table as pipe-delimited strings with one slot per field, set in the
 * constructor. InitializeDesign copies them into the inherited design fields and builds an empty
 * table once. FillLists, RunToolsOption and ValidateDataRow read those inherited fields, so
 * InitializeDesign has to run before them. FillLists walks the field and control lists side by
 * side to fill combo boxes and hands the parent-project combo to RunToolsOption. ValidateDataRow
 * passes the row and the design strings to gBase.ValidateInput, and every catch block logs through
 * gLogs without rethrowing.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
	class objProjItms : objTbl
	{
		#region		"Base Code"

		#region "Private and Public Declarations"

		private string _tableNameEx;
		private string _fldNamesEx;
		private string _fldLabelsEx;
		private string _fldTypesEx;
		private string _fldLengthsEx;
		private string _fldFormatsEx;
		private string _fldRequiredEx;
		private string _fldVisibleEx;
		private string _fldCalcsEx;
		private string _fldControlsEx;
		private string _fldButtonsEx;
		private string _fldWidthsEx;
		private string _fldGroupsEx;
		private string _fldSectionsEx;
		private string _navigatorFldEx;
		private string _copyFieldEx;
		private string _dupCheckFldEx;
		private string _colorFldEx;
		private string _colorFieldsEx;
		private string _autoNumFieldEx;
		private int _autoNumStartEx;
		private string _column2FieldEx;
		private string _crossLinkFldEx;
		private string _defSortEx;
		private string _defLabelTemplateEx;
		private string _formTitleEx;
		private int _defaultColumnWidthEx;
		private int _defaultColumnWidth2Ex;
		private string _filterFieldsEx;
		private string _typeAheadFieldsEx;
		private string _storageFolderSettingEx;
		private string _storageFieldEx;
		private string _parentTableEx;
		private string _parentKeyFldEx;
		private string _parentNavFldEx;
		private string _childTablesEx;
		private string _optionBtnsEx;
		private string _optionSheetBtnsEx;
		private string _newItemOptionsEx;
		/// <summary>
		/// Not copied into the inherited fields; FillLists merges these entries into the
		/// Task_Status combo.
		/// </summary>
		private string _taskStatusList;

		#endregion

		#region "Constructor"

		public objProjItms()
		{
			_tableNameEx = "Project_Items";

			// Every list below is read by position in this name list, so index 7 is Task_Status
			// with type VARCHAR, length 30 and control cbo-add. Adding or removing a name needs
			// the same slot change in every list.
			_fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Projects_ID|Task_Status|Item_No|Task_Type|Person_Assigned|Task_Start_Date|Task_End_Date|Task_Total_Days|Task_Estimated_Hours|Task_Actual_Hours|Task_Est_Actual_Hrs_Var|Task_Subject|Task_Description|Task_Image_1|Task_Comments|Projects_KeyID|Task_Status_Text|DupCheck|Project_Items_ID";
			_fldLabelsEx = "System Key|Record Is Active|Marked For Deletion|Is Edited|Last Editor|Last Edited On|Project Name|Current Status / Task No.||Task Type|Person Assigned|Task Starts / Ends / Days|||Est. /Actual Hours / Hrs. Var.|||Subject|Describe This Task|Photo / Image|Comments|Projects Key|Status Text|DupCheck|Record ID";
			_fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|DATETIME|DATETIME|INT|NUMERIC|NUMERIC|NUMERIC|VARCHAR|TEXT|IMAGE|TEXT|VARCHAR|VARCHAR|VARCHAR|VARCHAR";
			_fldLengthsEx = "100|4|4|4|50|0|255|30|10|30|100|0|0|0|0|0|0|50|0|0|0|50|30|255|255";
			_fldFormatsEx = "sys|sys|sys|sys|sys|sys|nogrid|||||d|d|n0|n2|n2|n2||||||||";
			// Slots marked x here are Projects_ID, Task_Status, Item_No, Task_Type,
			// Task_Start_Date and Task_Subject.
			_fldRequiredEx = "||||||x|x|x|x||x||||||x|||||||";
			_fldVisibleEx = "|x|x||||x|x|x|x|x|x|x|x|x|x|x|x|x|x|x||||";
			// By slot, Task_Total_Days is derived from the start and end dates,
			// Task_Est_Actual_Hrs_Var is estimated minus actual hours, and Task_Status_Text comes
			// from Task_Status. DupCheck and Project_Items_ID are assembled from Item_No and
			// Task_Subject.
			_fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM|||||||@IF([Task_End_Date] = '' ! [Task_Start_Date] ! [Task_End_Date])|@DATEDIFFWORKDAYS([Task_Start_Date], [Task_End_Date])|||@NUMBER([Task_Estimated_Hours] - [Task_Actual_Hours])||||||@RIGHTDASH([Task_Status])|[Item_No] - [Task_Subject] [Projects_KeyID]|[Item_No] - [Task_Subject]";
			// The single cbo-refresh slot (Projects_ID) is filled through RunToolsOption. Of the
			// cbo-add slots, FillLists supplies a list only for Task_Status.
			_fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|cbo-refresh|cbo-add|cbo-add|cbo-add|cbo-add|txt|txt|txt-ro|txt|txt|txt-ro|txt|txt-m|image|txt-mm|txt|txt|txt|txt";
			_fldButtonsEx = "||||||||||||||||||||||||";
			_fldWidthsEx = "1|1|1|1|1|0.5|1|1|1|1|1|1.4|1.4|1.18|1.4|1.4|1.18|1|1|1|1|1|1|1|1";
			_fldGroupsEx = "|1+||||||1+||||2+|||2+||||||||||";
			_fldSectionsEx = "||||||||||||||||||||||||";
			// Project_Items_ID is the calculated Item_No - Task_Subject value, and it serves as
			// both navigator and duplicate-check field.
			_navigatorFldEx = _tableNameEx + "_ID";
			_copyFieldEx = "Task_Subject";
			_dupCheckFldEx = _tableNameEx + "_ID";
			_colorFldEx = "IsActive";
			_colorFieldsEx = "IsActive|Task_Status|Item_No|Task_Type";
			_autoNumFieldEx = "Item_No";
			_autoNumStartEx = 0;
			_column2FieldEx = "";
			_crossLinkFldEx = "";
			_defSortEx = "Projects_ID ASC, Item_No ASC, Task_Status ASC";
			_defLabelTemplateEx = "[" + _tableNameEx + "_ID]";
			_formTitleEx = "Project Tasks";
			_defaultColumnWidthEx = 360;
			_defaultColumnWidth2Ex = 300;
			_filterFieldsEx = "IsActive|Task_Status|Item_No|Task_Type";
			_typeAheadFieldsEx = "";
			_storageFolderSettingEx = "";
			_storageFieldEx = "";
			// Picking a Projects_ID value is resolved in RunToolsOption to the parent's key, which
			// is then written into Projects_KeyID.
			_parentTableEx = "Projects";
			_parentKeyFldEx = "Projects_KeyID";
			_parentNavFldEx = "Projects_ID";
			_childTablesEx = "";
			_optionBtnsEx = "";
			// Mirrors _optionBtnsEx, so both stay empty.
			_optionSheetBtnsEx = _optionBtnsEx;
			_newItemOptionsEx = "";
			_taskStatusList = "10-Not Started|20-In Progress|30-In Review|40-On Hold|50-Complete|99-Cancelled";


		}

		#endregion

		#region "InitializeDesign"

		/// <summary>
		/// The copies must precede table creation, because CreateEmptyTable receives _fldNames and
		/// _fldTypes.
		/// </summary>
		internal override void InitializeDesign()
		{
			try
			{
				_tableName = _tableNameEx;
				_fldNames = _fldNamesEx;
				_fldLabels = _fldLabelsEx;
				_fldTypes = _fldTypesEx;
				_fldLengths = _fldLengthsEx;
				_fldFormats = _fldFormatsEx;
				_fldRequired = _fldRequiredEx;
				_fldVisible = _fldVisibleEx;
				_fldCalcs = _fldCalcsEx;
				_fldControls = _fldControlsEx;
				_fldButtons = _fldButtonsEx;
				_fldWidths = _fldWidthsEx;
				_fldGroups = _fldGroupsEx;
				_fldSections = _fldSectionsEx;
				_navigatorFld = _navigatorFldEx;
				_copyField = _copyFieldEx;
				_dupCheckFld = _dupCheckFldEx;
				_colorFld = _colorFldEx;
				_colorFields = _colorFieldsEx;
				_autoNumField = _autoNumFieldEx;
				_autoNumStart = _autoNumStartEx;
				_column2Field = _column2FieldEx;
				_defSort = _defSortEx;
				_defLabelTemplate = _defLabelTemplateEx;
				_formTitle = _formTitleEx;
				_defaultColumnWidth = _defaultColumnWidthEx;
				_defaultColumnWidth2 = _defaultColumnWidth2Ex;
				_filterFields = _filterFieldsEx;
				_crossLinkFld = _crossLinkFldEx;
				_parentTable = _parentTableEx;
				_parentKeyFld = _parentKeyFldEx;
				_parentNavFld = _parentNavFldEx;
				_childTables = _childTablesEx;
				_optionBtns = _optionBtnsEx;
				_optionSheetBtns = _optionSheetBtnsEx;
				_newItemOptions = _newItemOptionsEx;
				_storageFolderSetting = _storageFolderSettingEx;
				_storageField = _storageFieldEx;
				_typeAheadFields = _typeAheadFieldsEx;

				//If _newTbl is nothing, then its time to create a table.
				if (_newTbl == null)
				{
					// The table is created only on the first call. Later calls keep the existing
					// _newTbl.
					_newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName, false);
				}
			}
			catch (Exception e)
			{
              // A failure part-way leaves some design fields copied and others unset, and nothing
              // is rethrown.
              gLogs.WriteToLog(ref e, true, "");
			}

		}

		#endregion

		#region "ActiveConnection"

		internal override string ActiveConnection()
		{
			// Returns the connection string currently held by mData.
			return mData.CurrentConnectionString;

		}

		#endregion

		#region "CloseTableObject"

		internal override void CloseTableObject()
		{
		}

		#endregion

		#region "FillLists"

		/// <summary>
		/// For each control slot, either a refresh combo is delegated or a field-specific list is
		/// built. Here, slot 6 Projects_ID goes to RunToolsOption and slot 7 Task_Status gets
		/// stored values plus the status list. The remaining cbo-add fields are dropped, and the
		/// collected names finally go to FillListBoxes.
		/// </summary>
		internal override void FillLists(ref ctrlFlds cFlds)
		{
			ArrayList arrData = new ArrayList();
			ArrayList arrFlds = new ArrayList();
			string[] arrTmpFlds = _fldNames.Split('|');
			string[] arrCtlFlds = _fldControls.Split('|');

			try
			{
				//---------------------------
				//Always update any combos
				//---------------------------
				string strFilterVal = "IsDeleted = 'No' AND IsActive = 'Yes'";
				string[] arrItmLst = null;

				// The bound comes from the control list, while arrTmpFlds is indexed the same way,
				// so the name list needs at least as many slots.
				for (int ctlIndex = 0; ctlIndex <= arrCtlFlds.GetUpperBound(0); ctlIndex++)
				{
					string ctlName = arrCtlFlds[ctlIndex];
					string strFieldName = arrTmpFlds[ctlIndex];
					bool strDup = true;
					bool strBlankFirst = true;

					switch (ctlName)
					{
						case "cbo-refresh":
						case "cbo-refresh-":
							RunToolsOption(strFieldName, "", "", (int)clsProgs.MyCtrlActions.cmboBoxFillWRefresh, "");
							break;

						default:
							switch (strFieldName)
							{
								case "Task_Status":
									// Starts from distinct values already stored in active,
									// undeleted rows.
									arrData = ReadFieldList(strFieldName, strFilterVal, "");

									arrItmLst = _taskStatusList.Split('|');

									foreach (string it in arrItmLst)
									{
										// Skips statuses already read from the data, so "20-In
										// Progress" is not added twice.
										if (!arrData.Contains(it))
										{
											arrData.Add(it);
										}
									}
									break;

								default:
									// Blanking the name keeps this slot out of arrFlds and out of
									// the combo fill below.
									strFieldName = "";
									break;
							}
							break;
					}

					// For Projects_ID, arrData is still empty at this point, so only its name is
					// recorded and its combo keeps what RunToolsOption loaded.
					if ((strFieldName ?? "").Length > 0)
					{
						arrFlds.Add(strFieldName);

						//Only load if there is data.
						if (arrData != null && arrData.Count > 0)
						{
							cFlds.FillComboListBox(arrData, strFieldName, strDup, strBlankFirst);
							// Clearing stops this field's values from carrying into a later slot.
							arrData.Clear();
						}
					}
				}

				//----------------
				//ListBox
				//----------------
				FillListBoxes(ref cFlds, ref arrFlds);
				// The finally block still runs after this return.
				return;

			}
			catch (Exception exp)
			{
              gLogs.WriteToLog(ref exp, true, "");
			}
			finally
			{
				if (arrData != null)
				{
					arrData.Clear();
					arrData = null;
				}
				if (arrFlds != null)
				{
					arrFlds.Clear();
					arrFlds = null;
				}
				arrTmpFlds = null;
				arrCtlFlds = null;
			}

		}

		#endregion

		#region "RunToolsOption"

		/// <summary>
		/// Dispatches on ctrlAction, and most actions do nothing. The result stays false on every
		/// path.
		/// </summary>
		internal override bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
		{
			bool runToolsReturn = false;

			try
			{
				switch (ctrlAction)
				{
					case (int)clsProgs.MyCtrlActions.cmboBoxSuperChange:
						// Applies only to the parent navigator combo, Projects_ID.
						if (fieldName == _parentNavFld)
						{
							string dtPPTable = "";
							string dtPPKeyFld = "";
							string strPPTableKeyID = "";

							dtPPTable = _parentTable;
							dtPPKeyFld = _parentKeyFld;

							// An empty selection skips the lookup, so an empty key is written to
							// Projects_KeyID and stored as the parent record key.
							if (fieldValue.Length > 0)
							{
								strPPTableKeyID = gBase.ReadKeyByNavigatorValue(dtPPTable, fieldName, fieldValue, false);
							}

							// Writes the looked-up parent key into the Projects_KeyID field on the
							// form.
							_cFlds.SetFieldValue(strPPTableKeyID, dtPPKeyFld, "");

							if (fieldName == _parentNavFld)
							{
								_parentRecordKeyID = strPPTableKeyID;
							}
						}
						break;

					case (int)clsProgs.MyCtrlActions.cmboBoxFillWRefresh:
						// The active-record filter comes from mData.
						string strFilterVal = mData.FILTER_ACTIVE;
						ArrayList arrData = null;

						if (fieldName == _parentNavFld)
						{
							// Navigator values are read from the Projects table, not from this
							// table.
							arrData = gBase.ReadFieldList(_parentTable, fieldName, strFilterVal, "", false, false);
							_cFlds.FillComboListBox(arrData, fieldName, true, true);
							arrData.Clear();
						}
						break;

					case (int)clsProgs.MyCtrlActions.cmboBoxGotFocus:
						break;

					case (int)clsProgs.MyCtrlActions.ctrlXtraCommand001:
						break;


					case (int)clsProgs.MyCtrlActions.ctrlColor844331:
						// Hands the field and its current value to gBase's color dialog.
						gBase.ShowColorDialog(_cFlds, fieldName, fieldValue);
						break;


					case (int)clsProgs.MyCtrlActions.itemAddNewRecord:
						break;

					case (int)clsProgs.MyCtrlActions.itemTableColors:
						break;

					case (int)clsProgs.MyCtrlActions.itemMenuClickedOnForm:
						break;

					case (int)clsProgs.MyCtrlActions.itemRefreshOptionsList:
						break;

					case (int)clsProgs.MyCtrlActions.itemTableAliasUpdated:
						break;


					default:
						break;
				}
			}
			catch (Exception ex)
			{
				gLogs.WriteToLog(ref ex, true);
				runToolsReturn = false;
			}

			return runToolsReturn;

		}

		#endregion

		#region "ValidateDataRow"

		/// <summary>
		/// All checking is done by gBase.ValidateInput against the design lists. An exception is
		/// logged and counts as invalid.
		/// </summary>
		internal override bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
		{
			bool validate = false;

			try
			{
				validate = gBase.ValidateInput(ref dRow, _fldNames, _fldTypes, _fldLabels, _fldFormats, _fldLengths, _fldRequired, _fldCalcs, _fldControls, isNewRecord, promptUser);
			}
			catch (Exception ex)
			{
              gLogs.WriteToLog(ref ex, true, "");
				validate = false;
			}

			return validate;

		}

		#endregion

		#endregion

		#region		"Custom Code"



		#endregion
	}
}
