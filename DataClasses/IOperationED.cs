using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ValroLor;
using RenraDex;
using NLog;
using System.ServiceModel;
using Ionic.Zip;
using System.Data;
using System.Data.SqlClient;
using DataClasses.DataContracts;


namespace DataClasses
{
    /// <summary>
    /// Progress callback; the label and progress bar are passed by name, so the handler has to look
    /// the controls up by those strings.
    /// </summary>
    public delegate void ProgressBarOperationEDEventHandler(string VarCaptionText, int VarProgressBarIncrement, string VarNameObjLabel, string VarNameObjProgressBar);
    /// <summary>
    /// Client-side operations on electronic documents: signing, encryption, verification, local
    /// saving and exchange with the server. Most methods report failure as false or null and fill
    /// an out error string instead of throwing, so callers must check both. Many members take a
    /// DSLogHistED and a list of MesLogs, which collect a per-message processing log that the
    /// method appends to.
    /// </summary>
    public interface IOperationED
    {
        /// <summary>
        /// Name of Label object  - "текущая операция"
        /// </summary>
        string NameObjLabel{get;set;}
        /// <summary>
        /// Name of ProgressBar  object  - "Ход выполнения процесса"
        /// </summary>
        string NameObjProgressBar { get; set; }
        /// <summary>
        /// Событие изменения хода выполнения процесса
        /// </summary>
        event ProgressBarOperationEDEventHandler ProgressBarOperationEDEvent;

        /// <summary>
        /// Выполняет открытие указанного файла
        /// </summary>
        /// <param name="VarItemAtt">имя вложения</param>
        /// <param name="VarStrErr">строка ошибки, если не выполнится</param>
        /// <returns>True или False</returns>
        bool OpenViewFile(uint VarIdMesHead, ListViewItem VarItemAtt, string VarMesGuid, DSMessage VarDSMessage, out string VarStrErr);
        /// <summary>
        /// Процедура отображения подписаного вложения (файла) ЭСП
        /// </summary>
        /// <param name="VarIdMesHead">Код сообщения</param>
        /// <param name="VarAtGuid">Код вложения</param>
        /// <param name="VarStrErr"></param>
        /// <returns>True or false</returns>
        bool ViewSignAttED(uint? VarIdMesHead, string VarAtGuid, out string VarStrErr);
        /// <summary>
        /// Выполняет формирование списка сертификатов с помощью которых производилась подпись документа
        /// </summary>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        bool FindcDeviceCertificateVerif(DSGlobal VarDSGlobal, out string VarStrErr);
        /// <summary>
        /// Выполняет ответ для одного или нескольких выбранных писем 
        /// </summary>
        /// <param name="VarListSelectED">Коллекция писем для ответа</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <returns></returns>
        bool ReplySelectED(List<SelectED> VarListSelectED, out string VarStrErr);
        /// <summary>
        /// Выполняет тот же самый или ответ для одного или нескольких выбранных писем 
        /// </summary>
        /// <param name="VarListSelectED"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        bool ReplySelectED(List<SelectED> VarListSelectED, DSGlobal VarDSGlobal, int VarIsTypeSend, int VarIsAddFile, int VarIsDelivOrder, int VarIsReadOrder, DSLogHistED VarLogHistED, string VarListReciever, int VarIsHashSignLetAtt, out string VarStrErr);
        /// <summary>
        /// Выполняет отправку в виде отдельного сообщения - Уведомления о доставке
        /// </summary>
        /// <param name="VarDelivOrderDSMessage">DS сообщения Уведомления о доставке</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        bool SendMessageDelivOrder(DSMessage VarDelivOrderDSMessage, out string VarStrErr, out string VarstrVeirfyStatus, List<MesLogs> VarListMesLogs, uint VarIdTypeMes = 5);
        /// <summary>
        /// Выполняет отправку в виде отдельного сообщения - Уведомления о получении
        /// </summary>
        /// <param name="VarReadOrderDSMessage">DS сообщения Уведомления о получении</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        bool SendMessageReadOrder(DSMessage VarReadOrderDSMessage, out string VarStrErr, out string VarstrVeirfyStatus, List<MesLogs> VarListMesLogs, uint VarIdTypeMes = 5);
        /// <summary>
        /// Метод выполнения формирования списка согласования.
        /// </summary>
        /// <param name="VarDSGlobal">DS Глобальных переменных</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        bool AddAccListSignet(ref DSGlobal VarDSGlobal, DSLogHistED VarLogHistED, out string VarStrErr);
        /// <summary>
        /// Выполняет инициализацию передачи информации также заполняет в форму dsEdit
        /// </summary>
        /// <param name="VarMessageCMSSql">блок подписанного сообщения без приложения (для сохранения в БД)</param>
        /// <param name="VarByteCMSDecrypt">блок расшифрованного сообщения с присоединеными файлами</param>
        /// <param name="VarIdMesHead">Идентификатор ED</param>
        /// <param name="VarRecievers">список получателей сообщения</param>
        /// <param name="VarDSMessage"></param>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarStrErr"></param>
        /// <param name="VarDateServer">Время сервера</param>
        /// <param name="VarInputNumED">Входящий номер</param>
        /// <param name="VarIsDelivOrder">указывает увдомление о доставке (или 1 или 0)</param>
        /// <param name="VarIsReadOrder">указывает увдомление о получении (или 1 или 0)</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarTypeMessage">Тип сообщения</param>
        /// <param name="VarPostLetters"></param>
        /// <param name="VarTopic"></param>
        /// <param name="VarDateClient"></param>
        /// <param name="VarListReciever"></param>
        /// <param name="VarcSignerInfo"></param>
        /// <param name="VarIdDirTree"></param>
        /// <param name="VarIdGlobalRef"></param>
        /// <param name="VarIdAccSender"></param>
        /// <param name="VarLog"></param>
        /// <param name="VarLogHistED"></param>
        /// <returns></returns>
        bool MyInitializeED(out byte[] VarMessageCMSSql, out byte[] VarByteCMSDecrypt, uint? VarIdMesHead, out DataTable VarRecievers, ref DSMessage VarDSMessage, ref DSGlobal VarDSGlobal, out string VarStrErr, out DateTime? VarDateServer, out string VarInputNumED, out int VarIsDelivOrder, out int VarIsReadOrder, out uint? VarIdTypeMes, out string VarTypeMessage, out string VarPostLetters, out string VarTopic, out DateTime? VarDateClient, out string VarListReciever, out List<cSignerInfo> VarcSignerInfo, out uint? VarIdDirTree, out uint? VarIdGlobalRef, out uint? VarIdAccSender, NLog.Logger VarLog, DSLogHistED VarLogHistED);
        /// <summary>
        /// Метод выполнения переречислению (метод перечисления мы получает из класса Const.DictionaryLocalization)
        /// </summary>
        /// <param name="VarIsGetTimeStampServer">Получать или нет время сервера</param>
        /// <param name="VarDateTimeStampServer"></param>
        /// <param name="VarIsTypeSend"> Тип Ответа или Пересылки</param>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarDSMessage"></param>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarStrErr"></param>
        /// <param name="VarDateServer">Время сервера</param>
        /// <param name="VarInputNumED">Входящий номер</param>
        /// <param name="VarIsDelivOrder">указывает увдомление о доставке (или 1 или 0)</param>
        /// <param name="VarIsReadOrder">указывает увдомление о получении (или 1 или 0)</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarTypeMessage">Тип сообщения</param>
        /// <param name="VarPostLetters"></param>
        /// <param name="VarTopic"></param>
        /// <param name="VarDateClient"></param>
        /// <param name="VarListReciever"></param>
        /// <param name="VarcSignerInfo"></param>
        /// <param name="VarIsAddFile"></param>
        /// <param name="VarLog"></param>
        /// <param name="VarLogHistED"></param>
        /// <returns></returns>
        bool MyInitializeForwardED(bool VarIsGetTimeStampServer, out DateTime? VarDateTimeStampServer, int VarIsTypeSend, uint? VarIdMesHead, ref DSMessage VarDSMessage, ref DSGlobal VarDSGlobal, out DataTable VarSelectAccReciever, out string VarStrErr, out DateTime? VarDateServer, out string VarInputNumED, out int VarIsDelivOrder, out int VarIsReadOrder, out uint? VarIdTypeMes, out string VarTypeMessage, out string VarPostLetters, out string VarTopic, out DateTime? VarDateClient, out string VarListReciever, out List<cSignerInfo> VarcSignerInfo, int VarIsAddFile, NLog.Logger VarLog, DSLogHistED VarLogHistED);
        /// <summary>
        /// метод получения и вывода Сертификата для визуализации.
        /// </summary>
        /// <param name="VarCertificate">Последний сертификат в цепочке проверки указанного сертификата </param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <returns></returns>
        bool ViewCert(object VarCertificate, out string VarStrErr);
        /// <summary>
        /// метод выполнения расшифровывания вложения
        ///  </summary>
        /// <param name="VarDataAtt">Криптоблок вложения</param>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <returns></returns>
        bool DecryptAtt(byte[] VarDataAtt, List<MesLogs> VarListMesLogs, string VarPathSourceFile, string VarPathDestFile, out string VarStrErr, DSLogHistED VarLogHistED, int VarBufSize = GlobalVariable.BufferSize);
        /// <summary>
        /// метод выполнения расшифровывания данных
        /// </summary>
        /// <param name="VarData">Криптоблок данных</param>
        /// <param name="VarDecryptData">Структура данных</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarLogHistED"></param>
        /// <returns></returns>
        bool DecryptData(byte[] VarData, out byte[] VarDecryptData, out string VarStrErr, List<MesLogs> VarListMesLogs = null, DSLogHistED VarLogHistED = null);
        /// <summary>
        /// Процедура сохранения данных в базу (запись письма с вложениями)
        /// </summary>
        /// <param name="VarTypeSaveED">Тип сохранения (подтверждения или ответа)</param>
        /// <param name="VarCertificateEncrypt">сертификат зашифрования из коллекции сертификатов сообщения</param>
        /// <param name="VarIdMesHead">Идентификатор сообщения</param>
        /// <param name="VarIdDirTree">Identifier of directorys</param>
        /// <param name="VarDSMessage">DS сообщения</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarDateClient">Системная дата</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarPostLetters">Состояние сообщения</param>
        /// <param name="VarTopic">Тема письма</param>
        /// <param name="VarIsDelivOrder">Уведомление о доставке или нет (0 или 1)</param>
        /// <param name="VarIsReadOrder">Уведомление о получении или нет  (0 или 1)</param>
        /// <param name="VarStrReciever">Строка получателей</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarSignMessageCMSXML">блок подписанного сообщения с присоединеными файлами</param>
        /// <param name="VarstrVeirfyStatus">строка сотояния проверки подписи</param>
        /// <param name="VarDeleteListIdAccReciever">строка Id получателей (для откатывания сожранения)</param>
        /// <param name="VarDeleteListAtGuid">Строка файлов для удаления (для откатывания сохранения)</param>
        /// <param name="VarDeleteListIdSignLet">строка Id подписей (для откатывания сохранения)</param>
        /// <param name="VarIsHashSignLetAtt"> включает или выключает режим формирования хэш сообщение и вложений (1 или 0)</param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarInputNumED">Входящий номер</param>
        /// <param name="VarTechInfo">Доп. информация о сообщении (в XML-формате)</param>
        /// <returns></returns>


        bool SaveMessageDataBase(int VarTypeSaveED, object VarCertificateEncrypt, ref uint? VarIdMesHead, uint? VarIdDirTree, DSMessage VarDSMessage, DSGlobal VarDSGlobal, DateTime VarDateClient, uint? VarIdTypeMes, string VarPostLetters, string VarTopic, short VarIsDelivOrder, short VarIsReadOrder, string VarStrReciever, out string VarStrErr, out byte[] VarSignMessageCMSXML, out string VarstrVeirfyStatus, ref string VarDeleteListIdAccReciever, ref string VarDeleteListAtGuid, ref string VarDeleteListIdSignLet, int VarIsHashSignLetAtt, NLog.Logger VarLog = null, DSLogHistED VarLogHistED = null, List<MesLogs> VarListMesLogs = null, string VarInputNumED = null, byte[] VarTechInfo = null);
        /// <summary>
        /// Метод выполнения подписывания вложения
        /// </summary>
        /// <param name="VarDataSignFile">Криптоблок файла</param>
        /// <param name="VarStrSourceFile">Путь файла</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarListMesLogs">Коллекция</param>
        /// <param name="VarStrErr">Cтрока ошибки</param>
        /// <param name="VarstrVeirfyStatus"></param>
        /// <param name="VarSignerInfo"></param>
        /// <param name="VarHashSignLet"></param>
        /// <param name="VarBufSize"></param>
        /// <returns></returns>
        bool SendSignFile(out byte[] VarDataSignFile, string VarStrSourceFile, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out string VarStrErr, DSLogHistED VarLogHistED, out string VarstrVeirfyStatus, List<cSignerInfo> VarSignerInfo, byte[] VarHashSignLet = null, int VarBufSize = GlobalVariable.BufferSize);
        /// <summary>
        /// Выполняет шифрование файла
        /// </summary>
        /// <param name="VarStrSourceFile"></param>
        /// <param name="VarStrDestDirectory"></param>
        /// <param name="VarDestNameFile"></param>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarStrErr"></param>
        /// <param name="VarCertificateEncrypt"></param>
        /// <param name="VarBufSize"></param>
        /// <returns></returns>
        byte[] EncryptFile(string VarStrSourceFile, string VarStrDestDirectory, string VarDestNameFile, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out string VarStrErr, DSLogHistED VarLogHistED, object VarCertificateEncrypt = null, int VarBufSize = GlobalVariable.BufferSize);
        /// <summary>
        /// Метод выполнения подписывания данных
        /// </summary>
        /// <param name="VarData">массив данных</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarstrVeirfyStatus">Строка результата подписи</param>
        /// <param name="VarIsDataAttached">Указывает, будет ли подписанное сообщение содержать подписанные данные. Если это значение равно true, сообщение будет содержать данные. В противном случае сообщение будет содержать только подпись.</param>
        /// <returns></returns>
        byte[] SendSignData(byte[] VarData, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out string VarStrErr, DSLogHistED VarLogHistED, out string VarstrVeirfyStatus, bool VarIsDataAttached = true);
        /// <summary>
        /// метод выполнения зашифрования мессадж
        /// </summary>
        /// <param name="VarData">массив данных</param>
        /// <param name="VarDSGlobal"></param>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarEncryptedData"></param>
        /// <param name="VarStrErr"></param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarCertificateEncrypt"></param>
        /// <param name="VarIsDataAttached"></param>
        /// <returns></returns>
        byte[] EncryptData(byte[] VarData, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out byte[] VarEncryptedData, out string VarStrErr, DSLogHistED VarLogHistED, object VarCertificateEncrypt, bool VarIsDataAttached = true);
        /// <summary>
        /// Encrypts for every certificate in the collection at once. It returns a bool and the
        /// result through VarEncryptedData, unlike the overload above, which returns bytes and also
        /// takes an account-level certificate.
        /// </summary>
        bool EncryptData(byte[] VarData, out byte[] VarEncryptedData, X509Certificate2Collection VarCertificate2Collection, out string VarStrErr, bool VarIsDataAttached = true);
        /// <summary>
        /// Метод выполнения отправки данных на сервер  (передается только  сообщение без вложения)
        /// </summary>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarData">криптоблок данных</param>
        /// <param name="VarDSMessage">DS Сообщения</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarMesGuid">Код Messages</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarDateCreate">Дата создания сообщения</param>
        /// <param name="VarIsDelivOrder">Подтверждение о доставке или нет (1 или 0)</param>
        /// <param name="VarIsReadOrder">Подтверждение о получении или нет (1 или 0)</param>
        /// <param name="VarDateServer">Серверное время</param>
        /// <param name="VarDBVersion">Версия DBED</param>
        /// <param name="VarByteLogHistED"></param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarDataRedirect">Криптоблок файла перенаправления, используется как доп. информация к сообщению</param>
        /// <returns></returns>
        bool SendData(List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, byte[] VarData, DSMessage VarDSMessage, DSGlobal VarDSGlobal, Guid VarMesGuid, uint VarIdTypeMes, DateTime VarDateCreate, short VarIsDelivOrder, short VarIsReadOrder, ref DateTime? VarDateServer, string VarDBVersion, byte[] VarByteLogHistED, out string VarStrErr, byte[] VarDataRedirect = null);
        /// <summary>
        /// Метод выполнения отправки файлов на сервер
        /// </summary>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarIdMesHead">Идентификатор сообщения</param>
        /// <param name="VarMesAttachments">Таблица MesAttachment DS сообщения</param>
        /// <param name="VarStrErr">Строка ошибки</param> 
        /// <returns></returns>
        bool SendFile(List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, uint VarIdMesHead, DSMessage.MesAttachmentsDataTable VarMesAttachments, out string VarStrErr, int VarBufSize = GlobalVariable.BufferSize);
        /// <summary>
        /// метод выполнения отправки сообщения 
        /// </summary>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarIdMesHead">Идентификатор сообщения</param>
        /// <param name="VarIdDirTree">Идентификатор директорий</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarDSMessage">DS сообщения</param>
        /// <param name="VarDateClient">Системная дата</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarPostLetters">Состояние сообщения</param>
        /// <param name="VarTopic">Тема письма</param>
        /// <param name="VarIsDelivOrder">Указывает Подтверждение о доставке или нет</param>
        /// <param name="VarIsReadOrder">Указывает Подтверждение о получении или нет</param>
        /// <param name="VarSignMessageCMSXML">подписанное сообщение</param>
        /// <param name="VarDBVersion">версия БД</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarDateServer">Серверное время</param>
        /// <param name="VarstrVeirfyStatus">строка сотояния проверки подписи</param>
        /// <param name="VarDataRedirect"></param>
        /// <returns></returns>
        bool SendMessage(MesLogs VarMesLogs, List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, uint? VarIdMesHead, uint? VarIdDirTree, DSGlobal VarDSGlobal, DSMessage VarDSMessage, DateTime VarDateClient, uint? VarIdTypeMes, string VarPostLetters, string VarTopic, short VarIsDelivOrder, short VarIsReadOrder, ref byte[] VarSignMessageCMSXML, string VarDBVersion, out string VarStrErr, out DateTime? VarDateServer, out string VarstrVeirfyStatus, byte[] VarDataRedirect = null);
        /// <summary>
        /// Процедура выполнения передачи и сохранения сообщения в БД
        /// </summary>
        /// <param name="VarIdNodDir">Идентификатор директории</param>
        /// <param name="VarForm">Форма</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarSignMessageCMSXML">Подписанное сообщение</param>
        /// <param name="VarDSGlobal">DS глобальных переменных</param>
        /// <param name="VarDSMessage">DS сообщения</param>
        /// <param name="VarIdMesHead">Идентификатор DH сообщения</param>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarDateClient">Системная дата</param>
        /// <param name="VarIdTypeMes">Тип сообщения</param>
        /// <param name="VarTypeMessage">Тип сообщения</param>
        /// <param name="VarPostLetters">Состояние сообщения</param>
        /// <param name="VarTopic">Тема письма</param>
        /// <param name="VarIsDelivOrder">Указывает Подтверждение о доставке или нет</param>
        /// <param name="VarIsReadOrder">Указывает Подтверждение о получении или нет </param>
        /// <param name="VarListReciever">Карта Список получателей</param>
        /// <param name="VarDeleteListIdAccReciever">строка Id получателей (для откатывания сожранения)</param>
        /// <param name="VarDeleteListAtGuid">Строка файлов для удаления (для откатывания сохранения)</param>
        /// <param name="VarDeleteListIdSignLet">строка Id подписей (для откатывания сохранения)</param>
        /// <param name="VarInputNumED"></param>
        /// <param name="VarLog"></param>
        /// <param name="VarDBVersionStr">Версия БД</param>
        /// <param name="VarDateServerSendED">Серверное время</param>
        /// <returns></returns>
        bool SendMessageUp(string VarIdNodDir, Form VarForm, out string VarStrErr, DSLogHistED VarLogHistED, ref byte[] VarSignMessageCMSXML, DSGlobal VarDSGlobal, DSMessage VarDSMessage, ref uint? VarIdMesHead, List<MesLogs> VarListMesLogs, DateTime VarDateClient, uint? VarIdTypeMes, string VarTypeMessage, string VarPostLetters, string VarTopic, int VarIsDelivOrder, int VarIsReadOrder, string VarListReciever, ref string VarDeleteListIdAccReciever, ref string VarDeleteListAtGuid, ref string VarDeleteListIdSignLet, string VarInputNumED, NLog.Logger VarLog, string VarDBVersionStr, out DateTime? VarDateServerSendED);
        /// <summary>
        /// метод выполнения проверки подписи данных
        /// </summary>
        /// <param name="VarDataDecrypt">блок данных с присоединенной подписью</param>
        /// <param name="VarSignVerifyData">блок данных без присоединенной подписи</param>  
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarcSignerInfo"></param>
        /// <param name="VarStrErr"></param>
        /// <param name="VarLogHistED"></param>
        /// <returns></returns>
        bool SignVerifyData(byte[] VarDataDecrypt, ref byte[] VarSignVerifyData, List<MesLogs> VarListMesLogs, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, DSLogHistED VarLogHistED);
        /// <summary>
        /// метод выполнения проверки подписи данных
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор подписанного сообщения</param>
        /// <param name="VarcSignerInfo">Лист сертификатов с помощью которых выполнялась подпись сообщения вернутая из ds</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarListMesLogs"></param>
        /// <param name="VarLogHistED"></param>
        /// <returns></returns>
        bool SignVerifyData(uint? VarIdMesHead, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, List<MesLogs> VarListMesLogs = null, DSLogHistED VarLogHistED = null);
        /// <summary>
        /// метод выполнения проверки подписи вложения
        /// </summary>
        /// <param name="VarSignAtt">блок вложения с присоединенной подписью</param>
        /// <param name="VarListMesLogs">Коллекция обработки сообщения</param>
        /// <param name="VarcSignerInfo">Лист сертификатов с помощью которых выполнялась подпись сообщения вернутая из ds</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <returns></returns>
        bool SignVerifyAtt(byte[] VarSignAtt, List<MesLogs> VarListMesLogs, string VarPathSourceFile, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, DSLogHistED VarLogHistED, int VarBufSize = GlobalVariable.BufferSize);
        /// <summary>
        /// Метод выполняет проверку подписи вложения.
        /// </summary>
        /// <param name="VarIdMesHead">Идентификатор сообщения.</param>
        /// <param name="VarAtGuid">Идентификатор вложения.</param>
        /// <param name="VarListMesLogs">Коллекция протокола обработки сообщения.</param>
        /// <param name="VarcSignerInfo">Лист сертификатов с помощью которых выполнялась подпись сообщения вернутая из ds</param>
        /// <param name="VarStrErr">Строка ошибки.</param>
        /// <param name="VarClientKey">Ключевой контейнер клиента на случай если класс EDOperation находится на серверной части.</param>
        /// <param name="VarHashSignLet">HASH сообщения и вложений.</param>
        /// <param name="VarNameFile"></param>
        /// <param name="VarLogHistED">Идентификатор логирования.</param>
        /// <returns>Истина либо Ложь.</returns>
        bool SignVerifyDataAtt(uint VarIdMesHead, string VarAtGuid, List<MesLogs> VarListMesLogs, out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, byte[] VarClientKey = null, byte[] VarHashSignLet = null, string VarNameFile = "", DSLogHistED VarLogHistED = null);
        /// <summary>
        /// Has no summary; the key is typed as object so that any key container type can be passed
        /// through.
        /// </summary>
        bool SaveFilesED(string VarPathClientRepository, object VarClientKey, string VarNameFile, string VarMesGuid, string VarAtGuid, string VarStrPathDir, out string VarStrErr);
        /// <summary>
        /// метод выполнения сохранения документов в хранилище ED (для дальнейшего их просмотра без прочтения всего пакета сообщения)
        ///  </summary>
        /// <param name="VarPathClientRepository">Путь к директорий клиентского хранилища</param> 
        /// <param name="VarPathSaveDir">Путь директорий закрытого пакета</param>
        /// <param name="VarIdMesHead">Идентификатор сообщения</param>
        /// <param name="VarMesGuid">Getter документов в полученном письме</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <returns></returns>
        bool SaveTalvivioED(string VarPathClientRepository, string VarPathSaveDir, uint? VarIdMesHead, string VarMesGuid, out string VarStrErr);
        /// <summary>
        /// метод создание архива 
        /// </summary>
        /// <param name="VarPathClientRepository">Путь файла</param>
        /// <param name="VarPathSaveDir">Путь директории</param>
        /// <param name="VarIdMesHead">Идентификатор сообщения</param>
        /// <param name="VarMesGuid">Уникальный идентификатор сообщения</param>
        /// <param name="VarStrErr">Строка ошибки</param>
        /// <param name="VarNameZipFile"></param>
        /// <returns></returns>
        bool SaveED(string VarPathClientRepository, string VarPathSaveDir, uint? VarIdMesHead, string VarMesGuid, out string VarStrErr, string VarNameZipFile = "");
        /// <summary>
        /// Метод выполняет принятие сообщений с сервера, также при включении Автопроверки на регулярной основе отправляет сообщение в очередь  ED клиента.
        /// </summary>
        /// <param name="VarStrErr">Строка ошибки</param> 
        /// <param name="VarReceivedMessagesCount">Возвращает - количество принятых сообщений с сервера</param>
        /// <param name="VarCountGetMessages">Этот объект используется для возвращения результата : true если сообщений для приема не установлено.</param>
        /// <returns></returns>
        bool ReceivingServerED(out string VarStrErr, string VarNameObjLabel, string VarNameObjProgressBar, out int VarReceivedMessagesCount, out object VarCountGetMessages);
    }
}
