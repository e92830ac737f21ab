namespace ClientCore
{
    partial class FrmAccount
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAccount));
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.DgvView1 = new System.Windows.Forms.DataGridView();
            this.IdAcc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsCheckAcc = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsAccChosen = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ImageConnectStatusString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImageConnectStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.EDRPOU = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FamilyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Patronymic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AliasFull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdCA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdSp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdAg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameCA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GuidAcc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CmsView1 = new System.Windows.Forms.ContextMenuStrip();
            this.TsmiGetNumAcc = new System.Windows.Forms.ToolStripMenuItem();
            this.BdsAccount = new System.Windows.Forms.BindingSource();
            this.TsbMainExit = new System.Windows.Forms.ToolStripButton();
            this.TsbMainRefresh = new System.Windows.Forms.ToolStripButton();
            this.TsbMainAdd = new System.Windows.Forms.ToolStripButton();
            this.TsbMainUpdate = new System.Windows.Forms.ToolStripButton();
            this.TsbMainDelete = new System.Windows.Forms.ToolStripButton();
            this.TsMainMenu = new System.Windows.Forms.ToolStrip();
            this.TsbMainImport = new System.Windows.Forms.ToolStripButton();
            this.TstbFiltr = new System.Windows.Forms.ToolStripTextBox();
            this.TslFiltr = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ScView = new System.Windows.Forms.SplitContainer();
            this.CbIsAccChosen = new System.Windows.Forms.CheckBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.IlImageConnectStatus = new System.Windows.Forms.ImageList();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).BeginInit();
            this.CmsView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsAccount)).BeginInit();
            this.TsMainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
            this.ScView.Panel1.SuspendLayout();
            this.ScView.Panel2.SuspendLayout();
            this.ScView.SuspendLayout();
            this.SuspendLayout();
            // 
            // TcView
            // 
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView.Location = new System.Drawing.Point(0, 0);
            this.TcView.Name = "TcView";
            this.TcView.SelectedIndex = 0;
            this.TcView.Size = new System.Drawing.Size(780, 286);
            this.TcView.TabIndex = 6;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.DgvView1);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(772, 260);
            this.TpView1.TabIndex = 0;
            this.TpView1.Text = "Вид 1";
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // DgvView1
            // 
            this.DgvView1.AllowUserToAddRows = false;
            this.DgvView1.AllowUserToDeleteRows = false;
            this.DgvView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.DgvView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DgvView1.AutoGenerateColumns = false;
            this.DgvView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdAcc,
            this.IsCheckAcc,
            this.IsAccChosen,
            this.ImageConnectStatusString,
            this.ImageConnectStatus,
            this.EDRPOU,
            this.FullName,
            this.FamilyName,
            this.MyName,
            this.Patronymic,
            this.AliasFull,
            this.IdCA,
            this.IdSp,
            this.IdAg,
            this.IdPer,
            this.IP,
            this.Port,
            this.ShortName,
            this.NameCA,
            this.SpName,
            this.GuidAcc});
            this.DgvView1.ContextMenuStrip = this.CmsView1;
            this.DgvView1.DataSource = this.BdsAccount;
            this.DgvView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvView1.Location = new System.Drawing.Point(3, 3);
            this.DgvView1.Name = "DgvView1";
            this.DgvView1.ReadOnly = true;
            this.DgvView1.RowHeadersVisible = false;
            this.DgvView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DgvView1.Size = new System.Drawing.Size(766, 254);
            this.DgvView1.TabIndex = 0;
            this.DgvView1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvView1_CellMouseEnter);
            this.DgvView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DgvView1_MouseClick);
            this.DgvView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DgvView1_MouseDoubleClick);
            // 
            // IdAcc
            // 
            this.IdAcc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IdAcc.HeaderText = "№ акаунта";
            this.IdAcc.Name = "IdAcc";
            this.IdAcc.ReadOnly = true;
            // 
            // IsCheckAcc
            // 
            this.IsCheckAcc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IsCheckAcc.HeaderText = "Вибір";
            this.IsCheckAcc.Name = "IsCheckAcc";
            this.IsCheckAcc.ReadOnly = true;
            this.IsCheckAcc.Visible = false;
            // 
            // IsAccChosen
            // 
            this.IsAccChosen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IsAccChosen.HeaderText = "Обрані";
            this.IsAccChosen.Name = "IsAccChosen";
            this.IsAccChosen.ReadOnly = true;
            // 
            // ImageConnectStatusString
            // 
            this.ImageConnectStatusString.HeaderText = "ImageConnectStatusString";
            this.ImageConnectStatusString.Name = "ImageConnectStatusString";
            this.ImageConnectStatusString.ReadOnly = true;
            this.ImageConnectStatusString.Visible = false;
            // 
            // ImageConnectStatus
            // 
            this.ImageConnectStatus.HeaderText = "Online статус";
            this.ImageConnectStatus.Name = "ImageConnectStatus";
            this.ImageConnectStatus.ReadOnly = true;
            this.ImageConnectStatus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ImageConnectStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ImageConnectStatus.Width = 50;
            // 
            // EDRPOU
            // 
            this.EDRPOU.HeaderText = "ЄДРПОУ";
            this.EDRPOU.MinimumWidth = 70;
            this.EDRPOU.Name = "EDRPOU";
            this.EDRPOU.ReadOnly = true;
            this.EDRPOU.Width = 79;
            // 
            // FullName
            // 
            this.FullName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FullName.FillWeight = 200F;
            this.FullName.HeaderText = "Організація";
            this.FullName.MinimumWidth = 100;
            this.FullName.Name = "FullName";
            this.FullName.ReadOnly = true;
            // 
            // FamilyName
            // 
            this.FamilyName.HeaderText = "Прізвище";
            this.FamilyName.MinimumWidth = 100;
            this.FamilyName.Name = "FamilyName";
            this.FamilyName.ReadOnly = true;
            // 
            // MyName
            // 
            this.MyName.HeaderText = "Ім\'я";
            this.MyName.MinimumWidth = 100;
            this.MyName.Name = "MyName";
            this.MyName.ReadOnly = true;
            // 
            // Patronymic
            // 
            this.Patronymic.HeaderText = "По батькові";
            this.Patronymic.MinimumWidth = 100;
            this.Patronymic.Name = "Patronymic";
            this.Patronymic.ReadOnly = true;
            // 
            // AliasFull
            // 
            this.AliasFull.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AliasFull.FillWeight = 200F;
            this.AliasFull.HeaderText = "Псевдонім";
            this.AliasFull.MinimumWidth = 100;
            this.AliasFull.Name = "AliasFull";
            this.AliasFull.ReadOnly = true;
            // 
            // IdCA
            // 
            this.IdCA.HeaderText = "IdCA";
            this.IdCA.Name = "IdCA";
            this.IdCA.ReadOnly = true;
            this.IdCA.Visible = false;
            this.IdCA.Width = 5;
            // 
            // IdSp
            // 
            this.IdSp.HeaderText = "IdSp";
            this.IdSp.Name = "IdSp";
            this.IdSp.ReadOnly = true;
            this.IdSp.Visible = false;
            this.IdSp.Width = 5;
            // 
            // IdAg
            // 
            this.IdAg.HeaderText = "IdAg";
            this.IdAg.Name = "IdAg";
            this.IdAg.ReadOnly = true;
            this.IdAg.Visible = false;
            this.IdAg.Width = 5;
            // 
            // IdPer
            // 
            this.IdPer.HeaderText = "IdPer";
            this.IdPer.Name = "IdPer";
            this.IdPer.ReadOnly = true;
            this.IdPer.Visible = false;
            this.IdPer.Width = 5;
            // 
            // IP
            // 
            this.IP.HeaderText = "IP";
            this.IP.Name = "IP";
            this.IP.ReadOnly = true;
            this.IP.Visible = false;
            this.IP.Width = 5;
            // 
            // Port
            // 
            this.Port.HeaderText = "Порт";
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            this.Port.Visible = false;
            this.Port.Width = 5;
            // 
            // ShortName
            // 
            this.ShortName.HeaderText = "ShortName";
            this.ShortName.Name = "ShortName";
            this.ShortName.ReadOnly = true;
            this.ShortName.Visible = false;
            this.ShortName.Width = 5;
            // 
            // NameCA
            // 
            this.NameCA.HeaderText = "Центр сертифікації";
            this.NameCA.Name = "NameCA";
            this.NameCA.ReadOnly = true;
            this.NameCA.Visible = false;
            this.NameCA.Width = 5;
            // 
            // SpName
            // 
            this.SpName.HeaderText = "Простір";
            this.SpName.Name = "SpName";
            this.SpName.ReadOnly = true;
            this.SpName.Visible = false;
            this.SpName.Width = 5;
            // 
            // GuidAcc
            // 
            this.GuidAcc.HeaderText = "GuidAcc";
            this.GuidAcc.Name = "GuidAcc";
            this.GuidAcc.ReadOnly = true;
            this.GuidAcc.Visible = false;
            // 
            // CmsView1
            // 
            this.CmsView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiGetNumAcc});
            this.CmsView1.Name = "CmsView1";
            this.CmsView1.Size = new System.Drawing.Size(183, 26);
            // 
            // TsmiGetNumAcc
            // 
            this.TsmiGetNumAcc.Name = "TsmiGetNumAcc";
            this.TsmiGetNumAcc.Size = new System.Drawing.Size(182, 22);
            this.TsmiGetNumAcc.Text = "Отримати номер(а)";
            this.TsmiGetNumAcc.Visible = false;
            this.TsmiGetNumAcc.Click += new System.EventHandler(this.TsmiGetNumAcc_Click);
            // 
            // TsbMainExit
            // 
            this.TsbMainExit.Image = global::ClientCore.Properties.Resources.Red_Square_Button;
            this.TsbMainExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainExit.Name = "TsbMainExit";
            this.TsbMainExit.Size = new System.Drawing.Size(55, 22);
            this.TsbMainExit.Text = "Вихід";
            this.TsbMainExit.Click += new System.EventHandler(this.TsbMainExit_Click);
            // 
            // TsbMainRefresh
            // 
            this.TsbMainRefresh.Image = global::ClientCore.Properties.Resources.refresh;
            this.TsbMainRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainRefresh.Name = "TsbMainRefresh";
            this.TsbMainRefresh.Size = new System.Drawing.Size(75, 22);
            this.TsbMainRefresh.Text = "Оновити";
            this.TsbMainRefresh.Click += new System.EventHandler(this.TsbMainRefresh_Click);
            // 
            // TsbMainAdd
            // 
            this.TsbMainAdd.Image = global::ClientCore.Properties.Resources.add;
            this.TsbMainAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainAdd.Name = "TsbMainAdd";
            this.TsbMainAdd.Size = new System.Drawing.Size(66, 22);
            this.TsbMainAdd.Text = "Додати";
            this.TsbMainAdd.Click += new System.EventHandler(this.TsbMainAdd_Click);
            // 
            // TsbMainUpdate
            // 
            this.TsbMainUpdate.Image = global::ClientCore.Properties.Resources.edit;
            this.TsbMainUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainUpdate.Name = "TsbMainUpdate";
            this.TsbMainUpdate.Size = new System.Drawing.Size(79, 22);
            this.TsbMainUpdate.Text = "Перегляд";
            this.TsbMainUpdate.Click += new System.EventHandler(this.TsbMainUpdate_Click);
            // 
            // TsbMainDelete
            // 
            this.TsbMainDelete.Image = global::ClientCore.Properties.Resources.delete16;
            this.TsbMainDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainDelete.Name = "TsbMainDelete";
            this.TsbMainDelete.Size = new System.Drawing.Size(79, 22);
            this.TsbMainDelete.Text = "Видалити";
            this.TsbMainDelete.Visible = false;
            this.TsbMainDelete.Click += new System.EventHandler(this.TsbMainDelete_Click);
            // 
            // TsMainMenu
            // 
            this.TsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbMainExit,
            this.TsbMainRefresh,
            this.TsbMainAdd,
            this.TsbMainUpdate,
            this.TsbMainDelete,
            this.TsbMainImport,
            this.TstbFiltr,
            this.TslFiltr,
            this.toolStripSeparator1});
            this.TsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.TsMainMenu.Name = "TsMainMenu";
            this.TsMainMenu.Size = new System.Drawing.Size(780, 25);
            this.TsMainMenu.TabIndex = 5;
            this.TsMainMenu.Text = "toolStrip1";
            // 
            // TsbMainImport
            // 
            this.TsbMainImport.Image = global::ClientCore.Properties.Resources.import24;
            this.TsbMainImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainImport.Name = "TsbMainImport";
            this.TsbMainImport.Size = new System.Drawing.Size(130, 22);
            this.TsbMainImport.Text = "Оновити з сервера";
            this.TsbMainImport.Click += new System.EventHandler(this.TsbMainImport_Click);
            // 
            // TstbFiltr
            // 
            this.TstbFiltr.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TstbFiltr.Name = "TstbFiltr";
            this.TstbFiltr.Size = new System.Drawing.Size(150, 25);
            this.TstbFiltr.TextChanged += new System.EventHandler(this.TstbFiltr_TextChanged);
            // 
            // TslFiltr
            // 
            this.TslFiltr.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TslFiltr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TslFiltr.Image = ((System.Drawing.Image)(resources.GetObject("TslFiltr.Image")));
            this.TslFiltr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TslFiltr.Name = "TslFiltr";
            this.TslFiltr.Size = new System.Drawing.Size(48, 22);
            this.TslFiltr.Text = "Фільтр";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ScView
            // 
            this.ScView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScView.Location = new System.Drawing.Point(0, 25);
            this.ScView.Name = "ScView";
            this.ScView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScView.Panel1
            // 
            this.ScView.Panel1.Controls.Add(this.TcView);
            // 
            // ScView.Panel2
            // 
            this.ScView.Panel2.Controls.Add(this.CbIsAccChosen);
            this.ScView.Panel2.Controls.Add(this.BtnClose);
            this.ScView.Panel2.Controls.Add(this.BtnOk);
            this.ScView.Size = new System.Drawing.Size(780, 312);
            this.ScView.SplitterDistance = 286;
            this.ScView.SplitterWidth = 1;
            this.ScView.TabIndex = 11;
            // 
            // CbIsAccChosen
            // 
            this.CbIsAccChosen.AutoSize = true;
            this.CbIsAccChosen.Location = new System.Drawing.Point(7, 4);
            this.CbIsAccChosen.Name = "CbIsAccChosen";
            this.CbIsAccChosen.Size = new System.Drawing.Size(94, 17);
            this.CbIsAccChosen.TabIndex = 9;
            this.CbIsAccChosen.Text = "Тільки обрані";
            this.CbIsAccChosen.UseVisualStyleBackColor = true;
            this.CbIsAccChosen.CheckedChanged += new System.EventHandler(this.CbIsAccChosen_CheckedChanged);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnClose.Location = new System.Drawing.Point(702, 2);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnOk.Location = new System.Drawing.Point(621, 2);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 8;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
            // 
            // IlImageConnectStatus
            // 
            this.IlImageConnectStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IlImageConnectStatus.ImageStream")));
            this.IlImageConnectStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.IlImageConnectStatus.Images.SetKeyName(0, "status_away_2856.ico");
            this.IlImageConnectStatus.Images.SetKeyName(1, "status_away_7847.png");
            this.IlImageConnectStatus.Images.SetKeyName(2, "status_busy_2539.png");
            this.IlImageConnectStatus.Images.SetKeyName(3, "status_busy_7656.ico");
            this.IlImageConnectStatus.Images.SetKeyName(4, "status_online_2356.ico");
            this.IlImageConnectStatus.Images.SetKeyName(5, "status_online_7216.png");
            this.IlImageConnectStatus.Images.SetKeyName(6, "status_online_4857.ico");
            this.IlImageConnectStatus.Images.SetKeyName(7, "status_online_6793.png");
            // 
            // FrmAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 337);
            this.Controls.Add(this.ScView);
            this.Controls.Add(this.TsMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmAccount";
            this.ShowInTaskbar = false;
            this.Text = "Адресна книга";
            this.Shown += new System.EventHandler(this.FrmAccount_Shown);
            this.TcView.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).EndInit();
            this.CmsView1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BdsAccount)).EndInit();
            this.TsMainMenu.ResumeLayout(false);
            this.TsMainMenu.PerformLayout();
            this.ScView.Panel1.ResumeLayout(false);
            this.ScView.Panel2.ResumeLayout(false);
            this.ScView.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
            this.ScView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl TcView;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.DataGridView DgvView1;
        // на панели ToolStrip
        private System.Windows.Forms.ToolStripButton TsbMainExit;
        private System.Windows.Forms.ToolStripButton TsbMainRefresh;
        private System.Windows.Forms.ToolStripButton TsbMainAdd;
        private System.Windows.Forms.ToolStripButton TsbMainUpdate;
        private System.Windows.Forms.ToolStripButton TsbMainDelete;
        // Основное меню для таблиц
        private System.Windows.Forms.ToolStrip TsMainMenu; // верхняя панель на форме
        private System.Windows.Forms.BindingSource BdsAccount;
        private System.Windows.Forms.SplitContainer ScView;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.ToolStripButton TsbMainImport;
        private System.Windows.Forms.ToolStripButton TslFiltr;
        private System.Windows.Forms.ToolStripTextBox TstbFiltr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip CmsView1;
        private System.Windows.Forms.ToolStripMenuItem TsmiGetNumAcc;
        private System.Windows.Forms.ImageList IlImageConnectStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdAcc;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsCheckAcc;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsAccChosen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ImageConnectStatusString;
        private System.Windows.Forms.DataGridViewImageColumn ImageConnectStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn EDRPOU;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FamilyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Patronymic;
        private System.Windows.Forms.DataGridViewTextBoxColumn AliasFull;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdCA;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdSp;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdAg;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameCA;
        private System.Windows.Forms.DataGridViewTextBoxColumn SpName;
        private System.Windows.Forms.DataGridViewTextBoxColumn GuidAcc;
        private System.Windows.Forms.CheckBox CbIsAccChosen;
    }
}
