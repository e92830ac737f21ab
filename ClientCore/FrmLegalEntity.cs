/*
 * Lists legal entities in a read-only grid and lets the user add, edit, delete, filter and pick
 * one. Data is loaded into BdsLegalEntity by Agent_Select when the form is shown or Refresh is
 * pressed, and the grid columns are bound to it by name. Add and edit open
 * FrmAddUpdateLegalEntitycs on the same BindingSource, so their changes appear in place. When the
 * form is used as a picker, Ok copies the current row into the public fields and closes with
 * DialogResult.OK for the caller to read.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;

namespace ClientCore
{
    public partial class FrmLegalEntity : Form
    {
        /// <summary>
        /// These fields are set only by Ok, so callers should check for DialogResult.OK before
        /// reading them.
        /// </summary>
        public uint? VarIdAg;
        public string VarFullName;
        public string VarShortName;
        public string VarEDRPOU;
        private string VarStrErr = string.Empty;

        public FrmLegalEntity(bool VarIsVisiblePanel = true)
        {
            InitializeComponent();
            // The flag is assigned directly to Panel2Collapsed: the default true hides the Ok/Exit
            // panel, and false shows it for picking.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
        }

        #region Пункт меню основного

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            // DBNull.Value is passed as the argument; any error text lands in VarStrErr and is not
            // shown here.
            BdsLegalEntity.DataSource = DataClasses.CSqlQuery.Agent_Select(DBNull.Value, out VarStrErr);

            // The columns are defined in the designer, so auto-generation is off and each column
            // is bound to the source column of the same name.
            DgvView1.AutoGenerateColumns = false;
            DgvView1.Columns["IdAg"].DataPropertyName = "IdAg";
            DgvView1.Columns["FullName"].DataPropertyName = "FullName";
            DgvView1.Columns["ShortName"].DataPropertyName = "ShortName";
            DgvView1.Columns["EDRPOU"].DataPropertyName = "EDRPOU";
            DgvView1.DataSource = BdsLegalEntity;
        }
        #endregion

        private void FrmLegalEntity_Shown(object sender, EventArgs e)
        {
            IsServer();

            // The initial load reuses the refresh handler, which ignores its sender and arguments.
            TsbMainRefresh_Click(null, null);

            ClientCore.CManagWindow.InitForm(this, 1);
        }

        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
            {
                TsbMainAdd.Visible = false;
            }
        }

        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            if (BdsLegalEntity.Count > 0)
            {
                if (DataClasses.GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this, MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Exclamation, true, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly, "",
                                        HelpNavigator.TableOfContents, null) == DialogResult.OK)
                {
                    // The row is removed locally only after the server delete returns true;
                    // EndEdit then commits the removal.
                    if (DataClasses.CSqlQuery.Agent_Delete((((DataRowView)BdsLegalEntity.Current)["IdAg"]), out VarStrErr))
                    {
                        BdsLegalEntity.RemoveCurrent();
                        BdsLegalEntity.EndEdit();
                    }
                }
            }
        }

        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            var VarFrm = new FrmAddUpdateLegalEntitycs(BdsLegalEntity, false);
            VarFrm.ShowDialog();
        }

        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            if (BdsLegalEntity.Count > 0)
            {
                // Update mode edits whichever row is Current, so the grid selection decides what
                // is opened.
                var VarFrm = new FrmAddUpdateLegalEntitycs(BdsLegalEntity, true);
                VarFrm.ShowDialog();
            }
        }

        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TsbMainUpdate_Click(null, null);
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            if (BdsLegalEntity.Count > 0)
            {
                // A missing id falls back to 0 before conversion to uint.
                VarIdAg = Convert.ToUInt32(DataClasses.GlobalFunction.IsValue(((DataRowView)BdsLegalEntity.Current)["IdAg"], 0));
                VarFullName = DataClasses.GlobalFunction.IsValue(((DataRowView)BdsLegalEntity.Current)["FullName"], "").ToString().Trim();
                VarShortName = DataClasses.GlobalFunction.IsValue(((DataRowView)BdsLegalEntity.Current)["ShortName"], "").ToString().Trim();
                VarEDRPOU = DataClasses.GlobalFunction.IsValue(((DataRowView)BdsLegalEntity.Current)["EDRPOU"], "").ToString().Trim();

                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Turns user text into a literal inside a RowFilter LIKE pattern. Wildcard and bracket
        /// characters are wrapped in brackets and single quotes are doubled, so a%b'c becomes
        /// a[%]b''c.
        /// </summary>
        private static string EscapeLikeValue(string VarValue)
        {
            var VarSb = new StringBuilder();
            foreach (char VarChar in VarValue)
            {
                if (VarChar == '[' || VarChar == ']' || VarChar == '*' || VarChar == '%')
                    VarSb.Append('[').Append(VarChar).Append(']');
                else if (VarChar == '\'')
                    VarSb.Append("''");
                else
                    VarSb.Append(VarChar);
            }
            return VarSb.ToString();
        }

        private void TstbFiltr_TextChanged(object sender, EventArgs e)
        {
            if (TstbFiltr.Text.Trim().Length < 1)
            {
                BdsLegalEntity.Filter = string.Empty;
            }

            // There is nothing to filter when the list is empty; the cast assumes the data source
            // is a DataTable.
            if (BdsLegalEntity == null || ((DataTable)BdsLegalEntity.DataSource).Rows.Count < 1) return;

            try
            {
                var VarFiltr = EscapeLikeValue(TstbFiltr.Text.Trim());
                // Matches the text anywhere within EDRPOU or FullName, since the pattern is
                // enclosed in % on both sides.
                BdsLegalEntity.Filter = "EDRPOU like '%" + VarFiltr + "%' or FullName like '%" + VarFiltr + "%'";
            }
            catch (Exception ex)
            {
                // An invalid expression is reported, and the filter is reset so the grid shows
                // every row again.
                DataClasses.GlobalFunction.MessageBoxShow(this, ex.Message, 300, "", "", null, MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "",
                                                        HelpNavigator.TableOfContents, null);
                TstbFiltr.Text = string.Empty;
                BdsLegalEntity.Filter = string.Empty;
            }
        }

    }
}
