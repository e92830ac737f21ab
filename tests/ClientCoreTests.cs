using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>ClientCore's own jobs against the database DBUpdater built.</summary>
    [Collection("Database")]
    public class ClientCoreTests
    {
        private string err;

        public ClientCoreTests(Db db)
        {
            Assert.True(db.FirstUpdate);
            typeof(GlobalVariable).GetField("_StrConnect", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Db.ConnStr);
        }

        static T Get<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }

        static void Click(Button b)
        {
            typeof(Button).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(b, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        /// <summary>The directory card of ED types: a new type, then its edit, go to the database and the list.</summary>
        [Fact]
        public void TypeMessageCardSavesNewTypeAndItsEdit()
        {
            var bds = new BindingSource { DataSource = CSqlQuery.TypeMessage_Select(DBNull.Value, out err) };
            foreach (var edit in new[] { false, true })
                using (var frm = new FrmAddUpdateTypeMessage(bds, edit))
                {
                    frm.Show();
                    Application.DoEvents();
                    Get<TextBox>(frm, "TxtNameTypeMes").Text = edit ? " Рахунок-фактура " : "Рахунок";
                    Click(Get<Button>(frm, "BtnSave"));
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
            var row = (DataRowView)bds.Current;
            Assert.Equal("Рахунок-фактура", row["NameTypeMes"]);
            Assert.Equal("Рахунок-фактура", CSqlQuery.TypeMessage_Select(row["IdTypeMes"], out err).Rows[0]["NameTypeMes"]);
        }
    }
}
