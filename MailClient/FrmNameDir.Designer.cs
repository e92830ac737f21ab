namespace MailClient
{
    partial class FrmNameDir
    {
        /// <summary>
        /// Контейнер компонентів.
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
            this.TxtNameDir = new System.Windows.Forms.TextBox();
            this.BtnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TxtNameDir
            // 
            this.TxtNameDir.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtNameDir.Location = new System.Drawing.Point(0, 0);
            this.TxtNameDir.Name = "TxtNameDir";
            this.TxtNameDir.Size = new System.Drawing.Size(304, 20);
            this.TxtNameDir.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BtnOk.Location = new System.Drawing.Point(0, 48);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(304, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            // 
            // FrmNameDir
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 71);
            this.Controls.Add(this.TxtNameDir);
            this.Controls.Add(this.BtnOk);
            this.Name = "FrmNameDir";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox TxtNameDir;
        private System.Windows.Forms.Button BtnOk;
    }
}
