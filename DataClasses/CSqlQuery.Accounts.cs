/*
 * Static database helpers for accounts, groups, licenses, spaces and certificate history. Each
 * method opens its own SqlConnection from GlobalVariable.StrConnect, runs one SQL text command or
 * one stored procedure, and closes the connection before it returns. Errors are not thrown to the
 * caller: each method catches the exception, puts its message into the out VarStrErr, and returns
 * null, false or -1 depending on its return type. VarStrErr is set to an empty string at the start
 * of every call, so an empty string after the call means no exception was caught. Apart from that
 * connection string, the methods share no state, and no method depends on another having been
 * called first.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;

namespace DataClasses
{
    /// <summary>
    /// Выполнение запросов к базе данных.
    /// </summary>
    public partial class CSqlQuery
    {
        /// <summary>
        /// Returns the next free version number for HistoryCertifEncrypt, computed as the column's
        /// maximum plus one. The number is only read here and is not written to the table. Returns
        /// null, with VarStrErr holding the message, if the connection, the query or the conversion
        /// fails.
        /// </summary>
        public static uint? HistoryCertifEncrypt_ReturnNewVer(out string VarStrErr)
        {
            // Temporary table that receives the single row of the aggregate query; it lives only
            // for this call.
            DataTable DtTemp = new DataTable("HistoryCertifEncrypt_ReturnNewVer");
            // Cleared first so the caller can treat an empty string as success; the catch block is
            // the only place that overwrites it.
            VarStrErr = string.Empty;
            // Declared outside the try so the finally block can reach it; it stays null only if
            // the SqlConnection constructor itself throws.
            SqlConnection connection = null;
            try
            {
                // The using block disposes the connection when it is left, whether by the return
                // inside it or by an exception.
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = @"SELECT isnull(max([VerHCEn])+1,1) as VerHCEn FROM [dbo].[HistoryCertifEncrypt]";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        using (var adapter = new SqlDataAdapter(command))
                        {
                            // Fill runs the SELECT and copies its result rows into DtTemp; the
                            // connection is already open, so Fill leaves it open.
                            adapter.Fill(DtTemp);
                        }
                        // An aggregate query without GROUP BY returns exactly one row, so when
                        // Fill succeeds this branch is always taken. ISNULL turns an empty table
                        // into 1: the maximum is NULL, NULL+1 is NULL, and the result falls back
                        // to 1. If the maximum is 7, the result is 8.
                        if (DtTemp.Rows.Count == 1)
                        {
                            // Convert.ToUInt32 throws OverflowException when the database value is
                            // negative or above uint.MaxValue; the catch below then turns that
                            // into a null result with the message in VarStrErr.
                            return Convert.ToUInt32(DtTemp.Rows[0]["VerHCEn"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the exception type and stack trace are dropped, so
                // callers can tell failures apart only by their text.
                VarStrErr = ex.Message;
            }
            finally
            {
                // Runs after the return inside the try, after the catch, and after normal
                // completion alike; by this point the using block has already disposed the
                // connection.
                if (connection != null) connection.Close();
            }
            // Reached only after a caught exception, because every successful Fill produces the
            // single row handled above.
            return null;
        }

        /// <summary>
        /// Next version number for AccGroup, computed from VerAccGr the same way: the maximum plus
        /// one, or 1 when the table has no rows or every VerAccGr is NULL. Null together with a
        /// non-empty VarStrErr means the query or the uint conversion failed.
        /// </summary>
        public static uint? AccGroup_ReturnNewVer(out string VarStrErr)
        {
            DataTable DtTemp = new DataTable("AccGroup_ReturnNewVer");
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = @"SELECT isnull(max([VerAccGr])+1,1) as VerAccGr FROM [dbo].[AccGroup]";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        using (var adapter = new SqlDataAdapter(command))
                        {
                            adapter.Fill(DtTemp);
                        }
                        if (DtTemp.Rows.Count == 1)
                        {
                            // A value of 4294967296 or more, or a negative one, makes this
                            // conversion throw, and that ends up in VarStrErr.
                            return Convert.ToUInt32(DtTemp.Rows[0]["VerAccGr"]);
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
                if (connection != null) connection.Close();
            }
            return null;
        }

        /// <summary>
        /// Next version number for AccLicen, taken from VerLic: for an empty table the result is 1,
        /// for a maximum of 12 it is 13. The value is not reserved, so it is only a suggestion
        /// until a row with it is written.
        /// </summary>
        public static uint? AccLicen_ReturnNewVer(out string VarStrErr)
        {
            DataTable DtTemp = new DataTable("AccLicen_ReturnNewVer");
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = @"SELECT isnull(max([VerLic])+1,1) as VerLic FROM [dbo].[AccLicen]";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        using (var adapter = new SqlDataAdapter(command))
                        {
                            adapter.Fill(DtTemp);
                        }
                        if (DtTemp.Rows.Count == 1)
                        {
                            return Convert.ToUInt32(DtTemp.Rows[0]["VerLic"]);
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
                if (connection != null) connection.Close();
            }
            return null;
        }

        /// <summary>
        /// Next version number for AccGrList, taken from VerAccGrList with the same
        /// maximum-plus-one rule and the same null-on-failure contract as the other version
        /// readers.
        /// </summary>
        public static uint? AccGrList_ReturnNewVer(out string VarStrErr)
        {
            DataTable DtTemp = new DataTable("AccGrList_ReturnNewVer");
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = @"SELECT isnull(max([VerAccGrList])+1,1) as VerAccGrList FROM [dbo].[AccGrList]";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        using (var adapter = new SqlDataAdapter(command))
                        {
                            adapter.Fill(DtTemp);
                        }
                        if (DtTemp.Rows.Count == 1)
                        {
                            return Convert.ToUInt32(DtTemp.Rows[0]["VerAccGrList"]);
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
                if (connection != null) connection.Close();
            }
            return null;
        }

        /// <summary>
        /// Next version number for Space, taken from VerSp. An empty table gives 1; a failure gives
        /// null with the exception message in VarStrErr.
        /// </summary>
        public static uint? Space_ReturnNewVer(out string VarStrErr)
        {
            DataTable DtTemp = new DataTable("Space_ReturnNewVer");
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = @"SELECT isnull(max([VerSp])+1,1) as VerSp FROM [dbo].[Space]";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        using (var adapter = new SqlDataAdapter(command))
                        {
                            adapter.Fill(DtTemp);
                        }
                        if (DtTemp.Rows.Count == 1)
                        {
                            // The alias VerSp in the SELECT must match this column name; if they
                            // differ, the indexer throws and the method returns null.
                            return Convert.ToUInt32(DtTemp.Rows[0]["VerSp"]);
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
                if (connection != null) connection.Close();
            }
            return null;
        }

        /// <summary>
        /// Процедура, которая вернет данные по учетной записи.
        /// </summary>
        public static DataTable Account_Select(object VarIdAcc, out string VarStrErr, DataTable TempDtAS = null)
        {
            // The caller may pass its own table to be filled; Fill then adds the procedure's rows
            // to any rows already there instead of starting from an empty table.
            if (TempDtAS == null)
            {
                // The table name is set only when this method creates the table; a table passed in
                // keeps its own name.
                TempDtAS = new DataTable("Account_Select");
            }
            // Cleared here, after the table is prepared, so an empty VarStrErr together with a
            // non-null table means the procedure ran without an exception.
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[Account_Select]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        // sql-параметры
                        command.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                        // The object passes through GlobalFunction.IsValue with DBNull.Value as
                        // the second argument before it is bound; the parameter is typed BigInt,
                        // so a value that cannot be converted to a 64-bit integer fails when the
                        // command runs and is caught below.
                        command.Parameters["@VarIdAcc"].Value
                        = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        using (var adapter = new SqlDataAdapter(command))
                        {
                            // The result set of dbo.Account_Select decides the columns; they are
                            // not declared here, so a new table gets whatever columns the
                            // procedure returns.
                            adapter.Fill(TempDtAS);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the method returns null even when the caller supplied the table,
                // so the caller must keep its own reference if it needs the partly filled table.
                TempDtAS = null;
                VarStrErr = ex.Message;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // Non-null on success, even when the procedure returned no rows; an empty table is a
            // valid answer.
            return TempDtAS;
        }

        /// <summary>
        /// Процедура, которая вернет данные по группам учетной записи.
        /// </summary>
        public static DataTable GroupAccount_Select(object VarIdAcc, object VarIsAccChosen, out string VarStrErr, DataTable TempDtAS = null)
        {
            // Same fill-or-create contract as Account_Select: rows are added to a table passed in
            // by the caller, and a new table named after the procedure is made otherwise.
            if (TempDtAS == null)
            {
                TempDtAS = new DataTable("GroupAccount_Select");
            }
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[GroupAccount_Select]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        // sql-параметры
                        command.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAcc"].Value
                        = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        // The second parameter is typed Bit, so the value given for VarIsAccChosen
                        // must be convertible to a SQL boolean when the command runs.
                        command.Parameters.Add("@VarIsAccChosen", System.Data.SqlDbType.Bit);
                        command.Parameters["@VarIsAccChosen"].Direction = System.Data.ParameterDirection.Input;
                        // Both parameters go through GlobalFunction.IsValue with DBNull.Value, in
                        // the same way, before dbo.GroupAccount_Select is called.
                        command.Parameters["@VarIsAccChosen"].Value
                        = GlobalFunction.IsValue(VarIsAccChosen, DBNull.Value);

                        using (var adapter = new SqlDataAdapter(command))
                        {
                            // Which rows come back for a given account and flag is decided
                            // entirely by the stored procedure.
                            adapter.Fill(TempDtAS);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in Account_Select, an exception replaces the result with null and leaves the
                // message in VarStrErr.
                TempDtAS = null;
                VarStrErr = ex.Message;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            return TempDtAS;
        }

        /// <summary>
        /// Calls dbo.AddHistoryCertif with the account, space, group, person, both certificate
        /// blobs, the CA id and the account version, and returns true once the procedure has run.
        /// The two new history ids come back through the out parameters; each is null when the
        /// procedure leaves its output as NULL. False means an exception was caught, with its text
        /// in VarStrErr.
        /// </summary>
        public static bool AddHistoryCertif(object VarIdAcc, object VarIdSp, object VarIdAg, object VarIdPer, object VarX509Certificate, object VarX509CertificateEncrypt,
            object VarIdCA, uint VarVerAcc, out string VarStrErr, out uint? VarReturnIdHC, out uint? VarReturnIdHCEn)
        {
            // Both ids are set to null before anything else, so they are defined on every exit,
            // including the error path.
            VarReturnIdHC = null;
            VarReturnIdHCEn = null;
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[AddHistoryCertif]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        // All inputs are bound by name, and for a stored procedure SqlClient
                        // matches them to the procedure's parameters by name, so their order in
                        // the collection does not matter.
                        command.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAcc"].Value
                        = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        command.Parameters.Add("@VarIdSp", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdSp"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdSp"].Value
                        = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
                        command.Parameters.Add("@VarIdAg", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAg"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAg"].Value
                        = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        command.Parameters.Add("@VarIdPer", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdPer"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdPer"].Value
                        = GlobalFunction.IsValue(VarIdPer, DBNull.Value);
                        // The certificate and its encrypted form are bound as VarBinary; the
                        // objects passed in are expected to convert to byte arrays when the
                        // command runs.
                        command.Parameters.Add("@VarX509Certificate", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509Certificate"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509Certificate"].Value
                        = GlobalFunction.IsValue(VarX509Certificate, DBNull.Value);
                        command.Parameters.Add("@VarX509CertificateEncrypt", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509CertificateEncrypt"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509CertificateEncrypt"].Value
                        = GlobalFunction.IsValue(VarX509CertificateEncrypt, DBNull.Value);
                        command.Parameters.Add("@VarIdCA", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdCA"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdCA"].Value
                        = GlobalFunction.IsValue(VarIdCA, DBNull.Value);

                        // VarVerAcc is a uint, so it always fits into BigInt; here it is never
                        // null, but it still goes through GlobalFunction.IsValue like the other
                        // inputs.
                        command.Parameters.Add("@VarVerAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarVerAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarVerAcc"].Value
                        = GlobalFunction.IsValue(VarVerAcc, DBNull.Value);

                        // Registered as an output parameter; after ExecuteNonQuery its Value holds
                        // what the procedure assigned, or DBNull if it assigned nothing.
                        command.Parameters.AddWithValue("@VarReturnIdHC", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarReturnIdHC"].Direction = System.Data.ParameterDirection.Output;

                        command.Parameters.AddWithValue("@VarReturnIdHCEn", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarReturnIdHCEn"].Direction = System.Data.ParameterDirection.Output;

                        // The outputs are readable only after the procedure has finished, so they
                        // are read after this call and not before it.
                        command.ExecuteNonQuery();
                        // A DBNull output leaves the matching id null while the method still
                        // returns true, so callers must check the ids as well as the return value.
                        if (command.Parameters["@VarReturnIdHC"].Value != DBNull.Value)
                        {
                            VarReturnIdHC = Convert.ToUInt32(command.Parameters["@VarReturnIdHC"].Value);
                        }
                        if (command.Parameters["@VarReturnIdHCEn"].Value != DBNull.Value)
                        {
                            VarReturnIdHCEn = Convert.ToUInt32(command.Parameters["@VarReturnIdHCEn"].Value);
                        }
                        // Returning from inside the using blocks still disposes the command and
                        // the connection and then runs the finally block.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure after ExecuteNonQuery, such as an id above uint.MaxValue in the
                // conversion, also lands here; the procedure has then already run, but the method
                // returns false.
                VarStrErr = ex.Message;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // Reached only through the catch block, since the successful path returns true inside
            // the try.
            return false;
        }

        public static uint? Account_Insert(object VarIdSp, object VarIdAg, object VarIdPer, object VarX509Certificate, object VarX509CertificateEncrypt,
            object VarIdCA, uint VarVerAcc, string VarGuidAcc, object VarAliasAcc, float VarAccLevel, out string VarStrErr)
        {
            // Starts as null and is assigned only after a successful run with a non-NULL output,
            // so any earlier failure leaves it null.
            uint? VarReturnId = null;
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[Account_Insert]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        command.Parameters.Add("@VarIdSp", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdSp"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdSp"].Value
                        = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
                        command.Parameters.Add("@VarIdAg", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAg"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAg"].Value
                        = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        command.Parameters.Add("@VarIdPer", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdPer"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdPer"].Value
                        = GlobalFunction.IsValue(VarIdPer, DBNull.Value);
                        command.Parameters.Add("@VarX509Certificate", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509Certificate"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509Certificate"].Value
                        = GlobalFunction.IsValue(VarX509Certificate, DBNull.Value);
                        command.Parameters.Add("@VarX509CertificateEncrypt", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509CertificateEncrypt"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509CertificateEncrypt"].Value
                        = GlobalFunction.IsValue(VarX509CertificateEncrypt, DBNull.Value);
                        command.Parameters.Add("@VarIdCA", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdCA"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdCA"].Value
                        = GlobalFunction.IsValue(VarIdCA, DBNull.Value);

                        command.Parameters.Add("@VarVerAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarVerAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarVerAcc"].Value
                        = GlobalFunction.IsValue(VarVerAcc, DBNull.Value);

                        // VarGuidAcc is a string and is bound as NVarChar; no size is given, so
                        // SqlClient takes the size from the value when the command runs.
                        command.Parameters.Add("@VarGuidAcc", System.Data.SqlDbType.NVarChar);
                        command.Parameters["@VarGuidAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarGuidAcc"].Value
                        = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);
                        command.Parameters.Add("@VarAliasAcc", System.Data.SqlDbType.NVarChar);
                        command.Parameters["@VarAliasAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarAliasAcc"].Value
                        = GlobalFunction.IsValue(VarAliasAcc, DBNull.Value);

                        // The C# float is widened to double for SqlDbType.Float, which is a 64-bit
                        // floating-point type on the server, so no precision is lost on the way
                        // in.
                        command.Parameters.Add("@VarAccLevel", System.Data.SqlDbType.Float);
                        command.Parameters["@VarAccLevel"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarAccLevel"].Value
                        = GlobalFunction.IsValue(VarAccLevel, DBNull.Value);

                        // The id the procedure assigns comes back here; the method reads it only
                        // after ExecuteNonQuery has finished.
                        command.Parameters.AddWithValue("@VarReturnId", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarReturnId"].Direction = System.Data.ParameterDirection.Output;

                        command.ExecuteNonQuery();
                        // DBNull is checked first because Convert.ToUInt32 cannot convert
                        // DBNull.Value and would throw.
                        if (command.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            // An id of 0 is a valid result here and is not treated as a failure;
                            // only null marks the absence of an id.
                            VarReturnId = Convert.ToUInt32(command.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is kept, and VarReturnId is still null unless the failure
                // came after it was assigned.
                VarStrErr = ex.Message;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // A single exit point serves both the success path and the error path, because neither
            // returns from inside the try.
            return VarReturnId;
        }

        /// <summary>
        /// Sets the IsAccChosen flag of one account with an inline UPDATE. Returns true when the
        /// statement runs without an exception, even if no row has the given IdAcc, because the
        /// count of affected rows is not checked.
        /// </summary>
        public static bool AccountIsAccChosen_Update(object VarIdAcc, object VarIsAccChosen, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText
                        = @"UPDATE [dbo].[Account] SET [IsAccChosen] = @VarIsAccChosen WHERE [IdAcc]=@VarIdAcc";
                        // команда SQL - текст
                        command.CommandType = System.Data.CommandType.Text;
                        // sql-параметры
                        command.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAcc"].Value
                        = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        command.Parameters.Add("@VarIsAccChosen", System.Data.SqlDbType.Bit);
                        command.Parameters["@VarIsAccChosen"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIsAccChosen"].Value
                        = GlobalFunction.IsValue(VarIsAccChosen, DBNull.Value);
                        // The count of affected rows returned by ExecuteNonQuery is not used, so
                        // updating zero rows and updating one row give the same result.
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                // Returning false from the catch still runs the finally block before control goes
                // back to the caller.
                return false;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // Reached only after a normal run of the UPDATE statement.
            return true;
        }

        public static int Account_Update(object VarIdAcc, object VarIdSp, object VarIdAg, object VarIdPer, object VarX509Certificate, object VarX509CertificateEncrypt,
            object VarIdCA, uint VarVerAcc, object VarAliasAcc, float VarAccLevel, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            // -1 is the default for every path that does not read a value from the procedure.
            int VarIsUpdate = -1;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[Account_Update]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        command.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAcc"].Value
                        = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        command.Parameters.Add("@VarIdSp", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdSp"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdSp"].Value
                        = GlobalFunction.IsValue(VarIdSp, DBNull.Value);
                        command.Parameters.Add("@VarIdAg", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdAg"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdAg"].Value
                        = GlobalFunction.IsValue(VarIdAg, DBNull.Value);
                        command.Parameters.Add("@VarIdPer", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdPer"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdPer"].Value
                        = GlobalFunction.IsValue(VarIdPer, DBNull.Value);
                        command.Parameters.Add("@VarX509Certificate", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509Certificate"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509Certificate"].Value
                        = GlobalFunction.IsValue(VarX509Certificate, DBNull.Value);
                        command.Parameters.Add("@VarX509CertificateEncrypt", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarX509CertificateEncrypt"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarX509CertificateEncrypt"].Value
                        = GlobalFunction.IsValue(VarX509CertificateEncrypt, DBNull.Value);
                        command.Parameters.Add("@VarIdCA", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarIdCA"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarIdCA"].Value
                        = GlobalFunction.IsValue(VarIdCA, DBNull.Value);

                        command.Parameters.Add("@VarVerAcc", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarVerAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarVerAcc"].Value
                        = GlobalFunction.IsValue(VarVerAcc, DBNull.Value);

                        command.Parameters.Add("@VarAliasAcc", System.Data.SqlDbType.NVarChar);
                        command.Parameters["@VarAliasAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarAliasAcc"].Value
                        = GlobalFunction.IsValue(VarAliasAcc, DBNull.Value);

                        // Added between the inputs; since a stored procedure's parameters are
                        // matched by name, this position has no effect on the call.
                        command.Parameters.AddWithValue("@VarIsUpdate", System.Data.SqlDbType.Int);
                        command.Parameters["@VarIsUpdate"].Direction = System.Data.ParameterDirection.Output;

                        // The account level is widened from float to double for SqlDbType.Float,
                        // as in Account_Insert.
                        command.Parameters.Add("@VarAccLevel", System.Data.SqlDbType.Float);
                        command.Parameters["@VarAccLevel"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarAccLevel"].Value
                        = GlobalFunction.IsValue(VarAccLevel, DBNull.Value);


                        command.ExecuteNonQuery();
                        // Checked against DBNull so that a NULL output keeps -1 instead of making
                        // Convert.ToInt32 throw.
                        if (command.Parameters["@VarIsUpdate"].Value != DBNull.Value)
                        {
                            VarIsUpdate = Convert.ToInt32(command.Parameters["@VarIsUpdate"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                // An exception raised after the output was read leaves the converted value in
                // VarIsUpdate, so in that case the caller gets that value instead of -1, together
                // with a non-empty VarStrErr.
                return VarIsUpdate;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // The procedure's value when it was read, or -1 when the output was NULL.
            return VarIsUpdate;
        }

        /// <summary>
        /// Calls dbo.HistoryCertif_Import with a certificate blob, a history date, a history GUID
        /// and version, and the GUID of the owning account. Returns true when the procedure and the
        /// output handling finish without an exception, and false with the message in VarStrErr
        /// otherwise.
        /// </summary>
        public static bool HistoryCertif_Import(object VarCertificate, object VarDateHist, object VarGuidHC, object VarVerHC,
            object VarGuidAcc, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection connection = null;
            try
            {
                using (connection = new SqlConnection(GlobalVariable.StrConnect))
                {
                    connection.Open();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // команда SQL соединений
                        command.CommandText = "[dbo].[HistoryCertif_Import]";
                        // команда SQL - хранимая процедура
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        // The certificate is bound as VarBinary, and the history date as DateTime
                        // just below; both objects must convert to those types when the command
                        // runs.
                        command.Parameters.Add("@VarCertificate", System.Data.SqlDbType.VarBinary);
                        command.Parameters["@VarCertificate"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarCertificate"].Value
                        = GlobalFunction.IsValue(VarCertificate, DBNull.Value);

                        // The DateTime type on the server covers the years 1753 to 9999, so a .NET
                        // date outside that range fails when the command runs and is reported
                        // through VarStrErr.
                        command.Parameters.Add("@VarDateHist", System.Data.SqlDbType.DateTime);
                        command.Parameters["@VarDateHist"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarDateHist"].Value
                        = GlobalFunction.IsValue(VarDateHist, DBNull.Value);

                        command.Parameters.Add("@VarGuidHC", System.Data.SqlDbType.NVarChar);
                        command.Parameters["@VarGuidHC"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarGuidHC"].Value
                        = GlobalFunction.IsValue(VarGuidHC, DBNull.Value);

                        command.Parameters.Add("@VarVerHC", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarVerHC"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarVerHC"].Value
                        = GlobalFunction.IsValue(VarVerHC, DBNull.Value);

                        command.Parameters.Add("@VarGuidAcc", System.Data.SqlDbType.NVarChar);
                        command.Parameters["@VarGuidAcc"].Direction = System.Data.ParameterDirection.Input;
                        command.Parameters["@VarGuidAcc"].Value
                        = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);

                        // Output parameter for the id assigned by the procedure; after
                        // ExecuteNonQuery it holds that id or DBNull.
                        command.Parameters.AddWithValue("@VarReturnId", System.Data.SqlDbType.BigInt);
                        command.Parameters["@VarReturnId"].Direction = System.Data.ParameterDirection.Output;

                        command.ExecuteNonQuery();
                        if (command.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            Convert.ToUInt32(command.Parameters["@VarReturnId"].Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                // False always comes with a non-empty VarStrErr holding the exception message.
                return false;
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            // True means only that no exception occurred; the method does not pass the new id back
            // to the caller.
            return true;
        }
    }
}
