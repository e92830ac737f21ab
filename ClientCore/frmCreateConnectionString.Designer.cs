namespace ClientCore
{
	partial class frmCreateConnectionString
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
			this.TlpFields = new System.Windows.Forms.TableLayoutPanel();
			this.LblServer = new System.Windows.Forms.Label();
			this.TxtServer = new System.Windows.Forms.TextBox();
			this.LblDataBase = new System.Windows.Forms.Label();
			this.TxtDataBase = new System.Windows.Forms.TextBox();
			this.LblUser = new System.Windows.Forms.Label();
			this.TxtUser = new System.Windows.Forms.TextBox();
			this.LblPassword = new System.Windows.Forms.Label();
			this.TxtPassword = new System.Windows.Forms.TextBox();
			this.FlpButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.BtnCheck = new System.Windows.Forms.Button();
			this.TlpFields.SuspendLayout();
			this.FlpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// TlpFields
			// 
			this.TlpFields.ColumnCount = 2;
			this.TlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.TlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TlpFields.Controls.Add(this.LblServer, 0, 0);
			this.TlpFields.Controls.Add(this.TxtServer, 1, 0);
			this.TlpFields.Controls.Add(this.LblDataBase, 0, 1);
			this.TlpFields.Controls.Add(this.TxtDataBase, 1, 1);
			this.TlpFields.Controls.Add(this.LblUser, 0, 2);
			this.TlpFields.Controls.Add(this.TxtUser, 1, 2);
			this.TlpFields.Controls.Add(this.LblPassword, 0, 3);
			this.TlpFields.Controls.Add(this.TxtPassword, 1, 3);
			this.TlpFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TlpFields.Location = new System.Drawing.Point(0, 0);
			this.TlpFields.Name = "TlpFields";
			this.TlpFields.RowCount = 5;
			this.TlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.TlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.TlpFields.Size = new System.Drawing.Size(444, 187);
			this.TlpFields.TabIndex = 0;
			// 
			// LblServer
			// 
			this.LblServer.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.LblServer.AutoSize = true;
			this.LblServer.Location = new System.Drawing.Point(3, 6);
			this.LblServer.Name = "LblServer";
			this.LblServer.Size = new System.Drawing.Size(60, 13);
			this.LblServer.TabIndex = 0;
			this.LblServer.Text = "Сервер";
			// 
			// TxtServer
			// 
			this.TxtServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtServer.Location = new System.Drawing.Point(153, 3);
			this.TxtServer.Name = "TxtServer";
			this.TxtServer.Size = new System.Drawing.Size(288, 20);
			this.TxtServer.TabIndex = 1;
			// 
			// LblDataBase
			// 
			this.LblDataBase.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.LblDataBase.AutoSize = true;
			this.LblDataBase.Location = new System.Drawing.Point(3, 32);
			this.LblDataBase.Name = "LblDataBase";
			this.LblDataBase.Size = new System.Drawing.Size(60, 13);
			this.LblDataBase.TabIndex = 2;
			this.LblDataBase.Text = "База даних";
			// 
			// TxtDataBase
			// 
			this.TxtDataBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtDataBase.Location = new System.Drawing.Point(153, 29);
			this.TxtDataBase.Name = "TxtDataBase";
			this.TxtDataBase.Size = new System.Drawing.Size(288, 20);
			this.TxtDataBase.TabIndex = 3;
			// 
			// LblUser
			// 
			this.LblUser.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.LblUser.AutoSize = true;
			this.LblUser.Location = new System.Drawing.Point(3, 58);
			this.LblUser.Name = "LblUser";
			this.LblUser.Size = new System.Drawing.Size(60, 13);
			this.LblUser.TabIndex = 4;
			this.LblUser.Text = "Користувач";
			// 
			// TxtUser
			// 
			this.TxtUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtUser.Location = new System.Drawing.Point(153, 55);
			this.TxtUser.Name = "TxtUser";
			this.TxtUser.Size = new System.Drawing.Size(288, 20);
			this.TxtUser.TabIndex = 5;
			// 
			// LblPassword
			// 
			this.LblPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.LblPassword.AutoSize = true;
			this.LblPassword.Location = new System.Drawing.Point(3, 84);
			this.LblPassword.Name = "LblPassword";
			this.LblPassword.Size = new System.Drawing.Size(60, 13);
			this.LblPassword.TabIndex = 6;
			this.LblPassword.Text = "Пароль";
			// 
			// TxtPassword
			// 
			this.TxtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtPassword.Location = new System.Drawing.Point(153, 81);
			this.TxtPassword.Name = "TxtPassword";
			this.TxtPassword.Size = new System.Drawing.Size(288, 20);
			this.TxtPassword.TabIndex = 7;
			this.TxtPassword.UseSystemPasswordChar = true;
			// 
			// FlpButtons
			// 
			this.FlpButtons.Controls.Add(this.BtnCancel);
			this.FlpButtons.Controls.Add(this.BtnOk);
			this.FlpButtons.Controls.Add(this.BtnCheck);
			this.FlpButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.FlpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.FlpButtons.Location = new System.Drawing.Point(0, 187);
			this.FlpButtons.Name = "FlpButtons";
			this.FlpButtons.Size = new System.Drawing.Size(444, 34);
			this.FlpButtons.TabIndex = 1;
			// 
			// BtnCancel
			// 
			this.BtnCancel.AutoSize = true;
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(366, 3);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 0;
			this.BtnCancel.Text = "Скасувати";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// BtnOk
			// 
			this.BtnOk.AutoSize = true;
			this.BtnOk.Location = new System.Drawing.Point(285, 3);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(75, 23);
			this.BtnOk.TabIndex = 1;
			this.BtnOk.Text = "Зберегти";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// BtnCheck
			// 
			this.BtnCheck.AutoSize = true;
			this.BtnCheck.Location = new System.Drawing.Point(204, 3);
			this.BtnCheck.Name = "BtnCheck";
			this.BtnCheck.Size = new System.Drawing.Size(75, 23);
			this.BtnCheck.TabIndex = 2;
			this.BtnCheck.Text = "Перевірити";
			this.BtnCheck.UseVisualStyleBackColor = true;
			this.BtnCheck.Click += new System.EventHandler(this.BtnCheck_Click);
			// 
			// frmCreateConnectionString
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new System.Drawing.Size(444, 221);
			this.Controls.Add(this.TlpFields);
			this.Controls.Add(this.FlpButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCreateConnectionString";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Налаштування з'єднання з базою даних";
			this.TlpFields.ResumeLayout(false);
			this.TlpFields.PerformLayout();
			this.FlpButtons.ResumeLayout(false);
			this.FlpButtons.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel TlpFields;
		private System.Windows.Forms.Label LblServer;
		private System.Windows.Forms.TextBox TxtServer;
		private System.Windows.Forms.Label LblDataBase;
		private System.Windows.Forms.TextBox TxtDataBase;
		private System.Windows.Forms.Label LblUser;
		private System.Windows.Forms.TextBox TxtUser;
		private System.Windows.Forms.Label LblPassword;
		private System.Windows.Forms.TextBox TxtPassword;
		private System.Windows.Forms.FlowLayoutPanel FlpButtons;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.Button BtnCheck;
	}
}
