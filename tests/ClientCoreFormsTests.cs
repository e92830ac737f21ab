using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataClasses;
using Xunit;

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

        static object Arg(Type p)
        {
            if (p == typeof(string)) return string.Empty;
            if (p == typeof(BindingSource)) return new BindingSource();
            if (p == typeof(TreeNode)) return new TreeNode { Name = "2" };
            if (p == typeof(TreeView)) return new TreeView();
            return p.IsValueType ? Activator.CreateInstance(p) : null;
        }
    }
}
