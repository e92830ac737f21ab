namespace ClientCore
{
    partial class FrmSelectKeyCertif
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectKeyCertif));
            this.ScView = new System.Windows.Forms.SplitContainer();
            this.MsMainMenu = new System.Windows.Forms.MenuStrip();
            this.TsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiConnectionSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiProgramSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAboutTheProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.ddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiInstructionUser = new System.Windows.Forms.ToolStripMenuItem();
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.GbCertificate = new System.Windows.Forms.GroupBox();
            this.TxtCertificate = new System.Windows.Forms.TextBox();
            this.CbCertificate = new System.Windows.Forms.ComboBox();
            this.CmsView1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiViewCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.LblSelectCSP = new System.Windows.Forms.Label();
            this.CbSelectCSP = new System.Windows.Forms.ComboBox();
            this.LblPIN = new System.Windows.Forms.Label();
            this.TxtPIN = new System.Windows.Forms.TextBox();
            this.LblTokenSelect = new System.Windows.Forms.Label();
            this.CbTokenSelect = new System.Windows.Forms.ComboBox();
            this.btnPing = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BdsAccount = new System.Windows.Forms.BindingSource(this.components);
            this.btnShowCert = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
            this.ScView.Panel1.SuspendLayout();
            this.ScView.Panel2.SuspendLayout();
            this.ScView.SuspendLayout();
            this.MsMainMenu.SuspendLayout();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            this.GbCertificate.SuspendLayout();
            this.CmsView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsAccount)).BeginInit();
            this.SuspendLayout();
            // 
            // ScView
            // 
            this.ScView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScView.Location = new System.Drawing.Point(0, 0);
            this.ScView.Name = "ScView";
            this.ScView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScView.Panel1
            // 
            this.ScView.Panel1.Controls.Add(this.MsMainMenu);
            this.ScView.Panel1.Controls.Add(this.TcView);
            // 
            // ScView.Panel2
            // 
            this.ScView.Panel2.Controls.Add(this.btnPing);
            this.ScView.Panel2.Controls.Add(this.BtnClose);
            this.ScView.Panel2.Controls.Add(this.BtnOk);
            this.ScView.Size = new System.Drawing.Size(385, 276);
            this.ScView.SplitterDistance = 250;
            this.ScView.SplitterWidth = 1;
            this.ScView.TabIndex = 12;
            // 
            // MsMainMenu
            // 
            this.MsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiSettings,
            this.TsmiAboutTheProgram});
            this.MsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.MsMainMenu.Name = "MsMainMenu";
            this.MsMainMenu.Size = new System.Drawing.Size(385, 24);
            this.MsMainMenu.TabIndex = 5;
            this.MsMainMenu.Text = "menuStrip1";
            // 
            // TsmiSettings
            // 
            this.TsmiSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiConnectionSettings,
            this.TsmiProgramSettings});
            this.TsmiSettings.Name = "TsmiSettings";
            this.TsmiSettings.Size = new System.Drawing.Size(101, 20);
            this.TsmiSettings.Text = "Налаштування";
            // 
            // TsmiConnectionSettings
            // 
            this.TsmiConnectionSettings.Name = "TsmiConnectionSettings";
            this.TsmiConnectionSettings.Size = new System.Drawing.Size(214, 22);
            this.TsmiConnectionSettings.Text = "З'єднання з базою даних";
            this.TsmiConnectionSettings.Click += new System.EventHandler(this.TsmiConnectionSettings_Click);
            // 
            // TsmiProgramSettings
            // 
            this.TsmiProgramSettings.Name = "TsmiProgramSettings";
            this.TsmiProgramSettings.Size = new System.Drawing.Size(214, 22);
            this.TsmiProgramSettings.Text = "Налаштування програми";
            this.TsmiProgramSettings.Click += new System.EventHandler(this.TsmiProgramSettings_Click);
            // 
            // TsmiAboutTheProgram
            // 
            this.TsmiAboutTheProgram.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ddToolStripMenuItem,
            this.TsmiInstructionUser});
            this.TsmiAboutTheProgram.Name = "TsmiAboutTheProgram";
            this.TsmiAboutTheProgram.Size = new System.Drawing.Size(61, 20);
            this.TsmiAboutTheProgram.Text = "Довідка";
            // 
            // ddToolStripMenuItem
            // 
            this.ddToolStripMenuItem.Name = "ddToolStripMenuItem";
            this.ddToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.ddToolStripMenuItem.Text = "Про програму";
            this.ddToolStripMenuItem.Click += new System.EventHandler(this.ddToolStripMenuItem_Click);
            // 
            // TsmiInstructionUser
            // 
            this.TsmiInstructionUser.Name = "TsmiInstructionUser";
            this.TsmiInstructionUser.Size = new System.Drawing.Size(202, 22);
            this.TsmiInstructionUser.Text = "Інструкція користувача";
            this.TsmiInstructionUser.Click += new System.EventHandler(this.TsmiInstructionUser_Click);
            // 
            // TcView
            // 
            this.TcView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Location = new System.Drawing.Point(3, 27);
            this.TcView.Name = "TcView";
            this.TcView.SelectedIndex = 0;
            this.TcView.Size = new System.Drawing.Size(382, 361);
            this.TcView.TabIndex = 4;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.GbCertificate);
            this.TpView1.Controls.Add(this.LblSelectCSP);
            this.TpView1.Controls.Add(this.CbSelectCSP);
            this.TpView1.Controls.Add(this.LblPIN);
            this.TpView1.Controls.Add(this.TxtPIN);
            this.TpView1.Controls.Add(this.LblTokenSelect);
            this.TpView1.Controls.Add(this.CbTokenSelect);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(374, 335);
            this.TpView1.TabIndex = 0;
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // GbCertificate
            // 
            this.GbCertificate.Controls.Add(this.btnShowCert);
            this.GbCertificate.Controls.Add(this.TxtCertificate);
            this.GbCertificate.Controls.Add(this.CbCertificate);
            this.GbCertificate.Location = new System.Drawing.Point(9, 70);
            this.GbCertificate.Name = "GbCertificate";
            this.GbCertificate.Size = new System.Drawing.Size(361, 85);
            this.GbCertificate.TabIndex = 11;
            this.GbCertificate.TabStop = false;
            this.GbCertificate.Text = "Сертифікат";
            // 
            // TxtCertificate
            // 
            this.TxtCertificate.Location = new System.Drawing.Point(3, 46);
            this.TxtCertificate.Multiline = true;
            this.TxtCertificate.Name = "TxtCertificate";
            this.TxtCertificate.ReadOnly = true;
            this.TxtCertificate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtCertificate.Size = new System.Drawing.Size(355, 35);
            this.TxtCertificate.TabIndex = 10;
            // 
            // CbCertificate
            // 
            this.CbCertificate.ContextMenuStrip = this.CmsView1;
            this.CbCertificate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbCertificate.FormattingEnabled = true;
            this.CbCertificate.Location = new System.Drawing.Point(3, 19);
            this.CbCertificate.Name = "CbCertificate";
            this.CbCertificate.Size = new System.Drawing.Size(331, 21);
            this.CbCertificate.TabIndex = 4;
            this.CbCertificate.SelectedIndexChanged += new System.EventHandler(this.CbCertificate_SelectedIndexChanged);
            // 
            // CmsView1
            // 
            this.CmsView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewCertificate});
            this.CmsView1.Name = "CmsView1";
            this.CmsView1.Size = new System.Drawing.Size(127, 26);
            this.CmsView1.Text = "Перегляд";
            // 
            // TsmiViewCertificate
            // 
            this.TsmiViewCertificate.Name = "TsmiViewCertificate";
            this.TsmiViewCertificate.Size = new System.Drawing.Size(126, 22);
            this.TsmiViewCertificate.Text = "Перегляд";
            this.TsmiViewCertificate.Click += new System.EventHandler(this.TsmiViewCertificate_Click);
            // 
            // LblSelectCSP
            // 
            this.LblSelectCSP.AutoSize = true;
            this.LblSelectCSP.Location = new System.Drawing.Point(6, 9);
            this.LblSelectCSP.Name = "LblSelectCSP";
            this.LblSelectCSP.Size = new System.Drawing.Size(28, 13);
            this.LblSelectCSP.TabIndex = 9;
            this.LblSelectCSP.Text = "CSP";
            // 
            // CbSelectCSP
            // 
            this.CbSelectCSP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbSelectCSP.FormattingEnabled = true;
            this.CbSelectCSP.Location = new System.Drawing.Point(50, 6);
            this.CbSelectCSP.Name = "CbSelectCSP";
            this.CbSelectCSP.Size = new System.Drawing.Size(320, 21);
            this.CbSelectCSP.TabIndex = 8;
            this.CbSelectCSP.SelectedIndexChanged += new System.EventHandler(this.CbSelectCSP_SelectedIndexChanged);
            // 
            // LblPIN
            // 
            this.LblPIN.AutoSize = true;
            this.LblPIN.Location = new System.Drawing.Point(6, 173);
            this.LblPIN.Name = "LblPIN";
            this.LblPIN.Size = new System.Drawing.Size(25, 13);
            this.LblPIN.TabIndex = 7;
            this.LblPIN.Text = "PIN";
            // 
            // TxtPIN
            // 
            this.TxtPIN.Location = new System.Drawing.Point(50, 170);
            this.TxtPIN.Name = "TxtPIN";
            this.TxtPIN.PasswordChar = '*';
            this.TxtPIN.Size = new System.Drawing.Size(320, 20);
            this.TxtPIN.TabIndex = 6;
            // 
            // LblTokenSelect
            // 
            this.LblTokenSelect.AutoSize = true;
            this.LblTokenSelect.Location = new System.Drawing.Point(6, 46);
            this.LblTokenSelect.Name = "LblTokenSelect";
            this.LblTokenSelect.Size = new System.Drawing.Size(38, 13);
            this.LblTokenSelect.TabIndex = 3;
            this.LblTokenSelect.Text = "Токен";
            // 
            // CbTokenSelect
            // 
            this.CbTokenSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbTokenSelect.FormattingEnabled = true;
            this.CbTokenSelect.Location = new System.Drawing.Point(50, 43);
            this.CbTokenSelect.Name = "CbTokenSelect";
            this.CbTokenSelect.Size = new System.Drawing.Size(320, 21);
            this.CbTokenSelect.TabIndex = 2;
            this.CbTokenSelect.SelectedIndexChanged += new System.EventHandler(this.CbTokenSelect_SelectedIndexChanged);
            // 
            // btnPing
            // 
            this.btnPing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPing.Location = new System.Drawing.Point(3, 1);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(125, 23);
            this.btnPing.TabIndex = 9;
            this.btnPing.Text = "Перевірити з'єднання";
            this.btnPing.UseVisualStyleBackColor = true;
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(307, 2);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.Location = new System.Drawing.Point(226, 2);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 8;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnShowCert
            // 
            this.btnShowCert.Location = new System.Drawing.Point(335, 18);
            this.btnShowCert.Name = "btnShowCert";
            this.btnShowCert.Size = new System.Drawing.Size(24, 23);
            this.btnShowCert.TabIndex = 11;
            this.btnShowCert.Text = "...";
            this.btnShowCert.UseVisualStyleBackColor = true;
            this.btnShowCert.Click += new System.EventHandler(this.btnShowCert_Click);
            // 
            // FrmSelectKeyCertif
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 276);
            this.Controls.Add(this.ScView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectKeyCertif";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Вибір сертифіката";
            this.Load += new System.EventHandler(this.FrmSelectKeyCertif_Load);
            this.Shown += new System.EventHandler(this.FrmSelectKeyCertif_Shown);
            this.ScView.Panel1.ResumeLayout(false);
            this.ScView.Panel1.PerformLayout();
            this.ScView.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
            this.ScView.ResumeLayout(false);
            this.MsMainMenu.ResumeLayout(false);
            this.MsMainMenu.PerformLayout();
            this.TcView.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            this.TpView1.PerformLayout();
            this.GbCertificate.ResumeLayout(false);
            this.GbCertificate.PerformLayout();
            this.CmsView1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BdsAccount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer ScView;
        private System.Windows.Forms.TabControl TcView;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Label LblTokenSelect;
        private System.Windows.Forms.ComboBox CbTokenSelect;
        private System.Windows.Forms.ComboBox CbCertificate;
        private System.Windows.Forms.Label LblPIN;
        private System.Windows.Forms.TextBox TxtPIN;
        private System.Windows.Forms.BindingSource BdsAccount;
        private System.Windows.Forms.Label LblSelectCSP;
        private System.Windows.Forms.ComboBox CbSelectCSP;
        private System.Windows.Forms.MenuStrip MsMainMenu;
        private System.Windows.Forms.ToolStripMenuItem TsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem TsmiConnectionSettings;
        private System.Windows.Forms.ToolStripMenuItem TsmiProgramSettings;
        private System.Windows.Forms.ToolStripMenuItem TsmiAboutTheProgram;
        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.ToolStripMenuItem ddToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TsmiInstructionUser;
        private System.Windows.Forms.ContextMenuStrip CmsView1;
        private System.Windows.Forms.ToolStripMenuItem TsmiViewCertificate;
        private System.Windows.Forms.GroupBox GbCertificate;
        private System.Windows.Forms.TextBox TxtCertificate;
        private System.Windows.Forms.Button btnShowCert;
    }
}
