using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ClientCore.Directory.Account;
using DataClasses;

namespace ClientCore
{
    /// <summary>
    /// Картка акаунта (written anew: FrmAccount opens it, the form was missing). Space, legal entity,
    /// person, CA, alias, level and the two certificates of the account; saved through
    /// CSqlQuery.Account_Insert/Account_Update. The account's licences (FrmAddUpdateAccLic) are
    /// listed and added here.
    /// </summary>
    public class FrmAddUpdateAccount : Form
    {
        readonly BindingSource TempBdsData;
        readonly bool IsUpdate;
        string VarStrErr = string.Empty;
        object VarIdAcc = DBNull.Value;
        byte[] VarCertificate, VarCertificateEncrypt;

        internal readonly ComboBox CbSpace = Combo(), CbAgent = Combo(), CbPerson = Combo(), CbCA = Combo();
        internal readonly TextBox TxtAlias = new TextBox(), TxtGuidAcc = new TextBox { ReadOnly = true };
        internal readonly NumericUpDown NudAccLevel = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000 };
        readonly TextBox TxtCertificate = new TextBox { ReadOnly = true }, TxtCertificateEncrypt = new TextBox { ReadOnly = true };
        readonly Button BtnCertificate = new Button { Text = "Сертифікат підпису..." }, BtnCertificateEncrypt = new Button { Text = "Сертифікат шифрування..." };
        readonly DataGridView DgvLic = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        readonly Button BtnAddLic = new Button { Text = "Додати ліцензію", Dock = DockStyle.Bottom };
        internal readonly Button BtnSave = new Button { Text = "Зберегти" };
        readonly Button BtnClose = new Button { Text = "Закрити", DialogResult = DialogResult.Cancel };

        public FrmAddUpdateAccount(BindingSource VarData, bool VarIsUpdate)
        {
            TempBdsData = VarData;
            IsUpdate = VarIsUpdate;
            Text = "Картка акаунта";
            Width = 640; Height = 520; StartPosition = FormStartPosition.CenterParent;
            var tbl = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true };
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            Action<string, Control, Control> row = (t, c, b) =>
            {
                tbl.Controls.Add(new Label { Text = t, AutoSize = true, Anchor = AnchorStyles.Left });
                c.Dock = DockStyle.Fill; tbl.Controls.Add(c);
                if (b != null) { b.AutoSize = true; tbl.Controls.Add(b); } else tbl.Controls.Add(new Label());
            };
            row("Простір", CbSpace, null); row("Юридична особа", CbAgent, null); row("Фізична особа", CbPerson, null);
            row("Центр сертифікації", CbCA, null); row("Псевдонім (alias)", TxtAlias, null); row("Рівень", NudAccLevel, null);
            row("GUID", TxtGuidAcc, null); row("Сертифікат підпису", TxtCertificate, BtnCertificate);
            row("Сертифікат шифрування", TxtCertificateEncrypt, BtnCertificateEncrypt);
            var gbLic = new GroupBox { Text = "Ліцензії", Dock = DockStyle.Fill };
            gbLic.Controls.AddRange(new Control[] { DgvLic, BtnAddLic });
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnl.Controls.AddRange(new Control[] { BtnClose, BtnSave });
            Controls.AddRange(new Control[] { gbLic, pnl, tbl });
            CancelButton = BtnClose;
            BtnCertificate.Click += (s, e) => LoadCertificate(ref VarCertificate, TxtCertificate);
            BtnCertificateEncrypt.Click += (s, e) => LoadCertificate(ref VarCertificateEncrypt, TxtCertificateEncrypt);
            BtnSave.Click += BtnSave_Click;
            BtnAddLic.Click += BtnAddLic_Click;
            Shown += FrmAddUpdateAccount_Shown;
        }

        static ComboBox Combo() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; }

        static void Bind(ComboBox cb, DataTable dt, string id, string text)
        {
            if (dt == null) return;
            cb.DisplayMember = text; cb.ValueMember = id; cb.DataSource = dt;
            cb.SelectedIndex = -1;
        }

        void FrmAddUpdateAccount_Shown(object sender, EventArgs e)
        {
            Bind(CbSpace, CSqlQuery.Space_Select(DBNull.Value, out VarStrErr), "IdSp", "SpName");
            Bind(CbAgent, CSqlQuery.Agent_Select(DBNull.Value, out VarStrErr), "IdAg", "FullName");
            Bind(CbPerson, CSqlQuery.Persons_Select(DBNull.Value, out VarStrErr), "IdPer", "FamilyName");
            Bind(CbCA, CSqlQuery.CA_Select(DBNull.Value, out VarStrErr), "IdCA", "NameCA");
            TxtGuidAcc.Text = Guid.NewGuid().ToString();
            if (IsUpdate && TempBdsData != null && TempBdsData.Count > 0)
            {
                VarIdAcc = ((DataRowView)TempBdsData.Current)["IdAcc"];
                DataTable dt = CSqlQuery.Account_Select(VarIdAcc, out VarStrErr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow r = dt.Rows[0];
                    CbSpace.SelectedValue = r["IdSp"]; CbAgent.SelectedValue = r["IdAg"];
                    CbPerson.SelectedValue = r["IdPer"]; CbCA.SelectedValue = r["IdCA"];
                    TxtAlias.Text = GlobalFunction.IsValue(r["AliasAcc"], "").ToString();
                    NudAccLevel.Value = Convert.ToDecimal(GlobalFunction.IsValue(r["AccLevel"], 0));
                    TxtGuidAcc.Text = GlobalFunction.IsValue(r["GuidAcc"], "").ToString();
                    VarCertificate = r["X509Certificate"] as byte[]; VarCertificateEncrypt = r["X509CertificateEncrypt"] as byte[];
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

        static string CertText(byte[] cert)
        {
            return cert == null ? string.Empty : GlobalFunction.ByteArrayToCertificate(cert).Subject;
        }

        void LoadCertificate(ref byte[] target, TextBox txt)
        {
            using (var ofd = new OpenFileDialog { Filter = "Сертифікат (*.cer;*.crt)|*.cer;*.crt|Усі файли|*.*" })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                try { var b = File.ReadAllBytes(ofd.FileName); txt.Text = CertText(b); target = b; }
                catch (Exception ex) { GlobalFunction.MessageBoxShow(this, ex.Message, 300); }
            }
        }

        void LoadLic()
        {
            DgvLic.DataSource = CSqlQuery.AccLicen_Select(VarIdAcc, out VarStrErr);
        }

        void BtnAddLic_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmAddUpdateAccLic())
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                uint? ver = CSqlQuery.AccLicen_ReturnNewVer(out VarStrErr);
                if (CSqlQuery.AccLicen_Insert(GlobalFunction.IsValue(frm.DateLicBeg, DBNull.Value), GlobalFunction.IsValue(frm.DateLicEnd, DBNull.Value),
                        VarIdAcc, frm.GuidLic, GlobalFunction.IsValue(ver, DBNull.Value), frm.Licen, frm.NoteLic, out VarStrErr) == null)
                    GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                LoadLic();
            }
        }

        internal void BtnSave_Click(object sender, EventArgs e)
        {
            if (CbSpace.SelectedValue == null || VarCertificate == null)
            {
                GlobalFunction.MessageBoxShow(this, "Необхідно вибрати простір і сертифікат підпису", 300);
                return;
            }
            object sp = CbSpace.SelectedValue, ag = CbAgent.SelectedValue ?? DBNull.Value, per = CbPerson.SelectedValue ?? DBNull.Value,
                ca = CbCA.SelectedValue ?? DBNull.Value, enc = (object)VarCertificateEncrypt ?? DBNull.Value,
                alias = GlobalFunction.IsValue(TxtAlias.Text.Trim(), DBNull.Value);
            uint ver = CSqlQuery.Account_ReturnNewVer(out VarStrErr) ?? 1;
            if (!IsUpdate)
            {
                uint? id = CSqlQuery.Account_Insert(sp, ag, per, VarCertificate, enc, ca, ver, TxtGuidAcc.Text, alias, (float)NudAccLevel.Value, out VarStrErr);
                if (id == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                VarIdAcc = id;
            }
            else if (CSqlQuery.Account_Update(VarIdAcc, sp, ag, per, VarCertificate, enc, ca, ver, alias, (float)NudAccLevel.Value, out VarStrErr) < 1)
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                return;
            }
            // Рядок списку FrmAccount оновлюється з бази, щоб мати всі його стовпці.
            DataTable dt = CSqlQuery.Account_Select(VarIdAcc, out VarStrErr);
            if (TempBdsData != null && dt != null && dt.Rows.Count > 0)
            {
                DataRowView r = IsUpdate ? (DataRowView)TempBdsData.Current : (DataRowView)TempBdsData.AddNew();
                foreach (DataColumn c in dt.Columns)
                    if (r.Row.Table.Columns.Contains(c.ColumnName) && !r.Row.Table.Columns[c.ColumnName].ReadOnly) r[c.ColumnName] = dt.Rows[0][c];
                TempBdsData.EndEdit();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
