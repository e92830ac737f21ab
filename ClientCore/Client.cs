/*
 * Wraps a WCF channel to the mail service in static members, so the whole process shares one
 * proxy, one session id and one set of login credentials. StartSession builds the channel and
 * sends signed login data. When the certificate check returns Fit, it stores the decrypted session
 * id and the credentials used. Most request methods first call CheckRelogin, which pings the
 * server and opens a new session with the stored credentials when the id has been cleared; they
 * then forward the call with the session id and ClientVersion. A failure whose message matches the
 * session-timeout title clears the id and becomes a SessionException; other failures are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using RenraDex;
using Microsoft.Win32;
using System.Security.Policy;
using DataClasses;
using DataClasses.DataContracts;
using System.ServiceModel.Channels;
using System.Data;

namespace ClientCore
{
    /// <summary>
    /// Класс для доступа к удаленному интерфейсу с клиентской части
    /// Предоставляет функции для выполнени кода удаленно на сервере и для получения и отправки данных на сервер
    /// </summary>
    public class Client
    {
        /// <summary>
        /// Cache for ClientVersion; it stays null until the first read.
        /// </summary>
        private static Version _clientVersion;

        /// <summary>
        /// Computed once and cached for the life of the process as the lower of the database
        /// version and the FileVersion app setting. For example, database 2.1 and setting 2.3 give
        /// 2.1. This value is sent with most service calls.
        /// </summary>
        public static Version ClientVersion
        {
            get
            {
                if (_clientVersion == null)
                {
                    var DBVer = DBUpdater.Updater.Instance.GetVersion(GlobalVariable.StrConnect);
                    var ConfigVer = Version.Parse(System.Configuration.ConfigurationManager.AppSettings["FileVersion"]);
                    _clientVersion = DBVer > ConfigVer ? ConfigVer : DBVer;
                }
                return _clientVersion;
            }
        }

        
        /// <summary>
        /// Локальный экзмепляр прокси на сервис.
        /// </summary>
        static IMailService client;

        /// <summary>
        /// Хранит id сессии с сервером.
        /// </summary>
        static Byte[] _sesID;

        /// <summary>
        /// Credentials of the last successful StartSession, reused by CheckRelogin to open a new
        /// session without asking the user again.
        /// </summary>
        static ICrypt LoginedCrypt;
        static cDevice LoginedDevice;
        static X509Certificate2 LoginedCertificate;

        /// <summary>
        /// Builds a new channel factory on every call, from the binding section named httpBinding
        /// and the ServerAddress setting, and stores the channel in the static client field. Only
        /// CreateChannel is inside the try, so a bad address or binding name throws to the caller.
        /// If CreateChannel throws, a message box is shown and the field keeps its previous value,
        /// which is then returned.
        /// </summary>
        static IMailService CreateServiceClient()
        {
            System.ServiceModel.BasicHttpBinding httpBind = new System.ServiceModel.BasicHttpBinding("httpBinding");
            httpBind.UseDefaultWebProxy = true;

            EndpointAddress addr = new EndpointAddress(new Uri(Configurator.GetValueConfigurationLocalAllAcc("ServerAddress")));
            ChannelFactory<IMailService> factory = new ChannelFactory<IMailService>(httpBind, addr);

            try
            {
                client = factory.CreateChannel();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message + " a:w:16");
            }
            return client;
        }

        /// <summary>
        /// Null means no session; non-null bytes are the id sent with each service call.
        /// </summary>
        static Byte[] SessionGuid
        {
            get { return _sesID; }
            set { _sesID = value; }
        }

        static void ClearSessionGUID()
        {
            SessionGuid = null;
        }

        #region EVENTS

        /// <summary>
        /// Raised only by SetMessageRecievedIsTriger, synchronously on the caller's thread.
        /// </summary>
        public static event Action onMessageRecieved;

        #endregion

        /// <summary>
        /// Функция проверка доступности сессии на текущий момент. 
        /// </summary>
        /// <returns></returns>
        public static Boolean IsSessionCreated()
        {
            // Local check only; the server is not asked whether the session is still alive.
            if (SessionGuid != null)
                return true;
            return false;
        }
        /// <summary>
        /// Функция  проверок существования на сервере сессии прошлой.
        /// </summary>
        /// <returns></returns>
        public static Boolean IsSessionOpened(out string VarStrError)
        {
            VarStrError = string.Empty;
            // Returns the server's answer when the call succeeds. When there is no id or the call
            // throws, execution falls through to return false.
            if (IsSessionCreated())
            {
                try
                {
                    return client.CheckSession(SessionGuid, out VarStrError);
                }
                catch (Exception exc)
                {
                    VarStrError = "Нет связи с сервером: " + exc.Message;
                }
            }
            // Written on every path that reaches here, including the one after the catch above.
            VarStrError = "Сесія не створена";
            return false;
        }
        /// <summary>
        /// Запуск сессии
        /// </summary>
        /// <param name="cr">Объект вычислений ЭЦП</param>
        /// <param name="cdev">Объект устройства</param>
        /// <param name="certificate">Сертификат</param>
        /// <param name="VarStrErr">Формируемый текст ошибки</param>
        /// <returns></returns>
        public static SessionInfoData StartSession(ICrypt cr, cDevice cdev, X509Certificate2 certificate, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SessionInfoData result = null;
            try
            {
                // A fresh channel is made for each login attempt.
                CreateServiceClient();
                
                try
                {
                    LocalMachineData machine = new LocalMachineData();
                    // Machine details are best effort: any failure here is swallowed, and login
                    // goes on with whatever fields were already set.
                    try
                    {
                        machine.ApplicationPath = System.Windows.Forms.Application.ExecutablePath;
                        machine.MachineUserName = Environment.UserName;
                        machine.LocalMachineName = System.Net.Dns.GetHostName();
                        System.Net.IPAddress[] IPs = System.Net.Dns.GetHostAddresses(machine.LocalMachineName);
                        machine.LocalClientIPs = null;
                        List<System.Net.IPAddress> ips = new List<System.Net.IPAddress>();
                        if (IPs != null)
                        {
                            // Keeps IPv4 addresses; if none exist, the first address of any family
                            // is used. Example: one IPv6 and two IPv4 addresses give the two IPv4
                            // ones, while a lone IPv6 address is kept as it is.
                            foreach (var ip in IPs)
                                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                    ips.Add(ip);
                            if (ips.Count < 1 && IPs.Length > 0)
                                ips.Add(IPs[0]);
                        }
                        machine.LocalClientIPs = ips.ToArray();
                    }
                    catch
                    {
                    }
                    cLoginData dataForLogin = new cLoginData();
                    dataForLogin.mData = machine;
                    dataForLogin.arrSignedData = ClientCrypt.GetAuthInfo(cr, cdev, certificate);
                    result = client.GetSessionIDEx(dataForLogin);
                }
                catch (ActionNotSupportedException)
                {
                    // A server that does not support GetSessionIDEx gets the older call, with only
                    // the signed auth info and no machine data.
                    result = client.GetSessionID(ClientCrypt.GetAuthInfo(cr, cdev, certificate));
                }

                // Only a Fit result starts the session; any other status is returned to the caller
                // with no id or credentials stored.
                if (result.VerificationResult == CertificateStatus.Fit)
                {

                    // The session id arrives encrypted and is decrypted with the same crypto
                    // object and device used to sign the login.
                    result.DecryptSessionID(cr, cdev);
                    SessionGuid = result.SessionID.ToByteArray();
                    LoginedCertificate = certificate;
                    LoginedCrypt = cr;
                    LoginedDevice = cdev;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here with its message in VarStrErr. The result keeps whatever
                // value it had, which is null if no answer was received.
                VarStrErr = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Закрытие сессии
        /// </summary>
        public static void CloseSession()
        {
            // The id is cleared whether the server call succeeds or throws, and the channel is
            // then disposed in both cases.
            if (client != null)
            {
                try
                {
                    client.CloseSession(SessionGuid);
                    SessionGuid = null;
                }

                catch
                {
                    SessionGuid = null;
                }
                (client as IDisposable).Dispose();
            }
        }
        /// <summary>
        /// Просто отсылка пинга серверу. Используется когда уже Close вызвать нельзя.
        /// </summary>
        /// <returns>Возвращает флаг true для пинга, false для исключения</returns>
        public static Boolean Ping(out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {

                // Creates the channel lazily when no login has made one yet. Any failure,
                // including one during creation, returns false with its message.
                if (client == null)
                {
                    CreateServiceClient();
                }
                 return client.Ping();
            }
            catch (System.Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Получить от сервера информацию для проверки версии клиента и обновления
        /// </summary>
        /// <returns>Данные версии на сервере</returns>
        public static UpdateVersionData GetLastVersionInfo()
        {
            // Makes sure the server answers and a session exists before the call; throws if the
            // server is unreachable or re-login fails.
            CheckRelogin();
            try
            {
                // Unlike most calls here, ClientVersion is not sent.
                return client.GetLastVersionInfo(SessionGuid);
            }
            catch (Exception exc)
            {
                // Turns a session-timeout failure into a SessionException; any other exception is
                // rethrown on the next line.
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Разбивает входящий поток данных на части и преобразует во входящий формат
        /// </summary>
        /// <param name="data">входящий порток данных</param>
        /// <returns>Возвращает список блоков данных готовых для отсылки на сервер</returns>
        public static List<Byte[]> PrepareData(Byte[] data)
        {
            List<Byte[]> result = new List<byte[]>();

            // Chunks hold at most 1,000,000 bytes. Example: 2,500,000 bytes give three arrays of
            // 1,000,000, 1,000,000 and 500,000 bytes; an empty array gives an empty list.
            int chunkSize = 1000000;
            List<byte> tmpList = data.ToList();
            // Each pass copies the first chunk and then removes it from the working list, so the
            // loop ends when the list is empty.
            while (tmpList.Count > 0)
            {
                result.Add(tmpList.GetRange(0, Math.Min(tmpList.Count, chunkSize)).ToArray());
                tmpList.RemoveRange(0, Math.Min(tmpList.Count, chunkSize));
            }
            return result;
        }


        /// <summary>
        /// Получает с сервера СНВ.
        /// </summary>
        /// <returns></returns>
        public static DataTable HistoryCertifVer_Select(long? clientHistoryCertifVersio)
        {
            CheckRelogin();
            try
            {
                // The nullable version argument goes to the server as given, next to the session
                // id and ClientVersion; the other version-select methods below follow the same
                // pattern.
                return client.GetHistoryCertif(SessionGuid, clientHistoryCertifVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Получает с сервера СНВ.
        /// </summary>
        /// <returns></returns>
        public static DataTable HistoryCertifEncryptVer_Select(long? clientHistoryCertifEncryptVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetHistoryCertifEncrypt(SessionGuid, clientHistoryCertifEncryptVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Получает с сервера АБ.
        /// </summary>
        /// <returns></returns>
        public static DataTable AccountVer_Select(long? clientAdderssBookVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetAddressBook(SessionGuid, clientAdderssBookVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Получает с сервера текущее серверное время
        /// </summary>
        /// <returns></returns>
        public static DateTime GetServerTime()
        {
            CheckRelogin();
            try
            {
                return client.GetServerTime(SessionGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Получает с сервера информацию лицензии для клинта
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, object> GetLicenAccountAccess()
        {
            CheckRelogin();
            try
            {
                // ClientVersion is not sent with this call.
                return client.GetLicenAccountAccess(SessionGuid);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }


        /// <summary>
        /// Создание сообщения на сервере
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ResultData CreateMessage(MailMessageData message)
        {
            CheckRelogin();
            try
            {
                return client.CreateMessage(SessionGuid, message, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// There is no CheckRelogin here, so no ping or re-login happens and the current
        /// SessionGuid is sent as it is. The data is split by PrepareData, and bytePosition and
        /// bytesTotal go to the server unchanged.
        /// </summary>
        public static ResultData SendAttachment(Guid AttachmentGuid, Byte[] data, long bytePosition, long bytesTotal)
        {
            try
            {
                return client.SendAttachment(SessionGuid, AttachmentGuid, PrepareData(data), bytePosition, bytesTotal, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        public static ResultData SendAttachmentCheckSumMd5(Guid AttachmentGuid, Byte[] data, long bytePosition, long bytesTotal, string VarCheckSumMd5)
        {
            try
            {
                // Same as SendAttachment, with the MD5 checksum string sent as the last argument.
                return client.SendAttachmentCheckSumMd5(SessionGuid
                                        , AttachmentGuid
                                        , PrepareData(data)
                                        , bytePosition
                                        , bytesTotal
                                        , ClientVersion
                                        , VarCheckSumMd5);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Получние статуса вложения
        /// </summary>
        /// <param name="AttachmentGuid"></param>
        /// <returns></returns>
        public static AttachmentStateData GetAttachmentState(Guid AttachmentGuid)
        {
            CheckRelogin();
            try
            {
                return client.GetAttachmentState(SessionGuid, AttachmentGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Получить с сервера новые сообщения
        /// </summary>
        /// <returns></returns>
        public static MailMessageData GetNewInboxMessage()
        {
            CheckRelogin();
            try
            {
                return client.GetNewInboxMessage(SessionGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        
        /// <summary>
        /// Получить с сервера данные указанного вложения
        /// </summary>
        /// <param name="attachmentGuid"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static byte[] GetAttachmentData(Guid attachmentGuid, Int64 offset, Int32 count)
        {
            // Also runs without CheckRelogin; the server is asked for count bytes of the
            // attachment, starting at offset.
            try
            {
                return client.GetAttachmentData(SessionGuid, attachmentGuid, offset, count, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }


        /// <summary>
        /// Установка статуса письма как полученный.
        /// </summary>
        /// <param name="messageGuid"></param>
        /// <returns></returns>
        public static Boolean SetMessageStatusAsRecieved(Guid messageGuid)
        {
            // The answer is stored and returned after the try, so a failed call never returns a
            // value.
            Boolean rOut;
            CheckRelogin();
            try
            {
                rOut = client.SetMessageStatusAsRecieved(SessionGuid, messageGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
            return rOut;
        }

        public static void SetMessageRecievedIsTriger()
        {
            // CheckRelogin runs first even though no server call follows, so an unreachable server
            // throws before any handler runs.
            CheckRelogin();
            try
            {
                // Handlers run synchronously; an exception from a handler goes through the timeout
                // check and is then rethrown.
                if (onMessageRecieved != null) onMessageRecieved.Invoke();
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }

        }

        /// <summary>
        /// Установка статуса письма, как ошибочно принятое на локальной машине с комментарием.
        /// </summary>
        /// <param name="messageGuid"></param>
        /// <returns></returns>
        public static Boolean SetMessageStatusAsError(Guid messageGuid, string comment)
        {
            Boolean rOut;
            CheckRelogin();
            try
            {
                rOut = client.SetMessageStatusAsError(SessionGuid, messageGuid, comment, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
            return rOut;
        }

        /// <summary>
        /// Проверка статуса выполнения операций с сообщением
        /// </summary>
        /// <param name="messageGuid"></param>
        /// <returns></returns>
        public static List<MessageStatusData> GetMessageStatus(Guid messageGuid)
        {
            CheckRelogin();
            try
            {
                return client.GetMessageStatus(SessionGuid, messageGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Проверка статуса выполнения операций с сообщеним
        /// </summary>
        /// <param name="messageGuids"></param>
        /// <returns></returns>
        public static List<MessageStatusData> GetMessageStatus(List<Guid> messageGuids)
        {
            CheckRelogin();
            try
            {
                // The list overload uses the service's GetMessagesStatus call, sending all ids in
                // one request.
                return client.GetMessagesStatus(SessionGuid, messageGuids, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        public static DataTable PersonsVer_Select(long? clientVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetPersons(SessionGuid, clientVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        public static DataTable AgentVer_Select(long? clientVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetAgents(SessionGuid, clientVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Получение пространств
        /// </summary>
        /// <returns></returns>
        public static DataTable SpaceVer_Select(long? clientVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetSpaces(SessionGuid, clientVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Отмена запросов на операцию по сервиру.
        /// </summary>
        /// <param name="messageGuid"></param>
        /// <returns></returns>
        public static Boolean CancelMessageSending(Guid messageGuid)
        {
            CheckRelogin();
            try
            {
                return client.CancelMessageSending(SessionGuid, messageGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Проверяет не закончилась ли сессия пользователя
        /// </summary>
        /// <param name="exc"></param>
        private static void CheckIsSessionTimeOutException(Exception exc)
        {
            // Matches on the exact message text against the shared session-timeout title.
            if (exc.Message == GlobalVariable.SessionExceptionTitle)
            {
                // Clearing the id makes the next CheckRelogin open a new session.
                SessionGuid = null; ;
                // Thrown in place of the original exception, so the caller's rethrow is not
                // reached.
                throw new SessionException("Ваша сессія на сервері завершена. Спробуйте повторити операцію.");
            }
        }

        private static void CheckRelogin()
        {
            string Err = string.Empty;
            // Ping may create the channel if none exists yet.
            if (Ping(out Err))
            {
                if (SessionGuid == null)
                {
                    // Reuses the credentials stored by the last successful StartSession.
                    var result = StartSession(LoginedCrypt, LoginedDevice, LoginedCertificate, out Err);
                    // A null result or any status other than Fit leaves no session. StartSession's
                    // error text, when present, is appended after a blank line.
                    if (result == null || result.VerificationResult != CertificateStatus.Fit)
                    {
                        SessionGuid = null;
                        throw new Exception("Ваш сертифікат не пройшов перевірку на сервері, зверніться в службу підтримки" + (string.IsNullOrWhiteSpace(Err) ? string.Empty : Environment.NewLine + Environment.NewLine + Err));
                    }
                }
            }
            else
                throw new Exception("Зв'язок з сервером втрачено.");
        }

        public static List<OnlineAccountData> GetOnlineAccounts()
        {
            CheckRelogin();
            try
            {
                return client.GetOnlineAccounts(SessionGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Sends the message id with the list of receiver ids; the server's answer is returned as
        /// given.
        /// </summary>
        public static bool ResendMessage(Guid messageGuid, List<Guid> recieverGuid)
        {
            CheckRelogin();
            try
            {
                return client.ResendMessage(SessionGuid, messageGuid, recieverGuid, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        public static bool UpdateMessageLog(Guid messageGuid, byte[] log)
        {
            CheckRelogin();
            try
            {
                // The log is split into 1,000,000-byte chunks by PrepareData, like an attachment,
                // before it is sent.
                return client.UpdateMessageLog(SessionGuid, messageGuid, PrepareData(log), ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Follows the same re-login-then-forward pattern as the other version-select calls,
        /// passing the caller's version and ClientVersion.
        /// </summary>
        public static DataTable AccGroupVer_Select(long? clientVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetAccountGroups(SessionGuid, clientVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }

        public static DataTable AccGrListVer_Select(long? clientVersio)
        {
            CheckRelogin();
            try
            {
                return client.GetAccountGroupList(SessionGuid, clientVersio, ClientVersion);
            }
            catch (Exception exc)
            {
                CheckIsSessionTimeOutException(exc);
                throw exc;
            }
        }
    }
}
