/*
 * A transparent user control shows a base image, sizes itself to that image, and can report a
 * separate hover image while the pointer is over it. Mouse enter and leave handlers flip a shared
 * hover flag and pass the control itself to the notify callbacks. The beginUpdate method
 * suppresses this tracking. The endUpdate method and every size change fire the enter callback
 * without consulting the flag. The getCurrentImage method reads the flag to choose which image
 * applies, and subclasses override updateUI to redraw on resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CyleDor;
using CyleDor.DorbeRio.Forms;
using CyleDor.MJFileInfo;

namespace CyleDor.DorbeRio.Controls
{
    public class DorbeRioControl : UserControl
    {
        /// <summary>
        /// Called with this control when the hover flag turns on, and also by endUpdate and on each
        /// resize regardless of the flag.
        /// </summary>
        public onDorbeRioMouseEvent OnMouseEnterNotify { get; set; }
        public onDorbeRioMouseEvent OnMouseLeaveNotify { get; set; }

        /// <summary>
        /// Set only while OnMouseEnterNotify is assigned and cleared only while OnMouseLeaveNotify
        /// is assigned, so with no callbacks it stays false.
        /// </summary>
        protected bool _isHover;
        /// <summary>
        /// While true, both mouse handlers return before reading or changing _isHover.
        /// </summary>
        protected bool _beginUpdate;

        protected System.Drawing.Image _hoverImage;
        protected System.Drawing.Image _baseImage;

        private System.ComponentModel.IContainer components = null;

        public DorbeRioControl()
        {
            InitializeComponent();

            _isHover = false;
            _beginUpdate = false;
        }

        private void DorbeRioControl_MouseEnter(object sender, EventArgs e)
        {
            // Without a hover image, only events whose sender is an DorbeRioGIF go on; a plain
            // control sender returns here.
            do
            {
                if (_hoverImage != null)
                    break;

                DorbeRioGIF s = sender as DorbeRioGIF;

                if (s == null)
                    return;
            } while (false);

            if (_beginUpdate)
                return;

            do
            {
                if (OnMouseEnterNotify == null)
                    break;

                // Repeated enter events fire the callback once until a leave clears the flag.
                if (_isHover == true)
                    break;

                _isHover = true;
                OnMouseEnterNotify(this);
            } while (false);
        }

        private void DorbeRioControl_MouseLeave(object sender, EventArgs e)
        {
            do
            {
                if (_hoverImage != null)
                    break;

                DorbeRioGIF s = sender as DorbeRioGIF;

                if (s == null)
                    return;
            } while (false);


            if (_beginUpdate)
                return;

            do
            {
                if (OnMouseLeaveNotify == null)
                    break;

                if (_isHover == false)
                    break;

                _isHover = false;
                OnMouseLeaveNotify(this);
            } while (false);
        }

        public virtual System.Drawing.Image getCurrentImage()
        {
            // When hovered with no hover image, this falls back to _baseImage, which stays null
            // until BaseImage gets a non-null value.
            return (_isHover == true && _hoverImage != null) ? _hoverImage : _baseImage;
        }

        protected virtual void updateUI()
        {

        }

        public virtual void beginUpdate()
        {
            _beginUpdate = true;
        }

        public virtual void endUpdate()
        {
            // Tracking resumes, and the enter callback fires without checking or setting _isHover.
            _beginUpdate = false;

            do
            {
                if (OnMouseEnterNotify == null)
                    break;
                OnMouseEnterNotify(this);
            } while (false);
        }

        protected virtual void DorbeRioControl_SizeChanged(object sender, EventArgs e)
        {
            // Subclass layout runs before the callback, so listeners see the updated UI.
            updateUI();

            do
            {
                if (OnMouseEnterNotify == null)
                    break;

                OnMouseEnterNotify(this);
            } while (false);
        }

        public virtual System.Drawing.Image HoverImage
        {
            get
            {
                return _hoverImage;
            }
            set
            {
                _hoverImage = value;
            }
        }

        public virtual System.Drawing.Image BaseImage
        {
            get
            {
                return _baseImage;
            }
            set
            {
                // BackgroundImage takes any value, but null leaves _baseImage and the size
                // untouched. For example, a 64x32 image resizes the control to 64x32, which can
                // raise SizeChanged.
                this.BackgroundImage = value;

                do
                {
                    if (value == null)
                        break;

                    _baseImage = value;
                    this.Width = _baseImage.Width;
                    this.Height = _baseImage.Height;
                } while (false);
            }
        }

        private void DorbeRioControl_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default 486x329 size holds only until BaseImage is given a non-null image.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.None;
            this.Name = "DorbeRioControl";
            this.Size = new System.Drawing.Size(486, 329);
            this.Load += new EventHandler(this.DorbeRioControl_Load);
            this.SizeChanged += new EventHandler(this.DorbeRioControl_SizeChanged);
            this.MouseEnter += new EventHandler(this.DorbeRioControl_MouseEnter);
            this.MouseLeave += new EventHandler(this.DorbeRioControl_MouseLeave);
            this.ResumeLayout(false);
        }
    }
}
