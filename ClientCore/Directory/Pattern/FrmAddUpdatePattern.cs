/*
 * Edits one message template held in a DSPattern dataset and saves it as a serialized byte array,
 * together with a readable text summary, through CSqlQuery. A constructor may load an existing
 * row. MyInitialize deserializes the row's DataPtr into MyPattern and fills the controls. Each
 * control handler then writes its value back into MyPattern, and RefreshStringDataPtr rebuilds the
 * summary box from MyPattern. The recipient part of that summary is cached in
 * TxtStringDataPtr.Tag, so only add, delete and load rebuild it. BtnOk serializes MyPattern and
 * either updates the row with IdPtr or inserts a new row and keeps the returned id.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataClasses;
using System.Collections.Generic;

namespace ClientCore.Directory.Pattern
{
    public partial class FrmAddUpdatePattern : Form
    {
        /// <summary>
        /// Database id of the template being edited. Null means BtnOk inserts. It is set either
        /// from the opened row or from the id that Pattern_Insert returns.
        /// </summary>
        private uint? IdPtr;
        /// <summary>
        /// Source row whose DataPtr, NamePtr and NotePtr columns MyInitialize reads. It is assigned
        /// only when the row has an IdPtr value.
        /// </summary>
        private DataRowView RowsSelect;

        public FrmAddUpdatePattern(BindingSource VarBS)
        {
            // InitializeComponent wires the TextChanged and CheckedChanged handlers. Any control
            // value set after this line, including those set in MyInitialize, therefore also runs
            // those handlers.
            InitializeComponent();

            // Preset so that closing the form any way other than a successful BtnOk reports Cancel
            // to the caller.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens an existing template row. A null row closes the form as soon as it loads. A row without IdPtr
        /// leaves the form empty, so OK inserts a new template.
        /// </summary>
        public FrmAddUpdatePattern(DataRowView VarRowsSelect)
        {
            InitializeComponent();

            // Same preset as the other constructor. Only BtnOk switches it to OK.
            DialogResult = DialogResult.Cancel;
            if (VarRowsSelect == null)
            {
                // The close is attached to Load rather than done here, so the form closes as soon
                // as it is shown and the constructor finishes normally.
                Load += (s, e) => Close();
                return;
            }
            // IdPtr and RowsSelect are set only when GlobalFunction.IsValue returns non-null for
            // the IdPtr column. Convert.ToUInt32 throws for a negative or non-numeric value.
            if (GlobalFunction.IsValue(VarRowsSelect["IdPtr"]) != null)
            {
                IdPtr = Convert.ToUInt32(VarRowsSelect["IdPtr"]);
                RowsSelect = VarRowsSelect;

                // Runs after IdPtr and RowsSelect are assigned, because MyInitialize reads
                // RowsSelect.
                MyInitialize();
            }
        }

        /// <summary>
        /// Дані шаблону
        /// </summary>
        private DSPattern MyPattern = new DSPattern();

        /// <summary>
        /// Fills the form from RowsSelect. The controls are set one by one, so their change
        /// handlers mirror each value back into MyPattern and refresh the summary with the cached
        /// recipient text, which is still empty at that point. The final RefreshStringDataPtr(true)
        /// then builds the recipient section.
        /// </summary>
        private bool MyInitialize()
        {
            if (RowsSelect != null)
            {
                // Any DataPtr value that is not a byte array leaves MyPattern as the empty dataset
                // created by the field initializer.
                var bValue = RowsSelect["DataPtr"] as byte[];
                if (bValue != null)
                {
                    // The `as` cast yields null if the deserialized object is not a DSPattern. The
                    // guard below then skips the filling of the form.
                    MyPattern = GlobalFunction.ByteArrayToObject(bValue) as DSPattern;
                }
                TxtNamePtr.Text = RowsSelect["NamePtr"].ToString();
                TxtNotePtr.Text = RowsSelect["NotePtr"].ToString();

                #region Заповнення форми 

                #region Основні дані

                if (MyPattern != null)
                {
                    // Topic is shown only when exactly one row exists and its value is not null.
                    // Zero rows or several rows leave the box blank.
                    if (MyPattern.Topic.Count == 1 && !MyPattern.Topic[0].IsTopicNull())
                    {
                        TxtTopic.Text = MyPattern.Topic[0].Topic;
                    }

                    if (MyPattern.PostLetters.Count == 1 && !MyPattern.PostLetters[0].IsPostLettersNull())
                    {
                        TxtPostLetters.Text = MyPattern.PostLetters[0].PostLetters;
                    }

                    if (MyPattern.TypeMessage.Count == 1 && !MyPattern.TypeMessage[0].IsNameTypeMesNull())
                    {
                        TxtTypeMessage.Text = MyPattern.TypeMessage[0].NameTypeMes;
                    }

                    if (MyPattern.Confirmation.Count == 1)
                    {
                        // Each checkbox is ticked only for a non-null true value. Changing
                        // CheckState fires the checkbox handler, which writes the same true value
                        // back into the shared Confirmation row.
                        if (!MyPattern.Confirmation[0].IsIsReadOrderNull() && MyPattern.Confirmation[0].IsReadOrder == true)
                        {
                            CbIsReadOrder.CheckState = CheckState.Checked;
                        }
                        if (!MyPattern.Confirmation[0].IsIsDelivOrderNull() && MyPattern.Confirmation[0].IsDelivOrder == true)
                        {
                            CbIsDelivOrder.CheckState = CheckState.Checked;
                        }
                    }

                    // Rebuilds a tree node for each stored recipient in the same form that
                    // TsbAddMesReciever_Click uses. Tag holds the dataset row, and
                    // TsbDeleteMesReciever_Click later uses it to remove that row.
                    foreach (var Reciever in MyPattern.Reciever)
                    {
                        var tn = new TreeNode();
                        tn.Name = Reciever.IdAcc.ToString();
                        List<string> LSymb = new List<string>();
                        LSymb.Add(@"'");
                        LSymb.Add(@"""");
                        LSymb.Add(@"«");
                        LSymb.Add(@"»");
                        tn.Text = GlobalFunction.ReturnFullNameAcc(null, null, null, Reciever.FamilyName,
                                                                   Reciever.Name,
                                                                   Reciever.Patronymic, s1: "; ",
                                                                   s2: null, Symb: LSymb);
                        tn.ToolTipText = GlobalFunction.ReturnFullNameAcc(Reciever.EDRPOU, Reciever.FullName, null, null,
                                                                   null,
                                                                   null, s1: "; ",
                                                                   s2: null, Symb: LSymb);
                        tn.Tag = Reciever;
                        TvReciever.Nodes.Add(tn);
                    }
                    // True builds the recipient section and its Tag cache from the rows just
                    // loaded.
                    RefreshStringDataPtr(true);
                }
                #endregion

                #endregion
            }
            return true;
        }

        /// <summary>
        /// Replaces the message type with the one chosen in FrmTypeMessage.
        /// </summary>
        private void BtnTypeMessage_MouseClick(object sender, EventArgs e)
        {
            FrmTypeMessage frm = new FrmTypeMessage(false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Clearing before the add keeps at most one TypeMessage row, which is the only row
                // MyInitialize and RefreshStringDataPtr read.
                MyPattern.TypeMessage.Clear();
                var rowTypeMess = MyPattern.TypeMessage.NewTypeMessageRow();
                // An OK result is expected to come with VarIdTypeMes set. Reading .Value on a null
                // nullable throws InvalidOperationException.
                rowTypeMess.IdTypeMes = frm.VarIdTypeMes.Value;
                rowTypeMess.NameTypeMes = frm.VarNameTypeMes;
                MyPattern.TypeMessage.AddTypeMessageRow(rowTypeMess);

                TxtTypeMessage.Text = rowTypeMess.NameTypeMes;

                // False is passed because recipients are unchanged, so the cached recipient text
                // is reused.
                RefreshStringDataPtr(false);
            }
        }

        /// <summary>
        /// Adds the accounts picked in FrmAccount as recipients, storing each one both as a
        /// Reciever row and as a tree node.
        /// </summary>
        private void TsbAddMesReciever_Click(object sender, EventArgs e)
        {
            FrmAccount frm = new FrmAccount(false, true);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                var r = frm.VarSelectAcc;
                foreach (var item in MyPattern.Reciever)
                {
                    foreach (var item1 in r)
                    {
                        // Two entries count as the same recipient when their certificates give the
                        // same public key string. Only existing recipients that hold a certificate
                        // are compared. A single match aborts the whole selection, so none of the
                        // picked accounts are added.
                        if (item.X509Certificate as byte[] != null && GlobalFunction.ByteArrayToCertificate(item.X509Certificate as byte[]).GetPublicKeyString() == GlobalFunction.ByteArrayToCertificate(item1["X509Certificate"] as byte[]).GetPublicKeyString())
                        {
                            GlobalFunction.MessageBoxShow(this, "Обраний отримувач вже доданий", formwidth: 300, VarMessageBoxButtons: MessageBoxButtons.OK, VarMessageBoxIcon: MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }

                for (int i = 0; i < r.Count; i++)
                {
                    var idAcc = Convert.ToUInt32(r[i]["IdAcc"]);
                    // An account whose IdAcc equals GlobalVariable.IdAcc shows a message each time
                    // it appears and is skipped. The remaining accounts of the selection are still
                    // added.
                    if (idAcc == GlobalVariable.IdAcc)
                    {
                        GlobalFunction.MessageBoxShow(this, "Самого себе вибирати заборонено", formwidth: 300, VarMessageBoxButtons: MessageBoxButtons.OK, VarMessageBoxIcon: MessageBoxIcon.Stop);
                        continue;
                    }

                    var rowReciever = MyPattern.Reciever.NewRecieverRow();

                    // Text columns go through IsValue with an empty default before ToString, while
                    // IdAcc, IdAg and IdPer are converted directly, and Convert.ToUInt32 throws on
                    // an empty or non-numeric value.
                    rowReciever.IdAcc = Convert.ToUInt32(r[i]["IdAcc"].ToString());
                    rowReciever.X509Certificate = r[i]["X509Certificate"] as byte[];
                    rowReciever.X509CertificateEncrypt = r[i]["X509CertificateEncrypt"] as byte[];
                    rowReciever.GuidAcc = GlobalFunction.IsValue(r[i]["GuidAcc"], string.Empty).ToString();
                    rowReciever.AliasFull = GlobalFunction.IsValue(r[i]["AliasFull"], string.Empty).ToString();
                    rowReciever.EDRPOU = GlobalFunction.IsValue(r[i]["EDRPOU"], string.Empty).ToString();
                    rowReciever.FullName = GlobalFunction.IsValue(r[i]["FullName"], string.Empty).ToString();
                    rowReciever.ShortName = GlobalFunction.IsValue(r[i]["ShortName"], string.Empty).ToString();
                    rowReciever.FamilyName = GlobalFunction.IsValue(r[i]["FamilyName"], string.Empty).ToString();
                    rowReciever.Name = GlobalFunction.IsValue(r[i]["Name"], string.Empty).ToString();
                    rowReciever.Patronymic = GlobalFunction.IsValue(r[i]["Patronymic"], string.Empty).ToString();
                    rowReciever.IdAg = Convert.ToUInt32(r[i]["IdAg"].ToString());
                    rowReciever.IdPer = Convert.ToUInt32(r[i]["IdPer"].ToString());
                    MyPattern.Reciever.AddRecieverRow(rowReciever);

                    var tn = new TreeNode();
                    tn.Name = rowReciever.IdAcc.ToString();
                    List<string> LSymb = new List<string>();
                    LSymb.Add(@"'");
                    LSymb.Add(@"""");
                    LSymb.Add(@"«");
                    LSymb.Add(@"»");
                    tn.Text = GlobalFunction.ReturnFullNameAcc(null, null, null, rowReciever.FamilyName,
                                                               rowReciever.Name,
                                                               rowReciever.Patronymic, s1: "; ",
                                                               s2: null, Symb: LSymb);
                    tn.ToolTipText = GlobalFunction.ReturnFullNameAcc(rowReciever.EDRPOU, rowReciever.FullName, null, null,
                                                               null,
                                                               null, s1: "; ",
                                                               s2: null, Symb: LSymb);
                    // The Tag links the node to its dataset row. Deleting the node relies on this
                    // link to remove the right row.
                    tn.Tag = rowReciever;
                    TvReciever.Nodes.Add(tn);

                }

                // The recipient list changed, so the recipient section and its Tag cache are
                // rebuilt.
                RefreshStringDataPtr(true);
            }
        }

        /// <summary>
        /// Rebuilds the summary text from scratch each time. Sections are appended in a fixed order
        /// (topic, message, type, the two confirmations, recipients), and the recipient section is
        /// always last. A section appears whenever its table has a row, using row 0 only.
        /// </summary>
        private void RefreshStringDataPtr(bool VarIsRecieverAdd)
        {
            TxtStringDataPtr.Text = string.Empty;

            #region Основні дані

            if (MyPattern.Topic.Rows.Count > 0)
            {
                TxtStringDataPtr.Text += @"Тема ЕД:" + Environment.NewLine + MyPattern.Topic[0]["Topic"] +
                                         Environment.NewLine +
                                         Environment.NewLine;
            }
            if (MyPattern.PostLetters.Rows.Count > 0)
            {
                TxtStringDataPtr.Text += @"Повідомлення ЕД:" + Environment.NewLine + MyPattern.PostLetters[0]["PostLetters"] + Environment.NewLine +
                                         Environment.NewLine;
            }
            if (MyPattern.TypeMessage.Rows.Count > 0)
            {
                TxtStringDataPtr.Text += @"Тип ЕД:" + Environment.NewLine + MyPattern.TypeMessage[0]["NameTypeMes"] +
                                         Environment.NewLine +
                                         Environment.NewLine;
            }
            if (MyPattern.Confirmation.Rows.Count > 0)
            {
                // The raw column value is printed, so a bool shows as True or False. A column that
                // was never set prints as DBNull, which becomes an empty string.
                TxtStringDataPtr.Text += @"Підтвердження про перегляд ЕД:" + Environment.NewLine + MyPattern.Confirmation[0]["IsReadOrder"] +
                                         Environment.NewLine +
                                         Environment.NewLine;
            }
            if (MyPattern.Confirmation.Rows.Count > 0)
            {
                TxtStringDataPtr.Text += @"Підтвердження про доставку ЕД:" + Environment.NewLine + MyPattern.Confirmation[0]["IsDelivOrder"] + Environment.NewLine +
                                         Environment.NewLine;
            }

            #endregion

            // With true, the recipient text is rebuilt and also stored in TxtStringDataPtr.Tag.
            // With false, the stored Tag is appended instead, so edits to other fields do not
            // reformat every recipient.
            if (VarIsRecieverAdd)
            {
                // Resetting the cache first means that with no recipients the Tag stays null and
                // no recipient section is shown later.
                TxtStringDataPtr.Tag = null;
                List<string> LSymb = new List<string>();
                LSymb.Add(@"'");
                LSymb.Add(@"""");
                LSymb.Add(@"«");
                LSymb.Add(@"»");
                for (int i = 0; i < MyPattern.Reciever.Count; i++)
                {
                    if (i == 0)
                    {
                        // Only the first recipient carries the heading. For two recipients the
                        // section is the heading, a newline, name one and a newline, then name two
                        // and a newline.
                        TxtStringDataPtr.Text += "Одержувачі ЕД:" + Environment.NewLine +
                                                 GlobalFunction.ReturnFullNameAcc(MyPattern.Reciever[i].EDRPOU,
                                                                                  MyPattern.Reciever[i].FullName, null,
                                                                                  MyPattern.Reciever[i].FamilyName,
                                                                                  MyPattern.Reciever[i].Name,
                                                                                  MyPattern.Reciever[i].Patronymic,
                                                                                  s1: "; ",
                                                                                  s2: null, Symb: LSymb) +
                                                 Environment.NewLine;
                        // Tag is typed as object, but the += below produces string concatenation,
                        // because the right side is a string.
                        TxtStringDataPtr.Tag = "Одержувачі ЕД:" + Environment.NewLine +
                                                 GlobalFunction.ReturnFullNameAcc(MyPattern.Reciever[i].EDRPOU,
                                                                                  MyPattern.Reciever[i].FullName, null,
                                                                                  MyPattern.Reciever[i].FamilyName,
                                                                                  MyPattern.Reciever[i].Name,
                                                                                  MyPattern.Reciever[i].Patronymic,
                                                                                  s1: "; ",
                                                                                  s2: null, Symb: LSymb) +
                                                 Environment.NewLine;
                    }
                    else
                    {
                        TxtStringDataPtr.Text += GlobalFunction.ReturnFullNameAcc(MyPattern.Reciever[i].EDRPOU,
                                                                                  MyPattern.Reciever[i].FullName, null,
                                                                                  MyPattern.Reciever[i].FamilyName,
                                                                                 MyPattern.Reciever[i].Name,
                                                                                  MyPattern.Reciever[i].Patronymic,
                                                                                  s1: "; ",
                                                                                  s2: null, Symb: LSymb) +
                                                 Environment.NewLine;
                        TxtStringDataPtr.Tag += GlobalFunction.ReturnFullNameAcc(MyPattern.Reciever[i].EDRPOU,
                                                                                  MyPattern.Reciever[i].FullName, null,
                                                                                  MyPattern.Reciever[i].FamilyName,
                                                                                 MyPattern.Reciever[i].Name,
                                                                                  MyPattern.Reciever[i].Patronymic,
                                                                                  s1: "; ",
                                                                                  s2: null, Symb: LSymb) +
                                                Environment.NewLine;
                    }

                    // After the last recipient one extra blank line closes the section, both in
                    // the text and in the cache.
                    if (i + 1 == MyPattern.Reciever.Count)
                    {
                        TxtStringDataPtr.Text += Environment.NewLine;
                        TxtStringDataPtr.Tag += Environment.NewLine;
                    }
                }
            }
            else
            {
                if (TxtStringDataPtr.Tag != null)
                    TxtStringDataPtr.Text += TxtStringDataPtr.Tag.ToString();
            }
        }

        /// <summary>
        /// Removes the selected recipient from both the tree and MyPattern, then rebuilds the
        /// recipient section.
        /// </summary>
        private void TsbDeleteMesReciever_Click(object sender, EventArgs e)
        {
            if (TvReciever.Nodes.Count > 0 && TvReciever.SelectedNode != null && MyPattern.Reciever.Count > 0)
            {
                // The dataset row is removed only when the node's Tag is a Reciever row. The node
                // itself is removed from the tree either way.
                if (TvReciever.SelectedNode.Tag is DSPattern.RecieverRow)
                {
                    MyPattern.Reciever.RemoveRecieverRow(TvReciever.SelectedNode.Tag as DSPattern.RecieverRow);
                }
                TvReciever.Nodes.Remove(TvReciever.SelectedNode);

                RefreshStringDataPtr(true);
            }
        }

        /// <summary>
        /// Validates the name, saves the template and reports OK.
        /// </summary>
        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            var VarError = string.Empty;

            // Trimming first means a name made only of whitespace is rejected, and the form stays
            // open.
            if (TxtNamePtr.Text.Trim().Length < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Відсутня назва шаблону", formwidth: 300, VarMessageBoxButtons: MessageBoxButtons.OK, VarMessageBoxIcon: MessageBoxIcon.Stop);
                return;
            }

            // The serialized dataset and the current summary text are saved together, so the
            // stored text matches the state shown on screen.
            var bValue = GlobalFunction.ObjectToByteArray(MyPattern);
            if (bValue != null && IdPtr != null)
                CSqlQuery.Pattern_Update(IdPtr.Value,
                    TxtNamePtr.Text,
                    TxtNotePtr.Text,
                    bValue,
                    TxtStringDataPtr.Text,
                    GlobalVariable.IdAcc,
                    out VarError);

            // Because this check runs after the update, an IdPtr set by this insert lets a later
            // OK on the same form update that row instead of inserting a second one.
            if (bValue != null && IdPtr == null)
                IdPtr = CSqlQuery.Pattern_Insert(TxtNamePtr.Text,
                    TxtNotePtr.Text,
                    bValue,
                    TxtStringDataPtr.Text,
                    GlobalVariable.IdAcc,
                    out VarError);
            // A non-empty error from either query is shown, and DialogResult stays Cancel, so the
            // form stays open for another try.
            if (!string.IsNullOrEmpty(VarError))
            {
                GlobalFunction.MessageBoxShow(this, VarError, formwidth: 300, VarMessageBoxButtons: MessageBoxButtons.OK, VarMessageBoxIcon: MessageBoxIcon.Stop);
                return;
            }
            // On a modal form, setting DialogResult to OK closes the form and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void BtnExit_MouseClick(object sender, EventArgs e)
        {
            // The form closes with the Cancel result preset in the constructor.
            Close();
        }

        private void TxtTopic_TextChanged(object sender, EventArgs e)
        {
            // Creates the single Topic row on the first keystroke and updates row 0 in place
            // afterwards. This handler never adds a second row.
            if (MyPattern.Topic.Count < 1)
            {
                var rowTopic = MyPattern.Topic.NewTopicRow();
                rowTopic.Topic = TxtTopic.Text;
                MyPattern.Topic.AddTopicRow(rowTopic);
            }
            else
            {
                MyPattern.Topic[0].Topic = TxtTopic.Text;
            }

            RefreshStringDataPtr(false);
        }

        /// <summary>
        /// Keeps one PostLetters row in sync with the text box, the same way the topic handler does
        /// for Topic.
        /// </summary>
        private void TxtPostLetters_TextChanged(object sender, EventArgs e)
        {
            if (MyPattern.PostLetters.Count < 1)
            {
                var rowPostLetters = MyPattern.PostLetters.NewPostLettersRow();
                rowPostLetters.PostLetters = TxtPostLetters.Text;
                MyPattern.PostLetters.AddPostLettersRow(rowPostLetters);
            }
            else
            {
                MyPattern.PostLetters[0].PostLetters = TxtPostLetters.Text;
            }

            RefreshStringDataPtr(false);
        }

        private void CbIsReadOrder_CheckStateChanged(object sender, EventArgs e)
        {
            // Both confirmation checkboxes share one Confirmation row. Whichever handler runs
            // first creates it, and the other column stays unset until its own checkbox changes.
            if (MyPattern.Confirmation.Count < 1)
            {
                var rowConfirmation = MyPattern.Confirmation.NewConfirmationRow();
                rowConfirmation.IsReadOrder = CbIsReadOrder.Checked;
                MyPattern.Confirmation.AddConfirmationRow(rowConfirmation);
            }
            else
            {
                MyPattern.Confirmation[0].IsReadOrder = CbIsReadOrder.Checked;
            }

            RefreshStringDataPtr(false);
        }

        /// <summary>
        /// Same shared-row logic as the read confirmation, but for IsDelivOrder. This handler is
        /// bound to CheckedChanged rather than CheckStateChanged.
        /// </summary>
        private void CbIsDelivOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (MyPattern.Confirmation.Count < 1)
            {
                var rowConfirmation = MyPattern.Confirmation.NewConfirmationRow();

                rowConfirmation.IsDelivOrder = CbIsDelivOrder.Checked;
                MyPattern.Confirmation.AddConfirmationRow(rowConfirmation);
            }
            else
            {
                MyPattern.Confirmation[0].IsDelivOrder = CbIsDelivOrder.Checked;
            }

            RefreshStringDataPtr(false);
        }
    }
}
