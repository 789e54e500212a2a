using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyleDor.DorbeRio.Controls;

namespace CyleDor.MJUIContent
{
	public partial class TotalLauncherWindow
	{
		private WebBrowser webBrowserList;
		private WebBrowser webBrowserServer;

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TotalLauncherWindow));
			this.buttonClose = new DorbeRioButton();
			this.buttonMin = new DorbeRioButton();
			this.buttonHomePage = new DorbeRioButton();
			this.buttonEvent = new DorbeRioButton();
			this.buttonNotice = new DorbeRioButton();
			this.buttonOption = new DorbeRioButton();
			this.buttonChangePassword = new DorbeRioButton();
			this.buttonSound = new DorbeRioButton();
			this.buttonUpdate = new DorbeRioButton();
			this.buttonStart = new DorbeRioButton();
			this.buttonServerSelect = new DorbeRioButton();
			this.buttonJoin = new DorbeRioButton();
			this.tickCurrent = new DorbeRioTick();
			this.tickTotal = new DorbeRioTick();
			this.labelMessage = new DorbeRioLabel();
			this.gifLoading = new DorbeRioGIF();
			this.webBrowserNotice = new WebBrowser();
			this.webBrowserBanner = new WebBrowser();
			this.webBrowserList = new WebBrowser();
			this.webBrowserServer = new WebBrowser();
			this.toolTip = new ToolTip(this.components);
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = Color.Transparent;
			this.buttonClose.BackgroundImageLayout = ImageLayout.None;
			this.buttonClose.BaseImage = (Image)resources.GetObject("buttonClose.BaseImage");
			this.buttonClose.HoverImage = (Image)resources.GetObject("buttonClose.HoverImage");
			this.buttonClose.Cursor = Cursors.Hand;
			this.buttonClose.Location = new Point(942, 10);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.MouseUp += new MouseEventHandler(this.CloseButton_MouseUp);
			// 
			// buttonMin
			// 
			this.buttonMin.BackColor = Color.Transparent;
			this.buttonMin.BackgroundImageLayout = ImageLayout.None;
			this.buttonMin.BaseImage = (Image)resources.GetObject("buttonMin.BaseImage");
			this.buttonMin.HoverImage = (Image)resources.GetObject("buttonMin.HoverImage");
			this.buttonMin.Cursor = Cursors.Hand;
			this.buttonMin.Location = new Point(912, 10);
			this.buttonMin.Name = "buttonMin";
			this.buttonMin.MouseUp += new MouseEventHandler(this.MinimizeButton_MouseUp);
			// 
			// buttonHomePage
			// 
			this.buttonHomePage.BackColor = Color.Transparent;
			this.buttonHomePage.BackgroundImageLayout = ImageLayout.None;
			this.buttonHomePage.BaseImage = (Image)resources.GetObject("buttonHomePage.BaseImage");
			this.buttonHomePage.HoverImage = (Image)resources.GetObject("buttonHomePage.HoverImage");
			this.buttonHomePage.Cursor = Cursors.Hand;
			this.buttonHomePage.Location = new Point(30, 20);
			this.buttonHomePage.Name = "buttonHomePage";
			this.buttonHomePage.MouseUp += new MouseEventHandler(this.HomepageEvent);
			// 
			// buttonEvent
			// 
			this.buttonEvent.BackColor = Color.Transparent;
			this.buttonEvent.BackgroundImageLayout = ImageLayout.None;
			this.buttonEvent.BaseImage = (Image)resources.GetObject("buttonEvent.BaseImage");
			this.buttonEvent.HoverImage = (Image)resources.GetObject("buttonEvent.HoverImage");
			this.buttonEvent.Cursor = Cursors.Hand;
			this.buttonEvent.Location = new Point(150, 20);
			this.buttonEvent.Name = "buttonEvent";
			this.buttonEvent.MouseUp += new MouseEventHandler(this.ClickEvent);
			// 
			// buttonNotice
			// 
			this.buttonNotice.BackColor = Color.Transparent;
			this.buttonNotice.BackgroundImageLayout = ImageLayout.None;
			this.buttonNotice.BaseImage = (Image)resources.GetObject("buttonNotice.BaseImage");
			this.buttonNotice.HoverImage = (Image)resources.GetObject("buttonNotice.HoverImage");
			this.buttonNotice.Cursor = Cursors.Hand;
			this.buttonNotice.Location = new Point(270, 20);
			this.buttonNotice.Name = "buttonNotice";
			this.buttonNotice.MouseUp += new MouseEventHandler(this.NoticeButton_MouseUp);
			// 
			// buttonOption
			// 
			this.buttonOption.BackColor = Color.Transparent;
			this.buttonOption.BackgroundImageLayout = ImageLayout.None;
			this.buttonOption.BaseImage = (Image)resources.GetObject("buttonOption.BaseImage");
			this.buttonOption.HoverImage = (Image)resources.GetObject("buttonOption.HoverImage");
			this.buttonOption.Cursor = Cursors.Hand;
			this.buttonOption.Location = new Point(390, 20);
			this.buttonOption.Name = "buttonOption";
			this.buttonOption.MouseUp += new MouseEventHandler(this.OptionButton_MouseUp);
			// 
			// buttonChangePassword
			// 
			this.buttonChangePassword.BackColor = Color.Transparent;
			this.buttonChangePassword.BackgroundImageLayout = ImageLayout.None;
			this.buttonChangePassword.BaseImage = (Image)resources.GetObject("buttonChangePassword.BaseImage");
			this.buttonChangePassword.HoverImage = (Image)resources.GetObject("buttonChangePassword.HoverImage");
			this.buttonChangePassword.Cursor = Cursors.Hand;
			this.buttonChangePassword.Location = new Point(510, 20);
			this.buttonChangePassword.Name = "buttonChangePassword";
			// 
			// buttonSound
			// 
			this.buttonSound.BackColor = Color.Transparent;
			this.buttonSound.BackgroundImageLayout = ImageLayout.None;
			this.buttonSound.BaseImage = (Image)resources.GetObject("buttonSound.BaseImage");
			this.buttonSound.HoverImage = (Image)resources.GetObject("buttonSound.HoverImage");
			this.buttonSound.Cursor = Cursors.Hand;
			this.buttonSound.Location = new Point(630, 20);
			this.buttonSound.Name = "buttonSound";
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.BackColor = Color.Transparent;
			this.buttonUpdate.BackgroundImageLayout = ImageLayout.None;
			this.buttonUpdate.BaseImage = (Image)resources.GetObject("buttonUpdate.BaseImage");
			this.buttonUpdate.HoverImage = (Image)resources.GetObject("buttonUpdate.HoverImage");
			this.buttonUpdate.Cursor = Cursors.Hand;
			this.buttonUpdate.Location = new Point(610, 600);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.MouseUp += new MouseEventHandler(this.StartTaskButton_MouseUp);
			// 
			// buttonStart
			// 
			this.buttonStart.BackColor = Color.Transparent;
			this.buttonStart.BackgroundImageLayout = ImageLayout.None;
			this.buttonStart.BaseImage = (Image)resources.GetObject("buttonStart.BaseImage");
			this.buttonStart.HoverImage = (Image)resources.GetObject("buttonStart.HoverImage");
			this.buttonStart.Cursor = Cursors.Hand;
			this.buttonStart.Location = new Point(780, 600);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.MouseClick += new MouseEventHandler(this.InitEvent);
			// 
			// buttonServerSelect
			// 
			this.buttonServerSelect.BackColor = Color.Transparent;
			this.buttonServerSelect.BackgroundImageLayout = ImageLayout.None;
			this.buttonServerSelect.BaseImage = (Image)resources.GetObject("buttonServerSelect.BaseImage");
			this.buttonServerSelect.HoverImage = (Image)resources.GetObject("buttonServerSelect.HoverImage");
			this.buttonServerSelect.Cursor = Cursors.Hand;
			this.buttonServerSelect.Location = new Point(610, 650);
			this.buttonServerSelect.Name = "buttonServerSelect";
			this.buttonServerSelect.MouseUp += new MouseEventHandler(this.WorkerButton_MouseUp);
			// 
			// buttonJoin
			// 
			this.buttonJoin.BackColor = Color.Transparent;
			this.buttonJoin.BackgroundImageLayout = ImageLayout.None;
			this.buttonJoin.BaseImage = (Image)resources.GetObject("buttonJoin.BaseImage");
			this.buttonJoin.HoverImage = (Image)resources.GetObject("buttonJoin.HoverImage");
			this.buttonJoin.Cursor = Cursors.Hand;
			this.buttonJoin.Location = new Point(780, 650);
			this.buttonJoin.Name = "buttonJoin";
			this.buttonJoin.MouseUp += new MouseEventHandler(this.LaunchButton_MouseUp);
			// 
			// tickCurrent
			// 
			this.tickCurrent.BackColor = Color.Transparent;
			this.tickCurrent.BackgroundImageLayout = ImageLayout.None;
			this.tickCurrent.BaseImage = (Image)resources.GetObject("tickCurrent.BaseImage");
			this.tickCurrent.Location = new Point(40, 625);
			this.tickCurrent.Name = "tickCurrent";
			// 
			// tickTotal
			// 
			this.tickTotal.BackColor = Color.Transparent;
			this.tickTotal.BackgroundImageLayout = ImageLayout.None;
			this.tickTotal.BaseImage = (Image)resources.GetObject("tickTotal.BaseImage");
			this.tickTotal.Location = new Point(40, 650);
			this.tickTotal.Name = "tickTotal";
			// 
			// labelMessage
			// 
			this.labelMessage.BackColor = Color.Transparent;
			this.labelMessage.BackgroundImageLayout = ImageLayout.None;
			this.labelMessage.Location = new Point(40, 590);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new Size(540, 24);
			this.labelMessage.LabelColor = Color.White;
			this.labelMessage.LabelFont = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
			this.labelMessage.LabelMessage = "";
			// 
			// gifLoading
			// 
			this.gifLoading.BackColor = Color.Transparent;
			this.gifLoading.Location = new Point(40, 672);
			this.gifLoading.Name = "gifLoading";
			this.gifLoading.Size = new Size(32, 32);
			// 
			// webBrowserNotice
			// 
			this.webBrowserNotice.Location = new Point(40, 80);
			this.webBrowserNotice.Name = "webBrowserNotice";
			this.webBrowserNotice.Size = new Size(540, 480);
			// 
			// webBrowserBanner
			// 
			this.webBrowserBanner.Location = new Point(610, 80);
			this.webBrowserBanner.Name = "webBrowserBanner";
			this.webBrowserBanner.Size = new Size(340, 480);
			// 
			// webBrowserList
			// 
			this.webBrowserList.Name = "webBrowserList";
			this.webBrowserList.Size = new Size(0, 0);
			this.webBrowserList.Visible = false;
			this.webBrowserList.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.DocumentCompletedEvent);
			// 
			// webBrowserServer
			// 
			this.webBrowserServer.Name = "webBrowserServer";
			this.webBrowserServer.Size = new Size(0, 0);
			this.webBrowserServer.Visible = false;
			this.webBrowserServer.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.DocumentLoader_completeLoading);
			// 
			// TotalLauncherWindow
			// 
			this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			this.ClientSize = new Size(978, 723);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonMin);
			this.Controls.Add(this.buttonHomePage);
			this.Controls.Add(this.buttonEvent);
			this.Controls.Add(this.buttonNotice);
			this.Controls.Add(this.buttonOption);
			this.Controls.Add(this.buttonChangePassword);
			this.Controls.Add(this.buttonSound);
			this.Controls.Add(this.buttonUpdate);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.buttonServerSelect);
			this.Controls.Add(this.buttonJoin);
			this.Controls.Add(this.tickCurrent);
			this.Controls.Add(this.tickTotal);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.gifLoading);
			this.Controls.Add(this.webBrowserNotice);
			this.Controls.Add(this.webBrowserBanner);
			this.Controls.Add(this.webBrowserList);
			this.Controls.Add(this.webBrowserServer);
			this.Name = "TotalLauncherWindow";
			this.Load += new System.EventHandler(this.OnWindowLoad);
			this.ResumeLayout(false);
		}
	}
}
