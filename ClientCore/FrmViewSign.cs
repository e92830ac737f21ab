/*
 * Shows the signers of one encrypted attachment, one grid row per signer, with the selected
 * signer's certificate details below the grid. The constructor builds an in-memory table and binds
 * it to the grid through BdsSign. Load creates the VsOED object. Shown then runs LoaData, which
 * decrypts the attachment into a working copy, verifies its signatures with VsOED, adds a row per
 * signer and deletes the copy. Selecting a row fills the detail boxes, and the context menu opens
 * the same certificate through VsOED.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataClasses;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using RenraDex;

namespace ClientCore
{
    public partial class FrmViewSign : Form
    {
        /// <summary>
        /// Keeps the X509Certificate2 object of each signer in the Certificate column. The grid has
        /// no column for it, so it stays hidden, but the selection and context-menu handlers read
        /// it from there.
        /// </summary>
        DataTable VarDtSign = new DataTable();
        string VarStrErr = string.Empty;
        string VarPathAttRepoz = string.Empty;
        string VarPathAttRepozCopy = string.Empty;
        /// <summary>
        /// Set only in FrmViewSign_Load. LoaData and TsmiViewCertificate_Click call it, so they
        /// rely on Load having run first.
        /// </summary>
        IOperationED VsOED;
        byte[] VarHashSignLet;
        byte[] VarClientKey;

        /// <summary>
        /// Відображення під письма
        /// </summary>
        public FrmViewSign(byte[] VarHashSignLet, byte[] VarClientKey, string VarPathAttRepoz, string VarPathAttRepozCopy)
        {
            // Must come first, because the grid columns renamed below exist only after the
            // designer code has built them.
            InitializeComponent();
            this.VarHashSignLet = VarHashSignLet;
            this.VarClientKey = VarClientKey;
            this.VarPathAttRepoz = VarPathAttRepoz;
            this.VarPathAttRepozCopy = VarPathAttRepozCopy;

            // Numbers signers in the order they are added: with seed 1 and the default step of 1,
            // three signers get 1, 2 and 3.
            DataColumn VarColumn = new DataColumn("IdAutoInc", typeof(int));
            VarColumn.AutoIncrement = true;
            VarColumn.AutoIncrementSeed = 1;
            VarDtSign.Columns.Add(VarColumn);
            VarDtSign.Columns.Add("CN", typeof(string));
            VarDtSign.Columns.Add("SERIALNUMBER", typeof(string));
            VarDtSign.Columns.Add("Certificate", typeof(Object));
            VarDtSign.Columns.Add("Timestamp", typeof(DateTime));            
            VarDtSign.Columns.Add("TimestampLocal", typeof(DateTime));
            VarDtSign.Columns.Add("StrOCSPStatusCertificate", typeof(string));
            VarDtSign.AcceptChanges();

            // The designer turns AutoGenerateColumns off, so each grid column is bound by hand to
            // the table column of the same name.
            DgvSignLetters.Columns["IdAutoInc"].DataPropertyName = "IdAutoInc";
            DgvSignLetters.Columns["CN"].DataPropertyName = "CN";
            DgvSignLetters.Columns["SERIALNUMBER"].DataPropertyName = "SERIALNUMBER";
            DgvSignLetters.Columns["Timestamp"].DataPropertyName = "Timestamp";
            DgvSignLetters.Columns["TimestampLocal"].DataPropertyName = "TimestampLocal";
            DgvSignLetters.Columns["StrOCSPStatusCertificate"].DataPropertyName = "StrOCSPStatusCertificate";
            BdsSign.DataSource = VarDtSign;
        }

        /// <summary>
        /// The copy path is where the decrypted attachment is written, and the same path is what
        /// gets verified.
        /// </summary>
        private void LoaData()
        {
            try
            { 
                //повертаємо репозиторій під вкладення до вихідного стану (відкриваємо файл)
                if (!GlobalFunction.DecryptInternalAtt(VarPathAttRepoz, VarPathAttRepozCopy, VarClientKey, GlobalVariable.BufferSize, ref VarStrErr, null, null))
                {
                    // Stops before verification, so the table stays empty and only the message is
                    // shown.
                    VarStrErr += Environment.NewLine + "Верифікація вкладення не пройдена";
                    GlobalFunction.MessageBoxShow(this, VarStrErr);
                    return;
                }

                //верифікуємо вкладення
                List<cSignerInfo> VarLstSignerInfo;
                List<MesLogs> VarLstMesLogs = null;
                if (!VsOED.SignVerifyAtt(VarHashSignLet, VarLstMesLogs, VarPathAttRepozCopy, out VarLstSignerInfo, out VarStrErr, null, GlobalVariable.BufferSize))
                {
                    // The decrypted copy is removed before the error is shown, the same way as
                    // after a successful load.
                    if (File.Exists(VarPathAttRepozCopy))
                        File.Delete(VarPathAttRepozCopy);
                    GlobalFunction.MessageBoxShow(this, VarStrErr);
                    return;
                }

                foreach (cSignerInfo VarSignerInfo in VarLstSignerInfo)
                {
                    DataRow VarDrInsert = VarDtSign.NewRow();
                    VarDrInsert["CN"] = GlobalFunction.ParseString("CN", VarSignerInfo.X509Cert.Subject);
                    // Joins the certificate serial number with the SERIALNUMBER field of the
                    // subject. For example, serial "1A2B" and field "X" give "1A2B; X". A blank
                    // serial leaves only "X".
                    string VarSERIALNUMBER = (String.IsNullOrWhiteSpace(VarSignerInfo.X509Cert.SerialNumber) ? string.Empty : VarSignerInfo.X509Cert.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", VarSignerInfo.X509Cert.Subject);
                    VarDrInsert["SERIALNUMBER"] = VarSERIALNUMBER;
                    VarDrInsert["Certificate"] = VarSignerInfo.X509Cert;
                    // DBNull is stored when there is no timestamp, because the DateTime column
                    // cannot hold null. The grid's NullValue of null then shows an empty cell.
                    VarDrInsert["Timestamp"] = VarSignerInfo.TimeStamp.HasValue ? VarSignerInfo.TimeStamp.Value : (object)DBNull.Value;
                    // The designer hides this column, so the local-time value is stored but not
                    // shown.
                    VarDrInsert["TimestampLocal"] = VarSignerInfo.TimeStamp.HasValue ? VarSignerInfo.TimeStamp.Value.ToLocalTime() : (object)DBNull.Value;
                    VarDrInsert["StrOCSPStatusCertificate"] = (!String.IsNullOrWhiteSpace(VarSignerInfo.strOCSPResponse)) ? VarSignerInfo.strOCSPResponse : (object)DBNull.Value;
                    VarDtSign.Rows.Add(VarDrInsert);
                }

                //видаляємо тимчасовий файл (якщо він є)
                if (File.Exists(VarPathAttRepozCopy))
                    File.Delete(VarPathAttRepozCopy);
            }
            catch (System.Exception e)
            {
                GlobalFunction.MessageBoxShow(this, e.Message);
            }
        }

        /// <summary>
        /// Load is raised before Shown, so VsOED already exists here, and the message boxes open
        /// over a form that is already visible.
        /// </summary>
        private void FrmViewSign_Shown(object sender, EventArgs e)
        {
            LoaData();
        }

        private void TsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// When the current row has no usable certificate, the method returns and the boxes keep
        /// their previous text.
        /// </summary>
        private void DgvSignLetters_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (BdsSign.Current == null) return;
                // Guards both DBNull and null before the cast, and the "as" cast below also
                // rejects objects of any other type.
                if (((DataRowView)BdsSign.Current)["Certificate"] == DBNull.Value) return;
                if (((DataRowView)BdsSign.Current)["Certificate"] == null) return;

                X509Certificate2 VarX509Certificate2 = ((DataRowView)BdsSign.Current)["Certificate"] as X509Certificate2;
                if (VarX509Certificate2 == null) return;

                TxtNotBefore.Text = VarX509Certificate2.NotBefore.ToString();
                TxtNotAfter.Text = VarX509Certificate2.NotAfter.ToString();
                TxtIssuer.Text = VarX509Certificate2.Issuer;
                TxtSerialNumber.Text = VarX509Certificate2.SerialNumber;
                TxtSubject.Text = VarX509Certificate2.Subject;

                // Shows the bytes returned by CertificateToByteArray, encoded in Base64.
                TxtCertBase64.Text = Convert.ToBase64String(GlobalFunction.CertificateToByteArray(VarX509Certificate2));
            }
            catch (System.Exception f)
            {
                GlobalFunction.MessageBoxShow(this, f.Message);
            }
        }

        private void TsmiViewCertificate_Click(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            if (BdsSign.Current == null) return;
            if (((DataRowView)BdsSign.Current)["Certificate"] == DBNull.Value) return;
            if (((DataRowView)BdsSign.Current)["Certificate"] == null) return;

            X509Certificate2 VarX509Certificate2 = ((DataRowView)BdsSign.Current)["Certificate"] as X509Certificate2;
            if (VarX509Certificate2 == null) return;

            // Opens the certificate with the same VsOED object that checked the signatures.
            VsOED.ViewCert(VarX509Certificate2, out VarStrErr);
            return;
        }

        private void FrmViewSign_Load(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            //створюємо обєкт ОЕД
            VsOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStrErr);
            if (VsOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300, "", "", this);
                this.Close();
                return;
            }
        }
    }
}
