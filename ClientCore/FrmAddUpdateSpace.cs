/*
 * Dialog that adds a new space record or edits the current one, working directly on a
 * BindingSource handed in by the caller. When shown, it locks the fields if
 * GlobalVariableClient.IsServer is 0 and, in edit mode, fills the text boxes from the source's
 * current row. Saving validates the alias, gets a new version number, writes to the database
 * through CSqlQuery, and only after that call succeeds copies the values into the bound row and
 * sets DialogResult to OK. Because the row is added or edited in the shared source, the caller's
 * grid shows the change without reloading.
 */
using System.Windows.Forms;
using System;
using DataClasses;
using System.Data;
using System.Text.RegularExpressions;

namespace ClientCore
{
    public partial class FrmAddUpdateSpace : Form
    {
        /// <summary>
        /// Receives the error text from each CSqlQuery call; it is shown to the user only when
        /// fetching the version number fails.
        /// </summary>
        string VarStrErr = string.Empty;

        #region constructor
        /// <summary>
        /// VarData is kept as a reference, so the BindingSource the list form displays is the one
        /// edited here. With VarIsUpdate true its Current row must exist, because both the Shown
        /// handler and the save path read it.
        /// </summary>
        public FrmAddUpdateSpace(BindingSource VarData, bool VarIsUpdate)
        {
            InitializeComponent();
            TempBdsData = VarData;
            IsUpdate = VarIsUpdate;
        }
        #endregion

        #region События

        #region Выход
        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Сохранение
        /// <summary>
        /// Add and edit are separate if blocks keyed on IsUpdate, so only one runs per click. Each
        /// runs validation first, then gets the version number, then does the database write. The
        /// in-memory row is touched only if that write succeeds, so a failed write leaves the bound
        /// data unchanged and the dialog open.
        /// </summary>
        private void BtnSave_MouseClick(object sender, EventArgs e)
        {
            //ВАЖНО - перед сохранением необходимо выполнить проверку на правильность ввода данных

            if (TempBdsData != null)
            {
                //Добавление            
                if (TempBdsData != null && IsUpdate == false)
                {
                    if (ValidateData())
                    {
                        // The new version number is fetched before the insert runs; if it yields
                        // null the error is shown and no insert takes place.
                        uint? VarVer = CSqlQuery.Space_ReturnNewVer(out VarStrErr);
                        if (VarVer == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                        // A fresh GUID string is generated for every insert; the id returned by
                        // the database becomes IdSp of the new row.
                        uint? VarIdNew = CSqlQuery.Space_Insert(
                            TxtSpName.Text.Trim()
                            , TxtIP.Text.Trim()
                            , TxtPort.Text.Trim()
                            , Guid.NewGuid().ToString()
                            , VarVer.Value
                        , txtAlias.Text.Trim()
                            , out VarStrErr);

                        if (VarIdNew != null)
                        {
                            //Обновление ид
                            DataRowView ItemNew = TempBdsData.AddNew() as DataRowView;

                            // The list form later sends this IdSp value to Space_Update and
                            // Space_Delete, so the row must carry the database id.
                            ItemNew["IdSp"] = VarIdNew;

                            ItemNew["SpName"] = GlobalFunction.IsValue(TxtSpName.Text.Trim(), DBNull.Value);

                            ItemNew["IP"] = GlobalFunction.IsValue(TxtIP.Text.Trim(), DBNull.Value);

                            ItemNew["Port"] = GlobalFunction.IsValue(TxtPort.Text.Trim(), DBNull.Value);

                            ItemNew["AliasSpace"] = GlobalFunction.IsValue(txtAlias.Text.Trim(), DBNull.Value);

                            // Commits the pending AddNew row so it remains in the shared list.
                            TempBdsData.EndEdit();

                            // On a dialog opened with ShowDialog, setting DialogResult also closes
                            // it.
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                    }
                }

                //Обновление
                if (TempBdsData != null
                    && IsUpdate == true
                    && TempBdsData.Count > 0)
                {
                    if (ValidateData())
                    {
                        uint? VarVer = CSqlQuery.Space_ReturnNewVer(out VarStrErr);
                        if (VarVer == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
                        //Получаем Ид выделенной записи
                        if (CSqlQuery.Space_Update(((DataRowView)TempBdsData.Current)["IdSp"]
                            , TxtSpName.Text.Trim()
                            , TxtIP.Text.Trim()
                            , TxtPort.Text.Trim()
                        ,
                            VarVer.Value, txtAlias.Text.Trim()
                            , out VarStrErr))
                        {
                            ((DataRowView)TempBdsData.Current)["SpName"] = GlobalFunction.IsValue(TxtSpName.Text, DBNull.Value);
                            ((DataRowView)TempBdsData.Current)["IP"] = GlobalFunction.IsValue(TxtIP.Text, DBNull.Value);
                            ((DataRowView)TempBdsData.Current)["Port"] = GlobalFunction.IsValue(TxtPort.Text, DBNull.Value);
                            ((DataRowView)TempBdsData.Current)["AliasSpace"] = GlobalFunction.IsValue(txtAlias.Text, DBNull.Value);
                            TempBdsData.EndEdit();

                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                    }
                }
            }


        }
        #endregion

        #region Проверка введенных данных
        /// <summary>
        /// Checks only the alias; name, IP and port are not validated here. It may rewrite
        /// txtAlias.Text by prefixing '@', and that change stays in the box even when the method
        /// then returns false.
        /// </summary>
        private bool ValidateData()
        {
            if (string.IsNullOrWhiteSpace(this.txtAlias.Text))
            {
                GlobalFunction.MessageBoxShow(this, "Поле псевдонім обов'язкове для заповнення", 300, "", "", null, MessageBoxButtons.OK,
                MessageBoxIcon.Hand, true,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                return false;
            }
            else
            {
                // The blank check above guarantees the trimmed text has at least one character, so
                // [0] is in range. The '@' is prepended to the untrimmed text: 'node1' becomes
                // '@node1'.
                if (this.txtAlias.Text.Trim()[0] != '@')
                {
                    this.txtAlias.Text = '@' + this.txtAlias.Text;
                }
            }

            // After the '@', one or more ASCII letters, digits, dots or hyphens are required:
            // '@node-1.a' passes, a lone '@' fails because + needs a character, and '@my node'
            // fails on the space.
            if (!Regex.IsMatch(this.txtAlias.Text.Trim(), @"^@([a-z]|[A-Z]|\d|\.|\-)+$"))
            {
                GlobalFunction.MessageBoxShow(this, "В полі псевдонім знайдено заборонені символи.", 300, "", "", null, MessageBoxButtons.OK,
                MessageBoxIcon.Hand, true,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
                return false;
            }
            return true;
        }
        #endregion

        #region Если сервер то нету возможности редактировать
        /// <summary>
        /// When GlobalVariableClient.IsServer is 0 the card becomes view-only: save is hidden and
        /// all four fields are read-only, while close still works.
        /// </summary>
        private void IsServer()
        {
            if (GlobalVariableClient.IsServer == 0)
            {
                BtnSave.Visible = false;
                TxtSpName.ReadOnly = true;
                TxtIP.ReadOnly = true;
                TxtPort.ReadOnly = true;
                txtAlias.ReadOnly = true;
            }
        }
        #endregion

        #region Ф-ция  которая выполняется при открытие формы
        private void FrmAddUpdateSpace_Shown(object sender, EventArgs e)
        {
            //Делаем поля только для чтения, если сервер
            IsServer();

            // Each field is read from the current row through IsValue with "" as the second
            // argument, then trimmed; the window title then shows the loaded name.
            if (IsUpdate == true)
            {
                TxtSpName.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["SpName"], "").ToString().Trim();
                TxtIP.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["IP"], "").ToString().Trim();
                TxtPort.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["Port"], "").ToString().Trim();
                txtAlias.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["AliasSpace"], "").ToString().Trim();
                this.Text = string.Format("Простір {0}", TxtSpName.Text);
            }

            CManagWindow.InitForm(this, 1);
        }
        #endregion



        #endregion

    }
}
