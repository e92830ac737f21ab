/*
 * Static data-access methods that each run one SQL Server command against persons, spaces, account
 * groups, account group lists, account signets and message statuses, using the connection string
 * in GlobalVariable.StrConnect. Every method opens its own connection, builds one command, passes
 * each argument through GlobalFunction.IsValue with DBNull.Value, executes, and closes the
 * connection. No connection, transaction or other state is shared between calls, so callers may
 * invoke them in any order. All methods but AccListSignet_Find call a stored procedure by name;
 * that one runs a parameterised SELECT. No exception reaches the caller: its message goes to the
 * out string VarStrErr, and the return value then is false for the bool methods, null for the
 * UInt32? inserts, and a DataTable, possibly empty, for the selects.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataClasses
{
    public partial class CSqlQuery
    {
        #region import

        /// <summary>
        /// обновление фамилии, имени, отчества клиента
        /// </summary>
        public static bool Persons_Update(object VarIdPer, object VarFamilyName, object VarName, object VarPatronymic, UInt32 VarVerPer, out string VarStrErr)
        {
            // VarStrErr is assigned first because an out parameter must be set on every path; an
            // empty string after the call is how the caller recognises success.
            VarStrErr = string.Empty;
            // Declared outside the try so the finally block can reach it; it stays null if the
            // SqlConnection constructor throws, for example on a malformed connection string,
            // which is why the finally tests for null.
            SqlConnection VarSqlConnection = null;
            try
            {
                // The using block disposes the connection when it ends normally or by exception;
                // the finally block below closes it as well.
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    // Open throws when the server cannot be reached or the login fails; control
                    // then goes to the catch, which records the message and returns false before
                    // any procedure runs.
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // With CommandType.StoredProcedure SqlClient binds parameters by name, so
                        // their order in the collection need not match the order declared in the
                        // procedure.
                        VarSqlCommand.CommandText = "[dbo].[Persons_Update]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;

                        // Every input in this class follows the same three steps: add the
                        // parameter with its SQL type, set Input direction, then assign the value
                        // GlobalFunction.IsValue returns for the argument and DBNull.Value.
                        VarSqlCommand.Parameters.Add("@VarIdPer", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdPer"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarIdPer"].Value = GlobalFunction.IsValue(VarIdPer, DBNull.Value);

                        // The NVarChar parameters are given no Size, so SqlClient sizes each one
                        // from the string it carries at execution.
                        VarSqlCommand.Parameters.Add("@VarFamilyName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarFamilyName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarFamilyName"].Value = GlobalFunction.IsValue(VarFamilyName, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarName"].Value = GlobalFunction.IsValue(VarName, DBNull.Value); 

                        VarSqlCommand.Parameters.Add("@VarPatronymic", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarPatronymic"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarPatronymic"].Value = GlobalFunction.IsValue(VarPatronymic, DBNull.Value);
 
                        // VarVerPer is a UInt32 sent as bigint; the largest UInt32, 4294967295, is
                        // well inside the bigint range, so this value cannot overflow the
                        // parameter.
                        VarSqlCommand.Parameters.Add("@VarVerPer", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerPer"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarVerPer"].Value = GlobalFunction.IsValue(VarVerPer, DBNull.Value);
 
                        // The affected-row count from ExecuteNonQuery is not inspected, so an
                        // update that matches no row still returns true; only an error raised
                        // during execution makes the method return false.
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Only Ex.Message is passed back; the caller does not receive the exception type
                // or stack trace.
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                // Runs on every path, including after the catch has set its result, so the
                // connection is closed whether the call succeeded or not.
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }

            // Reached only when the procedure finished without an exception.
            return true;
        }

        /// <summary>
        /// Добавление в таблицу учетных записей персон, используется только в процессе импорта
        /// </summary>
        public static bool Persons_Import(object VarFamilyName, object VarName, object VarPatronymic, 
                object VarGuidPer, object VarVerPer, out string VarStrErr)
        {
            // Same contract as Persons_Update: true with an empty VarStrErr on success, false with
            // the exception message on any failure.
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Unlike Persons_Update, no numeric identifier is passed; the person is
                        // described by names, a GUID string and a version, all typed object, so
                        // the version may arrive in whatever type the caller holds.
                        VarSqlCommand.CommandText = "[dbo].[Persons_Import]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarFamilyName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarFamilyName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarFamilyName"].Value = GlobalFunction.IsValue(VarFamilyName, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarName"].Value = GlobalFunction.IsValue(VarName, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarPatronymic", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarPatronymic"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarPatronymic"].Value = GlobalFunction.IsValue(VarPatronymic, DBNull.Value);
 
                        // The GUID travels as NVarChar text rather than as a uniqueidentifier, so
                        // the procedure receives it in exactly the string form the caller
                        // supplies.
                        VarSqlCommand.Parameters.Add("@VarGuidPer", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidPer"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarGuidPer"].Value = GlobalFunction.IsValue(VarGuidPer, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarVerPer", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerPer"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarVerPer"].Value = GlobalFunction.IsValue(VarVerPer, DBNull.Value);
 
                        // Declares @VarReturnId with Output direction, so the procedure can assign
                        // a value to it during execution.
                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
 
                        // True here means only that the procedure ran without raising an error;
                        // the caller gets no identifier back from this method.
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure, from opening the connection to a conversion of an object argument
                // at execution, ends here with false.
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return true;
        }

        /// <summary>
        /// удаление персоны
        /// </summary>
        public static bool Persons_Delete(object VarIdPer, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // The person is deleted by numeric identifier only; as with the updates, a
                        // missing row is not reported, because the affected-row count is not read.
                        VarSqlCommand.CommandText = "[dbo].[Persons_Delete]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdPer", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdPer"].Direction = ParameterDirection.Input;
                        // The identifier is typed object, so a value that SqlClient cannot convert
                        // to bigint fails at ExecuteNonQuery and comes back as false with that
                        // conversion message.
                        VarSqlCommand.Parameters["@VarIdPer"].Value = GlobalFunction.IsValue(VarIdPer, DBNull.Value);
 
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message goes to VarStrErr and the method returns false before the finally
                // block runs.
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return true;
        }
        
        /// <summary>
        /// Получить запись о пространстве по коду
        /// </summary>
        public static DataTable Space_Select(object VarIdSp, out string VarStrErr)
        {
            // Created before the try and named after the procedure, so the caller always receives
            // a non-null DataTable, even when the connection or the query fails.
            DataTable Data = new DataTable("Space_Select");
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // The space is looked up by its numeric code through the stored procedure;
                        // the returned columns are whatever the procedure selects.
                        VarSqlCommand.CommandText = "[dbo].[Space_Select]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdSp"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarIdSp"].Value = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
 
                        using (SqlDataAdapter VarSqlDataAdapter = new SqlDataAdapter(VarSqlCommand))
                        {
                            // Fill uses the connection that is already open and leaves it open; it
                            // builds columns from the result set and adds one row per returned
                            // row, so an unknown code yields a table with zero rows.
                            VarSqlDataAdapter.Fill(Data);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // No return inside the catch: the table is handed back as it stands, empty or
                // partly filled, so callers must test VarStrErr, not the row count, to tell a
                // failure from a missing record.
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            // The same DataTable instance is returned on success and on failure.
            return Data;
        }

        #endregion import

        /// <summary>
        /// Добавление учетной записи
        /// </summary>
        public static UInt32? AccGroup_Insert(object VarNameAccGr, string VarGuidAccGr, UInt32 VarVerAccGr, out string VarStrErr)
        {
            // Stays null unless @VarReturnId comes back with a value, so null covers two cases: a
            // failure, with VarStrErr set, and a run that returned no identifier, with VarStrErr
            // empty.
            UInt32? VarRetN = null;
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Creates a new account group from a name, a GUID string and a version,
                        // and returns the identifier the procedure assigns.
                        VarSqlCommand.CommandText = "[dbo].[AccGroup_Insert]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarNameAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarNameAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarNameAccGr"].Value = GlobalFunction.IsValue(VarNameAccGr, DBNull.Value);
                        
                        VarSqlCommand.Parameters.Add("@VarGuidAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Direction = ParameterDirection.Input;
                        // VarGuidAccGr is typed string here, unlike the object arguments, but it
                        // goes through GlobalFunction.IsValue in the same way.
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Value = GlobalFunction.IsValue(VarGuidAccGr, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarVerAccGr", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerAccGr"].Direction = ParameterDirection.Input;
                        // The UInt32 version is boxed and sent as bigint, so every possible
                        // version value fits.
                        VarSqlCommand.Parameters["@VarVerAccGr"].Value = GlobalFunction.IsValue(VarVerAccGr, DBNull.Value);
 
                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        // Output direction means SqlClient copies the procedure's value back into
                        // this parameter when execution completes.
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
 
                        // The output value can be read only after ExecuteNonQuery returns; that is
                        // why the check below follows the call.
                        VarSqlCommand.ExecuteNonQuery();
                        // DBNull.Value means the procedure left the output empty or set it to
                        // NULL; the method then returns null with an empty VarStrErr.
                        if (VarSqlCommand.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            // Convert.ToUInt32 narrows the bigint result: 42 becomes 42u, while a
                            // negative value or anything above 4294967295, such as 4294967296,
                            // throws OverflowException, which the catch turns into a null result
                            // with the overflow message.
                            VarRetN = Convert.ToUInt32(VarSqlCommand.Parameters["@VarReturnId"].Value);
                        }
                    }
                }  
            }
            catch (Exception Ex)
            {
                // There is no early return here; VarRetN is still null because the conversion is
                // the last step that could have assigned it.
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
            // Non-null only when the procedure returned an identifier that fits in a UInt32.
            return VarRetN;
        }

        /// <summary>
        /// Добавление записи о пространстве
        /// </summary>
        public static UInt32? Space_Insert(object VarSpName, object VarIP, object VarPort, string VarGuidSp, UInt32 VarVerSp, object VarAliasSpace, out string VarStrErr)
        {
            UInt32? VarRetN = null;
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Creates a space from its name, address, port, GUID, version and alias,
                        // and returns the new identifier the same way AccGroup_Insert does.
                        VarSqlCommand.CommandText = "[dbo].[Space_Insert]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarSpName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarSpName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarSpName"].Value = GlobalFunction.IsValue(VarSpName, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarIP", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarIP"].Direction = ParameterDirection.Input;
                        // IP and port both travel as NVarChar, so the procedure receives the port
                        // as text, not as a number.
                        VarSqlCommand.Parameters["@VarIP"].Value = GlobalFunction.IsValue(VarIP, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarPort", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarPort"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarPort"].Value = GlobalFunction.IsValue(VarPort, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarGuidSp", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidSp"].Direction = ParameterDirection.Input;
                        // VarGuidSp is a string parameter of the method, but it is still routed
                        // through GlobalFunction.IsValue like the object arguments.
                        VarSqlCommand.Parameters["@VarGuidSp"].Value = GlobalFunction.IsValue(VarGuidSp, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarVerSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerSp"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarVerSp"].Value = GlobalFunction.IsValue(VarVerSp, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarAliasSpace", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarAliasSpace"].Direction = ParameterDirection.Input;
                        // The alias is the last input here; because parameters bind by name, its
                        // position does not matter to the procedure.
                        VarSqlCommand.Parameters["@VarAliasSpace"].Value = GlobalFunction.IsValue(VarAliasSpace, DBNull.Value);
                        
                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
 
                        VarSqlCommand.ExecuteNonQuery();
                        // Same rules as in AccGroup_Insert: NULL output gives null with no error,
                        // a value outside the UInt32 range gives null with an OverflowException
                        // message.
                        if (VarSqlCommand.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            VarRetN = Convert.ToUInt32(VarSqlCommand.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            // The caller should inspect VarStrErr to tell a failure from an insert that returned
            // no identifier.
            return VarRetN;
        }

        /// <summary>
        /// обновление учетной записи
        /// </summary>
        public static bool AccGroup_Update(object VarIdAccGr, object VarNameAccGr, UInt32 VarVerAccGr, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Changes the name and version of the account group chosen by @VarIdAccGr;
                        // the group's GUID is not among the parameters sent.
                        VarSqlCommand.CommandText = "[dbo].[AccGroup_Update]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdAccGr", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdAccGr"].Direction = ParameterDirection.Input;
                        // The identifier selects the row; it is typed object and converted to
                        // bigint by SqlClient at execution.
                        VarSqlCommand.Parameters["@VarIdAccGr"].Value = GlobalFunction.IsValue(VarIdAccGr, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarNameAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarNameAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarNameAccGr"].Value = GlobalFunction.IsValue(VarNameAccGr, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarVerAccGr", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarVerAccGr"].Value = GlobalFunction.IsValue(VarVerAccGr, DBNull.Value);
                        // Executed right after the last parameter is set; as with Persons_Update,
                        // zero matched rows still yields true.
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return true;
        }

        /// <summary>
        /// обновление пространства
        /// </summary>
        public static bool Space_Update(object VarIdSp, object VarSpName, object VarIP, object VarPort, UInt32 VarVerSp, object VarAliasSpace, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Sends the same fields as Space_Insert except the GUID, plus @VarIdSp,
                        // which selects the space to change.
                        VarSqlCommand.CommandText = "[dbo].[Space_Update]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdSp"].Direction = ParameterDirection.Input;
                        // The identifier is passed first here, but the order again has no effect,
                        // since parameters bind by name.
                        VarSqlCommand.Parameters["@VarIdSp"].Value = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarSpName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarSpName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarSpName"].Value = GlobalFunction.IsValue(VarSpName, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarIP", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarIP"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarIP"].Value = GlobalFunction.IsValue(VarIP, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarPort", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarPort"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarPort"].Value = GlobalFunction.IsValue(VarPort, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarVerSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerSp"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarVerSp"].Value = GlobalFunction.IsValue(VarVerSp, DBNull.Value);
 
                        VarSqlCommand.Parameters.Add("@VarAliasSpace", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarAliasSpace"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarAliasSpace"].Value = GlobalFunction.IsValue(VarAliasSpace, DBNull.Value);
                        // Only an error raised during execution turns this call into false; the
                        // count of changed rows is not checked.
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return true;
        }
        
        #region import

        /// <summary>
        /// Добавление в таблицу пространств, используется только в процессе импорта
        /// </summary>
        public static bool Space_Import(object VarSpName, object VarIP, object VarPort,
                object VarGuidSp, object VarVerSp, object VarAliasSpace, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Counterpart of Space_Insert for the import path: the version is typed
                        // object instead of UInt32, and the method reports only true or false
                        // rather than a new identifier.
                        VarSqlCommand.CommandText = "[dbo].[Space_Import]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;

                        VarSqlCommand.Parameters.Add("@VarSpName", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarSpName"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarSpName"].Value = GlobalFunction.IsValue(VarSpName, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarIP", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarIP"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarIP"].Value = GlobalFunction.IsValue(VarIP, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarPort", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarPort"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarPort"].Value = GlobalFunction.IsValue(VarPort, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarGuidSp", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidSp"].Direction = ParameterDirection.Input;
                        // The GUID identifies the imported space as text; its format is not
                        // checked on this side.
                        VarSqlCommand.Parameters["@VarGuidSp"].Value = GlobalFunction.IsValue(VarGuidSp, DBNull.Value);

                        // The alias is added before the version here, the reverse of Space_Insert;
                        // binding by name makes the two orders equivalent.
                        VarSqlCommand.Parameters.Add("@VarAliasSpace", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarAliasSpace"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarAliasSpace"].Value = GlobalFunction.IsValue(VarAliasSpace, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarVerSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerSp"].Direction = ParameterDirection.Input;
                        // Because VarVerSp is object, a value that cannot be turned into a bigint,
                        // such as a non-numeric string, fails only when SqlClient converts it at
                        // execution and then surfaces as false through the catch.
                        VarSqlCommand.Parameters["@VarVerSp"].Value = GlobalFunction.IsValue(VarVerSp, DBNull.Value);

                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                        // Execution is the only step that touches the database; every step before
                        // it only builds the command.
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // A failure on one imported space leaves VarStrErr set and returns false; nothing
                // here retries.
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Добавление в таблицу учетных записей, используется только в процессе импорта
        /// </summary>
        public static bool AccGroup_Import(object VarNameAccGr, object VarGuidAccGr, object VarVerAccGr, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Counterpart of AccGroup_Insert for the import path, with the name, GUID
                        // and version all typed object and only true or false returned.
                        VarSqlCommand.CommandText = "[dbo].[AccGroup_Import]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;

                        VarSqlCommand.Parameters.Add("@VarNameAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarNameAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarNameAccGr"].Value = GlobalFunction.IsValue(VarNameAccGr, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarGuidAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Value = GlobalFunction.IsValue(VarGuidAccGr, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarVerAccGr", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerAccGr"].Direction = ParameterDirection.Input;
                        // An object version is accepted, so the bigint conversion happens at
                        // execution and a value outside the bigint range fails there.
                        VarSqlCommand.Parameters["@VarVerAccGr"].Value = GlobalFunction.IsValue(VarVerAccGr, DBNull.Value);

                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Imports one account-group list entry by sending three GUID strings, of the group, of the
        /// account and of the entry itself, with the entry's version to [dbo].[AccGrList_Import];
        /// no numeric identifier is passed, so the records are referred to by GUID text only. It
        /// returns true when the procedure ran without error, otherwise false with the exception
        /// message in VarStrErr.
        /// </summary>
        public static bool AccGrList_Import(object VarGuidAccGr, object VarGuidAcc, object VarGuidAccGrList, object VarVerAccGrList, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        VarSqlCommand.CommandText = "[dbo].[AccGrList_Import]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;

                        // All three GUIDs are sent as NVarChar text in the form the caller
                        // supplies.
                        VarSqlCommand.Parameters.Add("@VarGuidAccGr", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarGuidAccGr"].Value = GlobalFunction.IsValue(VarGuidAccGr, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarGuidAcc", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidAcc"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarGuidAcc"].Value = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarGuidAccGrList", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarGuidAccGrList"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarGuidAccGrList"].Value = GlobalFunction.IsValue(VarGuidAccGrList, DBNull.Value);

                        VarSqlCommand.Parameters.Add("@VarVerAccGrList", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarVerAccGrList"].Direction = ParameterDirection.Input;
                        // The version is the only numeric input; an object that cannot be
                        // converted to bigint fails at execution.
                        VarSqlCommand.Parameters["@VarVerAccGrList"].Value = GlobalFunction.IsValue(VarVerAccGrList, DBNull.Value);

                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // As in the other import methods, the caller learns of a failure only through
                // false and this message.
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }

            return true;
        }

        #endregion import

        /// <summary>
        /// удаление пространства
        /// </summary>
        public static bool Space_Delete(object VarIdSp, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Deletes the space chosen by its numeric identifier; a code that matches
                        // no row still returns true.
                        VarSqlCommand.CommandText = "[dbo].[Space_Delete]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdSp", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdSp"].Direction = ParameterDirection.Input;
                        // The identifier is typed object, so its conversion to bigint happens when
                        // the command executes.
                        VarSqlCommand.Parameters["@VarIdSp"].Value = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
 
                        VarSqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                VarStrErr = Ex.Message;
                return false;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return true;
        }

        /// <summary>
        /// Найти подпись в списке подпписей учетной записи
        /// если не найдено не отдает результ
        /// </summary>
        public static DataTable AccListSignet_Find(object VarX509CertSignet, object VarIdAcc, out string VarStrErr)
        {
            // Created before the try so a non-null table returns on every path, including failure.
            DataTable Data = new DataTable("AccListSignet_Find");
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarCommand = VarSqlConnection.CreateCommand())
                    {
                        // Plain SQL text rather than a stored procedure; the certificate bytes and
                        // account id are still bound as parameters, not joined into the string.
                        // TOP 1 without ORDER BY returns at most one row, and when several rows
                        // match, which one comes back is not fixed.
                        VarCommand.CommandText = "select top 1 * from [dbo].[AccListSignet] where [X509CertSignet]=@VarX509CertSignet and [IdAcc]=@VarIdAcc";
                        VarCommand.CommandType = CommandType.Text;
 
                        // The parameter is VarBinary with no size set, so SqlClient sizes it from
                        // the byte array, and the = comparison matches only a stored certificate
                        // whose bytes equal the given ones.
                        VarCommand.Parameters.Add("@VarX509CertSignet", SqlDbType.VarBinary);
                        VarCommand.Parameters["@VarX509CertSignet"].Direction = ParameterDirection.Input;
                        VarCommand.Parameters["@VarX509CertSignet"].Value = GlobalFunction.IsValue(VarX509CertSignet, DBNull.Value);
                        
                        VarCommand.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        VarCommand.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // Both conditions must hold: the same certificate stored under another
                        // account does not match.
                        VarCommand.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
 
                        using (SqlDataAdapter VarSqlDataAdapter = new SqlDataAdapter(VarCommand))
                        {
                            // Zero rows mean the certificate is not in this account's list; one
                            // row carries every column of AccListSignet.
                            VarSqlDataAdapter.Fill(Data);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // A failure also returns the empty table, which looks like "not found" unless
                // VarStrErr is checked.
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return Data;
        }


        /// <summary>
        /// Получить запись о статусах сообщения
        /// </summary>
        public static DataTable StatusMessage_Select(object VarIdStatusMes, out string VarStrErr)
        {
            // The table is named after the procedure and returned on every path, empty when
            // nothing matched or the call failed.
            DataTable Data = new DataTable("StatusMessage_Select");
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Fetches the message status with the given numeric code through the
                        // stored procedure.
                        VarSqlCommand.CommandText = "[dbo].[StatusMessage_Select]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        VarSqlCommand.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);
 
                        using (SqlDataAdapter VarSqlDataAdapter = new SqlDataAdapter(VarSqlCommand))
                        {
                            // Fill creates the columns from the result set, so an unknown code
                            // yields a table with columns but no rows.
                            VarSqlDataAdapter.Fill(Data);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // The partly filled or empty table is still returned; VarStrErr is the only sign
                // of failure.
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            return Data;
        }
        
        /// <summary>
        /// Добавление статуса сообщения
        /// </summary>
        public static UInt32? StatusMessage_Insert( object VarNameStatusMes, out string VarStrErr)
        {
            // Null unless the procedure returns an identifier that fits in a UInt32.
            UInt32? VarRetN = null;
            VarStrErr = string.Empty;
            SqlConnection VarSqlConnection = null;
            try
            {
                using (VarSqlConnection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarSqlConnection.Open();
                    using (SqlCommand VarSqlCommand = VarSqlConnection.CreateCommand())
                    {
                        // Adds a message status from its name alone and returns the identifier
                        // assigned by the procedure.
                        VarSqlCommand.CommandText = "[dbo].[StatusMessage_Insert]";
                        VarSqlCommand.CommandType = CommandType.StoredProcedure;
 
                        VarSqlCommand.Parameters.Add("@VarNameStatusMes", SqlDbType.NVarChar);
                        VarSqlCommand.Parameters["@VarNameStatusMes"].Direction = ParameterDirection.Input;
                        // The name is the only input; SqlClient sizes the NVarChar parameter from
                        // the string it carries.
                        VarSqlCommand.Parameters["@VarNameStatusMes"].Value = GlobalFunction.IsValue(VarNameStatusMes, DBNull.Value);
 
                        VarSqlCommand.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        VarSqlCommand.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
 
                        VarSqlCommand.ExecuteNonQuery();
                        // A NULL output gives null with an empty VarStrErr, the same as in the
                        // other insert methods.
                        if (VarSqlCommand.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            // An output of 7 becomes 7u; a negative value or one above 4294967295
                            // throws OverflowException, which the catch reports.
                            VarRetN = Convert.ToUInt32(VarSqlCommand.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // No early return; the method falls through to return the still null VarRetN.
                VarStrErr = Ex.Message;
            }
            finally
            {
                if (VarSqlConnection != null) VarSqlConnection.Close();
            }
 
            // The caller tests VarStrErr to tell an error from an insert that returned no
            // identifier.
            return VarRetN;
        }

    }


}
