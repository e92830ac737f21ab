/*
 * Edits the program's settings stored as app settings: a repository folder path, two display flags
 * kept as "1"/"0" strings, and eight search flags kept as the XML of a typed DataSet under the key
 * DSDocMasterSettings. On load, frmSettings_Load reads the plain values into the controls and
 * calls SetDataOfDSDocMasterSettings. That method gets the dataset from the static
 * LoadDSDocMasterSettings and copies its first FindSettings row into the search checkboxes.
 * BtnOk_Click writes everything back, rebuilding the dataset as one row built from the checkboxes,
 * and sets DialogResult to OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using System.Xml;

namespace GarlaTo
{
    public partial class frmSettings : Form
    {
        #region Переменные
        /// <summary>
        /// Error buffer passed by ref to every GetAppSettings and SetAppConfig call in the
        /// handlers; each call may overwrite it and nothing here reads it.
        /// </summary>
        string VarStrErr = string.Empty;
        /// <summary>
        /// Filled by SetDataOfDSDocMasterSettings on load and reused by BtnOk_Click, which creates
        /// a fresh dataset when loading left this null.
        /// </summary>
        DSDocMasterSettings DocMasterSettings;
        #endregion

        public frmSettings()
        {
            InitializeComponent();
            // Only BtnOk_Click sets the result to OK, so the caller sees Cancel after the Exit
            // button or closing the window.
            this.DialogResult = DialogResult.Cancel;
        }

        #region Методы
        /// <summary>
        /// Static, so search settings can be read without opening the form. Returns a dataset with
        /// at least one FindSettings row, or null after an exception, which is shown in a message
        /// box.
        /// </summary>
        public static DSDocMasterSettings LoadDSDocMasterSettings()
        {
            string VarStrError = string.Empty;
            DSDocMasterSettings VarDocMasterSettings = new DSDocMasterSettings();
            try
            {
                //Взять строку из App.config - настройка
                string VarStrDocMasterSettings = DataClasses.GlobalFunction.GetAppSettings("DSDocMasterSettings", ref VarStrError);
                if (!String.IsNullOrWhiteSpace(VarStrDocMasterSettings))
                {
                    //Десериализация
                    using (MemoryStream VarMS = new MemoryStream(Encoding.UTF8.GetBytes(VarStrDocMasterSettings)))
                    {
                        // ReadXml fills the typed tables from the XML that BtnOk_Click produced
                        // with GetXml.
                        XmlReader VarReader = XmlReader.Create(VarMS);

                        VarDocMasterSettings.ReadXml(VarReader);

                        // Marks the loaded rows as unchanged so they do not count as pending
                        // additions.
                        VarDocMasterSettings.AcceptChanges();                        
                    }
                }

                if (VarDocMasterSettings.FindSettings.Count < 1)//Если настроек пока нет, то вставить одну пустую строку
                {
                    // The new row takes the column defaults, so callers get a row at index 0 even
                    // when the setting is missing or blank.
                    DSDocMasterSettings.FindSettingsRow VarRow =  VarDocMasterSettings.FindSettings.NewFindSettingsRow();
                    VarDocMasterSettings.FindSettings.AddFindSettingsRow(VarRow);
                }

                // After the insert above the table holds a row, so the dataset is returned on
                // every path that does not throw.
                if(VarDocMasterSettings.FindSettings.Count >0)
                    return VarDocMasterSettings;
            }
            catch (Exception ex)
            {
                DataClasses.GlobalFunction.MessageBoxShow(null, ex.Message, 300, "", "",
                null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }

            return null;
        }       

        /// <summary>
        /// Returns true once the checkboxes are filled from a FindSettings row; on an exception the
        /// dataset is emptied and the checkboxes keep their designer state.
        /// </summary>
        private bool SetDataOfDSDocMasterSettings()
        {
            string VarStrError = string.Empty;

            DocMasterSettings = LoadDSDocMasterSettings();
            if (DocMasterSettings == null)
                return false;

            try
            {
                //Загрузить настройки
                if (DocMasterSettings.FindSettings.Count > 0)//Если есть активные в данный момент настройки
                {
                    // Only the first row is read; BtnOk_Click saves exactly one.
                    DSDocMasterSettings.FindSettingsRow VarRow = DocMasterSettings.FindSettings[0];

                    this.CbIsTopic.Checked = VarRow.IsTopic;
                    this.CbIsMesGuid.Checked = VarRow.IsMesGuid;
                    this.CbIsAccRecipient.Checked = VarRow.IsAccRecipient;
                    this.CbIsAccSender.Checked = VarRow.IsAccSender;
                    this.CbIsNameTypeMes.Checked = VarRow.IsNameTypeMes;
                    this.CbIsPostLetters.Checked = VarRow.IsPostLetters;
                    this.CbIsAtGuid.Checked = VarRow.IsAtGuid;
                    this.CbIsNameFile.Checked = VarRow.IsNameFile;
                }
                else//Загрузить настйоки по умолчанию
                {
                    DSDocMasterSettings.FindSettingsRow VarRow = DocMasterSettings.FindSettings.NewFindSettingsRow();

                    this.CbIsTopic.Checked = VarRow.IsTopic;
                    this.CbIsMesGuid.Checked = VarRow.IsMesGuid;
                    this.CbIsAccRecipient.Checked = VarRow.IsAccRecipient;
                    this.CbIsAccSender.Checked = VarRow.IsAccSender;
                    this.CbIsNameTypeMes.Checked = VarRow.IsNameTypeMes;
                    this.CbIsPostLetters.Checked = VarRow.IsPostLetters;
                    this.CbIsAtGuid.Checked = VarRow.IsAtGuid;
                    this.CbIsNameFile.Checked = VarRow.IsNameFile;

                    DocMasterSettings.FindSettings.AddFindSettingsRow(VarRow);
                }

                if (DocMasterSettings.FindSettings.Count > 0)
                    return true;
            }
            catch (Exception ex)
            {
                DocMasterSettings.Clear();
                DataClasses.GlobalFunction.MessageBoxShow(null, ex.Message, 300, "", "",
                null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            return false;
            
        }
        #endregion

        #region Обработчики формы frmComfig
        private void frmSettings_Load(object sender, EventArgs e)
        {
            //Настройка вида главной формы
            this.txtRepository.Text = DataClasses.GlobalFunction.GetAppSettings("PathDirRepoz", ref VarStrErr);

            // Empty or "0" gives unchecked and any other value, for example "1", gives checked;
            // this replaces the Checked state set in the designer.
            if ((DataClasses.GlobalFunction.GetAppSettings("IsViewGUID", ref VarStrErr) == String.Empty) ||
                (DataClasses.GlobalFunction.GetAppSettings("IsViewGUID", ref VarStrErr) == "0"))
                this.CbIsViewGUID.CheckState = CheckState.Unchecked;
            else
                this.CbIsViewGUID.CheckState = CheckState.Checked;

            if ((DataClasses.GlobalFunction.GetAppSettings("IsFullPathBetm", ref VarStrErr) == String.Empty) ||
                (DataClasses.GlobalFunction.GetAppSettings("IsFullPathBetm", ref VarStrErr) == "0"))
                this.CbIsFullPathBetm.CheckState = CheckState.Unchecked;
            else
                this.CbIsFullPathBetm.CheckState = CheckState.Checked;

            // The boolean result is ignored; on failure the search checkboxes keep their designer
            // values.
            SetDataOfDSDocMasterSettings();
        }
        #endregion

        #region Обработчики кнопок
        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves the path and both display flags first, then the search settings, and only then
        /// sets OK and closes.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            //Сохраним настройки
            DataClasses.GlobalFunction.SetAppConfig("PathDirRepoz", this.txtRepository.Text.Trim(), ref VarStrErr, false, "", "appSettings", ConfigurationSaveMode.Modified);
            // Stored as "1" or "0", the values frmSettings_Load compares against.
            if (CbIsViewGUID.CheckState == CheckState.Checked)
                DataClasses.GlobalFunction.SetAppConfig("IsViewGUID", "1", ref VarStrErr, false, "", "appSettings", ConfigurationSaveMode.Modified);
            else
                DataClasses.GlobalFunction.SetAppConfig("IsViewGUID", "0", ref VarStrErr, false, "", "appSettings", ConfigurationSaveMode.Modified);

            if (CbIsFullPathBetm.CheckState == CheckState.Checked)
                DataClasses.GlobalFunction.SetAppConfig("IsFullPathBetm", "1", ref VarStrErr, true, "", "appSettings", ConfigurationSaveMode.Modified);
            else
                DataClasses.GlobalFunction.SetAppConfig("IsFullPathBetm", "0", ref VarStrErr, true, "", "appSettings", ConfigurationSaveMode.Modified);
        
                //Сохранить
            if (DocMasterSettings == null)
                DocMasterSettings = new DSDocMasterSettings();
            // Clearing drops every row, so exactly one FindSettings row is serialised however many
            // were loaded.
            DocMasterSettings.Clear();
            DSDocMasterSettings.FindSettingsRow VarRow =  DocMasterSettings.FindSettings.NewFindSettingsRow();
            
            VarRow.IsTopic =  this.CbIsTopic.Checked;
            VarRow.IsMesGuid = this.CbIsMesGuid.Checked;
            VarRow.IsAccRecipient = this.CbIsAccRecipient.Checked;
            VarRow.IsAccSender = this.CbIsAccSender.Checked;
            VarRow.IsNameTypeMes = this.CbIsNameTypeMes.Checked;
            VarRow.IsPostLetters = this.CbIsPostLetters.Checked;
            VarRow.IsAtGuid = this.CbIsAtGuid.Checked;
            VarRow.IsNameFile = this.CbIsNameFile.Checked;

            DocMasterSettings.FindSettings.AddFindSettingsRow(VarRow);
            string VarStrXML = DocMasterSettings.GetXml();
            // Written under the key LoadDSDocMasterSettings reads, so the next load restores these
            // checkbox states.
            DataClasses.GlobalFunction.SetAppConfig("DSDocMasterSettings", VarStrXML, ref VarStrErr, true, "", "appSettings", ConfigurationSaveMode.Modified);
            

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Opens a folder picker at the current path; on Cancel the text is unchanged. The text box
        /// is read-only, so the user changes the path through this picker.
        /// </summary>
        private void btnSelectrepository_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog VarDialog = new FolderBrowserDialog();
            VarDialog.SelectedPath = this.txtRepository.Text;
            if (VarDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtRepository.Text = VarDialog.SelectedPath;
            }
        }
        #endregion
    }
}
