/*
 * Runs single SQL Server statements and stored procedures for directory trees, account groups,
 * signing certificates, licences and message headers. Each public static method opens its own
 * connection from GlobalVariable.StrConnect, runs one parameterised command and closes the
 * connection before it returns. Updates and deletes report success as a bool, and selects fill and
 * return a DataTable; on an exception both put the message in the out string and return false or
 * null rather than throwing. Every parameter value goes through GlobalFunction.IsValue with
 * DBNull.Value as its second argument. MessageHead_Select alone keeps state: it stores two
 * ImageLists in static fields and hooks a RowChanging handler that decorates each row as the
 * adapter loads it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DataClasses
{
   public partial class CSqlQuery
    {


       /// <summary>
       /// Overwrites one DocTree row, chosen by VarIdDocTree, with every value passed in and
       /// returns true once the statement runs. The caller must pass the current value of any field
       /// it wants to keep, because the SET list always writes all thirteen columns.
       /// </summary>
       public static bool DirTreeDoc_Update(uint VarIdDocTree, string VarNameDir, object VarIdGlobalRef, object VarIdParentRef, object VarLevelSheet, object VarTypeDir, object VarIdAcc, object VarDefaultTempFileWord, object VarDefaultNameTempFileWord, object VarDefaultTempFileExcel, object VarDefaultNameTempFileExcel, object VarDefaultDocRangeExcel, object VarDefaultFullNameForm, object VarIconIndex, out string VarStrErr)
       {
           // Set before any work so the out value is assigned on every path; an empty string
           // together with a true result means success.
           VarStrErr = string.Empty;
           // Declared outside the try so the finally block can see it; it stays null if the
           // SqlConnection constructor throws.
           SqlConnection connection = null;
           try
           {

               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // Only [IdDocTree] selects the row; the other parameters feed the SET list
                       // one to one, so adding a column needs both a SET entry and a matching
                       // parameter below.
                       cmd.CommandText = @"update [dbo].[DocTree] set 
                                                
                                                [NameDir]=@VarNameDir,
                                                [IdGlobalRef]=@VarIdGlobalRef,
                                                [IdParentRef]=@VarIdParentRef,
                                                [LevelSheet]=@VarLevelSheet,
                                                [TypeDir]=@VarTypeDir,
                                                [IdAcc]=@VarIdAcc,
                                                [DefaultTempFileWord]=@VarDefaultTempFileWord,
                                                [DefaultNameTempFileWord]=@VarDefaultNameTempFileWord,
                                                [DefaultTempFileExcel]=@VarDefaultTempFileExcel,
                                                [DefaultNameTempFileExcel]=@VarDefaultNameTempFileExcel,
                                                [DefaultDocRangeExcel]=@VarDefaultDocRangeExcel,
                                                [DefaultFullNameForm]=@VarDefaultFullNameForm,
                                                [IconIndex]=@VarIconIndex 
                                                
                                                where [IdDocTree]=@VarIdDocTree;";

                       cmd.CommandType = CommandType.Text;
                       // The id is the one argument typed as a uint, so it cannot be negative; the
                       // other arguments are object so callers can pass boxed values or DBNull.
                       cmd.Parameters.Add("@VarIdDocTree", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdDocTree"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDocTree, System.DBNull.Value);
                       cmd.Parameters.Add("@VarNameDir", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarNameDir"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarNameDir"].Value = GlobalFunction.IsValue(VarNameDir, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdGlobalRef", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdGlobalRef"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdGlobalRef"].Value = GlobalFunction.IsValue(VarIdGlobalRef, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdParentRef", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdParentRef"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdParentRef"].Value = GlobalFunction.IsValue(VarIdParentRef, System.DBNull.Value);
                       cmd.Parameters.Add("@VarLevelSheet", System.Data.SqlDbType.Int);
                       cmd.Parameters["@VarLevelSheet"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarLevelSheet"].Value = GlobalFunction.IsValue(VarLevelSheet, System.DBNull.Value);
                       cmd.Parameters.Add("@VarTypeDir", System.Data.SqlDbType.Int);
                       cmd.Parameters["@VarTypeDir"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarTypeDir"].Value = GlobalFunction.IsValue(VarTypeDir, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);
                       // The Word and Excel template contents travel as VarBinary. The NVarChar
                       // parameters have no Size, so SqlClient takes the length from each value
                       // when it executes.
                       cmd.Parameters.Add("@VarDefaultTempFileWord", System.Data.SqlDbType.VarBinary);
                       cmd.Parameters["@VarDefaultTempFileWord"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultTempFileWord"].Value = GlobalFunction.IsValue(VarDefaultTempFileWord, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDefaultNameTempFileWord", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarDefaultNameTempFileWord"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultNameTempFileWord"].Value = GlobalFunction.IsValue(VarDefaultNameTempFileWord, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDefaultTempFileExcel", System.Data.SqlDbType.VarBinary);
                       cmd.Parameters["@VarDefaultTempFileExcel"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultTempFileExcel"].Value = GlobalFunction.IsValue(VarDefaultTempFileExcel, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDefaultNameTempFileExcel", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarDefaultNameTempFileExcel"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultNameTempFileExcel"].Value = GlobalFunction.IsValue(VarDefaultNameTempFileExcel, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDefaultDocRangeExcel", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarDefaultDocRangeExcel"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultDocRangeExcel"].Value = GlobalFunction.IsValue(VarDefaultDocRangeExcel, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDefaultFullNameForm", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarDefaultFullNameForm"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDefaultFullNameForm"].Value = GlobalFunction.IsValue(VarDefaultFullNameForm, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIconIndex", System.Data.SqlDbType.Int);
                       cmd.Parameters["@VarIconIndex"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIconIndex"].Value = GlobalFunction.IsValue(VarIconIndex, System.DBNull.Value);
                       // The affected-row count is ignored, so the method still returns true when
                       // no row has the given id.
                       cmd.ExecuteNonQuery();
                   }
               }
               return true;
           }
           catch (Exception e)
           {
               // Only the message survives; the exception type and stack are dropped, and the
               // caller sees false.
               VarStrErr = e.Message;
               return false;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }



       /// <summary>
       /// Renames or otherwise updates one record through the [dbo].[CA_Update] procedure, passing
       /// its id and name. It returns true when the call completes, whatever the procedure did
       /// inside.
       /// </summary>
       public static bool CA_Update(object VarIdCA, object VarNameCA, out string VarStrErr)
       {
           VarStrErr = string.Empty;
           SqlConnection connection = null;
           try
           {

               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       cmd.CommandText = "[dbo].[CA_Update]";
                       // For a stored procedure the parameter names below must match the
                       // procedure's declared parameter names exactly, or the call fails and the
                       // error text is returned.
                       cmd.CommandType = CommandType.StoredProcedure;
                       cmd.Parameters.Add("@VarIdCA", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdCA"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdCA"].Value = GlobalFunction.IsValue(VarIdCA, System.DBNull.Value);
                       cmd.Parameters.Add("@VarNameCA", System.Data.SqlDbType.NVarChar);
                       cmd.Parameters["@VarNameCA"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarNameCA"].Value = GlobalFunction.IsValue(VarNameCA, System.DBNull.Value);
                       cmd.ExecuteNonQuery();
                   }
               }
               return true;
           }
           catch (Exception e)
           {
               VarStrErr = e.Message;
               return false;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }


       /// <summary>
       /// Deletes a directory-tree node through [dbo].[DirTree_Delete]. Success means the procedure
       /// ran without raising an error; it does not confirm that a row was removed.
       /// </summary>
       public static bool DirTree_Delete(object VarIdDirTree, out string VarStrErr)
       {
           VarStrErr = string.Empty;
           SqlConnection connection = null;
           try
           {

               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       cmd.CommandText = "[dbo].[DirTree_Delete]";
                       cmd.CommandType = CommandType.StoredProcedure;
                       cmd.Parameters.Add("@VarIdDirTree", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdDirTree"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, System.DBNull.Value);
                       cmd.ExecuteNonQuery();
                   }
               }
               return true;
           }
           catch (Exception e)
           {
               VarStrErr = e.Message;
               return false;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }

       /// <summary>
       /// Deletes an account group through [dbo].[AccGroup_Delete]. Unlike the other deletes, it
       /// reads the affected-row count to tell a refused delete from one that went through.
       /// </summary>
       public static bool AccGroup_Delete(object VarIdAccGr, out string VarStrErr)
       {
           VarStrErr = string.Empty;
           SqlConnection connection = null;
           try
           {

               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       cmd.CommandText = "[dbo].[AccGroup_Delete]";
                       cmd.CommandType = CommandType.StoredProcedure;
                       cmd.Parameters.Add("@VarIdAccGr", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAccGr"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAccGr"].Value = GlobalFunction.IsValue(VarIdAccGr, System.DBNull.Value);
                       // ExecuteNonQuery yields -1 when the batch reports no affected-row count,
                       // and this code treats that as a refusal. Any other count, including 0,
                       // falls through and returns true.
                       if (cmd.ExecuteNonQuery() == -1)
                       {
                           // The Ukrainian message tells the user that the chosen group is still
                           // linked to an account and that the delete was cancelled.
                           VarStrErr = "Обрана група прив'язана до аккаунту, видалення скасовано";
                           return false;
                       }
                   }
               }
               return true;
           }
           catch (Exception e)
           {
               VarStrErr = e.Message;
               return false;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }


       /// <summary>
       /// Deletes one record through [dbo].[CA_Delete] by id, with the same true-on-completion and
       /// message-on-exception contract as the other deletes.
       /// </summary>
       public static bool CA_Delete(object VarIdCA, out string VarStrErr)
       {
           VarStrErr = string.Empty;
           SqlConnection connection = null;
           try
           {

               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       cmd.CommandText = "[dbo].[CA_Delete]";
                       cmd.CommandType = CommandType.StoredProcedure;
                       cmd.Parameters.Add("@VarIdCA", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdCA"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdCA"].Value = GlobalFunction.IsValue(VarIdCA, System.DBNull.Value);
                       cmd.ExecuteNonQuery();
                   }
               }
               return true;
           }
           catch (Exception e)
           {
               VarStrErr = e.Message;
               return false;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }



       /// <summary>
       /// Checks whether any message header exists for a folder and account pair. The caller reads
       /// the answer from the row count of the returned table: 0 or 1 rows, or null if the query
       /// failed.
       /// </summary>
       public static DataTable IsMessageDirTree(object VarIdDirTree, object VarIdAcc, out string VarStrErr)
       {
           // The table is built before the try so the success path returns it; the catch replaces
           // it with null, which discards any rows already loaded.
           DataTable reVal = new DataTable("IsMessageDirTree"); VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // TOP 1 caps the result at one row, since only existence matters. Both ids
                       // must match, and a DBNull parameter matches no row under the default
                       // ANSI_NULLS setting.
                       cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[MessageHead] WHERE [IdDirTree]=@VarIdDirTree AND [IdAcc]=@VarIdAcc";
                       cmd.CommandType = CommandType.Text;
                       cmd.Parameters.Add("@VarIdDirTree", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdDirTree"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);

                       // The connection is already open, so Fill leaves it open; disposing the
                       // adapter does not close it, which is left to the outer using and the
                       // finally block.
                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                           {
                               sqlAdapter.Fill(reVal);
                           }
                   }
               }
               return reVal;
           }
   
           catch (Exception e)
           {
               // Callers must test for null before touching Rows, because a failure yields null
               // and not an empty table.
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }
      



       /// <summary>
       /// Returns every signing-certificate entry stored for one account: its id, certificate,
       /// token PIN and note. The table is empty when the account has none and null on error.
       /// </summary>
       public static DataTable AccListSignet_Select(object VarIdAcc, out string VarStrErr)
       {
           DataTable reVal = new DataTable("AccListSignet_Select"); VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // Only the five listed columns come back, so code reading the table by
                       // column name depends on these exact names.
                       cmd.CommandText = @"SELECT [IdAccLS],[IdAcc],[X509CertSignet],[PinToken],[Note]
                                                FROM [dbo].[AccListSignet] 
                                                where [dbo].[AccListSignet].[IdAcc]=@VarIdAcc";
                       cmd.CommandType = CommandType.Text;
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);

                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                       {
                           sqlAdapter.Fill(reVal);
                       }
                   }
               }
               return reVal;
           }

           catch (Exception e)
           {
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }

       /// <summary>
       /// Lists the groups that one account belongs to, joining each group with its membership row
       /// so both ids and both GUID and version pairs come back together.
       /// </summary>
       public static DataTable AccGrList_Select(object VarIdAcc, out string VarStrErr)
       {
           DataTable reVal = new DataTable("AccGrList_Select"); VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // The inner join drops memberships whose group row is missing. The IsDelete
                       // filter keeps rows where it is NULL or 0, so only a non-zero flag hides a
                       // membership.
                       cmd.CommandText = @"SELECT [dbo].[AccGroup].[IdAccGr],[dbo].[AccGroup].[NameAccGr],[dbo].[AccGroup].[GuidAccGr],[dbo].[AccGroup].[VerAccGr],[IdAccGrList],[dbo].[AccGrList].[IdAcc],[GuidAccGrList],[VerAccGrList]
                                                FROM [dbo].[AccGroup] 
                                                inner join [dbo].[AccGrList] on [dbo].[AccGrList].[IdAccGr]=[dbo].[AccGroup].[IdAccGr] 
                                                where [dbo].[AccGrList].[IdAcc]=@VarIdAcc and ([IsDelete] is null or [IsDelete]=0)";
                       cmd.CommandType = CommandType.Text;
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);

                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                       {
                           sqlAdapter.Fill(reVal);
                       }
                   }
               }
               return reVal;
           }

           catch (Exception e)
           {
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }


       /// <summary>
       /// Returns all licence rows of one account, with their start and end dates, GUID, version,
       /// licence data and note. No date filter is applied, so expired licences are included.
       /// </summary>
       public static DataTable AccLicen_Select(object VarIdAcc, out string VarStrErr)
       {
           DataTable reVal = new DataTable("AccLicen_Select"); VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // Columns are listed by name, so the returned table always has these eight
                       // columns in this order, even when no row matches.
                       cmd.CommandText = @"SELECT [IdAccLicen]
                                                          ,[DateLicBeg]
                                                          ,[DateLicEnd]
                                                          ,[IdAcc]
                                                          ,[GuidLic]
                                                          ,[VerLic]
                                                          ,[Licen]
                                                          ,[NoteLic]
                                                FROM [dbo].[AccLicen] 
                                                where [IdAcc]=@VarIdAcc";
                       cmd.CommandType = CommandType.Text;
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);

                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                       {
                           sqlAdapter.Fill(reVal);
                       }
                   }
               }
               return reVal;
           }

           catch (Exception e)
           {
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }

       /// <summary>
       /// RowChanging handler used only by MessageHead_Select. It adds four Object-typed display
       /// columns on first use, then sets a status icon, a paperclip-style icon and numeric sort
       /// keys on each committed row from the static lists VarStatusMes and VarImageIsAtt.
       /// </summary>
       private static void MessageHead_Select_RowChanging(object sender, DataRowChangeEventArgs VarNewRow)
       {
           try
           {
               // With the adapter's default AcceptChangesDuringFill, Fill commits each loaded row
               // and so raises RowChanging with Action Commit. Add, Change and other actions are
               // skipped, but a later AcceptChanges on the table by a caller runs this block
               // again.
               if (VarNewRow.Action == DataRowAction.Commit)
               {
                   // Each column is added only if absent, so the first committed row creates them
                   // and later rows reuse them. The sort columns hold numbers so a grid can order
                   // rows by icon.
                   if (((DataTable)sender).Columns.IndexOf("IsAttEDImage") == -1)
                   {
                       DataColumn d = new DataColumn("IsAttEDImage", typeof(Object));
                       ((DataTable)sender).Columns.Add(d);
                       ((DataTable)sender).AcceptChanges();
                   }
                   if (((DataTable)sender).Columns.IndexOf("ImageStatusED") == -1)
                   {
                       DataColumn d1 = new DataColumn("ImageStatusED", typeof(Object));
                       ((DataTable)sender).Columns.Add(d1);
                       ((DataTable)sender).AcceptChanges();
                   }

                   if (((DataTable)sender).Columns.IndexOf("SortImageStatusED") == -1)
                   {
                       DataColumn d2 = new DataColumn("SortImageStatusED", typeof(Object));
                       ((DataTable)sender).Columns.Add(d2);
                       ((DataTable)sender).AcceptChanges();
                   }

                   if (((DataTable)sender).Columns.IndexOf("SortIsAttEDImage") == -1)
                   {
                       DataColumn d3 = new DataColumn("SortIsAttEDImage", typeof(Object));
                       ((DataTable)sender).Columns.Add(d3);
                       ((DataTable)sender).AcceptChanges();
                   }

                   // A row without its own IdGlobalRef falls back to IdDirTree. For example,
                   // IdGlobalRef DBNull and IdDirTree 3 gives "3", case 3, Images[8] and sort 8.
                   // If both are DBNull the string is empty, Convert.ToInt32 throws and the catch
                   // below takes over.
                   string IdGlobalRef = (VarNewRow.Row["IdGlobalRef"] == System.DBNull.Value ? VarNewRow.Row["IdDirTree"] : VarNewRow.Row["IdGlobalRef"]).ToString();
                   // With no status list, the status columns stay unset, but the attachment icons
                   // below are still assigned.
                   if (VarStatusMes != null)
                       switch (Convert.ToInt32(IdGlobalRef))
                       {
                           // Each case stores the same number as the image index and as the sort
                           // key, so sorting on SortImageStatusED groups rows by icon: 1→4, 2→7,
                           // 3→8, 4→5, 5→9.
                           case 1:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[4];
                                   VarNewRow.Row["SortImageStatusED"] = 4;
                                   break;
                               }
                           case 2:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[7];
                                   VarNewRow.Row["SortImageStatusED"] = 7;
                                   break;
                               }
                           case 3:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[8];
                                   VarNewRow.Row["SortImageStatusED"] = 8;
                                   break;
                               }
                           case 4:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[5];
                                   VarNewRow.Row["SortImageStatusED"] = 5;
                                   break;
                               }
                           case 5:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[9];
                                   VarNewRow.Row["SortImageStatusED"] = 9;
                                   break;
                               }
                           // Any other value, including a negative one or a value above 5, gets
                           // image 0 and sort 0; the status list must hold at least ten images for
                           // the cases above.
                           default:
                               {
                                   VarNewRow.Row["ImageStatusED"] = VarStatusMes.Images[0];
                                   VarNewRow.Row["SortImageStatusED"] = 0;
                                   break;
                               }
                       }

                   // A positive receive-error count overrides the attachment state and shows image
                   // 2. The sort key still reflects attachments: 0 when IdAt is set, 1 when it is
                   // DBNull.
                   if (VarNewRow.Row["CountErrReciev"] != DBNull.Value && Convert.ToInt32(VarNewRow.Row["CountErrReciev"])>0)
                   {
                       VarNewRow.Row["IsAttEDImage"] = VarImageIsAtt.Images[2];
                       // This sort key follows the same rule as the branches below, so error rows
                       // sort together with the rows that share their attachment state.
                       if (VarNewRow.Row["IdAt"] != DBNull.Value)
                           VarNewRow.Row["SortIsAttEDImage"] = 0;
                       else
                           VarNewRow.Row["SortIsAttEDImage"] = 1;
                       
                   }
                       
                   else if (VarNewRow.Row["IdAt"] != DBNull.Value)
                   {
                       VarNewRow.Row["IsAttEDImage"] = VarImageIsAtt.Images[0];
                       VarNewRow.Row["SortIsAttEDImage"] = 0;
                   }
                       
                   else
                   {
                       VarNewRow.Row["IsAttEDImage"] = VarImageIsAtt.Images[1];
                       VarNewRow.Row["SortIsAttEDImage"] = 1;
                   }
                       
               }
           }
           catch
           {
               // Any failure, such as a bad id string or a missing column, is swallowed so Fill
               // goes on to the next row; the row just shows image 2, and its status columns may
               // remain unset.
               VarNewRow.Row["IsAttEDImage"] = VarImageIsAtt.Images[2];
           }
       }

       /// <summary>
       /// Loads message headers for a folder and date range through [dbo].[MessageHead_Select],
       /// optionally narrowed to one account or one header id. When image lists are passed, each
       /// row also gets the icon and sort columns filled by MessageHead_Select_RowChanging.
       /// </summary>
       public static DataTable MessageHead_Select(object VarIdDirTree, object VarDateBeg, object VarDateEnd, out string VarStrErr, object VarIdAcc=null, object VarIdMesHead = null, ImageList VarImageIsAtt = null, ImageList VarStatusMes = null)
       {
           // The lists go into static fields that the handler reads, so each call overwrites them,
           // and a table loaded earlier uses the lists of the latest call whenever its rows are
           // committed again.
           CSqlQuery.VarImageIsAtt = VarImageIsAtt;
           CSqlQuery.VarStatusMes = VarStatusMes;
           DataTable reVal = new DataTable("MessageHead_Select"); 
           // The handler must be attached before Fill, because it works as rows are committed
           // during the load; without VarImageIsAtt no handler is attached and the table has no
           // display columns.
           if (CSqlQuery.VarImageIsAtt != null)
               reVal.RowChanging += MessageHead_Select_RowChanging;
           VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               
               
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       // The timeout is 180 seconds instead of SqlCommand's default of 30, so
                       // large ranges can finish before the command fails.
                       cmd.CommandTimeout =180;
                       cmd.CommandText = "[dbo].[MessageHead_Select]";
                       cmd.CommandType = CommandType.StoredProcedure;
                       // The optional arguments default to null and are still sent; how an empty
                       // header, account or date filter is treated is left to the procedure.
                       cmd.Parameters.Add("@VarIdMesHead", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdMesHead"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdDirTree", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdDirTree"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, System.DBNull.Value);
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDateBeg", System.Data.SqlDbType.DateTime);
                       cmd.Parameters["@VarDateBeg"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDateBeg"].Value = GlobalFunction.IsValue(VarDateBeg, System.DBNull.Value);
                       cmd.Parameters.Add("@VarDateEnd", System.Data.SqlDbType.DateTime);
                       cmd.Parameters["@VarDateEnd"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarDateEnd"].Value = GlobalFunction.IsValue(VarDateEnd, System.DBNull.Value);
                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                       {
                           sqlAdapter.Fill(reVal);
                       }
                   }
               }
               return reVal;
           }

           catch (Exception e)
           {
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }

       /// <summary>
       /// Returns message headers of one account that are in folders 1, 3 or 4 and have a receiver
       /// row with IdStatusMes 3, with the folder's IdGlobalRef added to each row.
       /// </summary>
       public static DataTable StatusMessageSender_Select(object VarIdAcc, out string VarStrErr)
       {
           DataTable reVal = new DataTable("StatusMessageSender_Select"); VarStrErr = string.Empty; SqlConnection connection = null;
           try
           {
               using (connection = new SqlConnection(GlobalVariable.StrConnect))
               {
                   connection.Open();
                   using (SqlCommand cmd = connection.CreateCommand())
                   {
                       cmd.CommandText = @"SELECT [dbo].[MessageHead].[IdMesHead]
                                              ,[MessageCMS]
                                              ,[IdTypeMes]
                                              ,[DateClient]
                                              ,[dbo].[MessageHead].[IdAcc]
                                              ,[dbo].[MessageHead].[IdDirTree]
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
                                              ,[dbo].[DirTree].[IdGlobalRef]
                                          FROM [dbo].[MessageHead]
                                          inner join [dbo].[MesRecievers] on [dbo].[MesRecievers].[IdMesHead]=[dbo].[MessageHead].[IdMesHead]
                                          inner join [dbo].[DirTree] on [dbo].[DirTree].[IdDirTree]=[dbo].[MessageHead].[IdDirTree]
                                          where ([dbo].[DirTree].[IdGlobalRef] in (1,3,4) or [dbo].[DirTree].[IdDirTree] in (1,3,4)) and [dbo].[MessageHead].[IdAcc]=@VarIdAcc and [IdStatusMes] = 3";
                       // The inner join with MesRecievers gives one row per matching receiver, so
                       // a message with several receivers at status 3 appears several times. The
                       // folder test on IdGlobalRef or IdDirTree mirrors the fallback used in
                       // MessageHead_Select_RowChanging.
                       cmd.CommandType = CommandType.Text;
                       cmd.Parameters.Add("@VarIdAcc", System.Data.SqlDbType.BigInt);
                       cmd.Parameters["@VarIdAcc"].Direction = System.Data.ParameterDirection.Input;
                       cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, System.DBNull.Value);

                       using (SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmd))
                       {
                           sqlAdapter.Fill(reVal);
                       }
                   }
               }
               return reVal;
           }

           catch (Exception e)
           {
               reVal = null;
               VarStrErr = e.Message;
               return reVal;
           }
           finally
           {
               // Следует удостоверится что соединение закрыто 
               if (connection != null)
                   connection.Close();
           }
       }


      
    }
}
