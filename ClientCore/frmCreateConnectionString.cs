using System;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using DataClasses;
using DBUpdater;

namespace ClientCore
{
	/// <summary>
	/// Налаштування з'єднання з базою даних: edits the SQL Server connection string, checks it with
	/// Updater.IsServerAvailable and, on Зберегти, stores it in the program's config
	/// (GlobalVariable.StrConnect) and in the file given.
	/// </summary>
	public partial class frmCreateConnectionString : Form
	{
		/// <summary>
		/// Файл, куди записується рядок з'єднання.
		/// </summary>
		readonly string VarFilePath;

		/// <summary>
		/// Налаштування з'єднання з базою даних.
		/// </summary>
		/// <param name="VarFilePath">Файл, куди записується рядок з'єднання.</param>
		/// <param name="VarConnectionString">Поточний рядок з'єднання, яким заповнюються поля.</param>
		public frmCreateConnectionString(string VarFilePath, string VarConnectionString)
		{
			InitializeComponent();
			this.VarFilePath = VarFilePath;
			DbConnectionStringBuilder VarBuilder = new DbConnectionStringBuilder();
			try { VarBuilder.ConnectionString = VarConnectionString ?? string.Empty; } catch (ArgumentException) { }
			TxtServer.Text = GetValue(VarBuilder, "Data Source");
			TxtDataBase.Text = GetValue(VarBuilder, "Initial Catalog");
			TxtUser.Text = GetValue(VarBuilder, "User ID");
			TxtPassword.Text = GetValue(VarBuilder, "Password");
		}

		/// <summary>The value of the key in the connection string, or an empty string.</summary>
		static string GetValue(DbConnectionStringBuilder VarBuilder, string VarKey)
		{
			return VarBuilder.ContainsKey(VarKey) ? Convert.ToString(VarBuilder[VarKey]) : string.Empty;
		}

		/// <summary>The connection string the fields make, in SQL Server form.</summary>
		public string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder VarBuilder = new DbConnectionStringBuilder();
				VarBuilder["Data Source"] = TxtServer.Text.Trim();
				VarBuilder["Initial Catalog"] = TxtDataBase.Text.Trim();
				VarBuilder["User ID"] = TxtUser.Text.Trim();
				VarBuilder["Password"] = TxtPassword.Text;
				return VarBuilder.ConnectionString;
			}
		}

		/// <summary>
		/// Кнопка перевірити.
		/// </summary>
		void BtnCheck_Click(object sender, EventArgs e)
		{
			GlobalFunction.MessageBoxShow(this, Updater.Instance.IsServerAvailable(ConnectionString)
				? "З'єднання встановлено" : "Не вдалося з'єднатися з сервером бази даних", 300);
		}

		/// <summary>
		/// Кнопка зберегти.
		/// </summary>
		void BtnOk_Click(object sender, EventArgs e)
		{
			string VarConnStr = ConnectionString;
			if (!Updater.Instance.IsServerAvailable(VarConnStr)) return;
			try
			{
				GlobalVariable.StrConnect = VarConnStr;
				System.IO.Directory.CreateDirectory(Path.GetDirectoryName(VarFilePath));
				File.WriteAllText(VarFilePath, VarConnStr);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				GlobalFunction.MessageBoxShow(this, "Не вдалося зберегти налаштування з'єднання" + Environment.NewLine + ex.Message, 300);
			}
		}
	}
}
