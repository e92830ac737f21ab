namespace GarlaTo
{
    partial class FrmNewNameDir
    {
        /// <summary>
        /// Обязательная переменная конструктора.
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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScView1 = new System.Windows.Forms.SplitContainer();
            this.TxtNewNameDir = new System.Windows.Forms.TextBox();
            this.LblNewNameDir = new System.Windows.Forms.Label();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).BeginInit();
            this.ScView1.Panel1.SuspendLayout();
            this.ScView1.Panel2.SuspendLayout();
            this.ScView1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScView1
            // 
            this.ScView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScView1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.ScView1.Location = new System.Drawing.Point(0, 0);
            this.ScView1.Name = "ScView1";
            this.ScView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // ScView1.Panel1
            // 
            this.ScView1.Panel1.Controls.Add(this.TxtNewNameDir);
            this.ScView1.Panel1.Controls.Add(this.LblNewNameDir);
            // 
            // ScView1.Panel2
            // 
            this.ScView1.Panel2.Controls.Add(this.BtnOk);
            this.ScView1.Panel2.Controls.Add(this.BtnExit);
            this.ScView1.Size = new System.Drawing.Size(348, 79);
            this.ScView1.SplitterDistance = 46;
            this.ScView1.TabIndex = 0;
            // 
            // TxtNewNameDir
            // 
            this.TxtNewNameDir.Location = new System.Drawing.Point(8, 21);
            this.TxtNewNameDir.Name = "TxtNewNameDir";
            this.TxtNewNameDir.Size = new System.Drawing.Size(337, 20);
            this.TxtNewNameDir.TabIndex = 1;
            // 
            // LblNewNameDir
            // 
            this.LblNewNameDir.AutoSize = true;
            this.LblNewNameDir.Location = new System.Drawing.Point(5, 5);
            this.LblNewNameDir.Name = "LblNewNameDir";
            this.LblNewNameDir.Size = new System.Drawing.Size(87, 13);
            this.LblNewNameDir.TabIndex = 0;
            this.LblNewNameDir.Text = "Назва каталогу";
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOk.Location = new System.Drawing.Point(189, 3);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
            // 
            // BtnExit
            // 
            this.BtnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExit.Location = new System.Drawing.Point(270, 3);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(75, 23);
            this.BtnExit.TabIndex = 0;
            this.BtnExit.Text = "Вихід";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_MouseClick);
            // 
            // FrmNewNameDir
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 79);
            this.Controls.Add(this.ScView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmNewNameDir";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Режим редагування";
            this.ScView1.Panel1.ResumeLayout(false);
            this.ScView1.Panel1.PerformLayout();
            this.ScView1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView1)).EndInit();
            this.ScView1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer ScView1;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.TextBox TxtNewNameDir;
        private System.Windows.Forms.Label LblNewNameDir;
    }
}
