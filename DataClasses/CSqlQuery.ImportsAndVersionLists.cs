/*
 * Runs SQL Server stored procedures and inline SQL for the app's data tables, with one static
 * method per operation. Every method opens its own connection from GlobalVariable.StrConnect,
 * builds a command with typed input parameters, runs it and closes the connection again, so no
 * connection or transaction is shared between calls. Import and delete methods return true or
 * false and put any exception message in VarStrErr. The list selects return a DataTable even on
 * failure, so their callers have to check VarStrErr. DocTree_Delete is the one method that calls
 * another one here: it first asks IsCountRowDocumTemplate how many documents the container holds
 * and only then runs its own delete.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DataClasses
{
    public partial class CSqlQuery
    {
        #region Процедури- опрацювання додаткових сертифікатів

        /// <summary>
        /// Імпорт запису історії сертифіката шифрування
        /// </summary>
        /// <param name="VarCertificate"></param>
        /// <param name="VarDateHist"></param>
        /// <param name="VarGuidHCEn"></param>
        /// <param name="VarVerHCEn"></param>
        /// <param name="VarGuidAcc"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool HistoryCertifEncrypt_Import(object VarCertificate, object VarDateHist, object VarGuidHCEn, object VarVerHCEn, object VarGuidAcc, out string VarStrErr)
        {
            // The out parameter starts empty, so an empty VarStrErr together with a true result
            // means the call finished without an exception.
            VarStrErr = string.Empty;
            // The connection variable is declared outside the try so that the finally block can
            // reach it, whether the failure happened while opening or while executing.
            SqlConnection Myconn = null;
            try
            {
                // Each call gets a fresh connection that is disposed when the using block ends.
                // The connection string is read from GlobalVariable at call time, so a change to
                // it affects the next call.
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // The procedure name is schema-qualified and the command type is
                        // StoredProcedure. Parameters are therefore matched by name and must agree
                        // with the procedure's declared parameter names.
                        MyCommand.CommandText = "[dbo].[HistoryCertifEncrypt_Import]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        // The certificate is sent as VarBinary with no explicit size. Like every
                        // input here, the argument goes through GlobalFunction.IsValue with
                        // DBNull.Value as its second argument before it is assigned.
                        MyCommand.Parameters.Add("@VarCertificate", SqlDbType.VarBinary);
                        MyCommand.Parameters["@VarCertificate"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarCertificate"].Value = GlobalFunction.IsValue(VarCertificate, DBNull.Value);

                        MyCommand.Parameters.Add("@VarDateHist", SqlDbType.DateTime);
                        MyCommand.Parameters["@VarDateHist"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarDateHist"].Value = GlobalFunction.IsValue(VarDateHist, DBNull.Value);

                        // Identifiers are sent as NVarChar rather than as a uniqueidentifier type,
                        // so the caller passes them as strings.
                        MyCommand.Parameters.Add("@VarGuidHCEn", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidHCEn"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidHCEn"].Value = GlobalFunction.IsValue(VarGuidHCEn, DBNull.Value);

                        MyCommand.Parameters.Add("@VarVerHCEn", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerHCEn"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerHCEn"].Value = GlobalFunction.IsValue(VarVerHCEn, DBNull.Value);

                        MyCommand.Parameters.Add("@VarGuidAcc", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidAcc"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidAcc"].Value = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);

                        // This output parameter is added only so the procedure can return a value.
                        // It is the one parameter here whose direction is Output.
                        MyCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                        // Opening the connection and executing the command can both throw; any
                        // exception goes straight to the catch, and the output value is never
                        // examined.
                        MyCommand.ExecuteNonQuery();

                        // The output value is DBNull when the procedure leaves it unset, so it is
                        // converted only when the procedure actually assigned something.
                        if (MyCommand.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            Convert.ToUInt32(MyCommand.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept and the exception itself is dropped. The false result
                // tells the caller to read VarStrErr.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                // The using block has already disposed the connection by the time this runs, and
                // calling Close on a closed or disposed SqlConnection does not throw. The null
                // check covers a failure in the SqlConnection constructor, where Myconn was never
                // assigned.
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // True means only that no exception occurred. It does not report how many rows the
            // procedure inserted or updated.
            return true;
        }
        #endregion

        #region Процедури- архіви

        /// <summary>
        /// Імпорт ключа
        /// </summary>
        /// <param name="VarGuidSp">Унікальний ідентифікатор оганізації</param>
        /// <param name="VarGuidAg">Унікальний ідентифікатор контрагента</param>
        /// <param name="VarGuidPer">Унікальний ідентифікатор користувача</param>
        /// <param name="VarX509Certificate">Сертифікат відкритого ключа</param>
        /// <param name="VarX509CertificateEncrypt">Закритий ключ шифрування</param>
        /// <param name="VarIdCA">ІД центра сертифікації</param>
        /// <param name="VarVerAcc">Версія ключа</param>
        /// <param name="VarGuidAcc">Унікальний ідентифікатор ключа</param>
        /// <param name="VarAliasAcc">Назва або призначення ключа</param>
        /// <param name="VarAccLevel">Рівень доступу ключа</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool Account_Import(object VarGuidSp, object VarGuidAg, object VarGuidPer, object VarX509Certificate, object VarX509CertificateEncrypt, object VarIdCA, object VarVerAcc, object VarGuidAcc, object VarAliasAcc, object VarAccLevel, out string VarStrErr)
        {
            // Same contract as the encryption-history import: VarStrErr is empty on success, and
            // on failure it holds the exception message and the method returns false.
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // All ten inputs go to [dbo].[Account_Import] by name. Passing null for
                        // any of them leaves the decision to GlobalFunction.IsValue and to the
                        // procedure.
                        MyCommand.CommandText = "[dbo].[Account_Import]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarGuidSp", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidSp"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidSp"].Value = GlobalFunction.IsValue(VarGuidSp, DBNull.Value);

                        MyCommand.Parameters.Add("@VarGuidAg", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidAg"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidAg"].Value = GlobalFunction.IsValue(VarGuidAg, DBNull.Value);

                        MyCommand.Parameters.Add("@VarGuidPer", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidPer"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidPer"].Value = GlobalFunction.IsValue(VarGuidPer, DBNull.Value);

                        // Both the certificate and the encryption key material are sent as
                        // VarBinary, so the caller passes byte arrays or values that ADO.NET can
                        // send as binary.
                        MyCommand.Parameters.Add("@VarX509Certificate", SqlDbType.VarBinary);
                        MyCommand.Parameters["@VarX509Certificate"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarX509Certificate"].Value = GlobalFunction.IsValue(VarX509Certificate, DBNull.Value);

                        MyCommand.Parameters.Add("@VarX509CertificateEncrypt", SqlDbType.VarBinary);
                        MyCommand.Parameters["@VarX509CertificateEncrypt"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarX509CertificateEncrypt"].Value = GlobalFunction.IsValue(VarX509CertificateEncrypt, DBNull.Value);

                        // The CA id and the version are BigInt, so a value outside the Int64 range
                        // makes parameter conversion throw at execution, and the method returns
                        // false.
                        MyCommand.Parameters.Add("@VarIdCA", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdCA"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarIdCA"].Value = GlobalFunction.IsValue(VarIdCA, DBNull.Value);

                        MyCommand.Parameters.Add("@VarVerAcc", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerAcc"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerAcc"].Value = GlobalFunction.IsValue(VarVerAcc, DBNull.Value);

                        MyCommand.Parameters.Add("@VarGuidAcc", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarGuidAcc"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarGuidAcc"].Value = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);                       

                        MyCommand.Parameters.Add("@VarAliasAcc", SqlDbType.NVarChar);
                        MyCommand.Parameters["@VarAliasAcc"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarAliasAcc"].Value = GlobalFunction.IsValue(VarAliasAcc, DBNull.Value);

                        // The access level is sent as Float rather than as an integer, so
                        // fractional values reach the procedure unchanged.
                        MyCommand.Parameters.Add("@VarAccLevel", SqlDbType.Float);
                        MyCommand.Parameters["@VarAccLevel"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarAccLevel"].Value = GlobalFunction.IsValue(VarAccLevel, DBNull.Value);
                        
                        MyCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                        // Runs the import in a single round trip. Any SQL error raised by the
                        // procedure surfaces as a SqlException and ends up in VarStrErr.
                        MyCommand.ExecuteNonQuery();

                        if (MyCommand.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            Convert.ToUInt32(MyCommand.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is returned as text, and the caller is expected to show or
                // log it.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // Reaching this line means the procedure ran without raising an error.
            return true;
        }

        #endregion

        #region Процедури- видалення

        /// <summary>
        /// Кількість документів в контейнері з заданим Id
        /// </summary>
        /// <param name="VarIdDocTree">ІД контейнера</param>
        /// <returns></returns>
        public static DataTable IsCountRowDocumTemplate(UInt32 VarIdDocTree, out string VarStrErr)
        {
            // The table is named after the query so that callers and debugging output can tell it
            // apart. It stays empty until Fill succeeds.
            DataTable dt = new DataTable("IsCountRowDocumTemplate");

            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // COUNT with no GROUP BY always yields exactly one row, so TOP 1 changes
                        // nothing. For a container holding 3 templates, CountRow is 3, and for an
                        // empty or unknown container it is 0. The command type is left at its
                        // default, Text.
                        MyCommand.CommandText = @"SELECT TOP 1 COUNT([IdDocTemp]) as CountRow
                            FROM [dbo].[DocumTemplate]
                            WHERE [IdDocTree] = @VarIdDocTree";

                        MyCommand.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        // VarIdDocTree is a UInt32 value type, so it reaches IsValue boxed and can
                        // never be null. Its range 0 to 4,294,967,295 always fits BigInt.
                        MyCommand.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, DBNull.Value);

                        // The adapter uses the connection that is already open, so Fill does not
                        // open or close it. It adds the CountRow column and the row to dt.
                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                // Unlike the list selects further down, this method returns null on failure.
                // DocTree_Delete relies on that null to detect an error.
                return null;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // On success the table holds one row with the single CountRow column.
            return dt;
        }

        /// <summary>
        /// Перенести клас в передану групу
        /// </summary>
        /// <param name="VarIdDocTemp">ІД переноса</param>
        /// <param name="VarIdDocTree">ІД видаленого контейнера</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool DocumTemplate_IsDelete(object VarIdDocTemp, out string VarStrErr, UInt32 VarIdDocTree = 2)
        {
            // Moves a template to another container instead of deleting it. VarIdDocTree is last
            // because it is optional, and when it is omitted the row is moved to container id 2.
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // Plain parameterized UPDATE. If no row has this IdDocTemp, zero rows
                        // change and the method still returns true, because the affected-row count
                        // from ExecuteNonQuery is not checked.
                        MyCommand.CommandText = "update [dbo].[DocumTemplate] set [IdDocTree]=@VarIdDocTree where [IdDocTemp]=@VarIdDocTemp";
                        MyCommand.CommandType = CommandType.Text;

                        MyCommand.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        // The target container id is a UInt32, so it always arrives as a real
                        // value and never as DBNull.
                        MyCommand.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, DBNull.Value);

                        MyCommand.Parameters.Add("@VarIdDocTemp", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdDocTemp"].Direction = ParameterDirection.Input;
                        // VarIdDocTemp is an object. If IsValue turns it into DBNull, the WHERE
                        // compares against NULL, matches no row, and the method reports success.
                        MyCommand.Parameters["@VarIdDocTemp"].Value = GlobalFunction.IsValue(VarIdDocTemp, DBNull.Value);

                        MyCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // True only says the UPDATE ran. The caller cannot tell from it whether a template was
            // actually moved.
            return true;
        }

        /// <summary>
        /// Видалити документ з заданим ІД (переданим з ласу)
        /// </summary>
        /// <param name="VarIdDocTemp"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool DocumTemplate_Delete(object VarIdDocTemp, out string VarStrErr)
        {
            // Removes the template row outright. Compare DocumTemplate_IsDelete, which only moves
            // the row to another container.
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // The DELETE is keyed on IdDocTemp alone. A missing id deletes nothing and
                        // does not raise an error, so the result is still true.
                        MyCommand.CommandText = "delete from [dbo].[DocumTemplate] where [IdDocTemp]=@VarIdDocTemp";
                        MyCommand.CommandType = CommandType.Text;

                        MyCommand.Parameters.Add("@VarIdDocTemp", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdDocTemp"].Direction = ParameterDirection.Input;
                        // The id is typed as BigInt, so a non-numeric argument fails when the
                        // command executes and is reported through VarStrErr.
                        MyCommand.Parameters["@VarIdDocTemp"].Value = GlobalFunction.IsValue(VarIdDocTemp, DBNull.Value);

                        // Any foreign-key conflict raised by the database shows up here as a
                        // SqlException and turns into a false result.
                        MyCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Видалення контейнера
        /// </summary>
        /// <param name="VarIdDocTree"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool DocTree_Delete(object VarIdDocTree, out string VarStrErr)
        {
            // Deletion runs in two steps on two separate connections: first a count of the
            // container's templates, then the DELETE. The second step runs only when the count is
            // zero.
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                //ВАРТО ЗАЗНАЧИТИ, ПЕРЕВІРКА НИЖЧЕ НЕ БАЧИТЬ ПРИХОВАНИХ(В ІНШИХ ГРУПАХ) ДОКУМЕНТІВ 
                //Перевірка, чи є документи в контейнері що видаляємо, якщо є- контейнер не буде видалено
                if (GlobalFunction.IsValue(VarIdDocTree, DBNull.Value) == DBNull.Value)
                { return true; }
                // Convert.ToUInt32 throws for a negative, fractional-string or non-numeric id. The
                // catch turns that into false with the conversion message. The count call writes
                // its own error text straight into VarStrErr.
                DataTable dtCount = IsCountRowDocumTemplate(Convert.ToUInt32(VarIdDocTree), out VarStrErr);
                // A null table means IsCountRowDocumTemplate hit an exception, and VarStrErr
                // already carries its message, so nothing more is set here.
                if (dtCount == null)
                { return false; }
                // COUNT always produces one row, so this guard is only false if Fill returned no
                // rows at all. In that case the method goes on to the delete.
                if (dtCount.Rows.Count > 0)
                {
                    // A NULL count is treated as non-empty, which errs toward keeping the
                    // container. For example, CountRow 2 sets the message and returns false, while
                    // CountRow 0 falls through to the DELETE.
                    if (dtCount.Rows[0]["CountRow"] == DBNull.Value || Convert.ToUInt32(dtCount.Rows[0]["CountRow"]) > 0)
                    { VarStrErr = "Видаляэмий контейнер не порожній, спочатку необхідно видалити всі документи"; return false; }
                }

                // The connection is opened only after the emptiness check has passed. The early
                // returns above leave Myconn null, so the finally block skips Close.
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // Deletes the container row by its id. If the id no longer exists, nothing
                        // is deleted and the result is still true.
                        MyCommand.CommandText = "delete from [dbo].[DocTree] where [IdDocTree]=@VarIdDocTree";
                        MyCommand.CommandType = CommandType.Text;

                        MyCommand.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, DBNull.Value);

                        MyCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the conversion, from the count query's side and from the DELETE
                // itself all end here with their exception message.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                // Myconn is set only when the DELETE path was reached. Every earlier exit leaves
                // it null, and the finally block then does nothing.
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // True covers both an actual delete and the early exit for a DBNull id, so callers
            // cannot tell these two cases apart.
            return true;
        }

        /// <summary>
        /// Видалення ключа з таблиці ключів
        /// </summary>
        /// <param name="VarIdAcc"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static bool Account_Delete(object VarIdAcc, out string VarStrErr)
        {
            // Unlike DocTree_Delete, no check is made here before the call. Whatever cleanup or
            // refusal applies to the account is left to the stored procedure.
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // The procedure is called with a single input, the account id.
                        MyCommand.CommandText = "[dbo].[Account_Delete]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // The id is typed BigInt, so a value that cannot convert causes a failure
                        // at execution, which is reported through VarStrErr.
                        MyCommand.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        MyCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // A procedure that deletes nothing still leads to true, because no row count or return
            // value is read.
            return true;
        }
        #endregion

        #region Процедури- запит списків

        /// <summary>
        /// Вибірка списку для заданої Ver ключа підписанта
        /// </summary>
        /// <param name="VarVerHC">Версія ключа підписанта</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable HistoryCertifVer_Select(object VarVerHC, out string VarStrErr)
        {
            // The list selects share one contract: a failure does not return null. Instead, the
            // partly filled or empty table comes back with VarStrErr set, so callers must test
            // VarStrErr before trusting an empty result.
            DataTable dt = new DataTable("HistoryCertifVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        // The procedure decides which rows match the given version. This method
                        // only passes the version as BigInt and loads whatever result set the
                        // procedure returns.
                        MyCommand.CommandText = "[dbo].[HistoryCertifVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerHC", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerHC"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerHC"].Value = GlobalFunction.IsValue(VarVerHC, DBNull.Value);

                        // Fill builds the table's columns from the first result set returned, so
                        // the schema follows the procedure and not this code.
                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // There is no return in this catch, so execution continues to return dt after the
                // finally block.
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // Returned both on success and after an error. A table with zero rows can therefore
            // mean either "no rows" or "failed", and VarStrErr distinguishes the two.
            return dt;
        }

        /// <summary>
        /// Вибірка списку для заданого Ver ключа шифрування
        /// </summary>
        /// <param name="VarVerHCEn">Версія ключа шифрування</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable HistoryCertifEncryptVer_Select(object VarVerHCEn, out string VarStrErr)
        {
            // Same pattern as HistoryCertifVer_Select, but for the encryption-certificate history,
            // keyed by @VarVerHCEn.
            DataTable dt = new DataTable("HistoryCertifEncryptVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[HistoryCertifEncryptVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerHCEn", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerHCEn"].Direction = ParameterDirection.Input;
                        // The version arrives as an object, so a non-numeric value only fails at
                        // execution and then appears in VarStrErr next to an empty table.
                        MyCommand.Parameters["@VarVerHCEn"].Value = GlobalFunction.IsValue(VarVerHCEn, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is recorded but the method does not return early. The caller still
                // receives the table.
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку для заданого Ver ключа
        /// </summary>
        /// <param name="VarVerAcc">Версія ключа</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable AccountVer_Select(object VarVerAcc, out string VarStrErr)
        {
            // Loads the account rows for a version through [dbo].[AccountVer_Select], with the
            // same error contract as the other list selects.
            DataTable dt = new DataTable("AccountVer_Select");
            VarStrErr = string.Empty;

            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[AccountVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerAcc", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerAcc"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerAcc"].Value = GlobalFunction.IsValue(VarVerAcc, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            // The adapter reuses the open connection and leaves it open
                            // afterwards. The using block and the finally block close it.
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error, dt may hold no rows or the rows loaded before the failure.
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку для заданого Ver контрагента
        /// </summary>
        /// <param name="VarVerAg">Версія контрагента</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable AgentVer_Select(object VarVerAg, out string VarStrErr)
        {
            // Loads counterparty rows for the given version. Only the procedure name and the
            // parameter name differ from the selects around it.
            DataTable dt = new DataTable("AgentVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[AgentVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerAg", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerAg"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerAg"].Value = GlobalFunction.IsValue(VarVerAg, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other selects, the caller gets dt back and must check VarStrErr to
                // detect the failure.
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку для заданого Ver користувача
        /// </summary>
        /// <param name="VarVerPer">Версія користувача</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable PersonsVer_Select(object VarVerPer, out string VarStrErr)
        {
            // Loads user rows for the given version through [dbo].[PersonsVer_Select].
            DataTable dt = new DataTable("PersonsVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[PersonsVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerPer", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerPer"].Direction = ParameterDirection.Input;
                        // A null version is handled according to GlobalFunction.IsValue, and the
                        // procedure decides what a NULL version returns.
                        MyCommand.Parameters["@VarVerPer"].Value = GlobalFunction.IsValue(VarVerPer, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку груп доступу для заданого Ver
        /// </summary>
        /// <param name="VarVerAccGr">Версія групи доступу</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable AccGroupVer_Select(object VarVerAccGr, out string VarStrErr)
        {
            // Loads access-group rows for the given version through [dbo].[AccGroupVer_Select].
            DataTable dt = new DataTable("AccGroupVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[AccGroupVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerAccGr", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerAccGr"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerAccGr"].Value = GlobalFunction.IsValue(VarVerAccGr, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку групи зв'язку групи доступу і ключа для заданого Ver
        /// </summary>
        /// <param name="VarVerAccGrList">Версія групи зв'язку</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable AccGrListVer_Select(object VarVerAccGrList, out string VarStrErr)
        {
            // Loads the rows that link access groups to accounts for the given version.
            DataTable dt = new DataTable("AccGrListVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[AccGrListVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerAccGrList", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerAccGrList"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerAccGrList"].Value = GlobalFunction.IsValue(VarVerAccGrList, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch also returns nothing, so a failed link query yields an empty table
                // with VarStrErr set.
                VarStrErr = ex.Message;
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку для заданого Ver організації(сторони)
        /// </summary>
        /// <param name="VarVerSp">Версія організації(сторони)</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable SpaceVer_Select(object VarVerSp, out string VarStrErr)
        {
            // Loads organisation rows for the given version through [dbo].[SpaceVer_Select].
            DataTable dt = new DataTable("SpaceVer_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[SpaceVer_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarVerSp", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarVerSp"].Direction = ParameterDirection.Input;
                        MyCommand.Parameters["@VarVerSp"].Value = GlobalFunction.IsValue(VarVerSp, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка списку груп доступу 
        /// </summary>
        /// <param name="VarIdAccGr">Id групи</param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable AccGroup_Select(object VarIdAccGr, out string VarStrErr)
        {
            // Unlike the version selects above, this one is keyed by the group id (@VarIdAccGr)
            // rather than by a version number.
            DataTable dt = new DataTable("AccGroup_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[AccGroup_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarIdAccGr", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdAccGr"].Direction = ParameterDirection.Input;
                        // What an id that matches no group returns, or an id passed as DBNull, is
                        // decided inside the procedure. This method just loads the result.
                        MyCommand.Parameters["@VarIdAccGr"].Value = GlobalFunction.IsValue(VarIdAccGr, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Вибірка CA
        /// </summary>
        /// <param name="VarIdCA"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>
        public static DataTable CA_Select(object VarIdCA, out string VarStrErr)
        {
            // Loads certificate-authority rows by id. It uses the same id-keyed pattern and the
            // same error contract as AccGroup_Select.
            DataTable dt = new DataTable("CA_Select");
            VarStrErr = string.Empty;
            SqlConnection Myconn = null;
            try
            {
                using (Myconn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Myconn.Open();

                    using (SqlCommand MyCommand = Myconn.CreateCommand())
                    {
                        MyCommand.CommandText = "[dbo].[CA_Select]";
                        MyCommand.CommandType = CommandType.StoredProcedure;

                        MyCommand.Parameters.Add("@VarIdCA", SqlDbType.BigInt);
                        MyCommand.Parameters["@VarIdCA"].Direction = ParameterDirection.Input;
                        // The CA id is BigInt here, the same type Account_Import uses for
                        // @VarIdCA, so a value taken from this table can be passed back unchanged.
                        MyCommand.Parameters["@VarIdCA"].Value = GlobalFunction.IsValue(VarIdCA, DBNull.Value);

                        using (SqlDataAdapter MyDA = new SqlDataAdapter(MyCommand))
                        {
                            MyDA.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;                    
            }
            finally
            {
                if (Myconn != null)
                {
                    Myconn.Close();
                }
            }

            // As with every list select in this file, check VarStrErr before treating the returned
            // table as valid.
            return dt;
        }
        #endregion
    }
}
