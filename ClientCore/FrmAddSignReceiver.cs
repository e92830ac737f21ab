 /*
  * Collects the recipients and signing certificates for an electronic document in a modal dialog.
  * The constructor creates a crypto provider and binds the signature grid, through BdsSignLetters,
  * to the ListSignLetters table of its own DSGlobal instance. The recipient handlers keep three
  * things together: rows in DSGlobalAddSR.MesRecievers, nodes in TvReciever and the ListReciever
  * text. The signature handlers add and remove ListSignLetters rows. Each change is also written
  * to the history log. Ok returns DialogResult.OK only when at least one recipient node and one
  * signature row exist; the dataset, ListReciever and both checkboxes are public.
  */
 using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataClasses;
using System.Security.Cryptography.X509Certificates;
using System.Data.SqlClient;
using NLog;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

namespace ClientCore
{
    public partial class FrmAddSignReceiver : Form
    {
        /// <summary>
        /// Holds the names of the chosen recipients. Adding appends each name as built by
        /// ReturnFullNameAcc with a "; " separator, while deleting rebuilds the whole string from
        /// the remaining tree nodes.
        /// </summary>
        public string ListReciever = String.Empty;
        /// <summary>
        /// Holds the MesRecievers and ListSignLetters tables that this form edits; it is created
        /// fresh in the constructor.
        /// </summary>
        public DSGlobal DSGlobalAddSR;
        /// <summary>
        /// Used only to display a certificate from the context menu.
        /// </summary>
        private IOperationED WkOED;
        /// <summary>
        /// Target of every InsertLogHistED call in this form.
        /// </summary>
        private DSLogHistED LogHistED;


        public FrmAddSignReceiver(DSLogHistED VarLogHistED)
        {
            InitializeComponent();
            string err = String.Empty;
            // When no provider can be created, the error is shown and the constructor throws, so
            // the form is never returned to its caller.
            this.WkOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out err);
            if (this.WkOED == null)
            {
                GlobalFunction.MessageBoxShow(this, err, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                throw new Exception(err);
            }

            this.LogHistED = VarLogHistED;
            // A null argument is replaced by an empty log dataset, so the logging calls below
            // always have a target; those entries then stay inside this form.
            if (this.LogHistED == null)
            {
                this.LogHistED = new DSLogHistED();
            }
            // Starts as Cancel; BtnOk_MouseClick is the only place that sets OK.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;




            this.DSGlobalAddSR = new DSGlobal(); 
            BdsSignLetters.DataSource = DSGlobalAddSR.ListSignLetters;
            // AutoGenerateColumns is off and only IdAutoInc has a bound property in the designer,
            // so these mappings are what fill the remaining columns.
            DgvSignLetters.Columns["CN"].DataPropertyName = "CN";
            DgvSignLetters.Columns["SERIALNUMBER"].DataPropertyName = "SERIALNUMBER";
            DgvSignLetters.Columns["Timestamp"].DataPropertyName = "Timestamp";
            DgvSignLetters.Columns["TimestampLocal"].DataPropertyName = "TimestampLocal";
            DgvSignLetters.Columns["StrOCSPStatusCertificate"].DataPropertyName = "StrOCSPStatusCertificate";





        }

        /// <summary>
        /// Додавання одержувача
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsbAddMesReciever_Click(object sender, EventArgs e)
        {
            string err = String.Empty;
            DateTime? OperateDate = null;
            FrmAccount WkFAcc = new FrmAccount(false, true);
            if (WkFAcc.ShowDialog() == DialogResult.OK)
            {

                // Holds the account rows the user selected in FrmAccount.
                List<DataRowView> LstSacc = WkFAcc.VarSelectAcc;
                OperateDate = DateTime.Now;
                // Every existing recipient is compared by certificate public key with every
                // selected account, for example 2 existing × 3 selected = 6 comparisons. A single
                // match aborts the whole batch before anything is added.
                foreach (DSGlobal.MesRecieversRow WkrMesDub in DSGlobalAddSR.MesRecievers)
                {
                    foreach (DataRowView rows in LstSacc)
                    {
                        if (GlobalFunction.ByteArrayToCertificate(WkrMesDub.RecieverSignCertificate as Byte[]).GetPublicKeyString() == GlobalFunction.ByteArrayToCertificate(rows["X509Certificate"] as Byte[]).GetPublicKeyString())
                        {
                            if (GlobalVariable.VarLog != null)
                            {
                                GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Обраний отримувач вже доданий", LogLevel.Info, "LoggerGlobalProgram", null, ""));
                            }
                            GlobalFunction.MessageBoxShow(this, "Обраний отримувач вже доданий", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            return;
                        }
                    }
                }


                // Processes each selected account in turn. A failure in AddMesRecievers or
                // AddNodeMesRecievers returns at once, and accounts handled earlier in the loop
                // stay added.
                for (int i = 0; i < LstSacc.Count; i++)
                {
                                                            
                    // The user's own account is skipped with a message, and the loop goes on with
                    // the next selection.
                    if (Convert.ToUInt32(LstSacc[i]["IdAcc"]) == GlobalVariable.IdAcc)
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Самого себе вибирати заборонено", LogLevel.Info, "LoggerGlobalProgram", null, ""));
                        }
                        GlobalFunction.MessageBoxShow(this, "Самого себе вибирати заборонено", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        continue;
                    }

                    List<string> SymbolsReplaceSlash = new List<string>();
                    SymbolsReplaceSlash.Add("'");
                    SymbolsReplaceSlash.Add("\"");
                    SymbolsReplaceSlash.Add("«");
                    SymbolsReplaceSlash.Add("»");
                    // The name is appended before the row and the node are created.
                    ListReciever += GlobalFunction.ReturnFullNameAcc(LstSacc[i]["EDRPOU"], LstSacc[i]["FullName"], null, LstSacc[i]["FamilyName"], LstSacc[i]["Name"], LstSacc[i]["Patronymic"], "; ",null, SymbolsReplaceSlash);

                    // All accounts in one batch share the same OperateDate, and each starts as
                    // NotSended with both its signing and encryption certificates.
                    if (!GlobalFunction.AddMesRecievers(DSGlobalAddSR,
                       Convert.ToUInt32(LstSacc[i]["IdAcc"]),
                       OperateDate.Value,
                       (uint)MessageStatus.NotSended,
                       LstSacc[i]["X509Certificate"],
                       LstSacc[i]["X509CertificateEncrypt"],
                       ref err))
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(err, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                        }
                        GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                    // The delete handler parses the node's Name as the account id, so the node
                    // built here and FindByIdAccReciever must agree on that key.
                    if (!FrmCreateViewMessage.AddNodeMesRecievers(TvReciever,
                        Convert.ToUInt32(LstSacc[i]["IdAcc"]),
                        LstSacc[i]["FamilyName"], LstSacc[i]["Name"], LstSacc[i]["Patronymic"], LstSacc[i]["EDRPOU"], LstSacc[i]["FullName"],
                        DBNull.Value,
                        out err,
                        LstSacc[i]["GuidAcc"].ToString(),
                        LstSacc[i]["AliasAcc"] == DBNull.Value ? string.Empty : LstSacc[i]["AliasAcc"].ToString(),
                        "Не відправлено"
                        ))
                    {
                        if (GlobalVariable.VarLog != null)
                        {
                            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(err, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                        }
                        GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }


                    List<string> SymbolsReplaceSlashLog = new List<string>();
                    SymbolsReplaceSlashLog.Add("'");
                    SymbolsReplaceSlashLog.Add("\"");
                    SymbolsReplaceSlashLog.Add("«");
                    SymbolsReplaceSlashLog.Add("»");

                    // A failed log insert only shows a message; the recipient stays added and the
                    // loop continues.
                    if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Отримувач "
                                       + GlobalFunction.ReturnFullNameAcc(LstSacc[i]["EDRPOU"] + Environment.NewLine,
                                       LstSacc[i]["FullName"], null, LstSacc[i]["FamilyName"], LstSacc[i]["Name"], LstSacc[i]["Patronymic"], "; ", null , SymbolsReplaceSlashLog)
                                       + " додано" + Environment.NewLine, this.LogHistED, ref err))
                    {
                        GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
        }

        /// <summary>
        /// Вилучення одержувача
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsbDeleteMesReciever_Click(object sender, EventArgs e)
        {

            string err = String.Empty;
            // Does nothing when the tree is empty or no node is selected.
            if (TvReciever.Nodes.Count < 1 || TvReciever.SelectedNode == null)
            {
                return;
            }
            // The account id is taken from the selected node's Name.
            DSGlobal.MesRecieversRow Wkr = DSGlobalAddSR.MesRecievers.FindByIdAccReciever(Convert.ToUInt32(TvReciever.SelectedNode.Name));
            List<string> SymbolsReplaceSlashLog = new List<string>();
            SymbolsReplaceSlashLog.Add("'");
            SymbolsReplaceSlashLog.Add("\"");
            SymbolsReplaceSlashLog.Add("«");
            SymbolsReplaceSlashLog.Add("»");
            // The log entry is written first, while the row's name fields can still be read.
            if (!GlobalFunction.InsertLogHistED(DateTime.Now,
                      "Отримувач "
                       + GlobalFunction.ReturnFullNameAcc((GlobalFunction.IsValue(Wkr["EDRPOU"], String.Empty) + Environment.NewLine),
                       Wkr["FullName"], null, Wkr["FamilyName"], Wkr["Name"], Wkr["Patronymic"], "; ", null,SymbolsReplaceSlashLog)
                       + " видалено" + Environment.NewLine,
                       this.LogHistED, ref err))
            {
                GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            // The data row and the tree node are removed separately; the node goes even when no
            // matching row was found.
            if (Wkr != null) DSGlobalAddSR.MesRecievers.RemoveMesRecieversRow(Wkr);
            TvReciever.Nodes.Remove(TvReciever.SelectedNode);
            // Rebuilt from the remaining nodes. With two nodes whose tooltip/text are "A"/"B" and
            // "C"/"D", the result is "«A B»; «C D»; ".
            ListReciever = "";
            for (int i = 0; i < TvReciever.Nodes.Count; i++)
            {
                ListReciever += "«" + TvReciever.Nodes[i].ToolTipText + " " + TvReciever.Nodes[i].Text + "»; ";
            }
        }

        /// <summary>
        /// Додавання ЕЦП
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsbAddSignLetters_Click(object sender, EventArgs e)
        {
            string err = string.Empty;
            // On OK, the dialog supplies the certificate, its PIN and the device used by
            // AddLsitSignLetters.
            var WkFSelectKeyCertif = new FrmSelectKeyCertif(false);
            if (WkFSelectKeyCertif.ShowDialog() == DialogResult.OK)
            {
                // Joins the certificate's own serial number with the SERIALNUMBER value that
                // ParseString takes from the subject. Serial "01AB" with a parsed "123" gives
                // "01AB; 123"; a blank serial leaves only the parsed part.
                string WkSerialNumber = (string.IsNullOrWhiteSpace(WkFSelectKeyCertif.VarX509Certificate2.SerialNumber) ? string.Empty : WkFSelectKeyCertif.VarX509Certificate2.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", WkFSelectKeyCertif.VarX509Certificate2.Subject);
                // Passes 1 when ListSignLetters is still empty and 2 otherwise, so only the first
                // certificate added gets 1.
                if (!GlobalFunction.AddLsitSignLetters(ref err, this.DSGlobalAddSR, WkFSelectKeyCertif.VarX509Certificate2, (short)(DSGlobalAddSR.ListSignLetters.Count < 1 ? 1 : 2), GlobalFunction.ParseString("CN", WkFSelectKeyCertif.VarX509Certificate2.Subject), WkSerialNumber, WkFSelectKeyCertif.VarPin, WkFSelectKeyCertif.VarCDevice))
                {
                    // Supplies a default message when the helper failed without setting err.
                    if (string.IsNullOrWhiteSpace(err)) err = "Помилка при додаванні сертифіката в структуру зберігання";
                    GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }

                // The result of the log insert is ignored here.
                GlobalFunction.InsertLogHistED(DateTime.Now, "Додано ЕЦП: " + WkFSelectKeyCertif.VarX509Certificate2.Subject + Environment.NewLine, this.LogHistED, ref err);
            }
        }

        /// <summary>
        /// Вилучення ЕЦП
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsbDeleteSignLetters_Click(object sender, EventArgs e)
        {
            string err = String.Empty;

            // Does nothing when no row is current or when its IsMainSignLet is DBNull.
            if (BdsSignLetters.Current == null || ((DataRowView)BdsSignLetters.Current)["IsMainSignLet"] == System.DBNull.Value)
            {
                return;
            }


            // The stored certificate bytes are turned back into a certificate only to put its
            // subject in the log.
            X509Certificate2 WkrCert = GlobalFunction.ByteArrayToCertificate(((DataRowView)BdsSignLetters.Current)["Certificate"] as Byte[]);

            GlobalFunction.InsertLogHistED(DateTime.Now, "Видалено ЕЦП: " + WkrCert.Subject + Environment.NewLine, this.LogHistED, ref err);

            BdsSignLetters.RemoveCurrent();
            BdsSignLetters.EndEdit();
            // AcceptChanges runs on the whole dataset, so pending changes in MesRecievers are
            // committed here as well, not only the removed signature row.
            DSGlobalAddSR.AcceptChanges();
        }

        private void BtnClose_MouseClick(object sender, EventArgs e)
        {
            // Closing leaves DialogResult at the Cancel set in the constructor.
            this.Close();
        }

        private void BtnOk_MouseClick(object sender, EventArgs e)
        {
            // Both a recipient node and a signature row are required; each check shows its own
            // message and keeps the dialog open.
            if (TvReciever.Nodes.Count < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Відсутні одержувачі", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }
            if (BdsSignLetters.Count < 1)
            {
                GlobalFunction.MessageBoxShow(this, "Відсутні ЕЦП", 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }
            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void TsmiViewCertificate_Click(object sender, EventArgs e)
        {
            string err = string.Empty;
            try
            {
                // Returns without a message when no row is selected or the row has no certificate
                // bytes.
                if (BdsSignLetters.Current == null)
                {
                    return;
                }
                if (((DataRowView)BdsSignLetters.Current)["Certificate"] == DBNull.Value)
                {
                    return;
                }

                // Display goes through the provider created in the constructor. A false result is
                // logged and shown, and so is any exception raised while converting or displaying,
                // through the catch below.
                if (!this.WkOED.ViewCert(GlobalFunction.ByteArrayToCertificate(((DataRowView)BdsSignLetters.Current)["Certificate"] as Byte[]), out err))
                {
                    if (GlobalVariable.VarLog != null)
                    {
                        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(err, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                    }
                    GlobalFunction.MessageBoxShow(this, err, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception exp)
            {
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(exp.Message, LogLevel.Error, "LoggerGlobalProgram", null, ""));
                }
                GlobalFunction.MessageBoxShow(this, exp.Message, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error, true, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

    }
}
