/*
 * Manages the signature list, signature checks, reply and closing for a message-editing form. A
 * certificate chosen in FrmSelectKeyCertif is appended to VarDSGlobal. Deleting a non-main row can
 * queue its stored id in VarDSGlobal's deletion string VarDeleteListIdSignLet. Selecting a row
 * fills the certificate text boxes. Verification reloads the saved message's CMS, checks it and
 * then each attachment through CvmOED. Most actions append entries to the shared VarLogHistED
 * history, which the history grid shows. Two helpers re-invoke themselves on the UI thread, and
 * closing the form warns about, then aborts, any threads in ListThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;

using DataClasses;
using RenraDex;

namespace ClientCore
{
  public partial class FrmCreateViewMessage : Form
  {
    /// <summary>
    /// Appends the certificate picked in FrmSelectKeyCertif, with its PIN and device, to the
    /// signature list through AddLsitSignLetters; a cancelled dialog does nothing.
    /// </summary>
    private void TsbAddSignLetters_Click(object sender, EventArgs e)
    {
      string VarStrError = String.Empty;

      FrmSelectKeyCertif VarFrm = new FrmSelectKeyCertif(false);
      if (VarFrm.ShowDialog() == DialogResult.OK)
      {
        // Joins the certificate's own serial with the SERIALNUMBER attribute parsed from the
        // subject: serial "0A1B" and attribute "123" give "0A1B; 123", while a blank certificate
        // serial leaves only "123".
        string VarSerialNumber = (string.IsNullOrWhiteSpace(VarFrm.VarX509Certificate2.SerialNumber)
                                  ? string.Empty
                                  : VarFrm.VarX509Certificate2.SerialNumber + "; ") + GlobalFunction.ParseString("SERIALNUMBER", VarFrm.VarX509Certificate2.Subject);

        // The short argument is 1 when ListSignLetters is still empty and 2 otherwise, so only the
        // first certificate added to an empty list gets 1.
        if (
          !GlobalFunction.AddLsitSignLetters(ref VarStrError, VarDSGlobal, VarFrm.VarX509Certificate2, 
                                              (short)((VarDSGlobal.ListSignLetters.Count < 1) ? 1 : 2), 
                                              GlobalFunction.ParseString("CN", VarFrm.VarX509Certificate2.Subject),
                                              VarSerialNumber,
                                              VarFrm.VarPin, VarFrm.VarCDevice))
        {
          // Substitutes a generic "failed to add the certificate" text when the helper failed
          // without filling the error, so the user never sees an empty box.
          if (string.IsNullOrWhiteSpace(VarStrError))
          {
            VarStrError = "Помилка при додаванні сертифіката в структуру зберігання";
          }
          GlobalFunction.MessageBoxShow(this, VarStrError);
        }
        else
        {
          // On success a history line with the certificate subject is added; the error result of
          // this call is not checked.
          GlobalFunction.InsertLogHistED(DateTime.Now, "Додано ЕЦП: " + VarFrm.VarX509Certificate2.Subject + Environment.NewLine,
                                         VarLogHistED, ref VarStrError);
        }
      }
    }

    /// <summary>
    /// Removes the current signature row, but ignores the click when there is no current row or
    /// IsMainSignLet is null.
    /// </summary>
    private void TsbDeleteSignLetters_Click(object sender, EventArgs e)
    {
      string VarStrError = String.Empty;

      if ((BdsSignLetters.Current == null) ||
          (((DataRowView)BdsSignLetters.Current)["IsMainSignLet"] == DBNull.Value))
        return;

      // A row whose IsMainSignLet equals 1 is never removed; the refusal is logged at Info level
      // when a logger exists and shown to the user.
      if (Convert.ToInt32(((DataRowView)BdsSignLetters.Current)["IsMainSignLet"]) == 1)
      {
        if (GlobalVariable.VarLog != null)
        {
          GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Основний сертифікат видаляти заборонено",
                                                                    NLog.LogLevel.Info,
                                                                    GlobalVariable.VarStrLoggerNameForGlobalProgram));
        }
        GlobalFunction.MessageBoxShow(this, "Основний сертифікат видаляти заборонено");
        return;
      }

      // Only rows that already have an IdSignLet, in a message that already has VarIdMesHead, get
      // their id recorded for a database-side delete; new unsaved rows are just dropped from the
      // list.
      if (VarIdMesHead.HasValue &&
          (((DataRowView)BdsSignLetters.Current)["IdSignLet"] != DBNull.Value))
      {
        // Builds a parenthesised list in the order of deletion: deleting ids 5 then 8 yields
        // "(5,8"; this method appends no closing parenthesis.
        if (VarDeleteListIdSignLet == string.Empty)
        {
          VarDeleteListIdSignLet += "(" + Convert.ToString(((DataRowView)BdsSignLetters.Current)["IdSignLet"]);
        }
        else
        {
          VarDeleteListIdSignLet += "," + Convert.ToString(((DataRowView)BdsSignLetters.Current)["IdSignLet"]);
        }
      }

      // The certificate is read before RemoveCurrent because its subject is needed for the history
      // entry.
      X509Certificate2 VarInfoKeyCert = GlobalFunction.ByteArrayToCertificate(((DataRowView)BdsSignLetters.Current)["Certificate"] as byte[]);
      GlobalFunction.InsertLogHistED(DateTime.Now, "Видалено ЕЦП: " + VarInfoKeyCert.Subject + Environment.NewLine,
                                     VarLogHistED, ref VarStrError);
      // After AcceptChanges a deleted row is detached from its table, so its row state no longer
      // records the deletion; the id string collected above is the only record of it here.
      BdsSignLetters.RemoveCurrent();
      BdsSignLetters.EndEdit();
      VarDSGlobal.AcceptChanges();
    }

    private void FrmCreateViewMessage_Shown(object sender, EventArgs e)
    {
      // Starts with Cancel so any close before a result is set explicitly reports cancellation,
      // including the CloseFrm call below and the value later passed to onRefreshDir.
      DialogResult = DialogResult.Cancel;
      // When there is neither a stored message id nor a target directory node, CloseFrm(true) is
      // called; the rest of the setup still runs after it returns.
      if (!VarIdMesHead.HasValue && (VarSelectDirTree == null))
      {
        CloseFrm(true);
      }
      // Maps each signature grid column to the data field of the same name.
      DgvSignLetters.Columns["CN"].DataPropertyName = "CN";
      DgvSignLetters.Columns["SERIALNUMBER"].DataPropertyName = "SERIALNUMBER";
      DgvSignLetters.Columns["Timestamp"].DataPropertyName = "Timestamp";
      DgvSignLetters.Columns["TimestampLocal"].DataPropertyName = "TimestampLocal";
      DgvSignLetters.Columns["StrOCSPStatusCertificate"].DataPropertyName = "StrOCSPStatusCertificate";

      CManagWindow.InitForm(this, (int) CManagWindow.TypeManagForm.TreeFormAtt);
      // With no attachments in the list view, the attachment signature check, save and
      // signature-view actions are disabled.
      if (lvAttach.Items.Count < 1)
      {
        TsmiIsVerifSignAtt.Enabled = false;
        TsbSaveMesAttach.Enabled = false;
        TsmiViewSign.Enabled = false;
      }

      // A message that has not been saved yet has no id, so the second panel of ScInputNumED is
      // collapsed.
      if (!VarIdMesHead.HasValue)
      {
        ScInputNumED.Panel2Collapsed = true;
      }

      // The history grid binds to the LogHistED table of VarLogHistED, the same object every
      // handler here writes its history entries to.
      DgvHistoryED.Columns["DateLogED"].DataPropertyName = "Date";
      DgvHistoryED.Columns["MessageLogED"].DataPropertyName = "Message";
      DgvHistoryED.DataMember = "LogHistED";
      DgvHistoryED.DataSource = VarLogHistED;

      //если нет доступа - запрет редактирования
      if (!GlobalVariable.IsAccessAccLic)
      {
        TsbMainSave.Enabled = false;
        
        TsbMainSend.Enabled = false;
        TsbReply.Enabled = false;
        TsbForward.Enabled = false;
        TsbRedirect.Enabled = false;
        
        TsbAddSignLetters.Enabled = false;
        TsbDeleteSignLetters.Enabled = false;
        TsbCleanseAddCertif.Enabled = false;
      }
    }
    //-------------------------------------------------------------------------
    private void TsbViewCert_Click(object sender, EventArgs e)
    {
      // Opens the viewer for the current row's certificate; rows without stored certificate bytes
      // are skipped silently.
      string VarStrError = String.Empty;
      try
      {
        if (BdsSignLetters.Current == null)
          return;

        if (((DataRowView) BdsSignLetters.Current)["Certificate"] == DBNull.Value)
          return;

        // Both a false result from ViewCert and any exception are logged at Error level when a
        // logger exists and are shown to the user.
        if (!CvmOED.ViewCert(GlobalFunction.ByteArrayToCertificate(((DataRowView) BdsSignLetters.Current)["Certificate"] as byte[]), out VarStrError))
        {

          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrError,
                                                                      NLog.LogLevel.Error,
                                                                      GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
          GlobalFunction.MessageBoxShow(this, VarStrError);
        }
      }
      catch (Exception Err)
      {
        if (GlobalVariable.VarLog != null)
        {
          GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(Err.Message,
                                                                    NLog.LogLevel.Error,
                                                                    GlobalVariable.VarStrLoggerNameForGlobalProgram));
        }
        GlobalFunction.MessageBoxShow(this, Err.Message);
      }
    }
    //-------------------------------------------------------------------------
    private bool SignVerifyDataMessage(uint? VarIdMesHead, List<MesLogs> VarListMesLogs, out string VarStrErr)
    {
      // Stays true unless an attachment check fails; it alone decides whether the success branch
      // runs after the attachment loop.
      bool VarResult = true;
      string VarTempErrStr = string.Empty;

      VarStrErr = string.Empty;
      try
      {
        // An unsaved message has no id to look up, so verification cannot start.
        if (!VarIdMesHead.HasValue)
        {
          VarStrErr = "Спочатку потрібно зберегти ЕД";
          return false;
        }

        // Looks the message head up by its id alone; the query's error text is kept in VarStrErr
        // for the report below.
        DataTable VarData = CSqlQuery.MessageHead_Select(null, null, null, out VarStrErr, null, VarIdMesHead.Value, null, null);

        if ((VarData == null) || (VarData.Rows.Count < 1))
        {
          // Puts a "no data to view" line first and the query's own error text after it.
          VarStrErr = "Відсутні дані для перегляду" + Environment.NewLine + VarStrErr;

          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr,
                                                                      NLog.LogLevel.Info,
                                                                      GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
          return false;
        }

        DataRowView VarRow = VarData.DefaultView[0];
        if ((VarRow == null))
        {
          VarStrErr = "Відсутні дані для перегляду";

          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr,
                                                                      NLog.LogLevel.Info,
                                                                      GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
          return false;
        }

        // The as-cast yields null for DBNull, so a missing and a zero-length CMS blob are both
        // rejected here.
        byte[] MessageCMS = VarRow["MessageCMS"] as byte[];
        if ((MessageCMS == null) || (MessageCMS.LongLength < 1))
        {
          VarStrErr = "Помилка при отриманні структури ЕД";

          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr,
                                                                      NLog.LogLevel.Info,
                                                                      GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
          return false;
        }

        List<cSignerInfo> listInfo = null;
        byte[] VarMessageED = null;

        // When the CMS check itself fails, the method returns at once with SignVerifyData's error
        // text and skips the common failure report at the end.
        if (!CvmOED.SignVerifyData(MessageCMS, ref VarMessageED, VarListMesLogs, out listInfo, out VarStrErr, VarLogHistED))
        {
          VarResult = false;
          return false;
        }

        // A failure to write the history entry is shown but does not stop the attachment checks.
        if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Перевірка ЕЦП пройшла успішно, цілісність ЕД підтверджена" + Environment.NewLine,
                                            VarLogHistED, ref VarStrErr))
        {
          GlobalFunction.MessageBoxShow(this, VarStrErr);
        }

        // The verified content is turned back into an object, and its string form is read as XML
        // into a typed DSMessage through a UTF-8 stream.
        var VarStrMessageED = GlobalFunction.ByteArrayToObject(VarMessageED).ToString();

        var VarStringBuilder = new DSMessage();
        var VarCoder = new MemoryStream(Encoding.UTF8.GetBytes(VarStrMessageED));
        VarStringBuilder.ReadXml(VarCoder);
        // The decoded message must carry a MesCMS row as its first row, otherwise verification
        // fails with a "CMS missing" message.
        if (!(VarStringBuilder.MesCMS.Rows[0] is DSMessage.MesCMSRow))
        {
          VarStrErr = "Відсутній CMS ЕД";
          return false;
        }

        // Verify vkl
        var VarMesAtachment = VarStringBuilder.MesAttachments;
        // Each attachment is checked by message id and AtGuid. A failure clears VarResult but the
        // loop continues, so every attachment is reported. A pass that still returns text is
        // listed as a warning. With two attachments where the second fails with "X", VarTempErrStr
        // becomes "X  name2" plus a newline and the result is false.
        if (VarMesAtachment.Rows.Count > 0)
        {
          foreach (var VarMes in VarMesAtachment)
          {
            List<cSignerInfo> listInfoAtt = null;
            if (!CvmOED.SignVerifyDataAtt(VarIdMesHead.Value,
                                         VarMes.AtGuid, null,
                                         out listInfoAtt, out VarStrErr, null, null, "", VarLogHistED))
            {
              VarResult = false;
              VarTempErrStr += VarStrErr + "  " + VarMes.NameFile + Environment.NewLine;
            }
            else
            {
              if (!string.IsNullOrWhiteSpace(VarStrErr))
              {
                VarTempErrStr += VarStrErr + "  " + VarMes.NameFile + Environment.NewLine;
              }
            }
          }
        }

        // Success is logged at Info level and shown together with any per-attachment warnings
        // collected above.
        if (VarResult)
        {
          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Перевірка ЕЦП пройшла успішно, цілісність ЕД підтверджена" + Environment.NewLine + Environment.NewLine + VarTempErrStr,
                                                                      NLog.LogLevel.Info,
                                                                      GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
          GlobalFunction.MessageBoxShow(this, "Перевірка ЕЦП пройшла успішно, цілісність ЕД підтверджена" + Environment.NewLine + Environment.NewLine + VarTempErrStr);
          return true;
        }
      }
      catch (Exception Err)
      {
        // An exception anywhere above falls through to the common failure report with its message
        // as VarStrErr.
        VarStrErr = Err.Message;
      }

      // Reached after an attachment failure or an exception: logs at Error level, then shows the
      // collected attachment lines with VarStrErr as the detail.
      if (GlobalVariable.VarLog != null)
      {
        GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase("Верифікація ЕД не пройдена" + Environment.NewLine + VarTempErrStr + Environment.NewLine + VarStrErr,
                                                                  NLog.LogLevel.Error,
                                                                  GlobalVariable.VarStrLoggerNameForGlobalProgram));
      }
      GlobalFunction.MessageBoxShow(this, "Верифікація ЕД не пройдена" + Environment.NewLine + VarTempErrStr, 300, "", VarStrErr);
      return false;
    }

    private void TsbIsVerifSignMes_Click(object sender, EventArgs e)
    {
      string VarStrErr = string.Empty;
      // Runs verification for the form's current message without a log list and, on failure, also
      // logs any non-empty error text at Error level.
      if (!SignVerifyDataMessage(VarIdMesHead, null, out VarStrErr))
      {
        GlobalFunction.MessageBoxShow(
            this, "Верифікація ЕД не пройдена" + Environment.NewLine + VarStrErr,
            300, "", VarStrErr);

        if (!string.IsNullOrWhiteSpace(VarStrErr))
        {
          if (GlobalVariable.VarLog != null)
          {
            GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, NLog.LogLevel.Error, GlobalVariable.VarStrLoggerNameForGlobalProgram));
          }
        }
      }
    }

    private void DgvSignLetters_SelectionChanged(object sender, EventArgs e)
    {
      try
      {
        // Count is tested before Current is cast, and the byte[] test skips rows that hold no
        // certificate, so the text boxes keep their previous values in those cases.
        if ((BdsSignLetters != null) && (BdsSignLetters.Count > 0) &&
            (((DataRowView) BdsSignLetters.Current)["Certificate"] as byte[] != null))
        {
          X509Certificate2 VarCertificate =
            GlobalFunction.ByteArrayToCertificate(((DataRowView) BdsSignLetters.Current)["Certificate"] as byte[]);
          TxtNotBefore.Text = VarCertificate.NotBefore.ToString();
          TxtNotAfter.Text = VarCertificate.NotAfter.ToString();
          TxtIssuer.Text = VarCertificate.Issuer;
          TxtSerialNumber.Text = VarCertificate.SerialNumber;
          TxtSubject.Text = VarCertificate.Subject;
          // Shows the raw stored certificate bytes as Base64, not a re-encoding of the parsed
          // certificate.
          TxtCertBase64.Text = Convert.ToBase64String(((DataRowView) BdsSignLetters.Current)["Certificate"] as byte[]);
        }
      }
      catch (Exception Err)
      {
        GlobalFunction.MessageBoxShow(this, Err.Message);
      }
    }

    private void TsmiViewSign_Click(object sender, EventArgs e)
    {
      string VarStrErr = string.Empty;
      try
      {
        // Acts only on the first selected attachment and returns quietly when nothing is selected
        // or the message has no attachments.
        if ((lvAttach.Items.Count <= 0) || (lvAttach.SelectedItems == null) || (lvAttach.SelectedItems.Count == 0))
          return;

        if ((VarDSMessage == null) || (VarDSMessage.MesAttachments.Count < 1))
          return;

        // The list view item's Name holds the attachment's AtGuid and is the key for FindByAtGuid.
        DSMessage.MesAttachmentsRow VarRow = VarDSMessage.MesAttachments.FindByAtGuid(lvAttach.SelectedItems[0].Name);
        if (VarRow == null)
        {
          GlobalFunction.MessageBoxShow(this, "Помилка при пошуку вкладення ЕД, GUID: " + lvAttach.SelectedItems[0].Name);
          return;
        }

        // A null HashSignLet is reported as an attachment that has not been signed yet, and a null
        // IdMesHead as an attachment not saved yet; both stop before CvmOED is called.
        if (VarRow.IsHashSignLetNull())
        {
          GlobalFunction.MessageBoxShow(this, "На вкладення ще не накладалося ЕЦП");
          return;
        }

        if (VarRow.IsIdMesHeadNull())
        {
          GlobalFunction.MessageBoxShow(this, "Спочатку потрібно зберегти ЕД");
          return;
        }

        if (!CvmOED.ViewSignAttED(VarRow.IdMesHead, VarRow.AtGuid, out VarStrErr))
        {
          GlobalFunction.MessageBoxShow(this, VarStrErr);
        }
      }
      catch (Exception Err)
      {
        GlobalFunction.MessageBoxShow(this, Err.Message);
      }
    }

    private void TsbReply_Click(object sender, EventArgs e)
    {
      try
      {
        // A reply needs both a saved message id and a target directory; either missing is reported
        // and nothing opens.
        if (!VarIdMesHead.HasValue)
        {
          GlobalFunction.MessageBoxShow(this, "Відсутній ID ЕД");
          return;
        }

        if (GlobalFunction.IsValue(VarSelectDirTree, null) == null)
        {
          GlobalFunction.MessageBoxShow(this, "Відсутній каталог збереження ЕД");
          return;
        }

        // The reply form gets the same history object, message id and directory, with MessageReply
        // as its type, and inherits both callbacks so it can notify the same listeners.
        var VarFormReply = new FrmCreateViewMessage(VarLogHistED, VarIdMesHead, (int) GlobalVariable.MessageType.MessageReply,
                                                   VarSelectDirTree, 1)
                          {
                            onUpdateMessage = onUpdateMessage, 
                            onRefreshDir = onRefreshDir
                          };
        //show
        VarFormReply.Show(Owner);
        //закрываем текущую форму
        Close();
      }
      catch (Exception Err)
      {
        GlobalFunction.MessageBoxShow(this, Err.Message);
      }
    }

    private void TempFrm_onCloseMessage(string VarIdDirTree, DialogResult VarDialogResult)
    {
      // Closes this form only when the other form reports OK; any other result leaves it open.
      if (VarDialogResult == DialogResult.OK)
      {
        Close();
      }
    }

    private string ReturnValuePostLetters()
    {
      var VarReturnVar = string.Empty;

      // Off the UI thread, Invoke re-enters this method on the UI thread and its returned object
      // is turned back into a string; on the UI thread the trimmed text is read directly.
      if (InvokeRequired)
      {
        VarReturnVar = Invoke(new ReturnValuePostLetters_Delegate(ReturnValuePostLetters)).ToString();
      }
      else
      {
        VarReturnVar = RtbPostLetters.Text.Trim();
        return VarReturnVar;
      }
      return VarReturnVar;
    }

    //-------------------------------------------------------------------------
    //процедура управления "замораживанием" формы отправки/просмотра ЭД
    private void SetEnableFormMessages(bool VarIsEnable, bool VarIsFormActivate = false)
    {
      if (InvokeRequired)
      {
        // Worker threads are routed through Invoke with both arguments boxed, so the controls are
        // only touched on the UI thread.
        Invoke(new SetEnableFormMessages_Delegate(SetEnableFormMessages), new object[] {VarIsEnable, VarIsFormActivate});
      }
      else
      {
        // The signature toolbar, main menu and both split containers are switched together;
        // Activate runs only when asked.
        TsSignLetters.Enabled = VarIsEnable;
        TsMainMenu.Enabled = VarIsEnable;
        ScMainMessage.Enabled = VarIsEnable;
        ScBody.Enabled = VarIsEnable;

        if (VarIsFormActivate)
        {
          Activate();
        }
      }
    }
    //-------------------------------------------------------------------------
    private bool LoadMesLogs(uint VarIdMesHead, string VarMesGuid, out string VarStrErr)
    {
      VarStrErr = string.Empty;
      try
      {
        // Detaching the grid first keeps it from showing stale rows while the columns are
        // remapped.
        DgvMesLogs.DataSource = null;
        // Loads log rows for the message id and GUID; the tab handler passes a null GUID. Any
        // exception returns false with its message.
        DataTable VarTableMesLogs = CSqlQuery.MesLogs_Select(VarIdMesHead, VarMesGuid, out VarStrErr);
        VarTableMesLogs.AcceptChanges();
        // With automatic column creation off, only the grid's predefined columns appear, each
        // mapped explicitly to a field of the same name.
        DgvMesLogs.AutoGenerateColumns = false;
        DgvMesLogs.Columns["id"].DataPropertyName = "id";
        DgvMesLogs.Columns["Date"].DataPropertyName = "Date";
        DgvMesLogs.Columns["CallSite"].DataPropertyName = "CallSite";
        DgvMesLogs.Columns["Level"].DataPropertyName = "Level";
        DgvMesLogs.Columns["Message"].DataPropertyName = "Message";
        DgvMesLogs.Columns["MesGuid"].DataPropertyName = "MesGuid";
        DgvMesLogs.Columns["IdMesHead"].DataPropertyName = "IdMesHead";
        BdsMesLogs.DataSource = VarTableMesLogs;
        DgvMesLogs.DataSource = BdsMesLogs;
      }
      catch (Exception Err)
      {
        VarStrErr = Err.Message;
        return false;
      }
      return true;
    }

    private void TcView_Selecting(object sender, TabControlCancelEventArgs e)
    {
      var VarStrErr = string.Empty;
      // Logs are reloaded on every selection of the TpMesLogs tab for a saved message with an id
      // above 0; a load failure is logged and shown, but the tab change is not cancelled.
      if (VarIdMesHead.HasValue && (VarIdMesHead.Value > 0) && (e.TabPage.Name == "TpMesLogs") &&
          !LoadMesLogs(VarIdMesHead.Value, null, out VarStrErr))
      {
        if (GlobalVariable.VarLog != null)
        {
          GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr,
                                                                    NLog.LogLevel.Error,
                                                                    GlobalVariable.VarStrLoggerNameForGlobalProgram));
        }
        GlobalFunction.MessageBoxShow(this, VarStrErr);
      }
    }

    private void FrmCreateViewMessage_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Builds a warning from each running thread's ThreadMessage and falls back to a text with
      // the thread count when all those messages are blank.
      if (ListThread != null && ListThread.Count > 0)
      {
        string VarMessage = string.Empty;
        foreach (var VarListTh in ListThread)
        {
          VarMessage += VarListTh.ThreadMessage + Environment.NewLine;
        }

        if (string.IsNullOrWhiteSpace(VarMessage))
        {
          VarMessage = "Запущено " + ListThread.Count.ToString() + " потоку, необхідно дочекатися їх завершення";
        }

        // Cancel, which is the default button, cancels the close and leaves the threads running.
        if (GlobalFunction.MessageBoxShow(this, VarMessage, 300, "Увага !", "", this, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, true, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
        {
          e.Cancel = true;
          return;
        }
      }

      // After confirmation each referenced thread is aborted; exceptions are swallowed per thread
      // so one failure does not stop the rest.
      if (ListThread != null && ListThread.Count > 0)
      {
        foreach (var VarListTh in ListThread)
        {
          try
          {
            if (VarListTh.RefThread != null)
              VarListTh.RefThread.Abort();
          }
          catch
          {
          }
        }
      }

      try
      {
        // The directory view is notified only when the selected node id is "1" or "3", and it
        // receives this form's DialogResult.
        if (onRefreshDir != null && VarSelectDirTree != null)
        {
          string VarSelectId = GlobalFunctionClient.GetIdNodDir(VarSelectDirTree, true);
          if (VarSelectId == "1" || VarSelectId == "3")
            onRefreshDir(VarSelectId, DialogResult);
        }
      }
      catch (Exception Err)
      {
        GlobalFunction.MessageBoxShow(this, Err.Message);
      }
    }
  }
}
