using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaseCode6;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Planner.Tests
{
    /// <summary>
    /// Each test starts from its own settings folder, and from its own database where it needs one.
    /// </summary>
    internal static class Fresh
    {
        internal static string Settings()
        {
            string folder = Path.Combine(Path.GetTempPath(), "planner-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            gPrefs.SettingsFolder = folder;
            gBase._mainForm = null;
            return folder;
        }

        /// <summary>
        /// A new database made by the program, with the current user as its admin, logged in.
        /// </summary>
        internal static string Database()
        {
            string dbFile = Path.Combine(Settings(), "events.db");
            Assert.True(gBase.OpenDatabase(dbFile, true));
            return dbFile;
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Acts on the first visible form of type T (that passes which, when given) from a timer
        /// that ticks inside the modal loop showing it; gives up after ten seconds, so that no test
        /// waits on a window.
        /// </summary>
        internal static void WhenOpen<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T frm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (frm == null && DateTime.Now < until) return;
                timer.Stop();
                timer.Dispose();
                if (frm != null) act(frm);
            };
            timer.Start();
        }

        /// <summary>
        /// Reads the text of the message box that is open, then closes it.
        /// </summary>
        internal static void WhenMessageBox(Action<string> read)
        {
            AnswerMessageBox("", read);
        }

        /// <summary>
        /// Reads the text of the message box that is open, then presses its button of that text
        /// ("" closes it).
        /// </summary>
        internal static void AnswerMessageBox(string buttonText, Action<string> read)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null && DateTime.Now < until) return;
                timer.Stop();
                timer.Dispose();
                if (box == null) return;
                read(string.Join("\n", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))));
                Button answer = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == buttonText);
                if (answer != null) answer.PerformClick(); else box.Close();
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks a control as the user does, through its own Click event.
        /// </summary>
        internal static void Click(Control ctrl)
        {
            Raise(ctrl, "OnClick");
        }

        /// <summary>
        /// Raises a control's event as the user's action does ("OnDoubleClick", "OnLeave", ...).
        /// </summary>
        internal static void Raise(Control ctrl, string onEvent)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(ctrl, new object[] { EventArgs.Empty });
        }

        internal static void Pump(int milliseconds = 200)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// What stubs/xdg-open (first on PATH) was asked to open.
    /// </summary>
    internal static class Opener
    {
        internal static string StartLog()
        {
            string log = Path.Combine(Path.GetTempPath(), "planner-tests", Guid.NewGuid().ToString("N") + ".log");
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            return log;
        }

        internal static string[] WaitForLines(string log, int count)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < until)
            {
                if (File.Exists(log) && File.ReadAllLines(log).Length >= count) return File.ReadAllLines(log);
                Thread.Sleep(50);
            }
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }
    }
}
