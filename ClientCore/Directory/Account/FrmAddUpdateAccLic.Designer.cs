namespace ClientCore.Directory.Account
{
    partial class FrmAddUpdateAccLic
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateAccLic));
            this.ScAddUpdateAccLic = new System.Windows.Forms.SplitContainer();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.LblDateLicEnd = new System.Windows.Forms.Label();
            this.DtpDateLicEnd = new System.Windows.Forms.DateTimePicker();
            this.LblDateLicBeg = new System.Windows.Forms.Label();
            this.DtpDateLicBeg = new System.Windows.Forms.DateTimePicker();
            this.TxtGuidLic = new System.Windows.Forms.TextBox();
            this.LblGuidLic = new System.Windows.Forms.Label();
            this.LblNoteLic = new System.Windows.Forms.Label();
            this.TxtNoteLic = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ScAddUpdateAccLic)).BeginInit();
            this.ScAddUpdateAccLic.Panel1.SuspendLayout();
            this.ScAddUpdateAccLic.Panel2.SuspendLayout();
            this.ScAddUpdateAccLic.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScAddUpdateAccLic
            // 
            this.ScAddUpdateAccLic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScAddUpdateAccLic.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScAddUpdateAccLic.Location = new System.Drawing.Point(0, 0);
            this.ScAddUpdateAccLic.Name = "ScAddUpdateAccLic";
            this.ScAddUpdateAccLic.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScAddUpdateAccLic.Panel1
            // 
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.TxtNoteLic);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.LblNoteLic);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.LblGuidLic);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.TxtGuidLic);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.LblDateLicEnd);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.DtpDateLicEnd);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.LblDateLicBeg);
            this.ScAddUpdateAccLic.Panel1.Controls.Add(this.DtpDateLicBeg);
            // 
            // ScAddUpdateAccLic.Panel2
            // 
            this.ScAddUpdateAccLic.Panel2.Controls.Add(this.BtnClose);
            this.ScAddUpdateAccLic.Panel2.Controls.Add(this.BtnSave);
            this.ScAddUpdateAccLic.Size = new System.Drawing.Size(253, 201);
            this.ScAddUpdateAccLic.SplitterDistance = 170;
            this.ScAddUpdateAccLic.TabIndex = 0;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(175, 1);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 11;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(94, 1);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 10;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
            // 
            // LblDateLicEnd
            // 
            this.LblDateLicEnd.AutoSize = true;
            this.LblDateLicEnd.Location = new System.Drawing.Point(104, 9);
            this.LblDateLicEnd.Name = "LblDateLicEnd";
            this.LblDateLicEnd.Size = new System.Drawing.Size(91, 13);
            this.LblDateLicEnd.TabIndex = 7;
            this.LblDateLicEnd.Text = "Дата закінчення";
            // 
            // DtpDateLicEnd
            // 
            this.DtpDateLicEnd.CustomFormat = "\'\'";
            this.DtpDateLicEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtpDateLicEnd.Location = new System.Drawing.Point(107, 25);
            this.DtpDateLicEnd.Name = "DtpDateLicEnd";
            this.DtpDateLicEnd.Size = new System.Drawing.Size(140, 20);
            this.DtpDateLicEnd.TabIndex = 6;
            this.DtpDateLicEnd.CloseUp += new System.EventHandler(this.DtpFiltrDateEnd_CloseUp);
            // 
            // LblDateLicBeg
            // 
            this.LblDateLicBeg.AutoSize = true;
            this.LblDateLicBeg.Location = new System.Drawing.Point(3, 9);
            this.LblDateLicBeg.Name = "LblDateLicBeg";
            this.LblDateLicBeg.Size = new System.Drawing.Size(75, 13);
            this.LblDateLicBeg.TabIndex = 5;
            this.LblDateLicBeg.Text = "Дата початку";
            // 
            // DtpDateLicBeg
            // 
            this.DtpDateLicBeg.CustomFormat = "\'\'";
            this.DtpDateLicBeg.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtpDateLicBeg.Location = new System.Drawing.Point(6, 25);
            this.DtpDateLicBeg.Name = "DtpDateLicBeg";
            this.DtpDateLicBeg.Size = new System.Drawing.Size(96, 20);
            this.DtpDateLicBeg.TabIndex = 4;
            this.DtpDateLicBeg.CloseUp += new System.EventHandler(this.DtpFiltrDateBeg_CloseUp);
            // 
            // TxtGuidLic
            // 
            this.TxtGuidLic.Location = new System.Drawing.Point(6, 64);
            this.TxtGuidLic.Name = "TxtGuidLic";
            this.TxtGuidLic.ReadOnly = true;
            this.TxtGuidLic.Size = new System.Drawing.Size(241, 20);
            this.TxtGuidLic.TabIndex = 8;
            // 
            // LblGuidLic
            // 
            this.LblGuidLic.AutoSize = true;
            this.LblGuidLic.Location = new System.Drawing.Point(3, 48);
            this.LblGuidLic.Name = "LblGuidLic";
            this.LblGuidLic.Size = new System.Drawing.Size(74, 13);
            this.LblGuidLic.TabIndex = 9;
            this.LblGuidLic.Text = "GUID ліцензії";
            // 
            // LblNoteLic
            // 
            this.LblNoteLic.AutoSize = true;
            this.LblNoteLic.Location = new System.Drawing.Point(3, 87);
            this.LblNoteLic.Name = "LblNoteLic";
            this.LblNoteLic.Size = new System.Drawing.Size(33, 13);
            this.LblNoteLic.TabIndex = 10;
            this.LblNoteLic.Text = "Опис";
            // 
            // TxtNoteLic
            // 
            this.TxtNoteLic.Location = new System.Drawing.Point(6, 103);
            this.TxtNoteLic.Multiline = true;
            this.TxtNoteLic.Name = "TxtNoteLic";
            this.TxtNoteLic.Size = new System.Drawing.Size(241, 63);
            this.TxtNoteLic.TabIndex = 11;
            // 
            // FrmAddUpdateAccLic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(253, 201);
            this.Controls.Add(this.ScAddUpdateAccLic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(269, 239);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(269, 239);
            this.Name = "FrmAddUpdateAccLic";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Картка ліцензії";
            this.Shown += new System.EventHandler(this.FrmAddUpdateAccLic_Shown);
            this.ScAddUpdateAccLic.Panel1.ResumeLayout(false);
            this.ScAddUpdateAccLic.Panel1.PerformLayout();
            this.ScAddUpdateAccLic.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScAddUpdateAccLic)).EndInit();
            this.ScAddUpdateAccLic.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer ScAddUpdateAccLic;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Label LblDateLicEnd;
        private System.Windows.Forms.DateTimePicker DtpDateLicEnd;
        private System.Windows.Forms.Label LblDateLicBeg;
        private System.Windows.Forms.DateTimePicker DtpDateLicBeg;
        private System.Windows.Forms.Label LblGuidLic;
        private System.Windows.Forms.TextBox TxtGuidLic;
        private System.Windows.Forms.TextBox TxtNoteLic;
        private System.Windows.Forms.Label LblNoteLic;
    }
}
