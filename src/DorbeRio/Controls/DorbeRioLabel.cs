/*
 * Renders the label into an off-screen bitmap: the base image is stretched to the control size,
 * then the message is drawn over it with the current font, brush and format. Each property setter
 * stores its value and then, unless _beginUpdate is set, re-renders and invokes
 * OnMouseEnterNotify. endUpdate clears that flag and does the same once, so several setters can be
 * batched into one redraw. getCurrentImage hands out the latest rendered bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CyleDor.MJIO;
using System.Runtime.CompilerServices;
namespace CyleDor.DorbeRio.Controls
{
	public class DorbeRioLabel : DorbeRioControl
	{
		private StringFormat format;
		private Image scaledImage;
		private string labelMessage;
		private Font labelFont;
		private Color labelColor;
		private Brush labelBrush;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Image getCurrentImage()
		{
			// scaledImage stays null until updateImage first runs, so _baseImage is returned
			// before any render.
			if (this.scaledImage != null)
			{
				return this.scaledImage;
			}
			return this._baseImage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateImage()
		{
			// A fresh bitmap is built at the current size on every call, so a resize only takes
			// effect on the next render.
			Bitmap bmp = new Bitmap(this.Width, this.Height);
			Graphics graphics = Graphics.FromImage(bmp);
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (this._baseImage != null)
			{
				graphics.DrawImage(this._baseImage, 0, 0, this.Width, this.Height);
			}
			// Text is laid out in the full control rectangle using the shared StringFormat. An empty
			// message draws nothing, so the font may still be unset.
			if (!string.IsNullOrEmpty(this.labelMessage))
			{
				graphics.DrawString(this.labelMessage, this.labelFont, this.labelBrush, new RectangleF(0f, 0f, this.Width, this.Height), this.format);
			}
			graphics.Dispose();
			// The new bitmap is stored before the old one is disposed, so scaledImage never refers
			// to a disposed image.
			Image image = this.scaledImage;
			this.scaledImage = bmp;
			if (this.DesignMode)
			{
				this.BackgroundImage = this.scaledImage;
			}
			if (image != null)
			{
				image.Dispose();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void updateUI()
		{
			this.updateImage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endUpdate()
		{
			// The flag is cleared first, so later setters redraw immediately.
			this._beginUpdate = false;
			this.updateImage();
			if (this.OnMouseEnterNotify != null)
			{
				this.OnMouseEnterNotify(this);
			}
		}

		public string LabelMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.labelMessage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// A repeat value is skipped only when the current message is non-empty; assigning
				// null or "" again still redraws.
				if (!string.IsNullOrEmpty(this.labelMessage) && this.labelMessage.CompareTo(value) == 0)
				{
					return;
				}
				this.labelMessage = value;
				// While batching, only the value is stored; endUpdate does the rendering.
				if (this._beginUpdate)
				{
					return;
				}
				this.updateImage();
				if (this.OnMouseEnterNotify != null)
				{
					this.OnMouseEnterNotify(this);
				}
			}
		}

		public Font LabelFont
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.labelFont;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The previous font is disposed when replaced by another, so a Font assigned here
				// belongs to the label afterwards.
				if (this.labelFont != null && this.labelFont != value)
				{
					this.labelFont.Dispose();
				}
				this.labelFont = value;
				if (this._beginUpdate)
				{
					return;
				}
				this.updateImage();
				if (this.OnMouseEnterNotify != null)
				{
					this.OnMouseEnterNotify(this);
				}
			}
		}

		public Color LabelColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.labelColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.labelColor = value;
				if (this.labelBrush != null)
				{
					this.labelBrush.Dispose();
				}
				// A new brush is made on every set, even for the same colour, and the old one is
				// disposed above.
				this.labelBrush = new SolidBrush(value);
				if (this._beginUpdate)
				{
					return;
				}
				this.updateImage();
				if (this.OnMouseEnterNotify != null)
				{
					this.OnMouseEnterNotify(this);
				}
			}
		}
	}
}
