using System;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using DataClasses;
using DBUpdater;

namespace ClientCore
{
    /// <summary>
    /// Налаштування з'єднання з базою даних (written anew: FrmSelectKeyCertif opens it, the form was
    /// missing). Edits the SQL Server connection string, checks it with Updater.IsServerAvailable and,
    /// on OK, stores it in the program's config (GlobalVariable.StrConnect) and in the file given.
    /// </summary>
    public class frmCreateConnectionString : Form
    {
        readonly string VarFilePath;
        internal readonly TextBox TxtServer = new TextBox(), TxtDataBase = new TextBox(), TxtUser = new TextBox(),
            TxtPassword = new TextBox { UseSystemPasswordChar = true };
        internal readonly CheckBox CbIntegratedSecurity = new CheckBox { Text = "Windows-автентифікація", AutoSize = true };

        public frmCreateConnectionString(string VarFilePath, string VarConnectionString)
        {
            this.VarFilePath = VarFilePath;
            Text = "Налаштування з'єднання з базою даних";
            Width = 460; Height = 260; StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog; MaximizeBox = MinimizeBox = false;
            var tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (var p in new[] { Tuple.Create("Сервер", (Control)TxtServer), Tuple.Create("База даних", (Control)TxtDataBase),
                Tuple.Create("", (Control)CbIntegratedSecurity), Tuple.Create("Користувач", (Control)TxtUser), Tuple.Create("Пароль", (Control)TxtPassword) })
            {
                tbl.Controls.Add(new Label { Text = p.Item1, AutoSize = true, Anchor = AnchorStyles.Left });
                if (!(p.Item2 is CheckBox)) p.Item2.Dock = DockStyle.Fill;
                tbl.Controls.Add(p.Item2);
            }
            var BtnCheck = new Button { Text = "Перевірити", AutoSize = true };
            var BtnOk = new Button { Text = "Зберегти", AutoSize = true };
            var BtnCancel = new Button { Text = "Скасувати", AutoSize = true, DialogResult = DialogResult.Cancel };
            var pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnl.Controls.AddRange(new Control[] { BtnCancel, BtnOk, BtnCheck });
            Controls.AddRange(new Control[] { tbl, pnl });
            CancelButton = BtnCancel;
            CbIntegratedSecurity.CheckedChanged += (s, e) => TxtUser.Enabled = TxtPassword.Enabled = !CbIntegratedSecurity.Checked;
            BtnCheck.Click += (s, e) => GlobalFunction.MessageBoxShow(this, Updater.Instance.IsServerAvailable(ConnectionString)
                ? "З'єднання встановлено" : "Не вдалося з'єднатися з сервером бази даних", 300);
            BtnOk.Click += BtnOk_Click;

            var b = new DbConnectionStringBuilder();
            try { b.ConnectionString = VarConnectionString ?? string.Empty; } catch (ArgumentException) { }
            Func<string, string> get = k => b.ContainsKey(k) ? Convert.ToString(b[k]) : string.Empty;
            TxtServer.Text = get("Data Source"); TxtDataBase.Text = get("Initial Catalog");
            TxtUser.Text = get("User ID"); TxtPassword.Text = get("Password");
            CbIntegratedSecurity.Checked = string.Equals(get("Integrated Security"), "true", StringComparison.OrdinalIgnoreCase)
                || string.Equals(get("Integrated Security"), "SSPI", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The connection string the fields make, in SQL Server form.</summary>
        public string ConnectionString
        {
            get
            {
                var b = new DbConnectionStringBuilder();
                b["Data Source"] = TxtServer.Text.Trim();
                b["Initial Catalog"] = TxtDataBase.Text.Trim();
                if (CbIntegratedSecurity.Checked) b["Integrated Security"] = "True";
                else { b["User ID"] = TxtUser.Text.Trim(); b["Password"] = TxtPassword.Text; }
                return b.ConnectionString;
            }
        }

        void BtnOk_Click(object sender, EventArgs e)
        {
            string VarConnStr = ConnectionString;
            if (!Updater.Instance.IsServerAvailable(VarConnStr)) return;
            try
            {
                GlobalVariable.StrConnect = VarConnStr;
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(VarFilePath));
                File.WriteAllText(VarFilePath, VarConnStr);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, "Не вдалося зберегти налаштування з'єднання" + Environment.NewLine + ex.Message, 300);
            }
        }
    }
}
