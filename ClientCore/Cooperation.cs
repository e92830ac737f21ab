/*
 * Moves messages between the logged-in account's message store and another program through two
 * folders. Inbound, each message is read from the database, its attachments are decrypted and its
 * signatures verified, and the result is written under the IN folder as
 * <MesGuid>/messageInfoCMS.xml plus a semafore.txt marker written last. Outbound, a background
 * thread polls the OUT folder. Each completed message folder becomes a CooperationOutMessageData,
 * which is passed to onNewOutMessage or onResendOutMessage, and the folder is then deleted. The
 * same thread answers request files for the address book, message states, messages by GUID and
 * attachments by GUID. Paths and the on/off switch come from per-account configuration and are
 * read again on every access. Initialize must run first: it subscribes to incoming-message
 * notifications, reads the poll interval and starts the polling thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using RenraDex;
using DataClasses;
using ModuleMailCooperate;
using NLog;

namespace ClientCore
{
    /// <summary>
    /// All shared state is the two events and ThreadTimeOut. Every other setting is fetched from
    /// Configurator each time it is used, so IN/OUT paths and the enable flag can change between
    /// calls.
    /// </summary>
    public static class Cooperation
    {
        #region Events

        /// <summary>
        /// Событие отправляемое новое сообщение на сервер
        /// </summary>
        public static event SendCooperationMessageDelegate onNewOutMessage;

        /// <summary>
        /// Событие отправляемое переотправить сообщение на сервер
        /// </summary>
        public static event SendCooperationMessageDelegate onResendOutMessage;

        #endregion

        #region Private members

        /// <summary>
        /// Outcome of the inbox routines. CooperateOff means the feature is disabled. Processed
        /// means one message was written. EmptyList means no header row was found; the batch
        /// routine also returns it after finishing its loop. Error means a failure was rolled back
        /// by marking the header with 2. Fatal means the rollback itself failed, or the failure
        /// came before any message id was known.
        /// </summary>
        private enum ProcessInboxResults
        {
            CooperateOff = 0,
            Processed = 1,
            EmptyList = -1,
            Error = -2,
            Fatal = -3
        }

        #endregion

        #region operational

        /// <summary>
        /// The handler is subscribed even when cooperation is off, so enabling it later lets
        /// incoming-message notifications start exporting the inbox. The polling thread, however,
        /// only starts if the feature is enabled at the moment this runs.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Registered before the IsCooperate check; Client_onMessageRecieved re-reads the
                // flag itself on every event.
                Client.onMessageRecieved += Client_onMessageRecieved;
                if (IsCooperate)
                {
                    // Coop_TimeOut must be in TimeSpan.Parse format. For example "00:00:30" gives
                    // a 30-second pause between polling passes. A malformed value throws before
                    // the thread is created, so the outbox is never polled.
                    ThreadTimeOut = TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("Coop_TimeOut", GlobalVariable.IdAcc));
                    // Marked as a background thread so its endless loop does not keep the process
                    // alive at exit.
                    var listeningThread = new Thread(ProcessAllOutboxMessagesThread) {IsBackground = true, Name = "CooperationOutboxCheckingThread"};
                    listeningThread.Start();

                    // The existing inbox is drained on the caller's thread before Initialize
                    // returns. The address book export follows, so the other program starts with
                    // current data.
                    ProcessAllInboxMessages();
                    ProcessAddressBook();
                }
            }
            catch (Exception e)
            {
                // Only the exception text and a fixed tag reach the user; this path writes nothing
                // to the log.
                MessageBox.Show(e.Message + " a:w:17");
            }
        }

        /// <summary>
        /// Runs on whichever thread Client raises the event on, and reprocesses the whole inbox
        /// each time.
        /// </summary>
        private static void Client_onMessageRecieved()
        {
            if (IsCooperate)
            {
                ProcessAllInboxMessages();
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Base folder for exported messages (&lt;IN_Path&gt;/&lt;MesGuid&gt;) and for the answer
        /// files addressBook.xml and messageState.xml.
        /// </summary>
        internal static string IN_Path
        {
            get { return Configurator.GetValueConfigurationLocalAcc("Coop_IN", GlobalVariable.IdAcc); }
        }

        /// <summary>
        /// Folder scanned by the polling thread for outbox message folders and for the four request
        /// files.
        /// </summary>
        internal static string OUT_Path
        {
            get { return Configurator.GetValueConfigurationLocalAcc("Coop_OUT", GlobalVariable.IdAcc); }
        }

        /// <summary>
        /// A missing, empty or whitespace value counts as disabled. Otherwise bool.Parse is used,
        /// which accepts "true"/"false" in any letter case but throws FormatException for values
        /// such as "1" or "yes".
        /// </summary>
        internal static bool IsCooperate
        {
            get
            {
                string VarCoopEnabled = Configurator.GetValueConfigurationLocalAcc("Coop_Enabled", GlobalVariable.IdAcc);
                return !String.IsNullOrWhiteSpace(VarCoopEnabled) && bool.Parse(VarCoopEnabled);
            }
        }

        /// <summary>
        /// Assigned only in Initialize when cooperation is enabled; otherwise it stays
        /// TimeSpan.Zero.
        /// </summary>
        private static TimeSpan ThreadTimeOut;

        /// <summary>
        /// Account filter passed to every message-header query in this class.
        /// </summary>
        private static uint LoginnedAccountID
        {
            get { return GlobalVariable.IdAcc.Value; }
        }

        #endregion

        #region Processing (IN)

        /// <summary>
        /// Exports every account returned by Account_Select(null) into the AddressBook table and
        /// overwrites IN_Path\addressBook.xml. If the query fails it throws; the error text may be
        /// empty when only the table is null. If the result has no rows, no file is written and any
        /// previous file stays as it was.
        /// </summary>
        private static void ProcessAddressBook()
        {
            if (!IsCooperate) return;
            // Column names expected in the account query result; each row's values are converted
            // with ToString, so DBNull becomes an empty string.
            const string dbAlias = "AliasFull";
            const string dbCompanyName = "FullName";
            const string dbEdrpou = "EDRPOU";
            const string dbFirstName = "Name";
            const string dbLastName = "FamilyName";
            const string dbMiddleName= "Patronymic";


            string err;
            var table = CSqlQuery.Account_Select(null, out err);
            // Either a null table or any error text aborts the export; callers on the polling
            // thread have this caught by the loop in ProcessAllOutboxMessagesThread.
            if (table == null || !string.IsNullOrWhiteSpace(err)) throw new Exception(err);
            if (table.Rows.Count > 0)
            {
                var ds = new DSMessage();
                foreach (DataRow row in table.Rows)
                {
                    var ab = ds.AddressBook.NewAddressBookRow();
                    ab.Alias = row[dbAlias].ToString();
                    ab.CompanyName = row[dbCompanyName].ToString();
                    ab.EDRPOU = row[dbEdrpou].ToString();
                    ab.FirstName = row[dbFirstName].ToString();
                    ab.LastName = row[dbLastName].ToString();
                    ab.MiddleName = row[dbMiddleName].ToString();
                    ds.AddressBook.AddAddressBookRow(ab);
                }
                // The IN folder is created on demand, so the export works even before any message
                // has been exported.
                if (!System.IO.Directory.Exists(IN_Path)) System.IO.Directory.CreateDirectory(IN_Path);
                ds.WriteXml(string.Format("{0}\\{1}", IN_Path, "addressBook.xml"));
            }
        }


        /// <summary>
        /// Answers a state request. Each string must be a GUID, and one bad line (for example a
        /// trailing blank line) makes new Guid throw FormatException before the query runs. Writes
        /// MesGuid, receiver alias and numeric state for each returned row to
        /// IN_Path\messageState.xml. Nothing is written when the query returns no rows.
        /// </summary>
        private static void ProcessMessageStates(List<string> guids)
        {
            if (!IsCooperate) return;
            const string dbMesGuid = "MesGuid";
            const string dbReciever = "AliasAcc";
            const string dbState = "IdStatusMes";


            string err;
            // The whole list goes to a single RefreshMessageStatus call, so one file answers all
            // requested messages.
            var table = CSqlQuery.RefreshMessageStatus(guids.ConvertAll(x => new Guid(x)), out err);
            if (table == null || !string.IsNullOrWhiteSpace(err)) throw new Exception(err);
            if (table.Rows.Count > 0)
            {
                var ds = new DSMessage();
                foreach (DataRow row in table.Rows)
                {
                    var ab = ds.MessageStates.NewMessageStatesRow();
                    ab.MesGuid = row[dbMesGuid].ToString();
                    // IdStatusMes is converted with Convert.ToInt32, which throws
                    // InvalidCastException if the column holds DBNull.
                    ab.MessageState = Convert.ToInt32(row[dbState]);
                    ab.Reciever = row[dbReciever].ToString();
                    ds.MessageStates.AddMessageStatesRow(ab);
                }
                if (!System.IO.Directory.Exists(IN_Path)) System.IO.Directory.CreateDirectory(IN_Path);
                // Overwrites any earlier answer file with the same name.
                ds.WriteXml(string.Format("{0}\\{1}", IN_Path, "messageState.xml"));
            }
        }

        /// <param name="path">Путь для сохранения прикрепленных файлов</param>
        private static void ProcessSaveAttach(string mesGuid, string attachGuid, string path)
        {
            // Writes the decrypted attachments of the message with GUID mesGuid into the folder
            // given by path, each under its stored NameFile. All failures, including a disabled
            // feature (early return), a missing header or a decryption error, end inside this
            // method. They are logged and swallowed and never reach the request loop.
            try
            {
                if (!IsCooperate) return;
                const string dbIdMes = "IdMesHead";
                const string dbIdAcc = "IdAcc";
                const string dbNameFile = "NameFile";
                const string dbAttKey = "ClientKey";
                const string dbhash = "AtGuid";

                string err;
                // The header lookup is by account and message GUID; only the first returned row is
                // used.
                var table = CSqlQuery.Coop_MessageHead_Select(LoginnedAccountID, mesGuid, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }

                // An unknown GUID is not treated as an error; nothing is written.
                if (table == null || table.Rows.Count == 0) return;
                var rowHead = table.Rows[0];
                // The numeric IdMesHead is what the attachment query needs, not the GUID.
                var idMes = Convert.ToUInt32(rowHead[dbIdMes]);

                err = string.Empty;
                var tableAtt = CSqlQuery.Attachments_Select(idMes, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }

                if (tableAtt != null && tableAtt.Rows.Count > 0)
                {
                    for (var i = 0; i < tableAtt.Rows.Count; i++)
                    {
                        var row = tableAtt.Rows[i];
                        var hash = row[dbhash].ToString();
                        // The target folder is created lazily and is checked again on every
                        // attachment.
                        if (!System.IO.Directory.Exists(path))
                            System.IO.Directory.CreateDirectory(path);
                        var attPath = row[dbNameFile].ToString();
                        // Target file is <path>\<NameFile>. Two attachments with the same file
                        // name overwrite each other in this folder.
                        attPath = string.Format("{0}\\{1}", path, attPath);
                        // The encrypted source lives in the client repository and is addressed by
                        // the header's IdAcc, the message GUID, the attachment's AtGuid and its
                        // file name.
                        var pathEnc = GlobalFunctionClient.ReturnPath(GlobalVariable.PathClientRepository,
                                                                      rowHead[dbIdAcc].ToString(), mesGuid, hash,
                                                                      row[dbNameFile].ToString());

                        // ClientKey is the per-attachment key handed to the decryptor; a DBNull
                        // value makes this cast throw.
                        var att_key = (byte[]) row[dbAttKey];

                        err = string.Empty;
                        GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out err);
                        if (err != null) 
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                              (err, LogLevel.Error, "LoggerGlobalProgram",
                                                               null, ""));
                            throw new Exception(err);
                        }

                        // Reads pathEnc, writes plaintext to attPath using
                        // GlobalVariable.BufferSize. On false, err holds the reason, which is
                        // logged and thrown, so the remaining attachments are skipped.
                        if (!GlobalFunction.DecryptInternalAtt(pathEnc, attPath, att_key, GlobalVariable.BufferSize, ref err, null, null))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                              (err, LogLevel.Error, "LoggerGlobalProgram",
                                                               null, ""));
                            throw new Exception(err);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // The outer catch logs the message a second time; the caller
                // (ProcessGetAttachByGuidRequest) never sees the exception.
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(
                                              GlobalFunction.SetLogMesDataBase
                                                  (e.Message, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
            }
        }

        /// <summary>
        /// Exports one message into &lt;IN_Path&gt;/&lt;MesGuid&gt;. The steps run in a fixed
        /// order: create the crypto provider, read the header, optionally read receiver states,
        /// recreate the folder, decrypt and verify each attachment, verify the message signature,
        /// write messageInfoCMS.xml, mark the header with 1, and write semafore.txt last. A reader
        /// therefore only sees the marker once everything else is on disk and recorded. VarNameFun
        /// is used only to enrich log text.
        /// </summary>
        private static ProcessInboxResults ProcessInboxMessage(string requestedMessageGuid = "", string VarNameFun="")
        {
            // Declared outside the try so the catch can tell whether a header was reached; 0 means
            // no rollback is attempted.
            var idMes = (uint) 0;
            var folderPath=string.Empty;
            try
            {
                string errMesCrypto;
                // The provider is created before the IsCooperate check, so a provider failure is
                // reported even when cooperation is off.
                var csp = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out errMesCrypto);

                if (csp == null)
                {                  
                    GlobalVariable.VarLog.Log(
                                          GlobalFunction.SetLogMesDataBase
                                              (errMesCrypto, LogLevel.Error, "LoggerGlobalProgram",
                                               null, ""));
                    throw new Exception(errMesCrypto);
                }
                // Reached only after a provider exists; nothing has been touched on disk or in the
                // database yet.
                if (!IsCooperate) return ProcessInboxResults.CooperateOff;
                const string dbIdMes = "IdMesHead";
                const string dbMessGuid = "MesGuid";
                const string dbAlias = "alias";
                const string dbIdAcc = "IdAcc";

                const string dbNameFile = "NameFile";
                const string dbAttKey = "ClientKey";
                const string dbhash = "AtGuid";

                string err;

                // requestedMessageGuid is passed as given; the default empty string is forwarded
                // to the query unchanged.
                var table = CSqlQuery.Coop_MessageHead_Select(LoginnedAccountID, requestedMessageGuid, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    // Query errors are extended with a tag, the caller name and the two query
                    // arguments before being logged and thrown.
                    err += " a:w:18:7"+Environment.NewLine+Environment.NewLine+GlobalFunction.IsValue(VarNameFun, string.Empty)+Environment.NewLine+Environment.NewLine
                        +"LoginnedAccountID == " + LoginnedAccountID + Environment.NewLine + Environment.NewLine + "requestedMessageGuid == " + GlobalFunction.IsValue(requestedMessageGuid, string.Empty);
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }
                // No header row returns EmptyList with idMes still 0, so no folder is created or
                // removed.
                if (table == null || table.Rows.Count == 0) return ProcessInboxResults.EmptyList;
                var rowHead = table.Rows[0];

                const string dbColumnAliasAcc_StateMess = "AliasAcc";
                DataTable dtStateMessGuid = null;
                //если известен гуид документа, то запрашиваем информацию по его статусу и записываем в отдельную таблицу, чтобы не выгружать информацию о статусах всех остальных документов
                if (!String.IsNullOrWhiteSpace(requestedMessageGuid))
                {
                     // A failure here is logged but not thrown, so the message is still exported;
                     // if the table is null, RecieversOUT simply stays empty.
                     dtStateMessGuid = CSqlQuery.RefreshMessageStatus(new List<Guid>() { new Guid(requestedMessageGuid) }, out err);
                    if (!String.IsNullOrWhiteSpace(err))
                    {
                        if (GlobalVariable.VarLog != null)
                            GlobalVariable.VarLog.Log(
                                                      GlobalFunction.SetLogMesDataBase
                                                      (err + " a:w:18:6" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                       null, ""));
                    }
                }

                //InboxMessage.Header

                idMes = Convert.ToUInt32(rowHead[dbIdMes]);
                // MesGuid text becomes the folder name; RemoveProcessedInboxMessage relies on the
                // same naming.
                var messGuid = rowHead[dbMessGuid].ToString();
                folderPath = string.Format("{0}/{1}", IN_Path, messGuid);
                // An existing folder from an earlier run is removed recursively, so stale
                // attachments or an old semafore.txt cannot survive into the new export.
                if (System.IO.Directory.Exists(folderPath)) System.IO.Directory.Delete(folderPath, true);
                System.IO.Directory.CreateDirectory(folderPath);
                // The file name matches the one the outbox scanner looks for, so both directions
                // use the same DSMessage XML layout.
                var messageInfoPath = string.Format("{0}/{1}", folderPath, "messageInfoCMS.xml");

                //InboxMessage.MessageIN
                var dsToCrypt = new DSMessage();
                var row = dsToCrypt.MessageIN.NewMessageINRow();


                row.MesGuid = rowHead[dbMessGuid].ToString();
                row.SenderName = rowHead[dbAlias].ToString();
                row.Topic = rowHead["Topic"].ToString();
                row.Body = rowHead["PostLetters"].ToString();
                // The sender certificate is copied as raw bytes; a DBNull column makes the cast
                // throw and sends the message down the rollback path.
                row.SenderCertificate = (byte[])rowHead["X509Certificate"];
                // TechInfo holds a serialized List<string>. Each entry becomes one TechInfo row,
                // and a DBNull column produces no rows.
                if(table!=null && table.Rows.Count>0 && table.Rows[0]["TechInfo"]!=DBNull.Value)
                foreach (var info in (List<string>)GlobalFunction.ByteArrayToObject((byte[])table.Rows[0]["TechInfo"]))
                {
                    var techInfo = dsToCrypt.TechInfo.NewTechInfoRow();
                    techInfo.Info = info;
                    dsToCrypt.TechInfo.AddTechInfoRow(techInfo);
                }
                

                dsToCrypt.MessageIN.AddMessageINRow(row);

                //InboxMessage.RecieversOUT
                if (dtStateMessGuid != null)
                {
                    // One RecieversOUT row per receiver returned by the state query, carrying
                    // alias and certificate bytes.
                    foreach (DataRow dr in dtStateMessGuid.Rows)
                    {
                        var subrow = dsToCrypt.RecieversOUT.NewRecieversOUTRow();
                        subrow.MesGuid = row.MesGuid;
                        subrow.RecieverName = dr[dbColumnAliasAcc_StateMess].ToString();
                        subrow.RecieverCertificate = (byte[])dr["X509Certificate"];
                        dsToCrypt.RecieversOUT.AddRecieversOUTRow(subrow);
                    }
                } 

                //InboxMessage.AttachedFileIn
                //InboxMessage.SignIn //signature on attachment

                err = string.Empty;
                 var tableAtt = CSqlQuery.Attachments_Select(idMes, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err + " a:w:18:5" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }

                if (tableAtt != null && tableAtt.Rows.Count > 0)
                {
                    for (var i = 0; i < tableAtt.Rows.Count; i++)
                    {
                        var rowAtt = tableAtt.Rows[i];
                        var hash = rowAtt[dbhash].ToString();
                        // Each attachment gets its own subfolder named by AtGuid, so attachments
                        // with the same file name do not collide. For example, two files called
                        // "act.pdf" land in <folder>\<AtGuid1>\act.pdf and
                        // <folder>\<AtGuid2>\act.pdf.
                        var path = string.Format("{0}\\{1}", folderPath, hash);
                        System.IO.Directory.CreateDirectory(path);
                        var attPath = rowAtt[dbNameFile].ToString();
                        attPath = string.Format("{0}\\{1}", path, attPath);
                        // Same repository addressing as in ProcessSaveAttach: header IdAcc,
                        // message GUID, AtGuid, file name.
                        var pathEnc = GlobalFunctionClient.ReturnPath(GlobalVariable.PathClientRepository,
                                                                      rowHead[dbIdAcc].ToString(), messGuid, hash,
                                                                      rowAtt[dbNameFile].ToString());

                        var attKey = (byte[])rowAtt[dbAttKey];

                        err = string.Empty;
                        // A failed decryption aborts the whole message; the catch deletes the
                        // partly written folder.
                        if (!GlobalFunction.DecryptInternalAtt(pathEnc, attPath, attKey, GlobalVariable.BufferSize, ref err, null, null))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err + " a:w:18:4" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }

                     
                        List<cSignerInfo> certs;
                        string errmes;
                        // The attachment signature is checked by message id and AtGuid. The signer
                        // list that comes back becomes SignIN rows for that attachment, and any
                        // verification failure rolls back the message.
                        if (!csp.SignVerifyDataAtt(idMes, hash, null, out certs, out errmes))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (errmes + " a:w:18:3" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(errmes);
                        }


                        // FileName is taken from the decrypted path, which equals the stored
                        // NameFile.
                        var subRow = dsToCrypt.AttachedFileIN.NewAttachedFileINRow();

                        subRow.AttachGuid = hash;
                        subRow.MesGuid = row.MesGuid;
                        subRow.FileName = Path.GetFileName(attPath);

                        dsToCrypt.AttachedFileIN.AddAttachedFileINRow(subRow);

                        // These SignIN rows carry the attachment's AtGuid, which separates them
                        // from the message-level signer rows added below with an empty AttachGuid.
                        foreach (var property_signInfo in certs)
                        {
                            var subRowSign = dsToCrypt.SignIN.NewSignINRow();

                            subRowSign.AttachGuid = hash;
                            subRowSign.MesGuid = row.MesGuid;
                            subRowSign.Certificate = property_signInfo.X509Cert.RawData;
                            subRowSign.CertifText = property_signInfo.X509Cert.Subject;

                            dsToCrypt.SignIN.AddSignINRow(subRowSign);
                        }
                    }
                }

                //InboxMessage.SignIn //only sender signature
                List<cSignerInfo> certs_signInfo;
                // Message-level signature verification by message id; its signers are recorded
                // with an empty AttachGuid.
                if (!csp.SignVerifyData(idMes, out certs_signInfo, out err))
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err + " a:w:18:2" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }


                foreach (var property_signInfo in certs_signInfo)
                {
                    var subRowSign = dsToCrypt.SignIN.NewSignINRow();

                    subRowSign.AttachGuid = string.Empty;
                    subRowSign.MesGuid = row.MesGuid;
                    subRowSign.Certificate = property_signInfo.X509Cert.RawData;
                    subRowSign.CertifText = property_signInfo.X509Cert.Subject;

                    dsToCrypt.SignIN.AddSignINRow(subRowSign);
                }

                // XML is written before the database mark. If the mark then fails, the catch
                // removes the folder, so no exported folder exists for a header left unmarked.
                dsToCrypt.WriteXml(messageInfoPath);

                err = string.Empty;
                // Passing 1 marks the header as handled, and this happens only after all files are
                // on disk. The failure path below passes 2 instead.
                CSqlQuery.Coop_MessageHead_UpdateAsTriggered(idMes, out err, 1);
                if (!string.IsNullOrEmpty(err))
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err + " a:w:18:1" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }

                // The marker goes in last; its presence tells the reader the folder is complete.
                File.WriteAllText(string.Format("{0}\\semafore.txt", folderPath), "complete");

                return ProcessInboxResults.Processed;
            }
            catch (Exception e)
            {
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(
                                              GlobalFunction.SetLogMesDataBase
                                              (e.Message + " a:w:18" + Environment.NewLine + Environment.NewLine + VarNameFun + Environment.NewLine + Environment.NewLine + "messID == " + idMes.ToString(), LogLevel.Error, "LoggerGlobalProgram",
                                               null, ""));
                // Rollback runs only if a header id was read. Failures before that (provider,
                // header query) return Fatal without touching disk or database.
                if (idMes > 0)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(folderPath))
                            System.IO.Directory.Delete(folderPath, true);

                        //подождем, чтобы наверняка закрыть все форм-сообщения, если вдруг они до сих пор открыты
                        Thread.Sleep(5000);

                        // A separate err declared in the catch block; it does not share a value
                        // with the one in the try block.
                        var err = string.Empty;
                        // Passing 2 records the failed export against this header.
                        CSqlQuery.Coop_MessageHead_UpdateAsTriggered(idMes, out err, 2);
                        if (!string.IsNullOrEmpty(err))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err + " a:w:18:20" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }
                        // Error means the message was cleaned up and marked; Fatal below means the
                        // cleanup itself failed or was not possible.
                        return ProcessInboxResults.Error;
                    }
                    catch (Exception e2)
                    {
                        if (GlobalVariable.VarLog != null)
                            GlobalVariable.VarLog.Log(
                                                      GlobalFunction.SetLogMesDataBase
                                                      (e2.Message + " a:w:18:21" + Environment.NewLine + Environment.NewLine + VarNameFun, LogLevel.Error, "LoggerGlobalProgram",
                                                       null, ""));
                    }
                }
                return ProcessInboxResults.Fatal;
            }
        }

        /// <summary>
        /// Batch export of every message returned by Coop_MessageAllSelect for the account, using
        /// the same folder layout and marker order as ProcessInboxMessage. There are three
        /// differences. The message signature is checked against the MessageCMS bytes in each row.
        /// Receiver states are fetched by message id for every message, and a failure there aborts.
        /// Attachment signatures are checked against the stored HashSignLet and the decrypted file.
        /// The first failing message stops the loop: earlier ones stay exported and marked 1, that
        /// one is removed and marked 2, and later ones wait for the next call.
        /// </summary>
        private static ProcessInboxResults ProcessAllInboxMessages()
        {
            // Holds the id of the row currently in progress, so the catch rolls back only that
            // message.
            var lastProccedInboxIdMes = (uint) 0;
            var folderPath = string.Empty;
            var errMesCrypto = string.Empty;
            var err = string.Empty;
            try
            {              
                // Unlike the single-message variant, the flag is checked before the crypto
                // provider is created.
                if (!IsCooperate) return ProcessInboxResults.CooperateOff;


                var csp = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out errMesCrypto);

                if (csp == null)
                {                  
                    GlobalVariable.VarLog.Log(
                                          GlobalFunction.SetLogMesDataBase
                                              (errMesCrypto, LogLevel.Error, "LoggerGlobalProgram",
                                               null, ""));
                    throw new Exception(errMesCrypto);
                }

                const string dbIdMes = "IdMesHead";

                const string dbMessGuid = "MesGuid";
                const string dbAlias = "alias";
                const string dbIdAcc = "IdAcc";

                const string dbNameFile = "NameFile";
                const string dbAttKey = "ClientKey";
                const string dbhash = "AtGuid";


                // The error check runs before the table is used; a null table with no error simply
                // skips the loop.
                var table = CSqlQuery.Coop_MessageAllSelect(LoginnedAccountID, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    err = err + Environment.NewLine + Environment.NewLine + " a:w:18:7/1";
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (err, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                    throw new Exception(err);
                }

                const string dbColumnAliasAcc_StateMess = "AliasAcc";
                DataTable dtStateMessGuid;


               
                if (table != null)
                    foreach (DataRow massageRow in table.Rows)
                    {
                        //Проходим по всем всоходящим сообщениям
                        lastProccedInboxIdMes = Convert.ToUInt32(massageRow[dbIdMes]);
                        // A fresh DSMessage per message keeps rows from one message out of the
                        // next message's XML.
                        var messDs=new DSMessage();
                        var messGuid = massageRow[dbMessGuid].ToString();

                        //Проверка ЭЦП
                        byte[] signData = null;
                        List<cSignerInfo> senderList = null;

                        // "as" yields null instead of throwing when MessageCMS is not a byte
                        // array.
                        var cms = massageRow["MessageCMS"] as byte[];
                        // The signers found in the CMS become message-level SignIN rows (empty
                        // AttachGuid). Failure throws and rolls this message back.
                        if (!csp.SignVerifyData(cms, ref signData, null, out senderList, out err, null))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err + " a:w:18:2/3", LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }

                        foreach (var property_signInfo in senderList)
                        {
                            var subRowSign = messDs.SignIN.NewSignINRow();

                            subRowSign.AttachGuid = string.Empty;
                            subRowSign.MesGuid = messGuid;
                            subRowSign.Certificate = property_signInfo.X509Cert.RawData;
                            subRowSign.CertifText = property_signInfo.X509Cert.Subject;

                            messDs.SignIN.AddSignINRow(subRowSign);
                        }




                        err = string.Empty;

                        // Receiver states are looked up by numeric id here. Any error text aborts,
                        // unlike the GUID-based lookup in ProcessInboxMessage, which only logs.
                        dtStateMessGuid = CSqlQuery.RefreshMessageStatus(lastProccedInboxIdMes, out err);
                        if (!string.IsNullOrWhiteSpace(err))
                        {
                            err += " a:w:18:6/1";
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err, LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }

                        // Each returned state row becomes a RecieversOUT entry carrying the
                        // receiver alias and certificate bytes.
                        foreach (DataRow dr in dtStateMessGuid.Rows)
                        {
                            var subrow = messDs.RecieversOUT.NewRecieversOUTRow();
                            subrow.MesGuid = massageRow["MesGuid"].ToString();
                            subrow.RecieverName = dr[dbColumnAliasAcc_StateMess].ToString();
                            subrow.RecieverCertificate = (byte[])dr["X509Certificate"];
                            messDs.RecieversOUT.AddRecieversOUTRow(subrow);
                        }

                        // Folder creation happens after signature and state checks, so a message
                        // failing those checks leaves no new folder behind.
                        folderPath = string.Format("{0}/{1}", IN_Path, messGuid);
                        if (System.IO.Directory.Exists(folderPath)) System.IO.Directory.Delete(folderPath, true);
                        System.IO.Directory.CreateDirectory(folderPath);

                        var mesagePath = string.Format("{0}/{1}", folderPath, "messageInfoCMS.xml");

                        var row = messDs.MessageIN.NewMessageINRow();

                        row.MesGuid = massageRow["MesGuid"].ToString();
                        row.SenderName = massageRow["alias"].ToString();
                        row.Topic = massageRow["Topic"].ToString();
                        row.Body = massageRow["PostLetters"].ToString();
                        row.SenderCertificate = (byte[]) massageRow["X509Certificate"];
                        // TechInfo rows are added only when the column is not DBNull.
                        if (massageRow["TechInfo"]!=DBNull.Value)
                        foreach (var info in (List<string>) GlobalFunction.ByteArrayToObject((byte[]) massageRow["TechInfo"]))
                        {
                            var techInfo = messDs.TechInfo.NewTechInfoRow();
                            techInfo.Info = info;
                            messDs.TechInfo.AddTechInfoRow(techInfo);
                        }
                           
                        messDs.MessageIN.AddMessageINRow(row);

                        err = string.Empty;
                        var tableAtt = CSqlQuery.Attachments_Select(lastProccedInboxIdMes, out err);
                        if (!string.IsNullOrEmpty(err))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err + " a:w:18:5/1", LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }

                        if (tableAtt != null && tableAtt.Rows.Count > 0)
                        {
                            for (var i = 0; i < tableAtt.Rows.Count; i++)
                            {
                                var rowAtt = tableAtt.Rows[i];
                                var hash = rowAtt[dbhash].ToString();
                                // Same per-attachment subfolder scheme as the single-message
                                // export: <folder>\<AtGuid>\<NameFile>.
                                var path = string.Format("{0}\\{1}", folderPath, hash);
                                System.IO.Directory.CreateDirectory(path);
                                var attPath = rowAtt[dbNameFile].ToString();
                                attPath = string.Format("{0}\\{1}", path, attPath);
                                var pathEnc = GlobalFunctionClient.ReturnPath(GlobalVariable.PathClientRepository,
                                                                              massageRow[dbIdAcc].ToString(), messGuid,
                                                                              hash, rowAtt[dbNameFile].ToString());

                                var attKey = (byte[]) rowAtt[dbAttKey];

                                err = string.Empty;
                                // Decryption must finish before the signature check below, because
                                // that check reads the plaintext file at attPath.
                                if (!GlobalFunction.DecryptInternalAtt(pathEnc, attPath, attKey, GlobalVariable.BufferSize, ref err, null, null))
                                {
                                    if (GlobalVariable.VarLog != null)
                                        GlobalVariable.VarLog.Log(
                                                                  GlobalFunction.SetLogMesDataBase
                                                                  (err + " a:w:18:4/1",
                                                                   LogLevel.Error, "LoggerGlobalProgram", null, ""));
                                    throw new Exception(err);
                                }

                                List<cSignerInfo> senderAttchList = null;
                                List<MesLogs> mesLogs = null;
                            
                                // HashSignLet is the stored signed hash for the attachment; "as"
                                // gives null for DBNull. SignVerifyAtt compares it with the
                                // decrypted file and returns the signers.
                                var hashedLetter = rowAtt["HashSignLet"] as byte[];
                                // mesLogs is passed as null.
                                if (!csp.SignVerifyAtt(hashedLetter, mesLogs, attPath, out senderAttchList, out err, null))
                                {
                                    if (GlobalVariable.VarLog != null)
                                        GlobalVariable.VarLog.Log(
                                                                  GlobalFunction.SetLogMesDataBase
                                                                  (err + " a:w:18:3/12", LogLevel.Error,
                                                                   "LoggerGlobalProgram", null, ""));
                                    throw new Exception(err);
                                }

                                var subRow = messDs.AttachedFileIN.NewAttachedFileINRow();

                                subRow.AttachGuid = hash;
                                subRow.MesGuid = messGuid;
                                subRow.FileName = Path.GetFileName(attPath);

                                messDs.AttachedFileIN.AddAttachedFileINRow(subRow);

                                // Attachment signers get the attachment's AtGuid so they can be
                                // told apart from message signers.
                                foreach (var property_signInfo in senderAttchList)
                                {
                                    var subRowSign = messDs.SignIN.NewSignINRow();

                                    subRowSign.AttachGuid = hash;
                                    subRowSign.MesGuid = messGuid;
                                    subRowSign.Certificate = property_signInfo.X509Cert.RawData;
                                    subRowSign.CertifText = property_signInfo.X509Cert.Subject;

                                    messDs.SignIN.AddSignINRow(subRowSign);
                                }
                            }
                        }

                        // Written before the database mark, for the same reason as in
                        // ProcessInboxMessage.
                        messDs.WriteXml(mesagePath);

                        err = string.Empty;
                        // Marked 1 per message inside the loop, so a later failure does not undo
                        // messages already exported.
                        CSqlQuery.Coop_MessageHead_UpdateAsTriggered(lastProccedInboxIdMes, out err, 1);
                        if (!string.IsNullOrEmpty(err))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (err + " a:w:18:1/1", LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(err);
                        }

                        // Completion marker, written last for each message folder.
                        File.WriteAllText(string.Format("{0}\\semafore.txt", folderPath), "complete");
                    }

                // Returned after the loop completes, whether or not any rows were exported.
                return ProcessInboxResults.EmptyList;
            }
            catch (Exception e)
            {
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(
                                              GlobalFunction.SetLogMesDataBase
                                              (e.Message + " a:w:18/1" + Environment.NewLine + Environment.NewLine + "IdMesHead == " + lastProccedInboxIdMes.ToString(), LogLevel.Error, "LoggerGlobalProgram",
                                               null, ""));

                // Cleanup applies only to the message that failed; folders of earlier messages in
                // this pass are kept.
                if (lastProccedInboxIdMes > 0)
                {
                    try
                    {
                        if (System.IO.Directory.Exists(folderPath)) System.IO.Directory.Delete(folderPath, true);

                        //подождем, чтобы наверняка закрыть все форм-сообщения, если вдруг они до сих пор открыты
                        Thread.Sleep(5000);

                        // Kept in its own variable so the rollback error does not overwrite err
                        // from the failed step.
                        var updateErr = string.Empty;
                        CSqlQuery.Coop_MessageHead_UpdateAsTriggered(lastProccedInboxIdMes, out updateErr, 2);
                        if (!string.IsNullOrEmpty(updateErr))
                        {
                            if (GlobalVariable.VarLog != null)
                                GlobalVariable.VarLog.Log(
                                                          GlobalFunction.SetLogMesDataBase
                                                          (updateErr + " a:w:18:20/1", LogLevel.Error, "LoggerGlobalProgram",
                                                           null, ""));
                            throw new Exception(updateErr);
                        }
                        return ProcessInboxResults.Error;
                    }
                    catch (Exception e2)
                    {
                        if (GlobalVariable.VarLog != null)
                            GlobalVariable.VarLog.Log(
                                                      GlobalFunction.SetLogMesDataBase
                                                      (e2.Message + " a:w:18:21/1", LogLevel.Error, "LoggerGlobalProgram",
                                                       null, ""));
                    }
                }
                // Reached when the failure happened before the first row or the rollback threw.
                return ProcessInboxResults.Fatal;
            }
        }

        #endregion

        #region Processing (OUT)

        #region Page
        /// <summary>
        /// Endless polling loop. It sleeps first, so the first pass comes one interval after
        /// Initialize. Each pass runs the outbox, then the address-book request, state request,
        /// message-by-GUID request and attachment-by-GUID request. An exception from one step skips
        /// the rest of that pass only; it is logged and the next pass starts after the next sleep.
        /// </summary>
        private static void ProcessAllOutboxMessagesThread()
        {
            while (true)
            {
                Thread.Sleep(ThreadTimeOut);
                try
                {
                    ProcessAllOutboxMessages();
                    ProcessAddressBookRequest();
                    ProcessMessageStatesRequest();
                    ProcessGetMessagebyGuidRequest();
                    ProcessGetAttachByGuidRequest();
                }
                catch (Exception e)
                {
                    if (GlobalVariable.VarLog != null)
                        GlobalVariable.VarLog.Log(
                                                  GlobalFunction.SetLogMesDataBase
                                                  (e.Message, LogLevel.Error, "LoggerGlobalProgram",
                                                   null, ""));
                }
            }
        }

        #region Запрос вложения по гуиду


        /// <summary>
        /// A request is signalled by OUT_Path\fileByGuidRequest.xml. Each GetAttByGuid row names a
        /// message GUID, an attachment GUID and a target folder, and is handed to
        /// ProcessSaveAttach. Those saves swallow their own errors, so the request file is deleted
        /// even if nothing was written. If ReadXml throws, the file stays, the exception goes to
        /// the polling loop, and the request is retried next pass.
        /// </summary>
        private static void ProcessGetAttachByGuidRequest()
        {
            string requestPath = string.Format("{0}\\{1}", OUT_Path, "fileByGuidRequest.xml");
            if (File.Exists(requestPath))
            {
                //прочитали запрос
                var ds = new DSMessage();
                ds.ReadXml(requestPath);

                if (ds != null && ds.GetAttByGuid != null && ds.GetAttByGuid.Count>0)
                {
                    foreach (DataRow row in ds.GetAttByGuid.Rows)
                    {
                        string mesGuid= ((DSMessage.GetAttByGuidRow) row).MesGuid;
                        string attGuid = ((DSMessage.GetAttByGuidRow)row).AttGuid;
                        string path = ((DSMessage.GetAttByGuidRow)row).Path;
                        // Rows are handled one after another; a failing save does not stop the
                        // following rows.
                        ProcessSaveAttach(mesGuid, attGuid, path);
                    }
                }

                //удаляем запрос
                File.Delete(requestPath);
            }
        }
        #endregion

        #region Запрос входящего сообщения по гуиду

        /// <summary>
        /// A request is signalled by OUT_Path\messByGuidRequest.xml. All GUIDs are collected first,
        /// then each is exported through ProcessInboxMessage, whose result is ignored. The request
        /// file is deleted after every GUID has been attempted, regardless of outcome.
        /// </summary>
        private static void ProcessGetMessagebyGuidRequest()
        {
            string requestPath = string.Format("{0}\\{1}", OUT_Path, "messByGuidRequest.xml");
            if (File.Exists(requestPath))
            {
                //прочитали запрос
                var ds = new DSMessage();
                ds.ReadXml(requestPath);

                var guids = new List<string>();

                if (ds != null && ds.GetMesByGuid != null && ds.GetMesByGuid.Count > 0)
                {
                    foreach (DataRow row in ds.GetMesByGuid.Rows)
                    {
                       guids.Add(((DSMessage.GetMesByGuidRow)row).MesGuid);
                    }
                }

                foreach (string mesGuid in guids)
                {
                    // An empty VarNameFun means log entries from these exports carry no caller
                    // name.
                    ProcessInboxMessage(mesGuid, "");
                }

                //удаляем запрос
                File.Delete(requestPath);
            }
        }
        #endregion

        #region Обработка адресной книги
 


        /// <summary>
        /// The existence of OUT_Path\addressBook.xml is the whole request; its contents are never
        /// read. The answer goes to IN_Path\addressBook.xml. If the export throws, the request file
        /// remains and is answered on a later pass.
        /// </summary>
        private static void ProcessAddressBookRequest()
        {
            string requestPath = string.Format("{0}\\{1}", OUT_Path, "addressBook.xml");
            if (File.Exists(requestPath))
            {
                //записали актуальную адресную книгу
                ProcessAddressBook();
                //удаляем запрос
                File.Delete(requestPath);
            }
        }
        #endregion

        #region Обработка запроса на статусы
        /// <summary>
        /// OUT_Path\messageState.xml holds one message GUID per line; the answer is written to
        /// IN_Path\messageState.xml. The request file is deleted only after the answer was produced
        /// without an exception.
        /// </summary>
        private static void ProcessMessageStatesRequest()
        {
            string requestPath = string.Format("{0}\\{1}", OUT_Path, "messageState.xml");
            if (File.Exists(requestPath))
            {
                //записали актуальные статусы сообщений
                ProcessMessageStates(new List<string>(File.ReadAllLines(requestPath)));
                //удаляем запрос
                File.Delete(requestPath);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Проверить, и если есть непереданные сообщения, то отправить на сервер
        /// </summary>
        private static void ProcessAllOutboxMessages()
        {
            // Repeats while ProcessOutboxMessage reports that a folder was sent and removed; each
            // repeat rescans OUT_Path from the start. The first false (nothing ready, unknown
            // receiver, or an error) ends this pass.
            do{}while (ProcessOutboxMessage());
        }


        /// <summary>
        /// Проверить, и если есть непереданное сообщение, то отправить на сервер
        /// </summary>
        private static bool ProcessOutboxMessage()
        {
            // Sends at most one ready outbox folder per call. A folder is ready when it contains
            // exactly one messageInfoCMS.xml and one semafore.txt; other folders are left for
            // later. Returns true only after an event was raised and the folder deleted. err is a
            // progress code updated as the steps advance and shown in the error message box, so
            // the box reveals which step was reached.
            int err = 0;
            try
            {
                if (!IsCooperate) return false;

                // A missing OUT folder makes GetDirectories throw, which ends in the message box
                // in the catch below.
                var folders = System.IO.Directory.GetDirectories(OUT_Path);

                foreach (string folder in folders)
                {
                    // Rechecked because a folder listed a moment ago can be gone by the time it is
                    // reached.
                    if (System.IO.Directory.Exists(folder))
                    {
                        var files = System.IO.Directory.GetFiles(folder, "messageInfoCMS.xml");
                        var systemfiles = System.IO.Directory.GetFiles(folder, "semafore.txt");
                        err = 1;
                        // The exact-name searches return 0 or 1 file each, so both must be present
                        // for the folder to count as complete.
                        if (systemfiles.Length == 1 && files.Length == 1)
                        {
                            var ds = new DSMessage();
                            try
                            {
                                // A read failure gets one retry after five seconds from an
                                // in-memory copy of the file. A second failure propagates to the
                                // outer catch, and the folder is tried again on the next pass.
                                ds.ReadXml(files[0]);
                            }
                            catch
                            {
                                //вторая попытка, вдруг еще писалось
                                Thread.Sleep(5000);
                                err = 100;

                                var stream = File.ReadAllBytes(files[0]);
                                using (var ms = new MemoryStream(stream))
                                {
                                    ds.ReadXml(ms);
                                }
                            }

                            err = 2;
                            // A new message takes precedence over a resend. If MessageOUT has a
                            // row and a subscriber exists, ResendMessageOUT in the same file is
                            // never examined.
                            if (ds.MessageOUT.Rows.Count > 0)
                            {
                                var massageRow = ds.MessageOUT.Rows[0] as DSMessage.MessageOUTRow;

                                if (massageRow != null)
                                {
                                    var outMessage = new CooperationOutMessageData();

                                    outMessage.PostLetters = massageRow.IsBodyNull() ? "" : massageRow.Body;
                                    outMessage.Topic = massageRow.IsTopicNull() ? "" : massageRow.Topic;
                                    outMessage.MesGuid = massageRow.IsMesGuidNull() ? "" : massageRow.MesGuid;
                                    // A missing MessageType defaults to 5; null body, topic and
                                    // GUID become empty strings.
                                    outMessage.IdTypeMes = (uint) (massageRow.IsMessageTypeNull() ? 5 : massageRow.MessageType);

                                    err = 3;

                                    outMessage.TechInfo = new List<string>();

                                    foreach (DSMessage.TechInfoRow row in ds.TechInfo.Rows)
                                    {
                                        outMessage.TechInfo.Add(row.Info);
                                    }


                                    err = 4;

                                    var recievers = new List<AddressInfo>();

                                    // Only receiver rows whose MesGuid matches the message row are
                                    // used, so stray rows in the file are ignored.
                                    foreach (DSMessage.RecieversOUTRow row in ds.RecieversOUT.Rows)
                                    {
                                        if (row.MesGuid == massageRow.MesGuid)
                                        {
                                            var reciever = new AddressInfo();
                                            if (!row.IsRecieverNameNull())
                                            {
                                                reciever.Name = row.RecieverName;
                                            }
                                            if (!row.IsRecieverCertificateNull())
                                            {
                                                reciever.Certificate = row.RecieverCertificate;
                                            }
                                            recievers.Add(reciever);
                                        }
                                    }

                                    err = 5;

                                    outMessage.RecieversCertificate = new List<X509Certificate2>();

                                    const string dbReciever = "X509Certificate";

                                    // A certificate embedded in the file is used as is. Otherwise
                                    // the alias is looked up with Coop_AccountSelectByAlias and
                                    // the first row's X509Certificate is used.
                                    foreach (AddressInfo addressInfo in recievers)
                                    {
                                        if (addressInfo.Certificate != null)
                                        {
                                            outMessage.RecieversCertificate.Add(GlobalFunction.ByteArrayToCertificate(addressInfo.Certificate));
                                        }
                                        else
                                        {
                                            var name = addressInfo.Name;
                                            string errmes = null;
                                            var table = CSqlQuery.Coop_AccountSelectByAlias(name, out errmes);
                                            // A null table aborts with the query error; an empty
                                            // table is handled below as an unknown receiver.
                                            if (table == null) throw new Exception(errmes);

                                            err = 6;
                                            if (table.Rows.Count > 0)
                                            {
                                                var byteCert = (byte[]) table.Rows[0][dbReciever];
                                                outMessage.RecieversCertificate.Add(GlobalFunction.ByteArrayToCertificate(byteCert));

                                            }
                                            else
                                            {
                                                //удалить
                                                err = 7;
                                                // The marker is deleted before the folder so that,
                                                // if the directory delete fails, the folder no
                                                // longer looks complete and is not picked up again.
                                                File.Delete(string.Format("{0}\\semafore.txt", folder));//удаляем файл закрытия
                                                try
                                                {
                                                    // One retry after five seconds; a second failure
                                                    // goes to the outer catch and message box.
                                                    System.IO.Directory.Delete(folder, true);
                                                }
                                                catch
                                                {
                                                    err = 77;
                                                    Thread.Sleep(5000);
                                                    if (System.IO.Directory.Exists(folder))
                                                        System.IO.Directory.Delete(folder, true);
                                                }
                                                err = 8;
                                               
                                                // Shown from the polling thread and blocks it until
                                                // dismissed. The message tells the user the alias
                                                // and message GUID, and that the document was
                                                // deleted and must be resent after fixing the
                                                // address book.
                                                MessageBox.Show("При взаємодії з іншим ПЗ виявлено помилку:"
                                                                  + "\nНе знайдено акаунта "+name+" для документа " + massageRow.MesGuid
                                                                  + "\n Перевірте вірність введених даних у адресній книзі та спробуйте надіслати документ ще раз. Документ автоматично був видалений");
                                                // Returning false ends the current outbox pass;
                                                // other ready folders wait for the next pass.
                                                return false;
                                            }
                                        }
                                    }

                                    err = 9;

                                    outMessage.attachments = new List<AttachData>();

                                    if (!massageRow.IsAttachesNull())
                                    {
                                        // Attaches is a '|'-separated list of GUIDs, each naming a
                                        // subfolder of the message folder. For example "g1|g2"
                                        // reads <folder>\g1 and <folder>\g2. Every file inside
                                        // becomes an AttachData with that GUID; a missing
                                        // subfolder is skipped, and a non-GUID entry makes
                                        // Guid.Parse throw.
                                        foreach (string attGuid in massageRow.Attaches.ToString().Split(new[] {'|'}))
                                        {
                                            //передаем как тяжелые файлы
                                            err = 10;
                                            var path = string.Format("{0}\\{1}", folder, attGuid);
                                            if (System.IO.Directory.Exists(path))
                                            {
                                                err = 11;
                                                foreach (string file in System.IO.Directory.GetFiles(path))
                                                {
                                                    //атачи не шифруются
                                                    outMessage.attachments.Add(new AttachData()
                                                        {
                                                            attGuid = Guid.Parse(attGuid),
                                                            Path = file,
                                                            FileName = Path.GetFileName(file)
                                                        });
                                                }
                                            }


                                        }
                                    }

                                    err = 12;
                                    // The handler runs synchronously. If it throws, the folder and
                                    // marker stay, the catch shows a message box, and the same
                                    // folder is tried again on the next pass.
                                    if (onNewOutMessage != null)
                                    {
                                        onNewOutMessage(outMessage);
                                        err = 13;

                                        // Removal follows the same marker-first order as the
                                        // unknown-receiver branch.
                                        File.Delete(string.Format("{0}\\semafore.txt", folder));//удаляем файл закрытия
                                        try
                                        {
                                            System.IO.Directory.Delete(folder, true);
                                        }
                                        catch
                                        {
                                            err = 14;
                                            Thread.Sleep(5000);
                                            if (System.IO.Directory.Exists(folder))
                                                System.IO.Directory.Delete(folder, true);
                                        }
                                        // Returning true makes ProcessAllOutboxMessages rescan for
                                        // the next ready folder.
                                        return true;
                                    }
                                }
                            }

                            // Reached when there is no MessageOUT row or no onNewOutMessage
                            // subscriber.
                            if (ds.ResendMessageOUT.Count > 0)
                            {
                                var resendMessageRow = ds.ResendMessageOUT.Rows[0] as DSMessage.ResendMessageOUTRow;

                                if (resendMessageRow != null)
                                {
                                    // A resend carries only the GUID, tech info and receiver
                                    // certificates. Body and topic are empty, and no attachments
                                    // or message type are set.
                                    var outMessage = new CooperationOutMessageData();

                                    outMessage.PostLetters = "";
                                    outMessage.Topic = "";

                                    outMessage.MesGuid = resendMessageRow.IsMesGuidNull() ? "" : resendMessageRow.MesGuid;

                                    outMessage.TechInfo = new List<string>();

                                    foreach (DSMessage.TechInfoRow row in ds.TechInfo.Rows)
                                    {
                                        outMessage.TechInfo.Add(row.Info);
                                    }

                                    var recievers = new List<AddressInfo>();

                                    // Receiver rows are filtered by the resend row's MesGuid, the
                                    // same way as for new messages.
                                    foreach (DSMessage.RecieversOUTRow row in ds.RecieversOUT.Rows)
                                    {
                                        if (row.MesGuid == resendMessageRow.MesGuid)
                                        {
                                            var reciever = new AddressInfo();
                                            if (!row.IsRecieverNameNull())
                                            {
                                                reciever.Name = row.RecieverName;
                                            }
                                            if (!row.IsRecieverCertificateNull())
                                            {
                                                reciever.Certificate = row.RecieverCertificate;
                                            }
                                            recievers.Add(reciever);
                                        }
                                    }

                                    outMessage.RecieversCertificate = new List<X509Certificate2>();

                                    const string dbReciever = "X509Certificate";

                                    // Certificates are resolved exactly as for a new message:
                                    // embedded bytes first, then lookup by alias.
                                    foreach (AddressInfo addressInfo in recievers)
                                    {
                                        if (addressInfo.Certificate != null)
                                        {
                                            outMessage.RecieversCertificate.Add(GlobalFunction.ByteArrayToCertificate(addressInfo.Certificate));
                                        }
                                        else
                                        {
                                            var name = addressInfo.Name;
                                            string errmes = null;
                                            var table = CSqlQuery.Coop_AccountSelectByAlias(name, out errmes);
                                            if (table == null) throw new Exception(errmes);


                                            if (table.Rows.Count > 0)
                                            {
                                                var byteCert = (byte[])table.Rows[0][dbReciever];
                                                outMessage.RecieversCertificate.Add(GlobalFunction.ByteArrayToCertificate(byteCert));

                                            }
                                            else
                                            {
                                                //удалить

                                                File.Delete(string.Format("{0}\\semafore.txt", folder));//удаляем файл закрытия
                                                try
                                                {
                                                    System.IO.Directory.Delete(folder, true);
                                                }
                                                catch
                                                {
                                                    Thread.Sleep(5000);
                                                    if (System.IO.Directory.Exists(folder))
                                                        System.IO.Directory.Delete(folder, true);
                                                }
                                                // Same blocking notice and deletion as for a new
                                                // message with an unknown receiver.
                                                MessageBox.Show("При взаємодії з іншим ПЗ виявлено помилку:"
                                                                  + "\nНе знайдено акаунта "+ name +" для документа " + resendMessageRow.MesGuid
                                                                  + "\n Перевірте вірність введених даних у адресній книзі та спробуйте надіслати документ ще раз. Документ автоматично був видалений");
                                                return false;
                                            }
                                        }
                                    }


                                    // With no resend subscriber the folder is kept and the scan
                                    // continues with the next folder.
                                    if (onResendOutMessage != null)
                                    {
                                        onResendOutMessage(outMessage);

                                        File.Delete(string.Format("{0}\\semafore.txt", folder));//удаляем файл закрытия
                                        try
                                        {
                                            System.IO.Directory.Delete(folder, true);
                                        }
                                        catch
                                        {
                                            Thread.Sleep(5000);
                                            if (System.IO.Directory.Exists(folder))
                                                System.IO.Directory.Delete(folder, true);
                                        }
                                        return true;
                                    }
                                }
                            }



                        }
                    }
                }

               
                // No folder was ready, or every ready folder lacked a subscriber for its kind of
                // message.
                return false;
            }
            catch (Exception e)
            {
                // Combines the exception text, a tag, the progress code and any inner exception
                // message. The box blocks the polling thread until dismissed.
                MessageBox.Show(e.Message + " a:w:19 err:" + err + (e.InnerException == null ? "" : Environment.NewLine + e.InnerException.Message + "a:w:19:inner"));
                return false;
            }
        }
        #endregion

        #region Удаление обработанного входящего из папки

        /// <summary>
        /// Deletes the exported folder &lt;IN_Path&gt;/&lt;messGuid&gt; once the other side is done
        /// with it. It does nothing when cooperation is off, and any IO error is swallowed. The
        /// folder is found only if messGuid.ToString() matches the MesGuid text used when the
        /// folder was created.
        /// </summary>
        public static void RemoveProcessedInboxMessage(Guid messGuid)
        {
            if (!IsCooperate) return;
            try
            {
                var folderPath = string.Format("{0}/{1}", IN_Path, messGuid.ToString());
                if (System.IO.Directory.Exists(folderPath)) System.IO.Directory.Delete(folderPath, true);
            }
            catch
            {            }
        }

        #endregion
    }
}
