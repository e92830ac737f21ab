/*
 * Carries out user actions on electronic documents in a Windows Forms mail client: showing a
 * selected certificate, opening a stored attachment, showing an attachment's signature, asking
 * again for a token device and PIN for signers, and replying to a list of selected documents.
 * Attachment lookups go through CSqlQuery.Attachments_Find, keyed by the message head id and the
 * attachment GUID, and encrypted attachments are found under GlobalVariable.PathClientRepository.
 * Each reply runs initialize, save to the database, then send to the server, one document at a
 * time. The reply methods report 10, 30, 60 and 100 percent to a shared progress list under two
 * lazily created GUID names and remove that entry when the batch ends. The bool methods turn
 * exceptions raised in their bodies into a false return, with the message in the out string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataClasses;
using RenraDex;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Data;
using System.IO;
using NLog;

namespace ClientCore
{
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Backing field for NameObjLabel. It stays null until the first read or an explicit set.
        /// </summary>
        private string _NameObjLabel;
        /// <summary>
        /// Уникальная идентификация обекта 
        /// </summary>
        public string NameObjLabel
        {
            // Assigns a fresh GUID string on the first read, so every later read returns the same
            // label name. Both ReplySelectED overloads use it as part of the key of their progress
            // entry.
            get
            {
                // A null, empty or whitespace value is replaced here, whether it was never set or
                // was set that way, so the getter never returns a blank name.
                if (string.IsNullOrWhiteSpace(_NameObjLabel))
                {
                    _NameObjLabel = Guid.NewGuid().ToString();
                }
                return _NameObjLabel;
            }
            // Setting a blank value does not stick: the next read replaces it with a new GUID.
            set
            {
                _NameObjLabel = value;
            }
        }


        /// <summary>
        /// Backing field for NameObjProgressBar, filled lazily in the same way as the label name.
        /// </summary>
        private string _NameObjProgressBar;
        /// <summary>
        /// Уникальная идентификация обекта 
        /// </summary>
        public string NameObjProgressBar
        {
            // Uses the same lazy GUID scheme as NameObjLabel. The two names together identify this
            // instance's entry in GlobalVariable.ListEDProgressBar. Keeping both stable between
            // SetProgressBar and RemoveProgressBar lets the removal find the entry that was set.
            get
            {
                if (string.IsNullOrWhiteSpace(_NameObjProgressBar))
                {
                    _NameObjProgressBar = Guid.NewGuid().ToString();
                }
                return _NameObjProgressBar;
            }
            set
            {
                _NameObjProgressBar = value;
            }
        }

        public event ProgressBarOperationEDEventHandler ProgressBarOperationEDEvent;


        /// <summary>
        /// Просмотр выделенного ключа
        /// </summary>
        /// <param name="VarCertificate"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public bool ViewCert(object VarCertificate, out string VarStrErr)
        {
            // The error string starts empty and is left empty only on success.
            VarStrErr = string.Empty;
            try
            {               
                // Rejects the argument when GlobalFunction.IsValue maps it to null, before any
                // type check is made.
                if (GlobalFunction.IsValue(VarCertificate, null)==null)
                {
                    VarStrErr = "Необхідно вибрати сертифікат для перегляду";
                    return false;
                }

                // Any object other than an X509Certificate2, such as a data row or a byte array,
                // is refused with a separate message rather than converted.
                X509Certificate2 VarCertificate2 = VarCertificate as X509Certificate2;
                if (VarCertificate2 == null)
                {
                    VarStrErr = "Інформація по даному об'єкту недоступна";
                    return false;
                }

                // Shows the standard Windows certificate dialog. The call returns only after the
                // user closes it, so true means just that the dialog was shown.
                X509Certificate2UI.DisplayCertificate(VarCertificate2);
            }
            catch (Exception e)
            {
                // Exceptions from the dialog or from IsValue are reported through the message
                // text.
                VarStrErr = e.Message;
                return false;
            }
            return true;
        }



        /// <summary>
        /// Открытие внутреннего файла
        /// </summary>
        /// <param name="VarItemAtt"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public bool OpenViewFile(uint VarIdMesHead,ListViewItem VarItemAtt, string VarMesGuid, DSMessage VarDSMessage, out string VarStrErr)
        {

            // Decrypted copies go into a fixed subfolder of the user's temp path, shared by every
            // call. The stored file name is used as the leaf name.
            VarStrErr = string.Empty;
            string VarTempFolder = Path.GetTempPath() + @"TempeTradeMailClientRepository\";
            string VarFullFileName = string.Empty;

            try
            {
                // Creates the folder on first use. A failure here is caught by the outer handler,
                // and the method returns false.
                if (!System.IO.Directory.Exists(VarTempFolder))
                {
                    System.IO.Directory.CreateDirectory(VarTempFolder);
                }



                try
                {
                    //Найти
                    DataTable VarDT = CSqlQuery.Attachments_Find(VarIdMesHead, VarItemAtt.Name, out VarStrErr);
                    // The attachment is looked up by the message head id and by the list item's
                    // Name, which serves as the attachment GUID. An empty result together with an
                    // error text means the query failed.
                    if (VarDT == null || VarDT.Rows.Count < 1)
                    {
                        if (VarStrErr != string.Empty)
                        {
                            return false;
                        }
                        else
                        {
                            // With no database row and no error, the in-memory DSMessage is tried
                            // instead. Its attachment row with the same GUID is opened straight
                            // from its Path, without decryption. If that row is missing too, the
                            // method still returns true without opening anything.
                            if (VarDSMessage != null)
                            {//Если по каким либо причинам нет данных в базе                           
                                DSMessage.MesAttachmentsRow VarRowAtt = VarDSMessage.MesAttachments.FindByAtGuid(VarItemAtt.Name);
                                if (VarRowAtt != null)
                                {
                                    if (!GlobalFunction.OpenFile(VarRowAtt.Path, ref VarStrErr))
                                    {
                                        return false;
                                    }
                                }
                            }
                            
                            
                            return true;
                        }
                    }



                    // A row whose file name is DBNull is treated as nothing to open and counts as
                    // success.
                    if (VarDT.Rows[0]["NameFile"] == DBNull.Value)
                    {
                        return true;
                    }

                    VarFullFileName = VarDT.Rows[0]["NameFile"].ToString();
                                      

                    // The encrypted copy is expected at repository root, account id, message GUID,
                    // attachment GUID and file name, joined by backslashes. For example, root
                    // C:\Repo\, account 7, message m1, attachment a1 and file doc.pdf give
                    // C:\Repo\7\m1\a1\doc.pdf.
                    string VarFIleEncrypted = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + @"\" + VarMesGuid + @"\" + VarItemAtt.Name + @"\" + VarDT.Rows[0]["NameFile"].ToString();

                    // Decryption and opening happen only for a non-empty message GUID. With an
                    // empty one, the method returns true without opening a file.
                    if (VarItemAtt != null && VarMesGuid != string.Empty)
                    {
                        // Decrypts into the temp folder under the same file name, using the row's
                        // ClientKey bytes. It passes MaxDecryptInternalFileSizeKB, cast to int, as
                        // the size limit. A false result leaves the helper's message in VarStrErr.
                        if (!GlobalFunction.DecryptInternalAtt(VarFIleEncrypted,VarTempFolder + VarFullFileName, VarDT.Rows[0]["ClientKey"] as byte[],(int)GlobalVariable.MaxDecryptInternalFileSizeKB, ref VarStrErr, null, null))
                        {
                            return false;
                        }





                        try
                        {
                            // Opens the decrypted copy in the temp folder, not the encrypted
                            // repository file.
                            if (!GlobalFunction.OpenFile(VarTempFolder + VarFullFileName, ref VarStrErr))
                            {
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            VarStrErr = e.Message;
                        }
                    }
                    
                    return true;
                }
                catch (Exception e)
                {
                    // Catches failures of the lookup, of path building and of decryption, after
                    // which the method falls through to return false.
                    VarStrErr = e.Message;
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }

            // Reached only after one of the handlers above has stored an exception message.
            return false;
                
        }


        /// <summary>
        /// Просмотр подписи
        /// </summary>
        /// <param name="VarItemAtt"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public  bool ViewSignAttED(uint? VarIdMesHead, string VarAtGuid, out string VarStrErr)
        {

            VarStrErr = string.Empty;
            try
            {
                

                // An attachment of a document that has not yet been saved has no message head id,
                // so nothing can be looked up.
                if (!VarIdMesHead.HasValue)
                {
                    VarStrErr = "Спочатку потрібно зберегти ЕД";
                    return false;
                }

                // A blank attachment GUID is rejected before any query is made.
                if (string.IsNullOrWhiteSpace(VarAtGuid))
                {
                    VarStrErr = "Необхідно вибрати вкладення для перегляду";
                    return false;
                }

                string VarFileName = string.Empty;
                string VarFileNameTemp = string.Empty;

                DataTable VarDT = CSqlQuery.Attachments_Find(VarIdMesHead.Value, VarAtGuid,  out VarStrErr);

                // A missing row is reported with the GUID, followed by any query error on a new
                // line.
                if (VarDT == null || VarDT.Rows.Count < 1)
                {
                    VarStrErr = "Не вдалося знайти файл з GUID-ом: " + VarAtGuid + Environment.NewLine + VarStrErr;
                    return false;
                }

                // The file path is rebuilt from the row's Path with its trailing GUID removed, and
                // then NameFile is appended. TrimEnd takes the GUID's characters as a set and
                // strips any trailing run of them. For Path msg\a1 and AtGuid a1, it removes a1
                // and leaves msg\.
                VarFileName = GlobalVariable.PathClientRepository + VarDT.Rows[0]["Path"].ToString().TrimEnd(VarDT.Rows[0]["AtGuid"].ToString().ToCharArray()) + VarDT.Rows[0]["NameFile"].ToString();
                // The temp name is the same path with .temp appended. Both names are handed to the
                // signature form.
                VarFileNameTemp = GlobalVariable.PathClientRepository + VarDT.Rows[0]["Path"].ToString().TrimEnd(VarDT.Rows[0]["AtGuid"].ToString().ToCharArray()) + VarDT.Rows[0]["NameFile"].ToString() + ".temp";

                // The row must hold the signature as a byte array. DBNull or any other type means
                // the attachment was never signed.
                if (GlobalFunction.IsValue(VarDT.Rows[0]["HashSignLet"],null)==null || !(VarDT.Rows[0]["HashSignLet"] is byte[]))
                {
                    VarStrErr = "На вкладення ЕЦП не накладалося";
                    return false;
                }

                // The key from the internal encryption must also be a byte array, because the form
                // takes it together with the signature.
                if (GlobalFunction.IsValue(VarDT.Rows[0]["ClientKey"], null) == null || !(VarDT.Rows[0]["ClientKey"] is byte[]))
                {
                    VarStrErr = "Вкладення не шифрувалося внутрішнім алгоритмом";
                    return false;
                }

                // The form receives the signature bytes, the internal key and both file names.
                FrmViewSign VarfrmViewSign = new FrmViewSign(VarDT.Rows[0]["HashSignLet"] as byte[], VarDT.Rows[0]["ClientKey"] as byte[], VarFileName, VarFileNameTemp);
                // Show opens the form non-modally, so the method returns true as soon as the form
                // appears, not when the user closes it.
                VarfrmViewSign.Show();
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;

            }
            return true;
        }


        /// <summary>
        /// Повторно перевіряємо, чи проставлено токен та PIN
        /// </summary>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public bool FindcDeviceCertificateVerif(DSGlobal VarDSGlobal, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                if (VarDSGlobal == null)
                {
                    VarStrErr = "Відсутня структура зберігання ЕЦП";
                    return false;
                }

                // Walks every signer row. Rows that already hold both a token device and a PIN are
                // left as they are and need no dialog. An empty table returns true at once.
                foreach (DSGlobal.ListSignLettersRow VarRowSign in VarDSGlobal.ListSignLetters)
                {
                    if (VarRowSign.IsTokenDeviceNull() || VarRowSign.IsPINNull())
                    {//Если не нашли по сертификату, но есть сертификат
                        // A row with no certificate cannot be verified again, so the whole check
                        // fails with false.
                        if (VarRowSign.IsCertificateNull() || GlobalFunction.IsValue(VarRowSign.Certificate, null) == null)
                        {
                            VarStrErr = "У перерахованому наборі ЕЦП відсутній сертифікат";
                            return false;
                        }


                        // The certificate bytes are converted back to a certificate for the
                        // selection form, and the second argument is passed as false.
                        FrmSelectKeyCertif VarfrmSelectFile = new FrmSelectKeyCertif(GlobalFunction.ByteArrayToCertificate(VarRowSign.Certificate as byte[]), false);


                        // The dialog is modal. Any result other than OK stops the loop and returns
                        // false, while rows updated on earlier passes keep their new device and
                        // PIN.
                        if (VarfrmSelectFile.ShowDialog() != DialogResult.OK)
                        {
                            VarStrErr = "Ви відмовилися пройти повторну верифікацію";
                            return false;
                        }


                        // The chosen device and PIN are written into the caller's DSGlobal row, so
                        // the caller sees them in its own data set after the call.
                        VarRowSign.TokenDevice = VarfrmSelectFile.VarCDevice;
                        VarRowSign.PIN = VarfrmSelectFile.VarPin;
                        

                    }
                }
                

                // Reached once every row holds a device and a PIN, whether from before the call or
                // from a dialog.
                return true;
     
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }

            return false;
        }




        /// <summary>
        /// Ответить на равномерной базе ЕД
        /// </summary>
        /// <returns></returns>
        public bool ReplySelectED(List<SelectED> VarListSelectED, out string VarStrErr)
        {
            VarStrErr = string.Empty;

            try
            {
                // A null or empty list does nothing and returns true. The finally block still runs
                // RemoveProgressBar.
                if (VarListSelectED != null && VarListSelectED.Count > 0)
                {
                    // Each document goes through initialize, save and send in turn. The first
                    // failing step returns false at once. Documents handled earlier stay saved and
                    // sent, and later ones are never touched.
                    foreach (SelectED VarRow in VarListSelectED)
                    {
                        int VarProgressBar = 0;
                        string VarNameItemProgress = string.Empty;

                        //1) Инициализация уже загруженных данных
                        List<cSignerInfo> VarListSigners;
                        string VarListReciever = string.Empty;
                        int VarIsDelivOrder;
                        int VarIsReadOrder;
                        string VarKeyForHashAlg = string.Empty;
                        string VarKeyForSymAlg = string.Empty;
                        DateTime? VarIssueDate = null;
                        DateTime? VarHashLet = null;
                        uint? VarIdMessHead = null;
                        string VarSubject = string.Empty;
                        DataTable VarDTResultSave3 = null;
                        DateTime? VarMesDate;
                        int VarRead = (int)ReadMesEncr.Read;

                        DSMessage VarDSMessage = null;
                        DSGlobal VarDSGlobal = null;
                        uint? VarIDMesHead = null;
                        int VarStatus = (int)MessageStatus.Recieved;
                        string VarTypeSend = string.Empty;
                        int VarIsAddLet = (int)IsHashSignLetAtt.Add;
                        byte[] VarHashLetField = null;
                        string VarContent = string.Empty;
                        string VarDel = string.Empty;
                        string VarSignatureDateString = string.Empty;
                        string VarSignatureString = string.Empty;

                        // Technical signer info from the selected row, passed to the save step.
                        // Anything that is not a byte array becomes null.
                        byte[] VarTechInfoSI = VarRow.TechInfo as byte[];


                        // Filled by the save step and handed on to the send step for the same
                        // document.
                        List<MesLogs> VarMesLogs = new List<MesLogs>();




                        // The document's stored history, when present, is a serialized object
                        // whose string form is XML. It is loaded into a fresh DSLogHistED.
                        DSLogHistED VarLogHistED = new DSLogHistED();
                        if (GlobalFunction.IsValue(VarRow.LogHistED, null) != null)
                        {
                            StringReader VarStringReader = new StringReader(GlobalFunction.ByteArrayToObject((byte[])VarRow.LogHistED).ToString());
                            VarLogHistED.ReadXml(VarStringReader);
                        }

                        DateTime? VarDatePacket;


                        // The progress text joins the stage name and the percentage with two
                        // spaces, for example the start text followed by 10. Every stage updates
                        // the one entry named by NameObjLabel and NameObjProgressBar, so the bar
                        // starts again at 10 for each document.
                        VarProgressBar = 10;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок ініціалізація ЕД ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // Loads the selected document by its IdMesHead into new DSMessage and
                        // DSGlobal objects. It returns the packet date, the keys for the symmetric
                        // and hash algorithms, the recipients and related fields. The read flag
                        // goes in the third position, and IsHashSignLetAtt.Add goes in the add
                        // position.
                        if (!MyInitializeForwardED(true, out VarDatePacket, VarRead, VarRow.IdMesHead, ref VarDSMessage, ref VarDSGlobal, out VarDTResultSave3, out VarStrErr, out VarHashLet, out VarTypeSend, out VarIsDelivOrder, out VarIsReadOrder, out VarIdMessHead, out VarSubject, out VarKeyForSymAlg, out VarKeyForHashAlg, out VarIssueDate, out VarListReciever, out VarListSigners, VarIsAddLet, GlobalVariable.VarLog, VarLogHistED))
                        {
                            return false;
                        }
                       

                        VarProgressBar = 30;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок збереження ЕД до бази даних ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // Saves the reply as a normal, non-author message with both order flags at
                        // 0, converting the packet date to local time. VarDatePacket.Value throws
                        // if initialization left the date empty, and the catch below turns that
                        // into false. The save fills VarIDMesHead and the hash field that the send
                        // step reuses.
                        if (!SaveMessageDataBase((int)IsAutor.No, GlobalVariable.X509Certificate2EncryptSelect, ref VarIDMesHead, (int)TypeMessage.Normal, VarDSMessage, VarDSGlobal, VarDatePacket.Value.ToLocalTime(), VarIdMessHead, VarKeyForSymAlg, VarKeyForHashAlg, 0, 0, VarListReciever, out VarStrErr, out VarHashLetField, out VarContent, ref VarDel, ref VarSignatureDateString, ref VarSignatureString, (int)IsHashSignLetAtt.Add, GlobalVariable.VarLog, VarLogHistED, VarMesLogs, null, VarTechInfoSI))
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }

                        // A save that reports success but yields no id counts as failure. The
                        // message is prefixed and logged.
                        if (VarIDMesHead == null)
                        {
                            VarStrErr = "ЕД не збереглося в базу даних " + Environment.NewLine + Environment.NewLine + VarStrErr;
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }




                        VarMesDate = null;


                        VarProgressBar = 60;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок відправки ЕД до серверу  ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // Sends the saved record as a service message with status Recieved. It
                        // passes the same logs, history, keys and hash field by reference, plus
                        // the client database version string.
                        if (!SendMessage(null,VarMesLogs, VarLogHistED, VarIDMesHead, (int)TypeMessage.Service, VarDSGlobal, VarDSMessage, VarDatePacket.Value.ToLocalTime(), (uint)MessageStatus.Recieved, VarKeyForSymAlg, VarKeyForHashAlg, 0, 0, ref VarHashLetField, GlobalVariableClient.DBVersionStr, out VarStrErr, out VarMesDate, out VarContent,null))
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }


                        VarProgressBar = 100;
                        VarNameItemProgress = string.Format("{0}  {1}", "Завершення відправки ЕД до серверу  ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);

                        
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from any document ends the whole batch. Its message is logged when
                // a logger exists.
                VarStrErr = e.Message;
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                }
                return false;
            }
            finally
            {
                // Removes the progress entry on every exit path, including early false returns and
                // exceptions.
                GlobalFunction.RemoveProgressBar(GlobalVariable.ListEDProgressBar, NameObjLabel, NameObjProgressBar);
            }

            return true;
        }




        /// <summary>
        /// Ответить на равномерной базе ЕД
        /// </summary>
        /// <returns></returns>
        public bool ReplySelectED(List<SelectED> VarListSelectED, DSGlobal VarDSGlobal, int VarIsTypeSend, int VarIsAddFile, int VarIsDelivOrder, int VarIsReadOrder, DSLogHistED VarLogHistED, string VarListReciever, int VarIsHashSignLetAtt, out string VarStrErr)
        {
            VarStrErr = string.Empty;

            try
            {
                // Runs the same per-document pipeline as the single-argument overload, but with
                // send options supplied by the caller.
                if (VarListSelectED != null && VarListSelectED.Count > 0)
                {
                    foreach (SelectED VarRow in VarListSelectED)
                    {
                        int VarProgressBar = 0;
                        string VarNameItemProgress = string.Empty;

                        //1) Инициализация уже загруженных данных
                        List<cSignerInfo> VarListSigners;
                        string VarUsListReciever = string.Empty;
                        int VarUsIsDelivOrder;
                        int VarUsIsReadOrder;
                        string VarKeyForHashAlg = string.Empty;
                        string VarKeyForSymAlg = string.Empty;
                        DateTime? VarIssueDate = null;
                        DateTime? VarHashLet = null;
                        uint? VarIdMessHead = null;
                        string VarSubject = string.Empty;
                        string VarTypeSend = string.Empty;
                        DataTable VarDTResultSave3 = null;
                        DateTime? VarMesDate;


                        DSMessage VarDSMessage = null;
                        DSGlobal VarUsDSGlobal = null;
                        uint? VarIDMesHead = null;
                        int VarStatus = (int)MessageStatus.Recieved;

                        byte[] VarHashLetField = null;
                        string VarContentHash = string.Empty;
                        string VarDel = string.Empty;
                        string VarSignDateString = string.Empty;
                        string VarSignString = string.Empty;

                        byte[] VarTechInfoSI = VarRow.TechInfo as byte[];


                        List<MesLogs> VarMesLogs = new List<MesLogs>();




                        // A new history object is made for each document, so entries loaded for
                        // one document do not carry into the next.
                        DSLogHistED VarUsLogHistED = new DSLogHistED();
                        if (GlobalFunction.IsValue(VarRow.LogHistED, null) != null)
                        {
                            // The stored history is deserialized only when it is a byte array with
                            // non-blank content.
                            if (VarRow.LogHistED is byte[])
                            {
                                string VarStrTemp = GlobalFunction.ByteArrayToObject((byte[])VarRow.LogHistED).ToString();
                                if (!string.IsNullOrWhiteSpace(VarStrTemp))
                                {
                                    StringReader VarStringReader = new StringReader(VarStrTemp);
                                    VarUsLogHistED.ReadXml(VarStringReader);
                                }
                            }
                        }
                        if (VarLogHistED != null)
                        {
                            // The caller's history entries are merged on top of the stored
                            // history of this document, if it has one.
                            VarUsLogHistED.Merge(VarLogHistED);
                        }

                        DateTime? VarDatePacket;


                        VarProgressBar = 10;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок ініціалізація ЕД ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // Initialization takes the caller's send-type value and add-file flag, in
                        // place of the fixed read flag and Add value used by the other overload.
                        if (!MyInitializeForwardED(true, out VarDatePacket, VarIsTypeSend, VarRow.IdMesHead, ref VarDSMessage, ref VarUsDSGlobal, out VarDTResultSave3, out VarStrErr, out VarHashLet, out VarTypeSend, out VarUsIsDelivOrder, out VarUsIsReadOrder, out VarIdMessHead, out VarSubject, out VarKeyForSymAlg, out VarKeyForHashAlg, out VarIssueDate, out VarUsListReciever, out VarListSigners, VarIsAddFile, GlobalVariable.VarLog, VarUsLogHistED))
                        {
                            return false;
                        }


                        // The caller's DSGlobal, order flags and recipients replace what
                        // initialization loaded, so the save and send below use the caller's
                        // values. The loaded DSGlobal is dropped.
                        VarUsDSGlobal = VarDSGlobal;
                        VarUsIsDelivOrder = VarIsDelivOrder;
                        VarUsIsReadOrder = VarIsReadOrder;
                        VarUsListReciever = VarListReciever;

                        VarProgressBar = 30;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок збереження ЕД до бази даних ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // Unlike the other overload, the delivery and read order flags are cast to
                        // short and passed through, and the hash-sign flag comes from the caller.
                        if (!SaveMessageDataBase((int)IsAutor.No, GlobalVariable.X509Certificate2EncryptSelect, ref VarIDMesHead, (int)TypeMessage.Normal, VarDSMessage, VarUsDSGlobal, VarDatePacket.Value.ToLocalTime(), VarIdMessHead, VarKeyForSymAlg, VarKeyForHashAlg, (short)VarIsDelivOrder, (short)VarIsReadOrder, VarUsListReciever, out VarStrErr, out VarHashLetField, out VarContentHash, ref VarDel, ref VarSignDateString, ref VarSignString, VarIsHashSignLetAtt, GlobalVariable.VarLog, VarUsLogHistED, VarMesLogs, null, VarTechInfoSI))
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }

                        if (VarIDMesHead == null)
                        {
                            VarStrErr = "ЕД не збереглося в базу даних " + Environment.NewLine + Environment.NewLine + VarStrErr;
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }




                        VarMesDate = null;


                        VarProgressBar = 60;
                        VarNameItemProgress = string.Format("{0}  {1}", "Початок відправки ЕД до серверу  ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                        // The send uses the same caller values as the save, so the stored and sent
                        // copies agree on order flags and DSGlobal.
                        if (!SendMessage(null, VarMesLogs, VarUsLogHistED, VarIDMesHead, (int)TypeMessage.Service, VarUsDSGlobal, VarDSMessage, VarDatePacket.Value.ToLocalTime(), (uint)MessageStatus.Recieved, VarKeyForSymAlg, VarKeyForHashAlg, (short)VarIsDelivOrder, (short)VarIsReadOrder, ref VarHashLetField, GlobalVariableClient.DBVersionStr, out VarStrErr, out VarMesDate, out VarContentHash,null))
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }


                        VarProgressBar = 100;
                        VarNameItemProgress = string.Format("{0}  {1}", "Завершення відправки ЕД до серверу  ", VarProgressBar);

                        GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarNameItemProgress, Convert.ToInt32(VarProgressBar), NameObjLabel, NameObjProgressBar);


                    }
                }
            }
            catch (Exception e)
            {
                // As in the other overload, the first exception aborts the remaining documents and
                // is logged when a logger exists.
                VarStrErr = e.Message;
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                }
                return false;
            }
            finally
            {
                // Always clears the shared progress entry, whether the batch completed, returned
                // false early or threw.
                GlobalFunction.RemoveProgressBar(GlobalVariable.ListEDProgressBar, NameObjLabel, NameObjProgressBar);
            }

            return true;
        }
    }
}
