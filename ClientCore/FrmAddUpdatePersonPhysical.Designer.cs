namespace ClientCore
{
    partial class FrmAddUpdatePersonPhysical
    {
        /// <summary>
        /// Требуется переменная конструктора.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdatePersonPhysical));
            this.LblPatronymic = new System.Windows.Forms.Label();
            this.LblName = new System.Windows.Forms.Label();
            this.LblFamilyName = new System.Windows.Forms.Label();
            this.TxtPatronymic = new System.Windows.Forms.TextBox();
            this.TxtName = new System.Windows.Forms.TextBox();
            this.TxtFamilyName = new System.Windows.Forms.TextBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblPatronymic
            // 
            this.LblPatronymic.AutoSize = true;
            this.LblPatronymic.Location = new System.Drawing.Point(3, 87);
            this.LblPatronymic.Name = "LblPatronymic";
            this.LblPatronymic.Size = new System.Drawing.Size(67, 13);
            this.LblPatronymic.TabIndex = 15;
            this.LblPatronymic.Text = "По батькові";
            // 
            // LblName
            // 
            this.LblName.AutoSize = true;
            this.LblName.Location = new System.Drawing.Point(3, 48);
            this.LblName.Name = "LblName";
            this.LblName.Size = new System.Drawing.Size(26, 13);
            this.LblName.TabIndex = 14;
            this.LblName.Text = "Ім\'я";
            // 
            // LblFamilyName
            // 
            this.LblFamilyName.AutoSize = true;
            this.LblFamilyName.Location = new System.Drawing.Point(3, 9);
            this.LblFamilyName.Name = "LblFamilyName";
            this.LblFamilyName.Size = new System.Drawing.Size(56, 13);
            this.LblFamilyName.TabIndex = 13;
            this.LblFamilyName.Text = "Прізвище";
            // 
            // TxtPatronymic
            // 
            this.TxtPatronymic.Location = new System.Drawing.Point(3, 103);
            this.TxtPatronymic.Multiline = true;
            this.TxtPatronymic.Name = "TxtPatronymic";
            this.TxtPatronymic.Size = new System.Drawing.Size(269, 60);
            this.TxtPatronymic.TabIndex = 12;
            // 
            // TxtName
            // 
            this.TxtName.Location = new System.Drawing.Point(3, 64);
            this.TxtName.Name = "TxtName";
            this.TxtName.Size = new System.Drawing.Size(269, 20);
            this.TxtName.TabIndex = 11;
            // 
            // TxtFamilyName
            // 
            this.TxtFamilyName.Location = new System.Drawing.Point(3, 25);
            this.TxtFamilyName.Name = "TxtFamilyName";
            this.TxtFamilyName.Size = new System.Drawing.Size(269, 20);
            this.TxtFamilyName.TabIndex = 10;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(197, 171);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 9;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(116, 171);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 8;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
            // 
            // FrmAddUpdatePersonPhysical
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 201);
            this.Controls.Add(this.LblPatronymic);
            this.Controls.Add(this.LblName);
            this.Controls.Add(this.LblFamilyName);
            this.Controls.Add(this.TxtPatronymic);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.TxtFamilyName);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(291, 235);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(291, 235);
            this.Name = "FrmAddUpdatePersonPhysical";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Картка фізичної особи";
            this.Shown += new System.EventHandler(this.FrmAddUpdatePersonPhysical_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblPatronymic;
        private System.Windows.Forms.Label LblName;
        private System.Windows.Forms.Label LblFamilyName;
        private System.Windows.Forms.TextBox TxtPatronymic;
        private System.Windows.Forms.TextBox TxtName;
        private System.Windows.Forms.TextBox TxtFamilyName;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnSave;
    }
}
