/*
 * Adds an extension method that reads the PKCS#9 signing-time signed attribute from a DsLib signer
 * and returns it as a nullable DateTime.
 */
using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

using DsLib.ASN1.PKIX1Explicit88;
using DsLib.X509;
using DsLib.Utils;
using DsLib.Certificates;
using DsLib.Algorithms;
using DsLib.ASN1;
using DsLib;

namespace ValroLor
{
    public static class CmsAdvancedExtensions
    {
        public static DateTime? getSigningTime(this DsLib.SignerInfo si)
        {
            if (si.isSignedAttributePresent(Oid.PKCS9_SIGNING_TIME))
            {
                var byttyVal = si.getSignedAttribute(Oid.PKCS9_SIGNING_TIME);
                if (byttyVal != null)
                {
                    try
                    {
                        var val = new BITPkcs9SigningTime(byttyVal);
                        return val.SigningTime;
                    }
                    catch
                    {
                        // A malformed value is caught here and returned as null, so callers cannot
                        // tell a parse failure from a missing attribute.
                        return null; // не удалось преобразовать
                    }
                }
            }

            return null; // не нашли
        }
    }
}
