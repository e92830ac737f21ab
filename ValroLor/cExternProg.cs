/*
 * Declares the same two PKCS#11 queries as cExternChip but binds them to a different Cryptoki
 * library, so callers pick the library by picking the class.
 */
using System;
using System.Runtime.InteropServices;
using DsLib.Pkcs11.Wrapper;

namespace ValroLor
{
    internal static class cExternProg
    {
        public const string DllPathCryptokiD = @"DLL\AvSW1CryptokiD.dll";

        /// <summary>
        /// DllImport needs a compile-time constant path, so each library gets its own class with
        /// identical signatures.
        /// </summary>
        [DllImport(DllPathCryptokiD, EntryPoint = "C_GetSlotInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern byte C_GetSlotInfo(UInt32 slotID,
            [MarshalAsAttribute(UnmanagedType.Struct)] ref CK_SLOT_INFO slotInfo);

        [DllImport(DllPathCryptokiD, EntryPoint = "C_GetTokenInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern byte C_GetTokenInfo(UInt32 slotID,
            [MarshalAsAttribute(UnmanagedType.Struct)] ref CK_TOKEN_INFO tokenInfo);
    }
}
