/*
 * Creates the crypto provider, sends message log entries to the message logger, pulls address-book
 * changes from the server into the local database, reads a folder id from a tree node, checks or
 * reopens the server session and builds an attachment path in the local repository. Most methods
 * catch their own exceptions and report failure through a returned false, null or empty value plus
 * an error string. GetIdNodDir reads an InformationNode back from a TreeNode's Tag, and
 * InformationNode carries a folder's ids, name and default templates.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using NLog;
using RenraDex;
using ModuleMailCooperate;
using DataClasses;

namespace ClientCore
{
    public class GlobalFunctionClient
    {
        #region Функція створення криптографічного провайдеру

        /// <summary>
        /// A null argument selects the Talvivio provider; any other provider value produces the error
        /// message and returns null.
        /// </summary>
        public static IOperationED CreateCSP(ViewCSP VarCSP, out string VarStrErr)
        {
            VarStrErr = string.Empty;

            if (VarCSP == null)
            {
                VarCSP = new ViewCSP();
                VarCSP.CodeCSP = EnumerationCSP.TalvivioCSP.ToString();
                VarCSP.NameCSP = "Talvivio";
                VarCSP.FullNameCSP = VarCSP.NameCSP;
                VarCSP.SelectCSP = EnumerationCSP.TalvivioCSP;
            }
            try
            {
                switch (VarCSP.SelectCSP)
                {
                    case EnumerationCSP.TalvivioCSP:
                        return new TalvivioOperationED();
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }

            // When the constructor threw, its message follows the fixed heading after a blank
            // line. Otherwise VarStrErr is still empty here and the heading stands alone.
            VarStrErr = "Відсутній криптопровайдер" + Environment.NewLine + Environment.NewLine + VarStrErr;

            return null;
        }
        #endregion
        #region Функція збереження журналу в базі повідомлення

        /// <summary>
        /// Sends each entry of VarListMesLogs to the message logger at Info level, tagged with the
        /// message head id and the GUID of the message's MesCMS row. Preconditions are checked in
        /// order: exactly one MesCMS row, that row being a typed MesCMSRow (the as cast gives null
        /// otherwise), and an id present. Any miss returns false with a message. A null dataset or
        /// list throws inside the try and comes back as false with the exception text.
        /// </summary>
        public static bool SaveMesLogs(uint? VarIdMesHead, DSMessage VarDSMessage, List<MesLogs> VarListMesLogs, out string VarStrErr)
        {
            VarStrErr = string.Empty;

            try
            {
                if (VarDSMessage.MesCMS.Rows.Count != 1)
                {
                    VarStrErr = "При формуванні ЕД сталася помилка";
                    return false;
                }

                DSMessage.MesCMSRow varMesCMSRow = VarDSMessage.MesCMS.Rows[0] as DSMessage.MesCMSRow;
                if (varMesCMSRow == null)
                {
                    VarStrErr = "При формуванні ЕД сталася помилка";
                    return false;
                }
                
                if(!VarIdMesHead.HasValue)
                {
                    VarStrErr = "При формуванні ЕД сталася помилка, відсутній унікальний номер ЕД";
                    return false;
                }

                // An empty list returns true. A null GlobalVariable.VarMesLogs skips every entry
                // and also returns true. All entries of one call share the same id and GUID.
                foreach (MesLogs varMesLogs in VarListMesLogs)
                {
                    /// додавання до стандартного журналу
                    if (GlobalVariable.VarMesLogs != null)
                        GlobalVariable.VarMesLogs.Log(GlobalFunction.SetLogMesDataBase(varMesLogs.Message, LogLevel.Info, "LoggerMesLogs", (uint)(VarIdMesHead.HasValue ? VarIdMesHead.Value : 0), varMesCMSRow.MesGuid.ToString()));
                }
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
                return false;
            }

            return true;
        }
        #endregion
        #region Функція оновлення адресної книги

        /// <summary>
        /// Pulls changes to eight address-book tables from the server and imports them into the
        /// local database. A server instance (IsServer equal to 1) returns true at once with no
        /// work. Any exception ends the run with false and the exception text, including one from a
        /// missing version number below. Errors the imports report through strError do not stop the
        /// run. Each call overwrites strError, so on success it holds whatever the last import
        /// left.
        /// </summary>
        public static bool UpdateAddressBook(out string strError)
        {
            strError = string.Empty;
            if (GlobalVariableClient.IsServer == 1)
            {
                return true;
            }

            try
            {
                DataTable varDataTablePersonsVer = new DataTable();
                DataTable varDataTableAgentVer = new DataTable();
                DataTable varDataTableSpaceVer = new DataTable();
                DataTable varDataTableAccountVer = new DataTable();
                DataTable varDataTableHistoryCertifVer = new DataTable();
                DataTable varDataTableHistoryCertifEncryptVer = new DataTable();
                DataTable varDataTableAccGrListVer = new DataTable();

                uint? varIdRemAddressBook_CheckAddressBook = DataClasses.CSqlQuery.Persons_ReturnNewVer(out strError);
                uint? varIdRemAddressBook = DataClasses.CSqlQuery.Agent_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_1 = DataClasses.CSqlQuery.Space_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_3 = DataClasses.CSqlQuery.Account_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_2 = DataClasses.CSqlQuery.AccGroup_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_4 = DataClasses.CSqlQuery.HistoryCertif_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_5 = DataClasses.CSqlQuery.HistoryCertifEncrypt_ReturnNewVer(out strError);
                uint? varIdRemAddressBook_6 = DataClasses.CSqlQuery.AccGrList_ReturnNewVer(out strError);

                // Each local number n is sent as n - 1, and 1 is sent as null: 5 asks with 4, and
                // 1 asks with null. A null number makes .Value throw InvalidOperationException,
                // which the catch turns into false. A 0 wraps in uint arithmetic to 4294967295
                // before the cast to long.
                varDataTablePersonsVer = Client.PersonsVer_Select(varIdRemAddressBook_CheckAddressBook.Value != 1 ? (long?)(varIdRemAddressBook_CheckAddressBook.Value - 1) : null);
                varDataTableAgentVer = Client.AgentVer_Select(varIdRemAddressBook.Value != 1 ? (long?)(varIdRemAddressBook.Value - 1) : null);
                varDataTableSpaceVer = Client.SpaceVer_Select(varIdRemAddressBook_1.Value != 1 ? (long?)(varIdRemAddressBook_1.Value - 1) : null);
                varDataTableAccountVer = Client.AccountVer_Select(varIdRemAddressBook_3.Value != 1 ? (long?)(varIdRemAddressBook_3.Value - 1) : null);
                varDataTableHistoryCertifVer = Client.HistoryCertifVer_Select(varIdRemAddressBook_4.Value != 1 ? (long?)(varIdRemAddressBook_4.Value - 1) : null);
                varDataTableHistoryCertifEncryptVer = Client.HistoryCertifEncryptVer_Select(varIdRemAddressBook_5.Value != 1 ? (long?)(varIdRemAddressBook_5.Value - 1) : null);
                DataTable varDataTableAccGroupVer = Client.AccGroupVer_Select(varIdRemAddressBook_2.Value != 1 ? (long?)(varIdRemAddressBook_2.Value - 1) : null);
                varDataTableAccGrListVer = Client.AccGrListVer_Select(varIdRemAddressBook_6.Value != 1 ? (long?)(varIdRemAddressBook_6.Value - 1) : null);

                // Import order is groups, persons, agents, spaces, accounts, both certificate
                // histories, then group membership. Account rows refer to GuidSp, GuidAg and
                // GuidPer, and membership rows refer to GuidAccGr and GuidAcc, so the tables
                // holding those GUIDs are imported first.
                foreach (DataRow varDataRow in varDataTableAccGroupVer.Rows)
                {
                    DataClasses.CSqlQuery.AccGroup_Import(varDataRow["NameAccGr"], varDataRow["GuidAccGr"], varDataRow["VerAccGr"], out strError);
                }

                foreach (DataRow varDataRow in varDataTablePersonsVer.Rows)
                {
                    DataClasses.CSqlQuery.Persons_Import(varDataRow["FamilyName"], varDataRow["Name"], varDataRow["Patronymic"], varDataRow["GuidPer"], varDataRow["VerPer"], out strError);
                }

                foreach (DataRow varDataRow in varDataTableAgentVer.Rows)
                {
                    DataClasses.CSqlQuery.Agent_Import(varDataRow["FullName"], varDataRow["ShortName"], varDataRow["EDRPOU"], varDataRow["GuidAg"], varDataRow["VerAg"], out strError);
                }

                foreach (DataRow varDataRow in varDataTableSpaceVer.Rows)
                {
                    // VerSp is converted to uint here, unlike the other version columns, which are
                    // passed as raw objects. A DBNull or non-numeric VerSp throws and aborts every
                    // import still to come.
                    DataClasses.CSqlQuery.Space_Import(varDataRow["SpName"], varDataRow["IP"], varDataRow["Port"], varDataRow["GuidSp"], Convert.ToUInt32(varDataRow["VerSp"]), varDataRow["AliasSpace"], out strError);
                }

                foreach (DataRow varDataRow in varDataTableAccountVer.Rows)
                {
                    DataClasses.CSqlQuery.Account_Import(varDataRow["GuidSp"], varDataRow["GuidAg"], varDataRow["GuidPer"], varDataRow["X509Certificate"], varDataRow["X509CertificateEncrypt"], varDataRow["IdCA"], varDataRow["VerAcc"], varDataRow["GuidAcc"], varDataRow["AliasAcc"], varDataRow["AccLevel"], out strError);

                }

                foreach (DataRow varDataRow in varDataTableHistoryCertifVer.Rows)
                {
                    DataClasses.CSqlQuery.HistoryCertif_Import(varDataRow["Certificate"], varDataRow["DateHist"], varDataRow["GuidHC"], varDataRow["VerHC"], varDataRow["GuidAcc"], out strError);
                }

                foreach (DataRow varDataRow in varDataTableHistoryCertifEncryptVer.Rows)
                {
                    DataClasses.CSqlQuery.HistoryCertifEncrypt_Import(varDataRow["Certificate"], varDataRow["DateHist"], varDataRow["GuidHCEn"], varDataRow["VerHCEn"], varDataRow["GuidAcc"], out strError);
                }

                foreach (DataRow varDataRow in varDataTableAccGrListVer.Rows)
                {
                    // A row is deleted locally only when GuidAccGrList, GuidAcc and IsDelete are
                    // all non-null and IsDelete is 1. Every other row goes to AccGrList_Import,
                    // including one with a null key.
                    if (varDataRow["GuidAccGrList"] != System.DBNull.Value && varDataRow["GuidAcc"] != System.DBNull.Value && varDataRow["IsDelete"] != System.DBNull.Value && Convert.ToInt32(varDataRow["IsDelete"]) == 1)
                    {///видаляємо
                        DataClasses.CSqlQuery.AccGrList_GUID_Delete(varDataRow["GuidAccGrList"], varDataRow["GuidAcc"], out strError);
                    }
                    else
                    {///вносимо запис
                        DataClasses.CSqlQuery.AccGrList_Import(varDataRow["GuidAccGr"], varDataRow["GuidAcc"], varDataRow["GuidAccGrList"], varDataRow["VerAccGrList"], out strError);
                    }
                }   
            }
            catch (Exception e)
            {
                strError = e.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region Функції для оновлення дерева папок

        /// <summary>
        /// Gives a folder node's id as text. With VarIsIdGlobalRef set and an InformationNode in
        /// Tag holding VarIdGlobalRef, it returns that number: an id of 42 gives "42". In every
        /// other case it returns the node's Name. A null node, or any exception, gives an empty
        /// string.
        /// </summary>
        public static string GetIdNodDir(TreeNode VarNode, bool VarIsIdGlobalRef)
        {
            try
            {
                if (VarNode == null)
                    return string.Empty;

                if (VarIsIdGlobalRef)
                {
                    InformationNode vNode = VarNode.Tag as InformationNode;
                    if (vNode != null && vNode.VarIdGlobalRef.HasValue)
                        return vNode.VarIdGlobalRef.Value.ToString();
                }
                return VarNode.Name;
            }
            catch
            {
            }
            return string.Empty;
        }
        #endregion

        #region Функція перевірки зєднання з сервером

        /// <summary>
        /// Returns true when the session is already open. If VarIsReconect is set, it also returns
        /// true when a new session, started with the globally selected crypto provider, device and
        /// certificate, comes back with VerificationResult Fit. A null session or any other status
        /// counts as failure. A failure returns false with an offline notice, followed by a blank
        /// line and the last error text when there is one. An exception returns false with only its
        /// message.
        /// </summary>
        public static bool IsSessionOpened_CSK_KFC(out string VarStrErr, bool VarIsReconect = true)
        {
            VarStrErr = string.Empty;

            DataClasses.DataContracts.SessionInfoData varSessionInfoData = null;
            try
            {
                // When reconnecting, StartSession overwrites this call's VarStrErr, so the notice
                // carries the later error.
                if (Client.IsSessionOpened(out VarStrErr))
                    return true;
                if (VarIsReconect)
                {
                    varSessionInfoData = Client.StartSession(GlobalVariable.ICryptCSP, GlobalVariable.DeviceSelect, GlobalVariable.X509Certificate2Select, out VarStrErr);
                    if (varSessionInfoData != null)
                        if (varSessionInfoData.VerificationResult == CertificateStatus.Fit)
                            return true;
                }
                VarStrErr = "Підключиться до мережі не вдалося, Ви працюєте в OFF LINE режимі" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
            }
            catch (Exception e)
            {
                VarStrErr = e.Message;
            }
            return false;
        }
        #endregion

        #region Функція для формування абсолютного шляху до документу

        /// <summary>
        /// Joins the parts with backslashes; blank parts are dropped along with their separator,
        /// judging by the IsValue arguments. The root is taken as it is, ending with its separator
        /// as the repository path does: "C:\Repo\" + "12" + "g1" + "g2" + "a.pdf" gives
        /// "C:\Repo\12\g1\g2\a.pdf".
        /// </summary>
        public static string ReturnPath(string VarPathClientRepository, string VarIdAccFolfer, string VarMessageGUIDFolfer, string VarAttGUIDFolfer, string VarAttGUIDNameFile)
        {
            return
                 GlobalFunction.IsValue(VarPathClientRepository, "").ToString() +
                 GlobalFunction.IsValue(VarIdAccFolfer, "", "\\").ToString() +                /// визначаємо айдишник користувача

                 GlobalFunction.IsValue(VarMessageGUIDFolfer, "", "\\").ToString() +          /// визначаємо айдишник повідомлення

                 GlobalFunction.IsValue(VarAttGUIDFolfer, "", "\\").ToString() +              /// визначаємо айдишник вкладення

                 GlobalFunction.IsValue(VarAttGUIDNameFile, "").ToString();                   /// визначаємо назву вкладення
        }
        #endregion
    }

    /// <summary>
    /// Holds the data kept in a TreeNode's Tag, as GetIdNodDir expects. Besides the ids, level,
    /// type and name it carries default Word and Excel templates with their names, an Excel range,
    /// the full form name and an icon index. The fields are public, so any code holding the object
    /// can change them.
    /// </summary>
    public class InformationNode
    {
        #region Загальні злементи

        /// <summary>
        /// UniqueIdentifierDir
        /// </summary>
        public uint? VarIdGlobalRef = null;
        /// <summary>
        /// UniqueIdentifierDirParent
        /// </summary>
        public uint? VarIdParentRef = null;
        public string VarNameDir = string.Empty;
        public int? VarLevelSheet = null;
        public int? VarTypeDir = null;

        #endregion

        #region Мдаланні змінні

        public byte[] VarDefaultTempFileWord = null;
        public string VarDefaultNameTempFileWord = string.Empty;
        public byte[] VarDefaultTempFileExcel = null;
        public string VarDefaultNameTempFileExcel = string.Empty;
        public string VarDefaultDocRangeExcel = string.Empty;

        /// <summary>
        /// Повне ім’я форми: Відділ1.Підрозділ1.Назва1.Назва2.Назва3…
        /// </summary>
        public string VarDefaultFullNameForm = string.Empty;
        public int? VarIconIndex = null;
        #endregion

        #region Функция создания узла

        /// <summary>
        /// Sets only the ids, level and name. The type, templates, form name and icon keep their
        /// null or empty defaults.
        /// </summary>
        public InformationNode(uint? VarIdGlobalRef, uint? VarIdParentRef, int? VarLevelSheet, string VarNameDir)
        {
            this.VarIdGlobalRef = VarIdGlobalRef;
            this.VarIdParentRef = VarIdParentRef;
            this.VarLevelSheet = VarLevelSheet;

            this.VarNameDir = VarNameDir;
        }

        /// <summary>
        /// Takes object-typed values and copies each one only when IsValue does not turn it into
        /// null, so a skipped argument leaves its field at the initializer default. Numbers go
        /// through Convert, which throws on text that is not a number and, for the uint ids, on a
        /// negative value. The template arguments are cast with as, so a value that is not a byte
        /// array stores null.
        /// </summary>
        public InformationNode(object VarIdGlobalRef, object VarIdParentRef, object VarLevelSheet, object VarTypeDir, object VarNameDir, object VarDefaultTempFileWord, object VarDefaultNameTempFileWord, object VarDefaultTempFileExcel, object VarDefaultNameTempFileExcel, object VarDefaultDocRangeExcel, object VarDefaultFullNameForm, object VarIconIndex)
        {
            if (GlobalFunction.IsValue(VarIdGlobalRef, null) != null)
                this.VarIdGlobalRef = Convert.ToUInt32(VarIdGlobalRef);

            if (GlobalFunction.IsValue(VarIdParentRef, null) != null)
                this.VarIdParentRef = Convert.ToUInt32(VarIdParentRef);

            if (GlobalFunction.IsValue(VarLevelSheet, null) != null)
                this.VarLevelSheet = Convert.ToInt32(VarLevelSheet);

            if (GlobalFunction.IsValue(VarTypeDir, null) != null)
                this.VarTypeDir = Convert.ToInt32(VarTypeDir);

            if (GlobalFunction.IsValue(VarNameDir, null) != null)
                this.VarNameDir = VarNameDir.ToString();

            if (GlobalFunction.IsValue(VarDefaultTempFileWord, null) != null)
                this.VarDefaultTempFileWord = VarDefaultTempFileWord as byte[];

            if (GlobalFunction.IsValue(VarDefaultNameTempFileWord, null) != null)
                this.VarDefaultNameTempFileWord = VarDefaultNameTempFileWord.ToString();

            if (GlobalFunction.IsValue(VarDefaultTempFileExcel, null) != null)
                this.VarDefaultTempFileExcel = VarDefaultTempFileExcel as byte[];

            if (GlobalFunction.IsValue(VarDefaultNameTempFileExcel, null) != null)
                this.VarDefaultNameTempFileExcel = VarDefaultNameTempFileExcel.ToString();

            if (GlobalFunction.IsValue(VarDefaultDocRangeExcel, null) != null)
                this.VarDefaultDocRangeExcel = VarDefaultDocRangeExcel.ToString();

            if (GlobalFunction.IsValue(VarDefaultFullNameForm, null) != null)
                this.VarDefaultFullNameForm = VarDefaultFullNameForm.ToString();

            if (GlobalFunction.IsValue(VarIconIndex, null) != null)
                this.VarIconIndex = Convert.ToInt32(VarIconIndex);
        }
        #endregion
    }
}
