using System;
using System.Windows.Forms;
using System.Data;
using DataClasses;

namespace ClientCore
{
	/// <summary>
	/// Картка юр. лица.
	/// </summary>
	public partial class FrmAddUpdateLegalEntitycs : Form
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
		/// Добавление/Редактирование юр. лица.
		/// </summary>
		/// <param name="VarData">Ссылка на набор данных.</param>
		/// <param name="VarIsUpdate">Если True, то редактирование иначе добавление.</param>
		public FrmAddUpdateLegalEntitycs(BindingSource VarData, bool VarIsUpdate)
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
				// A new version number is fetched from the database before the insert; when it
				// cannot be had, the error is shown. Each insert also gets a new GUID string.
				uint? VarVer = CSqlQuery.Agent_ReturnNewVer(out VarStrErr);
				if (VarVer == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
				uint? TempIdAg = CSqlQuery.Agent_Insert(TxtEDRPOU.Text.Trim(),
				                                        TxtShortName.Text.Trim(),
				                                        TxtFullName.Text.Trim(),
				                                        Guid.NewGuid().ToString(),
				                                        VarVer.Value,
				                                        out VarStrErr);
				if (TempIdAg != null)
				{
					// The row joins the list only when the insert returned an id. EndEdit commits
					// it, and OK closes the dialog.
					DataRowView TempRow = (DataRowView)TempBdsData.AddNew();
					TempRow["IdAg"] = TempIdAg;
					TempRow["EDRPOU"] = GlobalFunction.IsValue(TxtEDRPOU.Text.Trim(),
					                                           DBNull.Value);
					TempRow["ShortName"] = GlobalFunction.IsValue(TxtShortName.Text.Trim(),
					                                              DBNull.Value);
					TempRow["FullName"] = GlobalFunction.IsValue(TxtFullName.Text.Trim(),
					                                             DBNull.Value);
					TempBdsData.EndEdit();
					DialogResult = DialogResult.OK;
				}
			}

			// Редактирование
			if ((TempBdsData != null)&&(IsUpdate)&&(TempBdsData.Count > 0))
			{
				// The update is keyed by IdAg of the current row and uses a newly fetched version
				// number. The local row changes only after the database update succeeds.
				uint? VarVer = CSqlQuery.Agent_ReturnNewVer(out VarStrErr);
				if (VarVer == null) { GlobalFunction.MessageBoxShow(this, VarStrErr, 300); return; }
				if (CSqlQuery.Agent_Update(((DataRowView)TempBdsData.Current)["IdAg"],
				                           TxtEDRPOU.Text.Trim(),
				                           TxtShortName.Text.Trim(),
				                           TxtFullName.Text.Trim(),
				                           VarVer.Value,
				                           out VarStrErr))
				{
					((DataRowView)TempBdsData.Current)["EDRPOU"] = GlobalFunction.IsValue(TxtEDRPOU.Text.Trim(),
					                                                                      DBNull.Value);
					((DataRowView)TempBdsData.Current)["ShortName"] = GlobalFunction.IsValue(TxtShortName.Text.Trim(),
					                                                                         DBNull.Value);
					((DataRowView)TempBdsData.Current)["FullName"] = GlobalFunction.IsValue(TxtFullName.Text.Trim(),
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
				TxtEDRPOU.ReadOnly = true;
				TxtShortName.ReadOnly = true;
				TxtFullName.ReadOnly = true;
			}
		}

    /// <summary>
    /// Загрузка формы.
    /// </summary>
    void FrmAddUpdateLegalEntitycs_Shown(object sender, EventArgs e)
    {
    	// Rights are applied before the fields are filled, so view-only users still see the values
    	// but cannot change or save them.
    	IsServer();

			// Редактирование
			if (IsUpdate)
			{
				// Values come from the caller's Current row, which must be the selected entity.
				TxtEDRPOU.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["EDRPOU"],
				                                        "").ToString().Trim();
				TxtShortName.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["ShortName"],
				                                           "").ToString().Trim();
				TxtFullName.Text = GlobalFunction.IsValue(((DataRowView)TempBdsData.Current)["FullName"],
				                                          "").ToString().Trim();
				// For example, code 12345678 and short name Alpha give "Юридична особа 12345678
				// Alpha".
				this.Text = string.Format("Юридична особа {0} {1}",
				                          TxtEDRPOU.Text,
				                          TxtShortName.Text);
			}

			CManagWindow.InitForm(this, 1);
		}
	}
}
