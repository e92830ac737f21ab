/*
 * Shows a read-only grid of the signers of a signed item, with details of the selected signer's
 * certificate below it. The constructor builds an empty table and binds it to the grid through the
 * binding source. The Shown event then fills that table from the signer list passed in. Changing
 * the selected row copies that row's stored certificate into the detail boxes, and the context
 * menu passes the certificate to the provider object for viewing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DataClasses;
using RenraDex;
using ClientCore;

namespace GarlaTo
{
    public partial class FrmViewSign : Form
    {
        /// <summary>
        /// Provider object created in the constructor and used only by the context-menu view
        /// action.
        /// </summary>
        IOperationED VsOED;
        /// <summary>
        /// Signer list given to the constructor; a null list leaves the grid empty.
        /// </summary>
        List<cSignerInfo> VarcSignerInfo;

        public FrmViewSign(List<cSignerInfo> VarcSignerInfo)
        {
            InitializeComponent();

            string VarStrError = String.Empty;
            VsOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStrError);
            // If no provider object can be created, the error is shown and the constructor throws,
            // so the form is never built.
            if (VsOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarStrError, 300);
                throw new Exception(VarStrError);
            }

            this.VarcSignerInfo = VarcSignerInfo;

            // Field initializers run before the constructor body, so VarDtSign already exists
            // here. The counter starts at 1, so the first signer gets № 1, the second 2, and so
            // on.
            DataColumn IdAutoInc = new DataColumn("IdAutoInc", typeof(Int32));
            IdAutoInc.AutoIncrement = true;
            IdAutoInc.AutoIncrementSeed = 1;
            VarDtSign.Columns.Add(IdAutoInc);
            VarDtSign.Columns.Add("CN", typeof(String));
            VarDtSign.Columns.Add("SERIALNUMBER", typeof(String));
            // Holds the certificate object itself; no grid column shows it, but the selection and
            // context-menu handlers read it back from the current row.
            VarDtSign.Columns.Add("Certificate", typeof(Object));
            VarDtSign.Columns.Add("Timestamp", typeof(DateTime));
            VarDtSign.Columns.Add("TimestampLocal", typeof(DateTime));
            VarDtSign.Columns.Add("StrOCSPStatusCertificate", typeof(String));
            VarDtSign.AcceptChanges();


            // The grid does not generate its own columns, so each designer column is tied to a
            // table column by name here.
            DgvSignLetters.Columns["IdAutoInc"].DataPropertyName = "IdAutoInc";
            DgvSignLetters.Columns["CN"].DataPropertyName = "CN";
            DgvSignLetters.Columns["SERIALNUMBER"].DataPropertyName = "SERIALNUMBER";
            DgvSignLetters.Columns["Timestamp"].DataPropertyName = "Timestamp";
            DgvSignLetters.Columns["TimestampLocal"].DataPropertyName = "TimestampLocal";
            DgvSignLetters.Columns["StrOCSPStatusCertificate"].DataPropertyName = "StrOCSPStatusCertificate";

            // Assigned once the schema is complete; rows added later by LoaData appear in the grid
            // through this binding.
            BdsSign.DataSource = VarDtSign;
        }

        DataTable VarDtSign = new DataTable();
        String VarStrErr = String.Empty;

        /// <summary>
        /// Runs from the Shown handler and appends one row per signer. An exception stops the loop
        /// and is reported in a message box; rows added before it stay in the table.
        /// </summary>
        private void LoaData()
        {
            try
            {
                if (VarcSignerInfo == null)
                    return;

                foreach (cSignerInfo VarItem in VarcSignerInfo)
                {
                    DataRow NewRow = VarDtSign.NewRow();
                    NewRow["CN"] = GlobalFunction.ParseString("CN", VarItem.X509Cert.Subject);
                    // Joins the certificate serial and the SERIALNUMBER field parsed from the
                    // subject: serial 01AB with a parsed value of 123 gives "01AB; 123", and a
                    // blank serial leaves only the parsed part.
                    String VarSnC = (String.IsNullOrWhiteSpace(VarItem.X509Cert.SerialNumber) ? String.Empty : VarItem.X509Cert.SerialNumber + "; ") +
                        GlobalFunction.ParseString("SERIALNUMBER", VarItem.X509Cert.Subject);
                    NewRow["SERIALNUMBER"] = VarSnC;
                    NewRow["Certificate"] = VarItem.X509Cert;
                    // A missing timestamp is stored as DBNull, which the grid shows as an empty
                    // cell because the column style's NullValue is null.
                    NewRow["Timestamp"] = (!VarItem.TimeStamp.HasValue ? DBNull.Value : (Object)VarItem.TimeStamp.Value);
                    // Same instant converted to local time; this column is hidden in the designer.
                    NewRow["TimestampLocal"] = (!VarItem.TimeStamp.HasValue ? DBNull.Value : (Object)VarItem.TimeStamp.Value.ToLocalTime());
                    // Blank OCSP text is stored as DBNull rather than as an empty string.
                    NewRow["StrOCSPStatusCertificate"] = (!String.IsNullOrWhiteSpace(VarItem.strOCSPResponse) ? VarItem.strOCSPResponse : (Object)DBNull.Value);
                    VarDtSign.Rows.Add(NewRow);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " a:w:49"); }
        }

        private void FrmViewSign_Shown(object sender, EventArgs e)
        {
            LoaData();
        }

        private void TsbClose_Click(object sender, EventArgs e)
        {
            Close();
            this.Dispose();
        }

        private void DgvSignLetters_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns early when there is no current row or it holds no certificate, which
                // leaves the detail boxes showing the previous selection.
                if (BdsSign.Current == null || ((DataRowView)BdsSign.Current)["Certificate"] == (Object)DBNull.Value || ((DataRowView)BdsSign.Current)["Certificate"] == null)
                    return;
                X509Certificate2 Cert = ((DataRowView)BdsSign.Current)["Certificate"] as X509Certificate2;
                if (Cert == null)
                    return;
                TxtNotBefore.Text = Cert.NotBefore.ToString();
                TxtNotAfter.Text = Cert.NotAfter.ToString();
                TxtIssuer.Text = Cert.Issuer;
                TxtSerialNumber.Text = Cert.SerialNumber;
                TxtSubject.Text = Cert.Subject;
                // Shows the bytes returned by CertificateToByteArray as one base-64 string.
                TxtCertBase64.Text = Convert.ToBase64String(GlobalFunction.CertificateToByteArray(Cert));
            }
            catch(Exception ex) { MessageBox.Show(ex.Message + " a:w:50"); }
        }

        private void TsmiViewCertificate_Click(object sender, EventArgs e)
        {
            String VarStrErr = String.Empty;
            // Same guards as the selection handler; only an X509Certificate2 is passed on to the
            // provider's viewer.
            if (BdsSign.Current == null || ((DataRowView)BdsSign.Current)["Certificate"] == (Object)DBNull.Value || ((DataRowView)BdsSign.Current)["Certificate"] == null)
                return;
            X509Certificate2 Cert = ((DataRowView)BdsSign.Current)["Certificate"] as X509Certificate2;
            if (Cert == null)
                return;
            VsOED.ViewCert(Cert, out VarStrErr);
        }

    }
}
