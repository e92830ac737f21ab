/*
 * Static helpers on CSqlQuery that write to the database: each one opens its own SqlConnection
 * from GlobalVariable.StrConnect, builds one parameterized SqlCommand, runs it with
 * ExecuteNonQuery and lets the connection close again. Three shapes appear: stored procedures that
 * insert a row and hand its new id back through the @VarReturnId output parameter, inline INSERT
 * statements that get the id from SCOPE_IDENTITY(), and updates that change one flag column of
 * MessageHead or a whole AccLicen row. Every input argument is passed through
 * GlobalFunction.IsValue together with DBNull.Value before being bound. Exceptions raised inside
 * each call are caught and turned into the message in VarStrErr plus a null id or false, so
 * callers must check that result rather than expect an exception. The helpers share no state
 * besides the connection string, so they can be called in any order.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace DataClasses
{
    public partial class CSqlQuery
    {
        //insert
        public static uint? CA_Insert(
            object VarNameCA,
            out string VarStrErr)
        {
            // Starts as null and is only replaced when the procedure fills @VarReturnId with a
            // non-null value, so a null result covers both a caught failure and a procedure that
            // left the output empty.
            uint? VarReturnId = null;

            // An out parameter must be assigned on every path; setting it to empty first means an
            // empty VarStrErr after the call tells the caller that no exception was caught.
            VarStrErr = string.Empty;
            // Declared outside the try so that the finally block can still reach it.
            SqlConnection Connect = null;

            try
            {
                // A fresh connection per call: nothing opened here outlives the method, and no
                // transaction spans several of these helpers.
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // With CommandType.StoredProcedure the text is only the procedure name;
                        // parameters are matched by name, so each name below must equal a
                        // parameter of the procedure, while the order of the Add calls does not
                        // matter.
                        Com.CommandText = "[dbo].[CA_Insert]";
                        Com.CommandType = CommandType.StoredProcedure;
                        // No Size is given, so SqlClient sizes the NVarChar parameter from the
                        // bound value.
                        Com.Parameters.Add("@VarNameCA", SqlDbType.NVarChar);
                        Com.Parameters["@VarNameCA"].Direction =
                            ParameterDirection.Input;
                        // The caller's object is not bound directly but through
                        // GlobalFunction.IsValue, with DBNull.Value as the second argument.
                        Com.Parameters["@VarNameCA"].Value =
                            GlobalFunction.IsValue(VarNameCA,
                            DBNull.Value);

                        // The Direction set just below makes this an output parameter, so after
                        // ExecuteNonQuery its Value holds whatever the procedure assigned to it.
                        Com.Parameters.AddWithValue("@VarReturnId",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarReturnId"].Direction =
                            ParameterDirection.Output;

                        Com.ExecuteNonQuery();
                        // A DBNull output leaves the result null. Convert.ToUInt32 throws
                        // OverflowException for a negative id or one above 4294967295; that lands
                        // in the catch, and the result stays null because the assignment never
                        // completes.
                        if (Com.Parameters["@VarReturnId"].Value != DBNull.Value)
                        { VarReturnId = Convert.ToUInt32(Com.Parameters["@VarReturnId"].Value); }
                    }
                }
            }
            catch (Exception exc)
            {
                // This catch does not return early; control falls through to the final return,
                // which still yields null because the assignment to VarReturnId is the last step
                // of the try.
                VarStrErr = exc.Message;
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return VarReturnId;
        }

        /// <summary>
        /// Sets the IsReadMes column of a single MessageHead row, chosen by IdMesHead, through
        /// inline SQL instead of a stored procedure.
        /// </summary>
        public static bool MessageHeadIsReadMes_Update(
        object VarIdMesHead,
        object VarIsReadMes,
        out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                // The using statement disposes, and thereby closes, the connection on every exit
                // path, so this method needs no finally block.
                using (SqlConnection Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // Both values are bound as parameters, not concatenated into the SQL text,
                        // so the statement text never changes with the input.
                        Com.CommandText = "update [dbo].[MessageHead] set [IsReadMes]=@VarIsReadMes where [IdMesHead]=@VarIdMesHead";
                        Com.CommandType = CommandType.Text;
                        // The row id is bound as BigInt, matching the 64-bit id used in the WHERE
                        // clause.
                        Com.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        Com.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);

                        // The flag is bound as SmallInt, so the value handed in must convert to a
                        // 16-bit integer or the command fails and the method returns false.
                        Com.Parameters.Add("@VarIsReadMes", SqlDbType.SmallInt);
                        Com.Parameters["@VarIsReadMes"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIsReadMes"].Value = GlobalFunction.IsValue(VarIsReadMes, DBNull.Value);

                        // The affected-row count returned by ExecuteNonQuery is ignored: an id
                        // that matches no row still yields true, and a DBNull id makes the WHERE
                        // comparison match nothing under standard NULL rules.
                        Com.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the message is kept; the exception type and stack trace are dropped before
                // returning false.
                VarStrErr = exc.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same single-column update as MessageHeadIsReadMes_Update, but it writes the IsReadOrder
        /// column of the MessageHead row chosen by IdMesHead.
        /// </summary>
        public static bool MessageHeadIsReadOrder_Update(
         object VarIdMesHead,
         object VarIsReadOrder,
         out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                using (SqlConnection Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // The SET target here is IsReadOrder; the WHERE clause and the id binding
                        // are the same as in the other MessageHead flag updates.
                        Com.CommandText = "update [dbo].[MessageHead] set [IsReadOrder]=@VarIsReadOrder where [IdMesHead]=@VarIdMesHead";
                        Com.CommandType = CommandType.Text;

                        Com.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        Com.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);

                        Com.Parameters.Add("@VarIsReadOrder", SqlDbType.SmallInt);
                        Com.Parameters["@VarIsReadOrder"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIsReadOrder"].Value = GlobalFunction.IsValue(VarIsReadOrder, DBNull.Value);

                        // True is returned whenever no exception occurs, including when zero rows
                        // matched the id.
                        Com.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern again for the IsDelivOrder column of MessageHead: one row by id, one
        /// SmallInt flag, true unless an exception is caught.
        /// </summary>
        public static bool MessageHeadIsDelivOrder_Update(
         object VarIdMesHead,
         object VarIsDelivOrder,
         out string VarStrErr)
        {
            VarStrErr = string.Empty;
            try
            {
                using (SqlConnection Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // Only the column name differs from the other two flag updates, so a
                        // change to the WHERE rule has to be repeated in all three methods.
                        Com.CommandText = "update [dbo].[MessageHead] set [IsDelivOrder]=@VarIsDelivOrder where [IdMesHead]=@VarIdMesHead";
                        Com.CommandType = CommandType.Text;
                        Com.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        Com.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);

                        Com.Parameters.Add("@VarIsDelivOrder", SqlDbType.SmallInt);
                        Com.Parameters["@VarIsDelivOrder"].Direction = ParameterDirection.Input;
                        Com.Parameters["@VarIsDelivOrder"].Value = GlobalFunction.IsValue(VarIsDelivOrder, DBNull.Value);

                        // As in the other updates, the row count is not examined, so success means
                        // "executed without error", not "a row changed".
                        Com.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return false;
            }
            return true;
        }

        public static uint? AccGrList_Insert(
           object VarIdAccGr,
           object VarIdAcc,
          object VarGuidAccGrList,
         object VarVerAccGrList,
           out string VarStrErr)
        {
            uint? VarReturnId = null;

            VarStrErr = string.Empty;
            SqlConnection Connect = null;
            try
            {
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        Com.CommandText = "[dbo].[AccGrList_Insert]";
                        Com.CommandType = CommandType.StoredProcedure;
                        Com.Parameters.Add("@VarIdAccGr", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAccGr"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAccGr"].Value =
                            GlobalFunction.IsValue(VarIdAccGr,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAcc"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAcc"].Value =
                            GlobalFunction.IsValue(VarIdAcc,
                            DBNull.Value);

                        // The guid argument is bound as NVarChar, so it reaches the procedure as a
                        // string parameter.
                        Com.Parameters.Add("@VarGuidAccGrList",
                            SqlDbType.NVarChar);
                        Com.Parameters["@VarGuidAccGrList"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarGuidAccGrList"].Value = GlobalFunction.IsValue(VarGuidAccGrList,
                            DBNull.Value);

                        // The version number is bound as BigInt, like the ids above it.
                        Com.Parameters.Add("@VarVerAccGrList",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarVerAccGrList"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarVerAccGrList"].Value = GlobalFunction.IsValue(VarVerAccGrList,
                            DBNull.Value);

                        Com.Parameters.AddWithValue("@VarReturnId",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarReturnId"].Direction =
                            ParameterDirection.Output;

                        // The procedure runs once; any error it raises surfaces as a SqlException
                        // and goes to the catch below.
                        Com.ExecuteNonQuery();
                        // The DBNull check comes first because Convert.ToUInt32 would throw on
                        // DBNull.Value.
                        if (Com.Parameters["@VarReturnId"].Value != DBNull.Value)
                        { VarReturnId = Convert.ToUInt32(Com.Parameters["@VarReturnId"].Value); }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // Returns null at once; the finally block still runs before the method actually
                // leaves.
                return default(uint?);
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return VarReturnId;
        }

        /// <summary>
        /// Calls the AccLicen_Insert procedure with a start and end date, an account id, a guid as
        /// text, a version number, the license bytes and a note, and returns the new id or null.
        /// </summary>
        public static uint? AccLicen_Insert(
           object VarDateLicBeg,
           object VarDateLicEnd,
            object VarIdAcc,
          object VarGuidLic,
         object VarVerLic,
         object VarLicen,
         object VarNoteLic,

           out string VarStrErr)
        {
            uint? VarReturnId = null;

            VarStrErr = string.Empty;
            SqlConnection Connect = null;
            try
            {
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        Com.CommandText = "[dbo].[AccLicen_Insert]";
                        Com.CommandType = CommandType.StoredProcedure;
                        // Bound as SqlDbType.DateTime, so a date outside the SQL Server datetime
                        // range fails at execution and comes back through VarStrErr with a null
                        // result.
                        Com.Parameters.Add("@VarDateLicBeg", SqlDbType.DateTime);
                        Com.Parameters["@VarDateLicBeg"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDateLicBeg"].Value =
                            GlobalFunction.IsValue(VarDateLicBeg,
                            DBNull.Value);

                        // The end date is bound the same way as the start date; nothing here
                        // checks that it lies after the start date, so any such rule has to live
                        // in the procedure.
                        Com.Parameters.Add("@VarDateLicEnd", SqlDbType.DateTime);
                        Com.Parameters["@VarDateLicEnd"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDateLicEnd"].Value =
                            GlobalFunction.IsValue(VarDateLicEnd,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAcc"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAcc"].Value =
                            GlobalFunction.IsValue(VarIdAcc,
                            DBNull.Value);

                        Com.Parameters.Add("@VarGuidLic",
                            SqlDbType.NVarChar);
                        Com.Parameters["@VarGuidLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarGuidLic"].Value = GlobalFunction.IsValue(VarGuidLic,
                            DBNull.Value);

                        Com.Parameters.Add("@VarVerLic",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarVerLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarVerLic"].Value = GlobalFunction.IsValue(VarVerLic,
                            DBNull.Value);

                        // The license content is bound as VarBinary, so the value handed in is
                        // expected to be a byte array; no Size is set, so its length follows the
                        // value.
                        Com.Parameters.Add("@VarLicen",
                          SqlDbType.VarBinary);
                        Com.Parameters["@VarLicen"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarLicen"].Value = GlobalFunction.IsValue(VarLicen,
                            DBNull.Value);

                        // The note is free text bound as NVarChar with no size set.
                        Com.Parameters.Add("@VarNoteLic",
                          SqlDbType.NVarChar);
                        Com.Parameters["@VarNoteLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarNoteLic"].Value = GlobalFunction.IsValue(VarNoteLic,
                            DBNull.Value);

                        Com.Parameters.AddWithValue("@VarReturnId",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarReturnId"].Direction =
                            ParameterDirection.Output;

                        // The new id is read only after this call has returned, once the output
                        // parameter has been filled.
                        Com.ExecuteNonQuery();
                        if (Com.Parameters["@VarReturnId"].Value != DBNull.Value)
                        { VarReturnId = Convert.ToUInt32(Com.Parameters["@VarReturnId"].Value); }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // A caught exception yields null and the message; the caller cannot tell from the
                // return value alone whether the insert failed or the procedure returned no id,
                // only from VarStrErr.
                return default(uint?);
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return VarReturnId;
        }
        /// <summary>
        /// Calls the AccLicen_Update procedure with the row id plus the same seven fields that
        /// AccLicen_Insert sends, and reports success as true and failure as false with the
        /// message.
        /// </summary>
        public static bool AccLicen_Update(
         object VarIdAccLicen,
           object VarDateLicBeg,
            object VarDateLicEnd,
            object VarIdAcc,
          object VarGuidLic,
         object VarVerLic,
         object VarLicen,
         object VarNoteLic,

          out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection Connect = null;
            try
            {
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // No output parameter is declared here, so nothing from the procedure
                        // besides an error can reach the caller.
                        Com.CommandText = "[dbo].[AccLicen_Update]";
                        Com.CommandType = CommandType.StoredProcedure;

                        // VarIdAccLicen is the only parameter that is not also sent by
                        // AccLicen_Insert; the procedure uses it to pick the row to change.
                        Com.Parameters.Add("@VarIdAccLicen", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAccLicen"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAccLicen"].Value =
                            GlobalFunction.IsValue(VarIdAccLicen,
                            DBNull.Value);

                        // Same DateTime binding and range limit as in AccLicen_Insert.
                        Com.Parameters.Add("@VarDateLicBeg", SqlDbType.DateTime);
                        Com.Parameters["@VarDateLicBeg"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDateLicBeg"].Value =
                            GlobalFunction.IsValue(VarDateLicBeg,
                            DBNull.Value);

                        Com.Parameters.Add("@VarDateLicEnd", SqlDbType.DateTime);
                        Com.Parameters["@VarDateLicEnd"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDateLicEnd"].Value =
                            GlobalFunction.IsValue(VarDateLicEnd,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAcc"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAcc"].Value =
                            GlobalFunction.IsValue(VarIdAcc,
                            DBNull.Value);

                        Com.Parameters.Add("@VarGuidLic",
                            SqlDbType.NVarChar);
                        Com.Parameters["@VarGuidLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarGuidLic"].Value = GlobalFunction.IsValue(VarGuidLic,
                            DBNull.Value);

                        Com.Parameters.Add("@VarVerLic",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarVerLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarVerLic"].Value = GlobalFunction.IsValue(VarVerLic,
                            DBNull.Value);

                        // License bytes are bound as VarBinary exactly as in the insert, so both
                        // methods accept the same kind of value.
                        Com.Parameters.Add("@VarLicen",
                          SqlDbType.VarBinary);
                        Com.Parameters["@VarLicen"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarLicen"].Value = GlobalFunction.IsValue(VarLicen,
                            DBNull.Value);

                        Com.Parameters.Add("@VarNoteLic",
                          SqlDbType.NVarChar);
                        Com.Parameters["@VarNoteLic"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarNoteLic"].Value = GlobalFunction.IsValue(VarNoteLic,
                            DBNull.Value);

                        // The affected-row count is discarded, so an id that matches no row still
                        // yields true.
                        Com.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // False signals that an exception was caught; VarStrErr then holds its message.
                return false;
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return true;
        }

        public static uint? DirTree_Insert(
            string VarNameDir,
            object VarIdGlobalRef,
            object VarIdParentRef,
            object VarLevelSheet,
            object VarIdAcc,
            out string VarStrErr)
        {
            uint? VarReturnId = null;

            VarStrErr = string.Empty;
            SqlConnection Connect = null;
            try
            {
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // The INSERT has no column list, so the five values fill the table's
                        // insertable columns in their declared order; adding or reordering DirTree
                        // columns would shift or reject these values. SCOPE_IDENTITY() gives the
                        // identity created by this insert, and is NULL if the table has none,
                        // which reaches the caller as a null id.
                        Com.CommandText = "insert into [dbo].[DirTree] values (@VarNameDir,@VarIdGlobalRef,@VarIdParentRef,@VarLevelSheet,@VarIdAcc); set @VarReturnId=SCOPE_IDENTITY();";
                        // The two statements run as one batch in a single command, so @VarReturnId
                        // is set in the same scope as the insert.
                        Com.CommandType = CommandType.Text;
                        // VarNameDir is typed string in the signature, unlike the other inputs,
                        // but it goes through GlobalFunction.IsValue the same way.
                        Com.Parameters.Add("@VarNameDir", SqlDbType.NVarChar);
                        Com.Parameters["@VarNameDir"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarNameDir"].Value =
                            GlobalFunction.IsValue(VarNameDir,
                            DBNull.Value);

                        // The global and parent references are bound as BigInt, like the account
                        // id.
                        Com.Parameters.Add("@VarIdGlobalRef", SqlDbType.BigInt);
                        Com.Parameters["@VarIdGlobalRef"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdGlobalRef"].Value =
                            GlobalFunction.IsValue(VarIdGlobalRef,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdParentRef", SqlDbType.BigInt);
                        Com.Parameters["@VarIdParentRef"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdParentRef"].Value =
                            GlobalFunction.IsValue(VarIdParentRef,
                            DBNull.Value);

                        // The level value is bound as a 32-bit Int, not BigInt.
                        Com.Parameters.Add("@VarLevelSheet", SqlDbType.Int);
                        Com.Parameters["@VarLevelSheet"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarLevelSheet"].Value =
                            GlobalFunction.IsValue(VarLevelSheet,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAcc"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAcc"].Value =
                            GlobalFunction.IsValue(VarIdAcc,
                            DBNull.Value);

                        Com.Parameters.AddWithValue("@VarReturnId",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarReturnId"].Direction =
                            ParameterDirection.Output;

                        // The batch is executed once; a failing insert skips the assignment, so
                        // @VarReturnId is not read on that path.
                        Com.ExecuteNonQuery();
                        // A NULL from SCOPE_IDENTITY() arrives as DBNull.Value and leaves the
                        // result null; any other value is converted to uint, with values outside
                        // the uint range ending in the catch.
                        if (Com.Parameters["@VarReturnId"].Value != DBNull.Value)
                        { VarReturnId = Convert.ToUInt32(Com.Parameters["@VarReturnId"].Value); }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // Returns null right away on any caught exception, with the message in VarStrErr.
                return default(uint?);
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return VarReturnId;
        }

        /// <summary>
        /// Inserts one row into the DocTree table with inline SQL, including Word and Excel
        /// template bytes, their names, an Excel range, a form name and an icon index, and returns
        /// the new identity or null.
        /// </summary>
        public static uint? DirTreeDoc_Insert(
          string VarNameDir,
          object VarIdGlobalRef,
          object VarIdParentRef,
          object VarLevelSheet,
          object VarTypeDir,
          object VarIdAcc,
          object VarDefaultTempFileWord,
          object VarDefaultNameTempFileWord,
            object VarDefaultTempFileExcel,
          object VarDefaultNameTempFileExcel,
          object VarDefaultDocRangeExcel,
            object VarDefaultFullNameForm, 
              object VarIconIndex,
          out string VarStrErr)
        {
            uint? VarReturnId = null;

            VarStrErr = string.Empty;
            SqlConnection Connect = null;
            try
            {
                using (Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    //через using не нужно использовать connection.Dispose()
                    Connect.Open();
                    using (SqlCommand Com = Connect.CreateCommand())
                    {
                        // Unlike DirTree_Insert, this INSERT names its thirteen columns, so the
                        // table's column order does not matter, but every listed column name must
                        // exist in DocTree and each must line up with the value at the same
                        // position.
                        Com.CommandText = @"insert into [dbo].[DocTree] 
([NameDir],[IdGlobalRef],[IdParentRef],[LevelSheet],[TypeDir],[IdAcc],[DefaultTempFileWord],[DefaultNameTempFileWord],[DefaultTempFileExcel],[DefaultNameTempFileExcel],[DefaultDocRangeExcel],[DefaultFullNameForm],[IconIndex]) 
values 
(@VarNameDir,@VarIdGlobalRef,@VarIdParentRef,@VarLevelSheet,@VarTypeDir,@VarIdAcc,@VarDefaultTempFileWord,@VarDefaultNameTempFileWord,@VarDefaultTempFileExcel,@VarDefaultNameTempFileExcel,@VarDefaultDocRangeExcel,@VarDefaultFullNameForm,@VarIconIndex); set @VarReturnId=SCOPE_IDENTITY();";

                        // The insert and the SCOPE_IDENTITY() assignment run as one text batch, so
                        // the returned id belongs to this insert.
                        Com.CommandType = CommandType.Text;
                        Com.Parameters.Add("@VarNameDir", SqlDbType.NVarChar);
                        Com.Parameters["@VarNameDir"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarNameDir"].Value =
                            GlobalFunction.IsValue(VarNameDir,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdGlobalRef", SqlDbType.BigInt);
                        Com.Parameters["@VarIdGlobalRef"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdGlobalRef"].Value =
                            GlobalFunction.IsValue(VarIdGlobalRef,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdParentRef", SqlDbType.BigInt);
                        Com.Parameters["@VarIdParentRef"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdParentRef"].Value =
                            GlobalFunction.IsValue(VarIdParentRef,
                            DBNull.Value);

                        Com.Parameters.Add("@VarLevelSheet", SqlDbType.Int);
                        Com.Parameters["@VarLevelSheet"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarLevelSheet"].Value =
                            GlobalFunction.IsValue(VarLevelSheet,
                            DBNull.Value);

                        // The directory type is bound as a 32-bit Int.
                        Com.Parameters.Add("@VarTypeDir", SqlDbType.Int);
                        Com.Parameters["@VarTypeDir"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarTypeDir"].Value =
                            GlobalFunction.IsValue(VarTypeDir,
                            DBNull.Value);

                        Com.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Com.Parameters["@VarIdAcc"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIdAcc"].Value =
                            GlobalFunction.IsValue(VarIdAcc,
                            DBNull.Value);

                        // The Word template is bound as VarBinary, so its value is expected as
                        // bytes; its file name is bound separately just below.
                        Com.Parameters.Add("@VarDefaultTempFileWord", SqlDbType.VarBinary);
                        Com.Parameters["@VarDefaultTempFileWord"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultTempFileWord"].Value =
                            GlobalFunction.IsValue(VarDefaultTempFileWord,
                            DBNull.Value);

                        Com.Parameters.Add("@VarDefaultNameTempFileWord", SqlDbType.NVarChar);
                        Com.Parameters["@VarDefaultNameTempFileWord"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultNameTempFileWord"].Value =
                            GlobalFunction.IsValue(VarDefaultNameTempFileWord,
                            DBNull.Value);

                        // The Excel template follows the same pairing of VarBinary content and an
                        // NVarChar name as the Word template.
                        Com.Parameters.Add("@VarDefaultTempFileExcel", SqlDbType.VarBinary);
                        Com.Parameters["@VarDefaultTempFileExcel"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultTempFileExcel"].Value =
                            GlobalFunction.IsValue(VarDefaultTempFileExcel,
                            DBNull.Value);

                        Com.Parameters.Add("@VarDefaultNameTempFileExcel", SqlDbType.NVarChar);
                        Com.Parameters["@VarDefaultNameTempFileExcel"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultNameTempFileExcel"].Value =
                            GlobalFunction.IsValue(VarDefaultNameTempFileExcel,
                            DBNull.Value);

                        // The Excel range is stored as text; nothing here checks its format.
                        Com.Parameters.Add("@VarDefaultDocRangeExcel", SqlDbType.NVarChar);
                        Com.Parameters["@VarDefaultDocRangeExcel"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultDocRangeExcel"].Value =
                            GlobalFunction.IsValue(VarDefaultDocRangeExcel,
                            DBNull.Value); 
                        // The form name is bound as NVarChar and stored as given.
                        Com.Parameters.Add("@VarDefaultFullNameForm", SqlDbType.NVarChar);
                        Com.Parameters["@VarDefaultFullNameForm"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarDefaultFullNameForm"].Value =
                            GlobalFunction.IsValue(VarDefaultFullNameForm,
                            DBNull.Value); 
                        // The icon index is bound as a 32-bit Int.
                        Com.Parameters.Add("@VarIconIndex", SqlDbType.Int);
                        Com.Parameters["@VarIconIndex"].Direction =
                            ParameterDirection.Input;
                        Com.Parameters["@VarIconIndex"].Value =
                            GlobalFunction.IsValue(VarIconIndex,
                            DBNull.Value);

                        // Only this parameter is an output; the statement's final SET writes the
                        // new identity into it.
                        Com.Parameters.AddWithValue("@VarReturnId",
                            SqlDbType.BigInt);
                        Com.Parameters["@VarReturnId"].Direction =
                            ParameterDirection.Output;

                        Com.ExecuteNonQuery();
                        // The same DBNull check and uint conversion as in the other inserts decide
                        // whether the caller gets an id or null.
                        if (Com.Parameters["@VarReturnId"].Value != DBNull.Value)
                        { VarReturnId = Convert.ToUInt32(Com.Parameters["@VarReturnId"].Value); }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // A caught exception returns null at once, with the message in VarStrErr.
                return default(uint?);
            }
            finally { if (Connect != null) { Connect.Close(); } }

            return VarReturnId;
        }
    }
}
