/*
 * Edits a DSLocalSetting dataset that holds a list of tokens, each row carrying a device name,
 * certificate bytes and subject fields, plus a GUID profile row. When the form is shown, the
 * dataset is loaded from the "DSLocalSetting" app setting, stored as XML. Add, Delete and Generate
 * change only the in-memory dataset. Save writes the whole dataset back under the same key and
 * closes the form with OK. The static load and save methods take any DSLocalSetting instance, so
 * they do not depend on this form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataClasses;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace ClientCore
{
    public partial class FrmLocalSetting : Form
    {
        //Constructor
        public FrmLocalSetting()
        {
            InitializeComponent();
            // Cancel is the default result, so Exit or closing the window reports Cancel; only a
            // successful save in BtnSave_MouseClick sets OK.
            this.DialogResult = DialogResult.Cancel;
        }

        //Methods
        //AppSetting - DSLocalSetting
        public static Boolean LoadDSLocalSetting(DSLocalSetting VarDsLS)
        {
            String VarSt = String.Empty;
            try
            {
                String VarValue = GlobalFunction.GetAppSettings("DSLocalSetting", ref VarSt);
                // An empty or whitespace setting leaves the dataset untouched and returns false,
                // the same as a failed read.
                if (!String.IsNullOrWhiteSpace(VarValue))
                {
                    using (MemoryStream MemStr = new MemoryStream(Encoding.UTF8.GetBytes(VarValue)))
                    {
                        System.Xml.XmlReader XmlR = System.Xml.XmlReader.Create(MemStr);
                        VarDsLS.ReadXml(XmlR);
                        // Marks the rows just read as unchanged, so they are not treated as
                        // pending additions.
                        VarDsLS.AcceptChanges();
                        return true;
                    }
                }                
            }
            catch (Exception x)
            {
                // A read that throws partway could leave some rows behind, so the dataset is
                // emptied before the message is shown.
                VarDsLS.Clear();
                GlobalFunction.MessageBoxShow(null, x.Message, 300);
            }
            return false;
        }

        private void TsbView1Add_Click(object sender, EventArgs e)
        {
            try
            {
                FrmSelectKeyCertif VarFrm = new FrmSelectKeyCertif(false);
                if (VarFrm.ShowDialog() == DialogResult.OK)
                {
                    DSLocalSetting.ListTokenNotReceiveRow VarRow = dsLocalSetting1.ListTokenNotReceive.NewListTokenNotReceiveRow();
                    VarRow.DeviceName = VarFrm.VarCDevice.DeviceName;
                    VarRow.X509Certificate2 = GlobalFunction.CertificateToByteArray(VarFrm.VarX509Certificate2);
                    VarRow.CN = GlobalFunction.ParseString("CN", VarFrm.VarX509Certificate2.Subject);
                    // Joins the certificate's own serial number with the SERIALNUMBER field of the
                    // subject. For serial "01AB" and subject field "123" the result is "01AB;
                    // 123". With an empty certificate serial, only "123" is kept.
                    String VarSt =
                        (String.IsNullOrWhiteSpace(VarFrm.VarX509Certificate2.SerialNumber) ? String.Empty : VarFrm.VarX509Certificate2.SerialNumber + "; ")
                        + GlobalFunction.ParseString("SERIALNUMBER", VarFrm.VarX509Certificate2.Subject);
                    VarRow.SERIALNUMBER = VarSt;
                    VarRow.OU = GlobalFunction.ParseString("OU", VarFrm.VarX509Certificate2.Subject);
                    VarRow.O = GlobalFunction.ParseString("O", VarFrm.VarX509Certificate2.Subject);
                    dsLocalSetting1.ListTokenNotReceive.AddListTokenNotReceiveRow(VarRow);
                }
            }
            catch (Exception x)
            {
                GlobalFunction.MessageBoxShow(this, x.Message, 300);
            }
        }

        private void TsbView1Delete_Click(object sender, EventArgs e)
        {
            ListTokenNotReceiveClear();
        }

        /// <summary>
        /// Passing true empties the whole token table. The default removes only the rows selected
        /// in the grid.
        /// </summary>
        private void ListTokenNotReceiveClear(Boolean VarIsAllRemoveRows = false)
        {
            try
            {
                if (VarIsAllRemoveRows)
                {
                    dsLocalSetting1.ListTokenNotReceive.Clear();
                    return;
                }
                if (DgvView1 == null || DgvView1.SelectedRows == null || DgvView1.SelectedRows.Count < 1)
                {
                    return;
                }
                foreach (DataGridViewRow dgvr in DgvView1.SelectedRows)
                {
                    // Each selected grid row is mapped through its DataRowView back to its
                    // DataRow, and that row is removed from the table.
                    dsLocalSetting1.ListTokenNotReceive.Rows.Remove(((DataRowView)(dgvr.DataBoundItem)).Row);
                }
            }
            catch (Exception x)
            {
                GlobalFunction.MessageBoxShow(this, x.Message, 300);
            }
            finally
            {
                // This runs even after the early returns. If the grid shows no rows while the
                // table still holds some, the table is emptied so the two stay in step.
                if (DgvView1.Rows.Count < 1 && dsLocalSetting1.ListTokenNotReceive.Count > 0)
                {
                    dsLocalSetting1.ListTokenNotReceive.Clear();
                }
            }
        }

        public static Boolean SaveDSLocalSetting(DSLocalSetting VarDsLS)
        {
            String VarSt = String.Empty;
            try
            {
                try
                {
                    // A null dataset, or one with no tables, shows a message and returns false
                    // without writing anything.
                    if (VarDsLS == null || VarDsLS.Tables.Count < 1)
                    {
                        GlobalFunction.MessageBoxShow(null, "Відсутні дані для збереження", 300);
                        return false;
                    }
                    // Stores the XML of every table under the key that LoadDSLocalSetting reads.
                    // On failure, VarSt carries the text that is shown.
                    if(!GlobalFunction.SetAppConfig("DSLocalSetting", VarDsLS.GetXml(), ref VarSt, true))
                    {
                        GlobalFunction.MessageBoxShow(null, VarSt, 300);
                        return false;
                    }
                    return true;
                }
                catch (Exception x)
                {
                    GlobalFunction.MessageBoxShow(null, x.Message, 300);
                }
            }
            catch (Exception x)
            {
                VarDsLS.Clear();
                GlobalFunction.MessageBoxShow(null, x.Message, 300);
            }
            return false;
        }

        private void BtnSave_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // Serialize data 
                if (SaveDSLocalSetting(dsLocalSetting1))
                {
                    // Only a successful save sets OK and closes the form; a failed save leaves it
                    // open for another try.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception x)
            {
                GlobalFunction.MessageBoxShow(this, x.Message, 300);
            }
        }

        private void FrmLocalSetting_Shown(object sender, EventArgs e)
        {
            // The text box is filled only when loading succeeded and the first GuidProfile row has
            // a non-null value; otherwise it stays as it was.
            if (LoadDSLocalSetting(dsLocalSetting1) && dsLocalSetting1.Tables.Count > 0 && dsLocalSetting1.GuidProfile.Count > 0 && !dsLocalSetting1.GuidProfile[0].IsGuidProfProgNull())
            {
                TxtGuidProfile.Text = dsLocalSetting1.GuidProfile[0].GuidProfProg;
            }
        }

        private void BtnExit_MouseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnGuidProfile_MouseClick(object sender, EventArgs e)
        {
            TxtGuidProfile.Text = Guid.NewGuid().ToString();
            // Clearing first keeps a single GuidProfile row, which FrmLocalSetting_Shown reads
            // back as row 0. The new value is kept only once Save is pressed.
            dsLocalSetting1.GuidProfile.Clear();
            DSLocalSetting.GuidProfileRow VarRow = dsLocalSetting1.GuidProfile.NewGuidProfileRow();
            VarRow.GuidProfProg = TxtGuidProfile.Text;
            dsLocalSetting1.GuidProfile.AddGuidProfileRow(VarRow);
        }
    }
}
