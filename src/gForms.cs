/*
 * Keeps a form's top-left corner in user preferences under a key, the form's name when none is
 * given, and restores it when the form is placed again. LocateMe and LocateMeSave must get the
 * same key; size is not stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Puts each form back where the user left it, by the form's name (or the key given).
    /// </summary>
    internal sealed class gForms
    {
        private static string _sectionKey = "FormLocations";

        internal static void LocateMe(ref Form frm, bool showForm = false, string locationKey = "", bool centerOnParent = false, bool keepSize = false)
        {
            try
            {
                string key = locationKey.Length > 0 ? locationKey : frm.Name;
                string[] saved = gPrefs.UserPrefRead(_sectionKey, key).Split('|');
                // Without a manual start position the Location set below would be ignored.
                frm.StartPosition = FormStartPosition.Manual;

                Point where;
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // A saved "120|80" is reused only if both parts are integers inside the nearest
                // screen's working area; otherwise an 800×500 form in a 1920×1040 area at 0,0 is
                // centred at 560,270, and Math.Max pins oversized forms to the top-left.
                if (saved.Length == 2 && int.TryParse(saved[0], out int left) && int.TryParse(saved[1], out int top)
                    && Screen.FromPoint(new Point(left, top)).WorkingArea.Contains(left, top))
                {
                    where = new Point(left, top);
                }
                else
                {
                    where = new Point(area.Left + Math.Max(0, (area.Width - frm.Width) / 2), area.Top + Math.Max(0, (area.Height - frm.Height) / 2));
                }
                frm.Location = where;

                if (showForm)
                {
                    frm.Show();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        internal static void LocateMeSave(ref Form frm, string locationKey = "")
        {
            try
            {
                // A minimised window reports an off-screen location, which is not kept.
                if (frm.WindowState != FormWindowState.Normal) return;
                string key = locationKey.Length > 0 ? locationKey : frm.Name;
                // Stored as "left|top", the format LocateMe reads back.
                gPrefs.UserPrefSave(_sectionKey, key, frm.Left + "|" + frm.Top);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }
    }
}
