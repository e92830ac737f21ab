namespace ClientCore
{
	partial class FrmCA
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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCA));
			this.TsbMainUpdate = new System.Windows.Forms.ToolStripButton();
			this.TcView = new System.Windows.Forms.TabControl();
			this.TpView1 = new System.Windows.Forms.TabPage();
			this.DgvView1 = new System.Windows.Forms.DataGridView();
			this.IdCA = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NameCA = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TsbMainDelete = new System.Windows.Forms.ToolStripButton();
			this.TsbMainAdd = new System.Windows.Forms.ToolStripButton();
			this.BtnClose = new System.Windows.Forms.Button();
			this.BdsCA = new System.Windows.Forms.BindingSource(this.components);
			this.TsbMainRefresh = new System.Windows.Forms.ToolStripButton();
			this.ScView = new System.Windows.Forms.SplitContainer();
			this.BtnOk = new System.Windows.Forms.Button();
			this.TsbMainExit = new System.Windows.Forms.ToolStripButton();
			this.TsMainMenu = new System.Windows.Forms.ToolStrip();
			this.TcView.SuspendLayout();
			this.TpView1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DgvView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BdsCA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
			this.ScView.Panel1.SuspendLayout();
			this.ScView.Panel2.SuspendLayout();
			this.ScView.SuspendLayout();
			this.TsMainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// TsbMainUpdate
			// 
			this.TsbMainUpdate.Image = Properties.Resources.edit;
			this.TsbMainUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbMainUpdate.Name = "TsbMainUpdate";
			this.TsbMainUpdate.Size = new System.Drawing.Size(76, 22);
			this.TsbMainUpdate.Text = "Перегляд";
			this.TsbMainUpdate.Click += new System.EventHandler(this.TsbMainUpdate_Click);
			// 
			// TcView
			// 
			this.TcView.Controls.Add(this.TpView1);
			this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TcView.Location = new System.Drawing.Point(0, 0);
			this.TcView.Name = "TcView";
			this.TcView.SelectedIndex = 0;
			this.TcView.Size = new System.Drawing.Size(514, 286);
			this.TcView.TabIndex = 4;
			// 
			// TpView1
			// 
			this.TpView1.Controls.Add(this.DgvView1);
			this.TpView1.Location = new System.Drawing.Point(4, 22);
			this.TpView1.Name = "TpView1";
			this.TpView1.Padding = new System.Windows.Forms.Padding(3);
			this.TpView1.Size = new System.Drawing.Size(506, 260);
			this.TpView1.TabIndex = 0;
			this.TpView1.Text = "Вид 1";
			this.TpView1.UseVisualStyleBackColor = true;
			// 
			// DgvView1
			// 
			this.DgvView1.AllowUserToAddRows = false;
			this.DgvView1.AllowUserToDeleteRows = false;
			alternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.DgvView1.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			this.DgvView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DgvView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.IdCA,
			this.NameCA});
			this.DgvView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DgvView1.Location = new System.Drawing.Point(3, 3);
			this.DgvView1.MultiSelect = false;
			this.DgvView1.Name = "DgvView1";
			this.DgvView1.ReadOnly = true;
			this.DgvView1.RowHeadersVisible = false;
			this.DgvView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.DgvView1.Size = new System.Drawing.Size(500, 254);
			this.DgvView1.TabIndex = 0;
			this.DgvView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DgvView1_MouseDoubleClick);
			// 
			// IdCA
			// 
			this.IdCA.HeaderText = "IdCA";
			this.IdCA.Name = "IdCA";
			this.IdCA.ReadOnly = true;
			this.IdCA.Visible = false;
			// 
			// NameCA
			// 
			this.NameCA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.NameCA.HeaderText = "Назва центру сертифікації";
			this.NameCA.Name = "NameCA";
			this.NameCA.ReadOnly = true;
			// 
			// TsbMainDelete
			// 
			this.TsbMainDelete.Image = Properties.Resources.delete16;
			this.TsbMainDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbMainDelete.Name = "TsbMainDelete";
			this.TsbMainDelete.Size = new System.Drawing.Size(76, 22);
			this.TsbMainDelete.Text = "Видалити";
			this.TsbMainDelete.Visible = false;
			this.TsbMainDelete.Click += new System.EventHandler(this.TsbMainDelete_Click);
			// 
			// TsbMainAdd
			// 
			this.TsbMainAdd.Image = Properties.Resources.add;
			this.TsbMainAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbMainAdd.Name = "TsbMainAdd";
			this.TsbMainAdd.Size = new System.Drawing.Size(66, 22);
			this.TsbMainAdd.Text = "Додати";
			this.TsbMainAdd.Visible = false;
			this.TsbMainAdd.Click += new System.EventHandler(this.TsbMainAdd_Click);
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(436, 2);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 7;
			this.BtnClose.Text = "Вихід";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
			// 
			// TsbMainRefresh
			// 
			this.TsbMainRefresh.Image = Properties.Resources.refresh;
			this.TsbMainRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbMainRefresh.Name = "TsbMainRefresh";
			this.TsbMainRefresh.Size = new System.Drawing.Size(71, 22);
			this.TsbMainRefresh.Text = "Оновити";
			this.TsbMainRefresh.Click += new System.EventHandler(this.TsbMainRefresh_Click);
			// 
			// ScView
			// 
			this.ScView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.ScView.Location = new System.Drawing.Point(0, 25);
			this.ScView.Name = "ScView";
			this.ScView.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// ScView.Panel1
			// 
			this.ScView.Panel1.Controls.Add(this.TcView);
			// 
			// ScView.Panel2
			// 
			this.ScView.Panel2.Controls.Add(this.BtnClose);
			this.ScView.Panel2.Controls.Add(this.BtnOk);
			this.ScView.Size = new System.Drawing.Size(514, 312);
			this.ScView.SplitterDistance = 286;
			this.ScView.SplitterWidth = 1;
			this.ScView.TabIndex = 13;
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnOk.Location = new System.Drawing.Point(355, 2);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(75, 23);
			this.BtnOk.TabIndex = 8;
			this.BtnOk.Text = "Ок";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
			// 
			// TsbMainExit
			// 
			this.TsbMainExit.Image = Properties.Resources.Red_Square_Button;
			this.TsbMainExit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbMainExit.Name = "TsbMainExit";
			this.TsbMainExit.Size = new System.Drawing.Size(54, 22);
			this.TsbMainExit.Text = "Вихід";
			this.TsbMainExit.Click += new System.EventHandler(this.TsbMainExit_Click);
			// 
			// TsMainMenu
			// 
			this.TsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.TsbMainExit,
			this.TsbMainRefresh,
			this.TsbMainAdd,
			this.TsbMainUpdate,
			this.TsbMainDelete});
			this.TsMainMenu.Location = new System.Drawing.Point(0, 0);
			this.TsMainMenu.Name = "TsMainMenu";
			this.TsMainMenu.Size = new System.Drawing.Size(514, 25);
			this.TsMainMenu.TabIndex = 12;
			this.TsMainMenu.Text = "toolStrip1";
			// 
			// FrmCA
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(514, 337);
			this.Controls.Add(this.ScView);
			this.Controls.Add(this.TsMainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmCA";
			this.ShowInTaskbar = false;
			this.Text = "Центри сертифікації";
			this.Shown += new System.EventHandler(this.FrmCA_Shown);
			this.TcView.ResumeLayout(false);
			this.TpView1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DgvView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BdsCA)).EndInit();
			this.ScView.Panel1.ResumeLayout(false);
			this.ScView.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
			this.ScView.ResumeLayout(false);
			this.TsMainMenu.ResumeLayout(false);
			this.TsMainMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ToolStripButton TsbMainUpdate;
		private System.Windows.Forms.TabControl TcView;
		private System.Windows.Forms.TabPage TpView1;
		private System.Windows.Forms.DataGridView DgvView1;
		private System.Windows.Forms.ToolStripButton TsbMainDelete;
		private System.Windows.Forms.ToolStripButton TsbMainAdd;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.BindingSource BdsCA;
		private System.Windows.Forms.ToolStripButton TsbMainRefresh;
		private System.Windows.Forms.SplitContainer ScView;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.ToolStripButton TsbMainExit;
		private System.Windows.Forms.ToolStrip TsMainMenu;
		private System.Windows.Forms.DataGridViewTextBoxColumn IdCA;
		private System.Windows.Forms.DataGridViewTextBoxColumn NameCA;
	}
}
