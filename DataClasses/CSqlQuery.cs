/*
 * Static data-access helpers that read and update message headers, attachments, signatures,
 * receivers, accounts, certificate histories and version values in the SQL Server database named
 * by GlobalVariable.StrConnect. Each method opens its own connection, runs one command, then fills
 * a DataTable, runs an update or parses a version, and closes the connection, so no connection or
 * transaction is shared between calls. Any exception thrown inside a method's try block is caught,
 * and its message is returned through the out parameter VarStrErr, which is empty on success.
 * Depending on the method, a failure returns null, false, or a table that may be empty or partly
 * filled, so callers must check VarStrErr as well as the result. The *_SaveED readers all take the
 * same IdMesHead and can be called in any order to collect the parts of one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace DataClasses
{
    public partial class CSqlQuery
    {
       /// <summary>
       /// Both ImageList fields are static, so one instance of each is shared by every use of
       /// CSqlQuery in the process rather than one per caller.
       /// </summary>
       private static System.Windows.Forms.ImageList VarImageIsAtt;
       private static System.Windows.Forms.ImageList VarStatusMes;
       //створення таблиці яка приймає частину повідомлення прийшоли з провайдера в ЕД
       //На даному етапі версії методу повернення таких полів гнучкі так як методи пошуку
       //повідомлень по заголовку та тексту писались давно, підтримуються і повертають багато полів(можуть змінитись в будь який момент) 
       //в скрипті умисне джоиниться таблиця типів
       public static DataTable MessageHead_SaveED(object VarIdMesHead, out string VarStrErr)
       {
         // The table is named after the method and starts with no columns; Fill creates the
         // columns from the result set, so the column names are exactly those in the select list
         // below.
         DataTable DtInfo = new DataTable("MessageHead_SaveED");
         VarStrErr = string.Empty;
         // Declared outside the try so the finally block can still reach it; it stays null if the
         // SqlConnection constructor itself throws, and the null check in finally covers that
         // case.
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // IdTypeMes is qualified with MessageHead because TypeMessage has a column with the
               // same name, and an unqualified name would be ambiguous. The left join keeps the
               // message row even when its IdTypeMes has no TypeMessage match, and NameTypeMes is
               // then DBNull. When no message has the given IdMesHead, the table has the columns
               // but no rows.
               SqlCom.CommandText = @"select [IdMesHead]
                                                          ,[MessageCMS]
                                                          ,[dbo].[MessageHead].[IdTypeMes]
                                                          ,[DateClient]
                                                          ,[IdAcc]
                                                          ,[IdDirTree]
                                                          ,[StrReciever]
                                                          ,[DateServer]
                                                          ,[IsTrigger]
                                                          ,[IdAccSender]
                                                          ,[HashSignLet]
                                                          ,[MesGuid]
                                                          ,[IsReadMes]
                                                          ,[Topic]
                                                          ,[PostLetters]
                                                          ,[IsDelivOrder]
                                                          ,[IsReadOrder]
                                                          ,[DBVersion]
                                                          ,[RedirectCMS] 
                                                          ,[NameTypeMes]
                                                 from [dbo].[MessageHead] 
                                                 left join [dbo].[TypeMessage] on [dbo].[TypeMessage].[IdTypeMes]=[dbo].[MessageHead].[IdTypeMes]
                                                 where [IdMesHead]=@VarIdMesHead";
               SqlCom.CommandType = CommandType.Text;
               // The id goes to the server as a BigInt parameter rather than as text in the SQL.
               // Its value is whatever GlobalFunction.IsValue returns for VarIdMesHead, with
               // DBNull.Value as its second argument.
               SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);//передача на сервер
               // The connection is already open, so Fill runs the query on it and adds the
               // resulting columns and rows to DtInfo.
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           // The table is still returned on failure, either empty or with whatever rows Fill had
           // added, so a non-empty VarStrErr is the only sign that something went wrong.
           VarStrErr = exc.Message;
         }
         finally
         {
           // Runs whether or not the block threw, after the using has already disposed the
           // connection.
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       //створення таблиці вкладені файли для повідомлення прийшоли з провайдера в ЕД
       public static DataTable Attachments_SaveED(object VarIdMesHead, out string VarStrErr)
       {
         // One row is returned for each Attachments row that has this IdMesHead, so the result can
         // have zero or more rows. No join is used, so only the attachment's own columns are
         // returned.
         DataTable DtInfo = new DataTable("Attachments_SaveED");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               SqlCom.CommandText = @"select [IdAt]
                                                          ,[IdMesHead]
                                                          ,[Path]
                                                          ,[IsLoad]
                                                          ,[NameFile]
                                                          ,[ClientKey]
                                                          ,[HashSignLet]
                                                          ,[AtGuid]
                                                          ,[AtEncriptedHash]
                                                 from [dbo].[Attachments]
                                                 where [IdMesHead]=@VarIdMesHead";
               SqlCom.CommandType = CommandType.Text;
               SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);//передача на сервер
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           // As with the message header, a failure still returns the table, so the caller must
           // check VarStrErr to detect it.
           VarStrErr = exc.Message;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       //створення таблиці котра приймає підписи повідомлення прийшоли з провайдера в ЕД
       public static DataTable SignLetters_SaveED(object VarIdMesHead, out string VarStrErr)
       {
         // One row is returned for each stored signature of the message. IsMainSignLet is returned
         // as an ordinary column and is not used as a filter, so the caller decides which
         // signature is the main one.
         DataTable DtInfo = new DataTable("SignLetters_SaveED");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               SqlCom.CommandText = @"select [IdSignLet]
                                                          ,[Certificate]
                                                          ,[CN]
                                                          ,[SERIALNUMBER]
                                                          ,[IdMesHead]
                                                          ,[IsMainSignLet]
                                                          ,[Timestamp]
                                                          ,[StrOCSPStatusCertificate]
                                                 from [dbo].[SignLetters]
                                                 where [IdMesHead]=@VarIdMesHead";
               SqlCom.CommandType = CommandType.Text;
               SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);//передача на сервер
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           VarStrErr = exc.Message;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       //створення таблиці котра приймає одержувачів з повідомлення прийшоли з провайдера в ЕД
       public static DataTable MesRecievers_SaveED(object VarIdMesHead, out string VarStrErr)
       {
         // One row is returned for each receiver of the message, together with the name of its
         // status.
         DataTable DtInfo = new DataTable("MesRecievers_SaveED");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // IdStatusMes is qualified with MesRecievers because StatusMessage has a column
               // with the same name. The left join keeps a receiver whose status has no
               // StatusMessage row, and NameStatusMes is then DBNull.
               SqlCom.CommandText = @"select [IdMes]
                                                          ,[IdMesHead]
                                                          ,[IdAccReciever]
                                                          ,[DateRecieve]
                                                          ,[dbo].[MesRecievers].[IdStatusMes]
                                                          ,[NameStatusMes]
                                                 from [dbo].[MesRecievers]
                                                 left join [dbo].[StatusMessage] on [dbo].[StatusMessage].[IdStatusMes]=[dbo].[MesRecievers].[IdStatusMes]
                                                 where [IdMesHead]=@VarIdMesHead";
               SqlCom.CommandType = CommandType.Text;
               SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);//передача на сервер
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           VarStrErr = exc.Message;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       //загружаем інформацію про наші рахунки в таблиці, випадок - ЕД
       public static DataTable Account_SaveED(string VarListIdAcc, out string VarStrErr)
       {
         DataTable DtInfo = new DataTable("MesRecievers_SaveED");
         VarStrErr = string.Empty;
         // VarListIdAcc is pasted into the SQL directly after "in", so it must already be a
         // complete bracketed list such as "(12, 40, 7)". The check rejects null and any string
         // that contains a character other than a digit, comma, parenthesis or whitespace. For
         // example, "(12, 40)" passes, while "(12; 40)" or "(12, 'x')" fails; the method then sets
         // the message and returns the empty table without opening a connection.
         if (VarListIdAcc == null || VarListIdAcc.Any(c => !char.IsDigit(c) && c != ',' && c != '(' && c != ')' && !char.IsWhiteSpace(c)))
         {
           VarStrErr = "Невірний список рахунків";
           return DtInfo;
         }
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // IdSp, IdAg, IdPer and IdCA are qualified with Account because the joined tables
               // have columns with the same names. Every join is a left join, so an account row is
               // returned even when its space, agent, person or CA row is missing, and those
               // columns are then DBNull.
               SqlCom.CommandText = @"select [IdAcc]
                                                          ,[dbo].[Account].[IdSp]
                                                          ,[dbo].[Account].[IdAg]
                                                          ,[dbo].[Account].[IdPer]
                                                          ,[X509Certificate]
                                                          ,[X509CertificateEncrypt]
                                                          ,[dbo].[Account].[IdCA]
                                                          ,[VerAcc]
                                                          ,[GuidAcc]
                                                          ,[AliasAcc]
                                                          ,[AccLevel]

                                                          ,[SpName]
                                                          ,[IP]
                                                          ,[Port]
                                                          ,[GuidSp]
                                                          ,[VerSp]
                                                          ,[AliasSpace]

                                                          ,[FullName]
                                                          ,[ShortName]
                                                          ,[EDRPOU]
                                                          ,[GuidAg]
                                                          ,[VerAg]


                                                          ,[FamilyName]
                                                          ,[Name]
                                                          ,[Patronymic]
                                                          ,[GuidPer]
                                                          ,[VerPer]

                                                          ,[NameCA]
                                                 from [dbo].[Account]
                                                 left join [dbo].[Space] on [dbo].[Space].[IdSp]=[dbo].[Account].[IdSp]

                                                 left join [dbo].[Agent] on [dbo].[Agent].[IdAg]=[dbo].[Account].[IdAg]
                                                 left join [dbo].[Persons] on [dbo].[Persons].[IdPer]=[dbo].[Account].[IdPer]
                                                 left join [dbo].[CA] on [dbo].[CA].[IdCA]=[dbo].[Account].[IdCA]

                                                 where [IdAcc] in " + VarListIdAcc;
               // No parameters are added here; the whole id list is part of the command text built
               // above.
               SqlCom.CommandType = CommandType.Text;
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           // A failure returns the table, either empty or partly filled, with the server's message
           // in VarStrErr.
           VarStrErr = exc.Message;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       //загружаем інформацію про наші рахунки в таблиці, випадок - оновлення статусів зашифрованих повідомлень
       public static DataTable RefreshMessageStatus(List<Guid> VarListGuidMes, out string VarStrErr)
       {
         DataTable DtInfo = new DataTable("RefreshMessageStatus");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           // Builds the IN clause as text. For two guids a and b, the string becomes "in ('a',"
           // and then "in ('a','b',"; the Trim(',') below removes the trailing comma, and the
           // appended ")" gives "in ('a','b')". Guid.ToString() uses the 36-character hyphenated
           // form, so each literal contains only hex digits and hyphens.
           string VarStrGuids = "in (";
           // A null or empty list returns null before any connection is opened. This is different
           // from a query that matches nothing, which returns an empty table. The finally block
           // still runs, with SqlConnect still null.
           if (VarListGuidMes == null || VarListGuidMes.Count < 1)
           {
             VarStrErr = "Відсутній список GUID-ов";
             return null;
           }

           foreach (var variable in VarListGuidMes)
           {
             VarStrGuids = VarStrGuids + "'" + variable.ToString() + "',";
           }
           VarStrGuids = VarStrGuids.Trim(',') + ")";

           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // The inner joins produce one row for each receiver of each matching message. A
               // message with no MesRecievers row is dropped, and so is a receiver whose
               // IdAccReciever has no Account row. MessageHead and Account both have IdAcc, so the
               // two columns are aliased MessageHeadIdAcc and AccountIdAcc to give the DataTable
               // distinct column names.
               SqlCom.CommandText = @"SELECT [dbo].[MessageHead].[IdMesHead]
                                  ,[dbo].[MessageHead].[MessageCMS]
                                  ,[dbo].[MessageHead].[IdTypeMes]
                                  ,[dbo].[MessageHead].[DateClient]
                                  ,[dbo].[MessageHead].[IdAcc] as MessageHeadIdAcc
                                  ,[dbo].[MessageHead].[IdDirTree]
                                  ,[dbo].[MessageHead].[StrReciever]
                                  ,[dbo].[MessageHead].[DateServer]
                                  ,[dbo].[MessageHead].[IsTrigger]
                                  ,[dbo].[MessageHead].[IdAccSender]
                                  ,[dbo].[MessageHead].[HashSignLet]
                                  ,[dbo].[MessageHead].[MesGuid]
                                  ,[dbo].[MessageHead].[IsReadMes]
                                  ,[dbo].[MessageHead].[Topic]
                                  ,[dbo].[MessageHead].[PostLetters]
                                  ,[dbo].[MessageHead].[IsDelivOrder]
                                  ,[dbo].[MessageHead].[IsReadOrder]
                                  ,[dbo].[MessageHead].[DBVersion]
                                  ,[dbo].[MessageHead].[RedirectCMS]
                                  ,[dbo].[MessageHead].[InputNumED]
                                  ,[dbo].[MessageHead].[LogHistED]

                                  ,[dbo].[MesRecievers].[IdMes]
                                  ,[dbo].[MesRecievers].[IdAccReciever]
                                  ,[dbo].[MesRecievers].[DateRecieve]
                                  ,[dbo].[MesRecievers].[IdStatusMes]

                                  ,[dbo].[Account].[IdAcc] as AccountIdAcc
                                  ,[dbo].[Account].[IdSp]
                                  ,[dbo].[Account].[IdAg]
                                  ,[dbo].[Account].[IdPer]
                                  ,[dbo].[Account].[X509Certificate]
                                  ,[dbo].[Account].[X509CertificateEncrypt]
                                  ,[dbo].[Account].[IdCA]
                                  ,[dbo].[Account].[VerAcc]
                                  ,[dbo].[Account].[GuidAcc]
                                  ,[dbo].[Account].[AliasAcc]
                                  ,[dbo].[Account].[AccLevel]
                                  ,[dbo].[Account].[IsAccChosen]

                            FROM [dbo].[MessageHead]
                            inner join [dbo].[MesRecievers] on [dbo].[MesRecievers].[IdMesHead]=[dbo].[MessageHead].[IdMesHead]
                            inner join [dbo].[Account] on [dbo].[Account].[IdAcc]=[dbo].[MesRecievers].[IdAccReciever]

                            WHERE [dbo].[MessageHead].[MesGuid] " + VarStrGuids;
               // CommandType is not set here and keeps its default value, Text, which is what this
               // inline query needs.
               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           // Unlike the id-based overload below, any failure in this overload returns null rather
           // than a table.
           VarStrErr = exc.Message;
           return null;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       /// <summary>
       /// This overload looks up receivers by message id and returns one row for each receiver,
       /// joined with that receiver's Account row. The inner join drops receivers that have no
       /// account. A uint value always fits in BigInt. On error this overload returns the table,
       /// empty or partly filled, rather than null as the GUID overload does.
       /// </summary>
       public static DataTable RefreshMessageStatus(uint VarIdMesHead, out string VarStrErr)
       {
         DataTable DtInfo = new DataTable("RefreshMessageStatus");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // Only receiver and account columns are selected, with no MessageHead fields. IdAcc
               // from Account is not listed, but IdAccReciever carries the same value because of
               // the join condition.
               SqlCom.CommandText = @"SELECT [dbo].[MesRecievers].[IdMes]
                                  ,[dbo].[MesRecievers].[IdMesHead]
                                  ,[dbo].[MesRecievers].[IdAccReciever]
                                  ,[dbo].[MesRecievers].[DateRecieve]
                                  ,[dbo].[MesRecievers].[IdStatusMes]

                                  ,[dbo].[Account].[IdSp]
                                  ,[dbo].[Account].[IdAg]
                                  ,[dbo].[Account].[IdPer]
                                  ,[dbo].[Account].[X509Certificate]
                                  ,[dbo].[Account].[X509CertificateEncrypt]
                                  ,[dbo].[Account].[IdCA]
                                  ,[dbo].[Account].[VerAcc]
                                  ,[dbo].[Account].[GuidAcc]
                                  ,[dbo].[Account].[AliasAcc]
                                  ,[dbo].[Account].[AccLevel]
                                  ,[dbo].[Account].[IsAccChosen]

                            FROM [dbo].[MesRecievers]
                            inner join [dbo].[Account] on [dbo].[Account].[IdAcc]=[dbo].[MesRecievers].[IdAccReciever]

                            WHERE [dbo].[MesRecievers].[IdMesHead] = @VarIdMesHead";
               SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);//передача на сервер 

               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(DtInfo); }
             }
           }
         }
         catch (Exception exc)
         {
           VarStrErr = exc.Message;
         }
         finally
         {
           if (SqlConnect != null) SqlConnect.Close();
         }
         return DtInfo;
       }
       /// <summary>
       /// Returns the HistoryCertif rows of one account, with the oldest DateHist first, so the
       /// last row is the most recent entry. On any exception it returns null with the message in
       /// VarStrErr, unlike the _SaveED readers, which return a table.
       /// </summary>
       public static DataTable HistoryCertif_Select(uint VarIdAcc, out string VarStrErr)
       {
         DataTable VarDtCA = new DataTable("HistoryCertif_Select");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               // The sort is ascending on DateHist only, so rows with equal dates come back in no
               // fixed order relative to each other.
               SqlCom.CommandText = @"SELECT [IdHisCer]
                                    ,[Certificate]
                                    ,[IdAg]
                                    ,[IdPer]
                                    ,[IdCA]
                                    ,[IdAcc]
                                    ,[IdSp]
                                    ,[DateHist]
                                    ,[GuidHC]
                                    ,[VerHC]
                            FROM [dbo].[HistoryCertif]
                            WHERE [IdAcc] = @VarIdAcc
                            order by [DateHist]";
               SqlCom.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);//передача на сервер що повертати

               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(VarDtCA); }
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
           if (SqlConnect != null) SqlConnect.Close();
         }
         return VarDtCA;
       }
       /// <summary>
       /// Works the same way as HistoryCertif_Select but reads HistoryCertifEncrypt. Its key, guid
       /// and version columns are named IdHisCerEn, GuidHCEn and VerHCEn, so code that reads both
       /// tables must use different column names for each.
       /// </summary>
       public static DataTable HistoryCertifEncrypt_Select(uint VarIdAcc, out string VarStrErr)
       {
         DataTable VarDtCA = new DataTable("HistoryCertifEncrypt_Select");
         VarStrErr = string.Empty;
         SqlConnection SqlConnect = null;
         try
         {
           using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
           {
             SqlConnect.Open();    
             using (SqlCommand SqlCom = SqlConnect.CreateCommand())
             {
               SqlCom.CommandText = @"SELECT [IdHisCerEn]
                                    ,[Certificate]
                                    ,[IdAg]
                                    ,[IdPer]
                                    ,[IdCA]
                                    ,[IdAcc]
                                    ,[IdSp]
                                    ,[DateHist]
                                    ,[GuidHCEn]
                                    ,[VerHCEn]
                            FROM [dbo].[HistoryCertifEncrypt]
                            WHERE [IdAcc] = @VarIdAcc
                            order by [DateHist]";
               SqlCom.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
               SqlCom.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
               SqlCom.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);//передача на сервер що повертати

               using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(VarDtCA); }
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
           if (SqlConnect != null) SqlConnect.Close();
         }
         return VarDtCA;
       }
       /// <summary>
       /// Sets IsTrigger on one MessageHead row. It returns true whenever the statement runs
       /// without throwing, including when no row has that IdMesHead, because the affected-row
       /// count from ExecuteNonQuery is not checked. On any exception it returns false and sets
       /// VarStrErr.
       /// </summary>
       public static bool MessageHeadIsTrigger_Update(object VarIdMesHead, object VarIsTrigger, out string VarStrErr)
       {
           VarStrErr = string.Empty;
           SqlConnection SqlConnect = null;
           try
           {
               using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
               {
                   SqlConnect.Open();
                   using (SqlCommand SqlCom = SqlConnect.CreateCommand())
                   {
                       SqlCom.CommandText = "UPDATE [dbo].[MessageHead] SET [IsTrigger]=@VarIsTrigger WHERE [IdMesHead]=@VarIdMesHead";
                       SqlCom.CommandType = CommandType.Text;
                       SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                       SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                       // IsTrigger is sent as SmallInt, so the value must convert to a 16-bit
                       // integer in the range -32768 to 32767. A value that cannot convert fails
                       // when the command executes and is reported as false with the exception
                       // message.
                       SqlCom.Parameters.Add("@VarIsTrigger", SqlDbType.SmallInt);
                       SqlCom.Parameters["@VarIsTrigger"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIsTrigger"].Value = GlobalFunction.IsValue(VarIsTrigger, DBNull.Value);
                       SqlCom.ExecuteNonQuery();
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
               if (SqlConnect != null) SqlConnect.Close();
           }
           return true;
       }

       /// <summary>
        /// Функция для загрузки данных о заказах заданного типа из БД
       /// </summary>
       /// <param name="VarIdMesHead">Id полного сообщения</param>
       /// <param name="VarIdAcc">Id счета</param>
       /// <param name="VarMesGuid">MesGuid полного сообщения</param>
       /// <param name="VarStrErr">Ошибка при работе функции</param>
       /// <returns>Таблица заказов</returns>
       public static DataTable FindMessage(object VarIdMesHead, object VarIdAcc, object VarMesGuid, out string VarStrErr)
       {
           // Calls the stored procedure dbo.FindMessage with all three values. How the three
           // filters combine, and which columns come back, is decided by the procedure. On any
           // exception the table is replaced with null, so the caller gets null together with the
           // message.
           DataTable VarDtOrders = new DataTable("FindMessage");
           VarStrErr = string.Empty;
           SqlConnection SqlConnect = null;
           try
           {
               using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
               {
                   SqlConnect.Open();
                   using (SqlCommand SqlCom = SqlConnect.CreateCommand())
                   {
                       SqlCom.CommandText = "[dbo].[FindMessage]";
                       SqlCom.CommandType = CommandType.StoredProcedure;
                       SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                       SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                       SqlCom.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                       SqlCom.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                       // The message guid is passed to the procedure as NVarChar text rather than
                       // as a UniqueIdentifier parameter.
                       SqlCom.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                       SqlCom.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                       using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(VarDtOrders); }
                   }
               }
           }
           catch (Exception exc)
           {
               VarDtOrders = null;
               VarStrErr = exc.Message;
           }
           finally
           {
               if (SqlConnect != null) SqlConnect.Close();
           }
           return VarDtOrders;
       }

       /// <summary>
       /// Функция для загрузки данных о заказе по MesGuid
       /// </summary>
       /// <param name="VarMesGuid">MesGuid полного сообщения</param>
       /// <param name="VarIdAcc">Id счета</param>
       /// <param name="VarStrErr">Ошибка при работе функции</param>
       /// <returns>Таблица заказов</returns>
       public static DataTable FindMessageMesGuid(object VarMesGuid, object VarIdAcc, out string VarStrErr)
       {
           // Uses the same pattern as FindMessage but calls dbo.FindMessageMesGuid with only the
           // guid and the account id. As in FindMessage, an exception turns the result into null.
           DataTable VarDtOrders = new DataTable("FindMessageMesGuid");
           VarStrErr = string.Empty;
           SqlConnection SqlConnect = null;
           try
           {
               using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
               {
                   SqlConnect.Open();
                   using (SqlCommand SqlCom = SqlConnect.CreateCommand())
                   {
                       SqlCom.CommandText = "[dbo].[FindMessageMesGuid]";
                       SqlCom.CommandType = CommandType.StoredProcedure;
                       SqlCom.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                       SqlCom.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                       SqlCom.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                       SqlCom.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                       using (SqlDataAdapter SqlDA = new SqlDataAdapter(SqlCom)) { SqlDA.Fill(VarDtOrders); }
                   }
               }
           }
           catch (Exception exc)
           {
               VarDtOrders = null;
               VarStrErr = exc.Message;
           }
           finally
           {
               if (SqlConnect != null) SqlConnect.Close();
           }
           return VarDtOrders;
       }
       
       /// <summary>
       /// Получение версии ЭД
       /// </summary>
       public static Version ReturnEDVersion(object VarIdMesHead, out string VarStrErr)
       {
           // Reads the DBVersion value of a single MessageHead row and parses it with
           // Version.TryParse. There are three possible outcomes. A parsed Version is returned
           // with an empty VarStrErr. A query exception returns null with its message. If there is
           // no matching row, the value is DBNull, or the text does not parse, the method returns
           // null with the conversion message.
           DataTable VarDtOrders = new DataTable("ReturnEDVersion");
           // The initial value is only there because TryParse needs an out variable. TryParse
           // overwrites it, and the value is returned only when parsing succeeds.
           Version VarEDVersion = new Version();
           VarStrErr = string.Empty;
           SqlConnection SqlConnect = null;
           try
           {
               using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
               {
                   SqlConnect.Open();
                   using (SqlCommand SqlCom = SqlConnect.CreateCommand())
                   {
                       SqlCom.CommandText = @"select [DBVersion] from [dbo].[MessageHead] where [IdMesHead]=@VarIdMesHead";
                       SqlCom.CommandType = CommandType.Text;
                       SqlCom.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                       SqlCom.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                       SqlCom.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                       var SqlDA = new SqlDataAdapter(SqlCom);
                       SqlDA.Fill(VarDtOrders);
                       // For example, "1.2.3" parses to 1.2.3 and is returned immediately, and the
                       // finally block still closes the connection. "3" on its own fails because
                       // Version needs at least a major and a minor part, so control falls through
                       // to the conversion error. A missing message gives zero rows and also falls
                       // through.
                       if (VarDtOrders.Rows.Count == 1 && VarDtOrders.Rows[0]["DBVersion"] != DBNull.Value 
                           && Version.TryParse(VarDtOrders.Rows[0]["DBVersion"].ToString(), out VarEDVersion))
                       {
                           return VarEDVersion;
                       }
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
               if (SqlConnect != null) SqlConnect.Close();
           }
           // Reached only when the query succeeded but did not yield a usable version. The message
           // lets the caller tell this null apart from a null caused by an exception.
           VarStrErr = "Помилка перетворення версії ЕД";
           return null;
       }

       /// <summary>
       /// Получение версии БД
       /// </summary>
       public static Version ReturnDBVersion(out string VarStrErr)
       {
           // Reads the database-wide version from SettingDB using the same parse and error rules
           // as ReturnEDVersion. The query uses "top 1" without "order by", so if the table holds
           // several rows, which one is returned is not fixed. An empty SettingDB gives zero rows
           // and leads to the conversion error.
           DataTable VarDtOrders = new DataTable("ReturnDBVersion");
           Version VarDBVersion = new Version();
           VarStrErr = string.Empty;
           SqlConnection SqlConnect = null;
           try
           {
               using (SqlConnect = new SqlConnection(GlobalVariable.StrConnect))
               {
                   SqlConnect.Open();
                   using (SqlCommand SqlCom = SqlConnect.CreateCommand())
                   {
                       SqlCom.CommandText = @"select top 1 [DBVersion] from [dbo].[SettingDB]";
                       SqlCom.CommandType = CommandType.Text;
                       var SqlDA = new SqlDataAdapter(SqlCom);
                       SqlDA.Fill(VarDtOrders);
                       // For example, a stored "2.0" becomes Version 2.0. A DBNull value is
                       // rejected by the check before TryParse runs, because a DBNull value would
                       // otherwise become an empty string.
                       if (VarDtOrders.Rows.Count == 1 && VarDtOrders.Rows[0]["DBVersion"] != DBNull.Value
                           && Version.TryParse(VarDtOrders.Rows[0]["DBVersion"].ToString(), out VarDBVersion))
                       {
                           return VarDBVersion;
                       }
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
               if (SqlConnect != null) SqlConnect.Close();
           }
           // Reached only after a successful query that returned no row or an unparseable value,
           // so VarStrErr carries this fixed message instead of a server message.
           VarStrErr = "Помилка перетворення версії бази даних";
           return null;
       }
    }
}
