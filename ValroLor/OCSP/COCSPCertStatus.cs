/*
 * Turns an OCSP certificate status number into Ukrainian display text for COCSP messages.
 */
using System;

namespace ValroLor.OCSP
{
    public enum CertStatuses : byte
    {
        GOOD = 0,
        REVOKED = 1,
        UNKNOWN = 2
    };
	
	public static class COCSPCertStatus
    {
        public static String GetOCSPCertStatus(Int32 nStatus)
        {
            // UNKNOWN and any unlisted value share one text, so both 2 and 7 give "Невідомий".
            switch ((CertStatuses)(byte)nStatus)
            {
                case CertStatuses.GOOD: return "OK";
                case CertStatuses.REVOKED: return "Відкликаний";
                case CertStatuses.UNKNOWN: return "Невідомий";
                default: return "Невідомий";
            }
        }
    }
}
