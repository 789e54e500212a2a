/*
 * Handles the launcher window's events: left clicks on its controls, and the list browser's page
 * loads that parse the update list. A shared buttonsEnabled flag gates the click handlers, and
 * each clears it before doing lasting work so repeated clicks do nothing. Reload paths replace
 * this window with a new TotalLauncherWindow through ChangeWindow. When the list page loads,
 * loadListInfo reads its ClientUpdate element, tries two built-in pages before reporting an error,
 * then stores the parsed list in MJSettings and queues the server file version check.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CyleDor.Connector;
using CyleDor.MJFileInfo;
using CyleDor.DorbeRio.Forms;

namespace CyleDor.MJUIContent
{
    public partial class TotalLauncherWindow : MJAlphaBlendingForm
    {
        /// <summary>
        /// Handles a left click on the start control. A current FastPing tool starts directly;
        /// otherwise it is downloaded in the background first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // buttonsEnabled is a one-shot gate. Once it is cleared, further clicks are ignored until
            // a fresh window replaces this one.
            if (!buttonsEnabled) return;

            // A missing FastPing entry or an empty URL ignores the click without clearing the
            // gate.
            MJFastPing ping = MJSettings.getInstance().getListInfo().FastPing;
            if (ping == null) return;
            if (string.IsNullOrEmpty(ping.Url)) return;

            // When the local version equals the listed one, StartFastPing runs at once with null
            // arguments; it is the same handler the worker calls on completion.
            if (ping.isVersion() == MJFileInfo.MJFileInfo.VERSION_STATUS.EQUALS)
            {
                StartFastPing(null, null);
                return;
            }

            // The gate is cleared only on the download path, so a second click cannot start
            // another download.
            buttonsEnabled = false;

            BackgroundWorker bw1 = new BackgroundWorker();
            bw1.DoWork += new DoWorkEventHandler(startClientDownload);
            bw1.WorkerReportsProgress = true;
            bw1.WorkerSupportsCancellation = true;
            bw1.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            // The same StartFastPing handler runs when the worker completes, so the tool is
            // started after the download.
            bw1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(StartFastPing);
            runProgress(bw1);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClickEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (!buttonsEnabled) return;

            // Clearing the gate first makes further clicks do nothing while the window is
            // replaced.
            buttonsEnabled = false;

            // The player is stopped only while playing; ReleaseResources drops the reference
            // either way.
            if (mediaPlayer != null && mediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpPlaying)
            {
                mediaPlayer.Stop();
                mediaPlayer = null;
            }

            ReleaseResources();
            ChangeWindow(new TotalLauncherWindow());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HomepageEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (!buttonsEnabled) return;

            buttonsEnabled = false;

            // Before switching, the browsers' listeners are detached and the worker is cancelled;
            // any exception from that is swallowed so the switch still happens.
            try
            {
                CleanUp();
            }
            catch (Exception)
            {
            }

            if (mediaPlayer != null && mediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpPlaying)
            {
                mediaPlayer.Stop();
                mediaPlayer = null;
            }

            ReleaseResources();
            ChangeWindow(new TotalLauncherWindow());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DocumentCompletedEvent(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only a completed load of the control's current URL is handled, and never while the
            // browser is still busy.
            if (webBrowserList.IsBusy) return;

            if (string.Compare(webBrowserList.Url.ToString(), e.Url.ToString()) != 0) return;

            // A blank page is never parsed.
            if (string.Compare(e.Url.ToString(), "about:blank") == 0) return;

            loadListInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OptionChanger(String str)
        {
            // The error text is shown with str appended, for example "ClientUpdate" from
            // loadListInfo.
            MessageBox.Show(MesssagingBox.message[MesssagingBox.MM_UPDATOR_ERRORPAGE] + str);

            // If the file named by MM_UPDATOR_DELETECOOKIE is absent, the launcher closes instead
            // of reopening.
            if (!File.Exists(MesssagingBox.message[MesssagingBox.MM_UPDATOR_DELETECOOKIE]))
            {
                this.Close();
                return;
            }

            try
            {
                CleanUp();
            }
            catch (Exception)
            {
            }

            ChangeWindow(new TotalLauncherWindow());
        }

        /// <summary>
        /// Stops listening: the running worker is cancelled and the browsers' pages are no longer
        /// handled.
        /// </summary>
        private void CleanUp()
        {
            // This cancels the backgroundWorker field, not the local worker made in InitEvent, and
            // CancelAsync only requests cancellation.
            if (backgroundWorker != null)
                backgroundWorker.CancelAsync();
            // After unsubscribing, further page loads no longer reach loadListInfo or the server
            // loader.
            webBrowserList.DocumentCompleted -= DocumentCompletedEvent;
            webBrowserServer.DocumentCompleted -= DocumentLoader_completeLoading;
        }

        private void ReleaseResources()
        {
            mediaPlayer = null;
        }

        /// <summary>
        /// The new window becomes the application's main window before this one closes, so the
        /// launcher keeps running.
        /// </summary>
        private void ChangeWindow(Form window)
        {
            Program.Context.MainForm = window;
            window.Show();
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void loadListInfo()
        {
            HtmlElement listElement = webBrowserList.Document.GetElementById("ClientUpdate");

            if (listElement == null)
            {
                // Worked retries: with the count at 0 the LISTBYTES2 page is loaded and the count
                // becomes 1; at 1 LISTBYTES3 is loaded and it becomes 2; at 2 or above
                // OptionChanger reports the error.
                if (listRetryCount == 0)
                    webBrowserList.DocumentStream = new MemoryStream(settings.LISTBYTES2);
                else if (listRetryCount == 1)
                    webBrowserList.DocumentStream = new MemoryStream(settings.LISTBYTES3);
                else
                    OptionChanger("ClientUpdate");

                listRetryCount++;
                return;
            }

            // A null result from create means the element's text could not be turned into a list.
            MJListInfo listInfo = MJListInfo.create(listElement.InnerText, webBrowserList.Url.ToString());

            // This failure path mirrors OptionChanger but shows a different message with nothing
            // appended.
            if (listInfo == null)
            {
                MessageBox.Show(MesssagingBox.message[MesssagingBox.MM_UPDATOR_ERRORPAGE2]);

                if (!File.Exists(MesssagingBox.message[MesssagingBox.MM_UPDATOR_DELETECOOKIE]))
                {
                    this.Close();
                    return;
                }

                try
                {
                    CleanUp();
                }
                catch (Exception)
                {
                }

                ChangeWindow(new TotalLauncherWindow());
                return;
            }

            // The stored list is what InitEvent later reads its FastPing entry from.
            MJSettings.getInstance().setListInfo(listInfo);

            // BeginInvoke queues checkForServerFileVersion on this window's thread to run after
            // this handler returns, passing this as sender and null event arguments.
            this.BeginInvoke(new DoWorkEventHandler(checkForServerFileVersion), this, null);
        }
    }
}
