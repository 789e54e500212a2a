/*
 * Part of a launcher form that runs its work on BackgroundWorker objects and turns their progress
 * reports into the widths of two progress ticks. doProgress connects a worker's ProgressChanged
 * and RunWorkerCompleted events to this form, and runProgress asks any worker it already holds to
 * cancel before starting the new one. startAutoProgress sends a series of timed steps into a
 * worker from a pool thread and sets workerResetEvent when its loops end. After the version check,
 * a matching version opens server selection at once. Otherwise a download runs first, and its
 * completion opens server selection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Timers;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;
using CyleDor.MJCommons;
using CyleDor.Connector;
using System.ComponentModel;
using MediaPlayer;

namespace CyleDor.MJUIContent {
	[ComVisible(true)]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
	public partial class TotalLauncherWindow : MJAlphaBlendingForm {
		/// <summary>
		/// Width of the bar for the current part; tickTotal below shows the whole run. Both are
		/// resized by worker_ProgressChanged.
		/// </summary>
		private DorbeRioTick tickCurrent;
		private DorbeRioTick tickTotal;
		private DorbeRioButton buttonStart;
		private DorbeRioButton buttonClose;
		private IContainer components;
		private DorbeRioButton buttonMin;
		private DorbeRioButton buttonHomePage;
		private DorbeRioButton buttonJoin;
		private DorbeRioButton buttonChangePassword;
		private DorbeRioButton buttonServerSelect;
		private DorbeRioButton buttonOption;
		private DorbeRioLabel labelMessage;
		private WebBrowser webBrowserNotice;
		private WebBrowser webBrowserBanner;
		private bool versionDownloaded;
		private int progressLocation;
		private int progressMaximum;
		private double progressRate;
		/// <summary>
		/// Set by startAutoProgress once its step loops end, whether they finish or stop on
		/// cancellation.
		/// </summary>
		private System.Threading.AutoResetEvent workerResetEvent;
		private BackgroundWorker backgroundWorker;
		private DorbeRioButton buttonNotice;
		private DorbeRioButton buttonEvent;
		private DorbeRioButton buttonUpdate;
		private ToolTip toolTip;
		private DorbeRioGIF gifLoading;
		private DorbeRioButton buttonSound;
		private MediaPlayer.MediaPlayerClass mediaPlayer;
		private DateTime lastRunTime;
		private bool soundMuted;
		private bool buttonsEnabled;
		private int listRetryCount;
		private int serverRetryCount;
		private bool mainFunctionResult;

		protected void setLabelMessage(string s) {
			// When called from a worker thread, Invoke moves the update to the UI thread and waits
			// until the label is set.
			if(InvokeRequired) Invoke(new Action<string>(delegate(string text) { labelMessage.LabelMessage = text; }), s);
			else labelMessage.LabelMessage = s;
		}

		/// <summary>
		/// Each call wraps the handler in a new worker, so no worker object is reused.
		/// </summary>
		protected virtual void doProgress(DoWorkEventHandler handler) {
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += handler;
			doProgress(worker);
		}

		protected virtual void doProgress(BackgroundWorker worker) {
			worker.WorkerSupportsCancellation = true;
			worker.WorkerReportsProgress = true;
			worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
			worker.RunWorkerCompleted += worker_RunWorkerCompleted;
			runProgress(worker);
		}

		protected virtual void runProgress(BackgroundWorker worker) {
			try {
				// CancelAsync only requests cancellation, so the old worker keeps running until
				// its DoWork checks CancellationPending. CancelAsync throws if the worker does not
				// support cancellation, which the empty catch absorbs.
				if(backgroundWorker != null) backgroundWorker.CancelAsync();
			}
			catch(Exception ex) {}
			backgroundWorker = worker;
			backgroundWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Sizes the current-part tick or the total tick to the reported percentage.
		/// </summary>
		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// UserState must be a boxed PROGRESS_SEPARATE value. A report made without one fails
			// this cast.
			DorbeRioTick tick = (PROGRESS_SEPARATE)e.UserState == PROGRESS_SEPARATE.CURRENT_PERCENTAGE ? tickCurrent : tickTotal;
			// For example, 50 percent with a progressRate of 3.0 gives a width of 150 pixels.
			tick.Width = (int)(e.ProgressPercentage * progressRate);
			updateWindow();
		}

		/// <summary>
		/// Steps the worker's progress from start to end on a pool thread, then sets
		/// workerResetEvent.
		/// </summary>
		public void startAutoProgress(MJAutoProgressArgs args) {
			System.Threading.ThreadPool.QueueUserWorkItem(delegate(object state) {
				try {
					// adder steps both loops and must be positive, or the loops run until
					// cancellation. Example: start 0, end 100, adder 25 gives totals 0, 25, 50, 75
					// and 100. Before each total, the current part is reported at 0, 25, 50, 75
					// and 100, with a delay after each step.
					for(int total = args.start; total <= args.end && !args.worker.CancellationPending; total += args.adder) {
						for(int current = 0; current <= 100 && !args.worker.CancellationPending; current += args.adder) {
							args.worker.ReportProgress(current, PROGRESS_SEPARATE.CURRENT_PERCENTAGE);
							System.Threading.Thread.Sleep(args.delay);
						}
						args.worker.ReportProgress(total, PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
					}
					workerResetEvent.Set();
				}
				catch(Exception ex) {
					// The worker ended first, so it takes no more progress and its event is gone.
				}
			});
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// A DoWork handler can hand back an onProgressCompleted delegate as its Result; it
			// runs here on the UI thread with a null argument. Any other result, or a handler
			// that threw, is ignored.
			if(e.Error == null && e.Result is onProgressCompleted) ((onProgressCompleted)e.Result)(null);
		}

		private void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Only the EQUALS status skips the download. Every other status leads to a new
			// download first.
			if(MJSettings.getInstance().getListInfo().Launcher.isVersion() == MJFileInfo.MJFileInfo.VERSION_STATUS.EQUALS) {
				// With null arguments, SelectServer runs exactly as it would when called from a
				// completion event.
				SelectServer(null, null);
				return;
			}
			MessageBox.Show(MesssagingBox.message[MesssagingBox.MM_CONTROL_NEEDLINBIN]);

			versionDownloaded = false;
			// The worker is built here instead of through doProgress, so its completion goes to
			// SelectServer rather than to worker_RunWorkerCompleted.
			BackgroundWorker newWorker = new BackgroundWorker();
			newWorker.DoWork += new DoWorkEventHandler(downloadNewVersion);
			newWorker.WorkerSupportsCancellation = true;
			newWorker.WorkerReportsProgress = true;
			newWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
			newWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SelectServer);
			runProgress(newWorker);
		}

		private void SelectServer(object sender, RunWorkerCompletedEventArgs e) {
			SelectWindow selectnum = new SelectWindow();
			try {
				// If the dialog is cancelled or nothing is selected (-1), the method returns
				// without connecting.
				if(DialogResult.OK != selectnum.ShowDialog()) return;
				if(selectnum.LastSelect == -1) return;
				MJIPv4 ip = null;
				try {
					// Any bad index or a missing server list throws here.
					// Selection then ends without connecting.
					ip = MJSettings.getInstance().getServerInfo().ServerList[selectnum.LastSelect];
				}
				catch(Exception ex) {
					return;
				}
				MJL1Connector ml1 = new MJL1Connector();
				ml1.address = ip;
				ml1.connect();
			}
			finally {
				// The finally block disposes the dialog on every return path, including the early
				// ones above.
				if(selectnum != null) selectnum.Dispose();
			}
		}

		/// <summary>
		/// The signature matches RunWorkerCompletedEventHandler, so the method can be attached as a
		/// worker's completion handler. If the program file is missing, it returns without doing
		/// anything.
		/// </summary>
		private void StartFastPing(object sender, RunWorkerCompletedEventArgs e) {
			MJFileInfo.MJFastPing fastPing = MJSettings.getInstance().getListInfo().FastPing;
			if(!File.Exists(fastPing.getTotalPath())) return;

			System.Diagnostics.Process p = new System.Diagnostics.Process();
			try {
				p.StartInfo.FileName = fastPing.getTotalPath();
				p.StartInfo.UseShellExecute = true;
				// ErrorDialog only takes effect because UseShellExecute is true. If the start
				// fails, Windows shows its own error dialog.
				p.StartInfo.ErrorDialog = true;
				p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
				p.EnableRaisingEvents = false;
				p.Start();
				// Blocks the calling thread until the started program exits.
				p.WaitForExit();
			}
			finally {
				if(p != null) p.Dispose();
			}
		}
	}
}
