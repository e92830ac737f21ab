/*
 * Lists certification centres in a read-only grid bound to BdsCA, which CSqlQuery.CA_Select fills
 * on every refresh. Add and edit open FrmAddUpdateCA modally and pass it the same BdsCA, so rows
 * it adds or changes show in the grid without a reload. Delete removes the database record first
 * and the bound row second. When the lower panel is shown, Ok copies the current row's id and name
 * into the public fields and sets DialogResult to OK for the calling form to read.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DataClasses;

namespace ClientCore
{
	/// <summary>
	/// Справочник ЦС.
	/// </summary>
	public partial class FrmCA : Form
	{
		/// <summary>
		/// Ошибки.
		/// </summary>
		string VarStrErr = string.Empty;

		/// <summary>
		/// ЦС.
		/// </summary>
		public uint? VarIdCA;

		/// <summary>
		/// Наименование ЦС.
		/// </summary>
		public string VarNameCA;

		/// <summary>
		/// Справочник ЦС.
		/// </summary>
		/// <param name="VarIsVisiblePanel">Если True, то панель выбора скрыта.</param>
		public FrmCA(bool VarIsVisiblePanel = true)
		{
			InitializeComponent();
			// The default true collapses the Ok/Exit panel, so a caller must pass false to use
			// this form as a picker.
			ScView.Panel2Collapsed = VarIsVisiblePanel;
		}

		/// <summary>
		/// Кнопка выход.
		/// </summary>
		void TsbMainExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Обновление вида.
		/// </summary>
		void TsbMainRefresh_Click(object sender, EventArgs e)
		{
			// Просмотр
			BdsCA.DataSource = CSqlQuery.CA_Select(DBNull.Value, out VarStrErr);
      // Auto-generation is turned off so only the two designer columns appear, each mapped by name
      // to its data column.
      DgvView1.AutoGenerateColumns = false;
			DgvView1.Columns["IdCA"].DataPropertyName = "IdCA";
			DgvView1.Columns["NameCA"].DataPropertyName = "NameCA";
      DgvView1.DataSource = BdsCA;
		}

		/// <summary>
		/// Загрузка формы.
		/// </summary>
		void FrmCA_Shown(object sender, EventArgs e)
		{
			IsServer();
			// Permissions are applied first, then the list is loaded each time the form is shown.
			TsbMainRefresh_Click(null, null);
			CManagWindow.InitForm(this, 1);
		}

		/// <summary>
		/// Кнопка видалить.
		/// </summary>
		void TsbMainDelete_Click(object sender, EventArgs e)
		{
			// Asks only when there is a row; Button2 makes Cancel the default choice.
			if ((BdsCA.Count > 0)&&(GlobalFunction.MessageBoxShow(this,
			                                                     "Ви впевнені ?",
			                                                     300,
			                                                     "Увага !",
			                                                     "",
			                                                     this,
			                                                     MessageBoxButtons.OKCancel,
			                                                     MessageBoxIcon.Warning,
			                                                     true,
			                                                     MessageBoxDefaultButton.Button2,
			                                                     MessageBoxOptions.DefaultDesktopOnly,
			                                                     "",
			                                                     HelpNavigator.TableOfContents) == DialogResult.OK))
			{
			  if (CSqlQuery.CA_Delete(((DataRowView)BdsCA.Current)["IdCA"],
			                          out VarStrErr))
			  {
			  	// The bound row is removed only after CA_Delete reports success, keeping the grid
			  	// in step with the database.
			  	BdsCA.RemoveCurrent();
			    BdsCA.EndEdit();
			  }
			}
		}

		/// <summary>
		/// Кнопка добавить.
		/// </summary>
		void TsbMainAdd_Click(object sender, EventArgs e)
		{
      // Добавление
			FrmAddUpdateCA TempFrm = new FrmAddUpdateCA(BdsCA, false);
      TempFrm.ShowDialog();
		}

		/// <summary>
		/// Кнопка редактирование.
		/// </summary>
		void TsbMainUpdate_Click(object sender, EventArgs e)
		{
			// The edit dialog reads BdsCA.Current, so it is not opened on an empty list.
			if (BdsCA.Count > 0)
			{
        FrmAddUpdateCA TempFrm = new FrmAddUpdateCA(BdsCA, true);
        TempFrm.ShowDialog();
			}
		}

		/// <summary>
		/// Двойной клик по отображению.
		/// </summary>
		void DgvView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			TsbMainUpdate_Click(null, null);
		}

		/// <summary>
		/// Кнопка "Вихід".
		/// </summary>
		void BtnClose_MouseClick(object sender, EventArgs e)
		{
			TsbMainExit_Click(null, null);
		}

		/// <summary>
		/// Права просмотра и редактирования.
		/// </summary>
		void IsServer()
		{
			// Просмотр
			if (GlobalVariableClient.IsServer == 0)
			{
        // Добавление
				TsbMainAdd.Visible = false;
				// Удаление
				TsbMainDelete.Visible = false;
			}
		}

		/// <summary>
		/// Кнопка Ок.
		/// </summary>
		void BtnOk_MouseClick(object sender, EventArgs e)
		{
			// On an empty list VarIdCA and VarNameCA keep their earlier values and DialogResult is
			// not set, so the dialog stays open.
			if (BdsCA.Count > 0)
			{
				VarIdCA = Convert.ToUInt32(GlobalFunction.IsValue(((DataRowView)BdsCA.Current)["IdCA"],
				                                                  0));
				VarNameCA = GlobalFunction.IsValue(((DataRowView)BdsCA.Current)["NameCA"],
				                                   "").ToString().Trim();
				DialogResult = DialogResult.OK;
			}
		}
	}
}
