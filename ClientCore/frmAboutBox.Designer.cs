namespace ClientCore
{
	partial class frmAboutBox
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
			this.LblInfo = new System.Windows.Forms.Label();
			this.BtnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LblInfo
			// 
			this.LblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblInfo.Location = new System.Drawing.Point(0, 0);
			this.LblInfo.Name = "LblInfo";
			this.LblInfo.Padding = new System.Windows.Forms.Padding(10);
			this.LblInfo.Size = new System.Drawing.Size(344, 108);
			this.LblInfo.TabIndex = 0;
			// 
			// BtnOk
			// 
			this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOk.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BtnOk.Location = new System.Drawing.Point(0, 108);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(344, 23);
			this.BtnOk.TabIndex = 1;
			this.BtnOk.Text = "OK";
			this.BtnOk.UseVisualStyleBackColor = true;
			// 
			// frmAboutBox
			// 
			this.AcceptButton = this.BtnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnOk;
			this.ClientSize = new System.Drawing.Size(344, 131);
			this.Controls.Add(this.LblInfo);
			this.Controls.Add(this.BtnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Про програму";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label LblInfo;
		private System.Windows.Forms.Button BtnOk;
	}
}
