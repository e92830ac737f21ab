using System;
using System.Windows.Forms;
using System.Data;
using DataClasses;

namespace ClientCore
{
	/// <summary>
	/// Картка ЦС.
	/// </summary>
	public partial class FrmAddUpdateCA : Form
	{
		/// <summary>
		/// Ошибки.
		/// </summary>
		string VarStrErr = string.Empty;

		/// <summary>
		/// Ссылка на набор данных.
		/// </summary>
		readonly BindingSource TempBdsData;

		/// <summary>
		/// Признак редактирования.
		/// Если True, то редактирование иначе добавление.
		/// </summary>
		readonly bool IsUpdate;

		/// <summary>
		/// Добавление/Редактирование ЦС.
		/// </summary>
		/// <param name="VarData">Ссылка на набор данных.</param>
		/// <param name="VarIsUpdate">Если True, то редактирование иначе добавление.</param>
		public FrmAddUpdateCA(BindingSource VarData, bool VarIsUpdate)
		{
			InitializeComponent();
      TempBdsData = VarData;
      IsUpdate = VarIsUpdate;
		}

		/// <summary>
		/// Нажатие кнопки закрытия формы.
		/// </summary>
		void BtnClose_MouseClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Нажатие кнопки "Сохранить".
		/// </summary>
		void BtnSave_MouseClick(object sender, EventArgs e)
		{
			// Запись
			if ((TempBdsData != null)&&(!IsUpdate))
			{
				// The database insert runs first. A list row is added only when it returns an id,
				// so a failed insert leaves the list unchanged and the form open, with the error
				// text in VarStrErr.
				uint? TempIdCA = CSqlQuery.CA_Insert(TxtNameCA.Text.Trim(),
				                                     out VarStrErr);
				if (TempIdCA != null)
				{
					// EndEdit below commits this pending new row into the binding source.
					DataRowView TempRow = (DataRowView)TempBdsData.AddNew();
					TempRow["IdCA"] = TempIdCA;
					TempRow["NameCA"] = GlobalFunction.IsValue(TxtNameCA.Text.Trim(),
					                                           DBNull.Value);
					TempBdsData.EndEdit();
					// Setting DialogResult closes the modal dialog, so it happens only after a
					// successful save.
					DialogResult = DialogResult.OK;
				}
			}

			// Редактирование
			if ((TempBdsData != null)&&(IsUpdate)&&(TempBdsData.Count > 0))
			{
				if (CSqlQuery.CA_Update(((DataRowView)TempBdsData.Current)["IdCA"],
				                        TxtNameCA.Text.Trim(),
				                        out VarStrErr))
				{
					((DataRowView)TempBdsData.Current)["NameCA"] = GlobalFunction.IsValue(TxtNameCA.Text.Trim(),
					                                                                      DBNull.Value);
					TempBdsData.EndEdit();
					DialogResult = DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// Права просмотра и редактирования.
		/// </summary>
		void IsServer()
		{
			// Просмотр
			if (GlobalVariableClient.IsServer == 0)
			{
        // Запись
				BtnSave.Visible = false;
				// Выбор
				TxtNameCA.ReadOnly = true;
			}
		}

    /// <summary>
    /// Загрузка формы.
    /// </summary>
    void FrmAddUpdateCA_Shown(object sender, EventArgs e)
    {
    	IsServer();

			// Редактирование
			if (IsUpdate)
			{
				// When editing, the text comes from the Current row of the caller's binding
				// source, so the caller must select that row before opening the card.
				TxtNameCA.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["NameCA"],
				                                        "").ToString().Trim();
				this.Text = string.Format("Центр сертифікації {0}", TxtNameCA.Text);
			}

			CManagWindow.InitForm(this, 1);
		}
	}
}
