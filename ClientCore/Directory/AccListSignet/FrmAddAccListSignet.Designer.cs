namespace ClientCore.Directory.AccListSignet
{
    partial class FrmAddAccListSignet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScAddUpdateAccount = new System.Windows.Forms.SplitContainer();
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.ScX509Certificate = new System.Windows.Forms.SplitContainer();
            this.TsX509CertificateMain = new System.Windows.Forms.ToolStrip();
            this.TsbAddTokenMain = new System.Windows.Forms.ToolStripButton();
            this.TxtX509Certificate = new System.Windows.Forms.TextBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ScAddUpdateAccount)).BeginInit();
            this.ScAddUpdateAccount.Panel1.SuspendLayout();
            this.ScAddUpdateAccount.Panel2.SuspendLayout();
            this.ScAddUpdateAccount.SuspendLayout();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScX509Certificate)).BeginInit();
            this.ScX509Certificate.Panel1.SuspendLayout();
            this.ScX509Certificate.Panel2.SuspendLayout();
            this.ScX509Certificate.SuspendLayout();
            this.TsX509CertificateMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScAddUpdateAccount
            // 
            this.ScAddUpdateAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScAddUpdateAccount.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScAddUpdateAccount.Location = new System.Drawing.Point(0, 0);
            this.ScAddUpdateAccount.Name = "ScAddUpdateAccount";
            this.ScAddUpdateAccount.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScAddUpdateAccount.Panel1
            // 
            this.ScAddUpdateAccount.Panel1.Controls.Add(this.TcView);
            // 
            // ScAddUpdateAccount.Panel2
            // 
            this.ScAddUpdateAccount.Panel2.Controls.Add(this.BtnClose);
            this.ScAddUpdateAccount.Panel2.Controls.Add(this.BtnSave);
            this.ScAddUpdateAccount.Size = new System.Drawing.Size(493, 288);
            this.ScAddUpdateAccount.SplitterDistance = 255;
            this.ScAddUpdateAccount.TabIndex = 71;
            // 
            // TcView
            // 
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView.Location = new System.Drawing.Point(0, 0);
            this.TcView.Name = "TcView";
            this.TcView.SelectedIndex = 0;
            this.TcView.Size = new System.Drawing.Size(493, 255);
            this.TcView.TabIndex = 0;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.ScX509Certificate);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(485, 229);
            this.TpView1.TabIndex = 0;
            this.TpView1.Text = "Дані";
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // ScX509Certificate
            // 
            this.ScX509Certificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScX509Certificate.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ScX509Certificate.IsSplitterFixed = true;
            this.ScX509Certificate.Location = new System.Drawing.Point(3, 3);
            this.ScX509Certificate.Name = "ScX509Certificate";
            this.ScX509Certificate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScX509Certificate.Panel1
            // 
            this.ScX509Certificate.Panel1.Controls.Add(this.TsX509CertificateMain);
            // 
            // ScX509Certificate.Panel2
            // 
            this.ScX509Certificate.Panel2.Controls.Add(this.TxtX509Certificate);
            this.ScX509Certificate.Size = new System.Drawing.Size(479, 223);
            this.ScX509Certificate.SplitterDistance = 28;
            this.ScX509Certificate.SplitterIncrement = 5;
            this.ScX509Certificate.TabIndex = 66;
            // 
            // TsX509CertificateMain
            // 
            this.TsX509CertificateMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbAddTokenMain});
            this.TsX509CertificateMain.Location = new System.Drawing.Point(0, 0);
            this.TsX509CertificateMain.Name = "TsX509CertificateMain";
            this.TsX509CertificateMain.Size = new System.Drawing.Size(479, 25);
            this.TsX509CertificateMain.TabIndex = 0;
            this.TsX509CertificateMain.Text = "toolStrip1";
            // 
            // TsbAddTokenMain
            // 
            this.TsbAddTokenMain.Image = global::ClientCore.Properties.Resources.key;
            this.TsbAddTokenMain.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbAddTokenMain.Name = "TsbAddTokenMain";
            this.TsbAddTokenMain.Size = new System.Drawing.Size(60, 22);
            this.TsbAddTokenMain.Text = "Токен";
            this.TsbAddTokenMain.Click += new System.EventHandler(this.TsbAddTokenMain_Click);
            // 
            // TxtX509Certificate
            // 
            this.TxtX509Certificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtX509Certificate.Location = new System.Drawing.Point(0, 0);
            this.TxtX509Certificate.Multiline = true;
            this.TxtX509Certificate.Name = "TxtX509Certificate";
            this.TxtX509Certificate.ReadOnly = true;
            this.TxtX509Certificate.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TxtX509Certificate.Size = new System.Drawing.Size(479, 191);
            this.TxtX509Certificate.TabIndex = 49;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(415, 3);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 9;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(334, 3);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 8;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
            // 
            // FrmAddAccListSignet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 288);
            this.Controls.Add(this.ScAddUpdateAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmAddAccListSignet";
            this.Text = "Режим перегляду";
            this.Load += new System.EventHandler(this.FrmAddAccListSignet_Load);
            this.ScAddUpdateAccount.Panel1.ResumeLayout(false);
            this.ScAddUpdateAccount.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScAddUpdateAccount)).EndInit();
            this.ScAddUpdateAccount.ResumeLayout(false);
            this.TcView.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            this.ScX509Certificate.Panel1.ResumeLayout(false);
            this.ScX509Certificate.Panel1.PerformLayout();
            this.ScX509Certificate.Panel2.ResumeLayout(false);
            this.ScX509Certificate.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScX509Certificate)).EndInit();
            this.ScX509Certificate.ResumeLayout(false);
            this.TsX509CertificateMain.ResumeLayout(false);
            this.TsX509CertificateMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer ScAddUpdateAccount;
        private System.Windows.Forms.TabControl TcView;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.SplitContainer ScX509Certificate;
        private System.Windows.Forms.ToolStrip TsX509CertificateMain;
        private System.Windows.Forms.ToolStripButton TsbAddTokenMain;
        private System.Windows.Forms.TextBox TxtX509Certificate;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnSave;
    }
}
