using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    /// of CManagWindow and of the progress bars, receiving every TimerGetMessage, the file exchange
    /// (Cooperation) and a menu of the forms nothing else opens.
    /// </summary>
    public class FrmMain : Form
    {
        public readonly TreeView TvDir = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        public readonly DataGridView DgvMes = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false };
        readonly StatusStrip SsWindows = new StatusStrip(), SsProgress = new StatusStrip();
        readonly System.Windows.Forms.Timer TmrGetMessage = new System.Windows.Forms.Timer(), TmrMessageStatus = new System.Windows.Forms.Timer(),
            TmrUpdateAcc = new System.Windows.Forms.Timer(), TmrUpdateViewingED = new System.Windows.Forms.Timer();
        readonly object BusyStatus = new object(), BusyAcc = new object(), BusyViewingED = new object();
        readonly IOperationED OED;
        List<string> CutIdMesHead = new List<string>();
        int IsReceiving;

        public FrmMain()
        {
            string err;
            Text = "Електронні документи: " + GlobalVariable.FullName;
            Size = new System.Drawing.Size(1000, 650);
            OED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out err);
            foreach (var c in new[] { "DateClient:Дата", "Topic:Тема", "StrSender:Відправник", "StrReciever:Одержувачі", "NameTypeMes:Тип ЕД", "InputNumED:№ ЕД" })
                DgvMes.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = c.Split(':')[0], HeaderText = c.Split(':')[1], Width = 180 });
            DgvMes.Columns[5].Visible = Configurator.GetValueConfigurationLocalAcc("IsInputNumED", GlobalVariable.IdAcc) == "1";
            var split = new SplitContainer { Dock = DockStyle.Fill, Size = ClientSize };
            split.SplitterDistance = 220;
            split.Panel1.Controls.Add(TvDir);
            split.Panel2.Controls.Add(DgvMes);
            var menu = new MenuStrip();
            Menu(menu, "Документ", Item("Створити", (s, e) => OpenMessage(null)), Item("Відкрити", (s, e) => OpenMessage(false)),
                Item("Додати ЕЦП", (s, e) => OpenMessage(true)), Item("Переслати вибрані…", (s, e) => ForwardSelected()),
                Item("Отримати", (s, e) => Receive()), Item("Вирізати", (s, e) => CutMessages()),
                Item("Вставити в папку", (s, e) => PasteMessages()));
            Menu(menu, "Папка", Item("Створити", (s, e) => NewDir(Ask("Нова папка", ""))),
                Item("Перейменувати", (s, e) => RenameDir(TvDir.SelectedNode == null ? null : Ask("Перейменувати папку", TvDir.SelectedNode.Text))), Item("Видалити", (s, e) => DeleteDir()));
            Menu(menu, "Довідники", Item("Адресна книга", (s, e) => new FrmAccount(true, false).Show()), Item("Центри сертифікації", (s, e) => new FrmCA().Show()),
                Item("Простір", (s, e) => new FrmSpace().Show()), Item("Юридичні особи", (s, e) => new FrmLegalEntity().Show()),
                Item("Фізичні особи", (s, e) => new FrmPersonPhysical().Show()), Item("Тип ЕД", (s, e) => new FrmTypeMessage().Show()),
                Item("Статус листа", (s, e) => new FrmStatusMessage().Show()), Item("Шаблони", (s, e) => new FrmPattern().Show()),
                Item("Групи акаунтів", (s, e) => new FrmAccGroup().Show()), Item("Сертифікати печаток", (s, e) => new FrmAccListSignet().Show()));
            Menu(menu, "Налаштування", Item("Налаштування програми", (s, e) => new frmSettings().Show()), Item("Налаштування профілю", (s, e) => new FrmLocalSetting().ShowDialog(this)));
            Controls.AddRange(new Control[] { split, SsProgress, SsWindows, menu });
            MainMenuStrip = menu;

            CManagWindow.manWnd = new CManagWindow(this, SsWindows);
            GlobalVariable.ListEDProgressBar = SsProgress;
            TvDir.AfterSelect += (s, e) => LoadMessages();
            DgvMes.CellDoubleClick += (s, e) => OpenMessage(false);
            LoadDirs();

            Cooperation.onNewOutMessage += CoopSend;
            Cooperation.onResendOutMessage += CoopResend;
            Cooperation.Initialize();
            TmrGetMessage.Interval = (int)GlobalVariableClient.TimerGetMessage.TotalMilliseconds;
            TmrGetMessage.Tick += (s, e) => new Thread(Receive) { IsBackground = true }.Start();
            TmrGetMessage.Start();
            TmrMessageStatus.Interval = (int)GlobalVariableClient.TimerMessageStatus.TotalMilliseconds;
            TmrMessageStatus.Tick += (s, e) => Start(BusyStatus, UpdateStatuses);
            TmrMessageStatus.Start();
            TmrUpdateAcc.Interval = (int)GlobalVariableClient.TimerUpdateAcc.TotalMilliseconds;
            TmrUpdateAcc.Tick += (s, e) => Start(BusyAcc, UpdateAcc);
            TmrUpdateAcc.Start();
            TmrUpdateViewingED.Interval = (int)GlobalVariableClient.TimerUpdateViewingED.TotalMilliseconds;
            TmrUpdateViewingED.Tick += (s, e) => Start(BusyViewingED, UpdateViewingED);
            TmrUpdateViewingED.Start();
            FormClosed += (s, e) => { Cooperation.onNewOutMessage -= CoopSend; Cooperation.onResendOutMessage -= CoopResend; Client.CloseSession(); };
            Disposed += (s, e) => { TmrGetMessage.Dispose(); TmrMessageStatus.Dispose(); TmrUpdateAcc.Dispose(); TmrUpdateViewingED.Dispose(); };
        }

        static ToolStripMenuItem Item(string text, EventHandler click) { return new ToolStripMenuItem(text, null, click); }

        static void Menu(MenuStrip menu, string text, params ToolStripItem[] items) { menu.Items.Add(new ToolStripMenuItem(text, null, items)); }

        bool Check(bool ok, string err)
        {
            if (!ok) GlobalFunction.MessageBoxShow(this, err, 300);
            return ok;
        }

        /// <summary>The folders of DirTree_Select as a tree: each under its IdParentRef.</summary>
        public void LoadDirs()
        {
            string err, selected = TvDir.SelectedNode == null ? "1" : TvDir.SelectedNode.Name;
            DataRow[] rows = CSqlQuery.DirTree_Select(null, GlobalVariable.IdAcc, out err).Select(null, "IdDirTree");
            Check(err == string.Empty, err);
            var nodes = rows.ToDictionary(r => r["IdDirTree"].ToString(), r => new TreeNode(r["NameDir"].ToString()) { Name = r["IdDirTree"].ToString(),
                Tag = new InformationNode(r["IdGlobalRef"], r["IdParentRef"], r["LevelSheet"], null, r["NameDir"], null, null, null, null, null, null, null) });
            TvDir.Nodes.Clear();
            foreach (DataRow r in rows)
            {
                TreeNode parent;
                (nodes.TryGetValue(r["IdParentRef"].ToString(), out parent) ? parent.Nodes : TvDir.Nodes).Add(nodes[r["IdDirTree"].ToString()]);
            }
            TvDir.ExpandAll();
            TvDir.SelectedNode = TvDir.Nodes.Find(selected, true).FirstOrDefault() ?? (TvDir.Nodes.Count > 0 ? TvDir.Nodes[0] : null);
        }

        /// <summary>The selected folder's messages (MessageHead_Select).</summary>
        public void LoadMessages()
        {
            string err;
            if (TvDir.SelectedNode == null) return;
            DgvMes.DataSource = CSqlQuery.MessageHead_Select(TvDir.SelectedNode.Name, null, null, out err, GlobalVariable.IdAcc);
            Check(err == string.Empty, err);
        }

        void RefreshMessages()
        {
            if (!IsDisposed) BeginInvoke((Action)LoadMessages);
        }

        static void Log(string err, uint? id = null, string guid = "")
        {
            if (GlobalVariable.VarLog != null)
                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(err, NLog.LogLevel.Error, GlobalVariable.VarStrLoggerNameForGlobalProgram, id, guid));
        }

        /// <summary>A timer's job on a thread of its own, skipped while its last run still works; a fault is logged.</summary>
        static void Start(object busy, ThreadStart job)
        {
            new Thread(() =>
            {
                if (!Monitor.TryEnter(busy)) return;
                try { job(); }
                catch (Exception ex) { Log(ex.Message); }
                finally { Monitor.Exit(busy); }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The recipients' statuses of the account's messages still "sent" (StatusMessageSender_Select), as
        /// the server has them (Client.GetMessageStatus), written into its copies (SetMessageStatus_Update).
        /// </summary>
        public void UpdateStatuses()
        {
            string err;
            DataTable sent = CSqlQuery.StatusMessageSender_Select(GlobalVariable.IdAcc, out err);
            if (sent == null) Log(err);
            if (sent == null || sent.Rows.Count == 0) return;
            foreach (var st in Client.GetMessageStatus(sent.Rows.Cast<DataRow>().Select(r => new Guid(r["MesGuid"].ToString())).Distinct().ToList()))
                if (st.StatusID != MessageStatus.Sended && !CSqlQuery.SetMessageStatus_Update(GlobalVariable.IdAcc, null, st.MessageGuid.ToString(), st.DateRecieve, st.StatusID, st.RecieverCertificate, out err))
                    Log(err);
            RefreshMessages();
        }

        /// <summary>The accounts and the address book from the server (GlobalFunctionClient.UpdateAddressBook).</summary>
        public void UpdateAcc()
        {
            string err;
            if (!GlobalFunctionClient.UpdateAddressBook(out err)) Log(err);
        }

        /// <summary>
        /// A message opened in the view form is viewed (IsReadMes 1). For each viewed message of the inbox that asks
        /// for a read receipt (IsReadOrder 1) the receipt goes to its sender (SendMessageReadOrder: type 5, the text
        /// quotes "№ ЕД: " and the message's GUID) and the message is marked as answered (IsReadOrder 2); a receipt
        /// received marks the account's own copy of the quoted message the same way: read by the recipient.
        /// </summary>
        public void UpdateViewingED()
        {
            string err, verify;
            DataTable all = CSqlQuery.MessageHead_Select(null, null, null, out err, GlobalVariable.IdAcc);
            if (all == null) Log(err);
            if (all == null || OED == null) return;
            foreach (DataRow r in all.Rows)
            {
                bool inbox = r["IdDirTree"].ToString() == "1" || r["IdGlobalRef"].ToString() == "1";
                if (inbox && r["IsReadMes"].ToString() == "1" && r["IsReadOrder"].ToString() == "1")
                {
                    var ds = new DSMessage();
                    ds.MesCMS.AddMesCMSRow(r["MesGuid"].ToString(), r["Topic"].ToString(), r["PostLetters"].ToString(), Convert.ToUInt32(r["IdTypeMes"]), Convert.ToDateTime(r["DateClient"]),
                        r["DBVersion"].ToString(), (byte[])CSqlQuery.Account_Select(r["IdAccSender"], out err).Rows[0]["X509Certificate"], r["StrSender"].ToString());
                    if (!OED.SendMessageReadOrder(ds, out err, out verify, null) || !CSqlQuery.MessageHeadIsReadOrder_Update(r["IdMesHead"], 2, out err))
                        Log(err);
                }
                System.Text.RegularExpressions.Match quoted = System.Text.RegularExpressions.Regex.Match(r["PostLetters"].ToString(), "№ ЕД:\\s+(\\S+)");
                if (inbox && r["IdTypeMes"].ToString() == "5" && quoted.Success)
                    foreach (DataRow own in all.Select("IsReadOrder = 1 and MesGuid = '" + quoted.Groups[1].Value.Replace("'", "''") + "'"))
                        if (!CSqlQuery.MessageHeadIsReadOrder_Update(own["IdMesHead"], 2, out err))
                            Log(err);
            }
            RefreshMessages();
        }

        List<DataRowView> SelectedRows()
        {
            return DgvMes.SelectedRows.Cast<DataGridViewRow>().Select(r => (DataRowView)r.DataBoundItem).ToList();
        }

        /// <summary>
        /// A new document (saved into the drafts folder "2"), or the selected message in the view
        /// form, or in the view form that adds signatures.
        /// </summary>
        public FrmCreateViewMessage OpenMessage(bool? addSign)
        {
            DataRowView row = SelectedRows().FirstOrDefault();
            if (addSign.HasValue && row == null) return null;
            TreeNode node = addSign.HasValue ? TvDir.SelectedNode : TvDir.Nodes.Find("2", true).First();
            uint? id = row == null ? null : (uint?)Convert.ToUInt32(row["IdMesHead"]);
            var frm = addSign == null ? new FrmCreateViewMessage(node) : addSign.Value ? new FrmCreateViewMessage(id, node, null)
                : new FrmCreateViewMessage(id, node, node.Text, null);
            frm.onUpdateMessage += (dir, result) => RefreshMessages();
            frm.onRefreshDir += (dir, result) => { RefreshMessages(); return true; };
            if (!frm.IsDisposed) frm.Show();
            string err;
            if (addSign == false && !frm.IsDisposed && !CSqlQuery.MessageHeadIsReadMes_Update(id, 1, out err))
                Log(err);
            return frm;
        }

        /// <summary>Receives the inbox (IOperationED.ReceivingServerED), then shows the folder again.</summary>
        public void Receive()
        {
            string err;
            int count;
            object total;
            if (OED == null || Interlocked.Exchange(ref IsReceiving, 1) == 1) return;
            try
            {
                if (!OED.ReceivingServerED(out err, "LblReceive", "PbReceive", out count, out total))
                    Log(err);
                GlobalFunction.RemoveProgressBar(SsProgress, "LblReceive", "PbReceive");
                RefreshMessages();
            }
            finally { IsReceiving = 0; }
        }

        /// <summary>Forwards the selected messages to the recipients and with the signatures FrmAddSignReceiver collects.</summary>
        void ForwardSelected()
        {
            string err;
            List<DataRowView> rows = SelectedRows();
            if (rows.Count == 0 || !GlobalVariable.IsAccessAccLic) return;
            var hist = new DSLogHistED();
            using (var frm = new FrmAddSignReceiver(hist))
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                Func<string, int> flag = name => ((CheckBox)frm.Controls.Find(name, true)[0]).Checked ? 1 : 0;
                Check(OED.ReplySelectED(rows.Select(r => new SelectED(Convert.ToUInt32(r["IdMesHead"]), r["LogHistED"], r["TechInfo"])).ToList(), frm.DSGlobalAddSR,
                    1, 1, flag("CbIsDelivOrder"), flag("CbIsReadOrder"), hist, frm.ListReciever, 0, out err), err);
            }
            LoadMessages();
        }

        public void CutMessages() { CutIdMesHead = SelectedRows().Select(r => r["IdMesHead"].ToString()).ToList(); }

        public void PasteMessages()
        {
            string err;
            if (CutIdMesHead.Count > 0 && TvDir.SelectedNode != null && Check(CSqlQuery.MoveED_Update(Convert.ToUInt32(TvDir.SelectedNode.Name), string.Join(",", CutIdMesHead), out err), err))
                CutIdMesHead.Clear();
            LoadMessages();
        }

        /// <summary>A subfolder of the selected folder: same top folder (IdGlobalRef), one level deeper.</summary>
        public void NewDir(string name)
        {
            string err;
            if (TvDir.SelectedNode == null || string.IsNullOrWhiteSpace(name)) return;
            var info = (InformationNode)TvDir.SelectedNode.Tag;
            Check(CSqlQuery.DirTree_Insert(name, info.VarIdGlobalRef ?? Convert.ToUInt32(TvDir.SelectedNode.Name), TvDir.SelectedNode.Name,
                (info.VarLevelSheet ?? 0) + 1, GlobalVariable.IdAcc, out err).HasValue, err);
            LoadDirs();
        }

        /// <summary>Only the user's own folders (not the top ones) are renamed or deleted; a folder that holds messages stays.</summary>
        public void RenameDir(string name)
        {
            string err;
            if (TvDir.SelectedNode == null || TvDir.SelectedNode.Parent == null || string.IsNullOrWhiteSpace(name)) return;
            Check(CSqlQuery.ReNameDir_Update(Convert.ToUInt32(TvDir.SelectedNode.Name), name, out err), err);
            LoadDirs();
        }

        public void DeleteDir()
        {
            string err;
            TreeNode node = TvDir.SelectedNode;
            if (node == null || node.Parent == null || node.Nodes.Count > 0) return;
            DataTable mes = CSqlQuery.IsMessageDirTree(node.Name, GlobalVariable.IdAcc, out err);
            if (Check(mes != null, err) && Check(mes.Rows.Count == 0, "Папка містить ЕД") && Check(CSqlQuery.DirTree_Delete(node.Name, out err), err))
                TvDir.SelectedNode = node.Parent;
            LoadDirs();
        }

        string Ask(string caption, string text)
        {
            var box = new TextBox { Text = text, Dock = DockStyle.Top };
            var ok = new Button { Text = "Ок", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            using (var frm = new Form { Text = caption, Size = new System.Drawing.Size(320, 110), AcceptButton = ok, StartPosition = FormStartPosition.CenterParent })
            {
                frm.Controls.AddRange(new Control[] { box, ok });
                return frm.ShowDialog(this) == DialogResult.OK ? box.Text.Trim() : null;
            }
        }

        /// <summary>
        /// A message from other software (Cooperation, OUT folder): saved as the logged-in account's
        /// signed document, then sent like the documents the client sends on its own (drafts, then sent).
        /// Like the send button, only with the licence's access.
        /// </summary>
        static object CoopSend(CooperationOutMessageData m)
        {
            string err = string.Empty, verify, del1 = string.Empty, del2 = string.Empty, del3 = string.Empty;
            if (!GlobalVariable.IsAccessAccLic)
            {
                Log(GlobalVariable.StrRez1, null, m.MesGuid);
                return false;
            }
            DateTime now = DateTime.Now;
            IOperationED oed = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out err);
            var dsm = new DSMessage();
            var dsg = new DSGlobal();
            DSMessage.MesCMSRow cms = dsm.MesCMS.NewMesCMSRow();
            cms.IdTypeMes = m.IdTypeMes;
            cms.Topic = m.Topic;
            cms.PostLetters = m.PostLetters;
            cms.MesGuid = string.IsNullOrWhiteSpace(m.MesGuid) ? Guid.NewGuid().ToString() : m.MesGuid;
            cms.DateClient = now;
            cms.SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);
            cms.SenderName = GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null, GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ", null, null);
            cms.DBVersion = GlobalVariableClient.DBVersionStr;
            dsm.MesCMS.AddMesCMSRow(cms);
            foreach (AttachData a in m.attachments ?? new List<AttachData>())
            {
                DSMessage.MesAttachmentsRow att = dsm.MesAttachments.NewMesAttachmentsRow();
                att.Path = a.Path;
                att.NameFile = a.FileName;
                att.AtGuid = a.attGuid.ToString();
                dsm.MesAttachments.AddMesAttachmentsRow(att);
            }
            GlobalFunction.AddLsitSignLetters(ref err, dsg, GlobalVariable.X509Certificate2Select, 1, GlobalFunction.ParseString("CN", GlobalVariable.X509Certificate2Select.Subject),
                GlobalVariable.X509Certificate2Select.SerialNumber, GlobalVariable.DevicePIN, GlobalVariable.DeviceSelect);
            foreach (var cert in m.RecieversCertificate ?? new List<System.Security.Cryptography.X509Certificates.X509Certificate2>())
            {
                DataRow acc = CSqlQuery.AccountCertifacet_Select(GlobalFunction.CertificateToByteArray(cert), out err).Rows[0];
                GlobalFunction.AddMesRecievers(dsg, Convert.ToUInt32(acc["IdAcc"]), now, (uint)MessageStatus.NotSended, acc["X509Certificate"], acc["X509CertificateEncrypt"], ref err);
            }
            uint? id = null;
            byte[] signed;
            DateTime? dateServer;
            var hist = new DSLogHistED();
            var logs = new List<MesLogs>();
            byte[] techInfo = m.TechInfo == null ? null : GlobalFunction.ObjectToByteArray(string.Join(Environment.NewLine, m.TechInfo));
            bool ok = oed != null && oed.SaveMessageDataBase(1, GlobalVariable.X509Certificate2EncryptSelect, ref id, 2u, dsm, dsg, now, m.IdTypeMes, m.PostLetters, m.Topic,
                    m.IsDelivOrder, m.IsReadOrder, string.Empty, out err, out signed, out verify, ref del1, ref del2, ref del3, TypePath.VarComputer, GlobalVariable.VarLog, hist, logs, null, techInfo)
                && oed.SendMessage(null, logs, hist, id, 3u, dsg, dsm, now, m.IdTypeMes, m.PostLetters, m.Topic, m.IsDelivOrder, m.IsReadOrder, ref signed,
                    GlobalVariableClient.DBVersionStr, out err, out dateServer, out verify);
            if (!ok)
                Log(err, id, cms.MesGuid);
            return ok;
        }

        /// <summary>A resend request from other software: the message (by its GUID) again to the recipients of the given certificates.</summary>
        static object CoopResend(CooperationOutMessageData m)
        {
            string err;
            var guids = m.RecieversCertificate.Select(c => Guid.Parse(CSqlQuery.AccountCertifacet_Select(GlobalFunction.CertificateToByteArray(c), out err).Rows[0]["GuidAcc"].ToString())).ToList();
            return Client.ResendMessage(Guid.Parse(m.MesGuid), guids)
                && guids.All(g => CSqlQuery.SetMessageStatusResendMessage_Update(GlobalVariable.IdAcc, m.MesGuid, null, g.ToString(), MessageStatus.Sended, out err));
        }
    }
}
