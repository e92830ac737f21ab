namespace GarlaTo
{
    partial class FrmViewED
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
            this.TxtPostLetters = new System.Windows.Forms.TextBox();
            this.TxtHead = new System.Windows.Forms.TextBox();
            this.LvAttaches = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // TxtPostLetters
            // 
            this.TxtPostLetters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtPostLetters.Location = new System.Drawing.Point(0, 130);
            this.TxtPostLetters.Multiline = true;
            this.TxtPostLetters.Name = "TxtPostLetters";
            this.TxtPostLetters.ReadOnly = true;
            this.TxtPostLetters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtPostLetters.Size = new System.Drawing.Size(684, 221);
            this.TxtPostLetters.TabIndex = 0;
            // 
            // TxtHead
            // 
            this.TxtHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtHead.Location = new System.Drawing.Point(0, 0);
            this.TxtHead.Multiline = true;
            this.TxtHead.Name = "TxtHead";
            this.TxtHead.ReadOnly = true;
            this.TxtHead.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtHead.Size = new System.Drawing.Size(684, 130);
            this.TxtHead.TabIndex = 1;
            // 
            // LvAttaches
            // 
            this.LvAttaches.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LvAttaches.Location = new System.Drawing.Point(0, 351);
            this.LvAttaches.MultiSelect = false;
            this.LvAttaches.Name = "LvAttaches";
            this.LvAttaches.Size = new System.Drawing.Size(684, 110);
            this.LvAttaches.TabIndex = 2;
            this.LvAttaches.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LvAttaches_MouseDoubleClick);
            // 
            // FrmViewED
            // 
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.TxtPostLetters);
            this.Controls.Add(this.TxtHead);
            this.Controls.Add(this.LvAttaches);
            this.Name = "FrmViewED";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Перегляд ЕД";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmViewED_FormClosed);
            this.Load += new System.EventHandler(this.FrmViewED_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TxtPostLetters;
        private System.Windows.Forms.TextBox TxtHead;
        private System.Windows.Forms.ListView LvAttaches;
    }
}
