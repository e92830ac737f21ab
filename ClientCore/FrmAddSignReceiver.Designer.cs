namespace ClientCore
{
    partial class FrmAddSignReceiver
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddSignReceiver));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ScView1 = new System.Windows.Forms.SplitContainer();
            this.ScView2 = new System.Windows.Forms.SplitContainer();
            this.GbReciever = new System.Windows.Forms.GroupBox();
            this.CbIsReadOrder = new System.Windows.Forms.CheckBox();
            this.CbIsDelivOrder = new System.Windows.Forms.CheckBox();
            this.TvReciever = new System.Windows.Forms.TreeView();
            this.IlStatusMesReciever = new System.Windows.Forms.ImageList(this.components);
            this.TsMesReciever = new System.Windows.Forms.ToolStrip();
            this.TsbAddMesReciever = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteMesReciever = new System.Windows.Forms.ToolStripButton();
            this.GbSign = new System.Windows.Forms.GroupBox();
            this.DgvSignLetters = new System.Windows.Forms.DataGridView();
            this.IdAutoInc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SERIALNUMBER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimestampLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StrOCSPStatusCertificate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BdsSignLetters = new System.Windows.Forms.BindingSource(this.components);
            this.TsSignLetters = new System.Windows.Forms.ToolStrip();
            this.TsbViewCert = new System.Windows.Forms.ToolStripButton();
            this.TsbAddSignLetters = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteSignLetters = new System.Windows.Forms.ToolStripButton();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.CmsSignLetters = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiViewCertificate = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).BeginInit();
            this.ScView1.Panel1.SuspendLayout();
            this.ScView1.Panel2.SuspendLayout();
            this.ScView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScView2)).BeginInit();
            this.ScView2.Panel1.SuspendLayout();
            this.ScView2.Panel2.SuspendLayout();
            this.ScView2.SuspendLayout();
            this.GbReciever.SuspendLayout();
            this.TsMesReciever.SuspendLayout();
            this.GbSign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSignLetters)).BeginInit();
            this.TsSignLetters.SuspendLayout();
            this.CmsSignLetters.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScView1
            // 
            this.ScView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView1.Location = new System.Drawing.Point(0, 0);
            this.ScView1.Name = "ScView1";
            this.ScView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ScView1.Panel1.Controls.Add(this.ScView2);
            this.ScView1.Panel2.Controls.Add(this.BtnOk);
            this.ScView1.Panel2.Controls.Add(this.BtnClose);
            this.ScView1.Size = new System.Drawing.Size(552, 363);
            this.ScView1.SplitterDistance = 333;
            this.ScView1.TabIndex = 0;
            // 
            // ScView2
            // 
            this.ScView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView2.Location = new System.Drawing.Point(0, 0);
            this.ScView2.Name = "ScView2";
            this.ScView2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ScView2.Panel1.Controls.Add(this.GbReciever);
            this.ScView2.Panel2.Controls.Add(this.GbSign);
            this.ScView2.Size = new System.Drawing.Size(552, 333);
            this.ScView2.SplitterDistance = 153;
            this.ScView2.TabIndex = 0;
            // 
            // GbReciever
            // 
            this.GbReciever.Controls.Add(this.CbIsReadOrder);
            this.GbReciever.Controls.Add(this.CbIsDelivOrder);
            this.GbReciever.Controls.Add(this.TvReciever);
            this.GbReciever.Controls.Add(this.TsMesReciever);
            this.GbReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbReciever.Location = new System.Drawing.Point(0, 0);
            this.GbReciever.Name = "GbReciever";
            this.GbReciever.Size = new System.Drawing.Size(552, 153);
            this.GbReciever.TabIndex = 0;
            this.GbReciever.TabStop = false;
            this.GbReciever.Text = "Одержувачі";
            // 
            // CbIsReadOrder
            // 
            this.CbIsReadOrder.AutoSize = true;
            this.CbIsReadOrder.Location = new System.Drawing.Point(353, 0);
            this.CbIsReadOrder.Name = "CbIsReadOrder";
            this.CbIsReadOrder.Size = new System.Drawing.Size(193, 17);
            this.CbIsReadOrder.TabIndex = 79;
            this.CbIsReadOrder.Text = "Підтвердження про перегляд ЕД";
            this.CbIsReadOrder.UseVisualStyleBackColor = true;
            // 
            // CbIsDelivOrder
            // 
            this.CbIsDelivOrder.AutoSize = true;
            this.CbIsDelivOrder.Location = new System.Drawing.Point(155, 0);
            this.CbIsDelivOrder.Name = "CbIsDelivOrder";
            this.CbIsDelivOrder.Size = new System.Drawing.Size(192, 17);
            this.CbIsDelivOrder.TabIndex = 78;
            this.CbIsDelivOrder.Text = "Підтвердження про доставку ЕД";
            this.CbIsDelivOrder.UseVisualStyleBackColor = true;
            // 
            // TvReciever
            // 
            this.TvReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TvReciever.ImageIndex = 0;
            this.TvReciever.ImageList = this.IlStatusMesReciever;
            this.TvReciever.Location = new System.Drawing.Point(3, 41);
            this.TvReciever.Name = "TvReciever";
            this.TvReciever.SelectedImageIndex = 0;
            this.TvReciever.ShowNodeToolTips = true;
            this.TvReciever.Size = new System.Drawing.Size(546, 109);
            this.TvReciever.TabIndex = 51;
            // 
            // IlStatusMesReciever
            // 
            this.IlStatusMesReciever.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IlStatusMesReciever.ImageStream")));
            this.IlStatusMesReciever.TransparentColor = System.Drawing.Color.Transparent;
            this.IlStatusMesReciever.Images.SetKeyName(0, "CircleEmpty.gif");
            this.IlStatusMesReciever.Images.SetKeyName(1, "CircleGreenHalf.gif");
            this.IlStatusMesReciever.Images.SetKeyName(2, "CircleGreen.gif");
            this.IlStatusMesReciever.Images.SetKeyName(3, "error16.png");
            this.IlStatusMesReciever.Images.SetKeyName(4, "GetNewMail16.png");
            this.IlStatusMesReciever.Images.SetKeyName(5, "SendMail16.png");
            this.IlStatusMesReciever.Images.SetKeyName(6, "cancel.png");
            this.IlStatusMesReciever.Images.SetKeyName(7, "SaveMailsToFile16.png");
            this.IlStatusMesReciever.Images.SetKeyName(8, "SendMailServer.ico");
            // 
            // TsMesReciever
            // 
            this.TsMesReciever.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbAddMesReciever,
            this.TsbDeleteMesReciever});
            this.TsMesReciever.Location = new System.Drawing.Point(3, 16);
            this.TsMesReciever.Name = "TsMesReciever";
            this.TsMesReciever.Size = new System.Drawing.Size(546, 25);
            this.TsMesReciever.TabIndex = 3;
            this.TsMesReciever.Text = "toolStrip1";
            // 
            // TsbAddMesReciever
            // 
            this.TsbAddMesReciever.Image = global::ClientCore.Properties.Resources.plus;
            this.TsbAddMesReciever.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbAddMesReciever.Name = "TsbAddMesReciever";
            this.TsbAddMesReciever.Size = new System.Drawing.Size(66, 22);
            this.TsbAddMesReciever.Text = "Додати";
            this.TsbAddMesReciever.Click += new System.EventHandler(this.TsbAddMesReciever_Click);
            // 
            // TsbDeleteMesReciever
            // 
            this.TsbDeleteMesReciever.Image = global::ClientCore.Properties.Resources.delete16;
            this.TsbDeleteMesReciever.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbDeleteMesReciever.Name = "TsbDeleteMesReciever";
            this.TsbDeleteMesReciever.Size = new System.Drawing.Size(79, 22);
            this.TsbDeleteMesReciever.Text = "Видалити";
            this.TsbDeleteMesReciever.Click += new System.EventHandler(this.TsbDeleteMesReciever_Click);
            // 
            // GbSign
            // 
            this.GbSign.Controls.Add(this.DgvSignLetters);
            this.GbSign.Controls.Add(this.TsSignLetters);
            this.GbSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbSign.Location = new System.Drawing.Point(0, 0);
            this.GbSign.Name = "GbSign";
            this.GbSign.Size = new System.Drawing.Size(552, 176);
            this.GbSign.TabIndex = 0;
            this.GbSign.TabStop = false;
            this.GbSign.Text = "ЕЦП";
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
            this.DgvSignLetters.ContextMenuStrip = this.CmsSignLetters;
            this.DgvSignLetters.DataSource = this.BdsSignLetters;
            this.DgvSignLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvSignLetters.Location = new System.Drawing.Point(3, 41);
            this.DgvSignLetters.Name = "DgvSignLetters";
            this.DgvSignLetters.ReadOnly = true;
            this.DgvSignLetters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvSignLetters.Size = new System.Drawing.Size(546, 132);
            this.DgvSignLetters.TabIndex = 2;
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
            this.Timestamp.HeaderText = "Позначка часу за Гринвічем";
            this.Timestamp.Name = "Timestamp";
            this.Timestamp.ReadOnly = true;
            this.Timestamp.Visible = false;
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
            this.StrOCSPStatusCertificate.Visible = false;
            // 
            // TsSignLetters
            // 
            this.TsSignLetters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbViewCert,
            this.TsbAddSignLetters,
            this.TsbDeleteSignLetters});
            this.TsSignLetters.Location = new System.Drawing.Point(3, 16);
            this.TsSignLetters.Name = "TsSignLetters";
            this.TsSignLetters.Size = new System.Drawing.Size(546, 25);
            this.TsSignLetters.TabIndex = 1;
            this.TsSignLetters.Text = "toolStrip1";
            // 
            // TsbViewCert
            // 
            this.TsbViewCert.Image = global::ClientCore.Properties.Resources.doc24;
            this.TsbViewCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbViewCert.Name = "TsbViewCert";
            this.TsbViewCert.Size = new System.Drawing.Size(106, 22);
            this.TsbViewCert.Text = "Перегляд ЕЦП";
            this.TsbViewCert.Visible = false;
            // 
            // TsbAddSignLetters
            // 
            this.TsbAddSignLetters.Image = global::ClientCore.Properties.Resources.add;
            this.TsbAddSignLetters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbAddSignLetters.Name = "TsbAddSignLetters";
            this.TsbAddSignLetters.Size = new System.Drawing.Size(66, 22);
            this.TsbAddSignLetters.Text = "Додати";
            this.TsbAddSignLetters.Click += new System.EventHandler(this.TsbAddSignLetters_Click);
            // 
            // TsbDeleteSignLetters
            // 
            this.TsbDeleteSignLetters.Image = global::ClientCore.Properties.Resources.delete16;
            this.TsbDeleteSignLetters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbDeleteSignLetters.Name = "TsbDeleteSignLetters";
            this.TsbDeleteSignLetters.Size = new System.Drawing.Size(79, 22);
            this.TsbDeleteSignLetters.Text = "Видалити";
            this.TsbDeleteSignLetters.Click += new System.EventHandler(this.TsbDeleteSignLetters_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.Location = new System.Drawing.Point(393, 0);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(474, 0);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 0;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // CmsSignLetters
            // 
            this.CmsSignLetters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewCertificate});
            this.CmsSignLetters.Name = "CmsView1";
            this.CmsSignLetters.Size = new System.Drawing.Size(153, 48);
            this.CmsSignLetters.Text = "Перегляд";
            // 
            // TsmiViewCertificate
            // 
            this.TsmiViewCertificate.Name = "TsmiViewCertificate";
            this.TsmiViewCertificate.Size = new System.Drawing.Size(152, 22);
            this.TsmiViewCertificate.Text = "Перегляд";
            this.TsmiViewCertificate.Click += new System.EventHandler(this.TsmiViewCertificate_Click);
            // 
            // FrmAddSignReceiver
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 363);
            this.Controls.Add(this.ScView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmAddSignReceiver";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Дані ЕД";
            this.ScView1.Panel1.ResumeLayout(false);
            this.ScView1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).EndInit();
            this.ScView1.ResumeLayout(false);
            this.ScView2.Panel1.ResumeLayout(false);
            this.ScView2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView2)).EndInit();
            this.ScView2.ResumeLayout(false);
            this.GbReciever.ResumeLayout(false);
            this.GbReciever.PerformLayout();
            this.TsMesReciever.ResumeLayout(false);
            this.TsMesReciever.PerformLayout();
            this.GbSign.ResumeLayout(false);
            this.GbSign.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSignLetters)).EndInit();
            this.TsSignLetters.ResumeLayout(false);
            this.TsSignLetters.PerformLayout();
            this.CmsSignLetters.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer ScView1;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.SplitContainer ScView2;
        private System.Windows.Forms.GroupBox GbReciever;
        private System.Windows.Forms.ToolStrip TsMesReciever;
        private System.Windows.Forms.ToolStripButton TsbAddMesReciever;
        private System.Windows.Forms.ToolStripButton TsbDeleteMesReciever;
        private System.Windows.Forms.TreeView TvReciever;
        private System.Windows.Forms.GroupBox GbSign;
        private System.Windows.Forms.ToolStrip TsSignLetters;
        private System.Windows.Forms.ToolStripButton TsbViewCert;
        private System.Windows.Forms.ToolStripButton TsbAddSignLetters;
        private System.Windows.Forms.ToolStripButton TsbDeleteSignLetters;
        private System.Windows.Forms.DataGridView DgvSignLetters;
        private System.Windows.Forms.BindingSource BdsSignLetters;
        private System.Windows.Forms.ImageList IlStatusMesReciever;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdAutoInc;
        private System.Windows.Forms.DataGridViewTextBoxColumn CN;
        private System.Windows.Forms.DataGridViewTextBoxColumn SERIALNUMBER;
        private System.Windows.Forms.DataGridViewTextBoxColumn Timestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimestampLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn StrOCSPStatusCertificate;
        public System.Windows.Forms.CheckBox CbIsReadOrder;
        public System.Windows.Forms.CheckBox CbIsDelivOrder;
        private System.Windows.Forms.ContextMenuStrip CmsSignLetters;
        private System.Windows.Forms.ToolStripMenuItem TsmiViewCertificate;
    }
}
