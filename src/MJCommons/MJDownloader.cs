using System;
using System.IO;
using System.Net;
using System.Threading;

namespace CyleDor.MJCommons
{
    /// <summary>
    /// Downloads one file into the current folder under the name its URL ends with.
    /// </summary>
    public class MJDownloader
    {
        private const int TIME_OUT = 60000;

        private string url;
        private string fileName;
        private bool isExceptPartialFile;
        private onIOCompleted completed;

        public void startDownload(string u)
        {
            url = u;
            fileName = Path.GetFileName(new Uri(u).AbsolutePath);
        }

        /// <summary>
        /// With true the download is written under a temporary name and moved when done, so a
        /// failed download leaves no partial file.
        /// </summary>
        public void exceptPartialFile(bool b)
        {
            isExceptPartialFile = b;
        }

        public void inMemoryCompleted(onIOCompleted c)
        {
            completed = c;
        }

        public bool downloadProcess()
        {
            string target = Path.Combine(Environment.CurrentDirectory, fileName);
            string partial = isExceptPartialFile ? string.Format("{0}_{1}", target, MJFileInfo.TmpUtil.DEFAULT_FIX_TMP_FILE) : target;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.UserAgent = MesssagingBox.message[MesssagingBox.MM_DW_AGENT];
                request.Timeout = TIME_OUT;
                request.ReadWriteTimeout = TIME_OUT;
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(partial))
                {
                    input.CopyTo(output);
                }
                if (partial != target)
                {
                    File.Delete(target);
                    File.Move(partial, target);
                }
                return true;
            }
            catch (Exception)
            {
                if (isExceptPartialFile && File.Exists(partial))
                {
                    File.Delete(partial);
                }
                return false;
            }
        }

        /// <summary>
        /// Downloads on a pool thread, then hands the outcome to the callback kept by
        /// inMemoryCompleted, on that thread.
        /// </summary>
        public void loadingTimeOut()
        {
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                bool success = downloadProcess();
                if (completed != null)
                {
                    completed(new MJFileInfo.MJFileInfo(url, string.Empty), success);
                }
            });
        }
    }
}
