/*
 * Card dialog that adds an account group or renames the current one, writing to the database and
 * then into a binding source it shares with the caller. The constructor takes the source and a
 * mode flag. On Shown it locks the card on non-server workstations and, in edit mode, fills the
 * name box from the current row. Save checks the name, asks CSqlQuery for a new version number and
 * inserts or updates with it. Only when that succeeds does it change the shared rows and close
 * with an OK result.
 */
using DataClasses;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ClientCore
{
    public class FrmAddUpdateAccGroup : Form
    {
        private string VarStrErr = string.Empty;
        /// <summary>
        /// Belongs to the caller; this form never replaces it and only adds or edits rows in it.
        /// </summary>
        private BindingSource TempBdsData;
        /// <summary>
        /// Selects which Save branch runs; the two branches test opposite values, so at most one
        /// runs per click.
        /// </summary>
        private bool IsUpdate;
        private IContainer components;
        private Label LblNameAccGr;
        private TextBox TxtNameAccGr;
        private Button BtnClose;
        private Button BtnSave;

        /// <summary>
        /// VarData is the caller's binding source; the new or edited row is written straight into
        /// it. True for VarIsUpdate edits its current row.
        /// </summary>
        public FrmAddUpdateAccGroup(BindingSource VarData, bool VarIsUpdate)
        {
            InitializeComponent();
            TempBdsData = VarData;
            IsUpdate = VarIsUpdate;
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnSave_MouseClick(object sender, EventArgs e)
        {
            string nameAccGr = TxtNameAccGr.Text.Trim();
            // The name is trimmed first, so one made of spaces alone is refused.
            if (string.IsNullOrWhiteSpace(nameAccGr))
            {
                GlobalFunction.MessageBoxShow(this, "Необхідно ввести назву групи", 300, "", "", null,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                return;
            }

            if (TempBdsData != null && !IsUpdate)
            {
                // The GUID is made here, and the same value goes to the database and to the new
                // row.
                string guidAccGr = Guid.NewGuid().ToString();
                uint? newVersion = CSqlQuery.AccGroup_ReturnNewVer(out VarStrErr);
                // Without a version number nothing is written and the dialog stays open.
                if (newVersion == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                uint? newId = CSqlQuery.AccGroup_Insert(nameAccGr, guidAccGr, newVersion.Value, out VarStrErr);
                // The grid gets the row only when the insert returned an id; otherwise the dialog
                // stays open.
                if (newId.HasValue)
                {
                    // AddNew appends a blank row and makes it current; the three fields are set
                    // before EndEdit commits it to the list.
                    DataRowView newRow = (DataRowView)TempBdsData.AddNew();
                    newRow["IdAccGr"] = newId.Value;
                    newRow["NameAccGr"] = GlobalFunction.IsValue(nameAccGr, DBNull.Value);
                    newRow["GuidAccGr"] = guidAccGr;
                    TempBdsData.EndEdit();
                    // Setting DialogResult on a modal form closes it.
                    DialogResult = DialogResult.OK;
                }
            }

            if (TempBdsData != null && IsUpdate && TempBdsData.Count > 0)
            {
                uint? newVersion = CSqlQuery.AccGroup_ReturnNewVer(out VarStrErr);
                if (newVersion == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                // The row is read after the version call, so it is the one that is current at the
                // moment of saving.
                DataRowView currentRow = (DataRowView)TempBdsData.Current;
                // The current row is changed only after the database update succeeds.
                if (CSqlQuery.AccGroup_Update(currentRow["IdAccGr"], nameAccGr, newVersion.Value, out VarStrErr))
                {
                    currentRow["NameAccGr"] = GlobalFunction.IsValue(nameAccGr, DBNull.Value);
                    TempBdsData.EndEdit();
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void IsServer()
        {
            // A non-server workstation gets a view-only card: no Save button and a read-only name.
            if (GlobalVariableClient.IsServer == 0)
            {
                BtnSave.Visible = false;
                TxtNameAccGr.ReadOnly = true;
            }
        }

        private void FrmAddUpdateAccGroup_Shown(object sender, EventArgs e)
        {
            // This runs before the name is loaded, so on a non-server workstation the text box is
            // already read-only when it is filled.
            IsServer();
            // Edit mode expects a current row; the list form opens the card in this mode only when
            // its source has rows.
            if (IsUpdate)
            {
                // Edit mode loads the current name; add mode starts empty.
                TxtNameAccGr.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["NameAccGr"], "").ToString().Trim();
            }
            CManagWindow.InitForm(this, 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes a fixed-size tool window of 280 by 96, centred on its parent, with Save and Close
        /// wired to their handlers and Shown wired to the loader.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAddUpdateAccGroup));
            LblNameAccGr = new Label();
            TxtNameAccGr = new TextBox();
            BtnClose = new Button();
            BtnSave = new Button();
            SuspendLayout();
            // 
            // LblNameAccGr
            // 
            LblNameAccGr.AutoSize = true;
            LblNameAccGr.Location = new Point(0, 4);
            LblNameAccGr.Name = "LblNameAccGr";
            LblNameAccGr.Size = new Size(70, 13);
            LblNameAccGr.TabIndex = 21;
            LblNameAccGr.Text = "Назва групи";
            // 
            // TxtNameAccGr
            // 
            TxtNameAccGr.Location = new Point(3, 20);
            TxtNameAccGr.Name = "TxtNameAccGr";
            TxtNameAccGr.Size = new Size(268, 20);
            TxtNameAccGr.TabIndex = 18;
            // 
            // BtnClose
            // 
            BtnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnClose.Location = new Point(196, 47);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new Size(75, 23);
            BtnClose.TabIndex = 17;
            BtnClose.Text = "Вихід";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += new EventHandler(BtnClose_MouseClick);
            // 
            // BtnSave
            // 
            BtnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnSave.Location = new Point(115, 47);
            BtnSave.Name = "BtnSave";
            BtnSave.Size = new Size(75, 23);
            BtnSave.TabIndex = 16;
            BtnSave.Text = "Зберегти";
            BtnSave.UseVisualStyleBackColor = true;
            BtnSave.Click += new EventHandler(BtnSave_MouseClick);
            // 
            // FrmAddUpdateAccGroup
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(274, 72);
            Controls.Add(LblNameAccGr);
            Controls.Add(TxtNameAccGr);
            Controls.Add(BtnClose);
            Controls.Add(BtnSave);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(280, 96);
            MinimizeBox = false;
            MinimumSize = new Size(280, 96);
            Name = "FrmAddUpdateAccGroup";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Картка групи";
            Shown += new EventHandler(FrmAddUpdateAccGroup_Shown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
