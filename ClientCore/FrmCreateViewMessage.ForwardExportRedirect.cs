/*
 * Runs the attachment, save, resend and forwarding actions of the electronic-document form. Most
 * handlers first check for a stored document id (VarIdMesHead) and a CMS row in
 * VarDSMessage.MesCMS, whose MesGuid identifies the document for the CvmOED calls. The folder-save
 * dialogs start at GlobalVariable.DefaultPathSave and write the chosen folder back, so the next
 * dialog opens there. Forward and redirect open a new instance of this form for the same document
 * with mode 1 or 3, hand over the update and refresh callbacks, and close the current one. Load
 * subscribes the form to CvmOED progress events.
 */
#region USING_DIRECTIVES

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Windows.Forms;

using RenraDex;
using DataClasses;

using NLog;

#endregion

namespace ClientCore
{
    /// <summary>
    /// Класс формы "Народження електронного документу"
    /// </summary>
    public partial class FrmCreateViewMessage : Form
    {
        #region === ОПИСАНИЕ КОМПОНЕНТОВ ФОРМЫ ===

        /// <summary>
        /// Opens the selected attachment through CvmOED.OpenViewFile, which needs the document id,
        /// the list item and the MesGuid of the single CMS row. If any of these is missing the
        /// handler returns without a message. A failed open is both shown and logged, while an
        /// exception is only logged.
        /// </summary>
        private void lvAttach_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string SError = string.Empty;
            try
            {
                if (lvAttach.Items.Count < 1 ||
                    lvAttach.SelectedItems == null ||
                    lvAttach.SelectedItems.Count < 1) return;
                if (VarIdMesHead == null) return;
                if (VarDSMessage == null ||
                    VarDSMessage.MesCMS.Rows.Count != 1) return;
                // The `as` cast gives null instead of throwing when the row is not a MesCMSRow,
                // and the next line stops on that null.
                DSMessage.MesCMSRow MesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
                if (MesCMSRow == null) return;
                // The item passed on comes from GetSelectedAttachItem rather than straight from
                // SelectedItems, so the result of that helper decides what is opened.
                ListViewItem lviAttach = GetSelectedAttachItem();
                if (lviAttach == null) return;

                if (!CvmOED.OpenViewFile(VarIdMesHead.Value, lviAttach, MesCMSRow.MesGuid, VarDSMessage, out SError))
                {
                    GlobalFunction.MessageBoxShow(this, SError, 300);
                    if (GlobalVariable.VarLog != null) GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(SError, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                }
            }
            catch (Exception exMain)
            {
                if (GlobalVariable.VarLog != null) GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(exMain.Message, LogLevel.Error, "LoggerGlobalProgram", null, ""));
            }
        }

        #region *** ЭЛЕМЕНТЫ УПРАВЛЕНИЯ ***

        /// <summary>
        /// Forward reopens the same document in a new form with mode argument 1, where redirect
        /// uses 3. Copying onUpdateMessage and onRefreshDir lets the new form notify the same
        /// listeners. Show(Owner) gives it this form's owner, so it stays attached to the owner
        /// after this form closes.
        /// </summary>
        private void TsbForward_Click(object sender, EventArgs e)
        {
            try
            {
                if (VarIdMesHead == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній ID ЕД", 300);
                    return;
                }
                // A null result from IsValue on VarSelectDirTree is taken as no target directory,
                // and the new form is not created.
                if (GlobalFunction.IsValue(VarSelectDirTree, null) == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній каталог збереження ЕД", 300);
                    return;
                }
                FrmCreateViewMessage FISg = new FrmCreateViewMessage(VarLogHistED, VarIdMesHead, 1, VarSelectDirTree ,1);
                FISg.onUpdateMessage = this.onUpdateMessage;
                FISg.onRefreshDir = this.onRefreshDir;
                FISg.Show(Owner);
                this.Close();
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300);
            }
        }

        /// <summary>
        /// Sets WindowState from any thread. Off the UI thread it calls itself again through the
        /// synchronous Invoke, so the assignment always runs on the thread that owns the form.
        /// </summary>
        private void FormWindowState_Frm(FormWindowState VarFormWindowState)
        {
            if (this.InvokeRequired)
            {
                FormWindowState_Frm_Delegate d = new FormWindowState_Frm_Delegate(this.FormWindowState_Frm);
                this.Invoke(d, new object[] { VarFormWindowState });
            }
            else
            {
                this.WindowState = VarFormWindowState;
            }
        }

        #region === МЕНЮ ВЛОЖЕНИЯ ===

        /// <summary>
        /// Меню вложения>Проверить подпись
        /// </summary>
        private void TsmiIsVerifSignAtt_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;
            try
            {
                if (lvAttach.Items.Count < 1 ||
                    lvAttach.SelectedItems == null ||
                    lvAttach.SelectedItems.Count < 1) return;
                if (VarDSMessage.MesAttachments.Count < 1) return;

                // The Name of the selected list item is used as the AtGuid key. FindByAtGuid
                // returns null when no attachment row has that key, which gives the lookup error
                // below.
                DSMessage.MesAttachmentsRow MesAttachmentsRow = VarDSMessage.MesAttachments.FindByAtGuid(lvAttach.SelectedItems[0].Name);
                if (MesAttachmentsRow == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Помилка при пошуку вкладення ЕД", 300);
                    return;
                }
                // The checks run in this order: the row exists, it has a signature hash, and it is
                // bound to a saved document (IdMesHead set). The verify call needs all three.
                if (MesAttachmentsRow.IsHashSignLetNull())
                {
                    GlobalFunction.MessageBoxShow(this, "На вкладення ще не накладалося ЕЦП", 300);
                    return;
                }
                if (MesAttachmentsRow.IsIdMesHeadNull())
                {
                    GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                    return;
                }

                List<cSignerInfo> ListSignerInfo = null;
                // SignVerifyDataAtt fills ListSignerInfo and SError. A false result is logged and
                // shown; ListSignerInfo is not read afterwards.
                if (!CvmOED.SignVerifyDataAtt(MesAttachmentsRow.IdMesHead, MesAttachmentsRow.AtGuid, null, out ListSignerInfo,
                    out SError, null, null, "", VarLogHistED))
                {
                    if (GlobalVariable.VarLog != null) GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(SError, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                    GlobalFunction.MessageBoxShow(this, SError, 300);
                    return;
                }
                // Even after a successful check, any text left in SError is shown, with the
                // attachment file name on a new line.
                if (!string.IsNullOrWhiteSpace(SError)) GlobalFunction.MessageBoxShow(this, SError + Environment.NewLine + MesAttachmentsRow.NameFile, 300);
            }
            catch (Exception exMain)
            {
                GlobalFunction.MessageBoxShow(this, exMain.Message, 300, "", "", this);
            }
        }

        /// <summary>
        /// Меню вложения>Сохранить на диск как
        /// </summary>
        private void TsmiSaveMesAttach_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;
            if (lvAttach.Items.Count < 1 ||
                    lvAttach.SelectedItems == null ||
                    lvAttach.SelectedItems.Count < 1) return;
            if (VarIdMesHead == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            if (VarDSMessage.MesCMS.Rows.Count != 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            DSMessage.MesCMSRow dsMesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
            if (dsMesCMSRow == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // With no remembered path the dialog opens at the desktop; otherwise that folder is
            // preselected.
            if (string.IsNullOrWhiteSpace(GlobalVariable.DefaultPathSave)) fbd.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            else fbd.SelectedPath = GlobalVariable.DefaultPathSave;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                ListViewItem lviAttach = GetSelectedAttachItem();
                if (lviAttach == null) return;
                // The folder is remembered before the save runs, so it is kept even if
                // SaveAsFileDir then fails.
                GlobalVariable.DefaultPathSave = fbd.SelectedPath;
                // The target path is the folder, a backslash and the item text; for example C:\Out
                // and report.pdf give C:\Out\report.pdf. The last argument, false here, is the
                // only one that differs from the "save ED" handler below.
                SaveAsFileDir(CvmOED, fbd.SelectedPath + "\\" + lviAttach.Text, VarIdMesHead.Value, GetSelectedAttachItem(), dsMesCMSRow.MesGuid, out SError, false);
            }
        }

        /// <summary>
        /// Меню вложения>Сохранить ЭД на диск
        /// </summary>
        private void TsmiSaveMesAttachED_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;
            if (lvAttach.SelectedItems == null ||
                lvAttach.Items.Count < 1 ||
                lvAttach.SelectedItems.Count < 1) return;
            if (VarIdMesHead == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            if (VarDSMessage.MesCMS.Rows.Count != 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            DSMessage.MesCMSRow dsMesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
            if (dsMesCMSRow == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (string.IsNullOrWhiteSpace(GlobalVariable.DefaultPathSave)) fbd.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            else fbd.SelectedPath = GlobalVariable.DefaultPathSave;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                ListViewItem lviAttach = GetSelectedAttachItem();
                if (lviAttach == null) return;
                GlobalVariable.DefaultPathSave = fbd.SelectedPath;
                SaveAsFileDir(CvmOED, fbd.SelectedPath + "\\" + lviAttach.Text, VarIdMesHead.Value, GetSelectedAttachItem(), dsMesCMSRow.MesGuid, out SError, true);
            }
        }

        #endregion

        /// <summary>
        /// Присвоение номера ЭД в СК клиента
        /// </summary>
        private void BtnInputNumED_MouseClick(object sender, EventArgs e)
        {
            string SError = string.Empty;
            if (VarIdMesHead == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            if (!CSqlQuery.SetMessageHeadInputNumED_Update(VarIdMesHead, TxtInputNumED.Text.Trim(), out SError))
            {
                return;
            }
            if (TxtInputNumED.Text.Trim().Length > 0)
            {
                GlobalFunction.MessageBoxShow(this, "ЕД присвоєно № " + TxtInputNumED.Text.Trim(), 300);
            }
            else
            {
                GlobalFunction.MessageBoxShow(this, "Номер ЕД видалений", 300);
            }
        }

        #endregion

        #endregion

        #region === ФУНКЦИОНАЛ КНОПОК ===

        /// <summary>
        /// Reuses the toolbar certificate handler, passing null for sender and arguments.
        /// </summary>
        private void TsmiViewCertificate_Click(object sender, EventArgs e)
        {
            this.TsbViewCert_Click(null, null);
        }

        /// <summary>
        /// Resends the saved document to the recipient selected in TvReciever. The node Tag must
        /// hold an InformationNodeReciever whose VarGuidAcc parses as a Guid; a FormatException
        /// from Guid.Parse is caught below, logged and shown.
        /// </summary>
        private void TsmiResendMessage_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;
            try
            {
                if (TvReciever == null ||
                    TvReciever.Nodes.Count < 1 ||
                    TvReciever.SelectedNode == null) return;
                if (VarDSMessage == null ||
                    VarDSMessage.MesCMS == null ||
                    VarDSMessage.MesCMS.Rows == null ||
                    VarDSMessage.MesCMS.Rows.Count < 1)
                {
                    GlobalFunction.MessageBoxShow(this, "Спочатку необхідно зберегти ЕД", 300);
                    return;
                }
                
                DSMessage.MesCMSRow MesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
                if (MesCMSRow != null)
                {
                    List<Guid> ListAccRecipient = new List<Guid>();
                    if (TvReciever.SelectedNode.Tag == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Відсутні дані одержувача", 300);
                        return;
                    }
                    // Image index 5 marks a recipient that has already received the document, so
                    // resending to that node is refused.
                    if (TvReciever.SelectedNode.ImageIndex == 5)
                    {
                        GlobalFunction.MessageBoxShow(this, "ЕД отримано одержувачем, операція пересилання скасована", 300);
                        return;
                    }
                    ListAccRecipient.Add(Guid.Parse(((InformationNodeReciever)TvReciever.SelectedNode.Tag).VarGuidAcc));

                    // The list holds only the one selected recipient. After the server accepts the
                    // resend, each recipient's local status is set to Sended, and on success the
                    // node gets image index 8 for both states.
                    if (Client.ResendMessage(Guid.Parse(MesCMSRow.MesGuid), ListAccRecipient))
                    {
                        foreach (Guid VarGuid in ListAccRecipient)
                        {
                            if (CSqlQuery.SetMessageStatusResendMessage_Update(GlobalVariable.IdAcc, MesCMSRow.MesGuid, null, VarGuid.ToString(), MessageStatus.Sended, out SError))
                            {
                                TvReciever.SelectedNode.SelectedImageIndex = 8;
                                TvReciever.SelectedNode.ImageIndex = 8;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (GlobalVariable.VarLog != null) GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(ex.Message, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                GlobalFunction.MessageBoxShow(this, ex.Message, 300);
            }
        }

        /// <summary>
        /// Удаление одного сертификата из списка сертификатов, на основании которых формировалась "Смарт-квитанція" на ЭД
        /// </summary>
        /// <param name="VarIdMesHead">Id ЭД</param>
        /// <returns>true - успешно / false - смотри сообщение об ошибке</returns>
        private bool DeleteAccListSignet(uint? VarIdMesHead)
        {
            string SError = string.Empty;
            try
            {
                if (GlobalVariable.IdAcc != null)
                {
                    foreach (DataRow rowCertificate in CSqlQuery.AccListSignet_Select(GlobalVariable.IdAcc, out SError).Rows)
                    {//Удаляем одного - блокирование получения квитка для Получателя
                        X509Certificate2 VarX509Cert = GlobalFunction.ByteArrayToObject(rowCertificate["X509CertSignet"] as byte[]) as X509Certificate2;
                        foreach (DSGlobal.ListSignLettersRow cRow in VarDSGlobal.ListSignLetters)
                        {
                            if (cRow.IsMainSignLet != 1 && cRow.IsStrOCSPStatusCertificateNull() && cRow.IsTimestampLocalNull())//Только дополнительные ключи
                            {
                                if ((GlobalFunction.ByteArrayToObject(cRow.Certificate as byte[]) as
                                    X509Certificate2).GetPublicKeyString() == VarX509Cert.GetPublicKeyString())
                                {
                                    // The break right after Delete stops the inner enumeration at
                                    // once. It also limits removal to one row per account
                                    // certificate, so duplicates beyond the first stay.
                                    cRow.Delete();
                                    break;
                                }
                            }
                        }
                        // AcceptChanges commits the deletion, so the row leaves the table instead
                        // of staying in the Deleted state.
                        VarDSGlobal.ListSignLetters.AcceptChanges();
                    }
                }
            }
            catch (Exception mainExc)
            {
                SError = mainExc.Message;
                GlobalFunction.MessageBoxShow(this, SError, 300);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Реакция на нажатие компонента "Очищает список сертификатов получателей "Смарт-квитанція"" и скрытие кнопки
        /// </summary>
        private void TsbCleanseAddCertif_Click(object sender, EventArgs e)
        {
            // The button is hidden only when the removal finished without an exception.
            if (DeleteAccListSignet(VarIdMesHead))
            {
                this.TsbCleanseAddCertif.Visible = false;
            }
        }

        private void TsbEDSaveTalvivio_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;

            // A null check is needed as well as the range check: comparing a null uint? with 1
            // gives false, so the range check alone would let null through.
            if (VarIdMesHead == null || VarIdMesHead < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку необхідно зберегти ЕД", 300);
                return;
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog1;
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

            // The MesGuid is offered as the default file name. A saved id with no CMS row is
            // treated the same as an unsaved document.
            if (VarDSMessage == null || VarDSMessage.MesCMS.Rows.Count < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку необхідно зберегти ЕД", 300);
                return;
            }
            saveFileDialog1.FileName = VarDSMessage.MesCMS[0].MesGuid;
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Hands the client repository path, the file chosen in the dialog, the id and the
                // MesGuid to CvmOED.SaveTalvivioED, and shows the error text if it returns false.
                if (!CvmOED.SaveTalvivioED(GlobalVariable.PathClientRepository, saveFileDialog1.FileName, VarIdMesHead, VarDSMessage.MesCMS[0].MesGuid, out SError))
                {
                    GlobalFunction.MessageBoxShow(this, SError, 300);
                }
            }
        }

        /// <summary>
        /// Saves the whole document into a folder the user picks, once there is a single CMS row
        /// with a MesGuid. Without that row the handler returns silently.
        /// </summary>
        private void TsbEDSaveMail_Click(object sender, EventArgs e)
        {
            string SError = string.Empty;
            if (VarIdMesHead == null || VarIdMesHead < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку необхідно зберегти ЕД", 300);
                return;
            }

            if (VarDSMessage.MesCMS.Rows.Count == 1)
            {
                DSMessage.MesCMSRow MesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
                if (MesCMSRow.IsMesGuidNull() == false)
                {
                    FolderBrowserDialog fbdSaveFile = new FolderBrowserDialog();
                    if (string.IsNullOrWhiteSpace(GlobalVariable.DefaultPathSave)) fbdSaveFile.RootFolder = Environment.SpecialFolder.DesktopDirectory;
                    else fbdSaveFile.SelectedPath = GlobalVariable.DefaultPathSave;

                    if (fbdSaveFile.ShowDialog() == DialogResult.OK)
                    {
                        GlobalVariable.DefaultPathSave = fbdSaveFile.SelectedPath;

                        // The folder path is given a trailing backslash, so SaveED receives a
                        // directory rather than a file name.
                        if (!CvmOED.SaveED(GlobalVariable.PathClientRepository, fbdSaveFile.SelectedPath + "\\", VarIdMesHead.Value, MesCMSRow.MesGuid, out SError, ""))
                        {
                            GlobalFunction.MessageBoxShow(this, SError, 300);
                        }
                        // The history entry is written whether or not SaveED succeeded. SError is
                        // passed by ref and is shared by both calls, so text left by either step
                        // is shown again by the final check.
                        if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Збереження ЕД в архів" + Environment.NewLine, VarLogHistED, ref SError))
                        {
                            GlobalFunction.MessageBoxShow(this, SError, 300);
                        }
                        if (!string.IsNullOrWhiteSpace(SError))
                        {
                            GlobalFunction.MessageBoxShow(this, SError, 300);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redirect follows the same steps as forward, but opens the new form with mode argument 3.
        /// </summary>
        private void TsbRedirect_Click(object sender, EventArgs e)
        {
            try
            {
                if (VarIdMesHead == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній ID ЕД", 300);
                    return;
                }
                if (GlobalFunction.IsValue(VarSelectDirTree, null) == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній каталог збереження ЕД", 300);
                    return;
                }
                FrmCreateViewMessage FISg = new FrmCreateViewMessage(VarLogHistED, VarIdMesHead, 3, VarSelectDirTree, 1);
                FISg.onUpdateMessage = this.onUpdateMessage;
                FISg.onRefreshDir = this.onRefreshDir;
                FISg.Show(Owner);
                this.Close();
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300);
            }
        }

        #endregion

        /// <summary>
        /// Connects the CvmOED progress event to this form's handler when the form loads, so
        /// progress from the operations above reaches CVM_ProgressBarOperationEDEvent.
        /// </summary>
        private void FrmCreateViewMessage_Load(object sender, System.EventArgs e)
        {
            CvmOED.ProgressBarOperationEDEvent += new ProgressBarOperationEDEventHandler(CVM_ProgressBarOperationEDEvent);
        }
    }
}
