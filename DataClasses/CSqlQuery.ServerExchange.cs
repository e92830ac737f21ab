/*
 * Static SQL Server helpers that move message receipts, attachments, certificates and log rows for
 * the server exchange. Each method opens its own SqlConnection from GlobalVariable.StrConnect,
 * runs one parameterised command, and closes the connection in finally, so no connection or state
 * is shared between calls and they may be called in any order. Failures are reported in one of
 * three ways: a bool false, a null DataTable, or an exception rethrown after the message is copied
 * into the out error string. Callers therefore need to know which kind a method uses before they
 * rely on its return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DataClasses.DataContracts;
using System.Security.Cryptography.X509Certificates;

namespace DataClasses
{
    public partial class CSqlQuery
    {
        /// <summary>
        /// Bulk-resets old messages whose server date is at or before messBefore. Receiver rows in
        /// status 2 are moved to status 6, and attachments flagged IsLoad = 1 are cleared to 0. The
        /// method returns nothing, so callers must check strError: it stays empty on success and
        /// holds the exception message on any failure.
        /// </summary>
        public static void DBClearLostMessages(DateTime messBefore, out string strError)
        {
            strError = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                // The connection variable is declared outside the try so that the finally block
                // can still reach it after the using block or an exception.
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // Both UPDATE statements go to the server as one batch and share the
                        // single @date parameter. They use UPDATE ... FROM joins to MessageHead,
                        // so only rows whose head has DateServer <= @date are touched.
                        sqlCmd.CommandText = @"UPDATE dbo.MesRecievers
SET dbo.MesRecievers.IdStatusMes = 6
FROM dbo.MessageHead
WHERE dbo.MesRecievers.IdStatusMes = 2
and dbo.MessageHead.IdMesHead = dbo.MesRecievers.IdMesHead
and dbo.MessageHead.DateServer <= @date

UPDATE dbo.Attachments
SET dbo.Attachments.IsLoad = 0
FROM dbo.MessageHead
WHERE dbo.MessageHead.IdMesHead = dbo.Attachments.IdMesHead
and dbo.Attachments.IsLoad = 1
and dbo.MessageHead.DateServer <= @date";
                        // The parameter is bound by position: it is the only parameter, so index 0
                        // is @date.
                        sqlCmd.Parameters.Add("@date", SqlDbType.DateTime); sqlCmd.Parameters[0].Value = messBefore;
                        // Neither UPDATE produces a result set, so the value returned here is
                        // ignored and only the side effects matter.
                        sqlCmd.ExecuteScalar();
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the message text is kept. The exception itself is swallowed and the method
                // finishes normally.
                strError = exc.Message;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }    

        /// <summary>
        /// Stores certif as the RootCert blob of the CA row whose IdCA equals caid. It returns true
        /// whenever the UPDATE runs without error, including when no row matches caid, because the
        /// affected-row count is not checked.
        /// </summary>
        public static bool DBUploadRootCertificate(uint caid, object certif, out string strError)
        {
            strError = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // Exactly one CA row is targeted by its id. Any certificate already stored
                        // there is overwritten.
                        sqlCmd.CommandText = @"UPDATE dbo.CA
SET dbo.CA.RootCert = @cert
WHERE dbo.CA.IdCA = @id";

                        sqlCmd.Parameters.Add("@id", SqlDbType.BigInt);
                        sqlCmd.Parameters["@id"].Direction = ParameterDirection.Input;
                        // The unsigned caid is sent as BigInt, and BigInt can hold every uint
                        // value.
                        sqlCmd.Parameters["@id"].Value = GlobalFunction.IsValue(caid, DBNull.Value);

                        sqlCmd.Parameters.Add("@cert", SqlDbType.VarBinary);
                        sqlCmd.Parameters["@cert"].Direction = ParameterDirection.Input;
                        // certif is passed as an object and typed as VarBinary, so it needs to be
                        // something SqlClient can send as binary, such as a byte array.
                        sqlCmd.Parameters["@cert"].Value = GlobalFunction.IsValue(certif, DBNull.Value);

                        // The return value of ExecuteNonQuery (rows affected) is discarded, so a
                        // missing CA row cannot be told apart from a successful update.
                        sqlCmd.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                strError = exc.Message;
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }     

        /// <summary>
        /// Sets the IsLoad flag of a single attachment row identified by IdAt. It returns false and
        /// fills VarStrErr on any exception. As in the method above, the number of rows updated is
        /// not checked.
        /// </summary>
        public static bool DBUpdateAttachmentStatus(uint attachID, bool isLoad, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        sqlCmd.CommandText = @"UPDATE [dbo].[Attachments] SET [IsLoad]= @isLoad WHERE [IdAt]=@idAt";
                        sqlCmd.Parameters.Add("@isLoad", SqlDbType.SmallInt);
                        sqlCmd.Parameters["@isLoad"].Direction = ParameterDirection.Input;
                        // The bool is turned into the SmallInt 1 or 0 that the IsLoad column uses
                        // elsewhere in this class. For example, true is sent as 1 and false as 0.
                        sqlCmd.Parameters["@isLoad"].Value = GlobalFunction.IsValue(isLoad ? 1 : 0, DBNull.Value);
                        sqlCmd.Parameters.Add("@idAt", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idAt"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idAt"].Value = GlobalFunction.IsValue(attachID, DBNull.Value);
                        sqlCmd.ExecuteNonQuery();
                    }
                }

                // This line is reached only after the using blocks have disposed the command and
                // the connection.
                return true;
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// Reports whether every attachment of a message head has finished loading, by looking for
        /// any attachment of that head still flagged IsLoad = 1. It returns true when none is
        /// found. This includes a head that has no attachments at all.
        /// </summary>
        public static bool DBCheckMessageHeadAttachesIsLoad(uint messHeadID, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // TOP 1 is enough because the method only needs to know whether at least
                        // one row exists. It does not need to know how many rows there are.
                        sqlCmd.CommandText = @"SELECT TOP 1 [IdAt] FROM [dbo].[Attachments] WHERE [IdMesHead]=@idMessHead AND [IsLoad] = 1";
                        sqlCmd.Parameters.Add("@idMessHead", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idMessHead"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idMessHead"].Value = GlobalFunction.IsValue(messHeadID, DBNull.Value);
                        // ExecuteScalar returns null when the query yields no rows. So true means
                        // no attachment of this head is still loading, and false means at least
                        // one is.
                        return (sqlCmd.ExecuteScalar() == null);
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // The error path also returns false, which is the same value as "still loading".
                // Callers must check VarStrErr to tell a failure apart from a real false answer.
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// Overwrites IdStatusMes for every receiver row of one message head with the same status.
        /// The status is passed as an int and stored as BigInt.
        /// </summary>
        public static bool DBUpdateMesRecieversStatus(uint messHeadID, int messageStatus, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // The filter is only IdMesHead, so all receivers of the message change
                        // together, whatever status each one had before.
                        sqlCmd.CommandText = @"UPDATE [dbo].[MesRecievers] SET [IdStatusMes]= @status WHERE [IdMesHead]=@idMessHead";
                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(messageStatus, DBNull.Value);
                        sqlCmd.Parameters.Add("@idMessHead", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idMessHead"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idMessHead"].Value = GlobalFunction.IsValue(messHeadID, DBNull.Value);
                        sqlCmd.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// Lists all attachments currently flagged IsLoad = 1, together with the IdAcc of the
        /// message head each belongs to. Unlike the bool methods above, it copies the error text
        /// and then rethrows, so callers must catch exceptions rather than test the out string.
        /// </summary>
        public static DataTable DBLoadLoadingAttaches(out string VarStrErr)
        {
            DataTable dt = new DataTable("Attachments_Loading");
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // The INNER JOIN drops any attachment whose IdMesHead has no MessageHead
                        // row. It also adds the head's IdAcc column to each result row.
                        sqlCmd.CommandText = @"SELECT 
       [att].[IdAt]
      ,[att].[IdMesHead]
      ,[att].[Path]
      ,[att].[IsLoad]
      ,[att].[AtGuid] 
      ,[head].IdAcc
FROM [dbo].[Attachments] as [att]
INNER JOIN [dbo].[MessageHead] as [head] on [att].IdMesHead = [head].IdMesHead
WHERE [att].[IsLoad] = 1";
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // The exception is rethrown, so the return below is reached only on success. The
                // DataTable is never handed back half-filled.
                throw exc;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Counts the receiver rows for accountID that are in the MessageStatus.Sended state. This
        /// is the number of new inbox messages waiting for that account. Errors are rethrown after
        /// being copied into VarStrErr.
        /// </summary>
        public static uint DBGetNewInboxMessageHeadCount(uint accountID, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // OPTION (LOOP join) makes SQL Server use nested-loop joins for this
                        // query. COUNT over the join counts one row per matching receiver row.
                        sqlCmd.CommandText = @"SELECT COUNT(mh.[IdMesHead])      
  FROM [dbo].[MessageHead] as mh
  inner join [dbo].[MesRecievers] as m
  on m.IdMesHead = mh.IdMesHead
  where m.IdAccReciever = @idAcc
  AND m.IdStatusMes = @status
  OPTION (LOOP join)
  ";
                        sqlCmd.Parameters.Add("@idAcc", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idAcc"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idAcc"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        // The enum value MessageStatus.Sended is sent as a BigInt parameter. The
                        // same filter appears in DBGetNewInboxMessageHeadTopOne, so the count and
                        // the top-one query agree on which messages are new.
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(MessageStatus.Sended, DBNull.Value);
                        // COUNT returns a non-negative int, which Convert.ToUInt32 turns into the
                        // uint result. For example, 3 pending receiver rows returns 3u.
                        return Convert.ToUInt32(sqlCmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // This rethrow is why the method has no return after the try: every path either
                // returns the count or throws.
                throw exc;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// Fetches the oldest new inbox message for accountID, meaning the head with the earliest
        /// DateClient among receiver rows in the Sended state. The result is a DataTable with zero
        /// or one row, so callers can process the inbox one message at a time, for example while
        /// DBGetNewInboxMessageHeadCount is above zero.
        /// </summary>
        public static DataTable DBGetNewInboxMessageHeadTopOne(uint accountID, out string VarStrErr)
        {
            DataTable dt = new DataTable("MessageHead_Select");
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // ORDER BY DateClient ASC together with TOP 1 picks the earliest
                        // client-dated message. OPTION (MERGE join) makes SQL Server use merge
                        // joins for this query.
                        sqlCmd.CommandText = @"SELECT top 1
	   mh.[IdMesHead]
      ,mh.[MessageCMS]
      ,mh.[IdTypeMes]
      ,mh.[DateClient]
      ,mh.[IdAcc]
      ,mh.[IdDirTree]
      ,mh.[StrReciever]
      ,mh.[MesGuid]
      ,mh.[DateServer]
      ,mh.[IsDelivOrder]
      ,mh.[IsReadOrder]
      ,mh.[DBVersion]
      ,mh.[RedirectCMS]
      ,mh.[LogHistED]
  FROM [dbo].[MessageHead] as mh
  inner join [dbo].[MesRecievers] as m
  on m.IdMesHead = mh.IdMesHead
  where m.IdAccReciever = @idAcc
  AND m.IdStatusMes = @status
  order by mh.DateClient ASC
  OPTION (MERGE join)";
                        sqlCmd.Parameters.Add("@idAcc", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idAcc"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idAcc"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(MessageStatus.Sended, DBNull.Value);
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            // An empty inbox fills the table with no rows. It does not throw.
                            sqlApt.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                throw exc;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
            return dt;
        }  

        /// <summary>
        /// Loads an attachment by its AtGuid, but only if accountID is one of the receivers of the
        /// message the attachment belongs to. Errors are rethrown after being copied into
        /// VarStrErr.
        /// </summary>
        public static DataTable DBGetAttachment(uint accountID, string attachmentGuid, out string VarStrErr)
        {
            DataTable dt = new DataTable("Attachment_Select");
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // The join is written as a LEFT JOIN, but the WHERE filter on
                        // m.IdAccReciever throws away rows where m is NULL. So only attachments
                        // whose message has a receiver row for @AccID are returned, one row per
                        // such receiver row.
                        sqlCmd.CommandText = @"SELECT 
       att.[IdAt]
      ,att.[IdMesHead]
      ,att.[Path]
      ,att.[IsLoad]
      ,att.[AtGuid]
  FROM [dbo].[Attachments] as att
  
  left join [dbo].[MesRecievers] as m
  on m.IdMesHead=att.IdMesHead
  
  WHERE att.[AtGuid] = @Guid AND m.IdAccReciever = @AccID";
                        sqlCmd.Parameters.Add("@AccID", SqlDbType.BigInt);
                        sqlCmd.Parameters["@AccID"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@AccID"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        sqlCmd.Parameters.Add("@Guid", SqlDbType.NVarChar);
                        sqlCmd.Parameters["@Guid"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@Guid"].Value = GlobalFunction.IsValue(attachmentGuid, DBNull.Value);
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                throw exc;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
            return dt;
        }        

        /// <summary>
        /// Sets the status and receive time of one receiver row, found by the message's MesGuid and
        /// the receiving account. If messageStatusExchange is greater than zero, the update becomes
        /// conditional: it only changes the row if the row is currently in that old status. The
        /// default of -1, and also 0, skips this check.
        /// </summary>
        public static bool DBSetMesRecieversStatus(uint accountID, string messageGuid, int messageStatus, out string VarStrErr, int messageStatusExchange = -1)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // UPDATE ... FROM MessageHead resolves the GUID to IdMesHead inside the
                        // statement, so the caller does not need the numeric head id.
                        sqlCmd.CommandText = @"UPDATE dbo.[MesRecievers]
SET 
    IdStatusMes = @status,
    DateRecieve = @date
FROM dbo.MessageHead as mh
WHERE mh.IdMesHead = dbo.[MesRecievers].IdMesHead
and mh.MesGuid = @guid
and dbo.[MesRecievers].IdAccReciever = @idAcc";

                        // The extra condition is appended to the end of the existing WHERE clause.
                        // For example, messageStatusExchange = 2 adds "and IdStatusMes =
                        // @oldStatus" with 2 bound, so a row already moved to another status is
                        // left unchanged. The method still returns true because the affected-row
                        // count is not checked.
                        if (messageStatusExchange > 0)
                        {
                            sqlCmd.CommandText += @" and dbo.[MesRecievers].IdStatusMes = @oldStatus";
                            sqlCmd.Parameters.Add("@oldStatus", SqlDbType.BigInt);
                            sqlCmd.Parameters["@oldStatus"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@oldStatus"].Value = GlobalFunction.IsValue(messageStatusExchange, DBNull.Value);
                        }
                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(messageStatus, DBNull.Value);
                        sqlCmd.Parameters.Add("@idAcc", SqlDbType.BigInt);
                        sqlCmd.Parameters["@idAcc"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@idAcc"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        sqlCmd.Parameters.Add("@guid", SqlDbType.NVarChar);
                        sqlCmd.Parameters["@guid"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@guid"].Value = GlobalFunction.IsValue(messageGuid, DBNull.Value);
                        sqlCmd.Parameters.Add("@date", SqlDbType.DateTime);
                        sqlCmd.Parameters["@date"].Direction = ParameterDirection.Input;
                        // DateRecieve is stamped with the local time of the application server
                        // when the call is made, not the database server's clock.
                        sqlCmd.Parameters["@date"].Value = DateTime.Now;
                        sqlCmd.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }        

        /// <summary>
        /// Returns one row per receiver of the message that accountID sent with MesGuid =
        /// messageGuid. Each row carries the receiver's status, receive date and X509Certificate
        /// column from Account. Errors give a null table and fill VarStrErr.
        /// </summary>
        public static DataTable DBGetMesRecieversStatus(uint accountID, string messageGuid, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                DataTable dt = new DataTable("MesRecievers");
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // The filter is on mh.IdAcc, the sending account, so only the sender of
                        // the message can list its receivers this way.
                        sqlCmd.CommandText = @"SELECT mr.[IdMes]
                                      ,mr.[IdMesHead]
                                      ,mr.[IdAccReciever]
                                      ,mr.[DateRecieve]
                                      ,mr.[IdStatusMes]
      
                                      ,acc.X509Certificate
                                  FROM [dbo].[MesRecievers] as mr
  
                                  inner join dbo.MessageHead as mh on mh.IdMesHead = mr.IdMesHead
  
                                  inner join dbo.Account as acc on acc.IdAcc = mr.IdAccReciever
  
                                  where mh.IdAcc = @AccID and mh.MesGuid = @Guid";

                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(MessageStatus.Recieved, DBNull.Value);
                        sqlCmd.Parameters.Add("@AccID", SqlDbType.BigInt);
                        sqlCmd.Parameters["@AccID"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@AccID"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        sqlCmd.Parameters.Add("@Guid", SqlDbType.NVarChar);
                        sqlCmd.Parameters["@Guid"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@Guid"].Value = GlobalFunction.IsValue(messageGuid, DBNull.Value);
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }

                        // If the GUID does not belong to this sender, the method returns an empty
                        // table, not null. Null always means an error occurred.
                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // A null return always comes with a non-empty VarStrErr, so callers should check
                // for null before using the table.
                return null;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// This is the batch form of DBGetMesRecieversStatus. It lists receiver rows for many
        /// message GUIDs sent by accountID in one query, and adds mh.MesGuid to each row so that
        /// callers can group the rows by message. It returns null and fills VarStrErr on any
        /// exception, including a null messageGuid list.
        /// </summary>
        public static DataTable DBGetMessagesRecieversStatus(uint accountID, List<string> messageGuid, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                // This builds one named placeholder per list entry instead of putting the GUID
                // text into the SQL, so every GUID value still travels as a parameter.
                string guids = "";
                int guidIndex = 0;
                // guidIndex is captured and incremented by the lambda, so the names follow list
                // order. For the list [a, b], guids becomes ", @guid0 , @guid1 ".
                messageGuid.ForEach(x => guids += string.Format(", @guid{0} ", guidIndex++));
                if(!string.IsNullOrEmpty(guids))
                {
                    // This removes only the leading comma, which turns the example into " @guid0 ,
                    // @guid1 ".
                    guids = guids.Remove(0, 1);
                }
                // The example ends up as "(  @guid0 , @guid1  )". An empty list gives "(  )", an
                // empty IN list that SQL Server rejects, so the error path returns null.
                guids = string.Format("( {0} )", guids);

                DataTable dt = new DataTable("MesRecievers");
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        sqlCmd.CommandText = @"SELECT mr.[IdMes]
      ,mr.[IdMesHead]
      ,mr.[IdAccReciever]
      ,mr.[DateRecieve]
      ,mr.[IdStatusMes]
      
      ,acc.X509Certificate
      ,mh.MesGuid
  FROM [dbo].[MesRecievers] as mr
  
  inner join dbo.MessageHead as mh
  on mh.IdMesHead = mr.IdMesHead
  
  inner join dbo.Account as acc
  on acc.IdAcc = mr.IdAccReciever
  
  where mh.IdAcc = @AccID and mh.MesGuid in " + guids;

                        // The loop uses the same indexes as the placeholder names built above, so
                        // @guid0 is bound to messageGuid[0], and so on.
                        for (int i = 0; i < messageGuid.Count; i++)
                        {
                            sqlCmd.Parameters.Add("@guid" + i, SqlDbType.NVarChar);
                            sqlCmd.Parameters["@guid" + i].Direction = ParameterDirection.Input;
                            // A null GUID in the list is sent as an empty string, which in effect
                            // matches no message.
                            sqlCmd.Parameters["@guid" + i].Value = messageGuid[i] ?? string.Empty;
                        }

                        sqlCmd.Parameters.Add("@status", SqlDbType.BigInt);
                        sqlCmd.Parameters["@status"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@status"].Value = GlobalFunction.IsValue(MessageStatus.Recieved, DBNull.Value);
                        sqlCmd.Parameters.Add("@AccID", SqlDbType.BigInt);
                        sqlCmd.Parameters["@AccID"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@AccID"].Value = GlobalFunction.IsValue(accountID, DBNull.Value);
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }

                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                // Any exception ends up here: a null list, an empty list, or a database error.
                return null;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        } 

        /// <summary>
        /// Produces a readable report of messages: type name, status name, sender and receiver
        /// aliases, and client, server and receive dates. Both filters are optional. A blank GUID
        /// and a null acc together select every message. A message with several receivers produces
        /// one row per receiver.
        /// </summary>
        public static DataTable DBGetMessageInfo(string messagGuid, AccountData acc, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                DataTable dt = new DataTable("MesInfo");
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        // The receiver, receiver account and status tables are LEFT JOINed, so a
                        // message with no receiver rows still appears, with NULL receiver columns.
                        sqlCmd.CommandText = @"  SELECT mh.[IdMesHead]
      ,t.NameTypeMes
      ,stat.NameStatusMes
      ,mh.[MesGuid]
      ,sender.AliasAcc as Sender
      ,recAcc.AliasAcc as Reciever
      ,mh.[DateClient]      
      ,mh.[DateServer]      
      ,reciever.DateRecieve
      
  
  FROM [dbo].[MessageHead] as mh
  
  inner join dbo.TypeMessage as t
  on t.IdTypeMes = mh.IdTypeMes
  
  inner join dbo.Account as sender
  on sender.IdAcc = mh.IdAcc
  
  left join dbo.MesRecievers as reciever
  on reciever.IdMesHead = mh.IdMesHead
  
  left join dbo.Account as recAcc
  on recAcc.IdAcc = reciever.IdAccReciever
  
  left join dbo.StatusMessage as stat
  on stat.IdStatusMes = reciever.IdStatusMes
  ";

                        // The WHERE clause is built up step by step. The first filter adds "where"
                        // and each later one adds " AND ", so any combination of the two filters
                        // gives valid SQL.
                        string where = "";
                        if (!string.IsNullOrWhiteSpace(messagGuid))
                        {
                            if (string.IsNullOrEmpty(where))
                            {
                                where += "where \n";
                            }
                            else
                            {
                                where += " AND \n";
                            }
                            where += " mh.MesGuid = @guid";
                            sqlCmd.Parameters.Add("@Guid", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@Guid"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@Guid"].Value = GlobalFunction.IsValue(messagGuid, DBNull.Value);
                        }

                        // This filter keeps messages in which the account appears either as the
                        // sender or as a receiver. An account is matched by its alias together
                        // with its space id.
                        if (acc != null)
                        {
                            if (string.IsNullOrEmpty(where))
                            {
                                where += "where \n";
                            }
                            else
                            {
                                where += " AND \n";
                            }
                            where += " ((sender.AliasAcc = @alias AND sender.IdSp = @space) OR (recAcc.AliasAcc = @alias AND recAcc.IdSp = @space))";
                            sqlCmd.Parameters.Add("@alias", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@alias"].Direction = ParameterDirection.Input;
                            // Only the part of the alias before the first '@' is compared with
                            // AliasAcc. For example, "clerk@branch" is sent as "clerk". An alias
                            // without '@' is sent unchanged.
                            sqlCmd.Parameters["@alias"].Value = GlobalFunction.IsValue(acc.Alias.Split(new char[] { '@' })[0], DBNull.Value);
                            sqlCmd.Parameters.Add("@space", SqlDbType.BigInt);
                            sqlCmd.Parameters["@space"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@space"].Value = GlobalFunction.IsValue(acc.SpaceID, DBNull.Value);
                        }

                        // The filters are appended after the last join, so they apply to the
                        // joined rows.
                        sqlCmd.CommandText += where; 
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }

                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return null;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        } 

        /// <summary>
        /// Reads rows from the Logs table, with three optional filters: a lower date bound, an
        /// upper date bound, and a substring to look for in Message. If all three are unset it
        /// returns the whole table. On any exception it returns null and fills VarStrErr.
        /// </summary>
        public static DataTable DBLogsSelect(DateTime? from, DateTime? till, string messageLikeMask, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection sqlConn = null;
            try
            {
                DataTable dt = new DataTable("Logs");
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        sqlCmd.CommandText = @"SELECT [id]
      ,[Date]
      ,[CallSite]
      ,[Level]
      ,[Message]
  FROM [dbo].[Logs]";

                        // The same "WHERE first, AND afterwards" building is used here, so the
                        // three filters can be combined in any way.
                        string where = string.Empty;
                        if(from.HasValue) 
                        {
                            if (string.IsNullOrEmpty(where))
                            {
                                where = "\n WHERE ";
                            }
                            else
                            {
                                where += "\n AND ";
                            }
                            where += "\n ( [Date] >= @from )";
                            sqlCmd.Parameters.Add("@from", SqlDbType.DateTime); 
                            sqlCmd.Parameters["@from"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@from"].Value = GlobalFunction.IsValue(from, DBNull.Value);
                        }

                        // Both bounds are inclusive. With from and till equal, only rows stamped
                        // at exactly that DateTime are returned.
                        if (till.HasValue)
                        { 
                            if (string.IsNullOrEmpty(where))
                            {
                                where = "\n WHERE ";
                            }
                            else
                            {
                                where += "\n AND ";
                            }
                            where += "\n ( [Date] <= @till )";
                            sqlCmd.Parameters.Add("@till", SqlDbType.DateTime); 
                            sqlCmd.Parameters["@till"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@till"].Value = GlobalFunction.IsValue(till, DBNull.Value);
                        }

                        // A mask that is null, empty or only whitespace is ignored, not treated as
                        // a filter. The %...% wildcards are added on the SQL side, so a mask such
                        // as "timeout" matches any Message that contains it. LIKE wildcard
                        // characters inside the mask, such as '_', are still treated as wildcards.
                        if(!string.IsNullOrWhiteSpace(messageLikeMask))
                        {
                            if (string.IsNullOrEmpty(where))
                            {
                                where = "\n WHERE ";
                            }
                            else
                            {
                                where += "\n AND ";
                            }
                            where += "\n ( [Message] like '%' + @mask + '%' )";
                            sqlCmd.Parameters.Add("@mask", SqlDbType.NVarChar);
                            sqlCmd.Parameters["@mask"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters["@mask"].Value = messageLikeMask;
                        }


                        // Without any filters, the where string is empty and the SELECT runs
                        // unchanged.
                        sqlCmd.CommandText += where;
                        
                        using (SqlDataAdapter sqlApt = new SqlDataAdapter(sqlCmd))
                        {
                            sqlApt.Fill(dt);
                        }

                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                VarStrErr = exc.Message;
                return null;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

        /// <summary>
        /// Deletes the Logs rows whose ids are in logIds, using one DELETE ... IN statement. A null
        /// or empty list returns false with a fixed message, before any connection is opened.
        /// </summary>
        public static bool DBLogsRemove(List<uint> logIds, out string strError)
        {
            strError = string.Empty;
            SqlConnection sqlConn = null;

            // This early exit also keeps the Remove call below safe, because an empty list would
            // leave no leading comma to strip.
            if(logIds == null || logIds.Count == 0)
            {
                strError = "Немає логів для видалення";
                return false;
            }

            try
            {
                using (sqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = sqlConn.CreateCommand())
                    {
                        string where = string.Empty;
                        // The ids are uint values written straight into the SQL text, so only
                        // digits and separators reach the statement. For [3, 7], where becomes ",3
                        // ,7 ".
                        logIds.ForEach(x => where += string.Format(",{0} ", x) );
                        where = where.Remove(0, 1);

                        // After the leading comma is stripped, the example runs "DELETE FROM
                        // [dbo].[Logs] WHERE [id] in ( 3 ,7  )". Ids that do not exist are simply
                        // not deleted.
                        sqlCmd.CommandText = string.Format("DELETE FROM [dbo].[Logs] WHERE [id] in ( {0} )", where);


                        // As in the other update methods, the number of rows deleted is not
                        // checked, so true only means the statement ran without error.
                        sqlCmd.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                strError = exc.Message;
                return false;
            }
            finally
            {
                if (sqlConn != null) sqlConn.Close();
            }
        }

    }
}
