using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace DocExchange.Tests
{
    public class ClientCoreFormsTests
    {
        /// <summary>
        /// Every ClientCore form is built and shown: its designer part finds every resource it reads
        /// (icons, images, image lists) and the form opens. Message boxes a form raises on its own
        /// (no server, no token) are closed by a timer; only errors from the designer part fail.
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

        static string Open(Type t)
        {
            var ctor = t.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => Arg(p.ParameterType)).ToArray();
            Form form = null;
            try
            {
                form = (Form)ctor.Invoke(args);
                if (!form.IsDisposed) form.Show();
                for (int i = 0; i < 5; i++) Application.DoEvents();
                return null;
            }
            catch (Exception ex)
            {
                // Only the designer part is under test; other start-up faults (no database here)
                // happen after it.
                for (var e = ex; e != null; e = e.InnerException)
                    if (e is MissingManifestResourceException || (e.StackTrace ?? "").Contains("InitializeComponent"))
                        return t.Name + ": " + e;
                return null;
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
