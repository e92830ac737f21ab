/*
 * A dialog that creates or edits one account record and lists and adds its licences. When shown,
 * it fills four lookup combo boxes and, in edit mode, loads the account by the id of the caller's
 * current row. Save inserts or updates the account, then reads it back and copies its columns into
 * the caller's BindingSource row. The account id in VarIdAcc links loading, the licence list,
 * licence inserts and the read-back, so it must be set before any of them runs.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ClientCore.Directory.Account;
using DataClasses;

namespace ClientCore
{
    /// <summary>
    /// Картка акаунта: простір, юридична особа, фізична особа, центр сертифікації, псевдонім, рівень і
    /// два сертифікати акаунта; зберігається через CSqlQuery.Account_Insert/Account_Update. Ліцензії
    /// акаунта (FrmAddUpdateAccLic) тут перелічуються і додаються.
    /// </summary>
    public partial class FrmAddUpdateAccount : Form
    {
        /// <summary>
        /// The caller's list. In edit mode its Current row supplies the account id; after a save
        /// that row is updated, or a new row is appended.
        /// </summary>
        private readonly BindingSource TempBdsData;
        private readonly bool IsUpdate;
        private string VarStrErr = string.Empty;
        /// <summary>
        /// Stays DBNull until an existing account is loaded or a new one is inserted.
        /// </summary>
        private object VarIdAcc = DBNull.Value;
        /// <summary>
        /// Raw certificate bytes, as read from the database or a chosen file. Only these are saved;
        /// the text boxes just show each subject.
        /// </summary>
        private byte[] VarCertificate, VarCertificateEncrypt;

        public FrmAddUpdateAccount(BindingSource VarData, bool VarIsUpdate)
        {
            InitializeComponent();
            TempBdsData = VarData;
            IsUpdate = VarIsUpdate;
        }

        private void BtnCertificate_Click(object sender, EventArgs e)
        {
            LoadCertificate(ref VarCertificate, TxtCertificate);
        }

        private void BtnCertificateEncrypt_Click(object sender, EventArgs e)
        {
            LoadCertificate(ref VarCertificateEncrypt, TxtCertificateEncrypt);
        }

        /// <summary>
        /// A null table leaves the combo unbound. Index -1 starts with nothing selected, so
        /// SelectedValue is null until the user or the edit load picks an item.
        /// </summary>
        private static void Bind(ComboBox VarCb, DataTable VarDt, string VarId, string VarText)
        {
            if (VarDt == null) return;
            VarCb.DisplayMember = VarText; VarCb.ValueMember = VarId; VarCb.DataSource = VarDt;
            VarCb.SelectedIndex = -1;
        }

        private void FrmAddUpdateAccount_Shown(object sender, EventArgs e)
        {
            Bind(CbSpace, CSqlQuery.Space_Select(DBNull.Value, out VarStrErr), "IdSp", "SpName");
            Bind(CbAgent, CSqlQuery.Agent_Select(DBNull.Value, out VarStrErr), "IdAg", "FullName");
            Bind(CbPerson, CSqlQuery.Persons_Select(DBNull.Value, out VarStrErr), "IdPer", "FamilyName");
            Bind(CbCA, CSqlQuery.CA_Select(DBNull.Value, out VarStrErr), "IdCA", "NameCA");
            // A fresh GUID is shown for a new account; in edit mode the stored one replaces it.
            // Only the insert path sends this value.
            TxtGuidAcc.Text = Guid.NewGuid().ToString();
            if (IsUpdate && TempBdsData != null && TempBdsData.Count > 0)
            {
                VarIdAcc = ((DataRowView)TempBdsData.Current)["IdAcc"];
                DataTable VarDt = CSqlQuery.Account_Select(VarIdAcc, out VarStrErr);
                if (VarDt != null && VarDt.Rows.Count > 0)
                {
                    DataRow VarRow = VarDt.Rows[0];
                    CbSpace.SelectedValue = VarRow["IdSp"]; CbAgent.SelectedValue = VarRow["IdAg"];
                    CbPerson.SelectedValue = VarRow["IdPer"]; CbCA.SelectedValue = VarRow["IdCA"];
                    TxtAlias.Text = GlobalFunction.IsValue(VarRow["AliasAcc"], "").ToString();
                    NudAccLevel.Value = Convert.ToDecimal(GlobalFunction.IsValue(VarRow["AccLevel"], 0));
                    TxtGuidAcc.Text = GlobalFunction.IsValue(VarRow["GuidAcc"], "").ToString();
                    // The "as" cast turns a DBNull column into null, so CertText shows an empty
                    // subject.
                    VarCertificate = VarRow["X509Certificate"] as byte[]; VarCertificateEncrypt = VarRow["X509CertificateEncrypt"] as byte[];
                    TxtCertificate.Text = CertText(VarCertificate); TxtCertificateEncrypt.Text = CertText(VarCertificateEncrypt);
                }
                Text = "Картка акаунта " + TxtAlias.Text;
                LoadLic();
            }
            else BtnAddLic.Enabled = false;
            // Як і інші картки довідників: на клієнті (IsServer = 0) лише перегляд.
            if (GlobalVariableClient.IsServer == 0) { BtnSave.Visible = false; BtnAddLic.Visible = false; }
            CManagWindow.InitForm(this, 1);
        }

        /// <summary>
        /// Null gives an empty string; otherwise the bytes are parsed, which may throw for data
        /// that is not a certificate.
        /// </summary>
        private static string CertText(byte[] VarCert)
        {
            return VarCert == null ? string.Empty : GlobalFunction.ByteArrayToCertificate(VarCert).Subject;
        }

        private void LoadCertificate(ref byte[] VarTarget, TextBox VarTxt)
        {
            using (var VarOfd = new OpenFileDialog { Filter = "Сертифікат (*.cer;*.crt)|*.cer;*.crt|Усі файли|*.*" })
            {
                if (VarOfd.ShowDialog(this) != DialogResult.OK) return;
                // VarTarget is assigned last, so a file that fails to read or parse keeps the
                // previous certificate and text.
                try { var VarBytes = File.ReadAllBytes(VarOfd.FileName); VarTxt.Text = CertText(VarBytes); VarTarget = VarBytes; }
                catch (Exception ex) { GlobalFunction.MessageBoxShow(this, ex.Message, 300); }
            }
        }

        private void LoadLic()
        {
            DgvLic.DataSource = CSqlQuery.AccLicen_Select(VarIdAcc, out VarStrErr);
        }

        private void BtnAddLic_Click(object sender, EventArgs e)
        {
            using (var VarFrm = new FrmAddUpdateAccLic())
            {
                if (VarFrm.ShowDialog(this) != DialogResult.OK) return;
                // A licence is always inserted, even with a null version, which becomes DBNull.
                // The grid is reloaded whether or not the insert succeeded.
                uint? VarVer = CSqlQuery.AccLicen_ReturnNewVer(out VarStrErr);
                if (CSqlQuery.AccLicen_Insert(GlobalFunction.IsValue(VarFrm.DateLicBeg, DBNull.Value), GlobalFunction.IsValue(VarFrm.DateLicEnd, DBNull.Value),
                        VarIdAcc, VarFrm.GuidLic, GlobalFunction.IsValue(VarVer, DBNull.Value), VarFrm.Licen, VarFrm.NoteLic, out VarStrErr) == null)
                    GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                LoadLic();
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Space and signing certificate are required. Agent, person, CA, encryption
            // certificate and an empty trimmed alias are passed as DBNull when missing.
            if (CbSpace.SelectedValue == null || VarCertificate == null)
            {
                GlobalFunction.MessageBoxShow(this, "Необхідно вибрати простір і сертифікат підпису", 300);
                return;
            }
            object VarSp = CbSpace.SelectedValue, VarAg = CbAgent.SelectedValue ?? DBNull.Value, VarPer = CbPerson.SelectedValue ?? DBNull.Value,
                VarCA = CbCA.SelectedValue ?? DBNull.Value, VarEnc = (object)VarCertificateEncrypt ?? DBNull.Value,
                VarAlias = GlobalFunction.IsValue(TxtAlias.Text.Trim(), DBNull.Value);
            // A null version from the query falls back to 1.
            uint VarVer = CSqlQuery.Account_ReturnNewVer(out VarStrErr) ?? 1;
            if (!IsUpdate)
            {
                uint? VarId = CSqlQuery.Account_Insert(VarSp, VarAg, VarPer, VarCertificate, VarEnc, VarCA, VarVer, TxtGuidAcc.Text, VarAlias, (float)NudAccLevel.Value, out VarStrErr);
                if (VarId == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                // The new id lets the read-back below find the inserted row.
                VarIdAcc = VarId;
            }
            else if (CSqlQuery.Account_Update(VarIdAcc, VarSp, VarAg, VarPer, VarCertificate, VarEnc, VarCA, VarVer, VarAlias, (float)NudAccLevel.Value, out VarStrErr) < 1)
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                return;
            }
            // Рядок списку FrmAccount оновлюється з бази, щоб мати всі його стовпці.
            DataTable VarDt = CSqlQuery.Account_Select(VarIdAcc, out VarStrErr);
            if (TempBdsData != null && VarDt != null && VarDt.Rows.Count > 0)
            {
                // In edit mode the current row is overwritten; in add mode AddNew appends a row.
                // Only columns that exist in the list's table and are not read-only are copied.
                // For example, a read-only identity column there keeps its own value.
                DataRowView VarRow = IsUpdate ? (DataRowView)TempBdsData.Current : (DataRowView)TempBdsData.AddNew();
                foreach (DataColumn VarColumn in VarDt.Columns)
                    if (VarRow.Row.Table.Columns.Contains(VarColumn.ColumnName) && !VarRow.Row.Table.Columns[VarColumn.ColumnName].ReadOnly) VarRow[VarColumn.ColumnName] = VarDt.Rows[0][VarColumn];
                TempBdsData.EndEdit();
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
