namespace ClientCore
{
    partial class FrmLocalSetting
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
            this.ScMain = new System.Windows.Forms.SplitContainer();
            this.TcMain = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.ScView1 = new System.Windows.Forms.SplitContainer();
            this.TsView1 = new System.Windows.Forms.ToolStrip();
            this.TsbView1Refresh = new System.Windows.Forms.ToolStripButton();
            this.TsbView1Add = new System.Windows.Forms.ToolStripButton();
            this.TsbView1Update = new System.Windows.Forms.ToolStripButton();
            this.TsbView1Delete = new System.Windows.Forms.ToolStripButton();
            this.DgvView1 = new System.Windows.Forms.DataGridView();
            this.deviceNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sERIALNUMBERDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oUDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cNDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x509Certificate2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BdsView1 = new System.Windows.Forms.BindingSource();
            this.dsLocalSetting1 = new DataClasses.DSLocalSetting();
            this.TpView2 = new System.Windows.Forms.TabPage();
            this.ScGuidProfile = new System.Windows.Forms.SplitContainer();
            this.TxtGuidProfile = new System.Windows.Forms.TextBox();
            this.BtnGuidProfile = new System.Windows.Forms.Button();
            this.LblGuidProfile = new System.Windows.Forms.Label();
            this.BtnExit = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).BeginInit();
            this.ScMain.Panel1.SuspendLayout();
            this.ScMain.Panel2.SuspendLayout();
            this.ScMain.SuspendLayout();
            this.TcMain.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).BeginInit();
            this.ScView1.Panel1.SuspendLayout();
            this.ScView1.Panel2.SuspendLayout();
            this.ScView1.SuspendLayout();
            this.TsView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLocalSetting1)).BeginInit();
            this.TpView2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScGuidProfile)).BeginInit();
            this.ScGuidProfile.Panel1.SuspendLayout();
            this.ScGuidProfile.Panel2.SuspendLayout();
            this.ScGuidProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScMain
            // 
            this.ScMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScMain.Location = new System.Drawing.Point(0, 0);
            this.ScMain.Name = "ScMain";
            this.ScMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScMain.Panel1
            // 
            this.ScMain.Panel1.Controls.Add(this.TcMain);
            // 
            // ScMain.Panel2
            // 
            this.ScMain.Panel2.Controls.Add(this.BtnExit);
            this.ScMain.Panel2.Controls.Add(this.BtnSave);
            this.ScMain.Size = new System.Drawing.Size(593, 237);
            this.ScMain.SplitterDistance = 204;
            this.ScMain.TabIndex = 0;
            // 
            // TcMain
            // 
            this.TcMain.Controls.Add(this.TpView1);
            this.TcMain.Controls.Add(this.TpView2);
            this.TcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcMain.Location = new System.Drawing.Point(0, 0);
            this.TcMain.Name = "TcMain";
            this.TcMain.SelectedIndex = 0;
            this.TcMain.Size = new System.Drawing.Size(593, 204);
            this.TcMain.TabIndex = 0;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.ScView1);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(585, 178);
            this.TpView1.TabIndex = 0;
            this.TpView1.Text = "Список токенів з блокуванням прийому ЕД";
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // ScView1
            // 
            this.ScView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ScView1.Location = new System.Drawing.Point(3, 3);
            this.ScView1.Name = "ScView1";
            this.ScView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScView1.Panel1
            // 
            this.ScView1.Panel1.Controls.Add(this.TsView1);
            // 
            // ScView1.Panel2
            // 
            this.ScView1.Panel2.Controls.Add(this.DgvView1);
            this.ScView1.Size = new System.Drawing.Size(579, 172);
            this.ScView1.SplitterDistance = 25;
            this.ScView1.TabIndex = 0;
            // 
            // TsView1
            // 
            this.TsView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbView1Refresh,
            this.TsbView1Add,
            this.TsbView1Update,
            this.TsbView1Delete});
            this.TsView1.Location = new System.Drawing.Point(0, 0);
            this.TsView1.Name = "TsView1";
            this.TsView1.Size = new System.Drawing.Size(579, 25);
            this.TsView1.TabIndex = 6;
            this.TsView1.Text = "toolStrip1";
            // 
            // TsbView1Refresh
            // 
            this.TsbView1Refresh.Image = global::ClientCore.Properties.Resources.refresh;
            this.TsbView1Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbView1Refresh.Name = "TsbView1Refresh";
            this.TsbView1Refresh.Size = new System.Drawing.Size(75, 22);
            this.TsbView1Refresh.Text = "Оновити";
            this.TsbView1Refresh.Visible = false;
            // 
            // TsbView1Add
            // 
            this.TsbView1Add.Image = global::ClientCore.Properties.Resources.add;
            this.TsbView1Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbView1Add.Name = "TsbView1Add";
            this.TsbView1Add.Size = new System.Drawing.Size(66, 22);
            this.TsbView1Add.Text = "Додати";
            this.TsbView1Add.Click += new System.EventHandler(this.TsbView1Add_Click);
            // 
            // TsbView1Update
            // 
            this.TsbView1Update.Image = global::ClientCore.Properties.Resources.edit;
            this.TsbView1Update.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbView1Update.Name = "TsbView1Update";
            this.TsbView1Update.Size = new System.Drawing.Size(79, 22);
            this.TsbView1Update.Text = "Перегляд";
            this.TsbView1Update.Visible = false;
            // 
            // TsbView1Delete
            // 
            this.TsbView1Delete.Image = global::ClientCore.Properties.Resources.delete16;
            this.TsbView1Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbView1Delete.Name = "TsbView1Delete";
            this.TsbView1Delete.Size = new System.Drawing.Size(79, 22);
            this.TsbView1Delete.Text = "Видалити";
            this.TsbView1Delete.Click += new System.EventHandler(this.TsbView1Delete_Click);
            // 
            // DgvView1
            // 
            this.DgvView1.AllowUserToAddRows = false;
            this.DgvView1.AllowUserToDeleteRows = false;
            this.DgvView1.AutoGenerateColumns = false;
            this.DgvView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.deviceNameDataGridViewTextBoxColumn,
            this.sERIALNUMBERDataGridViewTextBoxColumn,
            this.oUDataGridViewTextBoxColumn,
            this.cNDataGridViewTextBoxColumn,
            this.oDataGridViewTextBoxColumn,
            this.x509Certificate2DataGridViewTextBoxColumn});
            this.DgvView1.DataSource = this.BdsView1;
            this.DgvView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvView1.Location = new System.Drawing.Point(0, 0);
            this.DgvView1.Name = "DgvView1";
            this.DgvView1.ReadOnly = true;
            this.DgvView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvView1.Size = new System.Drawing.Size(579, 143);
            this.DgvView1.TabIndex = 0;
            // 
            // deviceNameDataGridViewTextBoxColumn
            // 
            this.deviceNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.deviceNameDataGridViewTextBoxColumn.DataPropertyName = "DeviceName";
            this.deviceNameDataGridViewTextBoxColumn.HeaderText = "Назва токену";
            this.deviceNameDataGridViewTextBoxColumn.Name = "deviceNameDataGridViewTextBoxColumn";
            this.deviceNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sERIALNUMBERDataGridViewTextBoxColumn
            // 
            this.sERIALNUMBERDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.sERIALNUMBERDataGridViewTextBoxColumn.DataPropertyName = "SERIALNUMBER";
            this.sERIALNUMBERDataGridViewTextBoxColumn.HeaderText = "SERIALNUMBER";
            this.sERIALNUMBERDataGridViewTextBoxColumn.Name = "sERIALNUMBERDataGridViewTextBoxColumn";
            this.sERIALNUMBERDataGridViewTextBoxColumn.ReadOnly = true;
            this.sERIALNUMBERDataGridViewTextBoxColumn.Visible = false;
            // 
            // oUDataGridViewTextBoxColumn
            // 
            this.oUDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.oUDataGridViewTextBoxColumn.DataPropertyName = "OU";
            this.oUDataGridViewTextBoxColumn.HeaderText = "OU";
            this.oUDataGridViewTextBoxColumn.Name = "oUDataGridViewTextBoxColumn";
            this.oUDataGridViewTextBoxColumn.ReadOnly = true;
            this.oUDataGridViewTextBoxColumn.Visible = false;
            // 
            // cNDataGridViewTextBoxColumn
            // 
            this.cNDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cNDataGridViewTextBoxColumn.DataPropertyName = "CN";
            this.cNDataGridViewTextBoxColumn.HeaderText = "CN";
            this.cNDataGridViewTextBoxColumn.Name = "cNDataGridViewTextBoxColumn";
            this.cNDataGridViewTextBoxColumn.ReadOnly = true;
            this.cNDataGridViewTextBoxColumn.Visible = false;
            // 
            // oDataGridViewTextBoxColumn
            // 
            this.oDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.oDataGridViewTextBoxColumn.DataPropertyName = "O";
            this.oDataGridViewTextBoxColumn.HeaderText = "O";
            this.oDataGridViewTextBoxColumn.Name = "oDataGridViewTextBoxColumn";
            this.oDataGridViewTextBoxColumn.ReadOnly = true;
            this.oDataGridViewTextBoxColumn.Visible = false;
            // 
            // x509Certificate2DataGridViewTextBoxColumn
            // 
            this.x509Certificate2DataGridViewTextBoxColumn.DataPropertyName = "X509Certificate2";
            this.x509Certificate2DataGridViewTextBoxColumn.HeaderText = "X509Certificate2";
            this.x509Certificate2DataGridViewTextBoxColumn.Name = "x509Certificate2DataGridViewTextBoxColumn";
            this.x509Certificate2DataGridViewTextBoxColumn.ReadOnly = true;
            this.x509Certificate2DataGridViewTextBoxColumn.Visible = false;
            // 
            // BdsView1
            // 
            this.BdsView1.DataMember = "ListTokenNotReceive";
            this.BdsView1.DataSource = this.dsLocalSetting1;
            // 
            // dsLocalSetting1
            // 
            this.dsLocalSetting1.DataSetName = "DSLocalSetting";
            this.dsLocalSetting1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // TpView2
            // 
            this.TpView2.Controls.Add(this.ScGuidProfile);
            this.TpView2.Controls.Add(this.LblGuidProfile);
            this.TpView2.Location = new System.Drawing.Point(4, 22);
            this.TpView2.Name = "TpView2";
            this.TpView2.Padding = new System.Windows.Forms.Padding(3);
            this.TpView2.Size = new System.Drawing.Size(585, 178);
            this.TpView2.TabIndex = 1;
            this.TpView2.Text = "GUID профілю";
            this.TpView2.UseVisualStyleBackColor = true;
            // 
            // ScGuidProfile
            // 
            this.ScGuidProfile.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScGuidProfile.Location = new System.Drawing.Point(6, 21);
            this.ScGuidProfile.Name = "ScGuidProfile";
            // 
            // ScGuidProfile.Panel1
            // 
            this.ScGuidProfile.Panel1.Controls.Add(this.TxtGuidProfile);
            // 
            // ScGuidProfile.Panel2
            // 
            this.ScGuidProfile.Panel2.Controls.Add(this.BtnGuidProfile);
            this.ScGuidProfile.Size = new System.Drawing.Size(347, 23);
            this.ScGuidProfile.SplitterDistance = 269;
            this.ScGuidProfile.TabIndex = 3;
            // 
            // TxtGuidProfile
            // 
            this.TxtGuidProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtGuidProfile.Location = new System.Drawing.Point(0, 0);
            this.TxtGuidProfile.Multiline = true;
            this.TxtGuidProfile.Name = "TxtGuidProfile";
            this.TxtGuidProfile.Size = new System.Drawing.Size(269, 23);
            this.TxtGuidProfile.TabIndex = 0;
            // 
            // BtnGuidProfile
            // 
            this.BtnGuidProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnGuidProfile.Location = new System.Drawing.Point(0, 0);
            this.BtnGuidProfile.Name = "BtnGuidProfile";
            this.BtnGuidProfile.Size = new System.Drawing.Size(74, 23);
            this.BtnGuidProfile.TabIndex = 2;
            this.BtnGuidProfile.Text = "Генерувати";
            this.BtnGuidProfile.UseVisualStyleBackColor = true;
            this.BtnGuidProfile.Click += new System.EventHandler(this.BtnGuidProfile_MouseClick);
            // 
            // LblGuidProfile
            // 
            this.LblGuidProfile.AutoSize = true;
            this.LblGuidProfile.Location = new System.Drawing.Point(5, 5);
            this.LblGuidProfile.Name = "LblGuidProfile";
            this.LblGuidProfile.Size = new System.Drawing.Size(79, 13);
            this.LblGuidProfile.TabIndex = 1;
            this.LblGuidProfile.Text = "GUID профілю";
            // 
            // BtnExit
            // 
            this.BtnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExit.Location = new System.Drawing.Point(515, 3);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(75, 23);
            this.BtnExit.TabIndex = 11;
            this.BtnExit.Text = "Вихід";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_MouseClick);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(434, 3);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 12;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "X509Certificate2";
            this.dataGridViewTextBoxColumn1.HeaderText = "X509Certificate2";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "X509Certificate2";
            this.dataGridViewTextBoxColumn2.HeaderText = "X509Certificate2";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "X509Certificate2";
            this.dataGridViewTextBoxColumn3.HeaderText = "X509Certificate2";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Visible = false;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "X509Certificate2";
            this.dataGridViewTextBoxColumn4.HeaderText = "X509Certificate2";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "X509Certificate2";
            this.dataGridViewTextBoxColumn5.HeaderText = "X509Certificate2";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Visible = false;
            // 
            // FrmLocalSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 237);
            this.Controls.Add(this.ScMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmLocalSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Налаштування профілю";
            this.Shown += new System.EventHandler(this.FrmLocalSetting_Shown);
            this.ScMain.Panel1.ResumeLayout(false);
            this.ScMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).EndInit();
            this.ScMain.ResumeLayout(false);
            this.TcMain.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            this.ScView1.Panel1.ResumeLayout(false);
            this.ScView1.Panel1.PerformLayout();
            this.ScView1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).EndInit();
            this.ScView1.ResumeLayout(false);
            this.TsView1.ResumeLayout(false);
            this.TsView1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsLocalSetting1)).EndInit();
            this.TpView2.ResumeLayout(false);
            this.TpView2.PerformLayout();
            this.ScGuidProfile.Panel1.ResumeLayout(false);
            this.ScGuidProfile.Panel1.PerformLayout();
            this.ScGuidProfile.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScGuidProfile)).EndInit();
            this.ScGuidProfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer ScMain;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.TabControl TcMain;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.SplitContainer ScView1;
        private System.Windows.Forms.ToolStrip TsView1;
        private System.Windows.Forms.ToolStripButton TsbView1Refresh;
        private System.Windows.Forms.ToolStripButton TsbView1Add;
        private System.Windows.Forms.ToolStripButton TsbView1Update;
        private System.Windows.Forms.ToolStripButton TsbView1Delete;
        private System.Windows.Forms.DataGridView DgvView1;
        private System.Windows.Forms.BindingSource BdsView1;
        private DataClasses.DSLocalSetting dsLocalSetting1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn deviceNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sERIALNUMBERDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oUDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cNDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn x509Certificate2DataGridViewTextBoxColumn;
        private System.Windows.Forms.TabPage TpView2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Label LblGuidProfile;
        private System.Windows.Forms.TextBox TxtGuidProfile;
        private System.Windows.Forms.Button BtnGuidProfile;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.SplitContainer ScGuidProfile;
    }
}
