/*
 * Holds program-wide shared state in static members: loggers, fonts, file extensions, the current
 * certificate holder's identity and crypto objects, and settings that are stored through
 * Configurator. Per-account settings (PathClientRepository, DefaultPathSave) read with IdAcc, so
 * IdAcc must be set before they are first read. All-account settings (AddressTimestamp,
 * AddressCertifStatus) need no account. Each setter writes the value, saves the config file, shows
 * any save error in a message box and, on an exception, stores an empty string instead. StrConnect
 * instead reads and writes the program's own config file.
 */
using ValroLor;
using RenraDex;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Ionic.Zlib;
using System.Configuration;

namespace DataClasses
{
    public static class GlobalVariable
    {
        public static String StrRez1 = String.Empty;                  //результат проверки подключения к серверу
        public static bool IsAccessAccLic;                            //разрешен ли доступ в программу
        public static ViewCSP SelectCSP = null;                       //тип криптографии
        /// <summary>
        /// Evaluated once when the class is first used; the trailing backslash lets a file name be
        /// appended directly.
        /// </summary>
        public static String PathIndividualUserSettings = Application.StartupPath + @"\ConfigurationLocal\";    //Путь к инд. настройкам пользователя

        /// <summary>
        /// Stays null until some form assigns its status strip here.
        /// </summary>
        public static StatusStrip ListEDProgressBar = null;           //Панель простмотра, здесь отписываем прогресс бары
        public static Font ReadMes_MessageHead = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        public static Font NotReadMes_MessageHead = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));

        public static uint? IdTypeMesDefault = (uint)7;               //Id типа сообщений по умолчанию

       
        #region ЛогФайл

        /// <summary>
        /// Neither logger is created in this class, so reading one before it is assigned gives
        /// null.
        /// </summary>
        public static NLog.Logger VarLog;
        public static NLog.Logger VarMesLogs;
        public const string VarStrLoggerNameForGlobalProgram = "LoggerGlobalProgram";      //Ім'я логера програми

        #endregion
        

        #region Настройка 

        public const string NameTableTagNotMain = "TemplateTagNotMain";             //Класс тега TemplateTagNotMain

        private static string _PathClientRepository;
        /// <summary>
        /// Resolved only once: after a non-empty value is cached, later calls return it without
        /// touching the config, even if IdAcc changes.
        /// </summary>
        public static string PathClientRepository
        {
            get
            {
                string StrInfo = string.Empty;
                if (string.IsNullOrEmpty(_PathClientRepository))
                {
                    // Reads the per-account entry, so the result depends on IdAcc at the moment of
                    // the first read.
                    _PathClientRepository = Configurator.GetValueConfigurationLocalAcc("PathClientRepository", IdAcc);

                    if (string.IsNullOrEmpty(_PathClientRepository))
                    {
                        // With no stored entry, falls back to a Repository folder under
                        // AppDataFolder and tries to save that choice for the account.
                        _PathClientRepository = AppDataFolder + @"\Repository" + @"\";

                        if (Configurator.SetValueConfigurationLocalAcc("PathClientRepository", _PathClientRepository, IdAcc))
                        {
                            // A failed save only shows the error text, and the fallback path is
                            // still used for this run.
                            if (!Configurator.SaveConfigurationLocal(out StrInfo, Configurator.ConfigurationLocalAccDS, Configurator.DefaultPathFileAcc))
                            {
                                GlobalFunction.MessageBoxShow(null, StrInfo);
                            }
                        }
                    }
                    // The folder is checked and created only on the first resolution, not on later
                    // reads.
                    if (!Directory.Exists(_PathClientRepository))
                    {
                        Directory.CreateDirectory(_PathClientRepository);
                    }
                }
                return _PathClientRepository;
            }
        }

        #endregion

        #region Константи

        /// <summary>
        /// MaxDecryptInternalFileSizeKB takes this same value of 500000, so changing it changes
        /// both.
        /// </summary>
        public const int BufferSize = 500000;                           //Размер буфера
        /// <summary>
        /// FrmMessageBoxShow uses this as a default parameter, and C# copies const defaults into
        /// each call site, so callers must be recompiled to pick up a change.
        /// </summary>
        public const int IntervalViewFrmSeconds = 300;                  //Интервал отображения формы сообщения в секундах
        public const uint MaxDecryptInternalFileSizeKB = BufferSize;    //Буфер розшифрування вкладень у сховищі

        /// <summary>
        /// Mode of FrmCreateViewMessage for an existing document (1 forward, 2 reply, 3 redirect).
        /// </summary>
        public enum MessageType
        {
            /// <summary>
            /// MessageReply is the only named member, so any other mode exists only as a cast
            /// number.
            /// </summary>
            MessageReply = 2
        }

        //XML-узел файлов FileCatalog
        public const string IdDirTree_AllDir = "1500";

        public static DateTime? FiltrDateBeg;
        public static DateTime? FiltrDateEnd;

        /// <summary>
        /// These extensions are mutable static fields, not constants, so any code can change them
        /// at run time.
        /// </summary>
        public static string ExtenFileZipED = ".betm";
        public static string ExtAttECP = ".BetmCMS";
        public static string ExtemZipFileSource = ".XmlBetm";

        #endregion

        #region Cryptografic

        private static ICrypt _ICryptCSP = null;
        /// <summary>
        /// Returns whatever was last assigned and stays null until the crypto provider is set.
        /// </summary>
        public static ICrypt ICryptCSP
        {
            get
            {
                return _ICryptCSP;
            }
            set
            {
                try
                {
                    _ICryptCSP = value;
                }
                catch
                {
                    _ICryptCSP = null;
                }
            }
        }

        #endregion

        #region Proxy параметри

        /// <summary>
        /// A shared, mutable list whose order gives "None" index 0 and "Basic" index 1.
        /// </summary>
        public static List<string> TypeAuthorProxy = new List<string>() { "None", "Basic" };

        #endregion

        #region Base 

        /// <summary>
        /// Static initializers run in the order they are written, so ConnectionStringFilePath must
        /// stay below AppDataFolder to see its value.
        /// </summary>
        public static String AppDataFolder = String.Format("{0}\\{1}\\", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "eTradeMailClientRepository");
        public static String ConnectionStringFilePath = String.Format("{0}\\{1}", AppDataFolder, "ConnStr.dat");

        private static string _AddressTimestamp = string.Empty;
        /// <summary>
        /// Reads the all-account entry on every get, so the backing field only mirrors the last
        /// read, and any exception gives an empty string.
        /// </summary>
        public static string AddressTimestamp
        {
            get
            {
                try
                {
                    _AddressTimestamp = Configurator.GetValueConfigurationLocalAllAcc("AddressTimestamp");
                }
                catch
                {
                    _AddressTimestamp = string.Empty;
                }
                return _AddressTimestamp;
            }
            set
            {
                string Err;
                try
                {
                    _AddressTimestamp = value;
                    // The value is saved only when Configurator accepts it; if the save fails, the
                    // error is shown and the in-memory value is kept.
                    if (Configurator.SetValueConfigurationLocalAllAcc("AddressTimestamp", _AddressTimestamp))
                    {
                        if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAllAccDS, Configurator.DefaultPathFileAllAcc))
                        {
                            GlobalFunction.MessageBoxShow(null, Err);
                        }
                    }
                }
                catch
                {
                    // After an exception, an empty address is stored and saved in place of the
                    // requested one.
                    _AddressTimestamp = string.Empty;
                    if (Configurator.SetValueConfigurationLocalAllAcc("AddressTimestamp", _AddressTimestamp))
                    {
                        if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAllAccDS, Configurator.DefaultPathFileAllAcc))
                        {
                            GlobalFunction.MessageBoxShow(null, Err);
                        }
                    }
                }
            }
        }

        private static string _DefaultPathSave = string.Empty;
        /// <summary>
        /// Re-read from the account's config on every get, so it needs IdAcc to be set.
        /// </summary>
        public static string DefaultPathSave
        {
            get
            {
                try
                {
                    _DefaultPathSave = Configurator.GetValueConfigurationLocalAcc("DefaultPathSave", IdAcc);
                }
                catch
                {
                    _DefaultPathSave = string.Empty;
                }

                // An empty or whitespace entry returns the user's Personal folder, which is not
                // stored back into the config.
                if (string.IsNullOrWhiteSpace(_DefaultPathSave))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    return _DefaultPathSave;
                }
            }
            set
            {
                try
                {
                    _DefaultPathSave = value;
                    string Err;
                    if (Configurator.SetValueConfigurationLocalAcc("DefaultPathSave", _DefaultPathSave, IdAcc))
                    {
                        if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAccDS, Configurator.DefaultPathFileAcc))
                        {
                            GlobalFunction.MessageBoxShow(null, Err);
                        }
                    }
                }
                catch
                {
                    // The fallback write is wrapped again, and any exception from it is swallowed
                    // so the setter never throws.
                    try
                    {
                        _DefaultPathSave = string.Empty;
                        string Err;
                        if (Configurator.SetValueConfigurationLocalAcc("DefaultPathSave", _DefaultPathSave, IdAcc))
                        {
                            if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAccDS, Configurator.DefaultPathFileAcc))
                            {
                                GlobalFunction.MessageBoxShow(null, Err);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private static string _AddressCertifStatus = string.Empty;
        /// <summary>
        /// Follows the same read-on-every-get and save-or-blank pattern as AddressTimestamp.
        /// </summary>
        public static string AddressCertifStatus
        {
            get
            {
                try
                {
                    _AddressCertifStatus = Configurator.GetValueConfigurationLocalAllAcc("AddressCertifStatus");
                }
                catch
                {
                    _AddressCertifStatus = string.Empty;
                }
                return _AddressCertifStatus;
            }
            set
            {
                string Err;
                try
                {
                    _AddressCertifStatus = value;
                    if (Configurator.SetValueConfigurationLocalAllAcc("AddressCertifStatus", _AddressCertifStatus))
                    {
                        if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAllAccDS, Configurator.DefaultPathFileAllAcc))
                        {
                            GlobalFunction.MessageBoxShow(null, Err);
                        }
                    }
                }
                catch
                {
                    _AddressCertifStatus = string.Empty;
                    if (Configurator.SetValueConfigurationLocalAllAcc("AddressCertifStatus", _AddressCertifStatus))
                    {
                        if (!Configurator.SaveConfigurationLocal(out Err, Configurator.ConfigurationLocalAllAccDS, Configurator.DefaultPathFileAllAcc))
                        {
                            GlobalFunction.MessageBoxShow(null, Err);
                        }
                    }
                }
            }
        }

        private static string _StrConnect = string.Empty;
        /// <summary>
        /// The connection string is cached after the first non-empty read from the program's own
        /// config file (its AppDomain's); a missing entry gives an empty string.
        /// </summary>
        public static string StrConnect
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_StrConnect))
                    {
                        _StrConnect = GlobalFunction.OpenAppConfig().ConnectionStrings.ConnectionStrings["BITeTradeMail.Properties.Settings.StrConnecteTradeMail"].ConnectionString;
                    }
                }
                catch
                {
                    _StrConnect = string.Empty;
                }

                return _StrConnect;
            }
            // Writes straight to the program's config file and refreshes the section; unlike
            // the getter, a missing entry or save failure throws to the caller.
            set
            {
                // The cache is set before the file is opened and saved, so if the save throws, the
                // getter still returns the new value for the rest of the run.
                _StrConnect = value;
                Configuration Conf = GlobalFunction.OpenAppConfig();
                Conf.ConnectionStrings.ConnectionStrings["BITeTradeMail.Properties.Settings.StrConnecteTradeMail"].ConnectionString = _StrConnect;
                Conf.Save();
                // Refreshing the section makes later ConfigurationManager reads see the saved
                // string instead of the copy loaded at startup.
                ConfigurationManager.RefreshSection("connectionStrings");
            }
        }

        #endregion

        #region Глобальні параметри окремого сертифіката

        /// <summary>
        /// The current device, PIN and certificates are shared by the whole program, and assigning
        /// any of them changes it for every caller.
        /// </summary>
        public static cDevice DeviceSelect = null;                            //Криптопровайдер - поточний
        public static string DevicePIN = string.Empty;                        //Вибраний ПІН код - поточний
        public static X509Certificate2 X509Certificate2Select = null;        //Вибраний сертифікат - поточний
        public static X509Certificate2 X509Certificate2EncryptSelect = null; //Вибраний сертифікат для шифрувания - поточний

        public static uint? IdAcc = null;                                     // OU <-> IdAcc
        public static string GuidAcc = string.Empty;				        //Uid <-> Acc.GuidAcc

        #region UserCertificate

        public static uint? IdSp = null;                                      //O <-> Sp.IdSp
        public static uint? IdAg = null;                                      //OU <-> Ag.IdAg
        public static uint? IdPer = null;                                     //serialNumber <-> Per.IdPer 
        public static uint? IdCA = null;	                                    //CA - <-> CA.IdCA

        public static string FullName = string.Empty;                      //CN
        public static string ShortName = string.Empty;                     //SN
        public static string EDRPOU = string.Empty;                        //Uid
        public static string FamilyName = string.Empty;                    //G
        public static string Name = string.Empty;                          //I
        public static string Patronymic = string.Empty;                    //Patronymic
        public static string NameCA = string.Empty;                        //CA

        #endregion

        #endregion

        #region Сесия

        public static string SessionExceptionTitle = "SessionExc";

        #endregion

        #region Дополнительные True;V

        private static string _CheckSign = "V";
        /// <summary>
        /// Starts as "V" and afterwards holds whatever was last assigned.
        /// </summary>
        public static string CheckSign
        {
            get
            {
                return _CheckSign;
            }
            set
            {
                try
                {
                    _CheckSign = value;
                }
                catch
                {
                    _CheckSign = "V";
                }
            }
        }

        #endregion

    }
}
