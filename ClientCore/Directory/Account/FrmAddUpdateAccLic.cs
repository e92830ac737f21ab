/*
 * Dialog for creating or editing one license record with a start date, an end date, a GUID and a
 * note. The parameterless constructor starts a new record with a fresh GUID and both pickers
 * blank, while the DataRowView constructor fills the controls from an existing row. Save validates
 * the input, builds a one-row DSAccLicen, serializes it into Licen and copies the values into the
 * public fields. DialogResult is preset to Cancel, so those fields are filled only when the result
 * is OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataClasses;

namespace ClientCore.Directory.Account
{
    public partial class FrmAddUpdateAccLic : Form
    {
        #region Property

        public DSAccLicen DataLic;
        public DateTime? DateLicBeg;
        public DateTime? DateLicEnd;
        public byte[] Licen;
        public string GuidLic = string.Empty;
        public string NoteLic = string.Empty;

        #endregion

        #region Constructor

        public FrmAddUpdateAccLic()
        {
            InitializeComponent();
            DtpDateLicBeg.Value = DateTime.Now.Date;
            // The end of today, 23:59:59 (made without text, so any culture takes it).
            DtpDateLicEnd.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            DtpDateLicBeg.CustomFormat = "dd.MM.yyyy";
            DtpDateLicEnd.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            // The custom format "''" shows nothing, and the code treats a picker with blank Text
            // as having no date. The values set above appear once the user closes the calendar,
            // which restores a visible format.
            DtpDateLicBeg.CustomFormat = "''";
            DtpDateLicEnd.CustomFormat = "''";
            TxtGuidLic.Text = Guid.NewGuid().ToString();
            DialogResult = DialogResult.Cancel;
        }

        public FrmAddUpdateAccLic(DataRowView VarData)
        {
            InitializeComponent();
            DtpDateLicBeg.CustomFormat = "dd.MM.yyyy";
            DtpDateLicEnd.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            // A DBNull date leaves the picker blank, so saving without touching it stores no date;
            // for example, a row with no DateLicEnd saves without an end date.
            if (GlobalFunction.IsValue(VarData["DateLicBeg"], DBNull.Value) != DBNull.Value) { DtpDateLicBeg.Value = Convert.ToDateTime(VarData["DateLicBeg"]); }
            else { DtpDateLicBeg.CustomFormat = "''"; }
            if (GlobalFunction.IsValue(VarData["DateLicEnd"], DBNull.Value) != DBNull.Value) { DtpDateLicEnd.Value = Convert.ToDateTime(VarData["DateLicEnd"]); }
            else { DtpDateLicEnd.CustomFormat = "''"; }
            TxtGuidLic.Text = VarData["GuidLic"].ToString();
            if (GlobalFunction.IsValue(VarData["NoteLic"], DBNull.Value) != DBNull.Value) { TxtNoteLic.Text = VarData["NoteLic"].ToString(); }
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Event Handlers

        private void FrmAddUpdateAccLic_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closing the dropdown is the only way a blank picker gets visible text and so counts as a
        /// chosen date when saving.
        /// </summary>
        private void DtpFiltrDateBeg_CloseUp(object sender, EventArgs e)
        {
            DtpDateLicBeg.CustomFormat = "dd.MM.yyyy";
        }

        private void DtpFiltrDateEnd_CloseUp(object sender, EventArgs e)
        {
            DtpDateLicEnd.CustomFormat = "dd.MM.yyyy HH:mm:ss";
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnSave_MouseClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TxtGuidLic.Text)) { GlobalFunction.MessageBoxShow(this, "Відсутній GUID ліцензії", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Stop, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null); return; }
            // The start date is required, while the end date may stay blank.
            if (string.IsNullOrWhiteSpace(DtpDateLicBeg.Text)) { GlobalFunction.MessageBoxShow(this, "Необхідно вибрати дату початку дії ліцензії", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Stop, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null); return; }

            DataLic = new DSAccLicen();
            DSAccLicen.DataLicenRow newData = DataLic.DataLicen.NewDataLicenRow();
            newData.GuidLic = TxtGuidLic.Text;
            // The start date keeps only its date part, while the end date keeps its time, such as
            // the 23:59:59 default for a new record.
            if (!string.IsNullOrWhiteSpace(DtpDateLicBeg.Text)) { newData.DateLicBeg = DtpDateLicBeg.Value.Date; DateLicBeg = DtpDateLicBeg.Value.Date; }
            if (!string.IsNullOrWhiteSpace(DtpDateLicEnd.Text)) { newData.DateLicEnd = DtpDateLicEnd.Value; DateLicEnd = DtpDateLicEnd.Value; }
            newData.NoteLic = TxtNoteLic.Text;
            DataLic.DataLicen.AddDataLicenRow(newData);
            // The row is marked unchanged before the dataset is serialized into Licen.
            DataLic.AcceptChanges();
            GuidLic = TxtGuidLic.Text;
            Licen = GlobalFunction.ObjectToByteArray(DataLic);
            NoteLic = TxtNoteLic.Text;
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }

        #endregion 
    }
}
