/*
 * Runs the program's SQL Server reads and writes for the database version setting, the general and
 * per-message logs, counterparties, document templates and persons. Every method builds its own
 * command on a new SqlConnection opened from GlobalVariable.StrConnect and binds its arguments as
 * typed input parameters, most of them passed through GlobalFunction.IsValue with DBNull.Value. It
 * then executes the command and closes the connection in a finally block. No state is shared
 * between calls apart from the connection string, so the methods can be called in any order.
 * Exceptions raised while connecting or executing are caught, and their message is returned
 * through VarStrErr. The return value then carries the failure as an empty table, a null id or
 * false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataClasses {
	public partial class CSqlQuery {
        /// <summary>
        /// Вставити версії бази
        /// </summary>
        /// <returns></returns>
        public static Boolean SetDBVersion(String VarDBVersion, out String VarStrErr) {
            // Writes VarDBVersion into the DBVersion column of dbo.SettingDB. The UPDATE has no
            // WHERE clause, so every row of that table gets the same value. VarStrErr is cleared
            // first so that a successful call hands back an empty string.
            VarStrErr = String.Empty;
            //----
            SqlConnection clsSqlConnection = null;
            try {
                // Each call opens its own connection. SqlClient pools connections by default, so
                // Open usually reuses a pooled physical link rather than making a new one.
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //-------------------------------------
                        cmd.CommandText = "UPDATE [dbo].[SettingDB] SET [DBVersion] = @VarDBVersion";
                        // A plain-text command is used here, while most other methods call stored
                        // procedures. The column name and table name are therefore fixed in this
                        // string.
                        cmd.CommandType = CommandType.Text;
                        //-------------------------------------
                        cmd.Parameters.Add("@VarDBVersion", SqlDbType.NVarChar);
                        // NVarChar is declared without a size, so SqlClient sizes the parameter
                        // from the length of the value it receives.
                        cmd.Parameters["@VarDBVersion"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDBVersion"].Value = GlobalFunction.IsValue(VarDBVersion, DBNull.Value);
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                        // Success requires the update to report at least one affected row. The
                        // return inside the using blocks still runs the finally block below. An
                        // empty SettingDB table gives zero rows and falls through to the failure
                        // path with no exception message.
                        if (cmd.ExecuteNonQuery() >= 1)
                            return true;
                        //-------------------------------------
                    }
                }
            } catch (Exception ex) {
                // Only the message text is kept. The fixed prefix is added below, after the
                // finally block has closed the connection.
                VarStrErr = ex.Message;
            }
            finally {
                // clsSqlConnection stays null if the SqlConnection constructor throws, for example
                // on a malformed connection string, so the check avoids a null dereference here.
                // Otherwise Close runs after using has already disposed the connection, which
                // SqlConnection accepts without error.
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            //ошибка
            VarStrErr = "Помилка перетворення версії бази даних" + Environment.NewLine
                                                      + Environment.NewLine + VarStrErr;
            // Reached on any exception and on a zero-row update. In both cases VarStrErr holds the
            // fixed prefix, a blank line and the caught message, which is empty in the zero-row
            // case.
            return false;
        }//******************************************************

        /// <summary>
        /// Логи
        /// </summary>
        public static DataTable Logs_Select(DateTime? VarDateBeg, DateTime? VarDateEnd, out String VarStrErr) {
            // Returns the rows of dbo.Logs whose Date lies in the given range. The table is
            // created before the try block, so the caller always receives a non-null DataTable,
            // even on failure. An empty table alone does not tell an error from a range with no
            // rows; VarStrErr must be checked for that.
            DataTable DT = new DataTable("Logs_Select");
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    // A null bound is replaced inside the SQL by isnull with a far-past or
                    // far-future date, so either side of the range may be left open. For example,
                    // with VarDateBeg null and VarDateEnd set, every row up to and including
                    // VarDateEnd is returned. BETWEEN is inclusive at both ends, so an end value
                    // at midnight leaves out later times on that same day.
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //--------------------------
                        cmd.CommandText = @"select [id],[Date],[CallSite],[Level],[Message] from [dbo].[Logs] where [Date] between isnull(@VarDateBeg,'1900-01-01') and isnull(@VarDateEnd,'3500-01-01')";
                        cmd.CommandType = CommandType.Text;
                        //---------------
                        cmd.Parameters.Add("@VarDateBeg", SqlDbType.DateTime);
                        cmd.Parameters["@VarDateBeg"].Direction = ParameterDirection.Input;
                        // SqlDbType.DateTime maps to the SQL datetime type, whose range starts
                        // much later than DateTime.MinValue. An earlier date fails when the
                        // command runs and ends in the catch with an empty table.
                        cmd.Parameters["@VarDateBeg"].Value = GlobalFunction.IsValue(VarDateBeg, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarDateEnd", SqlDbType.DateTime);
                        cmd.Parameters["@VarDateEnd"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDateEnd"].Value = GlobalFunction.IsValue(VarDateEnd, DBNull.Value);
                        //----------------
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd)) {
                            // Fill builds DT's columns from the result set and adds one row per
                            // record. The connection is already open, so Fill leaves it open for
                            // the finally block to close.
                            da.Fill(DT);
                        }
                    }
                }
            } catch (Exception ex) {
                // On failure, DT is still returned below. It may hold no rows, or only the rows
                // read before the error.
                VarStrErr = ex.Message;
            }
            finally {
                // Закрыть соединение к БД
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // Returned on both success and failure. Callers decide by VarStrErr.
            return DT;
        }//********************************************************

        /// <summary>
        /// Логи из сообщений
        /// </summary>
        public static DataTable MesLogs_Select(uint? VarIdMesHead, String VarMesGuid, out String VarStrErr) {
            // Reads dbo.MesLogs rows for one message, matched by head id or by message guid.
            // Because the two tests are joined by OR, a row matching either value is returned.
            // Passing a head id and a guid that belong to different messages therefore combines
            // the logs of both.
            DataTable DT = new DataTable("MesLogs_Select");
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    // The column list is written out explicitly, so DT receives exactly these
                    // seven columns in this order.
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //--------------------------
                        cmd.CommandText = @"SELECT   [id]
                                                          ,[Date]
                                                          ,[CallSite]
                                                          ,[Level]
                                                          ,[Message]
                                                          ,[MesGuid]
                                                          ,[IdMesHead]
                                                    FROM [dbo].[MesLogs] 
                                                    where IdMesHead=@VarIdMesHead or MesGuid=@VarMesGuid";
                        cmd.CommandType = CommandType.Text;
                        //---------------
                        cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        // BigInt holds the whole uint range, so no value of VarIdMesHead can
                        // overflow the parameter. When one argument reaches the SQL as NULL, its
                        // equality test is never true under SQL Server's default ANSI null
                        // handling. Only the other argument then selects rows, and with both NULL
                        // the table comes back empty.
                        cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        // The guid travels as NVarChar text and is compared as a string. Its exact
                        // spelling and casing must therefore match the stored value, subject to
                        // the column's collation.
                        cmd.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                        //----------------
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd)) {
                            // As in Logs_Select, Fill creates the columns and rows. Any exception
                            // leaves DT as it stood at that moment.
                            da.Fill(DT);
                        }
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
            }
            finally {
                // Закрыть соединение к БД
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // The caller receives DT whether or not the query succeeded. VarStrErr tells the two
            // cases apart.
            return DT;
        }//********************************************************

        /// <summary>
        /// Контрагенти
        /// </summary>
        //-----------------------------------------------
        public static DataTable Agent_Select(object VarIdAg, out String VarStrErr) {
            // Calls the stored procedure dbo.Agent_Select with a single id. The result columns
            // come from the procedure, so DT's schema follows whatever it selects.
            DataTable DT = new DataTable("Agent_Select");
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //--------------------------
                        cmd.CommandText = "[dbo].[Agent_Select]";
                        // CommandType.StoredProcedure makes CommandText a procedure name.
                        // Parameters are then sent by name, so the order of the Add calls does not
                        // have to follow the procedure's declaration.
                        cmd.CommandType = CommandType.StoredProcedure;
                        //---------------
                        cmd.Parameters.Add("@VarIdAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAg"].Direction = ParameterDirection.Input;
                        // VarIdAg is typed object, so its conversion to bigint happens only when
                        // the command executes. A value that cannot convert lands in the catch,
                        // with VarStrErr set and an empty table returned.
                        cmd.Parameters["@VarIdAg"].Value = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        //----------------
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd)) {
                            da.Fill(DT);
                        }
                    }
                }
            } catch (Exception ex) {
                // Errors from the procedure itself, as well as connection errors, end here as a
                // message.
                VarStrErr = ex.Message;
            }
            finally {
                // Закрыть соединение к БД
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            return DT;
        }//********************************************************

        /// <summary>
        /// Шаблоны документов
        /// </summary>
        public static DataTable DocumTemplate_Select(uint VarIdDocTree, uint VarIdAcc, out String VarStrErr, uint? VarIdDocTemp = null) {
            // Calls dbo.DocumTemplate_Select. VarIdDocTree and VarIdAcc are non-nullable uint, so
            // they are always sent as numbers. VarIdDocTemp is optional and defaults to null,
            // which is why it follows the out parameter in the signature. Which templates the
            // three values select is decided by the procedure.
            DataTable DT = new DataTable("DocumTemplate_Select");
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //--------------------------
                        cmd.CommandText = "[dbo].[DocumTemplate_Select]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //---------------
                        cmd.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        // A uint always fits BigInt, so these two ids cannot overflow on the way
                        // to the server.
                        cmd.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarIdDocTemp", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdDocTemp"].Direction = ParameterDirection.Input;
                        // When the optional id is left at its default, the caller only needs to
                        // supply the tree id and the account id.
                        cmd.Parameters["@VarIdDocTemp"].Value = GlobalFunction.IsValue(VarIdDocTemp, DBNull.Value);
                        //----------------
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd)) {
                            // Each template row returned by the procedure becomes a row of DT,
                            // with columns taken from its result set.
                            da.Fill(DT);
                        }
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
            }
            finally {
                // Закрыть соединение к БД
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // DT is returned in every case. On failure it is empty or partly filled and VarStrErr
            // is set.
            return DT;
        }//********************************************************

        /// <summary>
        /// Вставить документ, связанный с шаблоном документа
        /// </summary>
        public static uint? DocumTemplate_Insert(uint? VarIdDocTree, object VarDocDate, object VarDocNum, object VarDocNote,
                                                    object VarDocGuid, Byte[] VarTempFileWord, object VarNameTempFileWord, Byte[] VarDocFileWord, object VarNameDocFileWord,
                                                    Byte[] VarTempFileExcel, object VarNameTempFileExcel, Byte[] VarDocFileExcel, object VarNameDocFileExcel, 
                                                    object VarDocRangeExcel, uint? VarIdAcc,
                                                    object VarDetailStr, Byte[] VarDetailBin,
                                                    out String VarStrErr) {
            // Inserts one document through dbo.DocumTemplate_Insert and returns the new id taken
            // from the output parameter @VarReturnId. The record carries the date, number, note
            // and guid, up to four files as byte arrays with their names (Word and Excel, each as
            // template and filled document), an Excel range, and a detail string and byte array. A
            // null result means either a failed call, with VarStrErr set, or a procedure that left
            // the output NULL, with VarStrErr empty.
            uint? VarReturnId = null;
            VarStrErr = String.Empty;
            //------------------------
            SqlConnection clsSqlConnection = null;
            try {
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //-------------------------------------
                        cmd.CommandText = "[dbo].[DocumTemplate_Insert]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //-------------------------------------
                        cmd.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarDocDate", SqlDbType.DateTime);
                        cmd.Parameters["@VarDocDate"].Direction = ParameterDirection.Input;
                        // VarDocDate is typed object but bound as DateTime. A value that cannot be
                        // converted to a date fails at execution and is reported through
                        // VarStrErr.
                        cmd.Parameters["@VarDocDate"].Value = GlobalFunction.IsValue(VarDocDate, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarDocNum", SqlDbType.NVarChar);
                        cmd.Parameters["@VarDocNum"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocNum"].Value = GlobalFunction.IsValue(VarDocNum, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarDocNote", SqlDbType.NVarChar);
                        cmd.Parameters["@VarDocNote"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocNote"].Value = GlobalFunction.IsValue(VarDocNote, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarDocGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarDocGuid"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocGuid"].Value = GlobalFunction.IsValue(VarDocGuid, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarTempFileWord", SqlDbType.VarBinary);
                        cmd.Parameters["@VarTempFileWord"].Direction = ParameterDirection.Input;
                        // VarBinary is declared without a size, so SqlClient sizes it from the
                        // array length and sends the whole file content.
                        cmd.Parameters["@VarTempFileWord"].Value = GlobalFunction.IsValue(VarTempFileWord, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarNameTempFileWord", SqlDbType.NVarChar);
                        cmd.Parameters["@VarNameTempFileWord"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarNameTempFileWord"].Value = GlobalFunction.IsValue(VarNameTempFileWord, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarDocFileWord", SqlDbType.VarBinary);
                        cmd.Parameters["@VarDocFileWord"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocFileWord"].Value = GlobalFunction.IsValue(VarDocFileWord, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarNameDocFileWord", SqlDbType.NVarChar);
                        cmd.Parameters["@VarNameDocFileWord"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarNameDocFileWord"].Value = GlobalFunction.IsValue(VarNameDocFileWord, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarTempFileExcel", SqlDbType.VarBinary);
                        cmd.Parameters["@VarTempFileExcel"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarTempFileExcel"].Value = GlobalFunction.IsValue(VarTempFileExcel, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarNameTempFileExcel", SqlDbType.NVarChar);
                        cmd.Parameters["@VarNameTempFileExcel"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarNameTempFileExcel"].Value = GlobalFunction.IsValue(VarNameTempFileExcel, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarDocFileExcel", SqlDbType.VarBinary);
                        cmd.Parameters["@VarDocFileExcel"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocFileExcel"].Value = GlobalFunction.IsValue(VarDocFileExcel, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarNameDocFileExcel", SqlDbType.NVarChar);
                        cmd.Parameters["@VarNameDocFileExcel"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarNameDocFileExcel"].Value = GlobalFunction.IsValue(VarNameDocFileExcel, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarDocRangeExcel", SqlDbType.NVarChar);
                        cmd.Parameters["@VarDocRangeExcel"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDocRangeExcel"].Value = GlobalFunction.IsValue(VarDocRangeExcel, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // This value is assigned directly, without going through
                        // GlobalFunction.IsValue as the other parameters do.
                        cmd.Parameters["@VarIdAcc"].Value = VarIdAcc;
                        //------
                        cmd.Parameters.Add("@VarDetailStr", SqlDbType.NVarChar);
                        cmd.Parameters["@VarDetailStr"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDetailStr"].Value = GlobalFunction.IsValue(VarDetailStr, DBNull.Value);
                        //------
                        cmd.Parameters.Add("@VarDetailBin", SqlDbType.VarBinary);
                        cmd.Parameters["@VarDetailBin"].Direction = ParameterDirection.Input;
                        // The detail fields follow the same rule as the files: VarDetailStr is
                        // sized from its text, and VarDetailBin from its byte length.
                        cmd.Parameters["@VarDetailBin"].Value = GlobalFunction.IsValue(VarDetailBin, DBNull.Value);
                        //------
                        cmd.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        // Marking the direction as Output makes the server write the new id into
                        // this parameter when the procedure ends.
                        cmd.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                        // Output values are filled in only after ExecuteNonQuery has finished, so
                        // this check must follow it. Convert.ToUInt32 throws OverflowException for
                        // a bigint above 4294967295 or below zero. The catch then leaves
                        // VarReturnId null and sets VarStrErr.
                        if (cmd.Parameters["@VarReturnId"].Value != DBNull.Value)
                            VarReturnId = Convert.ToUInt32(cmd.Parameters["@VarReturnId"].Value);
                        //-------------------------------------
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
            }
            finally {
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // Returns the new id, or null as described at the top of the method.
            return VarReturnId;
        }//******************************************************

        /// <summary>
        /// Вставить контрагента
        /// </summary>
        public static uint? Agent_Insert(object VarEDRPOU, object VarShortName, object VarFullName,
                                                                String VarGuidAg, UInt32 VarVerAg, out String VarStrErr) {
            // Inserts a counterparty through dbo.Agent_Insert and returns its new id in the same
            // way as DocumTemplate_Insert. The signature lists VarEDRPOU first, but the parameters
            // are added in another order. This is harmless because stored-procedure parameters are
            // matched by name.
            uint? VarReturnId = null;
            VarStrErr = String.Empty;
            //------------------------
            SqlConnection clsSqlConnection = null;
            try {
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //-------------------------------------
                        cmd.CommandText = "[dbo].[Agent_Insert]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //-------------------------------------
                        cmd.Parameters.Add("@VarFullName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarFullName"].Direction = ParameterDirection.Input;
                        // The names are typed object, so callers can pass strings or database
                        // values taken straight from a row.
                        cmd.Parameters["@VarFullName"].Value = GlobalFunction.IsValue(VarFullName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarShortName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarShortName"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarShortName"].Value = GlobalFunction.IsValue(VarShortName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarEDRPOU", SqlDbType.NVarChar);
                        cmd.Parameters["@VarEDRPOU"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarEDRPOU"].Value = GlobalFunction.IsValue(VarEDRPOU, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarGuidAg", SqlDbType.NVarChar);
                        cmd.Parameters["@VarGuidAg"].Direction = ParameterDirection.Input;
                        // The guid is a String that travels as NVarChar text.
                        cmd.Parameters["@VarGuidAg"].Value = GlobalFunction.IsValue(VarGuidAg, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarVerAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarVerAg"].Direction = ParameterDirection.Input;
                        // VarVerAg is a UInt32, so its value always fits the BigInt parameter.
                        cmd.Parameters["@VarVerAg"].Value = GlobalFunction.IsValue(VarVerAg, DBNull.Value);
                        //---------------
                        cmd.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        cmd.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                        // The id is read only after execution. An out-of-range value raises
                        // OverflowException, which is caught as in DocumTemplate_Insert.
                        if (cmd.Parameters["@VarReturnId"].Value != DBNull.Value)
                            VarReturnId = Convert.ToUInt32(cmd.Parameters["@VarReturnId"].Value);
                        //-------------------------------------
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
            }
            finally {
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // Returns null on any failure, with VarStrErr set, or when the output stays NULL.
            return VarReturnId;
        }//******************************************************

        /// <summary>
        /// Обновить контрагента
        /// </summary>
        public static Boolean Agent_Update(object VarIdAg, object VarEDRPOU, object VarShortName, object VarFullName,
                                            UInt32 VarVerAg, out String VarStrErr) {
            // Updates a counterparty through dbo.Agent_Update. A true result means only that the
            // procedure ran without an exception. An id that matches no agent still returns true,
            // since the affected-row count is not examined. Unlike Agent_Insert, no guid is sent.
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //------
                        cmd.CommandText = "[dbo].[Agent_Update]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //------
                        cmd.Parameters.Add("@VarIdAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAg"].Direction = ParameterDirection.Input;
                        // The id arrives as object and is converted to bigint when the command
                        // runs. A non-numeric value therefore becomes a false result with a
                        // message.
                        cmd.Parameters["@VarIdAg"].Value = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarFullName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarFullName"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarFullName"].Value = GlobalFunction.IsValue(VarFullName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarShortName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarShortName"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarShortName"].Value = GlobalFunction.IsValue(VarShortName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarEDRPOU", SqlDbType.NVarChar);
                        cmd.Parameters["@VarEDRPOU"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarEDRPOU"].Value = GlobalFunction.IsValue(VarEDRPOU, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarVerAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarVerAg"].Direction = ParameterDirection.Input;
                        // The version goes to the procedure together with the names. What it does
                        // with the version is decided on the server.
                        cmd.Parameters["@VarVerAg"].Value = GlobalFunction.IsValue(VarVerAg, DBNull.Value);
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
                // The return false inside the catch still runs the finally block, so the
                // connection is closed before the caller sees the result.
                return false;
            }
            finally {
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // Reached only when no exception occurred.
            return true;
        }//******************************************************

        /// <summary>
        /// Импорт контрагента
        /// </summary>
        public static Boolean Agent_Import(object VarFullName, object VarShortName, object VarEDRPOU, object VarGuidAg,
                                            object VarVerAg, out String VarStrErr) {
            // Sends a counterparty to dbo.Agent_Import with the same fields as Agent_Insert, but
            // every argument is typed object, including VarVerAg. The outcome is reported only as
            // a bool, where true means the procedure raised no error.
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //-------------------------------------
                        cmd.CommandText = "[dbo].[Agent_Import]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //---------------
                        cmd.Parameters.Add("@VarFullName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarFullName"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarFullName"].Value = GlobalFunction.IsValue(VarFullName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarShortName", SqlDbType.NVarChar);
                        cmd.Parameters["@VarShortName"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarShortName"].Value = GlobalFunction.IsValue(VarShortName, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarEDRPOU", SqlDbType.NVarChar);
                        cmd.Parameters["@VarEDRPOU"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarEDRPOU"].Value = GlobalFunction.IsValue(VarEDRPOU, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarGuidAg", SqlDbType.NVarChar);
                        cmd.Parameters["@VarGuidAg"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarGuidAg"].Value = GlobalFunction.IsValue(VarGuidAg, DBNull.Value);
                        //---------------
                        cmd.Parameters.Add("@VarVerAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarVerAg"].Direction = ParameterDirection.Input;
                        // Because VarVerAg is object, a value that cannot be converted to bigint
                        // fails at execution and is reported through false and VarStrErr.
                        cmd.Parameters["@VarVerAg"].Value = GlobalFunction.IsValue(VarVerAg, DBNull.Value);
                        //---------------
                        cmd.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        // The procedure receives an output parameter in the same form as
                        // Agent_Insert.
                        cmd.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
                // As in Agent_Update, the finally block still closes the connection after this
                // return.
                return false;
            }
            finally {
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // True means the procedure completed without raising an exception.
            return true;
        }//******************************************************

        /// <summary>
        /// Удалить контрагента
        /// </summary>
        public static Boolean Agent_Delete(object VarIdAg, out String VarStrErr) {
            // Deletes a counterparty by id through dbo.Agent_Delete. Any error the server raises
            // while the procedure runs becomes false, with the server's message in VarStrErr. A
            // successful run returns true whether or not a row was removed.
            VarStrErr = String.Empty;
            SqlConnection clsSqlConnection = null;
            try {
                // Открыть соединение к БД
                using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
                    clsSqlConnection.Open();
                    using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //--------------------------
                        cmd.CommandText = "[dbo].[Agent_Delete]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //-----
                        cmd.Parameters.Add("@VarIdAg", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAg"].Direction = ParameterDirection.Input;
                        // The object id is converted to bigint at execution, as in Agent_Update.
                        cmd.Parameters["@VarIdAg"].Value = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        //-------------------------------------
                        cmd.ExecuteNonQuery();
                    }
                }
            } catch (Exception ex) {
                VarStrErr = ex.Message;
                // The finally block runs after this return and closes the connection.
                return false;
            }
            finally {
                if (clsSqlConnection != null)
                    clsSqlConnection.Close();
            };
            // Reached only when ExecuteNonQuery completed without an exception.
            return true;
        }//******************************************************

		/// <summary>
		/// Персоны
		/// </summary>
		//-----------------------------------------------
		public static DataTable Persons_Select(object VarIdPer, out String VarStrErr) {
			// Reads persons through dbo.Persons_Select with one id, following the same pattern as
			// Agent_Select, with different local names. The returned DataTable is named
			// "Persons_Select", and its columns come from the procedure's result set.
			VarStrErr = String.Empty;
			SqlConnection cmSqlConnect = null;
			DataTable dtTable = new DataTable("Persons_Select");
			try {
				using (cmSqlConnect = new SqlConnection(GlobalVariable.StrConnect)) {
					cmSqlConnect.Open();
					using (SqlCommand cmd = cmSqlConnect.CreateCommand()) {
						//------
						cmd.CommandText = "[dbo].[Persons_Select]";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add("@VarIdPer", SqlDbType.BigInt);
						cmd.Parameters["@VarIdPer"].Direction = ParameterDirection.Input;
						// The id is typed object and is converted to bigint only at execution. A
						// failed conversion becomes an empty table with VarStrErr set.
						cmd.Parameters["@VarIdPer"].Value = GlobalFunction.IsValue(VarIdPer, DBNull.Value);
						using (SqlDataAdapter dap = new SqlDataAdapter(cmd)) {
							// Fill creates the columns and adds the rows. After an exception,
							// dtTable may be empty or only partly filled.
							dap.Fill(dtTable);
						}
					}
				}
			} catch (Exception ex) {
				// Only the message is kept. The caller gets the table together with this text.
				VarStrErr = ex.Message;
			}
			finally {
				if (cmSqlConnect != null)
					cmSqlConnect.Close();
			};
			// Returned in every case, so callers must check VarStrErr to tell an error from an
			// empty result.
			return dtTable;
		}//******************************************************

		/// <summary>
		/// Вставить персону
		/// </summary>
		public static uint? Persons_Insert(object VarFamilyName, object VarName, object VarPatronymic, String VarGuidPer, UInt32 VarVerPer, out String VarStrErr) {
			// Inserts a person with family name, name, patronymic, guid and version through
			// dbo.Persons_Insert. The new id is returned from @VarReturnId exactly as in
			// Agent_Insert, and null on failure or when the output stays NULL.
			uint? VarReturnId = null;
			VarStrErr = String.Empty;
			//------------------------
			SqlConnection clsSqlConnection = null;
			try {
				using (clsSqlConnection = new SqlConnection(GlobalVariable.StrConnect)) {
					clsSqlConnection.Open();
					using (SqlCommand cmd = clsSqlConnection.CreateCommand()) {
                        //-------------------------------------
                        cmd.CommandText = "[dbo].[Persons_Insert]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        //-------------------------------------
						cmd.Parameters.Add("@VarFamilyName", SqlDbType.NVarChar);
						cmd.Parameters["@VarFamilyName"].Direction = ParameterDirection.Input;
						cmd.Parameters["@VarFamilyName"].Value = GlobalFunction.IsValue(VarFamilyName, DBNull.Value);
						//------
						cmd.Parameters.Add("@VarName", SqlDbType.NVarChar);
						cmd.Parameters["@VarName"].Direction = ParameterDirection.Input;
						cmd.Parameters["@VarName"].Value = GlobalFunction.IsValue(VarName, DBNull.Value);
						//------
						cmd.Parameters.Add("@VarPatronymic", SqlDbType.NVarChar);
						cmd.Parameters["@VarPatronymic"].Direction = ParameterDirection.Input;
						cmd.Parameters["@VarPatronymic"].Value = GlobalFunction.IsValue(VarPatronymic, DBNull.Value);
						//------
						cmd.Parameters.Add("@VarGuidPer", SqlDbType.NVarChar);
						cmd.Parameters["@VarGuidPer"].Direction = ParameterDirection.Input;
						// The guid is a String sent as NVarChar text, matching how Agent_Insert
						// sends its guid.
						cmd.Parameters["@VarGuidPer"].Value = GlobalFunction.IsValue(VarGuidPer, DBNull.Value);
						//---------------
						cmd.Parameters.Add("@VarVerPer", SqlDbType.BigInt);
						cmd.Parameters["@VarVerPer"].Direction = ParameterDirection.Input;
						// VarVerPer is a UInt32, so it always fits the BigInt parameter.
						cmd.Parameters["@VarVerPer"].Value = GlobalFunction.IsValue(VarVerPer, DBNull.Value);
						//---------------
						cmd.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
						cmd.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
						//-------------------------------------
						cmd.ExecuteNonQuery();
						// The output value is read only after execution. A bigint outside the uint
						// range raises OverflowException in Convert.ToUInt32, and the catch then
						// leaves the result null.
						if (cmd.Parameters["@VarReturnId"].Value != DBNull.Value)
							VarReturnId = Convert.ToUInt32(cmd.Parameters["@VarReturnId"].Value);
						//-------------------------------------
					}
				}
			} catch (Exception ex) {
				// VarReturnId is still null at this point, so the failure reaches the caller as a
				// null id plus this message.
				VarStrErr = ex.Message;
			}
			finally {
				if (clsSqlConnection != null)
					clsSqlConnection.Close();
			};
			// A null result with an empty VarStrErr means the procedure finished but returned no
			// id.
			return VarReturnId;
		}//******************************************************
	}//*******************************************
}
