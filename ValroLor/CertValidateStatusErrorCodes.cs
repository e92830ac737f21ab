using System;

namespace ValroLor
{
    /// <summary>
    /// Names for the nError values that CertificatePathValidator.validate reports. COCSP uses them
    /// when the OCSP signer's path check fails.
    /// </summary>
    public static class CertValidateStatusErrorCodes
    {
        /*********************************
CVS_VALID  - Certificate valid.
CVS_REVOKED  - Certificate revocated.
CVS_NOT_EFFECTIVE  - Certificate is not effective.
CVS_CRL_NOT_EFFECTIVE  - Cannot find revocation info.
CVS_BROKEN  - Certificate is broken.
CVS_CRL_BROKEN  - Revocation info is broken.
CVS_VIOLATE_POLICY  - Certificate violate policy.
CVS_CRL_VIOLATE_POLICY  - Revocation info violate policy.
CVS_UNKNOWN_CA  - CA is unknown.
CVS_UNKNOWN_CRL  - Cannot find revocation info.
CVS_UNREFERENCED_CA  - CA is unreferenced.
CVS_VIOLATE_USAGE  - Certificate is not apropriate for
the needed usage.
CVS_STORAGE_ERROR  - Storage failure.
CVS_OCSP_TRANSPORT_ERROR  - Cannot transport OCSP request.
CVS_OCSP_CERT_ERROR  - OCSP certificate is broken.
CVS_OCSP_BROKEN  - OCSP response is broken.
CVS_OCSP_DIFFERENT_TIME  - Different time for OCSP responses.
CVS_ALG_NOT_SUPPORTED  - Algorithm is not supported.

        /**************************************************/
        public static String GetError(Int64 nErrorCode)
        {
            // Zero means valid and negative values are failures. Any value outside the listed
            // cases, including every positive one, returns the "Unknown error code" text with the
            // number.
            switch (nErrorCode)
            {
                case -18: return "CVS_ALG_NOT_SUPPORTED";
                case -17: return "CVS_OCSP_DIFFERENT_TIME";
                case -16: return "CVS_OCSP_BROKEN";
                case -15: return "CVS_OCSP_CERT_ERROR";
                case -14: return "CVS_OCSP_TRANSPORT_ERROR";
                case -13: return "CVS_STORAGE_ERROR";
                case -12: return "CVS_VIOLATE_USAGE";
                case -10: return "CVS_UNREFERENCED_CA";
                case -9: return "CVS_UNKNOWN_CRL";
                case -8: return "CVS_UNKNOWN_CA";
                case -7: return "CVS_CRL_VIOLATE_POLICY";
                case -6: return "CVS_VIOLATE_POLICY";
                case -5: return "CVS_CRL_BROKEN";
                case -4: return "CVS_BROKEN";
                case -3: return "CVS_CRL_NOT_EFFECTIVE";
                case -2: return "CVS_NOT_EFFECTIVE";
                case -1: return "CVS_REVOKED";
                case 0: return "CVS_VALID";
                default: return string.Format("Unknown error code {0}", nErrorCode);
            }
        }
    }
}
