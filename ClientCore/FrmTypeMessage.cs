/*
 * Lists message types in a grid backed by a binding source, filled from the database when the form
 * is first shown and on each refresh. Delete confirms with the user, removes the row from the
 * database first and then from the list. Add and view open a modal editor that is handed the same
 * binding source. With a row selected, Ok stores its id and trimmed name in the public fields and
 * sets the form's dialog result to OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ClientCore
{
    public partial class FrmTypeMessage : Form
    {
        /// <summary>
        /// Stays null until Ok is pressed with at least one row in the list, so callers can test it
        /// after ShowDialog returns.
        /// </summary>
        public uint? VarIdTypeMes;
        public string VarNameTypeMes;
        private string VarStrErr = string.Empty;

        public FrmTypeMessage(bool VarIsVisiblePanel = true)
        {
            InitializeComponent();
            // The flag feeds Panel2Collapsed directly, so the default true collapses the panel
            // holding the Ok and Close buttons.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
        }

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            // The binding source is detached first, so if the query throws, the grid is left
            // without its old rows.
            BdsTypeMessage.DataSource = null;
            try
            {
                BdsTypeMessage.DataSource = DataClasses.CSqlQuery.TypeMessage_Select(DBNull.Value, out VarStrErr);
                // Turning off column generation keeps only the two designer columns, bound to the
                // query's fields by DataPropertyName.
                DgvView1.AutoGenerateColumns = false;
                DgvView1.Columns["IdTypeMes"].DataPropertyName = "IdTypeMes";
                DgvView1.Columns["NameTypeMes"].DataPropertyName = "NameTypeMes";
                DgvView1.DataSource = BdsTypeMessage;
            }
            catch (Exception ex)
            {
                DataClasses.GlobalFunction.MessageBoxShow(this, ex.Message, 300);
            }
        }

        private void FrmTypeMessage_Shown(object sender, EventArgs e)
        {
            TsbMainRefresh_Click(null, null);
            
            CManagWindow.InitForm(this, 1);
        }

        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            try
            {
                // Nothing happens on an empty list; the confirm dialog defaults to its second
                // button, Cancel.
                if (BdsTypeMessage.Count > 0)
                    if (DataClasses.GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this,
                                                                  MessageBoxButtons.OKCancel,
                                                                  MessageBoxIcon.Exclamation, true,
                                                                  MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        if (!DataClasses.CSqlQuery.TypeMessage_Delete(((DataRowView) BdsTypeMessage.Current)["IdTypeMes"],
                                                                      out VarStrErr))
                        {
                            VarStrErr = "Помилка при видаленні з бази даних" + Environment.NewLine + Environment.NewLine +
                                        VarStrErr;
                            DataClasses.GlobalFunction.MessageBoxShow(this, VarStrErr, 300);

                            return;
                        }
                        // Reached only after the database delete succeeds, so a failed delete
                        // leaves the grid unchanged.
                        BdsTypeMessage.RemoveCurrent();
                        BdsTypeMessage.EndEdit();
                    }
            }
            catch (Exception ex)
            {
                DataClasses.GlobalFunction.MessageBoxShow(this, ex.Message, 300);
            }
        }

        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            // Both add and view pass this form's binding source, so the editor shares its list and
            // current row.
            FrmAddUpdateTypeMessage VarFrm = new FrmAddUpdateTypeMessage(BdsTypeMessage, false);
            VarFrm.ShowDialog();
        }

        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            if (BdsTypeMessage.Count > 0)
            {
                FrmAddUpdateTypeMessage VarFrm = new FrmAddUpdateTypeMessage(BdsTypeMessage, true);
                VarFrm.ShowDialog();
            }
        }

        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click in the grid runs the same path as the view button.
            TsbMainUpdate_Click(null, null);
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            if (BdsTypeMessage.Count > 0)
            {
                VarIdTypeMes = Convert.ToUInt32(DataClasses.GlobalFunction.IsValue(((DataRowView)BdsTypeMessage.Current)["IdTypeMes"], 0));
                VarNameTypeMes = DataClasses.GlobalFunction.IsValue(((DataRowView)BdsTypeMessage.Current)["NameTypeMes"], "").ToString().Trim();
                // Setting DialogResult closes a modal form; with an empty list the form stays open
                // and the fields keep their values.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
