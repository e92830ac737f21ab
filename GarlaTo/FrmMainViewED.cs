/*
 * Lets the user browse electronic-document packages (ЕД) on disk and act on them. The folder tree
 * is built from the desktop and every drive, and subfolders load lazily on expand. Picking a
 * folder unpacks each matching archive under VarDestDir and adds one row per package to the
 * VarViewInfoED table that backs the grid. Picking a row reads that package's unpacked XML and
 * fills the topic, the text and the attachment list. The attachment menu can then open, save or
 * verify an attachment through the crypto provider that Load creates, and the tree menu creates,
 * renames, deletes and moves folders. Shown builds the tree and reselects the folder last stored
 * in settings, and FormClosed stores the current folder again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DataClasses;
using RenraDex;
using ClientCore;



namespace GarlaTo
{
    /// <summary>
    /// ********************************************  cFrmMainViewED  ******************************************
    /// Назва: Головна форма перегляду ЕД з архіву ЕД, або з буферних папок, на формі:
    ///                         1) головне меню,
    ///                         2) панель управління,
    ///                         3) секція відображення ЕД, та атачменів,
    /// </summary>
    public partial class FrmMainViewED : System.Windows.Forms.Form
    {
        /// <summary>
        /// Путь к папке сохранения 'DefaultPathSaveDM'
        /// </summary>
        private static string _DefaultPathSaveDM = string.Empty;
        /// <summary>
        /// Folder the save dialogs open at. The getter reads it again from the app settings on
        /// every access, so a change made elsewhere is seen at once; the static backing field only
        /// caches the last value read or written.
        /// </summary>
        public static string DefaultPathSaveDM
        {
            get
            {
                try
                {
                    string StrErr = string.Empty;
                    // A failed or throwing read leaves the path empty, and the save handlers then
                    // open the folder dialog at the desktop instead.
                    _DefaultPathSaveDM = GlobalFunction.GetAppSettings("DefaultPathSaveDM", ref StrErr);
                }
                catch
                {
                    _DefaultPathSaveDM = string.Empty;
                }
                return _DefaultPathSaveDM;
            }
            set
            {
                try
                {
                    string StrErr = string.Empty;
                    _DefaultPathSaveDM = value;
                    // Writes the new path through to the settings file straight away, so the next
                    // dialog, even in a later session, starts from the folder chosen last.
                    GlobalFunction.SetAppConfig("DefaultPathSaveDM", _DefaultPathSaveDM, ref StrErr, true);
                }
                catch
                {
                    // If storing the chosen path throws, the code tries once more and stores an
                    // empty path; a failure on that attempt is swallowed, so the setter itself
                    // never throws.
                    try
                    {
                        string StrErr = string.Empty;
                        _DefaultPathSaveDM = string.Empty;
                        GlobalFunction.SetAppConfig("DefaultPathSaveDM", _DefaultPathSaveDM, ref StrErr, true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Сортировка в грид по значению иконок
        /// </summary>
        SortOrder VarSortDgvMain2View1 = SortOrder.Ascending;

        /// <summary>
        /// Операции криптопровайдера
        /// </summary>
        IOperationED MvOED;

        /// <summary>
        /// string - строка ошибки
        /// </summary>
        private string StrErr = string.Empty;

        /// <summary>
        /// Настройки поиска
        /// </summary>
        DSDocMasterSettings DocMasterSettings;

        /// <summary>
        /// Узел дерева, который нужно выбрать после загрузки дерева
        /// </summary>
        private TreeNode SelNod;

        #region Перегруженный конструктор формы


        /// <summary>
        /// int - индекс в таблице VarViewInfoED вывода документа на грид DgvMain2View1.
        /// Необходим для отслеживания обращений к обработчику события действия пользователя
        /// с формой gDgvMain2View1.
        /// </summary>
        private int VarIndex = -1;

        /// <summary>
        /// string - путь к папке в котором находятся пакеты ЕД
        /// </summary>
        private string VarPathRepoz = "./";

        /// <summary>
        /// DataTable - хранит все данные формы перегляду ЕД
        /// </summary>
        private DataTable VarViewInfoED = new DataTable(); 

        /// <summary>
        /// Путь к временной папке распаковки ЕД
        /// </summary>
        private string VarDestDir = (Application.StartupPath + "\\" + "TempViewED" + "\\");

        /// <summary>
        /// Не дает воспринять гавнюк-дизайнер, и соответственно выкидывает ошибки идиотские
        /// </summary>
        bool IsAccessStart = false;

        /// <summary>
        /// string - имя корневого узла
        /// </summary>
        private string VarNameRootNod = "Архів ЕД";

        /// <summary>
        /// Полный путь к папке которую выбрали в дереве последней
        /// </summary>
        private string VarSelectFullPathDirRepozitar = string.Empty;

        /// <summary>
        /// Конструктор класа
        /// </summary>
        /// <param name="VarPathRepoz">string - путь к папке в котором будут
        /// находиться вновь созданные пакеты ЕД</param>
        public FrmMainViewED(string VarPathRepoz = "./")
        {
            // Must come first, because every later step in the constructor reads or changes
            // designer-created controls such as DgvMain2View1 and TstbFiltr.
            InitializeComponent(); //Зугрузка формы

            //Ікнорки с жестким диском, сидюком...
            lvAttaches.LargeImageList = DataClasses.IconHelper.IconListManager.InstanceList;
            // Mono sizes a ToolStripTextBox by its text (empty: no width); the search box keeps its designed width.
            TstbFiltr.TextBox.MinimumSize = TstbFiltr.TextBox.MaximumSize = new System.Drawing.Size(150, 0);

            //Формируем структуру даних для отображения документов на поверхности DataGridView
            #region формування структури данних (таблиці)

            //формирование структуры таблици соответствует колоном в гриде на main2
            VarViewInfoED.Columns.Add("SortImageStatusED", typeof(int));
            // The table columns mirror the grid's columns by name. ImageStatusED holds the Image
            // object itself, SortImageStatusED holds the int key used to sort by status, and the
            // id columns are UInt32 so they take the values copied from the package's MessageHead
            // row.
            VarViewInfoED.Columns.Add("ImageStatusED", typeof(System.Object));
            VarViewInfoED.Columns.Add("StrReciever", typeof(System.String));
            VarViewInfoED.Columns.Add("StrSender", typeof(System.String));
            VarViewInfoED.Columns.Add("Topic", typeof(System.String));
            VarViewInfoED.Columns.Add("DateClient", typeof(System.DateTime));
            VarViewInfoED.Columns.Add("NameTypeMes", typeof(System.String));
            VarViewInfoED.Columns.Add("DateServer", typeof(System.DateTime));
            VarViewInfoED.Columns.Add("MesGuid", typeof(System.String));
            VarViewInfoED.Columns.Add("IsReadMes", typeof(System.Int32));
            VarViewInfoED.Columns.Add("MessageCMS", typeof(System.Object));
            VarViewInfoED.Columns.Add("IdMesHead", typeof(System.UInt32));
            VarViewInfoED.Columns.Add("IdTypeMes", typeof(System.UInt32));
            VarViewInfoED.Columns.Add("IdDirTree", typeof(System.UInt32));
            VarViewInfoED.Columns.Add("PostLetters", typeof(System.String));
            VarViewInfoED.Columns.Add("IdParentRef", typeof(System.UInt32));
            VarViewInfoED.Columns.Add("IdGlobalRef", typeof(System.UInt32));
            VarViewInfoED.Columns.Add("TempMesDirName", typeof(System.String));
            VarViewInfoED.Columns.Add("FullPathBetm", typeof(System.String));

            // Marks the empty schema as the baseline before any row is added.
            VarViewInfoED.AcceptChanges();

            //привязываем столбци гридв к таблице данных
            DgvMain2View1.Columns["SortImageStatusED"].DataPropertyName = "SortImageStatusED";
            // The designer turns AutoGenerateColumns off, so only the columns mapped here show
            // table data. ColTvBodyAttachment gets no DataPropertyName, so that grid column stays
            // empty.
            DgvMain2View1.Columns["ImageStatusED"].DataPropertyName = "ImageStatusED";
            DgvMain2View1.Columns["StrReciever"].DataPropertyName = "StrReciever";
            DgvMain2View1.Columns["StrSender"].DataPropertyName = "StrSender";
            DgvMain2View1.Columns["Topic"].DataPropertyName = "Topic";
            DgvMain2View1.Columns["DateClient"].DataPropertyName = "DateClient";
            DgvMain2View1.Columns["NameTypeMes"].DataPropertyName = "NameTypeMes";
            DgvMain2View1.Columns["DateServer"].DataPropertyName = "DateServer";
            DgvMain2View1.Columns["MesGuid"].DataPropertyName = "MesGuid";
            DgvMain2View1.Columns["IsReadMes"].DataPropertyName = "IsReadMes";
            DgvMain2View1.Columns["MessageCMS"].DataPropertyName = "MessageCMS";
            DgvMain2View1.Columns["IdMesHead"].DataPropertyName = "IdMesHead";
            DgvMain2View1.Columns["IdTypeMes"].DataPropertyName = "IdTypeMes";
            DgvMain2View1.Columns["IdDirTree"].DataPropertyName = "IdDirTree";
            DgvMain2View1.Columns["PostLetters"].DataPropertyName = "PostLetters";
            DgvMain2View1.Columns["IdParentRef"].DataPropertyName = "IdParentRef";
            DgvMain2View1.Columns["IdGlobalRef"].DataPropertyName = "IdGlobalRef";
            DgvMain2View1.Columns["TempMesDirName"].DataPropertyName = "TempMesDirName";
            DgvMain2View1.Columns["FullPathBetm"].DataPropertyName = "FullPathBetm";
            #endregion
            // The parameter has the same name as the field, so the field has to be named through
            // this.
            this.VarPathRepoz = VarPathRepoz;
            //привязываем источник данных грида к таблице данных
            BdsMain2View1.DataSource = VarViewInfoED;

            //читаем путь к последней выбранной папке
            VarSelectFullPathDirRepozitar = GlobalFunction.GetAppSettings("SelectFullPathDirRepozitar", ref StrErr);
            // делаем видимой или невидимой колонку GUID
            if (GlobalFunction.GetAppSettings("IsViewGUID", ref StrErr) == "1")
            {
                // Only the exact setting value "1" shows the GUID column; any other value, or a
                // missing setting, hides it. The check runs once here, which is why changed
                // settings need a restart.
                DgvMain2View1.Columns["MesGuid"].Visible = true;
            }
            else
            {
                DgvMain2View1.Columns["MesGuid"].Visible = false;
            }
            // делаем видимой или невидимой колонку пути архива ЕД
            if (GlobalFunction.GetAppSettings("IsFullPathBetm", ref StrErr) == "1")
            {
                // Same rule for the archive-path column: "1" shows it and anything else hides it.
                DgvMain2View1.Columns["FullPathBetm"].Visible = true;
            }
            else
            {
                DgvMain2View1.Columns["FullPathBetm"].Visible = false;
            }
        }
        #endregion

        #region Event (формы, грида, мени, доп. тулзы)

        /// <summary>
        /// Adds one node per readable subfolder of VarSubDirs under VarNodeToAddTo. Folders on the
        /// way to the saved selection are filled recursively and expanded; every other folder with
        /// children gets a single blank child, so the tree draws an expander without reading
        /// deeper. The node matching the saved path comes back through VarSelNod.
        /// </summary>
        private static void GetDirectories(DirectoryInfo[] VarSubDirs,
                TreeNode VarNodeToAddTo, string VarSelectFullPathDirRepozitar,
            ref TreeNode VarSelNod)
        {
            // A null array or a null parent node adds nothing and leaves VarSelNod unchanged.
            if ((VarSubDirs == null) || (VarNodeToAddTo == null)) return;
            TreeNode VarAddedNode = null;
            DirectoryInfo[] VarSubSubDirs = null;
            // Add SubDirectories
            foreach (DirectoryInfo VarSubDir in VarSubDirs)
            {
                // Only a folder whose attributes are exactly Directory, Hidden and System together
                // is skipped; a folder with just Hidden, or with an extra flag such as ReadOnly,
                // is still listed.
                if (VarSubDir.Attributes !=
                    (FileAttributes.Directory | FileAttributes.Hidden | FileAttributes.System))
                {
                    VarAddedNode = new TreeNode(VarSubDir.Name, 0, 0);
                    VarAddedNode.Tag = VarSubDir;
                    VarAddedNode.ImageKey = "folder";
                    try
                    {
                        // Reading the children also probes access. If it throws, for example on a
                        // folder the user may not list, the folder is left out of the tree rather
                        // than shown as a node that fails later.
                        VarSubSubDirs = VarSubDir.GetDirectories();
                    }
                    catch
                    {
                        continue;
                    }
                    // The node is added to its parent before any recursion, so the Parent chain
                    // that is walked below already reaches up to this node's ancestors.
                    VarNodeToAddTo.Nodes.Add(VarAddedNode);
                    // The trailing separator keeps "C:\Doc" from matching a saved path of
                    // "C:\Docs\...". Only real ancestors, or the folder itself, of the saved
                    // selection are expanded eagerly.
                    if (VarSelectFullPathDirRepozitar.Contains(VarSubDir.FullName + Path.DirectorySeparatorChar))
                    {

                        if (VarSubDir.FullName + Path.DirectorySeparatorChar !=
                                VarSelectFullPathDirRepozitar)
                        {
                            // Example: with a saved path of "C:\Docs\In\", the folder C:\Docs
                            // yields "C:\Docs\", which the saved path contains but does not equal,
                            // so its own subfolders are read at once and the walk goes one level
                            // deeper.
                            GetDirectories(new DirectoryInfo(VarSubDir.FullName + "\\")
                                .GetDirectories(), VarAddedNode, VarSelectFullPathDirRepozitar,
                                ref VarSelNod);
                        }
                        if (VarSubDir.FullName + Path.DirectorySeparatorChar ==
                                VarSelectFullPathDirRepozitar)
                        {
                            // The node is the saved folder itself, so every ancestor is expanded
                            // and the folder is visible when the tree appears. A node with no
                            // parent yet, a direct child of a drive or desktop node still being
                            // built, is expanded on its own.
                            TreeNode VarParentNode = VarAddedNode;
                            if (VarParentNode.Parent == null) { VarParentNode.Expand(); }
                            while (VarParentNode.Parent != null)
                            {
                                VarParentNode = VarParentNode.Parent;
                                VarParentNode.Expand();
                            }
                            VarSelNod = VarAddedNode;
                            if ((VarSubSubDirs != null) && (VarSubSubDirs.Length != 0))
                            {
                                // The saved folder's children are not read now. A blank child is
                                // added instead, so that it can be expanded later through
                                // CheckNodExpandedTreeView.
                                VarAddedNode.Nodes.Add("");
                            }
                        }
                    }
                    else
                    {
                        if ((VarSubSubDirs != null) && (VarSubSubDirs.Length != 0))
                        {
                            // Placeholder for a folder off the saved path.
                            // CheckNodExpandedTreeView replaces it with real children when the
                            // user first expands the node.
                            VarAddedNode.Nodes.Add("");
                        }
                    }
                }
            }
        }

        private void TsmiExitProgram_Click(object sender, System.EventArgs e)
        {
            // Closing raises FormClosed, which stores the selected folder and disposes the form;
            // this Dispose call follows on the same object.
            Close(); //закриваем текущую форму
            Dispose(); //вычищаем всю память
        }


        /// <summary>
        /// Метод получения поля при выборе поиска по нескольким полям
        /// </summary>
        public bool FindSettingsGetValue(DSDocMasterSettings VarDSDocMasterSettings, string VarNameColumn)
        {
            // Reads one boolean switch from the first FindSettings row. The lookup runs only when
            // the settings set exists, has tables, has a row and has a column of that name.
            if ((VarDSDocMasterSettings != null) && (VarDSDocMasterSettings.Tables.Count > 0) &&
                (VarDSDocMasterSettings.FindSettings.Count > 0) &&
                (VarDSDocMasterSettings.FindSettings.Columns.Contains(VarNameColumn)))
            {
                // A boxed bool passes the bool? test while DBNull does not, so an unset cell falls
                // through to the default.
                if ((VarDSDocMasterSettings.FindSettings[0][VarNameColumn] is bool?))
                {
                    return System.Convert.ToBoolean(VarDSDocMasterSettings.FindSettings[0][VarNameColumn]);
                }
            }
            // Missing settings, a missing column or a null cell all count as "search this field",
            // so with no settings saved the filter searches every field.
            return true;
        }

        /// <summary>
        /// Метод поиска ЕД по фильтру
        /// </summary>
        /// <param name="VarDSViewED">ЕД</param>
        /// <param name="VarFindAllColumn">Составной фильт</param>
        bool FindED(DSViewED VarDSViewED, DSDocMasterSettings VarDSDocMasterSettings, string VarFindAllColumn)
        {
            // Reports whether any MessageHead row of one unpacked package matches the filter text
            // in any field the settings enable. Every comparison is a case-insensitive substring
            // test, and the first hit returns true. With blank filter text no field gets a search
            // value, so nothing is compared and the method returns false.
            try
            {
                string VarTopic = null;
                string VarMesGuid = null;
                string VarNameTypeMes = null;
                string VarPostLetters = null;
                string VarNameFile = null;
                string VarAtGuid = null;
                string VarGuidAcc1 = null;
                string VarGuidAcc2 = null;

                //заповнення параметрів поиска значеннями признаков та сокращение до необходимых
                if (!string.IsNullOrWhiteSpace(VarFindAllColumn))
                {
                    //заповнення параметрів поиска значеннями признаков
                    if (string.IsNullOrWhiteSpace(VarTopic) && FindSettingsGetValue(VarDSDocMasterSettings, "IsTopic"))
                    {
                        // Each enabled field gets the same filter text. A field whose switch is
                        // false stays null, and its block below is skipped.
                        VarTopic = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarMesGuid) && FindSettingsGetValue(VarDSDocMasterSettings, "IsMesGuid"))
                    {
                        VarMesGuid = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarNameTypeMes) && FindSettingsGetValue(VarDSDocMasterSettings, "IsNameTypeMes"))
                    {
                        VarNameTypeMes = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarPostLetters) && FindSettingsGetValue(VarDSDocMasterSettings, "IsPostLetters"))
                    {
                        VarPostLetters = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarNameFile) && FindSettingsGetValue(VarDSDocMasterSettings, "IsNameFile"))
                    {
                        VarNameFile = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarAtGuid) && FindSettingsGetValue(VarDSDocMasterSettings, "IsAtGuid"))
                    {
                        VarAtGuid = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarGuidAcc1) && FindSettingsGetValue(VarDSDocMasterSettings, "IsAccSender"))
                    {
                        VarGuidAcc1 = VarFindAllColumn;
                    }
                    if (string.IsNullOrWhiteSpace(VarGuidAcc2) && FindSettingsGetValue(VarDSDocMasterSettings, "IsAccRecipient"))
                    {
                        VarGuidAcc2 = VarFindAllColumn;
                    }
                }

                //перевірка наявності структури ЕД
                if (VarDSViewED == null || (VarDSViewED.Tables.Count < 1)) return false;

                //основной цыкл
                foreach (DSViewED.MessageHeadRow VarRow in VarDSViewED.MessageHead)
                {
                    //Поиск по всем полям
                    #region Поиск по всем полям
                    //Поиск по Заголовку письма
                    if (!VarRow.IsTopicNull() && !string.IsNullOrWhiteSpace(VarTopic))
                    {
                        // Both sides are lower-cased before Contains, so a filter of "акт" matches
                        // a topic of "Акт звірки".
                        if (VarRow.Topic.ToLower().Contains(VarTopic.ToLower())) return true;
                    }
                    //Поиск по Идентификатору письма
                    if (!VarRow.IsMesGuidNull() && !string.IsNullOrWhiteSpace(VarMesGuid))
                    {
                        if (VarRow.MesGuid.ToLower().Contains(VarMesGuid.ToLower())) return true;
                    }
                    //Поиск по Типу письма
                    if (!VarRow.IsIdTypeMesNull() && !string.IsNullOrWhiteSpace(VarNameTypeMes))
                    {
                        // The type name is not stored on MessageHead, so the TypeMessage row with
                        // the same IdTypeMes is looked up and its NameTypeMes is compared.
                        foreach (DSViewED.TypeMessageRow TypeRow in VarDSViewED.TypeMessage)
                        {
                            if (TypeRow.IdTypeMes == VarRow.IdTypeMes)
                            {
                                if (TypeRow.NameTypeMes.ToLower().Contains(VarNameTypeMes.ToLower())) return true;
                            }
                        }
                    }
                    //Поиск по Тексту письма
                    if (!VarRow.IsPostLettersNull() && !string.IsNullOrWhiteSpace(VarPostLetters))
                    {
                        if (VarRow.PostLetters.ToLower().Contains(VarPostLetters.ToLower())) return true;
                    }
                    //Поиск по Имени файла приложения
                    if (!VarRow.IsIdMesHeadNull() && !string.IsNullOrWhiteSpace(VarNameFile))
                    {
                        // Every attachment row with this message's IdMesHead is checked by file
                        // name; the next block does the same with the attachment GUID.
                        foreach (DSViewED.AttachmentsRow AttRow in VarDSViewED.Attachments)
                        {
                            if (AttRow.IdMesHead == VarRow.IdMesHead)
                            {
                                if (AttRow.NameFile.ToLower().Contains(VarNameFile.ToLower())) return true;
                            }
                        }
                    }
                    //Поиск в Идентификаторе файла приложения
                    if (!VarRow.IsIdMesHeadNull() && !string.IsNullOrWhiteSpace(VarAtGuid))
                    {
                        foreach (DSViewED.AttachmentsRow AttRow in VarDSViewED.Attachments)
                        {
                            if (AttRow.IdMesHead == VarRow.IdMesHead)
                            {
                                if (AttRow.AtGuid.ToLower().Contains(VarAtGuid.ToLower())) return true;
                            }
                        }
                    }
                    //Поиск по Сведениям об отправителе письма
                    if (!VarRow.IsIdAccSenderNull() && !string.IsNullOrWhiteSpace(VarGuidAcc1))
                    {
                        // The sender is matched through its Account row: first the account GUID,
                        // then the linked Agent's full name, short name and EDRPOU, and then the
                        // linked person's full name or person GUID.
                        foreach (DSViewED.AccountRow AccRow1 in VarDSViewED.Account)
                        {
                            if (AccRow1.IdAcc == VarRow.IdAccSender)
                            {
                                if (AccRow1.GuidAcc.ToLower().Contains(VarGuidAcc1.ToLower())) return true;
                                if (!AccRow1.IsIdAgNull())
                                {
                                    foreach (DSViewED.AgentRow AgRow in VarDSViewED.Agent)
                                    {
                                        if (!AgRow.IsIdAgNull() && AccRow1.IdAg == AgRow.IdAg)
                                        {
                                            if (AgRow.FullName.ToLower().Contains(VarGuidAcc1.ToLower()) ||
                                                AgRow.ShortName.ToLower().Contains(VarGuidAcc1.ToLower()) ||
                                                AgRow.EDRPOU.ToLower().Contains(VarGuidAcc1.ToLower())) return true;
                                        }
                                    }
                                }
                                if (!AccRow1.IsIdPerNull())
                                {
                                    foreach (DSViewED.PersonsRow PersRow in VarDSViewED.Persons)
                                    {
                                        if (!PersRow.IsIdPerNull() && AccRow1.IdPer == PersRow.IdPer)
                                        {
                                            // The person's name is put together as family name,
                                            // then " " and the first name, then " " and the
                                            // patronymic, leaving out null parts. A filter of
                                            // "ivan" matches "Petrenko Ivan Olehovych" as well as
                                            // a family name alone.
                                            if ((((PersRow.IsFamilyNameNull()) ? string.Empty : (PersRow.FamilyName)) +
                                                ((PersRow.IsNameNull()) ? string.Empty : (" " + PersRow.Name)) +
                                                ((PersRow.IsPatronymicNull()) ? string.Empty : (" " + PersRow.Patronymic))).ToLower().Contains(VarGuidAcc1.ToLower()) ||
                                                PersRow.GuidPer.ToLower().Contains(VarGuidAcc1.ToLower())) return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //Поиск по Сведениям о получателях письма
                    if (!VarRow.IsIdMesHeadNull() && !string.IsNullOrWhiteSpace(VarGuidAcc2))
                    {
                        // Recipients are reached through MesRecievers rows with this IdMesHead,
                        // and each recipient account is then checked with the same chain as the
                        // sender.
                        foreach (DSViewED.MesRecieversRow MesRec in VarDSViewED.MesRecievers)
                        {
                            if (MesRec.IdMesHead == VarRow.IdMesHead)
                            {
                                foreach (DSViewED.AccountRow AccRow2 in VarDSViewED.Account)
                                {
                                    if (AccRow2.IdAcc == MesRec.IdAccReciever)
                                    {
                                        if (AccRow2.GuidAcc.ToLower().Contains(VarGuidAcc2.ToLower())) return true;
                                        if (!AccRow2.IsIdAgNull())
                                        {
                                            foreach (DSViewED.AgentRow AgRow in VarDSViewED.Agent)
                                            {
                                                if (!AgRow.IsIdAgNull() && AccRow2.IdAg == AgRow.IdAg)
                                                {
                                                    if (AgRow.FullName.ToLower().Contains(VarGuidAcc2.ToLower()) ||
                                                        AgRow.ShortName.ToLower().Contains(VarGuidAcc2.ToLower()) ||
                                                        AgRow.EDRPOU.ToLower().Contains(VarGuidAcc2.ToLower())) return true;
                                                }
                                            }
                                        }
                                        if (!AccRow2.IsIdPerNull())
                                        {
                                            foreach (DSViewED.PersonsRow PersRow in VarDSViewED.Persons)
                                            {
                                                if (!PersRow.IsIdPerNull() && AccRow2.IdPer == PersRow.IdPer)
                                                {
                                                    if ((((PersRow.IsFamilyNameNull()) ? string.Empty : (PersRow.FamilyName)) +
                                                        ((PersRow.IsNameNull()) ? string.Empty : (" " + PersRow.Name)) +
                                                        ((PersRow.IsPatronymicNull()) ? string.Empty : (" " + PersRow.Patronymic))).ToLower().Contains(VarGuidAcc2.ToLower()) ||
                                                        PersRow.GuidPer.ToLower().Contains(VarGuidAcc2.ToLower())) return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception during the search is shown to the user, and the package counts as
                // not matching.
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
            // Reached when no enabled field of any MessageHead row matched.
            return false;
        }

        /// <summary>
        /// Метод выборки и загрузки данных
        /// </summary>
        /// <param name="VarSelectedNod">выбранная нода</param>
        /// <param name="VarIsViewError">выводить сообщение об ошибках если нестся "нет файлов в папке"</param>
        private void LoadED(TreeNode VarSelectedNod, bool VarIsViewError, SearchOption VarSO = SearchOption.TopDirectoryOnly,
            bool VarIsAccess = false, string VarFiltrFind = "")
        {
            // Fills the grid from the folder on the selected node. Each archive with the package
            // extension is unpacked into VarDestDir under its own file name, filtered by TstbFiltr
            // if it has text, and turned into one table row. The first selected row's attachments
            // then load. VarSO chooses between the folder alone and the folder with all its
            // subfolders.
            try
            {
                //Чистим интерфейс
                ClearDataInterface(false, VarIsAccess);
                //Читаем структуру
                if (VarSelectedNod.Tag is DirectoryInfo)
                {
                    //Узнаем путь к папке
                    DirectoryInfo VarDirInfo = (DirectoryInfo)VarSelectedNod.Tag;
                    //чистим секции приложения программы
                    VarViewInfoED.Clear();
                    // VarIndex is reset together with the table, so the first row selected
                    // afterwards is never mistaken for the one already shown.
                    VarIndex = -1;
                    try
                    {
                        // A folder that has vanished since the tree was built leaves the cleared,
                        // empty grid.
                        if (!System.IO.Directory.Exists(VarDirInfo.FullName)) { return; }
                    }
                    catch (Exception ex)
                    {
                        GlobalFunction.MessageBoxShow(this, ex.Message);
                    }
                    // The search depth comes from VarSO: TopDirectoryOnly when browsing, and
                    // AllDirectories from the search button, which passes over subfolders it may
                    // not read.
                    foreach (FileInfo VarFileInfo in GetFilesAccessible(VarDirInfo, "*" + GlobalVariable.ExtenFileZipED, VarSO))
                    {
                        try
                        {
                            //Если ЕД нормально считан с диска
                            DSViewED VarDS = null;
                            // Each archive goes into its own subfolder named after the archive
                            // without its extension, for example "pkg01" for "pkg01" plus the
                            // package extension. That name is saved in TempMesDirName, and the
                            // later handlers use it to find the unpacked XML again.
                            if (FrmViewED.DeCompressIonic(VarFileInfo.FullName,
                                VarDestDir + Path.GetFileNameWithoutExtension(VarFileInfo.FullName),
                                out StrErr, ref VarDS, GlobalVariable.ExtemZipFileSource, ""))
                            {
                                //Делаем поиск по всем таблицам ЕД
                                if (!string.IsNullOrWhiteSpace(TstbFiltr.Text.Trim()) &&
                                    !FindED(VarDS, DocMasterSettings, TstbFiltr.Text.Trim()))
                                {
                                    // Packages that fail the filter are skipped before any row is
                                    // created, so the grid lists only matches.
                                    continue;
                                }
                                //Находим секцию даних формы "Заголовок сообщения"
                                int VarMainInd = ((DataSet)VarDS).Tables.IndexOf(@"MessageHead");
                                // A package whose MessageHead table is missing or empty adds no
                                // row.
                                if (VarMainInd >= 0 && (VarDS.Tables[VarMainInd].Rows.Count > 0))
                                {
                                    //Создаем новую строку для темы
                                    DataRow VarDR = VarViewInfoED.NewRow();
                                    // The row goes into the bound table before its cells are
                                    // filled. That is why BdsMain2View1.Count already counts it
                                    // when it is checked below.
                                    VarViewInfoED.Rows.Add(VarDR);
                                    //Выбираем получателей ЕД
                                    DataRow[] VarSD = ((DataSet)VarDS).Tables[@"MesRecievers"].Select(@"IdMesHead = " + VarDS.Tables[VarMainInd].Rows[0]["IdMesHead"].ToString());
                                    //Цель: заполнить соответствующую информацию (Иконка) для статуса письма
                                    if (VarSD != null && VarSD.Length >= 1 && VarSD[0]["IdStatusMes"] != System.DBNull.Value)
                                    {
                                        // Only the first MesRecievers row of the message sets the
                                        // icon and its sort key. Example: status 2 gives image 1
                                        // and key 2. Status 4 also gives image 1 but key 1, so it
                                        // sorts with status 1.
                                        switch (Convert.ToInt32(VarSD[0]["IdStatusMes"].ToString()))
                                        {
                                            //(1, 'Письмо відправлено'),
                                            case 1:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[7];
                                                VarDR["SortImageStatusED"] = 1;
                                                break;
                                            //(2, 'Отримане одержувачем'),
                                            case 2:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[1];
                                                VarDR["SortImageStatusED"] = 2;
                                                break;
                                            //(3, 'Прочитане одержувачем'),
                                            case 3:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[8];
                                                VarDR["SortImageStatusED"] = 3;
                                                break;
                                            //(4, 'Відповідь відправлена'),
                                            case 4:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[1];
                                                VarDR["SortImageStatusED"] = 1;
                                                break;
                                            //(5, 'Переуказане'),
                                            case 5:
                                                // Status 5 compares the message's own IdAcc with the
                                                // first recipient's account. Equal ids give image 4
                                                // and key 4, different ids give image 5 and key 5.
                                                // If either id is null, both columns stay DBNull.
                                                if (VarSD[0]["IdAccReciever"] != System.DBNull.Value &&
                                                        VarDS.Tables[VarMainInd].Rows[0]["IdAcc"] != DBNull.Value)
                                                {
                                                    if (Convert.ToUInt32(VarDS.Tables[VarMainInd].Rows[0]["IdAcc"]) ==
                                                            Convert.ToUInt32(VarSD[0]["IdAccReciever"]))
                                                    {
                                                        VarDR["ImageStatusED"] = IlStatusMesReciever.Images[4];
                                                        VarDR["SortImageStatusED"] = 4;
                                                    }
                                                    else
                                                    {
                                                        VarDR["ImageStatusED"] = IlStatusMesReciever.Images[5];
                                                        VarDR["SortImageStatusED"] = 5;
                                                    }
                                                }
                                                break;
                                            //(6, 'Виконано запит одержувача'),
                                            case 6:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[3];
                                                VarDR["SortImageStatusED"] = 6;
                                                break;
                                            //(7, 'Лист видалено');
                                            case 7:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[6];
                                                VarDR["SortImageStatusED"] = 7;
                                                break;
                                            // Any status code outside 1 to 7 gets image 3 with key
                                            // 3, the same key as status 3 even though status 3
                                            // shows image 8.
                                            default:
                                                VarDR["ImageStatusED"] = IlStatusMesReciever.Images[3];
                                                VarDR["SortImageStatusED"] = 3;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // No recipient row, or a recipient row with a null status,
                                        // is shown like an unknown status: image 3, key 3.
                                        VarDR["ImageStatusED"] = IlStatusMesReciever.Images[3];
                                        VarDR["SortImageStatusED"] = 3;
                                    }
                                    // TempMesDirName and FullPathBetm tie the grid row back to its
                                    // unpacked folder and its archive. Every later handler builds
                                    // its paths from these two cells.
                                    VarDR["TempMesDirName"] = Path.GetFileNameWithoutExtension(VarFileInfo.FullName);
                                    VarDR["FullPathBetm"] = VarFileInfo.FullName;
                                    //Цель: заполнить соответствующую информацию (список) получателей письма
                                    System.Collections.Generic.List<string> myCharSet1 = new System.Collections.Generic.List<string>();
                                    myCharSet1.Add("'");
                                    myCharSet1.Add("\"");
                                    myCharSet1.Add("«");
                                    myCharSet1.Add("»");
                                    string VarStrRecievers = string.Empty;
                                    // Each recipient is resolved through Account to Persons first,
                                    // and to Agent only when no single person matches. Every
                                    // resolved name is passed to ReturnFullNameAcc with "; " and
                                    // the quote-character list, and the results are concatenated.
                                    foreach (System.Data.DataRow VarOneRow in ((System.Data.DataSet)VarDS).Tables["MesRecievers"].Rows)
                                    {
                                        // An account lookup, or its person's (else its legal
                                        // entity's, Agent) lookup, that returns zero rows, or
                                        // more than one, adds nothing to the name list.
                                        System.Data.DataRow[] VarAccountRow = ((System.Data.DataSet)VarDS).Tables["Account"].Select("IdAcc = " + VarOneRow["IdAccReciever"].ToString());
                                        if (VarAccountRow != null && VarAccountRow.Length == 1)
                                        {
                                            System.Data.DataRow[] VarPersonsRow = ((System.Data.DataSet)VarDS).Tables["Persons"].Select("IdPer = " + GlobalFunction.IsValue(VarAccountRow[0]["IdPer"], 0));
                                            System.Data.DataRow[] VarAgentRow = ((System.Data.DataSet)VarDS).Tables["Agent"].Select("IdAg = " + GlobalFunction.IsValue(VarAccountRow[0]["IdAg"], 0));
                                            if (VarPersonsRow != null && VarPersonsRow.Length == 1)
                                            {
                                                VarStrRecievers += GlobalFunction.ReturnFullNameAcc(null, null, null,
                                                    VarPersonsRow[0]["FamilyName"], VarPersonsRow[0]["Name"],
                                                    VarPersonsRow[0]["Patronymic"], "; ", null, myCharSet1);
                                            }
                                            else if (VarAgentRow.Length == 1)
                                            {
                                                VarStrRecievers += GlobalFunction.ReturnFullNameAcc(VarAgentRow[0]["EDRPOU"], VarAgentRow[0]["FullName"], null,
                                                    null, null, null, "; ", null, myCharSet1);
                                            }
                                        }
                                    }
                                    VarDR["StrReciever"] = VarStrRecievers;
                                    //Цель: заполнить соответствующую информацию (список) отправителя письма
                                    System.Collections.Generic.List<string> myCharSet2 = new System.Collections.Generic.List<string>();
                                    myCharSet2.Add("'");
                                    myCharSet2.Add("\"");
                                    myCharSet2.Add("«");
                                    myCharSet2.Add("»");
                                    string VarStrSender = string.Empty;
                                    // The sender string is built the same way from IdAccSender,
                                    // over every MessageHead row of the package.
                                    foreach (System.Data.DataRow VarOneRow in ((System.Data.DataSet)VarDS).Tables["MessageHead"].Rows)
                                    {
                                        System.Data.DataRow[] VarAccountRow = ((System.Data.DataSet)VarDS).Tables["Account"].Select("IdAcc = " + VarOneRow["IdAccSender"].ToString());
                                        if (VarAccountRow != null && VarAccountRow.Length == 1)
                                        {
                                            System.Data.DataRow[] VarPersonsRow = ((System.Data.DataSet)VarDS).Tables["Persons"].Select("IdPer = " + GlobalFunction.IsValue(VarAccountRow[0]["IdPer"], 0));
                                            System.Data.DataRow[] VarAgentRow = ((System.Data.DataSet)VarDS).Tables["Agent"].Select("IdAg = " + GlobalFunction.IsValue(VarAccountRow[0]["IdAg"], 0));
                                            if (VarPersonsRow != null && VarPersonsRow.Length == 1)
                                            {
                                                VarStrSender += GlobalFunction.ReturnFullNameAcc(null, null, null,
                                                    VarPersonsRow[0]["FamilyName"], VarPersonsRow[0]["Name"],
                                                    VarPersonsRow[0]["Patronymic"], "; ", null, myCharSet2);
                                            }
                                            else if (VarAgentRow.Length == 1)
                                            {
                                                VarStrSender += GlobalFunction.ReturnFullNameAcc(VarAgentRow[0]["EDRPOU"], VarAgentRow[0]["FullName"], null,
                                                    null, null, null, "; ", null, myCharSet2);
                                            }
                                        }
                                    }
                                    VarDR["StrSender"] = VarStrSender;
                                    VarDR["Topic"] = (VarDS.Tables[VarMainInd].Rows[0]["Topic"]);
                                    // While the grid holds only this one row, its topic also fills
                                    // RtbTopic, so the first package's topic shows without a
                                    // click.
                                    if (BdsMain2View1.Count == 1 && VarDR["Topic"] != System.DBNull.Value)
                                    {
                                        RtbTopic.Text = VarDR["Topic"].ToString();
                                    }
                                    VarDR["DateClient"] = VarDS.Tables[VarMainInd].Rows[0]["DateClient"];
                                    //Цель: заполнить соответствующую информацию (назния) типа письма
                                    System.Data.DataRow[] VarMessage = ((DataSet)VarDS).Tables["TypeMessage"].Select("IdTypeMes = " + VarDS.Tables[VarMainInd].Rows[0]["IdTypeMes"].ToString());
                                    // The type name is filled only when exactly one TypeMessage
                                    // row has the message's IdTypeMes; otherwise the cell stays
                                    // DBNull.
                                    if (VarMessage != null && VarMessage.Length == 1)
                                    {
                                        VarDR["NameTypeMes"] = VarMessage[0]["NameTypeMes"].ToString();
                                    }
                                    VarDR["DateServer"] = VarDS.Tables[VarMainInd].Rows[0]["DateServer"];
                                    VarDR["MesGuid"] = VarDS.Tables[VarMainInd].Rows[0]["MesGuid"];
                                    VarDR["IsReadMes"] = VarDS.Tables[VarMainInd].Rows[0]["IsReadMes"];
                                    VarDR["MessageCMS"] = VarDS.Tables[VarMainInd].Rows[0]["MessageCMS"];
                                    VarDR["IdMesHead"] = VarDS.Tables[VarMainInd].Rows[0]["IdMesHead"];
                                    VarDR["IdTypeMes"] = VarDS.Tables[VarMainInd].Rows[0]["IdTypeMes"];
                                    VarDR["IdDirTree"] = VarDS.Tables[VarMainInd].Rows[0]["IdDirTree"];
                                    VarDR["PostLetters"] = VarDS.Tables[VarMainInd].Rows[0]["PostLetters"];
                                    if (BdsMain2View1.Count == 1 && VarDR["PostLetters"] != System.DBNull.Value)
                                    {
                                        RtbPostLetters.Text = VarDR["PostLetters"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                GlobalFunction.MessageBoxShow(this, StrErr);
                            }
                        }
                        catch (Exception Ex)
                        {
                            GlobalFunction.MessageBoxShow(this, Ex.Message);
                        }
                    }
                    //Запускаем выборку секций приложения (по 1му)
                    if (IsSelectDgvMain2View1(DgvMain2View1))
                    {
                        DSViewED VarDSViewED = null;
                        string VarPathEDXml = string.Empty;
                        // After all files are read, the XML path of the selected row is
                        // VarDestDir, then the row's TempMesDirName, then "\", then its MesGuid,
                        // then the source extension. This is the same layout that DeCompressIonic
                        // was given above.
                        VarPathEDXml = VarDestDir + DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() +
                                        "\\" + DgvMain2View1.SelectedRows[0].Cells["MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource;
                        if (VarSO == SearchOption.AllDirectories)
                        {
                            // A recursive search can list packages from subfolders, so the tree
                            // node of the selected package's folder is looked up and selected.
                            SetSelectNod(DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString(),
                                TvDirView.SelectedNode, TvDirView);
                        }

                        // LoadDSViewED returns null when the XML file does not exist. The
                        // MessageHead access that follows then throws, and the outer catch shows
                        // that error.
                        VarDSViewED = LoadDSViewED(VarPathEDXml, out StrErr);
                        if (!VarDSViewED.MessageHead[0].IsIdMesHeadNull())
                        {
                            LoadAttachments(VarDSViewED, VarDSViewED.MessageHead[0].IdMesHead);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод поиска и установки - выбранной ноды 
        /// </summary>
        static bool SetSelectNod(string VarZipFileSource, TreeNode VarTN, TreeView VarTV)
        {
            try
            {
                // Depth-first search for the node whose folder holds VarZipFileSource. Children
                // are searched before the node itself, and the first match is selected and ends
                // the search. Only nodes already in the tree are searched, so folders behind an
                // unexpanded placeholder cannot match.
                if ((VarTN.Nodes != null) && VarTN.Nodes.Count > 0)
                {
                    foreach (TreeNode VarTNTemp in VarTN.Nodes)
                    {
                        if (SetSelectNod(VarZipFileSource, VarTNTemp, VarTV)) return true;
                    }
                }
            }
            catch{ }
            try
            {
                if (VarTN != null)
                {
                    DirectoryInfo VarDirInfo = VarTN.Tag as DirectoryInfo;
                    if (VarDirInfo != null)
                    {
                        // Compares the node's full path with the archive's directory, for example
                        // node "D:\Arch\2023" against "D:\Arch\2023\pkg.zip". The comparison is
                        // ordinal, so a different letter case or a trailing separator on either
                        // side fails to match.
                        if (VarDirInfo.FullName == Path.GetDirectoryName(VarZipFileSource))
                        {
                            VarTV.SelectedNode = VarTN;
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Метод загрузки обложки приложения
        /// </summary>
        /// <param name="VarDSViewED">секция ЕД</param>
        /// <param name="VarIdMesHead">ИД ЕД</param>
        private void LoadAttachments(DSViewED VarDSViewED, uint? VarIdMesHead)
        {
            //Переменная типа ListViewItem для обложек приложений
            ListViewItem VarLVI;
            //Чистим форму отображения атачментов
            ClearDataInterface(true);
            //Индифицируем прилеплиные файлы в папке
            if (VarDSViewED == null || VarIdMesHead == null) return;
            // Lists the Attachments rows whose IdMesHead equals the given id. Each becomes a list
            // item with the file name as its text and the attachment GUID as its key. Null ids or
            // a null dataset leave the list cleared and the attachment commands disabled.
            foreach (System.Data.DataRow VardrATT in ((System.Data.DataSet)VarDSViewED).Tables["Attachments"].Rows)
            {
                if (GlobalFunction.IsValue(VardrATT["IdMesHead"]) != null)
                {
                    if (VarIdMesHead.Value == System.Convert.ToUInt32(VardrATT["IdMesHead"]))
                    {
                        VarLVI = new ListViewItem();
                        // The item Name carries AtGuid. TsmiSaveMesAttachED_Click later passes it
                        // to SaveED_ECP to find the signature of that attachment.
                        VarLVI.Name = VardrATT["AtGuid"].ToString();
                        VarLVI.Text = VardrATT["NameFile"].ToString();
                        VarLVI.ImageIndex = 0;
                        try
                        {
                            // Index 0 is the fallback icon. A negative index, or an exception from
                            // the shared icon cache, keeps that fallback.
                            int VarImageIndex = DataClasses.IconHelper.IconListManager.Instance.AddFileIcon(VardrATT["NameFile"].ToString());
                            if (VarImageIndex >= 0)
                            {
                                VarLVI.ImageIndex = VarImageIndex;
                            }
                        }
                        catch
                        { }
                        this.lvAttaches.Items.Add(VarLVI);
                        // The attachment commands are enabled only once at least one attachment
                        // has actually been added.
                        SetEnable(true);
                    }
                }
            }
        }

        /// <summary>
        /// Метод активації-деактивації форм.контролів
        /// </summary>
        private void SetEnable(bool VarIsAccess)
        {
            // Switches all commands that act on an attachment together, so they are either all
            // usable or all disabled.
            TsmiViewSign.Enabled = VarIsAccess;
            TsmiIsVerifSignAtt.Enabled = VarIsAccess;
            TsmiSaveMesAttach.Enabled = VarIsAccess;
            TsmiSaveMesAttachED.Enabled = VarIsAccess;
            TsbSaveMesAttach.Enabled = VarIsAccess;
        }

        /// <summary>
        /// Метод, который срабатывает при отображении формы
        /// </summary>
        private void FrmMainViewED_Shown(object sender, System.EventArgs e)
        {
            //Зугрузка настроек поиска
            DocMasterSettings = frmSettings.LoadDSDocMasterSettings();
            //загружаем дерево CURRENT
            TsmiRefreshDirView_Click(null, null);
        }

        /// <summary>
        /// Метод получения и задания свойств каталогов и файлов
        /// </summary>
        private void LoadDriveInfo()
        {
            //Чистим DirectoryView
            TvDirView.Nodes.Clear();
            // Rebuilds the whole tree: the desktop node first, then one node per drive. Nodes on
            // the saved path are expanded on the way, and the node that matches the saved path is
            // recorded in SelNod.
            RtbTopic.Text = string.Empty;
            RtbPostLetters.Text = string.Empty;

            #region Заполняем "Рабочий стол"

            try
            {
                // A desktop path that cannot be found or read leaves the desktop node out, and the
                // drives still load.
                string VarPathDesktopDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                if (!string.IsNullOrWhiteSpace(VarPathDesktopDir))
                {
                    DirectoryInfo VarDirInfo = new DirectoryInfo(VarPathDesktopDir);
                    TreeNode VarTN = new TreeNode(Environment.SpecialFolder.DesktopDirectory.ToString());
                    VarTN.Tag = VarDirInfo;
                    VarTN.Text = "Робочий стіл";
                    // Desktop subfolders are added before the node itself joins the tree, and the
                    // desktop gets image 3 both selected and unselected.
                    GetDirectories(VarDirInfo.GetDirectories(), VarTN, VarSelectFullPathDirRepozitar, ref SelNod);
                    VarTN.ImageIndex = 3;
                    VarTN.SelectedImageIndex = 3;
                    TvDirView.Nodes.Add(VarTN);
                }
            }
            catch
            {

            }
            #endregion
            #region Заполняем "Мой компьютер"
            //Задаем структуру для узлов
            foreach (DriveInfo VarDrive in DriveInfo.GetDrives())
            {
                try
                {
                    // Each drive root is a node tagged with a DirectoryInfo, so the same handlers
                    // work for drives and folders.
                    TreeNode VarDriveNode = new TreeNode(VarDrive.Name);
                    DirectoryInfo VarDirInfo = new DirectoryInfo(VarDrive.Name);
                    VarDriveNode.Tag = VarDirInfo;
                    // The drive root is normalised to one trailing separator before comparing, so
                    // that "C:\" matches a saved selection of "C:\".
                    if (VarSelectFullPathDirRepozitar.Contains(VarDirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                    {
                        // A saved selection that is the drive root itself, such as "C:\", makes
                        // the drive node the one to reselect.
                        if (VarDirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar ==
                            VarSelectFullPathDirRepozitar)
                        {
                            SelNod = VarDriveNode;
                        }
                    }
                    // On a drive that is not ready this call throws before the node is added, so
                    // the catch below leaves that drive out of the tree.
                    GetDirectories(VarDirInfo.GetDirectories(), VarDriveNode, VarSelectFullPathDirRepozitar, ref SelNod);
                    // The drive type picks the icon: 2 for fixed, 1 for removable, 5 for network
                    // and 4 for any other type.
                    switch (VarDrive.DriveType)
                    {
                        case DriveType.Fixed:
                            {
                                VarDriveNode.ImageIndex = 2;
                                VarDriveNode.SelectedImageIndex = 2;
                                break;
                            }
                        case DriveType.Removable:
                            {
                                VarDriveNode.ImageIndex = 1;
                                VarDriveNode.SelectedImageIndex = 1;
                                break;
                            }
                        case DriveType.Network:
                            {
                                VarDriveNode.ImageIndex = 5;
                                VarDriveNode.SelectedImageIndex = 5;
                                break;
                            }
                        default:
                            {
                                VarDriveNode.ImageIndex = 4;
                                VarDriveNode.SelectedImageIndex = 4;
                                break;
                            }
                    }
                    TvDirView.Nodes.Add(VarDriveNode);
                }
                catch
                { }
            }
            #endregion
        }

        /// <summary>
        /// Метод возвращает экземпляр ЕД
        /// </summary>
        private DSViewED LoadDSViewED(string VarPathEDXml, out string VarStrErr)
        {
            // Reads one package's unpacked XML into a typed dataset. A missing file gives null
            // with an empty error, while a read failure gives null with the exception message, so
            // callers can tell the two apart by VarStrErr.
            DSViewED VarDSViewED = null;
            VarStrErr = string.Empty;
            try
            {
                /* Если файл *.xml существует,
                 * то выполняем десериализацию*/
                if (File.Exists(VarPathEDXml))
                {
                    //Создаем экземпляр ЕД и читаем его
                    VarDSViewED = new DSViewED();
                    VarDSViewED.ReadXml(VarPathEDXml);
                }
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
            }
            return VarDSViewED;
        }

        /// <summary>
        /// Метод срабатывает при выборе строки ЕД в гриде
        /// </summary>
        private void DgvMain2View1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // StateChanged names the state that changed, so a row losing its selection also passes
            // this test. Comparing with VarIndex keeps the same row from reloading its XML and
            // attachments over and over.
            if (e.Row.Index >= 0 && VarIndex != e.Row.Index &&
                    e.StateChanged.HasFlag(DataGridViewElementStates.Selected))
            {
                //Чистим интерфейс
                ClearDataInterface(false);
                //Читаем структуру
                DSViewED VarDS = null;
                string VarPathEDXml = string.Empty;
                // Built from the row's own TempMesDirName and MesGuid cells, so it works for rows
                // that came from subfolders during a search.
                VarPathEDXml = VarDestDir + DgvMain2View1.Rows[e.Row.Index].Cells["TempMesDirName"].Value.ToString() +
                    "\\" + DgvMain2View1.Rows[e.Row.Index].Cells["MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource;
                VarDS = LoadDSViewED(VarPathEDXml, out StrErr);
                // Shown only for a read error; a missing XML file returns silently with the
                // previous texts already cleared.
                if (VarDS == null && StrErr != string.Empty)
                {
                    GlobalFunction.MessageBoxShow(this, StrErr);
                    return;
                }
                if (VarDS != null)
                {
                    int VarMainInd = VarDS.Tables.IndexOf(@"MessageHead");
                    if (VarMainInd >= 0)
                    {
                        // Uses the first MessageHead row; DBNull topic or text shows as an empty
                        // box.
                        RtbTopic.Text = (VarDS.Tables[VarMainInd].Rows[0]["Topic"] != System.DBNull.Value) ?
                            (VarDS.Tables[VarMainInd].Rows[0]["Topic"].ToString()) : (@"");
                        RtbPostLetters.Text = (VarDS.Tables[VarMainInd].Rows[0]["PostLetters"] != System.DBNull.Value) ?
                            (VarDS.Tables[VarMainInd].Rows[0]["PostLetters"].ToString()) : (@"");
                        // VarIndex is updated only after the XML has loaded, so a row whose XML
                        // failed to load is tried again on the next selection.
                        VarIndex = e.Row.Index;
                        if (GlobalFunction.IsValue(VarDS.Tables[VarMainInd].Rows[0]["IdMesHead"]) != null)
                        {
                            System.Object MessageHeadIdMesHead = VarDS.Tables[VarMainInd].Rows[0]["IdMesHead"];
                            LoadAttachments(VarDS, System.Convert.ToUInt32(MessageHeadIdMesHead));
                        }
                        if (IsSelectDgvMain2View1(DgvMain2View1))
                        {
                            // The search starts from the root of the currently selected node, so a
                            // selected row from any folder under that root brings its folder's
                            // node into selection.
                            SetSelectNod(DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString(),
                                GetMainNod(TvDirView.SelectedNode), TvDirView);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод получения TreeNode RootNod;
        /// </summary>
        TreeNode GetMainNod(TreeNode VarTN)
        {
            // Walks up the Parent chain to the top-level node, the desktop or a drive.
            if (VarTN.Parent != null) return GetMainNod(VarTN.Parent);
            return VarTN;
        }

        /// <summary>
        /// Метод срабатывания при выборе ноды дерева
        /// </summary>
        private void TvDirView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Setting SelectedNode from code raises AfterSelect with the action Unknown. Those
            // selections return here, and the code that sets them calls EventLoad itself when it
            // needs a reload.
            if (e.Action.ToString() == @"Unknown") return;
            EventLoad(e.Node);
        }

        private void EventLoad(TreeNode VarTN)
        {
            // Loads the node's folder only if the node is currently selected. It also remembers
            // the folder, but only after the tree is fully built (IsAccessStart), so nodes
            // selected while the tree is built do not overwrite the saved path.
            if (VarTN.IsSelected)
            {
                if (VarTN.Tag is DirectoryInfo && IsAccessStart)
                {
                    // The remembered path always ends with exactly one separator. This is the same
                    // form that GetDirectories and LoadDriveInfo compare against, so the folder
                    // can be found again.
                    VarSelectFullPathDirRepozitar = ((DirectoryInfo)VarTN.Tag).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                }
                if (VarTN.Tag is DriveInfo && IsAccessStart)
                {
                    // A DriveInfo tag stores the drive name as it is, for example "C:\", which
                    // already ends with the separator.
                    VarSelectFullPathDirRepozitar = ((DriveInfo)VarTN.Tag).Name;
                }
                // Always a single-folder load; recursive search runs only from the search button.
                LoadED(VarTN, true);
            }
        }


        /// <summary>
        /// Метод сработывает при закрытии формы
        /// </summary>
        private void FrmMainViewED_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The last folder is written to settings on close, and the constructor reads it back
            // on the next start.
            GlobalFunction.SetAppConfig("SelectFullPathDirRepozitar", VarSelectFullPathDirRepozitar, ref StrErr, false);
            Dispose();
        }

        /// <summary>
        /// Метод открывает выбранный ЕД для просмотра
        /// </summary>
        private void TsbUpdateMessage_Click(object sender, EventArgs e)
        {
            // Opens the selected package in FrmViewED, but only when its unpacked XML is present
            // in the temp folder and its archive still exists at the stored path.
            if (IsSelectDgvMain2View1(DgvMain2View1))
            {
                //Индетификация линка к файлу в папке
                if (File.Exists(VarDestDir + DgvMain2View1.SelectedRows[0].Cells[@"TempMesDirName"].Value.ToString() + "\\" +
                        DgvMain2View1.SelectedRows[0].Cells[@"MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource))
                {
                    //получаем путь к файлу - архиву
                    string VarPathParentDir = ((object)GlobalFunction.IsValue(DgvMain2View1.SelectedRows[0].Cells[@"FullPathBetm"].Value, string.Empty)).ToString();
                    // An empty FullPathBetm cell means the row cannot be traced back to an archive
                    // file.
                    if (string.IsNullOrWhiteSpace(VarPathParentDir))
                    {
                        GlobalFunction.MessageBoxShow(this, "Відсутній шлях до файлу - архіву в папці");
                        return;
                    }
                    if (!File.Exists(VarPathParentDir))
                    {
                        GlobalFunction.MessageBoxShow(this, "Відсутній файл - архів в папці: " +
                            Environment.NewLine + VarPathParentDir);
                        return;
                    }
                    // Shown modeless and owned by this form, so several packages can be open at
                    // the same time.
                    FrmViewED VarFrmViewED = new FrmViewED(VarPathParentDir, VarDestDir, false, false);
                    VarFrmViewED.Show(this);
                }
            }
        }
        /// <summary>
        /// Метод копирует номера выбранных ЕД в буфер обмена
        /// </summary>
        private void TsmiGetNumED_Click(object sender, EventArgs e)
        {
            try
            {
                string MesGuid = string.Empty;
                // Every selected row's MesGuid is added followed by a line break. For rows with
                // GUIDs A and B the clipboard gets "A", a newline, "B", and a newline.
                foreach (DataGridViewRow DgvRow in DgvMain2View1.SelectedRows)
                {
                    if (DgvRow.Cells["MesGuid"].Value != DBNull.Value && DgvRow.Cells["MesGuid"].Value != null)
                    {
                        MesGuid = MesGuid + DgvRow.Cells["MesGuid"].Value.ToString() + Environment.NewLine;
                    }
                }
                if (MesGuid != string.Empty)
                {
                    Clipboard.SetText(MesGuid);
                }
                else
                {
                    // Clipboard.SetText rejects an empty string, so a line break is copied when no
                    // selected row has a GUID.
                    Clipboard.SetText(Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод срабатывает при изменении текста фильтра
        /// </summary>
        private void TstbFiltr_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Метод открывает ЕД при двойном клике
        /// </summary>
        private void DgvMain2View1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a row does the same as the view button.
            TsbUpdateMessage_Click(null, null);
        }
        #region Методы проверки выбраности тех или иных таблиц.полей в интерфейсе


        /// <summary>
        /// Метод выполняет проверку выделения строки таблицы на грид View1
        /// </summary>
        static bool IsSelectDgvMain2View1(DataGridView VarDgvMain2View1)
        {
            // True only when the grid exists and at least one row is selected; the handlers check
            // this before they read SelectedRows[0].
            if ((VarDgvMain2View1 != null) &&
                (VarDgvMain2View1.SelectedRows != null) &&
                (VarDgvMain2View1.SelectedRows.Count > 0))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Метод сработывает при вызове контекстного мени формы на тулзу 'Перегляд ЕЦП'
        /// </summary>
        private void TsmiViewSign_Click(object sender, EventArgs e)
        {
            try
            {
                DSViewED VarDSViewED = null;
                string VarPathEDXml = string.Empty;
                // Each guard returns silently: no attachment, no selected row or no selected
                // folder means nothing to verify.
                if (!FrmViewED.IsCountAttach(lvAttaches)) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                VarPathEDXml = VarDestDir + DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() +
                    "\\" + DgvMain2View1.SelectedRows[0].Cells["MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource;
                VarDSViewED = LoadDSViewED(VarPathEDXml, out StrErr);
                if (VarDSViewED == null && StrErr != string.Empty)
                {
                    GlobalFunction.MessageBoxShow(this, StrErr);
                    return;
                }
                if (VarDSViewED != null)
                {
                    string VarFilePathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();
                    // VardestDir, lower-case d, is only the package's subfolder name with a
                    // trailing "\", while the field VarDestDir is the temp root. Both are passed,
                    // so the verifier can find the unpacked files of this one package.
                    string VardestDir = DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() + "\\";
                    List<cSignerInfo> VarSignerInfoSelect = null;
                    // Verifies the signature of the selected attachment with the crypto provider
                    // created in Load, and returns the signers through VarSignerInfoSelect. On
                    // failure the attachment name and the error text are shown, and no signer form
                    // opens.
                    if (!FrmViewED.SignVerifyDataAtt(MvOED, VarDSViewED, VarFilePathParentDir, VarDestDir,
                        VardestDir, lvAttaches.SelectedItems[0].Text, out VarSignerInfoSelect, out StrErr))
                    {
                        GlobalFunction.MessageBoxShow(this, @"Верифікація вкладення не пройдена" + Environment.NewLine +
                            lvAttaches.SelectedItems[0].Text + Environment.NewLine + StrErr);
                        return;
                    }
                    //Отображаем ЕЦП подписанта
                    GarlaTo.FrmViewSign VarForm =new FrmViewSign(VarSignerInfoSelect);
                    // Modal, so the signer details are read before the user returns to the list.
                    VarForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод сработывает при вызове контекстного мени формы
        /// на тулзу 'Перевірити підпис' - проверка ЕЦП выбранного вложения
        /// </summary>
        private void TsmiIsVerifSignAtt_Click(object sender, EventArgs e)
        {
            // Runs the same verification as viewing the signature, but reports only pass or fail
            // and does not show the signers.
            try
            {
                DSViewED VarDSViewED = null;
                string VarPathEDXml = string.Empty;
                if (!FrmViewED.IsCountAttach(lvAttaches)) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                VarPathEDXml = VarDestDir + DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() +
                    "\\" + DgvMain2View1.SelectedRows[0].Cells["MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource;
                VarDSViewED = LoadDSViewED(VarPathEDXml, out StrErr);
                if (VarDSViewED == null && StrErr != string.Empty)
                {
                    GlobalFunction.MessageBoxShow(this, StrErr);
                    return;
                }
                if (VarDSViewED != null)
                {
                    string VarFilePathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();
                    string VardestDir = DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() + "\\";
                    List<cSignerInfo> VarSignerInfoSelect = null;
                    if (!FrmViewED.SignVerifyDataAtt(MvOED, VarDSViewED, VarFilePathParentDir, VarDestDir,
                        VardestDir, lvAttaches.SelectedItems[0].Text, out VarSignerInfoSelect, out StrErr))
                    {
                        GlobalFunction.MessageBoxShow(this, @"Верифікація вкладення не пройдена" + Environment.NewLine +
                            lvAttaches.SelectedItems[0].Text + Environment.NewLine + StrErr);
                        return;
                    }

                    // Reached only when SignVerifyDataAtt returned true for the selected
                    // attachment.
                    GlobalFunction.MessageBoxShow(this, "Перевірка ЕЦП пройшла успішно, цілісність вкладення підтверджена" + Environment.NewLine +
                        lvAttaches.SelectedItems[0].Text);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод сработывает при вызове контекстного мени формы
        /// на тулзу 'Зберегти як...' - вкладення
        /// </summary>
        private void TsmiSaveMesAttach_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the one selected attachment, taken from the package archive, into a folder
                // the user picks.
                if (!FrmViewED.IsSelectAttach(lvAttaches)) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                FolderBrowserDialog VarFolderBrowserDialog = new FolderBrowserDialog();
                // With no saved folder the dialog starts at the desktop; otherwise it opens on the
                // folder used last.
                if (string.IsNullOrWhiteSpace(DefaultPathSaveDM))
                    VarFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
                else
                    VarFolderBrowserDialog.SelectedPath = DefaultPathSaveDM;
                if (VarFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // Stored before the save runs, so even a failed save remembers the chosen
                    // folder.
                    DefaultPathSaveDM = VarFolderBrowserDialog.SelectedPath;
                    string VarFilePathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();

                    // Rejects an attachment name that would resolve outside the chosen folder, for
                    // example one that contains "..\" or is a rooted path.
                    if (!IsFileInsideDir(VarFolderBrowserDialog.SelectedPath + "\\", lvAttaches.SelectedItems[0].Text))
                    {
                        GlobalFunction.MessageBoxShow(this, "Неприпустиме ім'я файлу вкладення " + lvAttaches.SelectedItems[0].Text);
                        return;
                    }
                    // The file is extracted from the archive at FullPathBetm, not from the temp
                    // folder, so it does not depend on an earlier open.
                    if (!FrmViewED.SaveAsFile(VarFilePathParentDir,
                        lvAttaches.SelectedItems[0].Text, out StrErr, VarFolderBrowserDialog.SelectedPath + "\\"))
                    {
                        GlobalFunction.MessageBoxShow(this, StrErr);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод сработывает при вызове контекстного мени формы
        /// на тулзу 'Зберегти всі вкладення'
        /// </summary>
        private void TsbSaveMesAttach_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves every listed attachment of the selected package into one chosen folder.
                if (lvAttaches.Items.Count < 1) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                FolderBrowserDialog VarFolderBrowserDialog = new FolderBrowserDialog();
                if (string.IsNullOrWhiteSpace(DefaultPathSaveDM))
                    VarFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
                else
                    VarFolderBrowserDialog.SelectedPath = DefaultPathSaveDM;
                if (VarFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    DefaultPathSaveDM = VarFolderBrowserDialog.SelectedPath;

                    string VarFilePathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();

                    foreach (ListViewItem VarLVItem in lvAttaches.Items)
                    {
                        if (!IsFileInsideDir(VarFolderBrowserDialog.SelectedPath + "\\", VarLVItem.Text))
                        {
                            GlobalFunction.MessageBoxShow(this, "Неприпустиме ім'я файлу вкладення " + VarLVItem.Text);
                            // A rejected name is reported and skipped; the remaining attachments
                            // are still saved, and each save error is shown on its own.
                            continue;
                        }
                        if (!FrmViewED.SaveAsFile(VarFilePathParentDir, VarLVItem.Text, out StrErr,
                            VarFolderBrowserDialog.SelectedPath + "\\"))
                        {
                            GlobalFunction.MessageBoxShow(this, StrErr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод обработки двойного клика на списке вложений - открывает вложение
        /// </summary>
        private void lvAttaches_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string StrOpenFile = string.Empty;
            try
            {
                // Extracts the selected attachment into the package's temp subfolder and opens it
                // with the program registered for its type.
                if (!FrmViewED.IsSelectAttach(lvAttaches)) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                // The archive path is the row's own, so that a search result from a subfolder
                // opens too.
                string VarPathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();
                // The same subfolder the package was unpacked into, so the opened copy sits next
                // to that package's XML.
                string VarDestDirTemp = VarDestDir + DgvMain2View1.SelectedRows[0].Cells["TempMesDirName"].Value.ToString() + "\\";
                if (!IsFileInsideDir(VarDestDirTemp, lvAttaches.SelectedItems[0].Text))
                {
                    GlobalFunction.MessageBoxShow(this, "Неприпустиме ім'я файлу вкладення " + lvAttaches.SelectedItems[0].Text);
                    return;
                }
                //Попытка удалить файл для перезаписи
                if (File.Exists(VarDestDirTemp + lvAttaches.SelectedItems[0].Text))
                {
                    // Any earlier copy is deleted so the file opened is freshly extracted. If the
                    // delete fails, usually because the copy is still open, the user is told and
                    // nothing is opened.
                    try
                    {
                        File.Delete(VarDestDirTemp + lvAttaches.SelectedItems[0].Text);
                    }
                    catch (Exception EX)
                    {
                        GlobalFunction.MessageBoxShow(this, @"Обраний файл вже відкритий  " + lvAttaches.SelectedItems[0].Text, 300, @"", EX.Message, this);
                        return;
                    }
                }
                // Always true after the delete above; extraction failure stops before the open.
                if (!File.Exists(VarDestDirTemp + lvAttaches.SelectedItems[0].Text))
                {
                    if (!FrmViewED.SaveAsFile(VarPathParentDir,
                        lvAttaches.SelectedItems[0].Text, out StrErr, VarDestDirTemp))
                    {
                        GlobalFunction.MessageBoxShow(this, StrErr);
                        return;
                    }
                }
                // A failure to launch is reported with the text that OpenFile put in StrOpenFile.
                if (!GlobalFunction.OpenFile(VarDestDirTemp + lvAttaches.SelectedItems[0].Text,ref StrOpenFile))
                {
                    GlobalFunction.MessageBoxShow(this, StrOpenFile, 300, @"", @"", this);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод возвращает файлы по маске в папке, а при AllDirectories и в её подпапках; подпапки без доступа пропускаются
        /// </summary>
        private static List<FileInfo> GetFilesAccessible(DirectoryInfo VarDirInfo, string VarPattern, SearchOption VarSO)
        {
            // Collects the files matching VarPattern from VarDirInfo and, with AllDirectories,
            // from every subfolder. A subfolder that throws UnauthorizedAccessException is skipped
            // with all of its contents. An access error on the starting folder itself, or any
            // other exception, reaches the caller.
            List<FileInfo> VarFiles = new List<FileInfo>(VarDirInfo.GetFiles(VarPattern));
            if (VarSO == SearchOption.AllDirectories)
            {
                foreach (DirectoryInfo VarSubDir in VarDirInfo.GetDirectories())
                {
                    try
                    {
                        // Recursion with the same pattern and option, so the skipping applies at
                        // every depth.
                        VarFiles.AddRange(GetFilesAccessible(VarSubDir, VarPattern, VarSO));
                    }
                    catch (UnauthorizedAccessException) { }
                }
            }
            return VarFiles;
        }

        /// <summary>
        /// Метод проверяет, что файл с заданным именем находится внутри папки
        /// </summary>
        private static bool IsFileInsideDir(string VarDir, string VarFileName)
        {
            // Resolves VarFileName against VarDir and accepts it only if the result lies strictly
            // inside that folder. The check is case-insensitive and uses full paths, so "." and
            // ".." segments are resolved before the test.
            if (string.IsNullOrEmpty(VarFileName)) return false;
            string VarBase = Path.GetFullPath(VarDir);
            if (!VarBase.EndsWith(Path.DirectorySeparatorChar.ToString())) VarBase += Path.DirectorySeparatorChar;
            string VarFull = Path.GetFullPath(Path.Combine(VarBase, VarFileName));
            // Example: base "D:\Out\" with "a.txt" gives "D:\Out\a.txt", which is longer and
            // starts with the base, so true. With "..\a.txt" it gives "D:\a.txt", so false. A name
            // that resolves to the folder itself fails the length test.
            return VarFull.Length > VarBase.Length &&
                VarFull.StartsWith(VarBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Метод удаляет файл пакета ЕД
        /// </summary>
        private void TsbDeleteMessage_Click(object sender, EventArgs e)
        {
            // Deletes the archive of every selected row together with its unpacked temp folder,
            // after one confirmation for all of them.
            if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
            if (GlobalFunction.MessageBoxShow(this,
                 @"Ви впевнені що бажаєте видалити ЕД ?",
                 300, @"Увага !", @"",
                 this, MessageBoxButtons.OKCancel,
                 MessageBoxIcon.Warning, true,
                 MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                if (TvDirView.SelectedNode == null) return;
                foreach (DataGridViewRow VarDGVRow in DgvMain2View1.SelectedRows)
                {
                    string VarPathParentDir = VarDGVRow.Cells["FullPathBetm"].Value.ToString();
                    string VarDestDirTemp = VarDestDir + VarDGVRow.Cells["TempMesDirName"].Value.ToString() + "\\";
                    try
                    {
                        if (File.Exists(VarPathParentDir))
                        {
                            // A missing archive is not an error; the row and its temp folder are
                            // still cleared.
                            File.Delete(VarPathParentDir);
                        }
                        // A temp folder that cannot be deleted stops the whole loop with a
                        // message, after the archive of that row has already been deleted.
                        try
                        {
                            //Удаляем данные о файле в кеше сессии
                            if (Directory.Exists(VarDestDirTemp))
                                Directory.Delete(VarDestDirTemp, true);
                        }
                        catch (Exception Ex)
                        {
                            GlobalFunction.MessageBoxShow(this, Ex.Message);
                            return;
                        }
                        int VarInd = VarDGVRow.Index;
                        // The row leaves the grid only after both of its files are gone, so a
                        // failed deletion keeps the row visible.
                        DgvMain2View1.Rows.RemoveAt(VarInd);
                    }
                    catch (Exception ex)
                    {
                        GlobalFunction.MessageBoxShow(this, ex.Message);
                        return;
                    }
                }
                // Clears the texts and attachments that belonged to the deleted rows.
                ClearDataInterface(false);
                //Сдвигаем вниз на одну позицию если остаются какие либо данные, и вызываем процедуру загрузки вкладения
                if (DgvMain2View1.Rows.Count > 1) { BdsMain2View1.MoveNext(); }
            }
        }
        #region Методы очистки и формирования интерфеса Form
        /// <summary>
        /// Метод зачищает интерфейс формы
        /// </summary>
        /// <param name="VarIsOnlyClearAttaches">очистить Attachment</param>
        private void ClearDataInterface(bool VarIsOnlyClearAttaches, bool VarIsAccess = false)
        {
            // Drops any grid filter, empties the attachment list and sets the attachment commands
            // to VarIsAccess. The topic and text boxes are cleared too, unless only the
            // attachments were asked for.
            BdsMain2View1.RemoveFilter();
            lvAttaches.Clear();
            SetEnable(VarIsAccess);
            if (!VarIsOnlyClearAttaches)
            {
                RtbTopic.Text = string.Empty;
                RtbPostLetters.Text = string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Метод вызова формы настроек программы
        /// </summary>
        private void tsmiProgramSettings_Click(object sender, EventArgs e)
        {
            // Search options, shown columns and other settings are read at construction and in
            // Shown.
            frmSettings VarFrmSettings = new frmSettings();
            if (VarFrmSettings.ShowDialog() == DialogResult.OK)
            {
                GlobalFunction.MessageBoxShow(this, @"Налаштування набудуть чинності після перезавантаження програми");
                // Exits the application after OK, so the new settings take effect at the next
                // start.
                Application.Exit();
            }
        }

        /// <summary>
        /// Метод вызова формы Бокс об программе
        /// </summary>
        private void TsmiAboutTheProgram_Click(object sender, EventArgs e)
        {
            // Modal about box owned by this form.
            frmAboutBox FaB = new frmAboutBox();
            FaB.ShowDialog(this);
        }
        #region Методы подгрузки подкаталогов в дереве папок

        /// <summary>
        /// Метод подгружает подкаталоги раскрытого узла
        /// </summary>
        /// <param name="VarNodExpanded">Раскрытый узел</param>
        /// <param name="VarDI">путь к папке DirectoryInfo</param>
        void CheckNodExpandedTreeView(DirectoryInfo VarDI, TreeNode VarNodExpanded)
        {
            // Swaps the blank placeholder child for the folder's real subfolders on the first
            // expand. A node that already has real children, for example one filled along the
            // saved path, is left alone.
            if (VarDI == null) return;
            // The placeholder is recognised as exactly one child with empty text; a folder whose
            // only real child is named "" cannot occur.
            if (VarNodExpanded.Nodes.Count == 1 && VarNodExpanded.Nodes[0].Text == @"")
            {
                VarNodExpanded.Nodes[0].Remove();
            }
            if (VarNodExpanded.Nodes.Count == 0)
            {
                if (!System.IO.Directory.Exists(VarDI.FullName)) return;
                // The same builder as at start, so placeholders appear one level further down and
                // the expand-on-demand continues.
                GetDirectories(VarDI.GetDirectories(), VarNodExpanded, VarSelectFullPathDirRepozitar, ref SelNod);
            }
        }

        /// <summary>
        /// Метод вызова точки расширения 'AfterExpand'
        /// </summary>
        private void TvDirView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Nodes whose text equals VarNameRootNod, and nodes without a DirectoryInfo tag, are
            // not loaded on expand.
            if (e.Node.Text != VarNameRootNod && e.Node.Tag is System.IO.DirectoryInfo)
                CheckNodExpandedTreeView((System.IO.DirectoryInfo)e.Node.Tag, e.Node);
        }

        /// <summary>
        /// Метод перегрузки дерева
        /// </summary>
        private void TsmiRefreshDirView_Click(object sender, EventArgs e)
        {
            // IsAccessStart is off while the tree is rebuilt, so any selection events raised while
            // it is built cannot overwrite the saved folder.
            IsAccessStart = false; //Для того, чтоб избежать выкидона ошибок от гавнюка-дизайнера
            LoadDriveInfo();
            IsAccessStart = true;
            if (SelNod != null)
            {
                // Checked is set only as a mark on the node; SelectedNode then highlights it.
                SelNod.Checked = true;
                TvDirView.SelectedNode = SelNod;
                // Setting SelectedNode from code is ignored by AfterSelect, so the saved folder's
                // packages are loaded by this direct call.
                EventLoad(TvDirView.SelectedNode);
            }
        }

        #endregion

  
        /// <summary>
        /// Метод открывает инструкцию пользователя
        /// </summary>
        private void TsmiInstructionUser_Click(object sender, EventArgs e)
        {
            string strProcessError = string.Empty;
            // The manual is expected as a PDF beside the executable; if it cannot be opened, the
            // error from OpenFile is shown.
            if (!GlobalFunction.OpenFile(Application.StartupPath + @"\Інструкція користувача BIT eDocumentMaster.pdf", ref strProcessError))
            {
                GlobalFunction.MessageBoxShow(this, strProcessError, 300, @"", @"", this);
            }
        }

        /// <summary>
        /// Метод сортировки грида DgvMain2View1 по статусу ЕД при клике на заголовок колонки иконок
        /// </summary>
        private void DgvMain2View1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // The status column holds images, so clicking its header sorts by the hidden int
                // column SortImageStatusED instead. Headers of other columns keep their own
                // sorting.
                if (DgvMain2View1.Columns[e.ColumnIndex].Name == "ImageStatusED")
                {
                    // Toggles the direction on each click. The field starts as Ascending, so the
                    // first click sorts descending and the second ascending.
                    if (VarSortDgvMain2View1 == SortOrder.Descending)
                    {
                        DgvMain2View1.Sort(DgvMain2View1.Columns["SortImageStatusED"], ListSortDirection.Ascending);
                        VarSortDgvMain2View1 = SortOrder.Ascending;
                    }
                    else
                    {
                        DgvMain2View1.Sort(DgvMain2View1.Columns["SortImageStatusED"], ListSortDirection.Descending);
                        VarSortDgvMain2View1 = SortOrder.Descending;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Метод сработывает при вызове контекстного мени формы
        /// на тулзу 'Зберегти ЕД' 
        /// </summary>
        private void TsmiSaveMesAttachED_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the selected attachment and then its electronic signature next to it, in a
                // folder the user picks.
                if (!FrmViewED.IsSelectAttach(lvAttaches)) return;
                if (!IsSelectDgvMain2View1(DgvMain2View1)) return;
                if (TvDirView.SelectedNode == null) return;
                FolderBrowserDialog VarFolderBrowserDialog = new FolderBrowserDialog();
                if (string.IsNullOrWhiteSpace(DefaultPathSaveDM))
                    VarFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.DesktopDirectory;
                else
                    VarFolderBrowserDialog.SelectedPath = DefaultPathSaveDM;
                if (VarFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    DefaultPathSaveDM = VarFolderBrowserDialog.SelectedPath;
                    string VarFilePathParentDir = DgvMain2View1.SelectedRows[0].Cells["FullPathBetm"].Value.ToString();
                    DSViewED VarDSViewED = null; //Считаем структуру ЕД
                    // The archive file name without its extension equals the TempMesDirName that
                    // LoadED stored, so this points at the same unpacked XML.
                    string VarNameFile = Path.GetFileNameWithoutExtension(VarFilePathParentDir);
                    string VarFileDSViewED = VarDestDir + VarNameFile + "\\" +
                        DgvMain2View1.SelectedRows[0].Cells["MesGuid"].Value.ToString() + GlobalVariable.ExtemZipFileSource;
                    // The XML must already be unpacked by an earlier folder load; without it there
                    // is no signature data to save.
                    if (!File.Exists(VarFileDSViewED))
                    {
                        GlobalFunction.MessageBoxShow(this, "Відсутня структура ЕД");
                        return;
                    }
                    VarDSViewED = new DSViewED();
                    // The unpacked XML, named after the message GUID, is read from the package
                    // folder, which is named after the archive file, and must already exist from
                    // an earlier load.
                    VarDSViewED.ReadXml(VarFileDSViewED);
                    if (VarDSViewED != null)
                    {
                        // Signature data is found through the item's Name, its AtGuid. It is saved
                        // only after the attachment itself has been saved, and a failed attachment
                        // save returns before it.
                        if (!IsFileInsideDir(VarFolderBrowserDialog.SelectedPath + "\\", lvAttaches.SelectedItems[0].Text))
                        {
                            GlobalFunction.MessageBoxShow(this, "Неприпустиме ім'я файлу вкладення " + lvAttaches.SelectedItems[0].Text);
                            return;
                        }
                        //Сохраняем вложение
                        if (!FrmViewED.SaveAsFile(VarFilePathParentDir,
                           lvAttaches.SelectedItems[0].Text, out StrErr, VarFolderBrowserDialog.SelectedPath + "\\"))
                        {
                            GlobalFunction.MessageBoxShow(this, StrErr);
                            return;
                        }
                        //Сохраняем ЕЦП
                        if (!FrmViewED.SaveED_ECP(VarDSViewED,
                                lvAttaches.SelectedItems[0].Name, VarFolderBrowserDialog.SelectedPath + "\\"))
                        {
                            // The attachment is already saved at this point; only its signature
                            // file is missing.
                            GlobalFunction.MessageBoxShow(this, @"Зберегти ЕЦП файлу " +
                                lvAttaches.SelectedItems[0].Text + @" не вдалося");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод обновляет интерфейс программы
        /// </summary>
        private void TsbRefreshMessage_Click(object sender, EventArgs e)
        {
            // Refreshing the messages rebuilds the whole tree, and the folder is then reselected
            // and reloaded.
            TsmiRefreshDirView_Click(null, null);
        }

        private void TstbFiltr_DoubleClick(object sender, EventArgs e)
        {
            // Clears the search text and the grid filter. The rows already loaded stay until the
            // next folder load, which then lists all packages again.
            TstbFiltr.Text = string.Empty;
            BdsMain2View1.RemoveFilter();
        }

        private void TstbFiltr_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Enter starts the search; Shift+Enter
            // does not.
            if (e.KeyData == Keys.Return)
            {
                TslFind_ButtonClick(null, null);
            }
        }

        private void TslFind_ButtonClick(object sender, EventArgs e)
        {
            // Blank text does nothing. Since blank text has already returned, the condition below
            // passes AllDirectories, so the search covers the selected folder and all its
            // subfolders.
            if (string.IsNullOrWhiteSpace(TstbFiltr.Text)) return;
            LoadED(TvDirView.SelectedNode, false,
                (string.IsNullOrWhiteSpace(TstbFiltr.Text.Trim()))?(SearchOption.TopDirectoryOnly):(SearchOption.AllDirectories));
        }

        /// <summary>
        /// Метод создания каталога
        /// </summary>
        private void TsmiCreateDir_Click(object sender, EventArgs e)
        {
            // Creates a subfolder under the selected node's folder and then rebuilds the whole
            // tree to show it.
            if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0 ||
                TvDirView.SelectedNode == null) return;
            FrmNewNameDir VarfrmNewNameDir = new FrmNewNameDir();
            if (VarfrmNewNameDir.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrWhiteSpace(VarfrmNewNameDir.NewNameDir))
                {
                    GlobalFunction.MessageBoxShow(this, "Ви не задали ім'я каталогу");
                    return;
                }
                DirectoryInfo VarDirInfoParent = TvDirView.SelectedNode.Tag as DirectoryInfo;
                // The selected node's tag is expected to be a DirectoryInfo, which is true for
                // desktop, drive and folder nodes.
                if (CreateDir(VarDirInfoParent.FullName, VarfrmNewNameDir.NewNameDir))
                {
                    TsmiRefreshDirView_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Метод создания папки
        /// </summary>
        /// <param name="VarPathParentDir">Путь к папке.Родителя</param>
        /// <param name="VarNewNameDir">Имя новой папки</param>
        bool CreateDir(string VarPathParentDir, string VarNewNameDir)
        {
            // The new path is the parent path plus "\" plus the name. An existing folder of that
            // name is refused before anything is created.
            string VarNewPathDir = VarPathParentDir + "\\" + VarNewNameDir;
            try
            {
                if (System.IO.Directory.Exists(VarNewPathDir))
                {
                    GlobalFunction.MessageBoxShow(this, "Каталог з такою назвою вже є");
                    return false;
                }
                System.IO.Directory.CreateDirectory(VarNewPathDir);
                // Creation is checked again on disk; a folder that is still not there after
                // CreateDirectory counts as a failure.
                if (!System.IO.Directory.Exists(VarNewPathDir))
                {
                    GlobalFunction.MessageBoxShow(this, "Помилка при створенні каталогу");
                    return false;
                }
                else return true;
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
            return false;
        }

        private void TsmiRenameDir_Click(object sender, EventArgs e)
        {
            if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0 ||
                TvDirView.SelectedNode == null) return;
            // Opens in-place editing; the rename itself runs in TvDirView_AfterLabelEdit once the
            // user commits the text.
            TvDirView.SelectedNode.BeginEdit();
        }
        
        /// <summary>
        /// Метод перейменування каталогу
        /// </summary>
        bool RenameDir(TreeNode VarTN, string VarNewName)
        {
            // Renames the folder behind VarTN on disk, then points the node at the new path. It
            // returns true when the folder was renamed, or when the name was unchanged.
            if (VarTN == null || string.IsNullOrWhiteSpace(VarNewName)) return false;
            string VarOldName = string.Empty;
            string VarNewNameFull = string.Empty;
            string VarOldNameFull = string.Empty;
            try
            {
                // The marker is appended so that Replace hits only the last path segment. Example:
                // "C:\A\Old" plus the marker becomes "C:\A\New\" when renamed to "New", even if
                // "Old" also appears higher up the path.
                string SlashSlashTilde = "\\~~+~~-~~";
                DirectoryInfo VarDirInfo = VarTN.Tag as DirectoryInfo;
                if (VarDirInfo == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутні відомості про каталог");
                    return false;
                }
                // The desktop and any folder with no parent (a drive root) cannot be renamed.
                if (System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) == VarDirInfo.FullName)
                {
                    GlobalFunction.MessageBoxShow(this, "Робочий стіл перейменовувати заборонено");
                    return false;
                }
                if (VarDirInfo.Parent == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Диски і каталоги верхнього рівня перейменовувати заборонено");
                    return false;
                }
                // Committing the same name is treated as success, so the edit is kept and nothing
                // is moved.
                if (VarNewName == VarDirInfo.Name)
                {
                    return true;
                }
                VarOldName = VarDirInfo.Name;
                VarOldNameFull = VarDirInfo.FullName + "\\";
                VarNewNameFull =
                    (VarDirInfo.FullName + SlashSlashTilde).Replace(VarOldName + SlashSlashTilde, VarNewName + "\\");
                // Directory.Move throws when the target already exists; the outer catch shows both
                // paths and the exception text.
                Directory.Move(VarOldNameFull, VarNewNameFull);
                if (!Directory.Exists(VarNewNameFull))
                {
                    GlobalFunction.MessageBoxShow(this, "Помилка при перейменуванні каталогу" + Environment.NewLine +
                        Environment.NewLine + @"з  " + VarOldNameFull + Environment.NewLine + @"в  " + VarNewNameFull);
                    return false;
                }
                //Обновляем узел дерева под новый путь каталога
                try
                {
                    char[] VarChar = { '\\' };
                    // The trailing "\" is trimmed so Name gives the new folder name rather than an
                    // empty string. Child nodes still hold their old paths until the tree is
                    // refreshed.
                    DirectoryInfo VarDirInfoNext = new DirectoryInfo(VarNewNameFull.TrimEnd(VarChar));
                    VarTN.Tag = VarDirInfoNext;
                    VarTN.Text = VarDirInfoNext.Name;
                }
                catch (Exception ex)
                {
                    GlobalFunction.MessageBoxShow(this, ex.Message + Environment.NewLine +
                        "bool RenameDir(TreeNode VarTN, string VarNewName)");
                    // If the node cannot be updated, the whole tree is rebuilt so it matches the
                    // disk again.
                    TsmiRefreshDirView_Click(null, null);
                }
                return true;
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, @"Помилка при перейменуванні каталогу" + Environment.NewLine +
                        Environment.NewLine + @"з  " + VarOldNameFull + Environment.NewLine + @"в  " + VarNewNameFull +
                        Environment.NewLine + Environment.NewLine + ex.Message); 
            }
            return false;
        }

        private void TvDirView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0 ||
                TvDirView.SelectedNode == null) return;
            // Label is null when the user finished editing without changing the text, and
            // RenameDir returns false for it. Any false result cancels the edit, so the node keeps
            // its old text.
            if (!RenameDir(TvDirView.SelectedNode, e.Label))
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Метод команда контекст.меню для перемещения - архива (*.zip)
        /// </summary>
        private void TsmiMoveED_Click(object sender, EventArgs e)
        {
            // Moves the archives of the selected rows into a folder the user picks in FrmMoveED,
            // then reloads that folder.
            try
            {
                if (
                    TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count < 1 || 
                    TvDirView.SelectedNode == null
                    ) return;
                if (
                    DgvMain2View1 == null || DgvMain2View1.Rows.Count < 1 || DgvMain2View1.SelectedRows == null ||
                    DgvMain2View1.SelectedRows.Count < 1
                    ) return;
                DirectoryInfo VarDirInfo;
                string VarFolderPathCurrent = string.Empty;
                List<string> VarFilePathsCurrent = new List<string>();
                // Only rows with a non-null FullPathBetm are moved; if none remain, nothing else
                // happens.
                foreach (DataGridViewRow VarDgvRow in DgvMain2View1.SelectedRows)
                {
                    if (GlobalFunction.IsValue(VarDgvRow.Cells["FullPathBetm"].Value) != null)
                    {
                        VarFilePathsCurrent.Add(VarDgvRow.Cells["FullPathBetm"].Value.ToString());
                    }
                }
                if (VarFilePathsCurrent == null || VarFilePathsCurrent.Count < 1)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутні ЕД для переміщення");
                    return;
                }
                // FrmMoveED is given this form's own TreeView. The tree is hidden here and its
                // rename and context menu are turned off while the dialog uses it.
                ScMainView.Panel1Collapsed = true; 
                TvDirView.ContextMenuStrip = null;
                TvDirView.LabelEdit = false;
                // After OK, the node selected in the shared tree is the destination folder.
                FrmMoveED VarfrmMoveED = new FrmMoveED(TvDirView);
                if (VarfrmMoveED.ShowDialog() == DialogResult.OK)
                {
                    if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count < 1 ||
                        TvDirView.SelectedNode == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Помилка при отриманні шляху каталогу");
                        return;
                    }
                    TvDirView.Select();
                    TreeNode VarTN = TvDirView.SelectedNode;
                    TvDirView.SelectedNode = VarTN;
                    // Only a DirectoryInfo-tagged node can be a destination.
                    VarDirInfo = VarTN.Tag as DirectoryInfo;
                    if (VarDirInfo == null || string.IsNullOrWhiteSpace(VarDirInfo.FullName))
                    {
                        GlobalFunction.MessageBoxShow(this, "Помилка при отриманні шляху каталогу");
                        return;
                    }
                    VarFolderPathCurrent = VarDirInfo.FullName;
                    foreach (string VarTemp in VarFilePathsCurrent)
                    {
                        // Files keep their names. File.Move throws if the destination already has
                        // that file; files moved before the failure stay moved, and the catch
                        // reports the error.
                        File.Move(VarTemp, VarFolderPathCurrent + "\\" + Path.GetFileName(VarTemp));
                    } 
                    
                    // Loads the destination folder, so the grid then shows the moved packages.
                    EventLoad(VarTN);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
            finally
            {
                // Runs even after an error or a cancel. It restores the context menu and label
                // editing, puts the tree back into its panel, and shows the panel again.
                if (TvDirView != null)
                {
                    //Возвращаем систему управления узлами каталогов
                    TvDirView.ContextMenuStrip = CmsDirView;
                    TvDirView.LabelEdit = true;
                    ScMainView.Panel1.Controls.Add(TvDirView);
                    ScMainView.Panel1Collapsed = false;
                    TvDirView.Select();
                }
            }
        }

        /// <summary>
        /// Метод команда контекст.меню для копирования - архива (*.zip)
        /// </summary>
        private void TsmiCopyED_Click(object sender, EventArgs e)
        {
            // Same flow as moving, but the archives are copied, so they stay in their original
            // folder.
            try
            {
                if (
                    TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count < 1 ||
                    TvDirView.SelectedNode == null
                    ) return;
                if (
                    DgvMain2View1 == null || DgvMain2View1.Rows.Count < 1 || DgvMain2View1.SelectedRows == null ||
                    DgvMain2View1.SelectedRows.Count < 1
                    ) return;
                DirectoryInfo VarDirInfo;
                string VarFolderPathCurrent = string.Empty;
                List<string> VarFilePathsCurrent = new List<string>();
                foreach (DataGridViewRow VarDgvRow in DgvMain2View1.SelectedRows)
                {
                    if (GlobalFunction.IsValue(VarDgvRow.Cells["FullPathBetm"].Value) != null)
                    {
                        VarFilePathsCurrent.Add(VarDgvRow.Cells["FullPathBetm"].Value.ToString());
                    }
                }
                if (VarFilePathsCurrent == null || VarFilePathsCurrent.Count < 1)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутні ЕД для переміщення");
                    return;
                }
                ScMainView.Panel1Collapsed = true;
                TvDirView.ContextMenuStrip = null;
                TvDirView.LabelEdit = false;
                FrmMoveED VarfrmMoveED = new FrmMoveED(TvDirView);
                if (VarfrmMoveED.ShowDialog() == DialogResult.OK)
                {
                    if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count < 1 ||
                        TvDirView.SelectedNode == null)
                    {
                        GlobalFunction.MessageBoxShow(this, "Помилка при отриманні шляху каталогу");
                        return;
                    }
                    TvDirView.Select();
                    TreeNode VarTN = TvDirView.SelectedNode;
                    TvDirView.SelectedNode = VarTN;
                    VarDirInfo = VarTN.Tag as DirectoryInfo;
                    if (VarDirInfo == null || string.IsNullOrWhiteSpace(VarDirInfo.FullName))
                    {
                        GlobalFunction.MessageBoxShow(this, "Помилка при отриманні шляху каталогу");
                        return;
                    }
                    VarFolderPathCurrent = VarDirInfo.FullName;
                    foreach (string VarTemp in VarFilePathsCurrent)
                    {
                        // File.Copy without overwrite throws if the destination already holds a
                        // file of that name; copies made before that stay.
                        File.Copy(VarTemp, VarFolderPathCurrent + "\\" + Path.GetFileName(VarTemp));
                    }
                    
                    EventLoad(VarTN);
                }
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
            finally
            {
                if (TvDirView != null)
                {
                    //Возвращаем систему управления узлами каталогов
                    TvDirView.ContextMenuStrip = CmsDirView;
                    TvDirView.LabelEdit = true;
                    ScMainView.Panel1.Controls.Add(TvDirView);
                    ScMainView.Panel1Collapsed = false;
                    TvDirView.Select();
                }
            }
        }

        /// <summary>
        /// Метод команда контекст.меню для удаления - каталога
        /// </summary>
        private void TsmiDeleteDir_Click(object sender, EventArgs e)
        {
            // Deletes the selected folder with its contents after two checks. It refuses if any
            // archive with the package extension lies anywhere below, and it asks again if other
            // files are present.
            try
            {
                if (
                    TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0 ||
                    TvDirView.SelectedNode == null
                    ) return;
                DirectoryInfo VarDirInfo = TvDirView.SelectedNode.Tag as DirectoryInfo;
                if (VarDirInfo == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутні відомості про каталог");
                    return;
                }
                // The desktop and drive roots cannot be deleted.
                if (System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) == VarDirInfo.FullName)
                {
                    GlobalFunction.MessageBoxShow(this, "Робочий стіл видаляти заборонено");
                    return;
                }
                if (VarDirInfo.Parent == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Диски і каталоги верхнього рівня видаляти заборонено");
                    return;
                }
                if (GlobalFunction.MessageBoxShow(this,
                    @"Ви впевнені що бажаєте видалити каталог ?",
                    300, @"Увага !", @"",
                    this, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning, true,
                    MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return;
                }

                //Проверка на содержимое каталога с данными на предмет архива *.zip
                string[] VarDirsPathEDFolders =
                    System.IO.Directory.GetFiles(VarDirInfo.FullName, @"*" + GlobalVariable.ExtenFileZipED, SearchOption.AllDirectories);
                // Counts package archives in the folder and in all its subfolders; even one blocks
                // the delete and the count is reported.
                if (VarDirsPathEDFolders.LongLength > 0)
                {
                    GlobalFunction.MessageBoxShow(this, @"У вибраному Вами каталозі і підкаталогах містяться " + VarDirsPathEDFolders.LongLength.ToString() +
                        " архів(них) файл(ів), спочатку необхідно видалити файли а після видалити каталог");
                    return;
                }
                string[] VarDirsPathEDFoldersAll =
                    System.IO.Directory.GetFiles(VarDirInfo.FullName, @"*.*", SearchOption.AllDirectories);
                // Other files are counted as all files minus the archives. Example: 7 files in
                // total and no archives gives a prompt about 7 other files.
                if ((VarDirsPathEDFoldersAll.LongLength - VarDirsPathEDFolders.LongLength) > 0)
                {
                    if (GlobalFunction.MessageBoxShow(this, @"У вибраному Вами каталозі і підкаталогах містяться ще " +
                        (VarDirsPathEDFoldersAll.LongLength - VarDirsPathEDFolders.LongLength).ToString() +
                            " файл(ів) (не архівние), Ви бажаєте видалити каталог ?",
                        300, @"Увага !", @"",
                        this, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning, true,
                        MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                System.IO.Directory.Delete(VarDirInfo.FullName, true);
                // The deletion can finish late, so the folder is polled up to five times with two
                // seconds between checks, about ten seconds at most, before it counts as failed.
                for (int i = 0; i < 5; i++)
                {
                    if (!Directory.Exists(VarDirInfo.FullName)) break;
                    System.Threading.Thread.Sleep(2000);
                }
                if (System.IO.Directory.Exists(VarDirInfo.FullName))
                {
                    GlobalFunction.MessageBoxShow(this, "Помилка при видаленні каталогу");
                    return;
                }
                // The node is removed only after the folder is gone from disk; the grid then
                // reloads for the node the tree now has selected.
                TvDirView.SelectedNode.Remove();
                EventLoad(TvDirView.SelectedNode);
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод команда контекст.меню для копирования - пути дириктории
        /// </summary>
        private void TsmiCopyPathDir_Click(object sender, EventArgs e)
        {
            try
            {
                if (
                    TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0 ||
                    TvDirView.SelectedNode == null
                    ) return;
                DirectoryInfo VarDirInfo = TvDirView.SelectedNode.Tag as DirectoryInfo;
                if (VarDirInfo == null)
                {
                    GlobalFunction.MessageBoxShow(this, "Відсутні відомості про каталог");
                    return;
                }
                // Selecting the desktop node copies nothing, and no message is shown.
                if (System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) == VarDirInfo.FullName)
                {
                    return;
                }
                System.Windows.Forms.Clipboard.SetText(VarDirInfo.FullName);
            }
            catch (Exception ex)
            {
                GlobalFunction.MessageBoxShow(this, ex.Message);
            }
        }

        /// <summary>
        /// Метод срабатывает при клике правой кнопкой мыши на узле дерева каталогов
        /// </summary>
        private void TvDirView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (TvDirView == null || TvDirView.Nodes == null || TvDirView.Nodes.Count <= 0) return;
            // A right-click selects the clicked node first, so the context menu acts on it. The
            // load is done directly because selection from code does not trigger one.
            if (e.Button == MouseButtons.Right)
            {
                TvDirView.SelectedNode = e.Node;
                EventLoad(TvDirView.SelectedNode);
            }
        }

        /// <summary>
        /// Метод срабатывает при загрузке формы - создает криптопровайдер
        /// </summary>
        private void FrmMainViewED_Load(object sender, EventArgs e)
        {
            string VarStrErr = string.Empty;
            // Creates the crypto provider set in GlobalVariable.SelectCSP. MvOED is later used for
            // every signature check on attachments.
            MvOED = GlobalFunctionClient.CreateCSP(GlobalVariable.SelectCSP, out VarStrErr);
            if (MvOED == null)
            {
                GlobalFunction.MessageBoxShow(this, VarStrErr, 300, @"", @"", this);
                // Without a provider the form shows the error and closes during Load, before it is
                // shown.
                Close();
                return;
            }
        }

        #endregion
    }
}
