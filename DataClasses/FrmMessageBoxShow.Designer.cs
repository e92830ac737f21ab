namespace DataClasses
{
    partial class FrmMessageBoxShow
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RtbMessageErr = new System.Windows.Forms.RichTextBox();
            this.ScViewErr1 = new System.Windows.Forms.SplitContainer();
            this.RtbMessageDetailsErr = new System.Windows.Forms.RichTextBox();
            this.MsViewErr1 = new System.Windows.Forms.MenuStrip();
            this.TsmiTsmiOkErr = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiExitErr = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiDetailsErr = new System.Windows.Forms.ToolStripMenuItem();
            this.TmCloseFrm = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ScViewErr1)).BeginInit();
            this.ScViewErr1.Panel1.SuspendLayout();
            this.ScViewErr1.Panel2.SuspendLayout();
            this.ScViewErr1.SuspendLayout();
            this.MsViewErr1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RtbMessageErr
            // 
            this.RtbMessageErr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RtbMessageErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.RtbMessageErr.Location = new System.Drawing.Point(0, 0);
            this.RtbMessageErr.Name = "RtbMessageErr";
            this.RtbMessageErr.ReadOnly = true;
            this.RtbMessageErr.Size = new System.Drawing.Size(449, 236);
            this.RtbMessageErr.TabIndex = 0;
            this.RtbMessageErr.Text = "";
            // 
            // ScViewErr1
            // 
            this.ScViewErr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScViewErr1.Location = new System.Drawing.Point(0, 24);
            this.ScViewErr1.Name = "ScViewErr1";
            this.ScViewErr1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScViewErr1.Panel1
            // 
            this.ScViewErr1.Panel1.Controls.Add(this.RtbMessageErr);
            // 
            // ScViewErr1.Panel2
            // 
            this.ScViewErr1.Panel2.Controls.Add(this.RtbMessageDetailsErr);
            this.ScViewErr1.Panel2Collapsed = true;
            this.ScViewErr1.Size = new System.Drawing.Size(449, 236);
            this.ScViewErr1.SplitterDistance = 118;
            this.ScViewErr1.TabIndex = 1;
            // 
            // RtbMessageDetailsErr
            // 
            this.RtbMessageDetailsErr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RtbMessageDetailsErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.RtbMessageDetailsErr.Location = new System.Drawing.Point(0, 0);
            this.RtbMessageDetailsErr.Name = "RtbMessageDetailsErr";
            this.RtbMessageDetailsErr.ReadOnly = true;
            this.RtbMessageDetailsErr.Size = new System.Drawing.Size(150, 46);
            this.RtbMessageDetailsErr.TabIndex = 1;
            this.RtbMessageDetailsErr.Text = "";
            // 
            // MsViewErr1
            // 
            this.MsViewErr1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiTsmiOkErr,
            this.TsmiExitErr,
            this.TsmiDetailsErr});
            this.MsViewErr1.Location = new System.Drawing.Point(0, 0);
            this.MsViewErr1.Name = "MsViewErr1";
            this.MsViewErr1.Size = new System.Drawing.Size(449, 24);
            this.MsViewErr1.TabIndex = 3;
            this.MsViewErr1.Text = "menuStrip1";
            // 
            // TsmiTsmiOkErr
            // 
            this.TsmiTsmiOkErr.Image = global::DataClasses.Properties.Resources.Green_Square_Button;
            this.TsmiTsmiOkErr.Name = "TsmiTsmiOkErr";
            this.TsmiTsmiOkErr.Size = new System.Drawing.Size(50, 20);
            this.TsmiTsmiOkErr.Text = "Ok";
            this.TsmiTsmiOkErr.Visible = false;
            this.TsmiTsmiOkErr.Click += new System.EventHandler(this.TsmiTsmiOkErr_Click);
            // 
            // TsmiExitErr
            // 
            this.TsmiExitErr.Image = global::DataClasses.Properties.Resources.Red_Square_Button;
            this.TsmiExitErr.Name = "TsmiExitErr";
            this.TsmiExitErr.Size = new System.Drawing.Size(63, 20);
            this.TsmiExitErr.Text = "Вихід";
            this.TsmiExitErr.Click += new System.EventHandler(this.TsmiExitErr_Click);
            // 
            // TsmiDetailsErr
            // 
            this.TsmiDetailsErr.Image = global::DataClasses.Properties.Resources.numbering;
            this.TsmiDetailsErr.Name = "TsmiDetailsErr";
            this.TsmiDetailsErr.Size = new System.Drawing.Size(70, 20);
            this.TsmiDetailsErr.Text = "Деталі";
            this.TsmiDetailsErr.Click += new System.EventHandler(this.TsmiDetailsErr_Click);
            // 
            // TmCloseFrm
            // 
            this.TmCloseFrm.Interval = 100000;
            this.TmCloseFrm.Tick += new System.EventHandler(this.TmCloseFrm_Tick);
            // 
            // FrmMessageBoxShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 260);
            this.Controls.Add(this.ScViewErr1);
            this.Controls.Add(this.MsViewErr1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.MsViewErr1;
            this.Name = "FrmMessageBoxShow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.FrmMessageBoxShow_Shown);
            this.ScViewErr1.Panel1.ResumeLayout(false);
            this.ScViewErr1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScViewErr1)).EndInit();
            this.ScViewErr1.ResumeLayout(false);
            this.MsViewErr1.ResumeLayout(false);
            this.MsViewErr1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RichTextBox RtbMessageErr;
        private System.Windows.Forms.SplitContainer ScViewErr1;
        private System.Windows.Forms.RichTextBox RtbMessageDetailsErr;
        private System.Windows.Forms.MenuStrip MsViewErr1;
        private System.Windows.Forms.ToolStripMenuItem TsmiExitErr;
        private System.Windows.Forms.ToolStripMenuItem TsmiDetailsErr;
        private System.Windows.Forms.ToolStripMenuItem TsmiTsmiOkErr;
        private System.Windows.Forms.Timer TmCloseFrm;
    }
}
