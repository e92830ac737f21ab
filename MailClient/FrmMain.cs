/*
 * Runs the logged-in account's mailbox window: a folder tree loaded from the local database, a
 * grid of the chosen folder's messages, and the commands over them (open, sign, forward, cut and
 * paste, folder edits). Four timers started in the constructor push background work onto threads:
 * receiving, polling the statuses of sent messages, refreshing the address book, and sending or
 * recording read receipts. Each job is kept from overlapping with itself, either by its own lock
 * object or by the IsReceiving flag. The background jobs end in RefreshMessages, which posts
 * LoadMessages to the UI thread. Messages handed in by other software through Cooperation are
 * saved and sent by static handlers, attached in the constructor and detached on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ClientCore;
using ClientCore.Directory.AccListSignet;
using ClientCore.Directory.Pattern;
using DataClasses;

namespace MailClient
{
    /// <summary>
    /// The main window after login: what ClientCore asks of its host. The message folders
    /// (DirTree, node Name = IdDirTree, Tag = InformationNode), the folder's messages, the strips
    /// of CManagWindow and of the progress bars, the timers of the settings (receiving, the statuses of
    /// the sent messages, the address book, the read receipts), the file exchange (Cooperation) and a
    /// menu of the forms nothing else opens.
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// There is one lock per timer job, taken by Start with Monitor.TryEnter. A tick that comes
        /// while the previous run of the same job still holds its lock is dropped, not queued.
        /// Different jobs never wait on each other.
        /// </summary>
        readonly object BusyStatus = new object(), BusyAcc = new object(), BusyViewingED = new object();
        /// <summary>
        /// Created once from the CSP chosen at login. Receive and UpdateViewingED both test it
        /// against null and do nothing while it is null.
        /// </summary>
        readonly IOperationED OED;
        /// <summary>
        /// Holds the IdMesHead values, as strings, of the rows picked by the last Cut.
        /// PasteMessages joins them with commas for MoveED_Update and clears the list only when the
        /// move succeeds, so a failed paste can be repeated.
        /// </summary>
        List<string> CutIdMesHead = new List<string>();
        /// <summary>
        /// Holds 0 or 1 and is set through Interlocked.Exchange in Receive. This lets only one
        /// receive run at a time, whether a timer thread or the menu started it. It is an int
        /// because Interlocked.Exchange has no bool overload.
        /// </summary>
        int IsReceiving;

        public FrmMain()
        {
            string VarStrErr;
            InitializeComponent();
            Text = "Електронні документи: " + GlobalFunction.ReturnFullNameAcc(null, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, " ").Trim();
            OED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStrErr);
            // The input-number column is visible only when the account's local setting
            // IsInputNumED is exactly "1". Any other value, or no value, hides it.
            DgcInputNumED.Visible = Configurator.GetValueConfigurationLocalAcc("IsInputNumED", GlobalVariable.IdAcc) == "1";

            // The window strip and the progress-bar strip are made global before the folders load
            // and before any timer starts. Work that a timer starts therefore finds them already
            // set.
            CManagWindow.manWnd = new CManagWindow(this, SsWindows);
            GlobalVariable.ListEDProgressBar = SsProgress;
            LoadDirs();

            // The handlers are static methods, so the event keeps no reference to this form. They
            // are detached again in FrmMain_FormClosed.
            Cooperation.onNewOutMessage += CoopSend;
            Cooperation.onResendOutMessage += CoopResend;
            Cooperation.Initialize();
            // Each interval is a TimeSpan from the settings, cast to whole milliseconds: 5 minutes
            // gives 300000. A WinForms Timer rejects an interval below 1, so a zero setting throws
            // here.
            TmrGetMessage.Interval = (int)GlobalVariableClient.TimerGetMessage.TotalMilliseconds;
            TmrGetMessage.Start();
            TmrMessageStatus.Interval = (int)GlobalVariableClient.TimerMessageStatus.TotalMilliseconds;
            TmrMessageStatus.Start();
            TmrUpdateAcc.Interval = (int)GlobalVariableClient.TimerUpdateAcc.TotalMilliseconds;
            TmrUpdateAcc.Start();
            TmrUpdateViewingED.Interval = (int)GlobalVariableClient.TimerUpdateViewingED.TotalMilliseconds;
            TmrUpdateViewingED.Start();
        }

        /// <summary>
        /// The timer jobs run on background threads, so they do not keep the process alive once the
        /// window has closed.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Cooperation.onNewOutMessage -= CoopSend;
            Cooperation.onResendOutMessage -= CoopResend;
            Client.CloseSession();
        }

        private void TvDir_AfterSelect(object sender, TreeViewEventArgs e) { LoadMessages(); }

        /// <summary>
        /// Passing false opens the view form, which also marks the message as read.
        /// </summary>
        private void DgvMes_CellDoubleClick(object sender, DataGridViewCellEventArgs e) { OpenMessage(false); }

        /// <summary>
        /// Passing null creates a new message in the drafts folder.
        /// </summary>
        private void TsmiCreate_Click(object sender, EventArgs e) { OpenMessage(null); }

        private void TsmiOpen_Click(object sender, EventArgs e) { OpenMessage(false); }

        /// <summary>
        /// Passing true opens the signing form, which does not mark the message as read.
        /// </summary>
        private void TsmiAddSign_Click(object sender, EventArgs e) { OpenMessage(true); }

        private void TsmiForward_Click(object sender, EventArgs e) { ForwardSelected(); }

        private void TsmiReceive_Click(object sender, EventArgs e) { Receive(); }

        private void TsmiCut_Click(object sender, EventArgs e) { CutMessages(); }

        private void TsmiPaste_Click(object sender, EventArgs e) { PasteMessages(); }

        private void TsmiNewDir_Click(object sender, EventArgs e) { NewDir(AskNameDir("Нова папка", string.Empty)); }

        private void TsmiRenameDir_Click(object sender, EventArgs e)
        {
            // With no folder selected, null is passed and RenameDir ignores it. Otherwise the
            // dialog starts with the current name.
            RenameDir(TvDir.SelectedNode == null ? null : AskNameDir("Перейменувати папку", TvDir.SelectedNode.Text));
        }

        private void TsmiDeleteDir_Click(object sender, EventArgs e) { DeleteDir(); }

        private void TsmiAccount_Click(object sender, EventArgs e) { new FrmAccount(true, false).Show(); }

        private void TsmiCA_Click(object sender, EventArgs e) { new FrmCA().Show(); }

        private void TsmiSpace_Click(object sender, EventArgs e) { new FrmSpace().Show(); }

        private void TsmiLegalEntity_Click(object sender, EventArgs e) { new FrmLegalEntity().Show(); }

        private void TsmiPersonPhysical_Click(object sender, EventArgs e) { new FrmPersonPhysical().Show(); }

        private void TsmiTypeMessage_Click(object sender, EventArgs e) { new FrmTypeMessage().Show(); }

        private void TsmiStatusMessage_Click(object sender, EventArgs e) { new FrmStatusMessage().Show(); }

        private void TsmiPattern_Click(object sender, EventArgs e) { new FrmPattern().Show(); }

        private void TsmiAccGroup_Click(object sender, EventArgs e) { new FrmAccGroup().Show(); }

        private void TsmiAccListSignet_Click(object sender, EventArgs e) { new FrmAccListSignet().Show(); }

        private void TsmiSettings_Click(object sender, EventArgs e) { new frmSettings().Show(); }

        private void TsmiLocalSetting_Click(object sender, EventArgs e) { new FrmLocalSetting().ShowDialog(this); }

        /// <summary>
        /// Receiving does not go through Start. A thread starts on every tick and returns at once
        /// if Receive finds IsReceiving already set.
        /// </summary>
        private void TmrGetMessage_Tick(object sender, EventArgs e) { new Thread(Receive) { IsBackground = true }.Start(); }

        private void TmrMessageStatus_Tick(object sender, EventArgs e) { Start(BusyStatus, UpdateStatuses); }

        private void TmrUpdateAcc_Tick(object sender, EventArgs e) { Start(BusyAcc, UpdateAcc); }

        private void TmrUpdateViewingED_Tick(object sender, EventArgs e) { Start(BusyViewingED, UpdateViewingED); }

        private void FrmCreateViewMessage_UpdateMessage(string VarIdDirTree, DialogResult VarDialogResult) { RefreshMessages(); }

        /// <summary>
        /// Like the update callback, this only reloads the grid. It always answers true.
        /// </summary>
        private bool FrmCreateViewMessage_RefreshDir(string VarIdDirTree, DialogResult VarDialogResult)
        {
            RefreshMessages();
            return true;
        }

        /// <summary>
        /// Shows the error text only on failure and hands VarIsOk back unchanged. Calls can
        /// therefore be chained with &amp;&amp;, and the chain stops at the first failure, as in
        /// DeleteDir.
        /// </summary>
        bool Check(bool VarIsOk, string VarStrErr)
        {
            if (!VarIsOk) GlobalFunction.MessageBoxShow(this, VarStrErr, 300);
            return VarIsOk;
        }

        /// <summary>The folders of DirTree_Select as a tree: each under its IdParentRef.</summary>
        public void LoadDirs()
        {
            // The selected folder is remembered by its IdDirTree before the tree is rebuilt. With
            // nothing selected it falls back to "1", the id that UpdateViewingED treats as the
            // inbox.
            string VarStrErr, VarSelected = TvDir.SelectedNode == null ? "1" : TvDir.SelectedNode.Name;
            DataRow[] VarRows = CSqlQuery.DirTree_Select(null, GlobalVariable.IdAcc, out VarStrErr).Select(null, "IdDirTree");
            Check(VarStrErr == string.Empty, VarStrErr);
            // All nodes are built before any is attached, so a child finds its parent whatever the
            // row order. ToDictionary throws if two rows share an IdDirTree.
            var VarNodes = VarRows.ToDictionary(r => r["IdDirTree"].ToString(), r => new TreeNode(r["NameDir"].ToString()) { Name = r["IdDirTree"].ToString(),
                Tag = new InformationNode(r["IdGlobalRef"], r["IdParentRef"], r["LevelSheet"], null, r["NameDir"], null, null, null, null, null, null, null) });
            TvDir.Nodes.Clear();
            foreach (DataRow VarRow in VarRows)
            {
                // A row whose IdParentRef names no loaded folder becomes a root node.
                TreeNode VarParent;
                (VarNodes.TryGetValue(VarRow["IdParentRef"].ToString(), out VarParent) ? VarParent.Nodes : TvDir.Nodes).Add(VarNodes[VarRow["IdDirTree"].ToString()]);
            }
            TvDir.ExpandAll();
            // Finds the remembered folder at any depth, or else takes the first root, or else
            // nothing. The nodes are new objects, so this assignment raises AfterSelect, and
            // AfterSelect reloads the grid.
            TvDir.SelectedNode = TvDir.Nodes.Find(VarSelected, true).FirstOrDefault() ?? (TvDir.Nodes.Count > 0 ? TvDir.Nodes[0] : null);
        }

        /// <summary>The selected folder's messages (MessageHead_Select).</summary>
        public void LoadMessages()
        {
            string VarStrErr;
            // With no folder selected, the grid keeps what it shows.
            if (TvDir.SelectedNode == null) return;
            DgvMes.DataSource = CSqlQuery.MessageHead_Select(TvDir.SelectedNode.Name, null, null, out VarStrErr, GlobalVariable.IdAcc);
            Check(VarStrErr == string.Empty, VarStrErr);
        }

        void RefreshMessages()
        {
            // Posts LoadMessages to the UI thread, because the timer jobs and the message form's
            // callbacks can call this from other threads. The IsDisposed test skips the reload
            // once the window has gone.
            if (!IsDisposed) BeginInvoke((Action)LoadMessages);
        }

        static void Log(string VarStrErr, uint? VarIdMesHead = null, string VarMesGuid = "")
        {
            // When no logger is configured, the entry is dropped without notice.
            if (GlobalVariable.VarLog != null)
                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, GlobalVariable.VarStrLoggerNameForGlobalProgram, VarIdMesHead, VarMesGuid));
        }

        /// <summary>A timer's job on a thread of its own, skipped while its last run still works; a fault is logged.</summary>
        static void Start(object VarBusy, ThreadStart VarJob)
        {
            new Thread(() =>
            {
                // TryEnter with no timeout returns at once. Only the thread that got the lock
                // releases it, in finally, as Monitor requires. A failed job logs just its
                // exception message.
                if (!Monitor.TryEnter(VarBusy)) return;
                try { VarJob(); }
                catch (Exception ex) { Log(ex.Message); }
                finally { Monitor.Exit(VarBusy); }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The recipients' statuses of the account's messages still "sent" (StatusMessageSender_Select), as
        /// the server has them (Client.GetMessageStatus), written into its copies (SetMessageStatus_Update).
        /// </summary>
        public void UpdateStatuses()
        {
            string VarStrErr;
            DataTable VarSent = CSqlQuery.StatusMessageSender_Select(GlobalVariable.IdAcc, out VarStrErr);
            // A null table means the query failed, and its error is logged. An empty table means
            // no message is waiting for a status.
            if (VarSent == null) Log(VarStrErr);
            if (VarSent == null || VarSent.Rows.Count == 0) return;
            // GUIDs are parsed from MesGuid and deduplicated, so a GUID that appears in several
            // rows is asked for only once.
            foreach (var VarStatus in Client.GetMessageStatus(VarSent.Rows.Cast<DataRow>().Select(r => new Guid(r["MesGuid"].ToString())).Distinct().ToList()))
                if (VarStatus.StatusID != MessageStatus.Sended && !CSqlQuery.SetMessageStatus_Update(GlobalVariable.IdAcc, null, VarStatus.MessageGuid.ToString(), VarStatus.DateRecieve,
                    VarStatus.StatusID, VarStatus.RecieverCertificate, out VarStrErr))
                    Log(VarStrErr);
            // The grid is reloaded once per pass, even when nothing changed.
            RefreshMessages();
        }

        /// <summary>The accounts and the address book from the server (GlobalFunctionClient.UpdateAddressBook).</summary>
        public void UpdateAcc()
        {
            string VarStrErr;
            if (!GlobalFunctionClient.UpdateAddressBook(out VarStrErr)) Log(VarStrErr);
        }

        /// <summary>
        /// A message opened in the view form is viewed (IsReadMes 1). For each viewed message of the inbox that asks
        /// for a read receipt (IsReadOrder 1) the receipt goes to its sender (SendMessageReadOrder: type 5, the text
        /// quotes "№ ЕД: " and the message's GUID) and the message is marked as answered (IsReadOrder 2); a receipt
        /// received marks the account's own copy of the quoted message the same way: read by the recipient.
        /// </summary>
        public void UpdateViewingED()
        {
            string VarStrErr, VarVerify;
            // Loads every message of the account in all folders, since no folder is passed.
            DataTable VarAll = CSqlQuery.MessageHead_Select(null, null, null, out VarStrErr, GlobalVariable.IdAcc);
            if (VarAll == null) Log(VarStrErr);
            // Without OED no receipt can be sent, so the whole pass is skipped, including the
            // marking of receipts already received.
            if (VarAll == null || OED == null) return;
            foreach (DataRow VarRow in VarAll.Rows)
            {
                // A row counts as inbox when its folder is "1" or its top folder (IdGlobalRef) is
                // "1", so subfolders of the inbox count too.
                bool VarIsInbox = VarRow["IdDirTree"].ToString() == "1" || VarRow["IdGlobalRef"].ToString() == "1";
                // Setting IsReadOrder to 2 after sending keeps the next tick from sending the same
                // receipt again.
                if (VarIsInbox && VarRow["IsReadMes"].ToString() == "1" && VarRow["IsReadOrder"].ToString() == "1")
                {
                    var VarDSMessage = new DSMessage();
                    // The message is rebuilt as a single MesCMS row that carries the sender's
                    // certificate from the account table, so the receipt can be addressed to that
                    // sender.
                    VarDSMessage.MesCMS.AddMesCMSRow(VarRow["MesGuid"].ToString(), VarRow["Topic"].ToString(), VarRow["PostLetters"].ToString(), Convert.ToUInt32(VarRow["IdTypeMes"]),
                        Convert.ToDateTime(VarRow["DateClient"]), VarRow["DBVersion"].ToString(),
                        (byte[])CSqlQuery.Account_Select(VarRow["IdAccSender"], out VarStrErr).Rows[0]["X509Certificate"], VarRow["StrSender"].ToString());
                    // Because of the short-circuit, a failed send leaves IsReadOrder at 1, and the
                    // receipt is tried again on the next tick.
                    if (!OED.SendMessageReadOrder(VarDSMessage, out VarStrErr, out VarVerify, null) || !CSqlQuery.MessageHeadIsReadOrder_Update(VarRow["IdMesHead"], 2, out VarStrErr))
                        Log(VarStrErr);
                }
                // Captures the run of non-space characters after "№ ЕД:" and its whitespace. For
                // example, "№ ЕД:  abc-123 x" gives "abc-123".
                Match VarQuoted = Regex.Match(VarRow["PostLetters"].ToString(), "№ ЕД:\\s+(\\S+)");
                if (VarIsInbox && VarRow["IdTypeMes"].ToString() == "5" && VarQuoted.Success)
                    foreach (DataRow VarOwn in VarAll.Select("IsReadOrder = 1 and MesGuid = '" + VarQuoted.Groups[1].Value.Replace("'", "''") + "'"))
                        if (!CSqlQuery.MessageHeadIsReadOrder_Update(VarOwn["IdMesHead"], 2, out VarStrErr))
                            Log(VarStrErr);
            }
            RefreshMessages();
        }

        List<DataRowView> SelectedRows()
        {
            // Returns the bound DataRowView of each selected grid row, or an empty list when no
            // row is selected.
            return DgvMes.SelectedRows.Cast<DataGridViewRow>().Select(r => (DataRowView)r.DataBoundItem).ToList();
        }

        /// <summary>
        /// A new document (saved into the drafts folder "2"), or the selected message in the view
        /// form (which marks it viewed), or in the view form that adds signatures.
        /// </summary>
        public FrmCreateViewMessage OpenMessage(bool? VarIsAddSign)
        {
            string VarStrErr;
            DataRowView VarRow = SelectedRows().FirstOrDefault();
            // Viewing and signing need a selected row. Creating a message does not.
            if (VarIsAddSign.HasValue && VarRow == null) return null;
            // A new message always goes to folder "2", searched at any depth. Viewing and signing
            // use the folder that is selected.
            TreeNode VarNode = VarIsAddSign.HasValue ? TvDir.SelectedNode : TvDir.Nodes.Find("2", true).First();
            uint? VarIdMesHead = VarRow == null ? null : (uint?)Convert.ToUInt32(VarRow["IdMesHead"]);
            var VarFrm = VarIsAddSign == null ? new FrmCreateViewMessage(VarNode) : VarIsAddSign.Value ? new FrmCreateViewMessage(VarIdMesHead, VarNode, null)
                : new FrmCreateViewMessage(VarIdMesHead, VarNode, VarNode.Text, null);
            VarFrm.onUpdateMessage += FrmCreateViewMessage_UpdateMessage;
            VarFrm.onRefreshDir += FrmCreateViewMessage_RefreshDir;
            // The constructor can leave the form disposed. Such a form is not shown, the message
            // is not marked read, and it is still returned.
            if (!VarFrm.IsDisposed) VarFrm.Show();
            // Only view mode sets IsReadMes to 1. UpdateViewingED later looks for that value when
            // it sends read receipts.
            if (VarIsAddSign == false && !VarFrm.IsDisposed && !CSqlQuery.MessageHeadIsReadMes_Update(VarIdMesHead, 1, out VarStrErr))
                Log(VarStrErr);
            return VarFrm;
        }

        /// <summary>Receives the inbox (IOperationED.ReceivingServerED), then shows the folder again.</summary>
        public void Receive()
        {
            string VarStrErr;
            int VarCount;
            object VarTotal;
            // Exchange sets the flag and returns its old value. A 1 means another receive is
            // running, so this call leaves without touching the flag. Only the call that set the
            // flag resets it, in finally.
            if (OED == null || Interlocked.Exchange(ref IsReceiving, 1) == 1) return;
            try
            {
                // The label and progress-bar names are passed as text. The count and total
                // returned are not used here.
                if (!OED.ReceivingServerED(out VarStrErr, "LblReceive", "PbReceive", out VarCount, out VarTotal))
                    Log(VarStrErr);
                // The progress bar is removed whether receiving succeeded or not.
                GlobalFunction.RemoveProgressBar(SsProgress, "LblReceive", "PbReceive");
                RefreshMessages();
            }
            finally { IsReceiving = 0; }
        }

        /// <summary>Forwards the selected messages to the recipients and with the signatures FrmAddSignReceiver collects.</summary>
        void ForwardSelected()
        {
            string VarStrErr;
            List<DataRowView> VarRows = SelectedRows();
            // Does nothing with no selection or without the licence's access.
            if (VarRows.Count == 0 || !GlobalVariable.IsAccessAccLic) return;
            var VarLogHistED = new DSLogHistED();
            using (var VarFrm = new FrmAddSignReceiver(VarLogHistED))
            {
                if (VarFrm.ShowDialog(this) != DialogResult.OK) return;
                // These lookups depend on the checkbox names CbIsDelivOrder and CbIsReadOrder
                // inside FrmAddSignReceiver.
                int VarIsDelivOrder = ((CheckBox)VarFrm.Controls.Find("CbIsDelivOrder", true)[0]).Checked ? 1 : 0;
                int VarIsReadOrder = ((CheckBox)VarFrm.Controls.Find("CbIsReadOrder", true)[0]).Checked ? 1 : 0;
                // Each selected row goes in as a SelectED built from its IdMesHead, LogHistED and
                // TechInfo. The collected VarLogHistED goes with it.
                Check(OED.ReplySelectED(VarRows.Select(r => new SelectED(Convert.ToUInt32(r["IdMesHead"]), r["LogHistED"], r["TechInfo"])).ToList(), VarFrm.DSGlobalAddSR,
                    1, 1, VarIsDelivOrder, VarIsReadOrder, VarLogHistED, VarFrm.ListReciever, 0, out VarStrErr), VarStrErr);
            }
            // Runs on the UI thread, so the grid is reloaded directly, without BeginInvoke.
            LoadMessages();
        }

        /// <summary>
        /// Replaces any earlier cut. Nothing moves until PasteMessages runs, and cutting with no
        /// selection makes the next paste only reload the grid.
        /// </summary>
        public void CutMessages() { CutIdMesHead = SelectedRows().Select(r => r["IdMesHead"].ToString()).ToList(); }

        public void PasteMessages()
        {
            string VarStrErr;
            // The cut messages move into the folder selected at paste time.
            if (CutIdMesHead.Count > 0 && TvDir.SelectedNode != null
                && Check(CSqlQuery.MoveED_Update(Convert.ToUInt32(TvDir.SelectedNode.Name), string.Join(",", CutIdMesHead), out VarStrErr), VarStrErr))
                CutIdMesHead.Clear();
            LoadMessages();
        }

        /// <summary>A subfolder of the selected folder: same top folder (IdGlobalRef), one level deeper.</summary>
        public void NewDir(string VarNameDir)
        {
            string VarStrErr;
            // Blank names are ignored, including the null returned when the name dialog is closed.
            if (TvDir.SelectedNode == null || string.IsNullOrWhiteSpace(VarNameDir)) return;
            var VarInfo = (InformationNode)TvDir.SelectedNode.Tag;
            // The new folder's top folder is the parent's IdGlobalRef, or the parent itself when
            // that is null (a top folder). Its level is the parent's LevelSheet plus 1, with null
            // counted as 0: a root gives 1, a level-2 folder gives 3. A non-null new id counts as
            // success.
            Check(CSqlQuery.DirTree_Insert(VarNameDir, VarInfo.VarIdGlobalRef ?? Convert.ToUInt32(TvDir.SelectedNode.Name), TvDir.SelectedNode.Name,
                (VarInfo.VarLevelSheet ?? 0) + 1, GlobalVariable.IdAcc, out VarStrErr).HasValue, VarStrErr);
            LoadDirs();
        }

        /// <summary>Only the user's own folders (not the top ones) are renamed or deleted; a folder that holds messages stays.</summary>
        public void RenameDir(string VarNameDir)
        {
            string VarStrErr;
            // Parent == null marks a top-level folder, and those are never renamed.
            if (TvDir.SelectedNode == null || TvDir.SelectedNode.Parent == null || string.IsNullOrWhiteSpace(VarNameDir)) return;
            Check(CSqlQuery.ReNameDir_Update(Convert.ToUInt32(TvDir.SelectedNode.Name), VarNameDir, out VarStrErr), VarStrErr);
            LoadDirs();
        }

        public void DeleteDir()
        {
            string VarStrErr;
            TreeNode VarNode = TvDir.SelectedNode;
            // Top folders and folders with subfolders are left alone without a message.
            if (VarNode == null || VarNode.Parent == null || VarNode.Nodes.Count > 0) return;
            DataTable VarMes = CSqlQuery.IsMessageDirTree(VarNode.Name, GlobalVariable.IdAcc, out VarStrErr);
            // Stops at the first failure: a failed query, a folder that still holds messages, or a
            // failed delete. Selecting the parent before LoadDirs makes the rebuilt tree select
            // the parent again by its name.
            if (Check(VarMes != null, VarStrErr) && Check(VarMes.Rows.Count == 0, "Папка містить ЕД") && Check(CSqlQuery.DirTree_Delete(VarNode.Name, out VarStrErr), VarStrErr))
                TvDir.SelectedNode = VarNode.Parent;
            LoadDirs();
        }

        /// <summary>The folder name the user enters in FrmNameDir, or null when the dialog is closed.</summary>
        string AskNameDir(string VarCaption, string VarNameDir)
        {
            // Any result other than OK gives null, which NewDir and RenameDir treat as a cancel.
            using (var VarFrm = new FrmNameDir(VarCaption, VarNameDir))
                return VarFrm.ShowDialog(this) == DialogResult.OK ? VarFrm.NameDir : null;
        }

        /// <summary>
        /// A message from other software (Cooperation, OUT folder): saved as the logged-in account's
        /// signed document, then sent like the documents the client sends on its own (drafts, then sent).
        /// Like the send button, only with the licence's access; a refusal is logged like the other failures.
        /// </summary>
        static object CoopSend(CooperationOutMessageData VarMessage)
        {
            // Static, so it uses only globals and no controls. The bool result is returned boxed
            // as object.
            string VarStrErr = string.Empty, VarVerify, VarDel1 = string.Empty, VarDel2 = string.Empty, VarDel3 = string.Empty;
            if (!GlobalVariable.IsAccessAccLic)
            {
                // The refusal is logged with GlobalVariable.StrRez1 and the caller's GUID.
                Log(GlobalVariable.StrRez1, null, VarMessage.MesGuid);
                return false;
            }
            DateTime VarNow = DateTime.Now;
            // Each message gets its own CSP object, since a static handler cannot reach the form's
            // OED.
            IOperationED VarOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStrErr);
            var VarDSMessage = new DSMessage();
            var VarDSGlobal = new DSGlobal();
            DSMessage.MesCMSRow VarCMS = VarDSMessage.MesCMS.NewMesCMSRow();
            VarCMS.IdTypeMes = VarMessage.IdTypeMes;
            VarCMS.Topic = VarMessage.Topic;
            VarCMS.PostLetters = VarMessage.PostLetters;
            // A blank GUID is replaced by a new one. Otherwise the caller's GUID is kept, and the
            // failure log carries it.
            VarCMS.MesGuid = string.IsNullOrWhiteSpace(VarMessage.MesGuid) ? Guid.NewGuid().ToString() : VarMessage.MesGuid;
            VarCMS.DateClient = VarNow;
            VarCMS.SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);
            VarCMS.SenderName = GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, null);
            VarCMS.DBVersion = GlobalVariableClient.DBVersionStr;
            VarDSMessage.MesCMS.AddMesCMSRow(VarCMS);
            // A null attachment list is taken as empty. The same holds for the recipient
            // certificates below.
            foreach (AttachData VarAttach in VarMessage.attachments ?? new List<AttachData>())
            {
                DSMessage.MesAttachmentsRow VarAtt = VarDSMessage.MesAttachments.NewMesAttachmentsRow();
                VarAtt.Path = VarAttach.Path;
                VarAtt.NameFile = VarAttach.FileName;
                VarAtt.AtGuid = VarAttach.attGuid.ToString();
                VarDSMessage.MesAttachments.AddMesAttachmentsRow(VarAtt);
            }
            // Adds the sender's own signature entry from the selected certificate, with the CN
            // taken from its subject.
            GlobalFunction.AddLsitSignLetters(ref VarStrErr, VarDSGlobal, GlobalVariable.X509Certificate2Select, 1, GlobalFunction.ParseString("CN", GlobalVariable.X509Certificate2Select.Subject),
                GlobalVariable.X509Certificate2Select.SerialNumber, GlobalVariable.DevicePIN, GlobalVariable.DeviceSelect);
            foreach (var VarCert in VarMessage.RecieversCertificate ?? new List<System.Security.Cryptography.X509Certificates.X509Certificate2>())
            {
                // Each recipient certificate is looked up in the local account table. The
                // recipient is then added as NotSended, with the same timestamp as the message.
                DataRow VarAcc = CSqlQuery.AccountCertifacet_Select(GlobalFunction.CertificateToByteArray(VarCert), out VarStrErr).Rows[0];
                GlobalFunction.AddMesRecievers(VarDSGlobal, Convert.ToUInt32(VarAcc["IdAcc"]), VarNow, (uint)MessageStatus.NotSended, VarAcc["X509Certificate"], VarAcc["X509CertificateEncrypt"], ref VarStrErr);
            }
            uint? VarIdMesHead = null;
            byte[] VarSigned;
            DateTime? VarDateServer;
            var VarLogHistED = new DSLogHistED();
            var VarMesLogs = new List<MesLogs>();
            byte[] VarTechInfo = VarMessage.TechInfo == null ? null : GlobalFunction.ObjectToByteArray(string.Join(Environment.NewLine, VarMessage.TechInfo));
            // Saving into folder 2 fills VarIdMesHead and VarSigned. Sending (folder 3) runs only
            // if saving succeeded, and it reuses both values.
            bool VarIsOk = VarOED != null && VarOED.SaveMessageDataBase(1, GlobalVariable.X509Certificate2EncryptSelect, ref VarIdMesHead, 2u, VarDSMessage, VarDSGlobal, VarNow,
                    VarMessage.IdTypeMes, VarMessage.PostLetters, VarMessage.Topic, VarMessage.IsDelivOrder, VarMessage.IsReadOrder, string.Empty, out VarStrErr, out VarSigned, out VarVerify,
                    ref VarDel1, ref VarDel2, ref VarDel3, TypePath.VarComputer, GlobalVariable.VarLog, VarLogHistED, VarMesLogs, null, VarTechInfo)
                && VarOED.SendMessage(null, VarMesLogs, VarLogHistED, VarIdMesHead, 3u, VarDSGlobal, VarDSMessage, VarNow, VarMessage.IdTypeMes, VarMessage.PostLetters, VarMessage.Topic,
                    VarMessage.IsDelivOrder, VarMessage.IsReadOrder, ref VarSigned, GlobalVariableClient.DBVersionStr, out VarStrErr, out VarDateServer, out VarVerify);
            if (!VarIsOk)
                Log(VarStrErr, VarIdMesHead, VarCMS.MesGuid);
            return VarIsOk;
        }

        /// <summary>A resend request from other software: the message (by its GUID) again to the recipients of the given certificates.</summary>
        static object CoopResend(CooperationOutMessageData VarMessage)
        {
            string VarStrErr;
            // Maps each recipient certificate to its account's GuidAcc through the local account
            // table.
            var VarGuids = VarMessage.RecieversCertificate.Select(c => Guid.Parse(CSqlQuery.AccountCertifacet_Select(GlobalFunction.CertificateToByteArray(c), out VarStrErr).Rows[0]["GuidAcc"].ToString())).ToList();
            // Statuses are set back to Sended only after the server accepts the resend. All()
            // stops at the first failed update and returns false.
            return Client.ResendMessage(Guid.Parse(VarMessage.MesGuid), VarGuids)
                && VarGuids.All(g => CSqlQuery.SetMessageStatusResendMessage_Update(GlobalVariable.IdAcc, VarMessage.MesGuid, null, g.ToString(), MessageStatus.Sended, out VarStrErr));
        }
    }
}
