/*
 * Maps error codes to symbolic names, with the same table and the same formatted fallback for
 * unlisted codes as DsLibErrorCodes, entry for entry.
 */
using System;

namespace ValroLor
{
    public static class DsLibPkcs11ErrorCodes
    {
        public static String GetError(Int64 nErrorCode)
        {
            switch (nErrorCode)
            {
                case 0x70000001: return "ERR_INVALID_FUNCTION";
                case 0x70000002: return "ERR_INVALID_OPERATION";
                case 0x70000003: return "ERR_INVALID_PARAM";
                case 0x70000004: return "ERR_DATA_NOT_FOUND";
                case 0x70000005: return "ERR_DATA_CORRUPTED";
                case 0x70000006: return "ERR_ALG_NOT_FOUND";
                case 0x70000100: return "ERR_TRANSPORT_STATUS";
                case 0x70000800: return "ERR_TSP_STATUS";
                default: return string.Format("Unknown error code {0}", nErrorCode);
            }
        }
    }
}
