/*
 * Lets the user pick a signing certificate and PIN, then stores the certificate, the PIN encrypted
 * to the selected encryption certificate, and a subject summary against the current account. Load
 * creates the crypto provider held in AalsOED, and saving needs it, so a failed load closes the
 * form. The token button fills X509Certificate2Signet and Pin from the selection dialog and shows
 * the subject fields. Save checks that a certificate is chosen, rejects duplicates, encrypts the
 * PIN, then inserts. The dialog result stays Cancel unless the insert succeeds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using DataClasses;

namespace ClientCore.Directory.AccListSignet
{
    public partial class FrmAddAccListSignet : Form
    {
        public FrmAddAccListSignet()
        {
            InitializeComponent();
            // Starts as Cancel so any exit other than a successful save reports cancellation to
            // the caller.
            DialogResult = DialogResult.Cancel;
        }

        private IOperationED AalsOED;
        private String Pin = String.Empty;
        private X509Certificate2 X509Certificate2Signet = null;

        private void TsbAddTokenMain_Click(object sender, EventArgs e)
        {
            FrmSelectKeyCertif AddFormSelectKeyCertif = new FrmSelectKeyCertif(false);
            // Only an OK result replaces the stored certificate and PIN, so cancelling keeps an
            // earlier choice.
            if (AddFormSelectKeyCertif.ShowDialog() == DialogResult.OK)
            {
                X509Certificate2Signet = AddFormSelectKeyCertif.VarX509Certificate2;
                Pin = AddFormSelectKeyCertif.VarPin;
                FillDataFromCertif(X509Certificate2Signet);
            }
        }

        private void FillDataFromCertif(X509Certificate2 VarX509Certificate2)
        {
            // Cleared first so a null certificate leaves the box empty; otherwise the CN, G, O and
            // SN subject fields are shown one per line, and this text is saved as the record's
            // description.
            TxtX509Certificate.Text = String.Empty;
            if (VarX509Certificate2 != null)
            {
                String TxtCN = GlobalFunction.ParseString("CN", VarX509Certificate2.Subject);
                String TxtG = GlobalFunction.ParseString("G", VarX509Certificate2.Subject);
                String TxtO = GlobalFunction.ParseString("O", VarX509Certificate2.Subject);
                String TxtSN = GlobalFunction.ParseString("SN", VarX509Certificate2.Subject);

                TxtX509Certificate.Text = TxtCN + Environment.NewLine + TxtG + Environment.NewLine + TxtO + Environment.NewLine + TxtSN;
            }
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        private void BtnSave_MouseClick(object sender, EventArgs e)
        {
            String mess = String.Empty;

            if (X509Certificate2Signet == null)
            {
                GlobalFunction.MessageBoxShow(this, "Не визначено сертифікат для збереження", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            X509Certificate2Collection certificates = new X509Certificate2Collection();

            // The PIN is encrypted only to the globally selected encryption certificate, not to
            // the signing certificate.
            certificates.Add(GlobalVariable.X509Certificate2EncryptSelect);
            DataTable x = CSqlQuery.AccListSignet_Find(GlobalFunction.ObjectToByteArray(X509Certificate2Signet), GlobalVariable.IdAcc, out mess);
            // A null table or any returned row aborts the save; a non-blank message from the
            // lookup is shown, otherwise the duplicate warning.
            if (x == null || x.Rows.Count > 0)
            {
                if (!String.IsNullOrWhiteSpace(mess))
                {
                    GlobalFunction.MessageBoxShow(this, mess, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    GlobalFunction.MessageBoxShow(this, "Обраний сертифікат вже доданий", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            Byte[] Buff = GlobalFunction.ObjectToByteArray(Pin);
            byte[] bufEnc = null;
            if (!AalsOED.EncryptData(Buff, out bufEnc, certificates, out mess, true))
            {
                if (String.IsNullOrWhiteSpace(mess))
                {
                    mess = "Помилка при шифруванні даних"; 
                }
                GlobalFunction.MessageBoxShow(this, mess, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (CSqlQuery.AccListSignet_Insert(GlobalVariable.IdAcc, GlobalFunction.ObjectToByteArray(X509Certificate2Signet), bufEnc, TxtX509Certificate.Text, out mess) != null)
            {
                // Setting OK is the only success signal, and on a modal form it also closes the
                // dialog.
                DialogResult = DialogResult.OK;
            }
            else
            {
                GlobalFunction.MessageBoxShow(this, mess, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FrmAddAccListSignet_Load(object sender, EventArgs e)
        {
            String mess = String.Empty;

            AalsOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out mess); //підключаємо провайдер

            // Without a provider the save cannot encrypt, so the form reports the error and
            // closes.
            if (AalsOED == null)
            {
                GlobalFunction.MessageBoxShow(this, mess, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
        }
    }
}
