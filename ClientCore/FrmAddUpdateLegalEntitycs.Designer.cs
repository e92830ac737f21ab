namespace ClientCore
{
	partial class FrmAddUpdateLegalEntitycs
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddUpdateLegalEntitycs));
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnClose = new System.Windows.Forms.Button();
			this.TxtEDRPOU = new System.Windows.Forms.TextBox();
			this.TxtShortName = new System.Windows.Forms.TextBox();
			this.TxtFullName = new System.Windows.Forms.TextBox();
			this.LblEDRPOU = new System.Windows.Forms.Label();
			this.LblShortName = new System.Windows.Forms.Label();
			this.LblFullName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// BtnSave
			// 
			this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnSave.Location = new System.Drawing.Point(116, 171);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.Size = new System.Drawing.Size(75, 23);
			this.BtnSave.TabIndex = 0;
			this.BtnSave.Text = "Зберегти";
			this.BtnSave.UseVisualStyleBackColor = true;
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_MouseClick);
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(197, 171);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 1;
			this.BtnClose.Text = "Вихід";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
			// 
			// TxtEDRPOU
			// 
			this.TxtEDRPOU.Location = new System.Drawing.Point(3, 25);
			this.TxtEDRPOU.Name = "TxtEDRPOU";
			this.TxtEDRPOU.Size = new System.Drawing.Size(269, 20);
			this.TxtEDRPOU.TabIndex = 2;
			// 
			// TxtShortName
			// 
			this.TxtShortName.Location = new System.Drawing.Point(3, 64);
			this.TxtShortName.Name = "TxtShortName";
			this.TxtShortName.Size = new System.Drawing.Size(269, 20);
			this.TxtShortName.TabIndex = 3;
			// 
			// TxtFullName
			// 
			this.TxtFullName.Location = new System.Drawing.Point(3, 103);
			this.TxtFullName.Multiline = true;
			this.TxtFullName.Name = "TxtFullName";
			this.TxtFullName.Size = new System.Drawing.Size(269, 60);
			this.TxtFullName.TabIndex = 4;
			// 
			// LblEDRPOU
			// 
			this.LblEDRPOU.AutoSize = true;
			this.LblEDRPOU.Location = new System.Drawing.Point(3, 9);
			this.LblEDRPOU.Name = "LblEDRPOU";
			this.LblEDRPOU.Size = new System.Drawing.Size(54, 13);
			this.LblEDRPOU.TabIndex = 5;
			this.LblEDRPOU.Text = "ЄДРПОУ";
			// 
			// LblShortName
			// 
			this.LblShortName.AutoSize = true;
			this.LblShortName.Location = new System.Drawing.Point(3, 48);
			this.LblShortName.Name = "LblShortName";
			this.LblShortName.Size = new System.Drawing.Size(94, 13);
			this.LblShortName.TabIndex = 6;
			this.LblShortName.Text = "Скорочена назва";
			// 
			// LblFullName
			// 
			this.LblFullName.AutoSize = true;
			this.LblFullName.Location = new System.Drawing.Point(3, 87);
			this.LblFullName.Name = "LblFullName";
			this.LblFullName.Size = new System.Drawing.Size(72, 13);
			this.LblFullName.TabIndex = 7;
			this.LblFullName.Text = "Повна назва";
			// 
			// FrmAddUpdateLegalEntitycs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(283, 201);
			this.Controls.Add(this.LblFullName);
			this.Controls.Add(this.LblShortName);
			this.Controls.Add(this.LblEDRPOU);
			this.Controls.Add(this.TxtFullName);
			this.Controls.Add(this.TxtShortName);
			this.Controls.Add(this.TxtEDRPOU);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.BtnSave);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(291, 235);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(291, 235);
			this.Name = "FrmAddUpdateLegalEntitycs";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Картка юридичної особи";
			this.Shown += new System.EventHandler(this.FrmAddUpdateLegalEntitycs_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button BtnSave;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.TextBox TxtEDRPOU;
		private System.Windows.Forms.TextBox TxtShortName;
		private System.Windows.Forms.TextBox TxtFullName;
		private System.Windows.Forms.Label LblEDRPOU;
		private System.Windows.Forms.Label LblShortName;
		private System.Windows.Forms.Label LblFullName;
	}
}
