/*
 * Shows a modal message dialog from any thread. show picks the main form as owner and uses Invoke
 * to reach its UI thread when needed, and showMessageBox builds, shows and disposes the dialog.
 * The owner and the text are stored in fields and only applied in OnFormLoad.
 */
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyleDor.MJCommons.MJLogView {
	public class MJLMessageBox : MJAlphaBlendingForm {

		public MJLMessageBox() {
			InitializeComponent();
			initialize();
		}

		public static void show(string message) {
			Form form = Program.Context.MainForm;
			if (form == null) { 
				showMessageBox(null, message);
				return;
			}

			if (form.InvokeRequired) {
				// Invoke blocks the calling thread until the user closes the dialog.
				form.Invoke(new Action<Form, string>(showMessageBox), form, message);
			}
			else {
				showMessageBox(form, message);
			}
		}

		private static void showMessageBox(Form owner, string text) {
			using (MJLMessageBox mJLMessageBox = new MJLMessageBox()) {
				mJLMessageBox.ownerForm = owner;
				if (owner == null) {
					mJLMessageBox.StartPosition = FormStartPosition.CenterScreen;
				}
				mJLMessageBox.messageText = text;
				mJLMessageBox.ShowDialog();
			}
		}

		//-----------------------------------------------------------------
		//-- from DorbeRio Visual Studio Design
		private DorbeRioLabel messageLabel;
		private DorbeRioButton confirmButton;
		private DorbeRioButton closeButton;
		private Form ownerForm;
		private string messageText;
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MJLMessageBox));
			this.closeButton = new DorbeRioButton();
			this.messageLabel = new DorbeRioLabel();
			this.confirmButton = new DorbeRioButton();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.BackColor = System.Drawing.Color.Transparent;
			this.messageLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Label.BackgroundImage")));
			this.messageLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.messageLabel.BaseImage = null;
			this.messageLabel.HoverImage = null;
			this.messageLabel.LabelColor = System.Drawing.Color.White;
			this.messageLabel.LabelFont = new System.Drawing.Font("NanumGothic Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.messageLabel.LabelMessage = "mjbestv2gira1";
			this.messageLabel.Location = new System.Drawing.Point(12, 12);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.OnMouseEnterNotify = null;
			this.messageLabel.OnMouseLeaveNotify = null;
			this.messageLabel.Size = new System.Drawing.Size(253, 52);
			this.messageLabel.TabIndex = 2;
			// 
			// confirmButton
			// 
			this.confirmButton.BackColor = System.Drawing.Color.Transparent;
			this.confirmButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("confirmButton.BackgroundImage")));
			this.confirmButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.confirmButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("confirmButton.BaseImage")));
			this.confirmButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.confirmButton.HoverImage = ((System.Drawing.Image)(resources.GetObject("DorbeRioConfirm")));
			this.confirmButton.Location = new System.Drawing.Point(205, 62);
			this.confirmButton.Name = "confirmButton";
			this.confirmButton.OnMouseEnterNotify = null;
			this.confirmButton.OnMouseLeaveNotify = null;
			this.confirmButton.Size = new System.Drawing.Size(74, 21);
			this.confirmButton.TabIndex = 3;
			this.confirmButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnButtonMouseClick);
			// 
			// closeButton
			// 
			this.closeButton.BackColor = System.Drawing.Color.Transparent;
			this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
			this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.closeButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BaseImage")));
			this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeButton.HoverImage = null;
			this.closeButton.Location = new System.Drawing.Point(275, 11);
			this.closeButton.Name = "closeButton";
			this.closeButton.OnMouseEnterNotify = null;
			this.closeButton.OnMouseLeaveNotify = null;
			this.closeButton.Size = new System.Drawing.Size(8, 8);
			this.closeButton.TabIndex = 0;
			this.closeButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnButtonMouseClick);
			// 
			// MJLMessageBox
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(288, 90);
			this.Controls.Add(this.confirmButton);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.closeButton);
			this.Name = "MJLMessageBox";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);

		}

		#region - Event Implement
		private void OnButtonMouseClick(object sender, MouseEventArgs e) {
			// Both buttons share this handler, so a left click on either one closes the dialog and
			// other mouse buttons are ignored.
			if (e.Button != MouseButtons.Left) {
				return;
			}

			this.Close();
		}

		private void OnFormLoad(object sender, EventArgs e) {
			this.TopMost = true;
			if (this.ownerForm != null) {
				// Without an owner, the CenterScreen set in showMessageBox decides the position
				// instead.
				Point point = MJCalculator.calcFormCenterPoint(this.ownerForm, this);
				this.Left = point.X;
				this.Top = point.Y;
			}

			this.messageLabel.LabelMessage = this.messageText;
			this.updateWindow();
		}
		#endregion
	}
}
