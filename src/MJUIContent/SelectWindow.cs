/*
 * A dialog with four image buttons and a text label. A left click on any of the buttons ends a
 * modal ShowDialog with DialogResult.OK and records which button was chosen in LastSelect, which
 * the caller reads afterward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace CyleDor.MJUIContent
{
	public class SelectWindow : DorbeRio.Forms.MJAlphaBlendingForm
	{
		private DorbeRio.Controls.DorbeRioButton executeButton;
		private DorbeRio.Controls.DorbeRioButton backgroundButton;
		private DorbeRio.Controls.DorbeRioButton optionButton;
		private DorbeRio.Controls.DorbeRioLabel serverInfoLabel;
		private DorbeRio.Controls.DorbeRioButton searchButton;
		
		/// <summary>
		/// 1 means execute, 0 search, 2 option and -1 background; before any click it holds the int
		/// default 0, the same as search.
		/// </summary>
		private int lastSelect;
		
		public SelectWindow()
		{
			InitializeComponent();
			initialize();
		}
		
		public int LastSelect
		{
			get
			{
				return lastSelect;
			}
			set
			{
				lastSelect = value;
			}
		}
		
		/// <summary>
		/// OnButtonMouseClick tells the buttons apart by the Name set here, so renaming one breaks
		/// its selection.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(SelectWindow));
			executeButton = new DorbeRio.Controls.DorbeRioButton();
			backgroundButton = new DorbeRio.Controls.DorbeRioButton();
			optionButton = new DorbeRio.Controls.DorbeRioButton();
			serverInfoLabel = new DorbeRio.Controls.DorbeRioLabel();
			searchButton = new DorbeRio.Controls.DorbeRioButton();
			
			SuspendLayout();
			
			Name = "PLAY LAUNCHER";
			BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			ClientSize = new System.Drawing.Size(301, 103);
			
			executeButton.Name = "execbtn";
			executeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("execbtn.BackgroundImage")));
			executeButton.Cursor = Cursors.Hand;
			executeButton.TabIndex = 0;
			executeButton.Size = new System.Drawing.Size(74, 21);
			executeButton.Location = new System.Drawing.Point(18, 59);
			executeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			executeButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("execbtn.BaseImage")));
			executeButton.BackColor = Color.Transparent;
			executeButton.HoverImage = ((System.Drawing.Image)(resources.GetObject("execbtn.HoverImage")));
			executeButton.OnMouseEnterNotify = null;
			executeButton.OnMouseLeaveNotify = null;
			executeButton.MouseClick += new MouseEventHandler(OnButtonMouseClick);
			
			backgroundButton.Name = "bakndbtn";
			backgroundButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bakndbtn.BackgroundImage")));
			backgroundButton.Cursor = Cursors.Hand;
			backgroundButton.TabIndex = 1;
			backgroundButton.Size = new System.Drawing.Size(74, 21);
			backgroundButton.Location = new System.Drawing.Point(106, 59);
			backgroundButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			backgroundButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("bakndbtn.BaseImage")));
			backgroundButton.BackColor = Color.Transparent;
			backgroundButton.HoverImage = ((System.Drawing.Image)(resources.GetObject("bakndbtn.HoverImage")));
			backgroundButton.OnMouseEnterNotify = null;
			backgroundButton.OnMouseLeaveNotify = null;
			backgroundButton.MouseClick += new MouseEventHandler(OnButtonMouseClick);
			
			optionButton.Name = "optibtn";
			optionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optibtn.BackgroundImage")));
			optionButton.Cursor = Cursors.Hand;
			optionButton.TabIndex = 3;
			optionButton.Size = new System.Drawing.Size(8, 8);
			optionButton.Location = new System.Drawing.Point(275, 11);
			optionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			optionButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("optibtn.BaseImage")));
			optionButton.BackColor = Color.Transparent;
			optionButton.HoverImage = null;
			optionButton.OnMouseEnterNotify = null;
			optionButton.OnMouseLeaveNotify = null;
			optionButton.MouseClick += new MouseEventHandler(OnButtonMouseClick);
			
			serverInfoLabel.Name = "servinfo";
			serverInfoLabel.BackColor = Color.Transparent;
			serverInfoLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("servinfo.BackgroundImage")));
			serverInfoLabel.BaseImage = null;
			serverInfoLabel.HoverImage = null;
			serverInfoLabel.LabelFont = new Font("±¼¸²", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
			serverInfoLabel.LabelColor = Color.White;
			serverInfoLabel.Location = new System.Drawing.Point(22, 21);
			serverInfoLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			serverInfoLabel.Size = new System.Drawing.Size(251, 30);
			serverInfoLabel.TabIndex = 4;
			serverInfoLabel.OnMouseEnterNotify = null;
			serverInfoLabel.OnMouseLeaveNotify = null;
			serverInfoLabel.LabelMessage = "";
			
			searchButton.Name = "srchbtn";
			searchButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("srchbtn.BackgroundImage")));
			searchButton.Cursor = Cursors.Hand;
			searchButton.TabIndex = 2;
			searchButton.Size = new System.Drawing.Size(74, 21);
			searchButton.Location = new System.Drawing.Point(194, 59);
			searchButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			searchButton.BaseImage = ((System.Drawing.Image)(resources.GetObject("srchbtn.BaseImage")));
			searchButton.BackColor = Color.Transparent;
			searchButton.HoverImage = ((System.Drawing.Image)(resources.GetObject("srchbtn.HoverImage")));
			searchButton.OnMouseEnterNotify = null;
			searchButton.OnMouseLeaveNotify = null;
			searchButton.MouseClick += new MouseEventHandler(OnButtonMouseClick);
			
			Controls.Add(executeButton);
			Controls.Add(backgroundButton);
			Controls.Add(optionButton);
			Controls.Add(serverInfoLabel);
			Controls.Add(searchButton);

			ResumeLayout(false);	
		}
		private void OnButtonMouseClick(object sender, MouseEventArgs e)
		{		
			string buttonName;
			
			if (e.Button == MouseButtons.Left)
			{
				// The cast holds because this handler is attached only to the four DorbeRioButton
				// controls.
				buttonName = ((DorbeRio.Controls.DorbeRioButton)sender).Name;
			}
			else
			{
				return;
			}
		    
			// A Name matching none of these leaves lastSelect unchanged and the window open; a match
			// closes it with DialogResult.OK.
			if( buttonName == "bakndbtn") 
			{
				lastSelect = (-1); this.DialogResult = DialogResult.OK; return;
			}
			if( buttonName == "optibtn") 
			{
				lastSelect = 2; this.DialogResult = DialogResult.OK; return;
			}
			if( buttonName == "execbtn") 
			{
				lastSelect = 1; this.DialogResult = DialogResult.OK; return;
			}
			if( buttonName == "srchbtn") 
			{
				lastSelect = 0; this.DialogResult = DialogResult.OK; return;
			}
		}
		
		private void OnBlendingMouseNotify(object sender, System.EventArgs e)
		{
			return;
			
		}
	}
}
