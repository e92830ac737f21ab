namespace GarlaTo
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
            this.tcMain = new System.Windows.Forms.TabControl();
            this.TpSettingMail = new System.Windows.Forms.TabPage();
            this.CbIsFullPathBetm = new System.Windows.Forms.CheckBox();
            this.GbFindSettings = new System.Windows.Forms.GroupBox();
            this.CbIsAccSender = new System.Windows.Forms.CheckBox();
            this.CbIsAccRecipient = new System.Windows.Forms.CheckBox();
            this.CbIsAtGuid = new System.Windows.Forms.CheckBox();
            this.CbIsNameFile = new System.Windows.Forms.CheckBox();
            this.CbIsPostLetters = new System.Windows.Forms.CheckBox();
            this.CbIsNameTypeMes = new System.Windows.Forms.CheckBox();
            this.CbIsMesGuid = new System.Windows.Forms.CheckBox();
            this.CbIsTopic = new System.Windows.Forms.CheckBox();
            this.gbRepository = new System.Windows.Forms.GroupBox();
            this.btnSelectrepository = new System.Windows.Forms.Button();
            this.txtRepository = new System.Windows.Forms.TextBox();
            this.lblRepository = new System.Windows.Forms.Label();
            this.CbIsViewGUID = new System.Windows.Forms.CheckBox();
            this.panControls.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.TpSettingMail.SuspendLayout();
            this.GbFindSettings.SuspendLayout();
            this.gbRepository.SuspendLayout();
            this.SuspendLayout();
            // 
            // panControls
            // 
            this.panControls.Controls.Add(this.BtnClose);
            this.panControls.Controls.Add(this.BtnOk);
            this.panControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panControls.Location = new System.Drawing.Point(0, 165);
            this.panControls.Name = "panControls";
            this.panControls.Size = new System.Drawing.Size(478, 30);
            this.panControls.TabIndex = 0;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(400, 4);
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
            this.BtnOk.Location = new System.Drawing.Point(319, 4);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 10;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.TpSettingMail);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(478, 165);
            this.tcMain.TabIndex = 1;
            // 
            // TpSettingMail
            // 
            this.TpSettingMail.Controls.Add(this.CbIsFullPathBetm);
            this.TpSettingMail.Controls.Add(this.GbFindSettings);
            this.TpSettingMail.Controls.Add(this.gbRepository);
            this.TpSettingMail.Controls.Add(this.CbIsViewGUID);
            this.TpSettingMail.Location = new System.Drawing.Point(4, 22);
            this.TpSettingMail.Name = "TpSettingMail";
            this.TpSettingMail.Padding = new System.Windows.Forms.Padding(3);
            this.TpSettingMail.Size = new System.Drawing.Size(470, 139);
            this.TpSettingMail.TabIndex = 4;
            this.TpSettingMail.Text = "Налаштування програми";
            this.TpSettingMail.UseVisualStyleBackColor = true;
            // 
            // CbIsFullPathBetm
            // 
            this.CbIsFullPathBetm.AutoSize = true;
            this.CbIsFullPathBetm.Location = new System.Drawing.Point(154, 6);
            this.CbIsFullPathBetm.Name = "CbIsFullPathBetm";
            this.CbIsFullPathBetm.Size = new System.Drawing.Size(185, 17);
            this.CbIsFullPathBetm.TabIndex = 85;
            this.CbIsFullPathBetm.Text = "Відображати шлях до архіву ЕД";
            this.CbIsFullPathBetm.UseVisualStyleBackColor = true;
            // 
            // GbFindSettings
            // 
            this.GbFindSettings.Controls.Add(this.CbIsAccSender);
            this.GbFindSettings.Controls.Add(this.CbIsAccRecipient);
            this.GbFindSettings.Controls.Add(this.CbIsAtGuid);
            this.GbFindSettings.Controls.Add(this.CbIsNameFile);
            this.GbFindSettings.Controls.Add(this.CbIsPostLetters);
            this.GbFindSettings.Controls.Add(this.CbIsNameTypeMes);
            this.GbFindSettings.Controls.Add(this.CbIsMesGuid);
            this.GbFindSettings.Controls.Add(this.CbIsTopic);
            this.GbFindSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.GbFindSettings.Location = new System.Drawing.Point(5, 29);
            this.GbFindSettings.Name = "GbFindSettings";
            this.GbFindSettings.Size = new System.Drawing.Size(460, 107);
            this.GbFindSettings.TabIndex = 84;
            this.GbFindSettings.TabStop = false;
            this.GbFindSettings.Text = "Налаштування пошуку";
            // 
            // CbIsAccSender
            // 
            this.CbIsAccSender.AutoSize = true;
            this.CbIsAccSender.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsAccSender.Location = new System.Drawing.Point(6, 87);
            this.CbIsAccSender.Name = "CbIsAccSender";
            this.CbIsAccSender.Size = new System.Drawing.Size(123, 17);
            this.CbIsAccSender.TabIndex = 7;
            this.CbIsAccSender.Text = "По відправнику ЕД";
            this.CbIsAccSender.UseVisualStyleBackColor = true;
            // 
            // CbIsAccRecipient
            // 
            this.CbIsAccRecipient.AutoSize = true;
            this.CbIsAccRecipient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsAccRecipient.Location = new System.Drawing.Point(6, 64);
            this.CbIsAccRecipient.Name = "CbIsAccRecipient";
            this.CbIsAccRecipient.Size = new System.Drawing.Size(121, 17);
            this.CbIsAccRecipient.TabIndex = 6;
            this.CbIsAccRecipient.Text = "По одержувачу ЕД";
            this.CbIsAccRecipient.UseVisualStyleBackColor = true;
            // 
            // CbIsAtGuid
            // 
            this.CbIsAtGuid.AutoSize = true;
            this.CbIsAtGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsAtGuid.Location = new System.Drawing.Point(191, 65);
            this.CbIsAtGuid.Name = "CbIsAtGuid";
            this.CbIsAtGuid.Size = new System.Drawing.Size(142, 17);
            this.CbIsAtGuid.TabIndex = 5;
            this.CbIsAtGuid.Text = "По GUID вложения ЭД";
            this.CbIsAtGuid.UseVisualStyleBackColor = true;
            // 
            // CbIsNameFile
            // 
            this.CbIsNameFile.AutoSize = true;
            this.CbIsNameFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsNameFile.Location = new System.Drawing.Point(191, 87);
            this.CbIsNameFile.Name = "CbIsNameFile";
            this.CbIsNameFile.Size = new System.Drawing.Size(194, 17);
            this.CbIsNameFile.TabIndex = 4;
            this.CbIsNameFile.Text = "По найменуванню вкладення ЕД";
            this.CbIsNameFile.UseVisualStyleBackColor = true;
            // 
            // CbIsPostLetters
            // 
            this.CbIsPostLetters.AutoSize = true;
            this.CbIsPostLetters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsPostLetters.Location = new System.Drawing.Point(191, 42);
            this.CbIsPostLetters.Name = "CbIsPostLetters";
            this.CbIsPostLetters.Size = new System.Drawing.Size(139, 17);
            this.CbIsPostLetters.TabIndex = 3;
            this.CbIsPostLetters.Text = "За повідомленням ЕД";
            this.CbIsPostLetters.UseVisualStyleBackColor = true;
            // 
            // CbIsNameTypeMes
            // 
            this.CbIsNameTypeMes.AutoSize = true;
            this.CbIsNameTypeMes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsNameTypeMes.Location = new System.Drawing.Point(191, 19);
            this.CbIsNameTypeMes.Name = "CbIsNameTypeMes";
            this.CbIsNameTypeMes.Size = new System.Drawing.Size(162, 17);
            this.CbIsNameTypeMes.TabIndex = 2;
            this.CbIsNameTypeMes.Text = "По найменуванню типу ЕД";
            this.CbIsNameTypeMes.UseVisualStyleBackColor = true;
            // 
            // CbIsMesGuid
            // 
            this.CbIsMesGuid.AutoSize = true;
            this.CbIsMesGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsMesGuid.Location = new System.Drawing.Point(6, 42);
            this.CbIsMesGuid.Name = "CbIsMesGuid";
            this.CbIsMesGuid.Size = new System.Drawing.Size(84, 17);
            this.CbIsMesGuid.TabIndex = 1;
            this.CbIsMesGuid.Text = "По Guid ЕД";
            this.CbIsMesGuid.UseVisualStyleBackColor = true;
            // 
            // CbIsTopic
            // 
            this.CbIsTopic.AutoSize = true;
            this.CbIsTopic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CbIsTopic.Location = new System.Drawing.Point(6, 19);
            this.CbIsTopic.Name = "CbIsTopic";
            this.CbIsTopic.Size = new System.Drawing.Size(83, 17);
            this.CbIsTopic.TabIndex = 0;
            this.CbIsTopic.Text = "По темі ЕД";
            this.CbIsTopic.UseVisualStyleBackColor = true;
            // 
            // gbRepository
            // 
            this.gbRepository.Controls.Add(this.btnSelectrepository);
            this.gbRepository.Controls.Add(this.txtRepository);
            this.gbRepository.Controls.Add(this.lblRepository);
            this.gbRepository.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbRepository.Location = new System.Drawing.Point(304, 3);
            this.gbRepository.Name = "gbRepository";
            this.gbRepository.Size = new System.Drawing.Size(161, 27);
            this.gbRepository.TabIndex = 83;
            this.gbRepository.TabStop = false;
            this.gbRepository.Text = "Сховище файлів";
            this.gbRepository.Visible = false;
            // 
            // btnSelectrepository
            // 
            this.btnSelectrepository.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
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
            this.txtRepository.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtRepository.Location = new System.Drawing.Point(6, 36);
            this.txtRepository.Name = "txtRepository";
            this.txtRepository.ReadOnly = true;
            this.txtRepository.Size = new System.Drawing.Size(413, 20);
            this.txtRepository.TabIndex = 0;
            // 
            // lblRepository
            // 
            this.lblRepository.AutoSize = true;
            this.lblRepository.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblRepository.Location = new System.Drawing.Point(3, 20);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(169, 13);
            this.lblRepository.TabIndex = 1;
            this.lblRepository.Text = "Файли ЕД зберігаються у папці";
            // 
            // CbIsViewGUID
            // 
            this.CbIsViewGUID.AutoSize = true;
            this.CbIsViewGUID.Checked = true;
            this.CbIsViewGUID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CbIsViewGUID.Location = new System.Drawing.Point(5, 6);
            this.CbIsViewGUID.Name = "CbIsViewGUID";
            this.CbIsViewGUID.Size = new System.Drawing.Size(144, 17);
            this.CbIsViewGUID.TabIndex = 79;
            this.CbIsViewGUID.Text = "Відображати номер ЕД";
            this.CbIsViewGUID.UseVisualStyleBackColor = true;
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 195);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.panControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Налаштування";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.panControls.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.TpSettingMail.ResumeLayout(false);
            this.TpSettingMail.PerformLayout();
            this.GbFindSettings.ResumeLayout(false);
            this.GbFindSettings.PerformLayout();
            this.gbRepository.ResumeLayout(false);
            this.gbRepository.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panControls;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage TpSettingMail;
        private System.Windows.Forms.CheckBox CbIsViewGUID;
        private System.Windows.Forms.GroupBox gbRepository;
        private System.Windows.Forms.Button btnSelectrepository;
        private System.Windows.Forms.TextBox txtRepository;
        private System.Windows.Forms.Label lblRepository;
        private System.Windows.Forms.GroupBox GbFindSettings;
        private System.Windows.Forms.CheckBox CbIsTopic;
        private System.Windows.Forms.CheckBox CbIsAccSender;
        private System.Windows.Forms.CheckBox CbIsAccRecipient;
        private System.Windows.Forms.CheckBox CbIsAtGuid;
        private System.Windows.Forms.CheckBox CbIsNameFile;
        private System.Windows.Forms.CheckBox CbIsPostLetters;
        private System.Windows.Forms.CheckBox CbIsNameTypeMes;
        private System.Windows.Forms.CheckBox CbIsMesGuid;
        private System.Windows.Forms.CheckBox CbIsFullPathBetm;
    }
}
