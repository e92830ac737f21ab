/*
 * Builds the electronic-document window in one of three modes: a blank new document, a new
 * document pre-filled with files passed in as a table, or a view of a stored document identified
 * by its header id. Each constructor first gets the signing-operations object for the selected
 * crypto provider and throws if none can be created. It then fills the form's datasets through
 * shared helper calls and ends with MyInitialize. The datasets held in fields (history log,
 * message data, global signer list) are passed by reference into those helpers, so later steps
 * read what earlier steps loaded. Most loading failures are shown in a message box and then close
 * or dispose the form. A failed history entry or a rejected attachment only shows a message, and
 * loading continues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RenraDex;
using DataClasses;
using DataClasses.IconHelper;
using NLog;

namespace ClientCore
{
    public partial class FrmCreateViewMessage : Form
    {
        #region Public Members

        #region Public Event and Delegate

        /// <summary>
        /// The constructors in this file raise none of these three events. Handlers are attached by
        /// whatever code opens the form.
        /// </summary>
        public event ExitThreadEventHandler ExitListThreadEvent;
        public event UpdateMessageDelegate onUpdateMessage;
        public event RefreshDirCountsDelegate onRefreshDir;
        #endregion

        #region Public functions

        /// <summary>
        /// Це ініціалізація для створення пустого документа - конструктор
        /// </summary>
        /// <param name="VarSelectDirTree"></param>
        public FrmCreateViewMessage(TreeNode VarSelectDirTree)
        {
            InitializeComponent(); //ініціалізація компонентів форми

            lvAttach.LargeImageList = IconListManager.InstanceList; //явний показ іконок

            // Collects the error text from every helper call below. Each call overwrites it, so it
            // only describes the most recent failure.
            string VarErrMes = string.Empty;

            //Вибраний метод підпису
            CvmOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarErrMes);
            // CreateCSP returns null and fills VarErrMes when the selected provider cannot be
            // created. The message is shown and the constructor throws, so the caller gets no form
            // instance and no field below is set.
            if (CvmOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarErrMes, 300, "", "", this);
                throw new Exception(VarErrMes);
            }

            this.VarSelectDirTree = VarSelectDirTree;

            //Поставляємо Тип повідомлення по замовчуванню
            try
            {
                // The default message type is applied only when the first returned row has
                // non-null IdTypeMes and NameTypeMes. Otherwise the field and the text box stay
                // empty.
                DataTable VarDTypeMessage = CSqlQuery.TypeMessage_Select(7, out VarErrMes);
                if ((VarDTypeMessage != null)
                    && (VarDTypeMessage.Rows.Count > 0)
                    && (GlobalFunction.IsValue(VarDTypeMessage.Rows[0]["IdTypeMes"], null) != null)
                    && (GlobalFunction.IsValue(VarDTypeMessage.Rows[0]["NameTypeMes"], null) != null))
                {
                    // Convert.ToUInt32 throws on a negative or too-large id. The empty catch below
                    // swallows that too, and the form simply opens with no default type.
                    VarIdTypeMes = Convert.ToUInt32(VarDTypeMessage.Rows[0]["IdTypeMes"]);
                    TxtTypeMessage.Text = VarDTypeMessage.Rows[0]["NameTypeMes"].ToString();
                }

            }
            catch
            { }

            // VarIdMesHead is never assigned in this constructor, so it is still null here and the
            // signer lookup runs without a header id.
            try
            {
                // Рапортуємо про початок створення документа
                if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Створення ЕД" + Environment.NewLine,
                    VarLogHistED,
                    ref VarErrMes))
                {
                    // A failed history entry is only reported, and document creation continues.
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                }

                // Loads the signer list into VarDSGlobal through the ref parameter, passing the
                // same history dataset. On failure the form closes and returns, which skips the
                // grid binding and MyInitialize.
                if (!GlobalFunction.SignLetters_Select(ref VarErrMes, VarIdMesHead, ref VarDSGlobal, VarLogHistED))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    this.Close();
                    return;
                }

                // Binding happens only after a successful load, because ListSignLetters is the
                // list the call above has just filled.
                BdsSignLetters.DataSource = VarDSGlobal.ListSignLetters;
                // MyInitialize runs last so that it sees the bound signer list and any default
                // type set above.
                if (!MyInitialize(out VarErrMes))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above is written to the global logger only when
                // that logger exists, and is always shown. The form is then released with
                // base.Dispose instead of Close.
                VarErrMes = "Не вдалося ініціалізувати ЕД" + Environment.NewLine + ex.Message;

                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarErrMes, LogLevel.Error,
                        "LoggerGlobalProgram", null));
                }

                GlobalFunction.MessageBoxShow(this, VarErrMes, 300);

                base.Dispose();
            }
        }


        /// <summary>
        /// Це ініціалізація для пересилки документа від іншого суб'єкту
        /// </summary>
        /// <param name="VarSelectDirTree">Вибраний напрямок у дереві</param>
        /// <param name="VarDataFileDoc"></param>
        public FrmCreateViewMessage(TreeNode VarSelectDirTree, DataTable VarDataFileDoc)
        {
            InitializeComponent(); //ініціалізація компонентів форми

            lvAttach.LargeImageList = IconListManager.InstanceList; //явний показ іконок

            string VarErrMes = string.Empty;

            //Вибраний метод підпису
            CvmOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarErrMes);
            if (CvmOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarErrMes, 300, "", "", this);
                throw new Exception(VarErrMes);
            }

            // Unlike the blank-document constructor, no default message type is loaded here.
            this.VarSelectDirTree = VarSelectDirTree;

            try
            {
                // Each row must have AttGuid and FullPathFileDoc columns; a DBNull value becomes
                // an empty string through ToString. A file rejected by AddFile is reported and the
                // loop moves on, so one bad file does not stop the others. A null table makes the
                // foreach throw, and the catch below logs that and disposes the form.
                foreach (DataRow VarSelectRow in VarDataFileDoc.Rows)
                {
                    if (!AddFile(VarSelectRow["AttGuid"].ToString(),
                                 VarSelectRow["FullPathFileDoc"].ToString(),
                                 out VarErrMes))
                    {
                        GlobalFunction.MessageBoxShow(this, VarErrMes, 300);

                    }

                }


                // Рапортуємо про початок створення документа
                if (!GlobalFunction.InsertLogHistED(DateTime.Now, "Створення ЕД" + Environment.NewLine,
                   VarLogHistED,
                  ref VarErrMes))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);

                }

                // As in the blank-document constructor, a failed signer load closes the form
                // before binding and MyInitialize.
                if (!GlobalFunction.SignLetters_Select(ref VarErrMes, VarIdMesHead, ref VarDSGlobal, VarLogHistED))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    this.Close();
                    return;
                }

                BdsSignLetters.DataSource = VarDSGlobal.ListSignLetters;
                if (!MyInitialize(out VarErrMes))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    Close();
                }

            }
            catch (Exception ex)
            {
                // The same error text is built twice, once for the log and once for the message
                // box. The handling matches the first constructor's catch.
                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(
                        GlobalFunction.SetLogMesDataBase(
                            "Не вдалося ініціалізувати ЕД" + Environment.NewLine + ex.Message,
                            LogLevel.Error, "LoggerGlobalProgram", null)
                        );
                }

                GlobalFunction.MessageBoxShow(this, "Не вдалося ініціалізувати ЕД" + Environment.NewLine + ex.Message, 300);

                base.Dispose();
            }
        }

        /// <summary>
        /// Це ініціалізація для перегляду документа
        /// </summary>
        /// <param name="VarIdMesHead">ID Сповіщення</param>
        /// <param name="VarSelectDirTree">Вибраний напрямок у дереві</param>
        /// <param name="VarDirCaption">Назва папки</param>
        public FrmCreateViewMessage(uint? VarIdMesHead, TreeNode VarSelectDirTree, string VarDirCaption, DSLogHistED VarLogHistED)
        {
            InitializeComponent(); //ініціалізація компонентів форми

            lvAttach.LargeImageList = IconListManager.InstanceList; //явний показ іконок

            string VarErrMes = string.Empty;

            //Вибраний метод підпису
            CvmOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarErrMes);
            if (CvmOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarErrMes, 300, "", "", this);
                throw new Exception(VarErrMes);
            }

            // The template button stays visible only when GetIdNodDir returns the string "2" for
            // the selected node. Any other value hides it.
            if (GlobalFunctionClient.GetIdNodDir(VarSelectDirTree, true) != "2")
            {
                TsbPattern.Visible = false;
            }

            try
            {
                this.VarIdMesHead = VarIdMesHead;
                // Without a header id nothing can be loaded, so the form closes itself with
                // CloseFrm(true) before any dataset is touched.
                if (!this.VarIdMesHead.HasValue) //якщо нема ID
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутній унікальний ідентифікатор ЕД (ID)", 300);
                    CloseFrm(true);
                    return;
                }

                //Формуємо назву форми
                string strName = this.Name + Convert.ToString(VarIdMesHead.Value);
                //Перевіряємо - якщо форма вже є відкритою то не відкриваємо цю ж форму
                if (Application.OpenForms[strName] != null)
                {
                    // OpenForms is searched by Name, and this form's Name changes only after the
                    // check. The lookup can therefore match only another window already open for
                    // the same id, for example one whose Name ends in "42" for id 42. In that case
                    // this instance closes and the existing window is brought to the front.
                    GlobalFunction.MessageBoxShow(this, "Обраний ЕД вже відкритий для перегляду", 300);
                    CloseFrm(true);

                    // Re-checked after CloseFrm, so Activate is called only on a form that is
                    // still in OpenForms.
                    if (Application.OpenForms[strName] != null)
                    {
                        Application.OpenForms[strName].Activate();
                    }
                    return;
                }
                // After renaming, a later request for the same id will find this window.
                this.Name = strName;

                this.VarSelectDirTree = VarSelectDirTree;
                // A null argument keeps the empty history dataset created by the field
                // initializer.
                if (VarLogHistED != null)
                {
                    this.VarLogHistED = VarLogHistED;
                }
                this.Text = string.Format("Електроний документ: {0}", VarDirCaption);

                List<cSignerInfo> lstcSignInfo = null;

                //Це Message_Atr
                uint? VarMesBodyType = null;
                uint? VarClassMes = null;
                uint? VarIdHistMes = null;
                string VarInputNumED = String.Empty;
                int VarIsDelivOrder = 0;
                int VarIsReadOrder = 0;
                string VarNameTypeMes = String.Empty;
                string VarLetters = String.Empty;
                string VarTopic = String.Empty;
                DateTime? VarDateClient = null;
                DateTime? VarDataSez = null;
                uint? VarIdTypeMes = null;

                // Receives the recipient rows. They are turned into tree nodes only when the
                // recipient branch below is taken.
                DataTable VarDTableLoadInfAboutReciever = null;

                byte[] VarSignMES = null;
                byte[] VarSignMESAtr = null;

                // One call loads the whole stored document: the header id goes in, the message and
                // global datasets are updated by ref, and every attribute shown on the form comes
                // out. A false return carries the reason in VarErrMes and closes the form.
                if (!CvmOED.MyInitializeED(out VarSignMES, out VarSignMESAtr, VarIdMesHead,
                    out VarDTableLoadInfAboutReciever, ref VarDSMessage, ref VarDSGlobal,
                    out VarErrMes, out VarDataSez, out VarInputNumED,
                       out VarIsDelivOrder, out VarIsReadOrder,
                       out VarIdTypeMes, out VarNameTypeMes,
                       out VarLetters, out VarTopic, out VarDateClient,
                       out VarListReciever, out lstcSignInfo, out VarMesBodyType,
                       out VarClassMes, out VarIdHistMes,
                       GlobalVariable.VarLog,
                       VarLogHistED))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    CloseFrm(true);
                    return;
                }


                // The grid is rebound only when signers were found. With an empty list,
                // BdsSignLetters keeps whatever data source it already had.
                if (VarDSGlobal.ListSignLetters.Count > 0)
                {
                    BdsSignLetters.DataSource = VarDSGlobal.ListSignLetters;
                }

                // The attachment list is filled from the message dataset just loaded. A failure
                // closes the form before any recipients are drawn.
                if (!ViewFileED(VarDSMessage, lvAttach, out VarErrMes))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    CloseFrm(true);
                    return;
                }

                //розподіл по видах
                TvReciever.Nodes.Clear();

                // A nullable compared with 1 or 5 is false when it is null. The sender is shown
                // instead of recipients when the class or body type is 1, or when either is 5 and
                // the history id differs from the current account. Example: class 5, body type
                // null and a history id unequal to IdAcc take the sender branch. The same values
                // with equal ids fall through to the recipient list.
                if (VarClassMes == 1
                    || VarMesBodyType == 1
                    || (GlobalVariable.IdAcc != VarIdHistMes
                        && (VarClassMes == 5 || VarMesBodyType == 5))
                    )
                {
                    LblReciever.Text = "Відправник";
                    // Adds a single node with id 0, the sender name from the first MesCMS row,
                    // empty name parts and status 5. If MesCMS has no rows, the indexer throws and
                    // the catch closes the form.
                    AddNodeMesRecievers(
                        TvReciever,
                       0,
                       VarDSMessage.MesCMS[0].SenderName,
                       string.Empty,
                       string.Empty,
                       string.Empty,
                       string.Empty,
                       5,
                       out VarErrMes,
                       string.Empty,
                       string.Empty,
                       string.Empty);
                }
                else
                {
                    // A null or empty recipient table leaves the tree empty.
                    if (VarDTableLoadInfAboutReciever != null
                            && VarDTableLoadInfAboutReciever.Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in VarDTableLoadInfAboutReciever.Rows)
                        {
                            // IdAccReciever goes through Convert.ToUInt32, so a DBNull there
                            // throws and ends in the catch. AliasAcc and NameStatusMes are mapped
                            // from DBNull to empty strings, while the other columns are passed on
                            // as raw objects.
                            AddNodeMesRecievers(
                                TvReciever, //Інтерфейс для установки результату
                               Convert.ToUInt32(dr1["IdAccReciever"]), //целочисленный идентификатор в Acc_Reciever
                               dr1["FamilyName"], //фамилия
                               dr1["Name"], //имя
                               dr1["Patronymic"], //отчество
                               dr1["EDRPOU"], //код ЄДРПОУ
                               dr1["FullName"], //Полное наименование организации получателя
                               dr1["IdStatusMes"],//целочисленный код статуса
                               out VarErrMes,  //Ошибка выполнения операции
                               dr1["GuidAcc"].ToString(),
                               (dr1["AliasAcc"] == DBNull.Value
                                    ? string.Empty
                                    : dr1["AliasAcc"]).ToString(),
                                    (dr1["NameStatusMes"] == DBNull.Value
                                        ? string.Empty
                                        : dr1["NameStatusMes"]).ToString()
                           );
                        }
                    }
                }

                TxtInputNumED.Text = VarInputNumED;
                // Both boxes are cleared first and then checked only for stored values 1 or 2. A
                // value of 0, or any other value, leaves them unchecked.
                CbIsDelivOrder.CheckState = CheckState.Unchecked;
                CbIsReadOrder.CheckState = CheckState.Unchecked;

                if (VarIsDelivOrder == 1 || VarIsDelivOrder == 2)
                {
                    CbIsDelivOrder.CheckState = CheckState.Checked;
                }
                if (VarIsReadOrder == 1 || VarIsReadOrder == 2)
                {
                    CbIsReadOrder.CheckState = CheckState.Checked;
                }

                // A null type leaves both the field and the text box unchanged.
                if (VarIdTypeMes != null)
                {
                    this.VarIdTypeMes = VarIdTypeMes;

                    TxtTypeMessage.Text = VarNameTypeMes;
                }
                RtbPostLetters.Text = VarLetters;
                TxtTopic.Text = VarTopic;
                // VarDateClient.Value throws InvalidOperationException when no date was loaded.
                // That lands in the catch below and closes the form.
                DtpDateClient.Value = VarDateClient.Value;

                // Runs only after every control above has been filled.
                if (!MyInitialize(out VarErrMes))
                {
                    GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                    CloseFrm(true);
                }


            }
            catch (Exception ex)
            {
                // This constructor closes through CloseFrm(true) instead of disposing, the same as
                // its other exit paths.
                VarErrMes = "Помилка при ініціалізації ЕД" + Environment.NewLine + ex.Message;

                if (GlobalVariable.VarLog != null)
                {
                    GlobalVariable.VarLog.Log(GlobalFunction.SetLogMesDataBase(VarErrMes, LogLevel.Error,
                        "LoggerGlobalProgram", null));
                }
                GlobalFunction.MessageBoxShow(this, VarErrMes, 300);
                CloseFrm(true);
            }
        }
        #endregion

        #endregion

        #region Private functions

        #region DataSet
        /// <summary>
        /// The history log for this document, created per form. Every constructor passes it to
        /// InsertLogHistED, SignLetters_Select or MyInitializeED, and the view constructor may
        /// replace it with the caller's dataset.
        /// </summary>
        private DSLogHistED VarLogHistED = new DSLogHistED();
        private List<MesLogs> VarListMesLogs = new List<MesLogs>();

        /// <summary>
        /// Інтерфейс для ініціалізації ставка для ЕД
        /// </summary>
        private DSMessage VarDSMessage = new DSMessage();
        /// <summary>
        /// Holds ListSignLetters, which BdsSignLetters binds to once SignLetters_Select or
        /// MyInitializeED has filled it.
        /// </summary>
        private DSGlobal VarDSGlobal = new DSGlobal();

        #endregion

        #region Опікуни для управління формою

        /// <summary>
        /// Інтерфейс операцій для роботи із конвертом ЕД
        /// </summary>
        private IOperationED CvmOED;

        /// <summary>
        /// Обект дерева с информаціей про организацию
        /// </summary>
        private TreeNode VarSelectDirTree;
        #endregion

        /// <summary>
        /// Головний ідентифікатор
        /// </summary>
        private uint? VarIdMesHead;

        /// <summary>
        /// Тип основного повідомлення
        /// </summary>
        private uint? VarIdTypeMes;

        /// <summary>
        /// значення показує що юзер проставив признак - Проверка подписи вложения
        /// 1 - так
        /// 0 - ні
        /// </summary>
        private int IsHashSignLetAtt = 1;


        /// <summary>
        /// Визначає в якому форматі зберегти ЕД
        /// 1 - Тільки архів, 
        /// 2 - Dbf + Архів,
        /// 4 - Все
        /// </summary>
        private int IsTypeSaveED = 1;

        /// <summary>
        /// контейнер для зберігання активних потоків
        /// </summary>
        private List<ThreadRun> ListThread = new List<ThreadRun>();

        /// <summary>
        /// Рядок с переліком організацій-одержувачів
        /// </summary> 
        private string VarListReciever = "";

        /// <summary>
        /// Для видалення IDAccRecieve
        /// </summary>
        private string VarDeleteListIdAccReciever = string.Empty;
        /// <summary>
        /// Для видалення Id-Підписанта провідомлення
        /// </summary>
        private string VarDeleteListIdSignLet = string.Empty;
        /// <summary>
        /// Для видалення GUID-of files
        /// </summary>
        private string VarDeleteListAtGuid = string.Empty;
        #endregion

        #region Controls

        /// <summary>
        /// The container the designer uses for non-visual components. The controls below are
        /// created and laid out by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip TsMainMenu;
        private ToolStripButton TsbMainExit;
        private ToolStripButton TsbMainSend;
        private SplitContainer ScView;
        private TabControl TcView;
        private TabPage TpView1;
        private Button BtnClose;
        private Button BtnSave;
        private ToolStripButton TsbMainSave;
        private OpenFileDialog OfdAtt;
        private ImageList IlStatusMesReciever;
        private SplitContainer ScMainMessage;
        private GroupBox GbSubject;
        private SplitContainer ScTypeMessage;
        /// <summary>
        /// Shows the message type name, taken either from the default lookup or from the loaded
        /// document.
        /// </summary>
        private TextBox TxtTypeMessage;
        private Button BtnTypeMessage;
        private Label LblTypeMessage;
        private SplitContainer ScReciever;
        /// <summary>
        /// Holds either one sender node or one node per recipient, as chosen in the view
        /// constructor.
        /// </summary>
        private TreeView TvReciever;
        private Label LblTopic;
        /// <summary>
        /// Switched to the sender caption when the view shows the sender instead of recipients.
        /// </summary>
        private Label LblReciever;
        /// <summary>
        /// Filled with the topic of the loaded document.
        /// </summary>
        private TextBox TxtTopic;
        private SplitContainer ScBody;
        private GroupBox GbBodyAttachment;
        private GroupBox GbPostLetters;
        /// <summary>
        /// Filled with the letter text of the loaded document.
        /// </summary>
        private RichTextBox RtbPostLetters;
        private SplitContainer ScListAttachment;
        private ToolStrip TsMesAttachments;
        private ToolStripButton TsbSaveMesAttach;
        private ToolStripButton TsbAddMesAttach;
        private ToolStripButton TsbDeleteMesAttach;
        private ToolStrip TsMesReciever;
        private ToolStripButton TsbAddMesReciever;
        private ToolStripButton TsbDeleteMesReciever;
        private TabPage TpbSignLetters;
        private DataGridView DgvSignLetters;
        /// <summary>
        /// Bound by the constructors to VarDSGlobal.ListSignLetters.
        /// </summary>
        private BindingSource BdsSignLetters;
        /// <summary>
        /// Takes its large icons from IconListManager.InstanceList in every constructor. The view
        /// constructor fills it through ViewFileED.
        /// </summary>
        private ListView lvAttach;
        private ImageList ilAttachIcons;
        private ToolStripButton TsbIsVerifSignMes;
        private SplitContainer ScViewDataCertificate;
        private Label LblSubject;
        private TextBox TxtSubject;
        private Label LblSerialNumber;
        private TextBox TxtSerialNumber;
        private Label LblIssuer;
        private TextBox TxtIssuer;
        private TextBox TxtNotBefore;
        private GroupBox GbBetweenCert;
        private Label label9;
        private Label label8;
        private TextBox TxtNotAfter;
        private ContextMenuStrip CmsAtt;
        private ToolStripMenuItem TsmiViewSign;
        /// <summary>
        /// Checked when the stored delivery flag is 1 or 2.
        /// </summary>
        private CheckBox CbIsDelivOrder;
        /// <summary>
        /// Checked when the stored read flag is 1 or 2.
        /// </summary>
        private CheckBox CbIsReadOrder;
        private ToolStripButton TsbReply;
        private ToolStripSeparator toolStripSeparator1;
        private Label LblDateClient;
        /// <summary>
        /// Set from the loaded client date. A missing date makes the view constructor close the
        /// form.
        /// </summary>
        private DateTimePicker DtpDateClient;
        private TabPage TpMesLogs;
        private DataGridView DgvMesLogs;
        private BindingSource BdsMesLogs;
        private DataGridViewTextBoxColumn Date;
        private DataGridViewTextBoxColumn Level;
        private DataGridViewTextBoxColumn Message;
        private DataGridViewTextBoxColumn CallSite;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn MesGuid;
        private DataGridViewTextBoxColumn IdMesHead;
        private TabPage TpHistoryED;
        private DataGridView DgvHistoryED;
        private ToolStripButton TsbForward;
        private FolderBrowserDialog FbdDirSave;
        private ToolStripMenuItem TsmiIsVerifSignAtt;
        private ToolStripMenuItem TsmiSaveMesAttach;
        private Label LblCertBase64;
        private TextBox TxtCertBase64;
        private ToolStripMenuItem TsmiSaveMesAttachED;
        private SplitContainer ScInputNumED;
        /// <summary>
        /// Shows the input number loaded with the document.
        /// </summary>
        private TextBox TxtInputNumED;
        private Button BtnInputNumED;
        private Label LblInputNumED;
        private ContextMenuStrip CmsRecieverResendMessage;
        private ToolStripMenuItem TsmiResendMessage;
        private DataGridViewTextBoxColumn DateLogED;
        private DataGridViewTextBoxColumn MessageLogED;
        private ToolStrip TsSignLetters;
        private ToolStripButton TsbViewCert;
        private ToolStripButton TsbAddSignLetters;
        private ToolStripButton TsbDeleteSignLetters;
        private ToolStripButton TsbCleanseAddCertif;
        private ToolStripButton TsbRedirect;
        private ContextMenuStrip CmsView1;
        private ToolStripMenuItem TsmiViewCertificate;
        private ToolStripDropDownButton TsbEDSaveAsZip;
        private ToolStripMenuItem TsbEDSaveMail;
        private ToolStripMenuItem TsbEDSaveTalvivio;
        private DataGridViewTextBoxColumn IdAutoInc;
        private DataGridViewTextBoxColumn CN;
        private DataGridViewTextBoxColumn SERIALNUMBER;
        private DataGridViewTextBoxColumn Timestamp;
        private DataGridViewTextBoxColumn TimestampLocal;
        private DataGridViewTextBoxColumn StrOCSPStatusCertificate;
        /// <summary>
        /// Hidden by the view constructor unless the selected directory id is "2".
        /// </summary>
        private ToolStripButton TsbPattern;

        #endregion
    }
}
