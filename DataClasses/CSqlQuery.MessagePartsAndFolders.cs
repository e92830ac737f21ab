/*
 * Wraps SQL Server calls for letters, their recipients and signing lists, attachments, signing
 * settings, mailing lists, employee licences and the document and folder trees as static methods
 * of CSqlQuery. Each method opens its own SqlConnection from GlobalVariable.StrConnect, builds one
 * command (a stored procedure call or parameterized text), runs it through SqlDataAdapter.Fill or
 * ExecuteNonQuery, and closes the connection before returning. Exceptions raised inside the try
 * are caught: the message goes to the out string, select methods still return their table
 * (GetAccLic returns null instead), and change methods return false. The methods share no state
 * besides the connection string. Methods that take a comma list build their IN clause through
 * AddListParameters, which adds one parameter per list item to the same command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace DataClasses
{
    /// <summary>
    /// Методы вызова запросов для базы вместе с открытием и закрытием соедниения
    /// </summary>
    public partial class CSqlQuery
    {
        #region элементы документа "На подпись"
        /// <summary>
        /// информация о списке на подпись
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор письма</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>элементы документа</returns>
        public static DataTable SignLetters_Select(object VarIdMesHead, out string VarStrErr)
        {
            // The table is created before the try, so a failure still returns a table object
            // rather than null. That table is empty or holds whatever rows were loaded before the
            // error, and the reason is left in VarStrErr.
            var VarTable = new DataTable("SignLetters_Select");
            VarStrErr = string.Empty;
            // Declared outside the try so the finally block can reach it. It stays null when the
            // SqlConnection constructor itself throws, for example on a malformed connection
            // string, which is why finally checks for null.
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    // Opened explicitly so the adapter below finds an open connection; Fill then
                    // leaves it open, and the enclosing using block closes it.
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[SignLetters_Select]";
                        // As a stored procedure call, each parameter added to the command must
                        // match a parameter declared by the procedure, including the @ name.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        // The identifier goes through GlobalFunction.IsValue with DBNull.Value as
                        // its second argument. Every parameter in this class sets its value the
                        // same way.
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            // Fill appends one DataRow per returned row and creates the table's
                            // columns from the result schema, because the table starts with no
                            // columns.
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                // Only the message text is kept. Because the returned table may be empty either
                // way, the caller tells success from failure by checking whether VarStrErr is
                // still empty.
                VarStrErr = e.Message;
            }
            finally
            {
                // Runs after the using block has already disposed the connection; the null check
                // covers the constructor failure described at the declaration.
                if (VarConnect != null) VarConnect.Close();
            }
            // Returned on both paths, so callers always receive a table object from this method.
            return VarTable;
        }
        #endregion

        #region Данные для отправки
        /// <summary>
        /// информация о списке для отправки
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор письма</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>данные для отправки</returns>
        public static DataTable MesRecievers_Select(object VarIdMesHead, out string VarStrErr)
        {
            // Same shape as SignLetters_Select, but the rows come from the MesRecievers_Select
            // procedure, keyed by the same letter identifier.
            var VarTable = new DataTable("MesRecievers_Select");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[MesRecievers_Select]";
                        // The procedure is called by name; with CommandType.StoredProcedure,
                        // ADO.NET sends the parameters as named arguments instead of building a
                        // text batch.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        // The parameter is BigInt, so the procedure receives a 64-bit identifier
                        // whatever numeric type the caller boxed into the object argument.
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                // A failed call leaves VarStrErr non-empty while the method still returns a table,
                // so callers must check the string rather than test the result for null.
                VarStrErr = e.Message;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }
        #endregion

        #region Список электронных документов
        /// <summary>
        /// пометить письмо на удаление
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор письма</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool MessageHead_Delete(object VarIdMesHead, out string VarStrErr)
        {
            // Assigned first so the out parameter has a value on every path, as C# requires before
            // any return.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[MessageHead_Delete]";
                        // The procedure decides what deleting a letter means; this method only
                        // forwards the identifier and reports whether the call threw.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                // Returning from inside catch still runs the finally block, so the connection is
                // closed before false reaches the caller.
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            // Reached only when ExecuteNonQuery did not throw. The affected row count is
            // discarded, so an identifier that matches nothing still yields true.
            return true;
        }
        /// <summary>
        /// Пометка на удаление
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор входящего письма</param>
        /// <param name="VarIdDirTree">идентификатор папки</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool MessageHead_IsDelete(object VarIdMesHead, uint VarIdDirTree, out string VarStrErr)
        {
            // Unlike MessageHead_Delete, this variant calls no procedure; it rewrites one column
            // directly in the MessageHead table.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "UPDATE [dbo].[MessageHead] SET [IdDirTree]=@VarIdDirTree WHERE [IdMesHead]=@VarIdMesHead";
                        // The UPDATE expresses the marking only by moving the letter into folder
                        // VarIdDirTree through its IdDirTree column; no other column changes.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);

                        VarComm.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        // VarIdDirTree is a uint, so it can never be null here and always lies in
                        // 0..4294967295, which fits a BigInt.
                        VarComm.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Удалить данные для отправки
        /// <summary>
        /// Удалить данные в таблице получателей в подготовке
        /// </summary>
        /// <param name="VarIdMes"> идентификатор</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool MesRecievers_Delete(object VarIdMes, out string VarStrErr)
        {
            // Same error contract as the other change methods: an empty VarStrErr together with
            // true on success, and the message together with false on failure.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[MesRecievers_Delete]";
                        // The procedure receives the identifier under the name @VarIdMes, not
                        // @VarIdMesHead as in the neighbouring calls, so the parameter name must
                        // match that procedure's declaration.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMes", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMes"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMes"].Value = GlobalFunction.IsValue(VarIdMes, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Удалить настройки подписи
        /// <summary>
        /// Удалить список подписи по ссылке
        /// </summary>
        /// <param name="VarIdAccLS">ссылка</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool AccListSignet_Delete(object VarIdAccLS, out string VarStrErr)
        {
            // Deletes the signing settings row or rows whose IdAccLS equals the argument; zero
            // matching rows is not an error.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "delete from [dbo].[AccListSignet] where IdAccLS=@VarIdAccLS";
                        // Plain parameterized text, so the identifier travels as a BigInt
                        // parameter and is never spliced into the SQL string.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdAccLS", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdAccLS"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdAccLS"].Value = GlobalFunction.IsValue(VarIdAccLS, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Удалить список рассылки
        /// <summary>
        /// Удалить список рассылки
        /// </summary>
        /// <param name="VarGuidAccGrList">guid списка рассылки</param>
        /// <param name="VarGuidAcc">guid сотрудника</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool AccGrList_GUID_Delete(object VarGuidAccGrList, object VarGuidAcc, out string VarStrErr)
        {
            // Both arguments are GUIDs; they identify the mailing list and the employee for the
            // AccGrList_GUID_Delete procedure.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[AccGrList_GUID_Delete]";
                        VarComm.CommandType = CommandType.StoredProcedure;

                        // Typed NVarChar, so the procedure receives both GUIDs as text. The size
                        // is left unset, so ADO.NET takes it from the value at execution.
                        VarComm.Parameters.Add("@VarGuidAccGrList", SqlDbType.NVarChar);
                        VarComm.Parameters["@VarGuidAccGrList"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarGuidAccGrList"].Value = GlobalFunction.IsValue(VarGuidAccGrList, DBNull.Value);

                        VarComm.Parameters.Add("@VarGuidAcc", SqlDbType.NVarChar);
                        VarComm.Parameters["@VarGuidAcc"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarGuidAcc"].Value = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }

        /// <summary>
        /// Пометка на удаление в списках
        /// </summary>
        /// <param name="VarIdAccGrList">идентификатор списка</param>
        /// <param name="VarIsDelete">на удаление</param>
        /// <param name="VarVerAccGrList">версия списка</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool AccGrList_IsDelete(object VarIdAccGrList, object VarIsDelete, object VarVerAccGrList, out string VarStrErr)
        {
            // Changes two columns of a single list row in one statement, so the delete flag and
            // the version number are written together or not at all.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "UPDATE [dbo].[AccGrList] SET [IsDelete]=@VarIsDelete,[VerAccGrList]=@VarVerAccGrList WHERE [IdAccGrList]=@VarIdAccGrList";
                        // Example: arguments 12, 1 and 7 run UPDATE ... SET IsDelete=1,
                        // VerAccGrList=7 WHERE IdAccGrList=12. An identifier that matches no row
                        // changes nothing and still returns true.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdAccGrList", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdAccGrList"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdAccGrList"].Value = GlobalFunction.IsValue(VarIdAccGrList, DBNull.Value);

                        // The flag is sent as Int while both identifiers are BigInt, so the boxed
                        // VarIsDelete must hold a value that converts to a 32-bit integer.
                        VarComm.Parameters.Add("@VarIsDelete", SqlDbType.Int);
                        VarComm.Parameters["@VarIsDelete"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIsDelete"].Value = GlobalFunction.IsValue(VarIsDelete, DBNull.Value);

                        VarComm.Parameters.Add("@VarVerAccGrList", SqlDbType.BigInt);
                        VarComm.Parameters["@VarVerAccGrList"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarVerAccGrList"].Value = GlobalFunction.IsValue(VarVerAccGrList, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Лицензии сотрудника
        /// <summary>
        /// Удалить лицензию
        /// </summary>
        /// <param name="VarIdAccLicen">идентификатор лицензии сотрудника</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool AccLicen_Delete(object VarIdAccLicen, out string VarStrErr)
        {
            // Deletes the AccLicen row with the given licence identifier directly by text SQL; the
            // Account row it belongs to is left untouched.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "DELETE FROM [dbo].[AccLicen] WHERE [IdAccLicen]=@VarIdAccLicen";
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdAccLicen", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdAccLicen"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdAccLicen"].Value = GlobalFunction.IsValue(VarIdAccLicen, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Данные для отправки
        /// <summary>
        /// Удалить данные в таблице получателей в подготовке
        /// </summary>
        /// <param name="VarIdMesHead"> идентификатор</param>
        /// <param name="VarListIdAccReciever">список id пользователей</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool MesRecieversList_Delete(object VarIdMesHead, string VarListIdAccReciever, out string VarStrErr)
        {
            // Deletes recipient rows of one letter, either all of them or only those listed in
            // VarListIdAccReciever.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        if (!string.IsNullOrWhiteSpace(VarListIdAccReciever))
                            VarComm.CommandText = "DELETE FROM [dbo].[MesRecievers] WHERE [IdMesHead]=@VarIdMesHead and [IdAccReciever] in " + AddListParameters(VarComm, VarListIdAccReciever, "@VarIdAccReciever");
                        else
                            VarComm.CommandText = "DELETE FROM [dbo].[MesRecievers] WHERE [IdMesHead]=@VarIdMesHead";

                        // The CommandText branch above decides the scope. A non-blank list such as
                        // "(3,8)" limits the delete to recipients 3 and 8 of this letter through
                        // @VarIdAccReciever_0 and @VarIdAccReciever_1. A null, empty or whitespace
                        // list deletes every recipient row of the letter.
                        VarComm.CommandType = CommandType.Text;

                        // Added after the list parameters. The order inside the collection does
                        // not matter, because text commands bind parameters by name.
                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Лицензии сотрудника
        /// <summary>
        /// информация о лицензиях сотрудника по guid
        /// </summary>
        /// <param name="VarGuidAcc">Guid сотрудника</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>последняя лицензия сотрудника</returns>
        public static DataTable GetAccLic(object VarGuidAcc, out string VarStrErr)
        {
            // Returns at most one row: the latest licence of the employee with the given GUID,
            // joined with that employee's certificate columns from Account.
            var VarTable = new DataTable("GetAccLic");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = @"SELECT top 1 [dbo].[Account].[IdAcc],DateLicBeg,DateLicEnd,[X509Certificate],[X509CertificateEncrypt],[Licen]
                                                  FROM [dbo].[Account]
                                                  inner join [dbo].[AccLicen] on [dbo].[AccLicen].[IdAcc]=[dbo].[Account].[IdAcc]
                                                  where [GuidAcc]=@VarGuidAcc
                                                  order by DateLicEnd desc, DateLicBeg desc";
                        // The inner join drops accounts that have no AccLicen row, so such a GUID
                        // yields an empty table. Otherwise TOP 1 ordered by DateLicEnd desc, then
                        // DateLicBeg desc keeps the licence that ends latest; when two end on the
                        // same date, the one that starts later wins. NULL end dates sort last in
                        // descending order.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarGuidAcc", SqlDbType.NVarChar);
                        VarComm.Parameters["@VarGuidAcc"].Direction = ParameterDirection.Input;
                        // GuidAcc is compared as text, so the GUID must match the stored string
                        // form exactly as sent.
                        VarComm.Parameters["@VarGuidAcc"].Value = GlobalFunction.IsValue(VarGuidAcc, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                // Unlike the other select methods, a failure here returns null instead of a table.
                // An empty table therefore means "no licence", and null means the query failed.
                VarTable = null;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }


        #endregion

        #region дерево документов
        /// <summary>
        /// информация о дереве документов подразделения
        /// </summary>
        /// <param name="VarIdAcc">идентификатор сотрудника</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>дерево документов</returns>
        public static DataTable DocTree_Select(object VarIdAcc, out string VarStrErr)
        {
            // Loads the whole document tree visible to one employee in a single query; the caller
            // builds the hierarchy from the rows.
            var VarTable = new DataTable("DocTree_Select");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = @"select * from [dbo].[DocTree] 
                        where [IdAcc] is null or [IdAcc]=@VarIdAcc;";
                        // Returns the shared nodes, whose IdAcc is NULL, together with the nodes
                        // owned by the given employee.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // If the parameter value is DBNull, the comparison [IdAcc]=NULL is never
                        // true under standard NULL semantics, so only the shared nodes come back.
                        VarComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }
        #endregion

        #region Вложения
        /// <summary>
        /// информация вложениях
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор письма</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>вложения</returns>
        public static DataTable Attachments_Select(object VarIdMesHead, out string VarStrErr)
        {
            // Lists the attachment rows of one letter through the Attachments_Select procedure,
            // with the same empty-table-on-error contract as the other selects.
            var VarTable = new DataTable("Attachments_Select");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[Attachments_Select]";
                        // The procedure receives only the letter identifier; selecting and
                        // ordering the rows is left entirely to it.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                // On error, the table returned below is empty or partly filled, and this message
                // is the only sign of the failure.
                VarStrErr = e.Message;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }

        /// <summary>
        /// информация вложениях
        /// </summary>
        /// <param name="VarIdMesHead">идентификатор письма</param>
        /// <param name="VarAtGuid">guid вложения</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>вложения</returns>
        public static DataTable Attachments_Find(object VarIdMesHead, string VarAtGuid, out string VarStrErr)
        {
            // Looks up attachments by letter and attachment GUID together, so the result normally
            // narrows to the matching attachment of that letter.
            var VarTable = new DataTable("Attachments_Find");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[Attachments_Find]";
                        // Both parameters are passed to the Attachments_Find procedure by name,
                        // under the same names used by Attachments_Select plus @VarAtGuid.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);

                        VarComm.Parameters.Add("@VarAtGuid", SqlDbType.NVarChar);
                        VarComm.Parameters["@VarAtGuid"].Direction = ParameterDirection.Input;
                        // VarAtGuid is a string and is sent as NVarChar text, so it is compared in
                        // the string form the caller supplies.
                        VarComm.Parameters["@VarAtGuid"].Value = GlobalFunction.IsValue(VarAtGuid, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }
        #endregion

        #region Удалить список письма
        /// <summary>
        /// Удалить данные в таблице списка документов на подпись в подготовке
        /// </summary>
        /// <param name="VarIdMesHead"> идентификатор</param>
        /// <param name="VarListIdSignLet">список id</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool SignLettersList_Delete(object VarIdMesHead, string VarListIdSignLet, out string VarStrErr)
        {
            // Deletes signing-list rows of one letter, either all of them or only the IdSignLet
            // values in VarListIdSignLet.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        if (!string.IsNullOrWhiteSpace(VarListIdSignLet))
                            VarComm.CommandText = "DELETE FROM [dbo].[SignLetters] WHERE [IdMesHead]=@VarIdMesHead and IdSignLet in " + AddListParameters(VarComm, VarListIdSignLet, "@VarIdSignLet");
                        else
                            VarComm.CommandText = "DELETE FROM [dbo].[SignLetters] WHERE [IdMesHead]=@VarIdMesHead";

                        // For a list such as "(4, 9)", the text becomes ... AND IdSignLet in
                        // (@VarIdSignLet_0,@VarIdSignLet_1) with values "4" and "9". A blank list
                        // removes every signing row of the letter.
                        VarComm.CommandType = CommandType.Text;

                        // The letter identifier is always added, because both branches of the
                        // CommandText use @VarIdMesHead.
                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        /// <summary>
        /// Удалить данные в таблице Вложения в подготовке
        /// </summary>
        /// <param name="VarIdMesHead">письмо</param>
        /// <param name="VarListAtGuid">список guid</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool AttachmentsList_Delete(object VarIdMesHead, string VarListAtGuid, out string VarStrErr)
        {
            // Deletes attachment rows of one letter, either all of them or only those whose AtGuid
            // is listed.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        if (!string.IsNullOrWhiteSpace(VarListAtGuid))
                            VarComm.CommandText = "DELETE FROM [dbo].[Attachments] WHERE [IdMesHead]=@VarIdMesHead and AtGuid in " + AddListParameters(VarComm, VarListAtGuid, "@VarAtGuid");
                        else
                            VarComm.CommandText = "DELETE FROM [dbo].[Attachments] WHERE [IdMesHead]=@VarIdMesHead";

                        // Quoted GUID lists work as well: "('a1','b2')" becomes parameters
                        // @VarAtGuid_0 = "a1" and @VarAtGuid_1 = "b2", because AddListParameters
                        // strips the quotes around each item.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }

        #endregion

        #region Папки документов
        /// <summary>
        /// информация о папке
        /// </summary>
        /// <param name="VarIdGlobalRef">идентификатор папки</param>
        /// <param name="VarIdAcc">идентификатор сотрудника</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>папки</returns>
        public static DataTable DirTree_Select(object VarIdGlobalRef, object VarIdAcc, out string VarStrErr)
        {
            // Reads folder rows through the DirTree_Select procedure, scoped by a folder reference
            // and an employee identifier.
            var VarTable = new DataTable("DirTree_Select");
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "[dbo].[DirTree_Select]";
                        // Two BigInt parameters are sent by name. Their meaning inside the
                        // procedure follows only from its own definition.
                        VarComm.CommandType = CommandType.StoredProcedure;

                        VarComm.Parameters.Add("@VarIdGlobalRef", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdGlobalRef"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdGlobalRef"].Value = GlobalFunction.IsValue(VarIdGlobalRef, DBNull.Value);

                        VarComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // Each argument is an object, so callers may box any integer type; the
                        // BigInt typing converts it when the command executes.
                        VarComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        //отправить запрос
                        using (SqlDataAdapter VarAdapter = new SqlDataAdapter(VarComm))
                        {
                            VarAdapter.Fill(VarTable); //запись результата сервера в таблицу
                        }
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return VarTable;
        }

        /// <summary>
        /// переносим ЭД в папку
        /// </summary>
        /// <param name="VarIdDirTree">идентификатор папки</param>
        /// <param name="VarListIdMesHead">список ЭД</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool MoveED_Update(uint VarIdDirTree, string VarListIdMesHead, out string VarStrErr)
        {
            // Moves several letters into one folder with a single UPDATE over the listed IdMesHead
            // values.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = "UPDATE [dbo].[MessageHead] SET [IdDirTree]=@VarIdDirTree WHERE [IdMesHead] in " + AddListParameters(VarComm, VarListIdMesHead, "@VarIdMesHead");
                        // There is no blank-list branch here. For "(10,11)", the text ends in IN
                        // (@VarIdMesHead_0,@VarIdMesHead_1). An empty list leaves IN (), which SQL
                        // Server rejects, so ExecuteNonQuery throws and the method returns false
                        // with that message.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        // The folder identifier is a uint, so a value always reaches the server;
                        // the list parameters were already added while CommandText was built.
                        VarComm.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }

        /// <summary>
        /// переименовать папку
        /// </summary>
        /// <param name="VarIdDirTree">идентификатор папки</param>
        /// <param name="VarNameDir">новое имя папки</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool ReNameDir_Update(uint VarIdDirTree, object VarNameDir, out string VarStrErr)
        {
            // Renames one folder in the DirTree table; a folder identifier that matches no row
            // changes nothing and still returns true.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = @"UPDATE [dbo].[DirTree] SET [NameDir]=@VarNameDir WHERE [IdDirTree]=@VarIdDirTree;";
                        // The new name is bound as a parameter, so quotes or brackets inside it
                        // are stored literally and never parsed as SQL.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);

                        VarComm.Parameters.Add("@VarNameDir", SqlDbType.NVarChar);
                        VarComm.Parameters["@VarNameDir"].Direction = ParameterDirection.Input;
                        // Typed NVarChar with no size, so ADO.NET sizes the parameter from the
                        // actual name length at execution.
                        VarComm.Parameters["@VarNameDir"].Value = GlobalFunction.IsValue(VarNameDir, DBNull.Value);
                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        #region Вырезать папку документов
        /// <summary>
        /// перемещение папки
        /// </summary>
        /// <param name="VarSelectCutNod">что перемещаем</param>
        /// <param name="VarIdGlobalRef">куда перемещаем</param>
        /// <param name="VarIdParentRef">куда перемещаем</param>
        /// <param name="VarListIdChildrenNod">что перемещаем полностью</param>
        /// <param name="VarStrErr">строка с ошибкой</param>
        /// <returns>был ли выполнен код</returns>
        public static bool CutNodDocTree(uint VarSelectCutNod, uint VarIdGlobalRef, uint VarIdParentRef, string VarListIdChildrenNod, out string VarStrErr)
        {
            // Moves a node within the document tree. The selected node receives a new parent, and
            // the listed nodes receive a new IdGlobalRef.
            VarStrErr = string.Empty;
            SqlConnection VarConnect = null;
            try
            {
                //открытие соединения
                using (VarConnect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    VarConnect.Open();
                    //создать команду
                    using (var VarComm = VarConnect.CreateCommand())
                    {
                        //параметры запроса, установка   
                        VarComm.CommandText = @"update [dbo].[DocTree] set [IdParentRef]=@VarIdParentRef 
                                                where [IdDocTree]=@VarSelectCutNod;

                                                update [dbo].[DocTree] set [IdGlobalRef]=@VarIdGlobalRef 
                                                where [IdDocTree] in " + AddListParameters(VarComm, VarListIdChildrenNod, "@VarIdChildrenNod") + ";";
                        // Both UPDATE statements run as one batch in a single command, in order.
                        // Example: node 5 with list "(5,6,7)", parent 2 and global reference 1
                        // sets IdParentRef=2 on node 5, then IdGlobalRef=1 on nodes 5, 6 and 7. An
                        // empty list leaves IN (), which SQL Server rejects, so the method returns
                        // false.
                        VarComm.CommandType = CommandType.Text;

                        VarComm.Parameters.Add("@VarSelectCutNod", SqlDbType.BigInt);
                        VarComm.Parameters["@VarSelectCutNod"].Direction = ParameterDirection.Input;
                        // All three identifiers are uint, so none of them can be sent as NULL. A
                        // caller that needs a root-level parent must use whatever numeric value
                        // the table uses for that case.
                        VarComm.Parameters["@VarSelectCutNod"].Value = GlobalFunction.IsValue(VarSelectCutNod, DBNull.Value);

                        VarComm.Parameters.Add("@VarIdGlobalRef", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdGlobalRef"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdGlobalRef"].Value = GlobalFunction.IsValue(VarIdGlobalRef, DBNull.Value);

                        VarComm.Parameters.Add("@VarIdParentRef", SqlDbType.BigInt);
                        VarComm.Parameters["@VarIdParentRef"].Direction = ParameterDirection.Input;
                        VarComm.Parameters["@VarIdParentRef"].Value = GlobalFunction.IsValue(VarIdParentRef, DBNull.Value);

                        //отправить запрос
                        VarComm.ExecuteNonQuery();
                    }//using
                }//using
            }//try
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }
            finally
            {
                if (VarConnect != null) VarConnect.Close();
            }
            return true;
        }
        #endregion

        /// <summary>
        /// разбор списка вида (a,b,'c') в параметры запроса
        /// </summary>
        /// <param name="VarComm">команда</param>
        /// <param name="VarList">список значений</param>
        /// <param name="VarPrefix">префикс имён параметров</param>
        /// <returns>список имён параметров в скобках</returns>
        private static string AddListParameters(SqlCommand VarComm, string VarList, string VarPrefix)
        {
            // Collects the generated parameter names in item order, so the returned text lists
            // them in the same order as the input.
            var VarNames = new List<string>();
            // A null list is treated as empty. Trim, then TrimStart and TrimEnd remove the
            // surrounding spaces and every leading "(" and trailing ")". Split(',') then cuts "(5,
            // 7,'x')" into "5", " 7" and "'x'".
            var VarItems = (VarList ?? string.Empty).Trim().TrimStart('(').TrimEnd(')').Split(',');
            for (int i = 0; i < VarItems.Length; i++)
            {
                // Strips spaces and then single quotes from both ends only, so " 7" becomes "7"
                // and "'x'" becomes "x". A quote inside a value is kept.
                var VarItem = VarItems[i].Trim().Trim('\'');
                // Empty items, as from "5,,7" or a trailing comma, add no parameter. Because i
                // still advances, the names can have gaps, for example _0 and _2.
                if (VarItem.Length == 0) continue;
                // The item index makes each name unique within this call. The different prefix
                // each caller passes keeps these names apart from the command's other parameters,
                // such as @VarIdMesHead.
                var VarName = VarPrefix + "_" + i;
                // AddWithValue infers NVarChar from the string, so the server converts each value
                // for the comparison with the column in the IN list. For a BigInt column, a
                // non-numeric item therefore makes the statement fail and the calling method
                // return false.
                VarComm.Parameters.AddWithValue(VarName, VarItem);
                VarNames.Add(VarName);
            }
            // Returns only parameter names, never the values themselves. For example, "(5, 7,'x')"
            // with prefix @P gives "(@P_0,@P_1,@P_2)". An input with no usable items gives "()".
            return "(" + string.Join(",", VarNames) + ")";
        }
    }
}
