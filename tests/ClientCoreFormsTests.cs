using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using Xunit;
using static DocExchange.Tests.ClientCoreFormsTests;
using static DocExchange.Tests.MailClientTests;
using static DocExchange.Tests.MessageJobsTests;

namespace DocExchange.Tests
{
    [Collection("Database")]
    public class ClientCoreFormsTests
    {
        public ClientCoreFormsTests(Db db)
        {
            Db.Use(Db.ConnStr);
            // The forms open on their own, as before login: no main window, no account.
            ClientCore.CManagWindow.manWnd = null;
            DataClasses.GlobalVariable.IdAcc = null;
        }

        /// <summary>
        /// Every ClientCore form is built and shown over the database: its designer part finds every
        /// resource it reads (icons, images, image lists) and the form opens. Message boxes a form
        /// raises on its own (no server, no token, no account logged in) are closed by a timer.
        /// </summary>
        [Fact]
        public void EveryFormIsConstructedAndShownWithItsResources()
        {
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
            closer.Start();
            var types = typeof(ClientCore.FrmCreateViewMessage).Assembly.GetTypes()
                .Where(t => typeof(Form).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            Assert.True(types.Count >= 29, types.Count.ToString());
            var failed = types.Select(t => Open(t)).Where(m => m != null).ToList();
            closer.Stop();
            Assert.True(failed.Count == 0, string.Join(Environment.NewLine, failed));
        }

        /// <summary>The Статус листа list, opened as the Довідники menu opens it, shows its rows' text.</summary>
        [Fact]
        public void DirectoryListShowsItsRowsText()
        {
            using (var list = new FrmStatusMessage())
            {
                list.Show();
                Application.DoEvents();
                Assert.Contains("Скасовано", Get<DataGridView>(list, "DgvView1").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["NameStatusMes"].FormattedValue));
            }
        }

        /// <summary>The program settings' Ок on a new database, with no local settings file yet, saves them.</summary>
        [Fact]
        public void SettingsOkSavesOnANewDatabase()
        {
            string path = GlobalVariable.PathIndividualUserSettings;
            GlobalVariable.PathIndividualUserSettings = TestFiles.NewDir() + "/";
            Configurator.ConfigurationLocalAllAccDS = null;
            try
            {
                using (var frm = new ClientCore.frmSettings())
                {
                    frm.Show();
                    Application.DoEvents();
                    typeof(ClientCore.frmSettings).GetMethod("BtnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, null });
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
                Configurator.ConfigurationLocalAllAccDS = null;
                Assert.Equal("None", Configurator.GetValueConfigurationLocalAllAcc("TypeAuthorProxy"));
            }
            finally
            {
                GlobalVariable.PathIndividualUserSettings = path;
                Configurator.ConfigurationLocalAllAccDS = null;
            }
        }

        static string Open(Type t)
        {
            var ctor = t.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => Arg(p.ParameterType)).ToArray();
            Form form = null;
            try
            {
                form = (Form)ctor.Invoke(args);
                form.Show();
                for (int i = 0; i < 5; i++) Application.DoEvents();
                return form.IsDisposed ? t.Name + ": closed itself" : null;
            }
            catch (Exception ex)
            {
                return t.Name + ": " + (ex.InnerException ?? ex);
            }
            finally
            {
                if (form != null && !form.IsDisposed) form.Dispose();
            }
        }

        /// <summary>
        /// Runs the job while a timer answers each modal window it opens once: a message box with the answer (its text
        /// kept in the list returned), any other window by onDialog, posted to that window's own message loop.
        /// </summary>
        internal static List<string> Answering(Action job, Action<Form> onDialog, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && seen.Add(x)).ToList())
                {
                    if (!(f is FrmMessageBoxShow)) f.BeginInvoke(new Action(() => onDialog(f)));
                    else { texts.Add(Get<RichTextBox>(f, "RtbMessageErr").Text); f.DialogResult = answer; }
                }
            };
            timer.Start();
            try { job(); }
            finally { timer.Dispose(); }
            return texts;
        }

        /// <summary>Presses the dialog's save button; a dialog that stays open after it is closed, as its user would.</summary>
        internal static void Save(Form f, string handler)
        {
            Call(f, handler, null, null);
            if (f.DialogResult != DialogResult.OK) f.Close();
        }

        static object Arg(Type p)
        {
            if (p == typeof(string)) return string.Empty;
            if (p == typeof(BindingSource)) return new BindingSource();
            if (p == typeof(TreeNode)) return new TreeNode { Name = "2" };
            if (p == typeof(TreeView)) return new TreeView();
            return p.IsValueType ? Activator.CreateInstance(p) : null;
        }
    }

    /// <summary>
    /// The program's settings and the login's connection check: Configurator's settings are process-wide and a refused
    /// connection upsets later calls to the exchange server, so these run alone, after the other collections.
    /// </summary>
    [Collection("Configurator")]
    public class ProgramSettingsTests
    {
        public ProgramSettingsTests(Db db)
        {
            Db.Use(Db.ConnStr);
            GlobalVariable.IdAcc = null;
        }

        /// <summary>The database connection dialog checks the connection its fields make and saves it.</summary>
        [Fact]
        public void ConnectionDialogChecksAndSavesTheConnectionString()
        {
            string file = Path.Combine(TestFiles.NewDir(), "ConnStr.dat");
            using (var dialog = new frmCreateConnectionString(file, Db.ConnStr))
            {
                dialog.Show();
                Assert.Equal(new[] { "З'єднання встановлено" }, Answering(Get<Button>(dialog, "BtnCheck").PerformClick, f => { }));
                Assert.Empty(Answering(Get<Button>(dialog, "BtnOk").PerformClick, f => { }));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal(Db.ConnStr, File.ReadAllText(file));
            Assert.Equal(Db.ConnStr, GlobalVariable.StrConnect);
        }

        /// <summary>
        /// The login form's connection check, against a port where nothing listens, reports that the server does not answer.
        /// Here, not with the exchange-server tests: after a refused connection, Mono's later calls to that server time out.
        /// </summary>
        [Fact]
        public void LoginConnectionCheckReportsAServerThatDoesNotAnswer()
        {
            Assert.NotNull(CryptoServiceTests.Pki.Value);
            // As at the program's start: no proxy to the server made yet.
            typeof(Client).GetField("client", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            try
            {
                Assert.True(Configurator.SetValueConfigurationLocalAllAcc("ServerAddress", "http://127.0.0.1:" + MailServerFixture.FreePort() + "/"));
                using (var login = new FrmSelectKeyCertif(new string[0]))
                {
                    var shown = Answering(() => { login.Show(); Application.DoEvents(); Get<Button>(login, "btnPing").PerformClick(); }, f => { });
                    Assert.StartsWith("Не вдалося встановити з'єднання з сервером обміну ЕД", shown.Last());
                }
            }
            finally { Configurator.ConfigurationLocalAllAccDS = null; }
        }

        /// <summary>
        /// The program settings (frmSettings; no account logged in, so the shared ones) saved into a settings file read from
        /// the database's defaults, and the local profile (FrmLocalSetting) saved into the program's config: a new form
        /// shows each again.
        /// </summary>
        [Fact]
        public void ProgramSettingsAndLocalProfileAreSavedAndReadBack()
        {
            string err = string.Empty, file = Path.Combine(TestFiles.NewDir(), "all.cfg"), shared = Configurator.DefaultPathFileAllAcc, guid = null;
            try
            {
                var shown = Answering(() =>
                {
                    Assert.True(Configurator.ReadConfigurationAllAcc(out err, Configurator.NameConfigLocalAllAccDT, file), err);
                    Configurator.DefaultPathFileAllAcc = file;
                    using (var settings = new frmSettings())
                    {
                        settings.Show();
                        Get<TextBox>(settings, "TxtAddressTimestamp").Text = "http://127.0.0.1:1/tsp";
                        Get<Button>(settings, "BtnOk").PerformClick();
                    }
                    Assert.True(Configurator.ReadConfigurationAllAcc(out err, Configurator.NameConfigLocalAllAccDT, file), err);
                    using (var settings = new frmSettings())
                    {
                        settings.Show();
                        Assert.Equal("http://127.0.0.1:1/tsp", Get<TextBox>(settings, "TxtAddressTimestamp").Text);
                    }

                    using (var profile = new FrmLocalSetting())
                    {
                        profile.Show();
                        Application.DoEvents();
                        Call(profile, "BtnGuidProfile_MouseClick", null, null);
                        guid = Get<TextBox>(profile, "TxtGuidProfile").Text;
                        Call(profile, "BtnSave_MouseClick", null, null);
                        Assert.Equal(DialogResult.OK, profile.DialogResult);
                    }
                    using (var profile = new FrmLocalSetting())
                    {
                        profile.Show();
                        Application.DoEvents();
                        Assert.Equal(guid, Get<TextBox>(profile, "TxtGuidProfile").Text);
                    }
                }, f => { });
                Assert.Empty(shown);
            }
            finally
            {
                Configurator.ConfigurationLocalAllAccDS = null;
                Configurator.DefaultPathFileAllAcc = shared;
                GlobalFunction.SetAppConfig("DSLocalSetting", "", ref err, true);
            }
        }
    }
}
