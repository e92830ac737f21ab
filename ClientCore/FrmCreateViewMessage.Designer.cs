namespace ClientCore
{
    partial class FrmCreateViewMessage
    {
        /// <summary>
        /// Инициализация компонентов формы.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateViewMessage));
            this.TsMainMenu = new System.Windows.Forms.ToolStrip();
            this.TsbMainSave = new System.Windows.Forms.ToolStripButton();
            this.TsbMainSend = new System.Windows.Forms.ToolStripButton();
            this.TsbReply = new System.Windows.Forms.ToolStripButton();
            this.TsbForward = new System.Windows.Forms.ToolStripButton();
            this.TsbRedirect = new System.Windows.Forms.ToolStripButton();
            this.TsbPattern = new System.Windows.Forms.ToolStripButton();
            this.TsbIsVerifSignMes = new System.Windows.Forms.ToolStripButton();
            this.TsbEDSaveAsZip = new System.Windows.Forms.ToolStripDropDownButton();
            this.TsbEDSaveMail = new System.Windows.Forms.ToolStripMenuItem();
            this.TsbEDSaveTalvivio = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TsbMainExit = new System.Windows.Forms.ToolStripButton();
            this.ScView = new System.Windows.Forms.SplitContainer();
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.ScMainMessage = new System.Windows.Forms.SplitContainer();
            this.GbSubject = new System.Windows.Forms.GroupBox();
            this.ScTypeMessage = new System.Windows.Forms.SplitContainer();
            this.LblTypeMessage = new System.Windows.Forms.Label();
            this.TxtTypeMessage = new System.Windows.Forms.TextBox();
            this.BtnTypeMessage = new System.Windows.Forms.Button();
            this.ScInputNumED = new System.Windows.Forms.SplitContainer();
            this.LblInputNumED = new System.Windows.Forms.Label();
            this.TxtInputNumED = new System.Windows.Forms.TextBox();
            this.BtnInputNumED = new System.Windows.Forms.Button();
            this.ScReciever = new System.Windows.Forms.SplitContainer();
            this.LblReciever = new System.Windows.Forms.Label();
            this.TsMesReciever = new System.Windows.Forms.ToolStrip();
            this.TsbAddMesReciever = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteMesReciever = new System.Windows.Forms.ToolStripButton();
            this.TvReciever = new System.Windows.Forms.TreeView();
            this.LblTopic = new System.Windows.Forms.Label();
            this.TxtTopic = new System.Windows.Forms.TextBox();
            this.FlpDateClient = new System.Windows.Forms.FlowLayoutPanel();
            this.LblDateClient = new System.Windows.Forms.Label();
            this.DtpDateClient = new System.Windows.Forms.DateTimePicker();
            this.CbIsDelivOrder = new System.Windows.Forms.CheckBox();
            this.CbIsReadOrder = new System.Windows.Forms.CheckBox();
            this.ScBody = new System.Windows.Forms.SplitContainer();
            this.GbBodyAttachment = new System.Windows.Forms.GroupBox();
            this.ScListAttachment = new System.Windows.Forms.SplitContainer();
            this.TsMesAttachments = new System.Windows.Forms.ToolStrip();
            this.TsbAddMesAttach = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteMesAttach = new System.Windows.Forms.ToolStripButton();
            this.TsbSaveMesAttach = new System.Windows.Forms.ToolStripButton();
            this.lvAttach = new System.Windows.Forms.ListView();
            this.GbPostLetters = new System.Windows.Forms.GroupBox();
            this.RtbPostLetters = new System.Windows.Forms.RichTextBox();
            this.TpbSignLetters = new System.Windows.Forms.TabPage();
            this.TsSignLetters = new System.Windows.Forms.ToolStrip();
            this.TsbViewCert = new System.Windows.Forms.ToolStripButton();
            this.TsbAddSignLetters = new System.Windows.Forms.ToolStripButton();
            this.TsbDeleteSignLetters = new System.Windows.Forms.ToolStripButton();
            this.TsbCleanseAddCertif = new System.Windows.Forms.ToolStripButton();
            this.ScViewDataCertificate = new System.Windows.Forms.SplitContainer();
            this.DgvSignLetters = new System.Windows.Forms.DataGridView();
            this.IdAutoInc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SERIALNUMBER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimestampLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StrOCSPStatusCertificate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BdsSignLetters = new System.Windows.Forms.BindingSource(this.components);
            this.LblSubject = new System.Windows.Forms.Label();
            this.TxtSubject = new System.Windows.Forms.TextBox();
            this.LblSerialNumber = new System.Windows.Forms.Label();
            this.TxtSerialNumber = new System.Windows.Forms.TextBox();
            this.LblIssuer = new System.Windows.Forms.Label();
            this.TxtIssuer = new System.Windows.Forms.TextBox();
            this.GbBetweenCert = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TxtNotBefore = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.TxtNotAfter = new System.Windows.Forms.TextBox();
            this.LblCertBase64 = new System.Windows.Forms.Label();
            this.TxtCertBase64 = new System.Windows.Forms.TextBox();
            this.TpMesLogs = new System.Windows.Forms.TabPage();
            this.DgvMesLogs = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Level = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CallSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MesGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdMesHead = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BdsMesLogs = new System.Windows.Forms.BindingSource(this.components);
            this.TpHistoryED = new System.Windows.Forms.TabPage();
            this.DgvHistoryED = new System.Windows.Forms.DataGridView();
            this.DateLogED = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MessageLogED = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnClose = new System.Windows.Forms.Button();
            this.OfdAtt = new System.Windows.Forms.OpenFileDialog();
            this.FbdDirSave = new System.Windows.Forms.FolderBrowserDialog();
            this.IlStatusMesReciever = new System.Windows.Forms.ImageList(this.components);
            this.ilAttachIcons = new System.Windows.Forms.ImageList(this.components);
            this.CmsAtt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiViewSign = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiIsVerifSignAtt = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSaveMesAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSaveMesAttachED = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsRecieverResendMessage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiResendMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsView1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiViewCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
            this.ScView.Panel1.SuspendLayout();
            this.ScView.Panel2.SuspendLayout();
            this.ScView.SuspendLayout();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScMainMessage)).BeginInit();
            this.ScMainMessage.Panel1.SuspendLayout();
            this.ScMainMessage.Panel2.SuspendLayout();
            this.ScMainMessage.SuspendLayout();
            this.GbSubject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScTypeMessage)).BeginInit();
            this.ScTypeMessage.Panel1.SuspendLayout();
            this.ScTypeMessage.Panel2.SuspendLayout();
            this.ScTypeMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScInputNumED)).BeginInit();
            this.ScInputNumED.Panel1.SuspendLayout();
            this.ScInputNumED.Panel2.SuspendLayout();
            this.ScInputNumED.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScReciever)).BeginInit();
            this.ScReciever.Panel1.SuspendLayout();
            this.ScReciever.Panel2.SuspendLayout();
            this.ScReciever.SuspendLayout();
            this.TsMesReciever.SuspendLayout();
            this.FlpDateClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScBody)).BeginInit();
            this.ScBody.Panel1.SuspendLayout();
            this.ScBody.Panel2.SuspendLayout();
            this.ScBody.SuspendLayout();
            this.GbBodyAttachment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScListAttachment)).BeginInit();
            this.ScListAttachment.Panel1.SuspendLayout();
            this.ScListAttachment.Panel2.SuspendLayout();
            this.ScListAttachment.SuspendLayout();
            this.TsMesAttachments.SuspendLayout();
            this.GbPostLetters.SuspendLayout();
            this.TpbSignLetters.SuspendLayout();
            this.TsSignLetters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScViewDataCertificate)).BeginInit();
            this.ScViewDataCertificate.Panel1.SuspendLayout();
            this.ScViewDataCertificate.Panel2.SuspendLayout();
            this.ScViewDataCertificate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSignLetters)).BeginInit();
            this.GbBetweenCert.SuspendLayout();
            this.TpMesLogs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMesLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BdsMesLogs)).BeginInit();
            this.TpHistoryED.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvHistoryED)).BeginInit();
            this.CmsAtt.SuspendLayout();
            this.CmsRecieverResendMessage.SuspendLayout();
            this.CmsView1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TsMainMenu
            // 
            this.TsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbMainSave,
            this.TsbMainSend,
            this.TsbReply,
            this.TsbForward,
            this.TsbRedirect,
            this.TsbPattern,
            this.TsbIsVerifSignMes,
            this.TsbEDSaveAsZip,
            this.toolStripSeparator1,
            this.TsbMainExit});
            this.TsMainMenu.Name = "TsMainMenu";
            // 
            // TsbMainSave
            // 
            this.TsbMainSave.Image = Properties.Resources.save;
            this.TsbMainSave.Name = "TsbMainSave";
            this.TsbMainSave.Text = "Зберегти";
            this.TsbMainSave.Click += new System.EventHandler(this.TsbMainSave_Click);
            // 
            // TsbMainSend
            // 
            this.TsbMainSend.Image = Properties.Resources.SendMail;
            this.TsbMainSend.Name = "TsbMainSend";
            this.TsbMainSend.Text = "Відправити";
            this.TsbMainSend.Click += new System.EventHandler(this.TsbMainSend_Click);
            // 
            // TsbReply
            // 
            this.TsbReply.Image = Properties.Resources.Reply;
            this.TsbReply.Name = "TsbReply";
            this.TsbReply.Text = "Відповісти";
            this.TsbReply.Click += new System.EventHandler(this.TsbReply_Click);
            // 
            // TsbForward
            // 
            this.TsbForward.Image = Properties.Resources.Forvard;
            this.TsbForward.Name = "TsbForward";
            this.TsbForward.Text = "Переслати";
            this.TsbForward.Click += new System.EventHandler(this.TsbForward_Click);
            // 
            // TsbRedirect
            // 
            this.TsbRedirect.Image = Properties.Resources.Forvard;
            this.TsbRedirect.Name = "TsbRedirect";
            this.TsbRedirect.Text = "Перенаправити";
            this.TsbRedirect.Click += new System.EventHandler(this.TsbRedirect_Click);
            // 
            // TsbPattern
            // 
            this.TsbPattern.Image = Properties.Resources.doc24;
            this.TsbPattern.Name = "TsbPattern";
            this.TsbPattern.Text = "Шаблон";
            this.TsbPattern.Click += new System.EventHandler(this.TsbPattern_Click);
            // 
            // TsbIsVerifSignMes
            // 
            this.TsbIsVerifSignMes.Image = Properties.Resources.key;
            this.TsbIsVerifSignMes.Name = "TsbIsVerifSignMes";
            this.TsbIsVerifSignMes.Text = "Перевірити підписи";
            this.TsbIsVerifSignMes.Click += new System.EventHandler(this.TsbIsVerifSignMes_Click);
            // 
            // TsbEDSaveAsZip
            // 
            this.TsbEDSaveAsZip.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbEDSaveMail,
            this.TsbEDSaveTalvivio});
            this.TsbEDSaveAsZip.Name = "TsbEDSaveAsZip";
            this.TsbEDSaveAsZip.Text = "Зберегти як";
            // 
            // TsbEDSaveMail
            // 
            this.TsbEDSaveMail.Name = "TsbEDSaveMail";
            this.TsbEDSaveMail.Text = "Зберегти ЕД (архів)";
            this.TsbEDSaveMail.Click += new System.EventHandler(this.TsbEDSaveMail_Click);
            // 
            // TsbEDSaveTalvivio
            // 
            this.TsbEDSaveTalvivio.Name = "TsbEDSaveTalvivio";
            this.TsbEDSaveTalvivio.Text = "Зберегти ЕД з підписами";
            this.TsbEDSaveTalvivio.Click += new System.EventHandler(this.TsbEDSaveTalvivio_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // TsbMainExit
            // 
            this.TsbMainExit.Image = Properties.Resources.Exit;
            this.TsbMainExit.Name = "TsbMainExit";
            this.TsbMainExit.Text = "Вихід";
            this.TsbMainExit.Click += new System.EventHandler(this.TsbMainExit_Click);
            // 
            // ScView
            // 
            this.ScView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView.Name = "ScView";
            this.ScView.Panel1.Controls.Add(this.TcView);
            this.ScView.Panel2.Controls.Add(this.BtnSave);
            this.ScView.Panel2.Controls.Add(this.BtnClose);
            this.ScView.Panel2Collapsed = true;
            // 
            // TcView
            // 
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Controls.Add(this.TpbSignLetters);
            this.TcView.Controls.Add(this.TpMesLogs);
            this.TcView.Controls.Add(this.TpHistoryED);
            this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView.Name = "TcView";
            this.TcView.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TcView_Selecting);
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.ScMainMessage);
            this.TpView1.Name = "TpView1";
            this.TpView1.Text = "ЕД";
            // 
            // ScMainMessage
            // 
            this.ScMainMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScMainMessage.Name = "ScMainMessage";
            this.ScMainMessage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ScMainMessage.Panel1.Controls.Add(this.GbSubject);
            this.ScMainMessage.Panel2.Controls.Add(this.ScBody);
            this.ScMainMessage.Size = new System.Drawing.Size(890, 580);
            this.ScMainMessage.SplitterDistance = 300;
            // 
            // GbSubject
            // 
            this.GbSubject.Controls.Add(this.ScReciever);
            this.GbSubject.Controls.Add(this.LblTopic);
            this.GbSubject.Controls.Add(this.TxtTopic);
            this.GbSubject.Controls.Add(this.FlpDateClient);
            this.GbSubject.Controls.Add(this.ScInputNumED);
            this.GbSubject.Controls.Add(this.ScTypeMessage);
            this.GbSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbSubject.Name = "GbSubject";
            this.GbSubject.Text = "Реквізити ЕД";
            // 
            // ScTypeMessage
            // 
            this.ScTypeMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScTypeMessage.Name = "ScTypeMessage";
            this.ScTypeMessage.Panel1.Controls.Add(this.TxtTypeMessage);
            this.ScTypeMessage.Panel1.Controls.Add(this.BtnTypeMessage);
            this.ScTypeMessage.Panel1.Controls.Add(this.LblTypeMessage);
            this.ScTypeMessage.Panel2Collapsed = true;
            this.ScTypeMessage.Size = new System.Drawing.Size(150, 24);
            // 
            // LblTypeMessage
            // 
            this.LblTypeMessage.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblTypeMessage.Name = "LblTypeMessage";
            this.LblTypeMessage.Size = new System.Drawing.Size(110, 24);
            this.LblTypeMessage.Text = "Тип ЕД";
            // 
            // TxtTypeMessage
            // 
            this.TxtTypeMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtTypeMessage.Name = "TxtTypeMessage";
            this.TxtTypeMessage.ReadOnly = true;
            // 
            // BtnTypeMessage
            // 
            this.BtnTypeMessage.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtnTypeMessage.Name = "BtnTypeMessage";
            this.BtnTypeMessage.Size = new System.Drawing.Size(30, 24);
            this.BtnTypeMessage.Text = "...";
            this.BtnTypeMessage.Click += new System.EventHandler(this.BtnTypeMessage_MouseClick);
            // 
            // ScInputNumED
            // 
            this.ScInputNumED.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScInputNumED.Name = "ScInputNumED";
            this.ScInputNumED.Panel1Collapsed = true;
            this.ScInputNumED.Panel2.Controls.Add(this.TxtInputNumED);
            this.ScInputNumED.Panel2.Controls.Add(this.BtnInputNumED);
            this.ScInputNumED.Panel2.Controls.Add(this.LblInputNumED);
            this.ScInputNumED.Size = new System.Drawing.Size(150, 24);
            // 
            // LblInputNumED
            // 
            this.LblInputNumED.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblInputNumED.Name = "LblInputNumED";
            this.LblInputNumED.Size = new System.Drawing.Size(110, 24);
            this.LblInputNumED.Text = "Вхідний №";
            // 
            // TxtInputNumED
            // 
            this.TxtInputNumED.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtInputNumED.Name = "TxtInputNumED";
            // 
            // BtnInputNumED
            // 
            this.BtnInputNumED.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtnInputNumED.Name = "BtnInputNumED";
            this.BtnInputNumED.Size = new System.Drawing.Size(80, 24);
            this.BtnInputNumED.Text = "Присвоїти";
            this.BtnInputNumED.Click += new System.EventHandler(this.BtnInputNumED_MouseClick);
            // 
            // ScReciever
            // 
            this.ScReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScReciever.Name = "ScReciever";
            this.ScReciever.Panel1.Controls.Add(this.TvReciever);
            this.ScReciever.Panel1.Controls.Add(this.TsMesReciever);
            this.ScReciever.Panel1.Controls.Add(this.LblReciever);
            this.ScReciever.Panel2Collapsed = true;
            // 
            // LblReciever
            // 
            this.LblReciever.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblReciever.Name = "LblReciever";
            this.LblReciever.Size = new System.Drawing.Size(100, 16);
            this.LblReciever.Text = "Одержувачі";
            // 
            // TsMesReciever
            // 
            this.TsMesReciever.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbAddMesReciever,
            this.TsbDeleteMesReciever});
            this.TsMesReciever.Name = "TsMesReciever";
            // 
            // TsbAddMesReciever
            // 
            this.TsbAddMesReciever.Image = Properties.Resources.add;
            this.TsbAddMesReciever.Name = "TsbAddMesReciever";
            this.TsbAddMesReciever.Text = "Додати одержувача";
            this.TsbAddMesReciever.Click += new System.EventHandler(this.TsbAddMesReciever_Click);
            // 
            // TsbDeleteMesReciever
            // 
            this.TsbDeleteMesReciever.Image = Properties.Resources.delete16;
            this.TsbDeleteMesReciever.Name = "TsbDeleteMesReciever";
            this.TsbDeleteMesReciever.Text = "Видалити одержувача";
            this.TsbDeleteMesReciever.Click += new System.EventHandler(this.TsbDeleteMesReciever_Click);
            // 
            // TvReciever
            // 
            this.TvReciever.ContextMenuStrip = this.CmsRecieverResendMessage;
            this.TvReciever.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TvReciever.HideSelection = false;
            this.TvReciever.ImageList = this.IlStatusMesReciever;
            this.TvReciever.Name = "TvReciever";
            this.TvReciever.ShowNodeToolTips = true;
            // 
            // LblTopic
            // 
            this.LblTopic.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LblTopic.Name = "LblTopic";
            this.LblTopic.Size = new System.Drawing.Size(100, 16);
            this.LblTopic.Text = "Тема";
            // 
            // TxtTopic
            // 
            this.TxtTopic.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TxtTopic.Name = "TxtTopic";
            // 
            // FlpDateClient
            // 
            this.FlpDateClient.Controls.Add(this.LblDateClient);
            this.FlpDateClient.Controls.Add(this.DtpDateClient);
            this.FlpDateClient.Controls.Add(this.CbIsDelivOrder);
            this.FlpDateClient.Controls.Add(this.CbIsReadOrder);
            this.FlpDateClient.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FlpDateClient.Name = "FlpDateClient";
            this.FlpDateClient.Size = new System.Drawing.Size(200, 28);
            // 
            // LblDateClient
            // 
            this.LblDateClient.AutoSize = true;
            this.LblDateClient.Name = "LblDateClient";
            this.LblDateClient.Text = "Дата ЕД";
            // 
            // DtpDateClient
            // 
            this.DtpDateClient.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.DtpDateClient.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtpDateClient.Name = "DtpDateClient";
            this.DtpDateClient.CloseUp += new System.EventHandler(this.DtpDateClient_CloseUp);
            // 
            // CbIsDelivOrder
            // 
            this.CbIsDelivOrder.AutoSize = true;
            this.CbIsDelivOrder.Name = "CbIsDelivOrder";
            this.CbIsDelivOrder.Text = "Повідомлення про доставку";
            // 
            // CbIsReadOrder
            // 
            this.CbIsReadOrder.AutoSize = true;
            this.CbIsReadOrder.Name = "CbIsReadOrder";
            this.CbIsReadOrder.Text = "Повідомлення про прочитання";
            // 
            // ScBody
            // 
            this.ScBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScBody.Name = "ScBody";
            this.ScBody.Panel1.Controls.Add(this.GbBodyAttachment);
            this.ScBody.Panel2.Controls.Add(this.GbPostLetters);
            // 
            // GbBodyAttachment
            // 
            this.GbBodyAttachment.Controls.Add(this.ScListAttachment);
            this.GbBodyAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbBodyAttachment.Name = "GbBodyAttachment";
            this.GbBodyAttachment.Text = "Вкладення";
            // 
            // ScListAttachment
            // 
            this.ScListAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScListAttachment.Name = "ScListAttachment";
            this.ScListAttachment.Panel1.Controls.Add(this.lvAttach);
            this.ScListAttachment.Panel1.Controls.Add(this.TsMesAttachments);
            this.ScListAttachment.Panel2Collapsed = true;
            // 
            // TsMesAttachments
            // 
            this.TsMesAttachments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbAddMesAttach,
            this.TsbDeleteMesAttach,
            this.TsbSaveMesAttach});
            this.TsMesAttachments.Name = "TsMesAttachments";
            // 
            // TsbAddMesAttach
            // 
            this.TsbAddMesAttach.Image = Properties.Resources.add;
            this.TsbAddMesAttach.Name = "TsbAddMesAttach";
            this.TsbAddMesAttach.Text = "Додати вкладення";
            this.TsbAddMesAttach.Click += new System.EventHandler(this.TsbAddMesAttach_Click);
            // 
            // TsbDeleteMesAttach
            // 
            this.TsbDeleteMesAttach.Image = Properties.Resources.delete16;
            this.TsbDeleteMesAttach.Name = "TsbDeleteMesAttach";
            this.TsbDeleteMesAttach.Text = "Видалити вкладення";
            this.TsbDeleteMesAttach.Click += new System.EventHandler(this.TsbDeleteMesAttach_Click);
            // 
            // TsbSaveMesAttach
            // 
            this.TsbSaveMesAttach.Image = Properties.Resources.save;
            this.TsbSaveMesAttach.Name = "TsbSaveMesAttach";
            this.TsbSaveMesAttach.Text = "Зберегти вкладення";
            this.TsbSaveMesAttach.Click += new System.EventHandler(this.TsbSaveMesAttach_Click);
            // 
            // lvAttach
            // 
            this.lvAttach.ContextMenuStrip = this.CmsAtt;
            this.lvAttach.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAttach.LargeImageList = this.ilAttachIcons;
            this.lvAttach.MultiSelect = false;
            this.lvAttach.Name = "lvAttach";
            this.lvAttach.StateImageList = this.IlStatusMesReciever;
            this.lvAttach.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvAttach_MouseDoubleClick);
            // 
            // GbPostLetters
            // 
            this.GbPostLetters.Controls.Add(this.RtbPostLetters);
            this.GbPostLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbPostLetters.Name = "GbPostLetters";
            this.GbPostLetters.Text = "Текст листа";
            // 
            // RtbPostLetters
            // 
            this.RtbPostLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RtbPostLetters.Name = "RtbPostLetters";
            // 
            // TpbSignLetters
            // 
            this.TpbSignLetters.Controls.Add(this.ScViewDataCertificate);
            this.TpbSignLetters.Controls.Add(this.TsSignLetters);
            this.TpbSignLetters.Name = "TpbSignLetters";
            this.TpbSignLetters.Text = "Підписи ЕД";
            // 
            // TsSignLetters
            // 
            this.TsSignLetters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbViewCert,
            this.TsbAddSignLetters,
            this.TsbDeleteSignLetters,
            this.TsbCleanseAddCertif});
            this.TsSignLetters.Name = "TsSignLetters";
            // 
            // TsbViewCert
            // 
            this.TsbViewCert.Image = Properties.Resources.key;
            this.TsbViewCert.Name = "TsbViewCert";
            this.TsbViewCert.Text = "Перегляд сертифіката";
            this.TsbViewCert.Click += new System.EventHandler(this.TsbViewCert_Click);
            // 
            // TsbAddSignLetters
            // 
            this.TsbAddSignLetters.Image = Properties.Resources.add;
            this.TsbAddSignLetters.Name = "TsbAddSignLetters";
            this.TsbAddSignLetters.Text = "Додати підпис";
            this.TsbAddSignLetters.Click += new System.EventHandler(this.TsbAddSignLetters_Click);
            // 
            // TsbDeleteSignLetters
            // 
            this.TsbDeleteSignLetters.Image = Properties.Resources.delete16;
            this.TsbDeleteSignLetters.Name = "TsbDeleteSignLetters";
            this.TsbDeleteSignLetters.Text = "Видалити підпис";
            this.TsbDeleteSignLetters.Click += new System.EventHandler(this.TsbDeleteSignLetters_Click);
            // 
            // TsbCleanseAddCertif
            // 
            this.TsbCleanseAddCertif.Image = Properties.Resources.refresh;
            this.TsbCleanseAddCertif.Name = "TsbCleanseAddCertif";
            this.TsbCleanseAddCertif.Text = "Очистити сертифікати печаток";
            this.TsbCleanseAddCertif.Click += new System.EventHandler(this.TsbCleanseAddCertif_Click);
            // 
            // ScViewDataCertificate
            // 
            this.ScViewDataCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScViewDataCertificate.Name = "ScViewDataCertificate";
            this.ScViewDataCertificate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ScViewDataCertificate.Panel1.Controls.Add(this.DgvSignLetters);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtCertBase64);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblCertBase64);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.GbBetweenCert);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtIssuer);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblIssuer);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtSerialNumber);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblSerialNumber);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.TxtSubject);
            this.ScViewDataCertificate.Panel2.Controls.Add(this.LblSubject);
            // 
            // DgvSignLetters
            // 
            this.DgvSignLetters.AllowUserToAddRows = false;
            this.DgvSignLetters.AllowUserToDeleteRows = false;
            this.DgvSignLetters.AutoGenerateColumns = false;
            this.DgvSignLetters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DgvSignLetters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdAutoInc,
            this.CN,
            this.SERIALNUMBER,
            this.Timestamp,
            this.TimestampLocal,
            this.StrOCSPStatusCertificate});
            this.DgvSignLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvSignLetters.MultiSelect = false;
            this.DgvSignLetters.Name = "DgvSignLetters";
            this.DgvSignLetters.ReadOnly = true;
            this.DgvSignLetters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvSignLetters.ContextMenuStrip = this.CmsView1;
            this.DgvSignLetters.DataSource = this.BdsSignLetters;
            this.DgvSignLetters.SelectionChanged += new System.EventHandler(this.DgvSignLetters_SelectionChanged);
            // 
            // IdAutoInc
            // 
            this.IdAutoInc.DataPropertyName = "IdAutoInc";
            this.IdAutoInc.HeaderText = "№";
            this.IdAutoInc.Name = "IdAutoInc";
            this.IdAutoInc.Visible = false;
            // 
            // CN
            // 
            this.CN.DataPropertyName = "CN";
            this.CN.HeaderText = "Підписант";
            this.CN.Name = "CN";
            // 
            // SERIALNUMBER
            // 
            this.SERIALNUMBER.DataPropertyName = "SERIALNUMBER";
            this.SERIALNUMBER.HeaderText = "Серійний номер";
            this.SERIALNUMBER.Name = "SERIALNUMBER";
            // 
            // Timestamp
            // 
            this.Timestamp.DataPropertyName = "Timestamp";
            this.Timestamp.HeaderText = "Час підпису";
            this.Timestamp.Name = "Timestamp";
            // 
            // TimestampLocal
            // 
            this.TimestampLocal.DataPropertyName = "TimestampLocal";
            this.TimestampLocal.HeaderText = "Локальний час";
            this.TimestampLocal.Name = "TimestampLocal";
            // 
            // StrOCSPStatusCertificate
            // 
            this.StrOCSPStatusCertificate.DataPropertyName = "StrOCSPStatusCertificate";
            this.StrOCSPStatusCertificate.HeaderText = "Статус сертифіката";
            this.StrOCSPStatusCertificate.Name = "StrOCSPStatusCertificate";
            // 
            // LblSubject
            // 
            this.LblSubject.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblSubject.Name = "LblSubject";
            this.LblSubject.Size = new System.Drawing.Size(100, 16);
            this.LblSubject.Text = "Власник";
            // 
            // TxtSubject
            // 
            this.TxtSubject.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtSubject.Name = "TxtSubject";
            this.TxtSubject.ReadOnly = true;
            // 
            // LblSerialNumber
            // 
            this.LblSerialNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblSerialNumber.Name = "LblSerialNumber";
            this.LblSerialNumber.Size = new System.Drawing.Size(100, 16);
            this.LblSerialNumber.Text = "Серійний номер";
            // 
            // TxtSerialNumber
            // 
            this.TxtSerialNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtSerialNumber.Name = "TxtSerialNumber";
            this.TxtSerialNumber.ReadOnly = true;
            // 
            // LblIssuer
            // 
            this.LblIssuer.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblIssuer.Name = "LblIssuer";
            this.LblIssuer.Size = new System.Drawing.Size(100, 16);
            this.LblIssuer.Text = "Видавець";
            // 
            // TxtIssuer
            // 
            this.TxtIssuer.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtIssuer.Name = "TxtIssuer";
            this.TxtIssuer.ReadOnly = true;
            // 
            // GbBetweenCert
            // 
            this.GbBetweenCert.Controls.Add(this.TxtNotAfter);
            this.GbBetweenCert.Controls.Add(this.label9);
            this.GbBetweenCert.Controls.Add(this.TxtNotBefore);
            this.GbBetweenCert.Controls.Add(this.label8);
            this.GbBetweenCert.Dock = System.Windows.Forms.DockStyle.Top;
            this.GbBetweenCert.Name = "GbBetweenCert";
            this.GbBetweenCert.Size = new System.Drawing.Size(200, 100);
            this.GbBetweenCert.Text = "Термін дії";
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Top;
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 16);
            this.label8.Text = "з";
            // 
            // TxtNotBefore
            // 
            this.TxtNotBefore.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtNotBefore.Name = "TxtNotBefore";
            this.TxtNotBefore.ReadOnly = true;
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Top;
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 16);
            this.label9.Text = "по";
            // 
            // TxtNotAfter
            // 
            this.TxtNotAfter.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtNotAfter.Name = "TxtNotAfter";
            this.TxtNotAfter.ReadOnly = true;
            // 
            // LblCertBase64
            // 
            this.LblCertBase64.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblCertBase64.Name = "LblCertBase64";
            this.LblCertBase64.Size = new System.Drawing.Size(100, 16);
            this.LblCertBase64.Text = "Сертифікат (Base64)";
            // 
            // TxtCertBase64
            // 
            this.TxtCertBase64.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtCertBase64.Multiline = true;
            this.TxtCertBase64.Name = "TxtCertBase64";
            this.TxtCertBase64.ReadOnly = true;
            this.TxtCertBase64.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtCertBase64.Size = new System.Drawing.Size(100, 60);
            // 
            // TpMesLogs
            // 
            this.TpMesLogs.Controls.Add(this.DgvMesLogs);
            this.TpMesLogs.Name = "TpMesLogs";
            this.TpMesLogs.Text = "Журнал ЕД";
            // 
            // DgvMesLogs
            // 
            this.DgvMesLogs.AllowUserToAddRows = false;
            this.DgvMesLogs.AllowUserToDeleteRows = false;
            this.DgvMesLogs.AutoGenerateColumns = false;
            this.DgvMesLogs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DgvMesLogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.Date,
            this.Level,
            this.Message,
            this.CallSite,
            this.MesGuid,
            this.IdMesHead});
            this.DgvMesLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvMesLogs.MultiSelect = false;
            this.DgvMesLogs.Name = "DgvMesLogs";
            this.DgvMesLogs.ReadOnly = true;
            this.DgvMesLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DgvMesLogs.DataSource = this.BdsMesLogs;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.Visible = false;
            // 
            // Date
            // 
            this.Date.DataPropertyName = "Date";
            this.Date.HeaderText = "Дата";
            this.Date.Name = "Date";
            // 
            // Level
            // 
            this.Level.DataPropertyName = "Level";
            this.Level.HeaderText = "Рівень";
            this.Level.Name = "Level";
            // 
            // Message
            // 
            this.Message.DataPropertyName = "Message";
            this.Message.HeaderText = "Повідомлення";
            this.Message.Name = "Message";
            // 
            // CallSite
            // 
            this.CallSite.DataPropertyName = "CallSite";
            this.CallSite.HeaderText = "Місце";
            this.CallSite.Name = "CallSite";
            this.CallSite.Visible = false;
            // 
            // MesGuid
            // 
            this.MesGuid.DataPropertyName = "MesGuid";
            this.MesGuid.HeaderText = "GUID";
            this.MesGuid.Name = "MesGuid";
            this.MesGuid.Visible = false;
            // 
            // IdMesHead
            // 
            this.IdMesHead.DataPropertyName = "IdMesHead";
            this.IdMesHead.HeaderText = "ID";
            this.IdMesHead.Name = "IdMesHead";
            this.IdMesHead.Visible = false;
            // 
            // TpHistoryED
            // 
            this.TpHistoryED.Controls.Add(this.DgvHistoryED);
            this.TpHistoryED.Name = "TpHistoryED";
            this.TpHistoryED.Text = "Історія ЕД";
            // 
            // DgvHistoryED
            // 
            this.DgvHistoryED.AllowUserToAddRows = false;
            this.DgvHistoryED.AllowUserToDeleteRows = false;
            this.DgvHistoryED.AutoGenerateColumns = false;
            this.DgvHistoryED.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DgvHistoryED.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DateLogED,
            this.MessageLogED});
            this.DgvHistoryED.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvHistoryED.MultiSelect = false;
            this.DgvHistoryED.Name = "DgvHistoryED";
            this.DgvHistoryED.ReadOnly = true;
            this.DgvHistoryED.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // DateLogED
            // 
            this.DateLogED.DataPropertyName = "DateLogED";
            this.DateLogED.HeaderText = "Дата";
            this.DateLogED.Name = "DateLogED";
            // 
            // MessageLogED
            // 
            this.MessageLogED.DataPropertyName = "MessageLogED";
            this.MessageLogED.HeaderText = "Подія";
            this.MessageLogED.Name = "MessageLogED";
            // 
            // BtnSave
            // 
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.Visible = false;
            // 
            // BtnClose
            // 
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Text = "Закрити";
            this.BtnClose.Visible = false;
            // 
            // OfdAtt
            // 
            this.OfdAtt.Multiselect = true;
            this.OfdAtt.Title = "Вкладення";
            // 
            // IlStatusMesReciever
            // 
            this.IlStatusMesReciever.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IlStatusMesReciever.ImageStream")));
            this.IlStatusMesReciever.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilAttachIcons
            // 
            this.ilAttachIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilAttachIcons.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // CmsAtt
            // 
            this.CmsAtt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewSign,
            this.TsmiIsVerifSignAtt,
            this.TsmiSaveMesAttach,
            this.TsmiSaveMesAttachED});
            this.CmsAtt.Name = "CmsAtt";
            // 
            // TsmiViewSign
            // 
            this.TsmiViewSign.Name = "TsmiViewSign";
            this.TsmiViewSign.Text = "Перегляд підписів вкладення";
            this.TsmiViewSign.Click += new System.EventHandler(this.TsmiViewSign_Click);
            // 
            // TsmiIsVerifSignAtt
            // 
            this.TsmiIsVerifSignAtt.Name = "TsmiIsVerifSignAtt";
            this.TsmiIsVerifSignAtt.Text = "Перевірити підпис вкладення";
            this.TsmiIsVerifSignAtt.Click += new System.EventHandler(this.TsmiIsVerifSignAtt_Click);
            // 
            // TsmiSaveMesAttach
            // 
            this.TsmiSaveMesAttach.Name = "TsmiSaveMesAttach";
            this.TsmiSaveMesAttach.Text = "Зберегти вкладення";
            this.TsmiSaveMesAttach.Click += new System.EventHandler(this.TsmiSaveMesAttach_Click);
            // 
            // TsmiSaveMesAttachED
            // 
            this.TsmiSaveMesAttachED.Name = "TsmiSaveMesAttachED";
            this.TsmiSaveMesAttachED.Text = "Зберегти вкладення з підписом";
            this.TsmiSaveMesAttachED.Click += new System.EventHandler(this.TsmiSaveMesAttachED_Click);
            // 
            // CmsRecieverResendMessage
            // 
            this.CmsRecieverResendMessage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiResendMessage});
            this.CmsRecieverResendMessage.Name = "CmsRecieverResendMessage";
            // 
            // TsmiResendMessage
            // 
            this.TsmiResendMessage.Name = "TsmiResendMessage";
            this.TsmiResendMessage.Text = "Відправити повторно";
            this.TsmiResendMessage.Click += new System.EventHandler(this.TsmiResendMessage_Click);
            // 
            // CmsView1
            // 
            this.CmsView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiViewCertificate});
            this.CmsView1.Name = "CmsView1";
            // 
            // TsmiViewCertificate
            // 
            this.TsmiViewCertificate.Name = "TsmiViewCertificate";
            this.TsmiViewCertificate.Text = "Перегляд сертифіката";
            this.TsmiViewCertificate.Click += new System.EventHandler(this.TsmiViewCertificate_Click);
            // 
            // FrmCreateViewMessage
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.ScView);
            this.Controls.Add(this.TsMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmCreateViewMessage";
            this.Text = "Електронний документ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCreateViewMessage_FormClosing);
            this.Load += new System.EventHandler(this.FrmCreateViewMessage_Load);
            this.Shown += new System.EventHandler(this.FrmCreateViewMessage_Shown);
            this.CmsView1.ResumeLayout(false);
            this.CmsRecieverResendMessage.ResumeLayout(false);
            this.CmsAtt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvHistoryED)).EndInit();
            this.TpHistoryED.ResumeLayout(false);
            this.TpHistoryED.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsMesLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMesLogs)).EndInit();
            this.TpMesLogs.ResumeLayout(false);
            this.TpMesLogs.PerformLayout();
            this.GbBetweenCert.ResumeLayout(false);
            this.GbBetweenCert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsSignLetters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSignLetters)).EndInit();
            this.ScViewDataCertificate.Panel1.ResumeLayout(false);
            this.ScViewDataCertificate.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScViewDataCertificate)).EndInit();
            this.ScViewDataCertificate.ResumeLayout(false);
            this.TsSignLetters.ResumeLayout(false);
            this.TsSignLetters.PerformLayout();
            this.TpbSignLetters.ResumeLayout(false);
            this.TpbSignLetters.PerformLayout();
            this.GbPostLetters.ResumeLayout(false);
            this.GbPostLetters.PerformLayout();
            this.TsMesAttachments.ResumeLayout(false);
            this.TsMesAttachments.PerformLayout();
            this.ScListAttachment.Panel1.ResumeLayout(false);
            this.ScListAttachment.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScListAttachment)).EndInit();
            this.ScListAttachment.ResumeLayout(false);
            this.GbBodyAttachment.ResumeLayout(false);
            this.GbBodyAttachment.PerformLayout();
            this.ScBody.Panel1.ResumeLayout(false);
            this.ScBody.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScBody)).EndInit();
            this.ScBody.ResumeLayout(false);
            this.FlpDateClient.ResumeLayout(false);
            this.FlpDateClient.PerformLayout();
            this.TsMesReciever.ResumeLayout(false);
            this.TsMesReciever.PerformLayout();
            this.ScReciever.Panel1.ResumeLayout(false);
            this.ScReciever.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScReciever)).EndInit();
            this.ScReciever.ResumeLayout(false);
            this.ScInputNumED.Panel1.ResumeLayout(false);
            this.ScInputNumED.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScInputNumED)).EndInit();
            this.ScInputNumED.ResumeLayout(false);
            this.ScTypeMessage.Panel1.ResumeLayout(false);
            this.ScTypeMessage.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScTypeMessage)).EndInit();
            this.ScTypeMessage.ResumeLayout(false);
            this.GbSubject.ResumeLayout(false);
            this.GbSubject.PerformLayout();
            this.ScMainMessage.Panel1.ResumeLayout(false);
            this.ScMainMessage.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScMainMessage)).EndInit();
            this.ScMainMessage.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            this.TpView1.PerformLayout();
            this.TcView.ResumeLayout(false);
            this.ScView.Panel1.ResumeLayout(false);
            this.ScView.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
            this.ScView.ResumeLayout(false);
            this.TsMainMenu.ResumeLayout(false);
            this.TsMainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel FlpDateClient;
    }
}
