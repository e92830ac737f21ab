/*
 * Saves an electronic document held in a DSMessage data set into the database, first re-signing
 * and re-encrypting its attachments and then signing the serialized document itself. After a chain
 * of guard checks, VarTypeSaveED picks one of three attachment branches. Mode 1 keeps the document
 * GUID. Modes 2 and 3 give the document and every attachment a fresh transport GUID, so all files
 * land in new repository folders. Each branch rewrites the attachment rows in place (HashSignLet,
 * AtEncriptedHash, ClientKey, Path and, in modes 2 and 3, AtGuid) before the data set is
 * serialized, so the signed payload carries the new values. The signed bytes then go to CSqlQuery
 * to update an existing record or create a new one; progress flows through
 * ProgressBarOperationEDEvent and the optional log list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using RenraDex;
using DataClasses;
using ModuleMailCooperate;
using NLog;

namespace ClientCore
{
	/// <summary>
	/// Формування електронного документу
	/// </summary>
	public partial class TalvivioOperationED : IOperationED
	{
		/// <summary>
		/// Запис електроного документа. Формування пакету XML для дайджіт підпису електронного документа
		/// </summary>
		/// <param name="VarTypeSaveED">Тип збереження електроного документу:
		/// VarTypeSaveED = 1 Збереження електронного документу до бази даних без формування нового Message_GuID
		/// VarTypeSaveED = 2 Повне збереження до бази данних з формуванням нового Message_GUID_NEW
		/// VarTypeSaveED = 3 (Збереження одержаного  електроного документу)
		/// Недоступні для змінення дані електронного доукменту будуть виключені. Будуть не виключені тільки вкладення документу.
		/// </param>
		/// <param name="VarCertificateEncrypt">
		/// Поточний сертифікат для шифрування вкладень
		/// </param>
		/// <param name="VarIdMesHead">Ідентифікатор ЕД які оновлюється.</param>
		/// <param name="VarIdDirTree">Каталог в який зберігається ЕД.</param>
		/// <param name="VarDSMessage">Об'єкт який містить набір даних ЕД та її вкладень.</param>
		/// <param name="VarDSGlobal">Об'єкт який містить набори даних ЕЦП та одержувачів ЕД.</param>
		/// <param name="VarDateClient">Дата формування ЕД на клієнтському комп'ютері.</param>
		/// <param name="VarIdTypeMes">Тип ЕД.</param>
		/// <param name="VarPostLetters">Текст ЕД.</param>
		/// <param name="VarTopic">Тема ЕД.</param>
		/// <param name="VarIsDelivOrder">В разі заднання порядку запиту квитанції: Має значення 0 - не потрібно запитувати, 1 - потрібно запитувати.</param>
		/// <param name="VarIsReadOrder">В разі заднання порядку запиту повідомлення про надання доступу: Має значення 0 - не потрібно запитувати,
		/// 1 - потрібно запитувати.
		/// </param>
		/// <param name="VarStrReciever">Одержувачі ЕД.</param>
		/// <param name="VarStrErr">Повернення помилки.</param>
		/// <param name="VarSignMessageCMSXML">Підписаний ЕД.</param>
		/// <param name="VarstrVeirfyStatus">Статус одержувача ЕД у локальній мережі</param>
		/// <param name="VarDeleteListIdAccReciever">Лист ідентифікаторів одержувачів, які потрібно видалити в базі данних при оновлені ЕД</param>
		/// <param name="VarDeleteListAtGuid">Лист ідентифікаторів вкладень, які потрібно видалити в базі данних при оновлені ЕД</param>
		/// <param name="VarDeleteListIdSignLet">Лист ідентифікаторів ЕЦП, які потрібно видалити в базі данних при оновлені ЕД</param>
		/// <param name="VarIsHashSignLetAtt">Перепідписувати вкладення 1 - Так, 0 - Ні</param>
		/// <param name="VarLog">Лог</param>
		/// <param name="VarLogHistED">Журнал опрацювання (Виконання) операції  з ел. док.</param>
		/// <param name="VarListMesLogs">Лог повідомлень</param>
		/// <param name="VarInputNumED">Вхідний номер та дата з ЕД</param>
		/// <param name="VarTechInfo">Технічна інформація</param>
		/// <returns></returns>
		public bool SaveMessageDataBase(int VarTypeSaveED, object VarCertificateEncrypt, ref uint? VarIdMesHead, uint? VarIdDirTree, DSMessage VarDSMessage, DSGlobal VarDSGlobal,
		                                DateTime VarDateClient, uint? VarIdTypeMes, string VarPostLetters,
		                                string VarTopic, short VarIsDelivOrder, short VarIsReadOrder, string VarStrReciever, out string VarStrErr, out byte[] VarSignMessageCMSXML, out string
		                                VarstrVeirfyStatus, ref string VarDeleteListIdAccReciever, ref string VarDeleteListAtGuid, ref string VarDeleteListIdSignLet, int VarIsHashSignLetAtt,
		                                Logger VarLog = null, DSLogHistED VarLogHistED = null, List<MesLogs> VarListMesLogs = null, string VarInputNumED = null, byte[] VarTechInfo = null)
		{
			// The out parameters are set before anything else so that every early return,
			// including the one from the outer catch, hands the caller defined values: an empty
			// error, no verify status and no signed payload.
			VarStrErr = string.Empty;
			VarstrVeirfyStatus = null;
			VarSignMessageCMSXML = null;
			try
			{
				// The guard checks below run before any file or database work, so a false return
				// from one of them leaves the data sets and the disk untouched. The reason is left
				// in VarStrErr.
				if (VarIdTypeMes == null)
				{
					VarStrErr = "Встановіть тип ЕД";
					return false;
				}
				if (VarIdDirTree == null)
				{
					VarStrErr = "Відсутній каталог ЕД";
					return false;
				}
				// An empty MesCMS table is rejected here. The next check rejects two or more rows,
				// because the code below reads only row 0 as the document header.
				if ((VarDSMessage == null) || (VarDSMessage.MesCMS.Count < 1))
				{
					VarStrErr = "Відсутні дані ЕД, процес збереження ЕД до бази даних зупинений";
					return false;
				}
				if (VarDSMessage.MesCMS.Rows.Count != 1)
				{
					VarStrErr = "При формуванні ЕД сталася помилка";
					return false;
				}
				// VarDSGlobal has no null check of its own; a null value throws here, and the
				// outer catch turns that into a false return carrying the exception message.
				if (VarDSGlobal.ListSignLetters.Count < 1)
				{
					VarStrErr = "Відсутні ЕЦП ЕД";
					return false;
				}
				// Only a mode 3 save requires recipients at this point. Modes 1 and 2 pass
				// whatever MesRecievers holds, including nothing, on to the database call.
				if ((VarTypeSaveED == 3) && (VarDSGlobal.MesRecievers.Count < 1))
				{
					VarStrErr = "Відсутні одержувачі ЕД";
					return false;
				}
				// The local server version is required in every mode. It is compared with the
				// document's version just below and is passed as a string to Message_Create when a
				// new record is made.
				var VarDBVersionLocalServer = GlobalVariableClient.DBVersionObj;
				if ((VarDBVersionLocalServer == null) || string.IsNullOrWhiteSpace(VarDBVersionLocalServer.ToString()))
				{
					VarStrErr = "Помилка при отриманні версії бази даних";
					return false;
				}
				// Взюється версія документу. Кожен документ повинен містити версію з URN серверу в якому він створено
				if ((VarIdMesHead != null) && (VarTypeSaveED != 3))
				{
					// For an existing document outside mode 3, the version stored in the header
					// row must match the local server. When the row has no version, or one that
					// Version.TryParse rejects, the current server version is written into the
					// row, so that document passes the check and carries the version from then on.
					Version VarDBVersionMessage = null;
					if (VarDSMessage.MesCMS[0].IsDBVersionNull() ||
					    !Version.TryParse(VarDSMessage.MesCMS[0].DBVersion, out VarDBVersionMessage))
					{
						VarDBVersionMessage = GlobalVariableClient.DBVersionObj;
						VarDSMessage.MesCMS[0].DBVersion = VarDBVersionMessage.ToString();
					}
					// System.Version compares component by component, so a row holding 1.2 does
					// not match a server at 1.2.0: the build part is -1 in one and 0 in the other.
					if (VarDBVersionMessage != VarDBVersionLocalServer)
					{
						VarStrErr = "Версія ЕД не дорівнює версії бази даних, ЕД необхідно перестворити в поточній версії, процес збереження ЕД до бази даних зупинений" +
						            Environment.NewLine + "Версія ЕД:  " + VarDBVersionMessage.ToString() +
						            Environment.NewLine + "Версія бази даних:  " + VarDBVersionLocalServer.ToString();
						return false;
					}
				}
				// The "as" cast yields null rather than throwing when row 0 is not a MesCMSRow;
				// that case gets its own error message.
				var VarMesCMSLocalRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
				if (VarMesCMSLocalRow == null)
				{
					VarStrErr = "Помилка перетворення ЕД";
					return false;
				}
				// Перевірка коректності даних цифрового підпису создателя электронного документа
				if ((VarTypeSaveED != 3) && !FindcDeviceCertificateVerif(VarDSGlobal, out VarStrErr))
				{
					// The creator's signing certificate is checked for every mode except 3. On
					// failure, the only error text is whatever that check wrote into VarStrErr.
					return false;
				}
				// Mode 1 builds its folder paths from MesGuid, and every mode passes it to the
				// database as the document key, so a row without a GUID cannot be saved.
				if (VarMesCMSLocalRow.IsMesGuidNull())
				{
					VarStrErr = "Відсутній GUID ЕД";
					return false;
				}
				#region  VarTypeSaveED == 1 - Видалення, змінення і добавлення вкладень електронного документу в БД

				// Видалення, змінення і добавлення вкладень електронного документу в БД
				if (VarTypeSaveED == 1)
				{
					// Two forms of the same folder: an absolute one under the client repository
					// for writing files, and a relative one stored in the row's Path. For IdAcc 7
					// and MesGuid "g1", the relative form is 7\g1\ and each attachment ends up at
					// 7\g1\<AtGuid>\<AtGuid>.
					string SourceFileDirectory = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + "\\" + VarMesCMSLocalRow.MesGuid + "\\";
					string GuidFileCorrectDirPath = GlobalVariable.IdAcc + "\\" + VarMesCMSLocalRow.MesGuid + "\\";
					// The log entry is added only when the caller supplied a list; the same
					// pattern repeats at the start of every mode and at the end of the save.
					if (VarListMesLogs != null)
					{
						VarListMesLogs.Add(new MesLogs
						                   {
						                   	Date = DateTime.Now,
						                   	Message = "Початок оновлення ЕД в базі даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "  GUID  " + VarMesCMSLocalRow.MesGuid
						                   });
					}
					// Головна таблиця
					// Таблиця вкладень
					foreach (DSMessage.MesAttachmentsRow VarMesAttachmentsRow in VarDSMessage.MesAttachments)
					{
						// A row without IdAt is an attachment not yet stored in the database: its
						// Path points to a plain file on disk. A row with IdAt is read back from
						// the repository, where it sits encrypted with ClientKey.
						if (VarMesAttachmentsRow.IsIdAtNull()) // IdAt - Ідентифікатор вкладення. NULL - нове вкладення
						{
							// Per-attachment progress runs from 10 to 60 and starts over for each
							// attachment. The document-level steps further down report 70 to 100.
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок накладання ЕЦП на вкладення" + Environment.NewLine + VarMesAttachmentsRow.Path, 10, NameObjLabel, NameObjProgressBar);
							}
							// A missing path and a missing file are reported separately, and the
							// second message includes the path that was checked.
							if (VarMesAttachmentsRow.IsPathNull())
							{
								VarStrErr = "Відсутняій шлях до вкладення ЕД";
								return false;
							}
							if (!File.Exists(VarMesAttachmentsRow.Path))
							{
								VarStrErr = "Відсутнє вкладення ЕД" + Environment.NewLine + VarMesAttachmentsRow.Path;
								return false;
							}
							// Прроверка подписи Атрібута
							List<cSignerInfo> VarListSignerInfo = null;
							// An attachment that already carries a signature is verified against
							// the file before anything else happens. The signer list this produces
							// is handed to SendSignFile below.
							if (!VarMesAttachmentsRow.IsHashSignLetNull())
							{
								if (!SignVerifyAtt(VarMesAttachmentsRow.HashSignLet, VarListMesLogs, VarMesAttachmentsRow.Path, out VarListSignerInfo, out VarStrErr, VarLogHistED, GlobalVariable.BufferSize))
								{
									VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(VarMesAttachmentsRow.Path) + Environment.NewLine + VarMesAttachmentsRow.Path + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
									return false;
								}
								// A verification that succeeds but reports no signers is treated
								// as a failure too, with the same message format.
								if ((VarListSignerInfo == null) || (VarListSignerInfo.Count < 1))
								{
									VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(VarMesAttachmentsRow.Path) + Environment.NewLine + VarMesAttachmentsRow.Path +
									            (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
									return false;
								}
							}
							// A new signature is applied when the caller asks to re-sign (flag 1)
							// or when the row has none yet. Otherwise the signature verified above
							// is kept. In this branch no existing signature is passed to
							// SendSignFile; its ninth argument is null.
							if ((VarIsHashSignLetAtt == 1) || (VarMesAttachmentsRow.IsHashSignLetNull()))
							{
								byte[] HashSignLet = null;
								if (!SendSignFile(out HashSignLet, VarMesAttachmentsRow.Path, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, out VarstrVeirfyStatus, VarListSignerInfo, null, GlobalVariable.BufferSize))
								{
									// Only a non-empty error from SendSignFile is written to the
									// logger. An empty one is replaced with a generic message that
									// is returned but not logged.
									if (!string.IsNullOrWhiteSpace(VarStrErr))
									{
										if (VarLog != null)
										{
											VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
										}
									}
									else
									{
										VarStrErr = "Помилка при накладенні підпису на вкладення ЕД";
									}
									return false;
								}
								if (ProgressBarOperationEDEvent != null)
								{
									ProgressBarOperationEDEvent("Завершення накладання ЕЦП на вкладення" + Environment.NewLine + VarMesAttachmentsRow.Path, 20, NameObjLabel, NameObjProgressBar);
								}
								// An empty or null signature result leaves the row's previous
								// HashSignLet in place rather than overwriting it.
								if (HashSignLet != null && HashSignLet.Length != 0)
								{
									VarMesAttachmentsRow.HashSignLet = HashSignLet;
								}
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок шифрування вкладення" + Environment.NewLine + VarMesAttachmentsRow.Path, 30, NameObjLabel, NameObjProgressBar);
							}
							// The old value is cleared before encryption so that, if EncryptFile
							// fails, the row no longer holds the hash from an earlier save.
							VarMesAttachmentsRow.AtEncriptedHash = null;
							// The certificate-encrypted copy is written into the attachment's own
							// folder under the document GUID, with AtGuid as its name argument. A
							// null result means failure, and its error text is in VarStrErr.
							byte[] AtEncriptedHash = EncryptFile(VarMesAttachmentsRow.Path, SourceFileDirectory + VarMesAttachmentsRow.AtGuid + "\\", VarMesAttachmentsRow.AtGuid, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, VarCertificateEncrypt, GlobalVariable.BufferSize);
							if (AtEncriptedHash == null)
							{
								// The name of the failing call is appended to the error so that
								// the log shows which step failed.
								VarStrErr = VarStrErr + Environment.NewLine + "byte[] EncryptFile ()";
								if (VarLog != null)
								{
									VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
								}
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення шифрування вкладення" + Environment.NewLine + VarMesAttachmentsRow.Path, 40, NameObjLabel, NameObjProgressBar);
							}
							// Зашифрований вихідний файл
							VarMesAttachmentsRow.AtEncriptedHash = AtEncriptedHash;
							// A second copy of the plain file is encrypted with the internal
							// algorithm into the same AtGuid folder, under the original NameFile.
							// The generated key comes back through the ref argument and is stored
							// in ClientKey, which later decryptions of that file rely on.
							byte[] DopAtClientEncrinKey = null;
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 50, NameObjLabel, NameObjProgressBar);
							}
							if (!GlobalFunction.EncryptInternalAtt(VarMesAttachmentsRow.Path,
							                                                  SourceFileDirectory + VarMesAttachmentsRow.AtGuid + "\\" + VarMesAttachmentsRow.NameFile, ref DopAtClientEncrinKey, GlobalVariable.BufferSize, ref VarStrErr, null))
							{
								VarStrErr = VarStrErr + Environment.NewLine + "GlobalFunction.Encrypt";
								if (VarLog != null)
								{
									VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
								}
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 60, NameObjLabel, NameObjProgressBar);
							}
							// Внутрішній ключ шифрованя
							VarMesAttachmentsRow.ClientKey = DopAtClientEncrinKey;
							// Path now holds the repository-relative location of the
							// certificate-encrypted file, for example 7\g1\a1\a1, replacing the
							// absolute source path the row held before.
							VarMesAttachmentsRow.Path = GuidFileCorrectDirPath + VarMesAttachmentsRow.AtGuid + "\\" + VarMesAttachmentsRow.AtGuid;
						}
						else
						{
							// Вказується при пучнні ЕД "ID вкладення (IdAt)"
							if (VarMesAttachmentsRow.IsIdAtNull())
							{
								VarStrErr = "Відсутній унікальний ідентифікатор ЕД (ID)";
								return false;
							}
							// An already stored attachment can be decrypted only with its internal
							// key and its file name, so both are required before any file work.
							if (VarMesAttachmentsRow.IsClientKeyNull())
							{
								VarStrErr = "Відсутній ключ для дешифрування ЕД (внутрішній алгоритм)";
								return false;
							}
							if (VarMesAttachmentsRow.IsNameFileNull())
							{
								VarStrErr = "Відсутнє ім'я вкладення ЕД";
								return false;
							}
							// TrimEnd with a character array strips trailing characters that
							// belong to the AtGuid set, not a suffix. For Path 7\g1\a1\a1 and
							// AtGuid "a1", it removes "a1" and stops at the backslash, giving
							// 7\g1\a1\ and then 7\g1\a1\report.pdf. This works because a GUID
							// string contains no backslash.
							string SourceFileDirExcl = GlobalVariable.PathClientRepository + VarMesAttachmentsRow.Path.TrimEnd(VarMesAttachmentsRow.AtGuid.ToCharArray()) + VarMesAttachmentsRow.NameFile;
							// The decrypted working copy goes into a Temp folder inside the
							// attachment folder, numbered 0 to 9999 by Random.Next(10000), for
							// example 7\g1\a1\Temp4821\report.pdf. The folder is created when it
							// does not exist.
							string TempOldOutFileName = GlobalVariable.PathClientRepository + VarMesAttachmentsRow.Path.TrimEnd(VarMesAttachmentsRow.AtGuid.ToCharArray()) + "Temp" + new Random().Next(10000) + "\\" + VarMesAttachmentsRow.NameFile;
							if (!System.IO.Directory.Exists(Path.GetDirectoryName(TempOldOutFileName)))
							{
								System.IO.Directory.CreateDirectory(Path.GetDirectoryName(TempOldOutFileName));
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + SourceFileDirExcl, 10, NameObjLabel, NameObjProgressBar);
							}
							// On a decryption failure, the error text is whatever
							// DecryptInternalAtt wrote into VarStrErr.
							if (!GlobalFunction.DecryptInternalAtt(SourceFileDirExcl, TempOldOutFileName, VarMesAttachmentsRow.ClientKey, GlobalVariable.BufferSize, ref VarStrErr, null))
							{
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + SourceFileDirExcl, 20, NameObjLabel, NameObjProgressBar);
							}
							// The output file is checked separately, because a true return without
							// a file would make the signing and encryption steps below fail with
							// less clear errors.
							if (!File.Exists(TempOldOutFileName))
							{
								VarStrErr = "Помилка при дешифруванні вкладення ЕД (внутрішній алгоритм)";
								return false;
							}
							// The stored signature is verified against the decrypted copy, because
							// it was made over the plain content, not over the encrypted
							// repository file.
							List<cSignerInfo> VarListSignerInfo = null;
							if (!VarMesAttachmentsRow.IsHashSignLetNull())
							{
								if (!SignVerifyAtt(VarMesAttachmentsRow.HashSignLet, VarListMesLogs, TempOldOutFileName, out VarListSignerInfo, out VarStrErr, VarLogHistED, GlobalVariable.BufferSize))
								{
									VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(TempOldOutFileName) + Environment.NewLine + TempOldOutFileName + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
									return false;
								}
								if ((VarListSignerInfo == null) || (VarListSignerInfo.Count < 1))
								{
									VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(TempOldOutFileName) + Environment.NewLine + TempOldOutFileName +
									            (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
									return false;
								}
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок накладання ЕЦП на вкладення" + Environment.NewLine + TempOldOutFileName, 30, NameObjLabel, NameObjProgressBar);
							}
							if ((VarIsHashSignLetAtt == 1) || (VarMesAttachmentsRow.IsHashSignLetNull()))
							{
								byte[] HashSignLet = null;
								if (!SendSignFile(out HashSignLet, TempOldOutFileName, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, out VarstrVeirfyStatus, VarListSignerInfo, null, GlobalVariable.BufferSize))
								{
									if (!string.IsNullOrWhiteSpace(VarStrErr))
									{
										if (VarLog != null)
										{
											VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
										}
									}
									else
									{
										VarStrErr = "Помилка при накладенні підпису на вкладення ЕД";
									}
									return false;
								}
								if (ProgressBarOperationEDEvent != null)
								{
									ProgressBarOperationEDEvent("Завершення накладання ЕЦП на вкладення" + Environment.NewLine + TempOldOutFileName, 40, NameObjLabel, NameObjProgressBar);
								}
								if (HashSignLet != null && HashSignLet.Length != 0)
								{
									VarMesAttachmentsRow.HashSignLet = HashSignLet;
								}
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок шифрування вкладення" + Environment.NewLine + TempOldOutFileName, 50, NameObjLabel, NameObjProgressBar);
							}
							// Since mode 1 keeps both MesGuid and AtGuid, the re-encrypted file
							// overwrites the one in the same attachment folder. This branch does
							// not re-run the internal encryption, so ClientKey and the NameFile
							// copy stay as they were.
							byte[] AtEncriptedHash = EncryptFile(TempOldOutFileName, SourceFileDirectory + VarMesAttachmentsRow.AtGuid + "\\", VarMesAttachmentsRow.AtGuid, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, VarCertificateEncrypt, GlobalVariable.BufferSize);
							if (AtEncriptedHash == null)
							{
								if (VarLog != null)
								{
									VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
								}
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення шифрування вкладення" + Environment.NewLine + TempOldOutFileName, 60, NameObjLabel, NameObjProgressBar);
							}
							VarMesAttachmentsRow.AtEncriptedHash = AtEncriptedHash;
							// Path is rebuilt in the same relative form as for new attachments, so
							// every row has the same path shape after mode 1.
							VarMesAttachmentsRow.Path = GuidFileCorrectDirPath + VarMesAttachmentsRow.AtGuid + "\\" + VarMesAttachmentsRow.AtGuid;
							
							// The whole Temp folder is deleted, but only when its path contains
							// the repository root plus IdAcc (compared case-insensitively). This
							// keeps the recursive delete inside the user's repository area.
							try
							{
								if (System.IO.Directory.Exists(Path.GetDirectoryName(TempOldOutFileName)) &&
								    (TempOldOutFileName.IndexOf(GlobalVariable.PathClientRepository + GlobalVariable.IdAcc, StringComparison.CurrentCultureIgnoreCase) >= 0))
								{
									System.IO.Directory.Delete(Path.GetDirectoryName(TempOldOutFileName), true);
								}
							}
							catch (Exception exc)
							{
								VarStrErr = exc.Message;
								if (VarLog != null)
								{
									VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
								}
								// A failed cleanup is logged, and the error text is then cleared
								// so that the save continues and the method does not report it as
								// a failure.
								VarStrErr = string.Empty;
							}
						}
					}
				}
				#endregion

				#region  VarTypeSaveED == 2 - Запис нового електронного документу

				// Запис нового електронного документу
				string TransportGuid = string.Empty;
				// Створюється новий Message_GUID для гарантії повної заміни електроного документу на сервері
				// Знаходить нові решрвні імена файлів з новими транспортними GUID
				if (VarTypeSaveED == 2)
				{
					// A new document GUID is generated for mode 2 only. It replaces MesGuid after
					// the attachment loop; in mode 1 TransportGuid stays empty, so the header
					// keeps its GUID.
					TransportGuid = Guid.NewGuid().ToString();
					// All attachment folders of this save sit under the new GUID folder. For IdAcc
					// 7 and transport GUID t1, they are under 7\t1\ in the repository.
					string SourceFileDirectory = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + "\\" + TransportGuid + "\\";
					string GuidFileCorrectDirPath = GlobalVariable.IdAcc + "\\" + TransportGuid + "\\";
					if (VarListMesLogs != null)
					{
						VarListMesLogs.Add(new MesLogs
						                   {
						                   	Date = DateTime.Now,
						                   	Message = "Початок оновлення ЕД в базі даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "  GUID  " + VarMesCMSLocalRow.MesGuid
						                   });
					}
					// Головна таблиця
					// Таблиця вкладень
					foreach (DSMessage.MesAttachmentsRow VarMesAttachmentsRow in VarDSMessage.MesAttachments)
					{
						//  Новий транспортний GUId (Это для того, чтобы гарантировать полную замену электронного документа, при загрузке с сервера)
						string TransportGuidAccess = Guid.NewGuid().ToString();
						// Проверка имен на присутствие
						if (VarMesAttachmentsRow.IsNameFileNull())
						{
							// Each attachment gets its own new GUID just above, and NameFile is
							// needed for the internally encrypted copy written later, so a row
							// without a name stops the save.
							VarStrErr = "Відсутнє ім'я вкладення ЕД";
							return false;
						}
						// SourceFileName is the internally encrypted file in the repository.
						// TempOldOutFileName is the plain file that the signing and encryption
						// steps below operate on.
						string SourceFileName = string.Empty; // Файл, зашифрований внутрішнім алгоритмом
						string TempOldOutFileName = string.Empty; // Файл полученный после внутреннего рассшифрования
						// A row with ClientKey is stored in the repository and is first decrypted
						// into a Temp copy, using the same TrimEnd folder logic as mode 1. A row
						// without ClientKey is read straight from its Path.
						if (!VarMesAttachmentsRow.IsClientKeyNull())
						{
							SourceFileName = GlobalVariable.PathClientRepository + VarMesAttachmentsRow["Path"].ToString().TrimEnd(VarMesAttachmentsRow.AtGuid.ToCharArray()) + VarMesAttachmentsRow.NameFile;
							TempOldOutFileName = GlobalVariable.PathClientRepository + VarMesAttachmentsRow["Path"].ToString().TrimEnd(VarMesAttachmentsRow.AtGuid.ToCharArray()) + "Temp" + new Random().Next(10000) + "\\" + VarMesAttachmentsRow.NameFile;
							// The stored file has to exist before its Temp folder is created, so a
							// missing source does not leave an empty folder behind.
							if (!File.Exists(SourceFileName))
							{
								VarStrErr = "Відсутній файл по зазначеному шляху" + Environment.NewLine + SourceFileName;
								return false;
							}
							if (!System.IO.Directory.Exists(Path.GetDirectoryName(TempOldOutFileName)))
							{
								System.IO.Directory.CreateDirectory(Path.GetDirectoryName(TempOldOutFileName));
							}
							// Дешифрування вкладення внутрішнім алгоритарим
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + SourceFileName, 10, NameObjLabel, NameObjProgressBar);
							}
							// On a decryption failure, the error text is whatever
							// DecryptInternalAtt wrote into VarStrErr.
							if (!GlobalFunction.DecryptInternalAtt(SourceFileName, TempOldOutFileName, VarMesAttachmentsRow.ClientKey, GlobalVariable.BufferSize, ref VarStrErr, null))
							{
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + TempOldOutFileName, 20, NameObjLabel, NameObjProgressBar);
							}
							if (!File.Exists(TempOldOutFileName))
							{
								VarStrErr = "Помилка при дешифруванні вкладення ЕД (внутрішній алгоритм)" + Environment.NewLine + TempOldOutFileName;
								return false;
							}
						}
						// Новый способ загрузки файла на клиенте. Файл загружается с неподписанном виде. Все операции с файлом перед шифрованием документа выполняются с копией
						bool IsTempOldOutFile = true;
						// For a plain file on disk, the row's own Path becomes the working file.
						// The flag is set to false so that the cleanup at the end of the loop
						// never deletes the folder holding the user's source file.
						if (VarMesAttachmentsRow.IsClientKeyNull())
						{
							if (VarMesAttachmentsRow.IsPathNull())
							{
								VarStrErr = "Не заданий шлях до файлу";
								return false;
							}
							if (!File.Exists(VarMesAttachmentsRow.Path))
							{
								VarStrErr = "Відсутній файл по зазначеному шляху" + Environment.NewLine + VarMesAttachmentsRow.Path;
								return false;
							}
							IsTempOldOutFile = false;
							TempOldOutFileName = VarMesAttachmentsRow.Path;
						}
						// Якщо вказано ClientKey, то вкладення зберігаєтьяс з іменем файлу передбаченим ClientKey інакше використовується вказений шлях
						if (string.IsNullOrWhiteSpace(TempOldOutFileName))
						{
							// This can be reached only if Path was empty; both branches above
							// otherwise set a value.
							VarStrErr = "Відсутній шлях до вкладення ЕД (TempOldOutFileName)";
							return false;
						}
						// Завантажений файл подписывается (ЭЦП должны накладываться в бинарном виде).
						// !!!! Если добавляется старое вложение, то проверяется ЭЦП этого вложения. 
						List<cSignerInfo> VarListSignerInfo = null;
						// The existing signature is verified against the plain working file, the
						// same way as in mode 1.
						if (!VarMesAttachmentsRow.IsHashSignLetNull())
						{
							if (!SignVerifyAtt(VarMesAttachmentsRow.HashSignLet, VarListMesLogs, TempOldOutFileName, out VarListSignerInfo, out VarStrErr, VarLogHistED, GlobalVariable.BufferSize))
							{
								VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(TempOldOutFileName) + Environment.NewLine + TempOldOutFileName + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
								return false;
							}
							if ((VarListSignerInfo == null) || (VarListSignerInfo.Count < 1))
							{
								VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(TempOldOutFileName) + Environment.NewLine + TempOldOutFileName +
								            (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
								return false;
							}
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Початок накладання ЕЦП на вкладення" + Environment.NewLine + TempOldOutFileName, 30, NameObjLabel, NameObjProgressBar);
						}
						// Unlike mode 1, the existing signature is passed to SendSignFile as an
						// extra argument whenever the row has one.
						if ((VarIsHashSignLetAtt == 1) || (VarMesAttachmentsRow.IsHashSignLetNull()))
						{
							byte[] HashSignLet = null;
							if (!SendSignFile(out HashSignLet, TempOldOutFileName, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, out VarstrVeirfyStatus, VarListSignerInfo,
							                  (VarMesAttachmentsRow.IsHashSignLetNull() ? null : VarMesAttachmentsRow.HashSignLet), GlobalVariable.BufferSize))
							{
								if (!string.IsNullOrWhiteSpace(VarStrErr))
								{
									if (VarLog != null)
									{
										VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
									}
								}
								else
								{
									VarStrErr = "Помилка при накладенні підпису на вкладення ЕД";
								}
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення накладання ЕЦП на вкладення" + Environment.NewLine + TempOldOutFileName, 40, NameObjLabel, NameObjProgressBar);
							}
							// An empty signature result keeps the previous HashSignLet.
							if (HashSignLet != null && HashSignLet.Length != 0)
							{
								VarMesAttachmentsRow.HashSignLet = HashSignLet;
							}
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Початок шифрування вкладення" + Environment.NewLine + TempOldOutFileName, 50, NameObjLabel, NameObjProgressBar);
						}
						// The encrypted file goes into a folder named after the attachment's new
						// transport GUID, inside the new document folder, so nothing from the
						// earlier save is overwritten.
						byte[] AtEncriptedHash = EncryptFile(TempOldOutFileName, SourceFileDirectory + TransportGuidAccess + "\\", TransportGuidAccess, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, VarCertificateEncrypt, GlobalVariable.BufferSize);
						if (AtEncriptedHash == null)
						{
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							return false;
						}
						// AtGuid is switched only after EncryptFile succeeds. It must change
						// before the internal encryption below, whose output path is built from
						// AtGuid, so that both files land in the same new folder.
						VarMesAttachmentsRow.AtGuid = TransportGuidAccess;
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Завершення шифрування вкладення" + Environment.NewLine + SourceFileDirectory, 60, NameObjLabel, NameObjProgressBar);
						}
						// Зашифрований вихідний файл
						VarMesAttachmentsRow.AtEncriptedHash = AtEncriptedHash;
						byte[] DopAtClientEncrinKey = null;
						if (ProgressBarOperationEDEvent != null)
						{
							// The progress text still shows the row's old Path, which is rewritten
							// only after the internal encryption.
							ProgressBarOperationEDEvent("Початок шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 50, NameObjLabel, NameObjProgressBar);
						}
						// The internally encrypted copy is made from the same plain working file
						// and is named NameFile. The new key replaces the old ClientKey just
						// below.
						if (!GlobalFunction.EncryptInternalAtt(TempOldOutFileName,
						                                                  SourceFileDirectory + VarMesAttachmentsRow.AtGuid + "\\" + VarMesAttachmentsRow.NameFile, ref DopAtClientEncrinKey, GlobalVariable.BufferSize, ref VarStrErr, null))
						{
							VarStrErr = VarStrErr + Environment.NewLine + "GlobalFunction.Encrypt";
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							return false;
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Завершення шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 60, NameObjLabel, NameObjProgressBar);
						}
						// Внутрішній ключ шифрованя
						VarMesAttachmentsRow.ClientKey = DopAtClientEncrinKey;
						// Path now points to the certificate-encrypted file in the new folder, for
						// example 7\t1\n1\n1 for transport GUID t1 and attachment GUID n1.
						VarMesAttachmentsRow.Path = GuidFileCorrectDirPath + VarMesAttachmentsRow.AtGuid + "\\" + VarMesAttachmentsRow.AtGuid;
						// Не возможно удалть, потому что постоянно запущен файл и папка используется
						try
						{
							// The Temp folder is removed only when it was created by this loop
							// (IsTempOldOutFile) and lies under the user's repository area.
							// Failures are logged and then cleared, as in mode 1.
							if (System.IO.Directory.Exists(Path.GetDirectoryName(TempOldOutFileName)) && IsTempOldOutFile &&
							    (TempOldOutFileName.IndexOf(GlobalVariable.PathClientRepository + GlobalVariable.IdAcc, StringComparison.CurrentCultureIgnoreCase) >= 0))
							{
								System.IO.Directory.Delete(Path.GetDirectoryName(TempOldOutFileName), true);
							}
						}
						catch (Exception exc)
						{
							VarStrErr = exc.Message;
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							VarStrErr = string.Empty;
						}
					}
				}
				#endregion

				#region  VarTypeSaveED == 3 - Запис доступного електронного документу

				if (VarTypeSaveED == 3)
				{
					// Mode 3 also gives the document a new GUID, which is written into MesGuid
					// after the loop.
					TransportGuid = Guid.NewGuid().ToString();
					string SourceFileDirectory = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + "\\" + TransportGuid + "\\";
					if (VarListMesLogs != null)
					{
						VarListMesLogs.Add(new MesLogs
						                   {
						                   	Date = DateTime.Now,
						                   	Message = "Початок оновлення ЕД в базі даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "  GUID  " + VarMesCMSLocalRow.MesGuid
						                   });
					}
					// Головна таблиця
					// Таблиця вкладень
					foreach (DSMessage.MesAttachmentsRow VarMesAttachmentsRow in VarDSMessage.MesAttachments)
					{
						//  Новий транспортний GUId (Это для того, чтобы гарантировать полную замену электронного документа, при загрузке с сервера)
						string TransportGuidAccess = Guid.NewGuid().ToString();
						// Each attachment's folder is nested as
						// IdAcc\TransportGuid\TransportGuidAccess\ under the repository root, and
						// it is rebuilt on every pass.
						SourceFileDirectory = GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + "\\" + TransportGuid + "\\" + TransportGuidAccess + "\\";
						// Проверка имен на присутствие
						if (VarMesAttachmentsRow.IsNameFileNull())
						{
							VarStrErr = "Відсутнє ім'я вкладення ЕД";
							return false;
						}
						// In this mode the variable roles are swapped compared with mode 2:
						// TempOldOutFileName holds the internally encrypted repository file, and
						// SourceFileDirectory becomes the path of the decrypted plain copy.
						string TempOldOutFileName = string.Empty; // Файл, зашифрований внутрішнім алгоритмом
						if (!VarMesAttachmentsRow.IsClientKeyNull())
						{
							// The stored file is found with the same TrimEnd folder logic as in
							// the other modes, for example 7\g1\a1\report.pdf.
							TempOldOutFileName = GlobalVariable.PathClientRepository + VarMesAttachmentsRow["Path"].ToString().TrimEnd(VarMesAttachmentsRow.AtGuid.ToCharArray()) + VarMesAttachmentsRow.NameFile;
							// The plain copy goes into a numbered Temp folder inside the new
							// attachment folder, for example 7\t1\n1\Temp305\report.pdf.
							SourceFileDirectory = SourceFileDirectory + "Temp" + new Random().Next(10000) + "\\" + VarMesAttachmentsRow.NameFile;
							if (!File.Exists(TempOldOutFileName))
							{
								VarStrErr = "Відсутній файл по зазначеному шляху" + Environment.NewLine + TempOldOutFileName;
								return false;
							}
							if (!System.IO.Directory.Exists(Path.GetDirectoryName(SourceFileDirectory)))
							{
								System.IO.Directory.CreateDirectory(Path.GetDirectoryName(SourceFileDirectory));
							}
							// Дешифрування вкладення внутрішнім алгоритарим
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Початок дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + TempOldOutFileName, 10, NameObjLabel, NameObjProgressBar);
							}
							// The decrypted output is written to the Temp path inside the new
							// folder, not next to the stored file.
							if (!GlobalFunction.DecryptInternalAtt(TempOldOutFileName, SourceFileDirectory, VarMesAttachmentsRow.ClientKey, GlobalVariable.BufferSize, ref VarStrErr, null))
							{
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення дешифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + SourceFileDirectory, 20, NameObjLabel, NameObjProgressBar);
							}
							// The decrypted file must exist, because every later step uses this
							// path as its input file.
							if (!File.Exists(SourceFileDirectory))
							{
								VarStrErr = "Помилка при дешифруванні вкладення ЕД (внутрішній алгоритм)" + Environment.NewLine + SourceFileDirectory;
								return false;
							}
						}
						// Новый способ загрузки файла на клиенте. Файл загружается с неподписанном виде. Все операции с файлом перед шифрованием документа выполняются с копией
						bool IsTempOldOutFile = true;
						if (string.IsNullOrWhiteSpace(SourceFileDirectory))
						{
							VarStrErr = "Відсутній шлях до вкладення ЕД (TempNewSaveDirPath)";
							return false;
						}
						// Завантажений файл подписывается (ЭЦП должны накладываться в бинарном виде).
						// !!!! Если добавляется старое вложение, то проверяется ЭЦП этого вложения. 
						List<cSignerInfo> VarListSignerInfo = null;
						// A stored signature is checked against the decrypted copy before
						// re-signing. As in mode 2, the existing signature is also passed to
						// SendSignFile.
						if (!VarMesAttachmentsRow.IsHashSignLetNull())
						{
							if (!SignVerifyAtt(VarMesAttachmentsRow.HashSignLet, VarListMesLogs, SourceFileDirectory, out VarListSignerInfo, out VarStrErr, VarLogHistED, GlobalVariable.BufferSize))
							{
								VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(SourceFileDirectory) + Environment.NewLine + SourceFileDirectory + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
								return false;
							}
							if ((VarListSignerInfo == null) || (VarListSignerInfo.Count < 1))
							{
								VarStrErr = "Верифікація вкладення не пройдена  " + Path.GetFileName(SourceFileDirectory) + Environment.NewLine + SourceFileDirectory +
								            (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
								return false;
							}
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Початок накладання ЕЦП на вкладення" + Environment.NewLine + SourceFileDirectory, 30, NameObjLabel, NameObjProgressBar);
						}
						if ((VarIsHashSignLetAtt == 1) || (VarMesAttachmentsRow.IsHashSignLetNull()))
						{
							byte[] HashSignLet = null;
							if (!SendSignFile(out HashSignLet, SourceFileDirectory, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, out VarstrVeirfyStatus, VarListSignerInfo,
							                  (VarMesAttachmentsRow.IsHashSignLetNull() ? null : VarMesAttachmentsRow.HashSignLet), GlobalVariable.BufferSize))
							{
								if (!string.IsNullOrWhiteSpace(VarStrErr))
								{
									if (VarLog != null)
									{
										VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
									}
								}
								else
								{
									VarStrErr = "Помилка при накладенні підпису на вкладення ЕД";
								}
								return false;
							}
							if (ProgressBarOperationEDEvent != null)
							{
								ProgressBarOperationEDEvent("Завершення накладання ЕЦП на вкладення" + Environment.NewLine + SourceFileDirectory, 40, NameObjLabel, NameObjProgressBar);
							}
							if (HashSignLet != null && HashSignLet.Length != 0)
							{
								VarMesAttachmentsRow.HashSignLet = HashSignLet;
							}
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Початок шифрування вкладення" + Environment.NewLine + SourceFileDirectory, 50, NameObjLabel, NameObjProgressBar);
						}
						// This relative folder is both the target of EncryptFile (prefixed with
						// the repository root) and the base of the Path stored in the row.
						string GuidFileCorrectDirPath = GlobalVariable.IdAcc + "\\" + TransportGuid + "\\" + TransportGuidAccess + "\\";
						byte[] AtEncriptedHash = EncryptFile(SourceFileDirectory, GlobalVariable.PathClientRepository + GuidFileCorrectDirPath, TransportGuidAccess, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, VarCertificateEncrypt, GlobalVariable.BufferSize);
						if (AtEncriptedHash == null)
						{
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							return false;
						}
						// Зашифрований вихідний файл
						VarMesAttachmentsRow.AtGuid = TransportGuidAccess;
						if (ProgressBarOperationEDEvent != null)
						{
							// This progress text uses TempOldOutFileName, so it shows the old
							// stored folder with the new AtGuid appended.
							ProgressBarOperationEDEvent("Завершення шифрування вкладення" + Environment.NewLine + Path.GetDirectoryName(TempOldOutFileName) + "\\" + VarMesAttachmentsRow.AtGuid, 60, NameObjLabel, NameObjProgressBar);
						}
						VarMesAttachmentsRow.AtEncriptedHash = AtEncriptedHash;
						byte[] DopAtClientEncrinKey = null;
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Початок шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 50, NameObjLabel, NameObjProgressBar);
						}
						// The internally encrypted copy is written next to the
						// certificate-encrypted file, in the new attachment folder, under
						// NameFile.
						if (!GlobalFunction.EncryptInternalAtt(SourceFileDirectory, GlobalVariable.PathClientRepository + GuidFileCorrectDirPath + VarMesAttachmentsRow.NameFile, ref DopAtClientEncrinKey, GlobalVariable.BufferSize, ref VarStrErr, null))
						{
							VarStrErr = VarStrErr + Environment.NewLine + "GlobalFunction.Encrypt";
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							return false;
						}
						if (ProgressBarOperationEDEvent != null)
						{
							ProgressBarOperationEDEvent("Завершення шифрування вкладення внутрішнім алгоритмом" + Environment.NewLine + VarMesAttachmentsRow.Path, 60, NameObjLabel, NameObjProgressBar);
						}
						// Внутрішній ключ шифрованя
						VarMesAttachmentsRow.ClientKey = DopAtClientEncrinKey;
						// GuidFileCorrectDirPath already ends with the attachment GUID, so
						// appending AtGuid gives the same ...\n1\n1 shape that modes 1 and 2
						// store.
						VarMesAttachmentsRow.Path = GuidFileCorrectDirPath + VarMesAttachmentsRow.AtGuid;
						try
						{
							// Path.GetDirectoryName of the decrypted file is the Temp folder, so
							// only that subfolder is deleted; the new attachment folder and its
							// two encrypted files stay.
							if (System.IO.Directory.Exists(Path.GetDirectoryName(SourceFileDirectory)) && IsTempOldOutFile &&
							    (SourceFileDirectory.IndexOf(GlobalVariable.PathClientRepository + GlobalVariable.IdAcc, StringComparison.CurrentCultureIgnoreCase) >= 0))
							{
								System.IO.Directory.Delete(Path.GetDirectoryName(SourceFileDirectory), true);
							}
						}
						catch (Exception exc)
						{
							VarStrErr = exc.Message;
							if (VarLog != null)
							{
								VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
							}
							VarStrErr = string.Empty;
						}
					}
				}
				#endregion

				// Modes 2 and 3 set TransportGuid, and the header then takes the new document GUID
				// that the attachment folders were built under. In mode 1 it is empty and the GUID
				// is kept.
				if (!string.IsNullOrWhiteSpace(TransportGuid))
				{
					VarMesCMSLocalRow.MesGuid = TransportGuid;
				}
				// Технічна інформація
				if (VarTechInfo != null)
				{
					// When technical information comes in as bytes that deserialize to a list of
					// strings, it replaces the TechInfo table, skipping blank entries. When the
					// bytes deserialize to anything else, the table is left as it is.
					var VarListTechInfo = GlobalFunction.ByteArrayToObject(VarTechInfo) as List<string>;
					if (VarListTechInfo != null)
					{
						VarDSMessage.TechInfo.Clear();
						foreach (string VarInfo in VarListTechInfo)
						{
							if (!string.IsNullOrWhiteSpace(VarInfo))
							{
								DSMessage.TechInfoRow VarTechInfoRow = VarDSMessage.TechInfo.NewTechInfoRow();
								VarTechInfoRow.Info = VarInfo;
								VarDSMessage.TechInfo.AddTechInfoRow(VarTechInfoRow);
							}
						}
					}
				}
				else
				{
					// Without incoming bytes, the direction is reversed: non-null TechInfo rows
					// are packed into bytes for the database call. An empty table leaves
					// VarTechInfo null.
					var VarListTechInfo = new List<string>();
					foreach (DSMessage.TechInfoRow VarTechInfoRow in VarDSMessage.TechInfo)
					{
						if (!VarTechInfoRow.IsInfoNull())
						{
							VarListTechInfo.Add(VarTechInfoRow.Info);
						}
					}
					if (VarListTechInfo.Count > 0)
					{
						VarTechInfo = GlobalFunction.ObjectToByteArray(VarListTechInfo);
					}
				}
				// The header fields are written before serialization so that they are part of the
				// signed payload. A null text or topic throws on Trim, and the outer catch returns
				// that as an error.
				VarMesCMSLocalRow.DateClient = VarDateClient;
				VarMesCMSLocalRow.IdTypeMes = VarIdTypeMes.Value;
				VarMesCMSLocalRow.PostLetters = VarPostLetters.Trim();
				VarMesCMSLocalRow.Topic = VarTopic.Trim();
				// A null result means serialization failed. Any detail the serializer wrote into
				// VarStrErr is appended after the generic message.
				byte[] MesSerialize = GlobalFunction.SerializationDSMessageMesCMS(VarDSMessage, ref VarStrErr);
				if (MesSerialize == null)
				{
					VarStrErr = "Помилка при серіалізациі ЕД" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
					return false;
				}
				if (ProgressBarOperationEDEvent != null)
				{
					ProgressBarOperationEDEvent("Початок накладання ЕЦП на ЕД", 70, NameObjLabel, NameObjProgressBar);
				}
				// The serialized document is signed. A null result is the failure signal, and the
				// error text is whatever SendSignData wrote into VarStrErr.
				VarSignMessageCMSXML = SendSignData(MesSerialize, VarDSGlobal, VarListMesLogs, out VarStrErr, VarLogHistED, out VarstrVeirfyStatus, true);
				if (VarSignMessageCMSXML == null)
				{
					return false;
				}
				if (ProgressBarOperationEDEvent != null)
				{
					ProgressBarOperationEDEvent("Завершення накладання ЕЦП на ЕД", 80, NameObjLabel, NameObjProgressBar);
				}
				// A document that already has an ID is updated, whatever the mode. The three
				// delete lists are applied first, in this order: recipients, attachments,
				// signatures.
				if (VarIdMesHead != null)
				{
					if (!string.IsNullOrWhiteSpace(VarDeleteListIdAccReciever)) // Удаление одержувачей
					{
						// A closing parenthesis is appended before each delete call. On success
						// the list is cleared. On failure the trailing ")" is trimmed off again,
						// so the ref string returns to the caller in the form it came in. Lists
						// cleared before the failing step stay empty, so a retry does not resend
						// them.
						VarDeleteListIdAccReciever = VarDeleteListIdAccReciever + ")";
						if (CSqlQuery.MesRecieversList_Delete(VarIdMesHead, VarDeleteListIdAccReciever, out VarStrErr))
						{
							VarDeleteListIdAccReciever = string.Empty;
						}
						else
						{
							VarDeleteListIdAccReciever = VarDeleteListIdAccReciever.TrimEnd(')');
							return false;
						}
					}
					if (!string.IsNullOrWhiteSpace(VarDeleteListAtGuid)) // Удаление вложений
					{
						VarDeleteListAtGuid = VarDeleteListAtGuid + ")";
						if (CSqlQuery.AttachmentsList_Delete(VarIdMesHead, VarDeleteListAtGuid, out VarStrErr))
						{
							VarDeleteListAtGuid = string.Empty;
						}
						else
						{
							VarDeleteListAtGuid = VarDeleteListAtGuid.TrimEnd(')');
							return false;
						}
					}
					if (!string.IsNullOrWhiteSpace(VarDeleteListIdSignLet))
					{
						// Удаление ЕЦП документа
						VarDeleteListIdSignLet = VarDeleteListIdSignLet + ")";
						if (CSqlQuery.SignLettersList_Delete(VarIdMesHead, VarDeleteListIdSignLet, out VarStrErr))
						{
							VarDeleteListIdSignLet = string.Empty;
						}
						else
						{
							VarDeleteListIdSignLet = VarDeleteListIdSignLet.TrimEnd(')');
							return false;
						}
					}
					if (ProgressBarOperationEDEvent != null)
					{
						ProgressBarOperationEDEvent("Початок оновлення ЕД в базі даних", 90, NameObjLabel, NameObjProgressBar);
					}
					// The history entry is added before the update so that it is included in the
					// history XML passed to Message_Update; without a history data set, null is
					// serialized instead.
					GlobalFunction.InsertLogHistED(DateTime.Now, "Оновлення ЕД в базі даних", VarLogHistED, ref VarStrErr);
					// The signed payload is passed twice, once as the message body and once as the
					// last signed-data argument. The mode, header fields, recipients, attachment
					// rows and signature rows all go in the same call.
					if (!CSqlQuery.Message_Update(VarTypeSaveED, GlobalFunction.ObjectToByteArray(VarLogHistED == null ? null : VarLogHistED.GetXml()), VarIdMesHead, VarTopic.Trim(), VarPostLetters.Trim(), VarSignMessageCMSXML, VarIdTypeMes, VarMesCMSLocalRow.DateClient, GlobalVariable.IdAcc, (uint)VarIdDirTree, 
					                             VarMesCMSLocalRow.MesGuid, VarStrReciever.Trim(), VarDSGlobal.MesRecievers.Rows, VarDSMessage.MesAttachments.Rows, VarDSGlobal.ListSignLetters.Rows, VarIsDelivOrder, VarIsReadOrder, out VarStrErr, VarSignMessageCMSXML, VarInputNumED, VarTechInfo))
					{
						return false;
					}
					if (ProgressBarOperationEDEvent != null)
					{
						ProgressBarOperationEDEvent("Завершення оновлення ЕД в базі даних", 100, NameObjLabel, NameObjProgressBar);
					}
				}
				// A new record is created only when there is no ID and the mode is not 3. A mode 3
				// save without an ID reaches neither database call and returns true once the
				// attachment work is done.
				if ((VarTypeSaveED != 3) && (VarIdMesHead == null))
				{
					if (ProgressBarOperationEDEvent != null)
					{
						ProgressBarOperationEDEvent("Початок збереження ЕД в базу даних", 90, NameObjLabel, NameObjProgressBar);
					}
					GlobalFunction.InsertLogHistED(DateTime.Now, "Збереження ЕД в базу даних", VarLogHistED, ref VarStrErr);
					// The new record is stamped with the local server's database version string,
					// the same version the existence check compared against for saved documents.
					var VarIdMesHeadNew = CSqlQuery.Message_Create(GlobalFunction.ObjectToByteArray(VarLogHistED == null ? null : VarLogHistED.GetXml()), VarTopic.Trim(), VarPostLetters.Trim(), VarSignMessageCMSXML, VarIdTypeMes, VarMesCMSLocalRow.DateClient,
					                                               GlobalVariable.IdAcc, (uint)VarIdDirTree, VarMesCMSLocalRow.MesGuid, VarStrReciever.Trim(), null, VarDSGlobal.MesRecievers.Rows, VarDSMessage.MesAttachments.Rows, VarDSGlobal.ListSignLetters.Rows, VarIsDelivOrder, VarIsReadOrder,
					                                               VarDBVersionLocalServer.ToString(), null, out VarStrErr, GlobalVariable.IdAcc, VarSignMessageCMSXML, VarInputNumED, VarTechInfo);
					if (VarIdMesHeadNew == null)
					{
						VarStrErr = "Помилка при записі ЕД в базу даних" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
						return false;
					}
					// Any non-empty error text left by Message_Create makes the save fail, even
					// when a result was returned.
					if (VarStrErr != string.Empty)
					{
						return false;
					}
					else
					{
						// The new ID is read from the first element of the first entry, which is
						// expected to be a List<uint>. A result of another shape throws, and the
						// outer catch turns that into a false return with the exception message.
						VarIdMesHead = ((List<uint>)VarIdMesHeadNew[0])[0];
						if (VarIdMesHead == null)
						{
							VarStrErr = "Помилка при записі ЕД в базу даних" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
							return false;
						}
					}
					// The closing history entry is added after the record exists, so it is kept
					// only in the in-memory history data set.
					GlobalFunction.InsertLogHistED(DateTime.Now, "Завершення збереження ЕД в базу даних", VarLogHistED, ref VarStrErr);
					if (ProgressBarOperationEDEvent != null)
					{
						ProgressBarOperationEDEvent("Завершення збереження ЕД в базу даних", 100, NameObjLabel, NameObjProgressBar);
					}
				}
				// The closing log entry records the final MesGuid, which in modes 2 and 3 is the
				// new transport GUID.
				if (VarListMesLogs != null)
				{
					VarListMesLogs.Add(new MesLogs
					                   {
					                   	Date = DateTime.Now,
					                   	Message = "Завершення збереження ЕД в базі даних   " + Environment.NewLine + DateTime.Now.ToString() + Environment.NewLine + "  GUID  " + VarMesCMSLocalRow.MesGuid
					                   });
				}
			}
			catch (Exception e)
			{
				// Any exception from the steps above ends the save with its message as the error.
				// Files already written to the repository and rows already changed stay as they
				// are.
				VarStrErr = e.Message;
				return false;
			}
			// Reached only when every step that applies to the mode has succeeded; VarIdMesHead
			// then holds the ID of the saved record when one was created.
			return true;
		}
	}
}
