/*
 * Holds one session's state: a session GUID that DecryptSessionID recovers by decrypting
 * EncriptedSessionID against CryptoCertificate, plus the account, its verification result and the
 * last transaction time. Only the certificate bytes, encrypted session ID, verification result and
 * account ID are data members; the GUID, AccountData, RootCertificate and machine data stay out of
 * the contract. UpdateDateTransaction needs AccountData set first.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using RenraDex;

namespace DataClasses.DataContracts
{
    [DataContract]
    public class SessionInfoData
    {
        private Guid? sessionID;
        public AccountData AccountData { get; set; }

        /// <summary>
        /// Returns Guid.Empty while the nullable backing field is still null, that is before a set
        /// or a successful decrypt.
        /// </summary>
        public Guid SessionID { get { return sessionID.GetValueOrDefault(); } set { this.sessionID = value; } }




        [DataMember]
        public byte[] CryptoCertificate { get; set; }

        [DataMember]
        public byte[] EncriptedSessionID { get; set; }

        public byte[] RootCertificate { get; set; }

        // session checks the result
        private CertificateStatus verificationResult;

        [DataMember]
        public CertificateStatus VerificationResult
        {
            get { return verificationResult; }
            set { verificationResult = value; }
        }

        private long accountID;

        [DataMember]
        public long AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        // Method decrypt Guid sessions
        public bool DecryptSessionID(ICrypt cr, cDevice cdev)
        {
            string strError;
            //decrypt SessionID
            X509Certificate2 userCert = GlobalFunction.ByteArrayToCertificate(CryptoCertificate);
            // A null result signals failure; the error text goes into the thrown exception, so the
            // method either returns true or throws.
            byte[] session = cr.Decrypt(EncriptedSessionID, null, cdev, userCert, out strError);
            if (session == null)
                throw new Exception(string.Format("Виникла помилка при розшифровці відповіді сервера:\n{0}", strError));

            // The decrypted bytes must deserialize to a boxed Guid, or the cast throws.
            Guid SessionID = (Guid)GlobalFunction.ByteArrayToObject(session);

            sessionID = SessionID;
            return true;
        }
        [NonSerialized]
        private DateTime dateTransaction;

        public LocalMachineData localMachineData { get; set; }

        /// <summary>
        /// Метод получения даты последней транзакции.
        /// </summary>
        public DateTime GetDateTransaction()
        {
            return this.dateTransaction;
        }

        /// <summary>
        /// Метод установки даты транзакции как текущей даты.
        /// </summary>
        public void UpdateDateTransaction()
        {
            this.dateTransaction = DateTime.Now;
            this.AccountData.LastCall = this.dateTransaction;
        }

    }
}
