/*
 * Manages the attachment list and recipient tree of a message form, keeping each on-screen item in
 * step with a row of the form's data sets. Attachments become MesAttachments rows and ListView
 * items keyed by a GUID in the item Name. Recipients become MesRecievers rows and TreeView nodes
 * keyed by the account id in the node Name, which is how the delete handlers find the matching
 * row. Each add or delete writes a line to the message history log, and deletions are also
 * collected into text lists once VarIdMesHead is set. Saving the message runs on a background
 * thread, and stored attachments are copied or decrypted to disk by SaveAsFileDir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataClasses;
using IconHelper = DataClasses.IconHelper;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using NLog;
using System.Threading;
using System.ServiceModel;
using System.Windows.Forms.VisualStyles;
using ModuleMailCooperate;

namespace ClientCore
{
    public partial class FrmCreateViewMessage : Form
    {
        /// <summary>
        /// When the date picker's dropdown closes, its value is written into DateClient of the
        /// first MesCMS row, so the data set always holds the last picked date.
        /// </summary>
        private void DtpDateClient_CloseUp(object sender, EventArgs e)
        {
            // Any failure here, such as MesCMS having no rows, is logged when a logger exists and
            // is then shown to the user.
            try
            {
                (this.VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow).DateClient = DtpDateClient.Value;
            }
            catch (Exception vEx)
            {
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(vEx.Message, LogLevel.Error, "LoggerGlobalProgram"));
                }
                GlobalFunction.MessageBoxShow(this, vEx.Message, 300);
            }
        }

        #region 3. System Override

        /// <summary>
        /// Starts the save of the message on a background thread and minimises the form while it
        /// runs.
        /// </summary>
        private void TsbMainSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Перед вызовом потока проверить, что можно отправлять.
                // Создать для индикатора процесса следующий поток
                Thread vThread = new Thread(ThreadListUpdateSaveOEDDataBase);
                // The ThreadRun entry ties the thread to this message's GUID and carries the
                // prompt text about interrupting the save, so the form's thread list can track it.
                ThreadRun vItemThreadRun = new ThreadRun(vThread, VarDSMessage.MesCMS[0].MesGuid, "TsbMainSave_", "ЕД в процесі збереження в базу даних, Ви бажаєте перервати процес ?");
                ListThread.Add(vItemThreadRun); // Добавляем созданный в список
                // Each click adds one more subscription of TsbMainSave_ExitListThreadEvent to
                // ExitListThreadEvent.
                ExitListThreadEvent += new ExitThreadEventHandler(TsbMainSave_ExitListThreadEvent);
                // The thread name joins the ThreadRun name with its GUID.
                vThread.Name = vItemThreadRun.ThreadName + vItemThreadRun.ThreadGuid;
                // As a background thread it does not keep the process alive if the application
                // exits.
                vThread.IsBackground = true;
                vThread.Start();
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception vEx)
            {
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(vEx.Message, LogLevel.Error, "LoggerGlobalProgram"));
                }
                GlobalFunction.MessageBoxShow(this, vEx.Message, 300, "", "", this);
            }
        }

        /// <summary>
        /// Builds one ListViewItem for an attachment and adds it to lvAttach, returning false with
        /// the exception text in VarStrErr if that fails.
        /// </summary>
        private Boolean AddFileView(String VarAtGuid, String VarNameFile, String VarFullPathFile, out String VarStrErr, Int32 VarImageIndex = 0, Int32 VarStateImageIndex = 0)
        {
            VarStrErr = String.Empty;
            try
            {
                ListViewItem item = new ListViewItem();
                // The item Name holds the attachment GUID; TsbDeleteMesAttach_Click and
                // SaveAsFileDir use it to find the matching row.
                item.Name = VarAtGuid;
                item.Text = VarNameFile;
                item.ToolTipText = VarFullPathFile;
                item.ImageIndex = VarImageIndex;
                item.StateImageIndex = VarStateImageIndex;

                // Хак для определения типа файла
                try
                {
                    // Asks the shared icon list for an icon matching the file name; a negative
                    // index or any exception leaves the ImageIndex passed in by the caller.
                    Int32 vImageIndex = IconHelper.IconListManager.Instance.AddFileIcon(VarNameFile);
                    if (vImageIndex >= 0)
                    {
                        item.ImageIndex = vImageIndex;
                    }
                }
                catch { }

                lvAttach.Items.Add(item);
            }
            catch (Exception vEx)
            {
                VarStrErr = vEx.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Registers a new attachment: a MesAttachments row holding the full path, the bare file
        /// name and the GUID is added first, then the list item is built from the same values.
        /// </summary>
        private Boolean AddFile(String VarAtGuid, String VarFullPathFile, out String VarStrErr)
        {
            VarStrErr = String.Empty;
            try
            {
                DSMessage.MesAttachmentsRow vDataRowAtt = VarDSMessage.MesAttachments.NewMesAttachmentsRow();
                vDataRowAtt.Path = VarFullPathFile;
                vDataRowAtt.NameFile = Path.GetFileName(VarFullPathFile);
                vDataRowAtt.AtGuid = VarAtGuid;
                VarDSMessage.MesAttachments.AddMesAttachmentsRow(vDataRowAtt);

                // The Boolean result of AddFileView is not checked, but its error text lands in
                // VarStrErr.
                AddFileView(VarAtGuid, Path.GetFileName(VarFullPathFile), VarFullPathFile, out VarStrErr);

                // VarStrErr is passed by ref, so a failed history write overwrites any earlier
                // text; that failure is shown to the user, but the method still returns true.
                if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Файл " + vDataRowAtt.NameFile + " додано" + "\r\n", VarLogHistED, ref VarStrErr))
                {
                    GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                }
            }
            catch (Exception vEx)
            {
                VarStrErr = vEx.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the attachment ListView from the MesAttachments rows of the given data set.
        /// With a null data set, a null ListView or no attachment rows it returns true and leaves
        /// the list untouched.
        /// </summary>
        private Boolean ViewFileED(DSMessage VarDSMessage, ListView VarAttach, out String VarStrErr)
        {
            VarStrErr = String.Empty;

            if (VarDSMessage != null && VarDSMessage.MesAttachments.Count > 0 && VarAttach != null)
            {
                try
                {
                    if (VarDSMessage == null)
                    {
                        VarStrErr = "Відсутній ЕД";
                        return false;
                    }

                    // Items are cleared first so a repeated call does not duplicate entries.
                    VarAttach.Items.Clear();

                    foreach (DSMessage.MesAttachmentsRow vDataRowAtt in VarDSMessage.MesAttachments)
                    {
                        ListViewItem vItemLvAttach = new ListViewItem();
                        vItemLvAttach.ImageIndex = 0;
                        vItemLvAttach.ToolTipText = vDataRowAtt.Path;
                        // When a signature hash is stored, the tooltip becomes the client
                        // repository path followed by the row's Path rather than the Path alone.
                        if (!vDataRowAtt.IsHashSignLetNull())
                        {
                            vItemLvAttach.ToolTipText = GlobalVariable.PathClientRepository + vDataRowAtt.Path;
                        }
                        vItemLvAttach.Text = vDataRowAtt.NameFile;
                        // State image choice, by example: IsLoad 0 with no signature gives 0,
                        // IsLoad 0 with a signature gives 1, and IsLoad 1 gives 2. A null IsLoad
                        // gives 2 only when a signature exists. Any other IsLoad value keeps the
                        // default state image.
                        if (!vDataRowAtt.IsIsLoadNull())
                        {
                            if (vDataRowAtt.IsLoad.ToString() == "0")
                            {
                                vItemLvAttach.StateImageIndex = 0;
                                if (!vDataRowAtt.IsHashSignLetNull())
                                {
                                    vItemLvAttach.StateImageIndex = 1;
                                }
                            }
                            if (vDataRowAtt.IsLoad.ToString() == "1")
                            {
                                vItemLvAttach.StateImageIndex = 2;
                            }
                        }
                        else
                        {
                            if (!vDataRowAtt.IsHashSignLetNull())
                            {
                                vItemLvAttach.StateImageIndex = 2;
                            }
                        }
                        // A blank AtGuid leaves the item Name empty, so such an item cannot be
                        // matched back to its row by GUID.
                        if (!String.IsNullOrWhiteSpace(vDataRowAtt.AtGuid))
                        {
                            vItemLvAttach.Name = vDataRowAtt.AtGuid;
                        }

                        // Хак для определения типа файла
                        try
                        {
                            Int32 vImageIndex = IconHelper.IconListManager.Instance.AddFileIcon(vDataRowAtt.NameFile);
                            if (vImageIndex >= 0)
                            {
                                vItemLvAttach.ImageIndex = vImageIndex;
                            }
                        }
                        catch { }

                        VarAttach.Items.Add(vItemLvAttach);
                    }
                }
                catch (Exception vEx)
                {
                    VarStrErr = vEx.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds every file picked in the open dialog as a separate attachment, each under a freshly
        /// generated GUID.
        /// </summary>
        private void TsbAddMesAttach_Click(object sender, EventArgs e)
        {
            String VarStrErr = String.Empty;
            if (OfdAtt.ShowDialog() == DialogResult.OK)
            {
                if (OfdAtt.FileNames.Length > 0)
                {
                    for (Int32 Istp = 0; Istp < OfdAtt.FileNames.Length; Istp++)
                    {
                        // A failing file shows its error and the loop moves on to the next file.
                        if (!AddFile(Guid.NewGuid().ToString(), OfdAtt.FileNames[Istp], out VarStrErr))
                        {
                            GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first selected attachment item, or null when the list is missing, empty or
        /// has nothing selected.
        /// </summary>
        private ListViewItem GetSelectedAttachItem()
        {
            if (lvAttach != null && lvAttach.Items != null && lvAttach.Items.Count > 0 && lvAttach.SelectedItems != null && lvAttach.SelectedItems.Count > 0)
            {
            }
            else
            {
                return null;
            }

            ListViewItem vLvAtt = lvAttach.SelectedItems[0];

            return vLvAtt;
        }

        /// <summary>
        /// Removes the selected attachment from both the data set and the ListView, then records
        /// the removal in the history log.
        /// </summary>
        private void TsbDeleteMesAttach_Click(object sender, EventArgs e)
        {
            String vStrErr = String.Empty;

            ListViewItem vSelectedAttachItem = GetSelectedAttachItem();
            if(vSelectedAttachItem == null)
            {
                return;
            }

            // Deleted GUIDs are collected only when VarIdMesHead is set. The text starts with an
            // opening parenthesis and quoted, comma-separated GUIDs, so after deleting g1 and then
            // g2 it reads ('g1','g2'.
            if (VarIdMesHead != null)
            {
                if (VarDeleteListAtGuid == String.Empty)
                {
                    VarDeleteListAtGuid = VarDeleteListAtGuid + "('" + vSelectedAttachItem.Name + "'";
                }
                else
                {
                    VarDeleteListAtGuid = VarDeleteListAtGuid + ",'" + vSelectedAttachItem.Name + "'";
                }
            }

            // The row is found through the GUID stored in the item Name; if none matches, only the
            // list item is removed.
            DSMessage.MesAttachmentsRow vDataRowAtt = VarDSMessage.MesAttachments.FindByAtGuid(vSelectedAttachItem.Name);
            if (vDataRowAtt != null)
            {
                VarDSMessage.MesAttachments.RemoveMesAttachmentsRow(vDataRowAtt);
            }
            lvAttach.Items.Remove(vSelectedAttachItem);

            // The log text uses the item's Text, which stays readable after the item has left the
            // list.
            if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Файл " + vSelectedAttachItem.Text + " видалено" + "\r\n", VarLogHistED, ref vStrErr))
            {
                GlobalFunction.MessageBoxShow(this, vStrErr, 300);
            }
        }

        /// <summary>
        /// Opens the account picker and adds each chosen account as a recipient, both as a
        /// MesRecievers row and as a node in TvReciever.
        /// </summary>
        private void TsbAddMesReciever_Click(object sender, EventArgs e)
        {
            string vStrErr = String.Empty;
            Nullable<DateTime> vDateStatusMessage = null;
            FrmAccount vFrmAccount = new FrmAccount(false, true);
            DialogResult vDialogResult = vFrmAccount.ShowDialog();
            if (vDialogResult == DialogResult.OK)
            {
                List<DataRowView> VarSelectAcc = vFrmAccount.VarSelectAcc;
                // One timestamp is taken for the whole batch, so all recipients added in one pick
                // share the same status date.
                vDateStatusMessage = DateTime.Now;

                // Recipients are compared by the public key of their signing certificate. If any
                // chosen account matches an existing recipient, the whole selection is rejected
                // and nothing is added.
                foreach (DSGlobal.MesRecieversRow vMR in VarDSGlobal.MesRecievers.Rows)
                {
                    foreach (DataRowView vSelwctAccs in VarSelectAcc)
                    {
                        if (GlobalFunction.ByteArrayToCertificate(vMR.RecieverSignCertificate as Byte[]).GetPublicKeyString()
                            == GlobalFunction.ByteArrayToCertificate(vSelwctAccs["X509Certificate"] as Byte[]).GetPublicKeyString())
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Обраний отримувач вже доданий", LogLevel.Info, "LoggerGlobalProgram"));
                            }
                            GlobalFunction.MessageBoxShow(this, "Обраний отримувач вже доданий", 300);
                            return;
                        }
                    }
                }

                for (int i = 0; i < VarSelectAcc.Count; i++)
                {
                    // Choosing one's own account is refused with a message, but the remaining
                    // selected accounts are still processed.
                    if (Convert.ToUInt32(VarSelectAcc[i]["IdAcc"]) == GlobalVariable.IdAcc)
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Самого себе вибирати заборонено", LogLevel.Info, "LoggerGlobalProgram"));
                        }
                        GlobalFunction.MessageBoxShow(this, "Самого себе вибирати заборонено", 300);
                        continue;
                    }

                    // The formatted name of each accepted account is appended to VarListReciever,
                    // using "; " as the separator and the listed quote marks.
                    VarListReciever = VarListReciever +
                    GlobalFunction.ReturnFullNameAcc(VarSelectAcc[i]["EDRPOU"],
                                          VarSelectAcc[i]["FullName"],
                                          null,
                                          VarSelectAcc[i]["FamilyName"],
                                          VarSelectAcc[i]["Name"],
                                          VarSelectAcc[i]["Patronymic"],
                                          "; ",
                                          null,
                                          new List<string> { "'", "\"", "«", "»" });

                    // The new row gets the NotSended status together with both certificates. A
                    // failure here or in building the node stops the loop, and any accounts after
                    // it in the selection are not added.
                    if (!GlobalFunction.AddMesRecievers(VarDSGlobal, Convert.ToUInt32(VarSelectAcc[i]["IdAcc"]), vDateStatusMessage.Value, Convert.ToUInt32(DataClasses.MessageStatus.NotSended), VarSelectAcc[i]["X509Certificate"], VarSelectAcc[i]["X509CertificateEncrypt"], ref vStrErr))
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(vStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                        }
                        GlobalFunction.MessageBoxShow(this, vStrErr, 300);
                        return;
                    }

                    // DBNull is passed as the status id, so AddNodeMesRecievers gives every new
                    // node image 0 and the status text "Не відправлено".
                    if (!AddNodeMesRecievers(TvReciever, Convert.ToUInt32(VarSelectAcc[i]["IdAcc"]), VarSelectAcc[i]["FamilyName"], VarSelectAcc[i]["Name"], VarSelectAcc[i]["Patronymic"], VarSelectAcc[i]["EDRPOU"], VarSelectAcc[i]["FullName"], DBNull.Value, out vStrErr, VarSelectAcc[i]["GuidAcc"].ToString(), (VarSelectAcc[i]["AliasAcc"] == DBNull.Value) ? string.Empty : VarSelectAcc[i]["AliasAcc"].ToString(), "Не відправлено"))
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(vStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                        }
                        GlobalFunction.MessageBoxShow(this, vStrErr, 300);
                        return;
                    }

                    // The history entry repeats the name formatting, with a line break appended to
                    // the EDRPOU value; a failed write is shown but does not stop the loop.
                    if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Отримувач " 
                                                    + GlobalFunction.ReturnFullNameAcc(VarSelectAcc[i]["EDRPOU"] + "\r\n",
                                                                            VarSelectAcc[i]["FullName"],
                                                                            null,
                                                                            VarSelectAcc[i]["FamilyName"],
                                                                            VarSelectAcc[i]["Name"],
                                                                            VarSelectAcc[i]["Patronymic"],
                                                                            "; ",
                                                                            null,
                                                                            new List<string> { "'", "\"", "«", "»" })
                                                    + " додано" + "\r\n"
                                                    , VarLogHistED, ref vStrErr))
                    {
                        GlobalFunction.MessageBoxShow(this, vStrErr, 300);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Формируем ноду с учетом статуса
        /// </summary>
        public static Boolean AddNodeMesRecievers(TreeView VarReciever, UInt32 VarIdAcc, Object VarFamilyName, Object VarName, Object VarPatronymic, Object VarEDRPOU, Object VarFullName, Object VarIdStatusMes, out String VarStrErr, String VarGuidAcc, String VarAliasAcc, String VarStatusMessage = "")
        {
            // Builds one recipient node and appends it to the given tree, returning false with a
            // message when the tree is null or an exception occurs.
            VarStrErr = String.Empty;
            try
            {
                if (VarReciever == null)
                {
                    VarStrErr = "Відсутня структура для зберігання одержувача";
                    return false;
                }

                TreeNode vTreeNode = new TreeNode();
                // The node Name is the account id as text; TsbDeleteMesReciever_Click converts it
                // back to find the MesRecievers row.
                vTreeNode.Name = VarIdAcc.ToString();
                List<string> vQuoteMarks = new List<string> { "'", "\"", "«", "»" };
                // The node Text comes from the person's name parts plus the status text, while the
                // tooltip comes from the EDRPOU and the organisation's full name.
                vTreeNode.Text = GlobalFunction.ReturnFullNameAcc(null, null, null, VarFamilyName, VarName, VarPatronymic, "; ", VarStatusMessage, vQuoteMarks);
                vTreeNode.ToolTipText = GlobalFunction.ReturnFullNameAcc(VarEDRPOU, VarFullName, null, null, null, null, "; ", null, vQuoteMarks);

                // The Tag carries the account GUID and alias alongside the node.
                InformationNodeReciever vInformationNodeReciever = new InformationNodeReciever(VarGuidAcc,VarAliasAcc);
                vTreeNode.Tag = vInformationNodeReciever;

                // Status ids map to images as follows: 1 to 7, 2 and 4 to 1, 3 to 8, 6 and any
                // unlisted id to 3, and 7 to 6. Status 5 gives 4 for the current account or
                // account 0, otherwise 5. A null or DBNull status gives image 0.
                if (VarIdStatusMes != DBNull.Value && VarIdStatusMes != null)
                {
                    Int32 vIdStatusMes = Convert.ToInt32(VarIdStatusMes);

                    switch (vIdStatusMes)
                    {
                        case 1:
                            vTreeNode.SelectedImageIndex = 7;
                            vTreeNode.ImageIndex = 7;
                            break;
                        case 2:
                            vTreeNode.SelectedImageIndex = 1;
                            vTreeNode.ImageIndex = 1;
                            break;
                        case 3:
                            vTreeNode.SelectedImageIndex = 8;
                            vTreeNode.ImageIndex = 8;
                            break;
                        case 4:
                            vTreeNode.SelectedImageIndex = 1;
                            vTreeNode.ImageIndex = 1;
                            break;
                        case 5:
                            // VarIdAcc is already a UInt32, so the conversion leaves the value as
                            // it is.
                            if (GlobalVariable.IdAcc == Convert.ToUInt32(VarIdAcc) || VarIdAcc == 0)
                            {
                                vTreeNode.SelectedImageIndex = 4;
                                vTreeNode.ImageIndex = 4;
                            }
                            else
                            {
                                vTreeNode.SelectedImageIndex = 5;
                                vTreeNode.ImageIndex = 5;
                            }
                            break;
                        case 6:
                            vTreeNode.SelectedImageIndex = 3;
                            vTreeNode.ImageIndex = 3;
                            break;
                        case 7:
                            vTreeNode.SelectedImageIndex = 6;
                            vTreeNode.ImageIndex = 6;
                            break;
                        default:
                            vTreeNode.SelectedImageIndex = 3;
                            vTreeNode.ImageIndex = 3;
                            break;
                    }
                }
                else
                {
                    vTreeNode.SelectedImageIndex = 0;
                    vTreeNode.ImageIndex = 0;
                }

                VarReciever.Nodes.Add(vTreeNode);
            }
            catch (Exception vEx)
            {
                VarStrErr = vEx.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the selected recipient from the data set and the tree, then rebuilds
        /// VarListReciever from the nodes that remain.
        /// </summary>
        private void TsbDeleteMesReciever_Click(object sender, EventArgs e)
        {
            String VarStrErr = String.Empty;
            if (TvReciever.Nodes == null || TvReciever.Nodes.Count == 0 || TvReciever.SelectedNode == null)
            {
                return;
            }

            // As with attachments, deleted account ids are collected only when VarIdMesHead is
            // set, unquoted this time, so two deletions give (12,15.
            if (VarIdMesHead != null)
            {
                if (VarDeleteListIdAccReciever == String.Empty)
                {
                    VarDeleteListIdAccReciever = VarDeleteListIdAccReciever + "(" + TvReciever.SelectedNode.Name;
                }
                else
                {
                    VarDeleteListIdAccReciever = VarDeleteListIdAccReciever + "," + TvReciever.SelectedNode.Name;
                }
            }

            // The node Name must parse as a UInt32; otherwise the exception is not caught here.
            DSGlobal.MesRecieversRow vDataRowMesRec = VarDSGlobal.MesRecievers.FindByIdAccReciever(Convert.ToUInt32(TvReciever.SelectedNode.Name));
            if (vDataRowMesRec != null)
            {
                VarDSGlobal.MesRecievers.RemoveMesRecieversRow(vDataRowMesRec);
            }

            // The log entry and the row lookup read SelectedNode before the node is removed from
            // the tree.
            if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Отримувач " + TvReciever.SelectedNode.ToolTipText + " " + TvReciever.SelectedNode.Text + " видалено" + "\r\n", VarLogHistED, ref VarStrErr))
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
            }

            TvReciever.Nodes.Remove(TvReciever.SelectedNode);

            // The list is rebuilt from scratch rather than edited. With two remaining nodes it
            // reads «tip1 text1»; «tip2 text2»; and each entry uses the node tooltip and text.
            VarListReciever = "";
            for (Int32 iCount = 0; iCount < TvReciever.Nodes.Count; iCount++)
            {
                VarListReciever = VarListReciever + 
                    "«" + 
                    TvReciever.Nodes[iCount].ToolTipText + 
                    " " + 
                    TvReciever.Nodes[iCount].Text + 
                    "»; ";
            }
        }


        // Сохранение файла на диске
        public static Boolean SaveAsFileDir(IOperationED VarOED, String VarPathDirDest, UInt32 VarIdMesHead, ListViewItem VarItemAtt, String VarMesGuid, out String VarStrErr, Boolean VarIsECPSave = false)
        {
            // Writes one stored attachment to the file path VarPathDirDest, which is a full
            // destination file name and not a folder. It optionally writes the signature alongside
            // it.
            VarStrErr = String.Empty;
            try
            {
                if (String.IsNullOrWhiteSpace(VarPathDirDest))
                {
                    VarStrErr = "Відсутній шлях до каталогу";
                    return false;
                }

                // The attachment is looked up in the database by message head id and by the GUID
                // held in the item Name.
                DataTable vTableAtt = CSqlQuery.Attachments_Find(VarIdMesHead, VarItemAtt.Name, out VarStrErr);

                if (vTableAtt == null || vTableAtt.Rows.Count < 1)
                {
                    if (GlobalVariable.VarLog != null)
                    {
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Не вдалося знайти файл з GUID-ом:" + "\r\n" + VarItemAtt.Name, LogLevel.Error, "LoggerGlobalProgram"));
                    }
                    GlobalFunction.MessageBoxShow(null, "Не вдалося знайти файл з GUID-ом:" + "\r\n" + VarItemAtt.Name, 300);
                    // A missing attachment is logged and shown, but the method returns true, so a
                    // caller looping over several items carries on.
                    return true;
                }

                if (VarItemAtt != null && VarMesGuid != String.Empty)
                {
                    // The signature file shares the destination's folder and base name, with
                    // GlobalVariable.ExtAttECP as the extension. For C:\Out\report.pdf it is
                    // C:\Out\report followed by that extension.
                    String vPathStr = Path.GetDirectoryName(VarPathDirDest) + "\\";
                    String vNameFileStr = Path.GetFileNameWithoutExtension(VarPathDirDest);

                    // Сохранение подписи
                    if(VarIsECPSave == true)
                    {
                        using (FileStream vFile = File.Create(vPathStr + vNameFileStr + GlobalVariable.ExtAttECP))
                        {
                            // If no hash is stored, an empty signature file is still created.
                            Byte[] vHashSignLetKey = vTableAtt.Rows[0]["HashSignLet"] as Byte[];
                            if (vHashSignLetKey != null)
                            {
                                vFile.Write(vHashSignLetKey, 0, vHashSignLetKey.Length);
                            }
                        }
                    }

                    // Не было кодирования
                    if (vTableAtt.Rows[0]["ClientKey"] == DBNull.Value)
                    {
                        // Without a client key the stored file is copied as is, overwriting any
                        // existing destination file.
                        File.Copy(vTableAtt.Rows[0]["Path"].ToString(), VarPathDirDest, true);
                    }
                    else
                    {

                        // With a client key the encrypted copy is read from the repository under
                        // account id, message GUID and attachment GUID folders and is decrypted to
                        // the destination in chunks of GlobalVariable.BufferSize.
                        if (!GlobalFunction.DecryptInternalAtt(
                              GlobalVariable.PathClientRepository + GlobalVariable.IdAcc + "\\" + VarMesGuid + "\\" + VarItemAtt.Name + "\\"
                                                                   + vTableAtt.Rows[0]["NameFile"].ToString(),
                              VarPathDirDest,
                              vTableAtt.Rows[0]["ClientKey"] as Byte[],
                              GlobalVariable.BufferSize,
                              ref VarStrErr))
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
                            }
                            GlobalFunction.MessageBoxShow(null, VarStrErr, 300);
                            return false;
                        }
                    }


                }
                return true;
            }
            catch (Exception vEx)
            {
                // Exceptions are logged and shown with no owner window, since this static method
                // has no form, and the method then returns false.
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(vEx.Message, LogLevel.Error, "LoggerGlobalProgram"));
                }
                GlobalFunction.MessageBoxShow(null, vEx.Message, 300);
            }
            return false;
        }

        /// <summary>
        /// Saves every attachment of an already stored message into a folder chosen by the user.
        /// </summary>
        private void TsbSaveMesAttach_Click(object sender, EventArgs e)
        {
            String vStrErr = String.Empty;

            if (lvAttach.Items.Count < 1)
            {
                return;
            }

            // Если вложения не существует
            if (VarIdMesHead == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }

            if (VarDSMessage.MesCMS.Rows.Count != 1)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }
            DSMessage.MesCMSRow vMesCMS = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
            if (vMesCMS == null)
            {
                GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД", 300);
                return;
            }

            FolderBrowserDialog vFbd = new FolderBrowserDialog();
            // The dialog opens at the last used folder if there is one, otherwise at the desktop;
            // the chosen folder is remembered for next time.
            if (String.IsNullOrWhiteSpace(GlobalVariable.DefaultPathSave))
            {
                vFbd.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            }
            else
            {
                vFbd.SelectedPath = GlobalVariable.DefaultPathSave;
            }

            if (vFbd.ShowDialog() == DialogResult.OK)
            {
                GlobalVariable.DefaultPathSave = vFbd.SelectedPath;
                foreach (ListViewItem item in lvAttach.Items)
                {
                    // Each file keeps the list item's name and is written without a signature
                    // file. The per-item result is not checked, since SaveAsFileDir shows its own
                    // errors.
                    SaveAsFileDir(CvmOED, vFbd.SelectedPath + "\\" + GetAttachFileName(item.Text), (uint)VarIdMesHead, item, vMesCMS.MesGuid, out vStrErr);
                }
            }
        }

        /// <summary>
        /// Strips any directory part from a display name; if Path.GetFileName throws
        /// ArgumentException, the name is returned unchanged.
        /// </summary>
        private static String GetAttachFileName(String VarNameFile)
        {
            try
            {
                return Path.GetFileName(VarNameFile);
            }
            catch (ArgumentException)
            {
                return VarNameFile;
            }
        }
    }
}
