using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace DBUpdater
{
    /// <summary>
    /// Runs one update script on an open connection, as one command. An error is thrown to the
    /// Updater, which stops the update.
    /// </summary>
    public static class ScriptExecutor
    {
        public static void ExecuteScript(string scriptName, SqlConnection conn, ref bool fail)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandTimeout = 0;
                cmd.CommandText = File.ReadAllText(scriptName, Encoding.UTF8);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
