namespace MailClient
{
    partial class FrmMain
    {
        /// <summary>
        /// Контейнер компонентів (таймери).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Звільнення ресурсів.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ініціалізація компонентів форми.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MsMain = new System.Windows.Forms.MenuStrip();
            this.TsmiDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAddSign = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiForward = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiReceive = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiNewDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiRenameDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiDeleteDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCA = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSpace = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiLegalEntity = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiPersonPhysical = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiTypeMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiStatusMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiPattern = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAccGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAccListSignet = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiLocalSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.ScMain = new System.Windows.Forms.SplitContainer();
            this.TvDir = new System.Windows.Forms.TreeView();
            this.DgvMes = new System.Windows.Forms.DataGridView();
            this.DgcDateClient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DgcTopic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DgcStrSender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DgcStrReciever = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DgcNameTypeMes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DgcInputNumED = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SsProgress = new System.Windows.Forms.StatusStrip();
            this.SsWindows = new System.Windows.Forms.StatusStrip();
            this.TmrGetMessage = new System.Windows.Forms.Timer(this.components);
            this.TmrMessageStatus = new System.Windows.Forms.Timer(this.components);
            this.TmrUpdateAcc = new System.Windows.Forms.Timer(this.components);
            this.TmrUpdateViewingED = new System.Windows.Forms.Timer(this.components);
            this.MsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).BeginInit();
            this.ScMain.Panel1.SuspendLayout();
            this.ScMain.Panel2.SuspendLayout();
            this.ScMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMes)).BeginInit();
            this.SuspendLayout();
            // 
            // MsMain
            // 
            this.MsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiDocument,
            this.TsmiDir,
            this.TsmiDirectory,
            this.TsmiSetting});
            this.MsMain.Location = new System.Drawing.Point(0, 0);
            this.MsMain.Name = "MsMain";
            this.MsMain.Size = new System.Drawing.Size(984, 24);
            this.MsMain.TabIndex = 3;
            // 
            // TsmiDocument
            // 
            this.TsmiDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiCreate,
            this.TsmiOpen,
            this.TsmiAddSign,
            this.TsmiForward,
            this.TsmiReceive,
            this.TsmiCut,
            this.TsmiPaste});
            this.TsmiDocument.Name = "TsmiDocument";
            this.TsmiDocument.Text = "Документ";
            // 
            // TsmiCreate
            // 
            this.TsmiCreate.Name = "TsmiCreate";
            this.TsmiCreate.Text = "Створити";
            this.TsmiCreate.Click += new System.EventHandler(this.TsmiCreate_Click);
            // 
            // TsmiOpen
            // 
            this.TsmiOpen.Name = "TsmiOpen";
            this.TsmiOpen.Text = "Відкрити";
            this.TsmiOpen.Click += new System.EventHandler(this.TsmiOpen_Click);
            // 
            // TsmiAddSign
            // 
            this.TsmiAddSign.Name = "TsmiAddSign";
            this.TsmiAddSign.Text = "Додати ЕЦП";
            this.TsmiAddSign.Click += new System.EventHandler(this.TsmiAddSign_Click);
            // 
            // TsmiForward
            // 
            this.TsmiForward.Name = "TsmiForward";
            this.TsmiForward.Text = "Переслати вибрані…";
            this.TsmiForward.Click += new System.EventHandler(this.TsmiForward_Click);
            // 
            // TsmiReceive
            // 
            this.TsmiReceive.Name = "TsmiReceive";
            this.TsmiReceive.Text = "Отримати";
            this.TsmiReceive.Click += new System.EventHandler(this.TsmiReceive_Click);
            // 
            // TsmiCut
            // 
            this.TsmiCut.Name = "TsmiCut";
            this.TsmiCut.Text = "Вирізати";
            this.TsmiCut.Click += new System.EventHandler(this.TsmiCut_Click);
            // 
            // TsmiPaste
            // 
            this.TsmiPaste.Name = "TsmiPaste";
            this.TsmiPaste.Text = "Вставити в папку";
            this.TsmiPaste.Click += new System.EventHandler(this.TsmiPaste_Click);
            // 
            // TsmiDir
            // 
            this.TsmiDir.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiNewDir,
            this.TsmiRenameDir,
            this.TsmiDeleteDir});
            this.TsmiDir.Name = "TsmiDir";
            this.TsmiDir.Text = "Папка";
            // 
            // TsmiNewDir
            // 
            this.TsmiNewDir.Name = "TsmiNewDir";
            this.TsmiNewDir.Text = "Створити";
            this.TsmiNewDir.Click += new System.EventHandler(this.TsmiNewDir_Click);
            // 
            // TsmiRenameDir
            // 
            this.TsmiRenameDir.Name = "TsmiRenameDir";
            this.TsmiRenameDir.Text = "Перейменувати";
            this.TsmiRenameDir.Click += new System.EventHandler(this.TsmiRenameDir_Click);
            // 
            // TsmiDeleteDir
            // 
            this.TsmiDeleteDir.Name = "TsmiDeleteDir";
            this.TsmiDeleteDir.Text = "Видалити";
            this.TsmiDeleteDir.Click += new System.EventHandler(this.TsmiDeleteDir_Click);
            // 
            // TsmiDirectory
            // 
            this.TsmiDirectory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiAccount,
            this.TsmiCA,
            this.TsmiSpace,
            this.TsmiLegalEntity,
            this.TsmiPersonPhysical,
            this.TsmiTypeMessage,
            this.TsmiStatusMessage,
            this.TsmiPattern,
            this.TsmiAccGroup,
            this.TsmiAccListSignet});
            this.TsmiDirectory.Name = "TsmiDirectory";
            this.TsmiDirectory.Text = "Довідники";
            // 
            // TsmiAccount
            // 
            this.TsmiAccount.Name = "TsmiAccount";
            this.TsmiAccount.Text = "Адресна книга";
            this.TsmiAccount.Click += new System.EventHandler(this.TsmiAccount_Click);
            // 
            // TsmiCA
            // 
            this.TsmiCA.Name = "TsmiCA";
            this.TsmiCA.Text = "Центри сертифікації";
            this.TsmiCA.Click += new System.EventHandler(this.TsmiCA_Click);
            // 
            // TsmiSpace
            // 
            this.TsmiSpace.Name = "TsmiSpace";
            this.TsmiSpace.Text = "Простір";
            this.TsmiSpace.Click += new System.EventHandler(this.TsmiSpace_Click);
            // 
            // TsmiLegalEntity
            // 
            this.TsmiLegalEntity.Name = "TsmiLegalEntity";
            this.TsmiLegalEntity.Text = "Юридичні особи";
            this.TsmiLegalEntity.Click += new System.EventHandler(this.TsmiLegalEntity_Click);
            // 
            // TsmiPersonPhysical
            // 
            this.TsmiPersonPhysical.Name = "TsmiPersonPhysical";
            this.TsmiPersonPhysical.Text = "Фізичні особи";
            this.TsmiPersonPhysical.Click += new System.EventHandler(this.TsmiPersonPhysical_Click);
            // 
            // TsmiTypeMessage
            // 
            this.TsmiTypeMessage.Name = "TsmiTypeMessage";
            this.TsmiTypeMessage.Text = "Тип ЕД";
            this.TsmiTypeMessage.Click += new System.EventHandler(this.TsmiTypeMessage_Click);
            // 
            // TsmiStatusMessage
            // 
            this.TsmiStatusMessage.Name = "TsmiStatusMessage";
            this.TsmiStatusMessage.Text = "Статус листа";
            this.TsmiStatusMessage.Click += new System.EventHandler(this.TsmiStatusMessage_Click);
            // 
            // TsmiPattern
            // 
            this.TsmiPattern.Name = "TsmiPattern";
            this.TsmiPattern.Text = "Шаблони";
            this.TsmiPattern.Click += new System.EventHandler(this.TsmiPattern_Click);
            // 
            // TsmiAccGroup
            // 
            this.TsmiAccGroup.Name = "TsmiAccGroup";
            this.TsmiAccGroup.Text = "Групи акаунтів";
            this.TsmiAccGroup.Click += new System.EventHandler(this.TsmiAccGroup_Click);
            // 
            // TsmiAccListSignet
            // 
            this.TsmiAccListSignet.Name = "TsmiAccListSignet";
            this.TsmiAccListSignet.Text = "Сертифікати печаток";
            this.TsmiAccListSignet.Click += new System.EventHandler(this.TsmiAccListSignet_Click);
            // 
            // TsmiSetting
            // 
            this.TsmiSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiSettings,
            this.TsmiLocalSetting});
            this.TsmiSetting.Name = "TsmiSetting";
            this.TsmiSetting.Text = "Налаштування";
            // 
            // TsmiSettings
            // 
            this.TsmiSettings.Name = "TsmiSettings";
            this.TsmiSettings.Text = "Налаштування програми";
            this.TsmiSettings.Click += new System.EventHandler(this.TsmiSettings_Click);
            // 
            // TsmiLocalSetting
            // 
            this.TsmiLocalSetting.Name = "TsmiLocalSetting";
            this.TsmiLocalSetting.Text = "Налаштування профілю";
            this.TsmiLocalSetting.Click += new System.EventHandler(this.TsmiLocalSetting_Click);
            // 
            // ScMain
            // 
            this.ScMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMain.Location = new System.Drawing.Point(0, 24);
            this.ScMain.Name = "ScMain";
            // 
            // ScMain.Panel1
            // 
            this.ScMain.Panel1.Controls.Add(this.TvDir);
            // 
            // ScMain.Panel2
            // 
            this.ScMain.Panel2.Controls.Add(this.DgvMes);
            this.ScMain.Size = new System.Drawing.Size(984, 543);
            this.ScMain.SplitterDistance = 220;
            this.ScMain.TabIndex = 0;
            // 
            // TvDir
            // 
            this.TvDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TvDir.HideSelection = false;
            this.TvDir.Location = new System.Drawing.Point(0, 0);
            this.TvDir.Name = "TvDir";
            this.TvDir.Size = new System.Drawing.Size(220, 543);
            this.TvDir.TabIndex = 0;
            this.TvDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvDir_AfterSelect);
            // 
            // DgvMes
            // 
            this.DgvMes.AllowUserToAddRows = false;
            this.DgvMes.AutoGenerateColumns = false;
            this.DgvMes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DgcDateClient,
            this.DgcTopic,
            this.DgcStrSender,
            this.DgcStrReciever,
            this.DgcNameTypeMes,
            this.DgcInputNumED});
            this.DgvMes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvMes.Location = new System.Drawing.Point(0, 0);
            this.DgvMes.Name = "DgvMes";
            this.DgvMes.ReadOnly = true;
            this.DgvMes.RowHeadersVisible = false;
            this.DgvMes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvMes.Size = new System.Drawing.Size(760, 543);
            this.DgvMes.TabIndex = 0;
            this.DgvMes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvMes_CellDoubleClick);
            // 
            // DgcDateClient
            // 
            this.DgcDateClient.DataPropertyName = "DateClient";
            this.DgcDateClient.HeaderText = "Дата";
            this.DgcDateClient.Name = "DgcDateClient";
            this.DgcDateClient.ReadOnly = true;
            this.DgcDateClient.Width = 180;
            // 
            // DgcTopic
            // 
            this.DgcTopic.DataPropertyName = "Topic";
            this.DgcTopic.HeaderText = "Тема";
            this.DgcTopic.Name = "DgcTopic";
            this.DgcTopic.ReadOnly = true;
            this.DgcTopic.Width = 180;
            // 
            // DgcStrSender
            // 
            this.DgcStrSender.DataPropertyName = "StrSender";
            this.DgcStrSender.HeaderText = "Відправник";
            this.DgcStrSender.Name = "DgcStrSender";
            this.DgcStrSender.ReadOnly = true;
            this.DgcStrSender.Width = 180;
            // 
            // DgcStrReciever
            // 
            this.DgcStrReciever.DataPropertyName = "StrReciever";
            this.DgcStrReciever.HeaderText = "Одержувачі";
            this.DgcStrReciever.Name = "DgcStrReciever";
            this.DgcStrReciever.ReadOnly = true;
            this.DgcStrReciever.Width = 180;
            // 
            // DgcNameTypeMes
            // 
            this.DgcNameTypeMes.DataPropertyName = "NameTypeMes";
            this.DgcNameTypeMes.HeaderText = "Тип ЕД";
            this.DgcNameTypeMes.Name = "DgcNameTypeMes";
            this.DgcNameTypeMes.ReadOnly = true;
            this.DgcNameTypeMes.Width = 180;
            // 
            // DgcInputNumED
            // 
            this.DgcInputNumED.DataPropertyName = "InputNumED";
            this.DgcInputNumED.HeaderText = "№ ЕД";
            this.DgcInputNumED.Name = "DgcInputNumED";
            this.DgcInputNumED.ReadOnly = true;
            this.DgcInputNumED.Width = 180;
            // 
            // SsProgress
            // 
            this.SsProgress.Location = new System.Drawing.Point(0, 567);
            this.SsProgress.Name = "SsProgress";
            this.SsProgress.Size = new System.Drawing.Size(984, 22);
            this.SsProgress.TabIndex = 1;
            // 
            // SsWindows
            // 
            this.SsWindows.Location = new System.Drawing.Point(0, 589);
            this.SsWindows.Name = "SsWindows";
            this.SsWindows.Size = new System.Drawing.Size(984, 22);
            this.SsWindows.TabIndex = 2;
            // 
            // TmrGetMessage
            // 
            this.TmrGetMessage.Tick += new System.EventHandler(this.TmrGetMessage_Tick);
            // 
            // TmrMessageStatus
            // 
            this.TmrMessageStatus.Tick += new System.EventHandler(this.TmrMessageStatus_Tick);
            // 
            // TmrUpdateAcc
            // 
            this.TmrUpdateAcc.Tick += new System.EventHandler(this.TmrUpdateAcc_Tick);
            // 
            // TmrUpdateViewingED
            // 
            this.TmrUpdateViewingED.Tick += new System.EventHandler(this.TmrUpdateViewingED_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 611);
            this.Controls.Add(this.ScMain);
            this.Controls.Add(this.SsProgress);
            this.Controls.Add(this.SsWindows);
            this.Controls.Add(this.MsMain);
            this.MainMenuStrip = this.MsMain;
            this.Name = "FrmMain";
            this.Text = "Електронні документи";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.MsMain.ResumeLayout(false);
            this.MsMain.PerformLayout();
            this.ScMain.Panel1.ResumeLayout(false);
            this.ScMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).EndInit();
            this.ScMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvMes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip MsMain;
        private System.Windows.Forms.ToolStripMenuItem TsmiDocument;
        private System.Windows.Forms.ToolStripMenuItem TsmiCreate;
        private System.Windows.Forms.ToolStripMenuItem TsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem TsmiAddSign;
        private System.Windows.Forms.ToolStripMenuItem TsmiForward;
        private System.Windows.Forms.ToolStripMenuItem TsmiReceive;
        private System.Windows.Forms.ToolStripMenuItem TsmiCut;
        private System.Windows.Forms.ToolStripMenuItem TsmiPaste;
        private System.Windows.Forms.ToolStripMenuItem TsmiDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiNewDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiRenameDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiDeleteDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiDirectory;
        private System.Windows.Forms.ToolStripMenuItem TsmiAccount;
        private System.Windows.Forms.ToolStripMenuItem TsmiCA;
        private System.Windows.Forms.ToolStripMenuItem TsmiSpace;
        private System.Windows.Forms.ToolStripMenuItem TsmiLegalEntity;
        private System.Windows.Forms.ToolStripMenuItem TsmiPersonPhysical;
        private System.Windows.Forms.ToolStripMenuItem TsmiTypeMessage;
        private System.Windows.Forms.ToolStripMenuItem TsmiStatusMessage;
        private System.Windows.Forms.ToolStripMenuItem TsmiPattern;
        private System.Windows.Forms.ToolStripMenuItem TsmiAccGroup;
        private System.Windows.Forms.ToolStripMenuItem TsmiAccListSignet;
        private System.Windows.Forms.ToolStripMenuItem TsmiSetting;
        private System.Windows.Forms.ToolStripMenuItem TsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem TsmiLocalSetting;
        private System.Windows.Forms.SplitContainer ScMain;
        public System.Windows.Forms.TreeView TvDir;
        public System.Windows.Forms.DataGridView DgvMes;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcDateClient;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcTopic;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcStrSender;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcStrReciever;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcNameTypeMes;
        private System.Windows.Forms.DataGridViewTextBoxColumn DgcInputNumED;
        private System.Windows.Forms.StatusStrip SsProgress;
        private System.Windows.Forms.StatusStrip SsWindows;
        private System.Windows.Forms.Timer TmrGetMessage;
        private System.Windows.Forms.Timer TmrMessageStatus;
        private System.Windows.Forms.Timer TmrUpdateAcc;
        private System.Windows.Forms.Timer TmrUpdateViewingED;
    }
}
