namespace ClientCore
{
    partial class FrmAddUpdateAccount
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождение ресурсов.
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
        /// Инициализация компонентов формы.
        /// </summary>
        private void InitializeComponent()
        {
            this.TlpAccount = new System.Windows.Forms.TableLayoutPanel();
            this.LblSpace = new System.Windows.Forms.Label();
            this.CbSpace = new System.Windows.Forms.ComboBox();
            this.LblAgent = new System.Windows.Forms.Label();
            this.CbAgent = new System.Windows.Forms.ComboBox();
            this.LblPerson = new System.Windows.Forms.Label();
            this.CbPerson = new System.Windows.Forms.ComboBox();
            this.LblCA = new System.Windows.Forms.Label();
            this.CbCA = new System.Windows.Forms.ComboBox();
            this.LblAlias = new System.Windows.Forms.Label();
            this.TxtAlias = new System.Windows.Forms.TextBox();
            this.LblAccLevel = new System.Windows.Forms.Label();
            this.NudAccLevel = new System.Windows.Forms.NumericUpDown();
            this.LblGuidAcc = new System.Windows.Forms.Label();
            this.TxtGuidAcc = new System.Windows.Forms.TextBox();
            this.LblCertificate = new System.Windows.Forms.Label();
            this.TxtCertificate = new System.Windows.Forms.TextBox();
            this.BtnCertificate = new System.Windows.Forms.Button();
            this.LblCertificateEncrypt = new System.Windows.Forms.Label();
            this.TxtCertificateEncrypt = new System.Windows.Forms.TextBox();
            this.BtnCertificateEncrypt = new System.Windows.Forms.Button();
            this.GbLic = new System.Windows.Forms.GroupBox();
            this.DgvLic = new System.Windows.Forms.DataGridView();
            this.BtnAddLic = new System.Windows.Forms.Button();
            this.FlpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.TlpAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudAccLevel)).BeginInit();
            this.GbLic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvLic)).BeginInit();
            this.FlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // TlpAccount
            // 
            this.TlpAccount.AutoSize = true;
            this.TlpAccount.ColumnCount = 3;
            this.TlpAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.TlpAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.TlpAccount.Controls.Add(this.LblSpace, 0, 0);
            this.TlpAccount.Controls.Add(this.CbSpace, 1, 0);
            this.TlpAccount.Controls.Add(this.LblAgent, 0, 1);
            this.TlpAccount.Controls.Add(this.CbAgent, 1, 1);
            this.TlpAccount.Controls.Add(this.LblPerson, 0, 2);
            this.TlpAccount.Controls.Add(this.CbPerson, 1, 2);
            this.TlpAccount.Controls.Add(this.LblCA, 0, 3);
            this.TlpAccount.Controls.Add(this.CbCA, 1, 3);
            this.TlpAccount.Controls.Add(this.LblAlias, 0, 4);
            this.TlpAccount.Controls.Add(this.TxtAlias, 1, 4);
            this.TlpAccount.Controls.Add(this.LblAccLevel, 0, 5);
            this.TlpAccount.Controls.Add(this.NudAccLevel, 1, 5);
            this.TlpAccount.Controls.Add(this.LblGuidAcc, 0, 6);
            this.TlpAccount.Controls.Add(this.TxtGuidAcc, 1, 6);
            this.TlpAccount.Controls.Add(this.LblCertificate, 0, 7);
            this.TlpAccount.Controls.Add(this.TxtCertificate, 1, 7);
            this.TlpAccount.Controls.Add(this.BtnCertificate, 2, 7);
            this.TlpAccount.Controls.Add(this.LblCertificateEncrypt, 0, 8);
            this.TlpAccount.Controls.Add(this.TxtCertificateEncrypt, 1, 8);
            this.TlpAccount.Controls.Add(this.BtnCertificateEncrypt, 2, 8);
            this.TlpAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.TlpAccount.Location = new System.Drawing.Point(0, 0);
            this.TlpAccount.Name = "TlpAccount";
            this.TlpAccount.RowCount = 9;
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TlpAccount.Size = new System.Drawing.Size(624, 250);
            this.TlpAccount.TabIndex = 0;
            // 
            // LblSpace
            // 
            this.LblSpace.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblSpace.AutoSize = true;
            this.LblSpace.Name = "LblSpace";
            this.LblSpace.TabIndex = 0;
            this.LblSpace.Text = "Простір";
            // 
            // CbSpace
            // 
            this.CbSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CbSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbSpace.Name = "CbSpace";
            this.CbSpace.TabIndex = 1;
            // 
            // LblAgent
            // 
            this.LblAgent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblAgent.AutoSize = true;
            this.LblAgent.Name = "LblAgent";
            this.LblAgent.TabIndex = 2;
            this.LblAgent.Text = "Юридична особа";
            // 
            // CbAgent
            // 
            this.CbAgent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CbAgent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbAgent.Name = "CbAgent";
            this.CbAgent.TabIndex = 3;
            // 
            // LblPerson
            // 
            this.LblPerson.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblPerson.AutoSize = true;
            this.LblPerson.Name = "LblPerson";
            this.LblPerson.TabIndex = 4;
            this.LblPerson.Text = "Фізична особа";
            // 
            // CbPerson
            // 
            this.CbPerson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CbPerson.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbPerson.Name = "CbPerson";
            this.CbPerson.TabIndex = 5;
            // 
            // LblCA
            // 
            this.LblCA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblCA.AutoSize = true;
            this.LblCA.Name = "LblCA";
            this.LblCA.TabIndex = 6;
            this.LblCA.Text = "Центр сертифікації";
            // 
            // CbCA
            // 
            this.CbCA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CbCA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbCA.Name = "CbCA";
            this.CbCA.TabIndex = 7;
            // 
            // LblAlias
            // 
            this.LblAlias.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblAlias.AutoSize = true;
            this.LblAlias.Name = "LblAlias";
            this.LblAlias.TabIndex = 8;
            this.LblAlias.Text = "Псевдонім (alias)";
            // 
            // TxtAlias
            // 
            this.TxtAlias.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtAlias.Name = "TxtAlias";
            this.TxtAlias.TabIndex = 9;
            // 
            // LblAccLevel
            // 
            this.LblAccLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblAccLevel.AutoSize = true;
            this.LblAccLevel.Name = "LblAccLevel";
            this.LblAccLevel.TabIndex = 10;
            this.LblAccLevel.Text = "Рівень";
            // 
            // NudAccLevel
            // 
            this.NudAccLevel.DecimalPlaces = 2;
            this.NudAccLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NudAccLevel.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.NudAccLevel.Name = "NudAccLevel";
            this.NudAccLevel.TabIndex = 11;
            // 
            // LblGuidAcc
            // 
            this.LblGuidAcc.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblGuidAcc.AutoSize = true;
            this.LblGuidAcc.Name = "LblGuidAcc";
            this.LblGuidAcc.TabIndex = 12;
            this.LblGuidAcc.Text = "GUID";
            // 
            // TxtGuidAcc
            // 
            this.TxtGuidAcc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtGuidAcc.Name = "TxtGuidAcc";
            this.TxtGuidAcc.ReadOnly = true;
            this.TxtGuidAcc.TabIndex = 13;
            // 
            // LblCertificate
            // 
            this.LblCertificate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblCertificate.AutoSize = true;
            this.LblCertificate.Name = "LblCertificate";
            this.LblCertificate.TabIndex = 14;
            this.LblCertificate.Text = "Сертифікат підпису";
            // 
            // TxtCertificate
            // 
            this.TxtCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtCertificate.Name = "TxtCertificate";
            this.TxtCertificate.ReadOnly = true;
            this.TxtCertificate.TabIndex = 15;
            // 
            // BtnCertificate
            // 
            this.BtnCertificate.AutoSize = true;
            this.BtnCertificate.Name = "BtnCertificate";
            this.BtnCertificate.TabIndex = 16;
            this.BtnCertificate.Text = "Сертифікат підпису...";
            this.BtnCertificate.Click += new System.EventHandler(this.BtnCertificate_Click);
            // 
            // LblCertificateEncrypt
            // 
            this.LblCertificateEncrypt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblCertificateEncrypt.AutoSize = true;
            this.LblCertificateEncrypt.Name = "LblCertificateEncrypt";
            this.LblCertificateEncrypt.TabIndex = 17;
            this.LblCertificateEncrypt.Text = "Сертифікат шифрування";
            // 
            // TxtCertificateEncrypt
            // 
            this.TxtCertificateEncrypt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtCertificateEncrypt.Name = "TxtCertificateEncrypt";
            this.TxtCertificateEncrypt.ReadOnly = true;
            this.TxtCertificateEncrypt.TabIndex = 18;
            // 
            // BtnCertificateEncrypt
            // 
            this.BtnCertificateEncrypt.AutoSize = true;
            this.BtnCertificateEncrypt.Name = "BtnCertificateEncrypt";
            this.BtnCertificateEncrypt.TabIndex = 19;
            this.BtnCertificateEncrypt.Text = "Сертифікат шифрування...";
            this.BtnCertificateEncrypt.Click += new System.EventHandler(this.BtnCertificateEncrypt_Click);
            // 
            // GbLic
            // 
            this.GbLic.Controls.Add(this.DgvLic);
            this.GbLic.Controls.Add(this.BtnAddLic);
            this.GbLic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbLic.Name = "GbLic";
            this.GbLic.TabIndex = 1;
            this.GbLic.TabStop = false;
            this.GbLic.Text = "Ліцензії";
            // 
            // DgvLic
            // 
            this.DgvLic.AllowUserToAddRows = false;
            this.DgvLic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvLic.Name = "DgvLic";
            this.DgvLic.ReadOnly = true;
            this.DgvLic.TabIndex = 0;
            // 
            // BtnAddLic
            // 
            this.BtnAddLic.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BtnAddLic.Name = "BtnAddLic";
            this.BtnAddLic.TabIndex = 1;
            this.BtnAddLic.Text = "Додати ліцензію";
            this.BtnAddLic.Click += new System.EventHandler(this.BtnAddLic_Click);
            // 
            // FlpButtons
            // 
            this.FlpButtons.Controls.Add(this.BtnClose);
            this.FlpButtons.Controls.Add(this.BtnSave);
            this.FlpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FlpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.FlpButtons.Name = "FlpButtons";
            this.FlpButtons.Size = new System.Drawing.Size(624, 34);
            this.FlpButtons.TabIndex = 2;
            // 
            // BtnClose
            // 
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.TabIndex = 0;
            this.BtnClose.Text = "Закрити";
            // 
            // BtnSave
            // 
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.TabIndex = 1;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // FrmAddUpdateAccount
            // 
            this.CancelButton = this.BtnClose;
            this.ClientSize = new System.Drawing.Size(624, 481);
            this.Controls.Add(this.GbLic);
            this.Controls.Add(this.FlpButtons);
            this.Controls.Add(this.TlpAccount);
            this.Name = "FrmAddUpdateAccount";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Картка акаунта";
            this.Shown += new System.EventHandler(this.FrmAddUpdateAccount_Shown);
            this.TlpAccount.ResumeLayout(false);
            this.TlpAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudAccLevel)).EndInit();
            this.GbLic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvLic)).EndInit();
            this.FlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel TlpAccount;
        private System.Windows.Forms.Label LblSpace;
        private System.Windows.Forms.ComboBox CbSpace;
        private System.Windows.Forms.Label LblAgent;
        private System.Windows.Forms.ComboBox CbAgent;
        private System.Windows.Forms.Label LblPerson;
        private System.Windows.Forms.ComboBox CbPerson;
        private System.Windows.Forms.Label LblCA;
        private System.Windows.Forms.ComboBox CbCA;
        private System.Windows.Forms.Label LblAlias;
        private System.Windows.Forms.TextBox TxtAlias;
        private System.Windows.Forms.Label LblAccLevel;
        private System.Windows.Forms.NumericUpDown NudAccLevel;
        private System.Windows.Forms.Label LblGuidAcc;
        private System.Windows.Forms.TextBox TxtGuidAcc;
        private System.Windows.Forms.Label LblCertificate;
        private System.Windows.Forms.TextBox TxtCertificate;
        private System.Windows.Forms.Button BtnCertificate;
        private System.Windows.Forms.Label LblCertificateEncrypt;
        private System.Windows.Forms.TextBox TxtCertificateEncrypt;
        private System.Windows.Forms.Button BtnCertificateEncrypt;
        private System.Windows.Forms.GroupBox GbLic;
        private System.Windows.Forms.DataGridView DgvLic;
        private System.Windows.Forms.Button BtnAddLic;
        private System.Windows.Forms.FlowLayoutPanel FlpButtons;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnSave;
    }
}
