using System;
using System.ComponentModel;
using System.Windows;

namespace DmsNetCommon.Forms
{
    /// <summary>
    /// Runs the DoWork handlers on a background worker once shown, and closes when the work ends.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        private readonly BackgroundWorker worker = new BackgroundWorker();

        public event DoWorkEventHandler DoWork;
        public event RunWorkerCompletedEventHandler Completed;
        public event EventHandler Cancelled;

        public object DoWorkParameter { get; set; }
        public object DoWorkResult { get; private set; }

        public string LabelText
        {
            get => label.Text;
            set => label.Text = value;
        }

        public bool Indeterminate
        {
            get => progressBar.IsIndeterminate;
            set => progressBar.IsIndeterminate = value;
        }

        public ProgressWindow()
        {
            InitializeComponent();

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (sender, e) => DoWork?.Invoke(sender, e);
            worker.ProgressChanged += (sender, e) => progressBar.Value = e.ProgressPercentage;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Called by the work from its own thread; the worker hands the value on to the window's
        /// thread.
        /// </summary>
        public void UpdateProgress(int percent)
        {
            worker.ReportProgress(percent);
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (!worker.IsBusy)
                worker.RunWorkerAsync(DoWorkParameter);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            worker.CancelAsync();
            cancelButton.IsEnabled = false;
            Cancelled?.Invoke(this, EventArgs.Empty);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result throws when the work failed or was cancelled.
            DoWorkResult = (e.Error == null && !e.Cancelled) ? e.Result : null;
            Completed?.Invoke(this, e);
            Close();
        }
    }
}
