/*
 * Static SQL Server write routines of the partial CSqlQuery class for message records: renaming a
 * DocTree folder, updating a message's server date, folder and receiver status, flagging one
 * attachment as loaded, and inserting a whole message with its receivers, attachments and
 * signatures. Each method opens its own connection from GlobalVariable.StrConnect and builds a
 * parameterized command. Every argument is passed through GlobalFunction.IsValue, with
 * DBNull.Value as the second argument. Failures do not throw to the caller: they come back as
 * false or null, with error text in the out string. Message_Create runs all its inserts in one
 * transaction and writes the new identities back into the caller's DataRows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using DataClasses;
using System.Xml.XPath;

namespace DataClasses
{
    public partial class CSqlQuery
    {
        /// <summary>
        /// Renames a DocTree node by overwriting NameDir on the row whose IdDocTree equals
        /// VarIdDirTree. Returns true once the statement has run, even if no row had that id,
        /// because the affected-row count from ExecuteNonQuery is not checked. On any exception,
        /// including a failed Open, it returns false with the exception message in VarStrErr.
        /// </summary>
        public static bool ReNameDirDoc_Update(uint VarIdDirTree, object VarNameDir, out string VarStrErr)
        {
            // VarStrErr must be assigned on every path as an out parameter; starting it empty
            // means a true result always pairs with an empty error string.
            VarStrErr = string.Empty;
            // Declared outside the try so the finally block can still reach the connection after
            // the using block ends or an exception is thrown.
            SqlConnection SqlConn = null;
            try
            {
                // The using disposes the connection when the block ends, and the finally below
                // calls Close as well, so the connection is released whether the update succeeds
                // or throws.
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();
                    using (SqlCommand CmdQuery = SqlConn.CreateCommand())
                    {
                        // Values travel as parameters and are not spliced into the SQL text, so a
                        // folder name containing quotes or brackets is stored as given.
                        CmdQuery.CommandText = "UPDATE [dbo].[DocTree] SET [NameDir]=@VarNameDir WHERE [IdDocTree]=@VarIdDocTree;";
                        CmdQuery.CommandType = CommandType.Text;
                        // The uint id is sent as BigInt, which holds the whole uint range, 0 to
                        // 4294967295.
                        CmdQuery.Parameters.Add("@VarIdDocTree", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdDocTree"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdDocTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        CmdQuery.Parameters.Add("@VarNameDir", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarNameDir"].Direction = ParameterDirection.Input;
                        // VarNameDir is typed object, so whatever GlobalFunction.IsValue returns
                        // for it becomes the NVarChar parameter value.
                        CmdQuery.Parameters["@VarNameDir"].Value = GlobalFunction.IsValue(VarNameDir, DBNull.Value);
                        CmdQuery.ExecuteNonQuery();
                    }
                }

                // Reached only after ExecuteNonQuery completes; the finally block runs afterwards
                // but does not change the returned value.
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept here, while Message_Create also reports the
                // exception type and stack trace.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (SqlConn != null) SqlConn.Close();
            }

        }

        /// <summary>
        /// Updates a message in two tables with one batch. The MessageHead row gets new LogHistED
        /// bytes, DateServer and folder id, and every MesRecievers row of that message gets the
        /// same IdStatusMes. For example, a message with three receivers ends with all three
        /// receiver rows set to VarIdStatusMes. Returns true when the batch has run, false with the
        /// exception message otherwise.
        /// </summary>
        public static bool SetDateServerStatusMes_Update(byte[] VarLogHistED, uint VarIdMesHead, object VarDateServer, uint VarIdDirTree, uint VarIdStatusMes, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            // Same connection pattern as ReNameDirDoc_Update: it is declared here so that finally
            // can close it.
            SqlConnection SqlConn = null;

            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();
                    using (SqlCommand CmdQuery = SqlConn.CreateCommand())
                    {
                        // Both statements use @VarIdMesHead, so one parameter value keys the head
                        // row and its receiver rows. The statements run in the order written.
                        CmdQuery.CommandText = "UPDATE [dbo].[MessageHead] SET [LogHistED]=@VarLogHistED, [DateServer]=@VarDateServer," +
                            @"[IdDirTree]=@VarIdDirTree WHERE [IdMesHead]=@VarIdMesHead; UPDATE [dbo].[MesRecievers] SET [IdStatusMes]=@VarIdStatusMes" +
                                              " WHERE [IdMesHead]=@VarIdMesHead;";
                        CmdQuery.CommandType = CommandType.Text;
                        CmdQuery.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        CmdQuery.Parameters.Add("@VarDateServer", SqlDbType.DateTime);
                        CmdQuery.Parameters["@VarDateServer"].Direction = ParameterDirection.Input;
                        // VarDateServer is an object bound as DateTime. The provider converts it
                        // when the command executes, so a value that cannot be converted raises an
                        // exception there and the method returns false.
                        CmdQuery.Parameters["@VarDateServer"].Value = GlobalFunction.IsValue(VarDateServer, DBNull.Value);
                        CmdQuery.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        // IdStatusMes is written to the receiver rows only, not to MessageHead.
                        CmdQuery.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);
                        CmdQuery.Parameters.Add("@VarLogHistED", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarLogHistED"].Direction = ParameterDirection.Input;
                        // The byte array is sent whole, and its length decides how many bytes are
                        // stored.
                        CmdQuery.Parameters["@VarLogHistED"].Value = GlobalFunction.IsValue(VarLogHistED, DBNull.Value);
                        // One round trip runs both UPDATE statements. Row counts are ignored, so
                        // an unknown IdMesHead still yields true.
                        CmdQuery.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (SqlConn != null) SqlConn.Close();
            }
        }

        /// <summary>
        /// Sets IsLoad on an attachment, matching on both the message id and the attachment's
        /// AtGuid, so attachments with the same guid on other messages are left alone. Returns true
        /// when the update has run, false with the exception message otherwise.
        /// </summary>
        public static bool SetIsLoadAtt_Update(uint VarIdMesHead, string VarAtGuid, int VarIsLoad, out string VarStrErr)
        {
            VarStrErr = string.Empty;
            SqlConnection SqlConn = null;

            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();
                    using (SqlCommand CmdQuery = SqlConn.CreateCommand())
                    {
                        // If several rows of the same message share the AtGuid, all of them are
                        // updated. If none match, nothing changes and true is still returned.
                        CmdQuery.CommandText = "UPDATE [dbo].[Attachments] SET [IsLoad]=@VarIsLoad WHERE [IdMesHead]=@VarIdMesHead and [AtGuid]=@VarAtGuid;";
                        CmdQuery.CommandType = CommandType.Text;
                        CmdQuery.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        // AtGuid is compared as text, so the string must match the stored value
                        // under the column's collation.
                        CmdQuery.Parameters.Add("@VarAtGuid", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarAtGuid"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarAtGuid"].Value = GlobalFunction.IsValue(VarAtGuid, DBNull.Value);
                        // Bound as Int here, while Message_Create binds IsLoad as SmallInt.
                        CmdQuery.Parameters.Add("@VarIsLoad", SqlDbType.Int);
                        CmdQuery.Parameters["@VarIsLoad"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIsLoad"].Value = GlobalFunction.IsValue(VarIsLoad, DBNull.Value);
                        CmdQuery.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (SqlConn != null) SqlConn.Close();
            }

        }

        /// <summary>
        /// Inserts a MessageHead row, then under the same transaction one MesRecievers row per
        /// receiver DataRow, one Attachments row per attachment DataRow and one SignLetters row per
        /// signature DataRow. Any of the three collections may be null to skip that table. Returns
        /// a list of four List&lt;uint&gt;: index 0 holds the head id, 1 the receiver ids, 2 the
        /// attachment ids and 3 the signature ids, each in input-row order. On failure it returns
        /// null, and VarStrErr carries the message, the step, the exception type and the stack
        /// trace.
        /// </summary>
        public static List<object> Message_Create(byte[] VarLogHistED, object VarTopic, object VarPostLetters, object VarMessageCMS, uint? VarIdTypeMes, object VarDateClient, uint? VarIdAcc, uint? VarIdDirTree, object VarMesGuid, string VarStrReciever, object VarDateServer, DataRowCollection VarAccReciever, DataRowCollection VarAttachments, DataRowCollection VarSignLetters, short VarIsDelivOrder, short VarIsReadOrder, string VarDBVersion, object VarRedirectCMS, out string VarStrErr, object VarIdAccSender = null, object VarHashSignLetMes = null, string VarInputNumED = null, byte[] VarTechInfo = null)
        {
            // t holds the most recent identity converted to uint and is reused for all four
            // tables.
            uint? t = null; VarStrErr = string.Empty; SqlConnection SqlConn = null;
            List<object> retObjArr = new List<object>(); List<uint> retABCIdMesHead = new List<uint>(); List<uint> retABCAccReciever = new List<uint>();
            List<uint> retABCAttachments = new List<uint>(); List<uint> retABCSignLetters = new List<uint>();
            // The four id lists are placed in retObjArr before anything is inserted, so the Add
            // calls further down fill the returned structure through these same references.
            retObjArr.Add(retABCIdMesHead); retObjArr.Add(retABCAccReciever); retObjArr.Add(retABCAttachments); retObjArr.Add(retABCSignLetters);
            // retErrTrace names the step in progress and is appended to VarStrErr, so an error
            // tells which table's insert, or which identity read, failed.
            string retErrTrace = string.Empty;
            try
            {
                using (SqlConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    SqlConn.Open();
                    // The transaction starts right after Open and is attached to the command
                    // below. Every statement on this connection must carry it, because SqlClient
                    // refuses to execute a command without its Transaction set while the
                    // connection has a pending local transaction.
                    SqlTransaction SqlTran = SqlConn.BeginTransaction();
                    using (SqlCommand CmdQuery = SqlConn.CreateCommand())

                    {
                        CmdQuery.Transaction = SqlTran;
                        CmdQuery.CommandType = CommandType.Text;
                        // The limit is 210 seconds per statement. It covers the head insert and
                        // every child insert, because the same command object is reused.
                        CmdQuery.CommandTimeout = 210;
                        // Set before the insert so that a failing head insert is reported with
                        // this label.
                        retErrTrace = "INSERT INTO [dbo].[MessageHead]";

                        // SCOPE_IDENTITY runs in the same batch as the INSERT, so it returns the
                        // id generated by this insert and not one generated in another scope such
                        // as a trigger.
                        CmdQuery.CommandText = "INSERT INTO [dbo].[MessageHead] ([Topic], [PostLetters],[MessageCMS],[IdTypeMes],[DateClient],[IdAcc],[IdDirTree],[MesGuid],[StrReciever],[DateServer],[IdAccSender],[HashSignLet],[IsDelivOrder],[IsReadOrder],[DBVersion],[RedirectCMS],[InputNumED],[LogHistED],[TechInfo]) VALUES " +
                        "(@VarTopic, @VarPostLetters, @VarMessageCMS, @VarIdTypeMes, @VarDateClient, @VarIdAcc, @VarIdDirTree, @VarMesGuid, @VarStrReciever, @VarDateServer, @VarIdAccSender, @VarHashSignLet, @VarIsDelivOrder, @VarIsReadOrder, @VarDBVersion, @VarRedirectCMS, @VarInputNumED, @VarLogHistED, @VarTechInfo); SET @VarReturnId=SCOPE_IDENTITY();";

                        // The optional arguments VarInputNumED, VarIdAccSender, VarHashSignLetMes
                        // and VarTechInfo default to null but are still bound through IsValue like
                        // every other value.
                        CmdQuery.Parameters.Add("@VarInputNumED", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarInputNumED"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarInputNumED"].Value = GlobalFunction.IsValue(VarInputNumED, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarTopic", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarTopic"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarTopic"].Value = GlobalFunction.IsValue(VarTopic, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarPostLetters", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarPostLetters"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarPostLetters"].Value = GlobalFunction.IsValue(VarPostLetters, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarMessageCMS", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarMessageCMS"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarMessageCMS"].Value = GlobalFunction.IsValue(VarMessageCMS, DBNull.Value);

                        // VarIdTypeMes, VarIdAcc and VarIdDirTree are nullable uints, so a null
                        // value reaches IsValue in the same way a null object argument does.
                        CmdQuery.Parameters.Add("@VarIdTypeMes", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdTypeMes"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdTypeMes"].Value = GlobalFunction.IsValue(VarIdTypeMes, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarDateClient", SqlDbType.DateTime);
                        CmdQuery.Parameters["@VarDateClient"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarDateClient"].Value = GlobalFunction.IsValue(VarDateClient, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarStrReciever", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarStrReciever"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarStrReciever"].Value = GlobalFunction.IsValue(VarStrReciever, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarDateServer", SqlDbType.DateTime);
                        CmdQuery.Parameters["@VarDateServer"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarDateServer"].Value = GlobalFunction.IsValue(VarDateServer, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarIdAccSender", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarIdAccSender"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIdAccSender"].Value = GlobalFunction.IsValue(VarIdAccSender, DBNull.Value);

                        // The head row's HashSignLet comes from the VarHashSignLetMes argument.
                        // Each attachment binds its own HashSignLet further down.
                        CmdQuery.Parameters.Add("@VarHashSignLet", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarHashSignLet"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarHashSignLet"].Value = GlobalFunction.IsValue(VarHashSignLetMes, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarIsDelivOrder", SqlDbType.SmallInt);
                        CmdQuery.Parameters["@VarIsDelivOrder"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIsDelivOrder"].Value = GlobalFunction.IsValue(VarIsDelivOrder, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarIsReadOrder", SqlDbType.SmallInt);
                        CmdQuery.Parameters["@VarIsReadOrder"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarIsReadOrder"].Value = GlobalFunction.IsValue(VarIsReadOrder, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarDBVersion", SqlDbType.NVarChar);
                        CmdQuery.Parameters["@VarDBVersion"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarDBVersion"].Value = GlobalFunction.IsValue(VarDBVersion, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarRedirectCMS", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarRedirectCMS"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarRedirectCMS"].Value = GlobalFunction.IsValue(VarRedirectCMS, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarLogHistED", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarLogHistED"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarLogHistED"].Value = GlobalFunction.IsValue(VarLogHistED, DBNull.Value);

                        CmdQuery.Parameters.Add("@VarTechInfo", SqlDbType.VarBinary);
                        CmdQuery.Parameters["@VarTechInfo"].Direction = ParameterDirection.Input;
                        CmdQuery.Parameters["@VarTechInfo"].Value = GlobalFunction.IsValue(VarTechInfo, DBNull.Value);

                        // This output parameter receives the SCOPE_IDENTITY value from the SET
                        // statement and is read right after ExecuteNonQuery.
                        CmdQuery.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                        CmdQuery.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                        CmdQuery.ExecuteNonQuery();
                        // From here on, a failure lies in reading or converting the returned
                        // identity, not in the INSERT itself.
                        retErrTrace = "[dbo].[MessageHead] : @VarReturnId";
                        // DBNull means SCOPE_IDENTITY found no identity. In that case the id list
                        // stays empty, all child inserts are skipped, the transaction still
                        // commits the head row, and four empty lists are returned.
                        if (CmdQuery.Parameters["@VarReturnId"].Value != DBNull.Value)
                        {
                            // Convert.ToUInt32 throws OverflowException if the identity is above
                            // uint.MaxValue, for example 4294967296. That lands in the catch block
                            // and the method returns null; the uncommitted insert is rolled back.
                            t = Convert.ToUInt32(CmdQuery.Parameters["@VarReturnId"].Value);
                            // The head id sits at index 0 of the first list, and every child loop
                            // reads it from there.
                            retABCIdMesHead.Add(Convert.ToUInt32(t));
                        }

                        // Child rows need a parent id, so receivers, attachments and signatures
                        // are inserted only when the head insert produced one.
                        if (retABCIdMesHead.Count > 0)
                        {
                            uint CurIdMesHead = retABCIdMesHead[0];

                            // An identity of 0 is treated like no id: the child inserts are
                            // skipped and the head row still commits.
                            if (CurIdMesHead > 0)
                            {
                                if (VarAccReciever != null)
                                {
                                    CmdQuery.CommandText = "INSERT INTO [dbo].[MesRecievers] ([IdMesHead],[IdAccReciever],[DateRecieve],[IdStatusMes])\r\n" +
                                             "VALUES (@VarIdMesHead,@VarIdAccReciever,@VarDateRecieve,@VarIdStatusMes); set @VarReturnId=SCOPE_IDENTITY();";
                                    // Clear removes the head insert's parameters so that the
                                    // collection holds only what this statement uses.
                                    CmdQuery.Parameters.Clear();
                                    // Parameters are declared once before the loop and only their
                                    // Values change per row, so a single command serves every
                                    // receiver.
                                    CmdQuery.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarIdAccReciever", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarIdAccReciever"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarDateRecieve", SqlDbType.DateTime);
                                    CmdQuery.Parameters["@VarDateRecieve"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                                    // The output parameter is added again after Clear. Each
                                    // ExecuteNonQuery overwrites its value with the id of the row
                                    // just inserted.
                                    CmdQuery.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                                    // Each insert runs as its own statement inside the method's
                                    // transaction. If row i fails, the head row and rows 0..i-1
                                    // are rolled back and the method returns null.
                                    for (int i = 0; i < VarAccReciever.Count; i++)
                                    {
                                        retErrTrace = "INSERT INTO [dbo].[MesRecievers]";
                                        // Every receiver row points at the same head id, taken
                                        // from index 0.
                                        CmdQuery.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(Convert.ToUInt32(retABCIdMesHead[0]), DBNull.Value);
                                        // Reads the IdAccReciever, DateRecieve and IdStatusMes
                                        // columns by name. A DataRow without such a column throws,
                                        // which ends in the catch block and returns null.
                                        CmdQuery.Parameters["@VarIdAccReciever"].Value = GlobalFunction.IsValue(VarAccReciever[i]["IdAccReciever"], DBNull.Value);
                                        CmdQuery.Parameters["@VarDateRecieve"].Value = GlobalFunction.IsValue(VarAccReciever[i]["DateRecieve"], DBNull.Value);
                                        CmdQuery.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarAccReciever[i]["IdStatusMes"], DBNull.Value);

                                        CmdQuery.ExecuteNonQuery();
                                        retErrTrace = "[dbo].[MesRecievers] : @VarReturnId";
                                        // Ids are added only when an identity came back, so the
                                        // receiver id list can be shorter than VarAccReciever and
                                        // then no longer matches it index for index.
                                        if (CmdQuery.Parameters["@VarReturnId"].Value != DBNull.Value)
                                        {
                                            t = Convert.ToUInt32(CmdQuery.Parameters["@VarReturnId"].Value);
                                            retABCAccReciever.Add(Convert.ToUInt32(t));
                                    // Writes the new id into the caller's DataRow column IdMes, so
                                    // the caller sees it through the same row object; the row's
                                    // table must have that column. This write stays in the DataRow
                                    // even if a later insert fails and the method returns null.
                                    VarAccReciever[i]["IdMes"] = CmdQuery.Parameters["@VarReturnId"].Value;
                                        }
                                    }

                                }

                                // Attachments are inserted after receivers, so a receiver failure
                                // stops the method before any attachment is written.
                                if (VarAttachments != null)
                                {
                                    // Eight columns are written per attachment, and SCOPE_IDENTITY
                                    // is again read through the output parameter.
                                    CmdQuery.CommandText = "INSERT INTO [dbo].[Attachments] ([IdMesHead],[Path],[NameFile],[IsLoad],[AtGuid],[ClientKey],[HashSignLet],[AtEncriptedHash])\r\n" +
                                                           "VALUES (@VarIdMesHead,@VarPath,@VarNameFile,@VarIsLoad,@VarAtGuid,@VarClientKey,@VarHashSignLet,@VarAtEncriptedHash); set @VarReturnId=SCOPE_IDENTITY();";
                                    CmdQuery.Parameters.Clear();
                                    CmdQuery.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarPath", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarPath"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarNameFile", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarNameFile"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarIsLoad", SqlDbType.SmallInt);
                                    CmdQuery.Parameters["@VarIsLoad"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarAtGuid", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarAtGuid"].Direction = ParameterDirection.Input;
                                    // ClientKey, HashSignLet and AtEncriptedHash are bound as
                                    // VarBinary, and each row's bytes are sent whole.
                                    CmdQuery.Parameters.Add("@VarClientKey", SqlDbType.VarBinary);
                                    CmdQuery.Parameters["@VarClientKey"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarHashSignLet", SqlDbType.VarBinary);
                                    CmdQuery.Parameters["@VarHashSignLet"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarAtEncriptedHash", SqlDbType.VarBinary);
                                    CmdQuery.Parameters["@VarAtEncriptedHash"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                                    for (int j = 0; j < VarAttachments.Count; j++)
                                    {
                                        retErrTrace = "INSERT INTO [dbo].[Attachments]";
                                        // Every attachment row gets the same head id.
                                        CmdQuery.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(Convert.ToUInt32(retABCIdMesHead[0]), DBNull.Value);
                                        // The attachment rows must contain the columns Path,
                                        // NameFile, IsLoad, AtGuid, ClientKey, HashSignLet and
                                        // AtEncriptedHash, or the indexer throws and the method
                                        // returns null.
                                        CmdQuery.Parameters["@VarPath"].Value = GlobalFunction.IsValue(VarAttachments[j]["Path"], DBNull.Value);
                                        CmdQuery.Parameters["@VarNameFile"].Value = GlobalFunction.IsValue(VarAttachments[j]["NameFile"], DBNull.Value);
                                        CmdQuery.Parameters["@VarIsLoad"].Value = GlobalFunction.IsValue(VarAttachments[j]["IsLoad"], DBNull.Value);
                                        CmdQuery.Parameters["@VarAtGuid"].Value = GlobalFunction.IsValue(VarAttachments[j]["AtGuid"], DBNull.Value);
                                        CmdQuery.Parameters["@VarClientKey"].Value = GlobalFunction.IsValue(VarAttachments[j]["ClientKey"], DBNull.Value);
                                        CmdQuery.Parameters["@VarHashSignLet"].Value = GlobalFunction.IsValue(VarAttachments[j]["HashSignLet"], DBNull.Value);
                                        CmdQuery.Parameters["@VarAtEncriptedHash"].Value = GlobalFunction.IsValue(VarAttachments[j]["AtEncriptedHash"], DBNull.Value);

                                        CmdQuery.ExecuteNonQuery();
                                        retErrTrace = "[dbo].[Attachments] : @VarReturnId";
                                        if (CmdQuery.Parameters["@VarReturnId"].Value != DBNull.Value)
                                        {
                                            t = Convert.ToUInt32(CmdQuery.Parameters["@VarReturnId"].Value);
                                            retABCAttachments.Add(Convert.ToUInt32(t));
                                            // The new attachment id goes into the row's IdAt
                                            // column, the same way receiver rows get IdMes.
                                            VarAttachments[j]["IdAt"] = CmdQuery.Parameters["@VarReturnId"].Value;
                                        }
                                    }
                                }

                                // Signature rows are inserted last. If all three collections are
                                // null, the transaction holds only the head insert.
                                if (VarSignLetters != null)
                                {
                                    CmdQuery.CommandText = "INSERT INTO [dbo].[SignLetters] ([Certificate],[CN],[SERIALNUMBER],[IdMesHead],[IsMainSignLet],[Timestamp],[StrOCSPStatusCertificate])\r\n" +
                                                           "VALUES (@VarCertificate,@VarCN,@VarSERIALNUMBER,@VarIdMesHead,@VarIsMainSignLet,@VarTimestamp,@VarStrOCSPStatusCertificate); set @VarReturnId=SCOPE_IDENTITY();";
                                    // Clear again replaces the attachment parameters with the
                                    // seven needed for a signature row plus the output parameter.
                                    CmdQuery.Parameters.Clear();

                                    CmdQuery.Parameters.Add("@VarCertificate", SqlDbType.VarBinary);
                                    CmdQuery.Parameters["@VarCertificate"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarCN", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarCN"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarSERIALNUMBER", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarSERIALNUMBER"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarIsMainSignLet", SqlDbType.SmallInt);
                                    CmdQuery.Parameters["@VarIsMainSignLet"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarTimestamp", SqlDbType.DateTime);
                                    CmdQuery.Parameters["@VarTimestamp"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.Add("@VarStrOCSPStatusCertificate", SqlDbType.NVarChar);
                                    CmdQuery.Parameters["@VarStrOCSPStatusCertificate"].Direction = ParameterDirection.Input;
                                    CmdQuery.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                                    CmdQuery.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;
                                    // Example: two signature rows whose inserts return identities
                                    // 15 and 16 end with retABCSignLetters holding [15, 16], and
                                    // with IdSignLet set to 15 and 16 on those rows.
                                    for (int k = 0; k < VarSignLetters.Count; k++)
                                    {
                                        retErrTrace = "INSERT INTO [dbo].[SignLetters]";
                                        CmdQuery.Parameters["@VarCertificate"].Value = GlobalFunction.IsValue(VarSignLetters[k]["Certificate"], DBNull.Value);
                                        CmdQuery.Parameters["@VarCN"].Value = GlobalFunction.IsValue(VarSignLetters[k]["CN"], DBNull.Value);
                                        CmdQuery.Parameters["@VarSERIALNUMBER"].Value = GlobalFunction.IsValue(VarSignLetters[k]["SERIALNUMBER"], DBNull.Value);
                                        // Every signature row gets the same head id from index 0.
                                        CmdQuery.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(Convert.ToUInt32(retABCIdMesHead[0]), DBNull.Value);
                                        CmdQuery.Parameters["@VarIsMainSignLet"].Value = GlobalFunction.IsValue(VarSignLetters[k]["IsMainSignLet"], DBNull.Value);
                                        CmdQuery.Parameters["@VarTimestamp"].Value = GlobalFunction.IsValue(VarSignLetters[k]["Timestamp"], DBNull.Value);
                                        CmdQuery.Parameters["@VarStrOCSPStatusCertificate"].Value = GlobalFunction.IsValue(VarSignLetters[k]["StrOCSPStatusCertificate"], DBNull.Value);

                                        CmdQuery.ExecuteNonQuery();
                                        retErrTrace = "[dbo].[SignLetters] : @VarReturnId";
                                        if (CmdQuery.Parameters["@VarReturnId"].Value != DBNull.Value)
                                        {
                                            t = Convert.ToUInt32(CmdQuery.Parameters["@VarReturnId"].Value);
                                            retABCSignLetters.Add(Convert.ToUInt32(t));
                                            // The new signature id goes into the row's IdSignLet
                                            // column.
                                            VarSignLetters[k]["IdSignLet"] = CmdQuery.Parameters["@VarReturnId"].Value;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // This is the only commit. Until it runs, a failure anywhere leaves none of
                    // this method's rows committed.
                    SqlTran.Commit();
                }
                // On success the list holds the four id lists in the fixed order: head, receivers,
                // attachments, signatures.
                return retObjArr;
            }
            catch (Exception ex)
            {
                // Example: a missing column in an attachment row produces the exception message,
                // then INSERT INTO [dbo].[Attachments], then System.ArgumentException, then the
                // stack trace, each on its own line.
                VarStrErr = ex.Message + " \r\n" + retErrTrace +
                " \r\n" + ex.GetType().ToString() + (string.IsNullOrEmpty(ex.StackTrace) ? "" : " \r\n" + ex.StackTrace);
                // Failure is signalled by null rather than an empty list, so callers must check
                // for null before indexing the result.
                return null;
            }
            finally
            {
                // Runs after either return statement, closing the connection on success and
                // failure alike.
                if (SqlConn != null) SqlConn.Close();
            }
        }
    }
}
