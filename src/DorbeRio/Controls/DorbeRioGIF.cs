/*
 * Plays an animated image inside a DorbeRio control by rendering each frame into a bitmap that
 * getCurrentImage returns. Assigning BaseImage or HoverImage stores the image, and doSet renders
 * the first frame and registers OnFrameChanged with ImageAnimator. On each frame change the
 * control re-renders on the UI thread and raises OnMouseEnterNotify so listeners can redraw.
 * Dispose unregisters the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace CyleDor.DorbeRio.Controls
{
    public class DorbeRioGIF : DorbeRioControl
    {
		#region Private Variables

        private Image gifImage = null;
		private Image hoverGIFImage = null;
		private bool isHover = false;

		#endregion

		#region Private Member(s)

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleMode = AutoScaleMode.None;
			Size = new Size(468, 327);
			Name = "gifImageControl";
			Load += new EventHandler(gifImageControl_Load);
			ResumeLayout(false);
		}

		void gifImageControl_Load(object sender, EventArgs e)
		{
		}

		public void doSet()
		{
			if (gifImage == null)
			{
				Trace.WriteLine("DorbeRioGIF.doSet: no image set");
				return;
			}

			Trace.WriteLine("DorbeRioGIF.doSet: starting animation");
			UpdateFrames();
			// Stopping first keeps repeated doSet calls from registering OnFrameChanged twice.
			ImageAnimator.StopAnimate(gifImage, new EventHandler(OnFrameChanged));
			ImageAnimator.Animate(gifImage, new EventHandler(OnFrameChanged));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && gifImage != null)
			{
				// Unregisters the frame handler so ImageAnimator stops calling back into a
				// disposed control.
				ImageAnimator.StopAnimate(gifImage, new EventHandler(OnFrameChanged));
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fires for every frame change
		/// </summary>
		/// <param name="sender">Source Control</param>
		/// <param name="e">Argument if any</param>
		private void OnFrameChanged(object sender, EventArgs e)
		{
			if (this._beginUpdate)
			{
				Trace.WriteLine("DorbeRioGIF.OnFrameChanged: update in progress");
				return;
			}

			// Advances the current frame of every image being animated, so the next DrawImage
			// shows the new frame.
			ImageAnimator.UpdateFrames();
			if (gifImage != null)
			{
				try
				{
					// ImageAnimator raises frame events on its own thread, so the render and
					// notify run on the control's thread.
					this.Invoke((Action)delegate
					{
						if (OnMouseEnterNotify == null)
							return;

						// Reads _isHover, a separate field from the isHover behind IsHoverGIF.
						if (IsHoverGIF && !_isHover)
							return;

						UpdateFrames();
						OnMouseEnterNotify(this);
					});
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.Message);
				}
			}
		}


		/// <summary>
		/// Returns the last rendered frame, or the base image when no frame
		/// has been rendered yet.
		/// </summary>
        public override Image getCurrentImage()
        {
			if (hoverGIFImage != null)
			{
				return hoverGIFImage;
			}
			return _baseImage;
		}

		private void UpdateFrames()
		{
			Bitmap image;
			if (gifImage == null) return;

			// The frame is stretched to the control size; for example, a 100x50 frame fills
			// 468x327.
			image = new Bitmap(Width, Height);

			using (Graphics g = Graphics.FromImage(image))
			{
				g.DrawImage(
					gifImage, 
					0,
					0,
					Width,
					Height
					);
			}

			// The new bitmap is published before the old one is disposed, so hoverGIFImage never
			// points at a disposed bitmap.
			Image oldImage = hoverGIFImage;
			hoverGIFImage = image;
			if (oldImage != null)
				oldImage.Dispose();
        }
		protected override void updateUI()
		{
			UpdateFrames();
		}

		#endregion

		#region Public Member(s)
		void gifImageControl_MouseEnter(object sender, EventArgs e)
		{
		}
		#endregion

		#region Public Properties
		
		public override Image HoverImage
		{
			get { return BaseImage; }
			set { BaseImage = value; }
		}

		public override Image BaseImage
		{
			get
			{
				return _baseImage;
			}
			set
			{
				gifImage = value;
				// A null value clears gifImage, which makes doSet return early, but it leaves
				// _baseImage and BackgroundImage unchanged.
				if (gifImage == null)
					return;

				_baseImage = gifImage;
				BackgroundImage = _baseImage;
			}
		}

		public bool IsHoverGIF
		{
			get
			{
				return isHover;
			}
			set
			{
				isHover = value;
			}
		}
		#endregion
    }
}
