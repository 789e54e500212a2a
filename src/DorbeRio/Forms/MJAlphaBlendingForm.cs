/*
 * Shows a borderless window as a per-pixel alpha layered window. The background image is copied,
 * the current image of each DorbeRioControl child is painted onto the copy, and the result is
 * pushed to the screen with UpdateLayeredWindow. Repaints happen on load, on hover changes of
 * controls wired by initialize, and on endUpdate; beginUpdate suppresses them until then. Unless
 * the window is marked non-movable, dragging anywhere on the window moves it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using CyleDor;
using CyleDor.MJCommons;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;

namespace CyleDor.DorbeRio.Forms
{
    /// <summary>
    /// 반투명 폼
    /// </summary>
    public class MJAlphaBlendingForm : Form
    {
        /// <summary>
        /// While true, updateWindow returns at once, so a batch of changes can be made without a
        /// repaint after each one.
        /// </summary>
        protected bool _beginUpdate = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 이동 가능을 결정
        /// </summary>
        public bool IsMovableWindow { get; set; }

        /// <summary>
        /// 현재 불투명도 (0~255)
        /// </summary>
        public int CurrentOpacity { get; set; }

        /// <summary>
        /// 기본생성자
        /// </summary>
        public MJAlphaBlendingForm()
        {
            CurrentOpacity = 255;
            IsMovableWindow = true;
            InitializeComponent();
        }

        
        /// <summary>
        /// 모든 컨트롤을 이니셜라이즈 한다.
        /// </summary>
        protected void initialize()
        {
            // Only direct children of the form are scanned, and only controls with a HoverImage
            // are hooked, because only their drawn image changes on hover.
            foreach (Control c in this.Controls)
            {
                if (c is DorbeRioControl)
                {
                    DorbeRioControl blendingButton = c as DorbeRioControl;
                    if (blendingButton.HoverImage != null)
                    {
                        // 이벤트를 연결함.
                        blendingButton.OnMouseEnterNotify = toMouseEnter;
                        blendingButton.OnMouseLeaveNotify = toMouseLeave;
                    }
                }
            }
        }


        /// <summary>
        /// 마우스 엔터
        /// </summary>
        /// <param name="c"></param>
        protected void toMouseEnter(DorbeRioControl c)
        {
            // A layered window is not repainted by the usual paint cycle, so a hover change needs
            // the whole composite rebuilt.
            updateWindow();
        }


        /// <summary>
        /// 마우스 리브
        /// </summary>
        /// <param name="c"></param>
        protected void toMouseLeave(DorbeRioControl c)
        {
            updateWindow();
        }


        protected override CreateParams CreateParams
        {
            get
            {
                if (DesignMode)
                {
                    // 디자인 모드일 경우
                    return base.CreateParams;
                }
                else
                {
                    CreateParams cp = base.CreateParams;
                    // The layered extended style is needed before UpdateLayeredWindow can be used
                    // on this handle; it is skipped in the designer so the form still renders
                    // there.
                    cp.ExStyle |= 0x00080000; // WS_EX_LAYERED
                    return cp;
                }
            }
        }
        
        protected override void WndProc(ref Message message)
        {
            // 이동 불가이거나 디자인 모드 일경우 기본 처리
            if (!IsMovableWindow || DesignMode)
            {
                base.WndProc(ref message);
                return;
            }

            // Every hit test reports the caption, so a double-click anywhere arrives as a
            // non-client double-click; swallowing it stops the default caption double-click
            // handling from running.
            if (message.Msg == MJWin32.WM_NCLBUTTONDBLCLK)
            {
                // 타이틀 바를 더블 클릭함.
                return;
            }

            if (message.Msg == 0x0084) // WM_NCHITTEST
            {
                // 모든 부분을 잡아 윈도우를 이동할 수 있게 만듬
                message.Result = (IntPtr)2; // HTCAPTION
                return;
            }
            base.WndProc(ref message);
        }

        /// <summary>
        /// 현재 비트맵을 팝니다.
        /// </summary>
        /// <returns></returns>
        public void SelectBitmap(Image img)
        {
            SelectBitmap(img, CurrentOpacity);
        }


        /// <summary>
        /// 현재 비트맵을 팝니다.
        /// </summary>
        /// <returns></returns>
        public void SelectBitmap(Image img, int opacity)
        {
            // Non-Bitmap images, and a null image, are silently ignored.
            Bitmap _bmp = img as Bitmap;
            if (_bmp != null)
            {
                SelectBitmap(_bmp, opacity);
            }
        }


        /// <summary>
        /// 현재 비트맵을 팝니다.
        /// </summary>
        /// <returns></returns>
        public void SelectBitmap(Bitmap bitmap)
        {
            SelectBitmap(bitmap, CurrentOpacity);
        }


        /// <summary>
        /// 어드밴스드 핸들링을 위한 함수.
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private Bitmap SelectBitmapTranlateAdvancedFormat(Bitmap b)
        {
            // The source bitmap is cloned so the caller's image is never drawn on; the caller of
            // this method owns and disposes the clone.
            Bitmap bmp = b.Clone() as Bitmap; // 오리지널 비트맵 복사본
            using (Graphics ag = Graphics.FromImage(bmp)) // 오리지널 그래픽스 핸들러
            {
                // Index 0 is the front of the WinForms z-order, so drawing from the last index
                // down leaves front controls painted over back ones.
                for (int i = Controls.Count - 1; i >= 0; --i)
                {
                    DorbeRioControl c = Controls[i] as DorbeRioControl; // 컨트롤 타입
                    if (c == null) continue;

                    Image bitmap = c.getCurrentImage();
                    if (bitmap == null) continue;

                    // Each control image is copied from its top-left corner at the control's own
                    // size into the control's bounds, so images larger than the control are
                    // cropped.
                    ag.DrawImage(bitmap, new Rectangle(c.Left, c.Top, c.Width, c.Height)
                                     , 0, 0, c.Width, c.Height, GraphicsUnit.Pixel);
                }
            }

            return bmp;
        }


        /// <summary>
        /// 현재 비트맵을 팝니다.
        /// </summary>
        /// <returns></returns>
        public void SelectBitmap(Bitmap bitmap, int opacity)
        {
            // 디자인 모드 일경우 패스
            if (DesignMode)
            {
                return;
            }

            Bitmap _curBitmap = null;

            // Only 32bpp ARGB input is accepted, because AC_SRC_ALPHA blending needs a per-pixel
            // alpha channel; any other format throws.
            switch (bitmap.PixelFormat)
            {
                default:
                    throw new ApplicationException(MJLang.MSG_UNKNOWN_CAPTURE);
                case PixelFormat.Format32bppArgb:
                    /* 알파채널이 있는 이미지에 컨트롤 이미지를 그려줌 */
                    _curBitmap = SelectBitmapTranlateAdvancedFormat(bitmap);
                    break;
            }

            // The screen DC serves as the destination DC, and a compatible memory DC holds the
            // composited bitmap as the blend source.
            IntPtr _backgroundHDC = (MJWin32.GetDC(IntPtr.Zero));
            IntPtr _memoryHDC = MJWin32.CreateCompatibleDC(_backgroundHDC);
            IntPtr hBitmap = IntPtr.Zero, hOldBitmap = IntPtr.Zero;

            try
            {
                hBitmap = _curBitmap.GetHbitmap(Color.FromArgb(0));
                hOldBitmap = MJWin32.SelectObject(_memoryHDC, hBitmap);

                // The window takes the bitmap's size and its current position, and the source is
                // read from the memory DC's origin.
                MJWin32.Size newSize = new MJWin32.Size(bitmap.Width, bitmap.Height);
                MJWin32.Point sourceLocation = new MJWin32.Point(this.Left, this.Top);
                MJWin32.Point newLocation = new MJWin32.Point(0, 0);
                MJWin32.BLENDFUNCTION blend = new MJWin32.BLENDFUNCTION();
                blend.BlendOp = MJWin32.AC_SRC_OVER;
                blend.BlendFlags = 0;
                // Constant alpha multiplies every pixel's own alpha: with opacity 128 a pixel with
                // alpha 255 is shown at about half strength, and 255 leaves per-pixel alpha
                // unchanged.
                blend.SourceConstantAlpha = (byte)opacity;
                blend.AlphaFormat = MJWin32.AC_SRC_ALPHA;

                MJWin32.UpdateLayeredWindow(Handle, _backgroundHDC, ref sourceLocation,
                    ref newSize, _memoryHDC, ref newLocation, 0, ref blend, MJWin32.ULW_ALPHA);
            }
            finally
            {
                MJWin32.ReleaseDC(IntPtr.Zero, _backgroundHDC);
                // The old bitmap is selected back before the GDI bitmap is deleted, since an
                // object still selected into a DC should not be deleted; if GetHbitmap threw,
                // hBitmap is still zero and this step is skipped.
                if (hBitmap != IntPtr.Zero)
                {
                    MJWin32.SelectObject(_memoryHDC, hOldBitmap);
                    MJWin32.DeleteObject(hBitmap);
                }

                MJWin32.DeleteDC(_memoryHDC);
                // Only the composited clone is disposed; the caller's bitmap is left intact.
                _curBitmap.Dispose();
            }
        }


        /// <summary>
        /// 폼 로드
        /// </summary>
        private void MJAlphaBlendingForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            // 시스템 컨트롤 설정
            this.Text = settings.servName;
            // The window is painted once before the size and position below are set.
            updateWindow();
            this.TopMost = false;

            // 배경 이미지 크기에 맞춤
            if (this.BackgroundImage != null)
            {
                this.Width = this.BackgroundImage.Width;
                this.Height = this.BackgroundImage.Height;
            }

            // 화면 가운데에 배치
            this.Left = Screen.PrimaryScreen.Bounds.Width / 2 - this.Width / 2;
            this.Top = Screen.PrimaryScreen.Bounds.Height / 2 - this.Height / 2;
        }


        /// <summary>
        /// 업데이트 윈도우 (마지막)
        /// </summary>
        public void updateWindow()
        {
            if (_beginUpdate == true) return;
            // UpdateLayeredWindow must run on the thread that owns the handle, so calls from other
            // threads are marshalled through Invoke.
            if (InvokeRequired)
            {
                // 멀티스레드일때.
                this.Invoke(new Action<Image>(this.SelectBitmap), new object[] { this.BackgroundImage });
                return;
            }
            SelectBitmap(this.BackgroundImage);
        }


        /// <summary>
        /// BeginUpdate
        /// </summary>
        public void beginUpdate()
        {
            _beginUpdate = true;
        }

        /// <summary>
        /// endUpdate
        /// </summary>
        public void endUpdate()
        {
            // The flag is cleared before updateWindow, which would otherwise return without
            // painting.
            _beginUpdate = false;
            this.updateWindow();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The form has no border, so the layered bitmap alone defines what is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MJAlphaBlendingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(978, 723);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = MJLang.MSG_WINDOW_CLASS;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = MJLang.MSG_WINDOW_CLASS;
            this.Load += new System.EventHandler(this.MJAlphaBlendingForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
