/*
 * Fades the form's layered window in or out by stepping CurrentOpacity on a BackgroundWorker
 * thread and redrawing after each step. fadeWindow picks fade-in or fade-out work from the
 * direction of the opacity range and attaches the caller's completion handler. doLoadFadeIn starts
 * a single 0-to-255 fade when auto fading is on. Closing with auto fading on cancels the close,
 * fades 255 to 0, then closes again from the completion handler. isFadingB is set when a fade
 * starts and cleared by those handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Resources;


using CyleDor.MJCommons.MJLogView;
using CyleDor.MJFileInfo;

namespace CyleDor.DorbeRio.Forms
{
	public class MJAlphaBlendingFadeForm : MJAlphaBlendingForm
	{
		/// <summary>
		/// Set once the load fade-in begins, so doLoadFadeIn never starts a second one.
		/// </summary>
		private bool isLoadFadeStartedB = false;
		private bool isFadingB = false;
		private bool isAutoFadingB = false;
		
		public MJAlphaBlendingFadeForm() {
			InitializeComponent();
			initialize();
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// UberBackgroundForm
			// 
			this.ClientSize = new System.Drawing.Size(978, 723);
			this.Name = WStrUtils.DecryptStr(StringResource.windowName1);
			this.Load += new System.EventHandler(this.UberBackgroundForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UberBackgroundForm_FormClosing);
			this.ResumeLayout(false);
		}
		
		public void fadeWindow(MJAlphaBlendingFadeArgs args) {
			isFadingB = true;
			
			var bw = new BackgroundWorker();
			
			// Equal start and end opacity count as a fade-in.
			bw.DoWork += args.startOpacity > args.endOpacity ? new DoWorkEventHandler(doFadeOutWork) : new DoWorkEventHandler(doFadeInWork);
			
			if (args.handler != null)
				bw.RunWorkerCompleted += args.handler;
			
			// Clamping keeps each step's pause at 10 ms or more and the step at 1 or more; a step
			// of 0 would never advance the loop.
			if (args.fadingDelay < 10) 
				args.fadingDelay = 10;
			
			if (args.transValue < 1) 
				args.transValue = 1;
			
			bw.WorkerSupportsCancellation = true;
			
			bw.RunWorkerAsync(args);
		}
		
		protected void doFadeInWork(object sender, DoWorkEventArgs e) {
			try {
				
				var worker = sender as BackgroundWorker;
				
				var args = (MJAlphaBlendingFadeArgs)e.Argument;
				
				var curVal = args.startOpacity;
				// With start 0, end 255 and step 5, the loop sets 0, 5, ..., 255, which is 52
				// frames ending exactly at 255.
				while(curVal <= args.endOpacity) {
					if (worker.CancellationPending) {
						e.Cancel = true;
						break;
					}
					
					this.CurrentOpacity = curVal;
					// The redraw runs on the UI thread through Invoke.
					this.Invoke(new Action<Image>(SelectBitmap), new object[] { this.BackgroundImage });
					
					Thread.Sleep(args.fadingDelay);
					
					curVal += args.transValue;
				}
			} catch (Exception x) {
				MJLMessageBox.show(x.StackTrace);
			}
		}
		
		protected void doFadeOutWork(object sender, DoWorkEventArgs e) {
			try {
				var worker = sender as BackgroundWorker;
				
				var args = (MJAlphaBlendingFadeArgs)e.Argument;
				
				var curVal = args.startOpacity;
				
				while(curVal >= args.endOpacity) {
					if (worker.CancellationPending) {
						e.Cancel = true;
						break;
					}
					
					this.CurrentOpacity = curVal;
					updateWindow();
					
					Thread.Sleep(args.fadingDelay);
					
					curVal -= args.transValue;
				}
				
			} catch (Exception x) {
				MJLMessageBox.show(x.StackTrace);
			}
		}
		
		private void UberBackgroundForm_Load(object sender, EventArgs e)
		{
			
		}
		
		protected void doLoadFadeIn() {
			if (!IsAutoFading || isLoadFadeStartedB || isFadingB)
				return;
			
			isLoadFadeStartedB = true;
			
			var args = new MJAlphaBlendingFadeArgs();
			args.startOpacity = 0;
			args.endOpacity = 255;
			args.fadingDelay = settings.FADE_DELAY;
			args.transValue = 5;
			args.handler = new RunWorkerCompletedEventHandler(onFadeInCompleted);
			
			fadeWindow(args);
		}
		
		private void UberBackgroundForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (isFadingB)
				return;
			
			if (!IsAutoFading)
				return;
			
			// At 0 opacity the fade-out is done, so the second Close from UberCloseWork passes
			// here without being cancelled.
			if (CurrentOpacity <= 0)
				return;
			
			var args = new MJAlphaBlendingFadeArgs();
			args.startOpacity = 255;
			args.endOpacity = 0;
			args.fadingDelay = settings.FADE_DELAY;
			args.transValue = 5;
			args.handler = new RunWorkerCompletedEventHandler(UberCloseWork);

			e.Cancel = true;
			
			fadeWindow(args);
		}
		
		private void UberCloseWork(object sender, RunWorkerCompletedEventArgs e) {
			// Zero opacity and the cleared flag let the FormClosing handler allow this Close.
			this.CurrentOpacity = 0;
			isFadingB = false;
			this.Close();
		}
		
		protected virtual void onFadeInCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Forces full opacity in case the loop stopped short, for example on cancellation.
			if (this.CurrentOpacity < 255) {
				this.CurrentOpacity = 255;
				updateWindow();
			}
			
			isFadingB = false;
		}
				
		public bool IsFading {
			get { return isFadingB; }
		}
		
		public bool IsAutoFading {
			get { return isAutoFadingB; }
			set { isAutoFadingB = value; }
		}
	}
}
