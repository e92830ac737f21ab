/*
 * Wraps a PKCS#11 token module and a CMS library into one service that lists tokens and their
 * certificates, checks PINs, signs and countersigns data and files, verifies signatures, and
 * encrypts and decrypts data and files for a set of recipients. Each token operation follows the
 * same path: it picks the module DLL from the token type, logs in through SessionBuffer, does the
 * CMS work, and calls SessionBuffer.Logout in a finally block. The timestamp server, OCSP server,
 * proxy, timeout and certificate-folder settings are stored by the setters and read later by
 * GetTransport, the signing methods and the verification helpers, so they must be set before the
 * calls that depend on them. Most public methods do not throw to the caller. Instead they report a
 * failure through an out string, together with a null or false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using RenraDex;
using DsLib;
using DsLib.Algorithms;
using DsLib.Certificates;
using DsLib.PrivateKeys;
using DsLib.Transport;
using Wrapper = DsLib.Pkcs11.Wrapper;

namespace ValroLor
{
    /// <summary>
    /// Each call builds its own PKCS#11 module and CMS objects. The proxy, server and directory
    /// settings are the only state kept between calls.
    /// </summary>
    public class cCryptoService : ICrypt
    {
        /// <summary>
        /// Relative paths of the two PKCS#11 modules. GetPathByType returns the chip path only for
        /// enChipToken, and every other token type gets the software path below.
        /// </summary>
        public const string DllPathCryptokiDChip = "DLL\\Av337CryptokiD.dll";
        public const string DllPathCryptokiDProg = "DLL\\AvSW1CryptokiD.dll";
        /// <summary>
        /// The standard CMS object identifier of the unsigned attribute that carries a signature
        /// timestamp token. SignVerify and FileSignVerify test for it, and CheckTimeStampEnc reads
        /// the attribute under this id.
        /// </summary>
        private const string TimeStampAtribute = "1.2.840.113549.1.9.16.2.14";
        /// <summary>
        /// A public static field, so a change affects every instance. It is read only by
        /// chkTimeStampServer, as the hash algorithm id of the probe request that it sends.
        /// </summary>
        public static string TSP_HASH_ID = "1.2.804.2.1.1.1.1.2.1";
        /// <summary>
        /// When this is null, the signing methods skip setSignatureTimeStampServer and
        /// EnsureTimeStamped, and chkTimeStampServer returns null with an error text.
        /// </summary>
        private Uri uTimeStamp = null;
        /// <summary>
        /// When this is null, the signing methods neither check the signer's status nor embed an
        /// OCSP response. Verification does not read this field; it checks only the responses
        /// already inside the envelope.
        /// </summary>
        private Uri uOCSP = null;
        /// <summary>
        /// The default folders for trusted and other certificates sit next to this assembly. The
        /// setters replace a folder only with one that exists.
        /// </summary>
        private string TRUSTED_CERTS_DIR = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"Certificates\trusted");
        private string OTHER_CERTS_DIR = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"Certificates\other");
        /// <summary>
        /// The proxy fields are read only by GetTransport. bUseProxy decides whether the address
        /// and port are used at all, and bAuthProxy decides whether the user, password, auth type
        /// and domain are passed along with them.
        /// </summary>
        private string strProxyAddress = null;
        private Int32 nProxyPort = 0x0;
        private string strProxyUser = null;
        private string strProxyPassword = null;
        private bool bUseProxy = false;
        private bool bAuthProxy = false;
        private string strAuthType = null;
        private string _strDomainName = null;
        /// <summary>
        /// This flag is read only when no explicit proxy is set, because GetTransport tests
        /// bUseProxy first.
        /// </summary>
        private bool bDefaultProxy = false;
        /// <summary>
        /// The value is in milliseconds and is shared by every HTTP transport: timestamps, OCSP and
        /// the server check. setDefaultProxy and setTimeStampServerTimeOut both overwrite it.
        /// </summary>
        private int _nTimeout = 120000;


        /// <summary>
        /// There is no setup here. A new instance starts with no timestamp server, no OCSP server,
        /// no explicit proxy, a 120000 ms timeout and the certificate folders next to the assembly.
        /// </summary>
        public cCryptoService()
        {
        }

        /// <summary>
        /// A new transport is built for each request from the current proxy settings. An explicit
        /// proxy comes before the default-proxy flag.
        /// </summary>
        private HttpTransport GetTransport()
        {
            HttpTransport _HttpTransport = null;
            if (this.bUseProxy == true)
            {
                // When authentication is off, an empty user and password and a null auth type and
                // domain are passed. This means that credentials left behind by the two-argument
                // setProxy are never sent.
                if (this.bAuthProxy == true)
                    _HttpTransport = new DsLib.Transport.HttpTransportBIT(this.strProxyAddress, this.nProxyPort, this.strProxyUser, this.strProxyPassword, this.strAuthType, this._strDomainName, _nTimeout);
                else
                    _HttpTransport = new DsLib.Transport.HttpTransportBIT(this.strProxyAddress, this.nProxyPort, "", "", null, null, _nTimeout);
            }
            else
                _HttpTransport = new DsLib.Transport.HttpTransportBIT(this.bDefaultProxy, _nTimeout);
            return _HttpTransport;
        }

        /// <summary>
        /// Only enChipToken maps to the chip module. enProgToken and any other enum value map to
        /// the software module, so an unknown type never produces a null path.
        /// </summary>
        private static string GetPathByType(eTokenType type)
        {
            return (type == eTokenType.enChipToken) ? DllPathCryptokiDChip : DllPathCryptokiDProg;
        }

        #region ICrypt interface methods
        /// <summary>
        /// The Uri is kept as given and later passed as its string form. Passing null turns
        /// stamping off for the signing calls made after this one.
        /// </summary>
        public void setTimeStampServer(Uri TimeStampServer)
        {
            this.uTimeStamp = TimeStampServer;
        }

        /// <summary>
        /// The Uri is stored as given. Passing null turns the OCSP status check off for the signing
        /// calls made after this one.
        /// </summary>
        public void setOCSPServer(Uri OCSPServer)
        {
            this.uOCSP = OCSPServer;
        }
        /// <summary>
        /// The new timeout and flag are used only by transports built after this call, because
        /// GetTransport reads the fields each time it runs. bSetDefault has no effect while an
        /// explicit proxy is set.
        /// </summary>
        public void setDefaultProxy(bool bSetDefault, int nTimeOut)
        {
            this.bDefaultProxy = bSetDefault;
            _nTimeout = nTimeOut;
        }
        /// <summary>
        /// An empty address turns the proxy off and clears any credentials. A non-empty address
        /// switches to a proxy without authentication, but keeps the old user and password fields.
        /// </summary>
        public void setProxy(string ProxyAddress, Int32 ProxyPort)
        {
            if (string.IsNullOrEmpty(ProxyAddress) == true)
            {
                this.strProxyAddress = null;
                this.nProxyPort = 0x0;
                this.strProxyUser = null;
                this.strProxyPassword = null;
                this.strAuthType = null;
                this._strDomainName = null;
                this.bUseProxy = false;
                this.bAuthProxy = false;
            }
            else
            {
                // The port is stored as given, including zero, and no range check is made. User,
                // password, auth type and domain keep the values that a six-argument call stored
                // earlier.
                this.strProxyAddress = ProxyAddress;
                this.nProxyPort = ProxyPort;
                this.bUseProxy = true;
                this.bAuthProxy = false;
            }
        }
        /// <summary>
        /// This writes the same field that setDefaultProxy writes, so whichever call runs last wins
        /// for every transport. For example, setDefaultProxy(true, 30000) followed by
        /// setTimeStampServerTimeOut(60000) leaves 60000 ms for the OCSP requests too.
        /// </summary>
        public void setTimeStampServerTimeOut(int nTimeOut)
        {
            _nTimeout = nTimeOut;
        }
        /// <summary>
        /// An empty address clears everything, just as the two-argument overload does. A non-empty
        /// address turns authentication on even when User is null or empty. The domain comes before
        /// the auth type in this parameter list, while GetTransport passes the auth type before the
        /// domain.
        /// </summary>
        public void setProxy(string ProxyAddress, Int32 ProxyPort, string User, string Password, string strDomainName, string StrAuthType)
        {
            if (string.IsNullOrEmpty(ProxyAddress) == true)
            {
                this.strProxyAddress = null;
                this.nProxyPort = 0x0;
                this.strProxyUser = null;
                this.strProxyPassword = null;
                this.strAuthType = null;
                this._strDomainName = null;
                this.bUseProxy = false;
                this.bAuthProxy = false;
            }
            else
            {

                this.strProxyAddress = ProxyAddress;
                this.nProxyPort = ProxyPort;
                this.strProxyUser = User;
                this.strProxyPassword = Password;
                this.strAuthType = StrAuthType;
                this._strDomainName = strDomainName;
                this.bUseProxy = true;
                this.bAuthProxy = true;
            }
        }
        public List<cDevice> GetDeviceList(out string strError)
        {
            // strError is first filled by the chip call, and the software call writes to its own
            // variable. This way the first message is not lost when the second list is built.
            strError = string.Empty;
            string strError2 = string.Empty;
            List<cDevice> devices = new List<cDevice>();

            // Both token types are always listed. A failure of the chip module still lets the
            // software tokens be listed. The errors are joined by a line break.
            devices.AddRange(GetDeviceList(eTokenType.enChipToken, out strError));
            devices.AddRange(GetDeviceList(eTokenType.enProgToken, out strError2));
            if (!string.IsNullOrEmpty(strError2))
            {
                // For example, chip error A and software error B give "A\r\nB". If only the
                // software module fails, strError is empty before the join, so the result starts
                // with the line break.
                strError += "\r\n" + strError2;
            }
            return devices;
        }

        /// <summary>
        /// Each slot returned by the module becomes one cDevice, in the order the module lists
        /// them. If an exception is thrown, the devices added before it are still returned,
        /// together with the error text.
        /// </summary>
        private static List<cDevice> GetDeviceList(eTokenType eType, out string strError)
        {
            strError = string.Empty;
            List<cDevice> devices = new List<cDevice>();
            try
            {
                // The array starts out empty so that a valid array is passed by ref. getSlotList
                // may replace it.
                uint[] slots = new uint[0];
                // Pass true to list only slots that have a token present. An empty or null result
                // gives an empty list and no error.
                new Pkcs11Module(GetPathByType(eType)).getSlotList(true, ref slots);
                if (slots != null && slots.Length != 0x0)
                {
                    foreach (uint nSlot in slots)
                    {
                        cDevice device = new cDevice();
                        // The slot id is stored as Int32. GetCertificateList casts it back to uint
                        // when it opens a session.
                        device.UsbSlot = (Int32)nSlot;
                        // The DeviceType text is set from the token type. The last branch covers
                        // any enum value other than the two known types.
                        if (eType == eTokenType.enChipToken)
                            device.DeviceType = "Talvivio337chip";
                        else if (eType == eTokenType.enProgToken)
                            device.DeviceType = "Talvivio337prog";
                        else
                            device.DeviceType = "TokenUnknown";
                        // The name is read through a direct C_GetSlotInfo call on the matching
                        // module class, separate from the Pkcs11Module instance created above.
                        device.DeviceName = GetSlotName(nSlot, eType);
                        device.enTokenType = eType;
                        devices.Add(device);
                    }
                }
            }
            catch (Pkcs11Exception ex)
            {
                // The catch clauses go from specific to general. Library exceptions are turned
                // into text through their error-code tables. Any other exception's message is
                // passed on as it is, without the prefix.
                strError = String.Format("Помилка отримання переліку токенів: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка отримання переліку токенів: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            return devices;
        }


        /// <summary>
        /// The check logs in with the PIN held in device. A login that returns counts as a correct
        /// PIN, and any exception counts as a failure with a message.
        /// </summary>
        public bool CheckPIN(cDevice device, out string strError)
        {
            strError = string.Empty;
            Pkcs11Session _session = null;
            bool bOk = false;
            try
            {
                Pkcs11Module _Pkcs11Module = new Pkcs11Module(GetPathByType(device.enTokenType));
                // The third argument, true, is used only by this PIN check. Every path that got a
                // session logs out in the finally block, so the check leaves no session open.
                _session = SessionBuffer.Login(device, _Pkcs11Module, true);
                bOk = true;
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка перевірки PIN-коду: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                // This return still runs the finally block. Because _session was never assigned
                // when Login throws, no logout is attempted.
                return false;
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка перевірки PIN-коду: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (Exception ex)
            {
                // Unlike the two catches above, this path does not return here. It sets bOk and
                // falls through to the final return after the finally block.
                strError = String.Format("Невідома помилка перевірки PIN-коду: {0}", ex.Message);
                bOk = false;
            }
            finally
            {
                if (_session != null)
                {
                    SessionBuffer.Logout(device);
                }

            }
            return bOk;
        }

        private static string GetSlotName(uint nSlotID, eTokenType type)
        {
            // The struct starts at its default value, so if the call fills nothing in,
            // slotDescription stays null and the check below gives an empty name.
            Wrapper.CK_SLOT_INFO slotInfo = default(Wrapper.CK_SLOT_INFO);
            if (type == eTokenType.enChipToken)
                cExternChip.C_GetSlotInfo(nSlotID, ref slotInfo);
            else
                cExternProg.C_GetSlotInfo(nSlotID, ref slotInfo);
            // A missing description gives an empty name, not an exception. The bytes are decoded
            // as UTF-8 without trimming, so any padding stays in the name.
            if (slotInfo.slotDescription == null || slotInfo.slotDescription.Length == 0x0)
                return string.Empty;
            return Encoding.UTF8.GetString(slotInfo.slotDescription);
        }

        /// <summary>
        /// The session is opened with newSession and no login, unlike the signing paths, so no PIN
        /// is needed to list the certificates.
        /// </summary>
        public X509Certificate2Collection GetCertificateList(Int32 nSlotID, eTokenType eType, out string strError)
        {
            strError = string.Empty;
            X509Certificate2Collection certs = new X509Certificate2Collection();
            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _pks11Session = null;
            try
            {
                if (eType == eTokenType.enChipToken)
                {
                    _pkcs11Module = new Pkcs11Module(DllPathCryptokiDChip);
                }
                else
                {
                    _pkcs11Module = new Pkcs11Module(DllPathCryptokiDProg);
                }

                // The slot id stored in cDevice as Int32 is cast back to the uint that the module
                // expects.
                _pks11Session = _pkcs11Module.newSession((uint)nSlotID);

                uint[] objectHandles;
                // A single-attribute template matches every object of class CKO_CERTIFICATE,
                // whatever its other attributes are.
                Wrapper.CK_ATTRIBUTE[] templateCert = new Wrapper.CK_ATTRIBUTE[] { Wrapper.AttributeUtil.CreateClassAttribute(Wrapper.CKO.CKO_CERTIFICATE) };
                // Init, find and final follow the PKCS#11 search order. A new search on the same
                // session cannot start until findObjectsFinal has run.
                _pks11Session.findObjectsInit(templateCert);
                objectHandles = null;
                // Uses uint.MaxValue as the upper limit, so that all certificate objects are
                // returned in one call.
                _pks11Session.findObjects(out objectHandles, uint.MaxValue);
                _pks11Session.findObjectsFinal();
                StringBuilder sb = new StringBuilder();
                foreach (uint objHandle in objectHandles)
                {
                    // A certificate that cannot be read is skipped and its message is collected.
                    // strError holds the joined messages, each one followed by "|".
                    try
                    {
                        // A template with one CKA_VALUE entry asks for the certificate's encoded
                        // bytes. After the call, pValue points to ulValueLen bytes, which are
                        // copied into managed memory.
                        Wrapper.CK_ATTRIBUTE[] values = new Wrapper.CK_ATTRIBUTE[1];
                        values[0] = new Wrapper.CK_ATTRIBUTE();
                        values[0].type = Wrapper.CKA.CKA_VALUE;
                        _pks11Session.getAttributeValue(objHandle, ref values);
                        byte[] binValue = new byte[values[0].ulValueLen];
                        System.Runtime.InteropServices.Marshal.Copy(values[0].pValue, binValue, 0, binValue.Length);
                        // X509Certificate2 parses the copied bytes. A value that does not parse
                        // throws, and the inner catch handles it.
                        certs.Add(new X509Certificate2(binValue));
                    }
                    catch (Exception ex)
                    {
                        sb.Append(ex.Message).Append("|");
                        continue;
                    }
                    strError = sb.ToString();
                }
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка отримання переліку сертифікатів: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка отримання переліку сертифікатів: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            finally
            {
                if (_pks11Session != null)
                {
                    _pks11Session = null;
                }
                if (_pkcs11Module != null)
                {
                    _pkcs11Module = null;
                }
            }
            return certs;
        }

        public byte[] SignData(byte[] rawData, bool bIsDataAttached, cDevice device, X509Certificate2 UserCert, out string strSignResult, out string VarstrVeirfyStatus)
        {
            // Both out values are set before the first check, so each early return leaves them
            // defined.
            strSignResult = string.Empty;
            VarstrVeirfyStatus = null;

            Int32 nCounter = 0x0;

            // The checks run in this order and the first one that fails sets the message. For
            // example, empty data together with a null certificate reports only the missing data.
            if (rawData == null || rawData.Length == 0x0)
            {
                strSignResult = "Дані на підпис відсутні";
                return null;
            }

            if (UserCert == null)
            {
                strSignResult = "Сертифікат відсутній";
                return null;
            }

            if (device == null)
            {
                strSignResult = "Не вказано токен";
                return null;
            }

            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strSignResult = "Не вказано PIN код";
                return null;
            }

            Int32 UsbSlot = device.UsbSlot;
            string PIN = device.PIN;
            eTokenType type = device.enTokenType;

            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _pks11Session = null;
            DsLib.Certificate _Certificate = null;

            try
            {
                // The .NET certificate is re-encoded as a DsLib.Certificate from its raw DER
                // bytes. The signer, the key lookup and the OCSP check below all use this object.
                _Certificate = new DsLib.Certificate(UserCert.GetRawCertData());
                // nCounter records the last step reached. It is added to the error text, so the
                // failing step can be found.
                nCounter = ++nCounter;

                _pkcs11Module = new Pkcs11Module(GetPathByType(type));
                nCounter = ++nCounter;

                // Login uses the PIN carried in device. The finally block logs out only after this
                // call has returned a session.
                _pks11Session = SessionBuffer.Login(device, _pkcs11Module);
                nCounter = ++nCounter;

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                nCounter = ++nCounter;

                // bIsDataAttached decides whether the data is stored inside the envelope or only
                // hashed. It is also used by the size check at the end.
                CmsAdvanced cms = new CmsAdvanced(bIsDataAttached, algFactory);
                nCounter = ++nCounter;

                // The signing time is always set as an attribute. Verification reads it as a
                // fallback when there is no valid stamp.
                cms.mustAttachSigningTime(true);
                // The transport is built only when a timestamp server is set. It takes the proxy
                // and timeout settings as they stand at this moment.
                if (this.uTimeStamp != null)
                {
                    nCounter = ++nCounter;
                    HttpTransport _HttpTransport = GetTransport();
                    nCounter = ++nCounter;
                    cms.setSignatureTimeStampServer(_HttpTransport, this.uTimeStamp.ToString());
                }
                nCounter = ++nCounter;
                // The private key is built from the logged-in session and the public key info of
                // UserCert, so the signature is tied to the certificate that was passed in.
                PrivateKey privKey = new PrivateKeyDstu(_pks11Session, _Certificate.getPublicKeyInfo());
                nCounter = ++nCounter;
                // The same encoded certificate is given to addSigner and again to addCertificate.
                cms.addSigner(_Certificate.getEncoded(), privKey);
                nCounter = ++nCounter;
                cms.addCertificate(_Certificate.getEncoded());
                nCounter = ++nCounter;
                // When an OCSP server is set, the signer's status is checked before any data is
                // hashed. A failed check returns null, and VarstrVeirfyStatus carries the reason.
                if (uOCSP != null)
                {
                    byte[] ocsp = null;

                    // VerifyOcspCertStatus takes an X509Certificate2, so the encoded certificate
                    // is wrapped again. It converts the certificate back to a DsLib.Certificate
                    // internally.
                    X509Certificate2 cert = new X509Certificate2(_Certificate.getEncoded());
                    bool bChk = VerifyOcspCertStatus(cert, out ocsp, out VarstrVeirfyStatus);
                    nCounter = ++nCounter;
                    if (bChk == false)
                    {
                        strSignResult = "Помилка підпису даних: " + VarstrVeirfyStatus; ;
                        return null;
                    }
                    // The OCSP response bytes are embedded in the envelope. SignVerify later reads
                    // them per signer through getOCSPResponse.
                    cms.addOCSPResponse(ocsp);
                }


                nCounter = ++nCounter;
                // The whole data array is fed in a single update call. The file methods feed their
                // data in chunks instead.
                cms.update(rawData);
                nCounter = ++nCounter;
                // The stamp is requested only after all content has been fed, because it covers
                // the final signature.
                if (uTimeStamp != null)
                {
                    EnsureTimeStamped(cms);
                }
                nCounter = ++nCounter;
                // getEncoded builds the final envelope, with the signature and any timestamp
                // already present.
                byte[] retVal = cms.getEncoded();
                //проверка на корректность размеров конверта однопроходного подписания

                if (retVal != null)
                {
                    // Sanity check of the envelope size. An attached envelope must be at least as
                    // long as the data plus the certificate, and a detached one at least as long
                    // as the certificate. For example, 1000 bytes of data and a 1200-byte
                    // certificate need at least 2200 bytes.
                    if ((((Int64)rawData.LongLength + (Int64)_Certificate.getEncoded().LongLength) > (Int64)retVal.LongLength && bIsDataAttached) || (bIsDataAttached == false && (Int64)_Certificate.getEncoded().LongLength > (Int64)retVal.LongLength))
                    {
                        strSignResult = String.Format("Помилка підпису даних: {0}", "Непередбачений розмір конверту! (первинний підпис)");
                        return null;
                    }
                }

                return retVal;
            }
            catch (Pkcs11Exception ex)
            {
                // The step counter is appended to the error text. For example, a failure inside
                // Login reports 2, because the certificate and module steps have each incremented
                // it once.
                strSignResult = String.Format("Помилка підпису даних: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (DsException ex)
            {
                strSignResult = String.Format("Помилка підпису даних: {0}", DsLibErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (Exception ex)
            {
                // Unknown exceptions put their message on a new line after the prefix, followed by
                // the step counter.
                strSignResult = String.Format("Невідома помилка підпису даних {0}{1}", Environment.NewLine, ex.Message) + " " + nCounter;
                return null;
            }
            finally
            {
                // Logout is done only if Login returned a session. A failure inside Login leaves
                // the buffer unchanged here.
                if (_pks11Session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }

        //************даному методу передається вже сформований конверт, який проходить перевірку !!!!!!************
        public byte[] SignDataExt(byte[] rawCMS, byte[] rawData, RenraDex.cDevice device, X509Certificate2 UserCert, out string strSignResult, out string VarstrVeirfyStatus)
        {
            // rawCMS is an existing signed envelope that receives one more signer. strSignResult
            // is not preset here, because each early return below assigns it and SignVerify
            // assigns it after the checks.
            VarstrVeirfyStatus = null;
            Int32 nCounter = 0x0;

            // Only null is rejected here. An empty array passes this check and is then rejected by
            // SignVerify with the missing-envelope message.
            if (rawCMS == null)
            {
                strSignResult = "Конверт відсутній";
                return null;
            }

            if (UserCert == null)
            {
                strSignResult = "Сертифікат відсутній";
                return null;
            }

            if (device == null)
            {
                strSignResult = "Не вказано токен";
                return null;
            }

            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strSignResult = "Не вказано PIN код";
                return null;
            }

            Int32 UsbSlot = device.UsbSlot;
            string PIN = device.PIN;
            eTokenType type = device.enTokenType;

            List<cSignerInfo> lstSigners = null;
            // The existing envelope is verified first, without the timestamp or OCSP checks. An
            // invalid envelope is never extended.
            if (SignVerify(rawCMS, false, ref rawData, out lstSigners, out strSignResult) == false)
            {
                return null;
            }
            // rawData is passed by ref, so for an attached envelope SignVerify replaces this local
            // copy with the embedded content. The caller's array is not affected, because the
            // parameter itself is not ref.
            nCounter = ++nCounter;
            // This clears the text set by SignVerify, so a later error message starts clean.
            strSignResult = string.Empty;

            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _pks11Session = null;
            DsLib.Certificate _Certificate = null;

            try
            {

                _Certificate = new DsLib.Certificate(UserCert.GetRawCertData());
                nCounter = ++nCounter;

                _pkcs11Module = new Pkcs11Module(GetPathByType(type));
                nCounter = ++nCounter;

                _pks11Session = SessionBuffer.Login(device, _pkcs11Module);
                nCounter = ++nCounter;

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                nCounter = ++nCounter;

                // The envelope is rebuilt from the existing bytes, so the new signer is added
                // alongside the signers that are already there.
                CmsAdvanced cms = new CmsAdvanced(rawCMS, algFactory);
                nCounter = ++nCounter;

                // From here on, the steps match SignData: signing time, optional timestamp server,
                // key, signer, certificate and optional OCSP response.
                cms.mustAttachSigningTime(true);
                if (this.uTimeStamp != null)
                {
                    nCounter = ++nCounter;
                    HttpTransport _HttpTransport = GetTransport();
                    nCounter = ++nCounter;
                    cms.setSignatureTimeStampServer(_HttpTransport, this.uTimeStamp.ToString());
                }
                nCounter = ++nCounter;
                // The key must belong to UserCert, because it is built from that certificate's
                // public key info.
                PrivateKey privKey = new PrivateKeyDstu(_pks11Session, _Certificate.getPublicKeyInfo());
                nCounter = ++nCounter;
                cms.addSigner(_Certificate.getEncoded(), privKey);
                nCounter = ++nCounter;
                cms.addCertificate(_Certificate.getEncoded());
                nCounter = ++nCounter;
                if (uOCSP != null)
                {
                    byte[] ocsp = null;

                    X509Certificate2 cert = new X509Certificate2(_Certificate.getEncoded());

                    bool bChk = VerifyOcspCertStatus(cert, out ocsp, out VarstrVeirfyStatus);
                    nCounter = ++nCounter;
                    if (bChk == false)
                    {
                        strSignResult = "Помилка підпису даних: " + VarstrVeirfyStatus; ;
                        return null;
                    }

                    cms.addOCSPResponse(ocsp);
                    nCounter = ++nCounter;
                }
                // Detached content has to be fed again so the new signer can hash it. Attached
                // content is already inside rawCMS.
                if (cms.isContentAttached() == false)
                {
                    nCounter = ++nCounter;
                    // For a detached envelope, the caller must pass the same bytes that the
                    // earlier signers covered. SignVerify has already checked those bytes against
                    // the envelope.
                    cms.update(rawData);
                }
                nCounter = ++nCounter;
                if (uTimeStamp != null)
                {
                    EnsureTimeStamped(cms);
                }
                nCounter = ++nCounter;
                // The counter is appended to errors as in SignData, but it starts one higher
                // because of the SignVerify step. For example, a failure in Login reports 3.
                byte[] retVal = cms.getEncoded();
                //проверка на корректность размеров конверта однопроходного подписания

                if (retVal != null)
                {
                    // A countersigned envelope must not shrink. A result shorter than rawCMS means
                    // signers or data were lost.
                    if ((Int64)rawCMS.LongLength > (Int64)retVal.LongLength)
                    {
                        strSignResult = String.Format("Помилка підпису даних: {0}", "Непередбачений розмір конверту! (наступний підпис)");
                        return null;
                    }
                }

                return retVal;
            }
            catch (Pkcs11Exception ex)
            {
                // The error text format matches SignData, so callers can handle both methods in
                // the same way.
                strSignResult = String.Format("Помилка підпису даних: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (DsException ex)
            {
                strSignResult = String.Format("Помилка підпису даних: {0}", DsLibErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (Exception ex)
            {
                strSignResult = String.Format("Невідома помилка підпису даних {0}{1}", Environment.NewLine, ex.Message) + " " + nCounter;
                return null;
            }
            finally
            {
                if (_pks11Session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }

        //************даному методу не вказується IsDataAttached - завжди === false, та вхідний буфер nBufSize 
        public byte[] SignFileData(string strFile, cDevice device, X509Certificate2 UserCert, Int32 nBufSize, out string strSignResult, out string VarstrVeirfyStatus)
        {
            // The data comes from a file that is read in chunks, and the envelope is always
            // detached, so the returned bytes never contain the file content.
            strSignResult = string.Empty;
            VarstrVeirfyStatus = null;
            Int32 nCounter = 0x0;

            // nBufSize is the number of bytes read per chunk. It is checked first, so a bad buffer
            // size is reported before a missing file.
            if (nBufSize < 0x1)

            {
                strSignResult = "Параметр буферу задано невірно";
                return null;
            }
            // The file's existence is checked once here. If the file disappears before the
            // FileStream opens, that failure reaches the generic catch.
            if (strFile == null || strFile.Length <= 0x0 ||
                System.IO.File.Exists(strFile) == false)
            {
                strSignResult = "Файл на підпис відсутній";
                return null;
            }

            if (UserCert == null)
            {
                strSignResult = "Сертифікат відсутній";
                return null;
            }

            if (device == null)
            {
                strSignResult = "Не вказано токен";
                return null;
            }

            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strSignResult = "Не вказано PIN код";
                return null;
            }

            Int32 UsbSlot = device.UsbSlot;
            string PIN = device.PIN;
            eTokenType type = device.enTokenType;

            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _pks11Session = null;
            DsLib.Certificate _Certificate = null;

            try
            {

                _Certificate = new DsLib.Certificate(UserCert.GetRawCertData());
                nCounter = ++nCounter;

                _pkcs11Module = new Pkcs11Module(GetPathByType(type));
                nCounter = ++nCounter;

                _pks11Session = SessionBuffer.Login(device, _pkcs11Module);
                nCounter = ++nCounter;

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                nCounter = ++nCounter;

                // The false argument makes the envelope detached, and no parameter can change
                // that.
                CmsAdvanced cms = new CmsAdvanced(false, algFactory);
                nCounter = ++nCounter;

                cms.mustAttachSigningTime(true);
                if (this.uTimeStamp != null)
                {
                    nCounter = ++nCounter;
                    HttpTransport _HttpTransport = GetTransport();
                    nCounter = ++nCounter;
                    cms.setSignatureTimeStampServer(_HttpTransport, this.uTimeStamp.ToString());
                }
                nCounter = ++nCounter;
                PrivateKey privKey = new PrivateKeyDstu(_pks11Session, _Certificate.getPublicKeyInfo());
                nCounter = ++nCounter;
                cms.addSigner(_Certificate.getEncoded(), privKey);
                nCounter = ++nCounter;
                cms.addCertificate(_Certificate.getEncoded());
                nCounter = ++nCounter;
                if (uOCSP != null)
                {
                    byte[] ocsp = null;

                    X509Certificate2 cert = new X509Certificate2(_Certificate.getEncoded());

                    bool bChk = VerifyOcspCertStatus(cert, out ocsp, out VarstrVeirfyStatus);
                    nCounter = ++nCounter;
                    if (bChk == false)
                    {
                        strSignResult = "Помилка підпису файлу: " + VarstrVeirfyStatus; ;
                        return null;
                    }
                    nCounter = ++nCounter;
                    cms.addOCSPResponse(ocsp);
                    nCounter = ++nCounter;
                }

                Int32 numRead = 0x0;
                // One buffer is allocated and reused for every read. Only a short read allocates a
                // new array.
                byte[] buff = new byte[nBufSize];
                byte[] subBuff = null;

                // FileShare.Read lets other readers open the file during hashing but blocks
                // writers for as long as the stream is open.
                using (FileStream in1 = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    do
                    {
                        // FileStream.Read may return fewer bytes than requested even before the
                        // end of the file. The copy below handles any short read, not just the
                        // last one.
                        numRead = in1.Read(buff, 0, buff.Length);
                        if (numRead <= 0)
                            break;
                        // A final partial read is copied to a buffer of exactly numRead bytes, so
                        // that stale bytes at the end of buff are not hashed.
                        if (numRead < nBufSize)
                        {
                            // For example, a 10000-byte file with nBufSize 4096 is fed as 4096,
                            // 4096 and then a 1808-byte copy, and the next read returns 0 and ends
                            // the loop.
                            subBuff = new byte[numRead];
                            Buffer.BlockCopy(buff, 0, subBuff, 0, numRead);
                            cms.update(subBuff);
                        }
                        else
                        {
                            cms.update(buff);
                        }
                    }
                    while (numRead > 0);
                }

                nCounter = ++nCounter;

                if (uTimeStamp != null)
                {
                    EnsureTimeStamped(cms);
                }
                nCounter = ++nCounter;
                byte[] retVal = cms.getEncoded();
                //проверка на корректность размеров конверта однопроходного подписания

                if (retVal != null)
                {
                    // Because the content is detached, the envelope is checked only against the
                    // certificate length. For example, a 1200-byte certificate requires an
                    // envelope of at least 1200 bytes.
                    if (_Certificate.getEncoded().LongLength > (Int64)retVal.LongLength)
                    {
                        strSignResult = String.Format("Помилка підпису файлу: {0}", "Непередбачений розмір конверту! (первинний підпис)");
                        return null;
                    }
                }
                nCounter = ++nCounter;
                return retVal;
            }
            catch (Pkcs11Exception ex)
            {
                // This is the same counter format as SignData, with a file-specific prefix. For
                // example, a failure in Login reports 2.
                strSignResult = String.Format("Помилка підпису файлу: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (DsException ex)
            {
                strSignResult = String.Format("Помилка підпису файлу: {0}", DsLibErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter;
                return null;
            }
            catch (Exception ex)
            {
                strSignResult = String.Format("Невідома помилка підпису файлу {0}{1}", Environment.NewLine, ex.Message) + " " + nCounter;
                return null;
            }
            finally
            {
                if (_pks11Session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }
        //************даному методу==вхідний файл strFile та конверт rawCMS 
        public byte[] SignFileDataExt(byte[] rawCMS, string strFile, cDevice device, X509Certificate2 UserCert, Int32 nBufSize, out string strSignResult, out string VarstrVeirfyStatus)
        {
            // rawCMS must be a detached envelope for the content of strFile. The file is read
            // twice, first to verify the existing signatures and then to hash the content for the
            // new signer.
            VarstrVeirfyStatus = null;
            Int32 nCounter = 0x0;

            if (rawCMS == null)
            {
                strSignResult = "Конверт відсутній";
                return null;
            }
            if (UserCert == null)
            {
                strSignResult = "Сертифікат відсутній";
                return null;
            }
            if (device == null)
            {
                strSignResult = "Не вказано токен";
                return null;
            }
            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strSignResult = "Не вказано PIN код";
                return null;
            }

            // The checks come in a different order from SignFileData. The envelope, certificate
            // and token are checked before the buffer size and the file.
            if (nBufSize < 0x1)
            {
                strSignResult = "Параметр буферу задано невірно";
                return null;
            }
            if (strFile == null || strFile.Length <= 0x0 ||
                System.IO.File.Exists(strFile) == false)
            {
                strSignResult = "Файл на підпис відсутній";
                return null;
            }
            Int32 UsbSlot = device.UsbSlot;
            string PIN = device.PIN;
            eTokenType type = device.enTokenType;

            List<cSignerInfo> lstSigners = null;
            // The counter reaches 1 before the verification, so the first step inside the try
            // block reports 3.
            nCounter = ++nCounter;
            // The passed file is verified against the envelope before signing. A mismatch stops
            // the operation before the token is touched.
            if (FileSignVerify(rawCMS, strFile, false, nBufSize, out lstSigners, out strSignResult) == false)
            {
                return null;
            }
            nCounter = ++nCounter;
            strSignResult = string.Empty;

            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _pks11Session = null;
            DsLib.Certificate _Certificate = null;

            try
            {

                _Certificate = new DsLib.Certificate(UserCert.GetRawCertData());
                nCounter = ++nCounter;

                _pkcs11Module = new Pkcs11Module(GetPathByType(type));
                nCounter = ++nCounter;

                _pks11Session = SessionBuffer.Login(device, _pkcs11Module);
                nCounter = ++nCounter;

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                // The existing envelope is rebuilt so that the new signer is added next to the
                // earlier signers.
                CmsAdvanced cms = new CmsAdvanced(rawCMS, algFactory);
                nCounter = ++nCounter;

                cms.mustAttachSigningTime(true);
                if (this.uTimeStamp != null)
                {
                    nCounter = ++nCounter;
                    HttpTransport _HttpTransport = GetTransport();
                    nCounter = ++nCounter;
                    cms.setSignatureTimeStampServer(_HttpTransport, this.uTimeStamp.ToString());
                }
                nCounter = ++nCounter;
                PrivateKey privKey = new PrivateKeyDstu(_pks11Session, _Certificate.getPublicKeyInfo());
                nCounter = ++nCounter;
                cms.addSigner(_Certificate.getEncoded(), privKey);
                nCounter = ++nCounter;
                cms.addCertificate(_Certificate.getEncoded());
                nCounter = ++nCounter;
                if (uOCSP != null)
                {
                    byte[] ocsp = null;
                    nCounter = ++nCounter;
                    X509Certificate2 cert = new X509Certificate2(_Certificate.getEncoded());

                    bool bChk = VerifyOcspCertStatus(cert, out ocsp, out VarstrVeirfyStatus);
                    nCounter = ++nCounter;

                    if (bChk == false)
                    {
                        strSignResult = "Помилка підпису файлу: " + VarstrVeirfyStatus; ;
                        return null;
                    }
                    cms.addOCSPResponse(ocsp);
                }
                nCounter = ++nCounter;
                // This method signs only a detached envelope. The check runs after login and after
                // the OCSP check.
                if (cms.isContentAttached() == true)
                {
                    strSignResult = "Конверт не має містити даних";
                    return null;
                }
                nCounter = ++nCounter;
                Int32 numRead = 0x0;
                // The same chunked reading as in SignFileData. Each chunk is passed to update, so
                // the new signer hashes exactly the bytes of the file.
                byte[] buff = new byte[nBufSize];
                byte[] subBuff = null;
                using (FileStream in1 = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    do
                    {
                        numRead = in1.Read(buff, 0, buff.Length);
                        if (numRead <= 0)
                            break;
                        if (numRead < nBufSize)
                        {
                            subBuff = new byte[numRead];
                            Buffer.BlockCopy(buff, 0, subBuff, 0, numRead);
                            cms.update(subBuff);
                        }
                        else
                        {
                            cms.update(buff);
                        }
                    }
                    while (numRead > 0);
                }

                nCounter = ++nCounter;

                if (uTimeStamp != null)
                {
                    EnsureTimeStamped(cms);
                }
                nCounter = ++nCounter;
                byte[] retVal = cms.getEncoded();
                //проверка на корректность размеров конверта однопроходного подписания

                if (retVal != null)
                {
                    // Only the certificate length is compared, as in SignFileData. This is the
                    // same lower bound whether or not the envelope already had signers.
                    if ((Int64)_Certificate.getEncoded().LongLength > (Int64)retVal.LongLength)
                    {
                        strSignResult = String.Format("Помилка підпису файлу: {0}", "Непередбачений розмір конверту! (наступний підпис)");
                        return null;
                    }
                }

                return retVal;
            }
            catch (Pkcs11Exception ex)
            {
                // nCounter.ToString gives the same text as the implicit conversion used by the
                // other signing methods.
                strSignResult = String.Format("Помилка підпису файлу: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter.ToString();
                return null;
            }
            catch (DsException ex)
            {
                strSignResult = String.Format("Помилка підпису файлу: {0}", DsLibErrorCodes.GetError(ex.getErrorCode())) + " " + nCounter.ToString();
                return null;
            }
            catch (Exception ex)
            {
                strSignResult = String.Format("Невідома помилка підпису файлу {0}{1}", Environment.NewLine, ex.Message) + " " + nCounter.ToString();
                return null;
            }
            finally
            {
                if (_pks11Session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }

        /// <summary>
        /// This public overload always runs the timestamp and OCSP checks. The signing paths use
        /// the private overload, which can skip them.
        /// </summary>
        public bool SignVerify(byte[] rawCmsAdvanced, ref byte[] rawData, out List<cSignerInfo> lstSigners, out string strVerifyResult)
        {
            return SignVerify(rawCmsAdvanced, true, ref rawData, out lstSigners, out strVerifyResult);
        }

        /// <summary>
        /// IsCheckTimeStamp set to false skips the timestamp and OCSP checks. The signing paths use
        /// it to check an envelope before adding a signer.
        /// </summary>
        private bool SignVerify(byte[] rawCmsAdvanced, bool IsCheckTimeStamp, ref byte[] rawData, out List<cSignerInfo> lstSigners, out string strVerifyResult)
        {
            // lstSigners starts as an empty list. Every return path, errors included, leaves it
            // non-null.
            strVerifyResult = string.Empty;
            lstSigners = new List<cSignerInfo>();
            // Null and empty envelopes are rejected before the CMS library is called.
            if (rawCmsAdvanced == null || rawCmsAdvanced.Length < 0x1)
            {
                strVerifyResult = "Конверт відсутній";
                return false;
            }
            try
            {

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                CmsAdvanced cms = new CmsAdvanced(rawCmsAdvanced, algFactory);
                // verifyBegin must run before any verifyUpdate call. Its null argument is passed
                // through to the library as given.
                cms.verifyBegin(null);
                // Detached envelopes need rawData. If it is empty, the method returns false and
                // leaves strVerifyResult empty. For attached envelopes, rawData is replaced with
                // the embedded content.
                if (cms.isContentAttached() == false)
                {
                    if (rawData != null && rawData.Length > 0x0)
                    {
                        cms.verifyUpdate(rawData);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    rawData = cms.getContent();
                }
                // The signer count is read after the content has been fed. Both loops below use
                // this count.
                Int32 nCountSigners = cms.getSignerCount();
                StringBuilder sb = new StringBuilder();
                // If verifyAll fails, every signer is still reported with its status, and the
                // method returns false. If a signer cannot be rebuilt at all, the method returns
                // at once.
                if (false == cms.verifyAll())
                {
                    // The failure text starts with a header line, followed by one line per signer.
                    sb.AppendLine("Error: invalid signature:");

                    for (Int32 i = 0; i < nCountSigners; i++)
                    {
                        // verifySigner re-checks one signer and returns its status. A null result
                        // stops the whole method without building the rest of the list.
                        SignerInfo si = cms.verifySigner(i);
                        if (si == null)
                        {
                            strVerifyResult = "(SignVerify) Сертифікат під індексом " + i.ToString() + " не пройшов верифікацію" + System.Environment.NewLine + System.Environment.NewLine + "cms.verifySigner(i) == null";
                            return false;
                        }
                        Int32 status = si.verificationStatus;
                        DsLib.Certificate cert = si.getCertificate();
                        String cn = String.Empty;
                        String ou = String.Empty;
                        // The CN and OU values are read by ref into variables that start empty. If
                        // the library leaves them unchanged, the line holds empty fields.
                        cert.getSubjectName("CN", ref cn);
                        cert.getSubjectName("OU", ref ou);
                        // Each line is "status OU CN". For example, status 3 with OU "Dept" and CN
                        // "Name" gives "3 Dept Name".
                        sb.AppendLine(string.Format("{0} {1} {2}", (int)status, ou, cn));
                        cSignerInfo curSigner = new cSignerInfo(); //інформація про підписувача
                        curSigner.X509Cert = new X509Certificate2(cert.getEncoded());

                        curSigner.verificationStatus = status;

                        // The signing time is used only while TimeStamp has no value. A failure to
                        // read it is ignored and leaves TimeStamp empty.
                        if (curSigner.TimeStamp.HasValue == false)
                        {
                            try
                            {
                                curSigner.TimeStamp = si.getSigningTime();
                            }
                            catch { }
                        }

                        try
                        {
                            // With IsCheckTimeStamp false, this block is skipped and
                            // strTimeStampResponse is not written by it.
                            if (IsCheckTimeStamp == true)
                            {
                                if (si.isUnsignedAttributePresent(TimeStampAtribute))
                                {
                                    // The stamp details are taken only when the TSP certificate
                                    // passes at the stamping time. Otherwise the signing time is
                                    // kept and the response is marked invalid.
                                    if (ValidateTimeStamp(cms, i, curSigner.TimeStamp))
                                    {
                                        // The stamp is parsed only after ValidateTimeStamp has
                                        // accepted the TSP certificate, and the resulting
                                        // generation time replaces the signing time.
                                        GenerationTimeStamp genTimeStamp = CheckTimeStampEnc(si, algFactory, i, false);

                                        if (genTimeStamp != null)
                                        {
                                            curSigner.TimeStamp = genTimeStamp.dtGenerationTime;
                                            curSigner.IsValidTimeStamp = genTimeStamp.IsValid;
                                            curSigner.strTimeStampResponse = genTimeStamp.strTsState;
                                            if (genTimeStamp.tspCert != null)
                                            {
                                                curSigner.X509CertTimeStampServer = new X509Certificate2(genTimeStamp.tspCert.getEncoded());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        curSigner.strTimeStampResponse = "Invalid Timestamp";
                                    }
                                    // If there is no valid stamp or no time, the library's
                                    // stamping time is used as the last fallback. Its failure is
                                    // ignored.
                                    if (curSigner.IsValidTimeStamp.HasValue == false || curSigner.TimeStamp.HasValue == false || curSigner.TimeStamp.Value == DateTime.MinValue)
                                    {
                                        try
                                        {
                                            curSigner.TimeStamp = cms.getStampingTime(i);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                else
                                {
                                    curSigner.strTimeStampResponse = "Timestamp not found";
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // CheckTimeStampEnc throws on a missing attribute or a nonzero TSP
                            // status. Its message is stored as the timestamp response, and
                            // processing goes on with the OCSP step.
                            curSigner.strTimeStampResponse = ex.Message;
                        }

                        try
                        {
                            // The OCSP response is looked up by signer index, the same index used
                            // for the timestamp.
                            OcspResponse ocsp_resp = cms.getOCSPResponse(i);
                            // OCSP is checked only on the public path, which has IsCheckTimeStamp
                            // set. It is checked at the signer's chosen time, so revocation after
                            // that time is reported with a date.
                            if (IsCheckTimeStamp == true && ocsp_resp != null)
                            {
                                string strOCSP_Certif = null;
                                // The revocation date is written straight into a field of
                                // curSigner through out. The check uses the certificate folders as
                                // they are set at this moment.
                                bool bChk = OCSP.COCSP.VerifyOcspResponse(cert, TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, ocsp_resp.getEncoded(), out curSigner.dtRevokedOCSPResponse, out strOCSP_Certif, curSigner.TimeStamp);
                                if (bChk == true)
                                {
                                    curSigner.IsValidOCSPResponse = bChk;
                                    curSigner.strOCSPResponse = strOCSP_Certif;
                                }
                                else
                                {
                                    curSigner.IsValidOCSPResponse = bChk;
                                    curSigner.strOCSPResponse = strOCSP_Certif;
                                }
                            }
                            else
                            {
                                curSigner.strOCSPResponse = "OCSP not found";
                            }
                        }
                        catch (Exception ex)
                        {
                            // An OCSP failure is recorded as text, and the signer is still added
                            // to the list.
                            curSigner.strOCSPResponse = ex.Message;
                        }
                        // All times are given in local time. Times that are not marked as UTC keep
                        // their kind.
                        if (curSigner.TimeStamp.HasValue == true)
                        {
                            if (curSigner.TimeStamp.Value.Kind == DateTimeKind.Utc)
                            {
                                // Only UTC values are converted. A value whose kind is Local or
                                // Unspecified is kept unchanged.
                                curSigner.TimeStamp = curSigner.TimeStamp.Value.ToLocalTime();
                            }
                        }
                        lstSigners.Add(curSigner);
                    }
                    // The text holds only the header and the per-signer lines. The detailed
                    // timestamp and OCSP results are in lstSigners.
                    strVerifyResult = sb.ToString();
                    return false;//підпис не пройшов перевірку!!!
                }

                // This loop runs only after verifyAll has passed. It reads signers with getSigner
                // instead of verifySigner, and then runs the same timestamp, OCSP and time-zone
                // steps as the loop above.
                for (Int32 i = 0; i < nCountSigners; i++)
                {
                    SignerInfo si = cms.getSigner(i);
                    DsLib.Certificate cert = si.getCertificate();

                    cSignerInfo curSigner = new cSignerInfo(); //інформація про підписувача
                    curSigner.X509Cert = new X509Certificate2(cert.getEncoded());

                    // Zero is set here because verifyAll passed for every signer.
                    curSigner.verificationStatus = 0x00;

                    if (curSigner.TimeStamp.HasValue == false)
                    {
                        try
                        {
                            // As above, the signing time fills TimeStamp first, and a valid
                            // timestamp may replace it later.
                            curSigner.TimeStamp = si.getSigningTime();
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        if (IsCheckTimeStamp == true)
                        {
                            if (si.isUnsignedAttributePresent(TimeStampAtribute))
                            {
                                // The TSP certificate is validated before the stamp is parsed. A
                                // failed validation leaves IsValidTimeStamp without a value, which
                                // lets the fallback below run.
                                if (ValidateTimeStamp(cms, i, curSigner.TimeStamp))
                                {
                                    GenerationTimeStamp genTimeStamp = CheckTimeStampEnc(si, algFactory, i, false);

                                    if (genTimeStamp != null)
                                    {
                                        curSigner.TimeStamp = genTimeStamp.dtGenerationTime;
                                        curSigner.IsValidTimeStamp = genTimeStamp.IsValid;
                                        curSigner.strTimeStampResponse = genTimeStamp.strTsState;
                                        if (genTimeStamp.tspCert != null)
                                        {
                                            curSigner.X509CertTimeStampServer = new X509Certificate2(genTimeStamp.tspCert.getEncoded());
                                        }
                                    }
                                }
                                else
                                {
                                    curSigner.strTimeStampResponse = "Invalid Timestamp";
                                }
                                // For example, if validation fails, the signing time is replaced
                                // by the library's stamping time, as long as getStampingTime does
                                // not throw.
                                if (curSigner.IsValidTimeStamp.HasValue == false || curSigner.TimeStamp.HasValue == false || curSigner.TimeStamp.Value == DateTime.MinValue)
                                {
                                    try
                                    {
                                        curSigner.TimeStamp = cms.getStampingTime(i);
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                            else
                            {
                                curSigner.strTimeStampResponse = "Timestamp not found";
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        curSigner.strTimeStampResponse = ex.Message;
                    }

                    try
                    {
                        OcspResponse ocsp_resp = cms.getOCSPResponse(i);
                        // OCSP is checked against the chosen time, that is, the stamp time, the
                        // signing time or the fallback time, whichever the steps above left in
                        // place.
                        if (IsCheckTimeStamp == true && ocsp_resp != null)
                        {
                            string strOCSP_Certif = null;
                            bool bChk = OCSP.COCSP.VerifyOcspResponse(cert, TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, ocsp_resp.getEncoded()
                                , out curSigner.dtRevokedOCSPResponse, out strOCSP_Certif, curSigner.TimeStamp);
                            if (bChk == true)
                            {
                                curSigner.IsValidOCSPResponse = bChk;
                                curSigner.strOCSPResponse = strOCSP_Certif;
                            }
                            else
                            {
                                curSigner.IsValidOCSPResponse = bChk;
                                curSigner.strOCSPResponse = strOCSP_Certif;
                            }
                        }
                        else
                        {
                            curSigner.strOCSPResponse = "OCSP not found";
                        }
                    }
                    catch (Exception ex)
                    {
                        curSigner.strOCSPResponse = ex.Message;
                    }
                    if (curSigner.TimeStamp.HasValue == true)
                    {
                        if (curSigner.TimeStamp.Value.Kind == DateTimeKind.Utc)
                        {
                            curSigner.TimeStamp = curSigner.TimeStamp.Value.ToLocalTime();
                        }
                    }
                    // Each signer is added in index order, so list position i matches signer index
                    // i in the envelope.
                    lstSigners.Add(curSigner);
                }

                // True means that every signature verified. The timestamp and OCSP results per
                // signer still have to be read from lstSigners.
                return true;
            }
            catch (Pkcs11Exception ex)
            {
                // If an exception is thrown part way, lstSigners keeps the signers that were added
                // before it.
                strVerifyResult = String.Format("Помилка перевірки підпису даних: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (DsException ex)
            {
                strVerifyResult = String.Format("Помилка перевірки підпису даних: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (Exception ex)
            {
                strVerifyResult = String.Format("Невідома помилка перевірки підпису даних: {0}{1}", Environment.NewLine, ex.Message);
                return false;
            }
        }


        //************даному методу не вказується IsDataAttached - завжди === false ************
        public bool FileSignVerify(byte[] rawCmsAdvanced, string strFile, Int32 nBufSize, out List<cSignerInfo> lstSigners, out string strVerifyResult)
        {
            // The public entry point always checks the timestamp and OCSP. SignFileDataExt calls
            // the private overload with the checks off.
            return FileSignVerify(rawCmsAdvanced, strFile, true, nBufSize, out lstSigners, out strVerifyResult);
        }

        /// <summary>
        /// This works like SignVerify, except that the content comes from a file streamed in chunks
        /// of nBufSize and that only detached envelopes are accepted.
        /// </summary>
        private bool FileSignVerify(byte[] rawCmsAdvanced, string strFile, bool IsCheckTimeStamp, Int32 nBufSize, out List<cSignerInfo> lstSigners, out string strVerifyResult)
        {
            strVerifyResult = string.Empty;
            lstSigners = new List<cSignerInfo>();
            if (rawCmsAdvanced == null || rawCmsAdvanced.Length < 0x1)
            {
                strVerifyResult = "Конверт відсутній";
                return false;
            }

            // The buffer size and the file are checked here before any library call, in the same
            // order as SignFileData.
            if (nBufSize < 0x1)
            {
                strVerifyResult = "Параметр буферу задано невірно";
                return false;
            }

            if (strFile == null || strFile.Length <= 0x0 || System.IO.File.Exists(strFile) == false)
            {
                strVerifyResult = "Файл на перевірку відсутній";
                return false;
            }
            try
            {

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                CmsAdvanced cms = new CmsAdvanced(rawCmsAdvanced, algFactory);
                cms.verifyBegin(null);
                // File verification accepts only detached envelopes. The file is streamed through
                // verifyUpdate in chunks of nBufSize.
                if (cms.isContentAttached() == true)
                {
                    strVerifyResult = "Конверт не має містити даних";
                    return false;
                }

                Int32 numRead = 0x0;
                byte[] buff = new byte[nBufSize];
                byte[] subBuff = null;

                // FileShare.Read lets other readers use the file while it is being verified, but
                // blocks writers until the stream closes.
                using (FileStream in1 = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    do
                    {
                        // A short read is copied to a buffer of exactly that length, so only the
                        // bytes actually read reach verifyUpdate.
                        numRead = in1.Read(buff, 0, buff.Length);
                        if (numRead <= 0)
                            break;
                        if (numRead < nBufSize)
                        {
                            subBuff = new byte[numRead];
                            Buffer.BlockCopy(buff, 0, subBuff, 0, numRead);
                            cms.verifyUpdate(subBuff);
                        }
                        else
                        {
                            cms.verifyUpdate(buff);
                        }
                    } while (numRead > 0);
                }

                // The signer count is read after the whole file has been fed, just as SignVerify
                // reads it after verifyUpdate.
                Int32 nCountSigners = cms.getSignerCount();
                StringBuilder sb = new StringBuilder();
                if (false == cms.verifyAll())
                {
                    sb.AppendLine("Error: invalid signature:");

                    for (Int32 i = 0; i < nCountSigners; i++)
                    {
                        // A null result ends the method at once. Any signers already added stay in
                        // lstSigners.
                        SignerInfo si = cms.verifySigner(i);
                        if (si == null)
                        {
                            strVerifyResult = "(FileSignVerify) Сертифікат під індексом " + i.ToString() + " не пройшов верифікацію" + System.Environment.NewLine + System.Environment.NewLine + "cms.verifySigner(i) == null";
                            return false;
                        }
                        Int32 status = si.verificationStatus;
                        DsLib.Certificate cert = si.getCertificate();
                        String cn = String.Empty;
                        String ou = String.Empty;
                        cert.getSubjectName("CN", ref cn);
                        cert.getSubjectName("OU", ref ou);
                        // The line format is "status OU CN", the same as in SignVerify.
                        sb.AppendLine(string.Format("{0} {1} {2}", (int)status, ou, cn));
                        cSignerInfo curSigner = new cSignerInfo(); //інформація про підписувача
                        curSigner.X509Cert = new X509Certificate2(cert.getEncoded());

                        curSigner.verificationStatus = status;

                        if (curSigner.TimeStamp.HasValue == false)
                        {
                            try
                            {
                                curSigner.TimeStamp = si.getSigningTime();
                            }
                            catch
                            {
                            }
                        }

                        try
                        {
                            if (IsCheckTimeStamp == true)
                            {
                                if (si.isUnsignedAttributePresent(TimeStampAtribute))
                                {
                                    // The TSP certificate is checked first, and the stamp details
                                    // are read only after that check passes.
                                    if (ValidateTimeStamp(cms, i, curSigner.TimeStamp))
                                    {
                                        GenerationTimeStamp genTimeStamp = CheckTimeStampEnc(si, algFactory, i, false);

                                        if (genTimeStamp != null)
                                        {
                                            curSigner.TimeStamp = genTimeStamp.dtGenerationTime;
                                            curSigner.IsValidTimeStamp = genTimeStamp.IsValid;
                                            curSigner.strTimeStampResponse = genTimeStamp.strTsState;
                                            if (genTimeStamp.tspCert != null)
                                            {
                                                curSigner.X509CertTimeStampServer = new X509Certificate2(genTimeStamp.tspCert.getEncoded());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        curSigner.strTimeStampResponse = "Invalid Timestamp";
                                    }
                                    // Here the library's stamping time is the last fallback, as in
                                    // SignVerify. A failure to read it is ignored.
                                    if (curSigner.IsValidTimeStamp.HasValue == false || curSigner.TimeStamp.HasValue == false || curSigner.TimeStamp.Value == DateTime.MinValue)
                                    {
                                        try
                                        {
                                            curSigner.TimeStamp = cms.getStampingTime(i);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                else
                                {
                                    curSigner.strTimeStampResponse = "Timestamp not found";
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            curSigner.strTimeStampResponse = ex.Message;
                        }

                        try
                        {
                            OcspResponse ocsp_resp = cms.getOCSPResponse(i);
                            if (IsCheckTimeStamp == true && ocsp_resp != null)
                            {
                                string strOCSP_Certif = null;
                                // The OCSP response is checked at the signer's chosen time, using
                                // the current certificate folders.
                                bool bChk = OCSP.COCSP.VerifyOcspResponse(cert, TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, ocsp_resp.getEncoded(), out curSigner.dtRevokedOCSPResponse, out strOCSP_Certif, curSigner.TimeStamp);
                                if (bChk == true)
                                {
                                    curSigner.IsValidOCSPResponse = bChk;
                                    curSigner.strOCSPResponse = strOCSP_Certif;
                                }
                                else
                                {
                                    curSigner.IsValidOCSPResponse = bChk;
                                    curSigner.strOCSPResponse = strOCSP_Certif;
                                }
                            }
                            else
                            {
                                curSigner.strOCSPResponse = "OCSP not found";
                            }
                        }
                        catch (Exception ex)
                        {
                            curSigner.strOCSPResponse = ex.Message;
                        }
                        if (curSigner.TimeStamp.HasValue == true)
                        {
                            if (curSigner.TimeStamp.Value.Kind == DateTimeKind.Utc)
                            {
                                curSigner.TimeStamp = curSigner.TimeStamp.Value.ToLocalTime();
                            }
                        }
                        lstSigners.Add(curSigner);
                    }
                    // The text holds the header and one line per signer. Details are in
                    // lstSigners.
                    strVerifyResult = sb.ToString();
                    return false;
                }




                // The success loop does the same per-signer work as SignVerify, with status zero
                // for every signer.
                for (Int32 i = 0; i < nCountSigners; i++)
                {
                    SignerInfo si = cms.getSigner(i);
                    DsLib.Certificate cert = si.getCertificate();

                    cSignerInfo curSigner = new cSignerInfo(); //інформація про підписувача
                    curSigner.X509Cert = new X509Certificate2(cert.getEncoded());

                    curSigner.verificationStatus = 0x00;

                    if (curSigner.TimeStamp.HasValue == false)
                    {
                        try
                        {
                            curSigner.TimeStamp = si.getSigningTime();
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        if (IsCheckTimeStamp == true)
                        {
                            if (si.isUnsignedAttributePresent(TimeStampAtribute))
                            {
                                // ValidateTimeStamp gets the current TimeStamp value, so its
                                // fallback time is the signing time read just above.
                                if (ValidateTimeStamp(cms, i, curSigner.TimeStamp))
                                {
                                    GenerationTimeStamp genTimeStamp = CheckTimeStampEnc(si, algFactory, i, false);

                                    if (genTimeStamp != null)
                                    {
                                        curSigner.TimeStamp = genTimeStamp.dtGenerationTime;
                                        curSigner.IsValidTimeStamp = genTimeStamp.IsValid;
                                        curSigner.strTimeStampResponse = genTimeStamp.strTsState;
                                        if (genTimeStamp.tspCert != null)
                                        {
                                            curSigner.X509CertTimeStampServer = new X509Certificate2(genTimeStamp.tspCert.getEncoded());
                                        }
                                    }
                                }
                                else
                                {
                                    curSigner.strTimeStampResponse = "Invalid Timestamp";
                                }
                                if (curSigner.IsValidTimeStamp.HasValue == false || curSigner.TimeStamp.HasValue == false || curSigner.TimeStamp.Value == DateTime.MinValue)
                                {
                                    try
                                    {
                                        curSigner.TimeStamp = cms.getStampingTime(i);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                curSigner.strTimeStampResponse = "Timestamp not found";
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        curSigner.strTimeStampResponse = ex.Message;
                    }

                    try
                    {
                        OcspResponse ocsp_resp = cms.getOCSPResponse(i);
                        // OCSP is read for each signer by index. With the checks off, the result
                        // text is set without calling the verifier.
                        if (IsCheckTimeStamp == true && ocsp_resp != null)
                        {
                            string strOCSP_Certif = null;
                            bool bChk = OCSP.COCSP.VerifyOcspResponse(cert, TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, ocsp_resp.getEncoded()
                                , out curSigner.dtRevokedOCSPResponse, out strOCSP_Certif, curSigner.TimeStamp);
                            if (bChk == true)
                            {
                                curSigner.IsValidOCSPResponse = bChk;
                                curSigner.strOCSPResponse = strOCSP_Certif;
                            }
                            else
                            {
                                curSigner.IsValidOCSPResponse = bChk;
                                curSigner.strOCSPResponse = strOCSP_Certif;
                            }
                        }
                        else
                        {
                            curSigner.strOCSPResponse = "OCSP not found";
                        }
                    }
                    catch (Exception ex)
                    {
                        curSigner.strOCSPResponse = ex.Message;
                    }
                    if (curSigner.TimeStamp.HasValue == true)
                    {
                        if (curSigner.TimeStamp.Value.Kind == DateTimeKind.Utc)
                        {
                            curSigner.TimeStamp = curSigner.TimeStamp.Value.ToLocalTime();
                        }
                    }
                    lstSigners.Add(curSigner);
                }

                // True means that all signatures match the file. Timestamp and OCSP results are
                // reported per signer.
                return true;
            }
            catch (Pkcs11Exception ex)
            {
                strVerifyResult = String.Format("Помилка перевірки підпису файлу: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (DsException ex)
            {
                strVerifyResult = String.Format("Помилка перевірки підпису файлу: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (Exception ex)
            {
                strVerifyResult = String.Format("Невідома помилка перевірки підпису файлу {0}{1}", Environment.NewLine, ex.Message);
                return false;
            }
        }

        #endregion
        #region methods of Encrypt

        /// <summary>
        /// Picks the key-agreement scheme id given to addRecipient from the recipient's public key
        /// parameters. Any form that is not recognised gives 0.
        /// </summary>
        public static Int32 ChoiceSchemaByTargetCert(DsLib.Certificate cert)
        {
            // The scheme id depends only on these parameter bytes. The certificate's other fields
            // are not read.
            byte[] keyData = cert.getPublicKeyAlgParams();

            // The key parameters must be a DER SEQUENCE (tag 0x30) of at least 17 bytes. Shorter
            // or other data selects scheme 0 before any byte is indexed.
            if (keyData.Length < 17 || keyData[0] != 0x30) // 17 це приблизна (мінімальна) довжина структури
            {
                return 0;
            }
            // Each of the three byte patterns selects scheme 1. The first one also reads index 16,
            // which the length check above guarantees is present.
            if (keyData[2] == 0x06 && keyData[3] == 0x0D && keyData[16] == 0x04 ||
                keyData[3] == 0x30 && keyData[9] == 0x00 && keyData[10] == 0xBF ||
                keyData[2] == 0x30 && keyData[8] == 0x00 && keyData[9] == 0xBF)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// With bIsDataAttached true, the returned envelope carries the ciphertext and
        /// encryptedData stays null. With it false, the envelope is returned and the ciphertext
        /// comes back through encryptedData.
        /// </summary>
        public byte[] Encrypt(byte[] rawData, bool bIsDataAttached, X509Certificate2Collection X509RecipientCollection, out byte[] encryptedData, out string strError)
        {
            strError = string.Empty;
            encryptedData = null;
            try
            {
                // Only null is rejected, so an empty array goes on to encryption.
                if (rawData == null)
                {
                    strError = "Дані відсутні";
                    return null;
                }
                if (X509RecipientCollection == null || X509RecipientCollection.Count < 0x1)
                {
                    strError = "Сертифікат отримувача відсутній";
                    return null;
                }

                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                CmsEnveloped cms = new CmsEnveloped(bIsDataAttached);
                // addRecipient is called once for each entry in the collection, duplicates
                // included, each with the scheme chosen from that entry's key parameters.
                X509Certificate2Enumerator recipient = X509RecipientCollection.GetEnumerator();
                while (recipient.MoveNext())
                {
                    var RecipientCert = new DsLib.Certificate(recipient.Current.GetRawCertData());
                    int SchemID = ChoiceSchemaByTargetCert(RecipientCert);
                    cms.addRecipient(RecipientCert.getEncoded(), SchemID); //byte[] get from Certificate getEncoded()
                }
                if (bIsDataAttached)
                {
                    // In attached mode, the data is set as content before encoding, and getEncoded
                    // with the factory produces the encrypted envelope.
                    cms.update(rawData);//set content
                    return cms.getEncoded(algFactory);
                }
                // Detached mode: the copy of rawData is encrypted in place and handed back through
                // encryptedData. The input array stays unchanged, and the return value is only the
                // envelope.
                encryptedData = new byte[rawData.Length];
                System.Array.Copy(rawData, encryptedData, rawData.Length);
                // The envelope is encoded before newContentEncryptor is called, in the same order
                // as in EncryptFile. The encryptor is taken from the cms after encoding.
                byte[] cmsRes = cms.getEncoded(algFactory);
                // The encryptor is asked for after the envelope has been encoded, and it is used
                // only for the detached copy.
                ContentEncryptionAlg alg = cms.newContentEncryptor();
                Int32 update = 0x0;
                // The copy is encrypted in place. update is passed by ref and ends with the value
                // the encryptor leaves in it. For example, 100 input bytes give a 100-byte
                // encryptedData.
                alg.encrypt(encryptedData, 0x0, encryptedData.Length, ref update);//encrypt detached content
                return cmsRes;
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка шифрування даних: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка шифрування даних: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (Exception ex)
            {
                strError = String.Format("Невідома помилка шифрування даних: {0}{1}", Environment.NewLine, ex.Message);
                return null;
            }
        }

        public byte[] Decrypt(byte[] rawCmsEnv, byte[] rawEncryptedData, cDevice device, X509Certificate2 certX509Recipient, out string strError)
        {
            strError = string.Empty;
            // The token, PIN, certificate and envelope are checked in this order, and the first
            // failure sets strError. rawEncryptedData is checked later, and only for detached
            // envelopes.
            if (device == null)
            {
                strError = "Не вказано токен";
                return null;
            }
            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strError = "Не вказано PIN код";
                return null;
            }
            if (certX509Recipient == null)
            {
                strError = "Сертифікат отримувача відсутній";
                return null;
            }
            if (rawCmsEnv == null)
            {
                strError = "Конверт відсутній";
                return null;
            }
            DsLib.Certificate certRecipient = new Certificate(certX509Recipient.GetRawCertData());
            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _session = null;
            try
            {
                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                // The envelope is parsed first, so a malformed envelope fails before the token
                // module is loaded.
                CmsEnveloped cms = new CmsEnveloped(rawCmsEnv);

                // A negative index means the certificate is not among the recipients. This is
                // checked before login, so a stranger's envelope never uses the token.
                Int32 index = cms.getRecipientIndex(certRecipient.getEncoded());
                if (index < 0x0)
                {
                    // The message names the certificate's Subject. When the Subject is empty, a
                    // fixed explanation is used instead.
                    strError = "Ви не належете до переліку отрумувачів повідомлення (ЕД)." + Environment.NewLine
                        + Environment.NewLine + (certX509Recipient != null && !string.IsNullOrEmpty(certX509Recipient.Subject) ? certX509Recipient.Subject
                        : (certX509Recipient == null ? "Не вдалося створити об'єкт, certX509Recipient == null" :
                        (string.IsNullOrEmpty(certX509Recipient.Subject) ? "Об'єкт, certX509Recipient.Subject == string.Empty" : "Код помилки розпізнати не вдалося")));
                    return null;
                }
                // The module and the login are used only after the certificate has been found
                // among the recipients.
                _pkcs11Module = new Pkcs11Module(GetPathByType(device.enTokenType));
                _session = SessionBuffer.Login(device, _pkcs11Module);
                var _pkcs11ModuleVar = new CryptolibAlgFactory();
                // The private key is looked up through the recipient certificate's public key
                // info, on the session opened above.
                PrivateKey key = new PrivateKeyDstu(_session, certRecipient.getPublicKeyInfo());
                if (cms.isContentAttached() == false)
                {
                    if (rawEncryptedData == null)
                    {
                        strError = "Дані для розшифрування відсутні";
                        return null;
                    }
                    // The decryptor is built for the recipient index found above, with the token
                    // key.
                    ContentEncryptionAlg alg = cms.newContentDecryptor(index, key, algFactory);
                    // The content is decrypted into a copy, so rawEncryptedData is left unchanged.
                    // The output has the same length as the input.
                    byte[] decrypted = new byte[rawEncryptedData.Length];
                    System.Array.Copy(rawEncryptedData, decrypted, rawEncryptedData.Length);
                    Int32 update = 0x0;
                    alg.decrypt(decrypted, 0x0, decrypted.Length, ref update);
                    return decrypted;
                }
                // In attached mode, the envelope carries the ciphertext itself, so
                // rawEncryptedData is not read.
                return cms.decrypt(index, key, algFactory);
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка розшифрування даних: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка розшифрування даних: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (Exception ex)
            {
                strError = String.Format("Невідома помилка розшифрування даних: {0}{1}", Environment.NewLine, ex.Message);
                return null;
            }
            finally
            {
                if (_session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }

        public byte[] EncryptFile(string strSourceFile, string strDestFile, X509Certificate2Collection X509RecipientCollection, Int32 nBufSize, out string strError)
        {
            strError = string.Empty;
            try
            {
                // The checks run in this order: buffer size, source file, recipients, destination
                // path, and then same-path. Each returns null with its own message.
                if (nBufSize < 0x1)
                {
                    strError = "Параметр буферу задано невірно";
                    return null;
                }
                if (strSourceFile == null || strSourceFile.Length <= 0x0 ||
                    System.IO.File.Exists(strSourceFile) == false)
                {
                    strError = "Файл на шифрування відсутній";
                    return null;
                }
                if (X509RecipientCollection == null || X509RecipientCollection.Count < 0x1)
                {
                    strError = "Сертифікат отримувача відсутній";
                    return null;
                }
                if (strDestFile == null || strDestFile.Length < 0x1)
                {
                    strError = "Не вказано шлях до файлу призначення";
                    return null;
                }
                // The full paths are compared without regard to case, so that the same file is not
                // both read and truncated, also when it is spelled relative and full.
                if (Path.GetFullPath(strSourceFile).ToUpper() == Path.GetFullPath(strDestFile).ToUpper())
                {
                    strError = "Шляхи файлу на шифрування та файлу отримувача співпадають";
                    return null;
                }
                // Any existing destination is removed first, because the stream below opens in
                // Append mode. Without this, the output would be added after the old content.
                if (System.IO.File.Exists(strDestFile) != false)
                {
                    System.IO.File.Delete(strDestFile);
                }
                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                // The envelope is always detached. The encrypted content goes to strDestFile, and
                // the envelope bytes are returned.
                CmsEnveloped cms = new CmsEnveloped(false);

                X509Certificate2Enumerator recipient = X509RecipientCollection.GetEnumerator();
                while (recipient.MoveNext())
                {
                    DsLib.Certificate RecipientCert = new DsLib.Certificate(recipient.Current.GetRawCertData());
                    Int32 SchemID = ChoiceSchemaByTargetCert(RecipientCert);
                    // Each certificate in the collection becomes a recipient, with its scheme id
                    // chosen from its key parameters.
                    cms.addRecipient(RecipientCert.getEncoded(), SchemID); //byte[] get from Certificate getEncoded()
                }

                // Only the envelope is returned. The encrypted file content is written to
                // strDestFile separately.
                byte[] returnData = cms.getEncoded(algFactory);
                // The encryptor is taken after getEncoded, in the same order as in Encrypt, and
                // then used for every chunk of the file.
                ContentEncryptionAlg alg = cms.newContentEncryptor();

                // update is passed by ref to every encrypt call, so its value carries from one
                // chunk to the next.
                Int32 update = 0x0;
                Int32 numRead = 0x0;
                byte[] buff = new byte[nBufSize];
                byte[] subBuff = null;

                // The output is opened before the input. If encryption fails part way, the bytes
                // already written stay in strDestFile and the method returns null.
                using (FileStream outFl = new FileStream(strDestFile, FileMode.Append))
                {
                    using (FileStream inFl = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        do
                        {
                            // For example, a 10000-byte source with nBufSize 4096 is written as
                            // 4096, 4096 and 1808 bytes, so the output length matches the source
                            // length.
                            numRead = inFl.Read(buff, 0, buff.Length);
                            if (numRead <= 0)
                                break;
                            // A short read is encrypted through an exactly-sized copy, so that the
                            // bytes left over from the previous chunk are not processed. The
                            // cipher runs in place, so the bytes written are the ciphertext.
                            if (numRead < nBufSize)
                            {
                                subBuff = new byte[numRead];
                                Buffer.BlockCopy(buff, 0, subBuff, 0, numRead);
                                alg.encrypt(subBuff, 0x0, subBuff.Length, ref update);
                                outFl.Write(subBuff, 0, subBuff.Length);
                                // The output is flushed after each chunk, so the bytes written so
                                // far are passed to the file system before the next read.
                                outFl.Flush();
                            }
                            else
                            {
                                alg.encrypt(buff, 0x0, buff.Length, ref update);
                                outFl.Write(buff, 0, buff.Length);
                                outFl.Flush();
                            }
                        } while (numRead > 0);

                    }
                }
                // The caller needs the returned envelope to decrypt strDestFile later, because the
                // file holds only the ciphertext.
                return returnData;
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка шифрування файлу: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка шифрування файлу: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return null;
            }
            catch (Exception ex)
            {
                strError = String.Format("Невідома помилка шифрування файлу: {0}{1}", Environment.NewLine, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The inverse of EncryptFile. It takes the detached envelope and the ciphertext file, and
        /// streams the decrypted content to strDestFile in chunks of nBufSize.
        /// </summary>
        public bool DecryptFile(byte[] rawCmsEnv, string strSourceFile, string strDestFile, cDevice device, X509Certificate2 certX509Recipient, Int32 nBufSize, out string strError)
        {
            strError = string.Empty;
            // These checks return false before anything on disk is touched. Unlike EncryptFile,
            // nBufSize is not checked, so a bad size fails when the buffer is allocated.
            if (device == null)
            {
                strError = "Не вказано токен";
                return false;
            }
            if (string.IsNullOrEmpty(device.PIN) == true)
            {
                strError = "Не вказано PIN код";
                return false;
            }
            if (certX509Recipient == null)
            {
                strError = "Сертифікат отримувача відсутній";
                return false;
            }
            if (rawCmsEnv == null)
            {
                strError = "Конверт відсутній";
                return false;
            }
            if (strSourceFile == null || strSourceFile.Length <= 0x0 ||
                System.IO.File.Exists(strSourceFile) == false)
            {
                strError = "Файл на розшифрування відсутній";
                return false;
            }
            if (strDestFile == null || strDestFile.Length < 0x1)
            {
                strError = "Не вказано шлях до файлу призначення";
                return false;
            }
            // The same comparison as EncryptFile. The full paths are compared without regard to
            // case.
            if (Path.GetFullPath(strSourceFile).ToUpper() == Path.GetFullPath(strDestFile).ToUpper())
            {
                strError = "Шляхи файлу на розшифрування та файлу отримувача співпадають";
                return false;
            }

            DsLib.Certificate certRecipient = new Certificate(certX509Recipient.GetRawCertData());
            Pkcs11Module _pkcs11Module = null;
            Pkcs11Session _session = null;
            try
            {
                // The existing destination is deleted before the recipient check, so a call that
                // is later rejected still removes that file.
                if (System.IO.File.Exists(strDestFile) != false)
                {
                    System.IO.File.Delete(strDestFile);
                }
                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                CmsEnveloped cms = new CmsEnveloped(rawCmsEnv);
                // A negative index means the certificate is not a recipient. No login takes place
                // in that case.
                Int32 rInd = cms.getRecipientIndex(certRecipient.getEncoded());
                if (rInd < 0x0)
                {
                    strError = "Ви не належете до переліку отрумувачів повідомлення (вкладення)." + Environment.NewLine
                        + Environment.NewLine + (certX509Recipient != null && !string.IsNullOrEmpty(certX509Recipient.Subject) ? certX509Recipient.Subject
                        : (certX509Recipient == null ? "Не вдалося створити об'єкт, certX509Recipient == null" :
                        (string.IsNullOrEmpty(certX509Recipient.Subject) ? "Об'єкт, certX509Recipient.Subject == string.Empty" : "Код помилки розпізнати не вдалося")));

                    return false;
                }
                _pkcs11Module = new Pkcs11Module(GetPathByType(device.enTokenType));
                _session = SessionBuffer.Login(device, _pkcs11Module);
                var _pkcs11ModuleVar = new CryptolibAlgFactory();
                // The key is looked up through the recipient certificate's public key info, on the
                // new session.
                PrivateKey rKey = new PrivateKeyDstu(_session, certRecipient.getPublicKeyInfo());
                // This check comes after login, so an attached envelope is rejected only after the
                // PIN has been used.
                if (cms.isContentAttached() == true)
                {
                    strError = "Конверт не має містити даних";
                    return false;
                }
                // The decryptor is built for the recipient index found above, and it is used for
                // every chunk.
                ContentEncryptionAlg algDecryptor = cms.newContentDecryptor(rInd, rKey, algFactory);
                Int32 update = 0x0;
                Int32 numRead = 0x0;
                byte[] buff = new byte[nBufSize];
                byte[] subBuff = null;

                using (FileStream outFl = new FileStream(strDestFile, FileMode.Append))
                {
                    using (FileStream inFl = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        do
                        {
                            // As in EncryptFile, a short read is handled through an exactly-sized
                            // copy, so the output length matches the input length.
                            numRead = inFl.Read(buff, 0, buff.Length);
                            if (numRead <= 0)
                                break;
                            // Same chunking as EncryptFile. Each block is decrypted in place and
                            // then appended. The running state is carried in update across calls.
                            if (numRead < nBufSize)
                            {
                                subBuff = new byte[numRead];
                                Buffer.BlockCopy(buff, 0, subBuff, 0, numRead);
                                algDecryptor.decrypt(subBuff, 0x0, subBuff.Length, ref update);
                                outFl.Write(subBuff, 0, subBuff.Length);
                                outFl.Flush();
                            }
                            else
                            {
                                algDecryptor.decrypt(buff, 0x0, buff.Length, ref update);
                                outFl.Write(buff, 0, buff.Length);
                                outFl.Flush();
                            }
                        } while (numRead > 0);

                    }
                }
                // True is returned once the whole file has been written. The decrypted bytes are
                // not checked here in any other way.
                return true;
            }
            catch (Pkcs11Exception ex)
            {
                strError = String.Format("Помилка розшифрування файлу: {0}", DsLibPkcs11ErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (DsException ex)
            {
                strError = String.Format("Помилка розшифрування файлу: {0}", DsLibErrorCodes.GetError(ex.getErrorCode()));
                return false;
            }
            catch (Exception ex)
            {
                strError = String.Format("Невідома помилка розшифрування файлу: {0}{1}", Environment.NewLine, ex.Message);
                return false;
            }
            finally
            {
                if (_session != null)
                {
                    SessionBuffer.Logout(device);
                }
            }
        }

        #endregion

        #region metods for SignVerify

        /// <summary>
        /// Builds a GenerationTimeStamp from the timestamp attribute of the signer. The nSigner and
        /// validateAll parameters are not read. It throws when the attribute is missing or the TSP
        /// status is not zero.
        /// </summary>
        internal GenerationTimeStamp CheckTimeStampEnc(SignerInfo si, CryptolibAlgFactory algFactory, Int32 nSigner, bool validateAll)
        {
            string errorMsg = string.Empty;

            // The result starts as invalid. The early returns below leave it invalid, with a state
            // text explaining why.
            GenerationTimeStamp result = new GenerationTimeStamp();
            result.IsValid = false;
            byte[] tspResponse = null;

            try
            {
                // Any failure to read the attribute is reported as a missing stamp, whatever the
                // underlying exception was.
                tspResponse = si.getUnsignedAttribute(TimeStampAtribute);
            }
            catch
            {
                throw new Exception("Timestamp not found");
            }
            // Here tspResponse is the raw unsigned attribute. A nonzero status means the TSP
            // server rejected the request, so an error is thrown that carries the status and the
            // failure info.
            TimeStampResponse tspResp = new TimeStampResponse(tspResponse);
            if (tspResp.getStatus() != 0x0)
            {
                throw new Exception(String.Format("TSP error {0}.{1}", tspResp.getStatus(), tspResp.getFailureInfo()));
            }

            // The timestamp token is itself a signed CMS, and its own signatures are checked here.
            CmsSigned cms = new CmsSigned(tspResp.getCms());
            // This verification is set up with the algorithm factory, unlike
            // CmsAdvanced.verifyBegin.
            cms.verifyBegin(algFactory, null);
            if (cms.verifyAll() == false)
            {
                result.strTsState = "Timestamp is corrupted";
                return result;
            }
            // Only signer 0 of the timestamp token is used. A stamp with a broken signature gives
            // a result with IsValid false, not an exception.
            DsLib.Certificate tspSignerCert = cms.getSigner(0x0).getCertificate();
            if (tspSignerCert == null)
            {
                result.strTsState = "TSP server certificate is missing\n";
                return result;
            }
            // The generation time is taken from the TSP response, not from the signer. Callers use
            // it in place of the signing time.
            DateTime generationTime = tspResp.getGenerationTime();
            // string.Format renders the time with the current culture, so the text differs between
            // systems.
            result.strTsState = string.Format("Stamped time: {0}", generationTime);
            result.dtGenerationTime = generationTime;
            result.tspCert = tspSignerCert;
            // IsValid is set only on this path, after the status, the token signatures and the
            // signer certificate have all been checked.
            result.IsValid = true;
            return result;
        }

        /// <summary>
        /// Returns true when the timestamp's TSP certificate is valid. It first uses the library's
        /// own check, and then a manual path validation at a stamping time that it finds or that
        /// the caller supplies.
        /// </summary>
        internal bool ValidateTimeStamp(CmsAdvanced cms, Int32 nSigner, DateTime? tmDate = null)
        {
            // The certificate cache reads the trusted and other folders. The remaining arguments
            // are passed as null or zero.
            CertificateDirHttpCache cvc = new CertificateDirHttpCache(TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, null, 0, null, null);
            // The same policy object is used for the library check and for the manual path
            // validation below.
            UkraineStdPolicy cvp = new UkraineStdPolicy();
            CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
            Int32 cvStat = 0;
            try
            {
                // This is the first check, done at the stamping time by the library. The fallbacks
                // below are used only when it does not pass.
                bool bOk = cms.validateSignerAtStampingTime(nSigner, true, null, cvc, cvp, out cvStat);
                if (bOk == true)
                {
                    return bOk;
                }
                DateTime dtStampingTime = DateTime.MinValue;

                // The signer is read before the reflection attempt, because the path validation at
                // the end needs its timestamp.
                DsLib.SignerInfo si = cms.getSigner(nSigner);
                #region attemption get timestamp from cms
                try
                {
                    // The array items are passed by reference. After Invoke, pars[2] holds the out
                    // value of the stamping time, so it is read from the array and not from
                    // dtStampingTime.
                    Object[] pars = { nSigner, cvc, dtStampingTime, cvStat };
                    // Calls a method of CmsAdvanced by reflection, including non-public ones. If
                    // the method is not found or the call throws, the empty catch leaves
                    // dtStampingTime at MinValue, and the code falls back to tmDate.
                    object tstCert = typeof(CmsAdvanced).GetMethod("verifyTimeStamp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Invoke(cms, pars);
                    // A timestamp that does not give back a certificate counts as invalid. In that
                    // case the signing-time fallback below is not tried.
                    if ((tstCert is DsLib.Certificate) == false)
                    {
                        return false;
                    }
                    // The array slot is checked for both null and type before the unboxing cast,
                    // so an unexpected value leaves the time unchanged.
                    if (pars[2] != null && pars[2] is DateTime)
                    {
                        dtStampingTime = (DateTime)pars[2];
                    }
                }
                catch { }
                #endregion

                // DateTime.MinValue means "no time found". This check lets the caller's signing
                // time stand in for the time.
                if (dtStampingTime == DateTime.MinValue)
                {
                    // For example, if no stamping time is found and tmDate holds the signing time,
                    // that time is used. If tmDate is null, the time stays MinValue and the method
                    // returns false.
                    dtStampingTime = tmDate ?? dtStampingTime;
                }
                if (dtStampingTime != DateTime.MinValue)
                {
                    CertificatePathValidator cdv = new CertificatePathValidator(algFactory, cvc);
                    // The TSP signer's certificate is checked for the OID passed here, at the
                    // stamping time. Any exception in this method gives false.
                    return cdv.validate(CheckTimeStampEnc(si, algFactory, nSigner, false).tspCert, "1.3.6.1.5.5.7.3.8", dtStampingTime, cvp, out cvStat);
                }
            }
            catch
            {
            }
            // Reached when no stamping time is available or an exception was caught. Both count as
            // an invalid stamp.
            return false;
        }

        /// <summary>
        /// Only an existing folder replaces the current one. An empty or missing folder is ignored
        /// without a message. The new folder is used by later verification and OCSP calls.
        /// </summary>
        public void setTRUSTED_CERTS_DIR(string Folder)
        {
            if (string.IsNullOrEmpty(Folder) == false)
            {
                if (Directory.Exists(Folder) == true)
                    TRUSTED_CERTS_DIR = Folder;
            }

        }
        /// <summary>
        /// Same rules as the trusted folder: only a folder that exists at the moment of the call is
        /// accepted.
        /// </summary>
        public void setOTHER_CERTS_DIR(string Folder)
        {
            if (string.IsNullOrEmpty(Folder) == false)
            {
                if (Directory.Exists(Folder) == true)
                    OTHER_CERTS_DIR = Folder;
            }

        }

        /// <summary>
        /// Sends one timestamp request and returns the server's generation time, or null. The
        /// request uses the current proxy and timeout settings.
        /// </summary>
        public DateTime? chkTimeStampServer(out string strError)
        {
            strError = string.Empty;
            if (uTimeStamp == null)
            {
                strError = "Сервер позначки часу не встановлено";
                return null;
            }

            try
            {
                CryptolibAlgFactory algFactory = new CryptolibAlgFactory();
                // The hash algorithm is taken from the static TSP_HASH_ID field, and the policy
                // argument is null.
                TimeStampRequest timestampReq = new TimeStampRequest(TSP_HASH_ID, null, algFactory);
                // A fixed one-byte payload is used only to check that the server answers. Without
                // a certificate request, the generation time is the only thing read from the
                // answer.
                byte[] data = { 0x01 };

                timestampReq.update(data);
                // Without a certificate request, the response is smaller. Only the generation time
                // is read from it.
                timestampReq.reqCertificate(false);
                byte[] req = timestampReq.getEncoded();

                HttpTransport _HttpTransport = GetTransport();

                // The content type is the standard media type for a timestamp query. The response
                // bytes are parsed below.
                byte[] resp = _HttpTransport.post(this.uTimeStamp.ToString(), req, "application/timestamp-query", null);

                if ((resp != null) && (resp.Length != 0x0))
                {
                    try
                    {
                        TimeStampResponse tspResp = new TimeStampResponse(resp);
                        // The generation time is returned without the response status being read.
                        return tspResp.getGenerationTime();
                    }
                    catch (Exception ex)
                    {
                        strError = ex.Message;
                        return null;
                    }

                }
                else
                {
                    // An empty reply gives null and leaves strError empty, unlike the failures
                    // caught above.
                    return null;
                }
            }
            catch (Exception ex)
            {
                strError = ex.Message;
                return null;
            }
        }

        public bool VerifyOcspCertStatus(X509Certificate2 cert, out byte[] OCSP, out string strVerivyStatus)
        {
            // Uses three tries by default. See the retry loop in the overload below.
            return VerifyOcspCertStatus(cert, 3,out OCSP,out  strVerivyStatus);
        }

        /// <summary>
        /// Asks the OCSP server about the certificate, retrying on some failure statuses. On
        /// success, OCSP holds the response bytes to embed, and strVerivyStatus holds the
        /// verifier's text.
        /// </summary>
        public bool VerifyOcspCertStatus(X509Certificate2 cert, int RetCount, out byte[] OCSP, out string strVerivyStatus)
        {
            strVerivyStatus = "Unknown OCSP error";
            OCSP = null;
            Int32 nStatus;
            int nRet = 0x0;
            // A count of zero or less is raised to one, so at least one request is always made.
            if (RetCount < 0x01)
                RetCount = 0x01;

            // Tries at most RetCount times, and RetCount is raised to at least one above. Only
            // OCSP statuses 5, 7 and 8 lead to another try; any other failure status ends the loop
            // at once and returns false.
            while (nRet++ < RetCount)
            {

                // Each try builds a new transport and a new DsLib.Certificate. OCSP and
                // strVerivyStatus hold the values from the last try.
                bool OcspChk = ValroLor.OCSP.COCSP.VerifyOcspCertStatus(new DsLib.Certificate(cert.GetRawCertData()), this.uOCSP
                    , GetTransport(), TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, out OCSP, out nStatus, out strVerivyStatus);
                if (OcspChk == true)
                {
                    return OcspChk;
                }
                else
                {
                    // For example, with RetCount 3, the statuses 5, 5 and 5 give three requests
                    // and then false, while the statuses 5 and then 2 give two requests and return
                    // false at once.
                    switch (nStatus)
                    {
                        case 0x05:
                        case 0x07:
                        case 0x08:
                            {
                                continue;
                            }
                        default:
                            {
                                return false;
                            }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// This is called after all content has been fed and before getEncoded, in every signing
        /// method that has a timestamp server set.
        /// </summary>
        private void EnsureTimeStamped(CmsAdvanced cms)
        {
            try
            {
                // Makes up to three calls in total. The third call is not wrapped, so a third
                // failure reaches the caller's catch blocks and the sign operation fails.
                cms.ensureTimeStamped();
            }
            catch
            {
                try
                {
                    cms.ensureTimeStamped();
                }
                catch
                {
                    cms.ensureTimeStamped();
                }
            }
        }
        #endregion
    }
}
