/*
 * Receives encrypted electronic documents from the server one at a time. Each one is decrypted,
 * its signatures are checked, its attachments are downloaded and re-encrypted into the local
 * repository, and the result is stored in the database. ReceivingServerED loops on
 * Client.GetNewInboxMessage until it gets null. For each message it decrypts an optional history
 * payload, then decrypts and verifies the CMS body, parses it into a DSMessage, finds the sender
 * by certificate, processes the attachments and calls CSqlQuery.Message_Create. A per-message
 * MesLogs list collects progress entries that are saved with the stored message.
 * IsPathWithinDirectory keeps attachment file paths inside the account's repository folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DataClasses;
using RenraDex;
using NLog;

namespace ClientCore
{
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Returns false only when there is no crypto provider or when an exception escapes the
        /// per-message handling. A failure inside one message is caught, reported to the server and
        /// shown to the user, and then the loop goes on with the next message, so the method can
        /// still return true. VarReceivedMessagesCount counts messages that reached body
        /// processing. VarCountGetMessages is the total the server reported on the first message
        /// that had a nonzero count. The two name parameters are only forwarded to SetProgressBar.
        /// </summary>
        public bool ReceivingServerED(out string VarStrErr, string VarNameObjLabel, string VarNameObjProgressBar, out int VarReceivedMessagesCount, out object VarCountGetMessages)
        {
            // The out parameters are assigned before anything else so that the early return and
            // every exception path leave them valid.
            VarStrErr = string.Empty;
            VarReceivedMessagesCount = 0;
            VarCountGetMessages = 0;

            // Only SendMessageDelivOrder writes this, as an out argument; nothing here reads it.
            string GuidMessage = null;
            var MessageClient = new DSMessage();
            var GlobalUserData = new DSGlobal();
            // Declared outside the outer try so that the outer catch can still report the GUID of
            // the message being processed and mark it as failed on the server.
            DataClasses.DataContracts.MailMessageData _Email = null;

            try
            {
                //Перевірка чи є корректне підключення до сертифікату
                if (GlobalVariable.ICryptCSP == null)
                {
                    // Exits before any server call, so no message is fetched or marked without a
                    // crypto provider.
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }

                //Перевіряємо пошту на нові листи

                DSGlobal.MesRecieversRow row = null;

                // Full is the expected message total, Proc is the progress percentage, and
                // PageProcess counts the messages handled so far. All three live across
                // iterations, so the indicator keeps counting from message to message.
                uint Full = 0;
                uint Proc = 0;

                uint PageProcess = 0;
                // Becomes true as soon as one message arrives. After the loop it makes
                // SetMessageRecievedIsTriger run exactly once, and only if something was received.
                bool _IsReceived = false;

                do
                {
                    try
                    {
                        // Both datasets are reused for every message and cleared at the top of
                        // each iteration. Otherwise receiver and signer rows from the previous
                        // message would be passed on to Message_Create for this one.
                        GlobalUserData.Clear();
                        MessageClient.Clear();
                        DSLogHistED LogHistED = null;

                        _Email = null;
                        // A null result ends the do-while after this pass. If the call throws,
                        // _Email is still null from the line above, so the catch marks no message
                        // and the loop also ends.
                        _Email = Client.GetNewInboxMessage();

                        #region Прийом ЕД і запис в Postbox

                        if (_Email != null)
                        {
                            _IsReceived = true;
                            #region Формування даних для збереження в postbox
                            // Builds the single receiver row for the current account: reception
                            // time, status Recieved, and the selected signing and encryption
                            // certificates. Message_Create later stores it with the message.
                            row = GlobalUserData.MesRecievers.NewMesRecieversRow();
                            row.IdAccReciever = GlobalVariable.IdAcc.Value;
                            row.DateRecieve = DateTime.Now;
                            row.IdStatusMes = (uint)MessageStatus.Recieved;
                            row.RecieverSignCertificate = GlobalVariable.X509Certificate2Select;
                            row.RecieverEncriptedCertificate = GlobalVariable.X509Certificate2EncryptSelect;
                            GlobalUserData.MesRecievers.AddMesRecieversRow(row);
                            #endregion

                            #region Розшифрування каркас документа і збереження в PostBox
                            byte[] DecryptedLogHistED;
                            // The history payload is optional. When it is missing, fails to
                            // decrypt or fails to parse, LogHistED stays null, the error is only
                            // logged, and receiving the body continues.
                            if (_Email.LogHistED != null)
                            {

                                byte[] DecryptedDataLogHist = null;
                                try
                                {
                                    if (DecryptData(_Email.LogHistED, out DecryptedDataLogHist, out VarStrErr))
                                    {
                                        if (DecryptedDataLogHist != null)
                                        {
                                            LogHistED = new DSLogHistED();
                                            // The decrypted bytes are deserialized into an object
                                            // whose string form is the XML that DSLogHistED reads.
                                            // The CMS body below is read the same way.
                                            StringReader DecryptDataString = new StringReader(GlobalFunction.ByteArrayToObject(DecryptedDataLogHist).ToString());
                                            LogHistED.ReadXml(DecryptDataString);
                                        }
                                        else
                                        {
                                            VarStrErr = "Помилка при дешифруванні історії ЕД, GUID " + Environment.NewLine + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                            if (GlobalVariable.VarLog != null)
                                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                                        }
                                    }
                                    else
                                    {
                                        VarStrErr = "Помилка при дешифруванні історії ЕД, GUID " + Environment.NewLine + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                        if (GlobalVariable.VarLog != null)
                                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (GlobalVariable.VarLog != null)
                                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(ex.Message, LogLevel.Error, "LoggerGlobalProgram"));
                                }
                            }

                            // Writes the reception entry even when LogHistED is null, that is,
                            // when no history was received or it could not be decrypted.
                            GlobalFunction.InsertLogHistED(DateTime.Now, "ЕД отримано з серверу", LogHistED, ref VarStrErr);
                            #endregion

                            #region Індикатор прийому ЕД
                            // The total is taken from the first message that reports a nonzero
                            // MessageCount. If that count is 0, Full stays 0 and the next message
                            // is asked again.
                            if (Full == 0)
                            {
                                Full = _Email.MessageCount;
                                VarCountGetMessages = Convert.ToInt32(_Email.MessageCount);
                            }

                            try
                            {
                                // Worked example: Full is 3 and this is the second message, so
                                // PageProcess is 2 and Proc is 2*100/3 = 66 with integer division.
                                // If more messages arrive than were reported, Full grows to
                                // PageProcess and the bar shows 100.
                                PageProcess++;
                                if (PageProcess > Full)
                                {
                                    Full = PageProcess;
                                }

                                if (Full == 0 || PageProcess > Full)
                                    Proc = 100;
                                else
                                    Proc = PageProcess * 100 / Full;

                                // Produces text such as "Завантаження ЕД      2   /   3", with the
                                // fixed label, the current count and the total separated by the
                                // padded format.
                                string TextIndicator = string.Format("{0}  {1}  {2}  {3}", "Завантаження ЕД  ", PageProcess.ToString(), " / ", Full.ToString());

                                GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, TextIndicator, Convert.ToInt32(Proc), VarNameObjLabel, VarNameObjProgressBar);

                            }
                            catch (Exception ex)
                            {
                                // A failure of the progress indicator is only logged. It never
                                // aborts the message.
                                if (GlobalVariable.VarLog != null)
                                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(ex.Message + Environment.NewLine + Environment.NewLine + "тільки в лог", LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            #endregion

                            #region Розшифрування і запис повідомлення ЕД в postbox

                            DecryptedLogHistED = null;
                            #region Дії під час авторизації
                            // Progress log for this message only. It is passed into the decrypt
                            // and verify calls, which receive it and may add entries, gets entries
                            // at each stage below, and is finally saved through SaveMesLogs under
                            // the new message id.
                            List<MesLogs> @List = new List<MesLogs>();
                            #endregion 
                            // Counted before the body is decrypted, so messages that fail later
                            // are still included in VarReceivedMessagesCount.
                            VarReceivedMessagesCount = VarReceivedMessagesCount + 1;

                            byte[] DataMessageEncrypted = _Email.CMS;

                            #region Дії під час авторизації
                            try
                            {
                                if (@List != null)
                                {
                                    MesLogs mesLogs = new MesLogs();
                                    mesLogs.Date = DateTime.Now;
                                    mesLogs.Message = "Початок прийому ЕД   " + DateTime.Now.ToString() + "  GUID  " + _Email.MessageGuid;
                                    @List.Add(mesLogs);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (GlobalVariable.VarLog != null)
                                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(ex.Message, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            #endregion 

                            try
                            {
                                // The body goes through two stages. DecryptData turns the CMS into
                                // DecryptedLogHistED, and SignVerifyData checks its signatures and
                                // produces DataMessage and the list of signers. A false result or
                                // a null output at either stage is treated as failure.
                                // DecryptedLogHistED is later stored as-is by Message_Create.
                                if (!DecryptData(DataMessageEncrypted, out DecryptedLogHistED, out VarStrErr, @List, LogHistED))
                                {
                                    throw new Exception(VarStrErr + Environment.NewLine + "ЕД, GUID " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                                }
                                if (DecryptedLogHistED == null)
                                {
                                    VarStrErr = "Помилка дешифровании CMS ЕД, GUID " + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                    throw new Exception(VarStrErr + Environment.NewLine + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                                }

                                List<cSignerInfo> mSigners = null;
                                byte[] DataMessage = null;

                                if (!SignVerifyData(DecryptedLogHistED, ref DataMessage, @List, out mSigners, out VarStrErr, LogHistED))
                                {
                                    throw new Exception(VarStrErr);
                                }
                                if (mSigners == null)
                                {
                                    VarStrErr = "Помилка верифікації CMS ЕД, GUID " + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                    throw new Exception(VarStrErr + Environment.NewLine + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                                }

                                // Rebuilds the signature table from the verified signers. The
                                // order of mSigners decides which signer counts as the main one.
                                GlobalUserData.ListSignLetters.Clear();

                                //Заповнення змінної зі всіма підписами
                                for (int i = 0; i < mSigners.Count; i++)
                                {
                                    DSGlobal.ListSignLettersRow SignRow = GlobalUserData.ListSignLetters.NewListSignLettersRow();

                                    if (GlobalFunction.IsValue(mSigners[i].X509Cert, null) != null)
                                    {
                                        byte[] DataCert = GlobalFunction.CertificateToByteArray(mSigners[i].X509Cert);
                                        if (DataCert != null)
                                        {
                                            SignRow.Certificate = DataCert;
                                        }
                                    }

                                    // The first signer is marked 1, the main signature, and every
                                    // later signer is marked 2. For three signers this gives 1, 2,
                                    // 2.
                                    SignRow.IsMainSignLet = (Int16)((i == 0) ? 1 : 2);
                                    // CN is parsed from the certificate's Subject string.
                                    SignRow.CN = GlobalFunction.ParseString("CN", mSigners[i].X509Cert.Subject);

                                    if (GlobalFunction.IsValue(mSigners[i].X509Cert, null) != null && !String.IsNullOrWhiteSpace(mSigners[i].X509Cert.SerialNumber))
                                    {
                                        // Stored as the certificate serial followed by "; " and
                                        // then the SERIALNUMBER attribute parsed from the Subject.
                                        // It is only set when the certificate has a non-blank
                                        // serial.
                                        string SERIALNUMBER = ((String.IsNullOrWhiteSpace(mSigners[i].X509Cert.SerialNumber)) ? string.Empty : mSigners[i].X509Cert.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", mSigners[i].X509Cert.Subject);

                                        SignRow.SERIALNUMBER = SERIALNUMBER;
                                    }

                                    // A signer timestamp is stored twice: as it came and converted
                                    // to local time. Both columns are left unset when the signer
                                    // has no timestamp.
                                    if (mSigners[i].TimeStamp.HasValue)
                                        SignRow.Timestamp = mSigners[i].TimeStamp.Value;

                                    if (mSigners[i].TimeStamp.HasValue)
                                        SignRow.TimestampLocal = mSigners[i].TimeStamp.Value.ToLocalTime();

                                    if (!String.IsNullOrWhiteSpace(mSigners[i].strOCSPResponse))
                                        SignRow.StrOCSPStatusCertificate = mSigners[i].strOCSPResponse;


                                    GlobalUserData.ListSignLetters.AddListSignLettersRow(SignRow);
                                }

                                // The verified payload is deserialized the same way as the
                                // history, re-encoded as UTF-8 and read as XML into MessageClient,
                                // replacing anything left from earlier.
                                string StrMessageXml = GlobalFunction.ByteArrayToObject(DataMessage).ToString();
                                MessageClient.Clear();
                                MemoryStream rdrStream = new MemoryStream(Encoding.UTF8.GetBytes(StrMessageXml));
                                MessageClient.ReadXml(rdrStream);
                            }
                            catch (Exception ex)
                            {
                                // Any error from decrypting, verifying or parsing is rethrown with
                                // the message GUID added. The per-message catch then marks the
                                // message as failed on the server.
                                throw new Exception(ex.Message + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                            }

                            // The decrypted document must contain exactly one MesCMS header row.
                            // Zero or several rows abort the message.
                            if (MessageClient.Tables.Count < 1 || MessageClient.MesCMS.Count != 1)
                            {
                                throw new Exception("Не вдалося отримати ЕД, GUID " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                            }

                            #region Формування даних для збереження в postbox

                            #region Знаходження користувача, що відправив ЕД
                            // Always true once the check above has passed. MesHeadRow supplies the
                            // GUID, topic, type and sender certificate for the rest of the
                            // processing.
                            if (MessageClient.MesCMS.Count == 1)
                            {
                                DSMessage.MesCMSRow MesHeadRow = MessageClient.MesCMS[0];

                                // The sender account is looked up by its certificate. A null
                                // table, no rows, or more than one row each abort the message, so
                                // IdAccSender always comes from exactly one match.
                                var tbl = CSqlQuery.AccountCertifacet_Select(MesHeadRow.SenderCertificate, out VarStrErr);

                                if (tbl == null)
                                {
                                    VarStrErr = "Помилка пошуку в базі даних відправника за сертифікатом" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                    throw new Exception(VarStrErr + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                                }

                                if (tbl.Rows.Count <= 0)
                                {
                                    VarStrErr = "Помилка пошуку в базі даних відправника за сертифікатом" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                    throw new Exception(VarStrErr + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty));
                                }


                                if (tbl.Rows.Count > 1)
                                {
                                    VarStrErr = "Сертифікат відправника в базі даних більше одного, зверніться в службу підтримки, доставка ЕД перервана" + Environment.NewLine + "Guid ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + VarStrErr;
                                    throw new Exception(VarStrErr);
                                }

                                Object IdAccSender = tbl.Rows[0]["IdAcc"];

                                #region Прийом вкладень із сервера


                                // Every attachment is downloaded in encrypted form, decrypted to a
                                // temporary file, its signature is checked, and it is re-encrypted
                                // with the internal algorithm under its own file name. ClientKey,
                                // Path and IsLoad are then written back into the same row, which
                                // goes on to Message_Create. Any failure aborts the whole message.
                                foreach (DSMessage.MesAttachmentsRow row_Attach in MessageClient.MesAttachments)
                                {
                                    int dwOffset = 0;
                                    // Chunks of 65000 bytes are requested, and the offset grows by
                                    // the number of bytes actually returned. For 150000 bytes the
                                    // offsets run 0, 65000, 130000 and then 150000. The loop ends
                                    // only when the call returns null.
                                    int dwBytesToRead = 65000;
                                    byte[] bytAttachData = null;

                                    // The relative path stored in the database and the absolute
                                    // repository paths share one layout:
                                    // IdAcc\MesGuid\AtGuid\AtGuid. The downloaded encrypted data
                                    // is named after AtGuid. The temporary and the final file sit
                                    // in the same folder under NameFile.
                                    string PathAttachDatabase = GlobalVariable.IdAcc.ToString() + "\\" + MesHeadRow.MesGuid + "\\" + row_Attach.AtGuid + "\\" + row_Attach.AtGuid;

                                    string PathAttachRepositoryDir = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc.ToString() + "\\" + MesHeadRow.MesGuid + "\\" + row_Attach.AtGuid + "\\";

                                    string PathAttachRepository = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc.ToString() + "\\" + MesHeadRow.MesGuid + "\\" + row_Attach.AtGuid + "\\" + row_Attach.AtGuid;

                                    // Suffix for the decrypted temporary file. It exists between
                                    // DecryptAtt and EncryptInternalAtt and is deleted afterwards
                                    // on success.
                                    string ExtensionFileTemp = "@temp";

                                    string PathAccountRepositoryDir = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc.ToString() + "\\";

                                    // Both paths are built from values in the received document.
                                    // The download path must stay inside the account's folder, and
                                    // the NameFile path inside the attachment folder. A name with
                                    // ".." that climbs out, or a rooted name, fails the check and
                                    // aborts the message.
                                    if (!IsPathWithinDirectory(PathAccountRepositoryDir, PathAttachRepository) || !IsPathWithinDirectory(PathAttachRepositoryDir, PathAttachRepositoryDir + row_Attach.NameFile))
                                    {
                                        throw new Exception("Некоректний шлях до вкладення" + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                    }

                                    // The attachment folder must be prepared by IsDirectoryClear
                                    // before anything is written. If that fails, the message is
                                    // aborted with instructions to delete the files by hand.
                                    if (GlobalFunction.IsDirectoryClear(PathAttachRepositoryDir, ref VarStrErr))
                                    {

                                        // FileMode.Create truncates any existing file, so a
                                        // repeated download overwrites the earlier data instead of
                                        // appending to it.
                                        using (System.IO.FileStream NewFile = System.IO.File.Open(PathAttachRepository, FileMode.Create))
                                        {

                                            // Guid.Parse throws on a malformed AtGuid, and that
                                            // aborts the message after the file has already been
                                            // created.
                                            Guid atGuid = Guid.Parse(row_Attach.AtGuid);
                                            do
                                            {
                                                bytAttachData = Client.GetAttachmentData(atGuid, dwOffset, dwBytesToRead);   // копіювання всіх вкладень з сервера в об'єкт

                                                if (bytAttachData != null)
                                                {
                                                    dwOffset = dwOffset + bytAttachData.Length;

                                                    NewFile.Write(bytAttachData, 0, bytAttachData.Length);
                                                }

                                            } while (bytAttachData != null);
                                        }

                                        // The encrypted key hash is checked only after the
                                        // download, so a missing hash leaves the downloaded file
                                        // on disk and aborts the message.
                                        if (row_Attach.IsAtEncriptedHashNull())
                                        {
                                            throw new Exception("Відсутній хеш вкладення для дешифрування" + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                        }

                                        var bytMD5 = row_Attach.AtEncriptedHash as byte[];
                                        byte[] bytFileEncryp = null;

                                        // Decrypts the downloaded file into the temporary file in
                                        // BufferSize blocks, using bytMD5 from the attachment row.
                                        if (!DecryptAtt(bytMD5, @List, PathAttachRepository, PathAttachRepositoryDir + row_Attach.NameFile + ExtensionFileTemp, out VarStrErr, LogHistED, GlobalVariable.BufferSize))
                                        {
                                            throw new Exception(VarStrErr + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                        }

                                        if (row_Attach.IsHashSignLetNull())
                                        {
                                            throw new Exception("ЕЦП не накладалося на вкладення ЕД, " + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                        }

                                        List<cSignerInfo> SignerInfoAtt = null;
                                        byte[] HashSignLet = (byte[])row_Attach.HashSignLet;
                                        // The signature is checked against the decrypted temporary
                                        // file, so the plaintext content is what gets verified. A
                                        // false result or a null signer list aborts the message.
                                        if (!SignVerifyAtt(HashSignLet, @List, PathAttachRepositoryDir + row_Attach.NameFile + ExtensionFileTemp, out SignerInfoAtt, out VarStrErr, LogHistED, GlobalVariable.BufferSize))
                                        {
                                            throw new Exception(VarStrErr + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                        }

                                        if (SignerInfoAtt == null)
                                        {
                                            VarStrErr = "Помилка верифікація підпису вкладення" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                            throw new Exception(VarStrErr + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid);
                                        }



                                        #region Дії під час авторизації
                                        try
                                        {
                                            if (@List != null)
                                            {
                                                MesLogs mesLogs = new MesLogs();
                                                mesLogs.Date = DateTime.Now;
                                                mesLogs.Message = @"Початок шифрування вкладення вбудованим алгоритмом шифрування   " + row_Attach.NameFile + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid;
                                                @List.Add(mesLogs);
                                            }

                                        }
                                        catch { }
                                        #endregion 

                                        // Re-encrypts the temporary plaintext into the final
                                        // NameFile. bytFileEncryp receives the key, which is saved
                                        // as ClientKey so the file can be opened later.
                                        if (!GlobalFunction.EncryptInternalAtt(PathAttachRepositoryDir + row_Attach.NameFile + ExtensionFileTemp, PathAttachRepositoryDir + row_Attach.NameFile, ref bytFileEncryp, GlobalVariable.BufferSize, ref VarStrErr))
                                        {
                                            VarStrErr = "Помилка при шифруванні вкладення вбудованим алгоритмом шифрування   " + row_Attach.NameFile + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);

                                            #region Дії під час авторизації
                                            try
                                            {
                                                if (@List != null)
                                                {
                                                    MesLogs mesLogs = new MesLogs();
                                                    mesLogs.Date = DateTime.Now;
                                                    mesLogs.Message = VarStrErr;
                                                    @List.Add(mesLogs);
                                                }

                                            }
                                            catch { }
                                            #endregion 


                                            throw new Exception(VarStrErr);
                                        }

                                        #region Дії під час авторизації
                                        try
                                        {
                                            if (@List != null)
                                            {
                                                MesLogs mesLogs = new MesLogs();
                                                mesLogs.Date = DateTime.Now;
                                                mesLogs.Message = "Завершення шифрування вкладення вбудованим алгоритмом шифрування і запис ЕД в репозитарій   " + row_Attach.NameFile + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + "GUID вкладення:  " + row_Attach.AtGuid;
                                                @List.Add(mesLogs);
                                            }
                                        }
                                        catch { }
                                        #endregion 

                                        //Создание и заполнение полей в строке для баззы данных
                                        row_Attach.ClientKey = bytFileEncryp;
                                        row_Attach.Path = PathAttachDatabase;
                                        row_Attach.IsLoad = (Int16)1;

                                        // The temporary plaintext is removed only on this success
                                        // path. Every throw above leaves it in the attachment
                                        // folder.
                                        if (System.IO.File.Exists(PathAttachRepositoryDir + row_Attach.NameFile + ExtensionFileTemp))
                                            File.Delete(PathAttachRepositoryDir + row_Attach.NameFile + ExtensionFileTemp);
                                    }
                                    else
                                    {
                                        VarStrErr = "Неможливо видалити раніше завантажені файли з вказаної директорії, необхідно вийти з програми і вручну видалити файли, після знову спробувати закачати ЕД" + Environment.NewLine + PathAttachRepositoryDir + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                        throw new Exception(VarStrErr);
                                    }
                                }
                                #endregion  тут закінчується код для автмчного прийому ЕД

                                #region Дії під час авторизації
                                try
                                {
                                    if (@List != null)
                                    {
                                        MesLogs mesLogs = new MesLogs();
                                        mesLogs.Date = DateTime.Now;
                                        mesLogs.Message = "Початок збереження ЕД в базу даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty);
                                        @List.Add(mesLogs);
                                    }
                                    GlobalFunction.InsertLogHistED(DateTime.Now, "Початок збереження ЕД в базу даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty), LogHistED, ref VarStrErr);
                                }
                                catch { }
                                #endregion 

                                // The non-null TechInfo Info values are serialized into one byte
                                // array. It stays null when there are none, and a serialization
                                // error is only logged, so the message is still stored.
                                byte[] ListNameRegistrData = null;

                                try
                                {
                                    List<string> ListNameRegistr = new List<string>();
                                    foreach (DSMessage.TechInfoRow rowTechInfo in MessageClient.TechInfo)
                                    {
                                        if (!rowTechInfo.IsInfoNull())
                                        {
                                            ListNameRegistr.Add(rowTechInfo.Info);
                                        }
                                    }

                                    if (ListNameRegistr.Count > 0)
                                    {
                                        ListNameRegistrData = (byte[])GlobalFunction.ObjectToByteArray(ListNameRegistr);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    #region Дії під час авторизації
                                    try
                                    {
                                        if (@List != null)
                                        {
                                            MesLogs mesLogs = new MesLogs();
                                            mesLogs.Date = DateTime.Now;
                                            mesLogs.Message = ex.Message;
                                            @List.Add(mesLogs);
                                        }
                                        GlobalFunction.InsertLogHistED(DateTime.Now, ex.Message, LogHistED, ref VarStrErr);
                                    }
                                    catch { }
                                    #endregion 
                                }

                                #region заборонені символи заміняємо
                                // The list is handed to ReturnFullNameAcc together with the
                                // account's EDRPOU and name parts when building the receiver name
                                // stored with the message.
                                var ListBadChars = new List<string>();
                                ListBadChars.Add("'");
                                ListBadChars.Add("\"");
                                ListBadChars.Add("«");
                                ListBadChars.Add("»");
                                #endregion заборонені символи заміняємо

                                #region Збереження ЕД в базу даних
                                // Stores the message with its header fields, the history XML, the
                                // decrypted CMS (passed in two argument positions), and the
                                // receiver, attachment and signature rows built above.
                                // DateRegistr.Value throws when DateRegistr has no value, and that
                                // aborts the message through the per-message catch.
                                var rowMes_Create = CSqlQuery.Message_Create(
                                    GlobalFunction.ObjectToByteArray(LogHistED == null ? null : LogHistED.GetXml()),
                                    MesHeadRow.Topic,
                                    MesHeadRow.PostLetters,
                                    DecryptedLogHistED,
                                    MesHeadRow.IdTypeMes,
                                    MesHeadRow.DateClient,
                                    GlobalVariable.IdAcc,
                                    1,
                                    MesHeadRow.MesGuid,
                                    GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, ListBadChars),

                                    _Email.DateRegistr.Value,
                                    GlobalUserData.MesRecievers.Rows,
                                    MessageClient.MesAttachments.Rows,
                                    GlobalUserData.ListSignLetters.Rows,
                                    _Email.IsDeliveryOrder,
                                    _Email.IsReadOrder,
                                    _Email.DBVersion,
                                    null,
                                    out VarStrErr,
                                    IdAccSender,
                                    DecryptedLogHistED,
                                    null,
                                    ListNameRegistrData
                                    );

                                // A null result means nothing was stored. The message is aborted
                                // and marked as failed on the server.
                                if (rowMes_Create == null)
                                {
                                    throw new Exception("Помилка при записі ЕД в базу даних, GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + VarStrErr);
                                }
                                #endregion

                                #region Дії під час авторизації
                                try
                                {
                                    if (@List != null)
                                    {
                                        MesLogs mesLogs = new MesLogs();
                                        mesLogs.Date = DateTime.Now;
                                        mesLogs.Message = "Завершення збереження ЕД в базу даних, " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty);
                                        @List.Add(mesLogs);
                                    }
                                }
                                catch { }
                                #endregion 

                                // The first element of the result is a List<uint> whose first
                                // value is the new message id. Only a positive id confirms the
                                // message to the server as received and saves the log under that
                                // id.
                                if (Convert.ToUInt32(((List<uint>)rowMes_Create[0])[0]) > 0)
                                {
                                    Client.SetMessageStatusAsRecieved(_Email.MessageGuid);

                                    #region Дії під час авторизації
                                    try
                                    {
                                        if (@List != null)
                                        {
                                            MesLogs mesLogs = new MesLogs();
                                            mesLogs.Date = DateTime.Now;
                                            mesLogs.Message = "Завершення прийому ЕД   " + DateTime.Now.ToString() + "  GUID  " + _Email.MessageGuid;
                                            @List.Add(mesLogs);
                                        }
                                    }
                                    catch { }
                                    #endregion 

                                    //Запис протоколу прийому повідомлення

                                    if (!GlobalFunction.SaveMesLogs(Convert.ToUInt32(((List<uint>)rowMes_Create[0])[0]), MesHeadRow.MesGuid, @List, ref VarStrErr))
                                    {
                                        if (GlobalVariable.VarLog != null)
                                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                                    }
                                }
                                else
                                {
                                    // The continue jumps to the loop condition. _Email is not null
                                    // at this point, so the next message is fetched and the
                                    // delivery-order step is skipped for this one.
                                    Client.SetMessageStatusAsError(_Email.MessageGuid, "Помилка при записі ЕД в базу даних, GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + VarStrErr);
                                    if (GlobalVariable.VarLog != null)
                                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Помилка при записі ЕД в базу даних, GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) + Environment.NewLine + VarStrErr, LogLevel.Error, "LoggerGlobalProgram")); continue;
                                }

                                // A separate log list for the confirmation send. Its entries are
                                // not merged into @List.
                                List<MesLogs> logListSendDelivOrder = new List<MesLogs>();

                                //Якшо ЕД потрібно підтверджувати
                                if (_Email.IsDeliveryOrder == 1)
                                {
                                    // A delivery order value of 1 means the sender asked for
                                    // confirmation. If sending it fails, the error is logged and
                                    // shown but does not stop processing, and the flag update
                                    // below runs either way.
                                    if (!SendMessageDelivOrder(MessageClient, out VarStrErr, out GuidMessage, logListSendDelivOrder, 5))
                                    {
                                        try
                                        {
                                            if (GlobalVariable.VarLog != null)
                                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));

                                            #region Дії під час авторизації
                                            if (@List != null)
                                            {
                                                MesLogs mesLogs = new MesLogs();
                                                mesLogs.Date = DateTime.Now;
                                                mesLogs.Message = VarStrErr;
                                                @List.Add(mesLogs);
                                            }
                                            #endregion 
                                        }
                                        catch { }

                                        GlobalFunction.MessageBoxShow(null, VarStrErr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "");
                                    }

                                    #region Дії під час авторизації
                                    // Sets the stored message's delivery-order flag to 2 whether
                                    // or not the confirmation was sent. If the update fails, the
                                    // error is only logged.
                                    if (!CSqlQuery.MessageHeadIsDelivOrder_Update(Convert.ToUInt32(((List<uint>)rowMes_Create[0])[0]), 2, out VarStrErr))
                                    {
                                        if (GlobalVariable.VarLog != null)
                                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));

                                        if (@List != null)
                                        {
                                            MesLogs mesLogs = new MesLogs();
                                            mesLogs.Date = DateTime.Now;
                                            mesLogs.Message = VarStrErr;
                                            @List.Add(mesLogs);
                                        }
                                    }
                                    #endregion 
                                }
                                #region Дії під час авторизації

                                try
                                {
                                    // Saves @List again under the same id, so entries added by the
                                    // delivery-order step are stored too. Any failure here is
                                    // logged or swallowed.
                                    if (!GlobalFunction.SaveMesLogs(Convert.ToUInt32(((List<uint>)rowMes_Create[0])[0]), MesHeadRow.MesGuid, @List, ref VarStrErr))
                                    {
                                        if (GlobalVariable.VarLog != null)
                                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));

                                    }
                                }
                                catch { }
                                #endregion 
                            }
                            #endregion
                            #endregion
                            #endregion

                        }

                        #endregion
                    }
                    catch (Exception ex1)
                    {
                        // Marks the failed message on the server with the error text built so far,
                        // then adds the GUID and the exception text for the log and the dialog.
                        // The loop continues because _Email is still set.
                        if (_Email != null)
                            Client.SetMessageStatusAsError(_Email.MessageGuid, VarStrErr);

                        try
                        {
                            VarStrErr = "Помилка при отриманні ЕД, GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty) +
                                                (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr) +
                                        Environment.NewLine + Environment.NewLine + ex1.Message;

                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));

                            GlobalFunction.MessageBoxShow(null, VarStrErr, 300, "Увага !", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "");
                        }
                        catch { }
                    }
                }
                while (_Email != null);

                // Runs once after the last message, and only if at least one message was fetched.
                if (_IsReceived)
                {
                    _IsReceived = false;
                    Client.SetMessageRecievedIsTriger();
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions outside the per-message try. Examples are a throw
                // from SetMessageStatusAsError inside the per-message catch, or from
                // SetMessageRecievedIsTriger. This is the only path, besides the missing provider,
                // that returns false.
                VarStrErr = "При отриманні ЕД сталася помилка" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);

                try
                {
                    if (_Email != null)
                    {
                        VarStrErr = VarStrErr + Environment.NewLine + ", GUID ЕД: " + ((_Email != null) ? GlobalFunction.IsValue(_Email.MessageGuid, string.Empty).ToString() : string.Empty);
                        Client.SetMessageStatusAsError(_Email.MessageGuid, ex.Message);
                    }

                    VarStrErr = VarStrErr + Environment.NewLine + ex.Message;

                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                }
                catch { }

                return false;
            }


            return true;
        }

        /// <summary>
        /// Resolves both paths to full form and checks that PathCheck lies strictly under BaseDir,
        /// ignoring case. A separator is added to the base so that C:\r\12 does not match
        /// C:\r\123\x. The length test rejects the base folder itself. An empty base means the
        /// current directory. Any exception returns false. Example: base C:\r\12\ and path
        /// C:\r\12\g\..\..\13\x resolve to C:\r\13\x, which is rejected.
        /// </summary>
        private static bool IsPathWithinDirectory(string BaseDir, string PathCheck)
        {
            try
            {
                string FullBase = Path.GetFullPath(string.IsNullOrEmpty(BaseDir) ? "." : BaseDir);
                if (!FullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    FullBase += Path.DirectorySeparatorChar;
                string FullPath = Path.GetFullPath(PathCheck);
                return FullPath.Length > FullBase.Length && FullPath.StartsWith(FullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }



    }
}
