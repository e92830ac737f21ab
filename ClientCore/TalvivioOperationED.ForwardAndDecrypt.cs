/*
 * Prepares a stored electronic document for reply, forward or redirect, and decrypts attachments
 * and data with the globally selected crypto provider. MyInitializeForwardED loads the document
 * row by id and verifies its MessageCMS signature through SignVerifyData. It deserializes the
 * result into VarDSMessage as XML. It then rewrites date, GUID, sender certificate and name, body
 * and topic according to VarIsTypeSend. For a reply it also registers the original sender as the
 * only recipient in VarDSGlobal, and in every mode it adds the current certificate as author
 * signer and then further signers through AddAccListSignet. DecryptAtt and DecryptData both read
 * GlobalVariable.ICryptCSP, DeviceSelect and X509Certificate2EncryptSelect at call time, so these
 * must be set before either is called; both report failure as false plus an error string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DBUpdater;
using DataClasses;
using NLog;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using ModuleMailCooperate;
using System.IO;
using System.Net.NetworkInformation;
using RenraDex;
using ErrorLog = NLog.LogEventInfo; // the log event GlobalFunction.SetLogMesDataBase builds

namespace ClientCore
{
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Ініціалізація повідомлення для відповіді та форвард
        /// </summary>
        /// <param name="VarIsGetTimeStampServer">Робити запит часу на сервері</param>
        /// <param name="VarDateTimeStampServer">Часовий маркер</param>
        /// <param name="VarIsTypeSend">1 - пересилання, 2 - відповідь, 3 - перенаправлення</param>
        /// <param name="VarIdMesHead">ЕД</param>
        /// <param name="VarDSMessage">Повідомлення</param>
        /// <param name="VarDSGlobal">Глобально зберігання</param>
        /// <param name="VarSelectAccReciever">Отримувачі в БД</param>
        /// <param name="VarStrErr">Повідомлення про помилку</param>
        /// <param name="VarDateServer">Дата і час створення після надсилання на сервер</param>
        /// <param name="VarInputNumED">Вхідний номер ЕД</param>
        /// <param name="VarIsDelivOrder">Повідомлення про доставку</param>
        /// <param name="VarIsReadOrder">Повідомлення про прочитання</param>
        /// <param name="VarIdTypeMes">Ідентифікатор типу ЕД</param>
        /// <param name="VarTypeMessage">Назва типу ЕД</param>
        /// <param name="VarPostLetters">Текст ЕД</param>
        /// <param name="VarTopic">Тема ЕД</param>
        /// <param name="VarDateClient">Дата створення ЕД</param>
        /// <param name="VarListReciever">Список отримувачів</param>
        /// <param name="VarcSignerInfo">Список електронних цифроввих підписів</param>
        /// <param name="VarIsAddFile">1 - додавати вкладення</param>
        /// <param name="VarLog">Системний журнал</param>
        /// <param name="VarLogHistED">Журнал транспортування</param>
        /// <returns>True - все Ок</returns>
        public bool MyInitializeForwardED(bool VarIsGetTimeStampServer, out DateTime? VarDateTimeStampServer, int VarIsTypeSend,
            uint? VarIdMesHead, ref DSMessage VarDSMessage, ref DSGlobal VarDSGlobal, out DataTable VarSelectAccReciever,
            out string VarStrErr, out DateTime? VarDateServer, out string VarInputNumED, out int VarIsDelivOrder,
            out int VarIsReadOrder, out uint? VarIdTypeMes, out string VarTypeMessage, out string VarPostLetters,
            out string VarTopic, out DateTime? VarDateClient, out string VarListReciever, out List<cSignerInfo> VarcSignerInfo, int VarIsAddFile,
            NLog.Logger VarLog, DSLogHistED VarLogHistED)
        {
            // Every out parameter gets a value up front, which the compiler requires before any
            // return, so every early exit below can simply return false. VarDateClient starts at
            // the local current time rather than null.
            VarDateTimeStampServer = null;
            VarStrErr = string.Empty;
            VarDateServer = null;
            VarInputNumED = string.Empty;
            VarIsDelivOrder = 0;
            VarIsReadOrder = 0;
            VarIdTypeMes = null;
            VarTypeMessage = string.Empty;
            VarPostLetters = string.Empty;        //Пересилаємий лист
            VarTopic = string.Empty;
            VarDateClient = DateTime.Now;
            VarcSignerInfo = null;
            VarListReciever = String.Empty;
            VarSelectAccReciever = null;

            try
            {
                // Null ref arguments are replaced by fresh data sets, so the caller gets usable
                // instances back even when the method fails later.
                if (VarDSMessage == null) VarDSMessage = new DSMessage();
                if (VarDSGlobal == null) VarDSGlobal = new DSGlobal();
                // Without a document id nothing can be looked up. This error, like the others
                // below, is written to the log only when a VarLog was passed.
                if (VarIdMesHead == null)
                {
                    VarStrErr = "Відсутній унікальний ідентифікатор ЕД";
                    if (VarLog != null)
                    {
                        ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                        VarLog.Log(LogPars);
                    }
                    return false;
                }

                // If a server time stamp was requested but none came back, the error text gets a
                // prefix and local time is used instead, so the method carries on rather than
                // failing. Later casts to DateTime rely on this value never being null past this
                // point.
                VarDateTimeStampServer = VarIsGetTimeStampServer ? GlobalFunction.GetTimeStampServer(ref VarStrErr, true) : DateTime.Now;
                if (VarDateTimeStampServer == null)
                {
                    VarStrErr = "Помилка при отриманні дати і часу від сервера мітки часу" + Environment.NewLine + Environment.NewLine + VarStrErr;
                    VarDateTimeStampServer = DateTime.Now;
                }

                // The out error string of FindMessage replaces any time-stamp message gathered
                // above, so a time-stamp problem is not reported once this query runs.
                DataTable TableFind = CSqlQuery.FindMessage(VarIdMesHead, null, null, out VarStrErr);
                // A null table or zero rows fails here. A non-empty error from the query is kept
                // as the message; otherwise a not-found message naming the id is built.
                if (TableFind == null || TableFind.Rows.Count < 1)
                {
                    if (string.IsNullOrWhiteSpace(VarStrErr)) VarStrErr = "В базі даних відсутній ЕД (ID = " + VarIdMesHead.Value.ToString() + ")" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                    {
                        ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                        VarLog.Log(LogPars);
                    }
                    return false;
                }
                // Several rows for one id are rejected, so everything below can read Rows[0] as
                // the one document.
                if (TableFind.Rows.Count != 1)
                {
                    VarStrErr = "В базі даних знайдених ЕД більше одного (ID = " + VarIdMesHead.Value.ToString() + ")" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                    {
                        ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                        VarLog.Log(LogPars);
                    }
                    return false;
                }

                if (TableFind.Rows.Count == 1)
                {
                    byte[] VarSource = null;
                    // The MessageCMS column is cast to byte[] and verified. On success VarSource
                    // holds the content deserialized next, and VarcSignerInfo carries the signers
                    // back to the caller.
                    if (!SignVerifyData((byte[])TableFind.Rows[0]["MessageCMS"], ref VarSource, null, out VarcSignerInfo, out VarStrErr, VarLogHistED))
                    {
                        if (VarLog != null)
                        {
                            ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                            VarLog.Log(LogPars);
                        }
                        return false;
                    }
                    // The data set is cleared before ReadXml so rows left from an earlier use of
                    // the same instance are not merged into the loaded document.
                    VarDSMessage.Clear();
                    // VarSource is deserialized to an object whose string form is the message XML,
                    // then re-encoded as UTF-8 bytes for ReadXml.
                    string strXmlMesRecieved = GlobalFunction.ByteArrayToObject(VarSource).ToString();
                    MemoryStream strm = new MemoryStream(Encoding.UTF8.GetBytes(strXmlMesRecieved));
                    VarDSMessage.ReadXml(strm);
                    // Exactly one MesCMS row is required, because every later edit addresses
                    // MesCMS[0].
                    if (VarDSMessage.MesCMS.Count != 1)
                    {
                        VarStrErr = "Помилка при ініціалізації структури ЕД (VarDSMessage.MesCMS)";
                        if (VarLog != null)
                        {
                            ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                            VarLog.Log(LogPars);
                        }
                        return false;
                    }
                    // A missing IdAccSender is rejected in every mode, not only for replies. The
                    // message GUID is included so the faulty document can be identified.
                    if (GlobalFunction.IsValue(TableFind.Rows[0]["IdAccSender"], null) == null)
                    {
                        VarStrErr = "Відсутній відправник ЕД, GUID ЕД: " + GlobalFunction.IsValue(TableFind.Rows[0]["MesGuid"], string.Empty).ToString();
                        if (VarLog != null)
                        {
                            ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                            VarLog.Log(LogPars);
                        }
                        return false;
                    }
                    // Reply mode: the original sender's account becomes the single recipient. Its
                    // display name plus a newline is appended to VarListReciever, and the account
                    // with both its certificates is stored in VarDSGlobal with status NotSended.
                    if (VarIsTypeSend == 2)
                    {
                        VarSelectAccReciever = CSqlQuery.Account_Select(GlobalFunction.IsValue(TableFind.Rows[0]["IdAccSender"], null), out VarStrErr);
                        if (VarSelectAccReciever == null || VarSelectAccReciever.Rows.Count < 1)
                        {
                            // Here the sender id is known to be non-null, since the check above
                            // returned for a null id.
                            VarStrErr = "В базі даних відсутній відправник ЕД (ID) " + Convert.ToUInt32(GlobalFunction.IsValue(TableFind.Rows[0]["IdAccSender"], null)).ToString() + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                            if (VarLog != null)
                            {
                                ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                                VarLog.Log(LogPars);
                            }
                            return false;
                        }

                        List<string> LstChars = new List<string>();
                        LstChars.Add("'");
                        LstChars.Add("\"");
                        LstChars.Add("«");
                        LstChars.Add("»");
                        VarListReciever +=
                            GlobalFunction.ReturnFullNameAcc(VarSelectAccReciever.Rows[0]["EDRPOU"], VarSelectAccReciever.Rows[0]["FullName"],
                            null, VarSelectAccReciever.Rows[0]["FamilyName"], VarSelectAccReciever.Rows[0]["Name"], VarSelectAccReciever.Rows[0]["Patronymic"], "; ", null, LstChars) + Environment.NewLine;

                        // The cast of VarDateTimeStampServer is valid because it was replaced by
                        // local time whenever the server call returned null.
                        if (!GlobalFunction.AddMesRecievers(VarDSGlobal, Convert.ToUInt32(VarSelectAccReciever.Rows[0]["IdAcc"]), (DateTime)VarDateTimeStampServer,
                            (uint)MessageStatus.NotSended, VarSelectAccReciever.Rows[0]["X509Certificate"], VarSelectAccReciever.Rows[0]["X509CertificateEncrypt"], ref VarStrErr))
                        {
                            if (VarLog != null)
                            {
                                ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                                VarLog.Log(LogPars);
                            }
                            return false;
                        }
                    }

                    // The original DateClient is saved before it is overwritten, because the reply
                    // text below quotes the date of the original message.
                    object VarOrigDateClient = VarDSMessage.MesCMS[0]["DateClient"];
                    // The copy becomes a new document of the current user: a new date taken from
                    // the time stamp, a new GUID, and the selected certificate and the user's name
                    // as sender.
                    VarDSMessage.MesCMS[0].DateClient = ((DateTime)VarDateTimeStampServer).ToLocalTime();
                    VarDSMessage.MesCMS[0].MesGuid = System.Guid.NewGuid().ToString();
                    VarDSMessage.MesCMS[0].SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);

                    List<string> LstChar = new List<string>();
                    LstChar.Add("'");
                    LstChar.Add("\"");
                    LstChar.Add("«");
                    LstChar.Add("»");
                    VarDSMessage.MesCMS[0].SenderName =
                        GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName,
                        GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, LstChar);

                    VarDSMessage.MesCMS[0].DBVersion = GlobalVariableClient.DBVersionStr;
                    // Reply body: the configured reply template, a greeting with the original
                    // StrSender, the saved original date, and the original text between two
                    // underscore rules. The topic is the same template, a space and the old topic.
                    // For example, a template "Re:" and topic "Invoice" give "Re: Invoice".
                    if (VarIsTypeSend == 2)
                    {
                        VarPostLetters = Configurator.GetValueConfigurationLocalAcc("TemplateReplyTopic", GlobalVariable.IdAcc) + " " + Environment.NewLine +
                            "Доброго дня " + GlobalFunction.IsValue(TableFind.Rows[0]["StrSender"], string.Empty).ToString() + Environment.NewLine +
                            "Ви писали " + GlobalFunction.IsValue(VarOrigDateClient, string.Empty).ToString() + Environment.NewLine +
                            "_________________________________________________________________" + Environment.NewLine +
                            GlobalFunction.IsValue(VarDSMessage.MesCMS[0].PostLetters, string.Empty).ToString() + Environment.NewLine +
                            "_________________________________________________________________" + Environment.NewLine;
                        VarTopic = Configurator.GetValueConfigurationLocalAcc("TemplateReplyTopic", GlobalVariable.IdAcc) + " " + GlobalFunction.IsValue(VarDSMessage.MesCMS[0].Topic, string.Empty).ToString();
                        VarDSMessage.MesCMS[0].PostLetters = VarPostLetters;
                        VarDSMessage.MesCMS[0].Topic = VarTopic;
                    }
                    // Forward mode: PostLetters becomes the forward template followed by a header
                    // block with sender, recipient and creation time. The topic is the template, a
                    // space and the old topic.
                    if (VarIsTypeSend == 1)
                    {
                        // The recipient string joins EDRPOU and the name columns of the found row
                        // inside « » and ends with "; ". Empty columns still leave their
                        // separating spaces, e.g. «123  Ivanenko  »; when only two are filled.
                        string VarListRecievers = "«" +
                            GlobalFunction.IsValue(TableFind.Rows[0]["EDRPOU"], string.Empty).ToString() + " " +
                            GlobalFunction.IsValue(TableFind.Rows[0]["FullName"], string.Empty).ToString() + " " +
                            GlobalFunction.IsValue(TableFind.Rows[0]["FamilyName"], string.Empty).ToString() + " " +
                            GlobalFunction.IsValue(TableFind.Rows[0]["Name"], string.Empty).ToString() + " " +
                            GlobalFunction.IsValue(TableFind.Rows[0]["Patronymic"], string.Empty).ToString() + "»; ";
                        VarPostLetters = Configurator.GetValueConfigurationLocalAcc("TemplateForwardTopic", GlobalVariable.IdAcc) + Environment.NewLine +
                        "---------- Пересилаємий ЕД ----------" + Environment.NewLine +
                        "Від: " + GlobalFunction.IsValue(TableFind.Rows[0]["StrSender"], string.Empty).ToString() + Environment.NewLine +
                        "Кому: " + VarListRecievers + Environment.NewLine +
                        "Час створення: " + GlobalFunction.IsValue((VarDSMessage.MesCMS[0].DateClient), string.Empty).ToString() + Environment.NewLine +
                        "-----------------------------------------------------" + Environment.NewLine;
                        VarTopic = Configurator.GetValueConfigurationLocalAcc("TemplateForwardTopic", GlobalVariable.IdAcc) + " " + GlobalFunction.IsValue(VarDSMessage.MesCMS[0].Topic, string.Empty).ToString();
                        VarDSMessage.MesCMS[0].PostLetters = VarPostLetters;
                        VarDSMessage.MesCMS[0].Topic = VarTopic;
                    }
                    // Redirect keeps the original body and topic, each prefixed with the redirect
                    // template and a space. Any VarIsTypeSend other than 1, 2 or 3 leaves body and
                    // topic unchanged and VarPostLetters and VarTopic empty.
                    if (VarIsTypeSend == 3)
                    {
                        VarPostLetters = Configurator.GetValueConfigurationLocalAcc("TemplateRedirectTopic", GlobalVariable.IdAcc) + " " + GlobalFunction.IsValue(VarDSMessage.MesCMS[0].PostLetters, string.Empty).ToString();
                        VarTopic = Configurator.GetValueConfigurationLocalAcc("TemplateRedirectTopic", GlobalVariable.IdAcc) + " " + GlobalFunction.IsValue(VarDSMessage.MesCMS[0].Topic, string.Empty).ToString();
                        VarDSMessage.MesCMS[0].PostLetters = VarPostLetters;
                        VarDSMessage.MesCMS[0].Topic = VarTopic;
                    }

                    // TechInfo is stored as a serialized List<string>. When it deserializes to
                    // that type it replaces the message's TechInfo rows, skipping blank entries;
                    // any other content leaves the rows from the XML in place.
                    if (TableFind.Rows[0]["TechInfo"] != DBNull.Value)
                    {
                        byte[] VarByteTechInfo = TableFind.Rows[0]["TechInfo"] as byte[];
                        if (VarByteTechInfo != null)
                        {
                            List<string> VarLstTechInfo = GlobalFunction.ByteArrayToObject(VarByteTechInfo) as List<string>;
                            if (VarLstTechInfo != null)
                            {
                                VarDSMessage.TechInfo.Clear();
                                foreach (string TechitemStr in VarLstTechInfo)
                                {
                                    if (!string.IsNullOrWhiteSpace(TechitemStr))
                                    {
                                        var itemTech = VarDSMessage.TechInfo.NewTechInfoRow();
                                        itemTech.Info = TechitemStr;
                                        VarDSMessage.TechInfo.AddTechInfoRow(itemTech);
                                    }
                                }
                            }
                        }
                    }

                    // The type id falls back to GlobalVariable.IdTypeMesDefault when the message
                    // has none. VarIdTypeMes and VarTypeMessage are set only when exactly one type
                    // row comes back; otherwise they keep null and empty.
                    DataTable TableTypeMes = CSqlQuery.TypeMessage_Select(Convert.ToUInt32((VarDSMessage.MesCMS[0].IsIdTypeMesNull()) ? GlobalVariable.IdTypeMesDefault : (VarDSMessage.MesCMS[0].IdTypeMes)), out VarStrErr);
                    if (TableTypeMes.Rows.Count == 1)
                    {
                        VarIdTypeMes = Convert.ToUInt32(GlobalFunction.IsValue(TableTypeMes.Rows[0]["IdTypeMes"], 0));
                        VarTypeMessage = GlobalFunction.IsValue(TableTypeMes.Rows[0]["NameTypeMes"], string.Empty).ToString();
                    }

                    // Attachments read from the XML are removed and the removal accepted. With
                    // VarIsAddFile other than 1 the message therefore carries no attachments, and
                    // with 1 only those Attachments_Select loads for the id.
                    VarDSMessage.MesAttachments.Clear();
                    VarDSMessage.MesAttachments.AcceptChanges();
                    if (VarIsAddFile == 1 && !GlobalFunction.Attachments_Select(ref VarStrErr, VarIdMesHead, VarDSMessage))
                    {
                        VarStrErr = "Помилка при завантаженні вкладень ЕД" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        if (VarLog != null)
                        {
                            ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                            VarLog.Log(LogPars);
                        }
                        return false;
                    }
                    // TempINN is the certificate serial number followed by "; " when the serial is
                    // not blank, then the SERIALNUMBER field parsed from the subject. It is passed
                    // with the subject CN, device and PIN to register the selected certificate as
                    // Author signer in VarDSGlobal.
                    string TempINN = ((string.IsNullOrWhiteSpace(GlobalVariable.X509Certificate2Select.SerialNumber)) ? string.Empty : GlobalVariable.X509Certificate2Select.SerialNumber + "; ") +
                                    GlobalFunction.ParseString("SERIALNUMBER", GlobalVariable.X509Certificate2Select.Subject);

                    //Ініціалізація при вигрузці транпортного конверта
                    if (!GlobalFunction.AddLsitSignLetters(ref VarStrErr, VarDSGlobal, GlobalVariable.X509Certificate2Select,
                        (short)SignatureType.Author, GlobalFunction.ParseString("CN", GlobalVariable.X509Certificate2Select.Subject), TempINN, GlobalVariable.DevicePIN, GlobalVariable.DeviceSelect))
                    {
                        VarStrErr = "Помилка при додаванні сертифіката в структуру зберігання" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        return false;
                    }

                    // Further signers are added after the author. A failure here is logged through
                    // GlobalVariable.VarLog, not the VarLog argument.
                    if (!AddAccListSignet(ref VarDSGlobal, VarLogHistED, out VarStrErr))
                    {
                        VarStrErr = "Помилка при додаванні додаткових ЕЦП до ЕД" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        if (GlobalVariable.VarLog != null)
                        {
                            ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                            GlobalVariable.VarLog.Log(LogPars);
                        }
                        return false;
                    }
                    // True is reached only after lookup, verification, rewriting, attachment
                    // loading and both signer steps have all succeeded.
                    return true;
                }
            }
            catch (Exception E)
            {
                // Any exception ends in false, with a generic prefix before its message, and is
                // logged through GlobalVariable.VarLog.
                VarStrErr = "Помилка при ініціалізації ЕД" + Environment.NewLine + E.Message;
                if (GlobalVariable.VarLog != null)
                {
                    ErrorLog LogPars = GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram");
                    GlobalVariable.VarLog.Log(LogPars);
                }
            }
            return false;
        }


        /// <summary>
        /// Розшифрувати вкладення
        /// </summary>
        /// <param name="VarDataAtt">Вкладення відібрано з БД</param>
        /// <param name="VarListMesLogs">Лог процесу</param>
        /// <param name="VarPathSourceFile">Ім'я файла</param>
        /// <param name="VarPathDestFile">Шлях до розшифрованого файлу</param>
        /// <param name="VarStrErr">Помилка</param>
        /// <param name="VarLogHistED">Журнал транспортування</param>
        /// <param name="VarBufSize">Розмір блоку для розшифрування</param>
        /// <returns>True - все Ок</returns>
        public bool DecryptAtt(byte[] VarDataAtt, List<MesLogs> VarListMesLogs 
            , string VarPathSourceFile, string VarPathDestFile, 
            out string VarStrErr, DSLogHistED VarLogHistED, int VarBufSize = GlobalVariable.BufferSize)
        {
            // The error string starts empty, so a missing provider yields false with no message.
            VarStrErr = string.Empty;
            try
            {
                // The provider is read from the global at call time, together with the selected
                // device and encryption certificate used below.
                RenraDex.ICrypt ICryptCSP = GlobalVariable.ICryptCSP;
                if (ICryptCSP == null)
                {
                    return false;
                }

                // DecryptFile receives the attachment bytes, both paths and the block size, which
                // defaults to GlobalVariable.BufferSize. When it returns false, its error text is
                // handed back unchanged and the method returns false.
                if (ICryptCSP.DecryptFile(VarDataAtt, VarPathSourceFile, VarPathDestFile , GlobalVariable.DeviceSelect, GlobalVariable.X509Certificate2EncryptSelect, VarBufSize, out VarStrErr))
                {
                    // Both the in-memory log entry and the transport journal entry are written
                    // only when VarListMesLogs is supplied.
                    if (VarListMesLogs != null)
                    {
                        string FileNamDec = string.Empty;
                        // A path that GetFileName cannot handle only blanks the name in the log
                        // text. It never turns a completed decryption into a failure.
                        try
                        {
                            FileNamDec = Path.GetFileName(VarPathDestFile);
                        }
                        catch
                        {
                            FileNamDec = string.Empty;
                        }
                        MesLogs ItemMesLogs = new MesLogs();
                        ItemMesLogs.Date = DateTime.Now;
                        ItemMesLogs.Message = "Вкладення ЕД дешифроване   " + FileNamDec;
                        VarListMesLogs.Add(ItemMesLogs);
                        // InsertLogHistED receives VarStrErr by reference, so a true result may
                        // come back with a non-empty error string.
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Вкладення ЕД дешифроване   " + FileNamDec + Environment.NewLine,
                            VarLogHistED, ref VarStrErr);
                    }
                    return true;
                }
            }
            catch (Exception E)
            {
                // Exceptions, including those thrown by the provider, become false with the
                // exception message.
                VarStrErr = E.Message;
            }

            return false;
        }

        /// <summary>
        /// Розшифрувати дані
        /// </summary>
        /// <param name="VarData">Дані для розшифрування</param>
        /// <param name="VarDecryptData">Розшифровані дані</param>
        /// <param name="VarStrErr">Повітдомлення про помилку</param>
        /// <param name="VarListMesLogs">Лог процесу</param>
        /// <param name="VarLogHistED">Лог транспортування</param>
        /// <returns>True - все Ок</returns>
        public bool DecryptData(byte[] VarData, out byte[] VarDecryptData, out string VarStrErr,
            List<MesLogs> VarListMesLogs = null, DSLogHistED VarLogHistED = null)
        {
            // Both outs are preset, so every failure path returns null data.
            VarDecryptData = null;
            VarStrErr = string.Empty;
            try
            {
                // Unlike DecryptAtt, a missing provider here is reported with an explicit message.
                RenraDex.ICrypt ICryptCSP = GlobalVariable.ICryptCSP;
                if (ICryptCSP == null)
                {
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }

                // The whole buffer is decrypted in memory with the selected device and encryption
                // certificate. A null result counts as failure, and the provider's message is
                // appended after the generic one.
                VarDecryptData = ICryptCSP.Decrypt(VarData, null, GlobalVariable.DeviceSelect, GlobalVariable.X509Certificate2EncryptSelect, out VarStrErr);
                if (VarDecryptData == null)
                {
                    VarStrErr = "Помилка при дешифрування даних" + ((string.IsNullOrWhiteSpace(VarStrErr)) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    return false;
                }

                // The logging steps sit in their own try, so a logging error is swallowed. The
                // data is already decrypted, and true is still returned.
                try
                {
                    if (VarListMesLogs != null)
                    {
                        MesLogs ItemMesLogs = new MesLogs();
                        ItemMesLogs.Date = DateTime.Now;
                        ItemMesLogs.Message = "ЕД дешифроване";
                        VarListMesLogs.Add(ItemMesLogs);
                    }
                    if (VarLogHistED != null)
                    {
                        // The journal entry is written only when VarLogHistED is given. It may
                        // leave text in VarStrErr even though the result is true.
                        GlobalFunction.InsertLogHistED(DateTime.Now, "ЕД дешифроване" + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                }
                catch
                {
                }
                return true;
            }
            catch (Exception E)
            {
                // Any other exception yields false with its message. VarDecryptData stays null
                // unless the exception came after decryption.
                VarStrErr = E.Message;
            }
            return false;
        }
    }
}
