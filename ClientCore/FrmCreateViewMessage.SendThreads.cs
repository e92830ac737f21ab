/*
 * Runs the two worker routines behind the message form's send and save actions. Both disable the
 * form and write the message through CvmOED.SaveMessageDataBase. The send routine then passes the
 * buffer that the save produced into SendMessageUp. On success each routine raises
 * ExitListThreadEvent with the message guid, sets DialogResult.OK, closes the form and asks
 * onUpdateMessage to refresh the selected directory. Errors are shown in a message box rather than
 * rethrown. The finally blocks remove the progress bar, raise ExitListThreadEvent again and
 * re-enable the form if it has not been disposed.
 */
namespace ClientCore
{
    using DataClasses;
    using NLog;
    using System;
    using System.Windows.Forms;

    public partial class FrmCreateViewMessage : Form
    {
        /// <summary>
        /// Saves the message and then sends it. The two calls share VarIdMesHead, the buffer and
        /// the three delete lists by ref, so the send sees whatever the save wrote into them.
        /// Unlike AddToLetterAndSave, it does no folder check, writes no history entry and does not
        /// call SaveMesLogs.
        /// </summary>
        private void AddSenderED()
        {
            string VarMessage = string.Empty;
            string VarMesIdLocal = null;
            byte[] buffer = null;
            // This is read before the try, so MesCMS must have at least one row; an empty table
            // throws here, outside the handlers and the finally block below.
            string VarGuid = VarDSMessage.MesCMS[0].MesGuid;
            try
            {
                // The form stays disabled for the whole operation; the finally block turns it back
                // on only if the form is not disposed.
                this.SetEnableFormMessages(false, false);

                // The folder id comes from the selected tree node only when IsTypeSaveED is 1, and
                // every other mode saves under the fixed id 2. With IsTypeSaveED 3, for example,
                // the save goes to 2 while the send call below passes the node's id. A non-numeric
                // id makes Convert.ToUInt32 throw, and the outer catch handles it.
                if (!this.CvmOED.SaveMessageDataBase(this.IsTypeSaveED, GlobalVariable.X509Certificate2EncryptSelect, ref this.VarIdMesHead, new uint?((uint)((this.IsTypeSaveED == 1) ? Convert.ToUInt32(GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, false)) : 2)), this.VarDSMessage, this.VarDSGlobal, this.DtpDateClient.Value, this.VarIdTypeMes, this.ReturnValuePostLetters(), this.TxtTopic.Text, (short)((this.CbIsDelivOrder.CheckState == CheckState.Checked) ? 1 : 0), (short)((this.CbIsReadOrder.CheckState == CheckState.Checked) ? 1 : 0), this.VarListReciever, out VarMessage, out buffer, out VarMesIdLocal, ref this.VarDeleteListIdAccReciever, ref this.VarDeleteListAtGuid, ref this.VarDeleteListIdSignLet, this.IsHashSignLetAtt, GlobalVariable.VarLog, this.VarLogHistED, this.VarListMesLogs, this.TxtInputNumED.Text.Trim(), null))
                {
                    // The save can fail without giving a reason, so a generic database-save error
                    // text is used instead.
                    if (string.IsNullOrWhiteSpace(VarMessage))
                    {
                        VarMessage = "Помилка при збереженні ЕД в базу даних";
                    }
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }
                // A successful save must also fill VarIdMesHead; without an id nothing is sent and
                // the form stays open.
                if (!this.VarIdMesHead.HasValue)
                {
                    VarMessage = "Помилка при збереженні ЕД в базу даних, помилка при отриманні унікального ідентифікатора (ID)";
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                }
                else
                {
                    DateTime? nullable = null;
                    // The target is the node id only when IsTypeSaveED is 3 and the string "3"
                    // otherwise. The message type text is passed only when VarIdTypeMes has a
                    // value, and the delivery and read flags go as int here, not short as in the
                    // save.
                    if (!this.CvmOED.SendMessageUp((this.IsTypeSaveED == 3) ? GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, false) : "3", this, out VarMessage, this.VarLogHistED, ref buffer, this.VarDSGlobal, this.VarDSMessage, ref this.VarIdMesHead, this.VarListMesLogs, this.DtpDateClient.Value, this.VarIdTypeMes, this.VarIdTypeMes.HasValue ? this.TxtTypeMessage.Text : string.Empty, this.ReturnValuePostLetters(), this.TxtTopic.Text, (this.CbIsDelivOrder.CheckState == CheckState.Checked) ? 1 : 0, (this.CbIsReadOrder.CheckState == CheckState.Checked) ? 1 : 0, this.VarListReciever, ref this.VarDeleteListIdAccReciever, ref this.VarDeleteListAtGuid, ref this.VarDeleteListIdSignLet, this.TxtInputNumED.Text.Trim(), GlobalVariable.VarLog, GlobalVariableClient.DBVersionStr, out nullable))
                    {
                        if (string.IsNullOrWhiteSpace(VarMessage))
                        {
                            VarMessage = "Помилка при відправки ЕД на сервер";
                        }
                        GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                        return;
                    }
                    // This is raised before the form closes, and the finally block raises it again
                    // with the same guid.
                    if (this.ExitListThreadEvent != null)
                    {
                        this.ExitListThreadEvent(VarGuid);
                    }
                    // DialogResult is set before CloseFrm so that onUpdateMessage receives OK.
                    base.DialogResult = DialogResult.OK;
                    this.CloseFrm(true);
                    try
                    {
                        if (this.onUpdateMessage != null)
                        {
                            // GetIdNodDir is called with true here, unlike the false used for the
                            // save and send, and an empty or whitespace result skips the refresh.
                            string VarIdDirTree = GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, true);
                            if (!string.IsNullOrWhiteSpace(VarIdDirTree))
                            {
                                this.onUpdateMessage(VarIdDirTree, base.DialogResult);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A refresh failure is only shown and does not undo the completed send.
                        GlobalFunction.MessageBoxShow(this, exception.Message, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    }
                }
            }
            catch (Exception exception2)
            {
                GlobalFunction.MessageBoxShow(this, exception2.Message, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
            }
            finally
            {
                // This runs on every exit path, including the early returns, so the progress entry
                // named by CvmOED is removed whether the operation succeeded or failed.
                GlobalFunction.RemoveProgressBar(GlobalVariable.ListEDProgressBar, this.CvmOED.NameObjLabel, this.CvmOED.NameObjProgressBar);
                if (this.ExitListThreadEvent != null)
                {
                    this.ExitListThreadEvent(VarGuid);
                }
                // These controls are touched only while the form is not disposed; after a failure
                // the form returns to Normal and is re-enabled for another attempt.
                if (!base.IsDisposed)
                {
                    this.FormWindowState_Frm(FormWindowState.Normal);
                    this.SetEnableFormMessages(true, true);
                }
            }
        }

        /// <summary>Body of the send thread started by TsbMainSend_Click: save, then send.</summary>
        private void ThreadSendFile() { AddSenderED(); }

        /// <summary>Body of the save thread started by TsbMainSave_Click: save only.</summary>
        private void ThreadListUpdateSaveOEDDataBase() { AddToLetterAndSave(); }

        /// <summary>
        /// Saves without sending. It checks that a storage folder is selected, adds a history
        /// entry, saves, requires an id, then stores the message logs. Save and log failures are
        /// also written to VarLog when it exists. Each failure returns without closing the form.
        /// </summary>
        private void AddToLetterAndSave()
        {
            string VarMessage = string.Empty;
            byte[] buffer = null;
            string VarMesIdLocal = null;
            // As in the send routine, MesCMS needs a first row before the try is entered.
            string VarGuid = VarDSMessage.MesCMS[0].MesGuid;
            try
            {
                SetEnableFormMessages(false, false);

                // This check runs before anything is written, so a missing folder leaves no
                // history entry.
                if (string.IsNullOrWhiteSpace(GlobalFunctionClient.GetIdNodDir(VarSelectDirTree, false)))
                {
                    VarMessage = "Відсутній каталог зберігання ЕД";
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }

                // The history entry is added before the save is attempted, so it is present even
                // if the save then fails.
                if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Збереження ЕД до бази даних" + Environment.NewLine, VarLogHistED, ref VarMessage))
                {
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }

                // Unlike the send path, modes 1 and 3 both save under the number parsed from
                // VarSelectDirTree.Name, and other modes use 2. For example, with IsTypeSaveED 3
                // and a node named "15", the message is saved to folder 15.
                if (!this.CvmOED.SaveMessageDataBase(this.IsTypeSaveED, GlobalVariable.X509Certificate2EncryptSelect, ref this.VarIdMesHead, new uint?((uint)(((this.IsTypeSaveED == 1) || (this.IsTypeSaveED == 3)) ? Convert.ToUInt32(this.VarSelectDirTree.Name) : 2)), this.VarDSMessage, this.VarDSGlobal, this.DtpDateClient.Value, this.VarIdTypeMes, this.ReturnValuePostLetters(), this.TxtTopic.Text, (short)((this.CbIsDelivOrder.CheckState == CheckState.Checked) ? 1 : 0), (short)((this.CbIsReadOrder.CheckState == CheckState.Checked) ? 1 : 0), this.VarListReciever, out VarMessage, out buffer, out VarMesIdLocal, ref this.VarDeleteListIdAccReciever, ref this.VarDeleteListAtGuid, ref this.VarDeleteListIdSignLet, this.IsHashSignLetAtt, GlobalVariable.VarLog, this.VarLogHistED, this.VarListMesLogs, this.TxtInputNumED.Text.Trim(), null))
                {
                    if (string.IsNullOrWhiteSpace(VarMessage))
                    {
                        VarMessage = "Помилка при збереженні ЕД в базу даних";
                    }
                    if (GlobalVariable.VarLog != null)
                    {
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarMessage, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                    }
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }

                if (!this.VarIdMesHead.HasValue)
                {
                    // The fixed text is prefixed to whatever message the save returned, with a
                    // newline between them.
                    VarMessage = "Помилка при збереженні ЕД в базу даних, відсутній унікальний ідентифікатор (ID)" + Environment.NewLine + VarMessage;
                    if (GlobalVariable.VarLog != null)
                    {
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarMessage, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                    }
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }

                // This runs only with a valid id and stores VarListMesLogs against that message.
                if (!GlobalFunctionClient.SaveMesLogs(this.VarIdMesHead, this.VarDSMessage, this.VarListMesLogs, out VarMessage))
                {
                    if (GlobalVariable.VarLog != null)
                    {
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarMessage, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                    }
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                    return;
                }

                if (this.ExitListThreadEvent != null)
                {
                    this.ExitListThreadEvent(VarGuid);
                }
                // As in the send path, OK is set before closing so that the refresh callback sees
                // it.
                base.DialogResult = DialogResult.OK;
                this.CloseFrm(true);
                try
                {
                    if (this.onUpdateMessage != null)
                    {
                        string VarIdDirTree = GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, true);
                        if (!string.IsNullOrWhiteSpace(VarIdDirTree))
                        {
                            this.onUpdateMessage(VarIdDirTree, base.DialogResult);
                        }
                    }
                }
                catch (Exception exception1)
                {
                    GlobalFunction.MessageBoxShow(this, exception1.Message, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                }
            }
            catch (Exception exception2)
            {
                GlobalFunction.MessageBoxShow(this, exception2.Message, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Hand, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
            }
            finally
            {
                GlobalFunction.RemoveProgressBar(GlobalVariable.ListEDProgressBar, this.CvmOED.NameObjLabel, this.CvmOED.NameObjProgressBar);
                if (this.ExitListThreadEvent != null)
                {
                    // Here the guid is reread from the first MesCMS row instead of taken from
                    // VarGuid.
                    this.ExitListThreadEvent(this.VarDSMessage.MesCMS[0].MesGuid);
                }
                if (!base.IsDisposed)
                {
                    this.FormWindowState_Frm(FormWindowState.Normal);
                    this.SetEnableFormMessages(true, true);
                }
            }
        }

        /// <summary>
        /// Takes one guid string, matching how both routines invoke ExitListThreadEvent.
        /// </summary>
        public delegate void ExitThreadEventHandler(string VarGuidTR);

        private delegate void FormWindowState_Frm_Delegate(FormWindowState VarFormWindowState);

        public delegate bool RefreshDirCountsDelegate(string VarIdDirTree, DialogResult VarDialogResult);

        private delegate string ReturnValuePostLetters_Delegate();

        private delegate void SetEnableFormMessages_Delegate(bool VarIsEnable, bool VarIsFormActivate);

        /// <summary>
        /// Takes the parameters that onUpdateMessage is called with: a folder id from GetIdNodDir
        /// and the form's DialogResult.
        /// </summary>
        public delegate void UpdateMessageDelegate(string VarIdDirTree, DialogResult VarDialogResult);
    }
}
