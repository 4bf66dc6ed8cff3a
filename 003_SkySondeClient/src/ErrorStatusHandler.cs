using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SkySonde_Client
{
    /// <summary>
    /// Collects the program's status and error messages from any thread into one time-stamped
    /// log, hands each message to the window's callback, and shows the log in a viewer window.
    /// </summary>
    public static class ErrorStatusHandler
    {
        private static readonly object logLock = new object();
        private static readonly List<string> log = new List<string>();
        private static Form viewerForm;
        private static ListBox viewerListBox;

        /// <summary>
        /// Called with each status message; may be null.
        /// </summary>
        public static Action<string> CallbackShowStatusMessage { get; set; }

        /// <summary>
        /// Called with each error message; may be null.
        /// </summary>
        public static Action<string> CallbackShowErrorMessage { get; set; }

        public static void ReportStatus(string message)
        {
            AddToLog("Status", message);
            CallbackShowStatusMessage?.Invoke(message);
        }

        public static void ReportError(string message)
        {
            AddToLog("Error", message);
            CallbackShowErrorMessage?.Invoke(message);
        }

        /// <summary>
        /// The log entries so far, oldest first.
        /// </summary>
        private static string[] LogEntries
        {
            get { lock (logLock) { return log.ToArray(); } }
        }

        private static void AddToLog(string kind, string message)
        {
            string entry = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + kind + ": " + message;
            lock (logLock)
            {
                log.Add(entry);
            }
            ListBox listBox = viewerListBox;
            if (listBox != null && listBox.IsHandleCreated && !listBox.IsDisposed)
            {
                listBox.BeginInvoke(new Action(() => { if (!listBox.IsDisposed) listBox.Items.Add(entry); }));
            }
        }

        /// <summary>
        /// Shows (true) or hides (false) the log viewer, making it again if it was closed.
        /// </summary>
        public static void ShowViewerForm(bool show)
        {
            if (!show)
            {
                if (viewerForm != null && !viewerForm.IsDisposed)
                    viewerForm.Hide();
                return;
            }
            if (viewerForm == null || viewerForm.IsDisposed)
            {
                viewerForm = new Form { Text = "Error/Status Log", Size = new Size(700, 400), StartPosition = FormStartPosition.CenterScreen };
                viewerListBox = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
                viewerForm.Controls.Add(viewerListBox);
                viewerListBox.Items.AddRange(LogEntries);
            }
            viewerForm.Show();
            viewerForm.BringToFront();
        }

        public static void Close()
        {
            if (viewerForm != null && !viewerForm.IsDisposed)
                viewerForm.Close();
            viewerForm = null;
            viewerListBox = null;
        }
    }
}
