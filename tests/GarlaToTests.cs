/*
 * Exercises the viewer window FrmMainViewED by calling its private event handlers through
 * reflection, on archives built here, while a Windows Forms timer answers the modal dialogs those
 * handlers open. The collection turns off parallel runs because the tests share
 * Application.OpenForms, the clipboard, PATH and the GlobalVariable settings. Each test gets a new
 * main window and its own source and unpack folders. Archive writes a DSViewED as a DiffGram next
 * to a signed attachment and zips both; Open adds a folder node and runs the window's EventLoad on
 * it; Select picks a grid row and the first attachment before an attachment handler is called.
 * onDialog lets a test act on a dialog before it is answered, and messages collects the text of
 * every FrmMessageBoxShow seen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DataClasses;
using GarlaTo;
using RenraDex;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>
    /// Tests in this collection never run at the same time as tests of other collections.
    /// </summary>
    [CollectionDefinition("GarlaTo windows", DisableParallelization = true)]
    public class GarlaToWindows { }

    /// <summary>
    /// The viewer's jobs, run through FrmMainViewED's own handlers on archives packed the way the export
    /// packs them (DSViewED DiffGram and the attachment, zipped by GlobalFunction.CompressIonic), the
    /// attachment signed on a software token. A timer answers the dialogs the handlers open.
    /// </summary>
    [Collection("GarlaTo windows")]
    public class GarlaToTests : IDisposable
    {
        /// <summary>
        /// Covers private and static members, so private handlers and fields can be reached by
        /// name.
        /// </summary>
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Lazy makes the token device and signing certificate once, on Archive's first use, with
        /// whatever provider is current then.
        /// </summary>
        static readonly Lazy<Tuple<cDevice, X509Certificate2>> Signer = new Lazy<Tuple<cDevice, X509Certificate2>>(() => MakeSigner());
        /// <summary>
        /// temp keeps its trailing backslash; the search test builds the unpacked attachment path
        /// by appending to it.
        /// </summary>
        readonly string dir = TestFiles.NewDir(), temp = TestFiles.NewDir() + "\\";
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// A modal dialog runs its own message loop, which keeps this timer ticking while a handler
        /// waits in ShowDialog; every 50 ms it looks for modal forms.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 50 };
        readonly FrmMainViewED main;
        /// <summary>
        /// Returning false leaves a dialog open until a later tick; the default answers every
        /// dialog at once.
        /// </summary>
        Func<Form, bool> onDialog = f => true;
        /// <summary>
        /// The result given to FrmMessageBoxShow boxes; a test sets Cancel to decline a
        /// confirmation.
        /// </summary>
        DialogResult answer = DialogResult.OK;

        public GarlaToTests()
        {
            string err;
            // The viewer's own provider (Program.Main), whatever an earlier test left behind.
            GlobalVariable.ICryptCSP = GlobalFunction.Select_CSP(EnumerationCSP.TalvivioCSP, out err, 1);
            timer.Tick += (s, e) =>
            {
                // ToList copies the forms first, because answering a dialog changes OpenForms
                // while it would be enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    // The text is read before the box is answered, so tests can check what a
                    // handler reported.
                    if (f is FrmMessageBoxShow) messages.Add(Get<RichTextBox>(f, "RtbMessageErr").Text);
                    if (!onDialog(f)) continue;
                    // A form whose type name is DialogForm is closed by clicking its OK button, so
                    // its own OK handling runs; every other form gets a DialogResult, which ends
                    // its ShowDialog.
                    if (f.GetType().Name == "DialogForm") Controls(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    else f.DialogResult = f is FrmMessageBoxShow ? answer : DialogResult.OK;
                }
            };
            timer.Start();
            main = new FrmMainViewED();
            // VarDestDir is private; pointing it at temp keeps unpacked files inside this test's
            // folder.
            typeof(FrmMainViewED).GetField("VarDestDir", All).SetValue(main, temp);
            main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // A test may already have closed the window through the exit handler, so Close is
            // called only while it is alive.
            if (!main.IsDisposed) main.Close();
            timer.Stop();
        }

        static Tuple<cDevice, X509Certificate2> MakeSigner()
        {
            // The token and signing certificate come from the same helpers the crypto tests use,
            // for the user named user1.
            return Tuple.Create(CryptoServiceTests.Device(GlobalVariable.ICryptCSP, "user1"), CryptoServiceTests.Cert("user1", "sign"));
        }

        /// <summary>
        /// An archive named, as the export names it, after its message GUID, to two accounts; changed: the attachment changed
        /// after signing; edrpou: the sender a legal entity (its name in Agent).
        /// </summary>
        static string Archive(string folder, string topic, string sender, uint status = 2, bool changed = false, string edrpou = null)
        {
            string guid = Guid.NewGuid().ToString(), work = TestFiles.NewDir(), att = Path.Combine(work, "лист.txt"), err, st;
            File.WriteAllText(att, "вкладення " + topic);
            // The attachment is signed before the optional change, so a changed archive carries a
            // signature over the old content.
            byte[] sign = GlobalVariable.ICryptCSP.SignFileData(att, Signer.Value.Item1, Signer.Value.Item2, 1000, out err, out st);
            Assert.True(sign != null, err);
            if (changed) File.AppendAllText(att, "!");
            var ds = new DSViewED();
            // The head row has id 7; both recipient rows and the attachment row point to it.
            Row(ds.MessageHead, "IdMesHead", 7u, "MesGuid", guid, "Topic", topic, "PostLetters", "Текст " + topic, "IdTypeMes", 1u, "IdAcc", 1u, "IdAccSender", 2u);
            Row(ds.TypeMessage, "IdTypeMes", 1u, "NameTypeMes", "Лист");
            // The same status goes to both recipient rows; the search test sorts archives by it.
            Row(ds.MesRecievers, "IdMesHead", 7u, "IdAccReciever", 1u, "IdStatusMes", status);
            Row(ds.MesRecievers, "IdMesHead", 7u, "IdAccReciever", 2u, "IdStatusMes", status);
            Row(ds.Account, "IdAcc", 1u, "IdPer", 1u, "GuidAcc", "acc1");
            // With edrpou, account 2 points to the agent row through IdAg instead of to person 2;
            // the agent row is written either way.
            Row(ds.Account, "IdAcc", 2u, edrpou == null ? "IdPer" : "IdAg", 2u, "GuidAcc", "acc2");
            Row(ds.Agent, "IdAg", 2u, "FullName", sender, "EDRPOU", edrpou ?? "", "GuidAg", "ag2");
            Row(ds.Persons, "IdPer", 1u, "FamilyName", "Коваль", "GuidPer", "p1");
            Row(ds.Persons, "IdPer", 2u, "FamilyName", sender, "GuidPer", "p2");
            // HashSignLet carries the detached signature the viewer checks the attachment against.
            Row(ds.Attachments, "IdMesHead", 7u, "NameFile", "лист.txt", "AtGuid", "at" + guid, "HashSignLet", sign);
            // The DiffGram is written beside the attachment in the work folder, named after the
            // GUID plus ExtemZipFileSource.
            ds.WriteXml(Path.Combine(work, guid + GlobalVariable.ExtemZipFileSource), XmlWriteMode.DiffGram);
            string path = Path.Combine(folder, guid + GlobalVariable.ExtenFileZipED);
            // err is passed by ref and cleared first; a failed compress leaves its reason there.
            err = string.Empty;
            Assert.True(GlobalFunction.CompressIonic(new DirectoryInfo(work).GetFiles(), path, ref err), err);
            return path;
        }

        static void Row(DataTable t, params object[] kv)
        {
            DataRow r = t.NewRow();
            // kv alternates column name and value, so ("IdAcc", 1u) sets one column; an odd count
            // throws on the last name.
            for (int i = 0; i < kv.Length; i += 2) r[(string)kv[i]] = kv[i + 1];
            t.Rows.Add(r);
        }

        /// <summary>
        /// A field name that does not exist makes GetField return null and the call throw.
        /// </summary>
        static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, All).GetValue(o); }
        /// <summary>
        /// Depth-first: each control is followed by all of its descendants.
        /// </summary>
        static IEnumerable<Control> Controls(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x))); }
        /// <summary>
        /// Handlers take (sender, e); sender is always passed as null.
        /// </summary>
        object Call(string method, object e = null) { return typeof(FrmMainViewED).GetMethod(method, All).Invoke(main, new[] { null, e }); }
        DataGridView Grid { get { return Get<DataGridView>(main, "DgvMain2View1"); } }
        TreeView Tree { get { return Get<TreeView>(main, "TvDirView"); } }
        /// <summary>
        /// The Topic of each grid row in display order; tests sort it unless they are checking the
        /// order itself.
        /// </summary>
        string[] Topics { get { return Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Topic"].Value.ToString()).ToArray(); } }

        TreeNode Open(string folder, TreeNode parent = null)
        {
            // Tag holds the folder's DirectoryInfo, which the window reads back from the selected
            // node.
            var n = new TreeNode(folder) { Tag = new DirectoryInfo(folder) };
            (parent == null ? Tree.Nodes : parent.Nodes).Add(n);
            Tree.SelectedNode = n;
            // EventLoad fills the grid from the node's folder; archives in subfolders are not
            // listed, as the first test checks.
            typeof(FrmMainViewED).GetMethod("EventLoad", All).Invoke(main, new object[] { n });
            return n;
        }

        void Select(int row)
        {
            // The grid row is selected first, then the first item of the attachment list.
            Grid.Rows[row].Selected = true;
            Get<ListView>(main, "lvAttaches").Items[0].Selected = true;
        }

        [Fact]
        public void FolderTreeListPreviewAndView()
        {
            // The window's own startup has already added at least one folder node.
            Assert.Contains(Tree.Nodes.Cast<TreeNode>(), n => n.Tag is DirectoryInfo);
            Archive(dir, "Т1", "Шевчук");
            Archive(dir, "Т2", "Бондар");
            // This archive sits in a subfolder and must not be listed when only dir is opened.
            Archive(Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName, "Т3", "Ткач");
            Open(dir);
            Assert.Equal(new[] { "Т1", "Т2" }, Topics.OrderBy(t => t));
            int i = Array.IndexOf(Topics, "Т2");
            // Names are each followed by "; "; the recipients list account 1 before account 2.
            Assert.Equal("Бондар; ", Grid.Rows[i].Cells["StrSender"].Value);
            Assert.Equal("Коваль; Бондар; ", Grid.Rows[i].Cells["StrReciever"].Value);
            Select(i);
            Assert.Equal("Т2", Get<RichTextBox>(main, "RtbTopic").Text);
            Assert.Equal("Текст Т2", Get<RichTextBox>(main, "RtbPostLetters").Text);
            // The update handler opens the selected message in a FrmViewED owned by the main
            // window.
            Call("TsbUpdateMessage_Click");
            FrmViewED view = main.OwnedForms.OfType<FrmViewED>().Single();
            Application.DoEvents();
            Assert.Contains("Тема: Т2", Get<TextBox>(view, "TxtHead").Text);
            Assert.Contains("Одержувачі: Коваль; Бондар; " + Environment.NewLine, Get<TextBox>(view, "TxtHead").Text);
        }

        /// <summary>The sender a legal entity; signed with the CA stand-in's time stamp and OCSP answer, checked against the test CA.</summary>
        [Fact]
        public void SignatureVerifiesAndShowsItsSigner_AChangedAttachmentFails()
        {
            // The time stamp, OCSP and trusted-certificate settings point at the test CA, so the
            // check covers the time stamp and the certificate's status too.
            GlobalVariable.ICryptCSP.setTimeStampServer(new Uri(CryptoServiceTests.Ca.Value + "tsp/"));
            GlobalVariable.ICryptCSP.setOCSPServer(new Uri(CryptoServiceTests.Ca.Value + "ocsp/"));
            GlobalVariable.ICryptCSP.setTRUSTED_CERTS_DIR(CryptoServiceTests.Trusted);
            Archive(dir, "Т", "ТОВ Тест", edrpou: "12345678");
            Open(dir);
            Assert.Equal("Т", Topics.Single());
            // For a legal entity the sender shows the EDRPOU first, then the full name.
            Assert.Equal("12345678; ТОВ Тест; ", Grid.Rows[0].Cells["StrSender"].Value);
            Select(0);
            Call("TsmiIsVerifSignAtt_Click");
            Assert.StartsWith("Перевірка ЕЦП пройшла успішно", messages.Single());
            int ticks = 0;
            DataGridView signs = null;
            // The sign viewer fills its grid after opening, so it is left open until its grid has
            // rows or 100 ticks (about five seconds) pass; other dialogs are answered at once.
            onDialog = f => !(f is FrmViewSign) || (signs = Get<DataGridView>(f, "DgvSignLetters")).Rows.Count > 0 || ++ticks > 100;
            Call("TsmiViewSign_Click");
            // The signature row carries a DateTime time stamp from the CA.
            Assert.IsType<DateTime>(signs.Rows.Cast<DataGridViewRow>().Single().Cells["Timestamp"].Value);
            Assert.Contains("OK", (string)signs.Rows[0].Cells["StrOCSPStatusCertificate"].Value);

            string other = Directory.CreateDirectory(Path.Combine(dir, "changed")).FullName;
            // Its attachment gains a character after signing, so verification must fail.
            Archive(other, "Т", "Шевчук", changed: true);
            Open(other);
            Select(0);
            // Cleared so Single sees only the report of the second check.
            messages.Clear();
            Call("TsmiIsVerifSignAtt_Click");
            Assert.StartsWith("Верифікація вкладення не пройдена", messages.Single());
        }

        [Fact]
        public void AttachmentSavesAloneAllAndWithItsSignature()
        {
            Archive(dir, "Т", "Шевчук");
            Open(dir);
            Select(0);
            string to = TestFiles.NewDir(), file = Path.Combine(to, "лист.txt"), err;
            // DefaultPathSaveDM is static; pointing it at to makes every save handler below write
            // there.
            FrmMainViewED.DefaultPathSaveDM = to;
            Call("TsmiSaveMesAttach_Click");
            Assert.True(File.Exists(file), string.Join("|", messages));
            Assert.Equal("вкладення Т", File.ReadAllText(file));
            // Deleted so the toolbar handler must write the file again.
            File.Delete(file);
            Call("TsbSaveMesAttach_Click");
            Assert.True(File.Exists(file));
            Call("TsmiSaveMesAttachED_Click");
            List<cSignerInfo> signers;
            // The signature is saved beside the file as its name plus ExtAttECP; verifying it
            // against the saved file shows they match.
            Assert.True(GlobalVariable.ICryptCSP.FileSignVerify(File.ReadAllBytes(Path.Combine(to, "лист" + GlobalVariable.ExtAttECP)), file, 1000, out signers, out err), err);
            // No handler in this run showed a message box.
            Assert.Empty(messages);

            // An archive renamed after its export saves with its signature too.
            string renamed = Directory.CreateDirectory(Path.Combine(dir, "renamed")).FullName;
            // Renaming breaks the link between file name and message GUID; saving with the
            // signature must still work.
            File.Move(Archive(renamed, "Т", "Шевчук"), Path.Combine(renamed, "архів" + GlobalVariable.ExtenFileZipED));
            Open(renamed);
            Select(0);
            File.Delete(Path.Combine(to, "лист" + GlobalVariable.ExtAttECP));
            Call("TsmiSaveMesAttachED_Click");
            Assert.Empty(messages);
            Assert.True(File.Exists(Path.Combine(to, "лист" + GlobalVariable.ExtAttECP)));
        }

        /// <summary>The search lists an archive of a subfolder too; its attachment opens through xdg-open (a stand-in here).</summary>
        [Fact]
        public void SearchFindsArchivesInSubfolders_TheirAttachmentOpens_StatusHeaderSorts()
        {
            // Different statuses, 3 and 6 for the two matches, give the header sort something to
            // order.
            Archive(dir, "Т1", "Шевчук", 3);
            Archive(dir, "Т2", "Бондар", 1);
            string sub = Archive(Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName, "Т3", "Шевчук", 6);
            Open(dir);
            // The filter is lower case while the stored name is capitalized, and the search still
            // matches it, including in the subfolder.
            Get<ToolStripTextBox>(main, "TstbFiltr").Text = "шевчук";
            Call("TslFind_ButtonClick");
            Assert.Equal(new[] { "Т1", "Т3" }, Topics.OrderBy(t => t));
            Select(Array.IndexOf(Topics, "Т3"));
            string bin = TestFiles.NewDir(), opened = Path.Combine(bin, "opened");
            // The script writes its first argument to opened; putting bin first on PATH makes it
            // the xdg-open the handler starts.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            Call("lvAttaches_MouseDoubleClick");
            // The handler unpacks into temp, under a folder named after the archive without its
            // extension.
            string att = Path.GetFullPath(temp + Path.GetFileNameWithoutExtension(sub) + "\\лист.txt");
            Assert.True(File.Exists(att), string.Join("|", messages));
            Assert.Equal("вкладення Т3", File.ReadAllText(att));
            // The script runs in its own process, so the test waits up to five seconds (50 × 100
            // ms) for it to write.
            for (int t = 0; t < 50 && (File.Exists(opened) ? File.ReadAllText(opened) : "") == ""; t++) System.Threading.Thread.Sleep(100);
            Assert.Equal(att, File.ReadAllText(opened).Trim());
            // Row index -1 marks a click on the header of the ImageStatusED column.
            var header = new DataGridViewCellMouseEventArgs(Grid.Columns["ImageStatusED"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Call("DgvMain2View1_ColumnHeaderMouseClick", header);
            // The first click orders by status from 6 down to 3, and the second click reverses it.
            Assert.Equal(new[] { "Т3", "Т1" }, Topics);
            Call("DgvMain2View1_ColumnHeaderMouseClick", header);
            Assert.Equal(new[] { "Т1", "Т3" }, Topics);
        }

        [Fact]
        public void ArchiveNumbersAndFolderPathAreCopied()
        {
            string a = Archive(dir, "Т", "Шевчук");
            Open(dir);
            Grid.Rows[0].Selected = true;
            Call("TsmiGetNumED_Click");
            // The archive number is the file name without extension, followed by a line break.
            Assert.Equal(Path.GetFileNameWithoutExtension(a) + Environment.NewLine, Clipboard.GetText());
            Call("TsmiCopyPathDir_Click");
            Assert.Equal(dir, Clipboard.GetText());
        }

        [Fact]
        public void ArchivesCopyAndMove_AnExistingTargetIsRefused()
        {
            string a = Archive(dir, "Т", "Шевчук"), name = Path.GetFileName(a);
            TreeNode to = new TreeNode { Tag = Directory.CreateDirectory(Path.Combine(dir, "to")) };
            TreeNode to2 = new TreeNode { Tag = Directory.CreateDirectory(Path.Combine(dir, "to2")) };
            TreeNode target = null;
            // The hook selects the step's target in the tree just before FrmMoveED is answered.
            onDialog = f => { if (f is FrmMoveED) Tree.SelectedNode = target; return true; };
            Tree.Nodes.AddRange(new[] { to, to2 });
            // Copy to to, then move to to, where the file already exists and the move is refused
            // with a message, then move to to2.
            foreach (var step in new[] { Tuple.Create("TsmiCopyED_Click", to), Tuple.Create("TsmiMoveED_Click", to), Tuple.Create("TsmiMoveED_Click", to2) })
            {
                target = step.Item2;
                // Reopening dir reloads the grid after the previous step changed its contents.
                Open(dir);
                Grid.Rows[0].Selected = true;
                Call(step.Item1);
            }
            Assert.True(File.Exists(Path.Combine(dir, "to", name)), string.Join("|", messages));
            // Only the refused move reported a message, and that message is not empty.
            Assert.NotEmpty(messages.Single());
            Assert.True(File.Exists(Path.Combine(dir, "to2", name)));
            // The successful move removed the archive from dir.
            Assert.False(File.Exists(a));
        }

        [Fact]
        public void FoldersAreCreatedRenamedDeleted_NotWhileTheyHoldArchives_ArchivesDeletedOnConfirmation()
        {
            Open(dir);
            // The hook supplies the new folder name before the dialog is answered.
            onDialog = f => { if (f is FrmNewNameDir) ((FrmNewNameDir)f).NewNameDir = "нова"; return true; };
            Call("TsmiCreateDir_Click");
            Assert.True(Directory.Exists(Path.Combine(dir, "нова")));
            TreeNode n = Open(Path.Combine(dir, "нова"));
            // The rename goes through the tree's label-edit handler, as an in-place rename would.
            Call("TvDirView_AfterLabelEdit", new NodeLabelEditEventArgs(n, "інша"));
            string other = Path.Combine(dir, "інша");
            Assert.True(Directory.Exists(other));

            string a = Archive(other, "Т", "Шевчук");
            // The folder is opened as a child of dir's node, so deleting it must also remove that
            // child node.
            TreeNode parent = Open(dir), d = Open(other, parent);
            Call("TsmiDeleteDir_Click");
            // A folder that still holds an archive is not deleted.
            Assert.True(Directory.Exists(other));
            Grid.Rows[0].Selected = true;
            // Cancel at the confirmation keeps the archive.
            answer = DialogResult.Cancel;
            Call("TsbDeleteMessage_Click");
            Assert.True(File.Exists(a));
            answer = DialogResult.OK;
            Call("TsbDeleteMessage_Click");
            Assert.False(File.Exists(a));
            Call("TsmiDeleteDir_Click");
            Assert.False(Directory.Exists(other));
            Assert.DoesNotContain(d, parent.Nodes.Cast<TreeNode>());
        }

        [Fact]
        public void SettingsAreSavedAndSteerTheSearch()
        {
            string err = string.Empty;
            var s = new frmSettings();
            s.Show();
            Application.DoEvents();
            Get<CheckBox>(s, "CbIsViewGUID").Checked = true;
            Get<CheckBox>(s, "CbIsAccSender").Checked = false;
            // BtnOk_Click is called directly, writing the settings to the application
            // configuration.
            typeof(frmSettings).GetMethod("BtnOk_Click", All).Invoke(s, new object[] { null, null });
            try
            {
                Assert.Equal("1", GlobalFunction.GetAppSettings("IsViewGUID", ref err));
                DSDocMasterSettings saved = frmSettings.LoadDSDocMasterSettings();
                // The saved settings show the sender search flag turned off and the topic search
                // flag still on.
                Assert.False(main.FindSettingsGetValue(saved, "IsAccSender"));
                Assert.True(main.FindSettingsGetValue(saved, "IsTopic"));
            }
            finally
            {
                // Restores the defaults so other tests start from the same configuration.
                GlobalFunction.SetAppConfig("IsViewGUID", "0", ref err, true);
                GlobalFunction.SetAppConfig("DSDocMasterSettings", "", ref err, true);
            }
        }

        [Fact]
        public void AboutBoxAndUserGuide()
        {
            bool about = false;
            // The |= keeps the flag true once an about box has been seen.
            onDialog = f => { about |= f is ClientCore.frmAboutBox; return true; };
            Call("TsmiAboutTheProgram_Click");
            Assert.True(about);
            Call("TsmiInstructionUser_Click");
            // The user-guide handler is checked through the one message box it shows.
            Assert.Contains("Інструкція користувача", messages.Single());
        }

        /// <summary>The folder selected at exit, inside another folder, is selected and listed again by a new main window.</summary>
        [Fact]
        public void ExitSavesTheSelectedSubfolder_ANewMainWindowSelectsItAgain()
        {
            string sub = Directory.CreateDirectory(Path.Combine(dir, "2024")).FullName;
            Archive(sub, "Т", "Шевчук");
            // The subfolder node is nested under dir's node, so the saved selection is not a
            // top-level folder.
            Open(sub, Open(dir));
            Call("TsmiExitProgram_Click");
            // The exit handler disposes the window, so Dispose then skips Close.
            Assert.True(main.IsDisposed);
            using (var again = new FrmMainViewED())
            {
                again.Show();
                Application.DoEvents();
                // The new window restores the saved folder as its selected node and lists its one
                // archive.
                Assert.Equal(sub, ((DirectoryInfo)Get<TreeView>(again, "TvDirView").SelectedNode.Tag).FullName);
                Assert.Equal("Т", Get<DataGridView>(again, "DgvMain2View1").Rows.Cast<DataGridViewRow>().Single().Cells["Topic"].Value);
            }
        }
    }
}
