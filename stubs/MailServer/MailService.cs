// Stands in for the exchange server: the IMailService operations the client (004 Client) calls, over the server's
// own database (same schema) through CSqlQuery, with the project's ICrypt for signatures and encryption.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using DataClasses;
using DataClasses.DataContracts;
using RenraDex;

namespace MailServer
{
    // Fault details go out so that the client reads the message of a fault (GlobalVariable.SessionExceptionTitle).
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class MailService : IMailService
    {
        /// <summary>Folder of the uploaded attachments (one file per attachment GUID).</summary>
        public static string StorageDir;
        public static readonly TimeSpan SessionTimeOut = TimeSpan.FromHours(1);
        static readonly ConcurrentDictionary<Guid, SessionInfoData> Sessions = new ConcurrentDictionary<Guid, SessionInfoData>();
        delegate DataTable VerSelect(object ver, out string err);

        /// <summary>The session of the id, else the fault the client reads as an ended session.</summary>
        static SessionInfoData Session(byte[] id)
        {
            SessionInfoData s;
            if (id == null || id.Length != 16 || !Sessions.TryGetValue(new Guid(id), out s) || DateTime.Now - s.GetDateTransaction() > SessionTimeOut)
                throw new FaultException(GlobalVariable.SessionExceptionTitle);
            s.UpdateDateTransaction();
            return s;
        }

        static uint Acc(byte[] id) { return (uint)Session(id).AccountID; }

        internal static T Need<T>(T value, string err)
        {
            if (value == null) throw new FaultException(err);
            return value;
        }

        static ResultData Result(string err)
        {
            return new ResultData { OperationResult = err == null ? ResultData.enResult.Ok : ResultData.enResult.Error, OperationDate = DateTime.Now, Comment = err };
        }

        public bool Ping() { return true; }

        public SessionInfoData GetSessionID(byte[] signedData) { return Login(signedData, null); }

        public SessionInfoData GetSessionIDEx(cLoginData loginData) { return Login(loginData.arrSignedData, loginData.mData); }

        /// <summary>
        /// The client signs one zero byte (ClientCrypt); the signer must be a registered account's certificate.
        /// The new session GUID goes back encrypted to the account's encryption certificate.
        /// </summary>
        static SessionInfoData Login(byte[] signed, LocalMachineData machine)
        {
            var res = new SessionInfoData { VerificationResult = CertificateStatus.Error, localMachineData = machine };
            byte[] content = null;
            List<cSignerInfo> signers;
            string err;
            if (signed == null || !GlobalVariable.ICryptCSP.SignVerify(signed, ref content, out signers, out err) || content == null
                || !content.SequenceEqual(new byte[1]) || signers == null || signers.Count != 1)
                return res;
            X509Certificate2 cert = signers[0].X509Cert;
            DataTable acc = CSqlQuery.IsAccountCertifacet(cert.RawData, out err);
            if (acc == null || acc.Rows.Count != 1 || !(acc.Rows[0]["X509CertificateEncrypt"] is byte[]))
                return res;
            if (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter)
            {
                res.VerificationResult = CertificateStatus.Overdue;
                return res;
            }
            DataRow row = acc.Rows[0];
            var enc = new X509Certificate2((byte[])row["X509CertificateEncrypt"]);
            Guid id = Guid.NewGuid();
            byte[] data;
            res.EncriptedSessionID = GlobalVariable.ICryptCSP.Encrypt(GlobalFunction.ObjectToByteArray(id), true, new X509Certificate2Collection(enc), out data, out err);
            if (res.EncriptedSessionID == null)
                return res;
            res.CryptoCertificate = enc.RawData;
            res.SessionID = id;
            res.AccountID = Convert.ToInt64(row["IdAcc"]);
            res.AccountData = new AccountData { Alias = row["AliasFull"].ToString(), SpaceID = Convert.ToInt64(GlobalFunction.IsValue(row["IdSp"], 0L)) };
            res.UpdateDateTransaction();
            res.VerificationResult = CertificateStatus.Fit;
            Sessions[id] = res;
            return res;
        }

        public bool CheckSession(byte[] SessionID, out string strError)
        {
            strError = string.Empty;
            try { return Session(SessionID) != null; }
            catch (FaultException) { strError = "Сесію не знайдено на сервері"; }
            return false;
        }

        public void CloseSession(byte[] SessionID)
        {
            SessionInfoData s;
            Sessions.TryRemove(Session(SessionID).SessionID, out s);
        }

        /// <summary>The version of the server's own database: no update is offered.</summary>
        public UpdateVersionData GetLastVersionInfo(byte[] SessionID)
        {
            Session(SessionID);
            string err;
            return new UpdateVersionData { LastVersion = Need(CSqlQuery.ReturnDBVersion(out err), err) };
        }

        /// <summary>Stands in for the licence server: access is always refused.</summary>
        public Dictionary<string, object> GetLicenAccountAccess(byte[] SessionID)
        {
            Session(SessionID);
            return new Dictionary<string, object> { { "IsAccess", false },
                { "StrRez1", "Сервер ліцензій недоступний: ліцензію облікового запису не підтверджено, доступ до створення та відправки ЕД не надано" }, { "StrRez2", string.Empty } };
        }

        static DataTable Pull(byte[] SessionID, VerSelect select, long? ver)
        {
            Session(SessionID);
            string err;
            DataTable t = Need(select(ver.HasValue ? (object)ver.Value : DBNull.Value, out err), err);
            if (string.IsNullOrEmpty(t.TableName)) t.TableName = "Table";
            return t;
        }

        public DataTable GetPersons(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.PersonsVer_Select, clientVers); }
        public DataTable GetAgents(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.AgentVer_Select, clientVers); }
        public DataTable GetSpaces(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.SpaceVer_Select, clientVers); }
        public DataTable GetAddressBook(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.AccountVer_Select, clientVers); }
        public DataTable GetHistoryCertif(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.HistoryCertifVer_Select, clientVers); }
        public DataTable GetHistoryCertifEncrypt(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.HistoryCertifEncryptVer_Select, clientVers); }
        public DataTable GetAccountGroups(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.AccGroupVer_Select, clientVers); }
        public DataTable GetAccountGroupList(byte[] SessionID, long? clientVers, Version clientVersion) { return Pull(SessionID, CSqlQuery.AccGrListVer_Select, clientVers); }

        /// <summary>
        /// Registers the message for each recipient (found by certificate). Recipients see it once all its
        /// attachments are uploaded (status Sending until then, Sended after).
        /// </summary>
        public ResultData CreateMessage(byte[] SessionID, MailMessageData message, Version clientVersion)
        {
            uint acc = Acc(SessionID);
            string err, guid = message.MessageGuid.ToString();
            if (message.CMS == null || message.RecieversList == null || message.RecieversList.Count < 1)
                throw new FaultException("ЕД без даних або без одержувачів");
            if (Need(CSqlQuery.FindMessageMesGuid(guid, DBNull.Value, out err), err).Rows.Count > 0)
                throw new FaultException("ЕД з GUID " + guid + " вже є на сервері");
            List<Guid> atts = message.AttachmentsGuids ?? new List<Guid>();
            var rec = new DataTable();
            foreach (string c in new[] { "IdAccReciever", "DateRecieve", "IdStatusMes", "IdMes" }) rec.Columns.Add(c, typeof(object));
            foreach (byte[] cert in message.RecieversList)
            {
                DataTable t = Need(CSqlQuery.AccountCertifacet_Select(cert, out err), err);
                if (t.Rows.Count != 1) throw new FaultException("Одержувача не знайдено на сервері: " + GlobalFunction.ByteArrayToCertificate(cert).Subject);
                rec.Rows.Add(t.Rows[0]["IdAcc"], DBNull.Value, atts.Count > 0 ? MessageStatus.Sending : MessageStatus.Sended);
            }
            var att = new DataTable();
            foreach (string c in new[] { "Path", "NameFile", "IsLoad", "AtGuid", "ClientKey", "HashSignLet", "AtEncriptedHash", "IdAt" }) att.Columns.Add(c, typeof(object));
            foreach (Guid g in atts) att.Rows.Add(Path.Combine(StorageDir, g.ToString("N")), g.ToString(), 1, g.ToString());
            DateTime now = DateTime.Now;
            Need(CSqlQuery.Message_Create(message.LogHistED, null, null, message.CMS, message.TypeMessageID, message.DateCreate, acc, null, guid, null, now, rec.Rows, att.Rows, null,
                message.IsDeliveryOrder, message.IsReadOrder, message.DBVersion, message.RedirectCMS, out err, acc), err);
            return new ResultData { OperationResult = ResultData.enResult.Ok, OperationDate = now };
        }

        /// <summary>A chunk of an attachment of the sender's message, checked against its MD5, written at its position.</summary>
        public ResultData SendAttachmentCheckSumMd5(byte[] SessionID, Guid AttachmentGuid, List<byte[]> data, long bytePosition, long bytesTotal, Version clientVersion, string VarCheckSumMd5)
        {
            uint acc = Acc(SessionID);
            string err;
            byte[] bytes = (data ?? new List<byte[]>()).SelectMany(x => x).ToArray();
            if (!string.Equals(GlobalFunction.GetHashMD5OfByte(bytes, out err), VarCheckSumMd5, StringComparison.OrdinalIgnoreCase))
                return Result("Контрольна сума частини вкладення не збігається");
            DataRow a = CSqlQuery.DBLoadLoadingAttaches(out err).Rows.Cast<DataRow>()
                .FirstOrDefault(r => r["AtGuid"].ToString() == AttachmentGuid.ToString() && Convert.ToUInt32(r["IdAcc"]) == acc);
            if (a == null)
                return Result("Вкладення " + AttachmentGuid + " не очікується");
            using (var f = new FileStream(a["Path"].ToString(), bytePosition == 0 ? FileMode.Create : FileMode.OpenOrCreate))
            {
                if (bytePosition > f.Length || bytePosition + bytes.Length > bytesTotal)
                    return Result("Неправильна позиція частини вкладення");
                f.Position = bytePosition;
                f.Write(bytes, 0, bytes.Length);
                f.SetLength(f.Position);
            }
            if (bytePosition + bytes.Length == bytesTotal)
            {
                uint head = Convert.ToUInt32(a["IdMesHead"]);
                if (!CSqlQuery.DBUpdateAttachmentStatus(Convert.ToUInt32(a["IdAt"]), false, out err)
                    || CSqlQuery.DBCheckMessageHeadAttachesIsLoad(head, out err) && !CSqlQuery.DBUpdateMesRecieversStatus(head, MessageStatus.Sended, out err))
                    return Result(err);
            }
            return Result(null);
        }

        /// <summary>The oldest message waiting for the account; it is handed out once (Sended -> Recieving).</summary>
        public MailMessageData GetNewInboxMessage(byte[] SessionID, Version clientVersion)
        {
            uint acc = Acc(SessionID);
            string err;
            uint count = CSqlQuery.DBGetNewInboxMessageHeadCount(acc, out err);
            DataTable t = CSqlQuery.DBGetNewInboxMessageHeadTopOne(acc, out err);
            if (t.Rows.Count == 0)
                return null;
            DataRow r = t.Rows[0];
            string guid = r["MesGuid"].ToString();
            if (!CSqlQuery.DBSetMesRecieversStatus(acc, guid, MessageStatus.Recieving, out err, MessageStatus.Sended))
                throw new FaultException(err);
            return new MailMessageData
            {
                MessageGuid = new Guid(guid), CMS = r["MessageCMS"] as byte[], RedirectCMS = r["RedirectCMS"] as byte[], LogHistED = r["LogHistED"] as byte[],
                DBVersion = r["DBVersion"] as string, IsDeliveryOrder = Convert.ToInt16(GlobalFunction.IsValue(r["IsDelivOrder"], 0)),
                IsReadOrder = Convert.ToInt16(GlobalFunction.IsValue(r["IsReadOrder"], 0)), TypeMessageID = Convert.ToUInt32(GlobalFunction.IsValue(r["IdTypeMes"], 0)),
                DateCreate = Convert.ToDateTime(GlobalFunction.IsValue(r["DateClient"], DateTime.MinValue)), DateRegistr = r["DateServer"] as DateTime?, MessageCount = count,
                AttachmentsGuids = Need(CSqlQuery.Attachments_Select(r["IdMesHead"], out err), err).Rows.Cast<DataRow>().Select(x => new Guid(x["AtGuid"].ToString())).ToList()
            };
        }

        /// <summary>Up to count bytes of an attachment of a message addressed to the account; null past its end.</summary>
        public byte[] GetAttachmentData(byte[] SessionID, Guid attachmentGuid, long offset, int count, Version clientVersion)
        {
            string err;
            DataRow a = CSqlQuery.DBGetAttachment(Acc(SessionID), attachmentGuid.ToString(), out err).Rows.Cast<DataRow>().FirstOrDefault();
            if (a == null || Convert.ToInt32(a["IsLoad"]) != 0)
                throw new FaultException("Вкладення " + attachmentGuid + " не знайдено");
            using (var f = File.OpenRead(a["Path"].ToString()))
            {
                if (offset >= f.Length)
                    return null;
                var buf = new byte[Math.Min(count, f.Length - offset)];
                f.Position = offset;
                return buf.Take(f.Read(buf, 0, buf.Length)).ToArray();
            }
        }

        public bool SetMessageStatusAsRecieved(byte[] SessionID, Guid messageGuid, Version clientVersion)
        {
            string err;
            return CSqlQuery.DBSetMesRecieversStatus(Acc(SessionID), messageGuid.ToString(), MessageStatus.Recieved, out err, MessageStatus.Recieving);
        }

        /// <summary>The sender's failed send (all its recipients) or a recipient's failed receipt (its own row).</summary>
        public bool SetMessageStatusAsError(byte[] SessionID, Guid messageGuid, string comment, Version clientVersion)
        {
            string err;
            uint acc = Acc(SessionID);
            Console.WriteLine("{0:s} account {1}, message {2}: {3}", DateTime.Now, acc, messageGuid, comment);
            return CSqlQuery.SetMessageStatusMesRecievers_Update(acc, messageGuid.ToString(), MessageStatus.Error, out err);
        }

        /// <summary>Hands the sender's message to the given recipients again.</summary>
        public bool ResendMessage(byte[] SessionID, Guid messageGuid, List<Guid> recieverGuid, Version clientVersion)
        {
            string err;
            uint acc = Acc(SessionID);
            return (recieverGuid ?? new List<Guid>()).All(g => CSqlQuery.SetMessageStatusResendMessage_Update(acc, messageGuid.ToString(), DBNull.Value, g.ToString(), MessageStatus.Sended, out err));
        }

        public bool UpdateMessageLog(byte[] SessionID, Guid messageGuid, List<byte[]> log, Version clientVersion)
        {
            string err;
            return CSqlQuery.DBUpdateMessageLog(Acc(SessionID), messageGuid.ToString(), log == null ? null : log.SelectMany(x => x).ToArray(), out err);
        }

        /// <summary>The recipients' statuses of the account's sent message.</summary>
        public List<MessageStatusData> GetMessageStatus(byte[] SessionID, Guid messageGuid, Version clientVersion)
        {
            string err;
            return Statuses(Need(CSqlQuery.DBGetMesRecieversStatus(Acc(SessionID), messageGuid.ToString(), out err), err), messageGuid);
        }

        /// <summary>The recipients' statuses of the account's sent messages.</summary>
        public List<MessageStatusData> GetMessagesStatus(byte[] SessionID, List<Guid> messageGuid, Version clientVersion)
        {
            string err;
            return Statuses(Need(CSqlQuery.DBGetMessagesRecieversStatus(Acc(SessionID), messageGuid.ConvertAll(g => g.ToString()), out err), err), null);
        }

        static List<MessageStatusData> Statuses(DataTable t, Guid? guid)
        {
            return t.Rows.Cast<DataRow>().Select(r => new MessageStatusData { MessageGuid = guid ?? new Guid(r["MesGuid"].ToString()),
                RecieverCertificate = r["X509Certificate"] as byte[], StatusID = Convert.ToInt32(r["IdStatusMes"]), DateRecieve = r["DateRecieve"] as DateTime? }).ToList();
        }

        public List<OnlineAccountData> GetOnlineAccounts(byte[] SessionID, Version clientVersion)
        {
            Session(SessionID);
            string err;
            return Sessions.Values.Where(s => DateTime.Now - s.GetDateTransaction() <= SessionTimeOut).GroupBy(s => s.AccountID).Select(g => new OnlineAccountData
            {
                AccountGuid = Need(CSqlQuery.Account_Select(g.Key, out err), err).Rows.Cast<DataRow>().Select(r => r["GuidAcc"].ToString()).FirstOrDefault(),
                LastCall = g.Max(s => s.AccountData.LastCall)
            }).ToList();
        }

        // Operations the client does not call.
        static Exception NotServed() { return new FaultException("Операція не підтримується"); }
        public DateTime GetServerTime(byte[] SessionID, Version clientVersion) { throw NotServed(); }
        public AttachmentStateData GetAttachmentState(byte[] SessionID, Guid AttachmentGuid, Version clientVersion) { throw NotServed(); }
        public ResultData SendAttachment(byte[] SessionID, Guid AttachmentGuid, List<byte[]> data, long bytePosition, long bytesTotal, Version clientVersion) { throw NotServed(); }
        public bool CancelMessageSending(byte[] SessionID, Guid messageGuid, Version clientVersion) { throw NotServed(); }
    }
}
