namespace ClientCore
{
    partial class frmSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.panControls = new System.Windows.Forms.Panel();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.DtpTimerUpdateViewingED = new System.Windows.Forms.DateTimePicker();
            this.LblTimerUpdateViewingED = new System.Windows.Forms.Label();
            this.CbIsReadOrder = new System.Windows.Forms.CheckBox();
            this.CbIsDelivOrder = new System.Windows.Forms.CheckBox();
            this.DtpGetUpdateAcc = new System.Windows.Forms.DateTimePicker();
            this.LblGetUpdateAcc = new System.Windows.Forms.Label();
            this.dtpGetStatusTimer = new System.Windows.Forms.DateTimePicker();
            this.lblGetStatusTimer = new System.Windows.Forms.Label();
            this.dtpGetMessageTimer = new System.Windows.Forms.DateTimePicker();
            this.lblTimerGetMessage = new System.Windows.Forms.Label();
            this.gbRepository = new System.Windows.Forms.GroupBox();
            this.btnSelectrepository = new System.Windows.Forms.Button();
            this.txtRepository = new System.Windows.Forms.TextBox();
            this.lblRepository = new System.Windows.Forms.Label();
            this.gbCooperation = new System.Windows.Forms.GroupBox();
            this.panCoop = new System.Windows.Forms.Panel();
            this.lblCoopIN = new System.Windows.Forms.Label();
            this.dtpCoopTimeOut = new System.Windows.Forms.DateTimePicker();
            this.btnCoopIN = new System.Windows.Forms.Button();
            this.lblCoopTimeOut = new System.Windows.Forms.Label();
            this.txtCoopIN = new System.Windows.Forms.TextBox();
            this.lblCoopOUT = new System.Windows.Forms.Label();
            this.btnCoopOUT = new System.Windows.Forms.Button();
            this.txtCoopOUT = new System.Windows.Forms.TextBox();
            this.cheCoopEnabled = new System.Windows.Forms.CheckBox();
            this.ScSettingProxy = new System.Windows.Forms.SplitContainer();
            this.CbUseDefaultWebProxy = new System.Windows.Forms.CheckBox();
            this.CbBypassOnLocal = new System.Windows.Forms.CheckBox();
            this.CbIsNameDomen = new System.Windows.Forms.CheckBox();
            this.LblTxtNameDomen = new System.Windows.Forms.Label();
            this.TxtNameDomen = new System.Windows.Forms.TextBox();
            this.LblTypeAuthorProxy = new System.Windows.Forms.Label();
            this.CbTypeAuthorProxy = new System.Windows.Forms.ComboBox();
            this.GbAuthorizationUser = new System.Windows.Forms.GroupBox();
            this.CbFlagAccess = new System.Windows.Forms.CheckBox();
            this.LblPass_Proxy = new System.Windows.Forms.Label();
            this.LblLogin_Proxy = new System.Windows.Forms.Label();
            this.TxtLogin_Proxy = new System.Windows.Forms.TextBox();
            this.TxtPass_Proxy = new System.Windows.Forms.TextBox();
            this.LblPort_Proxy = new System.Windows.Forms.Label();
            this.LblIP_Proxy = new System.Windows.Forms.Label();
            this.TxtPort_Proxy = new System.Windows.Forms.TextBox();
            this.TxtIP_Proxy = new System.Windows.Forms.TextBox();
            this.CbIsAccListSignet = new System.Windows.Forms.CheckBox();
            this.CbIsDocumView = new System.Windows.Forms.CheckBox();
            this.CbIsInputNumED = new System.Windows.Forms.CheckBox();
            this.CbIsViewGUID = new System.Windows.Forms.CheckBox();
            this.CbIsVisibleLogProgram = new System.Windows.Forms.CheckBox();
            this.TcView1 = new System.Windows.Forms.TabControl();
            this.TpViewGeneral = new System.Windows.Forms.TabPage();
            this.TcView2 = new System.Windows.Forms.TabControl();
            this.TpSettingProgGeneral = new System.Windows.Forms.TabPage();
            this.GbAddressServers = new System.Windows.Forms.GroupBox();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.lblServerAddress = new System.Windows.Forms.Label();
            this.LblAddressTimestamp = new System.Windows.Forms.Label();
            this.TxtAddressCertifStatus = new System.Windows.Forms.TextBox();
            this.TxtAddressTimestamp = new System.Windows.Forms.TextBox();
            this.LblAddressCertifStatus = new System.Windows.Forms.Label();
            this.TpSettingProxy = new System.Windows.Forms.TabPage();
            this.TpViewIndividual = new System.Windows.Forms.TabPage();
            this.TcView3 = new System.Windows.Forms.TabControl();
            this.TpSettingProgIndividual = new System.Windows.Forms.TabPage();
            this.TpAutomation = new System.Windows.Forms.TabPage();
            this.TpCooperation = new System.Windows.Forms.TabPage();
            this.CbIsNotifyIcon = new System.Windows.Forms.CheckBox();
            this.panControls.SuspendLayout();
            this.gbRepository.SuspendLayout();
            this.gbCooperation.SuspendLayout();
            this.panCoop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScSettingProxy)).BeginInit();
            this.ScSettingProxy.Panel1.SuspendLayout();
            this.ScSettingProxy.Panel2.SuspendLayout();
            this.ScSettingProxy.SuspendLayout();
            this.GbAuthorizationUser.SuspendLayout();
            this.TcView1.SuspendLayout();
            this.TpViewGeneral.SuspendLayout();
            this.TcView2.SuspendLayout();
            this.TpSettingProgGeneral.SuspendLayout();
            this.GbAddressServers.SuspendLayout();
            this.TpSettingProxy.SuspendLayout();
            this.TpViewIndividual.SuspendLayout();
            this.TcView3.SuspendLayout();
            this.TpSettingProgIndividual.SuspendLayout();
            this.TpAutomation.SuspendLayout();
            this.TpCooperation.SuspendLayout();
            this.SuspendLayout();
            // 
            // panControls
            // 
            this.panControls.Controls.Add(this.BtnClose);
            this.panControls.Controls.Add(this.BtnOk);
            this.panControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panControls.Location = new System.Drawing.Point(0, 241);
            this.panControls.Name = "panControls";
            this.panControls.Size = new System.Drawing.Size(639, 30);
            this.panControls.TabIndex = 0;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(561, 4);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 9;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.Enabled = false;
            this.BtnOk.Location = new System.Drawing.Point(480, 4);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 10;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // DtpTimerUpdateViewingED
            // 
            this.DtpTimerUpdateViewingED.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DtpTimerUpdateViewingED.Location = new System.Drawing.Point(173, 90);
            this.DtpTimerUpdateViewingED.Name = "DtpTimerUpdateViewingED";
            this.DtpTimerUpdateViewingED.ShowUpDown = true;
            this.DtpTimerUpdateViewingED.Size = new System.Drawing.Size(158, 20);
            this.DtpTimerUpdateViewingED.TabIndex = 78;
            this.DtpTimerUpdateViewingED.Value = new System.DateTime(2015, 9, 10, 0, 5, 0, 0);
            this.DtpTimerUpdateViewingED.ValueChanged += new System.EventHandler(this.DtpTimerUpdateViewingED_ValueChanged);
            // 
            // LblTimerUpdateViewingED
            // 
            this.LblTimerUpdateViewingED.Location = new System.Drawing.Point(170, 58);
            this.LblTimerUpdateViewingED.Name = "LblTimerUpdateViewingED";
            this.LblTimerUpdateViewingED.Size = new System.Drawing.Size(161, 29);
            this.LblTimerUpdateViewingED.TabIndex = 77;
            this.LblTimerUpdateViewingED.Text = "Автоматично оновлювати статус ЕД про перегляд кожні";
            // 
            // CbIsReadOrder
            // 
            this.CbIsReadOrder.AutoSize = true;
            this.CbIsReadOrder.Location = new System.Drawing.Point(6, 139);
            this.CbIsReadOrder.Name = "CbIsReadOrder";
            this.CbIsReadOrder.Size = new System.Drawing.Size(193, 17);
            this.CbIsReadOrder.TabIndex = 76;
            this.CbIsReadOrder.Text = "Підтвердження про перегляд ЕД";
            this.CbIsReadOrder.UseVisualStyleBackColor = true;
            this.CbIsReadOrder.CheckedChanged += new System.EventHandler(this.CbIsReadOrder_CheckedChanged);
            // 
            // CbIsDelivOrder
            // 
            this.CbIsDelivOrder.AutoSize = true;
            this.CbIsDelivOrder.Location = new System.Drawing.Point(6, 116);
            this.CbIsDelivOrder.Name = "CbIsDelivOrder";
            this.CbIsDelivOrder.Size = new System.Drawing.Size(192, 17);
            this.CbIsDelivOrder.TabIndex = 75;
            this.CbIsDelivOrder.Text = "Підтвердження про доставку ЕД";
            this.CbIsDelivOrder.UseVisualStyleBackColor = true;
            this.CbIsDelivOrder.CheckedChanged += new System.EventHandler(this.CbIsDelivOrder_CheckedChanged);
            // 
            // DtpGetUpdateAcc
            // 
            this.DtpGetUpdateAcc.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DtpGetUpdateAcc.Location = new System.Drawing.Point(173, 35);
            this.DtpGetUpdateAcc.Name = "DtpGetUpdateAcc";
            this.DtpGetUpdateAcc.ShowUpDown = true;
            this.DtpGetUpdateAcc.Size = new System.Drawing.Size(158, 20);
            this.DtpGetUpdateAcc.TabIndex = 5;
            this.DtpGetUpdateAcc.ValueChanged += new System.EventHandler(this.DtpGetUpdateAcc_ValueChanged);
            // 
            // LblGetUpdateAcc
            // 
            this.LblGetUpdateAcc.Location = new System.Drawing.Point(170, 3);
            this.LblGetUpdateAcc.Name = "LblGetUpdateAcc";
            this.LblGetUpdateAcc.Size = new System.Drawing.Size(144, 29);
            this.LblGetUpdateAcc.TabIndex = 4;
            this.LblGetUpdateAcc.Text = "Автоматично оновлювати адресну книгу кожні";
            // 
            // dtpGetStatusTimer
            // 
            this.dtpGetStatusTimer.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpGetStatusTimer.Location = new System.Drawing.Point(6, 90);
            this.dtpGetStatusTimer.Name = "dtpGetStatusTimer";
            this.dtpGetStatusTimer.ShowUpDown = true;
            this.dtpGetStatusTimer.Size = new System.Drawing.Size(158, 20);
            this.dtpGetStatusTimer.TabIndex = 3;
            this.dtpGetStatusTimer.ValueChanged += new System.EventHandler(this.dtpGetStatusTimer_ValueChanged);
            // 
            // lblGetStatusTimer
            // 
            this.lblGetStatusTimer.Location = new System.Drawing.Point(3, 58);
            this.lblGetStatusTimer.Name = "lblGetStatusTimer";
            this.lblGetStatusTimer.Size = new System.Drawing.Size(161, 29);
            this.lblGetStatusTimer.TabIndex = 2;
            this.lblGetStatusTimer.Text = "Автоматично перевіряти статус відправлених ЕД кожні";
            // 
            // dtpGetMessageTimer
            // 
            this.dtpGetMessageTimer.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpGetMessageTimer.Location = new System.Drawing.Point(6, 35);
            this.dtpGetMessageTimer.Name = "dtpGetMessageTimer";
            this.dtpGetMessageTimer.ShowUpDown = true;
            this.dtpGetMessageTimer.Size = new System.Drawing.Size(158, 20);
            this.dtpGetMessageTimer.TabIndex = 1;
            this.dtpGetMessageTimer.ValueChanged += new System.EventHandler(this.dtpGetMessageTimer_ValueChanged);
            // 
            // lblTimerGetMessage
            // 
            this.lblTimerGetMessage.Location = new System.Drawing.Point(3, 3);
            this.lblTimerGetMessage.Name = "lblTimerGetMessage";
            this.lblTimerGetMessage.Size = new System.Drawing.Size(144, 29);
            this.lblTimerGetMessage.TabIndex = 0;
            this.lblTimerGetMessage.Text = "Автоматично отримувати нові ЕД кожні";
            // 
            // gbRepository
            // 
            this.gbRepository.Controls.Add(this.btnSelectrepository);
            this.gbRepository.Controls.Add(this.txtRepository);
            this.gbRepository.Controls.Add(this.lblRepository);
            this.gbRepository.Location = new System.Drawing.Point(4, 119);
            this.gbRepository.Name = "gbRepository";
            this.gbRepository.Size = new System.Drawing.Size(460, 62);
            this.gbRepository.TabIndex = 3;
            this.gbRepository.TabStop = false;
            this.gbRepository.Text = "Сховище файлів";
            // 
            // btnSelectrepository
            // 
            this.btnSelectrepository.Location = new System.Drawing.Point(425, 34);
            this.btnSelectrepository.Name = "btnSelectrepository";
            this.btnSelectrepository.Size = new System.Drawing.Size(29, 23);
            this.btnSelectrepository.TabIndex = 2;
            this.btnSelectrepository.Text = "...";
            this.btnSelectrepository.UseVisualStyleBackColor = true;
            this.btnSelectrepository.Click += new System.EventHandler(this.btnSelectrepository_Click);
            // 
            // txtRepository
            // 
            this.txtRepository.Location = new System.Drawing.Point(6, 36);
            this.txtRepository.Name = "txtRepository";
            this.txtRepository.ReadOnly = true;
            this.txtRepository.Size = new System.Drawing.Size(413, 20);
            this.txtRepository.TabIndex = 0;
            // 
            // lblRepository
            // 
            this.lblRepository.AutoSize = true;
            this.lblRepository.Location = new System.Drawing.Point(3, 20);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(244, 13);
            this.lblRepository.TabIndex = 1;
            this.lblRepository.Text = "Прикріплені до ЕД файли зберігаються у папці";
            // 
            // gbCooperation
            // 
            this.gbCooperation.Controls.Add(this.panCoop);
            this.gbCooperation.Controls.Add(this.cheCoopEnabled);
            this.gbCooperation.Location = new System.Drawing.Point(6, 6);
            this.gbCooperation.Name = "gbCooperation";
            this.gbCooperation.Size = new System.Drawing.Size(605, 236);
            this.gbCooperation.TabIndex = 4;
            this.gbCooperation.TabStop = false;
            this.gbCooperation.Text = "Обмін з іншим ПЗ";
            // 
            // panCoop
            // 
            this.panCoop.Controls.Add(this.lblCoopIN);
            this.panCoop.Controls.Add(this.dtpCoopTimeOut);
            this.panCoop.Controls.Add(this.btnCoopIN);
            this.panCoop.Controls.Add(this.lblCoopTimeOut);
            this.panCoop.Controls.Add(this.txtCoopIN);
            this.panCoop.Controls.Add(this.lblCoopOUT);
            this.panCoop.Controls.Add(this.btnCoopOUT);
            this.panCoop.Controls.Add(this.txtCoopOUT);
            this.panCoop.Location = new System.Drawing.Point(6, 42);
            this.panCoop.Name = "panCoop";
            this.panCoop.Size = new System.Drawing.Size(441, 123);
            this.panCoop.TabIndex = 11;
            // 
            // lblCoopIN
            // 
            this.lblCoopIN.AutoSize = true;
            this.lblCoopIN.Location = new System.Drawing.Point(4, 4);
            this.lblCoopIN.Name = "lblCoopIN";
            this.lblCoopIN.Size = new System.Drawing.Size(154, 13);
            this.lblCoopIN.TabIndex = 4;
            this.lblCoopIN.Text = "Папка вхідних ЕД для обміну";
            // 
            // dtpCoopTimeOut
            // 
            this.dtpCoopTimeOut.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpCoopTimeOut.Location = new System.Drawing.Point(7, 98);
            this.dtpCoopTimeOut.Name = "dtpCoopTimeOut";
            this.dtpCoopTimeOut.ShowUpDown = true;
            this.dtpCoopTimeOut.Size = new System.Drawing.Size(190, 20);
            this.dtpCoopTimeOut.TabIndex = 10;
            this.dtpCoopTimeOut.ValueChanged += new System.EventHandler(this.dtpCoopTimeOut_ValueChanged);
            // 
            // btnCoopIN
            // 
            this.btnCoopIN.Location = new System.Drawing.Point(407, 18);
            this.btnCoopIN.Name = "btnCoopIN";
            this.btnCoopIN.Size = new System.Drawing.Size(29, 23);
            this.btnCoopIN.TabIndex = 5;
            this.btnCoopIN.Text = "...";
            this.btnCoopIN.UseVisualStyleBackColor = true;
            this.btnCoopIN.Click += new System.EventHandler(this.btnCoopIN_Click);
            // 
            // lblCoopTimeOut
            // 
            this.lblCoopTimeOut.AutoSize = true;
            this.lblCoopTimeOut.Location = new System.Drawing.Point(4, 82);
            this.lblCoopTimeOut.Name = "lblCoopTimeOut";
            this.lblCoopTimeOut.Size = new System.Drawing.Size(193, 13);
            this.lblCoopTimeOut.TabIndex = 9;
            this.lblCoopTimeOut.Text = "Перевіряти можливість обміну кожні";
            // 
            // txtCoopIN
            // 
            this.txtCoopIN.Location = new System.Drawing.Point(7, 20);
            this.txtCoopIN.Name = "txtCoopIN";
            this.txtCoopIN.ReadOnly = true;
            this.txtCoopIN.Size = new System.Drawing.Size(394, 20);
            this.txtCoopIN.TabIndex = 3;
            // 
            // lblCoopOUT
            // 
            this.lblCoopOUT.AutoSize = true;
            this.lblCoopOUT.Location = new System.Drawing.Point(4, 43);
            this.lblCoopOUT.Name = "lblCoopOUT";
            this.lblCoopOUT.Size = new System.Drawing.Size(160, 13);
            this.lblCoopOUT.TabIndex = 7;
            this.lblCoopOUT.Text = "Папка вихідних ЕД для обміну";
            // 
            // btnCoopOUT
            // 
            this.btnCoopOUT.Location = new System.Drawing.Point(407, 57);
            this.btnCoopOUT.Name = "btnCoopOUT";
            this.btnCoopOUT.Size = new System.Drawing.Size(29, 23);
            this.btnCoopOUT.TabIndex = 8;
            this.btnCoopOUT.Text = "...";
            this.btnCoopOUT.UseVisualStyleBackColor = true;
            this.btnCoopOUT.Click += new System.EventHandler(this.btnCoopOUT_Click);
            // 
            // txtCoopOUT
            // 
            this.txtCoopOUT.Location = new System.Drawing.Point(7, 59);
            this.txtCoopOUT.Name = "txtCoopOUT";
            this.txtCoopOUT.ReadOnly = true;
            this.txtCoopOUT.Size = new System.Drawing.Size(394, 20);
            this.txtCoopOUT.TabIndex = 6;
            // 
            // cheCoopEnabled
            // 
            this.cheCoopEnabled.AutoSize = true;
            this.cheCoopEnabled.Location = new System.Drawing.Point(6, 19);
            this.cheCoopEnabled.Name = "cheCoopEnabled";
            this.cheCoopEnabled.Size = new System.Drawing.Size(166, 17);
            this.cheCoopEnabled.TabIndex = 0;
            this.cheCoopEnabled.Text = "Включити обмін з іншим ПЗ";
            this.cheCoopEnabled.UseVisualStyleBackColor = true;
            this.cheCoopEnabled.CheckedChanged += new System.EventHandler(this.cheCoopEnabled_CheckedChanged);
            // 
            // ScSettingProxy
            // 
            this.ScSettingProxy.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScSettingProxy.Location = new System.Drawing.Point(3, 3);
            this.ScSettingProxy.Name = "ScSettingProxy";
            this.ScSettingProxy.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScSettingProxy.Panel1
            // 
            this.ScSettingProxy.Panel1.Controls.Add(this.CbUseDefaultWebProxy);
            // 
            // ScSettingProxy.Panel2
            // 
            this.ScSettingProxy.Panel2.Controls.Add(this.CbBypassOnLocal);
            this.ScSettingProxy.Panel2.Controls.Add(this.CbIsNameDomen);
            this.ScSettingProxy.Panel2.Controls.Add(this.LblTxtNameDomen);
            this.ScSettingProxy.Panel2.Controls.Add(this.TxtNameDomen);
            this.ScSettingProxy.Panel2.Controls.Add(this.LblTypeAuthorProxy);
            this.ScSettingProxy.Panel2.Controls.Add(this.CbTypeAuthorProxy);
            this.ScSettingProxy.Panel2.Controls.Add(this.GbAuthorizationUser);
            this.ScSettingProxy.Panel2.Controls.Add(this.LblPort_Proxy);
            this.ScSettingProxy.Panel2.Controls.Add(this.LblIP_Proxy);
            this.ScSettingProxy.Panel2.Controls.Add(this.TxtPort_Proxy);
            this.ScSettingProxy.Panel2.Controls.Add(this.TxtIP_Proxy);
            this.ScSettingProxy.Size = new System.Drawing.Size(299, 171);
            this.ScSettingProxy.SplitterDistance = 25;
            this.ScSettingProxy.TabIndex = 27;
            // 
            // CbUseDefaultWebProxy
            // 
            this.CbUseDefaultWebProxy.AutoSize = true;
            this.CbUseDefaultWebProxy.Location = new System.Drawing.Point(4, 4);
            this.CbUseDefaultWebProxy.Name = "CbUseDefaultWebProxy";
            this.CbUseDefaultWebProxy.Size = new System.Drawing.Size(237, 17);
            this.CbUseDefaultWebProxy.TabIndex = 31;
            this.CbUseDefaultWebProxy.Text = "Використовувати системні налаштування";
            this.CbUseDefaultWebProxy.UseVisualStyleBackColor = true;
            this.CbUseDefaultWebProxy.CheckedChanged += new System.EventHandler(this.CbUseDefaultWebProxy_CheckedChanged);
            // 
            // CbBypassOnLocal
            // 
            this.CbBypassOnLocal.Location = new System.Drawing.Point(179, 88);
            this.CbBypassOnLocal.Name = "CbBypassOnLocal";
            this.CbBypassOnLocal.Size = new System.Drawing.Size(114, 34);
            this.CbBypassOnLocal.TabIndex = 37;
            this.CbBypassOnLocal.Text = "Обхід проксі для локальних адрес";
            this.CbBypassOnLocal.UseVisualStyleBackColor = true;
            this.CbBypassOnLocal.CheckedChanged += new System.EventHandler(this.CbBypassOnLocal_CheckedChanged);
            // 
            // CbIsNameDomen
            // 
            this.CbIsNameDomen.AutoSize = true;
            this.CbIsNameDomen.Location = new System.Drawing.Point(261, 46);
            this.CbIsNameDomen.Name = "CbIsNameDomen";
            this.CbIsNameDomen.Size = new System.Drawing.Size(15, 14);
            this.CbIsNameDomen.TabIndex = 36;
            this.CbIsNameDomen.UseVisualStyleBackColor = true;
            this.CbIsNameDomen.CheckedChanged += new System.EventHandler(this.CbIsNameDomen_CheckedChanged);
            this.CbIsNameDomen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CbIsNameDomen_MouseClick);
            // 
            // LblTxtNameDomen
            // 
            this.LblTxtNameDomen.AutoSize = true;
            this.LblTxtNameDomen.Location = new System.Drawing.Point(176, 46);
            this.LblTxtNameDomen.Name = "LblTxtNameDomen";
            this.LblTxtNameDomen.Size = new System.Drawing.Size(79, 13);
            this.LblTxtNameDomen.TabIndex = 35;
            this.LblTxtNameDomen.Text = "Назва домену";
            // 
            // TxtNameDomen
            // 
            this.TxtNameDomen.Enabled = false;
            this.TxtNameDomen.Location = new System.Drawing.Point(179, 62);
            this.TxtNameDomen.Name = "TxtNameDomen";
            this.TxtNameDomen.Size = new System.Drawing.Size(114, 20);
            this.TxtNameDomen.TabIndex = 34;
            this.TxtNameDomen.TextChanged += new System.EventHandler(this.TxtNameDomen_TextChanged);
            // 
            // LblTypeAuthorProxy
            // 
            this.LblTypeAuthorProxy.AutoSize = true;
            this.LblTypeAuthorProxy.Location = new System.Drawing.Point(176, 4);
            this.LblTypeAuthorProxy.Name = "LblTypeAuthorProxy";
            this.LblTypeAuthorProxy.Size = new System.Drawing.Size(87, 13);
            this.LblTypeAuthorProxy.TabIndex = 33;
            this.LblTypeAuthorProxy.Text = "Тип авторизації";
            // 
            // CbTypeAuthorProxy
            // 
            this.CbTypeAuthorProxy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbTypeAuthorProxy.FormattingEnabled = true;
            this.CbTypeAuthorProxy.Location = new System.Drawing.Point(179, 19);
            this.CbTypeAuthorProxy.Name = "CbTypeAuthorProxy";
            this.CbTypeAuthorProxy.Size = new System.Drawing.Size(114, 21);
            this.CbTypeAuthorProxy.TabIndex = 32;
            this.CbTypeAuthorProxy.SelectedIndexChanged += new System.EventHandler(this.CbTypeAuthorProxy_SelectedIndexChanged);
            // 
            // GbAuthorizationUser
            // 
            this.GbAuthorizationUser.Controls.Add(this.CbFlagAccess);
            this.GbAuthorizationUser.Controls.Add(this.LblPass_Proxy);
            this.GbAuthorizationUser.Controls.Add(this.LblLogin_Proxy);
            this.GbAuthorizationUser.Controls.Add(this.TxtLogin_Proxy);
            this.GbAuthorizationUser.Controls.Add(this.TxtPass_Proxy);
            this.GbAuthorizationUser.Location = new System.Drawing.Point(7, 44);
            this.GbAuthorizationUser.Name = "GbAuthorizationUser";
            this.GbAuthorizationUser.Size = new System.Drawing.Size(167, 93);
            this.GbAuthorizationUser.TabIndex = 31;
            this.GbAuthorizationUser.TabStop = false;
            this.GbAuthorizationUser.Text = "Авторизація користувача";
            // 
            // CbFlagAccess
            // 
            this.CbFlagAccess.AutoSize = true;
            this.CbFlagAccess.Location = new System.Drawing.Point(143, 1);
            this.CbFlagAccess.Name = "CbFlagAccess";
            this.CbFlagAccess.Size = new System.Drawing.Size(15, 14);
            this.CbFlagAccess.TabIndex = 13;
            this.CbFlagAccess.UseVisualStyleBackColor = true;
            this.CbFlagAccess.CheckedChanged += new System.EventHandler(this.CbFlagAccess_CheckedChanged);
            // 
            // LblPass_Proxy
            // 
            this.LblPass_Proxy.AutoSize = true;
            this.LblPass_Proxy.Location = new System.Drawing.Point(3, 53);
            this.LblPass_Proxy.Name = "LblPass_Proxy";
            this.LblPass_Proxy.Size = new System.Drawing.Size(45, 13);
            this.LblPass_Proxy.TabIndex = 12;
            this.LblPass_Proxy.Text = "Пароль";
            // 
            // LblLogin_Proxy
            // 
            this.LblLogin_Proxy.AutoSize = true;
            this.LblLogin_Proxy.Location = new System.Drawing.Point(3, 14);
            this.LblLogin_Proxy.Name = "LblLogin_Proxy";
            this.LblLogin_Proxy.Size = new System.Drawing.Size(34, 13);
            this.LblLogin_Proxy.TabIndex = 11;
            this.LblLogin_Proxy.Text = "Логін";
            // 
            // TxtLogin_Proxy
            // 
            this.TxtLogin_Proxy.Location = new System.Drawing.Point(6, 30);
            this.TxtLogin_Proxy.Name = "TxtLogin_Proxy";
            this.TxtLogin_Proxy.ReadOnly = true;
            this.TxtLogin_Proxy.Size = new System.Drawing.Size(155, 20);
            this.TxtLogin_Proxy.TabIndex = 9;
            this.TxtLogin_Proxy.TextChanged += new System.EventHandler(this.TxtLogin_Proxy_TextChanged);
            // 
            // TxtPass_Proxy
            // 
            this.TxtPass_Proxy.Location = new System.Drawing.Point(6, 69);
            this.TxtPass_Proxy.Name = "TxtPass_Proxy";
            this.TxtPass_Proxy.PasswordChar = '*';
            this.TxtPass_Proxy.ReadOnly = true;
            this.TxtPass_Proxy.Size = new System.Drawing.Size(155, 20);
            this.TxtPass_Proxy.TabIndex = 10;
            this.TxtPass_Proxy.TextChanged += new System.EventHandler(this.TxtPass_Proxy_TextChanged);
            // 
            // LblPort_Proxy
            // 
            this.LblPort_Proxy.AutoSize = true;
            this.LblPort_Proxy.Location = new System.Drawing.Point(102, 4);
            this.LblPort_Proxy.Name = "LblPort_Proxy";
            this.LblPort_Proxy.Size = new System.Drawing.Size(32, 13);
            this.LblPort_Proxy.TabIndex = 30;
            this.LblPort_Proxy.Text = "Порт";
            // 
            // LblIP_Proxy
            // 
            this.LblIP_Proxy.AutoSize = true;
            this.LblIP_Proxy.Location = new System.Drawing.Point(4, 4);
            this.LblIP_Proxy.Name = "LblIP_Proxy";
            this.LblIP_Proxy.Size = new System.Drawing.Size(17, 13);
            this.LblIP_Proxy.TabIndex = 29;
            this.LblIP_Proxy.Text = "IP";
            // 
            // TxtPort_Proxy
            // 
            this.TxtPort_Proxy.Location = new System.Drawing.Point(105, 20);
            this.TxtPort_Proxy.Name = "TxtPort_Proxy";
            this.TxtPort_Proxy.Size = new System.Drawing.Size(70, 20);
            this.TxtPort_Proxy.TabIndex = 28;
            this.TxtPort_Proxy.TextChanged += new System.EventHandler(this.TxtPort_Proxy_TextChanged);
            // 
            // TxtIP_Proxy
            // 
            this.TxtIP_Proxy.Location = new System.Drawing.Point(7, 20);
            this.TxtIP_Proxy.Name = "TxtIP_Proxy";
            this.TxtIP_Proxy.Size = new System.Drawing.Size(95, 20);
            this.TxtIP_Proxy.TabIndex = 27;
            this.TxtIP_Proxy.TextChanged += new System.EventHandler(this.TxtIP_Proxy_TextChanged);
            // 
            // CbIsAccListSignet
            // 
            this.CbIsAccListSignet.AutoSize = true;
            this.CbIsAccListSignet.Location = new System.Drawing.Point(4, 96);
            this.CbIsAccListSignet.Name = "CbIsAccListSignet";
            this.CbIsAccListSignet.Size = new System.Drawing.Size(308, 17);
            this.CbIsAccListSignet.TabIndex = 85;
            this.CbIsAccListSignet.Text = "Автоматично додавати додаткові сертифікати (печатки)";
            this.CbIsAccListSignet.UseVisualStyleBackColor = true;
            this.CbIsAccListSignet.CheckedChanged += new System.EventHandler(this.CbIsAccListSignet_CheckedChanged);
            // 
            // CbIsDocumView
            // 
            this.CbIsDocumView.AutoSize = true;
            this.CbIsDocumView.Location = new System.Drawing.Point(4, 73);
            this.CbIsDocumView.Name = "CbIsDocumView";
            this.CbIsDocumView.Size = new System.Drawing.Size(240, 17);
            this.CbIsDocumView.TabIndex = 84;
            this.CbIsDocumView.Text = "Відображати конфігурацію документообігу";
            this.CbIsDocumView.UseVisualStyleBackColor = true;
            this.CbIsDocumView.CheckedChanged += new System.EventHandler(this.CbIsDocumView_CheckedChanged);
            // 
            // CbIsInputNumED
            // 
            this.CbIsInputNumED.AutoSize = true;
            this.CbIsInputNumED.Location = new System.Drawing.Point(4, 27);
            this.CbIsInputNumED.Name = "CbIsInputNumED";
            this.CbIsInputNumED.Size = new System.Drawing.Size(201, 17);
            this.CbIsInputNumED.TabIndex = 83;
            this.CbIsInputNumED.Text = "Відображати номер ЕД (зовнішній)";
            this.CbIsInputNumED.UseVisualStyleBackColor = true;
            this.CbIsInputNumED.CheckedChanged += new System.EventHandler(this.CbIsInputNumED_CheckedChanged);
            // 
            // CbIsViewGUID
            // 
            this.CbIsViewGUID.AutoSize = true;
            this.CbIsViewGUID.Location = new System.Drawing.Point(4, 50);
            this.CbIsViewGUID.Name = "CbIsViewGUID";
            this.CbIsViewGUID.Size = new System.Drawing.Size(205, 17);
            this.CbIsViewGUID.TabIndex = 79;
            this.CbIsViewGUID.Text = "Відображати номер ЕД (внутрішній)";
            this.CbIsViewGUID.UseVisualStyleBackColor = true;
            this.CbIsViewGUID.CheckedChanged += new System.EventHandler(this.CbIsViewGUID_CheckedChanged);
            // 
            // CbIsVisibleLogProgram
            // 
            this.CbIsVisibleLogProgram.AutoSize = true;
            this.CbIsVisibleLogProgram.Location = new System.Drawing.Point(4, 4);
            this.CbIsVisibleLogProgram.Name = "CbIsVisibleLogProgram";
            this.CbIsVisibleLogProgram.Size = new System.Drawing.Size(147, 17);
            this.CbIsVisibleLogProgram.TabIndex = 76;
            this.CbIsVisibleLogProgram.Text = "Приховати історію подій";
            this.CbIsVisibleLogProgram.UseVisualStyleBackColor = true;
            this.CbIsVisibleLogProgram.CheckedChanged += new System.EventHandler(this.CbIsVisibleLogProgram_CheckedChanged);
            // 
            // TcView1
            // 
            this.TcView1.Controls.Add(this.TpViewGeneral);
            this.TcView1.Controls.Add(this.TpViewIndividual);
            this.TcView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView1.Location = new System.Drawing.Point(0, 0);
            this.TcView1.Name = "TcView1";
            this.TcView1.SelectedIndex = 0;
            this.TcView1.Size = new System.Drawing.Size(639, 241);
            this.TcView1.TabIndex = 2;
            // 
            // TpViewGeneral
            // 
            this.TpViewGeneral.Controls.Add(this.TcView2);
            this.TpViewGeneral.Location = new System.Drawing.Point(4, 22);
            this.TpViewGeneral.Name = "TpViewGeneral";
            this.TpViewGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TpViewGeneral.Size = new System.Drawing.Size(631, 215);
            this.TpViewGeneral.TabIndex = 0;
            this.TpViewGeneral.Text = "Загальні";
            this.TpViewGeneral.UseVisualStyleBackColor = true;
            // 
            // TcView2
            // 
            this.TcView2.Controls.Add(this.TpSettingProgGeneral);
            this.TcView2.Controls.Add(this.TpSettingProxy);
            this.TcView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView2.Location = new System.Drawing.Point(3, 3);
            this.TcView2.Name = "TcView2";
            this.TcView2.SelectedIndex = 0;
            this.TcView2.Size = new System.Drawing.Size(625, 209);
            this.TcView2.TabIndex = 84;
            // 
            // TpSettingProgGeneral
            // 
            this.TpSettingProgGeneral.Controls.Add(this.GbAddressServers);
            this.TpSettingProgGeneral.Location = new System.Drawing.Point(4, 22);
            this.TpSettingProgGeneral.Name = "TpSettingProgGeneral";
            this.TpSettingProgGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TpSettingProgGeneral.Size = new System.Drawing.Size(617, 183);
            this.TpSettingProgGeneral.TabIndex = 0;
            this.TpSettingProgGeneral.Text = "Налаштування програми";
            this.TpSettingProgGeneral.UseVisualStyleBackColor = true;
            // 
            // GbAddressServers
            // 
            this.GbAddressServers.Controls.Add(this.txtServerAddress);
            this.GbAddressServers.Controls.Add(this.lblServerAddress);
            this.GbAddressServers.Controls.Add(this.LblAddressTimestamp);
            this.GbAddressServers.Controls.Add(this.TxtAddressCertifStatus);
            this.GbAddressServers.Controls.Add(this.TxtAddressTimestamp);
            this.GbAddressServers.Controls.Add(this.LblAddressCertifStatus);
            this.GbAddressServers.Location = new System.Drawing.Point(3, 3);
            this.GbAddressServers.Name = "GbAddressServers";
            this.GbAddressServers.Size = new System.Drawing.Size(462, 93);
            this.GbAddressServers.TabIndex = 84;
            this.GbAddressServers.TabStop = false;
            this.GbAddressServers.Text = "Адреси серверів";
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(158, 13);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.Size = new System.Drawing.Size(298, 20);
            this.txtServerAddress.TabIndex = 82;
            this.txtServerAddress.TextChanged += new System.EventHandler(this.txtServerAddress_TextChanged);
            // 
            // lblServerAddress
            // 
            this.lblServerAddress.AutoSize = true;
            this.lblServerAddress.Location = new System.Drawing.Point(6, 16);
            this.lblServerAddress.Name = "lblServerAddress";
            this.lblServerAddress.Size = new System.Drawing.Size(61, 13);
            this.lblServerAddress.TabIndex = 83;
            this.lblServerAddress.Text = "Обміну ЕД";
            // 
            // LblAddressTimestamp
            // 
            this.LblAddressTimestamp.AutoSize = true;
            this.LblAddressTimestamp.Location = new System.Drawing.Point(6, 41);
            this.LblAddressTimestamp.Name = "LblAddressTimestamp";
            this.LblAddressTimestamp.Size = new System.Drawing.Size(81, 13);
            this.LblAddressTimestamp.TabIndex = 78;
            this.LblAddressTimestamp.Text = "Позначка часу";
            // 
            // TxtAddressCertifStatus
            // 
            this.TxtAddressCertifStatus.Location = new System.Drawing.Point(158, 64);
            this.TxtAddressCertifStatus.Name = "TxtAddressCertifStatus";
            this.TxtAddressCertifStatus.Size = new System.Drawing.Size(298, 20);
            this.TxtAddressCertifStatus.TabIndex = 80;
            this.TxtAddressCertifStatus.TextChanged += new System.EventHandler(this.TxtAddressCertifStatus_TextChanged);
            // 
            // TxtAddressTimestamp
            // 
            this.TxtAddressTimestamp.Location = new System.Drawing.Point(158, 38);
            this.TxtAddressTimestamp.Name = "TxtAddressTimestamp";
            this.TxtAddressTimestamp.Size = new System.Drawing.Size(298, 20);
            this.TxtAddressTimestamp.TabIndex = 77;
            this.TxtAddressTimestamp.TextChanged += new System.EventHandler(this.TxtAddressTimestamp_TextChanged);
            // 
            // LblAddressCertifStatus
            // 
            this.LblAddressCertifStatus.AutoSize = true;
            this.LblAddressCertifStatus.Location = new System.Drawing.Point(6, 67);
            this.LblAddressCertifStatus.Name = "LblAddressCertifStatus";
            this.LblAddressCertifStatus.Size = new System.Drawing.Size(106, 13);
            this.LblAddressCertifStatus.TabIndex = 81;
            this.LblAddressCertifStatus.Text = "Статус сертифіката";
            // 
            // TpSettingProxy
            // 
            this.TpSettingProxy.Controls.Add(this.ScSettingProxy);
            this.TpSettingProxy.Location = new System.Drawing.Point(4, 22);
            this.TpSettingProxy.Name = "TpSettingProxy";
            this.TpSettingProxy.Padding = new System.Windows.Forms.Padding(3);
            this.TpSettingProxy.Size = new System.Drawing.Size(617, 183);
            this.TpSettingProxy.TabIndex = 1;
            this.TpSettingProxy.Text = "Налаштування проксі";
            this.TpSettingProxy.UseVisualStyleBackColor = true;
            // 
            // TpViewIndividual
            // 
            this.TpViewIndividual.Controls.Add(this.TcView3);
            this.TpViewIndividual.Location = new System.Drawing.Point(4, 22);
            this.TpViewIndividual.Name = "TpViewIndividual";
            this.TpViewIndividual.Padding = new System.Windows.Forms.Padding(3);
            this.TpViewIndividual.Size = new System.Drawing.Size(631, 215);
            this.TpViewIndividual.TabIndex = 1;
            this.TpViewIndividual.Text = "Індивідуальні";
            this.TpViewIndividual.UseVisualStyleBackColor = true;
            // 
            // TcView3
            // 
            this.TcView3.Controls.Add(this.TpSettingProgIndividual);
            this.TcView3.Controls.Add(this.TpAutomation);
            this.TcView3.Controls.Add(this.TpCooperation);
            this.TcView3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView3.Location = new System.Drawing.Point(3, 3);
            this.TcView3.Name = "TcView3";
            this.TcView3.SelectedIndex = 0;
            this.TcView3.Size = new System.Drawing.Size(625, 209);
            this.TcView3.TabIndex = 0;
            // 
            // TpSettingProgIndividual
            // 
            this.TpSettingProgIndividual.Controls.Add(this.CbIsNotifyIcon);
            this.TpSettingProgIndividual.Controls.Add(this.gbRepository);
            this.TpSettingProgIndividual.Controls.Add(this.CbIsAccListSignet);
            this.TpSettingProgIndividual.Controls.Add(this.CbIsVisibleLogProgram);
            this.TpSettingProgIndividual.Controls.Add(this.CbIsDocumView);
            this.TpSettingProgIndividual.Controls.Add(this.CbIsViewGUID);
            this.TpSettingProgIndividual.Controls.Add(this.CbIsInputNumED);
            this.TpSettingProgIndividual.Location = new System.Drawing.Point(4, 22);
            this.TpSettingProgIndividual.Name = "TpSettingProgIndividual";
            this.TpSettingProgIndividual.Padding = new System.Windows.Forms.Padding(3);
            this.TpSettingProgIndividual.Size = new System.Drawing.Size(617, 183);
            this.TpSettingProgIndividual.TabIndex = 0;
            this.TpSettingProgIndividual.Text = "Налаштування програми";
            this.TpSettingProgIndividual.UseVisualStyleBackColor = true;
            // 
            // TpAutomation
            // 
            this.TpAutomation.Controls.Add(this.DtpTimerUpdateViewingED);
            this.TpAutomation.Controls.Add(this.lblTimerGetMessage);
            this.TpAutomation.Controls.Add(this.LblTimerUpdateViewingED);
            this.TpAutomation.Controls.Add(this.dtpGetMessageTimer);
            this.TpAutomation.Controls.Add(this.CbIsReadOrder);
            this.TpAutomation.Controls.Add(this.lblGetStatusTimer);
            this.TpAutomation.Controls.Add(this.CbIsDelivOrder);
            this.TpAutomation.Controls.Add(this.dtpGetStatusTimer);
            this.TpAutomation.Controls.Add(this.DtpGetUpdateAcc);
            this.TpAutomation.Controls.Add(this.LblGetUpdateAcc);
            this.TpAutomation.Location = new System.Drawing.Point(4, 22);
            this.TpAutomation.Name = "TpAutomation";
            this.TpAutomation.Padding = new System.Windows.Forms.Padding(3);
            this.TpAutomation.Size = new System.Drawing.Size(617, 183);
            this.TpAutomation.TabIndex = 1;
            this.TpAutomation.Text = "Автоматизація";
            this.TpAutomation.UseVisualStyleBackColor = true;
            // 
            // TpCooperation
            // 
            this.TpCooperation.Controls.Add(this.gbCooperation);
            this.TpCooperation.Location = new System.Drawing.Point(4, 22);
            this.TpCooperation.Name = "TpCooperation";
            this.TpCooperation.Padding = new System.Windows.Forms.Padding(3);
            this.TpCooperation.Size = new System.Drawing.Size(617, 183);
            this.TpCooperation.TabIndex = 2;
            this.TpCooperation.Text = "Обмін з іншим ПЗ";
            this.TpCooperation.UseVisualStyleBackColor = true;
            // 
            // CbIsNotifyIcon
            // 
            this.CbIsNotifyIcon.AutoSize = true;
            this.CbIsNotifyIcon.Checked = true;
            this.CbIsNotifyIcon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CbIsNotifyIcon.Location = new System.Drawing.Point(317, 4);
            this.CbIsNotifyIcon.Name = "CbIsNotifyIcon";
            this.CbIsNotifyIcon.Size = new System.Drawing.Size(165, 17);
            this.CbIsNotifyIcon.TabIndex = 86;
            this.CbIsNotifyIcon.Text = "Включити згортання в трей";
            this.CbIsNotifyIcon.UseVisualStyleBackColor = true;
            this.CbIsNotifyIcon.CheckedChanged += new System.EventHandler(this.CbIsNotifyIcon_CheckedChanged);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 271);
            this.Controls.Add(this.TcView1);
            this.Controls.Add(this.panControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Налаштування";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.panControls.ResumeLayout(false);
            this.gbRepository.ResumeLayout(false);
            this.gbRepository.PerformLayout();
            this.gbCooperation.ResumeLayout(false);
            this.gbCooperation.PerformLayout();
            this.panCoop.ResumeLayout(false);
            this.panCoop.PerformLayout();
            this.ScSettingProxy.Panel1.ResumeLayout(false);
            this.ScSettingProxy.Panel1.PerformLayout();
            this.ScSettingProxy.Panel2.ResumeLayout(false);
            this.ScSettingProxy.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScSettingProxy)).EndInit();
            this.ScSettingProxy.ResumeLayout(false);
            this.GbAuthorizationUser.ResumeLayout(false);
            this.GbAuthorizationUser.PerformLayout();
            this.TcView1.ResumeLayout(false);
            this.TpViewGeneral.ResumeLayout(false);
            this.TcView2.ResumeLayout(false);
            this.TpSettingProgGeneral.ResumeLayout(false);
            this.GbAddressServers.ResumeLayout(false);
            this.GbAddressServers.PerformLayout();
            this.TpSettingProxy.ResumeLayout(false);
            this.TpViewIndividual.ResumeLayout(false);
            this.TcView3.ResumeLayout(false);
            this.TpSettingProgIndividual.ResumeLayout(false);
            this.TpSettingProgIndividual.PerformLayout();
            this.TpAutomation.ResumeLayout(false);
            this.TpAutomation.PerformLayout();
            this.TpCooperation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panControls;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Label lblTimerGetMessage;
        private System.Windows.Forms.DateTimePicker dtpGetStatusTimer;
        private System.Windows.Forms.Label lblGetStatusTimer;
        private System.Windows.Forms.DateTimePicker dtpGetMessageTimer;
        private System.Windows.Forms.GroupBox gbRepository;
        private System.Windows.Forms.TextBox txtRepository;
        private System.Windows.Forms.Label lblRepository;
        private System.Windows.Forms.Button btnSelectrepository;
        private System.Windows.Forms.GroupBox gbCooperation;
        private System.Windows.Forms.DateTimePicker dtpCoopTimeOut;
        private System.Windows.Forms.Label lblCoopTimeOut;
        private System.Windows.Forms.Button btnCoopOUT;
        private System.Windows.Forms.TextBox txtCoopOUT;
        private System.Windows.Forms.Label lblCoopOUT;
        private System.Windows.Forms.Button btnCoopIN;
        private System.Windows.Forms.TextBox txtCoopIN;
        private System.Windows.Forms.Label lblCoopIN;
        private System.Windows.Forms.CheckBox cheCoopEnabled;
        private System.Windows.Forms.DateTimePicker DtpGetUpdateAcc;
        private System.Windows.Forms.Label LblGetUpdateAcc;
        private System.Windows.Forms.CheckBox CbIsDelivOrder;
        private System.Windows.Forms.CheckBox CbIsReadOrder;
        private System.Windows.Forms.CheckBox CbIsVisibleLogProgram;
        private System.Windows.Forms.CheckBox CbIsViewGUID;
        private System.Windows.Forms.SplitContainer ScSettingProxy;
        private System.Windows.Forms.CheckBox CbUseDefaultWebProxy;
        private System.Windows.Forms.CheckBox CbIsNameDomen;
        private System.Windows.Forms.Label LblTxtNameDomen;
        private System.Windows.Forms.TextBox TxtNameDomen;
        private System.Windows.Forms.Label LblTypeAuthorProxy;
        private System.Windows.Forms.ComboBox CbTypeAuthorProxy;
        private System.Windows.Forms.GroupBox GbAuthorizationUser;
        private System.Windows.Forms.CheckBox CbFlagAccess;
        private System.Windows.Forms.Label LblPass_Proxy;
        private System.Windows.Forms.Label LblLogin_Proxy;
        private System.Windows.Forms.TextBox TxtLogin_Proxy;
        private System.Windows.Forms.TextBox TxtPass_Proxy;
        private System.Windows.Forms.Label LblPort_Proxy;
        private System.Windows.Forms.Label LblIP_Proxy;
        private System.Windows.Forms.TextBox TxtPort_Proxy;
        private System.Windows.Forms.TextBox TxtIP_Proxy;
        private System.Windows.Forms.CheckBox CbIsInputNumED;
        private System.Windows.Forms.CheckBox CbBypassOnLocal;
        private System.Windows.Forms.CheckBox CbIsDocumView;
        private System.Windows.Forms.CheckBox CbIsAccListSignet;
        private System.Windows.Forms.DateTimePicker DtpTimerUpdateViewingED;
        private System.Windows.Forms.Label LblTimerUpdateViewingED;
        private System.Windows.Forms.TabControl TcView1;
        private System.Windows.Forms.TabPage TpViewGeneral;
        private System.Windows.Forms.TabPage TpViewIndividual;
        private System.Windows.Forms.TabControl TcView2;
        private System.Windows.Forms.TabPage TpSettingProgGeneral;
        private System.Windows.Forms.GroupBox GbAddressServers;
        private System.Windows.Forms.TextBox txtServerAddress;
        private System.Windows.Forms.Label lblServerAddress;
        private System.Windows.Forms.Label LblAddressTimestamp;
        private System.Windows.Forms.TextBox TxtAddressCertifStatus;
        private System.Windows.Forms.TextBox TxtAddressTimestamp;
        private System.Windows.Forms.Label LblAddressCertifStatus;
        private System.Windows.Forms.TabPage TpSettingProxy;
        private System.Windows.Forms.TabControl TcView3;
        private System.Windows.Forms.TabPage TpSettingProgIndividual;
        private System.Windows.Forms.TabPage TpAutomation;
        private System.Windows.Forms.TabPage TpCooperation;
        private System.Windows.Forms.Panel panCoop;
        private System.Windows.Forms.CheckBox CbIsNotifyIcon;
    }
}
