/*
 * Verifies signatures on electronic-document attachments and exports documents to files.
 * SignVerifyDataAtt gets an attachment's key, signature and file name from its arguments or from
 * the database row, decrypts the stored file to a ".temp" copy, and hands that copy to
 * SignVerifyAtt for the signature and certificate-expiry checks before deleting it. SaveTalvivioED
 * verifies the stored signed letter, rebuilds it as a DataSet holding the decrypted attachment
 * contents, strips internal columns, re-signs the XML with the selected certificate and writes one
 * file. SaveED instead stages the database rows as DiffGram XML, plus attachments decrypted by
 * SaveFilesED, in a folder named by MesGuid, then zips that folder and moves the archive up one
 * level. The methods mostly report failure through a false result with text in VarStrErr, and
 * catch exceptions inside their bodies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RenraDex;
using DataClasses;

namespace ClientCore
{
    /// <summary>
    /// Операции с ЕД для автоматизированного рабочего места.
    /// Вся логика составления, обработки, отправки и т.д. электронных документов сосредоточена здесь.
    /// </summary>
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Проверить ЭЦП и сверить хэш (для вложения!)
        /// </summary>
        /// <param name="VarSignAtt">Подписанные данные</param>
        /// <param name="VarListMesLogs">Выходной список сообщений</param>
        /// <param name="VarPathSourceFile">Путь к файлу</param>
        /// <param name="VarcSignerInfo">Информация о подписи</param>
        /// <param name="VarStrErr">Информация об ошибке</param>
        /// <param name="VarLogHistED">История работы с ЕД</param>
        /// <param name="VarBufSize">размер, кратный 8К</param>
        /// <returns></returns>
        public bool SignVerifyAtt(byte[] VarSignAtt, List<MesLogs> VarListMesLogs, string VarPathSourceFile,
            out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, DSLogHistED VarLogHistED, int VarBufSize = GlobalVariable.BufferSize)
        {
            // Both out parameters are set first so that every early return, including the one for
            // a missing crypto provider, leaves them defined.
            VarcSignerInfo = null;
            VarStrErr = string.Empty;
            try
            {
                // The crypto provider is global state. When it has not been set up, the method
                // returns false and VarStrErr stays empty.
                var lICryptONLY_CADES_BES = GlobalVariable.ICryptCSP;
                if (lICryptONLY_CADES_BES == null)
                {
                    return false;
                }
                bool lSignVerify = false;
                string lMess = string.Empty;
                // The provider checks VarSignAtt against the file at VarPathSourceFile, reading it
                // in blocks of VarBufSize bytes, and returns the signers it found. The certificate
                // checks below run only when this check succeeds.
                lSignVerify = lICryptONLY_CADES_BES.FileSignVerify(VarSignAtt, VarPathSourceFile, VarBufSize, out VarcSignerInfo, out VarStrErr);
                if (lSignVerify)
                {//проверка сертификатов на валидность
                    // A successful check with no signer list skips the expiry check and goes
                    // straight to the success log.
                    if (VarcSignerInfo != null)
                    {
                        string lMessCertifValid = string.Empty;

                        foreach (cSignerInfo vSignerInfo in VarcSignerInfo)
                        {
                            // lMess builds a list of signer subjects, each followed by a blank
                            // line. It is used only in the success log entry.
                            lMess = lMess + vSignerInfo.X509Cert.Subject + Environment.NewLine + Environment.NewLine;

                            // A signer without a timestamp is never checked for expiry, so only
                            // timestamped signatures can fail here.
                            if (vSignerInfo.TimeStamp.HasValue)
                            {
                                // DateTime is compared with the nullable timestamp through the
                                // lifted operator. For example, NotAfter 01.01 10:00 with
                                // timestamp 01.01 11:00 gives true: the certificate had expired
                                // when the signature was stamped.
                                if (vSignerInfo.X509Cert.NotAfter < vSignerInfo.TimeStamp) 
                                {
                                    // One paragraph is appended for each expired signer, so a
                                    // single failing call can report several certificates by
                                    // serial number.
                                    lMessCertifValid = lMessCertifValid + "Вкладення ЕД ("
                                        + Path.GetFileName(VarPathSourceFile)
                                        + ") не є дійсним. Термін дії сертифіката відкритого ключа (за № "
                                        + vSignerInfo.X509Cert.SerialNumber
                                        + ") закінчився "
                                        + vSignerInfo.X509Cert.NotAfter.ToString("dd.MM.yyyy HH:mm:ss") 
                                        + ", дата позначки часу "
                                        + vSignerInfo.TimeStamp.Value.ToString("dd.MM.yyyy HH:mm:ss")
                                        + Environment.NewLine + Environment.NewLine;
                                }
                            }
                        }

                        // A single expired certificate fails the whole attachment even though the
                        // cryptographic check passed. The collected text is logged to history and
                        // the method returns false.
                        if (!string.IsNullOrWhiteSpace(lMessCertifValid))
                        {
                            GlobalFunction.InsertLogHistED(DateTime.Now, lMessCertifValid + Environment.NewLine + VarStrErr
                                + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            return false;
                        }
                    }
                    
                    // VarListMesLogs is optional. When it is null, the success still reaches the
                    // history log below.
                    if (VarListMesLogs != null)
                    {
                        VarListMesLogs.Add(new MesLogs
                                           {
                                               Date = DateTime.Now,
                                               Message = "Перевірка ЕЦП пройшла успішно, цілісність вкладення підтверджена    "
                                               + VarPathSourceFile
                                           });
                    }
                    GlobalFunction.InsertLogHistED(DateTime.Now, "Перевірка ЕЦП пройшла успішно, цілісність вкладення підтверджена    "
                        + VarPathSourceFile + Environment.NewLine + "  Перелік сертифікатів:  " + Environment.NewLine + lMess + Environment.NewLine,
                        VarLogHistED, ref VarStrErr);
                }
                // lSignVerify is still the provider's result here. False means the signature or
                // hash check failed, and the provider's message is in VarStrErr.
                return lSignVerify;
            }
            catch (Exception e)
            {
                // The exception text replaces any earlier message, and the method falls through to
                // return false.
                VarStrErr = e.Message;
            }

            return false;
        }

        /// <summary>
        /// Проверить ЭЦП вложения ЕД (вложение расшифровывается во временный файл)
        /// </summary>
        /// <param name="VarIdMesHead">Идентификатор ЕД</param>
        /// <param name="VarAtGuid">Идентификатор вложения</param>
        /// <param name="VarListMesLogs">Выходной список сообщений</param>
        /// <param name="VarcSignerInfo">Информация о подписи</param>
        /// <param name="VarStrErr">Информация об ошибке</param>
        /// <param name="VarClientKey">Ключ вложения</param>
        /// <param name="VarHashSignLet">Подпись вложения</param>
        /// <param name="VarNameFile">Имя файла</param>
        /// <param name="VarLogHistED">История работы с ЕД</param>
        /// <returns>успешно или не успешно</returns>
        public bool SignVerifyDataAtt(uint VarIdMesHead, string VarAtGuid, List<MesLogs> VarListMesLogs,
            out List<cSignerInfo> VarcSignerInfo, out string VarStrErr, byte[] VarClientKey = null, byte[] VarHashSignLet = null,
            string VarNameFile = "", DSLogHistED VarLogHistED = null)
        {
            // All locals are initialised before the try so that the catch and finally blocks can
            // use lPathAtt and lPathTemp even when an early step throws.
            VarStrErr = string.Empty;
            VarcSignerInfo = null;
            string lPathAtt = string.Empty;
            string lPathTemp = string.Empty;
            byte[] lClientKey = VarClientKey;
            byte[] lHashSignLet = VarHashSignLet;
            string lNameFile = VarNameFile;
            DataTable lAttachments = null;
            try
            {
                // A database lookup happens only when the key or the signature is missing. Its row
                // then supplies both values and also replaces the file name passed in.
                if (lClientKey == null || lHashSignLet == null)
                {
                    // Attachments_Find may report a query error through VarStrErr. That text is
                    // appended below the user message rather than lost.
                    lAttachments = CSqlQuery.Attachments_Find(VarIdMesHead, VarAtGuid, out VarStrErr);
                    if (lAttachments == null || lAttachments.Rows.Count < 1)
                    {
                        VarStrErr = "На обраний файл підпис не накладался" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        return false;
                    }
                    // The "as byte[]" casts turn a DBNull column into null, so a row with no
                    // signature fails at the next check.
                    lClientKey = lAttachments.Rows[0]["ClientKey"] as byte[];
                    lHashSignLet = lAttachments.Rows[0]["HashSignLet"] as byte[];
                    lNameFile = lAttachments.Rows[0]["NameFile"] as string;
                }
                // This repeats the null test because the row values can themselves be null.
                if (lClientKey == null || lHashSignLet == null)
                {
                    VarStrErr = "На обраний файл підпис не накладался";
                    return false;
                }
                // With caller-supplied key and signature, the name comes only from VarNameFile,
                // whose default is empty, so callers of that form must pass a name.
                if (string.IsNullOrWhiteSpace(lNameFile))
                {
                    VarStrErr = "Відсутня ім'я файлу";
                    return false;
                }
                // When both key and signature were passed in, the row is looked up here only for
                // its path. The first matching row supplies the relative path.
                if (lAttachments == null)
                {
                    lAttachments = CSqlQuery.Attachments_Find(VarIdMesHead, VarAtGuid, out VarStrErr);
                }
                // IsValue is used to treat a null or DBNull Path as absent. Only the first row is
                // consulted.
                if (lAttachments == null || lAttachments.Rows.Count < 1 || GlobalFunction.IsValue(lAttachments.Rows[0]["Path"], null) == null)
                {
                    VarStrErr = "У системі відсутній відносний шлях до вкладення ЕД (Path == null)";
                    return false;
                }
                // TrimEnd treats VarAtGuid as a set of characters, not as a suffix: it strips any
                // trailing run of characters that occur in the GUID, which removes a trailing GUID
                // segment from the stored path.
                string lRelativePath = lAttachments.Rows[0]["Path"].ToString().TrimEnd(VarAtGuid.ToCharArray());
                lPathAtt = GlobalVariable.PathClientRepository + lRelativePath + lNameFile;
                // The decrypted copy sits beside the encrypted file under the same name plus
                // ".temp". The finally block deletes it on every path.
                lPathTemp = GlobalVariable.PathClientRepository + lRelativePath + lNameFile + ".temp";
                // The encrypted file must exist before decryption. Otherwise the full missing path
                // is returned in the message.
                if (!File.Exists(lPathAtt))
                {
                    VarStrErr = "У репозиторії відсутнє вкладення ЕД" + Environment.NewLine + lPathAtt;
                    return false;
                }
                // The attachment is decrypted with its own ClientKey. Both trailing null arguments
                // are passed through unchanged.
                if (!GlobalFunction.DecryptInternalAtt(lPathAtt, lPathTemp, lClientKey, GlobalVariable.BufferSize, ref VarStrErr, null, null))
                {
                    VarStrErr = "Помилка при розшифровці вкладення ЕД  " + Path.GetFileName(lPathAtt)
                        + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    string lMessDecrypt = string.Empty;
                    // A separate string receives the log call's error so that writing to the
                    // history cannot overwrite the message already built in VarStrErr.
                    GlobalFunction.InsertLogHistED(DateTime.Now, VarStrErr + Environment.NewLine, VarLogHistED, ref lMessDecrypt);
                    return false;
                }
                // The signature is checked against the decrypted plaintext, not the encrypted
                // repository file. SignVerifyAtt also applies the certificate-expiry rule and
                // writes its own history entries.
                if (!SignVerifyAtt(lHashSignLet, VarListMesLogs, lPathTemp, out VarcSignerInfo, out VarStrErr, VarLogHistED, GlobalVariable.BufferSize))
                {
                    // The outer message wraps the inner one, giving the file name, the full path,
                    // and then the inner detail after a blank line.
                    VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(lPathAtt) + Environment.NewLine + lPathAtt
                        + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    string lMessVerify = string.Empty;
                    GlobalFunction.InsertLogHistED(DateTime.Now, VarStrErr + Environment.NewLine, VarLogHistED, ref lMessVerify);
                    return false;
                }
            }
            catch (Exception e)
            {
                // lPathAtt may still be empty if the exception came early. Path.GetFileName then
                // yields an empty name.
                VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(lPathAtt) + Environment.NewLine + e.Message;
                string lMessErr = string.Empty;
                GlobalFunction.InsertLogHistED(DateTime.Now, VarStrErr + Environment.NewLine, VarLogHistED, ref lMessErr);
                return false;
            }
            finally
            {
                //удаляем временный расшифрованный файл
                if (File.Exists(lPathTemp))
                {
                    // This finally also runs for the early returns inside try, so no decrypted
                    // plaintext is left on disk after any outcome, unless the delete itself fails.
                    File.Delete(lPathTemp);
                }
            }

            // On success VarStrErr carries a success message rather than being empty, so callers
            // should test the result and not this string.
            VarStrErr = "Перевірка ЕЦП пройшла успішно, цілісність вкладення підтверджена";
            string lMess = string.Empty;
            GlobalFunction.InsertLogHistED(DateTime.Now, VarStrErr + "  " + Path.GetFileName(lPathAtt) + Environment.NewLine, VarLogHistED, ref lMess);
            return true;
        }

        /// <summary>
        /// Достать данные и сохранить по указанному пути
        /// </summary>
        /// <param name="VarPathClientRepository"></param>
        /// <param name="VarClientKey"></param>
        /// <param name="VarNameFile">Имя сохраняемого файла</param>
        /// <param name="VarMesGuid"></param>
        /// <param name="VarAtGuid"></param>
        /// <param name="VarStrPathDir">Путь для сохранения</param>
        /// <param name="VarStrErr">Информация - ошибка</param>
        /// <returns>успешно или не успешно</returns>
        public bool SaveFilesED(string VarPathClientRepository, Object VarClientKey, string VarNameFile, string VarMesGuid, string VarAtGuid, string VarStrPathDir, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                // This method reports errors to the user through MessageBoxShow, as well as
                // through VarStrErr.
                if (string.IsNullOrWhiteSpace(VarPathClientRepository))
                {
                    GlobalFunction.MessageBoxShow(null, "Невідомий шлях до сховища", 300);
                    return false;
                }
                // The encrypted source path has the form repository\IdAcc\MesGuid\AtGuid\NameFile.
                // VarPathClientRepository must end with a separator because none is added before
                // IdAcc.
                string strPath = VarPathClientRepository + GlobalVariable.IdAcc + "\\" + VarMesGuid + "\\" + VarAtGuid + "\\" + VarNameFile;
                // The target is VarStrPathDir plus the name, so VarStrPathDir must end with a
                // separator. SaveED passes a folder path ending in "\\".
                string strPathSaveFile = VarStrPathDir + VarNameFile;
                if (!GlobalFunction.DecryptInternalAtt(
                    strPath, strPathSaveFile, VarClientKey as byte[], GlobalVariable.BufferSize, ref VarStrErr, null, null))
                {
                    GlobalFunction.MessageBoxShow(null, VarStrErr, 300);
                    return false;
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
                GlobalFunction.MessageBoxShow(null, VarStrErr, 300);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Сохранить ЭД и вложения
        /// </summary>
        /// <param name="VarPathClientRepository"></param>
        /// <param name="VarPathSaveDir">Путь для сохранения</param>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarMesGuid"></param>
        /// <param name="VarStrErr">Информация - ошибка</param>
        /// <returns>успешно или не успешно</returns>
        public bool SaveTalvivioED(string VarPathClientRepository, string VarPathSaveDir, uint? VarIdMesHead, string VarMesGuid, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            // The parameter is reassigned to this document's folder, repository\IdAcc\MesGuid\,
            // which is the base for attachment paths below. The temporary folder is a subfolder of
            // it.
            VarPathClientRepository = VarPathClientRepository + GlobalVariable.IdAcc + "\\" + VarMesGuid + "\\";
            var varPathClientTempRepository = VarPathClientRepository + "TempFolder" + "\\";

            try
            {
                //временная папка
                if (!System.IO.Directory.Exists(varPathClientTempRepository))
                {
                    // The temporary folder is created before the argument checks. The finally
                    // block removes it again.
                    System.IO.Directory.CreateDirectory(varPathClientTempRepository);
                }

                if (string.IsNullOrWhiteSpace(VarPathClientRepository))
                {
                    VarStrErr = "Невідомий шлях до сховища" + Environment.NewLine + VarPathClientRepository;
                    return false;
                }
                if (string.IsNullOrWhiteSpace(VarPathSaveDir))
                {
                    VarStrErr = "Необхідно обрати каталог";
                    return false;
                }
                // With no VarIdMesHead, nothing is exported and the method still returns true.
                if (VarIdMesHead != null)
                {
                    var objDs = new DSMessage();
                    // Each query signals failure through a non-empty VarStrErr rather than a null
                    // table, so the checks compare against string.Empty.
                    DataTable lMsgHead = CSqlQuery.MessageHead_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    DataTable lAttachments = CSqlQuery.Attachments_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    CSqlQuery.SignLetters_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    // Only head rows with a stored MessageCMS are rebuilt. All such rows read into
                    // the same objDs.
                    foreach (DataRow vrow in lMsgHead.Rows)
                    {
                        if (vrow["MessageCMS"] != DBNull.Value)
                        {
                            List<cSignerInfo> lc509;
                            byte[] xmlBytes = null;
                            // SignVerifyData verifies the stored signed letter and fills xmlBytes
                            // with the signed content. A failed check throws, and the outer catch
                            // turns that into a false result.
                            if (!SignVerifyData(vrow["MessageCMS"] as byte[], ref xmlBytes, null, out lc509, out VarStrErr, null))
                            {
                                throw new Exception(VarStrErr);
                            }

                            // The content is a serialized object that turns back into the letter's
                            // XML string. Re-encoding it as UTF-8 lets ReadXml load it into the
                            // typed DataSet.
                            var strXml = GlobalFunction.ByteArrayToObject(xmlBytes).ToString();
                            var xdMem = new MemoryStream(Encoding.UTF8.GetBytes(strXml));
                            objDs.ReadXml(xdMem);

                            // The byte[] columns are added only when absent, so a letter whose XML
                            // already carries them does not cause a duplicate-column exception.
                            if (!objDs.MesAttachments.Columns.Contains("DataFile"))
                            {
                                objDs.MesAttachments.Columns.Add("DataFile", typeof(byte[]));
                            }

                            if (!objDs.MesCMS.Columns.Contains("DataMes"))
                            {
                                objDs.MesCMS.Columns.Add("DataMes", typeof(byte[]));
                            }

                            // добавляем подписи листа и вложения

                            if (objDs.MesCMS.Rows.Count<1)
                            {
                                VarStrErr = "Відсутні дані листа";
                                return false;
                            }

                            // The first MesCMS row keeps the verified plaintext bytes of the
                            // letter alongside its parsed fields.
                            objDs.MesCMS.Rows[0]["DataMes"] = xmlBytes;

                            try
                            {
                                // Each attachment is decrypted to the temp folder and read back
                                // into DataFile, together with its key, encrypted hash and
                                // signature. Any exception in this loop stops the export and is
                                // returned in VarStrErr.
                                foreach (DataRow rowAtt in lAttachments.Rows)
                                {
                                    if (!GlobalFunction.DecryptInternalAtt(VarPathClientRepository + rowAtt["AtGuid"] + "\\" + rowAtt["NameFile"],
                                                                           varPathClientTempRepository + rowAtt["NameFile"],
                                                                           rowAtt["ClientKey"] as byte[], GlobalVariable.BufferSize, ref VarStrErr, null,
                                                                           null))
                                    {
                                        return false;
                                    }

                                    // The decrypted copy is read whole into memory. Its length is
                                    // cast to int, so the array size is limited to int.MaxValue.
                                    using (var fs = File.OpenRead(varPathClientTempRepository + rowAtt["NameFile"]))
                                    {
                                        var readerStream = new byte[fs.Length];
                                        fs.Read(readerStream, 0, (int)fs.Length);
                                        // Database rows are matched to XML rows by AtGuid. If no
                                        // XML row has that GUID, FindByAtGuid returns null, the
                                        // assignment throws, and the catch below returns its
                                        // message.
                                        var rowAttachment = objDs.MesAttachments.FindByAtGuid(rowAtt["AtGuid"].ToString());

                                        rowAttachment["DataFile"] = readerStream;
                                        rowAttachment.ClientKey = rowAtt["ClientKey"] as byte[];
                                        rowAttachment.AtEncriptedHash = rowAtt["AtEncriptedHash"] as byte[];
                                        rowAttachment.HashSignLet = rowAtt["HashSignLet"] as byte[];
                                    }
                                }
                            }
                            catch (Exception exAtt)
                            {
                                VarStrErr = exAtt.Message;
                                return false;
                            }

                            // These internal identifiers, paths, keys and hashes are removed from
                            // the exported XML. ClientKey and AtEncriptedHash are among them, so
                            // the values copied into those columns above are removed from both
                            // tables too.
                            var columnsForDelete = new List<string>();
                            columnsForDelete.Add("IdTypeMes");
                            columnsForDelete.Add("SenderCertificate");
                            columnsForDelete.Add("SenderName");
                            columnsForDelete.Add("IdAt");
                            columnsForDelete.Add("IdMesHead");
                            columnsForDelete.Add("Path");
                            columnsForDelete.Add("IsLoad");
                            columnsForDelete.Add("AtEncriptedHash");
                            columnsForDelete.Add("ClientKey");
                            columnsForDelete.Add("IdSignLet");
                            columnsForDelete.Add("IdMesHead");

                            List<string> tablesForDelete = new List<string>();
                            tablesForDelete.Add("TechInfo");
                            //удаляем таблицы
                            foreach (string sTab in tablesForDelete)
                            {
                                // DataTableCollection.Remove throws when the named table is
                                // absent. The outer catch then returns that message.
                                objDs.Tables.Remove(sTab);
                            }

                            //удаляем столбцы
                            foreach (string sColumn in columnsForDelete)
                            {
                                //проверяем, чтобы не пытаться удалить не существующий столбец из DataSet

                                if (objDs.MesCMS.Columns.Contains(sColumn))
                                {
                                    objDs.MesCMS.Columns.Remove(sColumn);
                                }

                                if (objDs.MesAttachments.Columns.Contains(sColumn))
                                {
                                    objDs.MesAttachments.Columns.Remove(sColumn);
                                }

                                if (objDs.Tables.Contains("SignLetters_SaveED"))
                                {
                                    if (objDs.Tables["SignLetters_SaveED"].Columns.Contains(sColumn))
                                    {
                                        objDs.Tables["SignLetters_SaveED"].Columns.Remove(sColumn);
                                    }    
                                }
                            }
                        }
                    }

                    var dsSignLetters = new DSGlobal();
                    // info is the certificate serial number followed by "; " when that serial is
                    // present, then the SERIALNUMBER field from the subject.
                    string info = string.IsNullOrWhiteSpace(GlobalVariable.X509Certificate2Select.SerialNumber) ? String.Empty : GlobalVariable.X509Certificate2Select.SerialNumber + "; ";
                    info = info +
                           GlobalFunction.ParseString("SERIALNUMBER",
                                                      GlobalVariable.X509Certificate2Select.Subject);

                    // The selected certificate, its CN, the info text, the device and its PIN go
                    // into dsSignLetters, which SendSignData uses to sign below.
                    if (!GlobalFunction.AddLsitSignLetters(ref VarStrErr, dsSignLetters, GlobalVariable.X509Certificate2Select, 1, GlobalFunction.ParseString("CN", GlobalVariable.X509Certificate2Select.Subject), info, GlobalVariable.DevicePIN, GlobalVariable.DeviceSelect))
                    {
                        VarStrErr = "Помилка при додаванні сертифіката в структуру ЕД" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        return false;
                    }

                    string strXMLToSend = objDs.GetXml();
                    byte[] byteSend1 = null;
                    var idsigner = string.Empty;
                    // The XML string is serialized with ObjectToByteArray, the same form that
                    // ByteArrayToObject reads back at the start of the export.
                    byte[] lXmlToSendBytes = GlobalFunction.ObjectToByteArray(strXMLToSend);
                    // SendSignData signs the serialized XML. A null result marks failure, and its
                    // reason comes back in VarStrErr.
                    byteSend1 = SendSignData(lXmlToSendBytes, dsSignLetters, null, out VarStrErr, null,out idsigner, true);

                    if (byteSend1 == null)
                    {
                        VarStrErr = "Помилка під час накладання ЕЦП на ЕД" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                        return false;
                    }

                    // VarPathSaveDir is used as the full output file path here. FileMode.CreateNew
                    // throws if the file exists, and the catch returns that as an error.
                    using (var fileStream = new FileStream(VarPathSaveDir, FileMode.CreateNew))
                    {
                        fileStream.Write(byteSend1, 0, byteSend1.Length);
                    }
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                // The temporary folder is deleted recursively only when its path contains the
                // global repository path plus IdAcc, compared case-insensitively. A
                // caller-supplied repository outside that root leaves its folder in place.
                if (System.IO.Directory.Exists(varPathClientTempRepository) && varPathClientTempRepository.IndexOf(GlobalVariable.PathClientRepository + GlobalVariable.IdAcc.ToString(), StringComparison.CurrentCultureIgnoreCase)>=0)
                {
                    System.IO.Directory.Delete(varPathClientTempRepository, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Сохранить ЭД
        /// </summary>
        /// <param name="VarPathClientRepository"></param>
        /// <param name="VarPathSaveDir">Путь для сохранения</param>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarMesGuid"></param>
        /// <param name="VarStrErr">Информация - ошибка</param>
        /// <param name="VarNameZipFile">имя ZIP файла</param>
        /// <returns>успешно или не успешно</returns>
        public bool SaveED(string VarPathClientRepository, string VarPathSaveDir, uint? VarIdMesHead, string VarMesGuid, out string VarStrErr, string VarNameZipFile = "")
        {
            VarStrErr = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(VarPathClientRepository))
                {
                    VarStrErr = "Невідомий шлях до сховища";
                    return false;
                }
                if (string.IsNullOrWhiteSpace(VarPathSaveDir))
                {
                    VarStrErr = "Необхідно вибрати каталог";
                    return false;
                }
                if (VarIdMesHead != null)
                {
                    // A staging folder named by VarMesGuid is created inside the target directory.
                    // Every file written below goes there until the archive is moved out.
                    System.IO.Directory.CreateDirectory(VarPathSaveDir + VarMesGuid + "\\");
                    var objDs = new DSViewED();
                    string strListAcc = string.Empty;
                    DataTable lMsgHead = CSqlQuery.MessageHead_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr!=string.Empty)
                    {
                        return false;
                    }
                    DataTable lAttachments = CSqlQuery.Attachments_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    DataTable lSignLetters = CSqlQuery.SignLetters_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    DataTable lMesReciever = CSqlQuery.MesRecievers_SaveED(VarIdMesHead, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    foreach (DataRow vrow in lMsgHead.Rows)
                    {
                        // ImportRow copies values by column name, so one joined query row fills
                        // both MessageHead and TypeMessage with the columns each defines.
                        objDs.MessageHead.ImportRow(vrow);
                        objDs.TypeMessage.ImportRow(vrow);
                        // strListAcc gathers the sender and account identifiers, each followed by
                        // a comma. Recipients are added further down.
                        strListAcc = strListAcc + vrow["IdAcc"] + ",";
                        strListAcc = strListAcc + vrow["IdAccSender"] + ",";
                    }
                    foreach (DataRow vrow in lAttachments.Rows)
                    {
                        objDs.Attachments.ImportRow(vrow);
                        // Each attachment is decrypted into the staging folder under its NameFile.
                        // The MesGuid comes from the first head row, not from VarMesGuid.
                        SaveFilesED(VarPathClientRepository, vrow["ClientKey"], vrow["NameFile"].ToString(), lMsgHead.Rows[0]["MesGuid"].ToString(),
                            vrow["AtGuid"].ToString(), VarPathSaveDir + VarMesGuid + "\\", out VarStrErr);
                    }
                    foreach (DataRow vrow in lSignLetters.Rows)
                    {
                        objDs.SignLetters.ImportRow(vrow);
                    }
                    foreach (DataRow vrow in lMesReciever.Rows)
                    {
                        objDs.MesRecievers.ImportRow(vrow);
                        objDs.StatusMessage.ImportRow(vrow);
                        strListAcc = strListAcc + vrow["IdAccReciever"] + ",";
                    }
                    // The trailing comma is closed with 0 to form an SQL-style list. For example,
                    // IdAcc 5, sender 7 and receiver 9 give "(5,7,9,0)", and with no rows the
                    // result is "(0)".
                    strListAcc = "(" + strListAcc + "0)";
                    DataTable lAccount = CSqlQuery.Account_SaveED(strListAcc, out VarStrErr);
                    if (VarStrErr != string.Empty)
                    {
                        return false;
                    }
                    // Each account row is imported into five tables, and each table takes the
                    // columns it defines.
                    foreach (DataRow vrow in lAccount.Rows)
                    {
                        objDs.Account.ImportRow(vrow);
                        objDs.Space.ImportRow(vrow);
                        objDs.Agent.ImportRow(vrow);
                        objDs.Persons.ImportRow(vrow);
                        objDs.CA.ImportRow(vrow);
                    }
                    if (string.IsNullOrWhiteSpace(VarNameZipFile))
                    {
                        // The default archive name is the letter's MesGuid plus the ZIP extension.
                        VarNameZipFile = ((DataRow)objDs.MessageHead.Rows[0])["MesGuid"] + GlobalVariable.ExtenFileZipED;
                    }
                    // DiffGram mode writes both current and original row values, with row states,
                    // into the source XML next to the decrypted attachments.
                    objDs.WriteXml(VarPathSaveDir + VarMesGuid + "\\" + ((DataRow)objDs.MessageHead.Rows[0])["MesGuid"] + GlobalVariable.ExtemZipFileSource, XmlWriteMode.DiffGram);
                    var pathFiles = new DirectoryInfo(VarPathSaveDir + VarMesGuid + "\\");
                    var pathFilePARCEL = VarPathSaveDir + VarMesGuid + "\\" + VarNameZipFile;
                    // A leftover archive is deleted so that GetFiles, which runs before
                    // compression, does not pack the old archive into the new one.
                    if (File.Exists(pathFilePARCEL))
                    {
                        File.Delete(pathFilePARCEL);
                    }
                    // All staging files, meaning the XML and every decrypted attachment, are
                    // compressed into the archive inside the same folder.
                    if (!GlobalFunction.CompressIonic(pathFiles.GetFiles(), pathFilePARCEL, ref VarStrErr))
                    {
                        return false;
                    }
                    // Only the first file with the ZIP extension is moved up into VarPathSaveDir.
                    // File.Move would throw on an existing destination, so that case is checked
                    // first and the loop ends.
                    foreach (var vfile in pathFiles.GetFiles())
                    {
                        if (vfile.Extension == GlobalVariable.ExtenFileZipED)
                        {
                            if (File.Exists(VarPathSaveDir + vfile.Name))
                            {
                                VarStrErr = "Файл вже існує " + Environment.NewLine + VarPathSaveDir + vfile.Name;
                                break;
                            } 
                            File.Move(vfile.FullName, VarPathSaveDir + vfile.Name);
                            break;
                        }
                    }
                    if (System.IO.Directory.Exists(VarPathSaveDir + VarMesGuid + "\\"))
                    {
                        // The staging folder is removed recursively, together with the plaintext
                        // attachments it holds, once the archive has been moved or left in place.
                        System.IO.Directory.Delete(VarPathSaveDir + VarMesGuid + "\\", true);
                    }
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }

            return true;
        }
    }
}
