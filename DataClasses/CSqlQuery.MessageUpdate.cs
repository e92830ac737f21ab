/*
 * Writes edits of a message header and its child rows to SQL Server, and changes stored status
 * values. Each method opens its own connection from GlobalVariable.StrConnect and builds a
 * parameterized command. Each reports failure by returning false with the exception text in
 * VarStrErr, and returns true when no exception occurred. Message_Update uses one command object
 * for four steps in a fixed order. It first updates the MessageHead row, then writes recipient
 * rows, attachment rows and signature rows, clearing the parameter list before each group. The
 * other methods each run a single UPDATE or a single stored procedure, and share no state beyond
 * the connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DataClasses
{
    public partial class CSqlQuery
    {


        //***************Працюємо з повідомленями*************************************************************
        //***************Редагувати повідомлення**************************************************************
        //*********************************************************************************************************

        //Редагуваня повідомлення


        public static bool Message_Update(Int32 VarIsTypeSaveED, Byte[] VarLogHistED, UInt32? VarIdMesHead, Object VarTopic, Object VarPostLetters, Object VarMessageCMS,
        UInt32? VarIdTypeMes, Object VarDateClient, UInt32? VarIdAcc, UInt32? VarIdDirTree, Object VarMesGuid, String VarStrReciever,
        DataRowCollection VarAccReciever, DataRowCollection VarAttachments, DataRowCollection VarSignLetters, Int16 VarIsDelivOrder, Int16 VarIsReadOrder, out String VarStrErr, Object VarHashSignLetMes = null, String VarInputNumED = null, Byte[] VarTechInfo = null)
        {
            // Message_Update returns true when the header update and every child-row statement ran
            // without an exception. It returns false either with VarStrErr set from the exception,
            // or after the id check below. VarIsTypeSaveED equal to 3 switches recipients and
            // signatures to replace mode. Any other value only inserts rows that have no stored id
            // yet.
            VarStrErr = String.Empty;
            // Declared outside the try so the finally block can reach it. It is still null there
            // only when the SqlConnection constructor itself threw.
            SqlConnection DBConn = null;

            // A UInt32? can never be negative, so this rejects only null and 0. For example,
            // VarIdMesHead = 0 shows the message box and returns false without opening a
            // connection, and VarStrErr stays empty.
            if ((VarIdMesHead == null) || (VarIdMesHead < 0x01))
            {
                // This is the one failure path in the file that talks to the user directly.
                // Callers that read only VarStrErr get an empty string for it.
                MessageBox.Show("Відсутній унікальний ідентифікатор ЕД");
                return false;
            }
        

            try
                {
                    // Assigning inside the using header sets the outer DBConn variable, so the
                    // finally block can close the same connection that the using block disposes.
                    using (DBConn = new SqlConnection(GlobalVariable.StrConnect))
                    {
                        DBConn.Open();
                        // One command is reused for the header, recipients, attachments and
                        // signatures. Each later group replaces CommandText and clears or rebuilds
                        // the parameter list before it binds its own values.
                        using (SqlCommand cmd = DBConn.CreateCommand())
                        {


                            cmd.CommandType = CommandType.Text;
                            // All fifteen listed columns are written on every call; no column is
                            // left out when its argument is null. Callers must therefore pass
                            // current values for fields they do not mean to change. Only the row
                            // whose IdMesHead matches is touched.
                            cmd.CommandText = "UPDATE [dbo].[MessageHead] SET [Topic]=@VarTopic, [PostLetters]=@VarPostLetters, [MessageCMS]=@VarMessageCMS,[IdTypeMes]=@VarIdTypeMes,[DateClient]=@VarDateClient,[IdAcc]=@VarIdAcc,[IdDirTree]=@VarIdDirTree,[MesGuid]=@VarMesGuid,[StrReciever]=@VarStrReciever,[HashSignLet]=@VarHashSignLet,[IsDelivOrder]=@VarIsDelivOrder,[IsReadOrder]=@VarIsReadOrder,[InputNumED]=@VarInputNumED,[LogHistED]=@VarLogHistED,[TechInfo]=@VarTechInfo WHERE [IdMesHead]=@VarIdMesHead;";

                        //@VarInputNumED
                        cmd.Parameters.Add("@VarInputNumED", SqlDbType.NVarChar);
                        cmd.Parameters["@VarInputNumED"].Direction = ParameterDirection.Input;
                        // Parameters are added in a different order from their use in the SQL
                        // text. SqlClient binds text-command parameters by name, so the order of
                        // Add calls does not matter here.
                        cmd.Parameters["@VarInputNumED"].Value = GlobalFunction.IsValue(VarInputNumED, DBNull.Value);
                        //@VarIdMesHead
                        cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        // The unsigned 32-bit id is sent as BigInt, so its whole range fits. For
                        // example, 4,294,967,295 is stored without overflow, whereas a 32-bit int
                        // column would not hold it.
                        cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //@VarTopic
                        cmd.Parameters.Add("@VarTopic", SqlDbType.NVarChar);
                        cmd.Parameters["@VarTopic"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarTopic"].Value = GlobalFunction.IsValue(VarTopic, DBNull.Value);
                        //@VarPostLetters
                        cmd.Parameters.Add("@VarPostLetters", SqlDbType.NVarChar);
                        cmd.Parameters["@VarPostLetters"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarPostLetters"].Value = GlobalFunction.IsValue(VarPostLetters, DBNull.Value);
                        //@VarMessageCMS
                        cmd.Parameters.Add("@VarMessageCMS", SqlDbType.VarBinary);
                        cmd.Parameters["@VarMessageCMS"].Direction = ParameterDirection.Input;
                        // VarMessageCMS is typed Object but bound as VarBinary, so whatever the
                        // caller passes is sent as binary data for MessageCMS.
                        cmd.Parameters["@VarMessageCMS"].Value = GlobalFunction.IsValue(VarMessageCMS, DBNull.Value);
                        //@VarIdTypeMes
                        cmd.Parameters.Add("@VarIdTypeMes", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdTypeMes"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdTypeMes"].Value = GlobalFunction.IsValue(VarIdTypeMes, DBNull.Value);
                        //@VarDateClient
                        cmd.Parameters.Add("@VarDateClient", SqlDbType.DateTime);
                        cmd.Parameters["@VarDateClient"].Direction = ParameterDirection.Input;
                        // VarDateClient is also typed Object; it is bound as DateTime for the
                        // DateClient column.
                        cmd.Parameters["@VarDateClient"].Value = GlobalFunction.IsValue(VarDateClient, DBNull.Value);
                        //@VarIdAcc
                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        //@VarIdDirTree
                        cmd.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        //@VarMesGuid
                        cmd.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                        //@VarStrReciever
                        cmd.Parameters.Add("@VarStrReciever", SqlDbType.NVarChar);
                        cmd.Parameters["@VarStrReciever"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarStrReciever"].Value = GlobalFunction.IsValue(VarStrReciever, DBNull.Value);
                        //@HashSignLet
                        cmd.Parameters.Add("@VarHashSignLet", SqlDbType.VarBinary);
                        cmd.Parameters["@VarHashSignLet"].Direction = ParameterDirection.Input;
                        // VarHashSignLetMes defaults to null. Calls that omit it still overwrite
                        // HashSignLet with whatever IsValue returns for null, rather than keeping
                        // the stored hash.
                        cmd.Parameters["@VarHashSignLet"].Value = GlobalFunction.IsValue(VarHashSignLetMes, DBNull.Value);
                        //@VarIsDelivOrder 11
                        cmd.Parameters.Add("@VarIsDelivOrder", SqlDbType.SmallInt);
                        cmd.Parameters["@VarIsDelivOrder"].Direction = ParameterDirection.Input;
                        // VarIsDelivOrder and VarIsReadOrder are non-nullable Int16, so IsValue
                        // always receives a number here, and SmallInt covers the full Int16 range.
                        cmd.Parameters["@VarIsDelivOrder"].Value = GlobalFunction.IsValue(VarIsDelivOrder, DBNull.Value);
                        //@VarIsReadOrder 12
                        cmd.Parameters.Add("@VarIsReadOrder", SqlDbType.SmallInt);
                        cmd.Parameters["@VarIsReadOrder"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIsReadOrder"].Value = GlobalFunction.IsValue(VarIsReadOrder, DBNull.Value);
                        //@VarLogHistED 13
                        cmd.Parameters.Add("@VarLogHistED", SqlDbType.VarBinary);
                        cmd.Parameters["@VarLogHistED"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarLogHistED"].Value = GlobalFunction.IsValue(VarLogHistED, DBNull.Value);
                        //@VarTechInfo
                        cmd.Parameters.Add("@VarTechInfo", SqlDbType.VarBinary);
                        cmd.Parameters["@VarTechInfo"].Direction = ParameterDirection.Input;
                        // VarTechInfo and VarInputNumED are optional like the hash. Leaving them
                        // out still rewrites TechInfo and InputNumED from a null argument.
                        cmd.Parameters["@VarTechInfo"].Value = GlobalFunction.IsValue(VarTechInfo, DBNull.Value);
                        // The rows-affected count is discarded. If no header has this IdMesHead,
                        // nothing changes here, yet the method goes on to write child rows and can
                        // still return true.
                        cmd.ExecuteNonQuery();


                        //Запис у MesRecievers
                        if (VarAccReciever != null)
                        {
                            // The plain INSERT text is kept in a local so it can be restored after
                            // the pass that prepends the DELETE.
                            String StrAccReciever = "INSERT INTO [dbo].[MesRecievers] ([IdMesHead],[IdAccReciever],[DateRecieve],[IdStatusMes])\r\n                                              VALUES (@VarIdMesHead,@VarIdAccReciever,@VarDateRecieve,@VarIdStatusMes);";
                            cmd.CommandText = StrAccReciever;                        

                            // Clearing drops the header parameters. The four recipient parameters
                            // are added once, and only their values change from row to row.
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                            cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@VarIdAccReciever", SqlDbType.BigInt);
                            cmd.Parameters["@VarIdAccReciever"].Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@VarDateRecieve", SqlDbType.DateTime);
                            cmd.Parameters["@VarDateRecieve"].Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                            cmd.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                            

                            // Worked example for save type 3 with two rows: pass 0 runs "DELETE
                            // ...; INSERT ..." with row 0, and pass 1 runs the INSERT alone with
                            // row 1. For another type with IdMes values {5, DBNull}, only row 1 is
                            // inserted. With type 3 and an empty collection, the loop never runs,
                            // so no DELETE is issued and the stored recipients remain.
                            for (int i = 0; i < VarAccReciever.Count; i++)
                            {
                                // For save type 3, the first loop pass puts a DELETE of all
                                // recipients of this header in front of the insert of row 0, so
                                // the list is written anew.
                                if ((VarIsTypeSaveED == 3) && (i == 0))
                                {
                                    // The DELETE and the first INSERT run as one batch and share
                                    // @VarIdMesHead, so the header id bound below also limits the
                                    // delete to this header.
                                    cmd.CommandText = "DELETE FROM [dbo].[MesRecievers] WHERE [IdMesHead]=@VarIdMesHead; " + cmd.CommandText;
                                }
                                // Rows that already carry IdMes are treated as stored and are
                                // skipped, except for save type 3, where every row is inserted again
                                // after the DELETE.
                                if ((VarIsTypeSaveED == 3) || (VarAccReciever[i]["IdMes"] == DBNull.Value))
                                {
                                    // Every inserted recipient row is tied to the header id
                                    // argument, not to any IdMesHead column the DataRow might
                                    // carry.
                                    cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                                    // The recipient id, receive date and status come straight from
                                    // the caller's row and are passed through IsValue with
                                    // DBNull.Value as the fallback argument.
                                    cmd.Parameters["@VarIdAccReciever"].Value = GlobalFunction.IsValue(VarAccReciever[i]["IdAccReciever"], DBNull.Value);
                                    cmd.Parameters["@VarDateRecieve"].Value = GlobalFunction.IsValue(VarAccReciever[i]["DateRecieve"], DBNull.Value);
                                    cmd.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarAccReciever[i]["IdStatusMes"], DBNull.Value);
                                    cmd.ExecuteNonQuery();
                                    // Restoring the INSERT text means rows after the first run
                                    // without the DELETE. For save types other than 3, this
                                    // assignment leaves the text as it already was.
                                    cmd.CommandText = StrAccReciever;
                                }
                            }
                        }

                        //Запис у Attachments
                        if (VarAttachments != null)
                        {
                            // Every attachment row is written, either by update or by insert.
                            // There is no replace mode here, and stored attachments missing from
                            // the collection are not deleted.
                            for (int i = 0; i < VarAttachments.Count; i++)
                            {
                                // A row with an IdAt is an attachment that is already stored, so
                                // its columns are overwritten in place, matched by that id.
                                if (VarAttachments[i]["IdAt"] != DBNull.Value)
                                {
                                    // CommandText and parameters are rebuilt for each row, because
                                    // the previous row may have taken the insert branch and left a
                                    // different statement and parameter set on the command.
                                    cmd.CommandText = "UPDATE [dbo].[Attachments] SET [IdMesHead]=@VarIdMesHead,[Path]=@VarPath,[NameFile]=@VarNameFile,[IsLoad]=@VarIsLoad,[AtGuid]=@VarAtGuid"
                                            + ",[ClientKey]=@VarClientKey,[HashSignLet]=@VarHashSignLet,[AtEncriptedHash]=@VarAtEncriptedHash WHERE [IdAt]=@VarIdAt;";

                                    //ClearPar
                                    cmd.Parameters.Clear();
                                    //@VarIdAt
                                    cmd.Parameters.Add("@VarIdAt", SqlDbType.BigInt);
                                    cmd.Parameters["@VarIdAt"].Direction = ParameterDirection.Input;
                                    //@VarIdMesHead
                                    cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                                    cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                                    //@VarPath
                                    cmd.Parameters.Add("@VarPath", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarPath"].Direction = ParameterDirection.Input;
                                    //@VarNameFile
                                    cmd.Parameters.Add("@VarNameFile", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarNameFile"].Direction = ParameterDirection.Input;
                                    //@VarIsLoad
                                    cmd.Parameters.Add("@VarIsLoad", SqlDbType.SmallInt);
                                    cmd.Parameters["@VarIsLoad"].Direction = ParameterDirection.Input;
                                    //@VarAtGuid
                                    cmd.Parameters.Add("@VarAtGuid", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarAtGuid"].Direction = ParameterDirection.Input;
                                    //@VarClientKey
                                    cmd.Parameters.Add("@VarClientKey", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarClientKey"].Direction = ParameterDirection.Input;
                                    //@VarHashSignLet
                                    cmd.Parameters.Add("@VarHashSignLet", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarHashSignLet"].Direction = ParameterDirection.Input;
                                    //@VarAtEncriptedHash
                                    cmd.Parameters.Add("@VarAtEncriptedHash", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarAtEncriptedHash"].Direction = ParameterDirection.Input;

                                    cmd.Parameters["@VarIdAt"].Value = GlobalFunction.IsValue(VarAttachments[i]["IdAt"], DBNull.Value);
                                    // IdMesHead is set from the method argument, so after this
                                    // update the attachment belongs to this header whatever the
                                    // row held before.
                                    cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                                    cmd.Parameters["@VarPath"].Value = GlobalFunction.IsValue(VarAttachments[i]["Path"], DBNull.Value);
                                    cmd.Parameters["@VarNameFile"].Value = GlobalFunction.IsValue(VarAttachments[i]["NameFile"], DBNull.Value);
                                    cmd.Parameters["@VarIsLoad"].Value = GlobalFunction.IsValue(VarAttachments[i]["IsLoad"], DBNull.Value);
                                    cmd.Parameters["@VarAtGuid"].Value = GlobalFunction.IsValue(VarAttachments[i]["AtGuid"], DBNull.Value);
                                    cmd.Parameters["@VarClientKey"].Value = GlobalFunction.IsValue(VarAttachments[i]["ClientKey"], DBNull.Value);
                                    cmd.Parameters["@VarHashSignLet"].Value = GlobalFunction.IsValue(VarAttachments[i]["HashSignLet"], DBNull.Value);
                                    cmd.Parameters["@VarAtEncriptedHash"].Value = GlobalFunction.IsValue(VarAttachments[i]["AtEncriptedHash"], DBNull.Value);
                                    cmd.ExecuteNonQuery();
                                }

                                // This check runs after the update branch. The IdAt that the
                                // insert writes back therefore does not send the same row through
                                // an update in the same pass, and each row is written once.
                                if (VarAttachments[i]["IdAt"] == DBNull.Value)
                                {
                                    // SCOPE_IDENTITY returns the identity created by the INSERT in
                                    // this same batch, and the batch copies it into the
                                    // @VarReturnId output parameter.
                                    cmd.CommandText = "INSERT INTO [dbo].[Attachments] ([IdMesHead],[Path],[NameFile],[IsLoad],[AtGuid],[ClientKey],[HashSignLet],[AtEncriptedHash])\r\n" +
                                    "VALUES (@VarIdMesHead,@VarPath,@VarNameFile,@VarIsLoad,@VarAtGuid,@VarClientKey,@VarHashSignLet,@VarAtEncriptedHash); set @VarReturnId=SCOPE_IDENTITY();";

                                    //ClearPar
                                    cmd.Parameters.Clear();
                                    //@VarIdMesHead
                                    cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                                    cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                                    //@VarPath
                                    cmd.Parameters.Add("@VarPath", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarPath"].Direction = ParameterDirection.Input;
                                    //@VarNameFile
                                    cmd.Parameters.Add("@VarNameFile", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarNameFile"].Direction = ParameterDirection.Input;
                                    //@VarIsLoad
                                    cmd.Parameters.Add("@VarIsLoad", SqlDbType.SmallInt);
                                    cmd.Parameters["@VarIsLoad"].Direction = ParameterDirection.Input;
                                    //@VarAtGuid
                                    cmd.Parameters.Add("@VarAtGuid", SqlDbType.NVarChar);
                                    cmd.Parameters["@VarAtGuid"].Direction = ParameterDirection.Input;
                                    //@VarClientKey
                                    cmd.Parameters.Add("@VarClientKey", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarClientKey"].Direction = ParameterDirection.Input;
                                    //@VarHashSignLet
                                    cmd.Parameters.Add("@VarHashSignLet", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarHashSignLet"].Direction = ParameterDirection.Input;
                                    //@VarAtEncriptedHash
                                    cmd.Parameters.Add("@VarAtEncriptedHash", SqlDbType.VarBinary);
                                    cmd.Parameters["@VarAtEncriptedHash"].Direction = ParameterDirection.Input;
                                    //@VarReturnId
                                    cmd.Parameters.AddWithValue("@VarReturnId", SqlDbType.BigInt);
                                    // Marking the parameter as Output makes SqlClient fill its
                                    // Value from the batch once ExecuteNonQuery returns.
                                    cmd.Parameters["@VarReturnId"].Direction = ParameterDirection.Output;

                                    cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                                    cmd.Parameters["@VarPath"].Value = GlobalFunction.IsValue(VarAttachments[i]["Path"], DBNull.Value);
                                    cmd.Parameters["@VarNameFile"].Value = GlobalFunction.IsValue(VarAttachments[i]["NameFile"], DBNull.Value);
                                    cmd.Parameters["@VarIsLoad"].Value = GlobalFunction.IsValue(VarAttachments[i]["IsLoad"], DBNull.Value);
                                    cmd.Parameters["@VarAtGuid"].Value = GlobalFunction.IsValue(VarAttachments[i]["AtGuid"], DBNull.Value);
                                    cmd.Parameters["@VarClientKey"].Value = GlobalFunction.IsValue(VarAttachments[i]["ClientKey"], DBNull.Value);
                                    cmd.Parameters["@VarHashSignLet"].Value = GlobalFunction.IsValue(VarAttachments[i]["HashSignLet"], DBNull.Value);
                                    cmd.Parameters["@VarAtEncriptedHash"].Value = GlobalFunction.IsValue(VarAttachments[i]["AtEncriptedHash"], DBNull.Value);

                                    cmd.ExecuteNonQuery();

                                    // If SCOPE_IDENTITY yields NULL, the output value is DBNull
                                    // and the row keeps its DBNull IdAt.
                                    if (cmd.Parameters["@VarReturnId"].Value != DBNull.Value)
                                    {
                                        // Writing the new id into the caller's DataRow means a
                                        // later call with the same collection takes the update
                                        // branch for this attachment instead of inserting it
                                        // again.
                                        VarAttachments[i]["IdAt"] = cmd.Parameters["@VarReturnId"].Value;
                                    }
                                }
                            }
                        }

                        //запис у SignLetters
                        if (VarSignLetters != null)
                        {
                            // The insert text is kept in a local for the same reason as the
                            // recipient insert: it is restored after the pass that prepends a
                            // DELETE.
                            String StrSignLetters = "INSERT INTO [dbo].[SignLetters] ([Certificate],[CN],[SERIALNUMBER],[IdMesHead],[IsMainSignLet],[Timestamp],[StrOCSPStatusCertificate])\r\n" +
                           "VALUES (@VarCertificate,@VarCN,@VarSERIALNUMBER,@VarIdMesHead,@VarIsMainSignLet,@VarTimestamp,@VarStrOCSPStatusCertificate);";
                            cmd.CommandText = StrSignLetters;

                            // The attachment parameters left from the last row are cleared. The
                            // seven signature parameters are then added once and reused for every
                            // row.
                            cmd.Parameters.Clear();
                            //@VarCertificate
                            cmd.Parameters.Add("@VarCertificate", SqlDbType.VarBinary);
                            cmd.Parameters["@VarCertificate"].Direction = ParameterDirection.Input;
                            //@VarCN
                            cmd.Parameters.Add("@VarCN", SqlDbType.NVarChar);
                            cmd.Parameters["@VarCN"].Direction = ParameterDirection.Input;
                            //@VarSERIALNUMBER
                            cmd.Parameters.Add("@VarSERIALNUMBER", SqlDbType.NVarChar);
                            cmd.Parameters["@VarSERIALNUMBER"].Direction = ParameterDirection.Input;
                            //@VarIdMesHead)
                            cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                            cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                            //@VarIsMainSignLet)
                            cmd.Parameters.Add("@VarIsMainSignLet", SqlDbType.SmallInt);
                            cmd.Parameters["@VarIsMainSignLet"].Direction = ParameterDirection.Input;
                            //@VarTimestamp)
                            cmd.Parameters.Add("@VarTimestamp", SqlDbType.DateTime);
                            cmd.Parameters["@VarTimestamp"].Direction = ParameterDirection.Input;
                            //@VarStrOCSPStatusCertificate)
                            cmd.Parameters.Add("@VarStrOCSPStatusCertificate", SqlDbType.NVarChar);
                            cmd.Parameters["@VarStrOCSPStatusCertificate"].Direction = ParameterDirection.Input;

                            // Worked example for save type 3 with three signature rows: pass 0
                            // runs "DELETE ...; INSERT ..." with row 0, and passes 1 and 2 insert
                            // rows 1 and 2. An empty collection with type 3 issues no DELETE, so
                            // the stored signatures stay.
                            for (int i = 0; i < VarSignLetters.Count; i++)
                            {
                                // For save type 3, the first loop pass puts a DELETE of all
                                // signatures of this header in front of the insert of row 0, so
                                // the list is written anew, the same way as the recipient list.
                                if ((VarIsTypeSaveED == 3) && (i == 0))
                                {
                                    // The DELETE is limited by @VarIdMesHead, whose value is bound
                                    // just below before the batch executes.
                                    cmd.CommandText = "DELETE FROM [dbo].[SignLetters] WHERE [IdMesHead]=@VarIdMesHead; " + cmd.CommandText;
                                }

                                // Signature rows with an IdSignLet are skipped as already stored,
                                // except for save type 3, where every row is inserted again after
                                // the DELETE. There is no update branch for them.
                                if ((VarIsTypeSaveED == 3) || (VarSignLetters[i]["IdSignLet"] == DBNull.Value))
                                {
                                    cmd.Parameters["@VarCertificate"].Value = GlobalFunction.IsValue(VarSignLetters[i]["Certificate"], DBNull.Value);
                                    cmd.Parameters["@VarCN"].Value = GlobalFunction.IsValue(VarSignLetters[i]["CN"], DBNull.Value);
                                    cmd.Parameters["@VarSERIALNUMBER"].Value = GlobalFunction.IsValue(VarSignLetters[i]["SERIALNUMBER"], DBNull.Value);
                                    // Each signature is tied to the header id argument, in the
                                    // same way as recipients and attachments.
                                    cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                                    cmd.Parameters["@VarIsMainSignLet"].Value = GlobalFunction.IsValue(VarSignLetters[i]["IsMainSignLet"], DBNull.Value);
                                    cmd.Parameters["@VarTimestamp"].Value = GlobalFunction.IsValue(VarSignLetters[i]["Timestamp"], DBNull.Value);
                                    cmd.Parameters["@VarStrOCSPStatusCertificate"].Value = GlobalFunction.IsValue(VarSignLetters[i]["StrOCSPStatusCertificate"], DBNull.Value);
                                    cmd.ExecuteNonQuery();
                                    // Restores the INSERT-only text so that only the first pass
                                    // carries the DELETE.
                                    cmd.CommandText = StrSignLetters;
                                }
                            }
                        }

                        
                    }       
                }
            }
            catch (Exception ex)
            {
                // An exception from Open or from any statement ends the method here. This method
                // uses no transaction, so statements that already ran stay applied. For example, a
                // failure in the attachment loop leaves the header and recipients written.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (DBConn != null)
                {
                    // The using block has already disposed the connection on every path that
                    // reaches here with DBConn set, so this is a second release of the same
                    // object.
                    DBConn.Close();
                }
            }
            // True means no exception occurred. It does not mean that any row matched the header
            // id.
            return true;
        }


        /// <summary>
        /// Заносить вхідний індекмер
        /// </summary>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarInputNumED"></param>
        /// <param name="VarStrErr"></param>
        /// <returns></returns>

        public static bool SetMessageHeadInputNumED_Update(UInt32? VarIdMesHead, String VarInputNumED, out String VarStrErr)
        {
            // SetMessageHeadInputNumED_Update changes only InputNumED of one header. Unlike
            // Message_Update, it has no id check, and it ignores the rows-affected count, so an
            // unknown id still returns true.
            VarStrErr = String.Empty;
            SqlConnection DBConn = null;

            try
            {
                using (DBConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    DBConn.Open();
                    using (SqlCommand cmd = DBConn.CreateCommand())
                    {

                        // Only this one column is changed. Message_Update writes the same column
                        // together with all the other header fields.
                        cmd.CommandText = "UPDATE [dbo].[MessageHead] SET [InputNumED]=@VarInputNumED WHERE [IdMesHead]=@VarIdMesHead";

                        cmd.CommandType = CommandType.Text;
                        //@VarIdMesHead
                        cmd.Parameters.Add("@VarIdMesHead", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdMesHead"].Direction = ParameterDirection.Input;
                        // A null VarIdMesHead goes through IsValue with DBNull.Value as the
                        // fallback argument, and no exception is raised in this method for it.
                        cmd.Parameters["@VarIdMesHead"].Value = GlobalFunction.IsValue(VarIdMesHead, DBNull.Value);
                        //@VarInputNumED
                        cmd.Parameters.Add("@VarInputNumED", SqlDbType.NVarChar);
                        cmd.Parameters["@VarInputNumED"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarInputNumED"].Value = GlobalFunction.IsValue(VarInputNumED, DBNull.Value);
                        // Success is reported whether or not a row matched; the result of
                        // ExecuteNonQuery is not read.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text is the message of the exception; the exception itself is not
                // passed on.
                VarStrErr = ex.Message;
                return false;
            }
            finally
            {
                if (DBConn != null)
                {
                    DBConn.Close();
                }
            }
            return true;
        }

        /* Редагуємо статуси етикеток
        */
        public static bool SetMessageStatus_Update(UInt32? VarIdAcc, Object VarIdDirTree, String VarMesGuid, Object VarDateRecieve, Object VarIdStatusMes, Object VarRecieverX509Certificate, out String VarStrErr)
        {
            // SetMessageStatus_Update passes six inputs to the stored procedure of the same name.
            // Which rows it changes is decided inside that procedure.
            VarStrErr = String.Empty;
            SqlConnection DBConn = null;
            try
            {
                using (DBConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    // The connection opens before any parameter is built, so even the null-account
                    // failure below happens with the connection open and closed again.
                    DBConn.Open();
                    using (SqlCommand cmd = DBConn.CreateCommand())
                    {

                        cmd.CommandText = "[dbo].[SetMessageStatus_Update]";
                        // With CommandType.StoredProcedure, CommandText holds only the procedure
                        // name, and the parameters are sent by name.
                        cmd.CommandType = CommandType.StoredProcedure;
                        
                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // VarIdAcc.Value throws InvalidOperationException when VarIdAcc is null.
                        // This happens before the procedure runs; the catch then returns false
                        // with that message.
                        cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc.Value, DBNull.Value);
                      
                        cmd.Parameters.Add("@VarIdDirTree", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdDirTree"].Direction = ParameterDirection.Input;
                        // The directory id, receive date and status are typed Object. Callers may
                        // pass boxed numbers, dates or DBNull, and the SqlDbType chosen here
                        // decides how they are sent.
                        cmd.Parameters["@VarIdDirTree"].Value = GlobalFunction.IsValue(VarIdDirTree, DBNull.Value);
                        
                        cmd.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                       
                        cmd.Parameters.Add("@VarDateRecieve", SqlDbType.DateTime);
                        cmd.Parameters["@VarDateRecieve"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarDateRecieve"].Value = GlobalFunction.IsValue(VarDateRecieve, DBNull.Value);
                        
                        cmd.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);

                        cmd.Parameters.Add("@VarRecieverX509Certificate", SqlDbType.VarBinary);
                        // The is byte[] test also excludes null, so Size is set only for an actual
                        // byte array.
                        if ((GlobalFunction.IsValue(VarRecieverX509Certificate, DBNull.Value) != DBNull.Value)
                            && (VarRecieverX509Certificate is byte[]))
                        {
                            // The parameter size is matched to the array. For example, a
                            // 1,200-byte certificate gets Size 1200; other values keep the default
                            // size.
                            cmd.Parameters["@VarRecieverX509Certificate"].Size = (VarRecieverX509Certificate as byte[]).Length;
                        }
                        cmd.Parameters["@VarRecieverX509Certificate"].Direction = ParameterDirection.Input;
                        // The value is bound whether or not Size was set, so a non-array
                        // certificate argument is still passed to the procedure.
                        cmd.Parameters["@VarRecieverX509Certificate"].Value = GlobalFunction.IsValue(VarRecieverX509Certificate, DBNull.Value);        
                        cmd.ExecuteNonQuery();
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
                if (DBConn != null)
                {
                    DBConn.Close();
                }
            }
            return true;
        }

        /* Редагуємо статуси етикеток
         * Використовується для розсилання документів, що вимагають перевідправки. Змінюємо статус Прийом - розсилання. Перевідправлення - зсилання
        */
        public static bool SetMessageStatusResendMessage_Update(Object VarIdAcc, String VarMesGuid, Object VarIdAccReciever, Object VarGuidAccReciever, Object VarIdStatusMes, out String VarStrErr)
        {
            // SetMessageStatusResendMessage_Update sends five inputs to the stored procedure of
            // the same name. Here the account id is typed Object, so a null argument goes straight
            // to IsValue instead of throwing as a Nullable .Value would.
            VarStrErr = String.Empty;
            SqlConnection DBConn = null;

            try
            {
                using (DBConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    DBConn.Open();
                    using (SqlCommand cmd = DBConn.CreateCommand())
                    {

                        cmd.CommandText = "[dbo].[SetMessageStatusResendMessage_Update]";
                        // As in the other status methods, the work is done by the stored
                        // procedure; this method only binds inputs and reports exceptions.
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc, DBNull.Value);
                        cmd.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);
                        cmd.Parameters.Add("@VarIdAccReciever", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAccReciever"].Direction = ParameterDirection.Input;
                        // Both the recipient's numeric id and, two parameters below, its GUID
                        // string are sent. The procedure receives both and uses whichever it
                        // needs.
                        cmd.Parameters["@VarIdAccReciever"].Value = GlobalFunction.IsValue(VarIdAccReciever, DBNull.Value);
                        cmd.Parameters.Add("@VarGuidAccReciever", SqlDbType.NVarChar);
                        cmd.Parameters["@VarGuidAccReciever"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarGuidAccReciever"].Value = GlobalFunction.IsValue(VarGuidAccReciever, DBNull.Value);
                        cmd.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);

                        // No result or output value is read; only an exception changes the outcome
                        // to false.
                        cmd.ExecuteNonQuery();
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
                if (DBConn != null)
                {
                    DBConn.Close();
                }
            }
            return true;
        }

        /* для редагування статусу десь у зовнішньому циклі для дод документів якiмено
        * */
        public static bool SetMessageStatusMesRecievers_Update(UInt32? VarIdAcc, String VarMesGuid, Object VarIdStatusMes, out String VarStrErr)
        {
            // SetMessageStatusMesRecievers_Update sends an account id, a message GUID and a status
            // to the stored procedure of the same name. It uses a separate connection for each
            // call, so a loop of calls opens one connection per call.
            VarStrErr = String.Empty;
            SqlConnection DBConn = null;
            try
            {
                using (DBConn = new SqlConnection(GlobalVariable.StrConnect))
                {
                    DBConn.Open();
                    using (SqlCommand cmd = DBConn.CreateCommand())
                    {

                        cmd.CommandText = "[dbo].[SetMessageStatusMesRecievers_Update]";
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add("@VarIdAcc", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdAcc"].Direction = ParameterDirection.Input;
                        // As in SetMessageStatus_Update, a null VarIdAcc throws at .Value after
                        // the connection is open and before the procedure runs. The method then
                        // returns false with the exception message.
                        cmd.Parameters["@VarIdAcc"].Value = GlobalFunction.IsValue(VarIdAcc.Value, DBNull.Value);

                        cmd.Parameters.Add("@VarMesGuid", SqlDbType.NVarChar);
                        cmd.Parameters["@VarMesGuid"].Direction = ParameterDirection.Input;
                        cmd.Parameters["@VarMesGuid"].Value = GlobalFunction.IsValue(VarMesGuid, DBNull.Value);

                        cmd.Parameters.Add("@VarIdStatusMes", SqlDbType.BigInt);
                        cmd.Parameters["@VarIdStatusMes"].Direction = ParameterDirection.Input;
                        // The status is typed Object and bound as BigInt, so a boxed integer or
                        // DBNull can be passed.
                        cmd.Parameters["@VarIdStatusMes"].Value = GlobalFunction.IsValue(VarIdStatusMes, DBNull.Value);

                        cmd.ExecuteNonQuery();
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
                if (DBConn != null)
                {
                    DBConn.Close();
                }
            }
            // True is returned when the procedure call raised no exception, whatever number of
            // rows it changed.
            return true;
        }
  }
}
