/*
 * List form for space records. It loads them from the database into BdsSpace and shows them in a
 * read-only grid. It opens FrmAddUpdateSpace in add or edit mode on that same BindingSource, so
 * changes made in the card appear in the grid directly. An optional bottom panel with OK and close
 * buttons turns it into a picker: OK copies the current row into the public VarIdSp, VarSpName,
 * VarIP and VarPort fields for the caller.
 */
using System.Windows.Forms;
using System;
using DataClasses;
using System.Data;

namespace ClientCore
{
    public partial class FrmSpace : Form
    {
        string VarStrErr = string.Empty;

        #region constructor
        /// <summary>
        /// Варибурда VarIsVisiblePanel нужна кнопка Ок
        /// </summary>
        /// <param name="VarIsVisiblePanel"></param>
        public FrmSpace(bool VarIsVisiblePanel = true)
        {
            InitializeComponent();

            // A true argument collapses the OK/close panel, so the default opens a plain list;
            // passing false shows the panel for picking a record.
            ScView.Panel2Collapsed = VarIsVisiblePanel;
        }
        #endregion

        #region События
        #region Выход из в меню навигации
        private void TsbMainExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion

        #region Обновление таблицы простіров
        private void TsbMainRefresh_Click(object sender, EventArgs e)
        {
            //Получаем таблицу простіров
            BdsSpace.DataSource = CSqlQuery.Space_Select(DBNull.Value, out VarStrErr);

            // Turning off auto-generation keeps only the designer's columns; each is tied to the
            // data field of the same name before the grid is bound.
            DgvView1.AutoGenerateColumns = false;
            DgvView1.Columns["IdSp"].DataPropertyName = "IdSp";
            DgvView1.Columns["SpName"].DataPropertyName = "SpName";
            DgvView1.Columns["IP"].DataPropertyName = "IP";
            DgvView1.Columns["Port"].DataPropertyName = "Port";
            DgvView1.Columns["AliasSpace"].DataPropertyName = "AliasSpace";
            DgvView1.DataSource = BdsSpace;
        }
        #endregion

        #region Если сервер то скрывать кнопку добавить
        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
            {
                TsbMainAdd.Visible = false;
            }
        }
        #endregion

        #region Ф-ция  которая выполняется при открытие формы
        /// <summary>
        /// IsServer runs before the first load, so the add button is already hidden when data
        /// appears; the refresh handler ignores its null arguments.
        /// </summary>
        private void FrmSpace_Shown(object sender, EventArgs e)
        {
            //Если сервер то скрываем кнопку добавить
            IsServer();
            //Обновление таблицы простіров
            TsbMainRefresh_Click(null, null);

            CManagWindow.InitForm(this, 1);
        }
        #endregion

        #region Удаление
        private void TsbMainDelete_Click(object sender, EventArgs e)
        {
            // The && chain short-circuits: the confirmation appears only when a row exists, and
            // the database delete runs only after OK is chosen. The row leaves the grid only if
            // Space_Delete returns true.
            if (BdsSpace.Count > 0 && GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, true,
                    MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null)
                    == System.Windows.Forms.DialogResult.OK && CSqlQuery.Space_Delete(((DataRowView)BdsSpace.Current)["IdSp"], out VarStrErr))
            {
                BdsSpace.RemoveCurrent();
                BdsSpace.EndEdit();
            }
        }
        #endregion

        #region Добавить
        private void TsbMainAdd_Click(object sender, EventArgs e)
        {
            FrmAddUpdateSpace Frm = new FrmAddUpdateSpace(BdsSpace, false);
            Frm.ShowDialog();
        }
        #endregion

        #region Обновить
        private void TsbMainUpdate_Click(object sender, EventArgs e)
        {
            // Edit mode needs a current row, so nothing opens on an empty list.
            if (BdsSpace.Count > 0)
            {
                FrmAddUpdateSpace Frm = new FrmAddUpdateSpace(BdsSpace, true);
                Frm.ShowDialog();
            }
        }
        #endregion

        #region Двойной клик по таблице
        /// <summary>
        /// Takes the same path as the edit button, including the empty-list check; in view-only
        /// mode the card just displays the record.
        /// </summary>
        private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //Показ карточки пространства
            TsbMainUpdate_Click(null, null);
        }
        #endregion


        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            TsbMainExit_Click(null, null);
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            if (BdsSpace.Count > 0)
            {
                // The id goes through IsValue with 0 as the second argument before conversion to
                // uint; the other three fields become trimmed strings.
                VarIdSp = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsSpace.Current)["IdSp"], 0));
                VarSpName = GlobalFunction.IsValue(((DataRowView)BdsSpace.Current)["SpName"], "").ToString().Trim();
                VarIP = GlobalFunction.IsValue(((DataRowView)BdsSpace.Current)["IP"], "").ToString().Trim();
                VarPort = GlobalFunction.IsValue(((DataRowView)BdsSpace.Current)["Port"], "").ToString().Trim();

                // Closes a form shown with ShowDialog and signals that the public fields are
                // filled; with an empty list nothing is set and the form stays open.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        #endregion
    }
}
