/*
 * Maps DsLib numeric error codes to symbolic names; COCSP uses it to word DsException codes in its
 * status messages.
 */
using System;

namespace ValroLor
{
    public static class DsLibErrorCodes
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
                // Unlisted codes are printed in decimal, e.g. 0x70000007 gives "Unknown error code
                // 1879048199", so the result is never null.
                default: return string.Format("Unknown error code {0}", nErrorCode);
            }
        }
    }
}
