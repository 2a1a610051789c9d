namespace RenleTia
{
    partial class MainFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtUrls = new System.Windows.Forms.TextBox();
            this.btnParse = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblState = new System.Windows.Forms.Label();
            this.lvVideos = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // txtUrls
            // 
            this.txtUrls.AcceptsReturn = true;
            this.txtUrls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrls.Location = new System.Drawing.Point(12, 12);
            this.txtUrls.Multiline = true;
            this.txtUrls.Name = "txtUrls";
            this.txtUrls.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUrls.Size = new System.Drawing.Size(660, 100);
            // 
            // btnParse
            // 
            this.btnParse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParse.Location = new System.Drawing.Point(684, 12);
            this.btnParse.Name = "btnParse";
            this.btnParse.Size = new System.Drawing.Size(88, 30);
            this.btnParse.Text = "解析";
            this.btnParse.Click += new System.EventHandler(this.btnParse_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Location = new System.Drawing.Point(684, 48);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(88, 30);
            this.btnDown.Text = "下载";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblState.Location = new System.Drawing.Point(684, 84);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(88, 28);
            // 
            // lvVideos
            // 
            this.lvVideos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVideos.Columns.Add("标题", 160);
            this.lvVideos.Columns.Add("来源", 70);
            this.lvVideos.Columns.Add("画质", 70);
            this.lvVideos.Columns.Add("下载地址", 300);
            this.lvVideos.Columns.Add("状态", 80);
            this.lvVideos.FullRowSelect = true;
            this.lvVideos.Location = new System.Drawing.Point(12, 124);
            this.lvVideos.Name = "lvVideos";
            this.lvVideos.Size = new System.Drawing.Size(760, 326);
            this.lvVideos.View = System.Windows.Forms.View.Details;
            // 
            // MainFrm
            // 
            this.ClientSize = new System.Drawing.Size(784, 462);
            this.Controls.Add(this.txtUrls);
            this.Controls.Add(this.btnParse);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lvVideos);
            this.Name = "MainFrm";
            this.Text = "短视频解析下载";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtUrls;
        private System.Windows.Forms.Button btnParse;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.ListView lvVideos;
    }
}
