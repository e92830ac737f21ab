/*
 * Reads and updates the message, account, folder and configuration tables of a SQL Server database
 * for the cooperation side of the program. Each static method opens its own SqlConnection from
 * GlobalVariable.StrConnect, binds input parameters, runs one statement and closes the connection,
 * so the methods share no state and can be called in any order. Each method catches any exception
 * and puts its message in the out string. Depending on the method, it then returns a possibly
 * empty table, null or false. The message queries return IsTrigger and a sender alias, and the
 * trigger update and the account lookup can take those values back in.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;


namespace DataClasses
{
    public partial class CSqlQuery
    {
        /// <summary>
        /// Returns at most one message head for the account, picked in one of two ways. With
        /// mesGuid null, the first branch applies: a message with IsTrigger 0 or null, in folder 1
        /// or a folder whose IdGlobalRef is 1, whose receiver row has the Recieved status. With
        /// mesGuid set, only the second branch applies and it finds that message by guid for the
        /// account, ignoring folder, trigger and status. Both branches still pass through the inner
        /// joins, so a message with no MesRecievers row, or whose sender lacks an Account or Space
        /// row, is never returned.
        /// </summary>
        public static DataTable Coop_MessageHead_Select(object VarIdAcc, string mesGuid, out string VarStrErr)
        {
            // Created before the try so the method returns a table even after a failure; it may
            // then be empty, and VarStrErr is what tells the caller an error happened.
            DataTable MessageHead_Select_Tabl = new DataTable("MessageHead_Select");

            VarStrErr = String.Empty;
            try
            {
                using (SqlConnection Coop_MessageHead_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_MessageHead_Connect.Open();
                    using (SqlCommand Coop_MessageHead_Command = Coop_MessageHead_Connect.CreateCommand())
                    {
                        Coop_MessageHead_Command.CommandText = @"SELECT 
       TOP 1 
       mh.[IdMesHead]
      ,mh.[MessageCMS]
      ,mh.[IdTypeMes]
      ,mh.[DateClient]
      ,mh.[IdAcc]
      ,mh.[IdDirTree]
      ,mh.[StrReciever]
      ,mh.[MesGuid]
      ,mh.[DateServer]
      ,mh.[IsTrigger]
      ,mh.[IdAccSender]
      ,sender.AliasAcc + sendSpace.AliasSpace as [alias]
      ,mh.Topic
      ,mh.PostLetters
      ,sender.[X509Certificate]
      ,mh.TechInfo
  FROM [dbo].[MessageHead] as mh
  
  inner join dbo.DirTree as dir
  on dir.IdDirTree = mh.IdDirTree

  inner join dbo.MesRecievers as mr
  on mr.IdMesHead = mh.IdMesHead
  
  inner join dbo.Account as sender
  on sender.IdAcc = mh.IdAccSender
  
  inner join dbo.[Space] as sendSpace
  on sendSpace.IdSp = sender.IdSp
  
  where 
    (
        (mh.IsTrigger=0 or mh.IsTrigger is null)        
        and (dir.IdDirTree = 1 or dir.IdGlobalRef = 1)
        and mh.[IdAcc]=@IdAcc
        and mr.IdStatusMes = @status
        and @mesGuid is NULL
    )
    OR
    (
        @mesGuid is NOT NULL
        and mh.[IdAcc]=@IdAcc
        and mh.[MesGuid] = @mesGuid
    )";

                        // @IdAcc is tested in both branches of the WHERE, so the account filter
                        // holds whichever branch matches.
                        Coop_MessageHead_Command.Parameters.Add("@IdAcc", SqlDbType.BigInt);
                        Coop_MessageHead_Command.Parameters["@IdAcc"].Direction = ParameterDirection.Input;
                        Coop_MessageHead_Command.Parameters["@IdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        Coop_MessageHead_Command.Parameters.Add("@status", SqlDbType.BigInt);
                        Coop_MessageHead_Command.Parameters["@status"].Direction = ParameterDirection.Input;
                        // The status is fixed to MessageStatus.Recieved; it only matters in the
                        // guid-less branch, since the guid branch does not test mr.IdStatusMes.
                        Coop_MessageHead_Command.Parameters["@status"].Value = GlobalFunction.IsValue(MessageStatus.Recieved, DBNull.Value);

                        // The "@mesGuid is NULL" and "is NOT NULL" tests in the SQL pick the
                        // branch from this value, so it decides between "next received message"
                        // and "this particular message".
                        Coop_MessageHead_Command.Parameters.Add("@mesGuid", SqlDbType.VarChar);
                        Coop_MessageHead_Command.Parameters["@mesGuid"].Direction = ParameterDirection.Input;
                        Coop_MessageHead_Command.Parameters["@mesGuid"].Value = GlobalFunction.IsValue(mesGuid, DBNull.Value);

                        using (SqlDataAdapter Coop_MessageHead_DataAdapter = new SqlDataAdapter(Coop_MessageHead_Command))
                        {
                            // The adapter creates the table's columns from the SELECT, including
                            // the computed [alias] column that Coop_AccountSelectByAlias matches
                            // against.
                            Coop_MessageHead_DataAdapter.Fill(MessageHead_Select_Tabl);
                        }

                    }
                    Coop_MessageHead_Connect.Close();
                }
            }
            catch (Exception exp)
            {

                // Only the message is kept; the table returned below holds whatever Fill produced
                // before the exception, usually nothing.
                VarStrErr = exp.Message;
            }
            return MessageHead_Select_Tabl;

        }

        /// <summary>
        /// Returns every message head of the account that sits in folder 1 or a folder with
        /// IdGlobalRef 1 and has IsTrigger 0 or null, with the same columns as
        /// Coop_MessageHead_Select. Unlike that method it has no TOP 1, no receiver join and no
        /// status or guid test, so a message is listed whatever its receiver rows are.
        /// </summary>
        public static DataTable Coop_MessageAllSelect(object VarIdAcc, out string VarStrErr)
        {
            VarStrErr = String.Empty;
            DataTable Coop_MessageAll_Tabl = new DataTable("Coop_MessageAllSelect");

            try
            {
                using (SqlConnection Coop_MessageAll_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_MessageAll_Connect.Open();
                    using (SqlCommand Coop_MessageAll_Command = Coop_MessageAll_Connect.CreateCommand())
                    {

                        // WITH (NOLOCK) reads each table without taking shared locks, so the query
                        // does not wait on writers but may include rows from transactions that are
                        // not yet committed.
                        Coop_MessageAll_Command.CommandText = @"SELECT 
                                           mh.[IdMesHead]
                                          ,mh.[MessageCMS]
                                          ,mh.[IdTypeMes]
                                          ,mh.[DateClient]
                                          ,mh.[IdAcc]
                                          ,mh.[IdDirTree]
                                          ,mh.[StrReciever]
                                          ,mh.[MesGuid]
                                          ,mh.[DateServer]
                                          ,mh.[IsTrigger]
                                          ,mh.[IdAccSender]
                                          ,sender.AliasAcc + sendSpace.AliasSpace as [alias]
                                          ,mh.Topic
                                          ,mh.PostLetters
                                          ,sender.[X509Certificate]
                                          ,mh.TechInfo
                                      FROM [dbo].[MessageHead] as mh WITH (NOLOCK)
  
                                      inner join dbo.Account as sender WITH (NOLOCK) on sender.IdAcc = mh.IdAccSender
                                      inner join dbo.[Space] as sendSpace WITH (NOLOCK) on sendSpace.IdSp = sender.IdSp
                                      inner join dbo.DirTree as dir WITH (NOLOCK) on dir.IdDirTree = mh.IdDirTree
  
                                      where mh.[IdAcc]=@VarIdAcc
                                            and (dir.IdDirTree = 1 or dir.IdGlobalRef = 1)
                                            and (mh.IsTrigger=0 or mh.IsTrigger is null)";

                        Coop_MessageAll_Command.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Coop_MessageAll_Command.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        Coop_MessageAll_Command.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        // CommandTimeout is in seconds: after 60 s the query is cancelled and the
                        // timeout message comes back in VarStrErr.
                        Coop_MessageAll_Command.CommandTimeout = 60;//час виконання запиту
                        using (SqlDataAdapter Coop_MessageAll_DataAdapter = new SqlDataAdapter(Coop_MessageAll_Command))
                        {
                            Coop_MessageAll_DataAdapter.Fill(Coop_MessageAll_Tabl);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The table is still returned on failure, so an empty table with a non-empty
                // VarStrErr means an error, not an account without messages.
                VarStrErr = exp.Message;
            }
            return Coop_MessageAll_Tabl;
        }

        /// <summary>
        /// Writes VarIsTrigger into IsTrigger of one message head, 1 by default. Both select
        /// methods above keep only rows with IsTrigger 0 or null, so the default call removes a
        /// message from their results, and calling again with 0 brings it back. Returns true once
        /// the UPDATE runs, even when no row has that IdMesHead, since the affected-row count is
        /// not checked.
        /// </summary>
        public static bool Coop_MessageHead_UpdateAsTriggered(object MessageHeadID, out string VarStrErr, short VarIsTrigger = 1)
        {
            VarStrErr = String.Empty;
            // Declared outside the try so the finally block can reach it; it stays null if the
            // SqlConnection constructor throws.
            SqlConnection Coop_MessageHead_UpdateAsTriggered_Connect = null;

            try
            {
                using (Coop_MessageHead_UpdateAsTriggered_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_MessageHead_UpdateAsTriggered_Connect.Open();

                    using (SqlCommand Coop_MessageHead_UpdateAsTriggered_Command = Coop_MessageHead_UpdateAsTriggered_Connect.CreateCommand())
                    {
                        Coop_MessageHead_UpdateAsTriggered_Command.CommandText =
                            @"UPDATE [dbo].[MessageHead] 
                        SET IsTrigger=@VarIsTrigger 
                        where  [dbo].[MessageHead].[IdMesHead] = @messHeadID";

                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters.Add("@messHeadID", SqlDbType.BigInt);
                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters["@messHeadID"].Direction = ParameterDirection.Input;
                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters["@messHeadID"].Value = GlobalFunction.IsValue(MessageHeadID, DBNull.Value);

                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters.Add("@VarIsTrigger", SqlDbType.SmallInt);
                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters["@VarIsTrigger"].Direction = ParameterDirection.Input;
                        Coop_MessageHead_UpdateAsTriggered_Command.Parameters["@VarIsTrigger"].Value = GlobalFunction.IsValue(VarIsTrigger, DBNull.Value);

                        Coop_MessageHead_UpdateAsTriggered_Command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                VarStrErr = exp.Message;
                return false;
            }
            finally
            {
                if (Coop_MessageHead_UpdateAsTriggered_Connect != null)
                {
                    Coop_MessageHead_UpdateAsTriggered_Connect.Close();
                }
            }
        }

        /// <summary>
        /// Looks up an account by its full alias, the account alias followed directly by its space
        /// alias, which is the same concatenation the two message queries return as [alias].
        /// Example: AliasAcc "ab" in a space whose AliasSpace is "cd" matches only the argument
        /// "abcd". Returns the matching rows, an empty table if none match, or null after an error.
        /// </summary>
        public static DataTable Coop_AccountSelectByAlias(string alias, out string strError)
        {
            strError = String.Empty;
            SqlConnection Coop_AccountSelectByAlias_Connect = null;

            try
            {
                using (Coop_AccountSelectByAlias_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_AccountSelectByAlias_Connect.Open();

                    DataTable Coop_AccountSelectByAlias_Tabl = new DataTable("AccountSelectByAlias");

                    using (SqlCommand Coop_AccountSelectByAlias_Command = Coop_AccountSelectByAlias_Connect.CreateCommand())
                    {
                        // The match is on the concatenated string, so two accounts whose parts
                        // join to the same text are both returned and the caller receives more
                        // than one row.
                        Coop_AccountSelectByAlias_Command.CommandText =
                            @"SELECT acc.[IdAcc]
                                                      ,acc.[IdSp]
                                                      ,acc.[IdAg]
                                                      ,acc.[IdPer]
                                                      ,acc.[X509Certificate]
                                                      ,acc.[X509CertificateEncrypt]
                                                      ,acc.[IdCA]
                                                      ,acc.[VerAcc]
                                                      ,acc.[GuidAcc]
                                                      ,acc.[AliasAcc]
                                                  FROM [dbo].[Account] as acc
  
                                                  inner join [dbo].[Space] as spc
                                                  on spc.IdSp = acc.IdSp
    
                                                  WHERE acc.[AliasAcc] + spc.[AliasSpace] =  @alias";

                        Coop_AccountSelectByAlias_Command.Parameters.Add("@alias", SqlDbType.NVarChar);
                        Coop_AccountSelectByAlias_Command.Parameters["@alias"].Direction = ParameterDirection.Input;
                        Coop_AccountSelectByAlias_Command.Parameters["@alias"].Value = GlobalFunction.IsValue(alias, DBNull.Value);

                        using (SqlDataAdapter SqlAdapter_db = new SqlDataAdapter(Coop_AccountSelectByAlias_Command))
                        {
                            SqlAdapter_db.Fill(Coop_AccountSelectByAlias_Tabl);
                        }

                        // Returning from inside the using blocks and the try still disposes the
                        // adapter, command and connection and runs the finally before the caller
                        // gets the table.
                        return Coop_AccountSelectByAlias_Tabl;
                    }
                }
            }
            catch (Exception exp)
            {
                strError = exp.Message;

                // Null here, not an empty table, so callers can tell a failed lookup from an alias
                // with no account.
                return null;
            }
            finally
            {
                if (Coop_AccountSelectByAlias_Connect != null)
                {
                    Coop_AccountSelectByAlias_Connect.Close();
                }
            }
        }

        /// <summary>
        /// Подсчитывает количество сообщений для папки idDirTree или входящих в папку idDirTree подпапок
        /// </summary>
        /// <param name="VarIdDirTree">ид папки</param>
        /// <param name="VarIdAcc">ид счета</param>
        /// <param name="VarStrErr">выходной параметр строка ошибки</param>
        /// <returns>возвращает количество сообщений типа uint или типа null в случае ошибки</returns>
        public static uint? GetMessageCount(object VarIdDirTree, object VarIdAcc, bool VarIsReadMes, out string VarStrErr)
        {
            // Counts message heads of the account that lie in folder VarIdDirTree itself or in any
            // folder whose IdGlobalRef equals VarIdDirTree; folders whose IdGlobalRef holds
            // another value are not counted. Example: for folder 1, messages in folder 1 and in
            // every folder with IdGlobalRef 1 are summed into one number. A null result together
            // with a non-empty VarStrErr means the query failed.
            VarStrErr = String.Empty;

            SqlConnection SqlConn = null;
            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();

                    using (SqlCommand SqlComm = SqlConn.CreateCommand())
                    {
                        // The 60 s limit replaces the SqlCommand default of 30 s for this count.
                        SqlComm.CommandTimeout = 60;

                        SqlComm.CommandText = @"Select COUNT(IdMesHead) as CountIdMesHead
                                        FROM dbo.MessageHead

                                        inner join dbo.DirTree on dbo.DirTree.IdDirTree = dbo.MessageHead.IdDirTree

                                        where (dbo.DirTree.IdGlobalRef=@VarIdDirTree or dbo.DirTree.IdDirTree = @VarIdDirTree) and dbo.MessageHead.IdAcc=@VarIdAcc";

                        SqlComm.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);

                        SqlComm.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        SqlComm.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        // With VarIsReadMes true only messages whose IsReadMes is null or 0 are
                        // counted. Appending after the parameters are bound is harmless, because
                        // the text and the named parameters are only sent when ExecuteScalar runs;
                        // the leading space keeps " and" apart from the previous token.
                        if (VarIsReadMes)
                        {
                            SqlComm.CommandText = SqlComm.CommandText + " and (dbo.MessageHead.IsReadMes is NULL or dbo.MessageHead.IsReadMes = 0)";
                        }

                        object obTLL = SqlComm.ExecuteScalar();
                        // COUNT yields one int row, so obTLL holds the count and Convert.ToUInt32
                        // turns it into a uint, e.g. 42 becomes 42u.
                        return ((obTLL != null) ? (uint?)Convert.ToUInt32(obTLL) : null);
                    }
                }
            }
            catch (Exception exp)
            {
                VarStrErr = exp.Message;
            }
            finally
            {
                if (SqlConn != null)
                {
                    SqlConn.Close();
                }
            }

            // Reached only through the catch, since the success path returns inside the try.
            return null;
        }
        /// <summary>
        /// Возвращает конфигурацию
        /// </summary>
        /// <param name="VarIdAcc">ид счета</param>
        /// <param name="VarNameConfigLocal">локальный конфигурационный файл</param>
        /// <param name="VarStrErr">выходной параметр мтрока ошибки</param>
        /// <returns></returns>
        public static DataTable GetConfiguration(uint? VarIdAcc, string VarNameConfigLocal, out string VarStrErr)
        {
            // Reads the whole Configuration table into a DataTable named VarNameConfigLocal, with
            // key, value and comment columns. When VarIdAcc has a value, the SELECT also returns
            // it as a constant IdAcc column on every row and the primary key becomes (IdAcc, key);
            // otherwise the key is key alone. On any failure it returns null with the message in
            // VarStrErr.
            VarStrErr = string.Empty;

            try
            {
                DataTable Coop_ConfigurationSelect_Tabl = new DataTable(VarNameConfigLocal);

                using (SqlConnection Coop_ConfigurationSelect_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_ConfigurationSelect_Connect.Open();

                    using (SqlCommand Coop_ConfigurationSelect_Command = Coop_ConfigurationSelect_Connect.CreateCommand())
                    {
                        // Only the column list changes with VarIdAcc; no WHERE is added, so every
                        // configuration row is returned whatever account is given. Example:
                        // VarIdAcc 7 yields rows of key, value, comment and 7.
                        Coop_ConfigurationSelect_Command.CommandText = @"SELECT [key]
                                                  ,[value]
                                                  ,[comment]" + ((VarIdAcc.HasValue) ? ",@VarIdAcc as IdAcc" : string.Empty) +
                                                " FROM [dbo].[Configuration]";
                        // The parameter is bound in both cases; when VarIdAcc is null the command
                        // text does not reference @VarIdAcc, and SQL Server ignores the extra
                        // parameter.
                        Coop_ConfigurationSelect_Command.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        Coop_ConfigurationSelect_Command.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        Coop_ConfigurationSelect_Command.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        using (SqlDataAdapter Coop_ConfigurationSelect_Adapt = new SqlDataAdapter(Coop_ConfigurationSelect_Command))
                        {
                            Coop_ConfigurationSelect_Adapt.Fill(Coop_ConfigurationSelect_Tabl);

                            DataColumn[] Coop_ConfigurationSelect_DC;

                            if (VarIdAcc.HasValue)
                            {
                                Coop_ConfigurationSelect_DC = new DataColumn[2];

                                Coop_ConfigurationSelect_DC[0] = Coop_ConfigurationSelect_Tabl.Columns["IdAcc"];
                                Coop_ConfigurationSelect_DC[1] = Coop_ConfigurationSelect_Tabl.Columns["key"];
                            }
                            else
                            {
                                Coop_ConfigurationSelect_DC = new DataColumn[1];
                                Coop_ConfigurationSelect_DC[0] = Coop_ConfigurationSelect_Tabl.Columns["key"];
                            }
                            // Setting the primary key checks the filled rows: if two rows share
                            // the same key, the assignment throws, the catch sets VarStrErr and
                            // the method returns null. Once set, callers can use Rows.Find with
                            // the key, or with IdAcc and key.
                            Coop_ConfigurationSelect_Tabl.PrimaryKey = Coop_ConfigurationSelect_DC;
                            return Coop_ConfigurationSelect_Tabl;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                VarStrErr = exp.Message;
            }

            return null;
        }
        /// <summary>
        /// Устанстанавливает конфигурацию
        /// </summary>
        /// <param name="key">ключ</param>
        /// <param name="value">значение для занесения в БД</param>
        /// <param name="strError">выходной параметр строка ошибки</param>
        /// <returns>в случае полного успешного завершения возвращает TRUE иначе FALSE</returns>
        public static bool SetConfiguration(string key, string value, out string strError)
        {
            // Updates the value of an existing configuration key only; with no matching row
            // nothing is inserted and the method still returns true, because the affected-row
            // count is ignored. False with strError set means the statement itself failed.
            strError = string.Empty;
            SqlConnection Coop_bdUpdateConfiguration_Connect = null;

            try
            {
                using (Coop_bdUpdateConfiguration_Connect = new SqlConnection(GlobalVariable.StrConnect))
                {
                    Coop_bdUpdateConfiguration_Connect.Open();

                    using (SqlCommand Coop_bdUpdateConfiguration_Command = Coop_bdUpdateConfiguration_Connect.CreateCommand())
                    {
                        Coop_bdUpdateConfiguration_Command.CommandText = @"UPDATE [dbo].[Configuration] SET [value]=@value WHERE [key]= @key";

                        // Parameters.Add with a name and an object infers the SQL type from the
                        // .NET value, so string arguments are sent as NVarChar.
                        Coop_bdUpdateConfiguration_Command.Parameters.Add("@key", key);
                        Coop_bdUpdateConfiguration_Command.Parameters.Add("@value", value);

                        Coop_bdUpdateConfiguration_Command.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                strError = exp.Message;

                return false;
            }
            finally
            {
                if (Coop_bdUpdateConfiguration_Connect != null)
                {
                    Coop_bdUpdateConfiguration_Connect.Close();
                }
            }
        }
        /// <summary>
        /// Возвращает ID организации по его код ЕДРПОУ
        /// </summary>
        /// <param name="EDRPOU">код ЕДРПОУ</param>
        /// <param name="strError">выходной параметр строка ошибки</param>
        /// <returns>ИД организации или null в случае ошибки</returns>
        public static uint? Agent_FindByEDRPOU(string EDRPOU, out string strError)
        {
            // Looks up the first Agent row whose EDRPOU equals the given code and returns its IdAg
            // as a uint. With several matching rows, TOP 1 without ORDER BY leaves the choice of
            // row to the server. Both no match and failure give null; only a failure fills
            // strError.
            strError = string.Empty;
            SqlConnection SqlConn = null;

            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();

                    using (SqlCommand SqlComm = SqlConn.CreateCommand())
                    {
                        SqlComm.CommandText = @"SELECT TOP 1 IdAg From dbo.Agent WHERE EDRPOU = @edrpou";

                        // The type is inferred from the string argument, so the code is sent as
                        // NVarChar and compared with the EDRPOU column exactly as stored.
                        SqlComm.Parameters.Add("@edrpou", EDRPOU);

                        object obj = SqlComm.ExecuteScalar();
                        // When no row matches, ExecuteScalar returns null, not DBNull, so both are
                        // checked and null is returned in either case. A
                        // negative or too-large ID makes the conversion throw, and the catch
                        // returns null.
                        return (obj != null && obj != DBNull.Value) ? (uint?)Convert.ToUInt32(obj) : null;
                    }
                }
            }
            catch (Exception exp)
            {
                strError = exp.Message;

                return null;
            }
            finally
            {
                if (SqlConn != null)
                {
                    SqlConn.Close();
                }
            }
        }
        /// <summary>
        /// Возвращает ID физлица по его код фамилии
        /// </summary>
        /// <param name="Surname">фамилия субъекта</param>
        /// <param name="strError">выходной параметр строка ошибки</param>
        /// <returns>ИД субъекта или null в случае ошибки</returns>
        public static uint? Person_FindBySurname(string Surname, out string strError)
        {
            // Follows the same pattern as Agent_FindByEDRPOU, searching Persons by exact
            // FamilyName and returning IdPer of the first row found. Since several persons can
            // share a surname, the returned ID is one of possibly many matches. Null means no
            // match or a failure, and strError tells the two apart.
            strError = string.Empty;
            SqlConnection SqlConn = null;

            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();

                    using (SqlCommand SqlComm = SqlConn.CreateCommand())
                    {
                        SqlComm.CommandText = @"SELECT TOP 1 IdPer From dbo.Persons WHERE FamilyName = @surname";

                        SqlComm.Parameters.Add("@surname", Surname);

                        object obj = SqlComm.ExecuteScalar();
                        return (obj != null && obj != DBNull.Value) ? (uint?)Convert.ToUInt32(obj) : null;
                    }
                }
            }
            catch (Exception exp)
            {
                strError = exp.Message;

                return null;
            }
            finally
            {
                if (SqlConn != null)
                {
                    SqlConn.Close();
                }
            }
        }

        /// <summary>
        /// Stores logg in LogHistED of the message head identified by both its guid and the owning
        /// account, so the same guid under another account is left untouched. Returns true once the
        /// UPDATE runs, whether one, several or no rows matched, and returns false with strError
        /// set on failure.
        /// </summary>
        public static bool DBUpdateMessageLog(uint accountID, string messGuid, byte[] logg, out string strError)
        {
            strError = string.Empty;
            SqlConnection SqlConn = null;

            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();

                    using (SqlCommand SqlComm = SqlConn.CreateCommand())
                    {

                        SqlComm.CommandText = @"UPDATE dbo.MessageHead
SET LogHistED = @logg
WHERE MesGuid = @guid AND IdAcc = @acc
";

                        // A VarBinary parameter with no size set takes its length from the byte
                        // array assigned to it.
                        SqlComm.Parameters.Add("@logg", SqlDbType.VarBinary);
                        SqlComm.Parameters["@logg"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@logg"].Value = GlobalFunction.IsValue(logg, DBNull.Value);


                        // NVarChar here, while Coop_MessageHead_Select binds the same MesGuid
                        // column as VarChar.
                        SqlComm.Parameters.Add("@guid", SqlDbType.NVarChar);
                        SqlComm.Parameters["@guid"].Direction = ParameterDirection.Input;
                        SqlComm.Parameters["@guid"].Value = GlobalFunction.IsValue(messGuid, DBNull.Value);

                        SqlComm.Parameters.Add("@acc", SqlDbType.BigInt);
                        SqlComm.Parameters["@acc"].Direction = ParameterDirection.Input;
                        // Every uint value fits in BigInt, so accountID cannot overflow this
                        // parameter.
                        SqlComm.Parameters["@acc"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);

                        SqlComm.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                strError = exp.Message;

                return false;
            }
            finally
            {
                if (SqlConn != null)
                {
                    SqlConn.Close();
                }
            }
        }

    }
}
