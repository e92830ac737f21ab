namespace GarlaTo
{
    partial class FrmViewSign
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl TcView;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.SplitContainer ScViewDataCertificate;
        private System.Windows.Forms.DataGridView DgvSignLetters;
        private System.Windows.Forms.GroupBox GbBetweenCert;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TxtNotAfter;
        private System.Windows.Forms.TextBox TxtNotBefore;
        private System.Windows.Forms.Label LblSubject;
        private System.Windows.Forms.TextBox TxtSubject;
        private System.Windows.Forms.Label LblSerialNumber;
        private System.Windows.Forms.TextBox TxtSerialNumber;
        private System.Windows.Forms.Label LblIssuer;
        private System.Windows.Forms.TextBox TxtIssuer;
        private System.Windows.Forms.ToolStrip TsSignLetters;
        private System.Windows.Forms.ToolStripButton TsbClose;
        private System.Windows.Forms.BindingSource BdsSign;
        private System.Windows.Forms.Label LblCertBase64;
        private System.Windows.Forms.TextBox TxtCertBase64;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdAutoInc;
        private System.Windows.Forms.DataGridViewTextBoxColumn CN;
        private System.Windows.Forms.DataGridViewTextBoxColumn SERIALNUMBER;
        private System.Windows.Forms.DataGridViewTextBoxColumn Timestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimestampLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn StrOCSPStatusCertificate;
        private System.Windows.Forms.ContextMenuStrip CmsView1;
        private System.Windows.Forms.ToolStripMenuItem TsmiViewCertificate;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmViewSign));
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.ScViewDataCertificate = new System.Windows.Forms.SplitContainer();
            this.DgvSignLetters = new System.Windows.Forms.DataGridView();
            this.IdAutoInc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SERIALNUMBER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimestampLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StrOCSPStatusCertificate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BdsSign = new System.Windows.Forms.BindingSource(this.components);
            this.LblCertBase64 = new System.Windows.Forms.Label();
            this.TxtCertBase64 = new System.Windows.Forms.TextBox();
            this.GbBetweenCert = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.TxtNotAfter = new System.Windows.Forms.TextBox();
            this.TxtNotBefore = new System.Windows.Forms.TextBox();
            this.LblSubject = new System.Windows.Forms.Label();
            this.TxtSubject = new System.Windows.Forms.TextBox();
            this.LblSerialNumber = new System.Windows.Forms.Label();
            this.TxtSerialNumber = new System.Windows.Forms.TextBox();
            this.LblIssuer = new System.Windows.Forms.Label();
            this.TxtIssuer = new System.Windows.Forms.TextBox();
            this.TsSignLetters = new System.Windows.Forms.ToolStrip();
            this.TsbClose = new System.Windows.Forms.ToolStripButton();
            this.CmsView1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiViewCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScViewDataCertificate)).BeginInit();
            this.ScViewDataCertificate.Panel1.SuspendLayout();
            this.ScViewDataCertificate.Panel2.SuspendLayout();
            this.ScViewDataCertificate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSign)).BeginInit();
            this.GbBetweenCert.SuspendLayout();
            this.TsSignLetters.SuspendLayout();
            this.CmsView1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TcView
            // 
            this.TcView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Location = new System.Drawing.Point(0, 28);
            this.TcView.Name = "TcView";
            this.TcView.SelectedIndex = 0;
            this.TcView.Size = new System.Drawing.Size(780, 430);
            this.TcView.TabIndex = 1;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.ScViewDataCertificate);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(772, 404);
            this.TpView1.TabIndex = 0;
            this.TpView1.Text = "Дані ЕЦП";
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // ScViewDataCertificate
            // 
            this.ScViewDataCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScViewDataCertificate.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScViewDataCertificate.Location = new System.Drawing.Point(3, 3);
            this.ScViewDataCertificate.Name = "ScViewDataCertificate";
            this.ScViewDataCertificate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScViewDataCertificate.Panel1
            // 
            this.ScViewDataCertificate.Panel1.Controls.Add(this.DgvSignLetters);
            // 
            // ScViewDataCertificate.Panel2
            // 
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblCertBase64);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtCertBase64);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.GbBetweenCert);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblSubject);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtSubject);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblSerialNumber);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtSerialNumber);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblIssuer);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtIssuer);
            this.ScViewDataCertificate.Size = new System.Drawing.Size(766, 398);
            this.ScViewDataCertificate.SplitterDistance = 193;
            this.ScViewDataCertificate.TabIndex = 3;
            // 
            // DgvSignLetters
            // 
            this.DgvSignLetters.AllowUserToAddRows = false;
            this.DgvSignLetters.AllowUserToDeleteRows = false;
            this.DgvSignLetters.AutoGenerateColumns = false;
            this.DgvSignLetters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvSignLetters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdAutoInc,
            this.CN,
            this.SERIALNUMBER,
            this.Timestamp,
            this.TimestampLocal,
            this.StrOCSPStatusCertificate});
            this.DgvSignLetters.ContextMenuStrip = this.CmsView1;
            this.DgvSignLetters.DataSource = this.BdsSign;
            this.DgvSignLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvSignLetters.Location = new System.Drawing.Point(0, 0);
            this.DgvSignLetters.Name = "DgvSignLetters";
            this.DgvSignLetters.ReadOnly = true;
            this.DgvSignLetters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvSignLetters.Size = new System.Drawing.Size(766, 193);
            this.DgvSignLetters.TabIndex = 1;
            this.DgvSignLetters.SelectionChanged += new System.EventHandler(this.DgvSignLetters_SelectionChanged);
            // 
            // IdAutoInc
            // 
            this.IdAutoInc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.IdAutoInc.DataPropertyName = "IdAutoInc";
            this.IdAutoInc.HeaderText = "№";
            this.IdAutoInc.Name = "IdAutoInc";
            this.IdAutoInc.ReadOnly = true;
            this.IdAutoInc.Width = 43;
            // 
            // CN
            // 
            this.CN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.CN.HeaderText = "CN";
            this.CN.Name = "CN";
            this.CN.ReadOnly = true;
            this.CN.Width = 47;
            // 
            // SERIALNUMBER
            // 
            this.SERIALNUMBER.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.SERIALNUMBER.HeaderText = "SERIALNUMBER";
            this.SERIALNUMBER.Name = "SERIALNUMBER";
            this.SERIALNUMBER.ReadOnly = true;
            this.SERIALNUMBER.Width = 117;
            // 
            // Timestamp
            // 
            this.Timestamp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.Timestamp.DefaultCellStyle = dataGridViewCellStyle1;
            this.Timestamp.HeaderText = "Позначка часу";
            this.Timestamp.Name = "Timestamp";
            this.Timestamp.ReadOnly = true;
            this.Timestamp.Width = 97;
            // 
            // TimestampLocal
            // 
            this.TimestampLocal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Format = "G";
            dataGridViewCellStyle2.NullValue = null;
            this.TimestampLocal.DefaultCellStyle = dataGridViewCellStyle2;
            this.TimestampLocal.HeaderText = "Позначка часу за місцевим часовим поясом";
            this.TimestampLocal.Name = "TimestampLocal";
            this.TimestampLocal.ReadOnly = true;
            this.TimestampLocal.Visible = false;
            // 
            // StrOCSPStatusCertificate
            // 
            this.StrOCSPStatusCertificate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.StrOCSPStatusCertificate.HeaderText = "Статус сертифіката";
            this.StrOCSPStatusCertificate.Name = "StrOCSPStatusCertificate";
            this.StrOCSPStatusCertificate.ReadOnly = true;
            this.StrOCSPStatusCertificate.Width = 120;
            // 
            // LblCertBase64
            // 
            this.LblCertBase64.AutoSize = true;
            this.LblCertBase64.Location = new System.Drawing.Point(3, 121);
            this.LblCertBase64.Name = "LblCertBase64";
            this.LblCertBase64.Size = new System.Drawing.Size(196, 13);
            this.LblCertBase64.TabIndex = 21;
            this.LblCertBase64.Text = "Сертифікат ЕЦП у кодуванні BASE-64";
            // 
            // TxtCertBase64
            // 
            this.TxtCertBase64.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtCertBase64.Location = new System.Drawing.Point(5, 137);
            this.TxtCertBase64.Multiline = true;
            this.TxtCertBase64.Name = "TxtCertBase64";
            this.TxtCertBase64.ReadOnly = true;
            this.TxtCertBase64.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtCertBase64.Size = new System.Drawing.Size(755, 59);
            this.TxtCertBase64.TabIndex = 20;
            // 
            // GbBetweenCert
            // 
            this.GbBetweenCert.Controls.Add(this.label9);
            this.GbBetweenCert.Controls.Add(this.label8);
            this.GbBetweenCert.Controls.Add(this.TxtNotAfter);
            this.GbBetweenCert.Controls.Add(this.TxtNotBefore);
            this.GbBetweenCert.Location = new System.Drawing.Point(5, 10);
            this.GbBetweenCert.Name = "GbBetweenCert";
            this.GbBetweenCert.Size = new System.Drawing.Size(139, 67);
            this.GbBetweenCert.TabIndex = 13;
            this.GbBetweenCert.TabStop = false;
            this.GbBetweenCert.Text = "Термін дії сертифіката";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(19, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "по";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "з";
            // 
            // TxtNotAfter
            // 
            this.TxtNotAfter.Location = new System.Drawing.Point(25, 42);
            this.TxtNotAfter.Name = "TxtNotAfter";
            this.TxtNotAfter.ReadOnly = true;
            this.TxtNotAfter.Size = new System.Drawing.Size(108, 20);
            this.TxtNotAfter.TabIndex = 1;
            // 
            // TxtNotBefore
            // 
            this.TxtNotBefore.Location = new System.Drawing.Point(25, 16);
            this.TxtNotBefore.Name = "TxtNotBefore";
            this.TxtNotBefore.ReadOnly = true;
            this.TxtNotBefore.Size = new System.Drawing.Size(108, 20);
            this.TxtNotBefore.TabIndex = 0;
            // 
            // LblSubject
            // 
            this.LblSubject.AutoSize = true;
            this.LblSubject.Location = new System.Drawing.Point(464, 10);
            this.LblSubject.Name = "LblSubject";
            this.LblSubject.Size = new System.Drawing.Size(147, 13);
            this.LblSubject.TabIndex = 9;
            this.LblSubject.Text = "Ім\'я суб\'єкта із сертифіката";
            // 
            // TxtSubject
            // 
            this.TxtSubject.Location = new System.Drawing.Point(464, 26);
            this.TxtSubject.Multiline = true;
            this.TxtSubject.Name = "TxtSubject";
            this.TxtSubject.ReadOnly = true;
            this.TxtSubject.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtSubject.Size = new System.Drawing.Size(296, 92);
            this.TxtSubject.TabIndex = 8;
            // 
            // LblSerialNumber
            // 
            this.LblSerialNumber.AutoSize = true;
            this.LblSerialNumber.Location = new System.Drawing.Point(3, 82);
            this.LblSerialNumber.Name = "LblSerialNumber";
            this.LblSerialNumber.Size = new System.Drawing.Size(131, 13);
            this.LblSerialNumber.TabIndex = 7;
            this.LblSerialNumber.Text = "Серійний № сертифіката";
            // 
            // TxtSerialNumber
            // 
            this.TxtSerialNumber.Location = new System.Drawing.Point(5, 98);
            this.TxtSerialNumber.Name = "TxtSerialNumber";
            this.TxtSerialNumber.ReadOnly = true;
            this.TxtSerialNumber.Size = new System.Drawing.Size(139, 20);
            this.TxtSerialNumber.TabIndex = 6;
            // 
            // LblIssuer
            // 
            this.LblIssuer.AutoSize = true;
            this.LblIssuer.Location = new System.Drawing.Point(147, 10);
            this.LblIssuer.Name = "LblIssuer";
            this.LblIssuer.Size = new System.Drawing.Size(128, 13);
            this.LblIssuer.TabIndex = 5;
            this.LblIssuer.Text = "Ім\'я центру сертифікації";
            // 
            // TxtIssuer
            // 
            this.TxtIssuer.Location = new System.Drawing.Point(150, 26);
            this.TxtIssuer.Multiline = true;
            this.TxtIssuer.Name = "TxtIssuer";
            this.TxtIssuer.ReadOnly = true;
            this.TxtIssuer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtIssuer.Size = new System.Drawing.Size(308, 92);
            this.TxtIssuer.TabIndex = 4;
            // 
            // TsSignLetters
            // 
            this.TsSignLetters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbClose});
            this.TsSignLetters.Location = new System.Drawing.Point(0, 0);
            this.TsSignLetters.Name = "TsSignLetters";
            this.TsSignLetters.Size = new System.Drawing.Size(780, 25);
            this.TsSignLetters.TabIndex = 2;
            this.TsSignLetters.Text = "toolStrip1";
            // 
            // TsbClose
            // 
            this.TsbClose.Image = global::GarlaTo.Properties.Resources.Red_Square_Button;
            this.TsbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbClose.Name = "TsbClose";
            this.TsbClose.Size = new System.Drawing.Size(55, 22);
            this.TsbClose.Text = "Вихід";
            this.TsbClose.Click += new System.EventHandler(this.TsbClose_Click);
            // 
            // CmsView1
            // 
            this.CmsView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewCertificate});
            this.CmsView1.Name = "CmsView1";
            this.CmsView1.Size = new System.Drawing.Size(153, 48);
            this.CmsView1.Text = "Перегляд";
            // 
            // TsmiViewCertificate
            // 
            this.TsmiViewCertificate.Name = "TsmiViewCertificate";
            this.TsmiViewCertificate.Size = new System.Drawing.Size(152, 22);
            this.TsmiViewCertificate.Text = "Перегляд";
            this.TsmiViewCertificate.Click += new System.EventHandler(this.TsmiViewCertificate_Click);
            // 
            // FrmViewSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 458);
            this.Controls.Add(this.TsSignLetters);
            this.Controls.Add(this.TcView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmViewSign";
            this.ShowInTaskbar = false;
            this.Text = "Перегляд ЕЦП";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.FrmViewSign_Shown);
            this.TcView.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            this.ScViewDataCertificate.Panel1.ResumeLayout(false);
            this.ScViewDataCertificate.Panel2.ResumeLayout(false);
            this.ScViewDataCertificate.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScViewDataCertificate)).EndInit();
            this.ScViewDataCertificate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSign)).EndInit();
            this.GbBetweenCert.ResumeLayout(false);
            this.GbBetweenCert.PerformLayout();
            this.TsSignLetters.ResumeLayout(false);
            this.TsSignLetters.PerformLayout();
            this.CmsView1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
