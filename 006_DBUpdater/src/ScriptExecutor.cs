using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DBUpdater
{
    /// <summary>
    /// Runs one update script on an open connection, batch by batch; a line holding only GO ends
    /// a batch. An error in a batch is thrown to the Updater, which stops the update.
    /// </summary>
    public static class ScriptExecutor
    {
        public static void ExecuteScript(string scriptName, SqlConnection conn, ref bool fail)
        {
            string script = File.ReadAllText(scriptName, Encoding.UTF8);
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0)
                    continue;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 0;
                    cmd.CommandText = batch;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
