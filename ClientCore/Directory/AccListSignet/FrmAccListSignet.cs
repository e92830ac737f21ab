/*
 * Shows the current account's additional signet certificates in a grid, lets the user add or
 * delete entries and returns the chosen one to the caller. The constructor creates the crypto
 * provider, the Shown event loads the grid through RefreshView5, and adding a certificate reloads
 * it. On OK, the selected row's ids, certificate, decrypted PIN and note are copied into the
 * public fields, and DialogResult becomes OK so the caller can read them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using DataClasses;

// Додатковий список сертифікатів (печатки)

namespace ClientCore.Directory.AccListSignet
{
	public partial class FrmAccListSignet : Form
	{
		/// <summary>
		/// Used by BtnOk_MouseClick to decrypt the stored PIN; the constructor guarantees it is not
		/// null on any instance it returns.
		/// </summary>
		private IOperationED AlsOED;
		public string PinToken = string.Empty;
		public string Note = string.Empty;

		public uint? IdAccLS = null;
		public uint? IdAcc = null;
		public X509Certificate2 X509CertSignet = null;

		public FrmAccListSignet()
		{
			InitializeComponent();

			string sRrr = string.Empty;
			AlsOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out sRrr);
			if (AlsOED == null)
			{
				GlobalFunction.MessageBoxShow(this, sRrr,
					300,
					"", "", this,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					true,
					MessageBoxDefaultButton.Button1,
					MessageBoxOptions.DefaultDesktopOnly,
					"", HelpNavigator.TableOfContents, null);
				// When no provider can be created, the error is shown and the constructor throws,
				// so the caller never gets the form.
				throw new Exception(sRrr);
			}
			// Closing through Вихід or the window frame reports Cancel.
			this.DialogResult = DialogResult.Cancel;
		}

		private void TsbAddView5_Click(object sender, EventArgs e)
		{
			var frmAdd = new FrmAddAccListSignet();
			if (frmAdd.ShowDialog() == DialogResult.OK)
			{
				// The grid is reloaded only when the add dialog confirms with OK.
				this.RefreshView5();
			}
		}



		/// <summary>
		/// Оновити
		/// </summary>
		private void RefreshView5()
		{
			// The binding is detached first, so an exception in the query leaves the grid empty
			// rather than showing stale rows.
			BdsView5.DataSource = null;
			string sError = string.Empty;
			try
			{
				DataTable dtbl = CSqlQuery.AccListSignet_Select(GlobalVariable.IdAcc, out sError);
				// A null table with an empty error shows no message; the binding still receives
				// the null table.
				if ((dtbl == null) || (!string.IsNullOrWhiteSpace(sError)))
				{
					if (!string.IsNullOrWhiteSpace(sError))
					{
						GlobalFunction.MessageBoxShow(this, sError,
							300,
							"", "", null,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error, true,
							MessageBoxDefaultButton.Button1,
							MessageBoxOptions.DefaultDesktopOnly,
							"", HelpNavigator.TableOfContents, null);
					}
				}
				BdsView5.DataSource = dtbl;
				// The grid is bound to BdsView5 anew, so that its columns map to the table's fields.
				DgvView5.DataSource = null;
				DgvView5.DataSource = BdsView5;
			}
			catch (Exception Ex)
			{
				sError = Ex.Message;
				GlobalFunction.MessageBoxShow(this, sError,
					300,
					"", "", null,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					true,
					MessageBoxDefaultButton.Button1,
					MessageBoxOptions.DefaultDesktopOnly,
					"", HelpNavigator.TableOfContents, null);
			}
		}



		private void TsbDeleteView5_Click(object sender, EventArgs e)
		{
			string sError = string.Empty;

			// The checks short-circuit: the confirmation is asked only when rows exist, and a row
			// whose IdAccLS is DBNull is never deleted.
			if ((BdsView5.Count > 0) &&
				(GlobalFunction.MessageBoxShow(this, "Ви впевнені ?",
					300,
					"Увага !", "", this,
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Exclamation,
					true,
					MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null) == DialogResult.OK) &&
				(((DataRowView)BdsView5.Current)["IdAccLS"] != DBNull.Value))
			{
				if (!CSqlQuery.AccListSignet_Delete(((DataRowView)BdsView5.Current)["IdAccLS"], out sError))
				{
					GlobalFunction.MessageBoxShow(this, sError,
						300,
						"", "", null,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error, true,
						MessageBoxDefaultButton.Button1,
						MessageBoxOptions.DefaultDesktopOnly,
						"", HelpNavigator.TableOfContents, null);
					return;
				}
				// After a successful delete, the row is removed locally without requerying the
				// database.
				BdsView5.RemoveCurrent();
				BdsView5.EndEdit();
			}
		}

		private void BtnClose_MouseClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void BtnOk_MouseClick(object sender, EventArgs e)
		{
			string sRrr = string.Empty;
			if ((BdsView5 != null) &&
				(BdsView5.Count > 0) &&
				(BdsView5.Current != null))
			{
				DataRowView drww = BdsView5.Current as DataRowView;
				if (drww != null)
				{
					if (drww["IdAccLS"] != DBNull.Value)
					{
						IdAccLS = Convert.ToUInt32(drww["IdAccLS"]);
					}

					if (drww["IdAcc"] != DBNull.Value)
					{
						IdAcc = Convert.ToUInt32(drww["IdAcc"]);
					}
					// Встановлення атрибутів
					X509CertSignet = GlobalFunction.ByteArrayToObject(drww["X509CertSignet"] as Byte[]) as X509Certificate2;
					Byte[] pinToken = drww["PinToken"] as Byte[];
					Byte[] nArrTemp = null;
					// If decryption fails, the error is shown but the form still closes with OK,
					// and PinToken keeps its previous value (initially empty).
					if (!AlsOED.DecryptData(pinToken,
						out nArrTemp, out sRrr,
						null, null))
					{
						GlobalFunction.MessageBoxShow(this, sRrr, 300, "", "", null,
							MessageBoxButtons.OK, MessageBoxIcon.Error, true,
							MessageBoxDefaultButton.Button1,
							MessageBoxOptions.DefaultDesktopOnly, "", HelpNavigator.TableOfContents, null);
					}
					else
					{
						PinToken = GlobalFunction.IsValue(GlobalFunction.ByteArrayToObject(nArrTemp), string.Empty) as string;
					}

					Note = GlobalFunction.IsValue(drww["Note"], string.Empty) as string;
					this.DialogResult = DialogResult.OK;
					this.Close();
					return;
				}
			}
			// Reached when no row is selected, so the caller gets Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FrmAccListSignet_Shown(object sender, EventArgs e)
		{
			this.RefreshView5();
		}
	}
}
