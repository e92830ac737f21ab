namespace ClientCore
{
    partial class FrmAddUpdateSpace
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateSpace));
            this.LblPort = new System.Windows.Forms.Label();
            this.LblIP = new System.Windows.Forms.Label();
            this.LblSpName = new System.Windows.Forms.Label();
            this.TxtPort = new System.Windows.Forms.TextBox();
            this.TxtIP = new System.Windows.Forms.TextBox();
            this.TxtSpName = new System.Windows.Forms.TextBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.lblAlias = new System.Windows.Forms.Label();
            this.txtAlias = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // LblPort
            // 
            this.LblPort.AutoSize = true;
            this.LblPort.Location = new System.Drawing.Point(3, 126);
            this.LblPort.Name = "LblPort";
            this.LblPort.Size = new System.Drawing.Size(32, 13);
            this.LblPort.TabIndex = 23;
            this.LblPort.Text = "Порт";
            // 
            // LblIP
            // 
            this.LblIP.AutoSize = true;
            this.LblIP.Location = new System.Drawing.Point(3, 87);
            this.LblIP.Name = "LblIP";
            this.LblIP.Size = new System.Drawing.Size(17, 13);
            this.LblIP.TabIndex = 22;
            this.LblIP.Text = "IP";
            // 
            // LblSpName
            // 
            this.LblSpName.AutoSize = true;
            this.LblSpName.Location = new System.Drawing.Point(3, 9);
            this.LblSpName.Name = "LblSpName";
            this.LblSpName.Size = new System.Drawing.Size(84, 13);
            this.LblSpName.TabIndex = 21;
            this.LblSpName.Text = "Назва простіру";
            // 
            // TxtPort
            // 
            this.TxtPort.Location = new System.Drawing.Point(3, 142);
            this.TxtPort.Multiline = true;
            this.TxtPort.Name = "TxtPort";
            this.TxtPort.Size = new System.Drawing.Size(269, 20);
            this.TxtPort.TabIndex = 20;
            // 
            // TxtIP
            // 
            this.TxtIP.Location = new System.Drawing.Point(3, 103);
            this.TxtIP.Name = "TxtIP";
            this.TxtIP.Size = new System.Drawing.Size(269, 20);
            this.TxtIP.TabIndex = 19;
            // 
            // TxtSpName
            // 
            this.TxtSpName.Location = new System.Drawing.Point(3, 25);
            this.TxtSpName.Name = "TxtSpName";
            this.TxtSpName.Size = new System.Drawing.Size(269, 20);
            this.TxtSpName.TabIndex = 18;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(199, 175);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 17;
            this.BtnClose.Text = "Вихід";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
            // 
            // BtnSave
            // 
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSave.Location = new System.Drawing.Point(118, 175);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 16;
            this.BtnSave.Text = "Зберегти";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
            // 
            // lblAlias
            // 
            this.lblAlias.AutoSize = true;
            this.lblAlias.Location = new System.Drawing.Point(3, 48);
            this.lblAlias.Name = "lblAlias";
            this.lblAlias.Size = new System.Drawing.Size(61, 13);
            this.lblAlias.TabIndex = 25;
            this.lblAlias.Text = "Псевдонім";
            // 
            // txtAlias
            // 
            this.txtAlias.Location = new System.Drawing.Point(3, 64);
            this.txtAlias.Multiline = true;
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(269, 20);
            this.txtAlias.TabIndex = 24;
            // 
            // FrmAddUpdateSpace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 205);
            this.Controls.Add(this.lblAlias);
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.LblPort);
            this.Controls.Add(this.LblIP);
            this.Controls.Add(this.LblSpName);
            this.Controls.Add(this.TxtPort);
            this.Controls.Add(this.TxtIP);
            this.Controls.Add(this.TxtSpName);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(999, 999);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(291, 199);
            this.Name = "FrmAddUpdateSpace";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Картка простору";
            this.Shown += new System.EventHandler(this.FrmAddUpdateSpace_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblPort;
        private System.Windows.Forms.Label LblIP;
        private System.Windows.Forms.Label LblSpName;
        private System.Windows.Forms.TextBox TxtPort;
        private System.Windows.Forms.TextBox TxtIP;
        private System.Windows.Forms.TextBox TxtSpName;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.BindingSource TempBdsData;
        private bool IsUpdate;
        private System.Windows.Forms.Label lblAlias;
        private System.Windows.Forms.TextBox txtAlias;
    }
}
