/*
 * Shows a server notice dialog. InitializeComponent builds the title, body and OK button from
 * embedded resources. On load, the labels are filled from the server info returned by the settings
 * singleton. A left click on the button closes the form. If reading the server info throws, the
 * labels not yet set keep their built values.
 */
namespace CyleDor.MJUIContent
{
    using CyleDor.Connector;
    using CyleDor.DorbeRio.Controls;
    using CyleDor.DorbeRio.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
     
    public class NoticeWindow : MJAlphaBlendingForm
    {
        private DorbeRioLabel noticeText;
        private DorbeRioLabel noticeTitle;
        private DorbeRioButton okButton;
 
        public NoticeWindow()
        {
            InitializeComponent();
            initialize();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NoticeWindow));
            this.noticeTitle = new CyleDor.DorbeRio.Controls.DorbeRioLabel();
            this.noticeText = new CyleDor.DorbeRio.Controls.DorbeRioLabel();
            this.okButton = new CyleDor.DorbeRio.Controls.DorbeRioButton();
            this.SuspendLayout();
            this.noticeTitle.BackColor = Color.Transparent;
            this.noticeTitle.BackgroundImage = (Image) resources.GetObject("lb_notice.BackgroundImage");
            this.noticeTitle.BackgroundImageLayout = ImageLayout.None;
            this.noticeTitle.BaseImage = null;
            this.noticeTitle.HoverImage = null;
            this.noticeTitle.LabelColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.noticeTitle.LabelFont = new Font("Franklin Gothic Medium", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.noticeTitle.LabelMessage = "";
            this.noticeTitle.Location = new Point(0x72, 0x15);
            this.noticeTitle.Name = "lb_notice";
            this.noticeTitle.OnMouseEnterNotify = null;
            this.noticeTitle.OnMouseLeaveNotify = null;
            this.noticeTitle.Size = new Size(0xdd, 0x12);
            this.noticeTitle.TabIndex = 2;
            this.noticeText.BackColor = Color.Transparent;
            this.noticeText.BackgroundImage = (Image) resources.GetObject("noticetext.BackgroundImage");
            this.noticeText.BackgroundImageLayout = ImageLayout.None;
            this.noticeText.BaseImage = null;
            this.noticeText.HoverImage = null;
            this.noticeText.LabelColor = SystemColors.ControlText;
            this.noticeText.LabelFont = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.noticeText.LabelMessage = "";
            this.noticeText.Location = new Point(0x19, 0x34);
            this.noticeText.Name = "noticetext";
            this.noticeText.OnMouseEnterNotify = null;
            this.noticeText.OnMouseLeaveNotify = null;
            this.noticeText.Size = new Size(0x192, 0xb8);
            this.noticeText.TabIndex = 1;
            this.okButton.BackColor = Color.Transparent;
            this.okButton.BackgroundImage = (Image) resources.GetObject("btn_ok.BackgroundImage");
            this.okButton.BackgroundImageLayout = ImageLayout.None;
            this.okButton.BaseImage = (Image) resources.GetObject("btn_ok.BaseImage");
            this.okButton.Cursor = Cursors.Hand;
            this.okButton.HoverImage = (Image) resources.GetObject("btn_ok.HoverImage");
            this.okButton.Location = new Point(0x17f, 0xe8);
            this.okButton.Name = "btn_ok";
            this.okButton.OnMouseEnterNotify = null;
            this.okButton.OnMouseLeaveNotify = null;
            this.okButton.Size = new Size(0x2e, 0x1c);
            this.okButton.TabIndex = 0;
            this.BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
            base.ClientSize = new Size(470, 0x126);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.noticeTitle);
            base.Controls.Add(this.noticeText);
            base.Name = "NoticeWindow";
            base.Load += new EventHandler(this.NoticeWindow_Load);
            this.okButton.MouseClick += new MouseEventHandler(this.OkButton_MouseClick);
            this.noticeTitle.Load += new EventHandler(this.NoticeTitle_Load);
            this.ResumeLayout(false);
        }

        private void NoticeWindow_Load(object sender, EventArgs e)
        {
            beginUpdate();
            try
            {
                MJServerInfo serverInformation = MJSettings.getInstance().getServerInfo();
                this.noticeTitle.LabelMessage = string.Format("{0} has a notice", serverInformation.ServerName);
                this.noticeText.LabelFont = serverInformation.createFont();
                this.noticeText.LabelColor = serverInformation.NoticeColor;
                this.noticeText.LabelMessage = serverInformation.Notice;
            }
            catch (Exception)
            {
            }
            // This sits after the try/catch, so it still runs when reading the server info fails.
            endUpdate();
        }

        private void OkButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks close the window; right and middle clicks are ignored.
            if (e.Button == MouseButtons.Left)
            {
                this.Close();
            }
        }

        private void NoticeTitle_Load(object sender, EventArgs e)
        {
        }
    }
}
