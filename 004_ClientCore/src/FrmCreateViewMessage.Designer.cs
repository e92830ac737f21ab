using System.Drawing;
using System.Windows.Forms;
using ClientCore.Properties;

namespace ClientCore
{
    public partial class FrmCreateViewMessage
    {
        // Written anew (the designer part was missing): every control, menu item and event handler
        // the other parts of the form use, in a plain layout.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateViewMessage));
            TsMainMenu = new ToolStrip(); TsbMainSave = new ToolStripButton(); TsbMainSend = new ToolStripButton();
            TsbReply = new ToolStripButton(); TsbForward = new ToolStripButton(); TsbRedirect = new ToolStripButton();
            TsbPattern = new ToolStripButton(); TsbIsVerifSignMes = new ToolStripButton(); TsbEDSaveAsZip = new ToolStripDropDownButton();
            TsbEDSaveMail = new ToolStripMenuItem(); TsbEDSaveTalvivio = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator(); TsbMainExit = new ToolStripButton();
            ScView = new SplitContainer(); TcView = new TabControl(); TpView1 = new TabPage(); TpbSignLetters = new TabPage();
            TpMesLogs = new TabPage(); TpHistoryED = new TabPage(); BtnSave = new Button(); BtnClose = new Button();
            ScMainMessage = new SplitContainer(); GbSubject = new GroupBox(); ScTypeMessage = new SplitContainer();
            LblTypeMessage = new Label(); TxtTypeMessage = new TextBox(); BtnTypeMessage = new Button();
            ScInputNumED = new SplitContainer(); LblInputNumED = new Label(); TxtInputNumED = new TextBox(); BtnInputNumED = new Button();
            ScReciever = new SplitContainer(); LblReciever = new Label(); TsMesReciever = new ToolStrip();
            TsbAddMesReciever = new ToolStripButton(); TsbDeleteMesReciever = new ToolStripButton(); TvReciever = new TreeView();
            LblTopic = new Label(); TxtTopic = new TextBox(); LblDateClient = new Label(); DtpDateClient = new DateTimePicker();
            CbIsDelivOrder = new CheckBox(); CbIsReadOrder = new CheckBox();
            ScBody = new SplitContainer(); GbBodyAttachment = new GroupBox(); ScListAttachment = new SplitContainer();
            TsMesAttachments = new ToolStrip(); TsbAddMesAttach = new ToolStripButton(); TsbDeleteMesAttach = new ToolStripButton();
            TsbSaveMesAttach = new ToolStripButton(); lvAttach = new ListView(); GbPostLetters = new GroupBox(); RtbPostLetters = new RichTextBox();
            TsSignLetters = new ToolStrip(); TsbViewCert = new ToolStripButton(); TsbAddSignLetters = new ToolStripButton();
            TsbDeleteSignLetters = new ToolStripButton(); TsbCleanseAddCertif = new ToolStripButton();
            ScViewDataCertificate = new SplitContainer(); DgvSignLetters = new DataGridView(); BdsSignLetters = new BindingSource(components);
            LblSubject = new Label(); TxtSubject = new TextBox(); LblSerialNumber = new Label(); TxtSerialNumber = new TextBox();
            LblIssuer = new Label(); TxtIssuer = new TextBox(); GbBetweenCert = new GroupBox(); label8 = new Label(); label9 = new Label();
            TxtNotBefore = new TextBox(); TxtNotAfter = new TextBox(); LblCertBase64 = new Label(); TxtCertBase64 = new TextBox();
            DgvMesLogs = new DataGridView(); BdsMesLogs = new BindingSource(components); DgvHistoryED = new DataGridView();
            OfdAtt = new OpenFileDialog(); FbdDirSave = new FolderBrowserDialog();
            IlStatusMesReciever = new ImageList(components); ilAttachIcons = new ImageList(components);
            CmsAtt = new ContextMenuStrip(components); TsmiViewSign = new ToolStripMenuItem(); TsmiIsVerifSignAtt = new ToolStripMenuItem();
            TsmiSaveMesAttach = new ToolStripMenuItem(); TsmiSaveMesAttachED = new ToolStripMenuItem();
            CmsRecieverResendMessage = new ContextMenuStrip(components); TsmiResendMessage = new ToolStripMenuItem();
            CmsView1 = new ContextMenuStrip(components); TsmiViewCertificate = new ToolStripMenuItem();
            IdAutoInc = Col("IdAutoInc", "№", false); CN = Col("CN", "Підписант"); SERIALNUMBER = Col("SERIALNUMBER", "Серійний номер");
            Timestamp = Col("Timestamp", "Час підпису"); TimestampLocal = Col("TimestampLocal", "Локальний час");
            StrOCSPStatusCertificate = Col("StrOCSPStatusCertificate", "Статус сертифіката");
            id = Col("id", "id", false); Date = Col("Date", "Дата"); Level = Col("Level", "Рівень"); Message = Col("Message", "Повідомлення");
            CallSite = Col("CallSite", "Місце", false); MesGuid = Col("MesGuid", "GUID", false); IdMesHead = Col("IdMesHead", "ID", false);
            DateLogED = Col("DateLogED", "Дата"); MessageLogED = Col("MessageLogED", "Подія");
            SuspendLayout();

            // Main menu
            Btn(TsbMainSave, "Зберегти", Resources.save, TsbMainSave_Click); Btn(TsbMainSend, "Відправити", Resources.SendMail, TsbMainSend_Click);
            Btn(TsbReply, "Відповісти", Resources.Reply, TsbReply_Click); Btn(TsbForward, "Переслати", Resources.Forvard, TsbForward_Click);
            Btn(TsbRedirect, "Перенаправити", Resources.Forvard, TsbRedirect_Click); Btn(TsbPattern, "Шаблон", Resources.doc24, TsbPattern_Click);
            Btn(TsbIsVerifSignMes, "Перевірити підписи", Resources.key, TsbIsVerifSignMes_Click);
            TsbEDSaveMail.Text = "Зберегти ЕД (архів)"; TsbEDSaveMail.Click += TsbEDSaveMail_Click;
            TsbEDSaveTalvivio.Text = "Зберегти ЕД з підписами"; TsbEDSaveTalvivio.Click += TsbEDSaveTalvivio_Click;
            TsbEDSaveAsZip.Text = "Зберегти як"; TsbEDSaveAsZip.DropDownItems.AddRange(new ToolStripItem[] { TsbEDSaveMail, TsbEDSaveTalvivio });
            Btn(TsbMainExit, "Вихід", Resources.Exit, TsbMainExit_Click);
            TsMainMenu.Items.AddRange(new ToolStripItem[] { TsbMainSave, TsbMainSend, TsbReply, TsbForward, TsbRedirect, TsbPattern,
                TsbIsVerifSignMes, TsbEDSaveAsZip, toolStripSeparator1, TsbMainExit });

            // Header: type, input number, recipients, topic, date, receipt flags
            LblTypeMessage.Text = "Тип ЕД"; LblTypeMessage.Dock = DockStyle.Left; LblTypeMessage.Width = 110;
            TxtTypeMessage.ReadOnly = true; TxtTypeMessage.Dock = DockStyle.Fill;
            BtnTypeMessage.Text = "..."; BtnTypeMessage.Dock = DockStyle.Right; BtnTypeMessage.Width = 30; BtnTypeMessage.MouseClick += BtnTypeMessage_MouseClick;
            ScTypeMessage.Dock = DockStyle.Top; ScTypeMessage.Height = 24; ScTypeMessage.Panel2Collapsed = true;
            ScTypeMessage.Panel1.Controls.AddRange(new Control[] { TxtTypeMessage, BtnTypeMessage, LblTypeMessage });
            LblInputNumED.Text = "Вхідний №"; LblInputNumED.Dock = DockStyle.Left; LblInputNumED.Width = 110;
            TxtInputNumED.Dock = DockStyle.Fill; BtnInputNumED.Text = "Присвоїти"; BtnInputNumED.Dock = DockStyle.Right; BtnInputNumED.Width = 80;
            BtnInputNumED.MouseClick += BtnInputNumED_MouseClick;
            ScInputNumED.Dock = DockStyle.Top; ScInputNumED.Height = 24; ScInputNumED.Panel1Collapsed = true;
            ScInputNumED.Panel2.Controls.AddRange(new Control[] { TxtInputNumED, BtnInputNumED, LblInputNumED });
            LblReciever.Text = "Одержувачі"; LblReciever.Dock = DockStyle.Top; LblReciever.Height = 16;
            Btn(TsbAddMesReciever, "Додати одержувача", Resources.add, TsbAddMesReciever_Click);
            Btn(TsbDeleteMesReciever, "Видалити одержувача", Resources.delete16, TsbDeleteMesReciever_Click);
            TsMesReciever.Items.AddRange(new ToolStripItem[] { TsbAddMesReciever, TsbDeleteMesReciever });
            TsmiResendMessage.Text = "Відправити повторно"; TsmiResendMessage.Click += TsmiResendMessage_Click;
            CmsRecieverResendMessage.Items.Add(TsmiResendMessage);
            TvReciever.Dock = DockStyle.Fill; TvReciever.ImageList = IlStatusMesReciever; TvReciever.ShowNodeToolTips = true;
            TvReciever.ContextMenuStrip = CmsRecieverResendMessage; TvReciever.HideSelection = false;
            ScReciever.Dock = DockStyle.Fill; ScReciever.Panel2Collapsed = true;
            ScReciever.Panel1.Controls.AddRange(new Control[] { TvReciever, TsMesReciever, LblReciever });
            LblTopic.Text = "Тема"; LblTopic.Dock = DockStyle.Bottom; LblTopic.Height = 16; TxtTopic.Dock = DockStyle.Bottom;
            LblDateClient.Text = "Дата ЕД"; LblDateClient.AutoSize = true;
            DtpDateClient.Format = DateTimePickerFormat.Custom; DtpDateClient.CustomFormat = "dd.MM.yyyy HH:mm:ss"; DtpDateClient.CloseUp += DtpDateClient_CloseUp;
            CbIsDelivOrder.Text = "Повідомлення про доставку"; CbIsDelivOrder.AutoSize = true;
            CbIsReadOrder.Text = "Повідомлення про прочитання"; CbIsReadOrder.AutoSize = true;
            var flags = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28 };
            flags.Controls.AddRange(new Control[] { LblDateClient, DtpDateClient, CbIsDelivOrder, CbIsReadOrder });
            GbSubject.Text = "Реквізити ЕД"; GbSubject.Dock = DockStyle.Fill;
            GbSubject.Controls.AddRange(new Control[] { ScReciever, LblTopic, TxtTopic, flags, ScInputNumED, ScTypeMessage });

            // Body: attachments and text
            Btn(TsbAddMesAttach, "Додати вкладення", Resources.add, TsbAddMesAttach_Click);
            Btn(TsbDeleteMesAttach, "Видалити вкладення", Resources.delete16, TsbDeleteMesAttach_Click);
            Btn(TsbSaveMesAttach, "Зберегти вкладення", Resources.save, TsbSaveMesAttach_Click);
            TsMesAttachments.Items.AddRange(new ToolStripItem[] { TsbAddMesAttach, TsbDeleteMesAttach, TsbSaveMesAttach });
            TsmiViewSign.Text = "Перегляд підписів вкладення"; TsmiViewSign.Click += TsmiViewSign_Click;
            TsmiIsVerifSignAtt.Text = "Перевірити підпис вкладення"; TsmiIsVerifSignAtt.Click += TsmiIsVerifSignAtt_Click;
            TsmiSaveMesAttach.Text = "Зберегти вкладення"; TsmiSaveMesAttach.Click += TsmiSaveMesAttach_Click;
            TsmiSaveMesAttachED.Text = "Зберегти вкладення з підписом"; TsmiSaveMesAttachED.Click += TsmiSaveMesAttachED_Click;
            CmsAtt.Items.AddRange(new ToolStripItem[] { TsmiViewSign, TsmiIsVerifSignAtt, TsmiSaveMesAttach, TsmiSaveMesAttachED });
            ilAttachIcons.ImageSize = new Size(32, 32); ilAttachIcons.ColorDepth = ColorDepth.Depth32Bit;
            lvAttach.Dock = DockStyle.Fill; lvAttach.LargeImageList = ilAttachIcons; lvAttach.StateImageList = IlStatusMesReciever;
            lvAttach.ContextMenuStrip = CmsAtt; lvAttach.MultiSelect = false; lvAttach.MouseDoubleClick += lvAttach_MouseDoubleClick;
            ScListAttachment.Dock = DockStyle.Fill; ScListAttachment.Panel2Collapsed = true;
            ScListAttachment.Panel1.Controls.AddRange(new Control[] { lvAttach, TsMesAttachments });
            GbBodyAttachment.Text = "Вкладення"; GbBodyAttachment.Dock = DockStyle.Fill; GbBodyAttachment.Controls.Add(ScListAttachment);
            RtbPostLetters.Dock = DockStyle.Fill;
            GbPostLetters.Text = "Текст листа"; GbPostLetters.Dock = DockStyle.Fill; GbPostLetters.Controls.Add(RtbPostLetters);
            ScBody.Dock = DockStyle.Fill; ScBody.Panel1.Controls.Add(GbBodyAttachment); ScBody.Panel2.Controls.Add(GbPostLetters);
            ScMainMessage.Dock = DockStyle.Fill; ScMainMessage.Orientation = Orientation.Horizontal;
            ScMainMessage.Size = new Size(890, 580); ScMainMessage.SplitterDistance = 300;
            ScMainMessage.Panel1.Controls.Add(GbSubject); ScMainMessage.Panel2.Controls.Add(ScBody);
            TpView1.Text = "ЕД"; TpView1.Controls.Add(ScMainMessage);

            // Signatures of the message
            Btn(TsbViewCert, "Перегляд сертифіката", Resources.key, TsbViewCert_Click);
            Btn(TsbAddSignLetters, "Додати підпис", Resources.add, TsbAddSignLetters_Click);
            Btn(TsbDeleteSignLetters, "Видалити підпис", Resources.delete16, TsbDeleteSignLetters_Click);
            Btn(TsbCleanseAddCertif, "Очистити сертифікати печаток", Resources.refresh, TsbCleanseAddCertif_Click);
            TsSignLetters.Items.AddRange(new ToolStripItem[] { TsbViewCert, TsbAddSignLetters, TsbDeleteSignLetters, TsbCleanseAddCertif });
            TsmiViewCertificate.Text = "Перегляд сертифіката"; TsmiViewCertificate.Click += TsmiViewCertificate_Click;
            CmsView1.Items.Add(TsmiViewCertificate);
            Grid(DgvSignLetters, IdAutoInc, CN, SERIALNUMBER, Timestamp, TimestampLocal, StrOCSPStatusCertificate);
            DgvSignLetters.DataSource = BdsSignLetters; DgvSignLetters.ContextMenuStrip = CmsView1;
            DgvSignLetters.SelectionChanged += DgvSignLetters_SelectionChanged;
            foreach (var t in new[] { TxtSubject, TxtSerialNumber, TxtIssuer, TxtNotBefore, TxtNotAfter, TxtCertBase64 }) { t.ReadOnly = true; t.Dock = DockStyle.Top; }
            TxtCertBase64.Multiline = true; TxtCertBase64.Height = 60; TxtCertBase64.ScrollBars = ScrollBars.Vertical;
            LblSubject.Text = "Власник"; LblSerialNumber.Text = "Серійний номер"; LblIssuer.Text = "Видавець"; LblCertBase64.Text = "Сертифікат (Base64)";
            label8.Text = "з"; label9.Text = "по"; GbBetweenCert.Text = "Термін дії"; GbBetweenCert.Dock = DockStyle.Top; GbBetweenCert.Height = 100;
            foreach (var l in new[] { LblSubject, LblSerialNumber, LblIssuer, LblCertBase64, label8, label9 }) { l.Dock = DockStyle.Top; l.Height = 16; }
            GbBetweenCert.Controls.AddRange(new Control[] { TxtNotAfter, label9, TxtNotBefore, label8 });
            ScViewDataCertificate.Dock = DockStyle.Fill; ScViewDataCertificate.Orientation = Orientation.Horizontal;
            ScViewDataCertificate.Panel1.Controls.Add(DgvSignLetters);
            ScViewDataCertificate.Panel2.Controls.AddRange(new Control[] { TxtCertBase64, LblCertBase64, GbBetweenCert, TxtIssuer, LblIssuer,
                TxtSerialNumber, LblSerialNumber, TxtSubject, LblSubject });
            TpbSignLetters.Text = "Підписи ЕД"; TpbSignLetters.Controls.AddRange(new Control[] { ScViewDataCertificate, TsSignLetters });

            // Logs
            Grid(DgvMesLogs, id, Date, Level, Message, CallSite, MesGuid, IdMesHead); DgvMesLogs.DataSource = BdsMesLogs;
            TpMesLogs.Name = "TpMesLogs"; TpMesLogs.Text = "Журнал ЕД"; TpMesLogs.Controls.Add(DgvMesLogs);
            Grid(DgvHistoryED, DateLogED, MessageLogED);
            TpHistoryED.Text = "Історія ЕД"; TpHistoryED.Controls.Add(DgvHistoryED);

            TcView.Dock = DockStyle.Fill; TcView.TabPages.AddRange(new[] { TpView1, TpbSignLetters, TpMesLogs, TpHistoryED });
            TcView.Selecting += TcView_Selecting;
            BtnSave.Text = "Зберегти"; BtnSave.Visible = false; BtnClose.Text = "Закрити"; BtnClose.Visible = false;
            ScView.Dock = DockStyle.Fill; ScView.Panel2Collapsed = true; ScView.Panel1.Controls.Add(TcView);
            ScView.Panel2.Controls.AddRange(new Control[] { BtnSave, BtnClose });

            OfdAtt.Multiselect = true; OfdAtt.Title = "Вкладення";
            IlStatusMesReciever.ImageStream = (ImageListStreamer)resources.GetObject("IlStatusMesReciever.ImageStream");
            IlStatusMesReciever.TransparentColor = Color.Transparent;

            ClientSize = new Size(900, 640);
            Controls.AddRange(new Control[] { ScView, TsMainMenu });
            Icon = (Icon)resources.GetObject("$this.Icon");
            Text = "Електронний документ"; Name = "FrmCreateViewMessage";
            FormClosing += FrmCreateViewMessage_FormClosing;
            Load += FrmCreateViewMessage_Load;
            Shown += FrmCreateViewMessage_Shown;
            ResumeLayout(false);
            PerformLayout();
        }

        private static DataGridViewTextBoxColumn Col(string name, string header, bool visible = true)
        {
            return new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = header, Visible = visible };
        }

        private static void Btn(ToolStripButton b, string text, Image image, System.EventHandler click)
        {
            b.Text = text; b.Image = image; b.Click += click;
        }

        private static void Grid(DataGridView g, params DataGridViewColumn[] columns)
        {
            g.AutoGenerateColumns = false; g.AllowUserToAddRows = false; g.AllowUserToDeleteRows = false; g.ReadOnly = true;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect; g.MultiSelect = false; g.Dock = DockStyle.Fill;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill; g.Columns.AddRange(columns);
        }
    }
}
