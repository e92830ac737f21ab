/*
 * Lists the templates of the current account in a read-only grid and lets the user add, edit or
 * delete them through FrmAddUpdatePattern. TsbMainRefresh_Click loads the rows into BdsPattern
 * when the form is first shown and again after a dialog returns OK. In pick mode the OK button
 * copies the current row into the public *Current fields and MySelectRow, which the caller reads
 * after the dialog closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataClasses;

namespace ClientCore.Directory.Pattern
{
    public partial class FrmPattern : Form
    {
        /// <summary>
        /// Filled only by BtnOk_MouseClick from the current row; until then these keep their
        /// initial values, and IdPtrCurrent stays null.
        /// </summary>
        public string NamePtrCurrent = string.Empty;
        public string NotePtrCurrent = string.Empty;
        public Nullable<uint> IdPtrCurrent;
        public string StringDataPtrCurrent = string.Empty;
        public object DataPtrCurrent;
        public DataGridViewSelectedRowCollection MySelectRow;

        public FrmPattern(bool VarIsVisiblePanel = true)
        {
            // The bottom split panel holds BtnOk and BtnClose, so passing true, the default, hides
            // them and false shows them.
            InitializeComponent();
            this.ScView.Panel2Collapsed = VarIsVisiblePanel; //что бы не отображать кнопки выхода(т.к форма вызывается  для выбора ) , а отображается при обычном вызове грида
           
        }
        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null); //реализуем закрытие по кнопке "выход"
        }

        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            //подключение к базе данных отправление и получение данных.

            string VarMessage = string.Empty;

            //привязка к даннам пришедшим из базы
            BdsPattern.DataSource = null;
            // DataSource is cleared before the try, so a failed query leaves the grid empty
            // instead of showing stale rows.
            try
            {
                // The query filters by GlobalVariable.IdAcc, with DBNull for the first argument. A
                // returned message is shown as a warning, but whatever came back is still bound.
                BdsPattern.DataSource = CSqlQuery.Pattern_Select(System.DBNull.Value,GlobalVariable.IdAcc, out VarMessage);
                if (!string.IsNullOrEmpty(VarMessage))
                {
                    GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", string.Empty, null, MessageBoxButtons.OK, MessageBoxIcon.Warning, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null);
                }

                // With auto-generation off, the grid shows only the six designer columns. Each
                // column gets its field through DataPropertyName, so a renamed result column would
                // leave its grid column empty.
                DgvView1.AutoGenerateColumns = false;
                //связывание DataGridView с бинд. источником по колонкам
                DgvView1.Columns["IdPtr"].DataPropertyName = "IdPtr";
                DgvView1.Columns["NamePtr"].DataPropertyName = "NamePtr";
                DgvView1.Columns["NotePtr"].DataPropertyName = "NotePtr";
                DgvView1.Columns["DataPtr"].DataPropertyName = "DataPtr";
                DgvView1.Columns["StringDataPtr"].DataPropertyName = "StringDataPtr";
                DgvView1.Columns["IdAcc"].DataPropertyName = "IdAcc";
                DgvView1.DataSource = BdsPattern;
               
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300, "", string.Empty, null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null);
            }
        }

        private void FrmPattern_Shown(object sender, EventArgs e)
        {
            // The first load happens on Shown, not in the constructor, so message boxes have a
            // visible owner.
            TsbMainRefresh_Click(null, null);
            CManagWindow.InitForm(this, 1);
        }

        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            string VarMessage = string.Empty;

            // The Count check keeps the DataRowView cast below from running on an empty list,
            // where Current would be null.
            if (BdsPattern.Count > 0)
            {
                DialogResult MyDialogResult = GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", string.Empty, this, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, true, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null);
                if (MyDialogResult == DialogResult.OK)
                {
                    // The row is deleted in the database by its IdPtr first, and only on success
                    // is it removed from the binding source. No reload follows.
                    if (!CSqlQuery.Pattern_Delete(((DataRowView)BdsPattern.Current)["IdPtr"], out VarMessage))
                    {
                        VarMessage = "Помилка при видаленні з бази даних" + Environment.NewLine + Environment.NewLine + VarMessage;
                        GlobalFunction.MessageBoxShow(this, VarMessage, 300, "", string.Empty, null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null);
                        return;
                    }
                    else
                    {
                        // RemoveCurrent drops the row from the bound list, and EndEdit then ends
                        // any pending edit on the binding source.
                        BdsPattern.RemoveCurrent();                    
                        BdsPattern.EndEdit();
                    }
                }
               
            }
        }

        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            // The whole binding source is passed for adding, while editing passes only the current
            // row. Either way the list is reloaded on OK.
            FrmAddUpdatePattern FrmAdd = new FrmAddUpdatePattern(BdsPattern);
            if (FrmAdd.ShowDialog(this) == DialogResult.OK)
                TsbMainRefresh_Click(null, null);
        }

        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            if (BdsPattern.Count > 0)
            {
                DataRowView Curent = BdsPattern.Current as DataRowView;
                if (Curent == null)
                    return;
                FrmAddUpdatePattern FrmUpdate = new FrmAddUpdatePattern(Curent);
                if (FrmUpdate.ShowDialog(this) == DialogResult.OK)
                    TsbMainRefresh_Click(null, null);
            }
        }

        /// <summary>
        /// A double-click anywhere on the grid opens the edit dialog for the current row.
        /// </summary>
        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TsbMainUpdate_Click(null, null);
        }

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            try
            {
                if (BdsPattern.Count > 0)
                {
                    // Fields are copied only when IsValue yields a non-null for IdPtr. For
                    // example, an IdPtr of 42 becomes the string "42" and then 42u. A non-numeric
                    // or negative value throws, and the error is shown by the catch.
                    if (GlobalFunction.IsValue(((DataRowView)BdsPattern.Current)["IdPtr"]) != null)
                    {
                        IdPtrCurrent = Convert.ToUInt32(((DataRowView)BdsPattern.Current)["IdPtr"].ToString());
                        NamePtrCurrent = GlobalFunction.IsValue(((DataRowView)BdsPattern.Current)["NamePtr"], string.Empty).ToString();
                        NotePtrCurrent = GlobalFunction.IsValue(((DataRowView)BdsPattern.Current)["NotePtr"], string.Empty).ToString();
                        DataPtrCurrent = GlobalFunction.IsValue(((DataRowView)BdsPattern.Current)["DataPtr"]);
                        StringDataPtrCurrent = GlobalFunction.IsValue(((DataRowView)BdsPattern.Current)["StringDataPtr"], string.Empty).ToString();
                        MySelectRow = this.DgvView1.SelectedRows;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message, 300, "", string.Empty, null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, string.Empty, HelpNavigator.TableOfContents, null);
            }
         
            // DialogResult is set to OK even when nothing was copied or an error was shown. When
            // the form was opened with ShowDialog, this closes it.
            DialogResult = DialogResult.OK;
        }

    }
}
