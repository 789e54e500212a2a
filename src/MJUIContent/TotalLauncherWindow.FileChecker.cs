using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

using CyleDor.MJCommons;
using CyleDor.DorbeRio.Forms;
using CyleDor.DorbeRio.Controls;
using CyleDor.Connector;

namespace CyleDor.MJUIContent
{
    public partial class TotalLauncherWindow: MJAlphaBlendingForm
    {
		/// <summary>
		/// Extracted archive entries always replace files that already exist on disk.
		/// </summary>
		private ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite overwrite = ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always;
		private MJDownloader downloader;
		private EventWaitHandle waitHandle;

		public TotalLauncherWindow()
		{
			InitializeComponent();
			initialize();
			this.mainFunctionResult = false;
			this.fileChecker();
		}

		/// <summary>
		/// Runs the file checker before the window opens.
		/// </summary>
		public void fileChecker()
		{
			this.runCheckerSync();
			this.mainFunctionResult = true;
		}
		public void LaunchProcess()
		{
		}

		/// <summary>
		/// Runs the file checker in the game folder and waits for it; a missing checker is skipped.
		/// </summary>
		public void runCheckerSync()
		{
			string checker = System.IO.Path.Combine(MJFileInfo.MJL1Path.getL1Path(), MJFileInfo.FileUtil.FILE_CHECKER_FILE_NAME);
			if( !System.IO.File.Exists(checker) ) return;

			using( System.Diagnostics.Process process = System.Diagnostics.Process.Start(checker) )
			{
				process.WaitForExit();
			}
		}
        
		/// <summary>
		/// Tries to update the file checker, then runs it even when the update reports an error, so
		/// a failed update never blocks the check.
		/// </summary>
		public void trySelfUpdate()
		{
			MJZipDecoder decoder = new MJZipDecoder();
			MJError error = decoder.SelfUpdate();
			if( false == error.errorType.Equals( MJError.SUCCESS ) )
			{
				//FileChecker 업데이트 실패와 상관 없이 항상 FileChcker를 실행 하도록 한다.
				MessageBox.Show("FileChecker를 업데이트 하지 못했습니다");
			}

			this.runCheckerSync();
		}
    }
}
