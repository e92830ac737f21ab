using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DataClasses;
namespace ClientCore
{
  /// <summary>
  /// Представляет собой элементарную форму добавления и редактирования типа ЕД
  /// </summary>
  public partial class FrmAddUpdateTypeMessage : Form
  {
    /// <summary>
    /// Receives error text from the CSqlQuery calls. It is not shown here, so a failed save just
    /// leaves the card open.
    /// </summary>
    string VarStrErr = string.Empty;
    /// <summary>
    /// This is the caller's BindingSource itself, not a copy, so a successful save shows up in the
    /// caller's grid without a reload.
    /// </summary>
    private readonly BindingSource TempBdsData;
    private readonly bool IsUpdate;

    /// <summary>
    /// Инициализация формы
    /// </summary>
    /// <param name="VarData">Ссылка на BindingSource с данными</param>
    /// <param name="VarIsUpdate">false - добавление, true - изменение</param>
    public FrmAddUpdateTypeMessage(BindingSource VarData, Boolean VarIsUpdate)
    {
      InitializeComponent();
      TempBdsData = VarData;
      IsUpdate = VarIsUpdate;
    }

    //////////////////////////////////////////
    // Нажатие на кнопку ВЫХОД
    //////////////////////////////////////////
    private void BtnClose_MouseClick(object sender, EventArgs e)
    {
      Close();
    }

    //////////////////////////////////////////
    // Нажатие на кнопку СОХРАНИТЬ
    //////////////////////////////////////////
    private void BtnSave_MouseClick(object sender, EventArgs e)
    {
      /// Если добавление
      if (TempBdsData != null && !IsUpdate)
      {
        /// Запись в таблицу TypeMessage
        UInt32? VarNew = DataClasses.CSqlQuery.TypeMessage_Insert(TxtNameTypeMes.Text.Trim(), out VarStrErr);
        // A null id means the insert failed. The row is added to the list only after the table
        // accepted it, and it carries the id the database returned.
        if (VarNew != null) // Если запись прошла успешно
        {
          // Запись в BindingSource TempBdsData
          DataRowView NewRow = (DataRowView)TempBdsData.AddNew();
          NewRow["IdTypeMes"] = VarNew;
          NewRow["NameTypeMes"] = TxtNameTypeMes.Text.Trim().IsValue(DBNull.Value);
          // Commits the row opened by AddNew so it stays in the list.
          TempBdsData.EndEdit();
          // Принудительное закрытие формы
          DialogResult = DialogResult.OK;
        }
      }

      /// Если обновление
      if (TempBdsData != null && IsUpdate && TempBdsData.Count > 0)
      {
        /// Обновление таблицы TypeMessage
        if (DataClasses.CSqlQuery.TypeMessage_Update(((DataRowView)TempBdsData.Current)["IdTypeMes"],
            TxtNameTypeMes.Text.Trim(), out VarStrErr))
        {
          // Обновление BindingSource TempBdsData          
          ((DataRowView)TempBdsData.Current)["NameTypeMes"] = TxtNameTypeMes.Text.Trim().IsValue(DBNull.Value);
          TempBdsData.EndEdit();
          // Принудительное закрытие формы
          DialogResult = DialogResult.OK;
        }
      }
    }

    //////////////////////////////////////////
    // Определение сервера для доступа к редактированию
    //////////////////////////////////////////
    private void IsServer()
    {
      // Zero marks a non-server installation. There the card only shows the type name: Save is
      // hidden and the text box is read-only.
      if (GlobalVariableClient.IsServer == 0)
      {
        BtnSave.Visible = false;
        TxtNameTypeMes.ReadOnly = true;
      }
    }

    //////////////////////////////////////////
    // Показал форму
    //////////////////////////////////////////
    private void FrmAddUpdateTypeMessage_Shown(object sender, EventArgs e)
    {
      // Определение сервера для доступа к редактированию
      IsServer();

      // Обновление
      if (IsUpdate)
      {
        // Заполнение данными
        TxtNameTypeMes.Text = ((DataRowView)TempBdsData.Current)["NameTypeMes"].IsValue("").ToString().Trim();
        // Заголовок окна
        Text = String.Format("{0} {1}", "Тип ЕД", TxtNameTypeMes.Text);
      }

      // Runs after the title is set from the record in edit mode.
      CManagWindow.InitForm(this);
    }
  }
}
