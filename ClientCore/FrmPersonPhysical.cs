/*
 * Shows physical persons from a database query in a read-only grid, where the user can filter them
 * by name, add or edit one in a dialog, or delete one. When the form is used as a picker, it also
 * returns the chosen person's id and name parts through public fields. On Shown it hides Add when
 * a global flag is 0, loads the data through the refresh handler, then calls
 * CManagWindow.InitForm. The grid, the filter, both dialogs, Delete and Ok all work on the one
 * binding source and its current row.
 */
using System;
using System.Windows.Forms;

using DataClasses;


namespace ClientCore
{
    public partial class FrmPersonPhysical : Form
    {
        /// <summary>
        /// Stays null unless Ok is pressed while the list has rows; callers read these fields after
        /// DialogResult becomes OK.
        /// </summary>
        public uint? VarIdPer = null;
        public string VarFamilyName;
        public string VarName;
        public string VarPatronymic;
        public string VarFullName;
        private string VarStrErr = string.Empty;


        public FrmPersonPhysical(bool VarIsVisiblePanel = true)
        {
            InitializeComponent();

            // A true argument collapses the Ok/Exit panel, so the default hides it and false shows
            // it.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
        }

        #region Main

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            // Each refresh replaces the whole data source with a new query result; any error text
            // goes to VarStrErr and is not shown here.
            BdsPersonPhysical.DataSource = CSqlQuery.Persons_Select(DBNull.Value, out VarStrErr);

            DgvView1.AutoGenerateColumns = false;
            DgvView1.Columns["IdPer"].DataPropertyName = "IdPer";
            DgvView1.Columns["FamilyName"].DataPropertyName = "FamilyName";
            DgvView1.Columns["MyName"].DataPropertyName = "Name";
            DgvView1.Columns["Patronymic"].DataPropertyName = "Patronymic";
            DgvView1.DataSource = BdsPersonPhysical;
        }

        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
                TsbMainAdd.Visible = false;
        }

        #endregion Main

        private void FrmPersonPhysical_Shown(object sender, EventArgs e)
        {
            IsServer();

            // Data must be loaded before InitForm runs.
            TsbMainRefresh_Click(null, null);

            CManagWindow.InitForm(this, 1);
        }

        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            FrmAddUpdatePersonPhysical VarFr = new FrmAddUpdatePersonPhysical(BdsPersonPhysical, false);
            VarFr.ShowDialog();
        }

        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            // On an empty list Current is null, so this check keeps the cast below from failing.
            if (BdsPersonPhysical.Count > 0)
            {
                if (GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !") == DialogResult.OK)
                {
                    if (CSqlQuery.Persons_Delete(((System.Data.DataRowView)(BdsPersonPhysical.Current))["IdPer"], out VarStrErr))
                    {
                        // The row leaves the grid only when the database delete reports success.
                        BdsPersonPhysical.RemoveCurrent();
                        BdsPersonPhysical.EndEdit();
                    }
                }
            }
        }

        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            if (BdsPersonPhysical.Count > 0)
            {
                FrmAddUpdatePersonPhysical VarFr = new FrmAddUpdatePersonPhysical(BdsPersonPhysical, true);
                VarFr.ShowDialog();
            }
        }

        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Reuses the Update handler, including its empty-list check.
            TsbMainUpdate_Click(null, null);
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            // With no rows, Ok does nothing and the form stays open.
            if (BdsPersonPhysical.Count > 0)
            {
                VarIdPer = Convert.ToUInt32(GlobalFunction.IsValue(((System.Data.DataRowView)(BdsPersonPhysical.Current))["IdPer"], 0));
                VarFamilyName = GlobalFunction.IsValue(((System.Data.DataRowView)(BdsPersonPhysical.Current))["FamilyName"], "").ToString().Trim();
                VarName = GlobalFunction.IsValue(((System.Data.DataRowView)(BdsPersonPhysical.Current))["Name"], "").ToString().Trim();
                VarPatronymic = GlobalFunction.IsValue(((System.Data.DataRowView)(BdsPersonPhysical.Current))["Patronymic"], "").ToString().Trim();
                // The parts are joined with a space, so "A" + "B" + "C" gives "A B C".
                VarFullName = (VarFamilyName + " " + VarName + " " + VarPatronymic).Trim();

                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Prepares text for a LIKE filter expression: quotes are doubled and [ ] * % are bracketed
        /// so they match literally, e.g. "O'Ne%" becomes "O''Ne[%]".
        /// </summary>
        private static string EscapeLikeValue(string VarValue)
        {
            System.Text.StringBuilder VarSb = new System.Text.StringBuilder(VarValue.Length);

            foreach (char VarCh in VarValue)
            {
                if (VarCh == '\'')
                    VarSb.Append("''");
                else if (VarCh == '[' || VarCh == ']' || VarCh == '*' || VarCh == '%')
                    VarSb.Append('[').Append(VarCh).Append(']');
                else
                    VarSb.Append(VarCh);
            }

            return VarSb.ToString();
        }

        private void TstbFiltr_TextChanged(object sender, EventArgs e)
        {
            // The method does not return here, so the steps below still run.
            if (TstbFiltr.Text.Trim().Length < 1)
                BdsPersonPhysical.Filter = string.Empty;

            // The cast expects the source to be a DataTable; with no rows, the filter is left
            // unchanged.
            if (BdsPersonPhysical == null || ((System.Data.DataTable)(BdsPersonPhysical.DataSource)).Rows.Count < 1)
                return;

            try
            {
                BdsPersonPhysical.Filter = "FamilyName like '%" + EscapeLikeValue(TstbFiltr.Text.Trim()) + "%' or Name like '%" + EscapeLikeValue(TstbFiltr.Text.Trim()) + "%' or Patronymic like '%" + EscapeLikeValue(TstbFiltr.Text.Trim()) + "%'";
            }
            catch (Exception VarE)
            {
                // If the expression is rejected, the message is shown and both the box and the
                // filter are cleared; clearing the box raises TextChanged again.
                GlobalFunction.MessageBoxShow(this, VarE.Message + " a:w:20");

                TstbFiltr.Text = string.Empty;
                BdsPersonPhysical.Filter = string.Empty;
            }
        }
    }
}
