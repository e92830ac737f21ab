namespace ClientCore
{
    partial class FrmLegalEntity
    {
        /// <summary>
        /// Требуется переменная конструктора.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLegalEntity));
            this.TcView = new System.Windows.Forms.TabControl();
            this.TpView1 = new System.Windows.Forms.TabPage();
            this.DgvView1 = new System.Windows.Forms.DataGridView();
            this.IdAg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EDRPOU = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TsMainMenu = new System.Windows.Forms.ToolStrip();
            this.TsbMainExit = new System.Windows.Forms.ToolStripButton();
            this.TsbMainRefresh = new System.Windows.Forms.ToolStripButton();
            this.TsbMainAdd = new System.Windows.Forms.ToolStripButton();
            this.TsbMainUpdate = new System.Windows.Forms.ToolStripButton();
            this.TsbMainDelete = new System.Windows.Forms.ToolStripButton();
            this.BdsLegalEntity = new System.Windows.Forms.BindingSource(this.components);
            this.ScView = new System.Windows.Forms.SplitContainer();
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TstbFiltr = new System.Windows.Forms.ToolStripTextBox();
            this.TslFiltr = new System.Windows.Forms.ToolStripButton();
            this.TcView.SuspendLayout();
            this.TpView1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).BeginInit();
            this.TsMainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsLegalEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).BeginInit();
            this.ScView.Panel1.SuspendLayout();
            this.ScView.Panel2.SuspendLayout();
            this.ScView.SuspendLayout();
            this.SuspendLayout();
            // 
            // TcView
            // 
            this.TcView.Controls.Add(this.TpView1);
            this.TcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TcView.Location = new System.Drawing.Point(0, 0);
            this.TcView.Name = "TcView";
            this.TcView.SelectedIndex = 0;
            this.TcView.Size = new System.Drawing.Size(608, 286);
            this.TcView.TabIndex = 4;
            // 
            // TpView1
            // 
            this.TpView1.Controls.Add(this.DgvView1);
            this.TpView1.Location = new System.Drawing.Point(4, 22);
            this.TpView1.Name = "TpView1";
            this.TpView1.Padding = new System.Windows.Forms.Padding(3);
            this.TpView1.Size = new System.Drawing.Size(600, 260);
            this.TpView1.TabIndex = 0;
            this.TpView1.Text = "Вид 1";
            this.TpView1.UseVisualStyleBackColor = true;
            // 
            // DgvView1
            // 
            this.DgvView1.AllowUserToAddRows = false;
            this.DgvView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.DgvView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DgvView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdAg,
            this.EDRPOU,
            this.FullName,
            this.ShortName});
            this.DgvView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvView1.Location = new System.Drawing.Point(3, 3);
            this.DgvView1.MultiSelect = false;
            this.DgvView1.Name = "DgvView1";
            this.DgvView1.ReadOnly = true;
            this.DgvView1.RowHeadersVisible = false;
            this.DgvView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DgvView1.Size = new System.Drawing.Size(594, 254);
            this.DgvView1.TabIndex = 0;
            this.DgvView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DgvView1_MouseDoubleClick);
            // 
            // IdAg
            // 
            this.IdAg.HeaderText = "IdAg";
            this.IdAg.Name = "IdAg";
            this.IdAg.ReadOnly = true;
            this.IdAg.Visible = false;
            // 
            // EDRPOU
            // 
            this.EDRPOU.HeaderText = "ЄДРПОУ";
            this.EDRPOU.Name = "EDRPOU";
            this.EDRPOU.ReadOnly = true;
            // 
            // FullName
            // 
            this.FullName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FullName.HeaderText = "Повне найменування";
            this.FullName.Name = "FullName";
            this.FullName.ReadOnly = true;
            // 
            // ShortName
            // 
            this.ShortName.HeaderText = "ShortName";
            this.ShortName.Name = "ShortName";
            this.ShortName.ReadOnly = true;
            this.ShortName.Visible = false;
            // 
            // TsMainMenu
            // 
            this.TsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbMainExit,
            this.TsbMainRefresh,
            this.TsbMainAdd,
            this.TsbMainUpdate,
            this.TsbMainDelete,
            this.TstbFiltr,
            this.TslFiltr,
            this.toolStripSeparator1});
            this.TsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.TsMainMenu.Name = "TsMainMenu";
            this.TsMainMenu.Size = new System.Drawing.Size(608, 25);
            this.TsMainMenu.TabIndex = 3;
            this.TsMainMenu.Text = "toolStrip1";
            // 
            // TsbMainExit
            // 
            this.TsbMainExit.Image = global::ClientCore.Properties.Resources.Red_Square_Button;
            this.TsbMainExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainExit.Name = "TsbMainExit";
            this.TsbMainExit.Size = new System.Drawing.Size(55, 22);
            this.TsbMainExit.Text = "Вихід";
            this.TsbMainExit.Click += new System.EventHandler(this.TsbMainExit_Click);
            // 
            // TsbMainRefresh
            // 
            this.TsbMainRefresh.Image = global::ClientCore.Properties.Resources.refresh;
            this.TsbMainRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainRefresh.Name = "TsbMainRefresh";
            this.TsbMainRefresh.Size = new System.Drawing.Size(75, 22);
            this.TsbMainRefresh.Text = "Оновити";
            this.TsbMainRefresh.Click += new System.EventHandler(this.TsbMainRefresh_Click);
            // 
            // TsbMainAdd
            // 
            this.TsbMainAdd.Image = global::ClientCore.Properties.Resources.add;
            this.TsbMainAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainAdd.Name = "TsbMainAdd";
            this.TsbMainAdd.Size = new System.Drawing.Size(66, 22);
            this.TsbMainAdd.Text = "Додати";
            this.TsbMainAdd.Click += new System.EventHandler(this.TsbMainAdd_Click);
            // 
            // TsbMainUpdate
            // 
            this.TsbMainUpdate.Image = global::ClientCore.Properties.Resources.edit;
            this.TsbMainUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainUpdate.Name = "TsbMainUpdate";
            this.TsbMainUpdate.Size = new System.Drawing.Size(79, 22);
            this.TsbMainUpdate.Text = "Перегляд";
            this.TsbMainUpdate.Click += new System.EventHandler(this.TsbMainUpdate_Click);
            // 
            // TsbMainDelete
            // 
            this.TsbMainDelete.Image = global::ClientCore.Properties.Resources.delete16;
            this.TsbMainDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbMainDelete.Name = "TsbMainDelete";
            this.TsbMainDelete.Size = new System.Drawing.Size(79, 22);
            this.TsbMainDelete.Text = "Видалити";
            this.TsbMainDelete.Visible = false;
            this.TsbMainDelete.Click += new System.EventHandler(this.TsbMainDelete_Click);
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
            this.ScView.Size = new System.Drawing.Size(608, 312);
            this.ScView.SplitterDistance = 286;
            this.ScView.SplitterWidth = 1;
            this.ScView.TabIndex = 11;
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(530, 2);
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
            this.BtnOk.Location = new System.Drawing.Point(449, 2);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 8;
            this.BtnOk.Text = "Ок";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_MouseClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // TstbFiltr
            // 
            this.TstbFiltr.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TstbFiltr.Name = "TstbFiltr";
            this.TstbFiltr.Size = new System.Drawing.Size(150, 25);
            this.TstbFiltr.TextChanged += new System.EventHandler(this.TstbFiltr_TextChanged);
            // 
            // TslFiltr
            // 
            this.TslFiltr.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TslFiltr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TslFiltr.Image = ((System.Drawing.Image)(resources.GetObject("TslFiltr.Image")));
            this.TslFiltr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TslFiltr.Name = "TslFiltr";
            this.TslFiltr.Size = new System.Drawing.Size(48, 22);
            this.TslFiltr.Text = "Фільтр";
            // 
            // FrmLegalEntity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 337);
            this.Controls.Add(this.ScView);
            this.Controls.Add(this.TsMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmLegalEntity";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Юридичні особи";
            this.Shown += new System.EventHandler(this.FrmLegalEntity_Shown);
            this.TcView.ResumeLayout(false);
            this.TpView1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvView1)).EndInit();
            this.TsMainMenu.ResumeLayout(false);
            this.TsMainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BdsLegalEntity)).EndInit();
            this.ScView.Panel1.ResumeLayout(false);
            this.ScView.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScView)).EndInit();
            this.ScView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl TcView;
        private System.Windows.Forms.TabPage TpView1;
        private System.Windows.Forms.DataGridView DgvView1;
        private System.Windows.Forms.ToolStrip TsMainMenu;
        private System.Windows.Forms.ToolStripButton TsbMainExit;
        private System.Windows.Forms.ToolStripButton TsbMainRefresh;
        private System.Windows.Forms.ToolStripButton TsbMainAdd;
        private System.Windows.Forms.ToolStripButton TsbMainDelete;
        private System.Windows.Forms.ToolStripButton TsbMainUpdate;
        private System.Windows.Forms.BindingSource BdsLegalEntity;
        private System.Windows.Forms.SplitContainer ScView;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdAg;
        private System.Windows.Forms.DataGridViewTextBoxColumn EDRPOU;
        private System.Windows.Forms.DataGridViewTextBoxColumn FullName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShortName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox TstbFiltr;
        private System.Windows.Forms.ToolStripButton TslFiltr;
    }
}
