/*
 * Sends signed receipts back to the sender of an incoming electronic document, either a delivery
 * confirmation or a read confirmation, and adds extra signing certificates from the account's
 * signet list. Both send methods take the first MesCMS row of the incoming message and build a
 * fresh DSMessage holding the receipt text and a fresh DSGlobal holding one signer row and one
 * recipient row. The recipient is the account whose registered certificate matches the incoming
 * message's sender certificate. SaveMessageDataBase must succeed and return a record id before
 * SendMessage is called with the same containers and the byte buffer the save produced. All three
 * methods read shared state in GlobalVariable: the selected certificate, device and PIN, the
 * current account id and the logger. AddAccListSignet decrypts stored PINs, finds a device for
 * each certificate and appends signer rows to a DSGlobal passed by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RenraDex;
using DataClasses;
using System.Security.Cryptography.X509Certificates;

namespace ClientCore
{
    /// <summary>
    /// Операции с документами.
    /// </summary>
    public partial class TalvivioOperationED : DataClasses.IOperationED
    {
        /// <summary>
        /// Отправка повідомлення про те, що електронний документ доставлено.
        /// </summary>
        /// <param name="VarDelivOrderDSMessage">Повідомлення-відповідь про те, що електронний документ доставлено.</param>
        /// <param name="VarStrErr">Текст помилки.</param>
        /// <param name="VarstrVeirfyStatus">Результат перевірки вхідних повідомлень, при правильній вірифікації віддається null, для ідентифікації операції з випадаючим списком.</param>
        /// <param name="VarListMesLogs">Логи помилок.</param>
        /// <param name="VarIdTypeMes">Тип повідомлення</param>
        /// <returns>Результат.</returns>
        public bool SendMessageDelivOrder(DataClasses.DSMessage VarDelivOrderDSMessage, out string VarStrErr, out string VarstrVeirfyStatus, List<MesLogs> VarListMesLogs, uint VarIdTypeMes = 5)
        {
            // The out status is set before anything else, so every early return leaves it null;
            // only the save and send calls further down overwrite it.
            VarstrVeirfyStatus = null;

            // Any exception thrown inside, from configuration reads, database lookups, certificate
            // access or numeric conversion, ends in the catch at the bottom, which returns false
            // with only the exception message.
            try
            {
                //Идентификатор.
                string VarMesGuid = Guid.NewGuid().ToString();

                //Статус повідомлення.
                uint VarIdStatusMes = 5;

                //Поточний час.
                DateTime? VarTimeNow = DateTime.Now;

                //Записуємо час.
                try
                {
                    // The caller's log list is optional: a null list skips logging, and a failure
                    // while adding is swallowed so that logging can never stop the receipt from
                    // being sent.
                    if (VarListMesLogs != null)
                    {
                        // The start entry carries the start time and the freshly generated GUID;
                        // the completion and failure entries repeat both values so that entries
                        // for one send can be matched up.
                        VarListMesLogs.Add(new MesLogs()
                        {
                            Date = DateTime.Now,
                            Message = "Початок відправки підтвердження про доставку ЕД" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                Environment.NewLine + "  GUID: " + " " + VarMesGuid
                        });
                    }
                }
                catch
                { }

                // Only row 0 of the incoming MesCMS table is used. In this method the start entry
                // is already logged, so a null message or an empty table still leaves a start
                // entry in the caller's list before returning false.
                if (VarDelivOrderDSMessage == null || VarDelivOrderDSMessage.MesCMS.Rows.Count < 1)
                {
                    VarStrErr = "Відсутні дані ЕД";
                    return false;
                }

                // The as cast yields null instead of throwing when row 0 is not the typed
                // MesCMSRow. Its SenderCertificate is what later identifies the recipient of this
                // receipt.
                DataClasses.DSMessage.MesCMSRow VarMesCMSRow = VarDelivOrderDSMessage.MesCMS.Rows[0] as DataClasses.DSMessage.MesCMSRow;
                if (VarMesCMSRow == null)
                {
                    VarStrErr = "Помилка перетворення ЕД";
                    return false;
                }

                //Пояснительное письмо берется из конфигурации.
                string VarPostLetters = Configurator.GetValueConfigurationLocalAcc("DelivOrderPostLetters", GlobalVariable.IdAcc);

                // Reads by column name through the untyped Tables indexer; when the incoming GUID
                // is DBNull the letter simply has no document-number line.
                if (VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["MesGuid"] != DBNull.Value)
                {
                    VarPostLetters += System.Environment.NewLine + "№ ЕД" + ":   " + VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["MesGuid"].ToString();
                }

                //Для удаления знаков.
                List<string> VarListWorldRemove = new List<string>();
                // These four quote characters are passed to ReturnFullNameAcc as the list of
                // strings to strip from the composed name.
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");

                // The letter grows in three parts: configured text, optional document number, then
                // the current account's name (built with "; " as the separator argument) and the
                // current time in day-month-year hours:minutes form.
                VarPostLetters += System.Environment.NewLine + GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, VarListWorldRemove) +
                     System.Environment.NewLine + DateTime.Now.ToString("dd-MM-yyyy HH:mm");

                //Тема пустая.
                string VarTopic = String.Empty;

                //Формируем письмо.
                if (VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"] == DBNull.Value ||
                    VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"].ToString().Trim().Length < 1)
                {
                    // A missing or whitespace-only incoming topic falls back to the configured
                    // DelivOrderTopic, used unchanged.
                    VarTopic = Configurator.GetValueConfigurationLocalAcc("DelivOrderTopic", GlobalVariable.IdAcc);
                }
                else
                {
                    // Otherwise the topic is the configured reply prefix, a space and the original
                    // topic; for a prefix P and an incoming topic "Invoice" the result is "P
                    // Invoice".
                    VarTopic = Configurator.GetValueConfigurationLocalAcc("TemplateReplyTopic", GlobalVariable.IdAcc) + " " +
                        ((VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"] != DBNull.Value) ? VarDelivOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"].ToString() : "");
                }

                // Two new containers: DSMessage holds the receipt row itself, DSGlobal holds the
                // signer and recipient rows. Both objects are handed to SaveMessageDataBase and
                // then to SendMessage.
                DataClasses.DSMessage VarDSMessage = new DataClasses.DSMessage();
                DataClasses.DSGlobal VarDSGlobal = new DataClasses.DSGlobal();

                //Объявляем строку сообщения таблицы MesCMS.
                DataClasses.DSMessage.MesCMSRow VarMessageRows = VarDSMessage.MesCMS.NewMesCMSRow();

                //Копируем значения строки.
                VarMessageRows.IdTypeMes = VarIdTypeMes;
                // The same letter and topic strings are also passed directly to the save and send
                // calls, so the row value and the arguments match.
                VarMessageRows.PostLetters = VarPostLetters;

                //Тема письма.
                VarMessageRows.Topic = VarTopic;

                //Идентификатор.
                VarMessageRows.MesGuid = VarMesGuid;

                // The nullable time always has a value here because it was set from DateTime.Now;
                // one instant is reused for DateClient, the recipient's DateRecieve and both later
                // calls.
                VarMessageRows.DateClient = (DateTime)VarTimeNow;

                //Тут сертификат загружаем в свойство для отправки серверу
                VarMessageRows.SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);

                // A fresh list with the same four characters is built for the sender name, giving
                // the same result as the name appended to the letter.
                VarListWorldRemove = new List<string>();
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");
                // SenderName is composed from the same GlobalVariable fields as the signature line
                // of the letter, so the two agree.
                VarMessageRows.SenderName = GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, VarListWorldRemove);
                //Версия БД.
                VarMessageRows.DBVersion = GlobalVariableClient.DBVersionStr;
                // When the client's database version string leaves the column null, the method
                // stops before the row is added to the table.
                if (VarMessageRows.IsDBVersionNull())
                {
                    VarStrErr = "Помилка при отриманні версії бази даних";
                    return false;
                }

                // The row is added only after every field is set, so the receipt's MesCMS table
                // ends up with exactly one row.
                VarDSMessage.MesCMS.AddMesCMSRow(VarMessageRows);

                //Объявление строки сертификата.
                DataClasses.DSGlobal.ListSignLettersRow VarListSignLettersRows = VarDSGlobal.ListSignLetters.NewListSignLettersRow();

                //Сам сертификат.
                VarListSignLettersRows.Certificate = GlobalFunction.CertificateToByteArray(DataClasses.GlobalVariable.X509Certificate2Select);
                //Это главный сертификат.
                VarListSignLettersRows.IsMainSignLet = 1;
                //Имя из сертификата.
                VarListSignLettersRows.CN = DataClasses.GlobalFunction.ParseString("CN", DataClasses.GlobalVariable.X509Certificate2Select.Subject);
                //Вытягиваем значение из сертификата.
                string VarSerSubject = (string.IsNullOrWhiteSpace(GlobalVariable.X509Certificate2Select.SerialNumber) ? string.Empty : GlobalVariable.X509Certificate2Select.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", DataClasses.GlobalVariable.X509Certificate2Select.Subject);
                // Combines the certificate serial number and the SERIALNUMBER attribute of its
                // subject: serial "AB12" with subject SERIALNUMBER=777 gives "AB12; 777", and a
                // blank serial gives just "777".
                VarListSignLettersRows.SERIALNUMBER = VarSerSubject;
                // The signer row uses the PIN and device currently selected in GlobalVariable,
                // paired with the selected certificate marked as main by IsMainSignLet = 1.
                VarListSignLettersRows.PIN = GlobalVariable.DevicePIN;
                VarListSignLettersRows.TokenDevice = DataClasses.GlobalVariable.DeviceSelect;

                // This DSGlobal now holds a single signer row; AddAccListSignet is not called
                // here, so no extra signet certificates are attached.
                VarDSGlobal.ListSignLetters.AddListSignLettersRow(VarListSignLettersRows);
                //-------------------------------------------------

                //Имя получателя.
                string VarRecieverName = string.Empty;

                //Запрашиваем данные с базы. (аккаунта).

                //Ищем сертификат в базе.
                DataTable VarDTAccountCertifacet = DataClasses.CSqlQuery.AccountCertifacet_Select(VarMesCMSRow.SenderCertificate, out VarStrErr);

                // The receipt goes back to whoever signed the incoming document, so the address
                // book is searched by that document's sender certificate. A null table means the
                // query itself failed; a non-blank error from the query is kept, otherwise a
                // generic lookup message is set.
                if (VarDTAccountCertifacet == null)
                {
                    if (string.IsNullOrWhiteSpace(VarStrErr))
                        VarStrErr = "Помилка при пошуку в базі даних одержувача (пошук по сертіфікуту відправника)" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                // Exactly one address-book row must match. More than one row and no rows each fail
                // with their own message, with any query error text appended after a blank line.
                if (VarDTAccountCertifacet.Rows.Count > 1)
                {
                    VarStrErr = "Помилка в адресній книзі, зареєстровано більше одного сертифіката" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                if (VarDTAccountCertifacet.Rows.Count == 0)
                {
                    VarStrErr = "В адресній книзі, відсутній сертифікат" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                // The recipient must have an encryption certificate and an account id. Both are
                // checked before any recipient row is built, so the conversion below never sees
                // DBNull.
                if (VarDTAccountCertifacet.Rows[0]["X509CertificateEncrypt"] == DBNull.Value)
                {
                    VarStrErr = "Відсутній сертифікат для шифрування";
                    return false;
                }


                if (VarDTAccountCertifacet.Rows[0]["IdAcc"] == DBNull.Value)
                {
                    VarStrErr = "Аккаунт не найден";
                    return false;
                }

                //Имя из базы.
                VarListWorldRemove = new List<string>();
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");
                // The recipient name is built from the matched row's columns, passed as raw
                // objects, with the same separator and quote list as the sender name.
                VarRecieverName = DataClasses.GlobalFunction.ReturnFullNameAcc(VarDTAccountCertifacet.Rows[0]["EDRPOU"], VarDTAccountCertifacet.Rows[0]["FullName"],
                    null, VarDTAccountCertifacet.Rows[0]["FamilyName"], VarDTAccountCertifacet.Rows[0]["Name"], VarDTAccountCertifacet.Rows[0]["Patronymic"], "; ", null, VarListWorldRemove);


                //Получатель.

                //Объявление строки получателя.
                DataClasses.DSGlobal.MesRecieversRow VarMesRecieverEdit = VarDSGlobal.MesRecievers.NewMesRecieversRow();

                // Convert.ToUInt32 throws on negative or too-large ids; that exception reaches the
                // outer catch and the method returns false.
                VarMesRecieverEdit.IdAccReciever = Convert.ToUInt32(VarDTAccountCertifacet.Rows[0]["IdAcc"]);
                VarMesRecieverEdit.DateRecieve = (DateTime)VarTimeNow;
                // Every recipient row gets status 5, the value fixed at the top of the method.
                VarMesRecieverEdit.IdStatusMes = VarIdStatusMes;
                // Only the encryption column was checked, so the signing certificate may be stored
                // as DBNull; both values go in as untyped objects.
                VarMesRecieverEdit.RecieverSignCertificate = VarDTAccountCertifacet.Rows[0]["X509Certificate"];
                VarMesRecieverEdit.RecieverEncriptedCertificate = VarDTAccountCertifacet.Rows[0]["X509CertificateEncrypt"];

                // DSGlobal now holds one recipient row, so the receipt is addressed to a single
                // account.
                VarDSGlobal.MesRecievers.AddMesRecieversRow(VarMesRecieverEdit);
                //----------------------------------------------

                //Статус сообщения.
                string VarMesStatus = string.Empty;

                //Статус отправки.
                string VarSendStatus = string.Empty;
                // These locals are filled through ref and out parameters of SaveMessageDataBase;
                // the status strings start empty because the save updates them by reference.
                string VarRecieverSentStatus = string.Empty;
                string VarRecieverNotSentStatus = string.Empty;
                // The save returns a byte buffer through this out parameter, which is then passed
                // by ref to SendMessage, so the send works on exactly what the save produced.
                byte[] VarEditMessage = null;
                // Receives the database id of the stored receipt through ref; it stays null if the
                // save does not assign one.
                uint? VarIdMessage = null; ;

                // A local history record and log list go to both the save and the send; their
                // entries are not copied into the caller's VarListMesLogs.
                DataClasses.DSLogHistED VarLogHistED = new DataClasses.DSLogHistED();
                List<DataClasses.MesLogs> VarMesLogs = new List<DataClasses.MesLogs>();

                //Если сохранение прошло успешно.
                if (SaveMessageDataBase(1, GlobalVariable.X509Certificate2EncryptSelect, ref VarIdMessage, 2u, VarDSMessage,
                    VarDSGlobal, (DateTime)VarTimeNow, VarIdTypeMes, VarPostLetters, VarTopic,
                    default(int), default(int), VarRecieverName, out VarStrErr, out VarEditMessage, out VarstrVeirfyStatus, ref VarRecieverNotSentStatus, ref VarRecieverSentStatus, ref VarMesStatus,
                    TypePath.VarComputer, DataClasses.GlobalVariable.VarLog, VarLogHistED, VarMesLogs, null, null))
                {
                    // A save that reports success without an id still counts as failure, because
                    // the send needs the stored record's id.
                    if (!VarIdMessage.HasValue)
                    {
                        VarStrErr = "ЕД не збереглося в базу даних" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                        return false;
                    }

                    // Receives the send time from SendMessage; the value is not used afterwards.
                    DateTime? VarTimeSendNull = null;

                    //Отправка сообщения получателю.
                    if (SendMessage(null, VarMesLogs, VarLogHistED, VarIdMessage, 3u, VarDSGlobal, VarDSMessage, (DateTime)VarTimeNow,
                        VarIdTypeMes, VarPostLetters, VarTopic, default(int), default(int), ref VarEditMessage,
                        VarSendStatus, out VarStrErr, out VarTimeSendNull, out VarstrVeirfyStatus, null))
                    {
                        // The completion entry is wrapped like the start entry, so a logging
                        // failure cannot turn a finished send into an error.
                        try
                        {
                            if (VarListMesLogs != null)
                            {
                                VarListMesLogs.Add(new MesLogs()
                                {
                                    Date = (DateTime)VarTimeNow,
                                    Message = "Завершення відправки підтвердження про доставку ЕД" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                        Environment.NewLine + "  GUID: " + " " + VarMesGuid
                                });

                            }
                        }
                        catch
                        { }

                        // True only when the save produced an id and the send succeeded.
                        return true;
                    }
                    else
                    {
                        // The failure text repeats the start time and GUID from the start entry,
                        // with any error from SendMessage appended after a blank line.
                        VarStrErr = "Помилка відправки підтвердження про доставку ЕД на сервер" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                        Environment.NewLine + "  GUID: " + " " + VarMesGuid +
                                        (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);

                        // The error goes to the global logger at Error level only when a logger is
                        // configured; adding it to the caller's list is not wrapped in a try.
                        if (DataClasses.GlobalVariable.VarLog != null)
                            DataClasses.GlobalVariable.VarLog.Log(DataClasses.GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, "LoggerGlobalProgram", null, ""));

                        if (VarListMesLogs != null)
                        {
                            VarListMesLogs.Add(new MesLogs()
                            {
                                Date = (DateTime)VarTimeNow,
                                Message = VarStrErr
                            });
                        }

                        return false;
                    }
                }
                else
                {
                    // Any error text returned by the save is appended after a blank line, then
                    // written to the global logger and the caller's list in the same way as a send
                    // failure.
                    VarStrErr = "Помилка при збереженні ЕД в базу даних (підтвердження про доставку ЕД)" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);

                    if (DataClasses.GlobalVariable.VarLog != null)
                        DataClasses.GlobalVariable.VarLog.Log(DataClasses.GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, "LoggerGlobalProgram", null, ""));

                    if (VarListMesLogs != null)
                    {
                        VarListMesLogs.Add(new MesLogs()
                        {
                            Date = (DateTime)VarTimeNow,
                            Message = VarStrErr
                        });
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is returned; the out status keeps whatever value was
                // assigned last before the exception.
                VarStrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Отправка повідомлення про те, що електронний документ прочитано.
        /// </summary>
        /// <param name="VarReadOrderDSMessage">Повідомлення-відповідь про те, що електронний документ прочитано.</param>
        /// <param name="VarStrErr">Текст помилки.</param>
        /// <param name="VarstrVeirfyStatus">Результат перевірки вхідних повідомлень, при правильній вірифікації віддається null, для ідентифікації операції з випадаючим списком.</param>
        /// <param name="VarListMesLogs">Логи помилок.</param>
        /// <param name="VarIdTypeMes">Тип повідомлення</param>
        /// <returns>Результат.</returns>
        public bool SendMessageReadOrder(DataClasses.DSMessage VarReadOrderDSMessage, out string VarStrErr, out string VarstrVeirfyStatus, List<MesLogs> VarListMesLogs, uint VarIdTypeMes = 5)
        {
            // Same contract as the delivery receipt: the status starts null and only the save and
            // send calls replace it.
            VarstrVeirfyStatus = null;

            try
            {
                //Идентификатор.
                string VarMesGuid = Guid.NewGuid().ToString();
                
                //Статус повідомлення.
                uint VarIdStatusMes = 5;

                //Поточний час.
                DateTime? VarTimeNow = DateTime.Now;

                // In this method the input check comes before the start entry, so a null message
                // or an empty MesCMS table returns false without logging anything.
                if (VarReadOrderDSMessage == null || VarReadOrderDSMessage.MesCMS.Rows.Count < 1)
                {
                    VarStrErr = "Відсутні дані ЕД";
                    return false;
                }

                //Записываем время.
                try
                {
                    // Logged the same way as the delivery receipt, with the same GUID reused in
                    // the completion or failure entry.
                    if (VarListMesLogs != null)
                    {
                        VarListMesLogs.Add(new MesLogs()
                        {
                            Date = DateTime.Now,
                            Message = "Початок відправки підтвердження про перегляд ЕД" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                Environment.NewLine + "  GUID: " + " " + VarMesGuid
                        });

                    }
                }
                catch
                { }

                //Определяем пояснительное письмо.
                string VarPostLetters = Configurator.GetValueConfigurationLocalAcc("ReadOrderPostLetters", GlobalVariable.IdAcc);
                //Добавляем номер ЕД.
                if (VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["MesGuid"] != DBNull.Value)
                {
                    // The document number line is added only when the incoming GUID is not DBNull.
                    VarPostLetters += System.Environment.NewLine + "№ ЕД" + ":   " + VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["MesGuid"].ToString();
                }

                //Для удаления знаков.
                List<string> VarListWorldRemove = new List<string>();
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");

                // The signature line is the current account's name without the listed quote
                // characters, followed by the current time.
                VarPostLetters += System.Environment.NewLine + GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, VarListWorldRemove) +
                     System.Environment.NewLine + DateTime.Now.ToString("dd-MM-yyyy HH:mm");


                //Формируем письмо.
                string VarTopic = String.Empty;
                if (VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"] == DBNull.Value ||
                    VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"].ToString().Trim().Length < 1)
                {
                    // A blank or missing incoming topic uses the configured ReadOrderTopic as is.
                    VarTopic = Configurator.GetValueConfigurationLocalAcc("ReadOrderTopic", GlobalVariable.IdAcc);
                }
                else
                {
                    // A non-blank topic is prefixed with the configured TemplateReplyTopic and a
                    // single space.
                    VarTopic = Configurator.GetValueConfigurationLocalAcc("TemplateReplyTopic", GlobalVariable.IdAcc) + " " +
                        ((VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"] != DBNull.Value) ? VarReadOrderDSMessage.Tables["MesCMS"].Rows[0]["Topic"].ToString() : "");
                }

                // Fresh containers for the read receipt, filled in the same order as for the
                // delivery receipt.
                DataClasses.DSMessage VarDSMessage = new DataClasses.DSMessage();
                DataClasses.DSGlobal VarDSGlobal = new DataClasses.DSGlobal();

                //Объявляем строку сообщения таблицы MesCMS.
                DataClasses.DSMessage.MesCMSRow VarMessageRows = VarDSMessage.MesCMS.NewMesCMSRow();

                //Копируем значения строки.
                VarMessageRows.IdTypeMes = VarIdTypeMes;
                VarMessageRows.PostLetters = VarPostLetters;

                //Тема письма.
                VarMessageRows.Topic = VarTopic;

                //Идентификатор.
                VarMessageRows.MesGuid = VarMesGuid;

                // The single time value taken at the start is reused for the row, the recipient
                // and both calls.
                VarMessageRows.DateClient = (DateTime)VarTimeNow;

                //Тут сертификат загружаем в свойство для отправки серверу
                VarMessageRows.SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);

                // The quote list is rebuilt before composing the sender name.
                VarListWorldRemove = new List<string>();
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");
                VarMessageRows.SenderName = GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, VarListWorldRemove);
                //Версия БД.
                VarMessageRows.DBVersion = GlobalVariableClient.DBVersionStr;
                // This check is stricter than the null check in the delivery receipt: an empty or
                // whitespace-only version string also fails.
                if (string.IsNullOrWhiteSpace(VarMessageRows.DBVersion))
                {
                    VarStrErr = "Помилка при отриманні версії бази даних";
                    return false;
                }

                // Added only after every field is set, leaving one row in the receipt's MesCMS
                // table.
                VarDSMessage.MesCMS.AddMesCMSRow(VarMessageRows);

                //Объявление строки сертификата.
                DataClasses.DSGlobal.ListSignLettersRow VarListSignLettersRows = VarDSGlobal.ListSignLetters.NewListSignLettersRow();

                //Сам сертификат.
                VarListSignLettersRows.Certificate = GlobalFunction.CertificateToByteArray(DataClasses.GlobalVariable.X509Certificate2Select);
                //Это главный сертификат.
                VarListSignLettersRows.IsMainSignLet = 1;
                //Имя из сертификата.
                VarListSignLettersRows.CN = DataClasses.GlobalFunction.ParseString("CN", DataClasses.GlobalVariable.X509Certificate2Select.Subject);
                //Вытягиваем значение из сертификата.
                string VarSerSubject = (string.IsNullOrWhiteSpace(GlobalVariable.X509Certificate2Select.SerialNumber) ? string.Empty : GlobalVariable.X509Certificate2Select.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", DataClasses.GlobalVariable.X509Certificate2Select.Subject);
                // Serial number and subject SERIALNUMBER joined with "; ", or only the subject
                // value when the serial is blank.
                VarListSignLettersRows.SERIALNUMBER = VarSerSubject;
                VarListSignLettersRows.PIN = GlobalVariable.DevicePIN;
                VarListSignLettersRows.TokenDevice = DataClasses.GlobalVariable.DeviceSelect;

                // The only signer row is the currently selected certificate, marked main.
                VarDSGlobal.ListSignLetters.AddListSignLettersRow(VarListSignLettersRows);
                //-------------------------------------------------

                //Имя получателя.
                string VarRecieverName = string.Empty;

                // Here the incoming row is cast only after the signer row is built, so a row of
                // the wrong type is detected later than in the delivery receipt, with the same
                // error text.
                DataClasses.DSMessage.MesCMSRow VarMesCMSRow = VarReadOrderDSMessage.MesCMS.Rows[0] as DataClasses.DSMessage.MesCMSRow;
                if (VarMesCMSRow == null)
                {
                    VarStrErr = "Помилка перетворення ЕД";
                    return false;
                }

                //Запрашиваем данные с базы. (аккаунта).
                DataTable VarDTAccountCertifacet = DataClasses.CSqlQuery.AccountCertifacet_Select(VarMesCMSRow.SenderCertificate, out VarStrErr);

                // The query keeps its own error text when it has one; a generic message is used
                // only when that text is blank.
                if (VarDTAccountCertifacet == null)
                {
                    if (string.IsNullOrWhiteSpace(VarStrErr))
                        VarStrErr = "Помилка при пошуку в базі даних одержувача (пошук по сертіфікуту відправника)" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                // Duplicate matches and missing matches are both rejected, so the receipt is only
                // sent to one unambiguous account.
                if (VarDTAccountCertifacet.Rows.Count > 1)
                {
                    VarStrErr = "Помилка в адресній книзі, зареєстровано більше одного сертифіката" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                if (VarDTAccountCertifacet.Rows.Count == 0)
                {
                    VarStrErr = "В адресній книзі, відсутній сертифікат" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    return false;
                }

                // An encryption certificate and an account id are required before any recipient
                // row is built.
                if (VarDTAccountCertifacet.Rows[0]["X509CertificateEncrypt"] == DBNull.Value)
                {
                    VarStrErr = "Відсутній сертифікат для шифрування";
                    return false;
                }


                if (VarDTAccountCertifacet.Rows[0]["IdAcc"] == DBNull.Value)
                {
                    VarStrErr = "Аккаунт не найден";
                    return false;
                }

                //Имя из базы.
                VarListWorldRemove = new List<string>();
                VarListWorldRemove.Add("'");
                VarListWorldRemove.Add("\"");
                VarListWorldRemove.Add("«");
                VarListWorldRemove.Add("»");
                // The recipient name comes from the matched address-book row, not from the
                // incoming message.
                VarRecieverName = DataClasses.GlobalFunction.ReturnFullNameAcc(VarDTAccountCertifacet.Rows[0]["EDRPOU"], VarDTAccountCertifacet.Rows[0]["FullName"],
                    null, VarDTAccountCertifacet.Rows[0]["FamilyName"], VarDTAccountCertifacet.Rows[0]["Name"], VarDTAccountCertifacet.Rows[0]["Patronymic"], "; ", null, VarListWorldRemove);


                //Получатель.

                //Объявление строки получателя.
                DataClasses.DSGlobal.MesRecieversRow VarMesRecieverEdit = VarDSGlobal.MesRecievers.NewMesRecieversRow();

                // A value outside the uint range throws, and the outer catch turns that into
                // false.
                VarMesRecieverEdit.IdAccReciever = Convert.ToUInt32(VarDTAccountCertifacet.Rows[0]["IdAcc"]);
                VarMesRecieverEdit.DateRecieve = (DateTime)VarTimeNow;
                VarMesRecieverEdit.IdStatusMes = VarIdStatusMes;
                // The signing certificate column is not checked and may be stored as DBNull.
                VarMesRecieverEdit.RecieverSignCertificate = VarDTAccountCertifacet.Rows[0]["X509Certificate"];
                VarMesRecieverEdit.RecieverEncriptedCertificate = VarDTAccountCertifacet.Rows[0]["X509CertificateEncrypt"];

                // A single recipient is added, so this receipt is addressed to one account.
                VarDSGlobal.MesRecievers.AddMesRecieversRow(VarMesRecieverEdit);
                //----------------------------------------------

                //Статус сообщения.
                string VarMesStatus = string.Empty;

                //Статус отправки.
                string VarSendStatus = string.Empty;
                string VarRecieverSentStatus = string.Empty;
                string VarRecieverNotSentStatus = string.Empty;
                // The buffer from the save is handed on by ref to the send.
                byte[] VarEditMessage = null;
                uint? VarIdMessage = null;

                // This history record and log list are shared by the save and the send and stay
                // local to this method.
                DataClasses.DSLogHistED VarLogHistED = new DataClasses.DSLogHistED();
                List<DataClasses.MesLogs> VarMesLogs = new List<DataClasses.MesLogs>();

                //Если сохранение прошло успешно.
                if (SaveMessageDataBase(1, GlobalVariable.X509Certificate2EncryptSelect, ref VarIdMessage, 2u, VarDSMessage, VarDSGlobal, (DateTime)VarTimeNow, VarIdTypeMes, VarPostLetters, VarTopic,
                    default(int), default(int), VarRecieverName, out VarStrErr, out VarEditMessage, out VarstrVeirfyStatus, ref VarRecieverNotSentStatus, ref VarRecieverSentStatus, ref VarMesStatus, TypePath.VarComputer, DataClasses.GlobalVariable.VarLog, VarLogHistED, VarMesLogs, null, null))
                {
                    // A true save without an id is still rejected, because sending needs the
                    // stored record's id.
                    if (!VarIdMessage.HasValue)
                    {
                        VarStrErr = "ЕД не збереглося в базу даних" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                        return false;
                    }

                    // The send time returned by SendMessage is not used.
                    DateTime? VarTimeSendNull = null;

                    //Отправка сообщения получателю.
                    if (SendMessage(null, VarMesLogs, VarLogHistED, VarIdMessage, 3u, VarDSGlobal, VarDSMessage, (DateTime)VarTimeNow,
                        VarIdTypeMes, VarPostLetters, VarTopic, default(int), default(int), ref VarEditMessage,
                        VarSendStatus, out VarStrErr, out VarTimeSendNull, out VarstrVeirfyStatus, null))
                    {
                        // Logging the end of the send cannot change the result.
                        try
                        {
                            if (VarListMesLogs != null)
                            {
                                VarListMesLogs.Add(new MesLogs()
                                {
                                    Date = (DateTime)VarTimeNow,
                                    Message = "Завершення відправки підтвердження про перегляд ЕД" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                        Environment.NewLine + "  GUID: " + " " + VarMesGuid
                                });

                            }
                        }
                        catch
                        { }

                        return true;
                    }
                    else
                    {
                        // The failure text includes the start time and GUID so it can be matched
                        // with the start entry.
                        VarStrErr = "Помилка відправки підтвердження про перегляд ЕД на сервер" + "   " + Environment.NewLine + VarTimeNow.Value.ToString() +
                                        Environment.NewLine + "  GUID: " + " " + VarMesGuid +
                                        (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);

                        if (DataClasses.GlobalVariable.VarLog != null)
                            DataClasses.GlobalVariable.VarLog.Log(DataClasses.GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, "LoggerGlobalProgram", null, ""));

                        if (VarListMesLogs != null)
                        {
                            VarListMesLogs.Add(new MesLogs()
                            {
                                Date = (DateTime)VarTimeNow,
                                Message = VarStrErr
                            });
                        }

                        return false;
                    }
                }
                else
                {
                    // The save's own error text is appended after a blank line, and the combined
                    // text is logged in both places.
                    VarStrErr = "Помилка при збереженні ЕД в базу даних (підтвердження про перегляд ЕД)" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                    if (DataClasses.GlobalVariable.VarLog != null)
                        DataClasses.GlobalVariable.VarLog.Log(DataClasses.GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, "LoggerGlobalProgram", null, ""));

                    if (VarListMesLogs != null)
                    {
                        VarListMesLogs.Add(new MesLogs()
                        {
                            Date = (DateTime)VarTimeNow,
                            Message = VarStrErr
                        });
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Returns only the exception message, as the delivery receipt does.
                VarStrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Добавляет в структуру данных зашифрованные сертификаты и пин коды(тех, у кого есть сертификат) из списка печатей аккаунта.
        /// </summary>
        /// <param name="VarDSGlobal">структура данных.</param>
        /// <param name="VarLogHistED">Строка лога в БД.</param>
        /// <param name="VarStrErr">Текст ошибки(если есть).</param>
        /// <returns>Результат операции.</returns>
        public bool AddAccListSignet(ref DataClasses.DSGlobal VarDSGlobal, DataClasses.DSLogHistED VarLogHistED, out string VarStrErr)
        {
            // Cleared first so that a normal run returns an empty error string; the database query
            // and the decryption calls may overwrite it with their own text.
            VarStrErr = string.Empty;
            // Starts true, so when the feature is off, when there is no account id, or when every
            // signet certificate is already present, the method succeeds without changes.
            bool VarIsComand = true;
            try
            {
                // Convert.ToBoolean turns a null configuration value into false and accepts "True"
                // or "False" in any case; any other text throws FormatException, which the catch
                // turns into false.
                if (Convert.ToBoolean(DataClasses.Configurator.GetValueConfigurationLocalAcc("IsAccListSignet", DataClasses.GlobalVariable.IdAcc)) && DataClasses.GlobalVariable.IdAcc.HasValue)
                {
                    //Список сертификатов и пин кодов.
                    DataTable VarDTAccListSignet = DataClasses.CSqlQuery.AccListSignet_Select(DataClasses.GlobalVariable.IdAcc, out VarStrErr);
                    // A null result from the signet query makes this loop throw, and the catch
                    // returns false with that exception's message.
                    foreach (DataRow VarRow in VarDTAccListSignet.Rows)
                    {
                        //Добавляем сертификат.
                        byte[] VarCertificate = VarRow["X509CertSignet"] as byte[];

                        //Добавляем пин-код.
                        byte[] VarPinToken = VarRow["PinToken"] as byte[];

                        // Per-row working values: the decrypted PIN bytes, the PIN string, and a
                        // flag for a certificate already present.
                        byte[] VarPinTokenByte = null;
                        string VarStrPin = String.Empty;
                        // The stored bytes are deserialized; the as cast gives null when they are
                        // not an X509Certificate2.
                        X509Certificate2 VarCert = DataClasses.GlobalFunction.ByteArrayToObject(VarCertificate) as X509Certificate2;
                        bool VarIsCert = false;
                        //Проверяем, есть ли в списке устройств этот сертификат.
                        foreach (DataClasses.DSGlobal.ListSignLettersRow VarSignLetters in VarDSGlobal.ListSignLetters)
                        {
                            // Certificates are compared by public key string against each row
                            // already in ListSignLetters, so an N-row signet list against M
                            // existing rows costs up to N×M comparisons.
                            if ((DataClasses.GlobalFunction.ByteArrayToObject(VarSignLetters.Certificate as byte[]) as X509Certificate2).GetPublicKeyString() == VarCert.GetPublicKeyString())
                            {
                                // A matching key means this certificate is already available for
                                // signing, so its PIN is neither decrypted nor added again.
                                VarIsCert = true;
                                break;
                            }
                        }

                        //Если сертификата нет в списке устройств, то добавляем сертификат и пин код.
                        if (!VarIsCert)
                        {
                            //Дешифруем пин-код.
                            if (!DecryptData(VarPinToken, out VarPinTokenByte, out VarStrErr))
                            {
                                // The first row that fails to decrypt stops the method; rows added
                                // earlier stay in VarDSGlobal, because the containers are changed
                                // in place.
                                VarStrErr = "Помилка при дешифрувані пін коду" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                                return false;
                            }

                            // IsValue substitutes an empty string for a missing object, so a PIN
                            // that deserializes to nothing fails the blank check below.
                            VarStrPin = DataClasses.GlobalFunction.IsValue(DataClasses.GlobalFunction.ByteArrayToObject(VarPinTokenByte), string.Empty) as string;
                            if (string.IsNullOrWhiteSpace(VarStrPin))
                            {
                                VarStrErr = "Помилка при дешифрувані пін коду" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                                return false;
                            }

                            //Ищем устройство для сертификата.
                            cDevice VarCdevice = null;
                            // FindDevice fills VarCdevice by ref; only when a device is found is
                            // the decrypted PIN stored on it and the certificate added.
                            if (DataClasses.GlobalFunction.FindDevice(VarCert, ref VarCdevice, ref VarStrErr))
                            {
                                //Дешифрованный пин присваеваем устройству.
                                VarCdevice.PIN = VarStrPin;
                                // Same serial format as the signer rows in the send methods:
                                // certificate serial followed by the subject's SERIALNUMBER, e.g.
                                // "AB12; 777".
                                string VarSerSubject = (String.IsNullOrWhiteSpace(VarCert.SerialNumber) ? String.Empty : VarCert.SerialNumber + "; ") + DataClasses.GlobalFunction.ParseString("SERIALNUMBER", VarCert.Subject);

                                //Добавляем сертификат в структуру устройств.
                                if (!DataClasses.GlobalFunction.AddLsitSignLetters(ref VarStrErr, VarDSGlobal, VarCert, 2,
                                    DataClasses.GlobalFunction.ParseString("CN", VarCert.Subject),
                                    VarSerSubject,
                                    VarStrPin,
                                    VarCdevice))
                                {
                                    // The value 2 passed to AddLsitSignLetters differs from the 1
                                    // used for the main signer row in the send methods.
                                    VarStrErr = "Помилка при додаванні сертифіката в структуру зберігання" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : System.Environment.NewLine + System.Environment.NewLine + VarStrErr);
                                    return false;
                                }

                                //Запись в лог.
                                DataClasses.GlobalFunction.InsertLogHistED(DateTime.Now, "Додано ЕЦП: " + VarCert.Subject + System.Environment.NewLine, VarLogHistED, ref VarStrErr);
                                // The flag was already true; a successful addition leaves the
                                // result true.
                                VarIsComand = true;
                            }
                            else
                            {
                                // The message names the certificate by its simple name and appends
                                // any error text from FindDevice on a new line.
                                VarStrErr = "Помилка. Не знайдено токен для сертифікату " + VarCert.GetNameInfo(X509NameType.SimpleName, false) + System.Environment.NewLine + VarStrErr;                              
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends processing; rows added before it remain in VarDSGlobal while
                // the method returns false.
                VarStrErr = e.Message;
                VarIsComand = false;
            }
            // True unless an exception occurred; every other failure returns false directly from
            // inside the loop.
            return VarIsComand;
        }
    }
}
