/*
 * Runs the settings dialog in two scopes. Proxy and server settings shared by all accounts are
 * always shown. Timers, folders and display flags for one account are shown only when
 * GlobalVariable.IdAcc has a value. Load reads every value through Configurator into the controls
 * while VarIsStartProg is false, then raises the flag, so only later user edits enable the
 * initially disabled OK button. On OK the proxy fields are validated, then the shared settings are
 * written and saved to their file, then the per-account settings to a second file. The dialog
 * closes with DialogResult.OK only after both saves succeed.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DataClasses;

namespace ClientCore
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Dirty-tracking gate. It is false while Load fills the controls, so change events raised
        /// by that filling leave BtnOk disabled. It is true afterwards, so every change handler
        /// below enables BtnOk.
        /// </summary>
        private bool VarIsStartProg = false;

        private String VarStrErr = String.Empty;

        public frmSettings()
        {
            // Must run before the DataSource line, because the combo box is created inside
            // InitializeComponent.
            InitializeComponent();
            //слияние данных типа авторизации прокси сервера
            CbTypeAuthorProxy.DataSource = GlobalVariable.TypeAuthorProxy;
        }
       
        #region обработка формы настроек

        /// <summary>
        /// Setting control values here raises their change handlers. The order of the steps
        /// matters: the default-proxy, access and domain checkboxes reset or unlock other controls
        /// when they change.
        /// </summary>
        private void frmSettings_Load(object sender, EventArgs e)
        {
            // Reset on each load, so a form shown again starts with no pending edits.
            VarIsStartProg = false;

            // With no account selected, the individual tab is removed. The whole per-account block
            // further down is skipped by the same test.
            if (!GlobalVariable.IdAcc.HasValue) //общие настройки
            {
                TcView1.TabPages.Remove(TpViewIndividual);
            }

            //прокси - System
            String VarUseDefaultWebProxy = Configurator.GetValueConfigurationLocalAllAcc("UseDefaultWebProxy");
            // An empty or whitespace value keeps the designer default (unchecked) and only shows a
            // message. Otherwise Convert.ToBoolean expects "True" or "False", which is what
            // bool.ToString writes on OK. Any other text throws.
            if (!String.IsNullOrWhiteSpace(VarUseDefaultWebProxy))
            {
                // Checking this box runs CbUseDefaultWebProxy_CheckedChanged, which disables the
                // manual proxy panel and clears its fields. Because the fields are filled only
                // after this line, their stored values still appear, greyed out.
                CbUseDefaultWebProxy.Checked = Convert.ToBoolean(VarUseDefaultWebProxy);
            }
            else
            {
                GlobalFunction.MessageBoxShow(this, "Не установлен один из параметров прокси useDefaultWebProxy, відкрийте вікно налаштувань програми і встановіть настройки проксі сервера");
            }
            // The IP, port and domain are read as stored; BtnOk_Click trims them before writing.
            TxtIP_Proxy.Text = Configurator.GetValueConfigurationLocalAllAcc("ProxyMailIP");
            TxtPort_Proxy.Text = Configurator.GetValueConfigurationLocalAllAcc("ProxyMailPort");
            TxtNameDomen.Text = Configurator.GetValueConfigurationLocalAllAcc("ProxyMailNameDomen");
            // Find returns null when no list item equals the stored type, and the combo box then
            // has no selection. The delegate reads the configuration again for every item it
            // compares.
            CbTypeAuthorProxy.SelectedItem = GlobalVariable.TypeAuthorProxy.Find
                (
                delegate(String item)
                {
                    // An exact, case-sensitive string match against items of the same list bound
                    // in the constructor.
                    return item == Configurator.GetValueConfigurationLocalAllAcc("TypeAuthorProxy");
                }
                );

            //выводим имя домена, если флаг чека NameDomen со значением - true
            if (!String.IsNullOrWhiteSpace(TxtNameDomen.Text))
            {
                // Setting Checked from code does not raise MouseClick, so TxtNameDomen is enabled
                // here by hand. The designer leaves it disabled.
                CbIsNameDomen.Checked = true;
                TxtNameDomen.Enabled = true;
            }

            // если логин либо пароль не пустой  - чек в yes
            if (Configurator.GetValueConfigurationLocalAllAcc("ProxyMailLogin") != String.Empty || Configurator.GetValueConfigurationLocalAllAcc("ProxyMailPass") != String.Empty)
            {
                // Either value being non-empty is enough. Checking the box runs
                // CbFlagAccess_CheckedChanged, which makes the login and password boxes editable;
                // otherwise they stay read-only.
                CbFlagAccess.CheckState = CheckState.Checked;
            }

            // Filled after the access flag is set, so the unchecked branch of that handler cannot
            // clear them.
            TxtLogin_Proxy.Text = Configurator.GetValueConfigurationLocalAllAcc("ProxyMailLogin");
            TxtPass_Proxy.Text = Configurator.GetValueConfigurationLocalAllAcc("ProxyMailPass");

            // An empty value means unchecked. Any other value goes through Convert.ToBoolean, so
            // it must be "True" or "False".
            if (Configurator.GetValueConfigurationLocalAllAcc("BypassOnLocal") == String.Empty)
            {
                CbBypassOnLocal.CheckState = CheckState.Unchecked;
            }
            else
            {
                CbBypassOnLocal.Checked = Convert.ToBoolean(Configurator.GetValueConfigurationLocalAllAcc("BypassOnLocal"));
            }

            //сервера
            txtServerAddress.Text = Configurator.GetValueConfigurationLocalAllAcc("ServerAddress");
            // Like the server address, these are stored and reloaded as plain trimmed text, with
            // no format check.
            TxtAddressTimestamp.Text = Configurator.GetValueConfigurationLocalAllAcc("AddressTimestamp");
            TxtAddressCertifStatus.Text = Configurator.GetValueConfigurationLocalAllAcc("AddressCertifStatus");

            // Per-account values are read with the current account id, for the same account that
            // BtnOk_Click writes to.
            if (GlobalVariable.IdAcc.HasValue)
            {
                //Флаги
                String isDocumView = Configurator.GetValueConfigurationLocalAcc("IsDocumView", GlobalVariable.IdAcc);
                // This key and IsAccListSignet are stored as "true"/"false", so they are parsed as
                // booleans. The other flags below use "1"/"0".
                if (!String.IsNullOrWhiteSpace(isDocumView))
                {
                    CbIsDocumView.Checked = Convert.ToBoolean(isDocumView);
                }
                //не установлен
                else
                {
                    GlobalFunction.MessageBoxShow(this, "Не установлен IsDocumView, відкрийте вікно налаштувань програми і встановіть настройки");
                }
                String isAccListSignet = Configurator.GetValueConfigurationLocalAcc("IsAccListSignet", GlobalVariable.IdAcc);
                // The same pattern applies: an empty value keeps the box unchecked and shows a
                // message.
                if (!String.IsNullOrWhiteSpace(isAccListSignet))
                {
                    CbIsAccListSignet.Checked = Convert.ToBoolean(isAccListSignet);
                }
                //не установлен
                else
                {
                    GlobalFunction.MessageBoxShow(this, "Не установлен IsAccListSignet, відкрийте вікно налаштувань програми і встановіть настройки");
                }

                //таймеры обновления
                dtpGetMessageTimer.Value = DateTime.Now.Date.Add(TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("TimerGetMessage", GlobalVariable.IdAcc)));
                // Each interval is stored as TimeSpan text, for example "00:05:00". It is added to
                // today's midnight, so the time-only picker shows 00:05:00. OK writes back
                // Value.TimeOfDay, which is again "00:05:00". TimeSpan.Parse throws on empty or
                // malformed text.
                dtpGetStatusTimer.Value = DateTime.Now.Date.Add(TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("TimerMessageStatus", GlobalVariable.IdAcc)));
                DtpGetUpdateAcc.Value = DateTime.Now.Date.Add(TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("TimerUpdateAcc", GlobalVariable.IdAcc)));
                DtpTimerUpdateViewingED.Value = DateTime.Now.Date.Add(TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("TimerUpdateViewingED", GlobalVariable.IdAcc)));
                    
                //путь до папки в хранилище
                txtRepository.Text = Configurator.GetValueConfigurationLocalAcc("PathClientRepository", GlobalVariable.IdAcc);

                //обмен с другим ПО
                cheCoopEnabled.Checked = Cooperation.IsCooperate;
                // The enabled state comes from Cooperation.IsCooperate, not from the Coop_Enabled
                // key written on OK. The folders come from the configuration.
                txtCoopIN.Text = Configurator.GetValueConfigurationLocalAcc("Coop_IN", GlobalVariable.IdAcc);
                txtCoopOUT.Text = Configurator.GetValueConfigurationLocalAcc("Coop_OUT", GlobalVariable.IdAcc);
                // Parsed the same way as the timers above, so "00:01:30" shows as 00:01:30.
                dtpCoopTimeOut.Value = DateTime.Now.Date.Add(
                    TimeSpan.Parse(Configurator.GetValueConfigurationLocalAcc("Coop_TimeOut", GlobalVariable.IdAcc)));

                //флаг видимости номера ЭД в программе
                if (Configurator.GetValueConfigurationLocalAcc("IsInputNumED", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsInputNumED", GlobalVariable.IdAcc) == "0")
                {
                    // Only an empty value or "0" counts as off. Any other text, such as "1" or
                    // "true", checks the box. OK writes "1" or "0".
                    CbIsInputNumED.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsInputNumED.CheckState = CheckState.Checked;
                }
                //разрешить отправку квитанции о доставке
                if (Configurator.GetValueConfigurationLocalAcc("IsDelivOrder", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsDelivOrder", GlobalVariable.IdAcc) == "0")
                {
                    CbIsDelivOrder.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsDelivOrder.CheckState = CheckState.Checked;
                }
                //разрешить отправку квитанции о прочтении
                if (Configurator.GetValueConfigurationLocalAcc("IsReadOrder", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsReadOrder", GlobalVariable.IdAcc) == "0")
                {
                    CbIsReadOrder.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsReadOrder.CheckState = CheckState.Checked;
                }

                //флаг history
                if (Configurator.GetValueConfigurationLocalAcc("IsVisibleLogProgram", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsVisibleLogProgram", GlobalVariable.IdAcc) == "0")
                {
                    CbIsVisibleLogProgram.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsVisibleLogProgram.CheckState = CheckState.Checked;
                }

                //флаг вывода ID
                if (Configurator.GetValueConfigurationLocalAcc("IsViewGUID", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsViewGUID", GlobalVariable.IdAcc) == "0")
                {
                    CbIsViewGUID.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsViewGUID.CheckState = CheckState.Checked;
                }

                //Флаг свернуть в трей
                if (Configurator.GetValueConfigurationLocalAcc("IsNotifyIcon", GlobalVariable.IdAcc) == String.Empty ||
                    Configurator.GetValueConfigurationLocalAcc("IsNotifyIcon", GlobalVariable.IdAcc) == "0")
                {
                    // The designer checks this box by default, so an unset value actively unchecks
                    // it here.
                    CbIsNotifyIcon.CheckState = CheckState.Unchecked;
                }
                else
                {
                    CbIsNotifyIcon.CheckState = CheckState.Checked;
                }
            }

            CManagWindow.InitForm(this, 1);
            // Raised last, after every control is filled, so that from here on each user edit
            // enables OK.
            VarIsStartProg = true;
        }

        #region button
        /// <summary>
        /// Closes without writing anything; DialogResult is not set to OK.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            String VarStrErr = String.Empty;
            
            // Nothing is written when validation fails, and the form stays open for correction.
            if (!ValidateSettings())
            {
                return;
            }

            //Прокси - раздел System
            Configurator.SetValueConfigurationLocalAllAcc("UseDefaultWebProxy", CbUseDefaultWebProxy.Checked.ToString());
            // SelectedItem is null when nothing is selected, for example when the stored type
            // matched no list item. An empty value is then stored.
            Configurator.SetValueConfigurationLocalAllAcc("TypeAuthorProxy", Convert.ToString(CbTypeAuthorProxy.SelectedItem));
            // Values are trimmed before storing. An empty box stores an empty string, which Load
            // shows as empty.
            Configurator.SetValueConfigurationLocalAllAcc("ProxyMailIP", TxtIP_Proxy.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("ProxyMailPort", TxtPort_Proxy.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("ProxyMailNameDomen", TxtNameDomen.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("ProxyMailLogin", TxtLogin_Proxy.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("ProxyMailPass", TxtPass_Proxy.Text.Trim());
            // bool.ToString gives "True" or "False", which Load reads back with Convert.ToBoolean.
            Configurator.SetValueConfigurationLocalAllAcc("BypassOnLocal", CbBypassOnLocal.Checked.ToString());
            
            // Настройки сервера
            Configurator.SetValueConfigurationLocalAllAcc("ServerAddress", txtServerAddress.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("AddressTimestamp", TxtAddressTimestamp.Text.Trim());
            Configurator.SetValueConfigurationLocalAllAcc("AddressCertifStatus", TxtAddressCertifStatus.Text.Trim());

            // The shared file is saved first. If this fails, the error is shown, the per-account
            // settings are not written, and the dialog stays open.
            if (!Configurator.SaveConfigurationLocal(out VarStrErr, Configurator.ConfigurationLocalAllAccDS, Configurator.DefaultPathFileAllAcc))
            {
                GlobalFunction.MessageBoxShow(null, VarStrErr);
                return;
            }

            // Per-account values are written only when an account is selected, matching the check
            // in Load.
            if (GlobalVariable.IdAcc.HasValue) //счет задан
            {
                //Сохранить новые таймеры для текущего счета
                Configurator.SetValueConfigurationLocalAcc("TimerGetMessage", dtpGetMessageTimer.Value.TimeOfDay.ToString(), GlobalVariable.IdAcc);
                // TimeOfDay drops the date that Load added, leaving text such as "00:05:00" for
                // TimeSpan.Parse.
                Configurator.SetValueConfigurationLocalAcc("TimerMessageStatus", dtpGetStatusTimer.Value.TimeOfDay.ToString(), GlobalVariable.IdAcc);
                Configurator.SetValueConfigurationLocalAcc("TimerUpdateAcc", DtpGetUpdateAcc.Value.TimeOfDay.ToString(), GlobalVariable.IdAcc);
                Configurator.SetValueConfigurationLocalAcc("TimerUpdateViewingED", DtpTimerUpdateViewingED.Value.TimeOfDay.ToString(), GlobalVariable.IdAcc);

                //путь до папки в хранилище
                Configurator.SetValueConfigurationLocalAcc("PathClientRepository", txtRepository.Text, GlobalVariable.IdAcc);

                //обмен с другим ПО
                Configurator.SetValueConfigurationLocalAcc("Coop_Enabled", cheCoopEnabled.Checked.ToString(), GlobalVariable.IdAcc);
                // The folder paths are stored exactly as shown; unlike the repository path, they
                // carry no added trailing separator.
                Configurator.SetValueConfigurationLocalAcc("Coop_IN", txtCoopIN.Text, GlobalVariable.IdAcc);
                Configurator.SetValueConfigurationLocalAcc("Coop_OUT", txtCoopOUT.Text, GlobalVariable.IdAcc);
                Configurator.SetValueConfigurationLocalAcc("Coop_TimeOut", dtpCoopTimeOut.Value.TimeOfDay.ToString(), GlobalVariable.IdAcc);

                // Written as "true"/"false" because Load parses this key with Convert.ToBoolean;
                // "1" would make that parse throw.
                if (CbIsAccListSignet.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsAccListSignet", "true", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsAccListSignet", "false", GlobalVariable.IdAcc);
                }

                //флаг видимости номера файла в программе
                if (CbIsInputNumED.CheckState == CheckState.Checked)
                {
                    // Written as "1"/"0". Load treats "0" or an empty value as unchecked and
                    // anything else as checked.
                    Configurator.SetValueConfigurationLocalAcc("IsInputNumED", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsInputNumED", "0", GlobalVariable.IdAcc);
                }

                //флаг отображения аккаунта документооборта
                if (CbIsDocumView.CheckState == CheckState.Checked)
                {
                    // Uses "true"/"false" for the same reason as IsAccListSignet.
                    Configurator.SetValueConfigurationLocalAcc("IsDocumView", "true", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsDocumView", "false", GlobalVariable.IdAcc);
                }

                //флаг разрешить отправку Квитанции о доставке
                if (CbIsDelivOrder.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsDelivOrder", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsDelivOrder", "0", GlobalVariable.IdAcc);
                }

                //флаг разрешить отправку Квитанции о прочтении
                if (CbIsReadOrder.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsReadOrder", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsReadOrder", "0", GlobalVariable.IdAcc);
                }

                //флаг отображения history
                if (CbIsVisibleLogProgram.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsVisibleLogProgram", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsVisibleLogProgram", "0", GlobalVariable.IdAcc);
                }

                //флаг отображения обозначения документа Internal
                if (CbIsViewGUID.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsViewGUID", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsViewGUID", "0", GlobalVariable.IdAcc);
                }

                //Флаг свернуть в трей
                if (CbIsNotifyIcon.CheckState == CheckState.Checked)
                {
                    Configurator.SetValueConfigurationLocalAcc("IsNotifyIcon", "1", GlobalVariable.IdAcc);
                }
                else
                {
                    Configurator.SetValueConfigurationLocalAcc("IsNotifyIcon", "0", GlobalVariable.IdAcc);
                }

                // The second save covers only the per-account data. A failure here leaves the
                // shared file already saved.
                if (!Configurator.SaveConfigurationLocal(out VarStrErr, Configurator.ConfigurationLocalAccDS, Configurator.DefaultPathFileAcc))
                {
                    GlobalFunction.MessageBoxShow(null, VarStrErr);
                    return;
                }
            }

            // Reached only when validation and every save needed for this scope have succeeded.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Functional Group Proxy
        /// <summary>
        /// Метод валидации полей формы
        /// </summary>
        /// <returns></returns>
        private Boolean ValidateSettings()
        {
            // Checks run only if any of IP, port, login or password has text. Example: login "u"
            // with IP and port passes. Password "p" with no login fails. IP with no port fails.
            // The domain and the port's format are not checked.
            if (!String.IsNullOrWhiteSpace(TxtIP_Proxy.Text) || !String.IsNullOrWhiteSpace(TxtPort_Proxy.Text) ||
                !String.IsNullOrWhiteSpace(TxtLogin_Proxy.Text) || !String.IsNullOrWhiteSpace(TxtPass_Proxy.Text))
            {
                // Trimmed length below 1 means empty or whitespace, the same test as the line
                // above.
                if (TxtIP_Proxy.Text.Trim().Length < 1 || TxtPort_Proxy.Text.Trim().Length < 1)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній IP або порт");
                    return false;
                }


                // A login without a password is accepted; only a password without a login is
                // rejected.
                if (!String.IsNullOrWhiteSpace(TxtPass_Proxy.Text))
                {
                    if (String.IsNullOrWhiteSpace(TxtLogin_Proxy.Text)) // Если логин не введен.
                    {
                        GlobalFunction.MessageBoxShow(this, "Ви не ввели логін");
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion Functional Group Proxy
        #endregion


        //метод выбора папки хранилища
        private void btnSelectrepository_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = txtRepository.Text;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // A backslash is appended, so choosing C:\Repo stores "C:\Repo\".
                txtRepository.Text = fbd.SelectedPath + "\\";
                // txtRepository is read-only and has no TextChanged handler, so OK is enabled here
                // instead.
                if (VarIsStartProg)
                {
                    BtnOk.Enabled = true;
                }
            }
        }

        #region обмен с 3-м ПО
        #region Event
        //Реакция на включение - выключение обмена с другим ПО
        private void cheCoopEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
            // The folder and interval controls follow the checkbox, both during Load and after it.
            panCoop.Enabled = cheCoopEnabled.Checked;
        }

        /// <summary>
        /// выбор папки на входе для обмена с 3-м ПО
        /// </summary>
        private void btnCoopIN_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = txtCoopIN.Text;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                if (VarIsStartProg)
                {
                    BtnOk.Enabled = true;
                }
                // Stored exactly as the dialog returns it, without a trailing backslash.
                txtCoopIN.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// выбор папки на выходе для обмена с 3-м ПО
        /// </summary>
        private void btnCoopOUT_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = txtCoopOUT.Text;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                if (VarIsStartProg)
                {
                    BtnOk.Enabled = true;
                }
                txtCoopOUT.Text = fbd.SelectedPath;
            }
        }
        #endregion event

        #endregion

        #region Group Proxy
        #region Event

        /// <summary>
        /// Устанавливаем флаг для авторизации проксі
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbFlagAccess_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }

            // Checked unlocks login and password. Any other state empties both boxes and locks
            // them. Emptying them raises their TextChanged handlers, which also enable OK once
            // loading is over.
            if (CbFlagAccess.CheckState == CheckState.Checked)
            {
                TxtLogin_Proxy.ReadOnly = false;
                TxtPass_Proxy.ReadOnly = false;
            }
            else if (CbFlagAccess.CheckState == CheckState.Unchecked || CbFlagAccess.CheckState == CheckState.Indeterminate)
            {
                TxtLogin_Proxy.Text = "";
                TxtPass_Proxy.Text = "";
                TxtLogin_Proxy.ReadOnly = true;
                TxtPass_Proxy.ReadOnly = true;
            }
        }
        #endregion CheckBox event

        #region MouseClick event

        /// <summary>
        /// Устанавливаем флаг для аутентификации на домен + очищаем txt, куда записывает имя домена
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbIsNameDomen_MouseClick(object sender, MouseEventArgs e)
        {
            // MouseClick fires after the click has toggled Checked, so Enabled follows the new
            // state. The domain text is cleared on both check and uncheck. Changes made from code
            // or the keyboard do not reach this handler.
            TxtNameDomen.Enabled = CbIsNameDomen.Checked;
            TxtNameDomen.Text = "";
        }
        #endregion MouseClick event

        #region CheckBox event
        private void CbUseDefaultWebProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }

            // Turning on system settings disables the manual panel and empties every manual field,
            // so OK then stores empty proxy values. Unchecking the access flag also triggers its
            // handler, which locks the login boxes.
            if (CbUseDefaultWebProxy.Checked)
            {
                ScSettingProxy.Panel2.Enabled = false;
                TxtIP_Proxy.Text = String.Empty;
                TxtPort_Proxy.Text = String.Empty;
                TxtLogin_Proxy.Text = String.Empty;
                TxtPass_Proxy.Text = String.Empty;
                TxtNameDomen.Text = String.Empty;
                CbFlagAccess.Checked = false;
                CbIsNameDomen.Checked = false;
                CbBypassOnLocal.Checked = false;

            }
            else
            {
                // Only the panel is re-enabled; values cleared earlier are not restored.
                ScSettingProxy.Panel2.Enabled = true;
            }
        }
       
        #endregion CheckBox event

        #region TextBox event
        private void txtServerAddress_TextChanged(object sender, EventArgs e)
        {
            // Like every handler from here on, this only enables OK when the change comes after
            // Load has finished.
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }
        #endregion Text event

        #region DateTimePicket envent
        private void dtpGetMessageTimer_ValueChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void dtpGetStatusTimer_ValueChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void DtpGetUpdateAcc_ValueChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void DtpTimerUpdateViewingED_ValueChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }
        #endregion DateTimePicket event
        #endregion

        #region Enabled Button
        /// <summary>
        /// Each handler in this region enables OK only after Load has finished, so loaded values
        /// alone never mark the form as changed.
        /// </summary>
        private void CbIsDelivOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsReadOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void dtpCoopTimeOut_ValueChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtIP_Proxy_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtPort_Proxy_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsNameDomen_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtLogin_Proxy_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtPass_Proxy_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtNameDomen_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbTypeAuthorProxy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsVisibleLogProgram_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsViewGUID_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsInputNumED_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtAddressTimestamp_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void TxtAddressCertifStatus_TextChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbBypassOnLocal_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }

        private void CbIsDocumView_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }
        private void CbIsAccListSignet_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }
        private void CbIsNotifyIcon_CheckedChanged(object sender, EventArgs e)
        {
            if (VarIsStartProg)
            {
                BtnOk.Enabled = true;
            }
        }
        #endregion Enabled Button
    }
}
