/*
 * Lists account groups in a grid and lets the user add, edit or delete them, or pick one and
 * return it to the caller. Showing the form first hides Add and Delete on non-server workstations,
 * then loads rows from CSqlQuery into BdsAccGroup, which the grid binds to. Add and Update open
 * FrmAddUpdateAccGroup on that same binding source, so the card's inserts and edits appear in the
 * grid without a reload. Delete removes the current row from the database first and from the
 * source after. Ok copies the current row into the public Var fields and closes the form with an
 * OK result.
 */
using DataClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ClientCore
{
    /// <summary>
    /// List of account groups. The card dialog edits the rows of BdsAccGroup in place, so the grid
    /// reflects its changes directly.
    /// </summary>
    public class FrmAccGroup : Form
    {
        /// <summary>
        /// Receives the error text from each CSqlQuery call made by this form.
        /// </summary>
        private string VarStrErr = string.Empty;
        /// <summary>
        /// These three fields are filled only by Ok and stay unset when the form closes any other
        /// way, so the caller should read them only after an OK result.
        /// </summary>
        public uint? VarIdAccGr;
        public string VarNameAccGr;
        public string VarGuidAccGr;
        private IContainer components;
        private ToolStripButton TsbMainUpdate;
        private TabControl TcView;
        private TabPage TpView1;
        private DataGridView DgvView1;
        private ToolStripButton TsbMainDelete;
        private ToolStripButton TsbMainAdd;
        private Button BtnClose;
        private BindingSource BdsAccGroup;
        private ToolStripButton TsbMainRefresh;
        private SplitContainer ScView;
        private Button BtnOk;
        private ToolStripButton TsbMainExit;
        private ToolStrip TsMainMenu;
        private DataGridViewTextBoxColumn IdAccGr;
        private DataGridViewTextBoxColumn NameAccGr;
        private DataGridViewTextBoxColumn GuidAccGr;

        /// <summary>
        /// True collapses the bottom panel holding Ok and Close; pass false when the form is used
        /// to pick a group.
        /// </summary>
        public FrmAccGroup(bool VarIsVisiblePanel = true)
        {
            InitializeComponent();
            // With the default of true the panel is collapsed, so a plain list has no Ok button
            // and nothing can be picked.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
        }

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            // Each refresh replaces the whole data source with a fresh query result, which resets
            // the current position.
            BdsAccGroup.DataSource = CSqlQuery.AccGroup_Select(DBNull.Value, out VarStrErr);
            // Only the three designer columns are shown, each bound by name to the query field of
            // the same name.
            DgvView1.AutoGenerateColumns = false;
            DgvView1.Columns["IdAccGr"].DataPropertyName = "IdAccGr";
            DgvView1.Columns["NameAccGr"].DataPropertyName = "NameAccGr";
            DgvView1.Columns["GuidAccGr"].DataPropertyName = "GuidAccGr";
            DgvView1.DataSource = BdsAccGroup;
        }

        private void FrmAccGroup_Shown(object sender, EventArgs e)
        {
            // Hides Add and Delete on a non-server workstation before the grid is loaded.
            IsServer();
            TsbMainRefresh_Click(null, null);
            CManagWindow.InitForm(this, 1);
        }

        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            // With no rows Current is null and the cast below would fail.
            if (BdsAccGroup.Count <= 0)
                return;

            DialogResult answer = GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, true, MessageBoxDefaultButton.Button2,
                MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
            if (answer != DialogResult.OK)
                return;

            // The id is read only after the user confirms, so it comes from the row that is
            // current when OK is pressed.
            object idAccGr = ((DataRowView)BdsAccGroup.Current)["IdAccGr"];
            // The row leaves the grid only after the database delete succeeds; a failure with a
            // blank message shows nothing.
            if (CSqlQuery.AccGroup_Delete(idAccGr, out VarStrErr))
            {
                BdsAccGroup.RemoveCurrent();
                BdsAccGroup.EndEdit();
            }
            else if (!string.IsNullOrWhiteSpace(VarStrErr))
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300, "", "", null,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
            }
        }

        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            // In add mode the card appends the new row to the source itself, so the dialog result
            // is not checked here.
            FrmAddUpdateAccGroup frm = new FrmAddUpdateAccGroup(BdsAccGroup, false);
            frm.ShowDialog();
        }

        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            // The card reads the current row, so at least one must exist.
            if (BdsAccGroup.Count > 0)
            {
                FrmAddUpdateAccGroup frm = new FrmAddUpdateAccGroup(BdsAccGroup, true);
                frm.ShowDialog();
            }
        }

        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click goes through the Update handler, so it gets the same empty-list guard.
            TsbMainUpdate_Click(null, null);
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void IsServer()
        {
            // Zero means not the server. Update stays visible because the card opens read-only
            // there.
            if (GlobalVariableClient.IsServer == 0)
            {
                TsbMainAdd.Visible = false;
                TsbMainDelete.Visible = false;
            }
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            // With no current row there is nothing to return, and the form stays open.
            if (BdsAccGroup.Count <= 0)
                return;

            DataRowView row = (DataRowView)BdsAccGroup.Current;
            // Stores the picked group for the caller; setting DialogResult closes the modal form
            // with OK.
            VarIdAccGr = Convert.ToUInt32(GlobalFunction.IsValue(row["IdAccGr"], 0));
            // The name and GUID are trimmed before being stored for the caller.
            VarNameAccGr = GlobalFunction.IsValue(row["NameAccGr"], string.Empty).ToString().Trim();
            VarGuidAccGr = GlobalFunction.IsValue(row["GuidAccGr"], string.Empty).ToString().Trim();
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // BdsAccGroup is created with components as its container, so the binding source
                // is disposed together with the form.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only grid with single-cell selection and no user add or delete. It shows
        /// only the name column, while the id and GUID columns stay hidden but are still bound. It
        /// also builds a horizontal split whose fixed bottom panel holds Ok and Close, and the
        /// toolbar. Last, it wires the Shown event, which performs the first load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAccGroup));
            TsbMainUpdate = new ToolStripButton();
            TcView = new TabControl();
            TpView1 = new TabPage();
            DgvView1 = new DataGridView();
            IdAccGr = new DataGridViewTextBoxColumn();
            NameAccGr = new DataGridViewTextBoxColumn();
            GuidAccGr = new DataGridViewTextBoxColumn();
            TsbMainDelete = new ToolStripButton();
            TsbMainAdd = new ToolStripButton();
            BtnClose = new Button();
            BdsAccGroup = new BindingSource(components);
            TsbMainRefresh = new ToolStripButton();
            ScView = new SplitContainer();
            BtnOk = new Button();
            TsbMainExit = new ToolStripButton();
            TsMainMenu = new ToolStrip();
            TcView.SuspendLayout();
            TpView1.SuspendLayout();
            ((ISupportInitialize)DgvView1).BeginInit();
            ((ISupportInitialize)BdsAccGroup).BeginInit();
            ((ISupportInitialize)ScView).BeginInit();
            ScView.Panel1.SuspendLayout();
            ScView.Panel2.SuspendLayout();
            ScView.SuspendLayout();
            TsMainMenu.SuspendLayout();
            SuspendLayout();
            // 
            // TsbMainUpdate
            // 
            TsbMainUpdate.Image = Properties.Resources.edit;
            TsbMainUpdate.ImageTransparentColor = Color.Magenta;
            TsbMainUpdate.Name = "TsbMainUpdate";
            TsbMainUpdate.Size = new Size(79, 22);
            TsbMainUpdate.Text = "Перегляд";
            TsbMainUpdate.Click += new EventHandler(TsbMainUpdate_Click);
            // 
            // TcView
            // 
            TcView.Controls.Add(TpView1);
            TcView.Dock = DockStyle.Fill;
            TcView.Location = new Point(0, 0);
            TcView.Name = "TcView";
            TcView.SelectedIndex = 0;
            TcView.Size = new Size(514, 286);
            TcView.TabIndex = 4;
            // 
            // TpView1
            // 
            TpView1.Controls.Add(DgvView1);
            TpView1.Location = new Point(4, 22);
            TpView1.Name = "TpView1";
            TpView1.Padding = new Padding(3);
            TpView1.Size = new Size(506, 260);
            TpView1.TabIndex = 0;
            TpView1.Text = "Вид 1";
            TpView1.UseVisualStyleBackColor = true;
            // 
            // DgvView1
            // 
            DgvView1.AllowUserToAddRows = false;
            DgvView1.AllowUserToDeleteRows = false;
            alternatingCellStyle.BackColor = Color.FromArgb(255, 255, 192);
            DgvView1.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            DgvView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DgvView1.Columns.AddRange(new DataGridViewColumn[] { IdAccGr, NameAccGr, GuidAccGr });
            DgvView1.Dock = DockStyle.Fill;
            DgvView1.Location = new Point(3, 3);
            DgvView1.MultiSelect = false;
            DgvView1.Name = "DgvView1";
            DgvView1.ReadOnly = true;
            DgvView1.RowHeadersVisible = false;
            DgvView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            DgvView1.Size = new Size(500, 254);
            DgvView1.TabIndex = 0;
            DgvView1.MouseDoubleClick += new MouseEventHandler(DgvView1_MouseDoubleClick);
            // 
            // IdAccGr
            // 
            IdAccGr.HeaderText = "IdAccGr";
            IdAccGr.Name = "IdAccGr";
            IdAccGr.ReadOnly = true;
            IdAccGr.Visible = false;
            // 
            // NameAccGr
            // 
            NameAccGr.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            NameAccGr.HeaderText = "Назва групи";
            NameAccGr.Name = "NameAccGr";
            NameAccGr.ReadOnly = true;
            // 
            // GuidAccGr
            // 
            GuidAccGr.HeaderText = "GuidAccGr";
            GuidAccGr.Name = "GuidAccGr";
            GuidAccGr.ReadOnly = true;
            GuidAccGr.Visible = false;
            // 
            // TsbMainDelete
            // 
            TsbMainDelete.Image = Properties.Resources.delete16;
            TsbMainDelete.ImageTransparentColor = Color.Magenta;
            TsbMainDelete.Name = "TsbMainDelete";
            TsbMainDelete.Size = new Size(79, 22);
            TsbMainDelete.Text = "Видалити";
            TsbMainDelete.Click += new EventHandler(TsbMainDelete_Click);
            // 
            // TsbMainAdd
            // 
            TsbMainAdd.Image = Properties.Resources.@add;
            TsbMainAdd.ImageTransparentColor = Color.Magenta;
            TsbMainAdd.Name = "TsbMainAdd";
            TsbMainAdd.Size = new Size(66, 22);
            TsbMainAdd.Text = "Додати";
            TsbMainAdd.Click += new EventHandler(TsbMainAdd_Click);
            // 
            // BtnClose
            // 
            BtnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnClose.Location = new Point(436, 2);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new Size(75, 23);
            BtnClose.TabIndex = 7;
            BtnClose.Text = "Вихід";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += new EventHandler(BtnClose_MouseClick);
            // 
            // TsbMainRefresh
            // 
            TsbMainRefresh.Image = Properties.Resources.refresh;
            TsbMainRefresh.ImageTransparentColor = Color.Magenta;
            TsbMainRefresh.Name = "TsbMainRefresh";
            TsbMainRefresh.Size = new Size(75, 22);
            TsbMainRefresh.Text = "Оновити";
            TsbMainRefresh.Click += new EventHandler(TsbMainRefresh_Click);
            // 
            // ScView
            // 
            ScView.Dock = DockStyle.Fill;
            ScView.FixedPanel = FixedPanel.Panel2;
            ScView.Location = new Point(0, 25);
            ScView.Name = "ScView";
            ScView.Orientation = Orientation.Horizontal;
            ScView.Panel1.Controls.Add(TcView);
            ScView.Panel2.Controls.Add(BtnClose);
            ScView.Panel2.Controls.Add(BtnOk);
            ScView.Size = new Size(514, 312);
            ScView.SplitterDistance = 286;
            ScView.SplitterWidth = 1;
            ScView.TabIndex = 13;
            // 
            // BtnOk
            // 
            BtnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnOk.Location = new Point(355, 2);
            BtnOk.Name = "BtnOk";
            BtnOk.Size = new Size(75, 23);
            BtnOk.TabIndex = 8;
            BtnOk.Text = "Ок";
            BtnOk.UseVisualStyleBackColor = true;
            BtnOk.Click += new EventHandler(BtnOk_MouseClick);
            // 
            // TsbMainExit
            // 
            TsbMainExit.Image = Properties.Resources.Red_Square_Button;
            TsbMainExit.ImageTransparentColor = Color.Magenta;
            TsbMainExit.Name = "TsbMainExit";
            TsbMainExit.Size = new Size(55, 22);
            TsbMainExit.Text = "Вихід";
            TsbMainExit.Click += new EventHandler(TsbMainExit_Click);
            // 
            // TsMainMenu
            // 
            TsMainMenu.Items.AddRange(new ToolStripItem[] { TsbMainExit, TsbMainRefresh, TsbMainAdd, TsbMainUpdate, TsbMainDelete });
            TsMainMenu.Location = new Point(0, 0);
            TsMainMenu.Name = "TsMainMenu";
            TsMainMenu.Size = new Size(514, 25);
            TsMainMenu.TabIndex = 12;
            TsMainMenu.Text = "toolStrip1";
            // 
            // FrmAccGroup
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(514, 337);
            Controls.Add(ScView);
            Controls.Add(TsMainMenu);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FrmAccGroup";
            ShowInTaskbar = false;
            Text = "Групи акаунтів";
            Shown += new EventHandler(FrmAccGroup_Shown);
            TcView.ResumeLayout(false);
            TpView1.ResumeLayout(false);
            ((ISupportInitialize)DgvView1).EndInit();
            ((ISupportInitialize)BdsAccGroup).EndInit();
            ScView.Panel1.ResumeLayout(false);
            ScView.Panel2.ResumeLayout(false);
            ((ISupportInitialize)ScView).EndInit();
            ScView.ResumeLayout(false);
            TsMainMenu.ResumeLayout(false);
            TsMainMenu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
