/*
 * Drives the sign-in dialog that picks a cryptographic provider, a token device, a certificate on
 * that token and its PIN, and then opens the working session. The combo boxes form a cascade:
 * filling the provider list fires its change handler, which fills the token list, whose change
 * handler reads that token's certificates and runs an OCSP status check on each before filling the
 * certificate list. The Shown handler starts this cascade and then preselects a token and
 * certificate by public key. The OK handler checks the PIN, may open a server session, may hand
 * off to an update launcher, looks up the account record for the certificate and copies it into
 * GlobalVariable before closing with OK. The callers read the result from the public fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using RenraDex;
using DataClasses;
using DataClasses.DataContracts;
using DBUpdater;
using System.ServiceModel;

namespace ClientCore
{
    public partial class FrmSelectKeyCertif : Form
    {
        /// <summary>
        /// Provider object built in every constructor from GlobalVariable.SelectCSP; this form uses
        /// it only to show a certificate from the context menu. If it can't be created, the
        /// constructor shows the error and throws, so the form never exists without it.
        /// </summary>
        private DataClasses.IOperationED SkcOED;

        /// <summary>
        /// Token chosen when the dialog closes with OK; callers read it after ShowDialog.
        /// </summary>
        public cDevice VarCDevice;

        /// <summary>
        /// Certificate chosen when the dialog closes with OK.
        /// </summary>
        public X509Certificate2 VarX509Certificate2;

        /// <summary>
        /// Encryption certificate taken from the account record when that record has one; it stays
        /// null otherwise.
        /// </summary>
        public X509Certificate2 VarX509Certificate2Encrypt;

        /// <summary>
        /// Update description parsed from the first command-line argument; null unless the args
        /// constructor received arguments.
        /// </summary>
        private DSLauncherMailUpdate VarDSLauncherMailUpdate;

        /// <summary>
        /// Certificate the relogin constructor must find again on a token; when it is set, Shown
        /// closes the dialog with Cancel if no token holds a certificate with the same public key.
        /// </summary>
        private X509Certificate2 VarSelectX509Certificate2;

        /// <summary>
        /// Cache for the property below; once it is set, the getter no longer reads the file.
        /// </summary>
        private X509Certificate2 _SelectDefaultCertificate = null;
        /// <summary>
        /// Обраний сертифікат по замовчуванню, зчитуємо та записуємо у файл.
        /// </summary>
        public X509Certificate2 SelectDefaultCertificate
        {
            // Reads lazily: the XML file is read only while the cache is still null, so a missing
            // file is tried again on every call and yields null.
            get
            {
                string fileName = GlobalVariable.PathIndividualUserSettings + "SelectDefaultCertificate";

                // The file name is built by appending a fixed name to the per-user settings path,
                // so it is not null or whitespace here.
                if (_SelectDefaultCertificate == null && !string.IsNullOrWhiteSpace(fileName))
                {
                    if (File.Exists(fileName))
                    {
                        DataSet dataSetForWrite = new DataSet();
                        // XmlReadMode.Auto picks up the schema that the setter writes, so the
                        // column comes back as byte[] rather than as text, and the cast below
                        // works.
                        dataSetForWrite.ReadXml(fileName, XmlReadMode.Auto);
                        // Only the first row is used; the setter always writes exactly one row.
                        if (dataSetForWrite.Tables["SelectDefaultCertificate_DT"].Rows.Count > 0)
                        {
                            // The "as byte[]" cast yields null if the column was read as some
                            // other type, and that null goes to the conversion call.
                            _SelectDefaultCertificate = GlobalFunction.ByteArrayToCertificate(dataSetForWrite.Tables["SelectDefaultCertificate_DT"].Rows[0]["SelectDefaultCertificate"] as byte[]);
                        }
                    }
                }

                return _SelectDefaultCertificate;
            }
            // Each assignment rewrites the whole file with a single row; it does not append.
            set
            {
                string strRes = string.Empty;
                string fileName = GlobalVariable.PathIndividualUserSettings + "SelectDefaultCertificate";

                // The table and column names must match the ones the getter reads.
                DataSet dataSetForWrite = new DataSet("SelectDefaultCertificate_DS");

                DataTable dataTable = new DataTable("SelectDefaultCertificate_DT");
                dataTable.Columns.Add("SelectDefaultCertificate", typeof(byte[]));
                DataRow dataRow = dataTable.NewRow();
                // Stores the serialized certificate bytes; the getter turns them back with
                // ByteArrayToCertificate.
                dataRow["SelectDefaultCertificate"] = GlobalFunction.CertificateToByteArray(value);
                dataTable.Rows.Add(dataRow);

                dataSetForWrite.Tables.Add(dataTable);

                // The per-user settings folder may not exist yet on first use, so it is created
                // before writing.
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(fileName)))
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                }
                // WriteSchema embeds the column type, which lets the getter restore the byte[]
                // column.
                dataSetForWrite.WriteXml(fileName, XmlWriteMode.WriteSchema);

                // The cache is updated only after the write succeeds; if the write throws, the old
                // value stays.
                _SelectDefaultCertificate = value;
            }
        }

        /// <summary>
        /// PIN typed by the user, trimmed; set only on the OK path.
        /// </summary>
        public string VarPin = string.Empty;

        /// <summary>
        /// True for a program start; the OK path then opens a session, checks for updates, checks
        /// the account record and saves the default certificate.
        /// </summary>
        private bool VarIsStartProgram = true;

        /// <summary>
        /// Whether the OK path may hand off to the update launcher; only the args constructor
        /// changes it.
        /// </summary>
        private bool VarIsStartUpdate = true;

        /// <summary>
        /// Relogin mode: the OK path behaves as on a start, but the default certificate is not
        /// saved, and after handing off to the launcher the process ends.
        /// </summary>
        private bool IsRelogin = false;

        /// <summary>
        /// Relogin variant: hides the ping button and menu, locks all three combo boxes and
        /// remembers the certificate to find, so the user can only enter the PIN for that
        /// certificate.
        /// </summary>
        public FrmSelectKeyCertif(X509Certificate2 VarSelectX509Certificate2, bool _IsRelogin = false)
        {
            this.InitializeComponent();
            this.IsRelogin = _IsRelogin;

            string strRes = string.Empty;
            // Creation failure reports through strRes; the message is shown and the same text is
            // thrown, so the caller must be ready for an exception from the constructor.
            this.SkcOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out strRes);
            if (this.SkcOED == null)
            {
                GlobalFunction.MessageBoxShow(this, strRes, 300, "", "", this);
                throw new Exception(strRes);
            }

            // These changes come after InitializeComponent, so they override the designer
            // defaults.
            btnPing.Visible = false;
            MsMainMenu.Visible = false;
            this.VarIsStartProgram = false;
            CbSelectCSP.Enabled = false;
            CbTokenSelect.Enabled = false;
            CbCertificate.Enabled = false;
            this.VarSelectX509Certificate2 = VarSelectX509Certificate2;
        }

        /// <summary>
        /// Normal variant; when it is not a program start, the dialog is kept out of the taskbar.
        /// </summary>
        public FrmSelectKeyCertif(bool IsStartProgram = true)
        {
            this.InitializeComponent();
            string strRes = string.Empty;
            this.SkcOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out strRes);
            if (this.SkcOED == null)
            {
                GlobalFunction.MessageBoxShow(this, strRes, 300, "", "", this);
                throw new Exception(strRes);
            }

            this.VarIsStartProgram = IsStartProgram;

            if (!this.VarIsStartProgram)
            {
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Launcher variant: always a program start, optionally carrying update data from the
        /// launcher.
        /// </summary>
        public FrmSelectKeyCertif(string[] args)
        {
            this.InitializeComponent();
            string strRes = string.Empty;
            this.SkcOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out strRes);
            if (this.SkcOED == null)
            {
                GlobalFunction.MessageBoxShow(this, strRes, 300, "", "", this);
                throw new Exception(strRes);
            }

            this.VarIsStartProgram = true;

            // The XML text has double quotes put around the namespace value before it is parsed.
            // Once any argument is given, the code also reads args[1] as a boolean, so two
            // arguments are expected.
            if (args != null && args.Length > 0)
            {
                //Отримуємо інформацію з MailLauncher
                string xml = args[0].Replace(@"http://tempuri.org/DSLauncherMailUpdate.xsd", @"""http://tempuri.org/DSLauncherMailUpdate.xsd""");
                this.VarIsStartUpdate = Convert.ToBoolean(args[1]);

                // The XML is encoded as UTF-8 and read through a memory stream into the typed
                // dataset that StartUpdateFileLauncher later walks.
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));

                this.VarDSLauncherMailUpdate = new DSLauncherMailUpdate();
                ((System.Data.DataSet)this.VarDSLauncherMailUpdate).ReadXml(stream);
            }
        }

        /// <summary>
        /// Tries every token in CbTokenSelect and selects the token and certificate whose public
        /// key matches the given certificate. Returns true only when both selections are made; a
        /// null certificate or a missing provider gives false with a message in VarStrErr.
        /// </summary>
        private bool FindcDevice(X509Certificate2 VarSelectX509Certificate2, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            bool result = false;
            bool bTokenFlag = false;
            bool bCertificateFlag = false;

            //Знаходимо токен і сертифікат та встановлюємо комбо бокси по замовчувани.
            if (VarSelectX509Certificate2 == null)
            {
                VarStrErr = "Відсутній сертифікат для пошуку";
                return false;
            }

            // The provider is created in Shown, so this returns false if it is called before that
            // step.
            if (GlobalVariable.ICryptCSP == null)
            {
                VarStrErr = "Відсутній криптопровайдер";
                return false;
            }

            try
            {
                //Дивимося по всіх девайсах
                foreach (cDevice CDevice in CbTokenSelect.Items)
                {
                    // An error text from the provider counts as failure even when a collection
                    // comes back.
                    X509Certificate2Collection VarX509Certificate2Collection = GlobalVariable.ICryptCSP.GetCertificateList(CDevice.UsbSlot, CDevice.enTokenType, out VarStrErr);

                    // Returns false right away for the first device that yields no certificates or
                    // reports an error, without trying the remaining devices.
                    if (VarX509Certificate2Collection == null || VarX509Certificate2Collection.Count < 1 || !string.IsNullOrWhiteSpace(VarStrErr))
                    {
                        return false;
                    }

                    List<TalvivioLocalCertif> VarListTalvivioLocalCertif = AddListTalvivioLocalCertif(VarX509Certificate2Collection, out VarStrErr);

                    //Дивимося сертифікати
                    foreach (X509Certificate2 VarX509Certificate2 in VarX509Certificate2Collection)
                    {
                        // Certificates are matched by public key string only, so a certificate
                        // with the same key but other fields still matches.
                        if (VarX509Certificate2.GetPublicKeyString() == VarSelectX509Certificate2.GetPublicKeyString())
                        {
                            // Setting SelectedItem fires CbTokenSelect_SelectedIndexChanged, which
                            // reloads CbCertificate for this device; so the loop below looks at
                            // this token's certificates, which is why the token is selected first.
                            CbTokenSelect.SelectedItem = CDevice;
                            bTokenFlag = true;
                            break;
                        }
                    }

                    // Scans the list now bound to CbCertificate, not the collection read above.
                    foreach (TalvivioLocalCertif VarTalvivioLocalCertif in CbCertificate.Items)
                    {
                        if (VarTalvivioLocalCertif.Certificate.GetPublicKeyString() == VarSelectX509Certificate2.GetPublicKeyString())
                        {
                            CbCertificate.SelectedItem = VarTalvivioLocalCertif;
                            bCertificateFlag = true;
                            break;
                        }
                    }

                    // Both flags are set only after a match, so true means the combo boxes show
                    // the wanted token and certificate.
                    if (bTokenFlag && bCertificateFlag)
                    {
                        return true;
                    }
                }
            }
            catch (Exception err)
            {
                VarStrErr = err.Message;
            }

            // Reached when no device matched or an exception was caught; result is never set to
            // true.
            return result;
        }

        /// <summary>
        /// Binds the provider list; assigning DataSource makes the combo select its first item,
        /// which fires CbSelectCSP_SelectedIndexChanged and starts the token and certificate
        /// cascade.
        /// </summary>
        private void LoadCrypt()
        {
            try
            {
                // DisplayMember and ValueMember are set after DataSource, so SelectedValue is the
                // CodeCSP value rather than the ViewCSP item.
                CbSelectCSP.DataSource = GlobalFunction.ReturnListCSP();
                CbSelectCSP.DisplayMember = "FullNameCSP";
                CbSelectCSP.ValueMember = "CodeCSP";
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
            }
        }

        /// <summary>
        /// Fills the token list for the selected provider. Returns false with a message when a list
        /// is missing or empty; for providers other than TalvivioCSP it does nothing and returns
        /// true.
        /// </summary>
        private bool ReturnDeviceList()
        {
            string strRes = "";

            try
            {
                // No message here: during the first DataSource assignment in LoadCrypt the
                // provider may not exist yet, and Shown calls this again after creating it.
                if (GlobalVariable.ICryptCSP == null)
                {
                    return false;
                }

                if (!(CbSelectCSP.SelectedItem is ViewCSP))
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутня CSP", 300);
                    return false;
                }

                // SelectCSP is compared as a nullable enum, so a null value never equals
                // TalvivioCSP and falls through to true.
                if ((CbSelectCSP.SelectedItem as ViewCSP).SelectCSP == EnumerationCSP.TalvivioCSP)
                {
                    //Вибираємо список Токенів
                    var DeviceCollection = GlobalVariable.ICryptCSP.GetDeviceList(out strRes);
                    if (DeviceCollection == null)
                    {
                        GlobalFunction.MessageBoxShow(this, strRes, 300);
                        return false;
                    }

                    if (DeviceCollection.Count == 0)
                    {
                        GlobalFunction.MessageBoxShow(this, "Не знайдено жодного токену. Перевірте наявність токенів в системі", 300);
                        return false;
                    }

                    // Assigning the list selects its first device and fires
                    // CbTokenSelect_SelectedIndexChanged, which loads that device's certificates.
                    CbTokenSelect.DataSource = DeviceCollection;
                    CbTokenSelect.DisplayMember = "DeviceName";
                }
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the setup once the form is visible: provider list, provider object, token list,
        /// then preselection. Any failure to get a provider cancels the dialog and exits the
        /// application.
        /// </summary>
        private void FrmSelectKeyCertif_Shown(object sender, EventArgs e)
        {
            string strRes = string.Empty;
            //Встановлюємо дивайси
            LoadCrypt();

            // The first provider in the list is the one used; LoadCrypt leaves it selected.
            ViewCSP VarViewCSP = CbSelectCSP.SelectedItem as ViewCSP;

            if (VarViewCSP == null || !VarViewCSP.SelectCSP.HasValue)
            {
                DialogResult = DialogResult.Cancel;
                GlobalFunction.MessageBoxShow(this, "Помилка при створенні криптопровайдера", 300);
                Application.Exit();
                return;
            }

            // The global provider object is shared across the application and created only once;
            // later dialogs reuse it.
            if (GlobalVariable.ICryptCSP == null)
            {
                GlobalVariable.ICryptCSP = GlobalFunction.Select_CSP(VarViewCSP.SelectCSP.Value, out strRes);
            }

            if (GlobalVariable.ICryptCSP == null)
            {
                DialogResult = DialogResult.Cancel;
                GlobalFunction.MessageBoxShow(this, "Помилка при створенні криптопровайдера" + Environment.NewLine + strRes, 300);
                Application.Exit();
                return;
            }

            //Вибираємо список Токенів
            ReturnDeviceList();

            // Runs after the token list is filled and before the certificate search.
            if (!this.VarIsStartProgram)
            {
                CManagWindow.InitForm(this, 1);
            }

            //Вибираємо список сертифікатів
            //Знаходимо токен і сертифікат та встановлюємо комбо бокси по замовчувани.
            if (this.VarSelectX509Certificate2 == null)
            {
                // Without a certificate from the caller, the saved default certificate is tried;
                // if none is found, the first token and certificate stay selected and no message
                // is shown.
                FindcDevice(this.SelectDefaultCertificate, out strRes);
            }
            else if (!FindcDevice(this.VarSelectX509Certificate2, out strRes))
            {
                // In relogin mode the given certificate must be present, otherwise the dialog
                // closes with Cancel.
                GlobalFunction.MessageBoxShow(this, "Не вдалося знайти сертифікат, або Ваш токен не зареєстрований", 300);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            TxtPIN.Focus();
            TxtPIN.SelectionStart = 0;
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Copies the current token, certificate and trimmed PIN into GlobalVariable, then
        /// refreshes the address book. Returns false with VarStrErr set if the refresh fails or
        /// anything throws.
        /// </summary>
        private bool LoadAcc(out string VarStrErr)
        {
            VarStrErr = string.Empty;

            try
            {
                // No ValueMember is set on the token combo, so SelectedValue returns the cDevice
                // item itself.
                GlobalVariable.DeviceSelect = CbTokenSelect.SelectedValue as cDevice;

                TalvivioLocalCertif VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

                if (VarTalvivioLocalCertif != null)
                {
                    GlobalVariable.X509Certificate2Select = VarTalvivioLocalCertif.Certificate;
                }

                GlobalVariable.DevicePIN = TxtPIN.Text.Trim();


                // The address book refresh reads the global values set just above, so they must be
                // assigned first.
                if (!GlobalFunctionClient.UpdateAddressBook(out VarStrErr))
                {
                    return false;
                }

                return true;
            }
            catch (Exception err)
            {
                VarStrErr = err.Message;
            }

            return false;
        }

        /// <summary>
        /// Reloads the certificate list for the newly selected token; only the TalvivioCSP provider
        /// has a token-based list here.
        /// </summary>
        private void CbTokenSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strRes = string.Empty;

            if (!(CbSelectCSP.SelectedItem is ViewCSP))
            {
                GlobalFunction.MessageBoxShow(this, "Відсутня CSP", 300);
                return;
            }

            //встановлюємо списко сертифікатів

            if ((CbSelectCSP.SelectedItem as ViewCSP).SelectCSP == EnumerationCSP.TalvivioCSP)
            {
                if (CbTokenSelect.SelectedItem == null)
                    return;

                cDevice CDevice = CbTokenSelect.SelectedItem as cDevice;
                if (CDevice == null)
                {
                    return;
                }

                if (GlobalVariable.ICryptCSP == null)
                {
                    GlobalFunction.MessageBoxShow(this, strRes, 300);
                    return;
                }

                // Reads the certificates stored on the device identified by its slot and token
                // type.
                X509Certificate2Collection VarX509Certificate2Collection = GlobalVariable.ICryptCSP.GetCertificateList(CDevice.UsbSlot, CDevice.enTokenType, out strRes);
                if (VarX509Certificate2Collection == null || VarX509Certificate2Collection.Count < 1)
                {
                    GlobalFunction.MessageBoxShow(this, "У Вашому токені не зареєстрован сертифікат" + Environment.NewLine + strRes, 300);
                    return;
                }


                List<TalvivioLocalCertif> VarListTalvivioLocalCertif = AddListTalvivioLocalCertif(VarX509Certificate2Collection, out strRes);

                if (VarListTalvivioLocalCertif == null)
                {
                    GlobalFunction.MessageBoxShow(this, strRes, 300);
                    return;
                }

                // If any step above returns early, the certificate combo keeps the list of the
                // previous token.
                CbCertificate.DataSource = VarListTalvivioLocalCertif;
                CbCertificate.DisplayMember = "StrViewData";
                CbCertificate.ValueMember = "ThisALC";
            }
            TxtPIN.Focus();
            TxtPIN.SelectionStart = 0;
        }

        /// <summary>
        /// Wraps each certificate with its CN, validity dates and an OCSP status text, then sorts
        /// by NotBefore, newest first. Returns null with VarStrErr set for an empty input or any
        /// exception.
        /// </summary>
        private List<TalvivioLocalCertif> AddListTalvivioLocalCertif(X509Certificate2Collection VarX509Certificate2Collection, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            List<TalvivioLocalCertif> VarReturnList = null;

            try
            {
                if (VarX509Certificate2Collection == null || VarX509Certificate2Collection.Count < 1)
                {
                    VarStrErr = "У Вашому токені відсутні сертифікати";
                    return null;
                }

                VarReturnList = new List<TalvivioLocalCertif>();

                foreach (X509Certificate2 VarX509Certificate2 in VarX509Certificate2Collection)
                {
                    TalvivioLocalCertif VarTalvivioLocalCertif = new TalvivioLocalCertif();
                    VarTalvivioLocalCertif.Certificate = VarX509Certificate2;

                    VarTalvivioLocalCertif.CN = GlobalFunction.ParseString("CN", VarX509Certificate2.Subject);

                    VarTalvivioLocalCertif.NotBefore = VarX509Certificate2.NotBefore;
                    VarTalvivioLocalCertif.NotAfter = VarX509Certificate2.NotAfter;

                    VarTalvivioLocalCertif.StrViewData = VarTalvivioLocalCertif.CN;

                    byte[] outba = null;
                    string VarStrErrVerifStatus = string.Empty;
                    // Each certificate gets its own OCSP request while the list is built, so a
                    // token with N certificates makes N status requests.
                    GlobalVariable.ICryptCSP.VerifyOcspCertStatus(VarX509Certificate2, 1, out outba, out VarStrErrVerifStatus);

                    // An empty status text is taken to mean that the OCSP server gave no answer.
                    if (!string.IsNullOrWhiteSpace(VarStrErrVerifStatus))
                    {
                        // A text containing "OK" gets a prefix saying the certificate is valid
                        // until NotAfter; otherwise one containing "статус=" gets a prefix saying
                        // it is revoked for its NotBefore–NotAfter period; any other text gets no
                        // prefix. The raw status text is always appended; dates are formatted as
                        // dd-MM-yyyy.
                        VarTalvivioLocalCertif.VerifStatusSert = ((VarStrErrVerifStatus.IndexOf("OK", 0) < 0) ? ((VarStrErrVerifStatus.IndexOf("статус=", 0) < 0) ? string.Empty : ("СЕРТИФІКАТ СКАСОВАНИЙ з " + (VarTalvivioLocalCertif.NotBefore.HasValue ? VarTalvivioLocalCertif.NotBefore.Value.Date.ToString("dd-MM-yyyy") : string.Empty) + " до " + (VarTalvivioLocalCertif.NotAfter.HasValue ? VarTalvivioLocalCertif.NotAfter.Value.Date.ToString("dd-MM-yyyy") : string.Empty) + Environment.NewLine)) : ("СЕРТИФІКАТ ЧИННИЙ до " + (VarTalvivioLocalCertif.NotAfter.HasValue ? VarTalvivioLocalCertif.NotAfter.Value.Date.ToString("dd-MM-yyyy") : string.Empty) + Environment.NewLine)) + VarStrErrVerifStatus;
                    }
                    else
                    {
                        VarTalvivioLocalCertif.VerifStatusSert = "Недоступний OCSP сервер для перевірки статусу сертифіката";
                    }

                    // The item points to itself so that ValueMember "ThisALC" makes SelectedValue
                    // return the whole TalvivioLocalCertif.
                    VarTalvivioLocalCertif.ThisALC = VarTalvivioLocalCertif;

                    VarReturnList.Add(VarTalvivioLocalCertif);
                }

                if (VarReturnList.Count > 0)
                {
                    // The comparer returns second.CompareTo(first), so a certificate issued in
                    // 2022 sorts before one from 2020, and entries without NotBefore go to the
                    // end.
                    VarReturnList.Sort(delegate (TalvivioLocalCertif VarNotBefore1, TalvivioLocalCertif VarNotBefore2)
                                        {
                                            if ((VarNotBefore2.NotBefore == null) && (VarNotBefore1.NotBefore == null))
                                            {
                                                return 0;
                                            }
                                            else
                                            {
                                                if (VarNotBefore2.NotBefore == null)
                                                {
                                                    return -1;
                                                }

                                                if (VarNotBefore1.NotBefore == null)
                                                {
                                                    return 1;
                                                }

                                                return VarNotBefore2.NotBefore.Value.CompareTo(VarNotBefore1.NotBefore.Value);
                                            }
                                        });
                }
            }
            catch (Exception err)
            {
                VarReturnList = null;
                VarStrErr = err.Message;
            }

            return VarReturnList;
        }

        /// <summary>
        /// On a provider change, the old token and certificate bindings are cleared before the
        /// lists are rebuilt.
        /// </summary>
        private void CbSelectCSP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the DataSource first keeps tokens and certificates from the previous
            // provider out of the new lists.
            this.CbTokenSelect.DataSource = null;
            this.CbCertificate.DataSource = null;

            //Встановлюємо дивайси
            ReturnDeviceList(); //Вибираємо список Токенів

            TxtPIN.Focus();
            TxtPIN.SelectionStart = 0;

            // ValueMember is CodeCSP, so SelectedValue is a ViewCSP only if that property holds
            // one; otherwise the global selection is left as it was.
            if (CbSelectCSP.SelectedValue is ViewCSP)
            {
                GlobalVariable.SelectCSP = CbSelectCSP.SelectedValue as ViewCSP;
            }
        }

        /// <summary>
        /// Compares the database version and the FileVersion setting with the latest version on the
        /// server. If either is older, it closes and disposes this form, starts the launcher and
        /// returns true; otherwise, or on any error, it returns false.
        /// </summary>
        public bool StartUpdateProgram()
        {
            string VarStrErr = string.Empty;

            try
            {
                UpdateVersionData VarUpdateVersionData = Client.GetLastVersionInfo();

                Version VarDbVersion = CSqlQuery.ReturnDBVersion(out VarStrErr);

                if (VarDbVersion == null)
                {
                    GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                    return false;
                }

                string VarFileVersion = GlobalFunction.GetAppSettings("FileVersion", ref VarStrErr);

                // A missing or malformed FileVersion setting makes Version.Parse throw; that lands
                // in the catch and returns false.
                if (VarDbVersion < VarUpdateVersionData.LastVersion || Version.Parse(VarFileVersion) < VarUpdateVersionData.LastVersion)
                {
                    // TrimEnd removes any trailing characters from the given character set, not
                    // the whole word, and the launcher's relative path is appended to what is
                    // left.
                    string ProgCheck = Application.StartupPath.TrimEnd("eTradeMail".ToCharArray()) + @"LauncherMail\LauncherMail.exe";

                    string str1 = VarUpdateVersionData.UpdateUrl;
                    string str2 = GlobalVariable.StrConnect;
                    string str3 = VarDbVersion.ToString();
                    string str4 = VarUpdateVersionData.LastVersion.ToString();
                    string str5 = VarFileVersion;

                    // Every value the launcher needs is copied into locals before Close and
                    // Dispose run.
                    bool isRelogin = this.IsRelogin;
                    this.Close();
                    this.Dispose();

                    // Each of the five arguments is wrapped in double quotes, in this order:
                    // update URL, connection string, database version, latest version, file
                    // version.
                    Process.Start(ProgCheck, "\"" + str1 + "\" \"" + str2 + "\" \"" + str3 + "\" \"" + str4 + "\" \"" + str5 + "\"");

                    //Перезахід
                    if (isRelogin)
                    {
                        //Відразу послу вибору працює  Exit(0) тому використовуємо Kill()
                        Application.Exit();
                        //Завершення процесу
                        System.Diagnostics.Process.GetCurrentProcess().Close();
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }

                    // True tells BtnOk_Click to stop at once, because this form has already been
                    // closed and disposed.
                    return true;
                }
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
            }

            return false;
        }

        /// <summary>
        /// Copies each NewFile over its LocalFile, creating the target folder when needed. Stops
        /// with a message and false at the first failure; files copied before that stay in place.
        /// </summary>
        private bool LocalUpdateFile(DSLauncherMailUpdate VarDSLauncherMailUpdate)
        {
            if (VarDSLauncherMailUpdate == null)
            {
                return false;
            }

            foreach (DSLauncherMailUpdate.FileForUpdateRow VarRow in VarDSLauncherMailUpdate.FileForUpdate)
            {
                try
                {
                    //Копіруємо original Dll
                    if (!System.IO.Directory.Exists(Path.GetDirectoryName(VarRow.LocalFile)))
                    {
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(VarRow.LocalFile));
                    }

                    // Overwrite is enabled, so existing local files are replaced.
                    File.Copy(VarRow.NewFile, VarRow.LocalFile, true);
                }
                catch (Exception err)
                {
                    GlobalFunction.MessageBoxShow(this, err.Message, 300);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies the file update handed over by the launcher, then deletes the launcher's
        /// temporary update folder. Does nothing without launcher data; any exception returns false
        /// with VarStrErr set.
        /// </summary>
        private bool StartUpdateFileLauncher(out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                UpdateVersionData VarUpdateVersionData = Client.GetLastVersionInfo();

                string VarFileVersion = GlobalFunction.GetAppSettings("FileVersion", ref VarStrErr);

                //Змінюємо конфіг аплікешен
                if (VarDSLauncherMailUpdate != null)
                {
                    // Files are copied only when the local FileVersion is older than the server's
                    // latest version.
                    if (Version.Parse(VarFileVersion) < VarUpdateVersionData.LastVersion)
                    {
                        if (LocalUpdateFile(VarDSLauncherMailUpdate))
                        {
                            // The version setting is raised only after every file was copied, so
                            // after a partial copy the next start still sees the old version.
                            GlobalFunction.SetAppConfig("FileVersion", VarUpdateVersionData.LastVersion.ToString(), ref VarStrErr);
                        }
                    }
                }

                //Видаляємо тимчасові данні
                if (VarDSLauncherMailUpdate != null)
                {
                    //Удаляємо тимчасові данні оновлення:
                    if (System.IO.Directory.Exists(Application.StartupPath.Trim("eTradeMail".ToCharArray()) + @"LauncherMail\TempDirUpdate\"))
                    {
                        System.IO.Directory.Delete(Application.StartupPath.Trim("eTradeMail".ToCharArray()) + @"LauncherMail\TempDirUpdate\", true);
                    }
                }
            }
            catch (Exception err)
            {
                VarStrErr = err.Message;
                return false;
            }

            return true;
        }

        #region  Клики Меню

        /// <summary>
        /// After a successful edit of the connection settings, the dialog closes without a
        /// DialogResult, so the caller sees the default value rather than OK.
        /// </summary>
        private void TsmiConnectionSettings_Click(object sender, EventArgs e)
        {
            frmCreateConnectionString VarfrmCreateConnectionString = new frmCreateConnectionString(GlobalVariable.ConnectionStringFilePath, GlobalVariable.StrConnect);

            if (VarfrmCreateConnectionString.ShowDialog() == DialogResult.OK)
            {
                GlobalFunction.MessageBoxShow(this, "Для зміни налаштувань програми необхідно перезайти", 300);
                this.Close();
            }
        }

        private void TsmiProgramSettings_Click(object sender, EventArgs e)
        {
            frmSettings VarfrmSettings = new frmSettings();

            if (VarfrmSettings.ShowDialog() == DialogResult.OK)
            {
                GlobalFunction.MessageBoxShow(this, "Налаштування програми змінились. Потрібно перезавантажити програму.", 300);
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// Runs the whole sign-in: field checks, PIN check, session and update steps on a start or
        /// relogin, account lookup, license check, then the output fields and DialogResult.OK. Each
        /// failed check shows a message and returns with the dialog still open, so the user can
        /// correct the input.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            string strRes = string.Empty;

            try
            {
                if (!(CbSelectCSP.SelectedItem is ViewCSP))
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутня CSP", 300);
                    return;
                }
                //встановлюємо списко сертифікатів
                if ((CbSelectCSP.SelectedItem as ViewCSP).SelectCSP == EnumerationCSP.TalvivioCSP)
                {
                    SessionInfoData VarSessionInfoData = null;

                    if (!(CbTokenSelect.SelectedValue is cDevice))
                    {
                        GlobalFunction.MessageBoxShow(this, "Необхідно вибрати токен", 300);
                        return;
                    }

                    TalvivioLocalCertif VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

                    if (VarTalvivioLocalCertif == null || VarTalvivioLocalCertif.Certificate == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                        return;
                    }

                    cDevice CDevice = CbTokenSelect.SelectedItem as cDevice;
                    // The trimmed PIN is stored on the selected device object, which CheckPIN
                    // reads.
                    CDevice.PIN = TxtPIN.Text.Trim();

                    if (GlobalVariable.ICryptCSP == null)
                    {
                        GlobalFunction.MessageBoxShow(this, strRes, 300);
                        return;
                    }

                    if (!GlobalVariable.ICryptCSP.CheckPIN(CDevice, out strRes))
                    {
                        GlobalFunction.MessageBoxShow(this, "Невірний PIN", 300, "", strRes, this);
                        return;
                    }

                    //Старт Програми, перезаход
                    if (VarIsStartProgram || IsRelogin)
                    {
                        // The session, account and license steps run only when
                        // GlobalVariableClient.IsServer is 0.
                        if (GlobalVariableClient.IsServer == 0)
                        {
                            //Якщо сесія закрита
                            if (!Client.IsSessionOpened(out strRes))
                            {
                                try
                                {
                                    TalvivioLocalCertif VarALC = CbCertificate.SelectedValue as TalvivioLocalCertif;

                                    if (VarALC == null || VarALC.Certificate == null)
                                    {
                                        GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                                        return;
                                    }

                                    // VarSessionInfoData is set only when a session is opened in
                                    // this click; if one was already open, it stays null and the
                                    // license check below is skipped.
                                    VarSessionInfoData = Client.StartSession(GlobalVariable.ICryptCSP, CbTokenSelect.SelectedValue as cDevice, VarALC.Certificate, out strRes);

                                    // Anything other than CertificateStatus.Fit counts as failed
                                    // server verification.
                                    if (VarSessionInfoData == null || VarSessionInfoData.VerificationResult != CertificateStatus.Fit)
                                    {
                                        // When the IsServer setting is "1", a failed verification
                                        // only refreshes the address book and returns, leaving the
                                        // dialog open.
                                        if (GlobalFunction.GetAppSettings("IsServer", ref strRes) == "1")
                                        {
                                            if (!LoadAcc(out strRes))
                                            {
                                                GlobalFunction.MessageBoxShow(this, strRes, 300);
                                            }
                                            return;
                                        }
                                        else
                                        {
                                            // The thrown exception goes to the catch just below,
                                            // which only warns about offline mode, so sign-in goes
                                            // on without a session.
                                            throw new Exception("Верифікація з боку сервера не пройдена" + (string.IsNullOrWhiteSpace(strRes) ? string.Empty : Environment.NewLine + Environment.NewLine + strRes));
                                        }
                                    }
                                }
                                catch (Exception err)
                                {
                                    GlobalFunction.MessageBoxShow(this, "Ви працюєте в OFF LINE режимі, в цьому режимі доступ тільки на перегляд документів, відправляти і отримувати електронні документи Ви не зможете!", 300, "", err.Message, this);
                                }
                            }

                            //Якшо сесія відкрита
                            if (Client.IsSessionOpened(out strRes))
                            {
                                // Runs again, after the block above may have opened a session;
                                // launcher files are updated before the version check so that the
                                // file version read by StartUpdateProgram is already current.
                                if (!StartUpdateFileLauncher(out strRes))
                                {
                                    GlobalFunction.MessageBoxShow(this, strRes, 300);
                                }

                                //Старт програми
                                if (this.VarIsStartUpdate && StartUpdateProgram())
                                {
                                    // The form is already disposed by StartUpdateProgram at this
                                    // point, so nothing else may touch it.
                                    return;
                                }

                                //Обновлення адресної книги
                                if (!LoadAcc(out strRes))
                                {
                                    GlobalFunction.MessageBoxShow(this, strRes, 300);
                                }
                            }
                        }
                    }

                    //перевіряємо в адресній книзі сертифікат
                    TalvivioLocalCertif VarCheckALC = CbCertificate.SelectedValue as TalvivioLocalCertif;

                    if (VarCheckALC == null || VarCheckALC.Certificate == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                        return;
                    }

                    // Looks up account records by the serialized certificate bytes; each returned
                    // row is one account registered with this certificate.
                    BdsAccount.DataSource = CSqlQuery.IsAccountCertifacet(GlobalFunction.CertificateToByteArray(VarCheckALC.Certificate), out strRes);

                    //Якщо перезаход, або Старт програми
                    if ((VarIsStartProgram || IsRelogin) && GlobalVariableClient.IsServer == 0)
                    {
                        //якщо немає в адресній книзі   
                        if (BdsAccount.Count < 1)
                        {
                            // A start or relogin needs exactly one matching record; zero or more
                            // than one stops here.
                            GlobalFunction.MessageBoxShow(this, "Обраний сертифікат не зареєстровано в довіднику акаунтів", 300);
                            return;
                        }
                        else if (BdsAccount.Count > 1)
                        {
                            GlobalFunction.MessageBoxShow(this, "Обраний сертифікат зареєстрований в довіднику акаунтів більше одного разу, зверніться в службу підтримки", 300);
                            return;
                        }
                        else if (BdsAccount.Count == 1 && GlobalVariable.IdAcc == null)
                        {
                            //прописуємо глобальні дані
                            GlobalVariable.DeviceSelect = CbTokenSelect.SelectedValue as cDevice;

                            // Global account fields are copied only when no account is loaded yet,
                            // so on a relogin with IdAcc already set they stay as they were.
                            TalvivioLocalCertif VarTalvivioLocalCertif1 = CbCertificate.SelectedValue as TalvivioLocalCertif;

                            if (VarTalvivioLocalCertif1 == null || VarTalvivioLocalCertif1.Certificate == null)
                            {
                                GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                                return;
                            }

                            GlobalVariable.X509Certificate2Select = VarTalvivioLocalCertif1.Certificate;
                            GlobalVariable.DevicePIN = TxtPIN.Text.Trim();

                            //Перевіряємо чи не застарів сертифікат і не скасований
                            if (!GlobalFunction.IsFunctionCertificate(GlobalVariable.X509Certificate2Select, out strRes) && !string.IsNullOrWhiteSpace(strRes))
                            {
                                // An expired or revoked certificate only produces a warning;
                                // sign-in goes on.
                                GlobalFunction.MessageBoxShow(this, strRes, 300);
                            }

                            // Each column is copied only when it is not DBNull, so a null column
                            // leaves the earlier global value unchanged.
                            if ((BdsAccount[0] as DataRowView)["X509CertificateEncrypt"] != DBNull.Value)
                            {
                                GlobalVariable.X509Certificate2EncryptSelect = GlobalFunction.ByteArrayToCertificate((byte[])(BdsAccount[0] as DataRowView)["X509CertificateEncrypt"]);
                                VarX509Certificate2Encrypt = GlobalVariable.X509Certificate2EncryptSelect;
                            }

                            if ((BdsAccount[0] as DataRowView)["IdAcc"] != DBNull.Value)
                            {
                                GlobalVariable.IdAcc = Convert.ToUInt32((BdsAccount[0] as DataRowView)["IdAcc"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["GuidAcc"] != DBNull.Value)
                            {
                                GlobalVariable.GuidAcc = Convert.ToString((BdsAccount[0] as DataRowView)["GuidAcc"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["IdSp"] != DBNull.Value)
                            {
                                GlobalVariable.IdSp = Convert.ToUInt32((BdsAccount[0] as DataRowView)["IdSp"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["IdAg"] != DBNull.Value)
                            {
                                GlobalVariable.IdAg = Convert.ToUInt32((BdsAccount[0] as DataRowView)["IdAg"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["IdPer"] != DBNull.Value)
                            {
                                GlobalVariable.IdPer = Convert.ToUInt32((BdsAccount[0] as DataRowView)["IdPer"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["IdCA"] != DBNull.Value)
                            {
                                GlobalVariable.IdCA = Convert.ToUInt32((BdsAccount[0] as DataRowView)["IdCA"]);
                            }

                            if ((BdsAccount[0] as DataRowView)["FullName"] != DBNull.Value)
                            {
                                GlobalVariable.FullName = (BdsAccount[0] as DataRowView)["FullName"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["ShortName"] != DBNull.Value)
                            {
                                GlobalVariable.ShortName = (BdsAccount[0] as DataRowView)["ShortName"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["EDRPOU"] != DBNull.Value)
                            {
                                GlobalVariable.EDRPOU = (BdsAccount[0] as DataRowView)["EDRPOU"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["FamilyName"] != DBNull.Value)
                            {
                                GlobalVariable.FamilyName = (BdsAccount[0] as DataRowView)["FamilyName"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["Name"] != DBNull.Value)
                            {
                                GlobalVariable.Name = (BdsAccount[0] as DataRowView)["Name"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["Patronymic"] != DBNull.Value)
                            {
                                GlobalVariable.Patronymic = (BdsAccount[0] as DataRowView)["Patronymic"].ToString();
                            }

                            if ((BdsAccount[0] as DataRowView)["NameCA"] != DBNull.Value)
                            {
                                GlobalVariable.NameCA = (BdsAccount[0] as DataRowView)["NameCA"].ToString();
                            }
                        }
                    }

                    //Перевірка ліцензії доступу
                    if ((VarIsStartProgram || IsRelogin) && GlobalVariableClient.IsServer == 0 && VarSessionInfoData != null && VarSessionInfoData.VerificationResult == CertificateStatus.Fit)
                    {
                        // The dictionary is read with the keys IsAccess, StrRez1 and StrRez2; a
                        // missing key throws and ends up in the outer catch.
                        Dictionary<string, object> VarReturnDictionary = Client.GetLicenAccountAccess();
                        if (!Convert.ToBoolean(VarReturnDictionary["IsAccess"]))
                        {
                            GlobalFunction.MessageBoxShow(this, (VarReturnDictionary["StrRez1"]).ToString(), 300);
                        }

                        if (!string.IsNullOrWhiteSpace((VarReturnDictionary["StrRez2"]).ToString()))
                        {
                            GlobalFunction.MessageBoxShow(this, (VarReturnDictionary["StrRez2"]).ToString(), 300);
                        }

                        // A denied license is stored in the globals but does not stop the sign-in.
                        DataClasses.GlobalVariable.IsAccessAccLic = Convert.ToBoolean(VarReturnDictionary["IsAccess"]);
                        DataClasses.GlobalVariable.StrRez1 = (VarReturnDictionary["StrRez1"]).ToString();
                    }

                    // These public fields are what the caller reads once ShowDialog returns OK.
                    VarCDevice = CbTokenSelect.SelectedValue as cDevice;

                    VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

                    if (VarTalvivioLocalCertif == null || VarTalvivioLocalCertif.Certificate == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                        return;
                    }

                    VarX509Certificate2 = VarTalvivioLocalCertif.Certificate;

                    VarPin = TxtPIN.Text.Trim();

                    // Also runs outside the start and relogin block, so the encryption certificate
                    // is set whenever exactly one record is found.
                    if (BdsAccount.Count == 1 && (BdsAccount[0] as DataRowView)["X509CertificateEncrypt"] != DBNull.Value)
                    {
                        VarX509Certificate2Encrypt = GlobalFunction.ByteArrayToCertificate((byte[])(BdsAccount[0] as DataRowView)["X509CertificateEncrypt"]);
                    }

                    if (VarIsStartProgram)
                    {
                        // The default certificate file is rewritten only on a program start and
                        // only when the public key differs from the saved one.
                        if (SelectDefaultCertificate == null || SelectDefaultCertificate.GetPublicKeyString() != VarTalvivioLocalCertif.Certificate.GetPublicKeyString())
                        {
                            SelectDefaultCertificate = VarTalvivioLocalCertif.Certificate;
                        }
                    }

                    // OK is set only at the end, after every check passed; the early returns above
                    // leave the dialog open.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
            }
        }

        /// <summary>
        /// Sets the process-wide default web proxy from the local configuration before the user can
        /// sign in or ping.
        /// </summary>
        private void FrmSelectKeyCertif_Load(object sender, EventArgs e)
        {
            string StrErr = string.Empty;

            try
            {
                // Proxy credentials are used only when ProxyMailLogin is non-empty; BypassOnLocal
                // goes through Convert.ToBoolean, so a value that isn't a boolean throws and is
                // shown by the catch.
                WebRequest.DefaultWebProxy = GlobalFunction.SetProxy(Configurator.GetValueConfigurationLocalAllAcc("ProxyMailIP"), Configurator.GetValueConfigurationLocalAllAcc("ProxyMailPort"), Configurator.GetValueConfigurationLocalAllAcc("ProxyMailNameDomen"), Configurator.GetValueConfigurationLocalAllAcc("ProxyMailLogin") != string.Empty, Configurator.GetValueConfigurationLocalAllAcc("ProxyMailLogin"), Configurator.GetValueConfigurationLocalAllAcc("ProxyMailPass"), out StrErr, Convert.ToBoolean(Configurator.GetValueConfigurationLocalAllAcc("BypassOnLocal")));

                if (WebRequest.DefaultWebProxy == null && !string.IsNullOrWhiteSpace(StrErr))
                {
                    GlobalFunction.MessageBoxShow(this, StrErr, 300);
                }
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
            }
        }

        /// <summary>
        /// Checks whether the exchange server is reachable and reports the result; it changes no
        /// state.
        /// </summary>
        private void btnPing_Click(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;

            if (Client.Ping(out VarStrErr))
            {
                GlobalFunction.MessageBoxShow(this, "Інтерент з'єднання з сервером обміну ЕД встановлено успішно", 300);
            }
            else
            {
                GlobalFunction.MessageBoxShow(this, "Не вдалося встановити з'єднання з сервером обміну ЕД. Перевірте налаштування інтернету.\n Зараз ви может працювати лише у OFF LINE режимі.", 300, "", VarStrErr, this);
            }
        }

        /// <summary>
        /// Moves focus to the PIN box and shows the status text computed when the certificate list
        /// was built; no new OCSP request is made here.
        /// </summary>
        private void CbCertificate_SelectedIndexChanged(object sender, EventArgs e)
        {
            TxtPIN.Focus();
            TxtPIN.SelectionStart = 0;

            TalvivioLocalCertif VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

            if (VarTalvivioLocalCertif == null || VarTalvivioLocalCertif.Certificate == null)
            {
                return;
            }

            TxtCertificate.Text = VarTalvivioLocalCertif.VerifStatusSert;
        }

        private void ddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAboutBox VarFrmAboutBox = new frmAboutBox();
            VarFrmAboutBox.ShowDialog();
            VarFrmAboutBox.Dispose();
        }

        private void TsmiInstructionUser_Click(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            if (!GlobalFunction.OpenFile(Application.StartupPath + "\\" + "Інструкція користувача BIT eTrade Mail 3.pdf", ref VarStrErr))
            {
                DataClasses.GlobalFunction.MessageBoxShow(this, VarStrErr, 300, "", "", this);
            }
        }

        /// <summary>
        /// Shows the selected certificate through the provider object created in the constructor;
        /// only TalvivioCSP is handled.
        /// </summary>
        private void TsmiViewCertificate_Click(object sender, EventArgs e)
        {
            string strRes = string.Empty;

            if ((CbSelectCSP.SelectedItem as ViewCSP).SelectCSP == EnumerationCSP.TalvivioCSP)
            {
                TalvivioLocalCertif VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

                if (VarTalvivioLocalCertif == null || VarTalvivioLocalCertif.Certificate == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                    return;
                }
                SkcOED.ViewCert(VarTalvivioLocalCertif.Certificate, out strRes);
            }
        }

        /// <summary>
        /// Shows the selected certificate in the standard Windows certificate dialog, independent
        /// of the provider.
        /// </summary>
        private void btnShowCert_Click(object sender, EventArgs e)
        {
            TalvivioLocalCertif VarTalvivioLocalCertif = CbCertificate.SelectedValue as TalvivioLocalCertif;

            if (VarTalvivioLocalCertif == null || VarTalvivioLocalCertif.Certificate == null)
            {
                GlobalFunction.MessageBoxShow(this, "Необхідно вибрати сертифікат", 300);
                return;
            }

            try
            {
                // X509Certificate2UI shows a modal system dialog; exceptions from it are shown as
                // a message.
                X509Certificate2UI.DisplayCertificate(VarTalvivioLocalCertif.Certificate);
            }
            catch (Exception err)
            {
                GlobalFunction.MessageBoxShow(this, err.Message, 300);
            }

        }

    }
}
