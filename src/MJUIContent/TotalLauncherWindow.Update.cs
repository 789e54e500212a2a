/*
 * Drives the launcher's update and server-selection sequence. checkForServerFileVersion either
 * goes straight to startEXE or hands BackgroundWork_DoWork to doProgress. That worker downloads
 * the launcher and connector files in turn and stores a completion delegate as its result:
 * startEXE on success, or the prompt built by TellErrorMessage on failure. startEXE points the
 * embedded browser at a server page, and qualifying load events call loadServerInfo.
 * loadServerInfo retries other addresses until a server-info element appears, stores the parsed
 * server, fetches its download if needed, then unzips the connector's temporary file in another
 * background run. serverRetryCount and the browser are shared state across these callbacks.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using CyleDor.MJCommons;
using CyleDor.MJCommons.MJLogView;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Forms;
using CyleDor.Connector;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace CyleDor.MJUIContent
{
    public partial class TotalLauncherWindow : MJAlphaBlendingForm
    {
        /// <summary>
        /// With the launcher and the connector both current the server information loads at
        /// once; otherwise they are downloaded first.
        /// </summary>
        private void checkForServerFileVersion(object sender, DoWorkEventArgs e)
        {
            MJListInfo mainList = MJSettings.getInstance().getListInfo();

            if (mainList.Launcher.isVersion() == MJFileInfo.MJFileInfo.VERSION_STATUS.EQUALS
                && mainList.DLL.isVersion() == MJFileInfo.MJFileInfo.VERSION_STATUS.EQUALS)
            {
                startEXE(null);
                return;
            }

            // Any other status of either file, for example launcher equal but connector not, sends
            // both entries through the download worker; an entry with an empty Url is skipped
            // there.
            doProgress(new DoWorkEventHandler(BackgroundWork_DoWork));
        }

        private void BackgroundWork_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker controller = sender as BackgroundWorker;
            MJListInfo mainList = MJSettings.getInstance().getListInfo();

            // Created fresh for each run. The waits below block until this event is signalled from
            // outside this method, and the finally block disposes it and clears the field.
            workerResetEvent = new AutoResetEvent(false);

            // Cancellation is checked only once, before any download begins.
            if (controller.CancellationPending == true)
            {
                e.Result = TellErrorMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_FAILUPDATE]);
                return;
            }

            setLabelMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_LOADAPPINFO]);

            try
            {
                //LauncherDownloader Type Start
                if (mainList.Launcher.Url.Length == 0)
                {
                    // The launcher owns the first half of the total bar, so an empty Url jumps
                    // straight to 50; the pause lets that step be seen.
                    controller.ReportProgress(50, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
                    Thread.Sleep(300);
                }
                else
                {
                    MJDownloader launcherDownload = new MJDownloader();
                    launcherDownload.startDownload(mainList.Launcher.Url);
                    launcherDownload.exceptPartialFile(true);
                    // The launcher gets the 0–50 range here and the connector 50–100 below, each
                    // with adder 10 and delay 10.
                    startAutoProgress(controller, 0, 50, 10, 10);

                    // A failed download returns before WaitOne, so the worker does not block on an
                    // event nothing will signal for this file.
                    if (launcherDownload.downloadProcess() == false)
                    {
                        e.Result = TellErrorMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_FAILUPDATE]);
                        return;
                    }

                    //Thread Wait.
                    workerResetEvent.WaitOne();
                }

                if (mainList.DLL.Url.Length == 0)
                {
                    // With no connector to fetch, both bars are filled to 100 so the run ends
                    // visibly complete.
                    controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.CURRENT_PERCENTAGE);
                    controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
                    Thread.Sleep(300);
                }
                else
                {
                    MJDownloader clientDownload = new MJDownloader();
                    clientDownload.startDownload(mainList.DLL.Url);
                    clientDownload.exceptPartialFile(true);
                    startAutoProgress(controller, 50, 100, 10, 10);

                    if (clientDownload.downloadProcess() == false)
                    {
                        e.Result = TellErrorMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_FAILUPDATE]);
                        return;
                    }

                    workerResetEvent.WaitOne();
                }

                setLabelMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_SUCCESSUPDATE]);
                // Resets the working directory to the executable's folder; loadServerInfo later
                // tests for the server download by bare file name, which resolves against it.
                MJWin32.SetCurrentDirectory(MJSettings.CurrentExecuteDirectory());
                // Stores startEXE itself as the result rather than calling it, so it runs only
                // when doProgress handles completion.
                e.Result = new DorbeRio.onProgressCompleted(startEXE);

                return;
            }
            catch (Exception ex)
            {
                // Shows the stack trace first, then falls into the same failure prompt as the
                // other error paths.
                MJLMessageBox.show(ex.StackTrace);
                e.Result = TellErrorMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_FAILUPDATE]);
                return;
            }
            finally
            {
                // Runs on every exit path, early returns included, so each run leaves the field
                // null for the next one.
                if (workerResetEvent != null)
                {
                    workerResetEvent.Close();
                    workerResetEvent.Dispose();
                    workerResetEvent = null;
                }
            }
        }

        /// <summary>
        /// Shows the message at once but defers the yes/no question to the returned delegate, which
        /// runs when the worker's completion is handled.
        /// </summary>
        private DorbeRio.onProgressCompleted TellErrorMessage(String errorMessage)
        {
            setLabelMessage(errorMessage);
            MJLMessageBox.show(errorMessage);
            return new DorbeRio.onProgressCompleted(delegate(object result)
            {
                // Yes cleans up and replaces this window with a fresh launcher; No closes it.
                switch (MJLQuestionBox.show(MesssagingBox.message[MesssagingBox.MM_UPDATOR_DELETECOOKIE]))
                {
                    case true:
                        //Process MessageBox and Then, restart on programm.
                        try
                        {
                            // Cleanup errors are ignored so the restart still happens.
                            CleanUp();
                        }catch(Exception) { }
                        
                        this.ChangeWindow(new TotalLauncherWindow());
                        break;
                    case false:
                        //Closed Window Function.
                        this.Close();
                        break;
                }
            });
        }

        private void downloadNewVersion(object sender, DoWorkEventArgs e)
        {
            // The outcome goes into the versionDownloaded field, not into e.Result.
            versionDownloaded = downloadListFile(sender as BackgroundWorker, MJSettings.getInstance().getListInfo().Launcher);
        }

        private void startClientDownload(object sender, DoWorkEventArgs e)
        {
            setLabelMessage(MesssagingBox.message[MesssagingBox.MM_FASTPING_DOWNLOAD]);
            bool downloaded = downloadListFile(sender as BackgroundWorker, MJSettings.getInstance().getListInfo().FastPing);
            // The final label reports either completed or failed, based on downloadListFile's
            // return value.
            setLabelMessage(MesssagingBox.message[downloaded ? MesssagingBox.MM_FASTPING_COMPLETED : MesssagingBox.MM_FASTPING_FAIL]);
        }

        /// <summary>
        /// Downloads one of the list's files into the current folder, with the ticks moving from
        /// empty to full.
        /// </summary>
        private bool downloadListFile(BackgroundWorker controller, MJFileInfo.MJFileInfo file)
        {
            MJDownloader downloader = new MJDownloader();
            downloader.startDownload(file.Url);
            downloader.exceptPartialFile(true);

            // The total bar is reset before the blocking download, and both bars are set to 100
            // afterwards whether or not it succeeded.
            controller.ReportProgress(0, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
            bool downloaded = downloader.downloadProcess();
            controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.CURRENT_PERCENTAGE);
            controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
            return downloaded;
        }

        private void startEXE(object result)
        {
            setLabelMessage(MesssagingBox.message[MesssagingBox.MM_UPDATOR_LOADSERVINFO]);
            updateWindow();

            // ObjectForScripting lets page script reach this form's public members through
            // window.external. The next three settings turn off drag-to-navigate, the context menu
            // and browser shortcuts.
            webBrowserServer.ObjectForScripting = this;
            webBrowserServer.AllowWebBrowserDrop = false;
            webBrowserServer.IsWebBrowserContextMenuEnabled = false;
            webBrowserServer.WebBrowserShortcutsEnabled = false;
            // The address is decrypted from the settings bytes at call time; the load result
            // arrives in DocumentLoader_completeLoading.
            webBrowserServer.Navigate(MJIO.MJCryptor.uDecryptS(settings.SERVERBYTES1));
        }

        #region HTMLEvents

        private void DocumentLoader_completeLoading(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted can fire once per frame. Events while the browser is busy, or
            // whose path differs from the top-level Url, are ignored so loadServerInfo runs for
            // the main page only.
            if (webBrowserServer.IsBusy == true)
            {
                return;
            }

            if (String.Compare(webBrowserServer.Url.AbsolutePath, e.Url.AbsolutePath) != 0)
            {
                return;
            }

            // A load of this exact address is ignored.
            if (String.Compare(e.Url.ToString(), "placeholder-document-url") == 0)
            {
                return;
            }

            loadServerInfo();
        }

        #endregion

        private void loadServerInfo()
        {
            // A page without this element is treated as not carrying server information.
            HtmlElement body = webBrowserServer.Document.GetElementById("placeholder-server-info");

            if (body == null)
            {
                // Each miss increments the counter: 0 navigates to the second address, 1 to the
                // third, and 2 or more calls OptionChanger. Each Navigate re-enters through the
                // completion handler, so a fourth miss calls OptionChanger again.
                if (serverRetryCount == 0)
                {
                    webBrowserServer.Navigate(MJIO.MJCryptor.uDecryptS(settings.SERVERBYTES2));
                }
                else if (serverRetryCount == 1)
                {
                    webBrowserServer.Navigate(MJIO.MJCryptor.uDecryptS(settings.SERVERBYTES3));
                }
                else
                {
                    OptionChanger("placeholder-server-info");
                }

                serverRetryCount++;
                return;
            }

            // A null result means the text could not be parsed; the message is shown, and the
            // buttons and settings stay unchanged.
            MJServerInfo selectServerInfo = MJServerInfo.create(body.InnerText, webBrowserServer.Url.ToString());

            if (selectServerInfo == null)
            {
                MJLMessageBox.show(MesssagingBox.message[MesssagingBox.MM_CONTROL_ERRORPAGE2]);
                return;
            }

            // Buttons are enabled only after a server has been parsed successfully.
            buttonsEnabled = true;

            setLabelMessage(String.Format(MesssagingBox.message[MesssagingBox.MM_UPDATOR_COMPLETEDLOAD], selectServerInfo.ServerName));
            MJSettings.getInstance().setServerInfo(selectServerInfo);

            // Skips the download when the URL is blank or a file of that name already exists in
            // the current folder. For example, a URL ending in patch.zip is skipped when patch.zip
            // is present, and onDownloadCompleted is called directly with success.
            if (String.IsNullOrEmpty(selectServerInfo.downloadURL.Trim())
                || File.Exists(Path.GetFileName(selectServerInfo.downloadURL)))
            {
                Thread.Sleep(100);
                onDownloadCompleted(null, true);
            }
            else
            {
                MJDownloader downloader = new MJDownloader();
                downloader.startDownload(selectServerInfo.downloadURL);
                downloader.exceptPartialFile(true);
                // onDownloadCompleted receives the download's outcome.
                downloader.inMemoryCompleted(new onIOCompleted(onDownloadCompleted));
                downloader.loadingTimeOut();
            }

            // The notice dialog is shown modally in both branches.
            using (NoticeWindow notice = new NoticeWindow())
            {
                notice.ShowDialog();
            }
        }

        private void onDownloadCompleted(MJFileInfo.MJFileInfo fileInfo, bool completed)
        {
            // On failure nothing is saved and no unzip is attempted.
            if (!completed)
            {
                setLabelMessage(MesssagingBox.message[MesssagingBox.MM_PATCH_LOADFAIL]);
                return;
            }

            MJSettings.saveSettings();
            startWorker();
        }

        private void startWorker()
        {
            // Passing the method group picks the overload that takes sender and DoWorkEventArgs,
            // so the unzip runs as doProgress's work.
            doProgress(new DoWorkEventHandler(startWorker));
        }

        /// <summary>
        /// Unzips the server's download, kept as the connector's temporary file, over the
        /// connector.
        /// </summary>
        private void startWorker(object sender, DoWorkEventArgs e)
        {
            MJZipDecoder decoder = new MJZipDecoder();
            decoder.fInfo = MJSettings.getInstance().getListInfo().DLL.toTemp();

            // Without the temporary file the worker returns silently and the label stays as it
            // was.
            if (!File.Exists(decoder.fInfo.getTotalPath()))
            {
                return;
            }

            setLabelMessage(MesssagingBox.message[MesssagingBox.MM_PATCH_DECODING]);
            // decodeSync's result picks the success or failure label.
            setLabelMessage(MesssagingBox.message[decoder.decodeSync() ? MesssagingBox.MM_PATCH_SUCCESSPATCH : MesssagingBox.MM_PATCH_DECODINGFAIL]);
        }

        public void startAutoProgress(BackgroundWorker worker, int start, int end, int adder, int delay)
        {
            // Bundles the values into MJAutoProgressArgs for the overload that takes it.
            MJAutoProgressArgs args = new MJAutoProgressArgs();
            args.worker = worker;
            args.start = start;
            args.end = end;
            args.adder = adder;
            args.delay = delay;

            startAutoProgress(args);
        }
    }
}
