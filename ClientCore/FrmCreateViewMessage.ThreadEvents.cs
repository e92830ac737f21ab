/*
 * Handles the form's cross-thread callbacks and its pattern button. Progress and close requests
 * raised on worker threads are sent again through Invoke, so they touch controls only on the UI
 * thread. Thread-exit events drop finished entries from ListThread by their GUID string. The
 * pattern button copies a chosen DSPattern into the message fields and rebuilds the receiver list,
 * keeping VarListReciever, VarDSGlobal.MesRecievers and TvReciever in step and clearing all three
 * together whenever one addition fails. Dispose releases the designer components before the base
 * form.
 */
using System;
using System.Windows.Forms;
using DataClasses;
using ClientCore.Directory.Pattern;
using NLog;

namespace ClientCore
{
    public partial class FrmCreateViewMessage : Form
    {
        #region -- Private --

        private void CVM_ProgressBarOperationEDEvent(string VarCaptionText, int VarProgressBarIncrement, string VarNameObjLabel, string VarNameObjProgressBar)
        {
            // Invoke runs this same method again on the UI thread with the same four arguments and
            // blocks until it finishes; the return stops the worker-thread call from touching
            // controls itself.
            if (InvokeRequired)
            {
                Invoke(new ProgressBarOperationEDEventHandler(CVM_ProgressBarOperationEDEvent),
                       new object[] { VarCaptionText, VarProgressBarIncrement, VarNameObjLabel, VarNameObjProgressBar });
                return;
            }
            // Reached only on the UI thread, so SetProgressBar can update controls directly; the
            // label and progress bar names are passed through unchanged.
            GlobalFunction.SetProgressBar(GlobalVariable.ListEDProgressBar, VarCaptionText, VarProgressBarIncrement, VarNameObjLabel, VarNameObjProgressBar);
        }

        /// <summary>
        /// Функция закрытия текущей формы
        /// </summary>
        private void CloseFrm(bool VarIsDispos)
        {
            if (InvokeRequired)
            {
                // Same marshalling as the progress handler: the call is repeated on the UI thread
                // with the boxed flag, and the worker-thread call ends here.
                Invoke(new CloseFrmDelegate(CloseFrm), new object[] { VarIsDispos });
                return;
            }
            Close();
            // With VarIsDispos false only Close runs; with true the form is also released through
            // the Dispose override below.
            if (VarIsDispos)
            {
                Dispose();
            }
        }

        /// <summary>
        /// Its signature matches CloseFrm so that Invoke can call it again with the same argument.
        /// </summary>
        private delegate void CloseFrmDelegate(bool VarIsDispos);
        #endregion

        #region -- ThreadEvent --

        /// <summary>
        /// Removes the first ListThread entry whose ThreadGuid equals the given string; if none
        /// matches, the list is left unchanged.
        /// </summary>
        private void TsbMainSend_ExitListThreadEvent(string VarGuidTR)
        {
            foreach (var VarThrRun in ListThread)
            {
                if (VarThrRun.ThreadGuid == VarGuidTR)
                {
                    ListThread.Remove(VarThrRun);
                    // Leaving the loop right after Remove avoids enumerating the collection after
                    // it has changed, which standard .NET collections reject with
                    // InvalidOperationException.
                    break;
                }
            }
        }
        /// <summary>
        /// Same removal as the send handler, used when a save thread exits; only the first entry
        /// with a matching GUID is removed.
        /// </summary>
        private void TsbMainSave_ExitListThreadEvent(string VarGuidTR)
        {
            foreach (var VarThrRun in ListThread)
            {
                if (VarThrRun.ThreadGuid == VarGuidTR)
                {
                    ListThread.Remove(VarThrRun);
                    break;
                }
            }
        }
        #endregion

        #region -- Button --

        private void TsbPattern_Click(object sender, EventArgs e)
        {
            var VarTmpStr = string.Empty;
            // The dialog is shown modally, and the form changes only if it returns OK.
            var VarFrmPattern = new FrmPattern(false)
                {
                    WindowState = FormWindowState.Normal
                };
            if (VarFrmPattern.ShowDialog() == DialogResult.OK)
            {
                // The chosen pattern arrives as a serialized byte array; any other type, or bytes
                // that do not deserialize to a DSPattern, leave the form untouched.
                if (VarFrmPattern.DataPtrCurrent is byte[])
                {
                    var VarPattern = GlobalFunction.ByteArrayToObject((byte[])VarFrmPattern.DataPtrCurrent) as DSPattern;
                    if (VarPattern != null)
                    {
                        // Each table is applied only when it has exactly one row: a null column in
                        // that row keeps the current field value, while zero or several rows clear
                        // the field. For example, a Topic table with two rows empties TxtTopic.
                        if (VarPattern.Topic.Count == 1)
                        {
                            if (!VarPattern.Topic[0].IsTopicNull()) TxtTopic.Text = VarPattern.Topic[0].Topic;
                        }
                        else
                        {
                            TxtTopic.Text = string.Empty;
                        }
                        if (VarPattern.PostLetters.Count == 1)
                        {
                            if (!VarPattern.PostLetters[0].IsPostLettersNull()) RtbPostLetters.Text = VarPattern.PostLetters[0].PostLetters;
                        }
                        else
                        {
                            RtbPostLetters.Text = string.Empty;
                        }
                        if (VarPattern.TypeMessage.Count == 1)
                        {
                            // The type name is copied only when an id is present, so the name
                            // shown and VarIdTypeMes both come from the same row.
                            if (!VarPattern.TypeMessage[0].IsIdTypeMesNull())
                            {
                                VarIdTypeMes = VarPattern.TypeMessage[0].IdTypeMes;
                                if (!VarPattern.TypeMessage[0].IsNameTypeMesNull()) TxtTypeMessage.Text = VarPattern.TypeMessage[0].NameTypeMes;
                            }
                        }
                        else
                        {
                            VarIdTypeMes = null;
                            TxtTypeMessage.Text = string.Empty;
                        }
                        if (VarPattern.Confirmation.Count == 1)
                        {
                            if (!VarPattern.Confirmation[0].IsIsDelivOrderNull()) CbIsDelivOrder.Checked = VarPattern.Confirmation[0].IsDelivOrder;
                            if (!VarPattern.Confirmation[0].IsIsReadOrderNull()) CbIsReadOrder.Checked = VarPattern.Confirmation[0].IsReadOrder;
                        }
                        else
                        {
                            CbIsDelivOrder.Checked = false;
                            CbIsReadOrder.Checked = false;
                        }
                        // Receivers are replaced, not merged: the text list, the dataset table and
                        // the tree are all emptied before the pattern's rows are added.
                        VarListReciever = string.Empty;
                        VarDSGlobal.MesRecievers.Clear();
                        TvReciever.Nodes.Clear();
                        if (VarPattern.Reciever.Count > 0)
                        {
                            foreach (var VarRow in VarPattern.Reciever)
                            {
                                // A new list is built for each receiver row and passed to
                                // ReturnFullNameAcc together with "; " as its separator argument.
                                var VarBrackets = new System.Collections.Generic.List<string>
                                {
                                    "'",
                                    "\"",
                                    "«",
                                    "»"
                                };
                                VarListReciever += GlobalFunction.ReturnFullNameAcc(VarRow.EDRPOU,
                                                                                    VarRow.FullName,
                                                                                    null,
                                                                                    VarRow.FamilyName,
                                                                                    VarRow.Name,
                                                                                    VarRow.Patronymic,
                                                                                    "; ",
                                                                                    null,
                                                                                    VarBrackets);
                                // Each receiver is added with the current time, status NotSended
                                // and both certificates; on failure the error text comes back in
                                // VarTmpStr.
                                if (!GlobalFunction.AddMesRecievers(VarDSGlobal,
                                    VarRow.IdAcc,
                                    DateTime.Now,
                                    (uint)MessageStatus.NotSended, VarRow.X509Certificate, VarRow.X509CertificateEncrypt,
                                    ref VarTmpStr))
                                {
                                    // The rollback clears all three stores, so a partly loaded
                                    // pattern never remains; receivers added before the failing
                                    // row are discarded as well.
                                    VarListReciever = string.Empty;
                                    VarDSGlobal.MesRecievers.Clear();
                                    TvReciever.Nodes.Clear();
                                    GlobalFunction.MessageBoxShow(this, VarTmpStr);
                                    return;
                                }
                                // The tree node is added after the dataset row; if it fails, the
                                // same full rollback runs and the message from the out parameter
                                // is shown.
                                if (!AddNodeMesRecievers(TvReciever,
                                                         VarRow.IdAcc,
                                                         VarRow.FamilyName,
                                                         VarRow.Name,
                                                         VarRow.Patronymic,
                                                         VarRow.EDRPOU,
                                                         VarRow.FullName,
                                                         null,
                                                         out VarTmpStr,
                                                         VarRow.GuidAcc.ToString(), VarRow.AliasFull.ToString(), string.Empty))
                                {
                                    VarListReciever = string.Empty;
                                    VarDSGlobal.MesRecievers.Clear();
                                    TvReciever.Nodes.Clear();
                                    GlobalFunction.MessageBoxShow(this, VarTmpStr);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer created none; when disposing is false, as
            // in a finalizer call, managed objects are skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
