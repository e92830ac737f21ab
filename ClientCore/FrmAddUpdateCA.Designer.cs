namespace ClientCore
{
	partial class FrmAddUpdateCA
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateCA));
			this.LblNameCA = new System.Windows.Forms.Label();
			this.TxtNameCA = new System.Windows.Forms.TextBox();
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LblNameCA
			// 
			this.LblNameCA.AutoSize = true;
			this.LblNameCA.Location = new System.Drawing.Point(3, 9);
			this.LblNameCA.Name = "LblNameCA";
			this.LblNameCA.Size = new System.Drawing.Size(141, 13);
			this.LblNameCA.TabIndex = 33;
			this.LblNameCA.Text = "Назва центру сертифікації";
			// 
			// TxtNameCA
			// 
			this.TxtNameCA.Location = new System.Drawing.Point(3, 25);
			this.TxtNameCA.Name = "TxtNameCA";
			this.TxtNameCA.Size = new System.Drawing.Size(269, 20);
			this.TxtNameCA.TabIndex = 32;
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(197, 59);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 31;
			this.BtnClose.Text = "Вихід";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
			// 
			// BtnSave
			// 
			this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnSave.Location = new System.Drawing.Point(116, 59);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.Size = new System.Drawing.Size(75, 23);
			this.BtnSave.TabIndex = 30;
			this.BtnSave.Text = "Зберегти";
			this.BtnSave.UseVisualStyleBackColor = true;
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
			// 
			// FrmAddUpdateCA
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(283, 89);
			this.Controls.Add(this.LblNameCA);
			this.Controls.Add(this.TxtNameCA);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.BtnSave);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(291, 123);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(291, 123);
			this.Name = "FrmAddUpdateCA";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Картка центру сертифікації";
			this.Shown += new System.EventHandler(this.FrmAddUpdateCA_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label LblNameCA;
		private System.Windows.Forms.TextBox TxtNameCA;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnSave;
	}
}
