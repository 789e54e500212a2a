using System;

using System.Windows.Forms;
using System.Drawing;
using CyleDor.DorbeRio.Controls;
using System.ComponentModel;

namespace CyleDor.DorbeRio.Forms
{
    partial class MJAlphaBlendingProgressForm : MJAlphaBlendingForm
    {
        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary> 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MJAlphaBlendingProgressForm));
            this.mbcNowTick = new CyleDor.DorbeRio.Controls.DorbeRioTick();
            this.mbcTotalTick = new CyleDor.DorbeRio.Controls.DorbeRioTick();
            this.SuspendLayout();
            // 
            // mbcNowTick
            // 
            this.mbcNowTick.BackColor = System.Drawing.Color.Transparent;
            this.mbcNowTick.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mbcNowTick.Location = new System.Drawing.Point(48, 129);
            this.mbcNowTick.Name = "";
            this.mbcNowTick.OnMouseEnterNotify = null;
            this.mbcNowTick.OnMouseLeaveNotify = null;
            this.mbcNowTick.Size = new System.Drawing.Size(418, 15);
            this.mbcNowTick.TabIndex = 0;
            // 
            // mbcTotalTick
            // 
            this.mbcTotalTick.BackColor = System.Drawing.Color.Transparent;
            this.mbcTotalTick.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mbcTotalTick.Location = new System.Drawing.Point(48, 157);
            this.mbcTotalTick.Name = "";
            this.mbcTotalTick.OnMouseEnterNotify = null;
            this.mbcTotalTick.OnMouseLeaveNotify = null;
            this.mbcTotalTick.Size = new System.Drawing.Size(418, 15);
            this.mbcTotalTick.TabIndex = 1;
            // 
            // MJAlphaBlendingProgressForm
            // 
            this.ClientSize = new System.Drawing.Size(978, 723);
            this.Controls.Add(this.mbcTotalTick);
            this.Controls.Add(this.mbcNowTick);
            this.Name = "";
            this.Load += new System.EventHandler(this.MJAlphaBlendingProgressForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
