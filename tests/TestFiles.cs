/*
 * Gives each test its own empty folder under the system temp path, named by a new GUID so tests
 * never share files.
 */
using System;
using System.IO;

namespace DocExchange.Tests
{
    static class TestFiles
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "docexchange-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
