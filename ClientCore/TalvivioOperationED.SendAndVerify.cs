/*
 * Sends an electronic document to the server with its attachments, and checks the signatures on a
 * stored document. SendMessageUp is the entry point. It checks the session and can offer a
 * reconnect, then checks the saved document id and the recipients, and calls SendMessage.
 * SendMessage encrypts the signed content, calls SendData to create the message on the server, and
 * calls SendFile to upload each attachment in chunks. It then marks the local record as sent and
 * uploads the encrypted history log. Failures are reported by returning false, usually with text
 * in VarStrErr, and progress goes to an optional MesLogs list and an optional DSLogHistED history.
 * The two SignVerifyData overloads form a separate path: one loads a stored document by id and
 * passes its bytes to the other, which checks the signatures through the global crypt provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DataClasses;
using System.Linq;
using System.IO;
using RenraDex;
using System.Threading;
using NLog;
using DataClasses.DataContracts;

namespace ClientCore
{
    /// <summary>
    /// Операції ЕД для автора
    /// </summary>
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Відправка даних на сервер
        /// </summary>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <param name="VarData">Дані для відправки</param>
        /// <param name="VarDSMessage">Дані ЕД для відправки на сервер</param>
        /// <param name="VarDSGlobal">Глобальні дані ЕД</param>
        /// <param name="VarMesGuid">ID ЕД</param>
        /// <param name="VarIdTypeMes">Унікальний код типу ЕД</param>
        /// <param name="VarDateCreate">Дата створення ЕД</param>
        /// <param name="VarIsDelivOrder">Ознака запиту повідомлення про доставку ЕД</param>
        /// <param name="VarIsReadOrder">Ознака запиту повідомлення про перегляду ЕД</param>
        /// <param name="VarDateServer">Дата створення повідомлення на сервері</param>
        /// <param name="VarDBVersion">Версія бази даних</param>
        /// <param name="VarByteLogHistED">Лог історія ЕД</param>
        /// <param name="VarStrErr">Інформація про помилки</param>
        /// <param name="VarDataRedirect">Дані для перенаправлення</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SendData(List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, byte[] VarData, DSMessage VarDSMessage, DSGlobal VarDSGlobal,
                             Guid VarMesGuid, uint VarIdTypeMes, DateTime VarDateCreate,  short VarIsDelivOrder, short VarIsReadOrder,  
                             ref DateTime? VarDateServer, string VarDBVersion, byte[] VarByteLogHistED, out string VarStrErr, 
                             byte[] VarDataRedirect = null)
        {
            // Both outputs are reset first so every early return leaves them defined.
            // VarDateServer stays null unless the server call succeeds.
            VarDateServer = null;
            VarStrErr = String.Empty;

            try
            {
                #region Перевірки
                // A global crypt provider must be set before anything is sent. Without it the
                // method returns the provider-missing text.
                if (GlobalVariable.ICryptCSP == null)
                {
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }
                #endregion

                MailMessageData LocElData = new MailMessageData();
                if (LocElData == null)
                {
                    VarStrErr = "Не отримано об'єкт MailMessageData від сервера";
                    return false;
                }
                // ReturnListAttGuid reports through VarStrErr. A null list aborts with whatever
                // text it left there. An empty list is accepted, and the message then goes up with
                // no attachment ids.
                List<Guid> LocAttachmentsGuids = GlobalFunction.ReturnListAttGuid(VarDSMessage, out VarStrErr);
                if (LocAttachmentsGuids == null)
                {
                    return false;
                }
                // The request object carries the encrypted content, the optional redirect payload,
                // the history bytes, the database version, the delivery and read flags and the
                // document guid.
                LocElData.AttachmentsGuids = LocAttachmentsGuids;
                LocElData.DBVersion = VarDBVersion;
                LocElData.LogHistED = VarByteLogHistED;
                LocElData.CMS = VarData;
                LocElData.RedirectCMS = VarDataRedirect;
                LocElData.MessageGuid = VarMesGuid;
                LocElData.IsDeliveryOrder = VarIsDelivOrder;
                LocElData.IsReadOrder = VarIsReadOrder;

                // This call overwrites VarStrErr again. Recipient certificates arrive as raw byte
                // arrays, and a null or empty list both fail. Inner error text is appended after a
                // blank line, so an empty list with no inner text yields only the
                // recipients-missing message.
                List<byte[]> LocLstX509RelieversCert = GlobalFunction.ReturnListMesRecievers(VarDSGlobal, out VarStrErr);
                if (LocLstX509RelieversCert == null || LocLstX509RelieversCert.Count < 1)
                {
                    VarStrErr = "Відсутні одержувачі" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    return false;
                }
                LocElData.RecieversList = LocLstX509RelieversCert;
                LocElData.TypeMessageID = VarIdTypeMes;
                LocElData.DateCreate = VarDateCreate;

                // The caller's log list is optional. Each entry records the current time and the
                // document guid so start and end of the send can be matched.
                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "Початок відправки ЕД на сервер   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine +
                               "  GUID  " + VarMesGuid.ToString();
                    VarListMesLogs.Add(LocMesLog);
                }
                // A null result and any non-successful result both count as a failure here.
                ResultData LocResult = Client.CreateMessage(LocElData);
                if (LocResult == null || LocResult.OperationResult != ResultData.enResult.Ok)
                {
                    // A server-side failure replaces any earlier text in VarStrErr with one fixed
                    // message. The server result itself gives no further detail here.
                    VarStrErr = "Помилка при відправці ЕД на сервер";
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = VarStrErr + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine +
                            "  GUID  " + VarMesGuid.ToString();
                        VarListMesLogs.Add(LocMesLog);                       
                    }
                    return false;
                }

                // The result of each InsertLogHistED call is ignored; a failed history write leaves
                // its text in VarStrErr.
                if (VarLogHistED != null)
                {
                    // History lines are added only after the server accepted the message. The
                    // topic and cover letter come from the first MesCMS row only, and blank values
                    // add no line.
                    GlobalFunction.InsertLogHistED(DateTime.Now, "ЕД відправлено на сервер" + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    if (VarDSMessage.MesCMS.Rows.Count > 0)
                    {
                        DSMessage.MesCMSRow LocvMesCMSRow = VarDSMessage.MesCMS[0];
                        if (LocvMesCMSRow != null)
                        {
                            if (!String.IsNullOrWhiteSpace(LocvMesCMSRow.Topic))
                            {
                                GlobalFunction.InsertLogHistED(DateTime.Now, "Тема ЕД: " + LocvMesCMSRow.Topic + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            }
                            if (!String.IsNullOrWhiteSpace(LocvMesCMSRow.PostLetters))
                            {
                                GlobalFunction.InsertLogHistED(DateTime.Now, "Повідомлення ЕД: " + LocvMesCMSRow.PostLetters + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            }
                        }
                    }
                }

                // The server's operation date reaches the caller only on this success path.
                // SendMessage later falls back to the local clock when it is null.
                VarDateServer = LocResult.OperationDate;

                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes its message text and the method returns false.
                VarStrErr = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Відправка файлу на сервер
        /// </summary>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <param name="VarIdMesHead">Унікальний системний код ЕД</param>
        /// <param name="VarMesAttachments">Таблиця з буферними даними ЕД</param>
        /// <param name="VarStrErr">Інформація про помилки</param>
        /// <param name="VarBufSize">Бафер</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SendFile(List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, uint VarIdMesHead, DSMessage.MesAttachmentsDataTable VarMesAttachments, out string VarStrErr, int VarBufSize = GlobalVariable.BufferSize)
        {
            VarStrErr = String.Empty;
            try
            {
                 #region Перевірки
                // The same provider check as in SendData runs before any file is opened.
                if (GlobalVariable.ICryptCSP == null)
                {
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }
                #endregion

                // Attachments are sent one after another, and the first one that fails ends the
                // method. Attachments already sent stay marked as loaded in the database, and
                // later ones are not attempted. An empty table returns true.
                foreach (DSMessage.MesAttachmentsRow LocVarRowView in VarMesAttachments)
                {
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = "Початок відправки вкладення ЕД на сервер   " + LocVarRowView.NameFile + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine +
                                   "  GUID  " + LocVarRowView.AtGuid;
                        VarListMesLogs.Add(LocMesLog);
                    }

                    ResultData LocResult = null;

                    // The stored Path is appended directly to the repository root by string
                    // concatenation, so the two must join into a valid file path as they stand.
                    FileInfo invInfo = new FileInfo(GlobalVariable.PathClientRepository + LocVarRowView.Path);
                    long lngLen = invInfo.Length;
                    // iErr counts failed chunk uploads for the whole file and is never reset after
                    // a success. Four failures anywhere in one file therefore end its upload.
                    int iErr = 0;
                    long lngEOF;
                    using (FileStream invFile = File.OpenRead(GlobalVariable.PathClientRepository + LocVarRowView.Path))
                    {
                        // lngEOF is the offset of the next chunk within the file. Example: a
                        // 10-byte file with VarBufSize 4 sends chunks of 4, 4 and 2 bytes at
                        // offsets 0, 4 and 8, each with the total length 10.
                        for (lngEOF = 0; lngEOF < lngLen; )
                        {
                            // The buffer is sized to the bytes still remaining, so the last chunk
                            // is shorter rather than padded.
                            byte[] bytDatAtt = new byte[Math.Min(lngLen - lngEOF, VarBufSize)];
                            int intByte = invFile.Read(bytDatAtt, 0, bytDatAtt.Length);
                            // A checksum is computed for this chunk alone and sent with it. An
                            // empty hash aborts the whole send with the error text left by
                            // GetHashMD5OfByte.
                            string StrMD5Atach = GlobalFunction.GetHashMD5OfByte(bytDatAtt,out VarStrErr);
                            if (String.IsNullOrWhiteSpace(StrMD5Atach))
                            {
                                return false;
                            }
                            // Each call carries the attachment guid, the chunk, its offset and the
                            // full file length, so the server can place the chunk and see when the
                            // file is complete.
                            LocResult = Client.SendAttachmentCheckSumMd5(new Guid(LocVarRowView.AtGuid), bytDatAtt, lngEOF, lngLen, StrMD5Atach);
                           
                            if (LocResult == null || LocResult.OperationResult != ResultData.enResult.Ok)
                            {
                                // On failure the whole file restarts from byte 0 instead of
                                // retrying the one chunk. Example: failures at offsets 4, 8 and 0
                                // raise iErr to 1, 2 and 3, and a fourth failure returns false
                                // with the offset it had reached.
                                iErr++;
                                if (iErr >= 4)
                                {
                                    VarStrErr = "Сталася помилка при відправці файлу" + Environment.NewLine + GlobalVariable.PathClientRepository + LocVarRowView.Path + Environment.NewLine +
                                                "на позиції: " + lngEOF.ToString() + " байт";
                                    return false;
                                }
                                // The stream position and the offset are rewound together, so the
                                // bytes read and the offset sent stay in step.
                                invFile.Position = 0;
                                lngEOF = 0;
                                // The calling thread is blocked for 5 seconds after each of the
                                // first three failures, so a file that fails four times waits
                                // about 15 seconds before giving up.
                                Thread.Sleep(new TimeSpan(0, 0, 5));
                            }
                            else
                            {
                                // The offset advances by the count Read actually returned, not by
                                // the buffer length.
                                lngEOF += intByte;
                            }
                        }
                    }
                    // LocResult stays null when the file is empty, because the chunk loop never
                    // runs. A zero-length attachment is therefore reported as a failed send.
                    if (LocResult == null || LocResult.OperationResult != ResultData.enResult.Ok)
                    {
                        VarStrErr = "Сталася помилка при відправці файлу" + Environment.NewLine + GlobalVariable.PathClientRepository + LocVarRowView.Path;
                        return false;
                    }

                    // The attachment is marked loaded (value 1) in the local database only after
                    // all its chunks were accepted. A failed update returns false even though the
                    // server already holds the file.
                    if (!CSqlQuery.SetIsLoadAtt_Update(VarIdMesHead, LocVarRowView.AtGuid, 1, out VarStrErr))
                    {
                        VarStrErr = "Вкладання ЕД успішно відправлено на сервер, але в базі даних статус вкладання не оновився" + Environment.NewLine + VarStrErr;
                        return false;
                    }

                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = "Завершення відправки вкладення ЕД на сервер   " + LocVarRowView.NameFile + "   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine +
                                   "  GUID  " + LocVarRowView.AtGuid;
                        VarListMesLogs.Add(LocMesLog);
                    }

                    if (VarLogHistED != null)
                    {
                        // One history line is added per attachment, after both the server upload
                        // and the local status update succeeded.
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Вкладення " + LocVarRowView.NameFile + " ЕД відправлено на сервер" + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Відправка повідомлення на сервер
        /// </summary>
        /// <param name="VarMesLogs">Запис логів</param>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <param name="VarIdMesHead">Унікальний системний код ЕД</param>
        /// <param name="VarIdDirTree">Унікальний код каталога</param>
        /// <param name="VarDSGlobal">Глобальні дані ЕД</param>
        /// <param name="VarDSMessage">Таблиця з буферними даними ЕД</param>
        /// <param name="VarDateClient">Дата ЕД рівень клієнта</param>
        /// <param name="VarIdTypeMes">Унікальний код типу ЕД</param>
        /// <param name="VarPostLetters">Супровідний лист туди</param>
        /// <param name="VarTopic">Тема ЕД</param>
        /// <param name="VarIsDelivOrder">Ознака запиту повідомлення про доставку ЕД</param>
        /// <param name="VarIsReadOrder">Ознака запиту повідомлення про перегляду ЕД</param>
        /// <param name="VarSignMessageCMSXML">Дані ЕЦП</param>
        /// <param name="VarDBVersion">Версія бази даних</param>
        /// <param name="VarstrVeirfyStatus">Ознака перевірки цілісності ЕЦП відправника</param>
        /// <param name="VarStrErr">Інформація про помилки</param>
        /// <param name="VarDateServer">Дата ЕД рівень сервера</param>
        /// <param name="VarDataRedirect">Дані для перенаправлення</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SendMessage(MesLogs VarMesLogs, List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, uint? VarIdMesHead, uint? VarIdDirTree, DSGlobal VarDSGlobal, DSMessage VarDSMessage, 
                                DateTime VarDateClient, uint? VarIdTypeMes, string VarPostLetters, string VarTopic, short VarIsDelivOrder, short VarIsReadOrder, ref byte[] VarSignMessageCMSXML, string VarDBVersion,
                                out string VarStrErr, out DateTime? VarDateServer, out string VarstrVeirfyStatus, byte[] VarDataRedirect = null)
        {
            VarStrErr = String.Empty;
            VarDateServer = null;
            VarstrVeirfyStatus = null;
            // This row is read before the try block, so an empty MesCMS table raises its exception
            // to the caller instead of returning false. Its MesGuid identifies the document in
            // every later server call.
            DSMessage.MesCMSRow LocMesCMSRow = VarDSMessage.MesCMS[0] as DSMessage.MesCMSRow;
            try
            {
                #region Перевірки
                // The nullable ids and the type are checked up front because the later calls read
                // them through .Value.
                if (VarIdMesHead == null)
                {
                    VarStrErr = "Відсутній унікальний номер ЕД";
                    return false;
                }
                if (VarIdDirTree == null)
                {
                    VarStrErr = "Відсутній каталог ЕД";
                    return false;
                }
                if (VarIdTypeMes == null )
                {
                    VarStrErr = "Встановіть тип ЕД";
                    return false;
                }
                if (GlobalVariable.ICryptCSP == null)
                {
                    return false;
                }
                if (VarSignMessageCMSXML == null)
                {
                    VarStrErr = "Відсутня перетворене ЕД з накладеними ЕЦП";
                    return false;
                }
                #endregion

                byte[] LocBytlEncryptKeyCMSLogHist = null;
                byte[] LocBytlByteMessageCMSOut = null;

                // EncryptData turns the signed CMS into the encrypted payload sent to the server.
                // A null result means its error text is already in VarStrErr.
                LocBytlByteMessageCMSOut = EncryptData(VarSignMessageCMSXML, VarDSGlobal, VarListMesLogs, out LocBytlEncryptKeyCMSLogHist, out VarStrErr, VarLogHistED, 
                                                                       GlobalVariable.X509Certificate2EncryptSelect, true);
                if (LocBytlByteMessageCMSOut == null)
                {
                    return false;
                }

                byte[] LocBytlEncryptKeyLogHist = null;
                // LocBytlCMSLogHist is still null when SendData runs, so no history bytes go with
                // the message. The encrypted history is uploaded separately at the end through
                // UpdateMessageLog.
                byte[] LocBytlCMSLogHist = null;

                // The creation date sent is the current time, not VarDateClient. On failure the
                // server is also asked to mark the message as erroneous, using the combined error
                // text.
                if (!SendData(VarListMesLogs, VarLogHistED, LocBytlByteMessageCMSOut, VarDSMessage, VarDSGlobal, new Guid(LocMesCMSRow.MesGuid), VarIdTypeMes.Value, DateTime.Now,
                              VarIsDelivOrder, VarIsReadOrder, ref VarDateServer, VarDBVersion, LocBytlCMSLogHist, out VarStrErr, VarDataRedirect))
                {
                    VarStrErr = "Помилка при відправці ЕД на сервер " + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    Client.SetMessageStatusAsError(new Guid(LocMesCMSRow.MesGuid), VarStrErr);
                    return false;
                }

                // These history lines are written only when the caller supplied a MesLogs
                // descriptor. Each present field or set flag adds one line, and the client date
                // comes from the MesCMS row rather than from VarDateClient.
                if (VarMesLogs != null)
                {
                    if (!String.IsNullOrWhiteSpace(VarMesLogs.TypeMessage))
                    {
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Тип ЕД: " + VarMesLogs.TypeMessage + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                    if (!LocMesCMSRow.IsDateClientNull())
                    {
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Дата створення ЕД: " + LocMesCMSRow.DateClient.ToString() + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                    if (!String.IsNullOrWhiteSpace(VarMesLogs.InputNumED))
                    {
                        GlobalFunction.InsertLogHistED(DateTime.Now, "№ ЕД зовнішній: " + VarMesLogs.InputNumED + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                    if (VarMesLogs.IsDelivOrder)
                    {
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Запит на підтвердження про доставку ЕД" + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                    if (VarMesLogs.IsReadOrder)
                    {
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Запит на підтвердження про перегляд ЕД" + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }                   
                }

                // The completion entry is logged before attachments are sent. It marks the end of
                // the message upload, not of the whole send.
                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "Завершення відправки ЕД на сервер   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine +
                               "  GUID  " + LocMesCMSRow.MesGuid;
                    VarListMesLogs.Add(LocMesLog);
                }

                // Attachments are uploaded only once the message exists on the server. A failed
                // upload also marks the server message as erroneous.
                if (!SendFile(VarListMesLogs, VarLogHistED, VarIdMesHead.Value, VarDSMessage.MesAttachments, out VarStrErr))
                {
                   VarStrErr = "Помилка при відправці вкладень на сервер " + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr); 
                   Client.SetMessageStatusAsError(new Guid(LocMesCMSRow.MesGuid), VarStrErr);
                   return false;
                }

                // If the server returned no operation date, the local clock is used, so the local
                // record always receives a server date.
                if (VarDateServer==null)
                {
                    VarDateServer = DateTime.Now;
                }
                // Saves the serialized history XML, the server date, the folder id and the status
                // Sended in one update. This happens before the history is encrypted and uploaded,
                // so a failure after this point still leaves the local record marked as sent.
                if (!CSqlQuery.SetDateServerStatusMes_Update(GlobalFunction.ObjectToByteArray(VarLogHistED == null ? null : VarLogHistED.GetXml()), VarIdMesHead.Value, VarDateServer, VarIdDirTree.Value, Convert.ToUInt32(MessageStatus.Sended), 
                                                             out VarStrErr))
                {
                   VarStrErr = "ЕД успішно відправлено на сервер, але в базі даних статус ЕД не оновився" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                   return false;
                }

                if (VarLogHistED != null)
                {
                    // The history XML now includes the lines added during the send. It is
                    // encrypted the same way as the message and stored on the server under the
                    // document guid.
                    LocBytlCMSLogHist = EncryptData(GlobalFunction.ObjectToByteArray(VarLogHistED == null ? null : VarLogHistED.GetXml()), VarDSGlobal, VarListMesLogs,
                                                    out LocBytlEncryptKeyLogHist, out VarStrErr, VarLogHistED, GlobalVariable.X509Certificate2EncryptSelect, true);
                    if (LocBytlCMSLogHist == null)
                    {
                        return false;
                    }
                    Client.UpdateMessageLog(new Guid(LocMesCMSRow.MesGuid), LocBytlCMSLogHist);
                }

                return true;
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Відправка ЕД на сервер
        /// </summary>
        /// <param name="VarIdNodDir">Код каталога який завантажується з бази даних</param>
        /// <param name="VarForm">Вікно яке відкриває вікно пошуку</param>
        /// <param name="VarStrErr">Інформація про помилку</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <param name="VarSignMessageCMSXML">Дані ЕЦП</param>
        /// <param name="VarDSGlobal">Глобальні дані ЕД</param>
        /// <param name="VarDSMessage">Таблиця з буферними даними ЕД</param>
        /// <param name="VarIdMesHead">Унікальний код ЕД</param>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarDateClient">Дата ЕД рівень клієнта</param>
        /// <param name="VarIdTypeMes">Унікальний код типу ЕД</param>
        /// <param name="VarTypeMessage">Унікальний код типу ЕД</param>
        /// <param name="VarPostLetters">Супровідний лист туди</param>
        /// <param name="VarTopic">Тема ЕД</param>
        /// <param name="VarIsDelivOrder">Ознака запиту повідомлення про доставку ЕД</param>
        /// <param name="VarIsReadOrder">Ознака запиту повідомлення про перегляду ЕД</param>
        /// <param name="VarListReciever">Лінк з одержувачами ЕД</param>
        /// <param name="VarDeleteListIdAccReciever">Перелік унікальних кодів видалених одержувачів з ЕД</param>
        /// <param name="VarDeleteListAtGuid">Перелік унікальних кодів видалених вкладень з ЕД</param>
        /// <param name="VarDeleteListIdSignLet">Перелік унікальних кодів видалених листів підтримки</param>
        /// <param name="VarInputNumED">вхідний номер ЕД</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SendMessageUp(string VarIdNodDir, Form VarForm, out string VarStrErr, DSLogHistED VarLogHistED, ref byte[] VarSignMessageCMSXML,
                                  DSGlobal VarDSGlobal, DSMessage VarDSMessage, ref uint? VarIdMesHead, List<MesLogs> VarListMesLogs, 
                                  DateTime VarDateClient, uint? VarIdTypeMes, string VarTypeMessage, string VarPostLetters,  string VarTopic, int VarIsDelivOrder,
                                  int VarIsReadOrder, string VarListReciever, ref string VarDeleteListIdAccReciever, 
                                  ref string VarDeleteListAtGuid, ref string VarDeleteListIdSignLet, string VarInputNumED, Logger VarLog, string VarDBVersionStr,
                                  out DateTime? VarDateServerSendED)
        {
            VarStrErr = String.Empty;
            VarDateServerSendED = null;
            try
            {
                // SendMessage cannot proceed without the signed content, so this check runs before
                // the user is ever prompted to reconnect.
                if (VarSignMessageCMSXML == null)
                {
                   VarStrErr = "Відсутня перетворене ЕД з накладеними ЕЦП";
                   return false;
                }

                #region Перевіркапідключення
                try
                {
                   // When no session is open the user is asked to reconnect. OK opens the
                   // certificate selection dialog, and only a second successful session check lets
                   // the send go on. Declining the prompt or the dialog returns false with the
                   // text from the first session check.
                   if (!Client.IsSessionOpened(out VarStrErr))
                   {
                       if (VarLog != null)
                       {
                           VarLog.Log(GlobalFunction.SetLogMesDataBase("OFF LINE режим" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr),
                                               LogLevel.Info, "LoggerGlobalProgram"));
                       }
                       if (GlobalFunction.MessageBoxShow(VarForm, "Ви працюєте в OFF LINE режимі, Ви бажаєте підключиться до мережі для відправки ЕД ?" +
                                           (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr), 300, "Увага !", String.Empty, VarForm, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, true, MessageBoxDefaultButton.Button2,
                                           MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null) == DialogResult.OK)
                       {
                           FrmSelectKeyCertif LocFormSelectOwnKeyCertif = new FrmSelectKeyCertif(GlobalVariable.X509Certificate2Select, true);
                           if (LocFormSelectOwnKeyCertif.ShowDialog() != DialogResult.OK)
                           {
                               return false;
                           }
                           if (!Client.IsSessionOpened(out VarStrErr))
                           {
                               VarStrErr = "Підключиться до мережі не вдалося, Ви працюєте в OFF LINE режимі" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                               if (VarLog != null)
                               {
                                   VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Info, "LoggerGlobalProgram"));
                               }
                               return false;
                           }
                       }
                       else
                       {
                         return false;
                       }
                   }
                }
                catch (Exception ex)
                {
                    VarStrErr = ex.Message;
                    return false;
                }
                #endregion

                // A null id means the document was not saved locally first. This check runs after
                // the connection step, so the user may be prompted before this error appears.
                if (VarIdMesHead == null)
                {
                    VarStrErr = "ЕД не збереглося в базу даних";
                    if (VarLog != null)
                    {
                      VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr , LogLevel.Error, "LoggerGlobalProgram"));
                    }
                    return false;
                }

                #region Перевірки

                // Only the row count of MesRecievers is checked here. SendData later reads the
                // actual certificates from the same data set.
                if (VarDSGlobal.MesRecievers.Rows.Count < 1)
                {
                    VarStrErr = "Відсутні одержувачі ЕД ";
                    if (VarLog != null)
                    {
                      VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Info, "LoggerGlobalProgram"));
                    }
                    return false;
                }
                
                #endregion


                // Collects the details SendMessage writes into the history. Only a flag equal to 1
                // counts as set, so 2 gives false here, while the raw value is still passed on as
                // a short.
                MesLogs LocMesLogs = new MesLogs();
                LocMesLogs.TypeMessage = VarTypeMessage;
                LocMesLogs.InputNumED = VarInputNumED;
                if (VarIsDelivOrder == 1)
                {
                    LocMesLogs.IsDelivOrder = true;
                }
                else
                {
                    LocMesLogs.IsDelivOrder = false;
                }
                if (VarIsReadOrder == 1)
                {
                    LocMesLogs.IsReadOrder = true;
                }
                else
                {
                    LocMesLogs.IsReadOrder = false;
                }
                string StrVeirfyStatus = null;
                // The folder id passed on is 1 or 4 when VarIdNodDir is exactly "1" or "4", and 3
                // for any other string including null; for example "2" becomes 3.
                if (SendMessage(LocMesLogs, VarListMesLogs, VarLogHistED, VarIdMesHead, (uint)((VarIdNodDir == "1" || VarIdNodDir == "4") ? Convert.ToUInt32(VarIdNodDir) : 3), VarDSGlobal, VarDSMessage, VarDateClient, VarIdTypeMes,
                                VarPostLetters, VarTopic, (short)VarIsDelivOrder, (short)VarIsReadOrder, ref VarSignMessageCMSXML,VarDBVersionStr,
                                out  VarStrErr, out VarDateServerSendED, out StrVeirfyStatus))
                {
                    // On success the collected log entries are saved for the document. If that
                    // save fails, the whole call returns false even though the message was sent.
                    if (VarListMesLogs != null)
                    {
                        if (!GlobalFunctionClient.SaveMesLogs(VarIdMesHead, VarDSMessage, VarListMesLogs, out VarStrErr))
                        {
                            if (VarLog != null)
                            {
                              VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    // A failed send with empty error text is not logged and falls through to the
                    // final return false.
                    if (!String.IsNullOrWhiteSpace(VarStrErr))
                    {
                        if (VarLog != null)
                        {
                          VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception outside the session check is logged at error level and ends in
                // false.
                VarStrErr = ex.Message;
                if (VarLog != null)
                {
                  VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                }
            }
            return false;
        }

        /// <summary>
        /// Верифікація цілісності даних
        /// </summary>
        /// <param name="VarDataDecrypt">Дані для перевірки цісності</param>
        /// <param name="VarSignVerifyData">Обробля версія даних</param>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarcSignerInfo">Перелік перевірених сертифікатів</param>
        /// <param name="VarStrErr">Інформація про помилки</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SignVerifyData(byte[] VarDataDecrypt, ref byte[] VarSignVerifyData, List<MesLogs> VarListMesLogs, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, DSLogHistED VarLogHistED)
        {
            VarcSignerInfo = null;
            VarStrErr = String.Empty;
            try
            {
                ICrypt LocCrypt = GlobalVariable.ICryptCSP;
                if (LocCrypt == null)
                {
                    return false;
                }
                bool blnRes = false;
                String StrGeneralMess = String.Empty;
                // SignVerify receives VarSignVerifyData by reference and returns the signer list
                // and error text. Its boolean becomes the method's result unless the expiry check
                // below fails.
                blnRes = LocCrypt.SignVerify(VarDataDecrypt, ref VarSignVerifyData, out VarcSignerInfo, out VarStrErr);
                if (blnRes)
                {
                    if (VarcSignerInfo != null)
                    {
                        String StrErrorCert = String.Empty;
                        // Every signer's subject is collected for the success message. A signer is
                        // rejected only when it carries a timestamp and its certificate's NotAfter
                        // is earlier than that timestamp. For example, a certificate that expired
                        // one day before its stamp adds an expiry line, while a signer without a
                        // stamp is never checked.
                        foreach (cSignerInfo LocSigner in VarcSignerInfo)
                        {
                            StrGeneralMess = StrGeneralMess + LocSigner.X509Cert.Subject + Environment.NewLine + Environment.NewLine;
                            if (LocSigner.TimeStamp != null)
                            {
                                if (LocSigner.X509Cert.NotAfter < (DateTime)LocSigner.TimeStamp)
                                {
                                    StrErrorCert = StrErrorCert + "ЕД не є дійсним. Термін дії сертифіката відкритого ключа (за № " + LocSigner.X509Cert.SerialNumber + ") закінчився " +
                                                    LocSigner.X509Cert.NotAfter.ToString("dd.MM.yyyy HH:mm:ss") + ", дата позначки часу " + ((DateTime)LocSigner.TimeStamp).ToString("dd.MM.yyyy HH:mm:ss") + Environment.NewLine + Environment.NewLine;
                                }
                            }
                        }
                        // Any expired signer makes the method return false even though SignVerify
                        // succeeded. VarcSignerInfo still holds every signer for the caller.
                        if (!String.IsNullOrWhiteSpace(StrErrorCert))
                        {
                            // The history line holds the expiry text followed by the message from
                            // SignVerify. A failed history write puts its text in VarStrErr.
                            GlobalFunction.InsertLogHistED(DateTime.Now, StrErrorCert + Environment.NewLine + VarStrErr + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            return false;
                        }
                    }

                    // Success is logged to the list only when one is given. The history line below
                    // is written in every success case.
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = "Перевірка ЕЦП пройшла успішно, цілісність ЕД підтверджена"; 
                        VarListMesLogs.Add(LocMesLog);
                    }

                    // The history records the success together with the subjects of all signers,
                    // each followed by a blank line.
                    GlobalFunction.InsertLogHistED(DateTime.Now, "Перевірка ЕЦП пройшла успішно, цілісність ЕД підтверджена" + Environment.NewLine +
                                              "  Перелік сертифікатів:  " + Environment.NewLine + StrGeneralMess + Environment.NewLine, VarLogHistED, ref VarStrErr);
                }
                return blnRes;
            }
            catch (Exception ex)
            {
                // The method's signature is appended after the exception message to identify where
                // the failure came from.
                VarStrErr = ex.Message + Environment.NewLine + Environment.NewLine + "public static bool SignVerifyData(byte[] VarDataDecrypt, ref byte[] VarSignVerifyData, List<MesLogs> VarListMesLogs, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, DSLogHistED VarLogHistED)";
            }
            return false;
        }

        /// <summary>
        /// Верифікація цілісності даних
        /// </summary>
        /// <param name="VarIdMesHead">Унікальний код ЕД</param>
        /// <param name="VarcSignerInfo">Інформація про підписувачів</param>
        /// <param name="VarStrErr">Інформація про помилки</param>
        /// <param name="VarListMesLogs">Повідомлення для логів</param>
        /// <param name="VarLogHistED">Лог історія ЕД</param>
        /// <returns>Вдале виконання функції true, не вдале - false</returns>
        public bool SignVerifyData(uint? VarIdMesHead, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, List<MesLogs> VarListMesLogs = null, DSLogHistED VarLogHistED = null)
        {
            VarcSignerInfo = null;
            VarStrErr = String.Empty;
            try
            {
                // A missing id is logged with the current time and fails before any database
                // access.
                if (VarIdMesHead == null)
                {
                    VarStrErr = "Не визначений ID ЕД";
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = VarStrErr + Environment.NewLine +
                                   DateTime.Now.ToString();
                        VarListMesLogs.Add(LocMesLog);
                    }
                    return false;
                }

                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "Початок читання ЕД в базі даних   " + Environment.NewLine +
                               DateTime.Now.ToString();
                    VarListMesLogs.Add(LocMesLog);
                }
                // Only VarIdMesHead is supplied to the query, and all other arguments are null.
                // The first returned row is the one used below.
                DataTable LocdTblMes = CSqlQuery.MessageHead_Select(null, null, null, out VarStrErr, null, VarIdMesHead.Value, null, null);
                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "ЕД прочитано з базі даних   " + Environment.NewLine + DateTime.Now.ToString();
                    VarListMesLogs.Add(LocMesLog);
                }
                // A null table or no rows fails. Any database error text left in VarStrErr is
                // appended after a blank line.
                if (LocdTblMes == null || LocdTblMes.Rows.Count < 1)
                {
                    VarStrErr = "Відсутні дані для перегляду" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = VarStrErr + Environment.NewLine + DateTime.Now.ToString();
                        VarListMesLogs.Add(LocMesLog);
                    }
                    return false;
                }


                // A DBNull or any other non-byte value in MessageCMS becomes null through the as
                // cast and is reported as missing or badly formed data.
                byte[] LocbytMessageCMS = LocdTblMes.Rows[0]["MessageCMS"] as byte[];
                
                if (LocbytMessageCMS == null)
                {
                    VarStrErr = "Невірний формат ЕД або відсутні дані" + (String.IsNullOrWhiteSpace(VarStrErr) ? String.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = VarStrErr + Environment.NewLine + DateTime.Now.ToString();
                        VarListMesLogs.Add(LocMesLog);
                    }
                    return false;
                }

                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "Початок верифікації ЕД   " + Environment.NewLine + DateTime.Now.ToString(); ;
                    VarListMesLogs.Add(LocMesLog);
                }

                // LocSignVerifyData stays local to this method. Null is passed as the log list, so
                // the inner method adds no list entries, and this method writes its own. History
                // lines still go to VarLogHistED.
                byte[] LocSignVerifyData = null;
                if (!SignVerifyData(LocbytMessageCMS, ref LocSignVerifyData, null, out VarcSignerInfo, out VarStrErr, VarLogHistED))
                {
                    if (VarListMesLogs != null)
                    {
                        MesLogs LocMesLog = new MesLogs();
                        LocMesLog.Date = DateTime.Now;
                        LocMesLog.Message = VarStrErr + Environment.NewLine + DateTime.Now.ToString();
                        VarListMesLogs.Add(LocMesLog);
                    }
                    return false;
                }

                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = "Верифікація ЕД пройдена  " + Environment.NewLine + DateTime.Now.ToString();
                    VarListMesLogs.Add(LocMesLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into the error text and, when a list is given, logged with
                // the current time.
                VarStrErr = ex.Message;
                if (VarListMesLogs != null)
                {
                    MesLogs LocMesLog = new MesLogs();
                    LocMesLog.Date = DateTime.Now;
                    LocMesLog.Message = VarStrErr + Environment.NewLine + DateTime.Now.ToString();
                    VarListMesLogs.Add(LocMesLog);
                }
            }
            return false;
        }
    }
}
