/*
 * Holds one X509 certificate together with display and status values as settable properties, and
 * treats two instances as equal when their certificates carry the same public key.
 */
namespace ClientCore
{
    using System.Security.Cryptography.X509Certificates;

    public class TalvivioLocalCertif
    {
        private object _ThisALC;
        private X509Certificate2 _cert;
        private string _cn;
        /// <summary>
        /// Not filled from Certificate here, so these stay null until a caller sets them.
        /// </summary>
        private System.DateTime? _NotBefore;
        private System.DateTime? _NotAfter;
        private string _StrViewData;
        private string _VerifStatusSert;

        /// <summary>
        /// Compares only the public key strings, so two certificates sharing one key count as equal
        /// whatever their subject, dates or other fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null Certificate on the other instance throws inside the comparison, and the empty
            // catch turns that into false.
            try
            {
                if ((obj is TalvivioLocalCertif)
                    && (this.Certificate != null)
                    && ((((TalvivioLocalCertif)obj).Certificate.GetPublicKeyString() == this.Certificate.GetPublicKeyString())))
                    return true;
            }
            catch
            {
            }

            // Reached for null obj, another type, a null own Certificate or differing keys.
            return false;
        }

        public object ThisALC
        {
            get { return _ThisALC; }
            set { _ThisALC = value; }
        }

        public string VerifStatusSert
        {
            get { return _VerifStatusSert; }
            set { _VerifStatusSert = value; }
        }

        public X509Certificate2 Certificate
        {
            get { return _cert; }
            set { _cert = value; }
        }

        public string CN
        {
            get { return _cn; }
            set { _cn = value; }
        }

        public string StrViewData
        {
            get { return _StrViewData; }
            set { _StrViewData = value; }
        }

        public System.DateTime? NotBefore
        {
            get { return _NotBefore; }
            set { _NotBefore = value; }
        }

        public System.DateTime? NotAfter
        {
            get { return _NotAfter; }
            set { _NotAfter = value; }
        }
    }
}
