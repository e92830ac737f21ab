/*
 * Checks a certificate's revocation status over OCSP. VerifyOcspCertStatus checks its inputs,
 * finds the certificate that issued cert in a directory cache, builds a request hashed with
 * OCSP_HASH_ID, posts it through the given HttpTransport and passes the raw reply to
 * VerifyOcspResponse. VerifyOcspResponse can also be called on its own with saved response bytes:
 * it checks the response status and signature, reads cert's status and validates the responder's
 * certificate path for OCSP signing. Both methods report failure by returning false with a
 * Ukrainian message in strVerivyStatus, not by throwing.
 */
using System;
using DsLib;
using DsLib.Trust;
using DsLib.Certificates;
using DsLib.ASN1;
using DsLib.Algorithms;
using DsLib.Transport;
using System.IO;

namespace ValroLor.OCSP
{
    public static class COCSP
    {
        /// <summary>
        /// VFS_* values are compared with getVerificationStatus, CS_GOOD with getCerificateStatus
        /// and OCSP_SUCCESSFUL with getResponseStatus.
        /// </summary>
        private const Int32 OCSP_SUCCESSFUL = 0;
        private const Int32 VFS_SUCCESSFUL = 0;
        private const Int32 VFS_CERT_NOT_FOUND = 2;
        private const Int32 VFS_CERT_USAGE = 3;
        private const Int32 VFS_INVALID = 5;
        private const Int32 VFS_BAD_FORMAT = 6;
        private const Int32 CS_GOOD = 0;

        /// <summary>
        /// Задаем требуемый метода хэширования для OCSP-запроса
        /// </summary>
        public static string OCSP_HASH_ID = "1.2.804.2.1.1.1.1.2.1";

        /// <summary>
        /// Returns true only when the reply says cert is good and the responder's path validates.
        /// errCode marks the failing stage: 1 no certificate, 2 empty directory parameter, 3
        /// trusted directory missing, 4 issuer not found, 5 empty HTTP reply, 6 response rejected,
        /// 7 DsLib exception, 8 any other exception; it stays 0 on success.
        /// </summary>
        public static bool VerifyOcspCertStatus(Certificate cert,
            Uri uriOCSPAddr, HttpTransport transport,
            string TRUSTED_CERTS_DIR, string OTHER_CERTS_DIR,
            out byte[] OCSP,out int errCode, out string strVerivyStatus)
        {
            OCSP = null;
            errCode = 0;

            if (cert == null)
            {
                strVerivyStatus = "Відсутній сертифікат";
                errCode = 1;
                return false;
            }
            // A null directory string, URI or transport throws inside this try and comes back as
            // errCode 8 rather than escaping to the caller.
            try
            {
                strVerivyStatus = string.Empty;

                //  Создаем OCSP-запрос           
                if (TRUSTED_CERTS_DIR.Length <= 0 || OTHER_CERTS_DIR.Length <= 0)
                {
                    strVerivyStatus = "Відсутній сертифікат ЦСК або невірно завдані параметри Кешу Сертифікатів";
                    errCode = 2;
                    return false;
                }
                // Only the trusted directory must exist; OTHER_CERTS_DIR is only checked for being
                // non-empty.
                if (!Directory.Exists(TRUSTED_CERTS_DIR))
                {
                    strVerivyStatus = String.Format("Каталог відсутній: {0}", TRUSTED_CERTS_DIR);
                    errCode = 3;
                    return false;
                }

                CertificateDirHttpCache validator = new CertificateDirHttpCache(TRUSTED_CERTS_DIR, OTHER_CERTS_DIR);

                Certificate signer = null;

                //  Ищем самоподписанный сертификат (корневой)
                if (signer == null)
                {
                    int nErrorCode;
                    // The lookup's own error code is not used; a null issuer ends the check with
                    // errCode 4.
                    signer = validator.getSignerOf(cert, out nErrorCode);
                    if (signer == null)
                    {
                        strVerivyStatus = "Відсутній сертифікат ЦСК";
                        errCode = 4;
                        return false;
                    }
                }

                CryptolibAlgFactory af = new CryptolibAlgFactory();
                // OCSP identifies a certificate by hashes of its issuer's name and key plus its
                // serial number, so the issuer is needed here; getCerificateStatus later matches
                // with the same OCSP_HASH_ID.
                OcspRequest request = new OcspRequest(OCSP_HASH_ID, af, cert, signer);


                byte[] abReq = request.getEncoded();

                //  Размещаем запрос в сеть и ждем ответа
                string strUrl = uriOCSPAddr.ToString();
                String strContentType = "application/ocsp-request";
                String strProxy = null;
                byte[] abResp = transport.post(strUrl, abReq, strContentType, strProxy);
                // A null or empty reply counts as a transport failure before any parsing.
                if (abResp == null || abResp.Length == 0)
                {
                    strVerivyStatus = "HTTP error";
                    errCode = 5;
                    return false;
                }

                //  Проверяем ответ
                DateTime? dtResp;
                // Called without tmDate, so the responder's path is validated with
                // DateTime.MinValue as the time. On success strVerivyStatus keeps the summary that
                // method wrote, and dtResp is not passed on.
                if (VerifyOcspResponse(cert, TRUSTED_CERTS_DIR, OTHER_CERTS_DIR, abResp, out dtResp,out strVerivyStatus))
                {
                    OCSP = abResp;
                    return true;
                }
                else
                {
                    errCode = 6;
                    return false;
                }  
            }
            catch (DsException e)
            {
                // For example, code 0x70000004 is shown as "1879048196:ERR_DATA_NOT_FOUND" after
                // the prefix.
                Int64 nErrorCode = e.getErrorCode();
                strVerivyStatus = String.Format("Помилка OCSP {0}:{1}", nErrorCode,
                    DsLibErrorCodes.GetError(nErrorCode));
                errCode = 7;
                return false;
            }
            catch (Exception e)
            {
                strVerivyStatus = String.Format("Невідома помилка OCSP {0}", e.Message);
                errCode = 8;
                return false;
            }
        }

        /// <summary>
        /// Static and shared by all callers: it starts 16 minutes before type initialisation and is
        /// set to the current time each time a CA certificate passes VerifyOcspResponse.
        /// </summary>
        static DateTime dtLastCheckDate = DateTime.Now.AddMinutes(-16);

        /// <summary>
        /// tmDate, when given, is both the time for the responder's path check and the starting
        /// value of dtResp; dtResp is replaced by the time getCerificateStatus reports unless that
        /// is DateTime.MinValue.
        /// </summary>
        public static bool VerifyOcspResponse(Certificate cert, string TRUSTED_CERTS_DIR, string OTHER_CERTS_DIR,
            byte[] OCSP, out DateTime? dtResp, out string strVerivyStatus, DateTime? tmDate = null)
        {
            strVerivyStatus = null;

            dtResp = tmDate;

            try
            {
                if (OCSP == null || OCSP.Length == 0)
                {
                    strVerivyStatus = "Відсутня відповідь OCSP сервера";
                    return false;
                }
                if (TRUSTED_CERTS_DIR.Length <= 0 || OTHER_CERTS_DIR.Length <= 0)
                {
                    strVerivyStatus = "Відсутній сертифікат ЦСК або невірно завдані параметри Кешу Сертифікатів";
                    return false;
                }
                if (!Directory.Exists(TRUSTED_CERTS_DIR))
                {
                    strVerivyStatus = String.Format("Каталог відсутній: {0}", TRUSTED_CERTS_DIR);
                    return false;
                }

                CertificateDirHttpCache validator = new CertificateDirHttpCache(TRUSTED_CERTS_DIR, OTHER_CERTS_DIR);

                // create object that will parse OCSP response    
                OcspResponse resp = new OcspResponse(OCSP);

                // A non-successful status, e.g. 3, gives "статус=3 Try again later" and stops
                // before any signature work, since such replies carry no signed body.
                Int32 nRespStatus = resp.getResponseStatus();
                if (nRespStatus != OCSP_SUCCESSFUL)
                {
                    strVerivyStatus = String.Format("Неправильна відповідь OCSP сервера: статус={0} {1}", nRespStatus,
						COCSPResponseStatus.GetOCSPResponseStatus(nRespStatus));
                    return false;
                }

                CryptolibAlgFactory af = new CryptolibAlgFactory();

                CertificateFinder finder = null;

                // we do not know which certificate to use for response validation
                // so try to verify response signature
                Certificate signer_cert = resp.verifySignature(af, null, null);
                // The first attempt uses no certificate finder; if it returns null, a second uses
                // the cache's finder. Exceptions from the retry are ignored, so only
                // getVerificationStatus decides the outcome.
                if (signer_cert == null)
                {
                    try
                    {
                        finder = validator.getCertificateFinder();
                        // set response signer equal to found certificate
                        signer_cert = resp.verifySignature(af, finder, null);
                    }
                    catch (Exception e)
                    {
                    }
                }

                // Any non-zero status fails. Codes 2, 3, 5 and 6 get a named suffix and other
                // codes a generic text; for example, 5 gives "Неправильний статус перевірки: 5
                // Неправильна відповідь OCSP: VFS_INVALID".
                Int32 nStatus = resp.getVerificationStatus();
                if (nStatus != VFS_SUCCESSFUL)
                {
                    String strErr = "Неправильна відповідь OCSP";
                    switch(resp.getVerificationStatus())
                    {
                            case VFS_BAD_FORMAT:	strErr += ": VFS_BAD_FORMAT";break;
                            case VFS_CERT_USAGE:	strErr += ": VFS_CERT_USAGE";break;
                            case VFS_INVALID:	strErr += ": VFS_INVALID";break;
                            case VFS_CERT_NOT_FOUND:	
                                strErr = "Сертифікат OCSP сервера не знайдено: VFS_CERT_NOT_FOUND";
                                break;
                            default:
                                strErr = "Неможливо перевірити відповідь OCSP сервера\n";
                                break;
                    };

                    strVerivyStatus = String.Format("Неправильний статус перевірки: {0} {1}",nStatus,strErr);
                    return false;
                }

                // build path from cert to OCSP server cert and check policy
                CertificatePathValidator pathValidator = new CertificatePathValidator(af, validator);

                Int32 nError = 0;

                Int32 nReason;
                CertificateValidationPolicy policy = new UkraineStdPolicy();
                DateTime _dtResp = DateTime.Now;
                // DateTime.MinValue here is taken to mean that no time was given, so dtResp keeps
                // tmDate.
                nStatus = resp.getCerificateStatus(cert, OCSP_HASH_ID, af, out nReason, out _dtResp);
                if (_dtResp != DateTime.MinValue)
                {
                    dtResp = _dtResp;
                }
                // cert's status is checked before the responder's path, so a revoked answer (1) is
                // reported even if that path would also fail; when dtResp is set, its time is
                // added as dd.MM.yyyy HH:mm:ss.
                if (nStatus != CS_GOOD)
                {
                    strVerivyStatus = String.Format("Невірний сертифікат: статус={0} {1}, причина={2}" + 
                        (dtResp != null ? ", " + ((DateTime)dtResp).ToString("dd.MM.yyyy HH:mm:ss") : ""),
						nStatus,COCSPCertStatus.GetOCSPCertStatus(nStatus), nReason);
                    return false;
                }
                // Checks the responder's certificate path under UkraineStdPolicy and requires the
                // OCSP-signing usage; a null tmDate becomes DateTime.MinValue.
                if (!pathValidator.validate(signer_cert, DsOID.BIT_EKU_OCSP_SIGNING, tmDate!=null?(DateTime)tmDate:DateTime.MinValue, policy, out nError))
                {
                    // nError is named through CertValidateStatusErrorCodes, e.g. -1 shows as
                    // CVS_REVOKED.
                    strVerivyStatus = String.Format("Невірний OCSP сертифікат: error {0} : {1}:Количество байт {2}", nError, CertValidateStatusErrorCodes.GetError(nError), signer_cert.getEncoded().Length.ToString());
                    return false;
                }
                else
                {
                    if (cert.isCA())
                    {
                        dtLastCheckDate = DateTime.Now;
                    }
                }

                strVerivyStatus = String.Format("Сертифікат: статус={0} {1}, причина={2}", nStatus,
                    COCSPCertStatus.GetOCSPCertStatus(nStatus), nReason);

                return true;
            }
            catch (DsException e)
            {
                Int64 nErrorCode = e.getErrorCode();
                strVerivyStatus = String.Format("Помилка OCSP {0}:{1}", nErrorCode,
                    DsLibErrorCodes.GetError(nErrorCode));
                return false;
            }
            catch (Exception e)
            {
                // This unknown-error message also includes the stack trace.
                strVerivyStatus = String.Format("Невідома помилка OCSP {0}", (e.Message + " " + e.StackTrace));
                return false;
            }
        }
    }
}
