using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

using CyleDor.MJCommons;
using CyleDor.DorbeRio.Forms;
using CyleDor.DorbeRio.Components;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.ActionSteps;
using CyleDor.Connector;
using CyleDor.Constants;

namespace CyleDor.MJUIContent
{
    public partial class TotalLauncherWindow: MJAlphaBlendingForm
    {
		/// <summary>
		/// Extracted archive entries always replace files that already exist on disk.
		/// </summary>
		private ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite overwirte = ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always;
		private MJDownloader downloader;
		private EventWaitHandle waitHandle;

		public TotalLauncherWindow()
		{
			this.mainFunctionResult = false;
			this.fileChecker();
		}

		public void fileChecker()
		{
		}
		public void LaunchProcess()
		{
		}

		public void runCheckerSync()
		{
		}
        
		/// <summary>
		/// Tries to update the file checker, then runs it even when the update reports an error, so
		/// a failed update never blocks the check.
		/// </summary>
		public void trySelfUpdate()
		{
			MJZipDecoder decoder = new MJZipDecoder();
			MJError error = new MJError();
			error = decoder.SelfUpdate();
			if( false == error.errorType.Equals( MJError.SUCCESS ) )
			{
				//FileChecker 업데이트 실패와 상관 없이 항상 FileChcker를 실행 하도록 한다.
				MessageBox.Show("FileChecker를 업데이트 하지 못했습니다");
			}

			this.runCheckerSync();
		}
    }
}
