/*
 * Runs stored procedures and a few inline queries against the SQL Server database named by
 * GlobalVariable.StrConnect. They cover status messages, account signets, patterns, message types
 * and account certificates, and also return the next version number for four tables. Every method
 * opens its own connection, builds one SqlCommand, runs it and closes the connection, so separate
 * calls share no connection or transaction. No exception leaves a method: each one catches it and
 * returns the message through the out parameter VarStrErr, which is empty on success. How failure
 * shows depends on the return type: bool methods return false, uint? methods return null, and
 * DataTable methods return either null or whatever table was filled before the error.
 */
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Data;

namespace DataClasses
{
    /// <summary>
    /// Содержит функции для работы с SQL
    /// </summary>
    public partial class CSqlQuery
    {
        /// <summary>
        /// Sends an id and a name to [dbo].[StatusMessage_Update] and returns true when the call
        /// finishes without an exception. The row count from ExecuteNonQuery is discarded, so true
        /// does not show that a row with that id existed.
        /// </summary>
        public static bool StatusMessage_Update(Object VarIdStatusMes, Object VarNameStatusMes, out string VarStrErr)
        {
            // Assigned before anything else because an out parameter must be set on every path,
            // including the return false inside catch.
            VarStrErr = string.Empty;
            // Declared outside try so that finally can reach it. It stays null only if the
            // SqlConnection constructor itself throws, for example on a malformed connection
            // string, and that is why finally checks for null.
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    // Open can throw when the server is unreachable or the login fails. The using
                    // still disposes the connection, and the catch turns the exception into
                    // VarStrErr.
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[StatusMessage_Update]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        // BigInt is declared for an Object argument. SqlClient converts the value
                        // only when the command runs, so a value that cannot become a 64-bit
                        // integer shows up as an exception, which the catch below handles.
                        SqlComm.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        // The raw argument goes through GlobalFunction.IsValue, with DBNull.Value
                        // as its second argument, before it is bound. A parameter whose Value is
                        // plain null is not sent to the server as SQL NULL, while DBNull.Value is.
                        SqlComm.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNameStatusMes", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNameStatusMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNameStatusMes"].Value = GlobalFunction.IsValue(VarNameStatusMes, DBNull.Value);
                        // Runs synchronously. Any error raised inside the procedure arrives here
                        // as a SqlException and goes to the catch.
                        SqlComm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is kept; the exception type and SQL error number are
                // dropped. Callers can therefore tell failures apart only by the false return and
                // this string.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                // Runs after the using block has already disposed the connection. Calling Close on
                // a closed or disposed SqlConnection does not throw, so this second close cannot
                // replace the error already stored in VarStrErr.
                if (SqlConnect != null) SqlConnect.Close();
            }
            // Reached only when no exception occurred, because the catch has already returned
            // false on failure.
            return true;
        }

        /// <summary>
        /// Deletes through [dbo].[StatusMessage_Delete] by id, following the same pattern as
        /// StatusMessage_Update. True means the procedure ran without error, not that a matching
        /// row was found.
        /// </summary>
        public static bool StatusMessage_Delete(Object VarIdStatusMes, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        // The procedure name is fully qualified with the dbo schema, so the call
                        // does not depend on the login's default schema.
                        SqlComm.CommandText = "[dbo].[StatusMessage_Delete]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);
                        SqlComm.ExecuteNonQuery();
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return true;
        }

        public static uint? AccListSignet_Insert(Object VarIdAcc, Object VarX509CertSignet, Object VarPinToken, Object VarNote, out string VarStrErr)
        {
            // Stays null unless the output parameter comes back holding a value that converts
            // cleanly.
            uint? nRet = null;
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[AccListSignet_Insert]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        // VarBinary with no explicit Size. Unlike the data parameter in
                        // Pattern_Insert and Pattern_Update, the length here is left for SqlClient
                        // to infer from the bound value.
                        SqlComm.Parameters.Add("@VarX509CertSignet", SqlDbType.VarBinary);
                        SqlComm.Parameters["@VarX509CertSignet"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarX509CertSignet"].Value = GlobalFunction.IsValue(VarX509CertSignet, DBNull.Value);
                        SqlComm.Parameters.Add("@VarPinToken", SqlDbType.VarBinary);
                        SqlComm.Parameters["@VarPinToken"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarPinToken"].Value = GlobalFunction.IsValue(VarPinToken, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNote", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNote"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNote"].Value = GlobalFunction.IsValue(VarNote, DBNull.Value);
                        // This parameter is switched to an output on the next line. Its value
                        // means something only after ExecuteNonQuery returns, because SqlClient
                        // copies the procedure's output back into the parameter at that point.
                        SqlComm.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        SqlComm.ExecuteNonQuery();
                        // If the procedure never sets the output, it arrives as DBNull.Value, and
                        // converting that would throw, so nRet stays null. Convert.ToUInt32 throws
                        // OverflowException for an id below zero or above 4294967295; the catch
                        // handles it and the method returns null with that message.
                        if (SqlComm.Parameters["@VarReturnId"].Value != DBNull.Value)
                            nRet = Convert.ToUInt32(SqlComm.Parameters["@VarReturnId"].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // No return here. Control goes through finally to return nRet, which is still null
                // when the failure happened before or during the conversion.
                VarStrErr = ex.Message;
            }
            finally
            {
                if (SqlConnect != null) SqlConnect.Close();
            }
            return nRet;
        }

        /// <summary>
        /// Reads patterns filtered by pattern id and account id through [dbo].[Pattern_Select].
        /// Unlike the certificate selects further down, a failure still returns the same table
        /// object rather than null. The table is empty if the error came before Fill, or holds the
        /// rows Fill loaded before it failed, so VarStrErr, not the table, signals the error.
        /// </summary>
        public static DataTable Pattern_Select(Object VarIdPtr, Object VarIdAcc, out string VarStrErr)
        {
            // This name is only the DataTable's own name. The columns are created from the
            // procedure's result set during Fill.
            DataTable dTable = new DataTable("Pattern_Select");
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[Pattern_Select]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdPtr", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdPtr"].Value = GlobalFunction.IsValue(VarIdPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            // The connection is already open, so the adapter uses it as it is and
                            // leaves it open afterwards. A data adapter closes only connections it
                            // opened itself, which leaves closing to the using and finally around
                            // it.
                            sqlDataAdapter.Fill(dTable);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return dTable;
        }

        /// <summary>
        /// Reads message types by id through [dbo].[TypeMessage_Select]. Errors are handled as in
        /// Pattern_Select: a non-null table is returned together with VarStrErr.
        /// </summary>
        public static DataTable TypeMessage_Select(Object VarIdTypeMes, out string VarStrErr)
        {
            DataTable dTable = new DataTable("TypeMessage_Select");
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[TypeMessage_Select]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdTypeMes", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdTypeMes"].Value = GlobalFunction.IsValue(VarIdTypeMes, DBNull.Value);
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return dTable;
        }       

        /// <summary>
        /// Looks up message types by name through [dbo].[TypeMessageNameTypeMes_Select]. The
        /// argument is typed string rather than Object, but it still goes through
        /// GlobalFunction.IsValue before binding. A failure again returns a non-null table plus
        /// VarStrErr.
        /// </summary>
        public static DataTable TypeMessageNameTypeMes_Select(string VarNameTypeMes, out string VarStrErr)
        {
            DataTable dTable = new DataTable("TypeMessageNameTypeMes_Select");
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[TypeMessageNameTypeMes_Select]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        // NVarChar with no Size, so SqlClient sizes the parameter from the
                        // string's length when the command runs.
                        SqlComm.Parameters.Add("@VarNameTypeMes", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNameTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNameTypeMes"].Value = GlobalFunction.IsValue(VarNameTypeMes, DBNull.Value);
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return dTable;
        }    

        public static uint? TypeMessage_Insert(Object VarNameTypeMes, out string VarStrErr)
        {
            uint? nRet = null;
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[TypeMessage_Insert]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarNameTypeMes", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNameTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNameTypeMes"].Value = GlobalFunction.IsValue(VarNameTypeMes, DBNull.Value);
                        SqlComm.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        SqlComm.ExecuteNonQuery();
                        // For example, an output value of 15 becomes 15; DBNull leaves the result
                        // null with an empty VarStrErr; a negative value throws in the conversion
                        // and is reported through VarStrErr.
                        if (SqlComm.Parameters["@VarReturnId"].Value != DBNull.Value)
                            nRet = Convert.ToUInt32(SqlComm.Parameters["@VarReturnId"].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
            }
            finally
            {
                if (SqlConnect != null) SqlConnect.Close();
            }
            return nRet;
        }

        /// <summary>
        /// Passes an id and a new name to [dbo].[TypeMessage_Update]. It returns false with the
        /// exception message on failure, and true otherwise whatever number of rows the procedure
        /// changed.
        /// </summary>
        public static bool TypeMessage_Update(Object VarIdTypeMes, Object VarNameTypeMes, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[TypeMessage_Update]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdTypeMes", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdTypeMes"].Value = GlobalFunction.IsValue(VarIdTypeMes, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNameTypeMes", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNameTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNameTypeMes"].Value = GlobalFunction.IsValue(VarNameTypeMes, DBNull.Value);
                        SqlComm.ExecuteNonQuery();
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return true;
        }

        public static uint? Pattern_Insert(Object VarNamePtr, Object VarNotePtr, Object VarDataPtr, Object VarStringDataPtr, Object VarIdAcc, out string VarStrErr)
        {
            uint? nRet = null;
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[Pattern_Insert]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarNamePtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNamePtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNamePtr"].Value = GlobalFunction.IsValue(VarNamePtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNotePtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNotePtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNotePtr"].Value = GlobalFunction.IsValue(VarNotePtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarDataPtr", SqlDbType.VarBinary);
                        // When the data is a byte array, Size is set to its length so the
                        // VarBinary parameter is declared to carry the whole array; for example, a
                        // 70000-byte array gives Size 70000. The is test is false for null and for
                        // any other type, and in those cases Size keeps its default.
                        if (VarDataPtr != null && VarDataPtr is byte[])
                            SqlComm.Parameters["@VarDataPtr"].Size = (VarDataPtr as byte[]).Length;
                        SqlComm.Parameters["@VarDataPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarDataPtr"].Value = GlobalFunction.IsValue(VarDataPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarStringDataPtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarStringDataPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarStringDataPtr"].Value = GlobalFunction.IsValue(VarStringDataPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        SqlComm.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        SqlComm.ExecuteNonQuery();
                        // The output is read the same way as in the other insert methods; only a
                        // non-DBNull value reaches the UInt32 conversion.
                        if (SqlComm.Parameters["@VarReturnId"].Value != DBNull.Value)
                            nRet = Convert.ToUInt32(SqlComm.Parameters["@VarReturnId"].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
            }
            finally
            {
                if (SqlConnect != null) SqlConnect.Close();
            }
            return nRet;
        }

        /// <summary>
        /// Sends a pattern id to [dbo].[Pattern_Update] together with the same five values that
        /// Pattern_Insert binds. It returns true if no exception occurred, and false with the
        /// message otherwise.
        /// </summary>
        public static bool Pattern_Update(Object VarIdPtr, Object VarNamePtr, Object VarNotePtr, Object VarDataPtr, Object VarStringDataPtr, Object VarIdAcc, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[Pattern_Update]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdPtr", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdPtr"].Value = GlobalFunction.IsValue(VarIdPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNamePtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNamePtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNamePtr"].Value = GlobalFunction.IsValue(VarNamePtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarNotePtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarNotePtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarNotePtr"].Value = GlobalFunction.IsValue(VarNotePtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarDataPtr", SqlDbType.VarBinary);
                        // Uses the same sizing rule for the data array as Pattern_Insert. Keep the
                        // two methods in step if the data parameter changes.
                        if (VarDataPtr != null && VarDataPtr is byte[])
                            SqlComm.Parameters["@VarDataPtr"].Size = (VarDataPtr as byte[]).Length;
                        SqlComm.Parameters["@VarDataPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarDataPtr"].Value = GlobalFunction.IsValue(VarDataPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarStringDataPtr", SqlDbType.NVarChar);
                        SqlComm.Parameters["@VarStringDataPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarStringDataPtr"].Value = GlobalFunction.IsValue(VarStringDataPtr, DBNull.Value);
                        SqlComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        SqlComm.ExecuteNonQuery();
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return true;
        }
        
        /// <summary>
        /// Removes a pattern by id through [dbo].[Pattern_Delete]. True means only that no
        /// exception was raised.
        /// </summary>
        public static bool Pattern_Delete(Object VarIdPtr,  out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[Pattern_Delete]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdPtr", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdPtr"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdPtr"].Value = GlobalFunction.IsValue(VarIdPtr, DBNull.Value);
                        SqlComm.ExecuteNonQuery();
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return true;
        }

        /// <summary>
        /// Removes a message type by id through [dbo].[TypeMessage_Delete]. Any error the procedure
        /// raises, for example from rows that still refer to the type, comes back as false plus the
        /// message.
        /// </summary>
        public static bool TypeMessage_Delete(Object VarIdTypeMes, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[TypeMessage_Delete]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarIdTypeMes", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdTypeMes"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdTypeMes"].Value = GlobalFunction.IsValue(VarIdTypeMes, DBNull.Value);
                        SqlComm.ExecuteNonQuery();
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return true;
        }

        /// <summary>
        /// Looks up account data for a certificate through [dbo].[AccountCertifacet_Select]. On
        /// failure the returned table is set to null as well as filling VarStrErr, so callers must
        /// check for null before reading Rows. A lookup that runs but matches nothing returns an
        /// empty table instead.
        /// </summary>
        public static DataTable AccountCertifacet_Select(Object VarX509Certificate, out string VarStrErr)
        {
            DataTable dTable = new DataTable("AccountCertifacet_Select");
            
            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();    
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[AccountCertifacet_Select]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        // Declared as Binary rather than VarBinary, and no Size is set, so the
                        // length sent is inferred from the bound byte value.
                        SqlComm.Parameters.Add("@VarX509Certificate", SqlDbType.Binary);
                        SqlComm.Parameters["@VarX509Certificate"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarX509Certificate"].Value = GlobalFunction.IsValue(VarX509Certificate, DBNull.Value);
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Drops the table, which may be partly filled, so a failed lookup cannot be
                // mistaken for an empty result.
                dTable = null;
                VarStrErr = ex.Message;
            }
            finally
            {
                if (SqlConnect != null) SqlConnect.Close();
            }
            return dTable;
        }

        /// <summary>
        /// Has the same shape as AccountCertifacet_Select, but calls [dbo].[IsAccountCertifacet]
        /// with a signing certificate. It returns null on error and a table, possibly empty, on
        /// success.
        /// </summary>
        public static DataTable IsAccountCertifacet(Object VarX509CertificateSign, out string VarStrErr)
        {
            DataTable dTable = new DataTable("IsAccountCertifacet");

            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        SqlComm.CommandText = "[dbo].[IsAccountCertifacet]";
                        SqlComm.CommandType = CommandType.StoredProcedure;
                        SqlComm.Parameters.Add("@VarX509CertificateSign", SqlDbType.Binary);
                        SqlComm.Parameters["@VarX509CertificateSign"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarX509CertificateSign"].Value = GlobalFunction.IsValue(VarX509CertificateSign, DBNull.Value);
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in AccountCertifacet_Select, a null table is the failure signal here, unlike
                // the other select methods in this class.
                dTable = null;
                VarStrErr = ex.Message;
            }
            finally
            {
                if (SqlConnect != null) SqlConnect.Close();
            }
            return dTable;
        }

        /// <summary>
        /// Computes the next value for the VerAcc column of [dbo].[Account] with an inline query
        /// rather than a stored procedure. It returns the number on success, or null after an
        /// exception with VarStrErr set.
        /// </summary>
        public static uint? Account_ReturnNewVer(out string VarStrErr)
        {
            DataTable dTable = new DataTable("Account_ReturnNewVerAcc");

            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        // ISNULL covers an empty table: MAX over no rows is NULL, and NULL plus 1
                        // stays NULL, so the result is 1. When the highest VerAcc is 7, the result
                        // is 8.
                        SqlComm.CommandText = "SELECT isnull(max([VerAcc])+1,1) as VerAcc FROM [dbo].[Account]";
                        SqlComm.CommandType = CommandType.Text;
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                        // An aggregate with no GROUP BY returns exactly one row, so this branch is
                        // the normal path. The return inside try still runs finally before the
                        // method exits.
                        if (dTable.Rows.Count == 1)
                        {
                            // Convert.ToUInt32 throws OverflowException for a value outside the
                            // UInt32 range. The catch turns that into a null result with the
                            // message.
                            return Convert.ToUInt32(dTable.Rows[0]["VerAcc"]);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            // Reached after any caught exception, with VarStrErr set. It would also be reached
            // with an empty VarStrErr if the query returned anything other than one row.
            return null;
        }

        /// <summary>
        /// Gives the next VerAg number for [dbo].[Agent], computed as in Account_ReturnNewVer.
        /// </summary>
        public static uint? Agent_ReturnNewVer(out string VarStrErr)
        {
            DataTable dTable = new DataTable("Agent_ReturnNewVer");

            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        // Gives 1 for an empty Agent table and MAX(VerAg)+1 otherwise; for
                        // example, a highest value of 3 gives 4.
                        SqlComm.CommandText = "SELECT isnull(max([VerAg])+1,1) as VerAg FROM [dbo].[Agent]";
                        SqlComm.CommandType = CommandType.Text;
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                        if (dTable.Rows.Count == 1)
                        {
                            // The column is read by the alias set in the query text, so the alias
                            // and this name must match.
                            return Convert.ToUInt32(dTable.Rows[0]["VerAg"]);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return null;
        }

        /// <summary>
        /// Gives the next VerPer number for [dbo].[Persons] with the same query shape and
        /// null-on-error rule.
        /// </summary>
        public static uint? Persons_ReturnNewVer(out string VarStrErr)
        {
            DataTable dTable = new DataTable("Persons_ReturnNewVer");

            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        // Gives 1 when Persons has no rows or only NULL VerPer values, because MAX
                        // ignores NULLs; otherwise it gives the highest VerPer plus one.
                        SqlComm.CommandText = "SELECT isnull(max([VerPer])+1,1) as VerPer FROM [dbo].[Persons]";
                        SqlComm.CommandType = CommandType.Text;
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                        if (dTable.Rows.Count == 1)
                        {
                            // Uses the same alias-based read and UInt32 conversion as the other
                            // version methods.
                            return Convert.ToUInt32(dTable.Rows[0]["VerPer"]);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return null;
        }

        /// <summary>
        /// Gives the next VerHC number for [dbo].[HistoryCertif], built like the three methods
        /// before it.
        /// </summary>
        public static uint? HistoryCertif_ReturnNewVer(out string VarStrErr)
        {
            DataTable dTable = new DataTable("HistoryCertif_ReturnNewVer");

            VarStrErr = string.Empty;
            SqlConnection SqlConnect = null;
            try
            {
                using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConnect.Open();
                    using (SqlCommand SqlComm = SqlConnect.CreateCommand())
                    {
                        // Gives 1 for an empty table; a highest VerHC of 12 gives 13.
                        SqlComm.CommandText = "SELECT isnull(max([VerHC])+1,1) as VerHC FROM [dbo].[HistoryCertif]";
                        SqlComm.CommandType = CommandType.Text;
                        using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(SqlComm))
                        {
                            sqlDataAdapter.Fill(dTable);
                        }
                        if (dTable.Rows.Count == 1)
                        {
                            // The conversion happens inside try, so an out-of-range value is
                            // reported through VarStrErr and the method returns null.
                            return Convert.ToUInt32(dTable.Rows[0]["VerHC"]);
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
                if (SqlConnect != null) SqlConnect.Close();
            }
            return null;
        }
    }
}
