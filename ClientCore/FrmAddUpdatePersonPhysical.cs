/*
 * Edits one physical person in a dialog that shares a BindingSource with the form that opened it.
 * The constructor stores that source and a mode flag. On Shown, update mode copies the current row
 * into the text boxes. Save sends the trimmed names to the database helpers and, only on success,
 * writes them back into the same BindingSource, so the caller's grid shows the change without a
 * reload. When the client flag IsServer is 0, the dialog becomes view-only.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;

namespace ClientCore
{
    public partial class FrmAddUpdatePersonPhysical : Form
    {
        /// <summary>
        /// This source is shared with the opening form. New rows are added to it, or its Current
        /// row is edited in place, so the caller must position Current before opening the dialog in
        /// update mode.
        /// </summary>
        private BindingSource TempBdsData;
        /// <summary>
        /// False adds a new row; true edits the row at BindingSource.Current.
        /// </summary>
        private bool IsUpdate;
        private string VarStrErr = string.Empty;

        public FrmAddUpdatePersonPhysical(BindingSource VarData, bool VarIsUpdate)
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
            #region додавання
            if (TempBdsData != null && !IsUpdate)
            {
                // A fresh version number is fetched before the write; if none comes back, the
                // error text is shown and nothing is saved.
                uint? VarVer = DataClasses.CSqlQuery.Persons_ReturnNewVer(out VarStrErr);
                if (VarVer == null) { DataClasses.GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                // The trimmed text is sent with a new GUID string, and the returned id becomes
                // IdPer of the local row.
                uint? VarId = DataClasses.CSqlQuery.Persons_Insert(TxtFamilyName.Text.Trim(), TxtName.Text.Trim(), TxtPatronymic.Text.Trim(),
                                                                    Guid.NewGuid().ToString(), VarVer.Value, out VarStrErr);

                if (VarId != null)
                {
                    var VarRow = (DataRowView)TempBdsData.AddNew();

                    VarRow["IdPer"] = VarId;
                    VarRow["FamilyName"] = DataClasses.GlobalFunction.IsValue(TxtFamilyName.Text, DBNull.Value);
                    VarRow["Name"] = DataClasses.GlobalFunction.IsValue(TxtName.Text, DBNull.Value);
                    VarRow["Patronymic"] = DataClasses.GlobalFunction.IsValue(TxtPatronymic.Text, DBNull.Value);

                    // EndEdit commits the row created by AddNew; setting DialogResult then closes
                    // the modal dialog with OK.
                    TempBdsData.EndEdit();

                    this.DialogResult = DialogResult.OK;
                }
            }
            #endregion

            #region перегляд
            if (TempBdsData != null && IsUpdate)
            {
                // The count check guards the casts of Current below, since an empty list has no
                // current row.
                if (TempBdsData.Count > 0)
                {
                    uint? VarVer = DataClasses.CSqlQuery.Persons_ReturnNewVer(out VarStrErr);
                    if (VarVer == null) { DataClasses.GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                    // The local row is changed only after the server update returns true;
                    // otherwise the dialog stays open.
                    if (DataClasses.CSqlQuery.Persons_Update(((DataRowView)TempBdsData.Current)["IdPer"], TxtFamilyName.Text.Trim(), TxtName.Text.Trim(), TxtPatronymic.Text.Trim(),
                                                            VarVer.Value, out VarStrErr))
                    {
                        ((DataRowView)TempBdsData.Current)["FamilyName"] = DataClasses.GlobalFunction.IsValue(TxtFamilyName.Text, DBNull.Value);
                        ((DataRowView)TempBdsData.Current)["Name"] = DataClasses.GlobalFunction.IsValue(TxtName.Text, DBNull.Value);
                        ((DataRowView)TempBdsData.Current)["Patronymic"] = DataClasses.GlobalFunction.IsValue(TxtPatronymic.Text, DBNull.Value);

                        TempBdsData.EndEdit();
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            #endregion
        }

        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
            {
                // With Save hidden and the boxes read-only, only Exit remains usable.
                BtnSave.Visible = false;

                TxtFamilyName.ReadOnly = true;
                TxtName.ReadOnly = true;
                TxtPatronymic.ReadOnly = true;
            }
        }

        private void FrmAddUpdatePersonPhysical_Shown(object sender, EventArgs e)
        {
            IsServer();

            if (IsUpdate)
            {
                // Empty strings are passed as the fallback so the boxes and the title always
                // receive text.
                TxtFamilyName.Text = DataClasses.GlobalFunction.IsValue((((DataRowView)TempBdsData.Current)["FamilyName"]), "").ToString().Trim();
                TxtName.Text = DataClasses.GlobalFunction.IsValue((((DataRowView)TempBdsData.Current)["Name"]), "").ToString().Trim();
                TxtPatronymic.Text = DataClasses.GlobalFunction.IsValue((((DataRowView)TempBdsData.Current)["Patronymic"]), "").ToString().Trim();

                this.Text = string.Format("Фізична особа {0} {1} {2}", TxtFamilyName.Text, TxtName.Text, TxtPatronymic.Text);
            }

            ClientCore.CManagWindow.InitForm(this, 1);
        }
    }
}
