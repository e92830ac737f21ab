/*
 * Lists status records in a grid and lets the user view, add, edit, delete or pick one. Showing
 * the form runs IsServer, fills BdsStatusMessage from CSqlQuery.StatusMessage_Select, binds it to
 * DgvView1, then calls CManagWindow.InitForm. Add and edit open FrmAddUpdateStatusMessage on that
 * same BindingSource, so the dialog writes its row straight into the grid's data without a reload.
 * Ok copies the current row's id and name into the public fields and closes the form with
 * DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataClasses;
using ClientCore.Properties; 

namespace ClientCore
{
  public partial class FrmStatusMessage : Form
  {
    string VarStrErr = string.Empty;

    public UInt32? VarIdStatusMes;
    /// <summary>
    /// Filled only by BtnOk_MouseClick, so a caller should read these two fields only after
    /// ShowDialog returns OK.
    /// </summary>
    public String VarNameStatusMes;

    //////////////////////////////////////////
    // Инициализация ФОРМЫ
    //////////////////////////////////////////
    public FrmStatusMessage(bool VarIsVisiblePanel = true)
    {
      InitializeComponent();
      // Passing true, the default, collapses the lower panel that holds Ok and Close; pass false
      // to show them when the form is used to pick a record.
      ScView.Panel2Collapsed  = VarIsVisiblePanel;
    }

    //////////////////////////////////////////
    // Нажатие на кнопку ВЫХОД
    //////////////////////////////////////////
    private void TsbMainExit_Click(object sender, EventArgs e)
    {
      Close();
    }

    //////////////////////////////////////////
    // Нажатие на кнопку ОБНОВИТЬ
    //////////////////////////////////////////
    private void TsbMainRefresh_Click(object sender, EventArgs e)
    {
      // Заполнение BindingSource данными
      BdsStatusMessage.DataSource = CSqlQuery.StatusMessage_Select(DBNull.Value , out VarStrErr);


      /////////////////////// Заполнение вида 1 //////////////////////////
      DgvView1.AutoGenerateColumns = false;
      // With AutoGenerateColumns off, only the two designer columns appear, each mapped by
      // DataPropertyName to the same-named column of the query result.
      DgvView1.Columns["IdStatusMes"].DataPropertyName = "IdStatusMes";
      DgvView1.Columns["NameStatusMes"].DataPropertyName = "NameStatusMes";
      DgvView1.DataSource = BdsStatusMessage  ;
    }

    //////////////////////////////////////////
    // Показал форму
    //////////////////////////////////////////
    private void FrmStatusMessage_Shown(object sender, EventArgs e)
    {
      // Определение сервера
      IsServer();

      // Обновление данных
      TsbMainRefresh_Click(null, null);

      CManagWindow.InitForm(this);
    }

    //////////////////////////////////////////
    // Нажатие на кнопку УДАЛИТЬ
    //////////////////////////////////////////
    private void TsbMainDelete_Click(object sender, EventArgs e)
    {
      // Если БД пуста выход
      if (BdsStatusMessage.Count < 1)
        return;

      // Подтверждение удаления
      if (GlobalFunction.MessageBoxShow(this, "Ви впевнені ?", 300, "Увага !", "", this, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
        return;


      // The local row is removed only after the database delete succeeds, so the grid stays in
      // step with the table.
      if (CSqlQuery.StatusMessage_Delete(((DataRowView)BdsStatusMessage.Current)["IdStatusMes"], out VarStrErr))
      {
        // Удаление в BindingSource
        BdsStatusMessage.RemoveCurrent();
        BdsStatusMessage.EndEdit();
      }

    }

    //////////////////////////////////////////
    // Нажатие на кнопку ДОБАВИТЬ
    //////////////////////////////////////////
    private void TsbMainAdd_Click(object sender, EventArgs e)
    {
      // The dialog appends its new row to BdsStatusMessage itself, so no refresh is needed
      // afterwards.
      FrmAddUpdateStatusMessage VarFrm = new FrmAddUpdateStatusMessage(BdsStatusMessage, false) ;
      VarFrm.ShowDialog();
    }

    //////////////////////////////////////////
    // Нажатие на кнопку РЕДАКТИРОВАТЬ
    //////////////////////////////////////////
    private void TsbMainUpdate_Click(object sender, EventArgs e)
    {
      // Если БД пуста выход
      if (BdsStatusMessage.Count < 1)
        return;

      // The dialog edits whichever row is Current; the Count check above guarantees there is one.
      FrmAddUpdateStatusMessage VarFrm = new FrmAddUpdateStatusMessage(BdsStatusMessage, true)  ;
      VarFrm.ShowDialog();
    }

    //////////////////////////////////////////
    // DoubleClick по DataGridView
    //////////////////////////////////////////
    private void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Double-click reuses the edit path, including its empty-list check.
      TsbMainUpdate_Click(null, null);
    }

    //////////////////////////////////////////
    // Нажатие на кнопку ЗАКРЫТЬ
    //////////////////////////////////////////
    private void BtnClose_MouseClick(object sender, EventArgs e)
    {
      TsbMainExit_Click(null, null);
    }

    //////////////////////////////////////////
    // Определение сервера для доступа к редактированию
    //////////////////////////////////////////
    private void IsServer()
    {

      if (GlobalVariableClient.IsServer == 0)
      {
      }
    }

    //////////////////////////////////////////
    // Нажатие на кнопку ОК
    //////////////////////////////////////////
    private void BtnOk_MouseClick(object sender, EventArgs e)
    {
      // Если БД пуста выход
      if (BdsStatusMessage.Count < 1)
        return;

      // Values come from the row selected in the grid; setting DialogResult then closes the modal
      // form.
      VarIdStatusMes = Convert.ToUInt32(((DataRowView)BdsStatusMessage.Current)["IdStatusMes"].IsValue(0));
      VarNameStatusMes = ((DataRowView)BdsStatusMessage.Current)["NameStatusMes"].IsValue("").ToString().Trim();
      // Принудительное закрытие формы
      DialogResult = DialogResult.OK;
    }
  }
}
