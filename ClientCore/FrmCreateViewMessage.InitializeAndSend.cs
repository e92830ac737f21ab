/*
 * Builds the editing window for an outgoing document message in one of two entry modes: forward,
 * reply or redirect of an existing message, or reopening a saved message to add more signatures.
 * Both constructors first create the provider object CvmOED and throw if that fails. They then
 * call a provider init method that fills the shared datasets VarDSMessage and VarDSGlobal and
 * returns display values, which are copied into the controls. Any later failure shows an error box
 * and calls CloseFrm(true) instead of throwing. MyInitialize limits the controls by the storage
 * directory id and, when there is no message id, creates the MesCMS header row. TsbMainSend_Click
 * validates type, recipients and directory, then runs ThreadSendFile on a background thread
 * registered in ListThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DataClasses;
using IconHelper = DataClasses.IconHelper;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows;
using RenraDex;
using DBUpdater;
using NLog;
using ModuleMailCooperate;
using System.Security.Cryptography.X509Certificates;

namespace ClientCore
{
    public partial class FrmCreateViewMessage : Form
    {
        /// <summary>
        /// Пересылка, ответ и перенаправление ЕД
        /// </summary>
        /// <param name="VarLogHistED"></param>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarSelectDirTree">Выбранная директория в дереве(Куда сохранять исходящее ЕД)
        /// </param>
        public FrmCreateViewMessage(DSLogHistED VarLogHistED, uint? VarIdMesHead, int VarIsTypeSend, TreeNode VarSelectDirTree, int VarIsAddFile = 1)
        {
            // Must run before any control is touched, because every later step reads or writes
            // designer-created controls.
            InitializeComponent();
            // Attachment items added below by AddFileView take their icons from this image list,
            // so it is assigned before any item is added.
            lvAttach.LargeImageList = IconHelper.IconListManager.InstanceList;                                                  //иконки файлов
            //---------------------------------------------ПРОВЕРКА CSP------------------------------

            string VarStr = string.Empty;
            // CreateCSP returns null on failure and puts the reason in VarStr, which is shown and
            // also used as the exception text below.
            CvmOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStr);    //Создадим ЦСП
            if (CvmOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    true, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                // Unlike every later failure in this constructor, this one throws, so the caller's
                // new expression fails and gets no form instance.
                throw new Exception(VarStr);
            }
            //-----------------------------------------------------------------------------
            if (VarLogHistED != null)                   //Будем записывать в БД историю жизненного цикла только при на
                this.VarLogHistED = VarLogHistED;       //личии переданой ссылки

            //=========================
            #region Желанное скрытие пунктов меню и кнопочек
            TsbEDSaveAsZip.Visible = false;
            // Stored early so MyInitialize and TsbMainSend_Click can resolve the storage directory
            // id from this tree node.
            this.VarSelectDirTree = VarSelectDirTree;
            TsbReply.Visible = false;
            TsbForward.Visible = false;
            TsbRedirect.Visible = false;
            TsbAddSignLetters.Visible = true;
            TsbDeleteSignLetters.Visible = true;
            // Saving attachments is disabled in this mode; adding and removing signers stays
            // available through the two buttons made visible just above.
            TsbSaveMesAttach.Enabled = false;
            #endregion
            //---
            this.TsbIsVerifSignMes.Visible = false;
            //----
            try
            {
                
                // Receivers for the many out parameters of MyInitializeForwardED; only the type,
                // topic, letter text, client date and user table are used after the call.
                List<RenraDex.cSignerInfo> VarListLostCertif = null;
                string VarTransSend = string.Empty;
                int VarIdMesBodyImg = 0;
                int VarIdMesBodyBin = 0;
                string VarNameTypeMes = string.Empty;
                string VarTopic = string.Empty;
                DateTime? VarCurrServerDateTime = null;
                DateTime? VarCurrClientDateTime = null;
                uint? VarIdTypeMes = null;
                string VarPostLetters = string.Empty;
                DataTable VarMesOfDataUser = null;
                DateTime? VarCurrDateTimeClient = null;
                

                // The constructor for adding signatures sets 3 instead; this value is kept on the
                // form for later save logic.
                IsTypeSaveED = 2;
                // VarIsTypeSend picks the title and the history text: 1, 2 or 3. Any other value
                // matches no branch, yet the same value is still passed to MyInitializeForwardED
                // below.
                if (VarIsTypeSend == 1)                       //ПЕРЕСЫЛКА
                {
                    this.Text = "Пересилання ЕД";
                    // A failed history insert only shows its error text; initialization goes on,
                    // so the history log can miss this step while the form still opens.
                    if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Пересилання ЕД" + Environment.NewLine,
                                                            VarLogHistED, ref VarStr))
                    {
                        GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    }
                }
                if (VarIsTypeSend == 2)                           //ОТВЕТ
                {
                    this.Text = "Відповідь ЕД";
                    if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Відповідь ЕД" + Environment.NewLine,
                                                            VarLogHistED, ref VarStr))
                    {
                        GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    }
                }
                if (VarIsTypeSend == 3)                      //ПЕРЕНАПРАВЛЕНИЕ
                {
                    // Only the redirect case resets IsHashSignLetAtt to 0; forwarding and replying
                    // leave the field's current value.
                    IsHashSignLetAtt = 0;
                    this.Text = "Перенаправлення ЕД";
                    if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Перенаправлення ЕД" + Environment.NewLine,
                                                            VarLogHistED, ref VarStr))
                    {
                        GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    }
                }
                    // On success the provider has filled VarDSMessage and VarDSGlobal through ref,
                    // and the fields VarListReciever and the local VarListLostCertif through out.
                    // VarIsAddFile is passed on unchanged, and the same flag decides below whether
                    // attachments are shown.
                    if (CvmOED.MyInitializeForwardED(true, out VarCurrDateTimeClient, VarIsTypeSend, VarIdMesHead,
                    
                                                ref this.VarDSMessage, ref this.VarDSGlobal, out VarMesOfDataUser,
                                              out VarStr, out VarCurrServerDateTime, out VarTransSend,
                                              out VarIdMesBodyImg, out VarIdMesBodyBin, out VarIdTypeMes,
                                              out VarNameTypeMes, out VarPostLetters, out VarTopic, out VarCurrClientDateTime,
                                              out VarListReciever, out VarListLostCertif, VarIsAddFile,
                                        GlobalVariable.VarLog, VarLogHistED))
                    {
                        // Only the default value 1 turns attachment rows into list view items; any
                        // other value leaves lvAttach empty even if MesAttachments has rows.
                        if (VarIsAddFile == 1)
                        {
                            foreach (DSMessage.MesAttachmentsRow VarRowAtt in VarDSMessage.MesAttachments)
                            {
                                // The last argument is 0 when the row's IsHashSignLet column is
                                // null and 2 otherwise. The first failing attachment closes the
                                // form and returns, so the rows after it are never shown.
                                if (!this.AddFileView(VarRowAtt.AtGuid, VarRowAtt.NameFile, VarRowAtt.Path, out VarStr, 0, VarRowAtt.IsHashSignLetNull() ? 0: 2))
                                {
                                    GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                     true, MessageBoxDefaultButton.Button1,
                                     MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                                    this.CloseFrm(true);
                                    return;
                                }
                               
                            }
                        }
                      // Only the first row of the user table becomes a recipient. A null or empty
                      // table leaves TvReciever empty, and TsbMainSend_Click will then refuse to
                      // send for lack of recipients.
                      if (VarMesOfDataUser != null && VarMesOfDataUser.Rows.Count > 0)
                      {
                      // Convert.ToUInt32 throws on a DBNull IdAcc, which the outer catch reports.
                      // AliasAcc DBNull becomes an empty string, while the other columns are
                      // passed as raw objects, DBNull included, and the last argument is the
                      // node's initial status text.
                      if (!AddNodeMesRecievers(TvReciever, Convert.ToUInt32(VarMesOfDataUser.Rows[0]["IdAcc"]),
                       VarMesOfDataUser.Rows[0]["FamilyName"], VarMesOfDataUser.Rows[0]["Name"],
                       VarMesOfDataUser.Rows[0]["Patronymic"], VarMesOfDataUser.Rows[0]["EDRPOU"],
                       VarMesOfDataUser.Rows[0]["FullName"], DBNull.Value, out VarStr, VarMesOfDataUser.Rows[0]["GuidAcc"].ToString(),
                       VarMesOfDataUser.Rows[0]["AliasAcc"] == DBNull.Value ? string.Empty : VarMesOfDataUser.Rows[0]["AliasAcc"].ToString(), "Не відправлено"))
                       {
                           // Logging is skipped when no logger is configured; the error box is
                           // still shown.
                           if (GlobalVariable.VarLog != null)
                               GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStr, LogLevel.Error, "LoggerGlobalProgram"));
                           GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    true, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                           this.CloseFrm(true);
                           return;
                       }
                      }
                       // Copied into the field because TsbMainSend_Click checks this.VarIdTypeMes,
                       // not the local.
                       this.VarIdTypeMes = VarIdTypeMes;
                       TxtTypeMessage.Text = VarNameTypeMes;
                       // Binds the signer list as the provider left it; the other constructor
                       // clears this table first.
                       BdsSignLetters.DataSource = VarDSGlobal.ListSignLetters;
                       RtbPostLetters.Text = VarPostLetters;
                       TxtTopic.Text = VarTopic;
                       // A missing client date aborts the form even though type, topic and signers
                       // were already filled in above.
                       if (!VarCurrDateTimeClient.HasValue)
                       {
                           VarStr = "Помилка при ініціалізації дати";
                           if (GlobalVariable.VarLog != null)
                               GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStr, LogLevel.Error, "LoggerGlobalProgram"));
                           GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    true, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                           this.CloseFrm(true);
                           return;
                       }

                       // ToLocalTime treats a Utc or Unspecified value as UTC and leaves a Local
                       // value as it is, so 10:00 UTC shows as 12:00 on a machine at UTC+2.
                       DtpDateClient.Value = VarCurrDateTimeClient.Value.ToLocalTime();
                    }
                    else
                    {
                        // Gives a fixed fallback text when the provider returned false without a
                        // reason.
                        if (string.IsNullOrWhiteSpace(VarStr))
                            VarStr = "Помилка при ініціалізації ЕД (bool MyInitializeForwardED())";
                        GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                        this.CloseFrm(true);
                        return;
                    }

                    // Reached only on the success path; each early return leaves the send button
                    // as the designer set it.
                    TsbMainSend.Visible = true;
            }
            catch (Exception e)
            {
                // The exception text is appended to a fixed prefix. The constructor then returns
                // normally, so the caller still receives the instance after CloseFrm(true).
                VarStr = "Помилка при ініціалізації ЕД" + Environment.NewLine + e.Message;
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStr, LogLevel.Error, "LoggerGlobalProgram"));
                GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                this.CloseFrm(true);
            }
        }

        /// <summary>
        /// Добавление ЭЦП и Просмотр документа
        /// </summary>
        /// <param name="VarIdMesHead"></param>
        /// <param name="VarSelectDirTree">Выбранная директория в дереве(Куда сохранять исходящее ЕД)</param>
        /// <param name="VarLogHistED"></param>
        public FrmCreateViewMessage(uint? VarIdMesHead, TreeNode VarSelectDirTree, DSLogHistED VarLogHistED)
        {
            //---------------------------------------------ПРОВЕРКА CSP------------------------------

            InitializeComponent();
            // Same icon list setup as the first constructor, done before ViewFileED adds
            // attachment items.
            lvAttach.LargeImageList = IconHelper.IconListManager.InstanceList;      //иконки
            string VarStr = string.Empty;
            // Same provider creation and throw-on-failure rule as the forwarding constructor.
            CvmOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStr);          //ЦСП и всё в нём
            if (CvmOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", this, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    true, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                throw new Exception(VarStr);
            }

            //---------------------------------------------------------------------------------------

            IsTypeSaveED = 3;
            // This mode only adds signatures, so the controls that change content (attachments,
            // type, number, delivery and read flags, certificate cleanup) are hidden or disabled.
            TsbIsVerifSignMes.Visible = false;
            TsbEDSaveAsZip.Visible = false;
            //---------------------------------------------   
            TsbReply.Visible = false;
            TsbForward.Visible = false;
            TsbRedirect.Visible = false;
            TsbPattern.Visible = false;
            CbIsDelivOrder.Visible = false;
            CbIsReadOrder.Visible = false;
            TsbSaveMesAttach.Enabled = false;
            TsbAddMesAttach.Enabled = false;
            TsbDeleteMesAttach.Enabled = false;
            BtnTypeMessage.Enabled = false;
            BtnInputNumED.Enabled = false;
            TsbCleanseAddCertif.Visible = false;
            TsmiSaveMesAttach.Enabled = false;
            TsmiSaveMesAttachED.Enabled = false;
            try
            {
                #region Проявление ID ЕД, формирования названия формы

                // The id is required here; without it there is no saved message to load, and the
                // form closes.
                this.VarIdMesHead = VarIdMesHead;
                if (!this.VarIdMesHead.HasValue)                                        // если нету - закрываем форму
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній унікальний ідентифікатор ЕД (ID)", 300,
                        "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                        true, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    this.CloseFrm(true);
                    return;
                }

                // Builds a per-message window name from the current Name plus the id, for example
                // "FrmCreateViewMessage" and 42 give "FrmCreateViewMessage42", so each message id
                // maps to at most one window.
                string VarName = this.Name + this.VarIdMesHead.Value.ToString();
                #endregion
                #region  Обработка ситуации при уже открытой форме этого ЕД
                // OpenForms[name] returns null when no open form has that name; a match means this
                // message is already shown in another window.
                if (Application.OpenForms[VarName] != null)
                {
                    GlobalFunction.MessageBoxShow(this, "Обраний ЕД вже відкритий для перегляду", 300,
                        "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                        true, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    // This instance is closed first, then the existing window is looked up again
                    // and brought to the front if it is still open.
                    this.CloseFrm(true);
                    if (Application.OpenForms[VarName] != null)
                    {
                        Application.OpenForms[VarName].Activate();
                    }
                    return;
                }
                else
                {
                    // The name is set only when it is free, so a later attempt to open the same id
                    // finds this window.
                    Name = VarName;
                }
                #endregion

                this.VarSelectDirTree = VarSelectDirTree;

                if (VarLogHistED != null)
                    this.VarLogHistED = VarLogHistED;

                this.Text = string.Format("Електроний документ: {0}","режим додавання додаткових ЕЦП");
                #region Variables
                // Receivers for MyInitializeED's out parameters; the extra ids, the company guid
                // count, the body ids and both byte arrays are not used after the call.
                List<RenraDex.cSignerInfo> VarListLostCertif = null;
                string VarGuidTrans = string.Empty;
                int VarIdMesBodyImg = 0;
                int VarIdMesBodyBin = 0;
                uint? VarIdTypeMes = null;
                uint? VarMaxGuidsOfIdCompany;
                uint? VarIdExtraFirst = null;
                uint? VarIdExtraSecond = null;
                string VarNameTypeMes = string.Empty;
                string VarPostLetters = string.Empty;
                string VarTopic = string.Empty;
                DateTime? VarCurrServerDateTime = null;
                DateTime? VarCurrClientDateTime = null;
               
                #endregion

               DataTable VarMesOfDataUser = null;
               byte[] VarByteArrayImage = null;
               byte[] VarByteArrayBin = null;
               // Loads the saved message by VarIdMesHead into the shared datasets. A false result
               // shows the provider's error text and closes the form.
               if (!CvmOED.MyInitializeED(out VarByteArrayImage, out VarByteArrayBin, VarIdMesHead, out VarMesOfDataUser,
                   ref this.VarDSMessage, ref this.VarDSGlobal, out VarStr, out VarCurrServerDateTime,
                                             out VarGuidTrans, out VarIdMesBodyImg, out VarIdMesBodyBin, out VarIdTypeMes,
                                             out VarNameTypeMes, out VarPostLetters, out VarTopic, out VarCurrClientDateTime,
                                             out VarListReciever, out VarListLostCertif,
                                             out VarMaxGuidsOfIdCompany, out VarIdExtraFirst, out VarIdExtraSecond,
                   GlobalVariable.VarLog, VarLogHistED))
               {
                   GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            true, MessageBoxDefaultButton.Button1,
                            MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                   this.CloseFrm(true);
                   return;
               }
               // The signer table is emptied after loading, so the grid starts blank and lists
               // only the signatures added in this session.
               VarDSGlobal.ListSignLetters.Clear();                 //очистка таблицы подписантов
               BdsSignLetters.DataSource = VarDSGlobal.ListSignLetters;
               // ViewFileED fills lvAttach from VarDSMessage's attachments; a failure closes the
               // form before any other field is shown.
               if (!ViewFileED(VarDSMessage, lvAttach, out VarStr))
               {
                   GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            true, MessageBoxDefaultButton.Button1,
                            MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                   this.CloseFrm(true);
                   return;
               }
               // Recipients are cleared in both the tree and the dataset table so the two stay
               // consistent.
               TvReciever.Nodes.Clear();
               VarDSGlobal.MesRecievers.Clear();
               // The transaction guid returned by the provider is shown in the number box, which
               // stays read-only because BtnInputNumED is disabled above.
               TxtInputNumED.Text = VarGuidTrans;
               CbIsDelivOrder.CheckState = CheckState.Unchecked;
               CbIsReadOrder.CheckState = CheckState.Unchecked;

               // Without a type id, both the field and the type text keep their values from
               // before.
               if (VarIdTypeMes.HasValue)
               {
                   this.VarIdTypeMes = VarIdTypeMes;
                   TxtTypeMessage.Text = VarNameTypeMes;
               }
               RtbPostLetters.Text = VarPostLetters;
               TxtTopic.Text = VarTopic;
               // Value throws InvalidOperationException when the provider returned no client date;
               // the catch below reports it and closes the form. Unlike the forwarding path, no
               // ToLocalTime conversion is applied here.
               DtpDateClient.Value = VarCurrClientDateTime.Value;
            }
            catch (Exception e)
            {
                // Same reporting as the first constructor: prefix plus exception text, optional
                // log, message box, then CloseFrm(true).
                VarStr = "Помилка при ініціалізації ЕД" + Environment.NewLine + e.Message;
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStr, LogLevel.Error, "LoggerGlobalProgram"));
                GlobalFunction.MessageBoxShow(this, VarStr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                   true, MessageBoxDefaultButton.Button1,
                                                   MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                this.CloseFrm(true);
            }
        }
        /// <summary>
        /// Инициализация элементов управления
        /// </summary>
        /// <param name="VarStrErr">в случае ошибки её текст</param>
        /// <returns>true/false</returns>
        private bool MyInitialize(out string VarStrErr)
        {
            // Cleared first so a false result always carries either the text set here or the
            // exception text.
            VarStrErr = string.Empty;
            try
            {
                // The directory id is a string; an empty or whitespace id means no storage
                // directory and stops initialization before any control is changed.
                string VarIdNodMain = GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, true);
                if (string.IsNullOrWhiteSpace(VarIdNodMain))
                {
                    VarStrErr = "Не задана директорія зберігання ЕД";
                    return false;
                }
                // Ids are compared as exact strings ("1", "2", "3", "4", "5", "1500"); any other
                // id leaves every control as the constructors set it.
                if (VarIdNodMain == "1")
                {
                    #region Ограничения доступа
                    this.TvReciever.ContextMenuStrip = null;
                    this.CbIsDelivOrder.Enabled = false;
                    this.CbIsReadOrder.Enabled = false;
                    this.TsMesReciever.Enabled = false;
                    this.BtnTypeMessage.Enabled = false;
                    this.TsbAddMesAttach.Enabled = false;
                    this.TsbDeleteMesAttach.Enabled = false;
                    this.TsbMainSave.Visible = false;
                    this.TsbMainSend.Visible = false;
                    this.TsbAddSignLetters.Enabled = false;
                    this.TsbDeleteSignLetters.Enabled = false;
                    this.TsbCleanseAddCertif.Enabled = false;
                    #endregion
                }
                // For "2" the verify and zip buttons are hidden only when the message has no id
                // yet; recipients lose their context menu whether or not it has one.
                if (VarIdNodMain == "2")
                {
                    #region Ограничения доступа
                    if (!VarIdMesHead.HasValue)
                    {
                        TsbIsVerifSignMes.Visible = false;
                        TsbEDSaveAsZip.Visible = false;
                    }
                    this.TvReciever.ContextMenuStrip = null;
                    this.TsbReply.Visible = false;
                    this.TsbForward.Visible = false;
                    this.TsbRedirect.Visible = false;
                    this.TsbCleanseAddCertif.Visible = false;
                    #endregion
                }
                // Same restrictions as "4", "5" and "1500" except that the recipient context menu
                // is kept and the resend menu item is made visible.
                if (VarIdNodMain == "3")
                {
                    #region Ограничения доступа
                    this.TsbMainSave.Visible = false;
                    this.TsbMainSend.Visible = false;
                    this.TsbReply.Visible = false;
                    this.TsbForward.Visible = false;
                    this.TsbRedirect.Visible = false;

                    this.ScInputNumED.Enabled = false;
                    this.BtnTypeMessage.Enabled = false;
                    this.CbIsDelivOrder.Enabled = false;
                    this.CbIsReadOrder.Enabled = false;
                    this.TsbAddMesReciever.Enabled = false;
                    this.TsbDeleteMesReciever.Enabled = false;
                    this.TsbAddMesAttach.Enabled = false;
                    this.TsbDeleteMesAttach.Enabled = false;
                    this.TsbAddSignLetters.Enabled = false;
                    this.TsbDeleteSignLetters.Enabled = false;
                    this.TsbCleanseAddCertif.Enabled = false;
                    this.TsmiResendMessage.Visible = true;
                    #endregion
                }
                // The blocks for "4", "5" and "1500" are identical: every content-changing control
                // is disabled and saving and sending are hidden.
                if (VarIdNodMain == "4")
                {
                    #region Ограничения доступа
                    this.TvReciever.ContextMenuStrip = null;
                    this.TsbMainSave.Visible = false;
                    this.TsbMainSend.Visible = false;
                    this.TsbReply.Visible = false;
                    this.TsbForward.Visible = false;
                    this.TsbRedirect.Visible = false;

                    this.ScInputNumED.Enabled = false;
                    this.BtnTypeMessage.Enabled = false;
                    this.CbIsDelivOrder.Enabled = false;
                    this.CbIsReadOrder.Enabled = false;
                    this.TsbAddMesReciever.Enabled = false;
                    this.TsbDeleteMesReciever.Enabled = false;
                    this.TsbAddMesAttach.Enabled = false;
                    this.TsbDeleteMesAttach.Enabled = false;
                    this.TsbAddSignLetters.Enabled = false;
                    this.TsbDeleteSignLetters.Enabled = false;
                    this.TsbCleanseAddCertif.Enabled = false;
                    #endregion
                }
                if (VarIdNodMain == "5")
                {
                    #region Ограничения доступа
                    this.TvReciever.ContextMenuStrip = null;
                    this.TsbMainSave.Visible = false;
                    this.TsbMainSend.Visible = false;
                    this.TsbReply.Visible = false;
                    this.TsbForward.Visible = false;
                    this.TsbRedirect.Visible = false;

                    this.ScInputNumED.Enabled = false;
                    this.BtnTypeMessage.Enabled = false;
                    this.CbIsDelivOrder.Enabled = false;
                    this.CbIsReadOrder.Enabled = false;
                    this.TsbAddMesReciever.Enabled = false;
                    this.TsbDeleteMesReciever.Enabled = false;
                    this.TsbAddMesAttach.Enabled = false;
                    this.TsbDeleteMesAttach.Enabled = false;
                    this.TsbAddSignLetters.Enabled = false;
                    this.TsbDeleteSignLetters.Enabled = false;
                    this.TsbCleanseAddCertif.Enabled = false;
                    #endregion
                }
                if (VarIdNodMain == "1500")
                {
                    #region Ограничения доступа
                    this.TvReciever.ContextMenuStrip = null;
                    this.TsbMainSave.Visible = false;
                    this.TsbMainSend.Visible = false;
                    this.TsbReply.Visible = false;
                    this.TsbForward.Visible = false;
                    this.TsbRedirect.Visible = false;

                    this.ScInputNumED.Enabled = false;
                    this.BtnTypeMessage.Enabled = false;
                    this.CbIsDelivOrder.Enabled = false;
                    this.CbIsReadOrder.Enabled = false;
                    this.TsbAddMesReciever.Enabled = false;
                    this.TsbDeleteMesReciever.Enabled = false;
                    this.TsbAddMesAttach.Enabled = false;
                    this.TsbDeleteMesAttach.Enabled = false;
                    this.TsbAddSignLetters.Enabled = false;
                    this.TsbDeleteSignLetters.Enabled = false;
                    this.TsbCleanseAddCertif.Enabled = false;
                    #endregion
                }
                #region Инициализация текущих данных
                // A new header row is created only when there is no message id. TsbMainSend_Click
                // later reads MesCMS[0].MesGuid, so that row must exist before sending.
                if (!VarIdMesHead.HasValue)
                {
                    DSMessage.MesCMSRow VarRowMessage = VarDSMessage.MesCMS.NewMesCMSRow();    // создали строку с GUID и датой
                    // A fresh guid identifies the message; it also becomes part of the send
                    // thread's name.
                    VarRowMessage.MesGuid = Guid.NewGuid().ToString();
                    // The server time is preferred. On failure the local clock is used, and any
                    // error text written to VarStrErr is kept only to be joined with an exception
                    // message later.
                    DateTime? VarServerDateTime = GlobalFunction.GetTimeStampServer(ref VarStrErr, true);
                    if (VarServerDateTime.HasValue)
                    {
                        // The row's DateClient is taken from the picker after the value is set, so
                        // the stored date and the shown date are the same value.
                        DtpDateClient.Value = VarServerDateTime.Value.ToLocalTime();
                        VarRowMessage.DateClient = DtpDateClient.Value;
                    }
                    else
                    {
                        DtpDateClient.Value = DateTime.Now;
                        VarRowMessage.DateClient = DtpDateClient.Value;
                    }
                    // The apostrophe, the straight double quote and both guillemets are passed to
                    // ReturnFullNameAcc together with the account identity values from
                    // GlobalVariable.
                    List<string> VarListReplace = new List<string>();
                    VarListReplace.Add(@"'");
                    VarListReplace.Add(@"""");
                    VarListReplace.Add(@"«");
                    VarListReplace.Add(@"»");
                    VarRowMessage.SenderName =
                        GlobalFunction.ReturnFullNameAcc(GlobalVariable.EDRPOU, GlobalVariable.FullName, null,
                               GlobalVariable.FamilyName, GlobalVariable.Name, GlobalVariable.Patronymic, "; ",
                            null, VarListReplace);
                    // The selected certificate object is stored as a byte array in the header row.
                    VarRowMessage.SenderCertificate = GlobalFunction.ObjectToByteArray(GlobalVariable.X509Certificate2Select);
                    VarRowMessage.DBVersion = GlobalVariableClient.DBVersionStr;
                    // The row is added to MesCMS only after all of its fields are set.
                    VarDSMessage.MesCMS.AddMesCMSRow(VarRowMessage);
                    // On success the certificate cleanup button is shown. On failure an error box
                    // appears only when VarStrErr is non-null, and MyInitialize still returns
                    // true.
                    if (CvmOED.AddAccListSignet(ref VarDSGlobal, VarLogHistED, out VarStrErr))
                        TsbCleanseAddCertif.Visible = true;
                    else if (VarStrErr != null)
                        GlobalFunction.MessageBoxShow(this, VarStrErr, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            true, MessageBoxDefaultButton.Button1,
                            MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                }
               

               

                #endregion
                // Reached for every directory id that was not empty, whether or not a header row
                // was created.
                return true;
            }
            catch (Exception e)
            {
                // The exception text is placed before any earlier error text, for example a server
                // time error, and the combined text is logged.
                VarStrErr = e.Message + Environment.NewLine + VarStrErr;
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrErr, LogLevel.Error, "LoggerGlobalProgram"));
            }
            // Reached only after an exception; the earlier false return covers an empty directory
            // id.
            return false;
        }

        private void TsbMainExit_Click(object sender, EventArgs e)
        {
            // Cancel tells a caller using ShowDialog that the form was left without sending.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void TsbMainSend_Click(object sender, EventArgs e)
        {
            string VarStrERR = string.Empty;
            try
            {
                // Both checks are needed because a lifted comparison with null is false, so null <
                // 1 alone would let a missing type through; a type id of 0 is rejected as well.
                if (this.VarIdTypeMes==null|| this.VarIdTypeMes < 1)
                {
                    VarStrERR = "Відсутній тип ЕД";
                    GlobalFunction.MessageBoxShow(this, VarStrERR, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            true, MessageBoxDefaultButton.Button1,
                            MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    return;
                }
                // At least one node in TvReciever is required; dataset rows without tree nodes do
                // not count.
                if (this.TvReciever.Nodes.Count < 1)
                {
                    VarStrERR = "Відсутні одержувачі";
                    GlobalFunction.MessageBoxShow(this, VarStrERR, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                              true, MessageBoxDefaultButton.Button1,
                              MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    return;
                }
                // GetIdNodDir is called here with false, unlike the true used in MyInitialize, and
                // only an empty result blocks sending.
                if (string.IsNullOrWhiteSpace(GlobalFunctionClient.GetIdNodDir(this.VarSelectDirTree, false)))
                {
                    VarStrERR = "Відсутній каталог зберігання ЕД";
                    GlobalFunction.MessageBoxShow(this, VarStrERR, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 true, MessageBoxDefaultButton.Button1,
                                 MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
                    return;
                }
                // ThreadSendFile does the actual sending. ThreadRun stores the thread, the message
                // guid from the first MesCMS row, a name prefix and the question shown if the user
                // tries to stop it.
                Thread th = new Thread(new ThreadStart(ThreadSendFile));
                ThreadRun VarThr = new ThreadRun(th, VarDSMessage.MesCMS[0].MesGuid, "TsbMainSend_", "ЕД в процесі відправки на сервер, Ви бажаєте перервати процес ?");
                ListThread.Add(VarThr);
                // Completion of the send thread is handled by TsbMainSend_ExitListThreadEvent
                // through the form's ExitListThreadEvent.
                this.ExitListThreadEvent += TsbMainSend_ExitListThreadEvent;        //отдельный обработчик завершения потока отправки
                // The thread name is the prefix plus the guid, for example "TsbMainSend_" followed
                // by the message guid, so each message's send thread has its own name.
                th.Name = VarThr.ThreadName + VarThr.ThreadGuid;
                // A background thread does not keep the process alive when the application exits.
                th.IsBackground = true;
                th.Start();
                // The form is minimized, not closed, so it stays available while the thread sends
                // the message.
                this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            }
            catch (Exception VarEx)
            {
                VarStrERR = VarEx.Message;
                if (GlobalVariable.VarLog != null)
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarStrERR, LogLevel.Error, "LoggerGlobalProgram"));
                GlobalFunction.MessageBoxShow(this, VarStrERR, 300, "", "", null, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            true, MessageBoxDefaultButton.Button1,
                            MessageBoxOptions.DefaultDesktopOnly, "", System.Windows.Forms.HelpNavigator.TableOfContents, null);
            }
        }

        /// <summary>
        /// Opens the type picker modally. Only an OK result updates VarIdTypeMes, the field
        /// TsbMainSend_Click validates, and the text shown beside it.
        /// </summary>
        private void BtnTypeMessage_MouseClick(object sender, EventArgs e)
        {
            FrmTypeMessage VarFrmTypeMessage = new FrmTypeMessage(false);
            if (VarFrmTypeMessage.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                VarIdTypeMes = VarFrmTypeMessage.VarIdTypeMes;
                TxtTypeMessage.Text = VarFrmTypeMessage.VarNameTypeMes;
            }
        }
    }
}
