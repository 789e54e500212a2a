using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using CyleDor.DorbeRio.Controls;

namespace CyleDor.DorbeRio.Forms
{
    public partial class MJAlphaBlendingProgressForm : MJAlphaBlendingForm
    {
        protected AutoResetEvent _evt;
        protected DorbeRioTick mbcNowTick;
        protected DorbeRioTick mbcTotalTick;
        private BackgroundWorker _worker;
        private double _tickWidthUnit;

        public MJAlphaBlendingProgressForm()
        {
            InitializeComponent();
            initialize();
        }

        public void doProgress(DoWorkEventHandler handler)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += handler;
            doProgress(worker);
        }

        public void doProgress(BackgroundWorker worker)
        {
            _worker = worker;
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            // Handlers are added on every call, so passing the same worker twice makes them run
            // twice.
            _worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _worker.RunWorkerAsync();
        }

        private void MJAlphaBlendingProgressForm_Load(object sender, EventArgs e)
        {
            if (mbcNowTick.BackgroundImage != null && _tickWidthUnit <= 0)
            {
                // One percent of the image width, e.g. a 400-pixel image gives 4.0 per percent.
                // Kept only if not already set to a positive value.
                _tickWidthUnit = mbcNowTick.BackgroundImage.Width * 0.01;
            }
        }

        /// <summary>
        /// Sizes the current-part tick or the total tick to the reported percentage.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DorbeRioTick tick = (PROGRESS_SEPARATE)e.UserState == PROGRESS_SEPARATE.CURRENT_PERCENTAGE ? mbcNowTick : mbcTotalTick;
            tick.Width = (int)(e.ProgressPercentage * _tickWidthUnit);
            updateWindow();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The callback is invoked only when the DoWork handler ended without an error or a
            // cancel and set e.Result to an onProgressCompleted.
            if (e.Error == null && !e.Cancelled && e.Result != null && e.Result is onProgressCompleted)
            {
                (e.Result as onProgressCompleted).Invoke(null);
            }
        }

        public void startAutoProgress(BackgroundWorker worker, int start, int end, int adder, int delay)
        {
            MJAutoProgressArgs args = new MJAutoProgressArgs();
            args.worker = worker;
            args.start = start;
            args.end = end;
            args.adder = adder;
            args.delay = delay;
            startAutoProgress(args);
        }

        public void startAutoProgress(MJAutoProgressArgs args)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(autoProgress), args);
        }

        protected void autoProgress(object obj)
        {
            autoProgress((MJAutoProgressArgs)obj);
        }

        protected void autoProgress(MJAutoProgressArgs args)
        {
            autoProgress(args.worker, args.start, args.end, args.adder, args.delay);
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread. Progress goes out only through
        /// worker.ReportProgress, which requires WorkerReportsProgress set; the steps stop once
        /// the worker has ended. Each total step reports current from 0 up to 100 in steps of
        /// adder, e.g. adder 25 gives 0, 25, 50, 75, 100. A zero or negative adder never ends the
        /// loop.
        /// </summary>
        protected void autoProgress(BackgroundWorker worker, int start, int end, int adder, int delay)
        {
            try {
                int total = start;
                while (total <= end) {
                    if (worker.CancellationPending) {
                        return;
                    }

                    int current = 0;
                    while (current <= 100) {
                        if (worker.CancellationPending) {
                            return;
                        }

                        worker.ReportProgress(current, PROGRESS_SEPARATE.CURRENT_PERCENTAGE);
                        Thread.Sleep(delay);
                        current += adder;
                    }

                    // Total is reported only after the inner loop has run current past 100.
                    worker.ReportProgress(total, PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
                    total += adder;
                }
            } catch (InvalidOperationException) {
                // The worker ended first, so it takes no more progress.
            } finally {
                if (_evt != null) {
                    _evt.Set();
                }
            }
        }
    }
}
