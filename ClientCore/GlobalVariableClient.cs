/*
 * Holds client-wide settings as static properties, each read from the local database, the app
 * config, per-account configuration or the local settings store, with a fallback when reading
 * fails. The database version and program version are cached in private fields shared by their
 * string and Version views, and their setters write a new value back to the store. The profile
 * GUID and the access flag are worked out once per process and then cached. The timer intervals
 * and the server flag are re-read on every access.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Configuration;
using System.Windows.Forms;

using RenraDex;

namespace ClientCore
{
    public class GlobalVariableClient
    {
        #region Версія БД клієнта

        /// <summary>
        /// Backs both DBVersionStr and DBVersionObj. Blank means not loaded, so the next read of
        /// either property asks the database again.
        /// </summary>
        private static string _DBVersion = string.Empty;
        public static string DBVersionStr
        {
            get
            {
                try
                {
                    string strErrorInfo = string.Empty;
                    if (string.IsNullOrWhiteSpace(_DBVersion))
                    {
                        Version varDBVersion = DataClasses.CSqlQuery.ReturnDBVersion(out strErrorInfo);
                        if (varDBVersion != null)
                            _DBVersion = varDBVersion.ToString();
                    }
                }
                catch
                {
                    // A failed load leaves the field blank and returns empty, and the database's
                    // error text is discarded. The next read retries.
                    _DBVersion = string.Empty;
                }

                return _DBVersion;
            }

            set
            {
                string strErrorInfo = string.Empty;
                // A value IsValue maps to null is ignored. A non-blank value is cached and saved
                // with SetDBVersion, whose error text is dropped. A whitespace value is cached but
                // not saved, and reads then treat it as not loaded.
                if (DataClasses.GlobalFunction.IsValue(value, null) != null)
                {
                    _DBVersion = value;
                    if (!string.IsNullOrWhiteSpace(_DBVersion))
                        DataClasses.CSqlQuery.SetDBVersion(_DBVersion, out strErrorInfo);
                }
            }
        }

        public static Version DBVersionObj
        {
            get
            {
                string strErrorInfo = string.Empty;
                Version varDBVersion = null;

                try
                {
                    if (string.IsNullOrWhiteSpace(_DBVersion))
                    {
                        varDBVersion = DataClasses.CSqlQuery.ReturnDBVersion(out strErrorInfo);
                        if (varDBVersion != null)
                            _DBVersion = varDBVersion.ToString();
                    }
                }
                catch
                {
                    _DBVersion = string.Empty;
                }

                // Version.TryParse needs two to four dot-separated numbers. A cached "1.2.3" gives
                // version 1.2.3, while "abc" or "5" returns null.
                if (!string.IsNullOrWhiteSpace(_DBVersion) && Version.TryParse(_DBVersion, out varDBVersion))
                {
                    return varDBVersion;
                }

                return null;
            }

            set
            {
                string strErrorInfo = string.Empty;
                if (DataClasses.GlobalFunction.IsValue(value, null) != null)
                {
                    _DBVersion = value.ToString();
                    if (!string.IsNullOrWhiteSpace(_DBVersion))
                        DataClasses.CSqlQuery.SetDBVersion(_DBVersion, out strErrorInfo);
                }
            }
        }
        #endregion

        #region Змінна глобальна для зберігання версії програми клієнта

        /// <summary>
        /// Backs both file-version properties. While blank, it is loaded from the FileVersion app
        /// setting.
        /// </summary>
        private static string _FileVersion = string.Empty;
        public static string FileVersionStr
        {
            get
            {
                try
                {
                    string strErrorInfo = string.Empty;
                    if (string.IsNullOrWhiteSpace(_FileVersion))
                    {
                        _FileVersion = DataClasses.GlobalFunction.GetAppSettings("FileVersion", ref strErrorInfo);
                    }
                }
                catch
                {
                    _FileVersion = string.Empty;
                }

                return _FileVersion;
            }

            set
            {
                string strException = string.Empty;
                if (DataClasses.GlobalFunction.IsValue(value, null) != null)
                {
                    _FileVersion = value;
                    // Unlike the database version setter, this one writes any value IsValue passes
                    // to the FileVersion key with ConfigurationSaveMode.Modified, blank or not.
                    // The error text is dropped.
                    DataClasses.GlobalFunction.SetAppConfig("FileVersion", _FileVersion, ref strException, false, "", "appSettings", ConfigurationSaveMode.Modified);
                }
            }
        }

        public static Version FileVersionObj
        {
            get
            {
                Version varFileVersion;
                try
                {
                    string strErrorInfo = string.Empty;
                    if (string.IsNullOrWhiteSpace(_FileVersion))
                    {
                        _FileVersion = DataClasses.GlobalFunction.GetAppSettings("FileVersion", ref strErrorInfo);
                    }
                }

                catch
                {
                    _FileVersion = string.Empty;
                }

                varFileVersion = null;
                if (!string.IsNullOrWhiteSpace(_FileVersion) && Version.TryParse(_FileVersion, out varFileVersion))
                {
                    return varFileVersion;
                }

                return null;
            }

            set
            {
                string strException = string.Empty;
                if (DataClasses.GlobalFunction.IsValue(value, null) != null)
                {
                    _FileVersion = value.ToString();
                    DataClasses.GlobalFunction.SetAppConfig("FileVersion", _FileVersion, ref strException, false, "", "appSettings", ConfigurationSaveMode.Modified);
                }
            }
        }
        #endregion

        #region Змінна глобальна для зберігання  GuidProfProg

        private static string _GuidProfProg = string.Empty;
        /// <summary>
        /// Gives this installation's profile GUID from the first GuidProfile row of the local
        /// settings. When that row or its value is missing, or the settings fail to load, a new
        /// GUID is made, added as a row and saved. After an exception the finally block still makes
        /// a GUID, but that one lives only in the static field for this process.
        /// </summary>
        public static string GuidProfProg
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_GuidProfProg))
                    {
                        DataClasses.DSLocalSetting vDSLocalSetting = new DataClasses.DSLocalSetting();
                        if (FrmLocalSetting.LoadDSLocalSetting(vDSLocalSetting))
                        {
                            if (vDSLocalSetting.GuidProfile.Count > 0 && !vDSLocalSetting.GuidProfile[0].IsGuidProfProgNull())
                            {
                                _GuidProfProg = vDSLocalSetting.GuidProfile[0].GuidProfProg;
                            }
                            else
                            {/// присвоєння нового GUID
                                _GuidProfProg = Guid.NewGuid().ToString();
                                DataClasses.DSLocalSetting.GuidProfileRow vGuidProfileRow = vDSLocalSetting.GuidProfile.NewGuidProfileRow();
                                vGuidProfileRow.GuidProfProg = _GuidProfProg;
                                vDSLocalSetting.GuidProfile.AddGuidProfileRow(vGuidProfileRow);
                                FrmLocalSetting.SaveDSLocalSetting(vDSLocalSetting);
                            }
                        }
                        else
                        {/// присвоєння нового GUID

                            _GuidProfProg = Guid.NewGuid().ToString();
                            DataClasses.DSLocalSetting.GuidProfileRow vGuidProfileRow = vDSLocalSetting.GuidProfile.NewGuidProfileRow();
                            vGuidProfileRow.GuidProfProg = _GuidProfProg;
                            vDSLocalSetting.GuidProfile.AddGuidProfileRow(vGuidProfileRow);
                            FrmLocalSetting.SaveDSLocalSetting(vDSLocalSetting);
                        }
                    }
                }
                catch
                { }
                finally
                {
                    if (string.IsNullOrWhiteSpace(_GuidProfProg))
                    {/// присвоєння нового GUID
                        _GuidProfProg = Guid.NewGuid().ToString();
                    }
                }
                return _GuidProfProg;
            }
        }
        #endregion

        #region Змінна глобальна для визначення доступу до закачування в базу областних серверів

        private static int _AccessLoadEDServer = -1;
        /// <summary>
        /// Yields 0 when the selected device's name appears in ListTokenNotReceive and 1 otherwise,
        /// with -1 meaning not yet computed. It is computed on the first read and then cached, so a
        /// later change of the selected device does not change it.
        /// </summary>
        public static int AccessLoadEDServer
        {
            get
            {
                try
                {
                    if (_AccessLoadEDServer == -1)
                    {
                        // Set to 1 before loading, so a failed load or an empty list leaves it at
                        // 1.
                        _AccessLoadEDServer = 1;

                        /// вибірка з локальної бази даних забороню прогляду областних серівсерів для токену
                        DataClasses.DSLocalSetting vDSLocalSetting = new DataClasses.DSLocalSetting();
                        if (FrmLocalSetting.LoadDSLocalSetting(vDSLocalSetting))
                        {
                            if (vDSLocalSetting.ListTokenNotReceive.Count > 0)
                                foreach (DataClasses.DSLocalSetting.ListTokenNotReceiveRow varListTokenNotReceiveRow in vDSLocalSetting.ListTokenNotReceive)
                                    if (!varListTokenNotReceiveRow.IsDeviceNameNull() && DataClasses.GlobalVariable.DeviceSelect.DeviceName == varListTokenNotReceiveRow.DeviceName)
                                    {
                                        _AccessLoadEDServer = 0;
                                        break;  /// шукаемо відповідний імя пристрою   
                                    }
                        }
                    }
                }
                catch
                {
                    _AccessLoadEDServer = 1;
                }
                return _AccessLoadEDServer;
            }
        }
        #endregion

        #region Інтервал перевірки оновлення інформації аккаунту користувача

        private static TimeSpan _TimerUpdateAcc = TimeSpan.Zero;
        public static TimeSpan TimerUpdateAcc
        {
            get
            {
                try
                {
                    // Re-read on every access from the setting for the current IdAcc.
                    // TimeSpan.Parse reads text such as "00:05:00" as five minutes. Text it
                    // rejects, or any exception from the lookup, falls back to 10 minutes.
                    _TimerUpdateAcc = TimeSpan.Parse(DataClasses.Configurator.GetValueConfigurationLocalAcc("TimerUpdateAcc", DataClasses.GlobalVariable.IdAcc));
                }
                catch
                {
                    _TimerUpdateAcc = new TimeSpan(0, 10, 0);
                }

                return _TimerUpdateAcc;
            }
        }
        #endregion

        #region Інтервал перевірки квитанцій, прийнятих користувачем

        private static TimeSpan _TimerUpdateViewingED = TimeSpan.Zero;
        public static TimeSpan TimerUpdateViewingED
        {
            get
            {
                try
                {
                    // Same per-account lookup as TimerUpdateAcc, with a fallback of 1 minute.
                    _TimerUpdateViewingED = TimeSpan.Parse(DataClasses.Configurator.GetValueConfigurationLocalAcc("TimerUpdateViewingED", DataClasses.GlobalVariable.IdAcc));
                }
                catch
                {
                    _TimerUpdateViewingED = new TimeSpan(0, 1, 0);
                }

                return _TimerUpdateViewingED;
            }
        }
        #endregion

        #region Інтервал закачування повідомлень

        private static TimeSpan _TimerGetMessage = TimeSpan.Zero;
        public static TimeSpan TimerGetMessage
        {
            get
            {
                try
                {
                    // Same per-account lookup as TimerUpdateAcc, with a fallback of 1 minute.
                    _TimerGetMessage = TimeSpan.Parse(DataClasses.Configurator.GetValueConfigurationLocalAcc("TimerGetMessage", DataClasses.GlobalVariable.IdAcc));
                }
                catch
                {
                    _TimerGetMessage = new TimeSpan(0, 1, 0);
                }

                return _TimerGetMessage;
            }
        }
        #endregion

        #region Інтервал перевірки статусів повідомлень

        private static TimeSpan _TimerMessageStatus = TimeSpan.Zero;
        public static TimeSpan TimerMessageStatus
        {
            get
            {
                try
                {
                    // Same per-account lookup as TimerUpdateAcc, with a fallback of 3 minutes.
                    _TimerMessageStatus = TimeSpan.Parse(DataClasses.Configurator.GetValueConfigurationLocalAcc("TimerMessageStatus", DataClasses.GlobalVariable.IdAcc));
                }
                catch
                {
                    _TimerMessageStatus = new TimeSpan(0, 3, 0);
                }

                return _TimerMessageStatus;
            }
        }
        #endregion

        #region Сервер чи клієнт.

        private static int _IsServer = 0;
        public static int IsServer
        {
            get
            {
                try
                {
                    // Read from the IsServer app setting on every access. An absent key gives 0,
                    // because Convert.ToInt32 of a null string returns 0. Non-numeric text falls
                    // back to 0 through the catch. UpdateAddressBook treats 1 as server mode.
                    _IsServer = Convert.ToInt32(ConfigurationManager.AppSettings["IsServer"]);
                }
                catch
                {
                    _IsServer = 0;
                }
                return _IsServer;
            }
        }
        #endregion

    }
}
