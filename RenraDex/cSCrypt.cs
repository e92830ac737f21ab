using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


namespace RenraDex
{
    public class cDevice
    {
        public int UsbSlot { get { return fieldUsbSlot; } set { fieldUsbSlot = value; } }
        public string DeviceType { get { return fieldDeviceType; } set { fieldDeviceType = value; } }
        public string DeviceName { get { return fieldDeviceName; } set { fieldDeviceName = value; } }
        public eTokenType enTokenType { get { return fieldEnTokenType; } set { fieldEnTokenType = value; } }
        public string PIN { get { return fieldPIN; } set { fieldPIN = value; } }

        /// <summary>
        /// A slot of -1 and the type "TokenUnknown" are the values before a device is assigned.
        /// </summary>
        private int fieldUsbSlot = -1;
        private string fieldDeviceType = "TokenUnknown";
        private string fieldDeviceName = string.Empty;
        private eTokenType fieldEnTokenType;
        private string fieldPIN = string.Empty;

        /// <summary>
        /// Equality compares every field, including PIN, so two handles to the same slot with
        /// different PINs are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {

            try
            {
                cDevice D = obj as cDevice;
                if (D != null
                    && UsbSlot == D.UsbSlot 
                    && DeviceType == D.DeviceType 
                    && DeviceName == D.DeviceName
                    && enTokenType == D.enTokenType
                    && PIN == D.PIN) return true;
            }
            catch { }
            return false;
        }
    }

    public static class cFileCrypt
    {
        /// <summary>
        /// Encrypts a whole file with a new random AES-256 key and IV. Returns false with strError
        /// set on any failure; Key is null unless a key was generated.
        /// </summary>
        public static bool Encrypt(string strSourceFile, string strDestFile, out byte[] Key, int nBufSize, out string strError)
        {
            strError = string.Empty;
            Key = null;

            try
            {
                // Checks run before anything is deleted, so a rejected call leaves the destination
                // file untouched.
                if (strSourceFile == null || strSourceFile.Length == 0 || !File.Exists(strSourceFile))
                {
                    strError = "Файл на шифрування відсутній";
                    return false;
                }
                // Both paths are made absolute and compared ignoring case, so two different
                // spellings of one path (relative against absolute, for example) are rejected.
                if (Path.GetFullPath(strSourceFile).ToUpper() == Path.GetFullPath(strDestFile).ToUpper())
                {
                    strError = "Шляхи файлу на шифрування та файлу отримувача співпадають";
                    return false;
                }

                if (nBufSize < 1)
                {
                    strError = "Невірний розмір буферу читання файлу";
                    return false;
                }

                // An existing destination is deleted before encryption starts, so if encryption
                // then fails, the old file is gone and a partial file may be left behind.
                if (File.Exists(strDestFile)) File.Delete(strDestFile);

                using (Rijndael rijndael = Rijndael.Create())
                {
                    rijndael.KeySize = 256;
                    rijndael.BlockSize = 128;
                    rijndael.FeedbackSize = 128;
                    // Key and IV are generated only after KeySize and BlockSize are set, so their
                    // lengths come out as 32 and 16 bytes.
                    rijndael.GenerateKey();
                    rijndael.GenerateIV();

                    // The returned Key is the 32-byte AES key followed by the 16-byte IV, 48 bytes
                    // in all; Decrypt accepts only this layout and length.
                    Key = new byte[rijndael.Key.Length + rijndael.IV.Length];
                    System.Buffer.BlockCopy(rijndael.Key, 0, Key, 0, rijndael.Key.Length);
                    System.Buffer.BlockCopy(rijndael.IV, 0, Key, rijndael.Key.Length, rijndael.IV.Length);
                    // Mode and padding must match Decrypt exactly; with CBC and PKCS7, a 100-byte
                    // file becomes 112 bytes of ciphertext, and an empty file becomes one 16-byte
                    // padding block.
                    rijndael.Mode = CipherMode.CBC;
                    rijndael.Padding = PaddingMode.PKCS7;
                    ICryptoTransform transform = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
                    // The encrypted output carries no key, IV or header, so the file cannot be
                    // decrypted without the Key buffer returned here.
                    using (FileStream msEncrypt = new FileStream(strDestFile, FileMode.Create))
                    {
                        // Disposing the CryptoStream writes the final padded block; the
                        // destination file is complete only after this using block closes.
                        using (CryptoStream cs = new CryptoStream(msEncrypt, transform, CryptoStreamMode.Write))
                        {
                            int nBytesRead = 0;
                            byte[] buff = new byte[nBufSize];

                            using (FileStream fsSource = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                do
                                {
                                    nBytesRead = fsSource.Read(buff, 0, buff.Length);
                                    if (nBytesRead <= 0) break;

                                    cs.Write(buff, 0, nBytesRead);
                                    // Flush does not write a partial block; up to 15 bytes may
                                    // stay buffered until the stream is disposed.
                                    cs.Flush();
                                } while (nBytesRead > 0);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception's type name and any inner exception are added so failures can be
                // told apart from the text alone.
                strError = e.Message + " (" + e.GetType().FullName + ")";
                if (e.InnerException != null) strError += "; " + e.InnerException.Message + " (" + e.InnerException.GetType().FullName + ")";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reverses Encrypt. Key must be the exact 48-byte buffer that Encrypt returned for this
        /// file.
        /// </summary>
        public static bool Decrypt(string strSourceFile, string strDestFile, byte[] Key, int nBufSize, out string strError)
        {
            strError = string.Empty;

            try
            {
                // 48 = 32 key bytes for AES-256 plus a 16-byte IV, matching the buffer Encrypt
                // returns.
                if (Key == null || Key.Length != 48)
                {
                    strError = "Невірний ключ розшифрування";
                    return false;
                }
                if (strSourceFile == null || strSourceFile.Length == 0 || !File.Exists(strSourceFile))
                {
                    strError = "Файл на розшифрування відсутній";
                    return false;
                }
                if (Path.GetFullPath(strSourceFile).ToUpper() == Path.GetFullPath(strDestFile).ToUpper())
                {
                    strError = "Шляхи файлу на розшифрування та файлу отримувача співпадають";
                    return false;
                }

                if (nBufSize < 1)
                {
                    strError = "Невірний розмір буферу читання файлу";
                    return false;
                }

                // As in Encrypt, the destination is deleted up front; a wrong key or damaged input
                // can leave a partial or empty output file.
                if (File.Exists(strDestFile)) File.Delete(strDestFile);

                // Split the combined buffer back into key (bytes 0..31) and IV (bytes 32..47) in
                // the same order Encrypt wrote them.
                byte[] key = new byte[32];
                System.Buffer.BlockCopy(Key, 0, key, 0, 32);
                byte[] iv = new byte[16];
                System.Buffer.BlockCopy(Key, 32, iv, 0, 16);

                using (Rijndael rijndael = Rijndael.Create())
                {
                    rijndael.KeySize = 256;
                    rijndael.BlockSize = 128;
                    rijndael.FeedbackSize = 128;
                    rijndael.Key = key;
                    rijndael.IV = iv;
                    rijndael.Mode = CipherMode.CBC;
                    rijndael.Padding = PaddingMode.PKCS7;
                    ICryptoTransform transform = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);

                    using (FileStream fsEncrypt = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The source length is stored but not used by the read loop below.
                        long nSourceFileLength = fsEncrypt.Length;
                        using (CryptoStream cs = new CryptoStream(fsEncrypt, transform, CryptoStreamMode.Read))
                        {
                            int nBytesRead = 0;
                            byte[] buff = new byte[nBufSize];

                            using (FileStream msDecrypt = new FileStream(strDestFile, FileMode.Create))
                            {
                                do
                                {
                                    // A wrong key or a truncated ciphertext is detected only when
                                    // the padding is checked at the end of the stream, so the
                                    // exception can come after most of the output is already
                                    // written.
                                    nBytesRead = cs.Read(buff, 0, buff.Length);
                                    if (nBytesRead <= 0) break;

                                    msDecrypt.Write(buff, 0, nBytesRead);
                                    msDecrypt.Flush();
                                } while (nBytesRead > 0);
                            }
                        }
                    }
                }
            }
            catch(System.Exception e)
            {
                // Unlike Encrypt, only the outer exception message is reported, without its type
                // or inner exception.
                strError = e.Message;
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds the result of checking one signer. A null nullable field means that check was not done
    /// or gave no result.
    /// </summary>
    public class cSignerInfo
    {
        public X509Certificate2 X509Cert = null;
        public int verificationStatus = 0;
        public DateTime? TimeStamp = null;
        public bool? IsValidTimeStamp = null;
        public string strTimeStampResponse = null;
        public X509Certificate2 X509CertTimeStampServer = null;
        public bool? IsValidOCSPResponse = null;
        public string strOCSPResponse = null;
        /// <summary>
        /// Set only when the OCSP response reports a revocation time.
        /// </summary>
        public DateTime? dtRevokedOCSPResponse = null;
    }

    /// <summary>
    /// Operations on key tokens: listing devices and certificates, signing and verifying with
    /// CMS/PKCS#7, CMS encryption, timestamp and OCSP checks.
    /// </summary>
    public interface ICrypt
    {
        //Вернуть список доступных ключевых носителей
        List<cDevice> GetDeviceList(out string strError);
        //Вернуть список доступных сертификатов пользователя с устройства nSlotID типа eType
        X509Certificate2Collection GetCertificateList(int nSlotID, eTokenType eType, out string strError);
        //Проверить пин-код пользователя
        bool CheckPIN(cDevice device, out string strError);

        //Подписать буфер данных rawData. Блок данных будет присоединен к CMS контейнеру если bIsDataAttached == true
        //Параметры:
        // rawData - байтовый массив данных для подписи
        // bIsDataAttached - признак приаттаченых данных.
        //true - rawData будет присоединена до CMS контейнера, false - rawData отделена от CMS контейнера
        // Device - устройство, на котором сгенерирован подписывающий ключ
        //UserCert - сертификат подписывающего ключа
        //strSignResult - возвращаемый результат процедуры
        //VarstrVeirfyStatus - результат верификации сертификата подписывающего ключа
        byte[] SignData(byte[] rawData, bool bIsDataAttached, cDevice device, X509Certificate2 UserCert, out string strSignResult, out string VarstrVeirfyStatus);
        //Заверить существующую электронную цифровую подпись rawCMS
        //Параметры:
        // rawCMS - электронная цифровая подпись, электроннтую подпись которой необходимо заверить
        // rawData - массив отделеннных данных, либо null в случае если данные присоединены
        // Device - устройство, на котором сгенерирован подписывающий ключ
        //UserCert - сертификат подписывающего ключа
        //strSignResult - возвращаемый результат процедуры
        //VarstrVeirfyStatus - результат верификации сертификата подписывающего ключа
        byte[] SignDataExt(byte[] rawCMS, byte[] rawData, cDevice device, X509Certificate2 UserCert, out string strSignResult, out string VarstrVeirfyStatus);

        //Подписать файл strFile. Файл будет присоединен к CMS контейнеру (может занимать большой объем памяти)
        //Параметры:
        // strFile - путь к файлу для подписи
        // Device - устройство, на котором сгенерирован подписывающий ключ
        //UserCert - сертификат подписывающего ключа
        // nBufSize - размер буфера чтения файла
        //strSignResult - возвращаемый результат процедуры
        //Возвращает:
        // byte[] - сгенерированая электронная цифровая подпись, полученная в формате CMS/PKCS#7. NULL в случае ошибки
        //VarstrVeirfyStatus - результат верификации сертификата подписывающего ключа
        byte[] SignFileData(string strFile, cDevice device, X509Certificate2 UserCert, int nBufSize, out string strSignResult, out string VarstrVeirfyStatus);
        //Заверить существующую электронную цифровую подпись rawCMS файла strFile. 
        //Параметры:
        // strFile - путь к файлу для заверения подписи
        // Device - устройство, на котором сгенерирован подписывающий ключ
        //UserCert - сертификат подписывающего ключа
        // nBufSize - размер буфера чтения файла
        //strSignResult - возвращаемый результат процедуры
        //Возвращает:
        // byte[] - сгенерированая электронная цифровая подпись, полученная в формате CMS/PKCS#7. NULL в случае ошибки
        //VarstrVeirfyStatus - результат верификации сертификата подписывающего ключа
        byte[] SignFileDataExt(byte[] rawCMS, string strFile, cDevice device, X509Certificate2 UserCert, int nBufSize, out string strSignResult, out string VarstrVeirfyStatus);

        //Проверить электронную цифровую подпись данных
        //Параметры:
        // rawCmsAdvanced - электронная цифровая подпись, которую необходимо верифицировать
        // rawData - массив отделенных данных, либо null в случае если данные присоединены
        // strVerifyResult - возвращаемый результат процедуры
        //Возвращает: 
        //bool true - данные на соответствии подписи, false - данные не соответствуют подписи
        bool SignVerify(byte[] rawCmsAdvanced, ref byte[] rawData, out List<cSignerInfo> lstSigners, out string strVerifyResult);
        //Проверить электронную цифровую подпись файла
        //Параметры:
        // strFile - путь к файлу с данными, которые необходимо верифицировать (подписоные данные)
        // nBufSize - размер буфера чтения файла
        // strVerifyResult - возвращаемый результат процедуры
        //Возвращает: 
        //bool true - данные на соответствии подписи, false - данные не соответствуют подписи
        bool FileSignVerify(byte[] rawCmsAdvanced, string strFile, int nBufSize, out List<cSignerInfo> lstSigners, out string strVerifyResult);

        //Шифрование данных
        //Параметры:
        // rawData - массив данных, которые необходимо зашифровать
        // bIsDataAttached - признак приаттаченых данных. true - данные сохраняются в контейнере в неподписаном блоке, false - данные не будут сохранены в CMS контейнере 
        //X509RecipientCollection - коллекция, из которой получен сертификат открытого ключа получателя
        // encryptedData - массив, в который будет записаны зашифрованные данные
        // strError - возвращаемый результат процедуры
        //Возвращает: 
        //byte[] - массив данных шифр-блока ключа. Формат ключа CMS
        byte[] Encrypt(byte[] rawData, bool bIsDataAttached, X509Certificate2Collection X509RecipientCollection, out byte[] encryptedData, out string strError);
        //Расшифрование данных
        //Параметры:
        // rawCmsEnv - массив данных шифр-блока ключа. Формат ключа CMS
        // rawEncryptedData - массив данных, которые необходимо расшифровать
        // Device - устройство, на котором расположен ключ получателя
        //certX509Recipient - сертификат получателя
        // strError - возвращаемый результат процедуры
        // Возвращает: 
        // byte[] - данные из расшифрованного контейнера. Не заполнен требуемый атрибут - null
        byte[] Decrypt(byte[] rawCmsEnv, byte[] rawEncryptedData, cDevice device, X509Certificate2 certX509Recipient, out string strError);

        //Шифрование файла
        //Параметры:
        // strSourceFile - путь к файлу, который необходимо зашифровать
        // strDestFile - путь, по которому будет создан файл, полученный в результате шифрации. Формат — CMS, с обязательной перезаписью файла
        // X509RecipientCollection - коллекция, сертификатов открытых ключей, для которых осуществляется шифрование. Должен быть заполнен и не пуст.
        // nBufSize - размер буфера чтения файла
        // strError - возвращаемый результат процедуры
        //Возвращает: 
        //byte[] - массив данных шифр-блока ключа. Формат ключа CMS
        byte[] EncryptFile(string strSourceFile, string strDestFile,X509Certificate2Collection X509RecipientCollection, int nBufSize, out string strError);
        //Расшифрование файла
        //Параметры:
        // rawCmsEnv - массив данных шифр-блока ключа. Формат ключа CMS
        // strSourceFile - путь к файлу, который необходимо расшифровать. Формат — CMS
        // strDestFile - путь по которому будет создан файл, полученный в результате расшифрации. Должен отличаться от strSourceFile
        // Device - устройство, на котором расположен ключ получателя
        //certX509Recipient - сертификат получателя
        // nBufSize - размер буфера чтения файла
        // strError - возвращаемый результат процедуры
        bool DecryptFile(byte[] rawCmsEnv, string strSourceFile, string strDestFile, cDevice device, X509Certificate2 certX509Recipient, int nBufSize, out string strError);

        void setTimeStampServer(Uri TimeStampServer);
        void setTimeStampServerTimeOut(int nTimeOut);
        void setOCSPServer(Uri OCSPServer);

        void setDefaultProxy(bool bSetDefault, int nTimeOut);
        void setProxy(string ProxyAddress, int ProxyPort);
        void setProxy(string ProxyAddress, int ProxyPort, string User, string Password, string strDomainName, string StrAuthType);

        void setTRUSTED_CERTS_DIR(string Folder);

        DateTime? chkTimeStampServer(out string strError);
        void setOTHER_CERTS_DIR(string Folder);
        /// <summary>
        /// The overload without RetCount leaves the retry count to the implementation.
        /// </summary>
        bool VerifyOcspCertStatus(X509Certificate2 cert, out byte[] OCSP, out string strVerivyStatus);
        bool VerifyOcspCertStatus(X509Certificate2 cert, int RetCount, out byte[] OCSP, out string strVerivyStatus);
    }

    public enum eTokenType
    {
        Prog,  //Програмний ключ
        Chip,  //Апаратний ключ
        enProgToken = Prog,
        enChipToken = Chip,
        eTInCard = Chip,
    }
}
