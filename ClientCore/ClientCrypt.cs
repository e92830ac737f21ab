/*
 * Signs a fixed one-byte buffer through the crypto provider, with the chosen token and
 * certificate, to give the client's authentication signature. A missing input raises an exception
 * naming each absent item, and a failed signing raises one too.
 */
using System;
using RenraDex;
using System.Security.Cryptography.X509Certificates;

namespace ClientCore
{
    internal class ClientCrypt
    {
        /// <summary>
        /// Подпись AuthInfo
        /// </summary>
        public static byte[] GetAuthInfo(ICrypt cr, cDevice cdev, X509Certificate2 certificate)
        {
            String errS = string.Empty;
            String normDataS = null;
            if (cr == null || cdev == null || certificate == null)
            {
                throw new Exception("Не вказано посилання на об'єкт" + (cr == null ? Environment.NewLine + "Не вказано криптопровайдер" : string.Empty) + (cdev == null ? Environment.NewLine + "Не вказано токен" : string.Empty) + (certificate == null ? Environment.NewLine + "Не вказано сертифікат" : string.Empty));
            }
            // The buffer is a single zero byte. A null signature means failure, and errS then
            // becomes the exception message.
            byte[] signave = cr.SignData(new byte[1], true, cdev, certificate, out errS, out normDataS);
            if (signave == null) throw new Exception(errS);
            return signave;
        }
    }
}
