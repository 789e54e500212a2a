/*
 * Handles the launcher window's load and its mouse-up buttons. Each button acts only on a
 * left-button release while buttonsEnabled is set. On load, the window sets the progress-bar step
 * and points the embedded browser at a decrypted address. The worker and start-task buttons clear
 * buttonsEnabled and pass the shared background routine to progress helpers. The launch button
 * runs the configured program and waits for it, and the notice button shows a modal window.
 */
using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CyleDor.DorbeRio.Forms;
using CyleDor.DorbeRio.Controls;
using CyleDor.Connector;
using CyleDor.MJCommons.MJLogView;
using System.ComponentModel;
using System.Security.Permissions;

namespace CyleDor.MJUIContent
{
	public partial class TotalLauncherWindow : MJAlphaBlendingForm

	{
		private void OnWindowLoad(object sender, EventArgs e)
		{
			if (tickCurrent.BackgroundImage != null && progressRate <= 0d)
			{
				// Keeps any positive rate already set; otherwise uses one percent of the tick
				// image width, so a 400-pixel image gives 4.0 per percent.
				progressRate = tickCurrent.BackgroundImage.Width * 0.01;
			}
			// Lets script in the loaded page reach this form's public members through
			// window.external.
			webBrowserList.ObjectForScripting = this;
			webBrowserList.AllowWebBrowserDrop = false;
			webBrowserList.IsWebBrowserContextMenuEnabled = false;
			webBrowserList.Navigate(MJIO.MJCryptor.uDecryptL(settings.LISTBYTES1));
		}

		private void WorkerButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// buttonsEnabled gates every button; it is cleared before background work starts, so a
				// second press is ignored until it is set again.
				if (buttonsEnabled)
				{
					MJSettings.getInstance();
					if (MJLQuestionBox.show(MesssagingBox.message[MesssagingBox.MM_CONTROL_NEEDPATCH]))
					{
						buttonsEnabled = false;
						BackgroundWorker bw = new BackgroundWorker();
						bw.DoWork += BackgroundWork_DoWork;
						bw.WorkerSupportsCancellation = true;
						bw.WorkerReportsProgress = true;
						bw.ProgressChanged += this.worker_ProgressChanged;
						bw.RunWorkerCompleted += updateWorker_RunWorkerCompleted;
						runProgress(bw);
					}
					else
					{
						// Declining the prompt calls the completion handler directly with null
						// sender and arguments, so that handler must accept nulls.
						updateWorker_RunWorkerCompleted(null, null);
					}
				}
			}
		}

		private void CloseButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					Close();
				}
			}
		}

		private void MinimizeButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					WindowState = FormWindowState.Minimized;
				}
			}
		}

		private void StartTaskButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					buttonsEnabled = false;
					// Uses the same work routine as the worker button, but skips the confirmation
					// prompt and passes the routine to doProgress instead of a worker built here.
					doProgress(new DoWorkEventHandler(BackgroundWork_DoWork));
				}
			}
		}

		private void LaunchButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					string gamePath = MJSettings.getInstance().getListInfo().Launcher.getTotalPath();
					// A null or empty path makes the button do nothing.
					if (!string.IsNullOrEmpty(gamePath))
					{
						Process process = new Process();
						try
						{
							process.StartInfo.FileName = gamePath;
							process.StartInfo.UseShellExecute = true;
							process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
							process.StartInfo.CreateNoWindow = true;
							process.EnableRaisingEvents = false;
							process.Start();
							// This runs on the UI thread, so the window does not respond until the
							// started program exits.
							process.WaitForExit();
						}
						finally
						{
							// Clean up.
							if (process != null)
							{
								process.Dispose();
							}
						}
					}
				}
			}
		}
		private void OptionButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					trySelfUpdate();
				}
			}
		}
		private void NoticeButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (buttonsEnabled)
				{
					NoticeWindow notice = new NoticeWindow();
					try
					{
						// Forms shown with ShowDialog are not disposed when closed, which is why
						// Dispose is called explicitly here.
						notice.ShowDialog();
					}
					finally
					{
						// Clean up.
						if (notice != null)
						{
							notice.Dispose();
						}
					}
				}
			}
		}
	}
}
