/*
 * Signs and encrypts electronic-document data, both files on disk and byte arrays in memory,
 * through the crypto provider held in GlobalVariable.ICryptCSP. The signing methods walk the
 * ListSignLetters rows in table order. For each row they find a connected token holding a
 * certificate with the same public key as the row's stored certificate, check the stored PIN on
 * it, and apply a primary or secondary signature. Each signing result feeds the next call. The
 * encryption methods build a recipient collection from the MesRecievers rows, the current
 * account's encryption certificate and an optional extra certificate. Failures come back as a
 * Ukrainian message in an out string plus a null or false result, while successful steps append to
 * the MesLogs list and the DSLogHistED history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.IO;

using DataClasses;

using RenraDex;

namespace ClientCore
{
    public partial class TalvivioOperationED : IOperationED
    {
        /// <summary>
        /// Signs the file at VarStrSourceFile once per ListSignLetters row and returns the signed
        /// bytes in VarDataSignFile; true means every row was handled. A non-null VarHashSignLet
        /// counts as already signed data, so no row takes the primary branch and every signing row
        /// extends it. A row whose certificate public key matches an entry in VarSignerInfo is
        /// skipped: no token lookup, no signing. VarStrErr is the out target of many provider and
        /// logging calls, so it may hold text even on a true return; only the return value marks
        /// success.
        /// </summary>
        public bool SendSignFile(out byte[] VarDataSignFile, string VarStrSourceFile, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out string VarStrErr, DSLogHistED VarLogHistED, out string VarstrVeirfyStatus, List<cSignerInfo> VarSignerInfo, byte[] VarHashSignLet = null, int VarBufSize = GlobalVariable.BufferSize)
        {
            // VarHashSignLet seeds the output, so when no row signs anything the caller gets it
            // back unchanged.
            VarDataSignFile = VarHashSignLet;
            VarStrErr = string.Empty;
            VarstrVeirfyStatus = null;

            try
            {
                ICrypt ICrypt = GlobalVariable.ICryptCSP;

                // Without a provider no token can be listed or used, so the call ends here with a
                // message.
                if (ICrypt == null)
                {
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }

                // Snapshot of connected tokens; every row searches only this list, so a token
                // plugged in after this point is not seen during the call.
                List<cDevice> lstDevice = ICrypt.GetDeviceList(out VarStrErr);

                if (lstDevice == null)
                {
                    VarStrErr = "Відсутній список токенів" +
                        (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    return false;
                }

                if ((VarDSGlobal.Tables == null) && (VarDSGlobal.Tables.Count < 1))
                {
                    VarStrErr = "Відсутні дані";
                    return false;
                }

                // A table without signature rows is treated as an error, not as nothing to do.
                if (VarDSGlobal.ListSignLetters.Count < 1)
                {
                    VarStrErr = "Відсутні підписи";
                    return false;
                }

                // Rows run in table order and VarDataSignFile carries over between them, so once
                // any row has produced data every later row takes the secondary branch.
                foreach (DSGlobal.ListSignLettersRow TempRow in VarDSGlobal.ListSignLetters)
                {
                    cDevice TempcDevice;
                    List<cDevice> lstTempCD;

                    // A stored certificate is required even for a row that VarSignerInfo would let
                    // skip.
                    if (TempRow.IsCertificateNull())
                    {
                        VarStrErr = "Відсутній сертифікат для " + (TempRow.IsMainSignLet == 1 ? "підпису" : "додаткового підпису");
                        return false;
                    }

                    byte[] TempByteCert = TempRow.Certificate as byte[];

                    cSignerInfo TempSignerInfo = null;

                    // GetPublicKeyString compares raw public keys, so two certificates issued for
                    // the same key pair count as the same signer.
                    if ((VarSignerInfo != null) && (VarSignerInfo.Count > 0) && (TempByteCert != null))
                    {
                        X509Certificate2 TempLSLSert = GlobalFunction.ByteArrayToCertificate(TempByteCert);

                        if (TempLSLSert != null)
                        {
                            TempSignerInfo = VarSignerInfo.Find(delegate(cSignerInfo TempSI)
                            {
                                return TempSI.X509Cert.GetPublicKeyString() == TempLSLSert.GetPublicKeyString();
                            });
                        }
                    }

                    // Only rows with no matching signer go through device search and signing.
                    if (TempSignerInfo == null)
                    {
                        if (TempRow.IsTokenDeviceNull())
                        {
                            VarStrErr = "Відсутній токен для " + (TempRow.IsMainSignLet == 1 ? "підпису" : "додаткового підпису");
                            return false;
                        }

                        TempcDevice = TempRow.TokenDevice as cDevice;

                        X509Certificate2 TempcX509Certificate2 = null;

                        X509Certificate2 TempSertificate2 = GlobalFunction.ByteArrayToCertificate(TempByteCert);

                        string TempstrPK = TempSertificate2.GetPublicKeyString();

                        // Candidates are ordered with the stored device's exact name, type and USB
                        // slot first, then the same name and type on other slots. Example: stored
                        // device is name A, type T, slot 2; connected devices are (A,T,1),
                        // (A,T,2), (B,T,3); the list becomes (A,T,2), (A,T,1).
                        lstTempCD = lstDevice.Where(d => (TempcDevice.DeviceName == d.DeviceName) && (TempcDevice.DeviceType == d.DeviceType) &&
                            (TempcDevice.UsbSlot == d.UsbSlot)).ToList<cDevice>();
                        // ToList runs before AddRange, so Contains checks against the list as it
                        // stood after the first query, which keeps slot-matched devices from being
                        // added twice.
                        lstTempCD.AddRange(lstDevice.Where(d => (TempcDevice.DeviceName == d.DeviceName) && (TempcDevice.DeviceType == d.DeviceType) && (!lstTempCD.Contains(d))).ToList<cDevice>());

                        // For in-card tokens any device of the same type is tried last; in the
                        // example above (B,T,3) is appended when the stored device has that token
                        // type.
                        if (TempcDevice.enTokenType == eTokenType.eTInCard)
                        {
                            lstTempCD.AddRange(lstDevice.Where(d => (TempcDevice.DeviceType == d.DeviceType) && (!lstTempCD.Contains(d))).ToList<cDevice>());
                        }

                        bool TempbTrue = false;
                        bool TempbNeedTrueCheckPIN = false;

                        // The first device that holds the certificate and accepts the PIN wins. A
                        // PIN rejection only ends the scan of that device's certificates; the
                        // outer loop still tries the next candidate.
                        foreach (cDevice TempcDeviceTeck in lstTempCD)
                        {
                            if (TempbTrue)
                            {
                                break;
                            }

                            // Each call overwrites VarStrErr, and a device whose certificate list
                            // comes back null is passed over without an error.
                            X509Certificate2Collection collection = ICrypt.GetCertificateList(TempcDeviceTeck.UsbSlot, TempcDeviceTeck.enTokenType, out VarStrErr);

                            if (collection != null)
                            {
                                foreach (X509Certificate2 certificate in collection)
                                {
                                    if (certificate.GetPublicKeyString() == TempstrPK)
                                    {
                                        // The PIN kept for the stored device is copied onto the
                                        // live device object from lstDevice, which stays changed
                                        // for the rest of the call.
                                        TempcDeviceTeck.PIN = TempcDevice.PIN;

                                        if (ICrypt.CheckPIN(TempcDeviceTeck, out VarStrErr))
                                        {
                                            TempcX509Certificate2 = certificate;
                                            TempcDevice = TempcDeviceTeck;
                                            TempbTrue = true;
                                            break;
                                        }
                                        else
                                        {
                                            // Once set this is never cleared, but it is read only
                                            // when no device succeeded, to append the wrong-PIN
                                            // line to the error.
                                            TempbNeedTrueCheckPIN = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // One message covers both cases, no token holding the key and every holder
                        // rejecting the PIN, and names the certificate's simple name.
                        if (!TempbTrue)
                        {
                            VarStrErr = "Відсутній токен для сертифікату" + Environment.NewLine +
                                TempSertificate2.GetNameInfo(X509NameType.SimpleName, false) + 
                                (TempbNeedTrueCheckPIN ? Environment.NewLine + "Невірний PIN" : "");
                            return false;
                        }

                        // The primary signature is made from the source file only while nothing is
                        // signed yet; the certificate found on the token is passed on, not the
                        // row's stored bytes.
                        if ((TempRow.IsMainSignLet == 1) && (VarDataSignFile == null))
                        {
                            // The live device that passed the PIN check is passed here, together
                            // with the certificate found on it. VarBufSize is handed
                            // on as the read buffer size, 500000 by default.
                            VarDataSignFile = ICrypt.SignFileData(VarStrSourceFile, TempcDevice, TempcX509Certificate2, VarBufSize, out VarStrErr, out VarstrVeirfyStatus);

                            if (VarDataSignFile == null)
                            {
                                VarStrErr = "Помилка при накладенні первинної ЕЦП на вкладення" +
                                    (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                return false;
                            }

                            // The history insert sits inside this check too, so a null
                            // VarListMesLogs skips both the message and the history entry.
                            if (VarListMesLogs != null)
                            {
                                string TempStrFileName = string.Empty;

                                // A path that Path.GetFileName rejects only blanks the name in the
                                // log text; signing has already succeeded.
                                try
                                {
                                    TempStrFileName = Path.GetFileName(VarStrSourceFile);
                                }
                                catch
                                {
                                    TempStrFileName = string.Empty;
                                }

                                MesLogs TempMesLogs = new MesLogs();
                                TempMesLogs.Date = DateTime.Now;
                                TempMesLogs.Message = "Накладення основного підпису на вкладення   " + TempStrFileName + "  " + Environment.NewLine + TempcX509Certificate2.SubjectName.Name;
                                VarListMesLogs.Add(TempMesLogs);

                                GlobalFunction.InsertLogHistED(DateTime.Now, "Накладення основного підпису на вкладення   " + TempStrFileName + "  " + Environment.NewLine + TempcX509Certificate2.Subject + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            }
                        }

                        else if ((TempRow.IsMainSignLet == 2) || (VarDataSignFile != null))
                        {
                            // Reached by secondary rows, and by any row once data exists,
                            // including a primary row that comes later; SignFileDataExt gets the
                            // current signed bytes plus the source file, and its result replaces
                            // VarDataSignFile. A row whose IsMainSignLet is neither 1 nor 2 while
                            // no data exists signs nothing.
                            VarDataSignFile = ICrypt.SignFileDataExt(VarDataSignFile, VarStrSourceFile, TempcDevice, TempcX509Certificate2, VarBufSize, out VarStrErr, out VarstrVeirfyStatus);

                            if (VarDataSignFile == null)
                            {
                                VarStrErr = "Помилка при накладенні вторинної ЕЦП на вкладення" +
                                    (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                                return false;
                            }

                            if (VarListMesLogs != null)
                            {
                                string TempStrFileName = string.Empty;

                                try
                                {
                                    TempStrFileName = Path.GetFileName(VarStrSourceFile);
                                }
                                catch
                                {
                                    TempStrFileName = string.Empty;
                                }

                                MesLogs TempMesLogs = new MesLogs();
                                TempMesLogs.Date = DateTime.Now;
                                TempMesLogs.Message = "Накладення вторинних підписів на вкладення   " + TempStrFileName + "  " + Environment.NewLine + TempcX509Certificate2.SubjectName.Name;
                                VarListMesLogs.Add(TempMesLogs);

                                GlobalFunction.InsertLogHistED(DateTime.Now, "Накладення вторинних підписів на вкладення   " + TempStrFileName + "  " + Environment.NewLine + TempcX509Certificate2.Subject + Environment.NewLine, VarLogHistED, ref VarStrErr);
                            }
                        }
                    }
                }

                // Also reached when every row was skipped through VarSignerInfo; VarDataSignFile
                // then still equals VarHashSignLet.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception raised in the loop ends the call with false and only the exception
                // message.
                VarStrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Encrypts the file at VarStrSourceFile for every recipient certificate and writes it to
        /// VarStrDestDirectory + VarDestNameFile, returning the provider's bytes or null. The path
        /// parts are joined by plain concatenation, so the directory needs a trailing separator:
        /// "C:\out\" and "doc.bin" give "C:\out\doc.bin", while "C:\out" would give
        /// "C:\outdoc.bin".
        /// </summary>
        public byte[] EncryptFile(string VarStrSourceFile, string VarStrDestDirectory, string VarDestNameFile, DataClasses.DSGlobal VarDSGlobal, System.Collections.Generic.List<DataClasses.MesLogs> VarListMesLogs, out string VarStrErr, DataClasses.DSLogHistED VarLogHistED, object VarCertificateEncrypt = null, int VarBufSize = GlobalVariable.BufferSize)
        {
            byte[] TempDataEncrypted = null;
            VarStrErr = string.Empty;

            try
            {
                // Directory creation has its own catch so the error names the directory; an
                // existing directory is left as it is.
                try
                {
                    if (!System.IO.Directory.Exists(VarStrDestDirectory))
                    {
                        System.IO.Directory.CreateDirectory(VarStrDestDirectory);
                    }
                }
                catch (Exception ex)
                {
                    VarStrErr = "Помилка при створенні каталогу на диску" + Environment.NewLine + VarStrDestDirectory + Environment.NewLine + ex.Message;
                    return null;
                }

                ICrypt ICrypt = GlobalVariable.ICryptCSP;

                if (ICrypt == null)
                {
                    VarStrErr = "Помилка при створенні інтерфейсу криптопровайдера";
                    return null;
                }

                if ((VarDSGlobal.Tables == null) && (VarDSGlobal.Tables.Count < 1))
                {
                    VarStrErr = "Відсутні дані для шифрування";
                    return null;
                }

                // Fails only when there are no recipient rows and no extra certificate; with no
                // rows, a given extra certificate is enough.
                if ((VarDSGlobal.MesRecievers.Rows.Count < 1) && (VarCertificateEncrypt == null))
                {
                    VarStrErr = "Відсутні одержувачі";
                    return null;
                }

                X509Certificate2Collection TempX509Certificate2Col = new X509Certificate2Collection();

                // Every recipient row must carry its certificate as a byte array; one missing
                // certificate fails the whole call rather than dropping that recipient.
                foreach (DSGlobal.MesRecieversRow TempRowRecieve in VarDSGlobal.MesRecievers)
                {
                    if ((!TempRowRecieve.IsRecieverEncriptedCertificateNull()) && (TempRowRecieve.RecieverEncriptedCertificate is byte[]))
                    {
                        TempX509Certificate2Col.Add(GlobalFunction.ByteArrayToCertificate(TempRowRecieve.RecieverEncriptedCertificate as byte[]));
                    }
                    else
                    {
                        VarStrErr = "Відсутній сертифікат";
                        return null;
                    }
                }

                // The current account's encryption certificate is required, and it is then added
                // unless an equal certificate is already in the collection, so the file is also
                // encrypted to that account.
                if (GlobalFunction.IsValue(GlobalVariable.X509Certificate2EncryptSelect, null) == null)
                {
                    VarStrErr = "Відсутній сертифікат для шифрування (сертифікат поточного акаунта)";
                    return null;
                }

                if (!TempX509Certificate2Col.Contains(GlobalVariable.X509Certificate2EncryptSelect))
                {
                    TempX509Certificate2Col.Add(GlobalVariable.X509Certificate2EncryptSelect);
                }

                // The optional extra certificate is used only when it is an X509Certificate2; any
                // other object is ignored without an error.
                if ((VarCertificateEncrypt != null) && (VarCertificateEncrypt is X509Certificate2) && (!TempX509Certificate2Col.Contains(VarCertificateEncrypt as X509Certificate2)))
                {
                    TempX509Certificate2Col.Add(VarCertificateEncrypt as X509Certificate2);
                }

                if (TempX509Certificate2Col.Count < 1)
                {
                    VarStrErr = "Відсутній сертифікат для шифрування (сертифікати одержувачів)";
                    return null;
                }

                // The provider writes the encrypted file and reports through VarStrErr; on null
                // that message is returned as it is.
                TempDataEncrypted = ICrypt.EncryptFile(VarStrSourceFile, VarStrDestDirectory + VarDestNameFile, TempX509Certificate2Col, VarBufSize, out VarStrErr);

                if (TempDataEncrypted == null)
                {
                    return null;
                }

                string TempStrFileName = string.Empty;

                try
                {
                    TempStrFileName = Path.GetFileName(VarStrSourceFile);
                }
                catch
                {
                    TempStrFileName = string.Empty;
                }

                if (VarListMesLogs != null)
                {
                    MesLogs TempMesLogs = new MesLogs();
                    TempMesLogs.Date = DateTime.Now;
                    TempMesLogs.Message = "Вкладення ЕД зашифровано  " + TempStrFileName;
                    VarListMesLogs.Add(TempMesLogs);
                }

                // The history lists the Subject of every certificate the file was encrypted to,
                // each followed by a blank line.
                string TempLogInfo = string.Empty;

                foreach (X509Certificate2 TempX509Certificate2 in TempX509Certificate2Col)
                {
                    TempLogInfo += TempX509Certificate2.Subject + Environment.NewLine + Environment.NewLine;
                }

                // InsertLogHistED takes VarStrErr by ref, so it can leave text there even though
                // the encrypted bytes are returned.
                GlobalFunction.InsertLogHistED(DateTime.Now, "Вкладення ЕД зашифровано  " + TempStrFileName + Environment.NewLine + "  Перелік сертифікатів:  " +
                    Environment.NewLine + TempLogInfo + Environment.NewLine, VarLogHistED, ref VarStrErr);
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return null;
            }

            return TempDataEncrypted;
        }

        /// <summary>
        /// Signs the in-memory VarData once per ListSignLetters row and returns the result, or null
        /// at the first failure. Unlike SendSignFile, every row needs a token device and no row is
        /// skipped; each row's token is searched and PIN-checked in the same candidate order. Each
        /// signing call gets the previous output, so rows stored as (1, 2, 2) yield a primary
        /// signature followed by two secondary ones.
        /// </summary>
        public byte[] SendSignData(byte[] VarData, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out string VarStrErr, DSLogHistED VarLogHistED, out string VarstrVeirfyStatus, bool VarIsDataAttached = true)
        {
            VarstrVeirfyStatus = null;

            try
            {
                VarStrErr = string.Empty;

                ICrypt ICrypt = GlobalVariable.ICryptCSP;

                // Returns null with an empty VarStrErr, unlike SendSignFile, which names the
                // missing provider.
                if (ICrypt == null)
                {
                    return null;
                }

                List<cDevice> lstDevice = ICrypt.GetDeviceList(out VarStrErr);

                // With no device list, the text GetDeviceList put in VarStrErr is the only error
                // given.
                if (lstDevice == null)
                {
                    return null;
                }

                if ((VarDSGlobal.Tables == null) && (VarDSGlobal.Tables.Count < 1))
                {
                    VarStrErr = "Відсутні дані";
                    return null;
                }

                if (VarDSGlobal.ListSignLetters.Count < 1)
                {
                    VarStrErr = "Відсутні підписи";
                    return null;
                }

                foreach (DSGlobal.ListSignLettersRow TempRow in VarDSGlobal.ListSignLetters)
                {
                    if (TempRow.IsCertificateNull())
                    {
                        VarStrErr = "Відсутній сертифікат для " + (TempRow.IsMainSignLet == 1 ? "підпису" : "додаткового підпису");
                        return null;
                    }

                    byte[] TempByteCert = TempRow.Certificate as byte[];

                    if (TempRow.IsTokenDeviceNull())
                    {
                        VarStrErr = "Відсутній токен для " + (TempRow.IsMainSignLet == 1 ? "підпису" : "додаткового підпису");
                        return null;
                    }

                    // The stored device supplies the name, type, slot and PIN to look for among
                    // the live devices.
                    cDevice TempcDevice = TempRow.TokenDevice as cDevice;

                    cDevice TempSelectcDevice = null;
                    X509Certificate2 TempSelectX509Certificate2 = null;

                    X509Certificate2 TempSertificate2 = GlobalFunction.ByteArrayToCertificate(TempByteCert);

                    string TempstrPK = TempSertificate2.GetPublicKeyString();

                    // Same candidate order as in SendSignFile: exact slot first, then other slots
                    // with the same name and type, then for in-card tokens any device of the same
                    // type.
                    List<cDevice> lstTempCD = lstDevice.Where(d => (TempcDevice.DeviceName == d.DeviceName) && (TempcDevice.DeviceType == d.DeviceType) &&
                        (TempcDevice.UsbSlot == d.UsbSlot)).ToList<cDevice>();
                    lstTempCD.AddRange(lstDevice.Where(d => (TempcDevice.DeviceName == d.DeviceName) && (TempcDevice.DeviceType == d.DeviceType) && (!lstTempCD.Contains(d))).ToList<cDevice>());

                    if (TempcDevice.enTokenType == eTokenType.eTInCard)
                    {
                        lstTempCD.AddRange(lstDevice.Where(d => (TempcDevice.DeviceType == d.DeviceType) && (!lstTempCD.Contains(d))).ToList<cDevice>());
                    }

                    bool TempbTrue = false;
                    bool TempbNeedTrueCheckPIN = false;

                    foreach (cDevice TempcDeviceTeck in lstTempCD)
                    {
                        if (TempbTrue)
                        {
                            break;
                        }

                        X509Certificate2Collection collection = ICrypt.GetCertificateList(TempcDeviceTeck.UsbSlot, TempcDeviceTeck.enTokenType, out VarStrErr);

                        if (collection != null)
                        {
                            foreach (X509Certificate2 certificate in collection)
                            {
                                if (certificate.GetPublicKeyString() == TempstrPK)
                                {
                                    // The stored PIN is written onto the live device object before
                                    // it is checked.
                                    TempcDeviceTeck.PIN = TempcDevice.PIN;

                                    if (ICrypt.CheckPIN(TempcDeviceTeck, out VarStrErr))
                                    {
                                        TempSelectcDevice = TempcDeviceTeck;
                                        TempSelectX509Certificate2 = certificate;
                                        TempbTrue = true;
                                        break;
                                    }
                                    else
                                    {
                                        TempbNeedTrueCheckPIN = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (!TempbTrue)
                    {
                        VarStrErr = "Відсутній токен для сертифікату" + Environment.NewLine +
                            TempSertificate2.GetNameInfo(X509NameType.SimpleName, false) +
                            (TempbNeedTrueCheckPIN ? Environment.NewLine + "Невірний PIN" : "");
                        return null;
                    }

                    // Row value 1 makes the primary signature, with VarIsDataAttached choosing
                    // whether the content is embedded. A row with any other value than 1 or 2 is
                    // still token-checked but signs nothing.
                    if (TempRow.IsMainSignLet == 1)
                    {
                        VarData = ICrypt.SignData(VarData, VarIsDataAttached, TempSelectcDevice, TempSelectX509Certificate2, out VarStrErr, out VarstrVeirfyStatus);

                        if (VarData == null)
                        {
                            return null;
                        }

                        // The verify status is stored only when the row's table has that column,
                        // so a table without it still works.
                        if (!string.IsNullOrWhiteSpace(VarstrVeirfyStatus) && TempRow.Table.Columns.Contains("StrOCSPStatusCertificate"))
                        {
                            TempRow.StrOCSPStatusCertificate = VarstrVeirfyStatus;
                        }

                        // The signing time comes from the timestamp server. When none is returned,
                        // both fields take the local clock, so Timestamp then holds local time;
                        // otherwise it holds the server value and TimestampLocal its ToLocalTime
                        // conversion.
                        DateTime? TempTimestamp = GlobalFunction.GetTimeStampServer(ref VarStrErr, true);

                        if (TempTimestamp.HasValue)
                        {
                            TempRow.Timestamp = TempTimestamp.Value;
                            TempRow.TimestampLocal = TempTimestamp.Value.ToLocalTime();
                        }
                        else
                        {
                            TempRow.Timestamp = DateTime.Now;
                            TempRow.TimestampLocal = DateTime.Now;
                        }

                        if ((VarListMesLogs != null))
                        {
                            MesLogs TempMesLogs = new MesLogs();
                            TempMesLogs.Date = DateTime.Now;
                            TempMesLogs.Message = "Накладення основного підпису на ЕД    " + Environment.NewLine + TempSelectX509Certificate2.SubjectName.Name;
                            VarListMesLogs.Add(TempMesLogs);
                        }

                        // Written even when VarListMesLogs is null, unlike the file-signing path.
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Накладення основного підпису на ЕД     " + Environment.NewLine + TempSelectX509Certificate2.Subject + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }

                    else if (TempRow.IsMainSignLet == 2)
                    {
                        // Secondary rows pass the current VarData with null as the second
                        // argument; the returned bytes replace VarData for the next row.
                        VarData = ICrypt.SignDataExt(VarData, null, TempSelectcDevice, TempSelectX509Certificate2, out VarStrErr, out VarstrVeirfyStatus);

                        if (VarData == null)
                        {
                            return null;
                        }

                        if (!string.IsNullOrWhiteSpace(VarstrVeirfyStatus) && TempRow.Table.Columns.Contains("StrOCSPStatusCertificate"))
                        {
                            TempRow.StrOCSPStatusCertificate = VarstrVeirfyStatus;
                        }

                        DateTime? TempTimestamp = GlobalFunction.GetTimeStampServer(ref VarStrErr, true);

                        if (TempTimestamp.HasValue)
                        {
                            TempRow.Timestamp = TempTimestamp.Value;
                            TempRow.TimestampLocal = TempTimestamp.Value.ToLocalTime();
                        }
                        else
                        {
                            TempRow.Timestamp = DateTime.Now;
                            TempRow.TimestampLocal = DateTime.Now;
                        }

                        if ((VarListMesLogs != null))
                        {
                            MesLogs TempMesLogs = new MesLogs();
                            TempMesLogs.Date = DateTime.Now;
                            TempMesLogs.Message = "Накладення вторинних підписів на ЕД     " + Environment.NewLine + TempSelectX509Certificate2.SubjectName.Name;
                            VarListMesLogs.Add(TempMesLogs);
                        }
                        GlobalFunction.InsertLogHistED(DateTime.Now, "Накладення вторинних підписів на ЕД     " + Environment.NewLine + TempSelectX509Certificate2.Subject + Environment.NewLine, VarLogHistED, ref VarStrErr);
                    }
                }

                return VarData;
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Encrypts VarData for the recipient rows, the current account's encryption certificate
        /// and an optional extra certificate. It returns the provider's main result and passes its
        /// second output out in VarEncryptedData. Unlike EncryptFile, at least one recipient row is
        /// required even when an extra certificate is given, and the account certificate is added
        /// without first checking that one is selected.
        /// </summary>
        public byte[] EncryptData(byte[] VarData, DSGlobal VarDSGlobal, List<MesLogs> VarListMesLogs, out byte[] VarEncryptedData, out string VarStrErr, DSLogHistED VarLogHistED, object VarCertificateEncrypt, bool VarIsDataAttached = true)
        {
            byte[] TempSignedData = null;
            VarEncryptedData = null;
            VarStrErr = string.Empty;

            try
            {
                ICrypt ICrypt = GlobalVariable.ICryptCSP;

                if (ICrypt == null)
                {
                    // Returns null with an empty VarStrErr.
                    return null;
                }

                if ((VarDSGlobal.Tables == null) && (VarDSGlobal.Tables.Count < 1))
                {
                    VarStrErr = "Відсутні дані";
                    return null;
                }

                if (VarDSGlobal.MesRecievers.Rows.Count < 1)
                {
                    VarStrErr = "Відсутні одержувачі";
                    return null;
                }

                X509Certificate2Collection TempX509Certificate2Col = new X509Certificate2Collection();

                // One recipient row without a byte-array certificate fails the whole call.
                foreach (DSGlobal.MesRecieversRow TempRowRecieve in VarDSGlobal.MesRecievers)
                {
                    if ((!TempRowRecieve.IsRecieverEncriptedCertificateNull()) && (TempRowRecieve.RecieverEncriptedCertificate is byte[]))
                    {
                        TempX509Certificate2Col.Add(GlobalFunction.ByteArrayToCertificate(TempRowRecieve.RecieverEncriptedCertificate as byte[]));
                    }
                    else
                    {
                        VarStrErr = "Відсутній сертифікат";
                        return null;
                    }
                }

                // Added unless an equal certificate is already in the collection.
                if (!TempX509Certificate2Col.Contains(GlobalVariable.X509Certificate2EncryptSelect))
                {
                    TempX509Certificate2Col.Add(GlobalVariable.X509Certificate2EncryptSelect);
                }

                if ((VarCertificateEncrypt != null) && (VarCertificateEncrypt is X509Certificate2) && (!TempX509Certificate2Col.Contains(VarCertificateEncrypt as X509Certificate2)))
                {
                    TempX509Certificate2Col.Add(VarCertificateEncrypt as X509Certificate2);
                }

                if (TempX509Certificate2Col.Count < 1)
                {
                    VarStrErr = "Відсутні одержувачі";
                    return null;
                }

                // Both the return value and VarEncryptedData come from ICrypt.Encrypt; the method
                // returns the first and passes the second straight through.
                TempSignedData = ICrypt.Encrypt(VarData, VarIsDataAttached, TempX509Certificate2Col, out VarEncryptedData, out VarStrErr);

                if (TempSignedData == null)
                {
                    return null;
                }

                if ((VarListMesLogs != null))
                {
                    MesLogs TempMesLogs = new MesLogs();
                    TempMesLogs.Date = DateTime.Now;
                    TempMesLogs.Message = "ЕД зашифрован";
                    VarListMesLogs.Add(TempMesLogs);
                }

                string TempLogInfo = string.Empty;

                foreach (X509Certificate2 TempX509Certificate2 in TempX509Certificate2Col)
                {
                    TempLogInfo += TempX509Certificate2.Subject + Environment.NewLine + Environment.NewLine;
                }

                // InsertLogHistED can leave text in VarStrErr even though the method then returns
                // data.
                GlobalFunction.InsertLogHistED(DateTime.Now, "ЕД зашифрован" + Environment.NewLine + "  Перелік сертифікатів:  " + Environment.NewLine + TempLogInfo + Environment.NewLine, VarLogHistED, ref VarStrErr);
            }
            catch (Exception ex)
            {
                VarStrErr = ex.Message;
                return null;
            }

            return TempSignedData;
        }

        /// <summary>
        /// Encrypts VarData for a caller-supplied certificate collection and stores the provider's
        /// return value in VarEncryptedData; the provider's second output goes into a local and is
        /// dropped. A null collection throws inside the try and comes back as false with the
        /// exception message.
        /// </summary>
        public bool EncryptData(byte[] VarData, out byte[] VarEncryptedData, X509Certificate2Collection VarCertificate2Collection, out string VarStrErr, bool VarIsDataAttached = true)
        {
            VarEncryptedData = null;
            VarStrErr = string.Empty;

            try
            {
                ICrypt ICrypt = GlobalVariable.ICryptCSP;

                if (ICrypt == null)
                {
                    VarStrErr = "Відсутній криптопровайдер";
                    return false;
                }

                // An empty collection fails before the provider is called.
                if (VarCertificate2Collection.Count < 1)
                {
                    VarStrErr = "Відсутні сертифікати для шифрування";
                    return false;
                }

                byte[] TempEncryptedData = null;

                VarEncryptedData = ICrypt.Encrypt(VarData, VarIsDataAttached, VarCertificate2Collection, out TempEncryptedData, out VarStrErr);

                if (VarEncryptedData == null)
                {
                    // The generic message comes first, with the provider's own text added after a
                    // blank line when there is any.
                    VarStrErr = "Помилка при шифруванні даних" + (string.IsNullOrWhiteSpace(VarStrErr) ? string.Empty : Environment.NewLine + Environment.NewLine + VarStrErr);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // After this, control falls through to the final return false, and
                // VarEncryptedData keeps whatever was assigned before the exception.
                VarStrErr = ex.Message;
            }

            return false;
        }

    }
}
