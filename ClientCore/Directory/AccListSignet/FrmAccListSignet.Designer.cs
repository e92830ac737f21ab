namespace ClientCore.Directory.AccListSignet
{
	partial class FrmAccListSignet
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAccListSignet));
			this.ScView = new System.Windows.Forms.SplitContainer();
			this.TcView = new System.Windows.Forms.TabControl();
			this.TpView1 = new System.Windows.Forms.TabPage();
			this.DgvView5 = new System.Windows.Forms.DataGridView();
			this.NoteCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IdAccLSCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IdAccCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.X509CertSignetCol = new System.Windows.Forms.DataGridViewImageColumn();
			this.PinTokenCol = new System.Windows.Forms.DataGridViewImageColumn();
			this.BdsView5 = new System.Windows.Forms.BindingSource(this.components);
			this.TsView5 = new System.Windows.Forms.ToolStrip();
			this.TsbAddView5 = new System.Windows.Forms.ToolStripButton();
			this.TsbUpdateView5 = new System.Windows.Forms.ToolStripButton();
			this.TsbDeleteView5 = new System.Windows.Forms.ToolStripButton();
			this.BtnClose = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
			this.ScView.Panel1.SuspendLayout();
			this.ScView.Panel2.SuspendLayout();
			this.ScView.SuspendLayout();
			this.TcView.SuspendLayout();
			this.TpView1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DgvView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BdsView5)).BeginInit();
			this.TsView5.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScView
			// 
			this.ScView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.ScView.Location = new System.Drawing.Point(0, 0);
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
			this.ScView.Size = new System.Drawing.Size(539, 337);
			this.ScView.SplitterDistance = 311;
			this.ScView.SplitterWidth = 1;
			this.ScView.TabIndex = 12;
			// 
			// TcView
			// 
			this.TcView.Controls.Add(this.TpView1);
			this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TcView.Location = new System.Drawing.Point(0, 0);
			this.TcView.Name = "TcView";
			this.TcView.SelectedIndex = 0;
			this.TcView.Size = new System.Drawing.Size(539, 311);
			this.TcView.TabIndex = 6;
			// 
			// TpView1
			// 
			this.TpView1.Controls.Add(this.DgvView5);
			this.TpView1.Controls.Add(this.TsView5);
			this.TpView1.Location = new System.Drawing.Point(4, 22);
			this.TpView1.Name = "TpView1";
			this.TpView1.Padding = new System.Windows.Forms.Padding(3);
			this.TpView1.Size = new System.Drawing.Size(531, 285);
			this.TpView1.TabIndex = 0;
			this.TpView1.Text = "Вид 1";
			this.TpView1.UseVisualStyleBackColor = true;
			// 
			// DgvView5
			// 
			this.DgvView5.AllowUserToAddRows = false;
			this.DgvView5.AllowUserToDeleteRows = false;
			this.DgvView5.AutoGenerateColumns = false;
			this.DgvView5.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.DgvView5.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.DgvView5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DgvView5.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.NoteCol,
			this.IdAccLSCol,
			this.IdAccCol,
			this.X509CertSignetCol,
			this.PinTokenCol});
			this.DgvView5.DataSource = this.BdsView5;
			this.DgvView5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DgvView5.Location = new System.Drawing.Point(3, 28);
			this.DgvView5.Name = "DgvView5";
			this.DgvView5.ReadOnly = true;
			this.DgvView5.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DgvView5.Size = new System.Drawing.Size(525, 254);
			this.DgvView5.TabIndex = 4;
			// 
			// NoteCol
			// 
			this.NoteCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.NoteCol.DataPropertyName = "Note";
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.NoteCol.DefaultCellStyle = dataGridViewCellStyle1;
			this.NoteCol.HeaderText = "Дані сертифіката";
			this.NoteCol.Name = "NoteCol";
			this.NoteCol.ReadOnly = true;
			// 
			// IdAccLSCol
			// 
			this.IdAccLSCol.DataPropertyName = "IdAccLS";
			this.IdAccLSCol.HeaderText = "IdAccLS";
			this.IdAccLSCol.Name = "IdAccLSCol";
			this.IdAccLSCol.ReadOnly = true;
			this.IdAccLSCol.Visible = false;
			this.IdAccLSCol.Width = 73;
			// 
			// IdAccCol
			// 
			this.IdAccCol.DataPropertyName = "IdAcc";
			this.IdAccCol.HeaderText = "IdAcc";
			this.IdAccCol.Name = "IdAccCol";
			this.IdAccCol.ReadOnly = true;
			this.IdAccCol.Visible = false;
			this.IdAccCol.Width = 60;
			// 
			// X509CertSignetCol
			// 
			this.X509CertSignetCol.DataPropertyName = "X509CertSignet";
			this.X509CertSignetCol.HeaderText = "X509CertSignet";
			this.X509CertSignetCol.Name = "X509CertSignetCol";
			this.X509CertSignetCol.ReadOnly = true;
			this.X509CertSignetCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.X509CertSignetCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.X509CertSignetCol.Visible = false;
			this.X509CertSignetCol.Width = 106;
			// 
			// PinTokenCol
			// 
			this.PinTokenCol.DataPropertyName = "PinToken";
			this.PinTokenCol.HeaderText = "PinToken";
			this.PinTokenCol.Name = "PinTokenCol";
			this.PinTokenCol.ReadOnly = true;
			this.PinTokenCol.Visible = false;
			this.PinTokenCol.Width = 59;
			// 
			// TsView5
			// 
			this.TsView5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.TsbAddView5,
			this.TsbUpdateView5,
			this.TsbDeleteView5});
			this.TsView5.Location = new System.Drawing.Point(3, 3);
			this.TsView5.Name = "TsView5";
			this.TsView5.Size = new System.Drawing.Size(525, 25);
			this.TsView5.TabIndex = 3;
			this.TsView5.Text = "toolStrip1";
			// 
			// TsbAddView5
			// 
			this.TsbAddView5.Image = global::ClientCore.Properties.Resources.add;
			this.TsbAddView5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbAddView5.Name = "TsbAddView5";
			this.TsbAddView5.Size = new System.Drawing.Size(66, 22);
			this.TsbAddView5.Text = "Додати";
			this.TsbAddView5.Click += new System.EventHandler(this.TsbAddView5_Click);
			// 
			// TsbUpdateView5
			// 
			this.TsbUpdateView5.Image = global::ClientCore.Properties.Resources.edit16;
			this.TsbUpdateView5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbUpdateView5.Name = "TsbUpdateView5";
			this.TsbUpdateView5.Size = new System.Drawing.Size(79, 22);
			this.TsbUpdateView5.Text = "Перегляд";
			this.TsbUpdateView5.Visible = false;
			// 
			// TsbDeleteView5
			// 
			this.TsbDeleteView5.Image = global::ClientCore.Properties.Resources.delete16;
			this.TsbDeleteView5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TsbDeleteView5.Name = "TsbDeleteView5";
			this.TsbDeleteView5.Size = new System.Drawing.Size(79, 22);
			this.TsbDeleteView5.Text = "Видалити";
			this.TsbDeleteView5.Click += new System.EventHandler(this.TsbDeleteView5_Click);
			// 
			// BtnClose
			// 
			this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClose.Location = new System.Drawing.Point(461, 2);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 7;
			this.BtnClose.Text = "Вихід";
			this.BtnClose.UseVisualStyleBackColor = true;
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_MouseClick);
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnOk.Location = new System.Drawing.Point(380, 2);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(75, 23);
			this.BtnOk.TabIndex = 8;
			this.BtnOk.Text = "Ок";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
			// 
			// FrmAccListSignet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(539, 337);
			this.Controls.Add(this.ScView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmAccListSignet";
			this.ShowInTaskbar = false;
			this.Text = "Додатковий список сертифікатів (печатки)";
			this.Shown += new System.EventHandler(this.FrmAccListSignet_Shown);
			this.ScView.Panel1.ResumeLayout(false);
			this.ScView.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
			this.ScView.ResumeLayout(false);
			this.TcView.ResumeLayout(false);
			this.TpView1.ResumeLayout(false);
			this.TpView1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DgvView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BdsView5)).EndInit();
			this.TsView5.ResumeLayout(false);
			this.TsView5.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.SplitContainer ScView;
		private System.Windows.Forms.TabControl TcView;
		private System.Windows.Forms.TabPage TpView1;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.ToolStrip TsView5;
		private System.Windows.Forms.ToolStripButton TsbAddView5;
		private System.Windows.Forms.ToolStripButton TsbUpdateView5;
		private System.Windows.Forms.ToolStripButton TsbDeleteView5;
		private System.Windows.Forms.DataGridView DgvView5;
		private System.Windows.Forms.DataGridViewTextBoxColumn NoteCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn IdAccLSCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn IdAccCol;
		private System.Windows.Forms.DataGridViewImageColumn X509CertSignetCol;
		private System.Windows.Forms.DataGridViewImageColumn PinTokenCol;
		private System.Windows.Forms.BindingSource BdsView5;
	}
}
