/*
 * Shows a modal yes/no question and returns true only when the user answers yes. The static show
 * creates a box, stores the parent and message, then calls ShowDialog through the parent's Invoke
 * when called off the parent's UI thread. On Load the box places itself using
 * MJCalculator.calcFormCenterPoint over the parent and copies Message into the label. The two
 * buttons set Yes or No and close, and the box is disposed once the dialog returns.
 */
using System;
using System.Windows.Forms;
using CyleDor.DorbeRio.Forms;
using CyleDor.DorbeRio.Controls;
using System.Drawing;
namespace CyleDor.MJCommons.MJLogView
{
    public class MJLQuestionBox : MJAlphaBlendingForm
    {
        private DorbeRioButton MJButtonCancel;
        private DorbeRioLabel MessageLabel;
        private DorbeRioButton MJButtonOk;
        public MJLQuestionBox()
        {
            InitializeComponent();
            initialize();
        }

        /// <summary>
        /// Read only in the Load handler, so it must be assigned before ShowDialog runs.
        /// </summary>
        private string Message
        {
            get;
            set;
        }

        /// <summary>
        /// When null, the Load handler skips repositioning and CenterScreen placement applies.
        /// </summary>
        private Form ParentForm
        {
            get;
            set;
        }

        public static bool show(string message)
        {
            return show(Program.Context.MainForm, message);
        }

        private static bool show(Form parent, string message)
        {
            bool result;
            MJLQuestionBox box = new MJLQuestionBox();

            try
            {
                // A null parent falls back to centring on the screen.
                box.ParentForm = parent;

                if (parent == null)
                {
                    box.StartPosition = FormStartPosition.CenterScreen;
                }

                box.Message = message;

                if (parent != null && parent.InvokeRequired)
                {
                    // Invoke runs showModal on the parent's UI thread and hands back its boxed
                    // bool, which is unboxed here.
                    result = (bool)parent.Invoke(new Func<MJLQuestionBox, bool>(showModal), new Object[] { box });
                }
                else
                {
                    result = showModal(box);
                }
            }
            finally
            {
                // The form is disposed on every path, including when ShowDialog throws, on the
                // owner's thread where it was shown.
                if (box != null && parent != null && parent.InvokeRequired)
                {
                    parent.Invoke(new Action(box.Dispose));
                }
                else if (box != null)
                {
                    box.Dispose();
                }
            }

            return result;
        }

        private static bool showModal(MJLQuestionBox box)
        {
            // No, or any close without a button, yields false.
            return box.ShowDialog() == DialogResult.Yes;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MJLQuestionBox));
            MJButtonOk = new CyleDor.DorbeRio.Controls.DorbeRioButton();
            MJButtonCancel = new CyleDor.DorbeRio.Controls.DorbeRioButton();
            MessageLabel = new CyleDor.DorbeRio.Controls.DorbeRioLabel();
            SuspendLayout();

            MJButtonOk.BackColor = System.Drawing.Color.Transparent;
            MJButtonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MJButtonOk.BackgroundImage")));
            MJButtonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            MJButtonOk.BaseImage = ((System.Drawing.Image)(resources.GetObject("MJButtonOk.BaseImage")));
            MJButtonOk.Cursor = System.Windows.Forms.Cursors.Hand;
            MJButtonOk.HoverImage = ((System.Drawing.Image)(resources.GetObject("MJButtonOk.HoverImage")));
            MJButtonOk.Location = new System.Drawing.Point(123, 62);
            MJButtonOk.Name = "MJButtonOk";
            MJButtonOk.OnMouseEnterNotify = null;
            MJButtonOk.OnMouseLeaveNotify = null;
            MJButtonOk.Size = new System.Drawing.Size(74, 21);
            MJButtonOk.TabIndex = 4;
            MJButtonOk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MJButtonOk_MouseClick);

            MJButtonCancel.BackColor = System.Drawing.Color.Transparent;
            MJButtonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MJButtonCancel.BackgroundImage")));
            MJButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            MJButtonCancel.BaseImage = ((System.Drawing.Image)(resources.GetObject("MJButtonCancel.BaseImage")));
            MJButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            MJButtonCancel.HoverImage = ((System.Drawing.Image)(resources.GetObject("MJButtonCancel.HoverImage")));
            MJButtonCancel.Location = new System.Drawing.Point(203, 62);
            MJButtonCancel.Name = "MJButtonCancel";
            MJButtonCancel.OnMouseEnterNotify = null;
            MJButtonCancel.OnMouseLeaveNotify = null;
            MJButtonCancel.Size = new System.Drawing.Size(74, 21);
            MJButtonCancel.TabIndex = 5;
            MJButtonCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MJButtonCancel_MouseClick);

            MessageLabel.BackColor = System.Drawing.Color.Transparent;
            MessageLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MessageLabel.BackgroundImage")));
            MessageLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            MessageLabel.BaseImage = null;
            MessageLabel.HoverImage = null;
            MessageLabel.LabelColor = System.Drawing.Color.White;
            MessageLabel.LabelFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            MessageLabel.LabelMessage = "message";
            MessageLabel.Location = new System.Drawing.Point(12, 12);
            MessageLabel.Name = "MessageLabel";
            MessageLabel.OnMouseEnterNotify = null;
            MessageLabel.OnMouseLeaveNotify = null;
            MessageLabel.Size = new System.Drawing.Size(253, 53);
            MessageLabel.TabIndex = 6;

            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(367, 151);
            this.Controls.Add(MJButtonCancel);
            this.Controls.Add(MJButtonOk);
            this.Controls.Add(MessageLabel);
            this.Name = "MJLQuestionBox";
            Load += new System.EventHandler(MJLQuestionBoxLoad);
            ResumeLayout(false);
        }

        private void MJButtonCancel_MouseClick(Object sender, MouseEventArgs e)
        {
            // Only a left click answers; other mouse buttons leave the dialog open.
            if (e.Button == MouseButtons.Left)
            {
                DialogResult = DialogResult.No;
                Close();
            }
        }

        private void MJLQuestionBoxLoad(Object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                // Setting Left and Top here, during Load, places the form over the parent.
                Point tempPoint = MJCalculator.calcFormCenterPoint(ParentForm, this);
                Left = tempPoint.X;
                Top = tempPoint.Y;
            }

            MessageLabel.LabelMessage = Message;
            updateWindow();
        }

        private void MJButtonOk_MouseClick(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.DialogResult = DialogResult.Yes;
                Close();
            }
        }
    }
}
