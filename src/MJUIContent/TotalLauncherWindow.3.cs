using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CyleDor.DorbeRio.Forms;
using CyleDor.DorbeRio.Controls;
using System.ComponentModel;
using static CyleDor.MJUIContent.MJDownloadManager;
using static CyleDor.MJUIContent.MesssagingBox;
using System.Security.Permissions;
using static System.Windows.Forms.AxHost;
using CyleDor.MJProcess;

namespace CyleDor.MJUIContent
{
	public partial class TotalLauncherWindow : MJAlphaBlendingForm

	{
		/// <summary>
		/// Runs once on load. Fills the tick value only while it is still zero or negative, so a
		/// positive value set earlier is kept.
		/// </summary>
		private void OnWindowLoad(object sender, EventArgs e)
		{
			if (cJ4Gfj8vqYJXVZn8JQb(QU4iyNUvd6) != null && bxoiF5yh5i <= 0d)
			{
				// The read value is scaled by 0.01, so a read of 250 gives 2.5.
				bxoiF5yh5i = lXhdSO8uvZFIOc9QVBH(cJ4Gfj8vqYJXVZn8JQb(QU4iyNUvd6)) * 0.01;
			}
			kFgktD8bcnKudh4KJIE(kCdicFMTTX, this);
			zM9gw38GRHSIf3DZRig(kCdicFMTTX, false);
			BipBRH8xMX8VIvFVx45(kCdicFMTTX, false);
			rLen738Yc224gRrnCnd(kCdicFMTTX, vv85JE8FU85MlWtKfiW(settings.LISTBYTES1));
		}

		private void WorkerButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				// wkUiNLHYmT gates every button; it is cleared before background work starts, so a
				// second press is ignored until it is set again.
				if (wkUiNLHYmT)
				{
					hfZFCHZphgGLn7ueyBP();
					// If confirmed, the flag is cleared and a worker is wired for progress,
					// cancellation and completion before it is started; if declined, the
					// completion handler runs directly with null sender and args.
					if (tBS8Ev8QK9qVjPyb48Y(MesssagingBox.message[17]))
					{
						// Cleared before the worker starts so a quick repeat click cannot start a
						// second worker.
						wkUiNLHYmT = false;
						BackgroundWorker bw = new BackgroundWorker();
						bw.DoWork += MroiXT5tH8;
						bw.WorkerSupportsCancellation = true;
						bw.WorkerReportsProgress = true;
						bw.ProgressChanged += this.qdZTemqWt;
						bw.RunWorkerCompleted += DvLp019BC;
						JKt9xnZdpZfJI37v7w5(this, bw);
					}
					else
					{
						DvLp019BC(null, null);
					}
				}
			}
		}

		private void CloseButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					VmCnXT8KP0hBSb75XYZ(this);
				}
			}
		}

		private void MinimizeButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					zRDSQi8Ox4TjjmIak3h(this, FormWindowState.Minimized);
				}
			}
		}

		private void StartTaskButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					wkUiNLHYmT = false;
					mNUwxh8s7etCvx3AJJw(this, new DoWorkEventHandler(MroiXT5tH8));
				}
			}
		}

		private void LaunchButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					string gamePath = (string)GgfL7r8t6Cl89gBdf95(B3G8BkZ7NaefZhUrJAy(hfZFCHZphgGLn7ueyBP()));
					// A null or empty path starts nothing.
					if (!string.IsNullOrEmpty(gamePath))
					{
						Process process = new Process();
						try
						{
							process.StartInfo.FileName = gamePath;
							// With shell execution the path goes through the shell rather than
							// straight to the executable.
							PUI5HCZPGyd4eAFsYqB(process).UseShellExecute = true;
							process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
							process.StartInfo.CreateNoWindow = true;
							iUXM5jZ2nTR0PxTmjvO(process, false);
							process.Start();
							Wx9Py4Z3qJ0WXeodP6b(process);
						}
						finally
						{
							// Clean up.
							if (process != null)
							{
								// Runs even if Start throws, so the Process object is always
								// disposed.
								WALBVqZKHnbenTvpp5P(process);
							}
						}
					}
				}
			}
		}
		private void OptionButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					RebiVq4Nu8();
				}
			}
		}
		private void NoticeButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (itFePX8mZqWatCp4DoA(e) == MouseButtons.Left)
			{
				if (wkUiNLHYmT)
				{
					NoticeWindow notice = new NoticeWindow();
					try
					{
						YLUoUdZF2Uw7Gx4kp8C(notice);
					}
					finally
					{
						// Clean up.
						if (notice != null)
						{
							// Runs even if showing the dialog throws, so the notice window is
							// always disposed.
							WALBVqZKHnbenTvpp5P(notice);
						}
					}
				}
			}
		}
	}
}
