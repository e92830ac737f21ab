using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using NLog;
using RenraDex;
using ValroLor;

namespace DataClasses
{
    /// <summary>
    /// Shared helpers of the client and the viewer. Like the rest of the data layer they report
    /// failures through a false or null result and an error string instead of throwing.
    /// </summary>
    public static class GlobalFunction
    {
        #region Значення

        /// <summary>
        /// Returns VarValue, or VarDefault when VarValue is null or DBNull; an empty string is a value.
        /// </summary>
        public static object IsValue(this object VarValue, object VarDefault = null)
        {
            return (VarValue == null || VarValue is DBNull) ? VarDefault : VarValue;
        }

        /// <summary>
        /// Path part: VarValue followed by VarSuffix, or VarDefault (without the suffix) when
        /// VarValue is null, DBNull or blank.
        /// </summary>
        public static object IsValue(this object VarValue, object VarDefault, string VarSuffix)
        {
            object VarRes = IsValue(VarValue, VarDefault);
            return (VarRes == VarDefault || string.IsNullOrWhiteSpace(VarRes.ToString())) ? VarDefault : VarRes + VarSuffix;
        }

        #endregion

        #region Повідомлення

        /// <summary>
        /// The program's message dialog (FrmMessageBoxShow): formwidth is the time in seconds the
        /// dialog stays open, details go to its details pane, showOk shows the OK item (OK is then
        /// the result; closing gives Cancel). parentForm, when given, shows the dialog on its thread.
        /// Buttons, default button, options and help are those of MessageBox.Show; the dialog has
        /// OK and close items only, so they are not used.
        /// </summary>
        public static DialogResult MessageBoxShow(IWin32Window owner, string text, int formwidth = GlobalVariable.IntervalViewFrmSeconds, string caption = "", string details = "",
            Form parentForm = null, MessageBoxButtons VarMessageBoxButtons = MessageBoxButtons.OK, MessageBoxIcon VarMessageBoxIcon = MessageBoxIcon.Error, bool showOk = true,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, MessageBoxOptions options = MessageBoxOptions.DefaultDesktopOnly, string helpFilePath = "",
            HelpNavigator navigator = HelpNavigator.TableOfContents, object param = null)
        {
            if (parentForm != null && !parentForm.IsDisposed && parentForm.InvokeRequired)
            {
                return (DialogResult)parentForm.Invoke(new Func<DialogResult>(() => MessageBoxShow(owner, text, formwidth, caption, details, null, VarMessageBoxButtons, VarMessageBoxIcon, showOk)));
            }
            using (FrmMessageBoxShow VarFrm = new FrmMessageBoxShow(text, formwidth, details, showOk, string.IsNullOrEmpty(details) ? 0 : 1, caption, VarMessageBoxIcon))
            {
                Control VarOwner = owner as Control;
                return (VarOwner != null && !VarOwner.IsDisposed && !VarOwner.InvokeRequired) ? VarFrm.ShowDialog(owner) : VarFrm.ShowDialog();
            }
        }

        #endregion

        #region Журнал

        /// <summary>
        /// Log event for Logger.Log. IdMesHead and MesGuid go into its properties, where the
        /// database target of the LoggerMesLogs logger takes them for the MesLogs table.
        /// </summary>
        public static LogEventInfo SetLogMesDataBase(string VarMessage, LogLevel VarLevel, string VarLoggerName, uint? VarIdMesHead = null, string VarMesGuid = "")
        {
            LogEventInfo VarEvent = new LogEventInfo(VarLevel, VarLoggerName, VarMessage);
            VarEvent.Properties["IdMesHead"] = VarIdMesHead;
            VarEvent.Properties["MesGuid"] = VarMesGuid;
            return VarEvent;
        }

        /// <summary>
        /// Writes each entry of the message processing log to the LoggerMesLogs logger (MesLogs table) and empties the
        /// list, so that a later call for the same message writes only the entries added since.
        /// </summary>
        public static bool SaveMesLogs(uint VarIdMesHead, string VarMesGuid, List<MesLogs> VarListMesLogs, ref string VarStrErr)
        {
            try
            {
                Logger VarLogger = GlobalVariable.VarMesLogs ?? LogManager.GetLogger("LoggerMesLogs");
                foreach (MesLogs VarItem in VarListMesLogs ?? new List<MesLogs>())
                    VarLogger.Log(SetLogMesDataBase(VarItem.Message, LogLevel.Info, "LoggerMesLogs", VarIdMesHead, VarMesGuid));
                VarListMesLogs?.Clear();
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Appends a line to the message history; with no history given there is nothing to write.
        /// </summary>
        public static bool InsertLogHistED(DateTime VarDate, string VarMessage, DSLogHistED VarLogHistED, ref string VarStrErr)
        {
            try
            {
                if (VarLogHistED != null)
                    VarLogHistED.LogHistED.AddLogHistEDRow(VarDate, VarMessage);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        private static void AddLog(List<MesLogs> VarListMesLogs, DSLogHistED VarLogHistED, string VarMessage)
        {
            string VarErr = string.Empty;
            if (VarListMesLogs != null)
                VarListMesLogs.Add(new MesLogs { Date = DateTime.Now, Message = VarMessage });
            InsertLogHistED(DateTime.Now, VarMessage, VarLogHistED, ref VarErr);
        }

        #endregion

        #region Налаштування програми (app.config)

        /// <summary>
        /// The program's own config file (its AppDomain's), or that of the program VarExePath.
        /// </summary>
        internal static Configuration OpenAppConfig(string VarExePath = "")
        {
            return string.IsNullOrWhiteSpace(VarExePath)
                ? ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }, ConfigurationUserLevel.None)
                : ConfigurationManager.OpenExeConfiguration(VarExePath);
        }

        /// <summary>
        /// Reads a value of the program's appSettings from its config file as it is now; a missing
        /// key gives an empty string.
        /// </summary>
        public static string GetAppSettings(string VarKey, ref string VarStrErr)
        {
            try
            {
                KeyValueConfigurationElement VarItem = OpenAppConfig().AppSettings.Settings[VarKey];
                return VarItem == null ? string.Empty : VarItem.Value ?? string.Empty;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Stores a value in the program's config file, adding the key when it is missing.
        /// VarIsRefresh re-reads the section, so that ConfigurationManager.AppSettings sees the new
        /// value in this run.
        /// </summary>
        public static bool SetAppConfig(string VarKey, string VarValue, ref string VarStrErr, bool VarIsRefresh = false, string VarExePath = "",
            string VarSection = "appSettings", ConfigurationSaveMode VarSaveMode = ConfigurationSaveMode.Modified)
        {
            try
            {
                Configuration VarConfig = OpenAppConfig(VarExePath);
                AppSettingsSection VarSettings = (AppSettingsSection)VarConfig.GetSection(VarSection);
                if (VarSettings.Settings[VarKey] == null)
                    VarSettings.Settings.Add(VarKey, VarValue);
                else
                    VarSettings.Settings[VarKey].Value = VarValue;
                VarConfig.Save(VarSaveMode);
                if (VarIsRefresh)
                    ConfigurationManager.RefreshSection(VarSection);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        #endregion

        #region Криптопровайдер

        /// <summary>
        /// Providers offered at sign-in (ComboBox source: FullNameCSP / CodeCSP).
        /// </summary>
        public static object ReturnListCSP()
        {
            return Enum.GetValues(typeof(EnumerationCSP)).Cast<EnumerationCSP>()
                .Select(x => new ViewCSP { CodeCSP = x.ToString(), NameCSP = "Talvivio", FullNameCSP = "Talvivio", SelectCSP = x }).ToList();
        }

        /// <summary>
        /// Creates the crypto service of the provider. Mode 0 (the client) points it at the
        /// OCSP and time-stamp servers of the settings; mode 1 (the viewer, which has no settings database) does not.
        /// </summary>
        public static ICrypt Select_CSP(EnumerationCSP VarCSP, out string VarStrErr, int VarMode = 0)
        {
            VarStrErr = string.Empty;
            try
            {
                switch (VarCSP)
                {
                    case EnumerationCSP.TalvivioCSP:
                        ICrypt VarCrypt = new cCryptoService();
                        if (VarMode == 0 && !string.IsNullOrWhiteSpace(GlobalVariable.AddressCertifStatus))
                            VarCrypt.setOCSPServer(new Uri(GlobalVariable.AddressCertifStatus));
                        if (VarMode == 0 && !string.IsNullOrWhiteSpace(GlobalVariable.AddressTimestamp))
                            VarCrypt.setTimeStampServer(new Uri(GlobalVariable.AddressTimestamp));
                        return VarCrypt;
                }
                VarStrErr = "Відсутній криптопровайдер " + VarCSP;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Finds the token that holds the certificate (same thumbprint) among the provider's devices.
        /// </summary>
        public static bool FindDevice(X509Certificate2 VarCert, ref cDevice VarDevice, ref string VarStrErr)
        {
            try
            {
                if (GlobalVariable.ICryptCSP == null || VarCert == null)
                {
                    VarStrErr = "Відсутній криптопровайдер або сертифікат";
                    return false;
                }
                string VarErr;
                List<cDevice> VarDevices = GlobalVariable.ICryptCSP.GetDeviceList(out VarErr);
                foreach (cDevice VarItem in VarDevices ?? new List<cDevice>())
                {
                    X509Certificate2Collection VarCerts = GlobalVariable.ICryptCSP.GetCertificateList(VarItem.UsbSlot, VarItem.enTokenType, out VarErr);
                    if (VarCerts != null && VarCerts.Cast<X509Certificate2>().Any(x => x.Thumbprint == VarCert.Thumbprint))
                    {
                        VarDevice = VarItem;
                        return true;
                    }
                }
                VarStrErr = "Не знайдено токен з сертифікатом " + VarCert.Subject + (string.IsNullOrWhiteSpace(VarErr) ? string.Empty : Environment.NewLine + VarErr);
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Checks that the certificate is in its validity period and, through the provider's OCSP
        /// check, not revoked; the reason of a failure is in VarStrErr.
        /// </summary>
        public static bool IsFunctionCertificate(X509Certificate2 VarCert, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                if (VarCert == null)
                {
                    VarStrErr = "Відсутній сертифікат";
                    return false;
                }
                if (DateTime.Now < VarCert.NotBefore || DateTime.Now > VarCert.NotAfter)
                {
                    VarStrErr = string.Format("Сертифікат не діє: термін дії з {0} по {1}", VarCert.NotBefore, VarCert.NotAfter);
                    return false;
                }
                byte[] VarOCSP;
                if (GlobalVariable.ICryptCSP != null)
                    return GlobalVariable.ICryptCSP.VerifyOcspCertStatus(VarCert, out VarOCSP, out VarStrErr);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Time from the timestamp server of the settings (AddressTimestamp); null on failure, which
        /// VarIsLog also writes to the program log.
        /// </summary>
        public static DateTime? GetTimeStampServer(ref string VarStrErr, bool VarIsLog)
        {
            string VarErr = string.Empty;
            try
            {
                if (GlobalVariable.ICryptCSP == null)
                    VarErr = "Відсутній криптопровайдер";
                else
                {
                    if (!string.IsNullOrWhiteSpace(GlobalVariable.AddressTimestamp))
                        GlobalVariable.ICryptCSP.setTimeStampServer(new Uri(GlobalVariable.AddressTimestamp));
                    DateTime? VarTime = GlobalVariable.ICryptCSP.chkTimeStampServer(out VarErr);
                    if (VarTime.HasValue)
                        return VarTime;
                }
            }
            catch (Exception e)
            {
                VarErr = e.Message;
            }
            VarStrErr = "Не отримано час від сервера позначок часу" + (string.IsNullOrWhiteSpace(VarErr) ? string.Empty : Environment.NewLine + VarErr);
            if (VarIsLog && GlobalVariable.VarLog != null)
                GlobalVariable.VarLog.Log(SetLogMesDataBase(VarStrErr, LogLevel.Error, GlobalVariable.VarStrLoggerNameForGlobalProgram));
            return null;
        }

        /// <summary>
        /// Web proxy of the settings (null with no address: direct connection); the crypto service's
        /// timestamp and OCSP requests are sent through the same proxy.
        /// </summary>
        public static IWebProxy SetProxy(string VarIP, string VarPort, string VarDomain, bool VarIsCredentials, string VarLogin, string VarPassword, out string VarStrErr, bool VarBypassOnLocal)
        {
            VarStrErr = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(VarIP))
                    return null;
                int VarIntPort = string.IsNullOrWhiteSpace(VarPort) ? 80 : Convert.ToInt32(VarPort);
                WebProxy VarProxy = new WebProxy(VarIP.Trim(), VarIntPort) { BypassProxyOnLocal = VarBypassOnLocal };
                if (VarIsCredentials)
                    VarProxy.Credentials = new NetworkCredential(VarLogin, VarPassword, VarDomain);
                if (GlobalVariable.ICryptCSP != null)
                {
                    if (VarIsCredentials)
                        GlobalVariable.ICryptCSP.setProxy(VarIP.Trim(), VarIntPort, VarLogin, VarPassword, VarDomain, GlobalVariable.TypeAuthorProxy[1]);
                    else
                        GlobalVariable.ICryptCSP.setProxy(VarIP.Trim(), VarIntPort);
                }
                return VarProxy;
            }
            catch (Exception e)
            {
                VarStrErr = "Помилка налаштування проксі: " + e.Message;
            }
            return null;
        }

        #endregion

        #region Сертифікати та серіалізація

        public static byte[] CertificateToByteArray(X509Certificate2 VarCert)
        {
            return VarCert == null ? null : VarCert.RawData;
        }

        public static X509Certificate2 ByteArrayToCertificate(byte[] VarData)
        {
            return VarData == null ? null : new X509Certificate2(VarData);
        }

        /// <summary>
        /// Binary serialisation (strings, lists, typed DataSets); null gives null. A certificate gives
        /// its DER bytes, as the account tables hold it (a message's SenderCertificate is looked up there).
        /// </summary>
        public static byte[] ObjectToByteArray(object VarObject)
        {
            if (VarObject == null)
                return null;
            if (VarObject is X509Certificate)
                return ((X509Certificate)VarObject).GetRawCertData();
            using (MemoryStream VarStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(VarStream, VarObject);
                return VarStream.ToArray();
            }
        }

        /// <summary>
        /// The reverse of ObjectToByteArray: DER bytes (a SEQUENCE, 0x30; binary serialisation starts
        /// with 0x00) give the certificate back.
        /// </summary>
        public static object ByteArrayToObject(byte[] VarData)
        {
            if (VarData == null)
                return null;
            if (VarData.Length > 0 && VarData[0] == 0x30)
                return new X509Certificate2(VarData);
            using (MemoryStream VarStream = new MemoryStream(VarData))
            {
                return new BinaryFormatter().Deserialize(VarStream);
            }
        }

        /// <summary>
        /// The message as signed: the DSMessage XML, serialised like the readers expect
        /// (ByteArrayToObject(...).ToString() then ReadXml).
        /// </summary>
        public static byte[] SerializationDSMessageMesCMS(DSMessage VarDSMessage, ref string VarStrErr)
        {
            try
            {
                return ObjectToByteArray(VarDSMessage.GetXml());
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return null;
        }

        public static string GetHashMD5OfByte(byte[] VarData, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                using (MD5 VarMD5 = MD5.Create())
                    return BitConverter.ToString(VarMD5.ComputeHash(VarData)).Replace("-", string.Empty);
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Value of one attribute (CN, SERIALNUMBER, O, OU...) of an X.500 name such as a certificate
        /// Subject; quoted values may hold commas. Empty when the attribute is absent.
        /// </summary>
        public static string ParseString(string VarKey, string VarX500Name)
        {
            if (string.IsNullOrEmpty(VarX500Name))
                return string.Empty;
            List<string> VarParts = new List<string>();
            StringBuilder VarPart = new StringBuilder();
            bool VarInQuotes = false;
            foreach (char c in VarX500Name)
            {
                if (c == '"') VarInQuotes = !VarInQuotes;
                if ((c == ',' || c == '+') && !VarInQuotes) { VarParts.Add(VarPart.ToString()); VarPart.Clear(); }
                else VarPart.Append(c);
            }
            VarParts.Add(VarPart.ToString());
            foreach (string VarItem in VarParts)
            {
                int i = VarItem.IndexOf('=');
                if (i > 0 && string.Equals(VarItem.Substring(0, i).Trim(), VarKey, StringComparison.OrdinalIgnoreCase))
                {
                    string VarValue = VarItem.Substring(i + 1).Trim();
                    return (VarValue.Length > 1 && VarValue.StartsWith("\"") && VarValue.EndsWith("\"")) ? VarValue.Substring(1, VarValue.Length - 2).Replace("\"\"", "\"") : VarValue;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Display name of an account: EDRPOU, company name, short name, the person's name and s2,
        /// each non-empty one followed by s1, so that names added one after another stay apart, with the
        /// characters of Symb (quotes) removed.
        /// </summary>
        public static string ReturnFullNameAcc(object EDRPOU, object FullName, object shortName, object FamilyName, object Name, object Patronymic,
            string s1 = "; ", string s2 = null, List<string> Symb = null)
        {
            string VarPerson = string.Join(" ", new[] { FamilyName, Name, Patronymic }.Select(x => IsValue(x, string.Empty).ToString().Trim()).Where(x => x.Length > 0));
            string VarRes = string.Concat(new[] { EDRPOU, FullName, shortName, VarPerson, s2 }.Select(x => IsValue(x, string.Empty).ToString().Trim()).Where(x => x.Length > 0).Select(x => x + s1));
            foreach (string VarSymb in Symb ?? new List<string>())
                if (!string.IsNullOrEmpty(VarSymb))
                    VarRes = VarRes.Replace(VarSymb, string.Empty);
            return VarRes;
        }

        #endregion

        #region Файли

        /// <summary>
        /// Encrypts an attachment for storage on this machine with a new key (cFileCrypt), returned
        /// in VarClientKey; the key is kept with the attachment row (ClientKey).
        /// </summary>
        public static bool EncryptInternalAtt(string VarSourceFile, string VarDestFile, ref byte[] VarClientKey, int VarBufSize, ref string VarStrErr, List<MesLogs> VarListMesLogs = null)
        {
            string VarErr;
            byte[] VarKey;
            if (!cFileCrypt.Encrypt(VarSourceFile, VarDestFile, out VarKey, VarBufSize, out VarErr))
            {
                VarStrErr = "Помилка шифрування вкладення " + Path.GetFileName(VarSourceFile) + Environment.NewLine + VarErr;
                AddLog(VarListMesLogs, null, VarStrErr);
                return false;
            }
            VarClientKey = VarKey;
            return true;
        }

        /// <summary>
        /// Decrypts a stored attachment with its key.
        /// </summary>
        public static bool DecryptInternalAtt(string VarSourceFile, string VarDestFile, byte[] VarClientKey, int VarBufSize, ref string VarStrErr, List<MesLogs> VarListMesLogs = null, DSLogHistED VarLogHistED = null)
        {
            string VarErr;
            if (!cFileCrypt.Decrypt(VarSourceFile, VarDestFile, VarClientKey, VarBufSize, out VarErr))
            {
                VarStrErr = "Помилка розшифрування вкладення " + Path.GetFileName(VarSourceFile) + Environment.NewLine + VarErr;
                AddLog(VarListMesLogs, VarLogHistED, VarStrErr);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Zips the files (DotNetZip) into VarZipFile, flat, with UTF-8 names.
        /// </summary>
        public static bool CompressIonic(FileInfo[] VarFiles, string VarZipFile, ref string VarStrErr)
        {
            try
            {
                using (ZipFile VarZip = new ZipFile(Encoding.UTF8))
                {
                    foreach (FileInfo VarFile in VarFiles)
                        VarZip.AddFile(VarFile.FullName, string.Empty);
                    VarZip.Save(VarZipFile);
                }
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Makes the folder exist and be empty.
        /// </summary>
        public static bool IsDirectoryClear(string VarPath, ref string VarStrErr)
        {
            try
            {
                DirectoryInfo VarDir = new DirectoryInfo(VarPath);
                if (!VarDir.Exists)
                    VarDir.Create();
                foreach (FileInfo VarFile in VarDir.GetFiles())
                    VarFile.Delete();
                foreach (DirectoryInfo VarSub in VarDir.GetDirectories())
                    VarSub.Delete(true);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Opens the file with the application the system associates with it; on Linux through xdg-open,
        /// since Mono's shell start opens no document there ("Access denied").
        /// </summary>
        public static bool OpenFile(string VarPath, ref string VarStrErr)
        {
            try
            {
                if (!File.Exists(VarPath))
                {
                    VarStrErr = "Файл не знайдено: " + VarPath;
                    return false;
                }
                Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ?
                    new ProcessStartInfo("xdg-open", "\"" + Path.GetFullPath(VarPath) + "\"") { UseShellExecute = false } :
                    new ProcessStartInfo(VarPath) { UseShellExecute = true });
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        #endregion

        #region Індикатор виконання

        /// <summary>
        /// Shows one operation's caption and progress (percent) in the strip, creating its label and
        /// progress bar (named VarNameLabel, VarNameProgressBar) on first use. Safe from any thread.
        /// </summary>
        public static void SetProgressBar(StatusStrip VarStrip, string VarCaption, int VarIncrement, string VarNameLabel, string VarNameProgressBar)
        {
            if (VarStrip == null || VarStrip.IsDisposed)
                return;
            if (VarStrip.InvokeRequired)
            {
                VarStrip.BeginInvoke(new Action(() => SetProgressBar(VarStrip, VarCaption, VarIncrement, VarNameLabel, VarNameProgressBar)));
                return;
            }
            ToolStripStatusLabel VarLabel = VarStrip.Items[VarNameLabel] as ToolStripStatusLabel;
            ToolStripProgressBar VarBar = VarStrip.Items[VarNameProgressBar] as ToolStripProgressBar;
            if (VarLabel == null)
                VarStrip.Items.Add(VarLabel = new ToolStripStatusLabel { Name = VarNameLabel });
            if (VarBar == null)
                VarStrip.Items.Add(VarBar = new ToolStripProgressBar { Name = VarNameProgressBar, Minimum = 0, Maximum = 100 });
            VarLabel.Text = VarCaption;
            VarBar.Value = Math.Max(VarBar.Minimum, Math.Min(VarBar.Maximum, VarIncrement));
        }

        public static void RemoveProgressBar(StatusStrip VarStrip, string VarNameLabel, string VarNameProgressBar)
        {
            if (VarStrip == null || VarStrip.IsDisposed)
                return;
            if (VarStrip.InvokeRequired)
            {
                VarStrip.BeginInvoke(new Action(() => RemoveProgressBar(VarStrip, VarNameLabel, VarNameProgressBar)));
                return;
            }
            VarStrip.Items.RemoveByKey(VarNameLabel);
            VarStrip.Items.RemoveByKey(VarNameProgressBar);
        }

        #endregion

        #region Підписанти, одержувачі, вкладення

        /// <summary>
        /// Adds a signer (IsMainSignLet 1 = main signature, 2 = seal) with the token and PIN to sign with.
        /// </summary>
        public static bool AddLsitSignLetters(ref string VarStrErr, DSGlobal VarDSGlobal, X509Certificate2 VarCert, int VarIsMainSignLet, string VarCN, string VarSERIALNUMBER, string VarPIN, cDevice VarDevice)
        {
            try
            {
                DSGlobal.ListSignLettersRow VarRow = VarDSGlobal.ListSignLetters.NewListSignLettersRow();
                VarRow.Certificate = CertificateToByteArray(VarCert);
                VarRow.IsMainSignLet = VarIsMainSignLet;
                VarRow.CN = VarCN;
                VarRow.SERIALNUMBER = VarSERIALNUMBER;
                VarRow.PIN = VarPIN;
                VarRow.TokenDevice = VarDevice;
                VarDSGlobal.ListSignLetters.AddListSignLettersRow(VarRow);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        public static bool AddMesRecievers(DSGlobal VarDSGlobal, uint VarIdAccReciever, DateTime VarDateRecieve, uint VarIdStatusMes, object VarSignCertificate, object VarEncriptedCertificate, ref string VarStrErr)
        {
            try
            {
                DSGlobal.MesRecieversRow VarRow = VarDSGlobal.MesRecievers.NewMesRecieversRow();
                VarRow.IdAccReciever = VarIdAccReciever;
                VarRow.DateRecieve = VarDateRecieve;
                VarRow.IdStatusMes = VarIdStatusMes;
                VarRow.RecieverSignCertificate = VarSignCertificate;
                VarRow.RecieverEncriptedCertificate = VarEncriptedCertificate;
                VarDSGlobal.MesRecievers.AddMesRecieversRow(VarRow);
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Copies the columns of the same name that hold a value.
        /// </summary>
        private static void CopyRow(DataRow VarSource, DataRow VarDest)
        {
            foreach (DataColumn VarColumn in VarDest.Table.Columns)
                if (!VarColumn.AutoIncrement && VarSource.Table.Columns.Contains(VarColumn.ColumnName) && !(VarSource[VarColumn.ColumnName] is DBNull))
                    VarDest[VarColumn] = VarSource[VarColumn.ColumnName];
        }

        /// <summary>
        /// Loads the stored signatures of a message (SignLetters_Select, columns named as in
        /// ListSignLetters) into VarDSGlobal; a failure is also written to the history.
        /// </summary>
        public static bool SignLetters_Select(ref string VarStrErr, uint? VarIdMesHead, ref DSGlobal VarDSGlobal, DSLogHistED VarLogHistED)
        {
            string VarErr;
            DataTable VarTable = CSqlQuery.SignLetters_Select(VarIdMesHead, out VarErr);
            if (!string.IsNullOrEmpty(VarErr))
            {
                VarStrErr = "Помилка при завантаженні підписів ЕД" + Environment.NewLine + VarErr;
                AddLog(null, VarLogHistED, VarStrErr);
                return false;
            }
            try
            {
                if (VarDSGlobal == null)
                    VarDSGlobal = new DSGlobal();
                VarDSGlobal.ListSignLetters.Clear();
                foreach (DataRow VarSource in VarTable.Rows)
                {
                    DSGlobal.ListSignLettersRow VarRow = VarDSGlobal.ListSignLetters.NewListSignLettersRow();
                    CopyRow(VarSource, VarRow);
                    VarDSGlobal.ListSignLetters.AddListSignLettersRow(VarRow);
                }
                VarDSGlobal.ListSignLetters.AcceptChanges();
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Loads the recipients of a message (MesRecievers_Select: the MesRecievers columns, the
        /// recipient's names and certificates) into VarDSGlobal and VarRecievers, and lists their names, one a line.
        /// </summary>
        public static bool MesRecievers_Select(ref string VarStrErr, ref DataTable VarRecievers, ref string VarListReciever, uint? VarIdMesHead, DSGlobal VarDSGlobal)
        {
            string VarErr;
            VarRecievers = CSqlQuery.MesRecievers_Select(VarIdMesHead, out VarErr);
            if (!string.IsNullOrEmpty(VarErr))
            {
                VarStrErr = VarErr;
                return false;
            }
            try
            {
                List<string> VarQuotes = new List<string> { "'", "\"", "«", "»" };
                VarDSGlobal.MesRecievers.Clear();
                VarListReciever = string.Empty;
                foreach (DataRow VarSource in VarRecievers.Rows)
                {
                    DSGlobal.MesRecieversRow VarRow = VarDSGlobal.MesRecievers.NewMesRecieversRow();
                    CopyRow(VarSource, VarRow);
                    VarDSGlobal.MesRecievers.AddMesRecieversRow(VarRow);
                    VarListReciever += ReturnFullNameAcc(VarRow["EDRPOU"], VarRow["FullName"], null, VarRow["FamilyName"], VarRow["Name"], VarRow["Patronymic"], "; ", null, VarQuotes) + Environment.NewLine;
                }
                VarDSGlobal.MesRecievers.AcceptChanges();
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Loads the stored attachment rows of a message (Attachments_Select, columns named as in
        /// MesAttachments) into MesAttachments.
        /// </summary>
        public static bool Attachments_Select(ref string VarStrErr, uint? VarIdMesHead, DSMessage VarDSMessage)
        {
            string VarErr;
            DataTable VarTable = CSqlQuery.Attachments_Select(VarIdMesHead, out VarErr);
            if (!string.IsNullOrEmpty(VarErr))
            {
                VarStrErr = VarErr;
                return false;
            }
            try
            {
                VarDSMessage.MesAttachments.Clear();
                foreach (DataRow VarSource in VarTable.Rows)
                {
                    DSMessage.MesAttachmentsRow VarRow = VarDSMessage.MesAttachments.NewMesAttachmentsRow();
                    CopyRow(VarSource, VarRow);
                    VarDSMessage.MesAttachments.AddMesAttachmentsRow(VarRow);
                }
                VarDSMessage.MesAttachments.AcceptChanges();
                return true;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Attachment GUIDs of the message, for MailMessageData.AttachmentsGuids.
        /// </summary>
        public static List<Guid> ReturnListAttGuid(DSMessage VarDSMessage, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                return Enumerable.Select(VarDSMessage.MesAttachments, x => Guid.Parse(x.AtGuid)).ToList();
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return null;
        }

        /// <summary>
        /// The recipients' signing certificates (DER), for MailMessageData.RecieversList.
        /// </summary>
        public static List<byte[]> ReturnListMesRecievers(DSGlobal VarDSGlobal, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                List<byte[]> VarList = new List<byte[]>();
                foreach (DSGlobal.MesRecieversRow VarRow in VarDSGlobal.MesRecievers)
                {
                    object VarCert = VarRow.IsRecieverSignCertificateNull() ? null : VarRow.RecieverSignCertificate;
                    byte[] VarData = VarCert is X509Certificate2 ? ((X509Certificate2)VarCert).RawData : VarCert as byte[];
                    if (VarData == null)
                    {
                        VarStrErr = "Відсутній сертифікат одержувача " + VarRow.IdAccReciever;
                        return null;
                    }
                    VarList.Add(VarData);
                }
                return VarList;
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return null;
        }

        #endregion
    }
}
