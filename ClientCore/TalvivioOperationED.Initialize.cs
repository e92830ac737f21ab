/*
 * Loads one stored message by its header id, verifies its signed content and unpacks it for
 * display, returning false with an error text at the first failing step. It reads header columns
 * from the database, records a history entry and loads sign-letter rows into VarDSGlobal. It then
 * checks the signature and copies each signer's OCSP status onto the matching sign-letter row.
 * Finally it deserializes the decrypted XML into VarDSMessage and adds attachments and receivers,
 * so the two caller datasets end up sharing state built across several calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using DataClasses;
using RenraDex;
using ModuleMailCooperate;
using NLog;

namespace ClientCore
{
    public partial class TalvivioOperationED : IOperationED
    {
        #region IOperationED Members

        /// <summary>
        /// Інфіціалізауія ЕД
        /// </summary>
        public bool MyInitializeED(out byte[] VarMessageCMSSql, out byte[] VarByteCMSDecrypt, uint? VarIdMesHead,
                                          out DataTable VarRecievers, ref DSMessage VarDSMessage, ref DSGlobal VarDSGlobal,
                                          out string VarStrErr, out DateTime? VarDateServer, out string VarInputNumED,
                                          out int VarIsDelivOrder, out int VarIsReadOrder, out uint? VarIdTypeMes,
                                          out string VarTypeMessage, out string VarPostLetters, out string VarTopic,
                                          out DateTime? VarDateClient, out string VarListReciever,
                                          out List<cSignerInfo> VarcSignerInfo, out uint? VarIdDirTree, out uint? VarIdGlobalRef,
                                          out uint? VarIdAccSender, 
                                          Logger VarLog,
                                          DSLogHistED VarLogHistED)
        {
            // Every out parameter gets a default before the try block because C# requires each one
            // to be assigned before any return, including the returns inside the catch block.
            VarMessageCMSSql = null;
            VarByteCMSDecrypt = null;
            VarStrErr = string.Empty;
            VarDateServer = null;
            VarInputNumED = string.Empty;
            VarIsDelivOrder = 0;
            VarIsReadOrder = 0;
            VarIdTypeMes = null;
            VarTypeMessage = string.Empty;
            VarPostLetters = string.Empty;
            VarTopic = string.Empty;
            // The client date defaults to the current time and is only overwritten when the
            // decrypted message carries its own DateClient.
            VarDateClient = DateTime.Now;
            VarcSignerInfo = null;
            VarIdDirTree = null;
            VarIdGlobalRef = null; 
            VarIdAccSender = null;
            VarListReciever = string.Empty;
            VarRecievers = null;
            try
            {
                // The caller's datasets are created if missing, before any validation, so they are
                // non-null even when the method fails.
                if (VarDSMessage == null)
                {
                    VarDSMessage = new DSMessage();
                }
                if (VarDSGlobal == null)
                {
                    VarDSGlobal = new DSGlobal();
                }
                // Without a header id no database query is made at all.
                if (VarIdMesHead == null)
                {
                    VarStrErr = "Відсутній унікальний ідентифікатор ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }
                // Only the header id filter is supplied. Any error text from the query lands in
                // VarStrErr and is appended to the message below.
                DataTable TempDataTable = CSqlQuery.MessageHead_Select(null, null, null, out VarStrErr, null, VarIdMesHead.Value);
                if (TempDataTable == null || TempDataTable.Rows.Count < 1)
                {
                    // The fixed text is followed by a blank line and the query's error text, or
                    // stands alone when the query reported nothing.
                    VarStrErr = "Відсутні дані для перегляду" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Info, "LoggerGlobalProgram"));
                    return false;
                }
                // The header fields further down are read through the first row of the table's
                // default view.
                DataRowView MesRow = TempDataTable.DefaultView[0] as DataRowView;

                // Each optional id is copied only when IsValue does not yield null, so an empty
                // column leaves the out value null.
                if (GlobalFunction.IsValue(TempDataTable.Rows[0]["IdDirTree"]) != null)
                {
                    VarIdDirTree = Convert.ToUInt32(TempDataTable.Rows[0]["IdDirTree"]);
                }
                if (GlobalFunction.IsValue(TempDataTable.Rows[0]["IdGlobalRef"]) != null)
                {
                    VarIdGlobalRef = Convert.ToUInt32(TempDataTable.Rows[0]["IdGlobalRef"]);
                }
                if (GlobalFunction.IsValue(TempDataTable.Rows[0]["IdAccSender"]) != null)
                {
                    VarIdAccSender = Convert.ToUInt32(TempDataTable.Rows[0]["IdAccSender"]);
                }

                if (MesRow == null)
                {
                    VarStrErr = "Відсутні дані для перегляду" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Info, "LoggerGlobalProgram"));
                    return false;
                }
                // A message with no storage folder is rejected.
                if (MesRow["IdDirTree"] == DBNull.Value)
                {
                    VarStrErr = "Відсутня папка де зберігається ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }

                if (GlobalFunction.IsValue(MesRow["DateServer"]) != null)
                {
                    VarDateServer = Convert.ToDateTime(MesRow["DateServer"]);
                }
                // The viewing event is recorded after the header and folder checks pass, but
                // before the type and signature checks. A message that later fails to open still
                // leaves this history entry.
                GlobalFunction.InsertLogHistED(DateTime.Now, "ЕД відкривалось для перегляду", VarLogHistED, ref VarStrErr);
                
                #region Отримання даних із заголовка
                if (MesRow["InputNumED"] != DBNull.Value)
                {
                    VarInputNumED = MesRow["InputNumED"].ToString();
                }
                // An empty column leaves the flag at 0. A value that does not parse also falls
                // back to 0. For example, "1" gives 1 and "x" gives 0.
                if (GlobalFunction.IsValue(MesRow["IsDelivOrder"], string.Empty).ToString() != string.Empty)
                {
                    if (!int.TryParse(MesRow["IsDelivOrder"].ToString(), out VarIsDelivOrder))
                        VarIsDelivOrder = 0;
                }
                if (GlobalFunction.IsValue(MesRow["IsReadOrder"], string.Empty).ToString() != string.Empty)
                {
                    if (!int.TryParse(MesRow["IsReadOrder"].ToString(), out VarIsReadOrder))
                        VarIsReadOrder = 0;
                }
                // This fills VarDSGlobal with the sign-letter rows that the signer loop below
                // searches, so it must run before that loop. On failure the method returns its
                // error text without logging here.
                if (!GlobalFunction.SignLetters_Select(ref VarStrErr, VarIdMesHead.Value, ref VarDSGlobal, VarLogHistED))
                    return false;

                // The message type id is mandatory. Its name is optional and stays empty when
                // absent.
                if (GlobalFunction.IsValue(MesRow["IdTypeMes"]) != null)
                {
                    VarIdTypeMes = Convert.ToUInt32(MesRow["IdTypeMes"]);
                    if (GlobalFunction.IsValue(MesRow["NameTypeMes"]) != null)
                        VarTypeMessage = MesRow["NameTypeMes"].ToString();
                }
                else
                {
                    VarStrErr = "Відсутній тип ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Info, "LoggerGlobalProgram"));
                    return false;
                }
                // The stored content must be present and be a byte array, since it is handed as
                // raw CMS bytes to signature verification.
                if (GlobalFunction.IsValue(MesRow["MessageCMS"]) == null || !(MesRow["MessageCMS"] is Byte[]))
                {
                    VarStrErr = "Невірний формат ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }
                VarMessageCMSSql = MesRow["MessageCMS"] as Byte[];
                VarcSignerInfo = null;
                // Verification writes the content bytes into VarByteCMSDecrypt and fills the
                // signer list. Both are used by the steps below.
                if (!SignVerifyData(VarMessageCMSSql, ref VarByteCMSDecrypt, null, out VarcSignerInfo, out VarStrErr, VarLogHistED))
                {
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }
                
                #endregion

                foreach (cSignerInfo TempSignerInfo in VarcSignerInfo)
                {
                    // The SERIALNUMBER field is taken from each signer certificate's subject.
                    // Signers without one are skipped.
                    string TempSERIALNUMBER = GlobalFunction.ParseString("SERIALNUMBER", TempSignerInfo.X509Cert.Subject);
                    if (!string.IsNullOrWhiteSpace(TempSERIALNUMBER))
                    {
                        var TempList = VarDSGlobal.ListSignLetters.ToList();
                        if (TempList != null && TempList.Count > 0)
                        {
                            // Matching is by substring, and only the first hit is updated. For
                            // example, a certificate value "12" matches a stored "UA-123", because
                            // IndexOf returns 3.
                            var TempSearchList = TempList.Find(x => x.SERIALNUMBER.IndexOf(TempSERIALNUMBER) >= 0);
                            if (TempSearchList != null)
                            {
                                // An empty OCSP response is stored as DBNull rather than an empty
                                // string.
                                TempSearchList["StrOCSPStatusCertificate"]
                                    = !string.IsNullOrWhiteSpace(TempSignerInfo.strOCSPResponse)
                                    ? (object)TempSignerInfo.strOCSPResponse : DBNull.Value;
                            }
                        }
                    }
                }
                // The decrypted bytes are deserialized to an object whose string form is the
                // message XML. That string is re-encoded as UTF-8 for ReadXml.
                string TempXMLMessage = GlobalFunction.ByteArrayToObject(VarByteCMSDecrypt).ToString();
                // Clearing first keeps rows from an earlier call on the same dataset from merging
                // with this message.
                VarDSMessage.Clear();
                MemoryStream VarMemoryStreamXMLMessage = new MemoryStream(Encoding.UTF8.GetBytes(TempXMLMessage));
                VarDSMessage.ReadXml(VarMemoryStreamXMLMessage);
                // At least one MesCMS row of the typed row class is required.
                if (VarDSMessage.MesCMS.Rows == null || VarDSMessage.MesCMS.Rows.Count < 1 || !(VarDSMessage.MesCMS.Rows[0] is DSMessage.MesCMSRow))
                {
                    VarStrErr = "Відсутній ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }
                // Past the check above the count is at least 1, so exactly one row is read and
                // more than one is rejected as a bad format.
                if (VarDSMessage.MesCMS.Rows.Count == 1)
                {
                    DSMessage.MesCMSRow Temp = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
                    if (!Temp.IsPostLettersNull())
                        VarPostLetters = Temp.PostLetters;
                    if (!Temp.IsTopicNull())
                        VarTopic = Temp.Topic;
                    if (!Temp.IsDateClientNull())
                        VarDateClient = Temp.DateClient;
                }
                else if (VarDSMessage.MesCMS.Rows.Count > 1)
                {
                    VarStrErr = "Невірний формат ЕД";
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }
                // Attachments are loaded into VarDSMessage only after ReadXml, because the Clear
                // above would otherwise wipe them.
                if (!GlobalFunction.Attachments_Select(ref VarStrErr, VarIdMesHead, VarDSMessage))
                {
                    // The loader's own error text, if any, follows the fixed message after a blank
                    // line.
                    VarStrErr = "Помилка при завантаженні вкладень"
                        + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }

                // This fills both the receiver table and the receiver list string returned to the
                // caller.
                if (!GlobalFunction.MesRecievers_Select(ref VarStrErr, ref VarRecievers, ref VarListReciever, VarIdMesHead, VarDSGlobal))
                {
                    VarStrErr = "Помилка при завантаженні одержувачів"
                        + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    if (VarLog != null)
                        VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Any exception becomes a false result with its message appended. Out values set
                // before the exception keep what they were given.
                VarStrErr = "Не вдалося ініціалізувати ЕД" + Environment.NewLine + ex.Message;
                if (VarLog != null)
                    VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                return false;
            }
            // True is returned only when every step above succeeded.
            return true;
        }

        #endregion
    }
}
