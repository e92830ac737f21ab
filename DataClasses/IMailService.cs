using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;

namespace DataClasses
{




    // Interface agent for the service
    // Interface has attribute  [ServiceContract()]
    [ServiceContract()]
    public interface IMailService
    {
        ///// СЕРВЕРНЫЕ МЕТОДЫ ЭП /////

        /// Method response
        [OperationContract()]
        bool Ping();

        /// <summary>
        /// Метод получения идентификатора сессии.
        /// получает ключ электронной подписи от клиента, в ответ шифрует уникальный GUID сессии открытым ключем клиента.
        /// </summary>
        /// <param name="signedData">Зашифрованный мастер-ключ связи</param>
        /// <returns></returns>
        [OperationContract()]
        DataClasses.DataContracts.SessionInfoData GetSessionID(byte[] signedData);

        /// <summary>
        /// Метод получения идентификатора сессии.
        /// получает ключ электронной подписи от клиента, в ответ шифрует уникальный GUID сессии открытым ключем клиента.
        /// </summary>
        /// <param name="loginData">Данные для авторизации в сервисе</param>
        /// <returns></returns>
        [OperationContract()]
        DataClasses.DataContracts.SessionInfoData GetSessionIDEx(DataClasses.DataContracts.cLoginData loginData);


        /// Method to obtain the latest version of the client installation package
        [OperationContract()]
        DataClasses.DataContracts.UpdateVersionData GetLastVersionInfo(Byte[] SessionID);

        /// Method session closures (client emits to end communications) and checks the integrity of the session
        [OperationContract()]
        void CloseSession(Byte[] SessionID);



        /// Creates a message based on the data stored in the object [mailMessage]
        [OperationContract()]
        DataClasses.DataContracts.ResultData CreateMessage(Byte[] SessionID, DataClasses.DataContracts.MailMessageData message, Version clientVersion);

        /// Method for receiving  the state attachments
        [OperationContract()]
        DataClasses.DataContracts.AttachmentStateData GetAttachmentState(Byte[] SessionID, Guid AttachmentGuid, Version clientVersion);

        /// message sent  attachment
        [OperationContract()]
        DataClasses.DataContracts.ResultData SendAttachment(Byte[] SessionID, Guid AttachmentGuid, List<Byte[]> data, long bytePosition, long bytesTotal, Version clientVersion);
        
        /// Method is called by the client to transmit  a message attachment (with check on the checksum)
        [OperationContract()]
        DataClasses.DataContracts.ResultData SendAttachmentCheckSumMd5(Byte[] SessionID, Guid AttachmentGuid, List<Byte[]> data, long bytePosition, long bytesTotal, Version clientVersion, string VarCheckSumMd5);

        /// Get Server Time Method
        [OperationContract()]
        DateTime GetServerTime(Byte[] SessionID, Version clientVersion);

        /// Method Acquisition user permissions for the account / enterprise

        [OperationContract()]
        Dictionary<string, object> GetLicenAccountAccess(Byte[] SessionID);

        /// Method to retrieve a message addressed to this client
        [OperationContract()]
        DataClasses.DataContracts.MailMessageData GetNewInboxMessage(Byte[] SessionID, Version clientVersion);

        /// Method to receive data appendix
        [OperationContract()]
        Byte[] GetAttachmentData(Byte[] SessionID, Guid attachmentGuid, long offset, int count, Version clientVersion);
        
        /// Method to keep the message received by the client
        [OperationContract()]
        bool SetMessageStatusAsRecieved(Byte[] SessionID, Guid messageGuid, Version clientVersion);

        /// Method to keep the message received by the client with an error
        [OperationContract()]
        bool SetMessageStatusAsError(Byte[] SessionID, Guid messageGuid, string comment, Version clientVersion);

        /// Method to retrieve the status messages
        [OperationContract()]
        List<DataClasses.DataContracts.MessageStatusData> GetMessageStatus(Byte[] SessionID, Guid messageGuid, Version clientVersion);

        /// Method to retrieve the status of several messages
        [OperationContract()]
        List<DataClasses.DataContracts.MessageStatusData> GetMessagesStatus(Byte[] SessionID, List<Guid> messageGuid, Version clientVersion);


        /// Метод получения истории сертификата
        [OperationContract()]
        DataTable GetHistoryCertif(Byte[] SessionID,long? clientHistoryCertifVersio, Version clientVersion);

        /// Метод получения истории сертификата зашифрования
        [OperationContract()]
        DataTable GetHistoryCertifEncrypt(Byte[] SessionID, long? clientHistoryCertifEncryptVersio, Version clientVersion);

        /// Метод получения адресной книги
        [OperationContract()]
        DataTable GetAddressBook(Byte[] SessionID, long? clientAdderssBookVersion, Version clientVersion);

        /// <summary>
        /// Метод получения списка сотрудников
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="clientVers"></param>
        /// <param name="clientVersion"></param>
        /// <returns></returns>
        [OperationContract()]
        DataTable GetPersons(Byte[] SessionID, long? clientVers, Version clientVersion);

        /// <summary>
        /// Метод получения списка предприятий
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="clientVers"></param>
        /// <param name="clientVersion"></param>
        /// <returns></returns>
        [OperationContract()]
        DataTable GetAgents(Byte[] SessionID, long? clientVers, Version clientVersion);
        
        /// <summary>
        /// Метод получения списка национальностей
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="clientVers"></param>
        /// <param name="clientVersion"></param>
        /// <returns></returns>
        [OperationContract()]
        DataTable GetSpaces(Byte[] SessionID, long? clientVers, Version clientVersion);

        /// <summary>
        /// Метод проверки валидности вернутого сессионного ID. 
        /// </summary>
        /// <param name="SessionID"></param>
        /// <returns></returns>
        [OperationContract()]
        bool CheckSession(Byte[] SessionID, out string strError);

        // Method to cancel a message send
        [OperationContract()]
        bool CancelMessageSending(Byte[] SessionID, Guid messageGuid, Version clientVersion);

        // Method to reset the message
        [OperationContract()]
        bool ResendMessage(Byte[] SessionID, Guid messageGuid, List<Guid> recieverGuid, Version clientVersion);

        // Method to obtain the online status of users in the account
        [OperationContract()]
        List<DataClasses.DataContracts.OnlineAccountData> GetOnlineAccounts(Byte[] SessionID, Version clientVersion);

        // Метод обновления протока обработки сообщения
        [OperationContract()]
        bool UpdateMessageLog(Byte[] SessionID, Guid messageGuid, List<Byte[]> log, Version clientVersion);

        /// Метод получения групп учетных записей.
        [OperationContract()]
        DataTable GetAccountGroups(Byte[] SessionID, long? clientVers, Version clientVersion);

        /// Метод получения вхождения учетных записей в группу.
        [OperationContract()]
        DataTable GetAccountGroupList(Byte[] SessionID, long? clientVers, Version clientVersion);

    }
}
