/*
 * Shows a modal progress window owned by a native parent handle, attaches the caller's handlers to
 * its work, completion and cancel events, and returns the window's work result after the dialog
 * closes. The window is kept in a static field, so each call replaces the previous window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using DmsNetCommon.GenericTypes;

namespace DmsNetCommon.Forms
{
    public static class ProgressLauncher
    {
        private static ProgressWindow progressWindow;

        public static object Start(WindowWrapper parent, string title, string labelText, DoWorkEventHandler doWork, object doWorkParameter, EventHandler doCancelled = null, RunWorkerCompletedEventHandler doCompleted = null, bool indeterminate = false)
        {
            progressWindow = new ProgressWindow();
            WindowInteropHelper helper = new WindowInteropHelper(progressWindow);
            // The parent is given as a native window handle, not as a WPF Window.
            helper.Owner = parent.Handle;

            if (doWork != null)
                progressWindow.DoWork += doWork;

            if (doCompleted != null)
                progressWindow.Completed += doCompleted;

            if (doCancelled != null)
                progressWindow.Cancelled += doCancelled;

            // A ProgressData parameter receives the window's progress method, so the work handler
            // can report progress through it.
            if (doWorkParameter is ProgressData)
                (doWorkParameter as ProgressData).UpdateProgress =
                                        progressWindow.UpdateProgress;

            progressWindow.DoWorkParameter = doWorkParameter;
            if (progressWindow.Owner == null)
                progressWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (!String.IsNullOrEmpty(title))
                progressWindow.Title = title;
            if (!String.IsNullOrEmpty(labelText))
                progressWindow.LabelText = labelText;
            progressWindow.Indeterminate = indeterminate;
            progressWindow.ShowDialog();
            // ShowDialog blocks until the window closes, so the result is read only after that.
            return progressWindow.DoWorkResult;
        }
    }
}
