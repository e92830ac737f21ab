/*
 * Keeps two groups of settings as DataSets held in static fields and mirrors each to a local XML
 * file: one group per account and one shared by all accounts. A read method seeds its file from
 * the database on first use; on later runs it loads the file and appends only those database rows
 * whose key the file lacks. The get and set methods load their DataSet on the first call and reuse
 * it after that. Set methods change memory only, and SaveConfigurationLocal writes a DataSet back
 * to disk.
 */
using System;
using System.Data;
using System.IO;

using System.Windows.Forms;

namespace DataClasses
{
    public static class Configurator
    {
        /// <summary>
        /// Per-account settings. This is null until ReadConfigurationAcc succeeds, and every call
        /// to that method resets it to null first.
        /// </summary>
        public static DataSet ConfigurationLocalAccDS = null; //налаштування конфігурації для кожного акаунта
        /// <summary>
        /// Rebuilt on each ReadConfigurationAcc call, even when the caller passes its own path.
        /// </summary>
        public static string DefaultPathFileAcc = string.Empty;
        public static string NameConfigLocalAccDS = "ConfigurationLocalAccDS";
        /// <summary>
        /// The account getter and setter look up the table by the literal
        /// "ConfigurationLocalAccDT", not by this field, so the two must stay equal.
        /// </summary>
        public static string NameConfigLocalAccDT = "ConfigurationLocalAccDT";
        public static string ExtenConfigLocalAccDT = ".cfg";


        /// <summary>
        /// Shared settings with a single-column key. The load, get and set methods handle this
        /// field the same way as ConfigurationLocalAccDS.
        /// </summary>
        public static DataSet ConfigurationLocalAllAccDS = null; //налаштування конфігурації для akkaунтів
        public static string DefaultPathFileAllAcc = string.Empty;
        public static string NameConfigLocalAllAccDS = "ConfigurationLocalAllAccDS";
        public static string NameConfigLocalAllAccDT = "ConfigurationLocalAllAccDT";
        public static string ExtenConfigLocalAllAccDT = ".cfg";

        /// <summary>
        /// Loads the account's settings into ConfigurationLocalAccDS, creating or extending the
        /// local file as needed. It returns false and sets VarStrErr on a missing account, a failed
        /// database read or any exception.
        /// </summary>
        public static bool ReadConfigurationAcc(out string VarStrErr, uint? VarIdAcc, string VarNameConfigLocalAccDT, string VarPathFileAcc = "")
        {
            VarStrErr = string.Empty;
            // Cleared before anything can fail, so callers can test the field for null to detect
            // an unsuccessful load.
            ConfigurationLocalAccDS = null;

            try
            {
                // Account id 0 is rejected as well as null.
                if (VarIdAcc == null || VarIdAcc < 1)
                {
                    VarStrErr = @"Спочатку необхідно авторизуватися (ReadConfigurationAcc)";
                    return false;
                }

                // No separator is inserted, so PathIndividualUserSettings must end with one. For
                // example, "C:\cfg\" with table "ConfigurationLocalAccDT" and account 7 gives
                // "C:\cfg\ConfigurationLocalAccDT_7.cfg".
                DefaultPathFileAcc = GlobalVariable.PathIndividualUserSettings + VarNameConfigLocalAccDT + "_" + VarIdAcc.Value.ToString() + ExtenConfigLocalAccDT;
                if (string.IsNullOrWhiteSpace(VarPathFileAcc))
                {
                    VarPathFileAcc = DefaultPathFileAcc;
                    if (string.IsNullOrWhiteSpace(VarPathFileAcc))
                    {
                        VarStrErr = @"Відсутні шлях до файлу конфігурації акаунта";
                        return false;
                    }
                }

                // The folder must exist before WriteXml can create the file on first use.
                if (!File.Exists(VarPathFileAcc))
                {
                    string tmpFolder = Path.GetDirectoryName(VarPathFileAcc);
                    if (!Directory.Exists(tmpFolder))
                    {
                        Directory.CreateDirectory(tmpFolder);
                    }
                }

                if (VarIdAcc != null)
                {
                    if (!File.Exists(VarPathFileAcc))
                    {
                        // First run for this account: the settings are seeded from the database.
                        // If the query returns nothing, no file is written, so the next call tries
                        // the database again.
                        DataTable tmpDT = CSqlQuery.GetConfiguration(VarIdAcc.Value, VarNameConfigLocalAccDT, out VarStrErr);
                        if (tmpDT == null || tmpDT.Rows.Count < 1)
                        {
                            VarStrErr = @"Не вдалося прочитати настройки конфігурації за замовчуванням (з бази даних)";
                            return false;
                        }

                        ConfigurationLocalAccDS = new DataSet();
                        ConfigurationLocalAccDS.Tables.Add(tmpDT);

                        // Rows are marked unchanged before writing. WriteSchema stores the columns
                        // and primary key with the data, so ReadXml can later restore the key that
                        // Rows.Find depends on.
                        ConfigurationLocalAccDS.AcceptChanges();
                        ConfigurationLocalAccDS.WriteXml(VarPathFileAcc, XmlWriteMode.WriteSchema);
                    }
                    else
                    {
                        // Auto mode picks up the inline schema written above, including the
                        // primary key.
                        ConfigurationLocalAccDS = new DataSet();
                        ConfigurationLocalAccDS.ReadXml(VarPathFileAcc, XmlReadMode.Auto);
                        DataTable tmpDT = CSqlQuery.GetConfiguration(VarIdAcc.Value, VarNameConfigLocalAccDT, out VarStrErr);

                        // Merge step: local values always win. Rows from the database are added
                        // only when their (IdAcc, key) pair is missing locally, so edited values
                        // are never overwritten.
                        bool needSaveNewRow = false; //чи потрібно зберегти нові зміни (з бази даних)
                        foreach (DataRow row in tmpDT.Rows)
                        {
                            // The key values must follow the primary key's column order, IdAcc
                            // then key. If the loaded table has no primary key, Find throws and
                            // the catch returns false.
                            if (ConfigurationLocalAccDS.Tables[VarNameConfigLocalAccDT].Rows.Find(new object[] { row["IdAcc"], row["key"] }) == null)
                            {//якщо не відшукали рядок - є нові налаштування конфігурації
                                // Each field is copied as a string. The new row gets its typed
                                // values from the column types restored from the file's schema.
                                DataRow newRow = ConfigurationLocalAccDS.Tables[VarNameConfigLocalAccDT].NewRow();
                                newRow["key"] = row["key"].ToString();
                                newRow["value"] = row["value"].ToString();
                                newRow["comment"] = row["comment"].ToString();
                                newRow["IdAcc"] = row["IdAcc"].ToString();
                                ConfigurationLocalAccDS.Tables[VarNameConfigLocalAccDT].Rows.Add(newRow);
                                needSaveNewRow = true;
                            }
                        }

                        // The file is rewritten only when at least one row was added, so an
                        // unchanged merge does no disk write.
                        if (needSaveNewRow)//якщо є нові налаштування конфігурації
                            if (!SaveConfigurationLocal(out VarStrErr, ConfigurationLocalAccDS, VarPathFileAcc))
                                return false;
                    }

                }


                return true;
            }
            catch (Exception tmpErr)
            {
                // Only the exception message is kept. Any settings loaded before the failure stay
                // in ConfigurationLocalAccDS.
                VarStrErr = string.Format("Помилка конфігурації програми: \n{0}", tmpErr.Message);
            }
            return false;
        }

        /// <summary>
        /// Shared counterpart of ReadConfigurationAcc with no account id. The file name has no id
        /// suffix, and rows are matched by "key" alone.
        /// </summary>
        public static bool ReadConfigurationAllAcc(out string VarStrErr, string VarNameConfigLocalAllAccDT, string VarPathFileAllAcc = "")
        {
            VarStrErr = string.Empty;
            ConfigurationLocalAllAccDS = null;

            try
            {


                // For example, "C:\cfg\" with "ConfigurationLocalAllAccDT" gives
                // "C:\cfg\ConfigurationLocalAllAccDT.cfg".
                DefaultPathFileAllAcc = GlobalVariable.PathIndividualUserSettings + VarNameConfigLocalAllAccDT + ExtenConfigLocalAllAccDT;
                if (string.IsNullOrWhiteSpace(VarPathFileAllAcc))
                {
                    VarPathFileAllAcc = DefaultPathFileAllAcc;
                    if (string.IsNullOrWhiteSpace(VarPathFileAllAcc))
                    {
                        VarStrErr = @"Відсутні шлях до файлу конфігурації всіх акаунтів";
                        return false;
                    }
                }

                if (!File.Exists(VarPathFileAllAcc))
                {
                    string tmpFolder = Path.GetDirectoryName(VarPathFileAllAcc);
                    if (!Directory.Exists(tmpFolder))
                    {
                        Directory.CreateDirectory(tmpFolder);
                    }
                }

                if (!File.Exists(VarPathFileAllAcc))
                {
                    // A null account id asks CSqlQuery.GetConfiguration for the shared settings.
                    DataTable tmpDT = CSqlQuery.GetConfiguration(null, VarNameConfigLocalAllAccDT, out VarStrErr);
                    if (tmpDT == null || tmpDT.Rows.Count < 1)
                    {
                        VarStrErr = @"Не вдалося прочитати настройки конфігурації за замовчуванням (з бази даних)";
                        return false;
                    }

                    ConfigurationLocalAllAccDS = new DataSet();
                    ConfigurationLocalAllAccDS.Tables.Add(tmpDT);

                    ConfigurationLocalAllAccDS.AcceptChanges();
                    ConfigurationLocalAllAccDS.WriteXml(VarPathFileAllAcc, XmlWriteMode.WriteSchema);
                }
                else
                {
                    ConfigurationLocalAllAccDS = new DataSet();
                    ConfigurationLocalAllAccDS.ReadXml(VarPathFileAllAcc, XmlReadMode.Auto);

                    DataTable tmpDT = CSqlQuery.GetConfiguration(null, VarNameConfigLocalAllAccDT, out VarStrErr);
                    // Here an empty database result also fails a load from an existing file, so
                    // the shared settings need the database reachable on every load.
                    // ConfigurationLocalAllAccDS still holds the file's data after this early
                    // return.
                    if (tmpDT == null || tmpDT.Rows.Count < 1)
                    {
                        VarStrErr = @"Не вдалося прочитати настройки конфігурації за замовчуванням (з бази даних)";
                        return false;
                    }

                    bool needSaveNewRow = false; //чи потрібно зберегти нові зміни (з бази даних)
                    foreach (DataRow row in tmpDT.Rows)
                    {
                        // The primary key here is the single "key" column, so the lookup array
                        // holds only that value.
                        if (ConfigurationLocalAllAccDS.Tables[VarNameConfigLocalAllAccDT].Rows.Find(new object[] { row["key"] }) == null)
                        {//якщо не відшукали рядок - є нові налаштування конфігурації
                            DataRow newRow = ConfigurationLocalAllAccDS.Tables[VarNameConfigLocalAllAccDT].NewRow();
                            newRow["key"] = row["key"].ToString();
                            newRow["value"] = row["value"].ToString();
                            newRow["comment"] = row["comment"].ToString();
                            ConfigurationLocalAllAccDS.Tables[VarNameConfigLocalAllAccDT].Rows.Add(newRow);
                            needSaveNewRow = true;
                        }
                    }

                    if (needSaveNewRow)//якщо є нові налаштування конфігурації
                        if (!SaveConfigurationLocal(out VarStrErr, ConfigurationLocalAllAccDS, VarPathFileAllAcc))
                            return false;
                }

                return true;
            }
            catch (Exception tmpErr)
            {
                VarStrErr = string.Format("Помилка конфігурації програми: \n{0}", tmpErr.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the value as a string, or an empty string when there is no account, no loaded
        /// settings, no such key, or a value that GlobalFunction.IsValue rejects. Only the
        /// missing-key case shows its own message.
        /// </summary>
        public static string GetValueConfigurationLocalAcc(string VarKey, uint? VarIdAcc)
        {//отримати значення з ConfigurationLocalAccDS
            string tmpStrOutputError = string.Empty;
            try
            {
                // A null account returns silently, unlike the setter, which shows a message.
                if (VarIdAcc == null)
                    return string.Empty;

                if (ConfigurationLocalAccDS == null)
                {
                    // Loads only when nothing is cached. The cached DataSet is then reused
                    // whatever VarIdAcc is passed, so another account's keys aren't found until
                    // ReadConfigurationAcc is called for it.
                    if (!ReadConfigurationAcc(out tmpStrOutputError, VarIdAcc, NameConfigLocalAccDT))
                    {
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                    }

                    // Checked again because a failed read leaves the field null. In that case the
                    // user sees the read error first and then this message.
                    if (ConfigurationLocalAccDS == null)
                    {
                        tmpStrOutputError = string.Format("Відсутні налаштування конфігурації \n{0}" ,VarKey);
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                        return string.Empty;
                    }
                }

                // Lookup order (IdAcc, key) matches the primary key restored from the file.
                DataRow currRow = ConfigurationLocalAccDS.Tables["ConfigurationLocalAccDT"].Rows.Find(new object[] { VarIdAcc, VarKey });
                // A row whose value fails GlobalFunction.IsValue matches neither branch and falls
                // through to the silent empty return.
                if (currRow != null && GlobalFunction.IsValue(currRow["value"]) != null)
                {
                    return currRow["value"].ToString();
                }
                else if (currRow == null)
                {
                    tmpStrOutputError = string.Format("Відсутній ключ конфігурації: \n{0}" ,VarKey);
                    GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                }
            }
            catch (Exception tmpErr)
            {
                GlobalFunction.MessageBoxShow(null, tmpErr.Message);
            }

            return string.Empty;
        }
        /// <summary>
        /// Shared counterpart of GetValueConfigurationLocalAcc. The same empty-string results
        /// apply, except that no account id is needed.
        /// </summary>
        public static string GetValueConfigurationLocalAllAcc(string VarKey)
        {//отримати значення з ConfigurationLocalAllAccDT
            string tmpStrOutputError = string.Empty;
            try
            {
                if (ConfigurationLocalAllAccDS == null)
                {
                    // One combined message is shown: the read error followed by the
                    // missing-settings line.
                    if (!ReadConfigurationAllAcc(out tmpStrOutputError, NameConfigLocalAllAccDT) || ConfigurationLocalAllAccDS == null)
                    {
                        tmpStrOutputError += (Environment.NewLine 
                                            + string.Format(@"Відсутні налаштування конфігурації (GetValueConfigurationLocalAllAcc)"));
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                        return string.Empty;
                    }
                }

                // Unlike the account getter, the table is found through the name field.
                DataRow currRow = ConfigurationLocalAllAccDS.Tables[NameConfigLocalAllAccDT].Rows.Find(new object[] { VarKey });
                if (currRow != null && GlobalFunction.IsValue(currRow["value"]) != null)
                {
                    return currRow["value"].ToString();
                }
                else if (currRow == null)
                {
                    tmpStrOutputError = string.Format("Відсутній ключ конфігурації: \n{0}", VarKey);
                    GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                }
            }
            catch (Exception tmpErr)
            {
                GlobalFunction.MessageBoxShow(null, tmpErr.Message);
            }

            return string.Empty;
        }


        /// <summary>
        /// Changes the value in memory only. The file is updated only when SaveConfigurationLocal
        /// is called with this DataSet. It returns false without any message when the key does not
        /// exist, so new keys cannot be added here.
        /// </summary>
        public static bool SetValueConfigurationLocalAcc(string VarKey, string VarValue, uint? VarIdAcc)
        {
            string tmpStrOutputError = string.Empty;
            try
            {
                if (VarIdAcc == null)
                {
                    GlobalFunction.MessageBoxShow(null, "Спочатку необхідно авторизуватися (SetValueConfigurationLocalAcc)");
                    return false;
                }

                if (ConfigurationLocalAccDS == null)
                {
                    if (!ReadConfigurationAcc(out tmpStrOutputError, VarIdAcc, NameConfigLocalAccDT))
                    {
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                    }

                    if (ConfigurationLocalAccDS == null)
                    {
                        tmpStrOutputError = string.Format("Відсутні налаштування конфігурації \n{0}\n{1}", VarKey, VarValue);
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                        return false;
                    }
                }

                DataRow currRow = ConfigurationLocalAccDS.Tables["ConfigurationLocalAccDT"].Rows.Find(new object[] { VarIdAcc, VarKey });
                if (currRow != null)
                {
                    // The row stays Modified until SaveConfigurationLocal calls AcceptChanges.
                    currRow["value"] = VarValue;
                    return true;
                }
            }
            catch (Exception tmpErr)
            {
                GlobalFunction.MessageBoxShow(null, tmpErr.Message);
            }

            return false;
        }

        /// <summary>
        /// Shared counterpart of SetValueConfigurationLocalAcc. It also changes memory only and
        /// returns false silently for an unknown key.
        /// </summary>
        public static bool SetValueConfigurationLocalAllAcc(string VarKey, string VarValue)
        {
            string tmpStrOutputError = string.Empty;
            try
            {
                if (ConfigurationLocalAllAccDS == null)
                {
                    // Loads the shared settings lazily, the same way the shared getter does, so a
                    // set can be the first call.
                    if (!ReadConfigurationAllAcc(out tmpStrOutputError, NameConfigLocalAllAccDT) || ConfigurationLocalAllAccDS == null)
                    {
                        tmpStrOutputError += (Environment.NewLine 
                                            + string.Format(@"Відсутні налаштування конфігурації (SetValueConfigurationLocalAllAcc)"));
                        GlobalFunction.MessageBoxShow(null, tmpStrOutputError);
                        return false;
                    }
                }

                DataRow currRow = ConfigurationLocalAllAccDS.Tables[NameConfigLocalAllAccDT].Rows.Find(new object[] { VarKey });
                if (currRow != null)
                {
                    currRow["value"] = VarValue;
                    return true;
                }
            }
            catch (Exception tmpErr)
            {
                GlobalFunction.MessageBoxShow(null, tmpErr.Message);
            }
            return false;
        }




        /// <summary>
        /// Writes any settings DataSet to the given path, replacing the file. The read methods call
        /// it after a merge, and callers use it to persist values changed by the set methods.
        /// </summary>
        public static bool SaveConfigurationLocal(out string VarStrErr, DataSet VarConfigurationLocalDS, string VarPathFile)
        {
            VarStrErr = string.Empty;
            try
            {
                if (VarConfigurationLocalDS == null)
                {
                    VarStrErr = @"Відсутні налаштування конфігурації (Configurator.ConfigurationLocal == null)";
                    return false;
                }

                if (string.IsNullOrWhiteSpace(VarPathFile))
                {
                    VarStrErr = @"Відсутні шлях до файлу";
                    return false;
                }

                // Commits pending edits, so after a save the DataSet reports no changes.
                VarConfigurationLocalDS.AcceptChanges();

                // Recreates the folder in case it was removed after the file was first loaded.
                if (!Directory.Exists(Path.GetDirectoryName(VarPathFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(VarPathFile));
                }

                // The schema is written again so that the primary key survives the next ReadXml.
                VarConfigurationLocalDS.WriteXml(VarPathFile, XmlWriteMode.WriteSchema);
                return true;
            }
            catch (Exception tmpErr)
            {
                // Only the exception message is returned; the file may be left partly written if
                // WriteXml failed midway.
                VarStrErr = tmpErr.Message;
            }
            return false;
        }
    }
}
