/*
 * Keeps one shared updater that inspects and upgrades a SQL Server database. UpdateDB reads the
 * current version from dbo.SettingDB and asks FileListMaker for script paths based on the XML file
 * and that version. It creates the database if it is absent, then runs the scripts in list order
 * over a single open connection through ScriptExecutor. Progress, completion and errors are
 * reported only through the onStart, onProgress, onComplete and onFailed events. UpdateDBInThread
 * runs the same work on a background thread. Separate helpers test server reachability, which can
 * show message boxes, and list the server's databases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using System.Data;

namespace DBUpdater
{
    /// <summary>
    /// Загрузчик базы данных
    /// </summary>
    public class Updater
    {
        #region Подготовка загрузчика
        /// <summary>
        /// Backing field for Instance; null until the first access creates the updater.
        /// </summary>
        private static Updater instance;
        /// <summary>
        /// Экземпляр загрузчика базы данных
        /// </summary>
        public static Updater Instance
        {
            get
            {
                // The first read creates the object; every later read returns that same updater.
                if (instance == null)
                    instance = new Updater();
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// File name without its directory of the script being run, set by UpdateDB just before
        /// each script starts.
        /// </summary>
        private string _execScript;
        /// <summary>
        /// Percentage of scripts finished, from integer division: after 3 of 8 scripts it is
        /// 3*100/8 = 37. It is set to 100 after the loop.
        /// </summary>
        private int _execPosition;

        #region События

        #region Старт
        /// <summary>
        /// Делегат для события старта обновления базы данных
        /// </summary>
        /// <param name="scriptCount">Количество скриптов для проигрывания</param>
        public delegate void ScriptStartDelegate(int scriptCount);
        /// <summary>
        /// Событие старта обновления
        /// </summary>
        public event ScriptStartDelegate onStart;
        #endregion

        #region Прогресс
        /// <summary>
        /// Делегат для события прогресса обновления базы данных
        /// </summary>
        /// <param name="position">Номер выполняемого скрипта</param>
        /// <param name="length">Количество скриптов для проигрывания</param>
        /// <param name="scriptName">Выполняемый скрипт</param>
        public delegate void ScriptPogressDelegate(int position, int length, string scriptName);
        /// <summary>
        /// Событие прогресса обновления
        /// </summary>
        public event ScriptPogressDelegate onProgress;
        #endregion

        #region Завершено
        /// <summary>
        /// Делегат для события успешного завершения обновления базы данных
        /// </summary>
        public delegate void ScriptFinishDelegate();
        /// <summary>
        /// Событие завершения обновления
        /// </summary>
        public event ScriptFinishDelegate onComplete;
        #endregion

        #region Ошибка
        /// <summary>
        /// Делегат для события при ошибке обновления базы данных
        /// </summary>
        /// <param name="message">Текст ошибки</param>
        /// <param name="exc">Исключение</param>
        public delegate void ScriptFailedDelegate(string message, Exception exc);
        /// <summary>
        /// Событие при ошибке обновления
        /// </summary>
        public event ScriptFailedDelegate onFailed;
        #endregion

        #endregion

        #region Обновление


        #region Проверка состояния БД
        /// <summary>
        /// Проверка наличия БД
        /// </summary>
        /// <param name="connStr">Строка соединения</param>
        /// <param name="dbName">Имя базы данных</param>
        /// <returns>Есть/Нет базы данных</returns>
        public bool IsDBExist(string connStr, string dbName = null)
        {
            // Any exception, including a failed Open, gives false. So false means either "no such
            // database" or "could not check".
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                try
                {
                    conn.Open();
                    // With no name given, the check is made on the catalog the connection actually
                    // opened.
                    if (string.IsNullOrEmpty(dbName)) dbName = conn.Database;
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT DB_ID(@dbName)";
                    cmd.Parameters.AddWithValue("@dbName", (object)dbName ?? DBNull.Value);
                    // DB_ID returns NULL for an unknown name, and ExecuteScalar hands that back as
                    // DBNull.Value.
                    if (cmd.ExecuteScalar() != DBNull.Value)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion

        #region Создание БД
        /// <summary>
        /// Создание базы данных
        /// </summary>
        /// <param name="connStr">Строка соединения</param>
        internal void CreateDataBase(string connStr)
        {
            // The target name comes from Initial Catalog. The connection is switched to master
            // because the target cannot be opened before it exists.
            var cb = new SqlConnectionStringBuilder(connStr);
            string dbName = cb.InitialCatalog;
            cb.InitialCatalog = "master";
            connStr = cb.ConnectionString;
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The name is wrapped in double quotes and any embedded quote is doubled, so a"b
                // becomes "a""b".
                cmd.CommandText = "CREATE DATABASE \"" + (dbName ?? string.Empty).Replace("\"", "\"\"") + "\"";
                // Exceptions are not caught here. UpdateDB calls this outside its try blocks, so a
                // failure reaches UpdateDB's caller.
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region Версия БД
        /// <summary>
        /// Получения версии базы данных
        /// </summary>
        /// <param name="connString">Строка соединения</param>
        /// <returns>Версия БД</returns>
        public Version GetVersion(string connString)
        {
            // Returns 0.0 whenever the database is missing or unreachable.
            if (IsDBExist(connString))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(connString))
                    {
                        conn.Open();
                        var cmd = conn.CreateCommand();
                        cmd.CommandText = "SELECT * FROM dbo.SettingDB";
                        // ExecuteScalar takes the first column of the first row. A null or empty
                        // result becomes an empty string, which Version rejects.
                        var versStr = Convert.ToString(cmd.ExecuteScalar());
                        // A text such as "1.2.3" parses to version 1.2.3. Any text that will not
                        // parse throws and falls through to the 0.0 result.
                        var vers = new Version(versStr);
                        return vers;
                    }
                }
                catch
                {
                }
            }
            return new Version(0, 0);
        }
        #endregion

        #region Получение имен файлов для обновления
        /// <summary>
        /// Создаем последовательность SQL скриптов
        /// </summary>
        /// <param name="xmlFileName">Файл списка скриптов</param>
        /// <param name="vers">Текущая версия бд</param>
        /// <returns>Список скриптов для запуска</returns>
        private List<string> GetScriptNames(string xmlFileName, Version vers)
        {
            // Passes the current version with the XML file, so the returned list depends on what
            // the database already has.
            return FileListMaker.CreateFileNameArray(xmlFileName, vers);
        }
        #endregion

        #region Обновление базы даннных

        #region Обновление БД
        /// <summary>
        /// Обновление базы данных
        /// </summary>
        /// <param name="xmlFileName">Имя файла описания обновления</param>
        /// <param name="connectionString">Строка соединения</param>
        /// <returns>База данных успешно обновлена</returns>
        public bool UpdateDB(string xmlFileName, string connectionString)
        {
            // A missing description file is reported through onFailed with a null exception.
            // onStart is never raised in that case.
            if (!File.Exists(xmlFileName))
            {
                if (onFailed != null)
                    onFailed(String.Format("Файл оновлення бази даних {0} не знайдено.", xmlFileName), null);
                
                return false;
            }

            // Читаем текущую версию БД
            Version vers = GetVersion(connectionString);
            
            // Получем список файлов обновления
            var batches = GetScriptNames(xmlFileName, vers);

            // onStart fires before the database is created, with the number of scripts that will
            // be run.
            if (onStart != null)
                onStart(batches.Count);

            // Создаем БД, если таковой не существует
            if (!IsDBExist(connectionString))
            {
                // Polls up to 100 times at 100 ms, about 10 seconds, for the new database to
                // become visible. The method continues even if it never does.
                CreateDataBase(connectionString);
                for (int i = 0; !IsDBExist(connectionString) && i < 100; i++)
                    Thread.Sleep(100);
            }
            // Every script runs on this one connection, in the order the list gives.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    // fail is passed by reference to ScriptExecutor. Once it comes back false, the
                    // next iteration breaks out and the remaining scripts are skipped before the
                    // completion steps below.
                    bool fail = true;
                    int cnt = 0;
                    foreach (string scriptName in batches)
                    {
                        if (!fail)
                            break;
                        try
                        {
                            _execScript = Path.GetFileName(scriptName);
                            if (onProgress != null)
                                onProgress(++cnt, batches.Count, scriptName);
                            ScriptExecutor.ExecuteScript(scriptName, conn, ref fail);
                            // The percentage is updated only after the script returns without
                            // throwing. For 2 of 3 scripts it is 66.
                            _execPosition = cnt * 100 / batches.Count;
                        }
                        catch (Exception ee)
                        {
                            // An exception from any script stops the whole update. The message
                            // carries the script path, the error text and the database name.
                            string msg = String.Format("База даних: {2}\n\r Помилка при виконанні скрипта {0}:\n\r {1}", scriptName, ee.Message, conn.Database);
                            if (onFailed != null)
                                onFailed(msg, ee);
                            return false;
                        }
                    }
                    // This also happens when the list is empty, since the loop body and its
                    // division never run.
                    _execPosition = 100;
                    if (onComplete != null)
                        onComplete();
                    return true;
                }
                catch (Exception ee)
                {
                    // Reached mainly when Open fails, because script errors are handled inside the
                    // loop.
                    if (onFailed != null)
                        onFailed(String.Format("Помилка при оновлені БД:\n\r {0}", ee.Message), ee);
                    return false;
                }
            }
        }
        /// <summary>
        /// A parameterless wrapper, as Thread requires. It reads its arguments from the fields
        /// below.
        /// </summary>
        private void StartUpdateDB()
        {
            UpdateDB(updXmlFileName, updConnectionString);
        }
        /// <summary>
        /// Arguments for the worker thread. Each call to UpdateDBInThread overwrites them.
        /// </summary>
        private string updXmlFileName;
        private string updConnectionString;
        /// <summary>
        /// Обновление базы данных в потоке
        /// </summary>
        /// <param name="xmlFileName">Имя файла описания обновления</param>
        /// <param name="connectionString">Строка соединения</param>
        public void UpdateDBInThread(string xmlFileName, string connectionString)
        {
            updXmlFileName = xmlFileName;
            updConnectionString = connectionString;
            // A background thread does not keep the process alive. The events are raised on this
            // worker thread, so handlers that touch WinForms controls must marshal through Invoke.
            Thread thread = new Thread(StartUpdateDB) { Name = "UpdateDataBase Thread", IsBackground = true };
            thread.Start();
        }
        #endregion
        #endregion
        #endregion
        #region Проверка состояния сервера
        /// <summary>
        /// Проверяем доступность сервера БД
        /// </summary>
        /// <param name="connStr">Строка соединения</param>
        /// <param name="silentMode">Режим тихой работы</param>
        /// <returns>Результат выполнения проверки</returns>
        public bool IsServerAvailable(string connStr, bool silentMode = false)
        {
            // Only SqlException is caught, and the connection is built outside the try. Other
            // errors propagate to the caller.
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                try
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT @@version";
                    // The query's result is ignored; a successful open plus query is the whole
                    // test.
                    cmd.ExecuteNonQuery();
                    return true;
                }
                catch (SqlException ee)
                {
                    if (!silentMode)
                    {
                        // Known SQL Server error numbers choose the text: 53 gives "server not
                        // found", 4060 "database not found", 18456 "user login error". Any other
                        // number gets a generic connection message.
                        switch (ee.Number)
                        {
                            case 53:
                                MessageBox.Show(String.Format( "Сервер '{0}' не знайдено",conn.DataSource));
                                break;
                            case 4060:
                                MessageBox.Show(String.Format( "Базу даних {0} не знайдено",conn.Database));
                                break;
                            case 18456:
                                MessageBox.Show("Помилка входу користувача.");
                                break;
                            default:
                                MessageBox.Show("Неможливо з'єднатися з сервером, перевірте настройки з'єднання з сервером.");
                                break;
                        }
                    }
                    return false;
                }
            }
        }
        #endregion
        #region Получения списка доступных БД
        /// <summary>
        /// Получения списка доступных на сервере БД
        /// </summary>
        /// <param name="connStr">Строка соединения</param>
        /// <returns>Список доступных БД</returns>
        internal List<string> GetDBList(string connStr)
        {
            // Returns the names sorted alphabetically. Any error yields an empty list, so callers
            // cannot tell a failure from an empty result.
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                try
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT name FROM sys.Databases ORDER BY name";
                    using (var dr = cmd.ExecuteReader())
                    {
                        List<string> lst = new List<string>();
                        while (dr.Read())
                        {
                            lst.Add(dr.GetString(0));
                        }
                        return lst;
                    }
                }
                catch (Exception)
                {
                    return new List<string>();
                }
            }
        }
        #endregion
    }
}
