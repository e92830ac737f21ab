/*
 * Lists accounts from a local query in a grid bound through BdsAccount, marks each row with an
 * online-status icon, and either opens add and edit dialogs or hands the chosen row back through
 * the public Var fields. TsbMainRefresh_Click fetches the online list first, then builds a new
 * DataTable with two handlers attached before the query fills it: Columns_CollectionChanged lets
 * the ImageConnectStatus column hold images, and TempDtAS_RowChanging sets each committed row's
 * icon from that list. BtnOk_MouseClick copies the current row, and in select mode every ticked
 * row, then sets DialogResult to OK. The "only chosen" checkbox is saved per account and read back
 * in FrmAccount_Shown, where it also decides how the first refresh happens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using DataClasses;
using DataClasses.DataContracts;

namespace ClientCore
{
    /// <summary>
    /// форма налаштуваннь(додавання, робагування, перегляд) акаунта
    /// </summary>
    public partial class FrmAccount : Form
    {
        /// <summary>
        /// Online-account list read at each refresh; TempDtAS_RowChanging removes each entry it
        /// matches to a row, so later rows scan fewer entries. Null until a fetch succeeds, and
        /// then every row gets image 3.
        /// </summary>
        private List<OnlineAccountData> VarListOAD;
        #region Public Variables

        #region Result
        /// <summary>
        /// Result fields set by BtnOk_MouseClick from BdsAccount.Current; each value passes through
        /// GlobalFunction.IsValue with 0 or an empty string as the second argument.
        /// </summary>
        public uint? VarIdAcc;
        public uint? VarIdSp;
        public uint? VarIdAg;
        public uint? VarIdPer;
        public uint? VarIdCA;
        public string VarSpName;
        public string VarIP;
        public string VarPort;
        public string VarFullName;
        public string VarShortName;
        public string VarEDRPOU;
        public string VarFamilyName;
        public string VarName;
        public string VarPatronymic;
        public string VarNameCA;
        //[X509Certificate2(автовідкриття)]
        public X509Certificate2 VarX509Certificate2;
        /// <summary>
        /// Built by GlobalFunction.ByteArrayToCertificate from the X509CertificateEncrypt column;
        /// null when that cell is DBNull.
        /// </summary>
        public X509Certificate2 VarX509Certificate2Encrypt; 
        //[Сертифікат*.cer(ручний вибір)]
        public byte[] VarX509Certificate2ArrayByte;
        /// <summary>
        /// Raw bytes of the X509CertificateEncrypt column, or null when the cell is DBNull.
        /// </summary>
        public byte[] VarX509Certificate2ArrayByteEncrypt; 
        /// <summary>
        /// BtnOk_MouseClick appends the DataRowView of each row whose IsCheckAcc is true; it is
        /// only filled when the IsCheckAcc column is visible.
        /// </summary>
        public List<DataRowView> VarSelectAcc = new List<DataRowView>();
        public string VarGuidAcc;
        #endregion

        // (ошибки)
        private string VarStrErr = String.Empty;
        #endregion
        /// <summary>
        /// Куснтруктори
        /// </summary>
        public FrmAccount(bool VarIsVisiblePanel = true, bool VarIsSelectAcc = false)
        {
            InitializeComponent();
            // Passing true for VarIsVisiblePanel collapses Panel2, which holds the Ok, Exit and
            // "only chosen" controls; false shows that bar.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
            DgvView1.Columns["IsCheckAcc"].ReadOnly = !VarIsSelectAcc;
            DgvView1.Columns["IsCheckAcc"].Visible = VarIsSelectAcc;
            // Select mode shows the IsCheckAcc column and makes the grid editable.
            DgvView1.ReadOnly = !VarIsSelectAcc;
            if (VarIsSelectAcc)
            {
                // Columns from index 1 on are set read-only; in designer order index 1 is
                // IsCheckAcc, so ticks change only when DgvView1_MouseClick writes the bound row
                // directly.
                for (int Vari = 1; Vari < DgvView1.Columns.Count; Vari++)
                {
                    DgvView1.Columns[Vari].ReadOnly = VarIsSelectAcc;
                }
            }
            // FrmAccount_Shown calls IsServer afterwards, which can show these buttons again.
            TsbMainAdd.Visible = !VarIsSelectAcc;
            TsbMainUpdate.Visible = !VarIsSelectAcc;
        }
        /// <summary>
        /// Runs on Shown, after the constructor: IsServer 0 hides only Add, 1 shows Add and Update
        /// even in select mode, and any other value keeps the constructor's settings.
        /// </summary>
        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
            {
                TsbMainAdd.Visible = false;
            }
            if (GlobalVariableClient.IsServer == 1)
            {
                TsbMainAdd.Visible = true;
                TsbMainUpdate.Visible = true;
            }
        }

        /// <summary>
        /// ВИХІД(Вихід з форми)
        /// </summary>
        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Runs for each row change of the table built in TsbMainRefresh_Click and fills the status
        /// only on commit and only while ImageConnectStatus is DBNull. The row is matched by
        /// comparing GuidAcc text with OnlineItem.AccountGuid; a match whose LastCall is under 30
        /// minutes old gets image 4 and an elapsed-time text, any other match gets image 3.
        /// </summary>
        private void TempDtAS_RowChanging(object sender, DataRowChangeEventArgs VarNewRow)
        {
            try
            {
                // Only Commit is handled; Add, Change and other actions pass through untouched.
                if (VarNewRow.Action == DataRowAction.Commit)
                {
                    if (VarNewRow.Row["ImageConnectStatus"] == DBNull.Value 
                        && VarListOAD != null)
                    {
                        OnlineAccountData VarOAD = null;
                        foreach (OnlineAccountData OnlineItem in VarListOAD)
                        {
                            // Written on every pass before the match test, so a matched active
                            // entry overwrites it, while an empty list leaves the string DBNull.
                            VarNewRow.Row["ImageConnectStatusString"] = "Offline статус";
                            if (VarNewRow.Row["GuidAcc"] != DBNull.Value 
                                && VarNewRow.Row["GuidAcc"].ToString() == OnlineItem.AccountGuid)
                            {
                                VarOAD = OnlineItem;
                                if (OnlineItem.LastCall.HasValue)
                                {
                                    // Example: LastCall 10 minutes ago gives TotalMinutes 10, so
                                    // the row gets image 4 and the text "Активність була
                                    // 00:10:00.000 назад".
                                    TimeSpan Span = DateTime.Now - OnlineItem.LastCall.Value;
                                    // Span.TotalMinutes is the whole interval in minutes, so an
                                    // interval of 1 hour 10 minutes gives 70 and counts as
                                    // inactive here; 0 hours 45 minutes gives 45 and counts as
                                    // inactive.
                                    if (Span.TotalMinutes < 30)
                                    {
                                        VarNewRow.Row["ImageConnectStatus"] = IlImageConnectStatus.Images[4];
                                        VarNewRow.Row["ImageConnectStatusString"] = "Активність була " + Span.ToString("hh\\:mm\\:ss\\.fff") + " назад";
                                        break;
                                    }
                                    VarNewRow.Row["ImageConnectStatus"] = IlImageConnectStatus.Images[3];
                                    break;
                                }
                                VarNewRow.Row["ImageConnectStatus"] = IlImageConnectStatus.Images[3];
                                break;
                            }
                        }
                        // The entry is removed after the foreach ends, because changing a List
                        // during its enumeration throws InvalidOperationException.
                        if (VarOAD != null)
                            VarListOAD.Remove(VarOAD);
                    }
                    // Covers a null list and an unmatched GuidAcc, so every committed row ends
                    // with an icon.
                    if (VarNewRow.Row["ImageConnectStatus"] == DBNull.Value)
                        VarNewRow.Row["ImageConnectStatus"] = IlImageConnectStatus.Images[3];                    
                }
            }
            catch (Exception ex)
            {
                // Any failure still leaves the row with image 3 before the message is shown.
                VarNewRow.Row["ImageConnectStatus"] = IlImageConnectStatus.Images[3];
                GlobalFunction.MessageBoxShow(this, ex.Message, 300); // сообщение
            }
        }

        /// <summary>
        /// Fires as the query adds columns to the new, still empty table; when ImageConnectStatus
        /// appears its DataType becomes object so Image values can be stored, a change DataColumn
        /// refuses once the column holds data.
        /// </summary>
        private void Columns_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            try
            {
                // DataColumn.ToString returns the column name when it has no expression, which is
                // what this comparison uses.
                if (e.Element.ToString() == "ImageConnectStatus"
                    && ((DataColumnCollection)sender)[e.Element.ToString()].DataType != typeof(object))
                {
                    ((DataColumnCollection)sender)[e.Element.ToString()].DataType = typeof(object);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300); // сообщение
            }
        }

        ///<summary>
        ///ОБНОВИТЬ 
        ///Обновляет, прочитает с БД и загружает в dataGridView
        ///</summary>
        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed fetch is swallowed and the assignment skipped, so VarListOAD keeps its
                // earlier value, which is null on the first refresh.
                VarListOAD = Client.GetOnlineAccounts();
            }
            catch { }

            // A new table each time, so both handlers are attached before the query fills it.
            DataTable TempDtAS = new DataTable("GroupAccount_Select");
            TempDtAS.RowChanging += TempDtAS_RowChanging;
            TempDtAS.Columns.CollectionChanged += Columns_CollectionChanged;
            if (GlobalVariableClient.IsServer == 0)
            {
                // For IsServer 0 the query gets GlobalVariable.IdAcc, plus 1 when "only chosen" is
                // ticked and the bottom bar is shown, otherwise DBNull.
                if (CSqlQuery.GroupAccount_Select(GlobalVariable.IdAcc, CbIsAccChosen.Checked && !ScView.Panel2Collapsed ? (object)1 : DBNull.Value, out VarStrErr, TempDtAS) != null)
                {
                    // When the query returns null, BdsAccount keeps its previous table and the
                    // error text stays in VarStrErr without being shown.
                    BdsAccount.DataSource = TempDtAS;
                }
            }
            else
            {
                if (CSqlQuery.GroupAccount_Select(null, DBNull.Value, out VarStrErr, TempDtAS) != null)
                {
                    BdsAccount.DataSource = TempDtAS;
                }
            }

            DgvView1.AutoGenerateColumns = false;
            DgvView1.Columns["IsCheckAcc"].DataPropertyName = "IsCheckAcc";
            DgvView1.Columns["IdAcc"].DataPropertyName = "IdAcc";
            DgvView1.Columns["IdSp"].DataPropertyName = "IdSp";
            DgvView1.Columns["SpName"].DataPropertyName = "SpName";
            DgvView1.Columns["IP"].DataPropertyName = "IP";
            DgvView1.Columns["Port"].DataPropertyName = "Port";
            DgvView1.Columns["IdAg"].DataPropertyName = "IdAg";
            DgvView1.Columns["EDRPOU"].DataPropertyName = "EDRPOU";
            DgvView1.Columns["FullName"].DataPropertyName = "FullName";
            DgvView1.Columns["IdPer"].DataPropertyName = "IdPer";
            DgvView1.Columns["FamilyName"].DataPropertyName = "FamilyName";
            // The MyName grid column binds to the Name field of the table.
            DgvView1.Columns["MyName"].DataPropertyName = "Name";
            DgvView1.Columns["Patronymic"].DataPropertyName = "Patronymic";
            DgvView1.Columns["IdCA"].DataPropertyName = "IdCA";
            DgvView1.Columns["NameCA"].DataPropertyName = "NameCA";
            DgvView1.Columns["AliasFull"].DataPropertyName = "AliasFull";
            DgvView1.Columns["GuidAcc"].DataPropertyName = "GuidAcc";
            DgvView1.Columns["ImageConnectStatus"].DataPropertyName = "ImageConnectStatus";
            DgvView1.Columns["ImageConnectStatusString"].DataPropertyName = "ImageConnectStatusString";
            DgvView1.Columns["IsAccChosen"].DataPropertyName = "IsAccChosen";
            // The grid is bound to BdsAccount anew, so that its columns map to the new table's fields.
            DgvView1.DataSource = null;
            DgvView1.DataSource = BdsAccount; // устанавливаем связь
        }

        /// <summary>
        /// Setting CbIsAccChosen.Checked to true raises CbIsAccChosen_CheckedChanged, which saves
        /// and refreshes, so the explicit refresh below runs only when the box stays unchecked.
        /// </summary>
        private void FrmAccount_Shown(object sender, EventArgs e)
        {
            IsServer();
            // With the bottom bar shown the IsAccChosen column is hidden, so its click branch in
            // DgvView1_MouseClick cannot apply.
            if (!ScView.Panel2Collapsed)
            {
                DgvView1.Columns["IsAccChosen"].Visible = false;
            }
            string GetValueRes = Configurator.GetValueConfigurationLocalAcc("IsAccChosen", GlobalVariable.IdAcc);
            if (!String.IsNullOrWhiteSpace(GetValueRes))
            {
                CbIsAccChosen.Checked = Convert.ToBoolean(GetValueRes);
            }

            if (!CbIsAccChosen.Checked)
            {
                TsbMainRefresh_Click(null, null);
            }
            CManagWindow.InitForm(this, 1);
        }

        /// <summary>
        /// УДАЛИТЬ
        /// </summary>
        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            // Deletes only the current row after confirmation, and removes it from BdsAccount only
            // when Account_Delete reports success.
            if (BdsAccount.Count > 0)
            {
                if (GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, true, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    if (CSqlQuery.Account_Delete(((DataRowView)BdsAccount.Current)["IdAcc"], out VarStrErr))
                    {
                        BdsAccount.RemoveCurrent();
                        BdsAccount.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        ///  ДОБАВИТЬ
        ///  Добавить аккаунта
        /// </summary>
        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            // The dialog receives BdsAccount itself, with false here and true in
            // TsbMainUpdate_Click; this form does not refresh the table afterwards.
            FrmAddUpdateAccount VarFrmAddUpdateAccount = new FrmAddUpdateAccount(BdsAccount, false);
            VarFrmAddUpdateAccount.ShowDialog();
        }

        /// <summary>
        ///  РЕДАКТИРОВАТЬ.  Редактировать запись по двойному щелчку
        /// </summary>
        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            if (BdsAccount.Count > 0)
            {       //открывается форма корректировки FrmAddUpdateAccount
                FrmAddUpdateAccount VarFrmAddUpdateAccount = new FrmAddUpdateAccount(BdsAccount, true);
                VarFrmAddUpdateAccount.ShowDialog();
            }
        }
        // Свойства строки 
        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A visible IsCheckAcc column means select mode, where a double-click confirms like
            // Ok; otherwise it opens the edit dialog.
            if (!DgvView1.Columns["IsCheckAcc"].Visible)
            {
                TsbMainUpdate_Click(null, null);
                return;
            }
            BtnOk_MouseClick(null, null);
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            // With no rows DialogResult stays unset and the form stays open.
            if (BdsAccount.Count > 0)
            {
                if (DgvView1.Columns["IsCheckAcc"].Visible)
                {
                    // Indexes BdsAccount, so only rows passing the current filter are examined.
                    for (int VarI = 0; VarI < BdsAccount.Count; VarI++)
                    {
                        if (((DataRowView)BdsAccount[VarI])["IsCheckAcc"] != DBNull.Value 
                            && Convert.ToBoolean(((DataRowView)BdsAccount[VarI])["IsCheckAcc"]))
                        {
                            VarSelectAcc.Add((DataRowView)BdsAccount[VarI]);
                        }
                    }
                }
                // Scalar results come from the current row, whether or not it is ticked.
                VarIdAcc = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IdAcc"], 0));
                VarIdSp = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IdSp"], 0));
                VarIdAg = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IdAg"], 0));
                VarIdPer = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IdPer"], 0));
                VarIdCA = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IdCA"], 0));
                VarSpName = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["SpName"], "").ToString();
                VarIP = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["IP"], "").ToString();
                VarPort = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["Port"], "").ToString();
                VarFullName = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["FullName"], "").ToString();
                VarShortName = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["ShortName"], "").ToString();
                VarEDRPOU = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["EDRPOU"], "").ToString();
                VarFamilyName = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["FamilyName"], "").ToString();
                VarName = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["Name"], "").ToString();
                VarPatronymic = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["Patronymic"], "").ToString();
                VarNameCA = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["NameCA"], "").ToString();
                VarX509Certificate2 = ((DataRowView)BdsAccount.Current)["X509Certificate"] == DBNull.Value ? null : GlobalFunction.ByteArrayToCertificate((byte[])((DataRowView)BdsAccount.Current)["X509Certificate"]);
                VarX509Certificate2Encrypt = ((DataRowView)BdsAccount.Current)["X509CertificateEncrypt"] == DBNull.Value ? null : GlobalFunction.ByteArrayToCertificate((byte[])((DataRowView)BdsAccount.Current)["X509CertificateEncrypt"]);
                // The cell is cast straight to byte[], so the column must hold a byte array
                // whenever it is not DBNull.
                VarX509Certificate2ArrayByte = ((DataRowView)BdsAccount.Current)["X509Certificate"] == (DBNull.Value) ? null : (byte[])((DataRowView)BdsAccount.Current)["X509Certificate"];
                VarX509Certificate2ArrayByteEncrypt = ((DataRowView)BdsAccount.Current)["X509CertificateEncrypt"] == (DBNull.Value) ? null : (byte[])((DataRowView)BdsAccount.Current)["X509CertificateEncrypt"];
                VarGuidAcc = GlobalFunction.IsValue(((DataRowView)BdsAccount.Current)["GuidAcc"], "").ToString();
                // Setting DialogResult closes the form when it was opened with ShowDialog.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Makes sure a session is open before updating: when none is, the user may confirm and
        /// pick a key certificate, after which the session is checked again. A cancel, a failed
        /// recheck or an exception returns without touching the address book; on success
        /// UpdateAddressBook runs and the grid is refreshed.
        /// </summary>
        private void TsbMainImport_Click(object sender, EventArgs e) // "Импорт"
        {
            string VarErrTextOL = String.Empty;
            try
            {
                if (!Client.IsSessionOpened(out VarErrTextOL))
                {
                    if (GlobalFunction.MessageBoxShow(
                            this,
                            "Ви працюєте в OFF LINE режимі, Ви бажаєте підключиться до мережі ?" + Environment.NewLine + VarErrTextOL,
                            300,
                            "Увага !",
                            "",
                            this,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation,
                            true,
                            MessageBoxDefaultButton.Button2)
                        == System.Windows.Forms.DialogResult.OK)
                    {
                        FrmSelectKeyCertif VarFrmSelectKeyCertif = new FrmSelectKeyCertif(GlobalVariable.X509Certificate2Select, true);
                        if (VarFrmSelectKeyCertif.ShowDialog() != DialogResult.OK)
                            return;
                        else if (!Client.IsSessionOpened(out VarErrTextOL))
                        {
                            GlobalFunction.MessageBoxShow(
                                this,
                                "Підключиться до мережі не вдалося, Ви працюєте в OFF LINE режимі" + Environment.NewLine + VarErrTextOL,
                                300);
                            return;
                        }
                    }
                    else
                        return;
                }                
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300, "", "");
                return;
            }            
            if (!GlobalFunctionClient.UpdateAddressBook(out VarStrErr))
            {
                GlobalFunction.MessageBoxShow(this, string.Format("Помилка при оновлені адресної книги \n {0}", VarStrErr), 300, "", "");
                return;
            }
            TsbMainRefresh_Click(null, null);
        }

        private void TstbFiltr_TextChanged(object sender, EventArgs e) 
        {
            // Blank text clears the filter, yet execution continues, so the combined filter below
            // is then set with the pattern LIKE '%%'.
            if (TstbFiltr.Text.Trim().Length < 1)
            {
                BdsAccount.Filter = String.Empty;
            }
            if (BdsAccount == null || ((DataTable)BdsAccount.DataSource).Rows.Count < 1)
            {
                return;//если пустая таблица
            }
            try
            {
                // Doubling single quotes keeps the text inside the quoted pattern, e.g. O'Neil
                // becomes O''Neil; text such as a*b, with a wildcard in the middle, is rejected by
                // the expression parser and lands in the catch, which clears the filter.
                string VarFiltr = TstbFiltr.Text.Trim().Replace("'", "''");
                BdsAccount.Filter = "EDRPOU like '%" + VarFiltr + "%' or FullName like '%" + VarFiltr + "%' or FamilyName like '%" + VarFiltr + "%' or Patronymic like '%" + VarFiltr + "%' or Name like '%" + VarFiltr + "%' or AliasFull like '%" + VarFiltr + "%' or GuidAcc like '%" + VarFiltr + "%'";
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300, "", "");
                TstbFiltr.Text = String.Empty;
                BdsAccount.Filter = String.Empty;
            }
        }

        /// <summary>
        /// In select mode a click on any cell except IsAccChosen flips IsCheckAcc on the current
        /// row, DBNull counting as false, so the first click ticks. A click on a visible
        /// IsAccChosen column writes the flipped value to the database first, DBNull counting as
        /// true so the first click stores false, and the row changes only if that update succeeds.
        /// </summary>
        private void DgvView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (BdsAccount.Count > 0)
            {
                if (DgvView1.Columns["IsCheckAcc"].Visible 
                    && DgvView1.SelectedCells != null 
                    && DgvView1.SelectedCells.Count > 0 
                    && DgvView1.Columns[DgvView1.SelectedCells[0].ColumnIndex].Name != "IsAccChosen")
                {
                    if (((DataRowView)BdsAccount.Current)["IsCheckAcc"] != DBNull.Value && (bool)((DataRowView)BdsAccount.Current)["IsCheckAcc"])
                    {
                        ((DataRowView)BdsAccount.Current)["IsCheckAcc"] = false;
                    }
                    else
                    {
                        ((DataRowView)BdsAccount.Current)["IsCheckAcc"] = true;
                    }
                }
                if (DgvView1.Columns["IsAccChosen"].Visible 
                    && DgvView1.SelectedCells != null 
                    && DgvView1.SelectedCells.Count > 0 
                    && DgvView1.Columns[DgvView1.SelectedCells[0].ColumnIndex].Name == "IsAccChosen")
                {
                    if (((DataRowView)BdsAccount.Current)["IsAccChosen"] == DBNull.Value || (bool)((DataRowView)BdsAccount.Current)["IsAccChosen"])
                    {
                        if (CSqlQuery.AccountIsAccChosen_Update(((DataRowView)BdsAccount.Current)["IdAcc"], false, out VarStrErr))
                        {
                            ((DataRowView)BdsAccount.Current)["IsAccChosen"] = false;
                        }
                    }
                    else
                    {
                        if (CSqlQuery.AccountIsAccChosen_Update(((DataRowView)BdsAccount.Current)["IdAcc"], true, out VarStrErr))
                        {
                            ((DataRowView)BdsAccount.Current)["IsAccChosen"] = true;
                        }
                    }
                }
            }
            // Redraws so values written to the row show at once.
            DgvView1.Refresh();
        }

        /// <summary>
        /// Copies to the clipboard the GuidAcc of each row holding a selected cell, one per line;
        /// e.g. three selected cells in two rows yield two lines, because a GUID already in the
        /// buffer is skipped by IndexOf.
        /// </summary>
        private void TsmiGetNumAcc_Click(object sender, EventArgs e)
        {
            string Buff = String.Empty;
            foreach(DataGridViewCell VarCell in DgvView1.SelectedCells)
            {
                if (VarCell.OwningRow.Cells["GuidAcc"].Value != System.DBNull.Value
                    && VarCell.OwningRow.Cells["GuidAcc"].Value != null)
                {
                    int VarI = -1;
                    if (Buff.Length > 0)
                    {
                        VarI = Buff.IndexOf(VarCell.OwningRow.Cells["GuidAcc"].Value.ToString());
                    }
                    if (VarI == -1)
                    {
                        Buff = Buff + VarCell.OwningRow.Cells["GuidAcc"].Value.ToString() + Environment.NewLine;
                    }
                }
            }
           
            if (Buff.Length > 0)
                System.Windows.Forms.Clipboard.SetText(Buff);
        }

        /// <summary>
        /// Shows the hidden ImageConnectStatusString text as the tooltip, only over cells of the
        /// ImageConnectStatus column.
        /// </summary>
        private void DgvView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 
                && e.RowIndex >= 0 
                && DgvView1.Rows[e.RowIndex].Cells["ImageConnectStatusString"].Value != null
                && DgvView1.Rows[e.RowIndex].Cells["ImageConnectStatusString"].Value != DBNull.Value
                && e.ColumnIndex == DgvView1.Columns["ImageConnectStatus"].Index)
            {
                DgvView1[e.ColumnIndex, e.RowIndex].ToolTipText = DgvView1.Rows[e.RowIndex].Cells["ImageConnectStatusString"].Value.ToString();
            }
        }

        /// <summary>
        /// Saves the checkbox state per account before refreshing; a failed save shows its error
        /// and skips the refresh, while a false result from SetValueConfigurationLocalAcc skips
        /// only the save.
        /// </summary>
        private void CbIsAccChosen_CheckedChanged(object sender, EventArgs e)
        {
            string VarErrText = string.Empty;
            if (Configurator.SetValueConfigurationLocalAcc("IsAccChosen", CbIsAccChosen.Checked.ToString(), GlobalVariable.IdAcc))
            {
                if (!Configurator.SaveConfigurationLocal(out VarErrText, Configurator.ConfigurationLocalAccDS, Configurator.DefaultPathFileAcc))
                {
                    GlobalFunction.MessageBoxShow(null, VarErrText, 300); // сообщение
                    return;
                }
            }

            TsbMainRefresh_Click(null, null);
        }
    }
}
