/*
 * Tests of the DataClasses helpers and of the Configurator settings store. The first class checks
 * that IsValue swaps in a default only for null and DBNull and adds a suffix in its three-argument
 * form. It also checks that a typed DSPattern comes back intact after ObjectToByteArray and
 * ByteArrayToObject. The second class fills the per-account and all-account settings DataSets by
 * hand, sets one value in each, saves both to XML, reloads them and reads the values back. It
 * clears the static DataSets afterward.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DataClasses;
using Xunit;

namespace DocExchange.Tests
{
    public class DataClassesTests
    {
        /// <summary>
        /// Each assertion pairs a value with its default: null and DBNull give the default, and the
        /// one-argument form gives null, while an empty string or 5u comes back unchanged.
        /// </summary>
        [Fact]
        public void IsValueGivesTheDefaultOnlyForNullAndDBNull()
        {
            Assert.Equal(DBNull.Value, GlobalFunction.IsValue(null, DBNull.Value));
            Assert.Equal("", DBNull.Value.IsValue(""));
            Assert.Null(GlobalFunction.IsValue(DBNull.Value));
            Assert.Equal("", "".IsValue(DBNull.Value));
            Assert.Equal(5u, GlobalFunction.IsValue(5u, DBNull.Value));
            // In the three-argument form the third argument is added after a non-blank value, so
            // "12" becomes "12\", while " " yields the empty default with no backslash; the pieces
            // then join to C:\R\12\a.pdf.
            Assert.Equal(@"C:\R\12\a.pdf", GlobalFunction.IsValue(@"C:\R\", "") + "12".IsValue("", "\\").ToString() + " ".IsValue("", "\\") + "a.pdf");
        }

        [Fact]
        public void PatternSurvivesObjectToByteArray()
        {
            // The pattern carries Cyrillic text and a byte array, so the round trip covers both
            // Unicode strings and a binary column.
            var pattern = new DSPattern();
            var topic = pattern.Topic.NewTopicRow();
            topic.Topic = "Рахунок";
            pattern.Topic.AddTopicRow(topic);
            var post = pattern.PostLetters.NewPostLettersRow();
            post.PostLetters = "Текст";
            pattern.PostLetters.AddPostLettersRow(post);
            var rec = pattern.Reciever.NewRecieverRow();
            rec.IdAcc = 7;
            rec.EDRPOU = "12345678";
            rec.X509Certificate = new byte[] { 1, 2, 3 };
            pattern.Reciever.AddRecieverRow(rec);

            // The "as" cast yields null if the bytes do not come back as a DSPattern, which the
            // NotNull check then catches.
            var back = GlobalFunction.ByteArrayToObject(GlobalFunction.ObjectToByteArray(pattern)) as DSPattern;

            Assert.NotNull(back);
            Assert.Equal("Рахунок", back.Topic[0].Topic);
            Assert.Equal("Текст", back.PostLetters[0].PostLetters);
            // Single also proves that exactly one receiver row survived.
            var r = back.Reciever.Single();
            // IdAcc is compared as 7u because the column is unsigned; the int literal 7 was
            // converted on assignment.
            Assert.Equal(7u, r.IdAcc);
            Assert.Equal("12345678", r.EDRPOU);
            Assert.Equal(new byte[] { 1, 2, 3 }, r.X509Certificate as byte[]);
        }


    }

    // Configurator's settings are process-wide, so this runs alone (forms of other tests read them).
    [CollectionDefinition("Configurator", DisableParallelization = true)]
    public class ConfiguratorCollection : ICollectionFixture<Db> { }

    [Collection("Configurator")]
    public class ConfiguratorTests
    {
        [Fact]
        public void AccountAndAllAccountSettingsAreSavedAndReadBack()
        {
            string dir = TestFiles.NewDir(), accFile = Path.Combine(dir, "acc_5.cfg"), allFile = Path.Combine(dir, "all.cfg");
            // Both static DataSets are replaced by tables from Settings, each seeded with an empty
            // row for the key the test sets; the per-account row belongs to account 5.
            Configurator.ConfigurationLocalAccDS = Settings(Configurator.NameConfigLocalAccDT, true);
            Configurator.ConfigurationLocalAllAccDS = Settings(Configurator.NameConfigLocalAllAccDT, false);
            try
            {
                Assert.True(Configurator.SetValueConfigurationLocalAcc("DefaultPathSave", "/data/ed", 5));
                Assert.True(Configurator.SetValueConfigurationLocalAllAcc("AddressTimestamp", "http://tsp.local/"));
                // Each DataSet goes to its own file, and err supplies the failure text if either
                // save returns false.
                Assert.True(Configurator.SaveConfigurationLocal(out string err, Configurator.ConfigurationLocalAccDS, accFile), err);
                Assert.True(Configurator.SaveConfigurationLocal(out err, Configurator.ConfigurationLocalAllAccDS, allFile), err);

                // Fresh DataSets read from the files replace the in-memory ones, so the Get calls
                // pass only if the values reached the XML.
                Configurator.ConfigurationLocalAccDS = new DataSet();
                Configurator.ConfigurationLocalAccDS.ReadXml(accFile);
                Configurator.ConfigurationLocalAllAccDS = new DataSet();
                Configurator.ConfigurationLocalAllAccDS.ReadXml(allFile);
                Assert.Equal("/data/ed", Configurator.GetValueConfigurationLocalAcc("DefaultPathSave", 5));
                Assert.Equal("http://tsp.local/", Configurator.GetValueConfigurationLocalAllAcc("AddressTimestamp"));
            }
            finally
            {
                // Nulling both statics in finally keeps the values away from other tests that read
                // Configurator, even when an assertion fails.
                Configurator.ConfigurationLocalAccDS = Configurator.ConfigurationLocalAllAccDS = null;
            }
        }

        // The settings tables as the database gives them: key, value, comment (and IdAcc), keyed by
        // (IdAcc, key) or key.
        static DataSet Settings(string table, bool perAccount)
        {
            var t = new DataTable(table);
            t.Columns.Add("key");
            t.Columns.Add("value");
            t.Columns.Add("comment");
            if (perAccount)
                t.Columns.Add("IdAcc", typeof(long));
            // The per-account table is keyed on (IdAcc, key), so a key can appear once per
            // account, while the shared table is keyed on key alone.
            t.PrimaryKey = perAccount ? new[] { t.Columns["IdAcc"], t.Columns["key"] } : new[] { t.Columns["key"] };
            string key = perAccount ? "DefaultPathSave" : "AddressTimestamp";
            t.Rows.Add(perAccount ? new object[] { key, "", "", 5L } : new object[] { key, "", "" });
            var ds = new DataSet();
            ds.Tables.Add(t);
            // AcceptChanges marks the seeded row as unchanged, as a freshly loaded row would be.
            ds.AcceptChanges();
            return ds;
        }
    }
}
