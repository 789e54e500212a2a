using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using CyleDor.MJCommons;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Forms;
using CyleDor.Connector;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace CyleDor.MJUIContent
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class TotalLauncherWindow : MJAlphaBlendingForm
    {
        private void BackgroundWork_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker controller = sender as BackgroundWorker;
            MJListInfo mainList = (MJListInfo)MJSettings.getInstance().getListInfo();

            dGYiRCANwk = new AutoResetEvent(false);

            if (controller.CancellationPending == true)
            {
                e.Result = TellErrorMessage(MesssagingBox.message[3]);
                return;
            }

            setLabelMessage(MesssagingBox.message[2]);

            try
            {
                //LauncherDownloader Type Start
                if (mainList.launcherURL.Length == 0)
                {
                    controller.ReportProgress(50, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
                    Thread.Sleep(300);
                }
                else
                {
                    MJDownloader launcherDownload = new MJDownloader();
                    launcherDownload.startDownload(mainList.launcherURL);
                    launcherDownload.exceptPartialFile(true);
                    startAutoProgress(controller, 0, 50, 10, 10);

                    if (launcherDownload.downloadProcess() == false)
                    {
                        e.Result = TellErrorMessage(MesssagingBox.message[3]);
                        return;
                    }

                    //Thread Wait.
                    dGYiRCANwk.WaitOne();
                }

                if (mainList.clientURL.Length == 0)
                {
                    controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.CURRENT_PERCENTAGE);
                    controller.ReportProgress(100, DorbeRio.PROGRESS_SEPARATE.TOTAL_PERCENTAGE);
                    Thread.Sleep(300);
                }
                else
                {
                    MJDownloader clientDownload = new MJDownloader();
                    clientDownload.startDownload(mainList.clientURL);
                    clientDownload.exceptPartialFile(true);
                    startAutoProgress(controller, 50, 100, 10, 10);

                    if (clientDownload.downloadProcess() == false)
                    {
                        e.Result = TellErrorMessage(MesssagingBox.message[3]);
                        return;
                    }

                    dGYiRCANwk.WaitOne();
                }

                setLabelMessage(MesssagingBox.message[4]);
                MJWin32.SetCurrentDirectory(MJSettings.CurrentExecuteDirectory());
                e.Result = new DorbeRio.onProgressCompleted(startEXE);

                return;
            }
            catch (Exception ex)
            {
                MJMessageLoggingBox.showErrorMessage(ex.StackTrace);
                return;
            }
            finally
            {
                if (dGYiRCANwk != null)
                {
                    dGYiRCANwk.Close();
                    dGYiRCANwk.Dispose();
                    dGYiRCANwk = null;
                }
            }
        }

        private DorbeRio.onProgressCompleted TellErrorMessage(String errorMessage)
        {
            setLabelMessage(errorMessage);
            MJMessageLoggingBox.showErrorMessage(errorMessage);
            return new DorbeRio.onProgressCompleted(delegate(object result)
            {
                switch (MJMSG_BOX(MesssagingBox.message[33]))
                {
                    case true:
                        //Process MessageBox and Then, restart on programm.
                        try
                        {
                            disposeListener();
                        }catch(Exception) { }
                        
                        this.changeForm(new TotalLauncherWindow());
                        break;
                    case false:
                        //Closed Window Function.
                        this.closeWindow();
                        break;
                }
            });
        }

        private void startEXE(object result)
        {
            setLabelMessage(MesssagingBox.message[28]);
            updateWindow();

            sqsiGoMdvc.ObjectForScripting = this;
            sqsiGoMdvc.AllowWebBrowserDrop = false;
            sqsiGoMdvc.IsWebBrowserContextMenuEnabled = false;
            sqsiGoMdvc.WebBrowserShortcutsEnabled = false;
            sqsiGoMdvc.Navigate(MJSettings.ResPass(settings.SERVERBYTES1));
        }

        #region HTMLEvents

        private void DocumentLoader_completeLoading(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (sqsiGoMdvc.IsBusy == true)
            {
                return;
            }

            if (String.Compare(sqsiGoMdvc.Url.AbsolutePath, e.Url.AbsolutePath) != 0)
            {
                return;
            }

            if (String.Compare(e.Url.ToString(), "placeholder-document-url") == 0)
            {
                return;
            }

            loadServerInfo();
        }

        #endregion

        private void loadServerInfo()
        {
            HtmlElement body = sqsiGoMdvc.Document.GetElementById("placeholder-server-info");

            if (body == null)
            {
                if (GSjikXFNTR == 0)
                {
                    sqsiGoMdvc.Navigate(MJSettings.ResPass(settings.SERVERBYTES2));
                }
                else if (GSjikXFNTR == 1)
                {
                    sqsiGoMdvc.Navigate(MJSettings.ResPass(settings.SERVERBYTES3));
                }
                else
                {
                    showNoticeMessage("placeholder-server-info");
                }

                GSjikXFNTR++;
                return;
            }

            MJServerInfo selectServerInfo = (MJServerInfo)MJSettings.parseServerInfo(body.InnerText, sqsiGoMdvc.Url.ToString());

            if (selectServerInfo == null)
            {
                MJMessageLoggingBox.showErrorMessage(MesssagingBox.message[16]);
                return;
            }

            wkUiNLHYmT = true;

            setLabelMessage(String.Format(MesssagingBox.message[29], selectServerInfo.name));
            MJSettings.getInstance().setServerInfo(selectServerInfo);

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
                downloader.inMemoryCompleted(new onIOCompleted(onDownloadCompleted));
                downloader.loadingTimeOut();
            }

            using (NoticeWindow notice = new NoticeWindow())
            {
                notice.ShowDialog();
            }
        }

        private void onDownloadCompleted(MJFileInfo.MJFileInfo fileInfo, bool completed)
        {
            MJSettings.saveSettings();
            startWorker();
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
    }
}
