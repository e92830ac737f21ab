/*
 * Names the OCSP response status values and maps each to English text; COCSP adds this text to its
 * message when a response is not successful.
 */
using System;
using DsLib.Trust;

namespace ValroLor.OCSP
{
    /// <summary>
    /// Numbers follow the OCSPResponseStatus enumeration of the OCSP standard, in which 4 is
    /// reserved; isNotUsed only stands in for that gap.
    /// </summary>
    public enum OCSPResponseStatus
    {
        successful = 0,
        malformedRequest = 1,
        internalError = 2,
        tryLater = 3,
        isNotUsed = 4,
        sigRequired = 5,
        unauthorized = 6
    };

    public static class COCSPResponseStatus
    {
        public static String GetOCSPResponseStatus(Int32 nStatus)
        {
            // Any int casts to this enum without error, so values such as -1 or 7 reach the
            // default and give "Unknown Response Status".
            switch ((OCSPResponseStatus)nStatus)
            {
                case OCSPResponseStatus.successful: return "Response has valid confirmations";
                case OCSPResponseStatus.malformedRequest: return "Illegal confirmation request";
                case OCSPResponseStatus.internalError: return "Internal error in issuer";
                case OCSPResponseStatus.tryLater: return "Try again later";
                case OCSPResponseStatus.isNotUsed: return "(4) is not used";
                case OCSPResponseStatus.sigRequired: return "Must sign the request";
                case OCSPResponseStatus.unauthorized: return "Request unauthorized"; 
                default: return "Unknown Response Status";
            }
        }
    }
}
