/*
 * Shows one electronic document from a zip archive and provides static helpers for working with
 * such archives. The constructor fixes a per-archive temp folder. On Load, DeCompressIonic
 * extracts the archive's structure file and reads it into a DSViewED dataset, from which the
 * header text, body and attachment list are built. Double-clicking an attachment extracts just
 * that entry into the same folder and opens it, and closing the form may delete the folder.
 * SaveAsFile, SaveED_ECP and SignVerifyDataAtt reuse the extraction routine and the dataset to
 * save attachments, write stored signatures and check them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Ionic.Zip;
using DataClasses;
using RenraDex;

namespace GarlaTo
{
    /// <summary>
    /// Форма перегляду ЕД з архіву (*.betm): реквізити, текст і вкладення; та методи роботи з архівом ЕД
    /// </summary>
    public partial class FrmViewED : Form
    {
        string VarPathBetm;
        /// <summary>
        /// Per-archive extraction folder shared by Load, attachment opening and the cleanup on
        /// close; it always ends with a backslash.
        /// </summary>
        string VarDestDirED;
        bool VarIsDeleteTemp;
        /// <summary>
        /// Filled by DeCompressIonic during Load; the other instance methods read from it.
        /// </summary>
        DSViewED VarDSViewED;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="VarPathBetm">шлях до файлу - архіву ЕД</param>
        /// <param name="VarDestDir">тимчасова папка розпакування ЕД</param>
        /// <param name="VarIsDeleteTemp">видалити розпаковані файли при закритті форми</param>
        /// <param name="VarIsTopMost">форма поверх інших вікон</param>
        public FrmViewED(string VarPathBetm, string VarDestDir, bool VarIsDeleteTemp, bool VarIsTopMost)
        {
            InitializeComponent();
            this.VarPathBetm = VarPathBetm;
            // The parameter is joined without a separator, so it must already end with one:
            // "C:\Tmp\" with "D:\in\abc.betm" gives "C:\Tmp\abc\".
            this.VarDestDirED = VarDestDir + Path.GetFileNameWithoutExtension(VarPathBetm) + "\\";
            this.VarIsDeleteTemp = VarIsDeleteTemp;
            TopMost = VarIsTopMost;
            Text = "Перегляд ЕД  " + Path.GetFileName(VarPathBetm);
            // The list is attached before Load because the ImageIndex values added there index
            // into this shared list.
            LvAttaches.LargeImageList = DataClasses.IconHelper.IconListManager.InstanceList;
        }

        /// <summary>
        /// Розпаковує ЕД та заповнює форму
        /// </summary>
        private void FrmViewED_Load(object sender, EventArgs e)
        {
            string VarStrErr;
            // Only entries ending with ExtemZipFileSource are extracted. A true result means such
            // an entry was found and, by the same extension check, read into VarDSViewED, so the
            // dataset is non-null when Count is evaluated; on failure the short-circuit skips it.
            if (!DeCompressIonic(VarPathBetm, VarDestDirED, out VarStrErr, ref VarDSViewED, GlobalVariable.ExtemZipFileSource, "") ||
                VarDSViewED.MessageHead.Count < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Відсутня структура ЕД" + Environment.NewLine + VarStrErr);
                // Closing here still raises FormClosed, so a partly extracted folder is removed
                // when deletion is enabled.
                Close();
                return;
            }
            DSViewED.MessageHeadRow VarRow = VarDSViewED.MessageHead[0];
            string VarType = string.Empty, VarRecievers = string.Empty, VarSigns = string.Empty;
            // The loop does not stop on a match, so if several type rows share the id the last
            // one's name is shown.
            foreach (DSViewED.TypeMessageRow VarTypeRow in VarDSViewED.TypeMessage)
                if (!VarRow.IsIdTypeMesNull() && !VarTypeRow.IsIdTypeMesNull() && VarTypeRow.IdTypeMes == VarRow.IdTypeMes)
                    VarType = VarTypeRow.NameTypeMes;
            foreach (DSViewED.MesRecieversRow VarRec in VarDSViewED.MesRecievers)
                if (!VarRec.IsIdAccRecieverNull()) VarRecievers += NameAcc(VarRec.IdAccReciever);
            // Each signer is listed by CN, with the timestamp converted to local time when
            // present, and every entry ends with "; ".
            foreach (DSViewED.SignLettersRow VarSign in VarDSViewED.SignLetters)
                VarSigns += VarSign.CN + (VarSign.IsTimestampNull() ? "" : " (" + VarSign.Timestamp.ToLocalTime() + ")") + "; ";
            TxtHead.Text = "Номер ЕД: " + VarRow.MesGuid + Environment.NewLine +
                "Тип: " + VarType + Environment.NewLine +
                "Дата: " + (VarRow.IsDateClientNull() ? "" : VarRow.DateClient.ToString()) + Environment.NewLine +
                "Відправник: " + (VarRow.IsIdAccSenderNull() ? "" : NameAcc(VarRow.IdAccSender)) + Environment.NewLine +
                "Одержувачі: " + VarRecievers + Environment.NewLine +
                "Тема: " + (VarRow.IsTopicNull() ? "" : VarRow.Topic) + Environment.NewLine +
                "ЕЦП: " + VarSigns;
            TxtPostLetters.Text = VarRow.IsPostLettersNull() ? "" : VarRow.PostLetters;
            foreach (DSViewED.AttachmentsRow VarAtt in VarDSViewED.Attachments)
            {
                // The item text must stay the exact archive entry name, because the double-click
                // handler extracts by that text; Name carries the attachment guid, or empty when
                // null.
                ListViewItem VarLVI = new ListViewItem(VarAtt.NameFile);
                VarLVI.Name = VarAtt.IsAtGuidNull() ? "" : VarAtt.AtGuid;
                VarLVI.ImageIndex = DataClasses.IconHelper.IconListManager.Instance.AddFileIcon(VarAtt.NameFile);
                LvAttaches.Items.Add(VarLVI);
            }
        }

        /// <summary>
        /// Повертає ім'я облікового запису: особа або організація
        /// </summary>
        string NameAcc(uint VarIdAcc)
        {
            // Only the first account row with the given id is used. A linked person takes priority
            // over a linked agent; if neither matches, the alias, or else the account guid, is
            // returned followed by "; ". An unknown id yields an empty string.
            foreach (DSViewED.AccountRow VarAcc in VarDSViewED.Account)
            {
                if (VarAcc.IsIdAccNull() || VarAcc.IdAcc != VarIdAcc) continue;
                foreach (DSViewED.PersonsRow VarPer in VarDSViewED.Persons)
                    if (!VarAcc.IsIdPerNull() && !VarPer.IsIdPerNull() && VarPer.IdPer == VarAcc.IdPer)
                        return GlobalFunction.ReturnFullNameAcc(null, null, null, VarPer["FamilyName"], VarPer["Name"], VarPer["Patronymic"]);
                foreach (DSViewED.AgentRow VarAg in VarDSViewED.Agent)
                    if (!VarAcc.IsIdAgNull() && !VarAg.IsIdAgNull() && VarAg.IdAg == VarAcc.IdAg)
                        return GlobalFunction.ReturnFullNameAcc(VarAg["EDRPOU"], VarAg["FullName"], VarAg["ShortName"], null, null, null);
                return (VarAcc.IsAliasAccNull() ? VarAcc.GuidAcc : VarAcc.AliasAcc) + "; ";
            }
            return string.Empty;
        }

        /// <summary>
        /// Відкриває вкладення: розпаковує його у тимчасову папку і відкриває програмою за замовчуванням
        /// </summary>
        private void LvAttaches_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string VarStrErr = string.Empty;
            if (!IsSelectAttach(LvAttaches)) return;
            // Only the first selected item is handled. It is extracted into the form's folder,
            // replacing an earlier copy, and opened only if extraction succeeded; the error text
            // from either step is shown.
            if (!SaveAsFile(VarPathBetm, LvAttaches.SelectedItems[0].Text, out VarStrErr, VarDestDirED) ||
                !GlobalFunction.OpenFile(VarDestDirED + LvAttaches.SelectedItems[0].Text, ref VarStrErr))
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr);
            }
        }

        /// <summary>
        /// При закритті видаляє розпаковані файли ЕД, якщо так задано у конструкторі
        /// </summary>
        private void FrmViewED_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any error from the delete is swallowed so closing the form never throws.
            try
            {
                if (VarIsDeleteTemp && Directory.Exists(VarDestDirED)) Directory.Delete(VarDestDirED, true);
            }
            catch { }
        }

        /// <summary>
        /// Розпаковує з архіву ЕД у папку VarDestDir файл VarNameFile, а якщо ім'я не задане - всі файли
        /// з розширенням VarExtFile (порожнє - всі). Розпакована структура ЕД (*.XmlBetm) читається у VarDSViewED.
        /// </summary>
        public static bool DeCompressIonic(string VarPathZip, string VarDestDir, out string VarStrErr,
            ref DSViewED VarDSViewED, string VarExtFile, string VarNameFile)
        {
            VarStrErr = string.Empty;
            try
            {
                // Normalising the end to exactly one backslash lets entry names be appended
                // directly, with or without a trailing separator from the caller.
                VarDestDir = VarDestDir.TrimEnd('\\', '/') + "\\";
                Directory.CreateDirectory(VarDestDir);
                string VarPathXml = null;
                bool VarIsFind = false;
                using (ZipFile VarZip = ZipFile.Read(VarPathZip))
                {
                    foreach (ZipEntry VarEntry in VarZip)
                    {
                        // With no name, entries are chosen by case-insensitive extension, and an
                        // empty extension matches every file; with a name, only an exact,
                        // case-sensitive match is taken. Directory entries are always skipped.
                        if (VarEntry.IsDirectory || (string.IsNullOrEmpty(VarNameFile) ?
                            !VarEntry.FileName.EndsWith(VarExtFile, StringComparison.OrdinalIgnoreCase) : VarEntry.FileName != VarNameFile))
                            continue;
                        using (FileStream VarFS = File.Create(VarDestDir + VarEntry.FileName))
                        {
                            VarEntry.Extract(VarFS);
                        }
                        VarIsFind = true;
                        // If several structure files are extracted, the last one is the one read.
                        if (VarEntry.FileName.EndsWith(GlobalVariable.ExtemZipFileSource, StringComparison.OrdinalIgnoreCase))
                            VarPathXml = VarDestDir + VarEntry.FileName;
                    }
                }
                if (!VarIsFind)
                {
                    // Normally only one of the name and extension is non-empty, so the message
                    // shows whichever was requested.
                    VarStrErr = "В архіві ЕД відсутній файл " + VarNameFile + VarExtFile + Environment.NewLine + VarPathZip;
                    return false;
                }
                // When no structure file was extracted, the caller's dataset is left as it was,
                // yet the call still returns true.
                if (VarPathXml != null)
                {
                    VarDSViewED = new DSViewED();
                    VarDSViewED.ReadXml(VarPathXml);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including an unreadable archive or a failed XML read, becomes a
                // false result carrying its message and the archive path.
                VarStrErr = ex.Message + Environment.NewLine + VarPathZip;
            }
            return false;
        }

        /// <summary>
        /// Вибрано рівно одне вкладення
        /// </summary>
        public static bool IsCountAttach(ListView VarLV)
        {
            return VarLV != null && VarLV.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Вибрано хоча б одне вкладення
        /// </summary>
        public static bool IsSelectAttach(ListView VarLV)
        {
            return VarLV != null && VarLV.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Зберігає вкладення VarNameFile з архіву ЕД у папку VarDestDir
        /// </summary>
        public static bool SaveAsFile(string VarPathZip, string VarNameFile, out string VarStrErr, string VarDestDir)
        {
            DSViewED VarDS = null;
            // A throwaway dataset is passed because only extraction is needed; since a name is
            // given, the extension filter is ignored.
            return DeCompressIonic(VarPathZip, VarDestDir, out VarStrErr, ref VarDS, string.Empty, VarNameFile);
        }

        /// <summary>
        /// Зберігає ЕЦП вкладення з ідентифікатором VarAtGuid у папку VarDestDir як ім'я_файлу + ExtAttECP
        /// </summary>
        public static bool SaveED_ECP(DSViewED VarDSViewED, string VarAtGuid, string VarDestDir)
        {
            try
            {
                foreach (DSViewED.AttachmentsRow VarAtt in VarDSViewED.Attachments)
                {
                    // The first attachment with this guid and stored signature bytes wins; if none
                    // matches, false is returned.
                    if (VarAtt.IsAtGuidNull() || VarAtt.AtGuid != VarAtGuid || VarAtt.IsHashSignLetNull()) continue;
                    // The bytes are written as stored and named after the attachment without its
                    // extension: "report.pdf" becomes "report" plus ExtAttECP. VarDestDir must end
                    // with a separator.
                    File.WriteAllBytes(VarDestDir + Path.GetFileNameWithoutExtension(VarAtt.NameFile) + GlobalVariable.ExtAttECP, VarAtt.HashSignLet);
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Перевіряє ЕЦП вкладення VarNameFile: розпаковує його у VarDestDir + VarDestDirED і звіряє з підписом зі структури ЕД
        /// </summary>
        public static bool SignVerifyDataAtt(IOperationED VarOED, DSViewED VarDSViewED, string VarPathZip, string VarDestDir,
            string VarDestDirED, string VarNameFile, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr)
        {
            VarcSignerInfo = null;
            // The file is extracted before the dataset is checked, so it is on disk even when no
            // signature exists; the two folder arguments are joined directly.
            if (!SaveAsFile(VarPathZip, VarNameFile, out VarStrErr, VarDestDir + VarDestDirED)) return false;
            foreach (DSViewED.AttachmentsRow VarAtt in VarDSViewED.Attachments)
            {
                // Attachments are matched by exact file name, and the first match decides the
                // result.
                if (VarAtt.NameFile != VarNameFile) continue;
                if (VarAtt.IsHashSignLetNull())
                {
                    VarStrErr = "На обраний файл підпис не накладался";
                    return false;
                }
                // The signature bytes and the extracted file's path go to the verifier with a new
                // log dataset; its result and messages are returned unchanged.
                return VarOED.SignVerifyAtt(VarAtt.HashSignLet, null, VarDestDir + VarDestDirED + VarNameFile,
                    out VarcSignerInfo, out VarStrErr, new DSLogHistED());
            }
            VarStrErr = "Відсутні відомості про вкладення " + VarNameFile;
            return false;
        }
    }
}
