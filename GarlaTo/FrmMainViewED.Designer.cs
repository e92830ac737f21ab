namespace GarlaTo
{
    partial class FrmMainViewED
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMainViewED));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.GbMainMessageText = new System.Windows.Forms.GroupBox();
            this.LblTopic = new System.Windows.Forms.Label();
            this.LblMainMessageText = new System.Windows.Forms.Label();
            this.RtbTopic = new System.Windows.Forms.RichTextBox();
            this.RtbPostLetters = new System.Windows.Forms.RichTextBox();
            this.ScMain1 = new System.Windows.Forms.SplitContainer();
            this.TsMessage = new System.Windows.Forms.ToolStrip();
            this.TsbRefreshMessage = new System.Windows.Forms.ToolStripButton();
            this.TsbUpdateMessage = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteMessage = new System.Windows.Forms.ToolStripButton();
            this.TstbFiltr = new System.Windows.Forms.ToolStripTextBox();
            this.TslFind = new System.Windows.Forms.ToolStripSplitButton();
            this.Tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.TcMain2 = new System.Windows.Forms.TabControl();
            this.TpMain2View1 = new System.Windows.Forms.TabPage();
            this.ScMainView = new System.Windows.Forms.SplitContainer();
            this.TvDirView = new System.Windows.Forms.TreeView();
            this.CmsDirView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiRefreshDirView = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCreateDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiRenameDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiDeleteDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCopyPathDir = new System.Windows.Forms.ToolStripMenuItem();
            this.IlDirView = new System.Windows.Forms.ImageList(this.components);
            this.DgvMain2View1 = new System.Windows.Forms.DataGridView();
            this.SortImageStatusED = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImageStatusED = new System.Windows.Forms.DataGridViewImageColumn();
            this.StrReciever = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StrSender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Topic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateClient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameTypeMes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MesGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullPathBetm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsReadMes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MessageCMS = new System.Windows.Forms.DataGridViewImageColumn();
            this.IdMesHead = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdTypeMes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdDirTree = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTvBodyAttachment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PostLetters = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdParentRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdGlobalRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TempMesDirName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CmsMain2View1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiGetNumED = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiMoveED = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiCopyED = new System.Windows.Forms.ToolStripMenuItem();
            this.BdsMain2View1 = new System.Windows.Forms.BindingSource(this.components);
            this.TsmiViewSign = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsAtt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiIsVerifSignAtt = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSaveMesAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSaveMesAttachED = new System.Windows.Forms.ToolStripMenuItem();
            this.ScMain = new System.Windows.Forms.SplitContainer();
            this.ScMain2 = new System.Windows.Forms.SplitContainer();
            this.GbBodyAttachment = new System.Windows.Forms.GroupBox();
            this.TsMesAttachments = new System.Windows.Forms.ToolStrip();
            this.TsbSaveMesAttach = new System.Windows.Forms.ToolStripButton();
            this.lvAttaches = new System.Windows.Forms.ListView();
            this.ilAttachIcons = new System.Windows.Forms.ImageList(this.components);
            this.TsmiReference = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiAboutTheProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiInstructionUser = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiExitProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MsMainMenu = new System.Windows.Forms.MenuStrip();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProgramSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.IlStatusMesReciever = new System.Windows.Forms.ImageList(this.components);
            this.GbMainMessageText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain1)).BeginInit();
            this.ScMain1.Panel2.SuspendLayout();
            this.ScMain1.SuspendLayout();
            this.TsMessage.SuspendLayout();
            this.TcMain2.SuspendLayout();
            this.TpMain2View1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMainView)).BeginInit();
            this.ScMainView.Panel1.SuspendLayout();
            this.ScMainView.Panel2.SuspendLayout();
            this.ScMainView.SuspendLayout();
            this.CmsDirView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain2View1)).BeginInit();
            this.CmsMain2View1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsMain2View1)).BeginInit();
            this.CmsAtt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).BeginInit();
            this.ScMain.Panel1.SuspendLayout();
            this.ScMain.Panel2.SuspendLayout();
            this.ScMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain2)).BeginInit();
            this.ScMain2.Panel1.SuspendLayout();
            this.ScMain2.Panel2.SuspendLayout();
            this.ScMain2.SuspendLayout();
            this.GbBodyAttachment.SuspendLayout();
            this.TsMesAttachments.SuspendLayout();
            this.MsMainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // GbMainMessageText
            // 
            this.GbMainMessageText.Controls.Add(this.LblTopic);
            this.GbMainMessageText.Controls.Add(this.LblMainMessageText);
            this.GbMainMessageText.Controls.Add(this.RtbTopic);
            this.GbMainMessageText.Controls.Add(this.RtbPostLetters);
            this.GbMainMessageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbMainMessageText.Location = new System.Drawing.Point(0, 0);
            this.GbMainMessageText.Name = "GbMainMessageText";
            this.GbMainMessageText.Size = new System.Drawing.Size(537, 209);
            this.GbMainMessageText.TabIndex = 1;
            this.GbMainMessageText.TabStop = false;
            this.GbMainMessageText.Text = "Заголовок ЕД";
            // 
            // LblTopic
            // 
            this.LblTopic.AutoSize = true;
            this.LblTopic.Location = new System.Drawing.Point(3, 16);
            this.LblTopic.Name = "LblTopic";
            this.LblTopic.Size = new System.Drawing.Size(34, 13);
            this.LblTopic.TabIndex = 3;
            this.LblTopic.Text = "Тема";
            // 
            // LblMainMessageText
            // 
            this.LblMainMessageText.AutoSize = true;
            this.LblMainMessageText.Location = new System.Drawing.Point(3, 71);
            this.LblMainMessageText.Name = "LblMainMessageText";
            this.LblMainMessageText.Size = new System.Drawing.Size(79, 13);
            this.LblMainMessageText.TabIndex = 2;
            this.LblMainMessageText.Text = "Повідомлення";
            // 
            // RtbTopic
            // 
            this.RtbTopic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RtbTopic.Location = new System.Drawing.Point(3, 32);
            this.RtbTopic.Name = "RtbTopic";
            this.RtbTopic.ReadOnly = true;
            this.RtbTopic.Size = new System.Drawing.Size(530, 36);
            this.RtbTopic.TabIndex = 1;
            this.RtbTopic.Text = "";
            // 
            // RtbPostLetters
            // 
            this.RtbPostLetters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RtbPostLetters.Location = new System.Drawing.Point(3, 87);
            this.RtbPostLetters.Name = "RtbPostLetters";
            this.RtbPostLetters.ReadOnly = true;
            this.RtbPostLetters.Size = new System.Drawing.Size(530, 116);
            this.RtbPostLetters.TabIndex = 0;
            this.RtbPostLetters.Text = "";
            // 
            // ScMain1
            // 
            this.ScMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMain1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ScMain1.Location = new System.Drawing.Point(0, 0);
            this.ScMain1.Name = "ScMain1";
            this.ScMain1.Panel1Collapsed = true;
            // 
            // ScMain1.Panel2
            // 
            this.ScMain1.Panel2.Controls.Add(this.TsMessage);
            this.ScMain1.Panel2.Controls.Add(this.TcMain2);
            this.ScMain1.Size = new System.Drawing.Size(887, 326);
            this.ScMain1.SplitterDistance = 160;
            this.ScMain1.TabIndex = 1;
            // 
            // TsMessage
            // 
            this.TsMessage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbRefreshMessage,
            this.TsbUpdateMessage,
            this.TsbDeleteMessage,
            this.TstbFiltr,
            this.TslFind,
            this.Tss2});
            this.TsMessage.Location = new System.Drawing.Point(0, 0);
            this.TsMessage.Name = "TsMessage";
            this.TsMessage.Size = new System.Drawing.Size(887, 25);
            this.TsMessage.TabIndex = 1;
            this.TsMessage.Text = "toolStrip1";
            // 
            // TsbRefreshMessage
            // 
            this.TsbRefreshMessage.Image = global::GarlaTo.Properties.Resources.refresh;
            this.TsbRefreshMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbRefreshMessage.Name = "TsbRefreshMessage";
            this.TsbRefreshMessage.Size = new System.Drawing.Size(75, 22);
            this.TsbRefreshMessage.Text = "Оновити";
            this.TsbRefreshMessage.Click += new System.EventHandler(this.TsbRefreshMessage_Click);
            // 
            // TsbUpdateMessage
            // 
            this.TsbUpdateMessage.Image = global::GarlaTo.Properties.Resources.edit16;
            this.TsbUpdateMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbUpdateMessage.Name = "TsbUpdateMessage";
            this.TsbUpdateMessage.Size = new System.Drawing.Size(79, 22);
            this.TsbUpdateMessage.Text = "Перегляд";
            this.TsbUpdateMessage.Click += new System.EventHandler(this.TsbUpdateMessage_Click);
            // 
            // TsbDeleteMessage
            // 
            this.TsbDeleteMessage.Image = global::GarlaTo.Properties.Resources.delete16;
            this.TsbDeleteMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbDeleteMessage.Name = "TsbDeleteMessage";
            this.TsbDeleteMessage.Size = new System.Drawing.Size(79, 22);
            this.TsbDeleteMessage.Text = "Видалити";
            this.TsbDeleteMessage.Click += new System.EventHandler(this.TsbDeleteMessage_Click);
            // 
            // TstbFiltr
            // 
            this.TstbFiltr.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TstbFiltr.Name = "TstbFiltr";
            this.TstbFiltr.Size = new System.Drawing.Size(150, 25);
            this.TstbFiltr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TstbFiltr_KeyDown);
            this.TstbFiltr.DoubleClick += new System.EventHandler(this.TstbFiltr_DoubleClick);
            this.TstbFiltr.TextChanged += new System.EventHandler(this.TstbFiltr_TextChanged);
            // 
            // TslFind
            // 
            this.TslFind.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TslFind.Image = global::GarlaTo.Properties.Resources.folder_explore;
            this.TslFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TslFind.Name = "TslFind";
            this.TslFind.Size = new System.Drawing.Size(78, 22);
            this.TslFind.Text = "Пошук";
            this.TslFind.ButtonClick += new System.EventHandler(this.TslFind_ButtonClick);
            // 
            // Tss2
            // 
            this.Tss2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Tss2.Name = "Tss2";
            this.Tss2.Size = new System.Drawing.Size(6, 25);
            // 
            // TcMain2
            // 
            this.TcMain2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TcMain2.Controls.Add(this.TpMain2View1);
            this.TcMain2.Location = new System.Drawing.Point(3, 25);
            this.TcMain2.Name = "TcMain2";
            this.TcMain2.SelectedIndex = 0;
            this.TcMain2.Size = new System.Drawing.Size(884, 299);
            this.TcMain2.TabIndex = 0;
            // 
            // TpMain2View1
            // 
            this.TpMain2View1.Controls.Add(this.ScMainView);
            this.TpMain2View1.Location = new System.Drawing.Point(4, 22);
            this.TpMain2View1.Name = "TpMain2View1";
            this.TpMain2View1.Padding = new System.Windows.Forms.Padding(3);
            this.TpMain2View1.Size = new System.Drawing.Size(876, 273);
            this.TpMain2View1.TabIndex = 0;
            this.TpMain2View1.Text = "Архів ЕД";
            this.TpMain2View1.UseVisualStyleBackColor = true;
            // 
            // ScMainView
            // 
            this.ScMainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMainView.Location = new System.Drawing.Point(3, 3);
            this.ScMainView.Name = "ScMainView";
            // 
            // ScMainView.Panel1
            // 
            this.ScMainView.Panel1.Controls.Add(this.TvDirView);
            // 
            // ScMainView.Panel2
            // 
            this.ScMainView.Panel2.Controls.Add(this.DgvMain2View1);
            this.ScMainView.Size = new System.Drawing.Size(870, 267);
            this.ScMainView.SplitterDistance = 179;
            this.ScMainView.TabIndex = 1;
            // 
            // TvDirView
            // 
            this.TvDirView.ContextMenuStrip = this.CmsDirView;
            this.TvDirView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TvDirView.FullRowSelect = true;
            this.TvDirView.HideSelection = false;
            this.TvDirView.ImageKey = "folder.png";
            this.TvDirView.ImageList = this.IlDirView;
            this.TvDirView.LabelEdit = true;
            this.TvDirView.Location = new System.Drawing.Point(0, 0);
            this.TvDirView.Name = "TvDirView";
            this.TvDirView.SelectedImageIndex = 0;
            this.TvDirView.ShowNodeToolTips = true;
            this.TvDirView.Size = new System.Drawing.Size(179, 267);
            this.TvDirView.TabIndex = 0;
            this.TvDirView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TvDirView_AfterLabelEdit);
            this.TvDirView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TvDirView_AfterExpand);
            this.TvDirView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvDirView_AfterSelect);
            this.TvDirView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TvDirView_NodeMouseClick);
            // 
            // CmsDirView
            // 
            this.CmsDirView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiRefreshDirView,
            this.TsmiCreateDir,
            this.TsmiRenameDir,
            this.TsmiDeleteDir,
            this.TsmiCopyPathDir});
            this.CmsDirView.Name = "CmsDirView";
            this.CmsDirView.Size = new System.Drawing.Size(239, 114);
            // 
            // TsmiRefreshDirView
            // 
            this.TsmiRefreshDirView.Image = global::GarlaTo.Properties.Resources.refresh;
            this.TsmiRefreshDirView.Name = "TsmiRefreshDirView";
            this.TsmiRefreshDirView.Size = new System.Drawing.Size(238, 22);
            this.TsmiRefreshDirView.Text = "Оновити";
            this.TsmiRefreshDirView.Click += new System.EventHandler(this.TsmiRefreshDirView_Click);
            // 
            // TsmiCreateDir
            // 
            this.TsmiCreateDir.Image = global::GarlaTo.Properties.Resources.folder;
            this.TsmiCreateDir.Name = "TsmiCreateDir";
            this.TsmiCreateDir.Size = new System.Drawing.Size(238, 22);
            this.TsmiCreateDir.Text = "Створити каталог";
            this.TsmiCreateDir.Click += new System.EventHandler(this.TsmiCreateDir_Click);
            // 
            // TsmiRenameDir
            // 
            this.TsmiRenameDir.Image = global::GarlaTo.Properties.Resources.NewMail;
            this.TsmiRenameDir.Name = "TsmiRenameDir";
            this.TsmiRenameDir.Size = new System.Drawing.Size(238, 22);
            this.TsmiRenameDir.Text = "Перейменувати каталог";
            this.TsmiRenameDir.Click += new System.EventHandler(this.TsmiRenameDir_Click);
            // 
            // TsmiDeleteDir
            // 
            this.TsmiDeleteDir.Image = global::GarlaTo.Properties.Resources.delete16;
            this.TsmiDeleteDir.Name = "TsmiDeleteDir";
            this.TsmiDeleteDir.Size = new System.Drawing.Size(238, 22);
            this.TsmiDeleteDir.Text = "Видалити каталог";
            this.TsmiDeleteDir.Click += new System.EventHandler(this.TsmiDeleteDir_Click);
            // 
            // TsmiCopyPathDir
            // 
            this.TsmiCopyPathDir.Image = global::GarlaTo.Properties.Resources.Copy24;
            this.TsmiCopyPathDir.Name = "TsmiCopyPathDir";
            this.TsmiCopyPathDir.Size = new System.Drawing.Size(238, 22);
            this.TsmiCopyPathDir.Text = "Скопіювати шлях до каталогу";
            this.TsmiCopyPathDir.Click += new System.EventHandler(this.TsmiCopyPathDir_Click);
            // 
            // IlDirView
            // 
            this.IlDirView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IlDirView.ImageStream")));
            this.IlDirView.TransparentColor = System.Drawing.Color.Transparent;
            this.IlDirView.Images.SetKeyName(0, "folder.png");
            this.IlDirView.Images.SetKeyName(1, "usb.ico");
            this.IlDirView.Images.SetKeyName(2, "harddrive.ico");
            this.IlDirView.Images.SetKeyName(3, "12-Desktop.ico");
            this.IlDirView.Images.SetKeyName(4, "35-External.ico");
            this.IlDirView.Images.SetKeyName(5, "40-My iDisk.ico");
            // 
            // DgvMain2View1
            // 
            this.DgvMain2View1.AllowUserToAddRows = false;
            this.DgvMain2View1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.DgvMain2View1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DgvMain2View1.AutoGenerateColumns = false;
            this.DgvMain2View1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DgvMain2View1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvMain2View1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SortImageStatusED,
            this.ImageStatusED,
            this.StrReciever,
            this.StrSender,
            this.Topic,
            this.DateClient,
            this.NameTypeMes,
            this.MesGuid,
            this.FullPathBetm,
            this.DateServer,
            this.IsReadMes,
            this.MessageCMS,
            this.IdMesHead,
            this.IdTypeMes,
            this.IdDirTree,
            this.ColTvBodyAttachment,
            this.PostLetters,
            this.IdParentRef,
            this.IdGlobalRef,
            this.TempMesDirName});
            this.DgvMain2View1.ContextMenuStrip = this.CmsMain2View1;
            this.DgvMain2View1.DataSource = this.BdsMain2View1;
            this.DgvMain2View1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvMain2View1.Location = new System.Drawing.Point(0, 0);
            this.DgvMain2View1.Name = "DgvMain2View1";
            this.DgvMain2View1.ReadOnly = true;
            this.DgvMain2View1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvMain2View1.Size = new System.Drawing.Size(687, 267);
            this.DgvMain2View1.TabIndex = 0;
            this.DgvMain2View1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DgvMain2View1_ColumnHeaderMouseClick);
            this.DgvMain2View1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.DgvMain2View1_RowStateChanged);
            this.DgvMain2View1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DgvMain2View1_MouseDoubleClick);
            // 
            // SortImageStatusED
            // 
            this.SortImageStatusED.HeaderText = "SortImageStatusED";
            this.SortImageStatusED.Name = "SortImageStatusED";
            this.SortImageStatusED.ReadOnly = true;
            this.SortImageStatusED.Visible = false;
            // 
            // ImageStatusED
            // 
            this.ImageStatusED.HeaderText = "";
            this.ImageStatusED.Name = "ImageStatusED";
            this.ImageStatusED.ReadOnly = true;
            this.ImageStatusED.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ImageStatusED.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ImageStatusED.Width = 30;
            // 
            // StrReciever
            // 
            this.StrReciever.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.StrReciever.HeaderText = "Одержувачі";
            this.StrReciever.Name = "StrReciever";
            this.StrReciever.ReadOnly = true;
            // 
            // StrSender
            // 
            this.StrSender.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.StrSender.HeaderText = "Відправник";
            this.StrSender.Name = "StrSender";
            this.StrSender.ReadOnly = true;
            // 
            // Topic
            // 
            this.Topic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Topic.HeaderText = "Тема";
            this.Topic.Name = "Topic";
            this.Topic.ReadOnly = true;
            // 
            // DateClient
            // 
            this.DateClient.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Format = "G";
            dataGridViewCellStyle2.NullValue = null;
            this.DateClient.DefaultCellStyle = dataGridViewCellStyle2;
            this.DateClient.HeaderText = "Дата ЕД";
            this.DateClient.Name = "DateClient";
            this.DateClient.ReadOnly = true;
            this.DateClient.Width = 71;
            // 
            // NameTypeMes
            // 
            this.NameTypeMes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.NameTypeMes.HeaderText = "Тип ЕД";
            this.NameTypeMes.Name = "NameTypeMes";
            this.NameTypeMes.ReadOnly = true;
            this.NameTypeMes.Width = 51;
            // 
            // MesGuid
            // 
            this.MesGuid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.MesGuid.HeaderText = "Guid ЕД";
            this.MesGuid.Name = "MesGuid";
            this.MesGuid.ReadOnly = true;
            this.MesGuid.Width = 68;
            // 
            // FullPathBetm
            // 
            this.FullPathBetm.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.FullPathBetm.HeaderText = "Шлях до архіву ЕД";
            this.FullPathBetm.Name = "FullPathBetm";
            this.FullPathBetm.ReadOnly = true;
            // 
            // DateServer
            // 
            this.DateServer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DateServer.HeaderText = "Дата сервера";
            this.DateServer.Name = "DateServer";
            this.DateServer.ReadOnly = true;
            this.DateServer.Visible = false;
            // 
            // IsReadMes
            // 
            this.IsReadMes.HeaderText = "IsReadMes";
            this.IsReadMes.Name = "IsReadMes";
            this.IsReadMes.ReadOnly = true;
            this.IsReadMes.Visible = false;
            // 
            // MessageCMS
            // 
            this.MessageCMS.HeaderText = "MessageCMS";
            this.MessageCMS.Name = "MessageCMS";
            this.MessageCMS.ReadOnly = true;
            this.MessageCMS.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MessageCMS.Visible = false;
            // 
            // IdMesHead
            // 
            this.IdMesHead.HeaderText = "IdMesHead";
            this.IdMesHead.Name = "IdMesHead";
            this.IdMesHead.ReadOnly = true;
            this.IdMesHead.Visible = false;
            // 
            // IdTypeMes
            // 
            this.IdTypeMes.HeaderText = "IdTypeMes";
            this.IdTypeMes.Name = "IdTypeMes";
            this.IdTypeMes.ReadOnly = true;
            this.IdTypeMes.Visible = false;
            // 
            // IdDirTree
            // 
            this.IdDirTree.HeaderText = "IdDirTree";
            this.IdDirTree.Name = "IdDirTree";
            this.IdDirTree.ReadOnly = true;
            this.IdDirTree.Visible = false;
            // 
            // ColTvBodyAttachment
            // 
            this.ColTvBodyAttachment.HeaderText = "ColTvBodyAttachment";
            this.ColTvBodyAttachment.Name = "ColTvBodyAttachment";
            this.ColTvBodyAttachment.ReadOnly = true;
            this.ColTvBodyAttachment.Visible = false;
            // 
            // PostLetters
            // 
            this.PostLetters.HeaderText = "PostLetters";
            this.PostLetters.Name = "PostLetters";
            this.PostLetters.ReadOnly = true;
            this.PostLetters.Visible = false;
            // 
            // IdParentRef
            // 
            this.IdParentRef.HeaderText = "IdParentRef";
            this.IdParentRef.Name = "IdParentRef";
            this.IdParentRef.ReadOnly = true;
            this.IdParentRef.Visible = false;
            // 
            // IdGlobalRef
            // 
            this.IdGlobalRef.HeaderText = "IdGlobalRef";
            this.IdGlobalRef.Name = "IdGlobalRef";
            this.IdGlobalRef.ReadOnly = true;
            this.IdGlobalRef.Visible = false;
            // 
            // TempMesDirName
            // 
            this.TempMesDirName.HeaderText = "TempMesDirName";
            this.TempMesDirName.Name = "TempMesDirName";
            this.TempMesDirName.ReadOnly = true;
            this.TempMesDirName.Visible = false;
            // 
            // CmsMain2View1
            // 
            this.CmsMain2View1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiGetNumED,
            this.TsmiMoveED,
            this.TsmiCopyED});
            this.CmsMain2View1.Name = "CmsMain2View1";
            this.CmsMain2View1.Size = new System.Drawing.Size(248, 70);
            // 
            // TsmiGetNumED
            // 
            this.TsmiGetNumED.Image = global::GarlaTo.Properties.Resources.numbering;
            this.TsmiGetNumED.Name = "TsmiGetNumED";
            this.TsmiGetNumED.Size = new System.Drawing.Size(247, 22);
            this.TsmiGetNumED.Text = "Скопіювати вибрані номера ЕД";
            this.TsmiGetNumED.Click += new System.EventHandler(this.TsmiGetNumED_Click);
            // 
            // TsmiMoveED
            // 
            this.TsmiMoveED.Image = global::GarlaTo.Properties.Resources.folder_out24;
            this.TsmiMoveED.Name = "TsmiMoveED";
            this.TsmiMoveED.Size = new System.Drawing.Size(247, 22);
            this.TsmiMoveED.Text = "Перемістити вибрані ЕД";
            this.TsmiMoveED.Click += new System.EventHandler(this.TsmiMoveED_Click);
            // 
            // TsmiCopyED
            // 
            this.TsmiCopyED.Image = global::GarlaTo.Properties.Resources.Copy24;
            this.TsmiCopyED.Name = "TsmiCopyED";
            this.TsmiCopyED.Size = new System.Drawing.Size(247, 22);
            this.TsmiCopyED.Text = "Скопіювати вибрані ЕД";
            this.TsmiCopyED.Click += new System.EventHandler(this.TsmiCopyED_Click);
            // 
            // TsmiViewSign
            // 
            this.TsmiViewSign.Enabled = false;
            this.TsmiViewSign.Name = "TsmiViewSign";
            this.TsmiViewSign.Size = new System.Drawing.Size(176, 22);
            this.TsmiViewSign.Text = "Перегляд ЕЦП";
            this.TsmiViewSign.Click += new System.EventHandler(this.TsmiViewSign_Click);
            // 
            // CmsAtt
            // 
            this.CmsAtt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewSign,
            this.TsmiIsVerifSignAtt,
            this.TsmiSaveMesAttach,
            this.TsmiSaveMesAttachED});
            this.CmsAtt.Name = "CmsAtt";
            this.CmsAtt.Size = new System.Drawing.Size(177, 92);
            // 
            // TsmiIsVerifSignAtt
            // 
            this.TsmiIsVerifSignAtt.Enabled = false;
            this.TsmiIsVerifSignAtt.Name = "TsmiIsVerifSignAtt";
            this.TsmiIsVerifSignAtt.Size = new System.Drawing.Size(176, 22);
            this.TsmiIsVerifSignAtt.Text = "Перевірити підпис";
            this.TsmiIsVerifSignAtt.Click += new System.EventHandler(this.TsmiIsVerifSignAtt_Click);
            // 
            // TsmiSaveMesAttach
            // 
            this.TsmiSaveMesAttach.Enabled = false;
            this.TsmiSaveMesAttach.Name = "TsmiSaveMesAttach";
            this.TsmiSaveMesAttach.Size = new System.Drawing.Size(176, 22);
            this.TsmiSaveMesAttach.Text = "Зберегти як ...";
            this.TsmiSaveMesAttach.Click += new System.EventHandler(this.TsmiSaveMesAttach_Click);
            // 
            // TsmiSaveMesAttachED
            // 
            this.TsmiSaveMesAttachED.Enabled = false;
            this.TsmiSaveMesAttachED.Name = "TsmiSaveMesAttachED";
            this.TsmiSaveMesAttachED.Size = new System.Drawing.Size(176, 22);
            this.TsmiSaveMesAttachED.Text = "Зберегти ЕД";
            this.TsmiSaveMesAttachED.Click += new System.EventHandler(this.TsmiSaveMesAttachED_Click);
            // 
            // ScMain
            // 
            this.ScMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMain.Location = new System.Drawing.Point(0, 24);
            this.ScMain.Name = "ScMain";
            this.ScMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScMain.Panel1
            // 
            this.ScMain.Panel1.Controls.Add(this.ScMain1);
            // 
            // ScMain.Panel2
            // 
            this.ScMain.Panel2.Controls.Add(this.ScMain2);
            this.ScMain.Size = new System.Drawing.Size(887, 539);
            this.ScMain.SplitterDistance = 326;
            this.ScMain.TabIndex = 13;
            // 
            // ScMain2
            // 
            this.ScMain2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMain2.Location = new System.Drawing.Point(0, 0);
            this.ScMain2.Name = "ScMain2";
            // 
            // ScMain2.Panel1
            // 
            this.ScMain2.Panel1.Controls.Add(this.GbBodyAttachment);
            // 
            // ScMain2.Panel2
            // 
            this.ScMain2.Panel2.Controls.Add(this.GbMainMessageText);
            this.ScMain2.Size = new System.Drawing.Size(887, 209);
            this.ScMain2.SplitterDistance = 346;
            this.ScMain2.TabIndex = 1;
            // 
            // GbBodyAttachment
            // 
            this.GbBodyAttachment.Controls.Add(this.TsMesAttachments);
            this.GbBodyAttachment.Controls.Add(this.lvAttaches);
            this.GbBodyAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbBodyAttachment.Location = new System.Drawing.Point(0, 0);
            this.GbBodyAttachment.Name = "GbBodyAttachment";
            this.GbBodyAttachment.Size = new System.Drawing.Size(346, 209);
            this.GbBodyAttachment.TabIndex = 1;
            this.GbBodyAttachment.TabStop = false;
            this.GbBodyAttachment.Text = "Вкладення ЕД";
            // 
            // TsMesAttachments
            // 
            this.TsMesAttachments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbSaveMesAttach});
            this.TsMesAttachments.Location = new System.Drawing.Point(3, 16);
            this.TsMesAttachments.Name = "TsMesAttachments";
            this.TsMesAttachments.Size = new System.Drawing.Size(340, 25);
            this.TsMesAttachments.TabIndex = 2;
            this.TsMesAttachments.Text = "toolStrip1";
            // 
            // TsbSaveMesAttach
            // 
            this.TsbSaveMesAttach.Enabled = false;
            this.TsbSaveMesAttach.Image = global::GarlaTo.Properties.Resources.Save1;
            this.TsbSaveMesAttach.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.TsbSaveMesAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbSaveMesAttach.Name = "TsbSaveMesAttach";
            this.TsbSaveMesAttach.Size = new System.Drawing.Size(98, 22);
            this.TsbSaveMesAttach.Text = "Зберегти все";
            this.TsbSaveMesAttach.Click += new System.EventHandler(this.TsbSaveMesAttach_Click);
            // 
            // lvAttaches
            // 
            this.lvAttaches.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAttaches.ContextMenuStrip = this.CmsAtt;
            this.lvAttaches.LargeImageList = this.ilAttachIcons;
            this.lvAttaches.Location = new System.Drawing.Point(3, 44);
            this.lvAttaches.MultiSelect = false;
            this.lvAttaches.Name = "lvAttaches";
            this.lvAttaches.Size = new System.Drawing.Size(340, 162);
            this.lvAttaches.TabIndex = 0;
            this.lvAttaches.UseCompatibleStateImageBehavior = false;
            this.lvAttaches.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvAttaches_MouseDoubleClick);
            // 
            // ilAttachIcons
            // 
            this.ilAttachIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilAttachIcons.ImageStream")));
            this.ilAttachIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilAttachIcons.Images.SetKeyName(0, "AttachedFile.png");
            // 
            // TsmiReference
            // 
            this.TsmiReference.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiAboutTheProgram,
            this.TsmiInstructionUser});
            this.TsmiReference.Name = "TsmiReference";
            this.TsmiReference.Size = new System.Drawing.Size(61, 20);
            this.TsmiReference.Text = "Довідка";
            // 
            // TsmiAboutTheProgram
            // 
            this.TsmiAboutTheProgram.Name = "TsmiAboutTheProgram";
            this.TsmiAboutTheProgram.Size = new System.Drawing.Size(202, 22);
            this.TsmiAboutTheProgram.Text = "Про програму";
            this.TsmiAboutTheProgram.Click += new System.EventHandler(this.TsmiAboutTheProgram_Click);
            // 
            // TsmiInstructionUser
            // 
            this.TsmiInstructionUser.Name = "TsmiInstructionUser";
            this.TsmiInstructionUser.Size = new System.Drawing.Size(202, 22);
            this.TsmiInstructionUser.Text = "Інструкція користувача";
            this.TsmiInstructionUser.Click += new System.EventHandler(this.TsmiInstructionUser_Click);
            // 
            // TsmiExitProgram
            // 
            this.TsmiExitProgram.Name = "TsmiExitProgram";
            this.TsmiExitProgram.Size = new System.Drawing.Size(102, 22);
            this.TsmiExitProgram.Text = "Вихід";
            this.TsmiExitProgram.Click += new System.EventHandler(this.TsmiExitProgram_Click);
            // 
            // TsmiFile
            // 
            this.TsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiExitProgram});
            this.TsmiFile.Name = "TsmiFile";
            this.TsmiFile.Size = new System.Drawing.Size(48, 20);
            this.TsmiFile.Text = "Файл";
            // 
            // MsMainMenu
            // 
            this.MsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiFile,
            this.tsmiSettings,
            this.TsmiReference});
            this.MsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.MsMainMenu.Name = "MsMainMenu";
            this.MsMainMenu.Size = new System.Drawing.Size(887, 24);
            this.MsMainMenu.TabIndex = 11;
            this.MsMainMenu.Text = "menuStrip1";
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiProgramSettings});
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(101, 20);
            this.tsmiSettings.Text = "Налаштування";
            // 
            // tsmiProgramSettings
            // 
            this.tsmiProgramSettings.Name = "tsmiProgramSettings";
            this.tsmiProgramSettings.Size = new System.Drawing.Size(214, 22);
            this.tsmiProgramSettings.Text = "Налаштування програми";
            this.tsmiProgramSettings.Click += new System.EventHandler(this.tsmiProgramSettings_Click);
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
            // FrmMainViewED
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(887, 563);
            this.Controls.Add(this.ScMain);
            this.Controls.Add(this.MsMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMainViewED";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIT eDocumentMaster";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainViewED_FormClosed);
            this.Load += new System.EventHandler(this.FrmMainViewED_Load);
            this.Shown += new System.EventHandler(this.FrmMainViewED_Shown);
            this.GbMainMessageText.ResumeLayout(false);
            this.GbMainMessageText.PerformLayout();
            this.ScMain1.Panel2.ResumeLayout(false);
            this.ScMain1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMain1)).EndInit();
            this.ScMain1.ResumeLayout(false);
            this.TsMessage.ResumeLayout(false);
            this.TsMessage.PerformLayout();
            this.TcMain2.ResumeLayout(false);
            this.TpMain2View1.ResumeLayout(false);
            this.ScMainView.Panel1.ResumeLayout(false);
            this.ScMainView.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMainView)).EndInit();
            this.ScMainView.ResumeLayout(false);
            this.CmsDirView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain2View1)).EndInit();
            this.CmsMain2View1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BdsMain2View1)).EndInit();
            this.CmsAtt.ResumeLayout(false);
            this.ScMain.Panel1.ResumeLayout(false);
            this.ScMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMain)).EndInit();
            this.ScMain.ResumeLayout(false);
            this.ScMain2.Panel1.ResumeLayout(false);
            this.ScMain2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMain2)).EndInit();
            this.ScMain2.ResumeLayout(false);
            this.GbBodyAttachment.ResumeLayout(false);
            this.GbBodyAttachment.PerformLayout();
            this.TsMesAttachments.ResumeLayout(false);
            this.TsMesAttachments.PerformLayout();
            this.MsMainMenu.ResumeLayout(false);
            this.MsMainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox GbMainMessageText;
        private System.Windows.Forms.Label LblTopic;
        private System.Windows.Forms.Label LblMainMessageText;
        private System.Windows.Forms.RichTextBox RtbTopic;
        private System.Windows.Forms.RichTextBox RtbPostLetters;
        private System.Windows.Forms.SplitContainer ScMain1;
        private System.Windows.Forms.ToolStrip TsMessage;
        private System.Windows.Forms.ToolStripButton TsbUpdateMessage;
        private System.Windows.Forms.ToolStripButton TsbDeleteMessage;
        private System.Windows.Forms.ToolStripTextBox TstbFiltr;
        private System.Windows.Forms.ToolStripSeparator Tss2;
        private System.Windows.Forms.TabControl TcMain2;
        private System.Windows.Forms.TabPage TpMain2View1;
        private System.Windows.Forms.DataGridView DgvMain2View1;
        private System.Windows.Forms.ContextMenuStrip CmsMain2View1;
        private System.Windows.Forms.ToolStripMenuItem TsmiGetNumED;
        private System.Windows.Forms.ToolStripMenuItem TsmiViewSign;
        private System.Windows.Forms.ContextMenuStrip CmsAtt;
        private System.Windows.Forms.SplitContainer ScMain;
        private System.Windows.Forms.SplitContainer ScMain2;
        private System.Windows.Forms.GroupBox GbBodyAttachment;
        private System.Windows.Forms.ToolStrip TsMesAttachments;
        private System.Windows.Forms.ToolStripButton TsbSaveMesAttach;
        private System.Windows.Forms.ListView lvAttaches;
        private System.Windows.Forms.BindingSource BdsMain2View1;
        private System.Windows.Forms.ToolStripMenuItem TsmiReference;
        private System.Windows.Forms.ToolStripMenuItem TsmiAboutTheProgram;
        private System.Windows.Forms.ToolStripMenuItem TsmiExitProgram;
        private System.Windows.Forms.ToolStripMenuItem TsmiFile;
        private System.Windows.Forms.MenuStrip MsMainMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgramSettings;
        private System.Windows.Forms.SplitContainer ScMainView;
        private System.Windows.Forms.ToolStripMenuItem TsmiIsVerifSignAtt;
        private System.Windows.Forms.ToolStripMenuItem TsmiSaveMesAttach;
        private System.Windows.Forms.TreeView TvDirView;
        private System.Windows.Forms.ImageList IlDirView;

        private System.Windows.Forms.ImageList ilAttachIcons;
        private System.Windows.Forms.ContextMenuStrip CmsDirView;
        private System.Windows.Forms.ToolStripMenuItem TsmiRefreshDirView;
        private System.Windows.Forms.ToolStripMenuItem TsmiInstructionUser;
        private System.Windows.Forms.ImageList IlStatusMesReciever;
        private System.Windows.Forms.ToolStripMenuItem TsmiSaveMesAttachED;
        private System.Windows.Forms.ToolStripButton TsbRefreshMessage;
        private System.Windows.Forms.ToolStripSplitButton TslFind;

        #region Datagridview structure

        private System.Windows.Forms.DataGridViewTextBoxColumn SortImageStatusED;
        private System.Windows.Forms.DataGridViewImageColumn ImageStatusED;
        private System.Windows.Forms.DataGridViewTextBoxColumn StrReciever;
        private System.Windows.Forms.DataGridViewTextBoxColumn StrSender;
        private System.Windows.Forms.DataGridViewTextBoxColumn Topic;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateClient;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameTypeMes;
        private System.Windows.Forms.DataGridViewTextBoxColumn MesGuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullPathBetm;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateServer;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsReadMes;
        private System.Windows.Forms.DataGridViewImageColumn MessageCMS;
        //FurtherColumns
        private System.Windows.Forms.DataGridViewTextBoxColumn IdMesHead;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdTypeMes;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdDirTree;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTvBodyAttachment;
        private System.Windows.Forms.DataGridViewTextBoxColumn PostLetters;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdParentRef;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdGlobalRef;
        private System.Windows.Forms.DataGridViewTextBoxColumn TempMesDirName;

        #endregion

        private System.Windows.Forms.ToolStripMenuItem TsmiCreateDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiRenameDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiMoveED;
        private System.Windows.Forms.ToolStripMenuItem TsmiCopyED;
        private System.Windows.Forms.ToolStripMenuItem TsmiDeleteDir;
        private System.Windows.Forms.ToolStripMenuItem TsmiCopyPathDir;
    }
}
