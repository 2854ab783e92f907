/*
 * Keeps a single mailbox dialog in a static field and routes added files, window state changes and
 * closing through it. AddFileToMailbox creates the dialog on demand, and Hide and Show only act on
 * an existing one. CloseMailbox clears the field, so the next added file builds a fresh dialog. A
 * separate helper lets the user edit an email subject, replacing bracketed subjects with a default
 * based on the file count.
 */
using System;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    internal sealed class gMailbox
    {
        #region Methods

        #region Mailbox",Add File

        internal static void AddFileToMailbox(string filePath, string parentRecordKeyID = "", string parentTable = "")
        {
            try
            {
                // A disposed form can't be reused, so a null field and a disposed dialog both lead
                // to a new instance.
                if (_thisDlg == null)
                {
                    _thisDlg = new dlgMailbox();
                }
                else if (_thisDlg.IsDisposed)
                {
                    _thisDlg = new dlgMailbox();
                }

                _thisDlg.AddDocumentFileToList(filePath, parentRecordKeyID, parentTable);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, neverAgain: true);
            }
        }

        #endregion

        #region Mailbox",Hide

        /// <summary>
        /// Returns true only when a dialog exists and was minimized; otherwise, or after a logged
        /// error, returns false.
        /// </summary>
        internal static bool HideMailbox()
        {
            bool funcRet = false;

            try
            {
                if (_thisDlg != null)
                {
                    _thisDlg.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    funcRet = true;
                }

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, neverAgain: true);
                funcRet = false;
            }

            return funcRet;
        }

        #endregion

        #region Mailbox",Show

        internal static void ShowMailbox()
        {
            try
            {
                if (_thisDlg != null)
                {
                    _thisDlg.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, neverAgain: true);
            }
        }

        #endregion

        #region Mailbox",Close

        internal static void CloseMailbox()
        {
            try
            {
                if (_thisDlg != null)
                {
                    _thisDlg.CloseThisDialog();
                    _thisDlg = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Display Email Subject Prompt

        internal static string PromptUserForSubjectChange(string currentSubject, string tableName, int fileCount)
        {
            string returnedSubject = "";
            string defaultSubject = currentSubject;

            try
            {
                // A subject with both '[' and ']' is replaced by a default: fileCount 3 gives "See
                // Attached Files (3)", 1 gives "See Attached File", 0 gives "Attention: ".
                if (defaultSubject.Contains("[") && defaultSubject.Contains("]"))
                {
                    switch (fileCount)
                    {
                        case 0:
                            defaultSubject = "Attention: ";
                            break;
                        case 1:
                            defaultSubject = "See Attached File";
                            break;
                        default:
                            defaultSubject = "See Attached Files (" + fileCount.ToString() + ")";
                            break;
                    }
                }

                // InputBox returns an empty string on cancel, so callers get "" then; only an
                // exception falls back to currentSubject.
                returnedSubject = Interaction.InputBox("Edit Email Subject:", "Change Subject?", defaultSubject);
            }
            catch (Exception ex)
            {
                returnedSubject = currentSubject;
                gLogs.WriteToLog(ref ex, neverAgain: true);
            }

            return returnedSubject;
        }

        #endregion

        /// <summary>
        /// Null until the first file is added and again after CloseMailbox.
        /// </summary>
        private static dlgMailbox _thisDlg;

        #endregion
    }

}
