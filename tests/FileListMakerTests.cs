/*
 * Checks that FileListMaker.CreateFileNameArray reads the version manifest and keeps only scripts
 * of versions newer than the one given. The scripts come back ordered by numeric version rather
 * than by manifest order, as paths rooted in the manifest's folder.
 */
using System;
using System.IO;
using System.Linq;
using DBUpdater;
using Xunit;

namespace DocExchange.Tests
{
    public class FileListMakerTests
    {
        [Fact]
        public void OnlyScriptsOfNewerVersionsInVersionOrder()
        {
            string dir = TestFiles.NewDir();
            string xml = Path.Combine(dir, "DBUpdate.xml");
            // The versions are out of order, and 1.10 would sort before 1.2 as text, so the
            // expected order proves a numeric comparison; a1 before a2 shows scripts keep their
            // order within a version.
            File.WriteAllText(xml,
                "<DBUpdate>" +
                "<Version number='1.10.0.0'><Script>c.sql</Script></Version>" +
                "<Version number='1.0.0.0'><Script>a1.sql</Script><Script>a2.sql</Script></Version>" +
                "<Version number='1.2.0.0'><Script>b.sql</Script></Version>" +
                "</DBUpdate>");

            var all = FileListMaker.CreateFileNameArray(xml, new Version(0, 0));
            Assert.Equal(new[] { "a1.sql", "a2.sql", "b.sql", "c.sql" }, all.Select(Path.GetFileName));
            Assert.Equal(Path.Combine(dir, "a1.sql"), all[0]);

            var newer = FileListMaker.CreateFileNameArray(xml, new Version(1, 2, 0, 0));
            Assert.Equal(new[] { "c.sql" }, newer.Select(Path.GetFileName));
        }
    }
}
