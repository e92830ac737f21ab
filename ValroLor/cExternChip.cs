/*
 * Declares two PKCS#11 queries, C_GetSlotInfo and C_GetTokenInfo, imported from a Cryptoki library
 * at a path relative to the DLL folder.
 */
using System;
using System.Runtime.InteropServices;
using DsLib.Pkcs11.Wrapper;

namespace ValroLor
{
    internal static class cExternChip
    {
        public const string DllPathCryptokiD = @"DLL\Av337CryptokiD.dll";

        /// <summary>
        /// The structure is passed by ref so the native call fills the caller's instance; the byte
        /// result is the call's return code.
        /// </summary>
        [DllImport(DllPathCryptokiD, EntryPoint = "C_GetSlotInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern byte C_GetSlotInfo(UInt32 slotID,
            [MarshalAsAttribute(UnmanagedType.Struct)] ref CK_SLOT_INFO slotInfo);

        [DllImport(DllPathCryptokiD, EntryPoint = "C_GetTokenInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern byte C_GetTokenInfo(UInt32 slotID,
            [MarshalAsAttribute(UnmanagedType.Struct)] ref CK_TOKEN_INFO tokenInfo);
    }
}
